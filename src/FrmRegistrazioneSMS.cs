/*
 * A modal GTK dialog collects a mobile number, an optional prepaid top-up code, and a set of
 * personal and address fields, then sends them to GlobalData.server.RichiestaRegistrazioneSMS. The
 * constructor runs Build, which creates every widget at fixed coordinates, then the translator,
 * then Place. Place reads integer server settings and shows, hides, colours and re-packs the field
 * pairs, then sets the frame positions, the window height and the button row. X, Y and almenoUno
 * are layout state that Place resets and PiazzaCmp advances. On click, btRegistra_Click validates
 * the fields, parses the birth date and calls the server; if no ErrorMsg comes back, it stores the
 * reply in GlobalData.creditData and hides the window.
 */
using System;
using Gtk;
using Gdk;
using GLib;
using Pango;
using Mono.Unix.Native;


namespace ExplorerClientApplication
{
	/// <summary>
	/// Each personal setting value means: 0 hides the field pair, 1 shows it white as optional, and
	/// any higher value shows it green. Validation treats the value 2 as required.
	/// </summary>
	public class FrmRegistrazioneSMS : Gtk.Window
	{
		private Gtk.Fixed fixedMain;
		private Gtk.Entry tbCellulare;
		private Gtk.Label lbCellulare;
		private Gtk.Entry tbCodiceRicarica;
		private Gtk.Label lbCodiceRicarica;
		private Gtk.Fixed fixed3;
		private Gtk.Frame gbIndirizzo;
		private Gtk.Alignment GtkAlignment2;
		private Gtk.Fixed fixedIndirizzo;
		private Gtk.Label lbCAP;
		private Gtk.Entry tbCitta;
		private Gtk.Label lbCitta;
		private Gtk.Entry tbIndirizzo;
		private Gtk.Label lbIndirizzo;
		private Gtk.Entry tbProv;
		private Gtk.Label lbProv;
		private Gtk.Entry tbCAP;
		private Gtk.Label lbFrameResid;
		private Gtk.Frame gbDatiPersonali;
		private Gtk.Alignment GtkAlignment1;
		private Gtk.Fixed fixedDatiPersonali;
		private Gtk.Label lbNome;
		private Gtk.Label lbDataDiNascita;
		private Gtk.Label lbNazione;
		private Gtk.Label lbTelefono;
		private Gtk.Label lbEMail;
		private Gtk.Entry tbNome;
		private Gtk.Entry tbDataDiNascita;
		private Gtk.DrawingArea drawingarea1;
		private Gtk.Entry tbTelefono;
		private Gtk.Entry tbNazione;
		private Gtk.Entry tbEMail;
		private Gtk.Entry tbCognome;
		private Gtk.Label lbCognome;
		private Gtk.Label lbFrameDatiPer;
		private Gtk.Label lbDatiObbligatori;
		private Gtk.Button btRegistra;
		private Gtk.Button btAnnulla;
		/// <summary>
		/// Layout cursor for PiazzaCmp: the top-left position of the next label/entry pair inside
		/// fixedDatiPersonali. Place sets it to (6, 10) before the first pair.
		/// </summary>
		private int X;
		private int Y;
		/// <summary>
		/// Set to true by PiazzaCmp when at least one personal pair is shown. Place uses it to
		/// decide whether the whole personal-data frame is visible.
		/// </summary>
		private bool almenoUno = false;

		/// <summary>
		/// Place must run after Build, because it looks up the FixedChild entries and frames that
		/// Build creates. It also runs after translation, so the visibility and positions it sets
		/// are the final ones.
		/// </summary>
		public FrmRegistrazioneSMS() : base(Gtk.WindowType.Toplevel)
		{
			Build();		
			
			GlobalData.translator.TranslateGeneralForm(this);
			Place();
			Focus = tbCellulare;
		}

