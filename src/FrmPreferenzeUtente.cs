/*
 * A modal dialog where the logged-in user picks an interface language and may set a new password.
 * The constructor builds the widgets, translates them and fills the language combo, then selects
 * the language stored in the login data. Confirm first checks the current password against the
 * stored one, then checks that the two new-password entries match, and only then sends the change
 * to the server. On an "OK" reply the cached login text is patched in place so later reads see the
 * new values; any other reply is shown to the user. Cancel only hides the window.
 */
namespace ExplorerClientApplication
{
    using System;
    using Gdk;
    using Gtk;

    /// <summary>
    /// Widgets are placed at absolute pixel positions inside Gtk.Fixed containers, so moving or
    /// resizing one means editing its X/Y values by hand.
    /// </summary>
    public class FrmPreferenzeUtente : Gtk.Window
    {
        private Gtk.Fixed fixed1;
        private Label lbLingua;
        private ComboBox cbLingua;
        /// <summary>
        /// Masked entry for the password the user has now; it is checked against the stored login
        /// value before anything is sent.
        /// </summary>
        private Entry tePasswordAttuale;
        private Label lbPassword;
        private HSeparator hseparator1;
        private Frame gbPassword;
        private Alignment GtkAlignment2;
        private Gtk.Fixed fixed2;
        private Label lbPassword1;
        private Label lbConfermaPassword;
        private Entry tePassword;
        private Entry teConfermaPassword;
        private Label GtkLabel2;
        private Button btConferma;
        private Button btAnnulla;

        public FrmPreferenzeUtente() : base(Gtk.WindowType.Toplevel)
        {
            // Build must run first, because translation and combo filling both work on widgets
            // that only exist after it.
            this.Build();
            GlobalData.translator.TranslateUserForm(this);
            // The bound is inclusive, so MaxLanguage 2 gives three rows (0, 1, 2), and each row's
            // index equals its language number. Names come from the row for the current general
            // language, so the list is shown in the interface language.
            for (int i = 0; i <= Language.MaxLanguage; i++)
            {
                this.cbLingua.AppendText(Language.NomiLingue[GlobalData.generalLanguage, i]);
            }
            // Because the combo index equals the language number, the stored value selects the row
            // directly, and Active is later sent back as the chosen language.
            this.cbLingua.Active = GlobalData.loginData.IntValue("Language");
        }

