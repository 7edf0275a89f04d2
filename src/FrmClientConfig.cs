/*
 * Shows a modal configuration window for the client and writes the user's choices back to the
 * application's appSettings file. The constructor builds the widget tree through Build, translates
 * it, and fills every control from the current configuration through Misc. Enabling of several
 * controls depends on whether the server socket is connected when the window opens. OK validates
 * the Linux root password and copies every control's value into appSettings, encrypting both
 * passwords. It then saves the file and refreshes the cached section before hiding the window. The
 * coin-acceptor tab probes serial ports through GlobalData.gettoniera, either one chosen port or a
 * full scan.
 */
namespace ExplorerClientApplication {
	using Gtk;
	using System;
	using System.Configuration;

	public class FrmClientConfig : Gtk.Window {

		private Gtk.VBox vboxMain;
		private Gtk.Notebook notebook;
		private Gtk.VBox vboxPrincipale;
		private Gtk.HBox hboxPrimaRiga;
		private Gtk.VBox vboxServer;
		private Gtk.Label lbServer;
		private Gtk.Entry teServer;
		private Gtk.VBox vboxLinugua;
		private Gtk.Label lbLingua;
		/// <summary>
		/// The selected index, not the displayed text, is what gets stored under "Language", so
		/// item order must match the stored numbers.
		/// </summary>
		private Gtk.ComboBox cbLingua;
		private Gtk.VBox vboxLinux;
		private Gtk.Label lbPasswordLinux;
		/// <summary>
		/// OK refuses to save while this entry is blank or holds only whitespace.
		/// </summary>
		private Gtk.Entry tePasswordLinux;
		private Gtk.CheckButton cbAutoRun;
		private Gtk.CheckButton cbBloccaSenzaServer;
		private Gtk.HBox hbox1;
		private Gtk.Frame framewindowsAccount;
		private Gtk.Alignment GtkAlignment4;
		private Gtk.VBox vbox3;
		private Gtk.Label lbAcountWindows;
		private Gtk.Entry teWindowsAccount;
		private Gtk.Label lbSPasswordWindows;
		private Gtk.Entry teWindowsPassword;
		private Gtk.Label GtkLabelWindowsAccount;
		private Gtk.Label tsMain;
		private Gtk.VBox vboxGettoniera;
		private Gtk.CheckButton cbGettoniera;
		private Gtk.HBox hboxSecondaRiga;
		private Gtk.VBox vboxPortaCom;
		private Gtk.Label lbPortaCom;
		private Gtk.HBox hbox3;
		/// <summary>
		/// Holds 20 port names; its selected index is stored under "PortaGettoniera", and the
		/// auto-scan result is assigned to it directly as an index.
		/// </summary>
		private Gtk.ComboBox cbPortaCom;
		private Gtk.Button btTest;
		private Gtk.VBox vboxTest;
		private Gtk.Fixed fixedSpace;
		private Gtk.VBox vboxAutoScan;
		private Gtk.Button btAutoScan;
		private Gtk.Label tsGettoniera;
		private Gtk.HButtonBox hbuttonBottom;
		private Gtk.Button btAnnulla;
		private Gtk.Button btConferma;

		/// <summary>
		/// Build must run first, because every statement after it reads or writes widget fields
		/// that stay null until Build creates them.
		/// </summary>
		public FrmClientConfig() : 
				base(Gtk.WindowType.Toplevel)
		{
			this.Build();
			GlobalData.translator.TranslateGeneralForm(this);
			// Runs after the translation call, so the replacement works on the label text as that
			// call left it.
			cbAutoRun.Label = cbAutoRun.Label.Replace("Windows", "Linux");

            // Overwrites the Italian literal set in Build with the text returned by Misc.GenTls
            // for this translator key.
            cbBloccaSenzaServer.Label=Misc.GenTls(Translator.gsBloccalapostazioneseilservernonEraggiungibile);

			// The bound is inclusive, so MaxLanguage + 1 names are appended; with MaxLanguage = 2,
			// indices 0, 1 and 2 are added. The row of the name table is picked by
			// GlobalData.generalLanguage, and the column by the loop index.
			for(int cindex=0;cindex<=Language.MaxLanguage;cindex++)
				cbLingua.AppendText(Language.NomiLingue[GlobalData.generalLanguage, cindex]);
			// Selects by position, so a stored value of 1 selects the second appended name.
			cbLingua.Active = Misc.GetConfigIntValue("Language");
			teServer.Text = Misc.GetConfigStringValue("Server");
			teWindowsAccount.Text = Misc.GetConfigStringValue("WindowsAccount");
			// Both password fields are pre-filled from Misc helpers, not read directly from config
			// keys here.
			teWindowsPassword.Text = Misc.WindowsPassword();

			cbAutoRun.Active = Misc.GetConfigBoolValue("AutoRun");
			cbBloccaSenzaServer.Active = Misc.GetConfigBoolValue("LockWithoutServer");

			// Port names for indices 0 through 19 come from the coin-acceptor object, so combo
			// index n always corresponds to PortName(n).
			for(int cindex=0;cindex<20;cindex++)
				cbPortaCom.AppendText(GlobalData.gettoniera.PortName(cindex));
			cbPortaCom.Active = Misc.GetConfigIntValue("PortaGettoniera");
			cbGettoniera.Active = Misc.GetConfigBoolValue("UsaGettoniera");

			tePasswordLinux.Text = Misc.AccountPassword();
			tePasswordLinux.HasFocus = true;
			// The connection state is sampled once, here; none of the shown code updates these
			// enabled flags while the window stays open.
			cbAutoRun.Sensitive = GlobalData.server.mainSocket.Connected;
			cbBloccaSenzaServer.Sensitive = cbAutoRun.Sensitive;
			GtkLabelWindowsAccount.Sensitive = cbAutoRun.Sensitive;
			// The Linux password stays editable when there is no server connection but no password
			// is stored yet. For example, disconnected with an empty stored password gives false
			// || true, so it is enabled. Without this, OK could never pass its non-blank check.
			tePasswordLinux.Sensitive = cbAutoRun.Sensitive || tePasswordLinux.Text.Length == 0;
			vboxGettoniera.Sensitive = cbAutoRun.Sensitive;
		}