		/// <summary>
		/// Builds the full widget tree with every field visible at its design position. The sizes
		/// and coordinates set here are only a starting layout, because Place later moves the
		/// address frame, the buttons and the hint label and overrides HeightRequest and
		/// DefaultHeight.
		/// </summary>
		protected virtual void Build()
		{
			WidthRequest = 340;
			HeightRequest = 400;

			Name = "FrmRegistrazioneSMS";
			Title = "Registrazione Tramite SMS";
			TypeHint = Gdk.WindowTypeHint.Dialog;
			WindowPosition = Gtk.WindowPosition.Center;
			Modal = true;

			// Container child fixedMain.Gtk.Container+ContainerChild
			this.fixedMain = new Gtk.Fixed();
			this.fixedMain.WidthRequest = 452;
			this.fixedMain.HeightRequest = 110;
			this.fixedMain.Name = "fixedMain";
			this.fixedMain.HasWindow = false;

			// Container child fixedMain.Gtk.Container+ContainerChild
			this.tbCellulare = new Gtk.Entry();
			this.tbCellulare.CanFocus = true;
			this.tbCellulare.Name = "tbCellulare";
			this.tbCellulare.IsEditable = true;
			this.tbCellulare.InvisibleChar = '●';
			// The mobile number is always validated, so its entry gets the same light green base
			// colour that SetColor uses for required fields, matching the lbDatiObbligatori hint.
			this.tbCellulare.ModifyBase(Gtk.StateType.Normal, new Gdk.Color(215, 255, 215));
			this.fixedMain.Add(this.tbCellulare);
			// Indexing a Fixed with a child returns its FixedChild, whose X and Y set the child's
			// position inside that container. The same pattern repeats for every child below.
			Gtk.Fixed.FixedChild w1 = ((Gtk.Fixed.FixedChild)(this.fixedMain[this.tbCellulare]));
			w1.X = 12;
			w1.Y = 36;

			// Container child fixedMain.Gtk.Container+ContainerChild
			this.lbCellulare = new Gtk.Label();
			this.lbCellulare.Name = "lbCellulare";
			this.lbCellulare.LabelProp = "Telefono Cellulare";
			this.fixedMain.Add(this.lbCellulare);
			Gtk.Fixed.FixedChild w2 = ((Gtk.Fixed.FixedChild)(this.fixedMain[this.lbCellulare]));
			w2.X = 12;
			w2.Y = 16;

			// Container child fixedMain.Gtk.Container+ContainerChild
			this.tbCodiceRicarica = new Gtk.Entry();
			this.tbCodiceRicarica.CanFocus = true;
			this.tbCodiceRicarica.Name = "tbCodiceRicarica";
			this.tbCodiceRicarica.IsEditable = true;
			this.tbCodiceRicarica.InvisibleChar = '●';
			this.fixedMain.Add(this.tbCodiceRicarica);
			Gtk.Fixed.FixedChild w3 = ((Gtk.Fixed.FixedChild)(this.fixedMain[this.tbCodiceRicarica]));
			w3.X = 211;
			w3.Y = 36;

			// Container child fixedMain.Gtk.Container+ContainerChild
			this.lbCodiceRicarica = new Gtk.Label();
			this.lbCodiceRicarica.Name = "lbCodiceRicarica";
			this.lbCodiceRicarica.LabelProp = "Codice Ricarica Prepagata";
			this.fixedMain.Add(this.lbCodiceRicarica);
			Gtk.Fixed.FixedChild w4 = ((Gtk.Fixed.FixedChild)(this.fixedMain[this.lbCodiceRicarica]));
			w4.X = 212;
			w4.Y = 16;

			// Container child fixedMain.Gtk.Container+ContainerChild
			this.fixed3 = new Gtk.Fixed();
			this.fixed3.Name = "fixed3";
			this.fixed3.HasWindow = false;
			this.fixedMain.Add(this.fixed3);
			Gtk.Fixed.FixedChild w7 = ((Gtk.Fixed.FixedChild)(this.fixedMain[this.fixed3]));
			w7.X = 40;
			w7.Y = 85;

			// Container child fixedMain.Gtk.Container+ContainerChild
			this.gbIndirizzo = new Gtk.Frame();
			this.gbIndirizzo.WidthRequest = 383;
			this.gbIndirizzo.HeightRequest = 144;
			this.gbIndirizzo.Name = "gbIndirizzo";
			this.gbIndirizzo.ShadowType = Gtk.ShadowType.EtchedOut;

			// Container child gbIndirizzo.Gtk.Container+ContainerChild
			this.GtkAlignment2 = new Gtk.Alignment(0F, 0F, 1F, 1F);
			this.GtkAlignment2.Name = "GtkAlignment2";
			this.GtkAlignment2.LeftPadding = 12;

			// Container child GtkAlignment2.Gtk.Container+ContainerChild
			this.fixedIndirizzo = new Gtk.Fixed();
			this.fixedIndirizzo.WidthRequest = 302;
			this.fixedIndirizzo.HeightRequest = 101;
			this.fixedIndirizzo.Name = "fixedIndirizzo";
			this.fixedIndirizzo.HasWindow = false;

			// Container child fixedIndirizzo.Gtk.Container+ContainerChild
			this.lbCAP = new Gtk.Label();
			this.lbCAP.Name = "lbCAP";
			this.lbCAP.LabelProp = "CAP";
			this.fixedIndirizzo.Add(this.lbCAP);
			Gtk.Fixed.FixedChild w11 = ((Gtk.Fixed.FixedChild)(this.fixedIndirizzo[this.lbCAP]));
			w11.X = 188;
			w11.Y = 10;

			// Container child fixedIndirizzo.Gtk.Container+ContainerChild
			this.tbCitta = new Gtk.Entry();
			this.tbCitta.CanFocus = true;
			this.tbCitta.Name = "tbCitta";
			this.tbCitta.IsEditable = true;
			this.tbCitta.InvisibleChar = '●';
			this.fixedIndirizzo.Add(this.tbCitta);
			Gtk.Fixed.FixedChild w12 = ((Gtk.Fixed.FixedChild)(this.fixedIndirizzo[this.tbCitta]));
			w12.X = 6;
			w12.Y = 88;

			// Container child fixedIndirizzo.Gtk.Container+ContainerChild
			this.lbCitta = new Gtk.Label();
			this.lbCitta.Name = "lbCitta";
			this.lbCitta.LabelProp = "Città";
			this.fixedIndirizzo.Add(this.lbCitta);
			Gtk.Fixed.FixedChild w13 = ((Gtk.Fixed.FixedChild)(this.fixedIndirizzo[this.lbCitta]));
			w13.X = 6;
			w13.Y = 70;

			// Container child fixedIndirizzo.Gtk.Container+ContainerChild
			this.tbIndirizzo = new Gtk.Entry();
			this.tbIndirizzo.CanFocus = true;
			this.tbIndirizzo.Name = "tbIndirizzo";
			this.tbIndirizzo.IsEditable = true;
			this.tbIndirizzo.InvisibleChar = '●';
			this.fixedIndirizzo.Add(this.tbIndirizzo);
			Gtk.Fixed.FixedChild w14 = ((Gtk.Fixed.FixedChild)(this.fixedIndirizzo[this.tbIndirizzo]));
			w14.X = 6;
			w14.Y = 28;

			// Container child fixedIndirizzo.Gtk.Container+ContainerChild
			this.lbIndirizzo = new Gtk.Label();
			this.lbIndirizzo.Name = "lbIndirizzo";
			this.lbIndirizzo.LabelProp = "Indirizzo";
			this.fixedIndirizzo.Add(this.lbIndirizzo);
			Gtk.Fixed.FixedChild w15 = ((Gtk.Fixed.FixedChild)(this.fixedIndirizzo[this.lbIndirizzo]));
			w15.X = 6;
			w15.Y = 10;

			// Container child fixedIndirizzo.Gtk.Container+ContainerChild
			this.tbProv = new Gtk.Entry();
			this.tbProv.CanFocus = true;
			this.tbProv.Name = "tbProv";
			this.tbProv.IsEditable = true;
			this.tbProv.InvisibleChar = '●';
			this.fixedIndirizzo.Add(this.tbProv);
			Gtk.Fixed.FixedChild w16 = ((Gtk.Fixed.FixedChild)(this.fixedIndirizzo[this.tbProv]));
			w16.X = 188;
			w16.Y = 88;

			// Container child fixedIndirizzo.Gtk.Container+ContainerChild
			this.lbProv = new Gtk.Label();
			this.lbProv.Name = "lbProv";
			this.lbProv.LabelProp = "Prov.";
			this.fixedIndirizzo.Add(this.lbProv);
			Gtk.Fixed.FixedChild w17 = ((Gtk.Fixed.FixedChild)(this.fixedIndirizzo[this.lbProv]));
			w17.X = 188;
			w17.Y = 70;

			// Container child fixedIndirizzo.Gtk.Container+ContainerChild
			this.tbCAP = new Gtk.Entry();
			this.tbCAP.CanFocus = true;
			this.tbCAP.Name = "tbCAP";
			this.tbCAP.IsEditable = true;
			this.tbCAP.InvisibleChar = '●';
			this.fixedIndirizzo.Add(this.tbCAP);
			Gtk.Fixed.FixedChild w18 = ((Gtk.Fixed.FixedChild)(this.fixedIndirizzo[this.tbCAP]));
			w18.X = 188;
			w18.Y = 28;
			this.GtkAlignment2.Add(this.fixedIndirizzo);
			this.gbIndirizzo.Add(this.GtkAlignment2);

			// Container child gbIndirizzo.Gtk.Frame+LabelContainerChild
			this.lbFrameResid = new Gtk.Label();
			this.lbFrameResid.Name = "lbFrameResid";
			this.lbFrameResid.LabelProp = "Residenza";
			this.lbFrameResid.UseMarkup = true;
			this.gbIndirizzo.LabelWidget = this.lbFrameResid;
			this.fixedMain.Add(this.gbIndirizzo);
			Gtk.Fixed.FixedChild w21 = ((Gtk.Fixed.FixedChild)(this.fixedMain[this.gbIndirizzo]));
			w21.X = 12;
			// This Y is only provisional: Place moves the address frame to just below the
			// personal-data frame, or up to that frame's position when the personal data is
			// hidden.
			w21.Y = 299;

			// Container child fixedMain.Gtk.Container+ContainerChild
			this.gbDatiPersonali = new Gtk.Frame();
			this.gbDatiPersonali.WidthRequest = 383;
			// The value 206 equals the height Place computes when all six personal pairs are
			// shown: the last row top Y=130 plus 76.
			this.gbDatiPersonali.HeightRequest = 206;
			this.gbDatiPersonali.Name = "gbDatiPersonali";
			this.gbDatiPersonali.ShadowType = Gtk.ShadowType.EtchedOut;

			// Container child gbDatiPersonali.Gtk.Container+ContainerChild
			this.GtkAlignment1 = new Gtk.Alignment(0F, 0F, 1F, 1F);
			this.GtkAlignment1.Name = "GtkAlignment1";
			this.GtkAlignment1.LeftPadding = 12;

			// Container child GtkAlignment1.Gtk.Container+ContainerChild
			this.fixedDatiPersonali = new Gtk.Fixed();
			this.fixedDatiPersonali.Name = "fixedDatiPersonali";
			this.fixedDatiPersonali.HasWindow = false;

			// Container child fixedDatiPersonali.Gtk.Container+ContainerChild
			this.lbNome = new Gtk.Label();
			this.lbNome.Name = "lbNome";
			this.lbNome.LabelProp = "Nome";
			this.fixedDatiPersonali.Add(this.lbNome);
			Gtk.Fixed.FixedChild w22 = ((Gtk.Fixed.FixedChild)(this.fixedDatiPersonali[this.lbNome]));
			w22.X = 6;
			w22.Y = 10;

			// Container child fixedDatiPersonali.Gtk.Container+ContainerChild
			this.lbDataDiNascita = new Gtk.Label();
			this.lbDataDiNascita.Name = "lbDataDiNascita";
			this.lbDataDiNascita.LabelProp = "Data di Nascita";
			this.fixedDatiPersonali.Add(this.lbDataDiNascita);
			Gtk.Fixed.FixedChild w23 = ((Gtk.Fixed.FixedChild)(this.fixedDatiPersonali[this.lbDataDiNascita]));
			w23.X = 6;
			w23.Y = 70;

			// Container child fixedDatiPersonali.Gtk.Container+ContainerChild
			this.lbNazione = new Gtk.Label();
			this.lbNazione.Name = "lbNazione";
			this.lbNazione.LabelProp = "Nazione";
			this.fixedDatiPersonali.Add(this.lbNazione);
			Gtk.Fixed.FixedChild w24 = ((Gtk.Fixed.FixedChild)(this.fixedDatiPersonali[this.lbNazione]));
			w24.X = 188;
			w24.Y = 70;

			// Container child fixedDatiPersonali.Gtk.Container+ContainerChild
			this.lbTelefono = new Gtk.Label();
			this.lbTelefono.Name = "lbTelefono";
			this.lbTelefono.LabelProp = "Telefono";
			this.fixedDatiPersonali.Add(this.lbTelefono);
			Gtk.Fixed.FixedChild w25 = ((Gtk.Fixed.FixedChild)(this.fixedDatiPersonali[this.lbTelefono]));
			w25.X = 6;
			w25.Y = 130;

			// Container child fixedDatiPersonali.Gtk.Container+ContainerChild
			this.lbEMail = new Gtk.Label();
			this.lbEMail.Name = "lbEMail";
			this.lbEMail.LabelProp = "E-Mail";
			this.fixedDatiPersonali.Add(this.lbEMail);
			Gtk.Fixed.FixedChild w26 = ((Gtk.Fixed.FixedChild)(this.fixedDatiPersonali[this.lbEMail]));
			w26.X = 188;
			w26.Y = 130;

			// Container child fixedDatiPersonali.Gtk.Container+ContainerChild
			this.tbNome = new Gtk.Entry();
			this.tbNome.CanFocus = true;
			this.tbNome.Name = "tbNome";
			this.tbNome.IsEditable = true;
			this.tbNome.InvisibleChar = '●';
			this.fixedDatiPersonali.Add(this.tbNome);
			Gtk.Fixed.FixedChild w27 = ((Gtk.Fixed.FixedChild)(this.fixedDatiPersonali[this.tbNome]));
			w27.X = 6;
			w27.Y = 28;

			// Container child fixedDatiPersonali.Gtk.Container+ContainerChild
			this.tbDataDiNascita = new Gtk.Entry();
			this.tbDataDiNascita.CanFocus = true;
			this.tbDataDiNascita.Name = "tbDataDiNascita";
			this.tbDataDiNascita.IsEditable = true;
			this.tbDataDiNascita.InvisibleChar = '●';
			this.fixedDatiPersonali.Add(this.tbDataDiNascita);
			Gtk.Fixed.FixedChild w28 = ((Gtk.Fixed.FixedChild)(this.fixedDatiPersonali[this.tbDataDiNascita]));
			w28.X = 6;
			w28.Y = 88;

			// Container child fixedDatiPersonali.Gtk.Container+ContainerChild
			this.drawingarea1 = new Gtk.DrawingArea();
			this.drawingarea1.Name = "drawingarea1";
			this.fixedDatiPersonali.Add(this.drawingarea1);
			Gtk.Fixed.FixedChild w29 = ((Gtk.Fixed.FixedChild)(this.fixedDatiPersonali[this.drawingarea1]));
			w29.X = 205;
			w29.Y = 75;

			// Container child fixedDatiPersonali.Gtk.Container+ContainerChild
			this.tbTelefono = new Gtk.Entry();
			this.tbTelefono.CanFocus = true;
			this.tbTelefono.Name = "tbTelefono";
			this.tbTelefono.IsEditable = true;
			this.tbTelefono.InvisibleChar = '●';
			this.fixedDatiPersonali.Add(this.tbTelefono);
			Gtk.Fixed.FixedChild w30 = ((Gtk.Fixed.FixedChild)(this.fixedDatiPersonali[this.tbTelefono]));
			w30.X = 6;
			w30.Y = 148;

			// Container child fixedDatiPersonali.Gtk.Container+ContainerChild
			this.tbNazione = new Gtk.Entry();
			this.tbNazione.CanFocus = true;
			this.tbNazione.Name = "tbNazione";
			this.tbNazione.IsEditable = true;
			this.tbNazione.InvisibleChar = '●';
			this.fixedDatiPersonali.Add(this.tbNazione);
			Gtk.Fixed.FixedChild w31 = ((Gtk.Fixed.FixedChild)(this.fixedDatiPersonali[this.tbNazione]));
			w31.X = 188;
			w31.Y = 88;

			// Container child fixedDatiPersonali.Gtk.Container+ContainerChild
			this.tbEMail = new Gtk.Entry();
			this.tbEMail.CanFocus = true;
			this.tbEMail.Name = "tbEMail";
			this.tbEMail.IsEditable = true;
			this.tbEMail.InvisibleChar = '●';
			this.fixedDatiPersonali.Add(this.tbEMail);
			Gtk.Fixed.FixedChild w32 = ((Gtk.Fixed.FixedChild)(this.fixedDatiPersonali[this.tbEMail]));
			w32.X = 188;
			w32.Y = 148;

			// Container child fixedDatiPersonali.Gtk.Container+ContainerChild
			this.tbCognome = new Gtk.Entry();
			this.tbCognome.CanFocus = true;
			this.tbCognome.Name = "tbCognome";
			this.tbCognome.IsEditable = true;
			this.tbCognome.InvisibleChar = '●';
			this.fixedDatiPersonali.Add(this.tbCognome);
			Gtk.Fixed.FixedChild w33 = ((Gtk.Fixed.FixedChild)(this.fixedDatiPersonali[this.tbCognome]));
			w33.X = 188;
			w33.Y = 28;

			// Container child fixedDatiPersonali.Gtk.Container+ContainerChild
			this.lbCognome = new Gtk.Label();
			this.lbCognome.Name = "lbCognome";
			this.lbCognome.LabelProp = "Cognome";
			this.fixedDatiPersonali.Add(this.lbCognome);
			Gtk.Fixed.FixedChild w34 = ((Gtk.Fixed.FixedChild)(this.fixedDatiPersonali[this.lbCognome]));
			w34.X = 188;
			w34.Y = 10;
			this.GtkAlignment1.Add(this.fixedDatiPersonali);
			this.gbDatiPersonali.Add(this.GtkAlignment1);

			// Container child gbDatiPersonali.Gtk.Frame+LabelContainerChild
			this.lbFrameDatiPer = new Gtk.Label();
			this.lbFrameDatiPer.Name = "lbFrameDatiPer";
			this.lbFrameDatiPer.LabelProp = "Dati Personali";
			this.lbFrameDatiPer.UseMarkup = true;
			this.gbDatiPersonali.LabelWidget = this.lbFrameDatiPer;
			this.fixedMain.Add(this.gbDatiPersonali);
			Gtk.Fixed.FixedChild w37 = ((Gtk.Fixed.FixedChild)(this.fixedMain[this.gbDatiPersonali]));
			w37.X = 12;
			w37.Y = 79;

			// Container child fixedMain.Gtk.Container+ContainerChild
			this.btRegistra = new Gtk.Button();
			this.btRegistra.WidthRequest = 90;
			this.btRegistra.CanFocus = true;
			this.btRegistra.Name = "btRegistra";
			this.btRegistra.UseUnderline = true;

			this.btRegistra.WidthRequest = 80;
			this.btRegistra.Clicked += new System.EventHandler(btRegistra_Click);

			// Container child btRegistra.Gtk.Container+ContainerChild
			Gtk.Alignment w38 = new Gtk.Alignment(0.5f, 0.5f, 0, 0);
			HBox w39 = new HBox();
			w39.Spacing = 2;

			// Container child GtkAlignment.Gtk.Container+ContainerChild
			Gtk.Image w40 = new Gtk.Image();
			// Loads a 22-pixel icon from the default icon theme and puts it in the button beside
			// the text label. The alignment (0.5, 0.5, 0, 0) keeps the icon and label centred at
			// their natural size.
			w40.Pixbuf = Gtk.IconTheme.Default.LoadIcon("stock_mail-forward",22, (Gtk.IconLookupFlags)0);
			w39.Add(w40);

			// Container child GtkHBox.Gtk.Container+ContainerChild
			Gtk.Label w42 = new Gtk.Label();
			w42.LabelProp = "Invia";
			w42.UseUnderline = true;
			w39.Add(w42);
			w38.Add(w39);
			this.btRegistra.Add(w38);
			this.fixedMain.Add(this.btRegistra);
			Gtk.Fixed.FixedChild w46 = ((Gtk.Fixed.FixedChild)(this.fixedMain[this.btRegistra]));
			w46.X = 317;
			// Provisional position; Place moves this button to HeightRequest - 40, and the cancel
			// button and hint label onto the same row.
			w46.Y = 448;

			// Container child fixedMain.Gtk.Container+ContainerChild
			this.btAnnulla = new Gtk.Button();
			this.btAnnulla.CanFocus = true;
			this.btAnnulla.Name = "btAnnulla";
			this.btAnnulla.UseUnderline = true;
			this.btAnnulla.WidthRequest = 80;
			this.btAnnulla.Clicked += new System.EventHandler(btAnnulla_Click);

			// Container child btAnnulla.Gtk.Container+ContainerChild
			Gtk.Alignment w47 = new Gtk.Alignment(0.5f, 0.5f, 0, 0);
			HBox w48 = new HBox();
			w48.Spacing = 2;

			// Container child GtkAlignment.Gtk.Container+ContainerChild
			Gtk.Image w49 = new Gtk.Image();
			w49.Pixbuf = Gtk.IconTheme.Default.LoadIcon ("gtk-cancel", 22, (Gtk.IconLookupFlags)0);
			w48.Add(w49);

			// Container child GtkHBox.Gtk.Container+ContainerChild
			Gtk.Label w50 = new Gtk.Label();
			w50.LabelProp = "Annulla";
			w50.UseUnderline = true;
			w48.Add(w50);
			w47.Add(w48);
			this.btAnnulla.Add(w47);
			this.fixedMain.Add(this.btAnnulla);
			Gtk.Fixed.FixedChild w53 = ((Gtk.Fixed.FixedChild)(this.fixedMain[this.btAnnulla]));
			w53.X = 225;
			w53.Y = 450;

			// Container child fixedMain.Gtk.Container+ContainerChild
			this.lbDatiObbligatori = new Gtk.Label();
			this.lbDatiObbligatori.Name = "lbDatiObbligatori";
			this.lbDatiObbligatori.LabelProp = "I dati in verde sono obbligatori";
			this.fixedMain.Add(this.lbDatiObbligatori);
			Gtk.Fixed.FixedChild w54 = ((Gtk.Fixed.FixedChild)(this.fixedMain[this.lbDatiObbligatori]));
			w54.X = 10;
			w54.Y = 454;
			this.Add(this.fixedMain);
			// ShowAll makes every descendant visible. Place runs after Build, so the Visible flags
			// it sets afterwards are the ones that last.
			if ((this.Child != null))
			{
				this.Child.ShowAll();
			}
			// These defaults apply only until Place replaces DefaultHeight with the height it
			// computes.
			this.DefaultWidth = 408;
			this.DefaultHeight = 515;
		}

