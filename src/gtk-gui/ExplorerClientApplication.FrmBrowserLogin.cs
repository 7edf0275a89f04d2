/*
 * Builds the login window's widget tree in code: a vertical box holds the coloured
 * workstation-status strip, a three-page notebook and a row of three buttons. The notebook pages
 * are username and password, prepaid ticket code and a smart card prompt; the buttons are Config,
 * Register and Login. Build creates each widget, sets its packing through the parent's child
 * properties, shows every child while hiding the window itself, and finally connects the window
 * and widget events to the handlers in the other part of the class. The constructor there calls
 * Build before myBuild and the translator touch these fields.
 */
namespace ExplorerClientApplication
{
	public partial class FrmBrowserLogin
	{
		/// <summary>
		/// Root container whose children sit at box positions 0, 1 and 2: the status strip, the
		/// notebook and the button row.
		/// </summary>
		private global::Gtk.VBox vboxMain;
		/// <summary>
		/// The event box gives the label a window of its own, which the background colour from
		/// UpdateWorkstationStatus and the double frame drawn on expose both rely on.
		/// </summary>
		private global::Gtk.EventBox eventboxStatoPostazione;
		private global::Gtk.Label lbStatoPostazione;
		/// <summary>
		/// Page indexes 0, 1 and 2 are the ones PrepareTabs selects and LoginClick tests to choose
		/// between a password login and a ticket login.
		/// </summary>
		private global::Gtk.Notebook tnMain;
		private global::Gtk.VBox tsUtentiRegistrati;
		private global::Gtk.HBox hbox2;
		private global::Gtk.Image imUser;
		private global::Gtk.HBox hbox4;
		private global::Gtk.Alignment alignmentUserPass;
		private global::Gtk.VBox vbox5;
		private global::Gtk.Label lbNomeUtente;
		private global::Gtk.HBox hbox3;
		/// <summary>
		/// Username entry. LoginClick reads it, and DoLogin and CheckDefaultUser overwrite it.
		/// </summary>
		private global::Gtk.Entry teLogin;
		private global::Gtk.Fixed fixed3;
		private global::Gtk.Label lbPassword;
		/// <summary>
		/// Password entry. Its WidgetEventAfter handler turns Return into a login.
		/// </summary>
		private global::Gtk.Entry tePassword;
		private global::Gtk.Alignment alignmentUtenteDiProva;
		/// <summary>
		/// A label despite its prefix. CheckDefaultUser shows it only when the server enables the
		/// default user.
		/// </summary>
		private global::Gtk.Label teDefaultUser;
		private global::Gtk.Label lbDigitareUtenteEPassword;
		private global::Gtk.Label lbSeNonPossiediIDati;
		private global::Gtk.Label lbPageUtentePassword;
		private global::Gtk.Alignment tsBigliettoPrepagato;
		private global::Gtk.VBox vbox3;
		private global::Gtk.Label lbcodicedelbiglietto;
		/// <summary>
		/// Ticket code entry, sent as the login on notebook page 1.
		/// </summary>
		private global::Gtk.Entry teCodiceBiglietto;
		private global::Gtk.Label lbPageBigliettiPrepagati;
		private global::Gtk.VBox tsSmartCard;
		private global::Gtk.Label lbInserireSmartCard;
		private global::Gtk.Label lbPageSmartCard;
		private global::Gtk.HButtonBox hbuttonbox1;
		private global::Gtk.Button btConfig;
		private global::Gtk.Button btRegistrazione;
		private global::Gtk.Button btLogin;