		/// <summary>
		/// Creates every widget and sets its packing in one pass. It shows the window and only then
		/// wires the four button handlers. Because Show happens here, the window appears before the
		/// constructor has loaded any configuration values into it.
		/// </summary>
		protected virtual void Build()
		{
			Stetic.Gui.Initialize(this);
			this.HeightRequest = 390;
			this.Name = "ExplorerClientApplication.FrmClientConfig";
			this.Title = Mono.Unix.Catalog.GetString("Configurazione");
			this.TypeHint = Gdk.WindowTypeHint.Dialog;
			this.WindowPosition = Gtk.WindowPosition.Center;
			// A modal, non-resizable dialog-type toplevel, centred on screen.
			this.Modal = true;
			this.Resizable = false;
			this.Gravity = Gdk.Gravity.Center;

			this.vboxMain = new Gtk.VBox();
			this.vboxMain.Name = "vboxMain";

			this.notebook = new Gtk.Notebook();
			this.notebook.CanFocus = true;
			this.notebook.Name = "notebook";
			this.notebook.CurrentPage = 0;
			this.notebook.BorderWidth = 4;

			this.vboxPrincipale = new Gtk.VBox();
			this.vboxPrincipale.Name = "vboxPrincipale";
			this.vboxPrincipale.Spacing = 2;
			this.vboxPrincipale.BorderWidth = 6;

			this.hboxPrimaRiga = new Gtk.HBox();
			this.hboxPrimaRiga.HeightRequest = 70;
			this.hboxPrimaRiga.Name = "hboxPrimaRiga";
			this.hboxPrimaRiga.Spacing = 5;

			this.vboxServer = new Gtk.VBox();
			this.vboxServer.Name = "vboxServer";
			this.vboxServer.Spacing = 3;

			this.lbServer = new Gtk.Label();
			this.lbServer.Name = "lbServer";
			this.lbServer.Xalign = 0F;
			this.lbServer.LabelProp = Mono.Unix.Catalog.GetString("Indirizzo del Server");
			this.vboxServer.Add(this.lbServer);
			// After Add, the packing record is fetched back from the container to set position,
			// expand and fill. This same pattern repeats for every boxed child below.
			Gtk.Box.BoxChild lbServerChild = (Gtk.Box.BoxChild)this.vboxServer[this.lbServer];
			lbServerChild.Position = 0;
			lbServerChild.Expand = false;
			lbServerChild.Fill = false;

			this.teServer = new Gtk.Entry();
			this.teServer.CanFocus = true;
			this.teServer.Name = "teServer";
			this.teServer.IsEditable = true;
			this.teServer.InvisibleChar = '●';
			this.vboxServer.Add(this.teServer);
			Gtk.Box.BoxChild teServerChild = (Gtk.Box.BoxChild)this.vboxServer[this.teServer];
			teServerChild.Position = 1;
			teServerChild.Expand = false;
			teServerChild.Fill = false;

			this.hboxPrimaRiga.Add(this.vboxServer);
			Gtk.Box.BoxChild vboxServerChild = (Gtk.Box.BoxChild)this.hboxPrimaRiga[this.vboxServer];
			vboxServerChild.Position = 0;
			vboxServerChild.Expand = false;
			vboxServerChild.Fill = false;

			this.vboxLinugua = new Gtk.VBox();
			this.vboxLinugua.WidthRequest = 150;
			this.vboxLinugua.Name = "vboxLinugua";
			this.vboxLinugua.Spacing = 2;

			this.lbLingua = new Gtk.Label();
			this.lbLingua.Name = "lbLingua";
			this.lbLingua.Xalign = 0F;
			this.lbLingua.LabelProp = Mono.Unix.Catalog.GetString("Lingua");
			this.vboxLinugua.Add(this.lbLingua);
			Gtk.Box.BoxChild lbLinguaChild = (Gtk.Box.BoxChild)this.vboxLinugua[this.lbLingua];
			lbLinguaChild.Position = 0;
			lbLinguaChild.Expand = false;
			lbLinguaChild.Fill = false;

			this.cbLingua = Gtk.ComboBox.NewText();
			this.cbLingua.Name = "cbLingua";
			this.vboxLinugua.Add(this.cbLingua);
			Gtk.Box.BoxChild cbLinguaChild = (Gtk.Box.BoxChild)this.vboxLinugua[this.cbLingua];
			cbLinguaChild.Position = 1;
			cbLinguaChild.Expand = false;
			cbLinguaChild.Fill = false;

			this.hboxPrimaRiga.Add(this.vboxLinugua);
			Gtk.Box.BoxChild vboxLinuguaChild = (Gtk.Box.BoxChild)this.hboxPrimaRiga[this.vboxLinugua];
			vboxLinuguaChild.Position = 1;
			vboxLinuguaChild.Expand = false;
			vboxLinuguaChild.Fill = false;
			// The large padding pushes the language column away from the server column within the
			// fixed-height first row.
			vboxLinuguaChild.Padding = 47;

			this.vboxLinux = new Gtk.VBox();
			this.vboxLinux.Name = "vboxLinux";
			this.vboxLinux.Spacing = 2;

			this.lbPasswordLinux = new Gtk.Label();
			this.lbPasswordLinux.Name = "lbPasswordLinux";
			this.lbPasswordLinux.Xalign = 0F;
			this.lbPasswordLinux.LabelProp = Mono.Unix.Catalog.GetString("Linux Root Password");
			this.vboxLinux.Add(this.lbPasswordLinux);
			Gtk.Box.BoxChild lbPasswordLinuxChild = (Gtk.Box.BoxChild)this.vboxLinux[this.lbPasswordLinux];
			lbPasswordLinuxChild.Position = 0;
			lbPasswordLinuxChild.Expand = false;
			lbPasswordLinuxChild.Fill = false;

			this.tePasswordLinux = new Gtk.Entry();
			this.tePasswordLinux.CanFocus = true;
			this.tePasswordLinux.Name = "tePasswordLinux";
			this.tePasswordLinux.IsEditable = true;
			this.tePasswordLinux.Visibility = false;
			this.tePasswordLinux.InvisibleChar = '●';
			this.vboxLinux.Add(this.tePasswordLinux);
			Gtk.Box.BoxChild tePasswordLinuxChild = (Gtk.Box.BoxChild)this.vboxLinux[this.tePasswordLinux];
			tePasswordLinuxChild.Position = 1;
			tePasswordLinuxChild.Expand = false;
			tePasswordLinuxChild.Fill = false;

			this.hboxPrimaRiga.Add(this.vboxLinux);
			Gtk.Box.BoxChild vboxLinuxChild = (Gtk.Box.BoxChild)this.hboxPrimaRiga[this.vboxLinux];
			// Packed from the end, so the Linux password column sits at the right edge of the row.
			vboxLinuxChild.PackType = Gtk.PackType.End;
			vboxLinuxChild.Position = 2;
			vboxLinuxChild.Expand = false;
			vboxLinuxChild.Fill = false;

			this.vboxPrincipale.Add(this.hboxPrimaRiga);
			Gtk.Box.BoxChild hboxPrimaRigaChild = (Gtk.Box.BoxChild)this.vboxPrincipale[this.hboxPrimaRiga];
			hboxPrimaRigaChild.Position = 0;
			hboxPrimaRigaChild.Expand = false;
			hboxPrimaRigaChild.Fill = false;

			this.cbAutoRun = new Gtk.CheckButton();
			this.cbAutoRun.CanFocus = true;
			this.cbAutoRun.Name = "cbAutoRun";
			this.cbAutoRun.Label = "Esegui automaticamente all'avvio";
			this.cbAutoRun.DrawIndicator = true;
			this.cbAutoRun.UseUnderline = true;
			this.vboxPrincipale.Add(this.cbAutoRun);
			Gtk.Box.BoxChild cbAutoRunChild = (Gtk.Box.BoxChild)this.vboxPrincipale[this.cbAutoRun];
			cbAutoRunChild.Position = 1;
			cbAutoRunChild.Expand = false;
			cbAutoRunChild.Fill = false;

			this.cbBloccaSenzaServer = new Gtk.CheckButton();
			this.cbBloccaSenzaServer.CanFocus = true;
			this.cbBloccaSenzaServer.Name = "cbBloccaSenzaServer";
			this.cbBloccaSenzaServer.Label = "Blocca la postazione se il server non è raggiungibile (CTRL+ALT+S per sbloccare)";
			// This default is replaced by the stored "LockWithoutServer" value in the constructor.
			this.cbBloccaSenzaServer.Active = true;
			this.cbBloccaSenzaServer.DrawIndicator = true;
			this.cbBloccaSenzaServer.UseUnderline = true;
			this.vboxPrincipale.Add(this.cbBloccaSenzaServer);
			Gtk.Box.BoxChild cbBloccaSenzaServerChild = (Gtk.Box.BoxChild)this.vboxPrincipale[this.cbBloccaSenzaServer];
			cbBloccaSenzaServerChild.Position = 2;
			cbBloccaSenzaServerChild.Expand = false;
			cbBloccaSenzaServerChild.Fill = false;

			this.hbox1 = new Gtk.HBox();
			this.hbox1.Name = "hbox1";
			this.hbox1.Spacing = 6;

			this.framewindowsAccount = new Gtk.Frame();
			this.framewindowsAccount.Name = "framewindowsAccount";
			this.framewindowsAccount.ShadowType = Gtk.ShadowType.In;

			this.GtkAlignment4 = new Gtk.Alignment(0F, 0F, 1F, 1F);
			this.GtkAlignment4.Name = "GtkAlignment4";
			this.GtkAlignment4.LeftPadding = 12;
			this.GtkAlignment4.TopPadding = 10;
			this.GtkAlignment4.RightPadding = 11;
			this.GtkAlignment4.BottomPadding = 10;

			this.vbox3 = new Gtk.VBox();
			this.vbox3.Name = "vbox3";
			this.vbox3.Spacing = 2;

			this.lbAcountWindows = new Gtk.Label();
			this.lbAcountWindows.Name = "lbAcountWindows";
			this.lbAcountWindows.Xalign = 0F;
			// This label and the password label below are plain literals, not passed through
			// Catalog.GetString as the other captions are.
			this.lbAcountWindows.LabelProp = "Nome utente";
			this.vbox3.Add(this.lbAcountWindows);
			Gtk.Box.BoxChild lbAcountWindowsChild = (Gtk.Box.BoxChild)this.vbox3[this.lbAcountWindows];
			lbAcountWindowsChild.Position = 0;
			lbAcountWindowsChild.Expand = false;
			lbAcountWindowsChild.Fill = false;

			this.teWindowsAccount = new Gtk.Entry();
			this.teWindowsAccount.CanFocus = true;
			this.teWindowsAccount.Name = "teWindowsAccount";
			this.teWindowsAccount.IsEditable = true;
			this.teWindowsAccount.InvisibleChar = '●';
			this.vbox3.Add(this.teWindowsAccount);
			Gtk.Box.BoxChild teWindowsAccountChild = (Gtk.Box.BoxChild)this.vbox3[this.teWindowsAccount];
			teWindowsAccountChild.Position = 1;
			teWindowsAccountChild.Expand = false;
			teWindowsAccountChild.Fill = false;

			this.lbSPasswordWindows = new Gtk.Label();
			this.lbSPasswordWindows.Name = "lbSPasswordWindows";
			this.lbSPasswordWindows.Xalign = 0F;
			this.lbSPasswordWindows.LabelProp = "Password";
			this.vbox3.Add(this.lbSPasswordWindows);
			Gtk.Box.BoxChild lbSPasswordWindowsChild = (Gtk.Box.BoxChild)this.vbox3[this.lbSPasswordWindows];
			lbSPasswordWindowsChild.Position = 2;
			lbSPasswordWindowsChild.Expand = false;
			lbSPasswordWindowsChild.Fill = false;

			this.teWindowsPassword = new Gtk.Entry();
			this.teWindowsPassword.CanFocus = true;
			this.teWindowsPassword.Name = "teWindowsPassword";
			this.teWindowsPassword.IsEditable = true;
			this.teWindowsPassword.Visibility = false;
			this.teWindowsPassword.InvisibleChar = '●';
			this.vbox3.Add(this.teWindowsPassword);
			Gtk.Box.BoxChild teWindowsPasswordChild = (Gtk.Box.BoxChild)this.vbox3[this.teWindowsPassword];
			teWindowsPasswordChild.Position = 3;
			teWindowsPasswordChild.Expand = false;
			teWindowsPasswordChild.Fill = false;

			this.GtkAlignment4.Add(this.vbox3);
			this.framewindowsAccount.Add(this.GtkAlignment4);

			this.GtkLabelWindowsAccount = new Gtk.Label();
			this.GtkLabelWindowsAccount.Name = "GtkLabelWindowsAccount";
			this.GtkLabelWindowsAccount.LabelProp = Mono.Unix.Catalog.GetString("Account Windows");
			// Markup is enabled on the frame caption, so its text is parsed as Pango markup.
			this.GtkLabelWindowsAccount.UseMarkup = true;
			this.framewindowsAccount.LabelWidget = this.GtkLabelWindowsAccount;

			this.hbox1.Add(this.framewindowsAccount);
			Gtk.Box.BoxChild framewindowsAccountChild = (Gtk.Box.BoxChild)this.hbox1[this.framewindowsAccount];
			framewindowsAccountChild.Position = 0;
			framewindowsAccountChild.Expand = false;
			framewindowsAccountChild.Fill = false;
			framewindowsAccountChild.Padding = 2;

			this.vboxPrincipale.Add(this.hbox1);
			Gtk.Box.BoxChild hbox1Child = (Gtk.Box.BoxChild)this.vboxPrincipale[this.hbox1];
			hbox1Child.Position = 3;
			hbox1Child.Expand = false;
			hbox1Child.Fill = false;
			hbox1Child.Padding = 18;

			// The main tab's page is added first, so it becomes notebook page 0.
			this.notebook.Add(this.vboxPrincipale);

			this.tsMain = new Gtk.Label();
			this.tsMain.Name = "tsMain";
			this.tsMain.LabelProp = Mono.Unix.Catalog.GetString("Principale");
			this.notebook.SetTabLabel(this.vboxPrincipale, this.tsMain);
			// Tab labels are not children of the page, so they need their own ShowAll to become
			// visible.
			this.tsMain.ShowAll();

			this.vboxGettoniera = new Gtk.VBox();
			this.vboxGettoniera.Name = "vboxGettoniera";
			this.vboxGettoniera.Spacing = 6;
			this.vboxGettoniera.BorderWidth = 6;

			this.cbGettoniera = new Gtk.CheckButton();
			this.cbGettoniera.CanFocus = true;
			this.cbGettoniera.Name = "cbGettoniera";
			this.cbGettoniera.Label = Mono.Unix.Catalog.GetString("Abilita la Gettoniera");
			// Overwritten in the constructor by the stored "UsaGettoniera" value.
			this.cbGettoniera.Active = true;
			this.cbGettoniera.DrawIndicator = true;
			this.cbGettoniera.UseUnderline = true;
			this.vboxGettoniera.Add(this.cbGettoniera);
			Gtk.Box.BoxChild cbGettonieraChild = (Gtk.Box.BoxChild)this.vboxGettoniera[this.cbGettoniera];
			cbGettonieraChild.Position = 0;
			cbGettonieraChild.Expand = false;
			cbGettonieraChild.Fill = false;

			this.hboxSecondaRiga = new Gtk.HBox();
			this.hboxSecondaRiga.Name = "hboxSecondaRiga";
			this.hboxSecondaRiga.Spacing = 6;

			this.vboxPortaCom = new Gtk.VBox();
			this.vboxPortaCom.WidthRequest = 250;
			this.vboxPortaCom.Name = "vboxPortaCom";
			this.vboxPortaCom.Spacing = 6;

			this.lbPortaCom = new Gtk.Label();
			this.lbPortaCom.WidthRequest = 181;
			this.lbPortaCom.Name = "lbPortaCom";
			this.lbPortaCom.Xalign = 0F;
			this.lbPortaCom.LabelProp = Mono.Unix.Catalog.GetString("Porta di comunicazione");
			this.vboxPortaCom.Add(this.lbPortaCom);
			Gtk.Box.BoxChild lbPortaComChild = (Gtk.Box.BoxChild)this.vboxPortaCom[this.lbPortaCom];
			lbPortaComChild.Position = 0;
			lbPortaComChild.Expand = false;
			lbPortaComChild.Fill = false;

			this.hbox3 = new Gtk.HBox();
			this.hbox3.Name = "hbox3";
			this.hbox3.Spacing = 6;

			this.cbPortaCom = Gtk.ComboBox.NewText();
			this.cbPortaCom.WidthRequest = 170;
			this.cbPortaCom.Name = "cbPortaCom";
			this.hbox3.Add(this.cbPortaCom);
			Gtk.Box.BoxChild cbPortaComChild = (Gtk.Box.BoxChild)this.hbox3[this.cbPortaCom];
			cbPortaComChild.Position = 0;
			cbPortaComChild.Expand = false;
			cbPortaComChild.Fill = false;

			this.btTest = new Gtk.Button();
			this.btTest.CanFocus = true;
			this.btTest.Name = "btTest";
			this.btTest.UseUnderline = true;
			Gtk.Alignment btTestAlignment = new Gtk.Alignment(0.5F, 0.5F, 0F, 0F);
			Gtk.HBox btTestBox = new Gtk.HBox();
			btTestBox.Spacing = 2;
			Gtk.Image btTestImage = new Gtk.Image();
			btTestImage.Pixbuf = Stetic.IconLoader.LoadIcon(this, "gtk-connect", Gtk.IconSize.Menu);
			btTestBox.Add(btTestImage);
			Gtk.Label btTestLabel = new Gtk.Label();
			btTestLabel.LabelProp = Mono.Unix.Catalog.GetString("Test");
			btTestLabel.UseUnderline = true;
			btTestBox.Add(btTestLabel);
			btTestAlignment.Add(btTestBox);
			this.btTest.Add(btTestAlignment);
			this.hbox3.Add(this.btTest);
			Gtk.Box.BoxChild btTestChild = (Gtk.Box.BoxChild)this.hbox3[this.btTest];
			btTestChild.Position = 1;
			btTestChild.Expand = false;
			btTestChild.Fill = false;

			this.vboxPortaCom.Add(this.hbox3);
			Gtk.Box.BoxChild hbox3Child = (Gtk.Box.BoxChild)this.vboxPortaCom[this.hbox3];
			hbox3Child.Position = 1;
			hbox3Child.Expand = false;
			hbox3Child.Fill = false;

			this.hboxSecondaRiga.Add(this.vboxPortaCom);
			Gtk.Box.BoxChild vboxPortaComChild = (Gtk.Box.BoxChild)this.hboxSecondaRiga[this.vboxPortaCom];
			vboxPortaComChild.Position = 0;
			vboxPortaComChild.Expand = false;
			vboxPortaComChild.Fill = false;

			this.vboxTest = new Gtk.VBox();
			this.vboxTest.Name = "vboxTest";
			this.vboxTest.Spacing = 6;

			this.fixedSpace = new Gtk.Fixed();
			this.fixedSpace.WidthRequest = 50;
			this.fixedSpace.Name = "fixedSpace";
			// Without its own window, the Fixed acts only as a 50-pixel-wide empty spacer.
			this.fixedSpace.HasWindow = false;
			this.vboxTest.Add(this.fixedSpace);
			Gtk.Box.BoxChild fixedSpaceChild = (Gtk.Box.BoxChild)this.vboxTest[this.fixedSpace];
			fixedSpaceChild.PackType = Gtk.PackType.End;
			fixedSpaceChild.Position = 0;
			fixedSpaceChild.Expand = false;
			fixedSpaceChild.Fill = false;

			this.hboxSecondaRiga.Add(this.vboxTest);
			Gtk.Box.BoxChild vboxTestChild = (Gtk.Box.BoxChild)this.hboxSecondaRiga[this.vboxTest];
			// Only the position is set, so this column keeps GTK's default Add packing of expand
			// and fill. That lets it absorb spare width between the port controls and the scan
			// button.
			vboxTestChild.Position = 1;

			this.vboxAutoScan = new Gtk.VBox();
			this.vboxAutoScan.Name = "vboxAutoScan";
			this.vboxAutoScan.Spacing = 6;

			this.btAutoScan = new Gtk.Button();
			this.btAutoScan.CanFocus = true;
			this.btAutoScan.Name = "btAutoScan";
			this.btAutoScan.UseUnderline = true;
			Gtk.Alignment btAutoScanAlignment = new Gtk.Alignment(0.5F, 0.5F, 0F, 0F);
			Gtk.HBox btAutoScanBox = new Gtk.HBox();
			btAutoScanBox.Spacing = 2;
			Gtk.Image btAutoScanImage = new Gtk.Image();
			btAutoScanImage.Pixbuf = Stetic.IconLoader.LoadIcon(this, "gtk-print-preview", Gtk.IconSize.Menu);
			btAutoScanBox.Add(btAutoScanImage);
			Gtk.Label btAutoScanLabel = new Gtk.Label();
			btAutoScanLabel.LabelProp = Mono.Unix.Catalog.GetString("Auto Scan");
			btAutoScanLabel.UseUnderline = true;
			btAutoScanBox.Add(btAutoScanLabel);
			btAutoScanAlignment.Add(btAutoScanBox);
			this.btAutoScan.Add(btAutoScanAlignment);
			this.vboxAutoScan.Add(this.btAutoScan);
			Gtk.Box.BoxChild btAutoScanChild = (Gtk.Box.BoxChild)this.vboxAutoScan[this.btAutoScan];
			// Packed at the end, so the Auto Scan button sits at the bottom of its column, in line
			// with the port combo rather than with the label above it.
			btAutoScanChild.PackType = Gtk.PackType.End;
			btAutoScanChild.Position = 0;
			btAutoScanChild.Expand = false;
			btAutoScanChild.Fill = false;

			this.hboxSecondaRiga.Add(this.vboxAutoScan);
			Gtk.Box.BoxChild vboxAutoScanChild = (Gtk.Box.BoxChild)this.hboxSecondaRiga[this.vboxAutoScan];
			vboxAutoScanChild.Position = 2;
			vboxAutoScanChild.Expand = false;
			vboxAutoScanChild.Fill = false;

			this.vboxGettoniera.Add(this.hboxSecondaRiga);
			Gtk.Box.BoxChild hboxSecondaRigaChild = (Gtk.Box.BoxChild)this.vboxGettoniera[this.hboxSecondaRiga];
			hboxSecondaRigaChild.Position = 1;
			hboxSecondaRigaChild.Expand = false;
			hboxSecondaRigaChild.Fill = false;
			hboxSecondaRigaChild.Padding = 17;

			this.notebook.Add(this.vboxGettoniera);
			Gtk.Notebook.NotebookChild vboxGettonieraChild = (Gtk.Notebook.NotebookChild)this.notebook[this.vboxGettoniera];
			// Places the coin-acceptor page second, after the main page.
			vboxGettonieraChild.Position = 1;

			this.tsGettoniera = new Gtk.Label();
			this.tsGettoniera.Name = "tsGettoniera";
			this.tsGettoniera.LabelProp = Mono.Unix.Catalog.GetString("Gettoniera");
			this.notebook.SetTabLabel(this.vboxGettoniera, this.tsGettoniera);
			this.tsGettoniera.ShowAll();

			this.vboxMain.Add(this.notebook);
			Gtk.Box.BoxChild notebookChild = (Gtk.Box.BoxChild)this.vboxMain[this.notebook];
			notebookChild.Position = 0;
			notebookChild.Expand = false;
			notebookChild.Fill = false;

			this.hbuttonBottom = new Gtk.HButtonBox();
			this.hbuttonBottom.Name = "hbuttonBottom";
			this.hbuttonBottom.Spacing = 6;
			this.hbuttonBottom.BorderWidth = 4;
			// End layout pushes Annulla and OK to the right edge of the bottom bar.
			this.hbuttonBottom.LayoutStyle = Gtk.ButtonBoxStyle.End;

			this.btAnnulla = new Gtk.Button();
			this.btAnnulla.CanFocus = true;
			this.btAnnulla.Name = "btAnnulla";
			this.btAnnulla.UseUnderline = true;
			Gtk.Alignment btAnnullaAlignment = new Gtk.Alignment(0.5F, 0.5F, 0F, 0F);
			Gtk.HBox btAnnullaBox = new Gtk.HBox();
			btAnnullaBox.Spacing = 2;
			Gtk.Image btAnnullaImage = new Gtk.Image();
			btAnnullaImage.Pixbuf = Stetic.IconLoader.LoadIcon(this, "gtk-cancel", Gtk.IconSize.Menu);
			btAnnullaBox.Add(btAnnullaImage);
			Gtk.Label btAnnullaLabel = new Gtk.Label();
			btAnnullaLabel.LabelProp = Mono.Unix.Catalog.GetString("Annulla");
			btAnnullaLabel.UseUnderline = true;
			btAnnullaBox.Add(btAnnullaLabel);
			btAnnullaAlignment.Add(btAnnullaBox);
			this.btAnnulla.Add(btAnnullaAlignment);
			this.hbuttonBottom.Add(this.btAnnulla);
			Gtk.ButtonBox.ButtonBoxChild btAnnullaChild = (Gtk.ButtonBox.ButtonBoxChild)this.hbuttonBottom[this.btAnnulla];
			btAnnullaChild.Expand = false;
			btAnnullaChild.Fill = false;

			this.btConferma = new Gtk.Button();
			this.btConferma.CanFocus = true;
			this.btConferma.Name = "btConferma";
			this.btConferma.UseUnderline = true;
			Gtk.Alignment btConfermaAlignment = new Gtk.Alignment(0.5F, 0.5F, 0F, 0F);
			Gtk.HBox btConfermaBox = new Gtk.HBox();
			btConfermaBox.Spacing = 2;
			Gtk.Image btConfermaImage = new Gtk.Image();
			btConfermaImage.Pixbuf = Stetic.IconLoader.LoadIcon(this, "gtk-ok", Gtk.IconSize.Menu);
			btConfermaBox.Add(btConfermaImage);
			Gtk.Label btConfermaLabel = new Gtk.Label();
			btConfermaLabel.LabelProp = Mono.Unix.Catalog.GetString("OK");
			btConfermaLabel.UseUnderline = true;
			btConfermaBox.Add(btConfermaLabel);
			btConfermaAlignment.Add(btConfermaBox);
			this.btConferma.Add(btConfermaAlignment);
			this.hbuttonBottom.Add(this.btConferma);
			Gtk.ButtonBox.ButtonBoxChild btConfermaChild = (Gtk.ButtonBox.ButtonBoxChild)this.hbuttonBottom[this.btConferma];
			btConfermaChild.Position = 1;
			btConfermaChild.Expand = false;
			btConfermaChild.Fill = false;

			this.vboxMain.Add(this.hbuttonBottom);
			Gtk.Box.BoxChild hbuttonBottomChild = (Gtk.Box.BoxChild)this.vboxMain[this.hbuttonBottom];
			hbuttonBottomChild.Position = 1;
			hbuttonBottomChild.Expand = false;
			hbuttonBottomChild.Fill = false;

			this.Add(this.vboxMain);
			// ShowAll on the root child makes every nested widget visible; widgets created with
			// new stay hidden until shown.
			if (this.Child != null)
				this.Child.ShowAll();
			// The default height is larger than the 390-pixel HeightRequest set above; the request
			// acts only as a minimum.
			this.DefaultWidth = 615;
			this.DefaultHeight = 420;
			this.Show();
			// Handlers are attached after Show, so no click can reach them before this point.
			this.btTest.Clicked += new System.EventHandler(this.OnBtTestClicked);
			this.btAutoScan.Clicked += new System.EventHandler(this.OnBtAutoScanClicked);
			this.btAnnulla.Clicked += new System.EventHandler(this.OnBtAnnullaClicked);
			this.btConferma.Clicked += new System.EventHandler(this.OnBtConfermaClicked);
		}