		/// <summary>
		/// vis equal to 1 gives a white base colour, for an optional field. Every other value gives
		/// light green (215, 255, 215), the colour the hint label calls mandatory. PiazzaCmp only
		/// calls this with vis &gt; 0, so in practice 2 and above are green.
		/// </summary>
		private void SetColor(Entry tb,Int32 vis)
		{
			if (vis == 1)
				tb.ModifyBase(Gtk.StateType.Normal, new Gdk.Color(255, 255, 255));
			else
				tb.ModifyBase(Gtk.StateType.Normal, new Gdk.Color(215, 255, 215));
		}

		/// <summary>
		/// Places one label/entry pair in fx at the current X/Y cursor, with the entry 18 pixels
		/// below its label. The cursor then moves 180 pixels right. When X + 150 would pass 350,
		/// the cursor wraps to X=6 on a row 60 lower, which fits two pairs per row. Hidden pairs do
		/// not move the cursor, so later pairs close the gap.
		/// </summary>
		private void PiazzaCmp(Gtk.Label lb, Entry tb, Gtk.Fixed fx, Int32 vis)
		{
			Gtk.Fixed.FixedChild w1 = ((Gtk.Fixed.FixedChild)(fx[lb]));
			Gtk.Fixed.FixedChild w2 = ((Gtk.Fixed.FixedChild)(fx[tb]));

			if (vis > 0)
			{
				// Trace from (6,10): the first pair goes at X=6 and X becomes 186. The second
				// fits, since 186+150=336 is not more than 350, and X becomes 366. The third
				// wraps, since 516 is more than 350, and lands at (6,70).
				if (X + 150 > 350)
				{
					X = 6; Y = Y + 60;
				}
				w1.X = X;
				w1.Y = Y;
				w2.X = X;
				w2.Y = Y + 18;
				X = X + 180;
				almenoUno = true;
				lb.Visible = true;
				tb.Visible = true;
				SetColor(tb, vis);
			}				
			else
			{
				lb.Visible = false;
				tb.Visible = false;
			}
		}