        protected virtual void Build()
        {
            this.Name = "FrmPreferenzeUtente";
            this.Title = "Preferenze Utente";
            this.TypeHint = WindowTypeHint.Dialog;
            this.WindowPosition = WindowPosition.Center;
            this.Modal = true;
            // Outer container for the whole form; hex coordinates are plain pixels, e.g. 0xce is
            // 206.
            this.fixed1 = new Gtk.Fixed();
            this.fixed1.WidthRequest = 76;
            this.fixed1.HeightRequest = 195;
            this.fixed1.Name = "fixed1";
            this.fixed1.HasWindow = false;
            this.lbLingua = new Label();
            this.lbLingua.Name = "lbLingua";
            this.lbLingua.LabelProp = "Lingua";
            this.fixed1.Add(this.lbLingua);
            // The child wrapper is only available after Add, and its X/Y set the widget's position
            // inside the Fixed.
            Gtk.Fixed.FixedChild child = (Gtk.Fixed.FixedChild) this.fixed1[this.lbLingua];
            child.X = 12;
            child.Y = 0xce;
            this.cbLingua = ComboBox.NewText();
            this.cbLingua.WidthRequest = 180;
            this.cbLingua.Name = "cbLingua";
            this.fixed1.Add(this.cbLingua);
            Gtk.Fixed.FixedChild child2 = (Gtk.Fixed.FixedChild) this.fixed1[this.cbLingua];
            child2.X = 12;
            child2.Y = 0xe0;
            this.tePasswordAttuale = new Entry();
            this.tePasswordAttuale.WidthRequest = 180;
            this.tePasswordAttuale.CanFocus = true;
            this.tePasswordAttuale.Name = "tePassword";
            this.tePasswordAttuale.IsEditable = true;
            // With Visibility off, each typed character is drawn as the InvisibleChar below.
            this.tePasswordAttuale.Visibility = false;
            this.tePasswordAttuale.InvisibleChar = '●';
            this.fixed1.Add(this.tePasswordAttuale);
            Gtk.Fixed.FixedChild child3 = (Gtk.Fixed.FixedChild) this.fixed1[this.tePasswordAttuale];
            child3.X = 0x7c;
            child3.Y = 0x1c;
            this.lbPassword = new Label();
            this.lbPassword.Name = "lbPassword";
            this.lbPassword.LabelProp = "Password Attuale";
            this.fixed1.Add(this.lbPassword);
            Gtk.Fixed.FixedChild child4 = (Gtk.Fixed.FixedChild) this.fixed1[this.lbPassword];
            child4.X = 0x7c;
            child4.Y = 8;
            this.hseparator1 = new HSeparator();
            this.hseparator1.WidthRequest = 0x193;
            this.hseparator1.Name = "hseparator1";
            this.fixed1.Add(this.hseparator1);
            Gtk.Fixed.FixedChild child5 = (Gtk.Fixed.FixedChild) this.fixed1[this.hseparator1];
            child5.X = 12;
            child5.Y = 0x10f;
            // The frame groups the new-password entries; the alignment gives them a 12-pixel left
            // margin inside an inner Fixed.
            this.gbPassword = new Frame();
            this.gbPassword.WidthRequest = 0x194;
            this.gbPassword.Name = "gbPassword";
            this.GtkAlignment2 = new Alignment(0f, 0f, 1f, 1f);
            this.GtkAlignment2.Name = "GtkAlignment2";
            this.GtkAlignment2.LeftPadding = 12;
            this.fixed2 = new Gtk.Fixed();
            this.fixed2.WidthRequest = 0x160;
            this.fixed2.HeightRequest = 0x62;
            this.fixed2.Name = "fixed2";
            this.fixed2.HasWindow = false;
            this.lbPassword1 = new Label();
            this.lbPassword1.Name = "lbPassword1";
            this.lbPassword1.LabelProp = "Password";
            this.fixed2.Add(this.lbPassword1);
            Gtk.Fixed.FixedChild child6 = (Gtk.Fixed.FixedChild) this.fixed2[this.lbPassword1];
            child6.X = 12;
            child6.Y = 0x10;
            this.lbConfermaPassword = new Label();
            this.lbConfermaPassword.Name = "lbConfermaPassword";
            this.lbConfermaPassword.LabelProp = "Conferma Password";
            this.fixed2.Add(this.lbConfermaPassword);
            Gtk.Fixed.FixedChild child7 = (Gtk.Fixed.FixedChild) this.fixed2[this.lbConfermaPassword];
            child7.X = 200;
            child7.Y = 0x10;
            this.tePassword = new Entry();
            this.tePassword.CanFocus = true;
            this.tePassword.Name = "tbPassword";
            this.tePassword.IsEditable = true;
            this.tePassword.Visibility = false;
            this.tePassword.InvisibleChar = '●';
            this.fixed2.Add(this.tePassword);
            Gtk.Fixed.FixedChild child8 = (Gtk.Fixed.FixedChild) this.fixed2[this.tePassword];
            child8.X = 12;
            child8.Y = 0x25;
            this.teConfermaPassword = new Entry();
            this.teConfermaPassword.CanFocus = true;
            this.teConfermaPassword.Name = "tbConfermaPassword";
            this.teConfermaPassword.IsEditable = true;
            this.teConfermaPassword.Visibility = false;
            this.teConfermaPassword.InvisibleChar = '●';
            this.fixed2.Add(this.teConfermaPassword);
            Gtk.Fixed.FixedChild child9 = (Gtk.Fixed.FixedChild) this.fixed2[this.teConfermaPassword];
            child9.X = 200;
            child9.Y = 0x25;
            this.GtkAlignment2.Add(this.fixed2);
            this.gbPassword.Add(this.GtkAlignment2);
            this.GtkLabel2 = new Label();
            this.GtkLabel2.Name = "GtkLabel2";
            this.GtkLabel2.LabelProp = "Nuova Password";
            this.GtkLabel2.UseMarkup = true;
            // The frame's title is a separate label widget rather than a plain string.
            this.gbPassword.LabelWidget = this.GtkLabel2;
            this.fixed1.Add(this.gbPassword);
            Gtk.Fixed.FixedChild child10 = (Gtk.Fixed.FixedChild) this.fixed1[this.gbPassword];
            child10.X = 12;
            child10.Y = 0x46;
            this.btConferma = new Button();
            this.btConferma.WidthRequest = 90;
            this.btConferma.CanFocus = true;
            this.btConferma.Name = "btConferma";
            this.btConferma.UseUnderline = true;
            Alignment alignment = new Alignment(0.5f, 0.5f, 0f, 0f);
            Gtk.HBox widget = new Gtk.HBox();
            widget.Spacing = 2;
            Gtk.Image image = new Gtk.Image();
            // 0x16 asks for a 22-pixel icon from the default theme, with no lookup flags.
            image.Pixbuf = Gtk.IconTheme.Default.LoadIcon("gtk-ok", 0x16, 0);
            widget.Add(image);
            Label label = new Label();
            label.LabelProp = "Ok";
            label.UseUnderline = true;
            widget.Add(label);
            alignment.Add(widget);
            this.btConferma.Add(alignment);
            this.fixed1.Add(this.btConferma);
            Gtk.Fixed.FixedChild child11 = (Gtk.Fixed.FixedChild) this.fixed1[this.btConferma];
            child11.X = 0x147;
            child11.Y = 0x11a;
            this.btAnnulla = new Button();
            this.btAnnulla.WidthRequest = 90;
            this.btAnnulla.CanFocus = true;
            this.btAnnulla.Name = "btAnnulla";
            this.btAnnulla.UseUnderline = true;
            Alignment alignment2 = new Alignment(0.5f, 0.5f, 0f, 0f);
            Gtk.HBox box2 = new Gtk.HBox();
            box2.Spacing = 2;
            Gtk.Image image2 = new Gtk.Image();
            image2.Pixbuf = Gtk.IconTheme.Default.LoadIcon("gtk-cancel", 0x16, 0);
            box2.Add(image2);
            Label label2 = new Label();
            label2.LabelProp = "Annulla";
            label2.UseUnderline = true;
            box2.Add(label2);
            alignment2.Add(box2);
            this.btAnnulla.Add(alignment2);
            this.fixed1.Add(this.btAnnulla);
            Gtk.Fixed.FixedChild child12 = (Gtk.Fixed.FixedChild) this.fixed1[this.btAnnulla];
            child12.X = 0xe1;
            child12.Y = 0x11a;
            this.Add(this.fixed1);
            // ShowAll reaches only the child tree; showing the window itself is left to whoever
            // creates it.
            if (this.Child != null)
            {
                this.Child.ShowAll();
            }
            // Default size is 0x1b3 by 0x145, i.e. 435 by 325 pixels.
            this.DefaultWidth = 0x1b3;
            this.DefaultHeight = 0x145;
            // Handlers are attached at the end of Build, after every widget they read exists.
            this.btConferma.Clicked += new EventHandler(this.OnBtConfermaClicked);
            this.btAnnulla.Clicked += new EventHandler(this.OnBtAnnullaClicked);
        }