		/// <summary>
		/// Hides the window without saving anything; the widgets and any edits remain in memory.
		/// </summary>
		protected virtual void OnBtAnnullaClicked(object sender, System.EventArgs e)
		{
			Hide();
		}
		protected virtual void OnBtConfermaClicked(object sender, System.EventArgs e)
		{
			// Trim makes a whitespace-only password count as empty. The early return leaves the
			// window open and writes nothing.
			if(tePasswordLinux.Text.Trim()=="")
			{
				GtkMessageBox.Show(this, "Root Password " + Misc.GenTls(Translator.gsNoninserita));
				return;
			}

			// Every key used below must already exist in appSettings. The collection's indexer
			// returns null for a missing key, so the .Value access would throw and the method
			// would stop before saving.
			AppSettingsSection section = (AppSettingsSection)Misc.config.GetSection("appSettings");
			section.Settings["Server"].Value = teServer.Text;
			// Indices and booleans are stored as text, for example "2" or "True". The constructor
			// reads them back through Misc's int and bool getters.
			section.Settings["Language"].Value = cbLingua.Active.ToString();
			section.Settings["AutoRun"].Value = cbAutoRun.Active.ToString();
            section.Settings["LockWithoutServer"].Value=cbBloccaSenzaServer.Active.ToString();
			section.Settings["PortaGettoniera"].Value = cbPortaCom.Active.ToString();
			section.Settings["UsaGettoniera"].Value = cbGettoniera.Active.ToString();
			// Both passwords pass through EncDec.Encrypt with the value from Misc.Dordassap() as
			// the second argument, so only the encrypted text reaches the file.
			section.Settings["AccountPassword"].Value = ExplorerClientApplication.EncDec.Encrypt(tePasswordLinux.Text, Misc.Dordassap());
			section.Settings["WindowsAccount"].Value = teWindowsAccount.Text;
			section.Settings["WindowsPassword"].Value = ExplorerClientApplication.EncDec.Encrypt(teWindowsPassword.Text, Misc.Dordassap());
			// Full mode writes all settings, not just the changed ones. The file is written as
			// ec4.exe.config in Misc.StartDir(), joined with Misc.Slash().
			Misc.config.SaveAs(Misc.StartDir() + Misc.Slash() + "ec4.exe.config", ConfigurationSaveMode.Full);

			// Drops the cached section, so later ConfigurationManager reads see the newly saved
			// values.
			System.Configuration.ConfigurationManager.RefreshSection("appSettings");
			Hide();
		}