		/// <summary>
		/// Lays out the form from server settings. First it packs the personal pairs and sizes
		/// their frame. Then it places the address frame below them, or in their place. Then it
		/// picks the window height from whichever frames are visible and lines up the buttons and
		/// hint label along the bottom.
		/// </summary>
		private void Place()
		{
			X = 6;
			Y = 10;
			
			// The top-up code entry and its label are shown only when the boolean setting is true.
			// btRegistra_Click checks the code length only while the entry is visible.
			tbCodiceRicarica.Visible = GlobalData.serverData.BoolValue("AutenticazioneSMSUsaRicarica");
			lbCodiceRicarica.Visible = tbCodiceRicarica.Visible;
				
			// Nome and Cognome read the same setting, so they are always shown or hidden together
			// and fill one row when both come first.
			almenoUno = false;
			PiazzaCmp(this.lbNome, this.tbNome, this.fixedDatiPersonali, GlobalData.serverData.IntValue("RegistrazioneSMSNomeECognome"));
			PiazzaCmp(this.lbCognome, this.tbCognome, this.fixedDatiPersonali, GlobalData.serverData.IntValue("RegistrazioneSMSNomeECognome"));
			PiazzaCmp(this.lbDataDiNascita, this.tbDataDiNascita, this.fixedDatiPersonali, GlobalData.serverData.IntValue("RegistrazioneSMSDataDiNascita"));
			PiazzaCmp(this.lbNazione, this.tbNazione, this.fixedDatiPersonali, GlobalData.serverData.IntValue("RegistrazioneSMSNazione"));
			PiazzaCmp(this.lbTelefono, tbTelefono, fixedDatiPersonali, GlobalData.serverData.IntValue("RegistrazioneSMSTelefono"));
			PiazzaCmp(this.lbEMail, this.tbEMail, this.fixedDatiPersonali, GlobalData.serverData.IntValue("RegistrazioneSMSEMail"));
			gbDatiPersonali.Visible = this.almenoUno;
			// Y is now the top of the last placed row, so adding 76 covers that row's label and
			// entry plus the frame border. With all six pairs shown, Y=130 and the height is 206.
			// With none shown, the frame is hidden anyway.
			gbDatiPersonali.HeightRequest = Y + 76;
			Gtk.Fixed.FixedChild w1 = ((Gtk.Fixed.FixedChild)(this.fixedMain[this.gbIndirizzo]));
			Gtk.Fixed.FixedChild cfix = ((Gtk.Fixed.FixedChild)(this.fixedMain[this.gbDatiPersonali]));

			if (gbDatiPersonali.Visible)
			{
				// Leaves an 8-pixel gap under the personal frame. For example, 79 + 206 + 8 = 293
				// when every pair is shown.
				this.fixedMain.Move(this.gbIndirizzo, w1.X, cfix.Y + gbDatiPersonali.HeightRequest + 8);
			}
			else
				this.fixedMain.Move(this.gbIndirizzo, w1.X, cfix.Y);

			
			// A single setting controls the whole address frame and the colour of all four of its
			// entries. There is no per-field choice here.
			gbIndirizzo.Visible = GlobalData.serverData.IntValue("RegistrazioneSMSIndirizzo") > 0;
			if (gbIndirizzo.Visible)
			{
				// The height uses w1.Y, which is read after the Move above. For example, a frame
				// at 293 gives 293 + 144 + 56 = 493.
				HeightRequest = w1.Y + gbIndirizzo.HeightRequest  + 56;
				SetColor(tbIndirizzo, GlobalData.serverData.IntValue("RegistrazioneSMSIndirizzo"));
				SetColor(tbCAP, GlobalData.serverData.IntValue("RegistrazioneSMSIndirizzo"));
				SetColor(tbCitta, GlobalData.serverData.IntValue("RegistrazioneSMSIndirizzo"));
				SetColor(tbProv, GlobalData.serverData.IntValue("RegistrazioneSMSIndirizzo"));
			}
			else if (gbDatiPersonali.Visible)
				HeightRequest = cfix.Y + gbDatiPersonali.HeightRequest +50;
			else
			{
				// With no personal or address frame, the dialog holds only the mobile and top-up
				// row, so it shrinks to 130 and the hint about green fields is hidden.
				HeightRequest = 130;
				this.lbDatiObbligatori.Visible = false;				
			}
			this.DefaultHeight = HeightRequest;
			Gtk.Fixed.FixedChild w2 = ((Gtk.Fixed.FixedChild)(this.fixedMain[this.btRegistra]));
			Gtk.Fixed.FixedChild w3 = ((Gtk.Fixed.FixedChild)(this.fixedMain[this.btAnnulla]));
			// The button row sits 40 pixels above the computed height, for example 493 - 40 = 453.
			// btAnnulla and the hint label then take w2.Y, which is read after this move, so all
			// three share that row. The hint label sits 4 pixels lower.
			this.fixedMain.Move(this.btRegistra, w2.X, this.HeightRequest - 40);
			this.fixedMain.Move(this.btAnnulla, w3.X, w2.Y);
			this.fixedMain.Move(this.lbDatiObbligatori, 12, w2.Y + 4);
			
		}