		protected virtual void Build ()
		{
			global::Stetic.Gui.Initialize (this);
			// Widget ExplorerClientApplication.FrmBrowserLogin
			this.Name = "ExplorerClientApplication.FrmBrowserLogin";
			this.Title = "Login";
			this.TypeHint = global::Gdk.WindowTypeHint.Dialog;
			// myBuild later changes CenterAlways to Center, and ImpostaFinestra moves the window
			// explicitly.
			this.WindowPosition = global::Gtk.WindowPosition.CenterAlways;
			this.BorderWidth = 3;
			this.Resizable = false;
			this.AllowGrow = false;
			// Container child ExplorerClientApplication.FrmBrowserLogin.Gtk.Container+ContainerChild
			this.vboxMain = new global::Gtk.VBox ();
			this.vboxMain.Name = "vboxMain";
			this.vboxMain.Spacing = 10;
			this.vboxMain.BorderWidth = 5;
			// Container child vboxMain.Gtk.Box+BoxChild
			this.eventboxStatoPostazione = new global::Gtk.EventBox ();
			this.eventboxStatoPostazione.Name = "eventboxStatoPostazione";
			// Container child eventboxStatoPostazione.Gtk.Container+ContainerChild
			this.lbStatoPostazione = new global::Gtk.Label ();
			// A fixed 36 px height leaves room for the 13 pt bold text and for the frames drawn up
			// to 6 px in from each edge.
			this.lbStatoPostazione.HeightRequest = 36;
			this.lbStatoPostazione.Name = "lbStatoPostazione";
			this.lbStatoPostazione.LabelProp = global::Mono.Unix.Catalog.GetString ("Stato postazione");
			this.eventboxStatoPostazione.Add (this.lbStatoPostazione);
			this.vboxMain.Add (this.eventboxStatoPostazione);
			// With Expand and Fill false, the strip keeps its natural height. The notebook sets
			// only its position, so it keeps the Box defaults and takes the extra space.
			global::Gtk.Box.BoxChild boxStato = ((global::Gtk.Box.BoxChild)(this.vboxMain [this.eventboxStatoPostazione]));
			boxStato.Position = 0;
			boxStato.Expand = false;
			boxStato.Fill = false;
			// Container child vboxMain.Gtk.Box+BoxChild
			this.tnMain = new global::Gtk.Notebook ();
			this.tnMain.CanFocus = true;
			this.tnMain.Name = "tnMain";
			this.tnMain.CurrentPage = 0;
			// Container child tnMain.Gtk.Notebook+NotebookChild
			this.tsUtentiRegistrati = new global::Gtk.VBox ();
			this.tsUtentiRegistrati.Name = "tsUtentiRegistrati";
			this.tsUtentiRegistrati.Spacing = 6;
			this.tsUtentiRegistrati.BorderWidth = 6;
			// Container child tsUtentiRegistrati.Gtk.Box+BoxChild
			this.hbox2 = new global::Gtk.HBox ();
			this.hbox2.Name = "hbox2";
			this.hbox2.Spacing = 6;
			// Container child hbox2.Gtk.Box+BoxChild
			this.imUser = new global::Gtk.Image ();
			this.imUser.Name = "imUser";
			// The icon path is resolved from the application's base directory, climbing six levels
			// and then descending into a fixed install directory.
			this.imUser.Pixbuf = new global::Gdk.Pixbuf (global::System.IO.Path.Combine (global::System.AppDomain.CurrentDomain.BaseDirectory, "../../../../../../usr/lib/explorerclient-4/images/users.png"));
			this.hbox2.Add (this.imUser);
			global::Gtk.Box.BoxChild boxImUser = ((global::Gtk.Box.BoxChild)(this.hbox2 [this.imUser]));
			boxImUser.Position = 0;
			boxImUser.Expand = false;
			boxImUser.Fill = false;
			// 7 px of padding on each side of the user icon.
			boxImUser.Padding = 7;
			// Container child hbox2.Gtk.Box+BoxChild
			this.hbox4 = new global::Gtk.HBox ();
			this.hbox4.Name = "hbox4";
			this.hbox4.Spacing = 6;
			// Container child hbox4.Gtk.Box+BoxChild
			this.alignmentUserPass = new global::Gtk.Alignment (0.5F, 0.5F, 1F, 1F);
			this.alignmentUserPass.Name = "alignmentUserPass";
			this.alignmentUserPass.LeftPadding = 9;
			this.alignmentUserPass.TopPadding = 15;
			this.alignmentUserPass.BottomPadding = 16;
			// Container child alignmentUserPass.Gtk.Container+ContainerChild
			this.vbox5 = new global::Gtk.VBox ();
			this.vbox5.Name = "vbox5";
			// Container child vbox5.Gtk.Box+BoxChild
			this.lbNomeUtente = new global::Gtk.Label ();
			this.lbNomeUtente.Name = "lbNomeUtente";
			this.lbNomeUtente.Xalign = 0F;
			this.lbNomeUtente.LabelProp = "Nome Utente";
			this.vbox5.Add (this.lbNomeUtente);
			global::Gtk.Box.BoxChild boxNomeUtente = ((global::Gtk.Box.BoxChild)(this.vbox5 [this.lbNomeUtente]));
			boxNomeUtente.Position = 0;
			boxNomeUtente.Expand = false;
			boxNomeUtente.Fill = false;
			// Container child vbox5.Gtk.Box+BoxChild
			this.hbox3 = new global::Gtk.HBox ();
			this.hbox3.Name = "hbox3";
			this.hbox3.Spacing = 6;
			// Container child hbox3.Gtk.Box+BoxChild
			this.teLogin = new global::Gtk.Entry ();
			// Both credential entries request 180 px of width, so they line up in the column.
			this.teLogin.WidthRequest = 180;
			this.teLogin.CanFocus = true;
			this.teLogin.Name = "teLogin";
			this.teLogin.IsEditable = true;
			// teLogin keeps the default Visibility, so its text stays readable and the invisible
			// character is never shown.
			this.teLogin.InvisibleChar = '●';
			this.hbox3.Add (this.teLogin);
			global::Gtk.Box.BoxChild boxLogin = ((global::Gtk.Box.BoxChild)(this.hbox3 [this.teLogin]));
			boxLogin.Position = 0;
			this.vbox5.Add (this.hbox3);
			global::Gtk.Box.BoxChild boxHbox3 = ((global::Gtk.Box.BoxChild)(this.vbox5 [this.hbox3]));
			boxHbox3.Position = 1;
			boxHbox3.Expand = false;
			boxHbox3.Fill = false;
			// Container child vbox5.Gtk.Box+BoxChild
			this.fixed3 = new global::Gtk.Fixed ();
			// A 19 px spacer between the username row and the password label.
			this.fixed3.HeightRequest = 19;
			this.fixed3.Name = "fixed3";
			this.fixed3.HasWindow = false;
			this.vbox5.Add (this.fixed3);
			global::Gtk.Box.BoxChild boxFixed3 = ((global::Gtk.Box.BoxChild)(this.vbox5 [this.fixed3]));
			boxFixed3.Position = 2;
			boxFixed3.Expand = false;
			boxFixed3.Fill = false;
			// Container child vbox5.Gtk.Box+BoxChild
			this.lbPassword = new global::Gtk.Label ();
			this.lbPassword.Name = "lbPassword";
			this.lbPassword.Xalign = 0F;
			this.lbPassword.LabelProp = global::Mono.Unix.Catalog.GetString ("Password");
			this.vbox5.Add (this.lbPassword);
			global::Gtk.Box.BoxChild boxLbPassword = ((global::Gtk.Box.BoxChild)(this.vbox5 [this.lbPassword]));
			boxLbPassword.Position = 3;
			boxLbPassword.Expand = false;
			boxLbPassword.Fill = false;
			// Container child vbox5.Gtk.Box+BoxChild
			this.tePassword = new global::Gtk.Entry ();
			this.tePassword.WidthRequest = 180;
			this.tePassword.CanFocus = true;
			this.tePassword.Name = "tePassword";
			this.tePassword.IsEditable = true;
			// With Visibility off, each typed character shows as the invisible character.
			this.tePassword.Visibility = false;
			this.tePassword.InvisibleChar = '●';
			this.vbox5.Add (this.tePassword);
			global::Gtk.Box.BoxChild boxTePassword = ((global::Gtk.Box.BoxChild)(this.vbox5 [this.tePassword]));
			boxTePassword.Position = 4;
			boxTePassword.Expand = false;
			boxTePassword.Fill = false;
			this.alignmentUserPass.Add (this.vbox5);
			this.hbox4.Add (this.alignmentUserPass);
			global::Gtk.Box.BoxChild boxUserPass = ((global::Gtk.Box.BoxChild)(this.hbox4 [this.alignmentUserPass]));
			boxUserPass.Position = 0;
			boxUserPass.Expand = false;
			boxUserPass.Fill = false;
			// Container child hbox4.Gtk.Box+BoxChild
			this.alignmentUtenteDiProva = new global::Gtk.Alignment (0.5F, 0.5F, 1F, 1F);
			// The 160 px width is reserved on the alignment, which stays visible, so the layout
			// does not shift when CheckDefaultUser hides or shows the label inside it.
			this.alignmentUtenteDiProva.WidthRequest = 160;
			this.alignmentUtenteDiProva.Name = "alignmentUtenteDiProva";
			// The 48 px bottom padding lifts the sample-user label towards the top of the row.
			this.alignmentUtenteDiProva.BottomPadding = 48;
			// Container child alignmentUtenteDiProva.Gtk.Container+ContainerChild
			this.teDefaultUser = new global::Gtk.Label ();
			this.teDefaultUser.Name = "teDefaultUser";
			this.teDefaultUser.LabelProp = "(Utente di prova)";
			this.alignmentUtenteDiProva.Add (this.teDefaultUser);
			this.hbox4.Add (this.alignmentUtenteDiProva);
			global::Gtk.Box.BoxChild boxUtenteDiProva = ((global::Gtk.Box.BoxChild)(this.hbox4 [this.alignmentUtenteDiProva]));
			boxUtenteDiProva.Position = 1;
			boxUtenteDiProva.Expand = false;
			boxUtenteDiProva.Fill = false;
			this.hbox2.Add (this.hbox4);
			global::Gtk.Box.BoxChild boxHbox4 = ((global::Gtk.Box.BoxChild)(this.hbox2 [this.hbox4]));
			boxHbox4.Position = 1;
			boxHbox4.Expand = false;
			boxHbox4.Fill = false;
			this.tsUtentiRegistrati.Add (this.hbox2);
			global::Gtk.Box.BoxChild boxHbox2 = ((global::Gtk.Box.BoxChild)(this.tsUtentiRegistrati [this.hbox2]));
			boxHbox2.Position = 0;
			boxHbox2.Expand = false;
			boxHbox2.Fill = false;
			// Container child tsUtentiRegistrati.Gtk.Box+BoxChild
			this.lbDigitareUtenteEPassword = new global::Gtk.Label ();
			this.lbDigitareUtenteEPassword.Name = "lbDigitareUtenteEPassword";
			this.lbDigitareUtenteEPassword.Xalign = 0F;
			// Design-time text. TranslateGeneralForm is applied to the window after Build, and
			// PrepareTabs rewrites the tab captions.
			this.lbDigitareUtenteEPassword.LabelProp = "Digitare Nome Utente e Password o inserire la Smart Card";
			this.tsUtentiRegistrati.Add (this.lbDigitareUtenteEPassword);
			global::Gtk.Box.BoxChild boxDigitare = ((global::Gtk.Box.BoxChild)(this.tsUtentiRegistrati [this.lbDigitareUtenteEPassword]));
			boxDigitare.Position = 1;
			boxDigitare.Expand = false;
			boxDigitare.Fill = false;
			// Container child tsUtentiRegistrati.Gtk.Box+BoxChild
			this.lbSeNonPossiediIDati = new global::Gtk.Label ();
			this.lbSeNonPossiediIDati.Name = "lbSeNonPossiediIDati";
			this.lbSeNonPossiediIDati.Xalign = 0F;
			this.lbSeNonPossiediIDati.LabelProp = "Se non possiedi i dati d\"accesso clicca sul bottone \"Registrazione\"";
			this.tsUtentiRegistrati.Add (this.lbSeNonPossiediIDati);
			global::Gtk.Box.BoxChild boxSeNonPossiedi = ((global::Gtk.Box.BoxChild)(this.tsUtentiRegistrati [this.lbSeNonPossiediIDati]));
			boxSeNonPossiedi.Position = 2;
			boxSeNonPossiedi.Expand = false;
			boxSeNonPossiedi.Fill = false;
			// Added first without an explicit position, so this page is index 0.
			this.tnMain.Add (this.tsUtentiRegistrati);
			// Notebook tab
			this.lbPageUtentePassword = new global::Gtk.Label ();
			this.lbPageUtentePassword.Name = "lbPageUtentePassword";
			this.lbPageUtentePassword.LabelProp = "Nome Utente e Password";
			// The label becomes the tab caption instead of a default caption, and PrepareTabs
			// changes its text. It is shown explicitly.
			this.tnMain.SetTabLabel (this.tsUtentiRegistrati, this.lbPageUtentePassword);
			this.lbPageUtentePassword.ShowAll ();
			// Container child tnMain.Gtk.Notebook+NotebookChild
			this.tsBigliettoPrepagato = new global::Gtk.Alignment (0.5F, 0.5F, 1F, 1F);
			this.tsBigliettoPrepagato.Name = "tsBigliettoPrepagato";
			this.tsBigliettoPrepagato.LeftPadding = 60;
			this.tsBigliettoPrepagato.TopPadding = 6;
			this.tsBigliettoPrepagato.RightPadding = 60;
			this.tsBigliettoPrepagato.BottomPadding = 22;
			// The 45 px border plus 60 px side padding keep the single ticket entry narrow and
			// centred on its page.
			this.tsBigliettoPrepagato.BorderWidth = 45;
			// Container child tsBigliettoPrepagato.Gtk.Container+ContainerChild
			this.vbox3 = new global::Gtk.VBox ();
			this.vbox3.Name = "vbox3";
			this.vbox3.Spacing = 2;
			// Container child vbox3.Gtk.Box+BoxChild
			this.lbcodicedelbiglietto = new global::Gtk.Label ();
			this.lbcodicedelbiglietto.Name = "lbcodicedelbiglietto";
			this.lbcodicedelbiglietto.Xalign = 0F;
			this.lbcodicedelbiglietto.LabelProp = "Codice del biglietto";
			this.vbox3.Add (this.lbcodicedelbiglietto);
			global::Gtk.Box.BoxChild boxCodiceLabel = ((global::Gtk.Box.BoxChild)(this.vbox3 [this.lbcodicedelbiglietto]));
			boxCodiceLabel.Position = 0;
			boxCodiceLabel.Expand = false;
			boxCodiceLabel.Fill = false;
			// Container child vbox3.Gtk.Box+BoxChild
			this.teCodiceBiglietto = new global::Gtk.Entry ();
			this.teCodiceBiglietto.CanFocus = true;
			this.teCodiceBiglietto.Name = "teCodiceBiglietto";
			this.teCodiceBiglietto.IsEditable = true;
			this.teCodiceBiglietto.InvisibleChar = '●';
			this.vbox3.Add (this.teCodiceBiglietto);
			global::Gtk.Box.BoxChild boxCodiceEntry = ((global::Gtk.Box.BoxChild)(this.vbox3 [this.teCodiceBiglietto]));
			boxCodiceEntry.Position = 1;
			boxCodiceEntry.Expand = false;
			boxCodiceEntry.Fill = false;
			this.tsBigliettoPrepagato.Add (this.vbox3);
			this.tnMain.Add (this.tsBigliettoPrepagato);
			global::Gtk.Notebook.NotebookChild pageBiglietto = ((global::Gtk.Notebook.NotebookChild)(this.tnMain [this.tsBigliettoPrepagato]));
			// Index 1: any login from a page other than 0 is sent as a ticket code.
			pageBiglietto.Position = 1;
			// Notebook tab
			this.lbPageBigliettiPrepagati = new global::Gtk.Label ();
			this.lbPageBigliettiPrepagati.Name = "lbPageBigliettiPrepagati";
			this.lbPageBigliettiPrepagati.LabelProp = "Biglietti Prepagati";
			this.tnMain.SetTabLabel (this.tsBigliettoPrepagato, this.lbPageBigliettiPrepagati);
			this.lbPageBigliettiPrepagati.ShowAll ();
			// Container child tnMain.Gtk.Notebook+NotebookChild
			this.tsSmartCard = new global::Gtk.VBox ();
			this.tsSmartCard.Name = "tsSmartCard";
			this.tsSmartCard.Spacing = 6;
			// Container child tsSmartCard.Gtk.Box+BoxChild
			this.lbInserireSmartCard = new global::Gtk.Label ();
			// The 400x150 size request gives the smart card prompt a large area even though the
			// page holds nothing else.
			this.lbInserireSmartCard.WidthRequest = 400;
			this.lbInserireSmartCard.HeightRequest = 150;
			this.lbInserireSmartCard.Name = "lbInserireSmartCard";
			this.lbInserireSmartCard.LabelProp = global::Mono.Unix.Catalog.GetString ("Inserire la Smart Card");
			this.tsSmartCard.Add (this.lbInserireSmartCard);
			global::Gtk.Box.BoxChild boxInserire = ((global::Gtk.Box.BoxChild)(this.tsSmartCard [this.lbInserireSmartCard]));
			boxInserire.Position = 1;
			boxInserire.Expand = false;
			boxInserire.Fill = false;
			this.tnMain.Add (this.tsSmartCard);
			global::Gtk.Notebook.NotebookChild pageSmartCard = ((global::Gtk.Notebook.NotebookChild)(this.tnMain [this.tsSmartCard]));
			// Index 2: PrepareTabs shows this page only when both other login methods are
			// disabled.
			pageSmartCard.Position = 2;
			// Notebook tab
			this.lbPageSmartCard = new global::Gtk.Label ();
			this.lbPageSmartCard.Name = "lbPageSmartCard";
			this.lbPageSmartCard.LabelProp = global::Mono.Unix.Catalog.GetString ("Smart Card");
			this.tnMain.SetTabLabel (this.tsSmartCard, this.lbPageSmartCard);
			this.lbPageSmartCard.ShowAll ();
			this.vboxMain.Add (this.tnMain);
			global::Gtk.Box.BoxChild boxTnMain = ((global::Gtk.Box.BoxChild)(this.vboxMain [this.tnMain]));
			boxTnMain.Position = 1;
			// Container child vboxMain.Gtk.Box+BoxChild
			this.hbuttonbox1 = new global::Gtk.HButtonBox ();
			// Container child hbuttonbox1.Gtk.ButtonBox+ButtonBoxChild
			this.btConfig = new global::Gtk.Button ();
			// Only the Config button requests a height, 37 px; the other two take their natural
			// height.
			this.btConfig.HeightRequest = 37;
			this.btConfig.CanFocus = true;
			this.btConfig.Name = "btConfig";
			this.btConfig.UseUnderline = true;
			// Container child btConfig.Gtk.Container+ContainerChild
			global::Gtk.Alignment alignConfig = new global::Gtk.Alignment (0.5F, 0.5F, 0F, 0F);
			global::Gtk.HBox hboxConfig = new global::Gtk.HBox ();
			hboxConfig.Spacing = 2;
			global::Gtk.Image imageConfig = new global::Gtk.Image ();
			// Each button holds a stock icon at menu size beside a text label, wrapped in an
			// alignment that does not stretch.
			imageConfig.Pixbuf = global::Stetic.IconLoader.LoadIcon (this, "gtk-preferences", global::Gtk.IconSize.Menu);
			hboxConfig.Add (imageConfig);
			global::Gtk.Label labelConfig = new global::Gtk.Label ();
			labelConfig.LabelProp = global::Mono.Unix.Catalog.GetString ("Config.");
			labelConfig.UseUnderline = true;
			hboxConfig.Add (labelConfig);
			alignConfig.Add (hboxConfig);
			this.btConfig.Add (alignConfig);
			this.hbuttonbox1.Add (this.btConfig);
			// This button keeps its default position, 0, so the order is Config, Register, Login.
			global::Gtk.ButtonBox.ButtonBoxChild buttonConfig = ((global::Gtk.ButtonBox.ButtonBoxChild)(this.hbuttonbox1 [this.btConfig]));
			buttonConfig.Expand = false;
			buttonConfig.Fill = false;
			// Container child hbuttonbox1.Gtk.ButtonBox+ButtonBoxChild
			this.btRegistrazione = new global::Gtk.Button ();
			this.btRegistrazione.CanFocus = true;
			this.btRegistrazione.Name = "btRegistrazione";
			this.btRegistrazione.UseUnderline = true;
			// Container child btRegistrazione.Gtk.Container+ContainerChild
			global::Gtk.Alignment alignRegistrazione = new global::Gtk.Alignment (0.5F, 0.5F, 0F, 0F);
			global::Gtk.HBox hboxRegistrazione = new global::Gtk.HBox ();
			hboxRegistrazione.Spacing = 2;
			global::Gtk.Image imageRegistrazione = new global::Gtk.Image ();
			imageRegistrazione.Pixbuf = global::Stetic.IconLoader.LoadIcon (this, "gtk-edit", global::Gtk.IconSize.Menu);
			hboxRegistrazione.Add (imageRegistrazione);
			global::Gtk.Label labelRegistrazione = new global::Gtk.Label ();
			labelRegistrazione.LabelProp = global::Mono.Unix.Catalog.GetString ("Registrati");
			labelRegistrazione.UseUnderline = true;
			hboxRegistrazione.Add (labelRegistrazione);
			alignRegistrazione.Add (hboxRegistrazione);
			this.btRegistrazione.Add (alignRegistrazione);
			this.hbuttonbox1.Add (this.btRegistrazione);
			global::Gtk.ButtonBox.ButtonBoxChild buttonRegistrazione = ((global::Gtk.ButtonBox.ButtonBoxChild)(this.hbuttonbox1 [this.btRegistrazione]));
			// PrepareTabs hides this button unless the server enables SMS authentication, and the
			// hint label follows its visibility.
			buttonRegistrazione.Position = 1;
			buttonRegistrazione.Expand = false;
			buttonRegistrazione.Fill = false;
			// Container child hbuttonbox1.Gtk.ButtonBox+ButtonBoxChild
			this.btLogin = new global::Gtk.Button ();
			this.btLogin.CanFocus = true;
			this.btLogin.Name = "btLogin";
			this.btLogin.UseUnderline = true;
			// Container child btLogin.Gtk.Container+ContainerChild
			global::Gtk.Alignment alignLogin = new global::Gtk.Alignment (0.5F, 0.5F, 0F, 0F);
			global::Gtk.HBox hboxLogin = new global::Gtk.HBox ();
			hboxLogin.Spacing = 2;
			global::Gtk.Image imageLogin = new global::Gtk.Image ();
			imageLogin.Pixbuf = global::Stetic.IconLoader.LoadIcon (this, "gtk-apply", global::Gtk.IconSize.Menu);
			hboxLogin.Add (imageLogin);
			global::Gtk.Label labelLogin = new global::Gtk.Label ();
			labelLogin.LabelProp = global::Mono.Unix.Catalog.GetString ("Accedi");
			labelLogin.UseUnderline = true;
			hboxLogin.Add (labelLogin);
			alignLogin.Add (hboxLogin);
			this.btLogin.Add (alignLogin);
			this.hbuttonbox1.Add (this.btLogin);
			global::Gtk.ButtonBox.ButtonBoxChild buttonLogin = ((global::Gtk.ButtonBox.ButtonBoxChild)(this.hbuttonbox1 [this.btLogin]));
			// Position 2 puts the login button last in the row.
			buttonLogin.Position = 2;
			buttonLogin.Expand = false;
			buttonLogin.Fill = false;
			this.vboxMain.Add (this.hbuttonbox1);
			global::Gtk.Box.BoxChild boxButtons = ((global::Gtk.Box.BoxChild)(this.vboxMain [this.hbuttonbox1]));
			boxButtons.Position = 2;
			boxButtons.Expand = false;
			boxButtons.Fill = false;
			this.Add (this.vboxMain);
			// Every child is shown here while the window itself stays hidden. PrepareTabs later
			// hides the pages and buttons that do not apply.
			if ((this.Child != null)) {
				this.Child.ShowAll ();
			}
			// Default size 483x402. Resizable is false, so the user cannot change it.
			this.DefaultWidth = 483;
			this.DefaultHeight = 402;
			// The window starts hidden. HideSplash or ImpostaFinestra shows it later, and that
			// first show fires the Shown handler.
			this.Hide ();
			// The Shown handler runs ImpostaFinestra, fills the default-user fields and, on the
			// first show, the kiosk check.
			this.Shown += new global::System.EventHandler (this.OnShown);
			// Closing the window requires operator verification before the client shuts down.
			this.DeleteEvent += new global::Gtk.DeleteEventHandler (this.OnDeleteEvent);
			// Redraws the double frame each time the status strip is exposed.
			this.eventboxStatoPostazione.ExposeEvent += new global::Gtk.ExposeEventHandler (this.OnEventboxStatoPostazioneExposeEvent);
			this.tePassword.WidgetEventAfter += new global::Gtk.WidgetEventAfterHandler (this.tePasswordEventAfter);
			// The password and ticket entries share one handler, so Return in either starts a
			// login. The username entry is not connected, so Return there does nothing.
			this.teCodiceBiglietto.WidgetEventAfter += new global::Gtk.WidgetEventAfterHandler (this.tePasswordEventAfter);
			this.btConfig.Clicked += new global::System.EventHandler (this.btConfig_Click);
			this.btRegistrazione.Clicked += new global::System.EventHandler (this.btRegistrazione_Click);
			// The login button handler disables itself during the call and re-enables itself in a
			// finally block.
			this.btLogin.Clicked += new global::System.EventHandler (this.btLogin_Click);
		}
	}
}