        private void OnBtAnnullaClicked(object sender, EventArgs e)
        {
            // Hiding keeps the instance and its typed text, so the same window can be shown again.
            this.Hide();
        }

        private void OnBtConfermaClicked(object sender, EventArgs e)
        {
            // Both sides are lowercased before comparing, so "Abc" matches a stored "aBC".
            if (this.tePasswordAttuale.Text.ToLower() != GlobalData.loginData.StringValue("Password").ToLower())
            {
                // The window stays open so the user can retype the current password.
                GtkMessageBox.Show(this, Misc.UserTls(Translator.usLapasswordattualenonEcorretta));
            }
            else if (this.teConfermaPassword.Text == this.tePassword.Text)
            {
                // Two empty new-password entries count as matching and reach this call. The server
                // gets the new password text, the chosen language number and the user id from the
                // login data.
                string risposta = GlobalData.server.CambioPreferenze(this.tePassword.Text, this.cbLingua.Active, GlobalData.loginData.IntValue("IDUser"));
                // Only the exact reply "OK" counts as success; anything else is treated as an
                // error text.
                if (risposta == "OK")
                {
                    GtkMessageBox.Show(this, Misc.UserTls(Translator.usLemodifichesarannoeffettivealprossimoaccesso));
                    // The login data is key=value text, so the old pair is swapped by string
                    // replace: stored 0 and chosen 2 turn "Language=0" into "Language=2".
                    GlobalData.loginData.textData = GlobalData.loginData.textData.Replace("Language=" + GlobalData.loginData.StringValue("Language"), "Language=" + this.cbLingua.Active.ToString());
                    // An empty new password leaves the cached password as it was, so only the
                    // language changes locally.
                    if (this.tePassword.Text != "")
                    {
                        GlobalData.loginData.textData = GlobalData.loginData.textData.Replace("Password=" + GlobalData.loginData.StringValue("Password"), "Password=" + this.tePassword.Text);
                    }
                    this.Hide();
                }
                else
                {
                    // Drops everything up to and including the first '=', so "ERR=message" shows
                    // "message". With no '=', IndexOf gives -1, Remove(0, 0) removes nothing, and
                    // the whole reply is shown.
                    risposta = risposta.Remove(0, risposta.IndexOf("=") + 1);
                    GtkMessageBox.Show(this, risposta);
                }
            }
            else
            {
                // The new entries differ, so nothing is sent and the dialog stays open for
                // correction.
                GtkMessageBox.Show(this, Misc.GenTls(Translator.gsLepasswordnoncoincidono));
            }
        }
    }
}