		/// <summary>
		/// Validates in a fixed order and stops at the first failure, showing a translated message
		/// and moving focus to the field at fault. The order is: mobile number, top-up code, then
		/// each field whose setting is 2. Only after every check passes does it send the request.
		/// </summary>
		private void btRegistra_Click(object sender, EventArgs e)
		{
			// The mobile number must be at least 8 characters long and pass Misc.OnlyNumber. There
			// is no upper length limit here.
			if (tbCellulare.Text.Length < 8 || !Misc.OnlyNumber(tbCellulare.Text))
			{
				Focus = this.tbCellulare;
				GtkMessageBox.Show(this, Misc.GenTls(Translator.gsIlcellularenonEcorretto));
				return;
			}
			// A blank top-up code is accepted. A non-blank one must be exactly 8 characters after
			// trimming.
			if (tbCodiceRicarica.Visible && tbCodiceRicarica.Text.Trim() != "" && tbCodiceRicarica.Text.Trim().Length != 8)
			{
				Focus = this.tbCodiceRicarica;
				GtkMessageBox.Show(this, Misc.GenTls(Translator.gsIlcodicedellaricaricanonEcorretto));
				return;
			}
			// Only the value 2 makes these fields required. With setting 1, blank text passes and
			// is sent as is.
			if (GlobalData.serverData.IntValue("RegistrazioneSMSNomeECognome") == 2)
			{
				if (tbNome.Text.Trim() == "")
				{
					GtkMessageBox.Show(this, Misc.GenTls(Translator.gsPrimoNome) + " " + Misc.GenTls(Translator.gsNoninserito));
					this.Focus = this.tbNome;
					return;
				}
				if (tbCognome.Text.Trim() == "")
				{
					GtkMessageBox.Show(this, Misc.GenTls(Translator.gsCognome) + " " + Misc.GenTls(Translator.gsNoninserito));
					this.Focus = this.tbCognome;
					return;
				}
			}
			if (GlobalData.serverData.IntValue("RegistrazioneSMSNazione") == 2 && tbNazione.Text.Trim()== "")
			{
				GtkMessageBox.Show(this, Misc.GenTls(Translator.gsNazione) + " " + Misc.GenTls(Translator.gsNoninserita));
				this.Focus = this.tbNazione;
				return;
			}
			if (GlobalData.serverData.IntValue("RegistrazioneSMSTelefono") == 2 && tbTelefono.Text.Trim() == "")
			{
				GtkMessageBox.Show(this, Misc.GenTls(Translator.gsTelefono) + " " + Misc.GenTls(Translator.gsNoninserito));
				this.Focus = this.tbTelefono;
				return;
			}

			if (GlobalData.serverData.IntValue("RegistrazioneSMSEMail") == 2 && tbEMail.Text.Trim() == "")
			{
				GtkMessageBox.Show(this, Misc.GenTls(Translator.gsEMail) + " " + Misc.GenTls(Translator.gsNoninserita));
				this.Focus = this.tbEMail;
				return;
			}
			// Address fields are checked one at a time in the order street, CAP, city, province,
			// so the user is told about the first empty one.
			if (GlobalData.serverData.IntValue("RegistrazioneSMSIndirizzo") == 2)
			{
				if (tbIndirizzo.Text.Trim() == "")
				{
					GtkMessageBox.Show(this, Misc.GenTls(Translator.gsIndirizzo) + " " + Misc.GenTls(Translator.gsNoninserito));
					this.Focus = this.tbIndirizzo;
					return;
				}
				if (tbCAP.Text.Trim() == "")
				{
					GtkMessageBox.Show(this, Misc.GenTls(Translator.gsCAP) + " " + Misc.GenTls(Translator.gsNoninserito));
					this.Focus = this.tbCAP;
					return;
				}
				if (tbCitta.Text.Trim() == "")
				{
					GtkMessageBox.Show(this, Misc.GenTls(Translator.gsCitta) + " " + Misc.GenTls(Translator.gsNoninserita));
					this.Focus = this.tbCitta;
					return;
				}
				if (tbProv.Text.Trim() == "")
				{
					GtkMessageBox.Show(this, Misc.GenTls(Translator.gsProvincia) + " " + Misc.GenTls(Translator.gsNoninserita));
					this.Focus = this.tbProv;
					return;
				}
			}		
			
			// Hidden and blank entries are still sent with whatever text they hold, so the server
			// gets every field in a fixed argument order.
			VariablesData retData = new VariablesData();			
			try
			{
				string dataDiNascita = "";
				// The birth date has no separate empty check. When its setting is 2 and the field
				// is blank, DateTime.Parse("") throws FormatException, and the user sees the
				// invalid-date message. A valid date is reformatted with ToShortDateString under
				// the current culture.
				if (tbDataDiNascita.Text.Trim() != "" || GlobalData.serverData.IntValue("RegistrazioneSMSDataDiNascita") == 2)
					dataDiNascita = DateTime.Parse(tbDataDiNascita.Text).ToShortDateString();
				// The wait cursor is set only after the date parses, and the finally block clears
				// it on every path out of the try, including the early return from the catch.
				this.GdkWindow.Cursor = new Gdk.Cursor(Gdk.CursorType.Clock);
				retData.textData = GlobalData.server.RichiestaRegistrazioneSMS(
						tbCellulare.Text,
						tbNome.Text,
						tbCognome.Text, 
						dataDiNascita,
						tbNazione.Text,
						tbIndirizzo.Text,
						tbCAP.Text,
						tbCitta.Text,
						tbProv.Text,
						tbEMail.Text,
						tbCodiceRicarica.Text,
						tbTelefono.Text
					);
			}
			catch (FormatException)
			{
				GtkMessageBox.Show(this, Misc.GenTls(Translator.gsLadataimmessanonEvalida));
				this.Focus = this.tbDataDiNascita;
				return;
			}
			finally
			{
				this.GdkWindow.Cursor = null;
			}					
			// A non-empty ErrorMsg in the reply is shown to the user and the window stays open, so
			// the user can correct the input and send again.
			if (retData.StringValue("ErrorMsg") != "")
				GtkMessageBox.Show(this, retData.StringValue("ErrorMsg"));
			else
			{
				// On success, the raw reply text replaces GlobalData.creditData's content before
				// the confirmation message, and then the window is hidden.
				GlobalData.creditData.textData = retData.textData;
				GtkMessageBox.Show(this, Misc.GenTls(Translator.gsRichiestainviataAbrevericeveraiunSMScontenente));
				this.Hide();
			}
		}

		/// <summary>
		/// Hides the window without destroying it and without sending anything.
		/// </summary>
		private void btAnnulla_Click(object sender, EventArgs e)
		{
			this.Hide();
		}
	}
}