		protected virtual void OnBtAutoScanClicked(object sender, System.EventArgs e)
		{
			// Shows a busy cursor during the scan. It is reset to the arrow only after one of the
			// two message boxes returns, so an exception from ScanPorts would leave the busy
			// cursor in place.
			GdkWindow.Cursor = new Gdk.Cursor (Gdk.CursorType.Clock);
			int cPortaTrovata=GlobalData.gettoniera.ScanPorts();
			// A result of 0 or more is a found index, which is assigned straight to the combo; any
			// negative value takes the not-found branch.
			if(cPortaTrovata>=0)
			{
				cbPortaCom.Active = cPortaTrovata;
				// Reads ActiveText after the assignment above, so the message names the port that
				// was just selected.
				GtkMessageBox.Show(this, Misc.GenTls(Translator.gsLagettonieraharisposto) + " " + cbPortaCom.ActiveText);
			}
			else
				GtkMessageBox.Show(this, Misc.GenTls(Translator.gsNonEstatopossibileindividuarelagettoniera));
			GdkWindow.Cursor = new Gdk.Cursor (Gdk.CursorType.Arrow);
		}

		protected virtual void OnBtTestClicked(object sender, System.EventArgs e)
		{
			// Tests the port by its displayed name, not its index. The result only drives a
			// message and changes no control or setting.
			if(GlobalData.gettoniera.TestPort(cbPortaCom.ActiveText))
				GtkMessageBox.Show(this, Misc.GenTls(Translator.gsLagettonieraharisposto) + " " + cbPortaCom.ActiveText);
			else
				GtkMessageBox.Show(this, Misc.GenTls(Translator.gsTestfallito) + " !");
		}
	}
}
