/*
 * Lays out the session-end popup as a modal, fixed-size dialog window: a framed status banner, two
 * information labels and a centred Ok button. After Build, the constructor fills the labels,
 * colours the banner and sets its font, and the expose handler wired here draws the banner's
 * frame. Build must run before any of that, since the fields are null until then.
 */
namespace ExplorerClientApplication
{
	public partial class FrmLogoutPopup
	{
		private Gtk.VBox mainvbox;
		private Gtk.EventBox eventboxStatoPostazione;
		private Gtk.Label lbStatoPostazione;
		private Gtk.Label lbInfo1;
		private Gtk.Label lbInfo2;
		private Gtk.HButtonBox hbuttonCenter;
		private Gtk.Button btOk;

		protected virtual void Build ()
		{
			Stetic.Gui.Initialize (this);
			this.Name = "ExplorerClientApplication.FrmLogoutPopup";
			this.Title = Mono.Unix.Catalog.GetString ("Sessione Terminata");
			this.TypeHint = Gdk.WindowTypeHint.Dialog;
			// CenterAlways re-centres the window whenever it changes size, and Modal blocks input
			// to the application's other windows.
			this.WindowPosition = Gtk.WindowPosition.CenterAlways;
			this.Modal = true;
			this.Resizable = false;
			this.AllowGrow = false;
			this.mainvbox = new Gtk.VBox ();
			// Keeps the content at least 400 pixels wide, so short messages don't shrink the
			// window.
			this.mainvbox.WidthRequest = 400;
			this.mainvbox.Name = "mainvbox";
			this.mainvbox.BorderWidth = 2;
			// The event box has its own window, which lets the constructor paint the banner
			// background and the expose handler draw on it.
			this.eventboxStatoPostazione = new Gtk.EventBox ();
			this.eventboxStatoPostazione.Name = "eventboxStatoPostazione";
			this.lbStatoPostazione = new Gtk.Label ();
			this.lbStatoPostazione.HeightRequest = 36;
			this.lbStatoPostazione.Name = "lbStatoPostazione";
			// Fixed text, not wrapped in Catalog.GetString; the constructor's translator call runs
			// later.
			this.lbStatoPostazione.LabelProp = "Utilizzo della Postazione Terminato";
			this.eventboxStatoPostazione.Add (this.lbStatoPostazione);
			this.mainvbox.Add (this.eventboxStatoPostazione);
			Gtk.Box.BoxChild w1 = (Gtk.Box.BoxChild)this.mainvbox [this.eventboxStatoPostazione];
			w1.Position = 0;
			w1.Expand = false;
			w1.Fill = false;
			w1.Padding = 4;
			this.lbInfo1 = new Gtk.Label ();
			this.lbInfo1.Name = "lbInfo1";
			// Placeholders; the constructor overwrites both labels in either branch.
			this.lbInfo1.LabelProp = "label1";
			this.mainvbox.Add (this.lbInfo1);
			Gtk.Box.BoxChild w2 = (Gtk.Box.BoxChild)this.mainvbox [this.lbInfo1];
			w2.Position = 1;
			w2.Expand = false;
			w2.Fill = false;
			// Paddings of 19 and 20 pixels put wide gaps around the two information lines.
			w2.Padding = 19;
			this.lbInfo2 = new Gtk.Label ();
			this.lbInfo2.Name = "lbInfo2";
			this.lbInfo2.LabelProp = "label2";
			this.mainvbox.Add (this.lbInfo2);
			Gtk.Box.BoxChild w3 = (Gtk.Box.BoxChild)this.mainvbox [this.lbInfo2];
			w3.Position = 2;
			w3.Expand = false;
			w3.Fill = false;
			w3.Padding = 20;
			this.hbuttonCenter = new Gtk.HButtonBox ();
			this.hbuttonCenter.Name = "hbuttonCenter";
			this.btOk = new Gtk.Button ();
			this.btOk.HeightRequest = 36;
			this.btOk.CanFocus = true;
			this.btOk.Name = "btOk";
			this.btOk.UseUnderline = true;
			Gtk.Alignment w4 = new Gtk.Alignment (0.5F, 0.5F, 0F, 0F);
			Gtk.HBox w5 = new Gtk.HBox ();
			w5.Spacing = 2;
			Gtk.Image w6 = new Gtk.Image ();
			w6.Pixbuf = Stetic.IconLoader.LoadIcon (this, "gtk-ok", Gtk.IconSize.Menu);
			w5.Add (w6);
			Gtk.Label w7 = new Gtk.Label ();
			w7.LabelProp = Mono.Unix.Catalog.GetString ("Ok");
			w7.UseUnderline = true;
			w5.Add (w7);
			w4.Add (w5);
			this.btOk.Add (w4);
			this.hbuttonCenter.Add (this.btOk);
			Gtk.ButtonBox.ButtonBoxChild w8 = (Gtk.ButtonBox.ButtonBoxChild)this.hbuttonCenter [this.btOk];
			w8.Expand = false;
			w8.Fill = false;
			this.mainvbox.Add (this.hbuttonCenter);
			Gtk.Box.BoxChild w9 = (Gtk.Box.BoxChild)this.mainvbox [this.hbuttonCenter];
			w9.Position = 3;
			w9.Expand = false;
			w9.Fill = false;
			w9.Padding = 5;
			this.Add (this.mainvbox);
			if (this.Child != null) {
				this.Child.ShowAll ();
			}
			this.DefaultWidth = 414;
			this.DefaultHeight = 245;
			this.Show ();
			// The expose handler is attached after Show and draws the double frame on every
			// repaint of the banner.
			this.eventboxStatoPostazione.ExposeEvent += new Gtk.ExposeEventHandler (this.OnEventboxStatoPostazioneExposeEvent);
			this.btOk.Clicked += new System.EventHandler (this.OnBtOkClicked);
		}
	}
}
