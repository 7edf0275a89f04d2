/*
 * Lays out the progress window: a current-file label and bar, then a total-progress label and bar,
 * separated by empty fixed-height spacers, with a Cancel button at the bottom. OnProgress later
 * writes into lbCurrent, pbCurrent and pbTotal. The Cancel click runs OnbtCancelClicked, which
 * aborts the worker and hides the window.
 */
namespace ExplorerClientApplication
{
	public partial class FrmCopyFiles
	{
		private Gtk.VBox vbox1;
		private Gtk.Fixed fixed1;
		private Gtk.Label lbCurrent;
		private Gtk.ProgressBar pbCurrent;
		private Gtk.Fixed fixed2;
		private Gtk.Label lbTotal;
		private Gtk.ProgressBar pbTotal;
		private Gtk.HButtonBox hbuttonbox1;
		private Gtk.Button btCancel;

		protected virtual void Build ()
		{
			Stetic.Gui.Initialize (this);
			this.Name = "ExplorerClientApplication.FrmCopyFiles";
			// Initial title; the DeleteSourceUris setter replaces it with a translated copy or
			// move title.
			this.Title = Mono.Unix.Catalog.GetString ("Copia File");
			this.WindowPosition = Gtk.WindowPosition.Center;
			this.vbox1 = new Gtk.VBox ();
			this.vbox1.Name = "vbox1";
			this.vbox1.Spacing = 2;
			this.vbox1.BorderWidth = 3;
			this.fixed1 = new Gtk.Fixed ();
			// Empty spacer that leaves 6 pixels above the current-file label; fixed2 leaves 18
			// pixels between the two groups.
			this.fixed1.HeightRequest = 6;
			this.fixed1.Name = "fixed1";
			// With HasWindow false, the spacer draws nothing and needs no window of its own.
			this.fixed1.HasWindow = false;
			this.vbox1.Add (this.fixed1);
			Gtk.Box.BoxChild w1 = (Gtk.Box.BoxChild)this.vbox1 [this.fixed1];
			w1.Position = 0;
			w1.Expand = false;
			w1.Fill = false;
			this.lbCurrent = new Gtk.Label ();
			this.lbCurrent.Name = "lbCurrent";
			// Xalign 0 left-aligns the caption text.
			this.lbCurrent.Xalign = 0F;
			this.lbCurrent.LabelProp = Mono.Unix.Catalog.GetString ("File corrente");
			this.vbox1.Add (this.lbCurrent);
			Gtk.Box.BoxChild w2 = (Gtk.Box.BoxChild)this.vbox1 [this.lbCurrent];
			w2.Position = 1;
			w2.Expand = false;
			w2.Fill = false;
			// The progress bars start empty; OnProgress sets their adjustment ranges once copying
			// begins.
			this.pbCurrent = new Gtk.ProgressBar ();
			this.pbCurrent.Name = "pbCurrent";
			this.vbox1.Add (this.pbCurrent);
			Gtk.Box.BoxChild w3 = (Gtk.Box.BoxChild)this.vbox1 [this.pbCurrent];
			w3.Position = 2;
			w3.Expand = false;
			w3.Fill = false;
			this.fixed2 = new Gtk.Fixed ();
			this.fixed2.HeightRequest = 18;
			this.fixed2.Name = "fixed2";
			this.fixed2.HasWindow = false;
			this.vbox1.Add (this.fixed2);
			Gtk.Box.BoxChild w4 = (Gtk.Box.BoxChild)this.vbox1 [this.fixed2];
			w4.Position = 3;
			w4.Expand = false;
			w4.Fill = false;
			this.lbTotal = new Gtk.Label ();
			this.lbTotal.Name = "lbTotal";
			this.lbTotal.Xalign = 0F;
			// Static caption; unlike lbCurrent, OnProgress never rewrites it.
			this.lbTotal.LabelProp = Mono.Unix.Catalog.GetString ("Avanzamento Totale");
			this.vbox1.Add (this.lbTotal);
			Gtk.Box.BoxChild w5 = (Gtk.Box.BoxChild)this.vbox1 [this.lbTotal];
			w5.Position = 4;
			w5.Expand = false;
			w5.Fill = false;
			this.pbTotal = new Gtk.ProgressBar ();
			this.pbTotal.Name = "pbTotal";
			this.vbox1.Add (this.pbTotal);
			Gtk.Box.BoxChild w6 = (Gtk.Box.BoxChild)this.vbox1 [this.pbTotal];
			w6.Position = 5;
			w6.Expand = false;
			w6.Fill = false;
			this.hbuttonbox1 = new Gtk.HButtonBox ();
			this.btCancel = new Gtk.Button ();
			this.btCancel.CanFocus = true;
			this.btCancel.Name = "btCancel";
			this.btCancel.UseUnderline = true;
			Gtk.Alignment w7 = new Gtk.Alignment (0.5F, 0.5F, 0F, 0F);
			Gtk.HBox w8 = new Gtk.HBox ();
			w8.Spacing = 2;
			Gtk.Image w9 = new Gtk.Image ();
			w9.Pixbuf = Stetic.IconLoader.LoadIcon (this, "gtk-cancel", Gtk.IconSize.Menu);
			w8.Add (w9);
			Gtk.Label w10 = new Gtk.Label ();
			w10.LabelProp = Mono.Unix.Catalog.GetString ("Annulla");
			w10.UseUnderline = true;
			w8.Add (w10);
			w7.Add (w8);
			this.btCancel.Add (w7);
			this.hbuttonbox1.Add (this.btCancel);
			Gtk.ButtonBox.ButtonBoxChild w11 = (Gtk.ButtonBox.ButtonBoxChild)this.hbuttonbox1 [this.btCancel];
			w11.Expand = false;
			w11.Fill = false;
			w11.Padding = 1;
			this.vbox1.Add (this.hbuttonbox1);
			Gtk.Box.BoxChild w12 = (Gtk.Box.BoxChild)this.vbox1 [this.hbuttonbox1];
			// Positions 0 to 6 set the top-to-bottom order in vbox1, with the button row last and
			// padded by 8 pixels.
			w12.Position = 6;
			w12.Expand = false;
			w12.Fill = false;
			w12.Padding = 8;
			this.Add (this.vbox1);
			if (this.Child != null) {
				this.Child.ShowAll ();
			}
			this.DefaultWidth = 400;
			this.DefaultHeight = 187;
			// Build shows the window, so it is already visible when the constructor returns; Start
			// shows it again before the transfer begins.
			this.Show ();
			this.btCancel.Clicked += new System.EventHandler (this.OnbtCancelClicked);
		}
	}
}
