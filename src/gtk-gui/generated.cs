/*
 * Build methods for the three windows. Each creates the widgets behind the fields that the other
 * partial halves use, places them on a Gtk.Fixed at pixel coordinates, sets sizes and connects
 * button and text-view events to handlers in those halves. The constructors call Build first and
 * only then translate and relabel, so the literal texts here are starting values. The chat and
 * prepaid forms show themselves at the end of Build. The SMS form does not call Show, skips
 * Stetic.Gui.Initialize, is modal and loads its icon from the default icon theme.
 */
namespace ExplorerClientApplication {
    
    
    public partial class FrmClientChat {
        
        /// <summary>
        /// Every widget of the chat window sits in this container at absolute positions, so moving
        /// or resizing one means editing its X and Y below by hand.
        /// </summary>
        private global::Gtk.Fixed fixedMain;
        
        private global::Gtk.Label lbDiscussione;
        
        private global::Gtk.ScrolledWindow GtkScrolledWindow1;
        
        /// <summary>
        /// Input box: btInvia_Click reads its buffer, sends it and then clears it.
        /// </summary>
        private global::Gtk.TextView tbMessaggio;
        
        private global::Gtk.Label lbinviamessaggio;
        
        private global::Gtk.ScrolledWindow GtkScrolledWindow;
        
        /// <summary>
        /// Transcript that ShowChat and btInvia_Click both append to by reassigning the whole
        /// buffer text.
        /// </summary>
        private global::Gtk.TextView tbDiscussione;
        
        private global::Gtk.Button btInvia;
        
