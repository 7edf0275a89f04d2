/*
 * Builds the widget tree for the yes/no dialog: an info icon and a wrapping message label above a
 * check box, plus two action buttons. Each button is registered as an action widget with a
 * response code and has its Clicked event wired to the handler that records the answer. The
 * constructor must call Build before it touches lbInfo or cbUsaSempre, because those fields are
 * null until then.
 */
namespace ExplorerClientApplication
{
	public partial class FrmCheckYesNoDialog
	{
		private Gtk.VBox vbox2;
		private Gtk.HBox hbox1;
		private Gtk.Image image354;
		private Gtk.Label lbInfo;
		private Gtk.CheckButton cbUsaSempre;
		private Gtk.Button buttonYes;
		private Gtk.Button buttonOk;

		protected virtual void Build ()
		{
			Stetic.Gui.Initialize (this);
			this.Name = "ExplorerClientApplication.FrmCheckYesNoDialog";
			// The title and the check box label are fixed strings, not passed through
			// Catalog.GetString as the button labels are; the constructor's translator call runs
			// afterwards.
			this.Title = "Informazione";
			this.WindowPosition = Gtk.WindowPosition.CenterOnParent;
			Gtk.VBox w1 = this.VBox;
			w1.Name = "dialog1_VBox";
			w1.BorderWidth = 2;
			this.vbox2 = new Gtk.VBox ();
			this.vbox2.Name = "vbox2";
			this.vbox2.Spacing = 6;
			this.hbox1 = new Gtk.HBox ();
			this.hbox1.Name = "hbox1";
			this.hbox1.Spacing = 6;
			this.hbox1.BorderWidth = 8;
			this.image354 = new Gtk.Image ();
			this.image354.Name = "image354";
			// The stock icon name is resolved through Stetic's icon loader at dialog size.
			this.image354.Pixbuf = Stetic.IconLoader.LoadIcon (this, "gtk-dialog-info", Gtk.IconSize.Dialog);
			this.hbox1.Add (this.image354);
			Gtk.Box.BoxChild w2 = (Gtk.Box.BoxChild)this.hbox1 [this.image354];
			w2.Position = 0;
			w2.Expand = false;
			w2.Fill = false;
			this.lbInfo = new Gtk.Label ();
			this.lbInfo.Name = "lbInfo";
			// Placeholder text; the constructor replaces it with the caller's message.
			this.lbInfo.LabelProp = Mono.Unix.Catalog.GetString ("label1 ftr dfg dfg dg dg dg dfg dfg dfgdfs sdf sdf sf sdf sf sdf sdf sdfsd");
			this.lbInfo.Wrap = true;
			this.hbox1.Add (this.lbInfo);
			Gtk.Box.BoxChild w3 = (Gtk.Box.BoxChild)this.hbox1 [this.lbInfo];
			w3.Position = 1;
			// With Expand and Fill false, the icon and label keep their natural size instead of
			// stretching across the row.
			w3.Expand = false;
			w3.Fill = false;
			w3.Padding = 4;
			this.vbox2.Add (this.hbox1);
			Gtk.Box.BoxChild w4 = (Gtk.Box.BoxChild)this.vbox2 [this.hbox1];
			w4.Position = 0;
			w4.Expand = false;
			w4.Fill = false;
			w4.Padding = 1;
			this.cbUsaSempre = new Gtk.CheckButton ();
			this.cbUsaSempre.CanFocus = true;
			this.cbUsaSempre.Name = "cbUsaSempre";
			this.cbUsaSempre.Label = "Usa sempre questa scelta";
			this.cbUsaSempre.DrawIndicator = true;
			this.cbUsaSempre.UseUnderline = true;
			this.vbox2.Add (this.cbUsaSempre);
			Gtk.Box.BoxChild w5 = (Gtk.Box.BoxChild)this.vbox2 [this.cbUsaSempre];
			w5.Position = 1;
			w5.Expand = false;
			w5.Fill = false;
			w1.Add (this.vbox2);
			Gtk.Box.BoxChild w6 = (Gtk.Box.BoxChild)w1 [this.vbox2];
			w6.Position = 0;
			w6.Expand = false;
			w6.Fill = false;
			Gtk.HButtonBox w7 = this.ActionArea;
			w7.Name = "dialog1_ActionArea";
			w7.Spacing = 10;
			w7.BorderWidth = 5;
			w7.LayoutStyle = Gtk.ButtonBoxStyle.End;
			this.buttonYes = new Gtk.Button ();
			this.buttonYes.CanDefault = true;
			this.buttonYes.CanFocus = true;
			this.buttonYes.Name = "buttonYes";
			this.buttonYes.UseUnderline = true;
			Gtk.Alignment w8 = new Gtk.Alignment (0.5F, 0.5F, 0F, 0F);
			Gtk.HBox w9 = new Gtk.HBox ();
			w9.Spacing = 2;
			Gtk.Image w10 = new Gtk.Image ();
			w10.Pixbuf = Stetic.IconLoader.LoadIcon (this, "gtk-yes", Gtk.IconSize.Menu);
			w9.Add (w10);
			Gtk.Label w11 = new Gtk.Label ();
			w11.LabelProp = Mono.Unix.Catalog.GetString ("SI");
			w11.UseUnderline = true;
			w9.Add (w11);
			w8.Add (w9);
			this.buttonYes.Add (w8);
			// Response Yes lets Run return Yes for this button, besides the Clicked handler
			// firing.
			this.AddActionWidget (this.buttonYes, Gtk.ResponseType.Yes);
			Gtk.ButtonBox.ButtonBoxChild w12 = (Gtk.ButtonBox.ButtonBoxChild)w7 [this.buttonYes];
			w12.Expand = false;
			w12.Fill = false;
			this.buttonOk = new Gtk.Button ();
			this.buttonOk.CanDefault = true;
			this.buttonOk.CanFocus = true;
			this.buttonOk.Name = "buttonOk";
			this.buttonOk.UseUnderline = true;
			Gtk.Alignment w13 = new Gtk.Alignment (0.5F, 0.5F, 0F, 0F);
			Gtk.HBox w14 = new Gtk.HBox ();
			w14.Spacing = 2;
			Gtk.Image w15 = new Gtk.Image ();
			w15.Pixbuf = Stetic.IconLoader.LoadIcon (this, "gtk-delete", Gtk.IconSize.Menu);
			w14.Add (w15);
			Gtk.Label w16 = new Gtk.Label ();
			w16.LabelProp = Mono.Unix.Catalog.GetString ("No");
			w16.UseUnderline = true;
			w14.Add (w16);
			w13.Add (w14);
			this.buttonOk.Add (w13);
			// The button labelled "No" is registered with response Ok, which OnButtonOkClicked
			// treats as the negative answer.
			this.AddActionWidget (this.buttonOk, Gtk.ResponseType.Ok);
			Gtk.ButtonBox.ButtonBoxChild w17 = (Gtk.ButtonBox.ButtonBoxChild)w7 [this.buttonOk];
			w17.Position = 1;
			w17.Expand = false;
			w17.Fill = false;
			// ShowAll on the content makes every built child visible, since new widgets start
			// hidden.
			if (this.Child != null) {
				this.Child.ShowAll ();
			}
			this.DefaultWidth = 399;
			this.DefaultHeight = 171;
			// Show comes before the handlers are attached, so the dialog appears as soon as the
			// constructor calls Build.
			this.Show ();
			this.buttonYes.Clicked += new System.EventHandler (this.OnButtonYesClicked);
			this.buttonOk.Clicked += new System.EventHandler (this.OnButtonOkClicked);
		}
	}
}