        protected virtual void Build() {
            // Sets up the Stetic runtime before any widget of this window is created.
            global::Stetic.Gui.Initialize(this);
            // Widget ExplorerClientApplication.FrmClientChat
            this.Name = "ExplorerClientApplication.FrmClientChat";
            // Catalog.GetString looks the string up in the gettext catalog and returns it
            // unchanged when no translation exists.
            this.Title = global::Mono.Unix.Catalog.GetString("Messaggio all\'amministratore");
            this.WindowPosition = global::Gtk.WindowPosition.CenterOnParent;
            // Container child ExplorerClientApplication.FrmClientChat.Gtk.Container+ContainerChild
            this.fixedMain = new global::Gtk.Fixed();
            this.fixedMain.Name = "fixedMain";
            // With HasWindow false, the Fixed draws into its parent's window instead of owning
            // one.
            this.fixedMain.HasWindow = false;
            // Container child fixedMain.Gtk.Fixed+FixedChild
            this.lbDiscussione = new global::Gtk.Label();
            this.lbDiscussione.Name = "lbDiscussione";
            this.lbDiscussione.LabelProp = "Discussione";
            this.fixedMain.Add(this.lbDiscussione);
            // The indexer returns the child's packing record, and its X and Y set the pixel offset
            // inside fixedMain.
            global::Gtk.Fixed.FixedChild w1 = ((global::Gtk.Fixed.FixedChild)(this.fixedMain[this.lbDiscussione]));
            w1.X = 12;
            w1.Y = 15;
            // Container child fixedMain.Gtk.Fixed+FixedChild
            this.GtkScrolledWindow1 = new global::Gtk.ScrolledWindow();
            // Only a width is requested; the height follows the text view's own request.
            this.GtkScrolledWindow1.WidthRequest = 332;
            this.GtkScrolledWindow1.Name = "GtkScrolledWindow1";
            this.GtkScrolledWindow1.ShadowType = global::Gtk.ShadowType.In;
            // Container child GtkScrolledWindow1.Gtk.Container+ContainerChild
            this.tbMessaggio = new global::Gtk.TextView();
            this.tbMessaggio.CanFocus = true;
            this.tbMessaggio.Name = "tbMessaggio";
            this.GtkScrolledWindow1.Add(this.tbMessaggio);
            this.fixedMain.Add(this.GtkScrolledWindow1);
            // The message area at y 223 sits just below its label at y 203.
            global::Gtk.Fixed.FixedChild w3 = ((global::Gtk.Fixed.FixedChild)(this.fixedMain[this.GtkScrolledWindow1]));
            w3.X = 12;
            w3.Y = 223;
            // Container child fixedMain.Gtk.Fixed+FixedChild
            this.lbinviamessaggio = new global::Gtk.Label();
            this.lbinviamessaggio.Name = "lbinviamessaggio";
            this.lbinviamessaggio.LabelProp = "Messaggio";
            this.fixedMain.Add(this.lbinviamessaggio);
            global::Gtk.Fixed.FixedChild w4 = ((global::Gtk.Fixed.FixedChild)(this.fixedMain[this.lbinviamessaggio]));
            w4.X = 12;
            w4.Y = 203;
            // Container child fixedMain.Gtk.Fixed+FixedChild
            this.GtkScrolledWindow = new global::Gtk.ScrolledWindow();
            // The transcript requests 442 by 143 pixels and scrolls beyond that. It starts at y
            // 35, under lbDiscussione at y 15.
            this.GtkScrolledWindow.WidthRequest = 442;
            this.GtkScrolledWindow.HeightRequest = 143;
            this.GtkScrolledWindow.Name = "GtkScrolledWindow";
            this.GtkScrolledWindow.ShadowType = global::Gtk.ShadowType.In;
            // Container child GtkScrolledWindow.Gtk.Container+ContainerChild
            this.tbDiscussione = new global::Gtk.TextView();
            this.tbDiscussione.CanFocus = true;
            this.tbDiscussione.Name = "tbDiscussione";
            this.GtkScrolledWindow.Add(this.tbDiscussione);
            this.fixedMain.Add(this.GtkScrolledWindow);
            global::Gtk.Fixed.FixedChild w6 = ((global::Gtk.Fixed.FixedChild)(this.fixedMain[this.GtkScrolledWindow]));
            w6.X = 12;
            w6.Y = 35;
            // Container child fixedMain.Gtk.Fixed+FixedChild
            this.btInvia = new global::Gtk.Button();
            this.btInvia.WidthRequest = 90;
            this.btInvia.CanFocus = true;
            this.btInvia.Name = "btInvia";
            this.btInvia.UseUnderline = true;
            // Container child btInvia.Gtk.Container+ContainerChild
            global::Gtk.Alignment w7 = new global::Gtk.Alignment(0.5F, 0.5F, 0F, 0F);
            // Container child GtkAlignment.Gtk.Container+ContainerChild
            global::Gtk.HBox w8 = new global::Gtk.HBox();
            w8.Spacing = 2;
            // Container child GtkHBox.Gtk.Container+ContainerChild
            global::Gtk.Image w9 = new global::Gtk.Image();
            // The icon is looked up by name at menu size. The constructor later replaces the label
            // next to it through Misc.SetButtonText.
            w9.Pixbuf = global::Stetic.IconLoader.LoadIcon(this, "stock_mail-forward", global::Gtk.IconSize.Menu);
            w8.Add(w9);
            // Container child GtkHBox.Gtk.Container+ContainerChild
            global::Gtk.Label w10 = new global::Gtk.Label();
            w10.LabelProp = global::Mono.Unix.Catalog.GetString("Invia");
            // UseUnderline makes an underscore in the text mark the mnemonic key.
            w10.UseUnderline = true;
            w8.Add(w10);
            w7.Add(w8);
            this.btInvia.Add(w7);
            this.fixedMain.Add(this.btInvia);
            // At x 363, y 222 the send button lines up with the message area on its left.
            global::Gtk.Fixed.FixedChild w14 = ((global::Gtk.Fixed.FixedChild)(this.fixedMain[this.btInvia]));
            w14.X = 363;
            w14.Y = 222;
            this.Add(this.fixedMain);
            // ShowAll on the child makes every nested widget visible; calling Show on the window
            // alone would leave them hidden.
            if ((this.Child != null)) {
                this.Child.ShowAll();
            }
            this.DefaultWidth = 469;
            this.DefaultHeight = 343;
            // The window is already visible when the constructor returns, so the first ShowChat on
            // a newly built form takes its focus branch instead of Show.
            this.Show();
            // Connected last, after the whole widget tree exists.
            this.btInvia.Clicked += new global::System.EventHandler(this.btInvia_Click);
        }
    }
}
namespace ExplorerClientApplication {
    
    
    public partial class FrmInsCodicePrepagato {
        
        /// <summary>
        /// Holds the separator, button, entry and label of the prepaid-code window.
        /// </summary>
        private global::Gtk.Fixed fixed3;
        
        private global::Gtk.HSeparator hseparator1;
        
        private global::Gtk.Button btRicarica;
        
        /// <summary>
        /// Code entry. No length limit is set here; the 8-character check lives in
        /// btRicarica_Click.
        /// </summary>
        private global::Gtk.Entry tbCodiceRicarica;
        
        private global::Gtk.Label lbInsCodiceRicaricaPrepagata;
        
        protected virtual void Build() {
            global::Stetic.Gui.Initialize(this);
            // Widget ExplorerClientApplication.FrmInsCodicePrepagato
            this.Name = "ExplorerClientApplication.FrmInsCodicePrepagato";
            this.Title = global::Mono.Unix.Catalog.GetString("Ricarica il conto");
            // The dialog hint lets the window manager treat this as a dialog, and Resizable and
            // AllowGrow set to false keep its size constant.
            this.TypeHint = global::Gdk.WindowTypeHint.Dialog;
            this.WindowPosition = global::Gtk.WindowPosition.CenterOnParent;
            this.Resizable = false;
            this.AllowGrow = false;
            // With a 1 by 1 default and resizing off, the window takes the size its children
            // request.
            this.DefaultWidth = 1;
            this.DefaultHeight = 1;
            // Container child ExplorerClientApplication.FrmInsCodicePrepagato.Gtk.Container+ContainerChild
            this.fixed3 = new global::Gtk.Fixed();
            this.fixed3.WidthRequest = 0;
            this.fixed3.Name = "fixed3";
            this.fixed3.HasWindow = false;
            // Container child fixed3.Gtk.Fixed+FixedChild
            this.hseparator1 = new global::Gtk.HSeparator();
            // The 350-pixel separator also sets the content width, and the button at x 283 ends
            // close to its right edge.
            this.hseparator1.WidthRequest = 350;
            this.hseparator1.Name = "hseparator1";
            this.fixed3.Add(this.hseparator1);
            global::Gtk.Fixed.FixedChild w1 = ((global::Gtk.Fixed.FixedChild)(this.fixed3[this.hseparator1]));
            w1.X = 11;
            w1.Y = 74;
            // Container child fixed3.Gtk.Fixed+FixedChild
            this.btRicarica = new global::Gtk.Button();
            this.btRicarica.CanFocus = true;
            this.btRicarica.Name = "btRicarica";
            this.btRicarica.UseUnderline = true;
            // Container child btRicarica.Gtk.Container+ContainerChild
            global::Gtk.Alignment w2 = new global::Gtk.Alignment(0.5F, 0.5F, 0F, 0F);
            // Container child GtkAlignment.Gtk.Container+ContainerChild
            global::Gtk.HBox w3 = new global::Gtk.HBox();
            w3.Spacing = 2;
            // Container child GtkHBox.Gtk.Container+ContainerChild
            global::Gtk.Image w4 = new global::Gtk.Image();
            // Stock "gtk-apply" icon, loaded at menu size.
            w4.Pixbuf = global::Stetic.IconLoader.LoadIcon(this, "gtk-apply", global::Gtk.IconSize.Menu);
            w3.Add(w4);
            // Container child GtkHBox.Gtk.Container+ContainerChild
            global::Gtk.Label w5 = new global::Gtk.Label();
            w5.LabelProp = global::Mono.Unix.Catalog.GetString("Ricarica");
            w5.UseUnderline = true;
            w3.Add(w5);
            w2.Add(w3);
            this.btRicarica.Add(w2);
            this.fixed3.Add(this.btRicarica);
            global::Gtk.Fixed.FixedChild w9 = ((global::Gtk.Fixed.FixedChild)(this.fixed3[this.btRicarica]));
            w9.X = 283;
            w9.Y = 82;
            // Container child fixed3.Gtk.Fixed+FixedChild
            this.tbCodiceRicarica = new global::Gtk.Entry();
            this.tbCodiceRicarica.CanFocus = true;
            this.tbCodiceRicarica.Name = "tbCodiceRicarica";
            this.tbCodiceRicarica.IsEditable = true;
            // The invisible character applies only when the entry's Visibility is turned off, and
            // it is not turned off here.
            this.tbCodiceRicarica.InvisibleChar = '●';
            this.fixed3.Add(this.tbCodiceRicarica);
            global::Gtk.Fixed.FixedChild w10 = ((global::Gtk.Fixed.FixedChild)(this.fixed3[this.tbCodiceRicarica]));
            w10.X = 9;
            w10.Y = 38;
            // Container child fixed3.Gtk.Fixed+FixedChild
            this.lbInsCodiceRicaricaPrepagata = new global::Gtk.Label();
            this.lbInsCodiceRicaricaPrepagata.Name = "lbInsCodiceRicaricaPrepagata";
            // Unlike the title and button text, this label is not passed through
            // Catalog.GetString.
            this.lbInsCodiceRicaricaPrepagata.LabelProp = "Inserisci il codice numerico della ricarica prepagata";
            this.fixed3.Add(this.lbInsCodiceRicaricaPrepagata);
            global::Gtk.Fixed.FixedChild w11 = ((global::Gtk.Fixed.FixedChild)(this.fixed3[this.lbInsCodiceRicaricaPrepagata]));
            w11.X = 10;
            w11.Y = 16;
            this.Add(this.fixed3);
            if ((this.Child != null)) {
                this.Child.ShowAll();
            }
            this.Show();
            // Clicked is the only event connected for this window.
            this.btRicarica.Clicked += new global::System.EventHandler(this.btRicarica_Click);
        }
    }
}
namespace ExplorerClientApplication {
    
    
    public partial class FrmInvioSMS {
        
        /// <summary>
        /// Container for every widget of the SMS form, positioned by pixel offsets below.
        /// </summary>
        private global::Gtk.Fixed fixedMain;
        
        private global::Gtk.Entry tbCellulare;
        
        private global::Gtk.Label lbCellulare;
        
        private global::Gtk.Entry tbMittenteSMS;
        
        private global::Gtk.Label lbMittente;
        
        private global::Gtk.Label lbTestoSMS;
        
        private global::Gtk.TextView tbTestoSMS;
        
        private global::Gtk.Button btInvia;
        
        private global::Gtk.Label lbCaratteriRimasti;
        
        /// <summary>
        /// Unlike the other two Build methods, this one neither initialises Stetic nor calls Show,
        /// so whoever creates the form decides when it appears.
        /// </summary>
        protected virtual void Build() {
            // Widget ExplorerClientApplication.FrmInvioSMS
            this.Name = "FrmInvioSMS";
            this.TypeHint = global::Gdk.WindowTypeHint.Dialog;
            this.WindowPosition = global::Gtk.WindowPosition.Center;
            // While the form is open, Modal blocks input to the application's other windows.
            this.Modal = true;
            this.Title = "Invio SMS";
            // Container child ExplorerClientApplication.FrmInvioSMS.Gtk.Container+ContainerChild
            this.fixedMain = new global::Gtk.Fixed();
            this.fixedMain.WidthRequest = 0;
            this.fixedMain.HeightRequest = 110;
            this.fixedMain.Name = "fixedMain";
            this.fixedMain.HasWindow = false;
            // Container child fixedMain.Gtk.Fixed+FixedChild
            this.tbCellulare = new global::Gtk.Entry();
            this.tbCellulare.CanFocus = true;
            this.tbCellulare.Name = "tbCellulare";
            this.tbCellulare.IsEditable = true;
            this.tbCellulare.InvisibleChar = '●';
            this.fixedMain.Add(this.tbCellulare);
            global::Gtk.Fixed.FixedChild w1 = ((global::Gtk.Fixed.FixedChild)(this.fixedMain[this.tbCellulare]));
            w1.X = 12;
            w1.Y = 36;
            // Container child fixedMain.Gtk.Fixed+FixedChild
            this.lbCellulare = new global::Gtk.Label();
            this.lbCellulare.Name = "lbCellulare";
            this.lbCellulare.LabelProp = "Telefono Cellulare";
            this.fixedMain.Add(this.lbCellulare);
            global::Gtk.Fixed.FixedChild w2 = ((global::Gtk.Fixed.FixedChild)(this.fixedMain[this.lbCellulare]));
            w2.X = 12;
            w2.Y = 16;
            // Container child fixedMain.Gtk.Fixed+FixedChild
            this.tbMittenteSMS = new global::Gtk.Entry();
            this.tbMittenteSMS.CanFocus = true;
            // The widget name "tbMittente" differs from the field name tbMittenteSMS, just as
            // lbTestoSMS is named "lbTesto".
            this.tbMittenteSMS.Name = "tbMittente";
            this.tbMittenteSMS.IsEditable = true;
            this.tbMittenteSMS.InvisibleChar = '●';
            this.fixedMain.Add(this.tbMittenteSMS);
            global::Gtk.Fixed.FixedChild w3 = ((global::Gtk.Fixed.FixedChild)(this.fixedMain[this.tbMittenteSMS]));
            w3.X = 211;
            w3.Y = 36;
            // Container child fixedMain.Gtk.Fixed+FixedChild
            this.lbMittente = new global::Gtk.Label();
            this.lbMittente.Name = "lbMittente";
            this.lbMittente.LabelProp = "Mittente";
            this.fixedMain.Add(this.lbMittente);
            global::Gtk.Fixed.FixedChild w4 = ((global::Gtk.Fixed.FixedChild)(this.fixedMain[this.lbMittente]));
            w4.X = 212;
            w4.Y = 16;
            // Container child fixedMain.Gtk.Fixed+FixedChild
            this.lbTestoSMS = new global::Gtk.Label();
            this.lbTestoSMS.Name = "lbTesto";
            this.lbTestoSMS.LabelProp = "Testo del messaggio";
            this.lbTestoSMS.LineWrap = true;
            this.fixedMain.Add(this.lbTestoSMS);
            global::Gtk.Fixed.FixedChild w5 = ((global::Gtk.Fixed.FixedChild)(this.fixedMain[this.lbTestoSMS]));
            w5.X = 13;
            w5.Y = 84;
            // Container child fixedMain.Gtk.Fixed+FixedChild
            this.tbTestoSMS = new global::Gtk.TextView();
            // Word wrapping breaks long lines at word boundaries inside the 358 by 84 area, which
            // has no scrolled window around it.
            this.tbTestoSMS.WidthRequest = 358;
            this.tbTestoSMS.HeightRequest = 84;
            this.tbTestoSMS.CanFocus = true;
            this.tbTestoSMS.Name = "tbTestoSMS";
            this.tbTestoSMS.WrapMode = global::Gtk.WrapMode.Word;
            this.fixedMain.Add(this.tbTestoSMS);
            global::Gtk.Fixed.FixedChild w6 = ((global::Gtk.Fixed.FixedChild)(this.fixedMain[this.tbTestoSMS]));
            w6.X = 12;
            w6.Y = 105;
            // Container child fixedMain.Gtk.Fixed+FixedChild
            this.btInvia = new global::Gtk.Button();
            this.btInvia.WidthRequest = 90;
            this.btInvia.CanFocus = true;
            this.btInvia.Name = "btInvia";
            this.btInvia.UseUnderline = true;
            // Clicked is connected before the button's children are added; the order makes no
            // difference to the signal.
            this.btInvia.Clicked += new global::System.EventHandler(this.btInvia_Click);
            // Container child btInvia.Gtk.Container+ContainerChild
            global::Gtk.Alignment w7 = new global::Gtk.Alignment(0.5F, 0.5F, 0F, 0F);
            // Container child GtkAlignment.Gtk.Container+ContainerChild
            global::Gtk.HBox w8 = new global::Gtk.HBox();
            w8.Spacing = 2;
            // Container child GtkHBox.Gtk.Container+ContainerChild
            global::Gtk.Image w9 = new global::Gtk.Image();
            // Loaded from the default icon theme at 22 pixels with no lookup flags, rather than
            // through Stetic's IconLoader.
            w9.Pixbuf = global::Gtk.IconTheme.Default.LoadIcon("stock_mail-forward", 22, ((global::Gtk.IconLookupFlags)(0)));
            w8.Add(w9);
            // Container child GtkHBox.Gtk.Container+ContainerChild
            global::Gtk.Label w10 = new global::Gtk.Label();
            w10.LabelProp = "Invia";
            w10.UseUnderline = true;
            w8.Add(w10);
            w7.Add(w8);
            this.btInvia.Add(w7);
            this.fixedMain.Add(this.btInvia);
            global::Gtk.Fixed.FixedChild w14 = ((global::Gtk.Fixed.FixedChild)(this.fixedMain[this.btInvia]));
            w14.X = 280;
            w14.Y = 201;
            // Container child fixedMain.Gtk.Fixed+FixedChild
            this.lbCaratteriRimasti = new global::Gtk.Label();
            this.lbCaratteriRimasti.Name = "lbCaratteriRimasti";
            // Placeholder text: the constructor's KeyPress(null, null) call replaces it before the
            // form is shown.
            this.lbCaratteriRimasti.LabelProp = "Caratteri rim";
            this.fixedMain.Add(this.lbCaratteriRimasti);
            global::Gtk.Fixed.FixedChild w15 = ((global::Gtk.Fixed.FixedChild)(this.fixedMain[this.lbCaratteriRimasti]));
            w15.X = 12;
            w15.Y = 203;
            this.Add(this.fixedMain);
            if ((this.Child != null)) {
                this.Child.ShowAll();
            }
            this.DefaultWidth = 389;
            this.DefaultHeight = 252;
            // Both handlers recompute lbCaratteriRimasti. KeyPressEvent reacts to key presses, and
            // WidgetEventAfter reacts to every other event reaching the text view.
            this.tbTestoSMS.KeyPressEvent += new global::Gtk.KeyPressEventHandler(this.KeyPress);
            this.tbTestoSMS.WidgetEventAfter += new global::Gtk.WidgetEventAfterHandler(this.EventAfter);
        }
    }
}
