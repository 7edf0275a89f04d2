/*
 * Builds the bug report window's widget tree once, from the constructor. An outer box stacks a
 * left-aligned heading above an inner box. The inner box holds an instruction label and a row with
 * the scrollable tvErrore text view, whose buffer the send handler reads, beside a column of three
 * icon buttons for send, restart and ignore. Build then shows the window and attaches the three
 * Clicked handlers.
 */
namespace ExplorerClientApplication
{
	public partial class FrmMyBugReport
	{
		private Gtk.VBox dialog1_VBox;
		private Gtk.Label lbDescrizionErrore;
		private Gtk.VBox vbox2;
		private Gtk.Label lbDescrizionErrore1;
		private Gtk.HBox hbox1;
		private Gtk.ScrolledWindow GtkScrolledWindow;
		private Gtk.TextView tvErrore;
		private Gtk.VButtonBox vbuttonbox;
		private Gtk.Button btInvia;
		private Gtk.Button btRiavvia;
		private Gtk.Button btIgnora;

		protected virtual void Build ()
		{
			// In the shown Gui class this only sets a static flag on the first call, so calling it
			// from every window's Build has no further effect.
			Stetic.Gui.Initialize (this);
			// Widget ExplorerClientApplication.FrmMyBugReport
			this.Name = "ExplorerClientApplication.FrmMyBugReport";
			this.Title = Mono.Unix.Catalog.GetString ("Bug report");
			// CenterAlways keeps the window centred on screen, and Modal blocks input to the
			// application's other windows while this one is up.
			this.WindowPosition = Gtk.WindowPosition.CenterAlways;
			this.Modal = true;
			this.Gravity = Gdk.Gravity.Center;
			// Container child ExplorerClientApplication.FrmMyBugReport.Gtk.Container+ContainerChild
			this.dialog1_VBox = new Gtk.VBox ();
			this.dialog1_VBox.Name = "dialog1_VBox";
			this.dialog1_VBox.BorderWidth = 2;
			// Container child dialog1_VBox.Gtk.Box+BoxChild
			this.lbDescrizionErrore = new Gtk.Label ();
			this.lbDescrizionErrore.Name = "lbDescrizionErrore";
			// Xpad 7 matches the BorderWidth of 7 on vbox2, so this heading starts at the same
			// indent as the instruction label below it.
			this.lbDescrizionErrore.Xpad = 7;
			this.lbDescrizionErrore.Xalign = 0F;
			this.lbDescrizionErrore.LabelProp = Mono.Unix.Catalog.GetString ("There was an error runngin the program.");
			this.dialog1_VBox.Add (this.lbDescrizionErrore);
			// Expand and Fill false keep the heading at its natural height, so extra vertical
			// space goes to vbox2, which keeps the box defaults.
			Gtk.Box.BoxChild errorLabelChild = (Gtk.Box.BoxChild)this.dialog1_VBox [this.lbDescrizionErrore];
			errorLabelChild.Position = 0;
			errorLabelChild.Expand = false;
			errorLabelChild.Fill = false;
			// Container child dialog1_VBox.Gtk.Box+BoxChild
			this.vbox2 = new Gtk.VBox ();
			this.vbox2.Name = "vbox2";
			this.vbox2.Spacing = 6;
			this.vbox2.BorderWidth = 7;
			// Container child vbox2.Gtk.Box+BoxChild
			this.lbDescrizionErrore1 = new Gtk.Label ();
			this.lbDescrizionErrore1.Name = "lbDescrizionErrore1";
			this.lbDescrizionErrore1.Xalign = 0F;
			this.lbDescrizionErrore1.LabelProp = Mono.Unix.Catalog.GetString ("Please report the steps required to reproduce the problem. Thank you.");
			this.vbox2.Add (this.lbDescrizionErrore1);
			Gtk.Box.BoxChild stepsLabelChild = (Gtk.Box.BoxChild)this.vbox2 [this.lbDescrizionErrore1];
			stepsLabelChild.Position = 0;
			stepsLabelChild.Expand = false;
			stepsLabelChild.Fill = false;
			// Container child vbox2.Gtk.Box+BoxChild
			this.hbox1 = new Gtk.HBox ();
			this.hbox1.Name = "hbox1";
			this.hbox1.Spacing = 6;
			// Container child hbox1.Gtk.Box+BoxChild
			this.GtkScrolledWindow = new Gtk.ScrolledWindow ();
			this.GtkScrolledWindow.Name = "GtkScrolledWindow";
			this.GtkScrolledWindow.ShadowType = Gtk.ShadowType.In;
			// Container child GtkScrolledWindow.Gtk.Container+ContainerChild
			this.tvErrore = new Gtk.TextView ();
			this.tvErrore.CanFocus = true;
			this.tvErrore.Name = "tvErrore";
			this.GtkScrolledWindow.Add (this.tvErrore);
			this.hbox1.Add (this.GtkScrolledWindow);
			// Only the position is set here, so the scrolled text view keeps the box defaults and
			// takes all the width the button column leaves free.
			Gtk.Box.BoxChild scrolledChild = (Gtk.Box.BoxChild)this.hbox1 [this.GtkScrolledWindow];
			scrolledChild.Position = 0;
			// Container child hbox1.Gtk.Box+BoxChild
			this.vbuttonbox = new Gtk.VButtonBox ();
			this.vbuttonbox.Name = "vbuttonbox";
			this.vbuttonbox.Spacing = 10;
			// Start packs the buttons at the top of the column with 10 pixels between them instead
			// of spreading them over its height.
			this.vbuttonbox.LayoutStyle = Gtk.ButtonBoxStyle.Start;
			// Container child vbuttonbox.Gtk.ButtonBox+ButtonBoxChild
			this.btInvia = new Gtk.Button ();
			this.btInvia.CanFocus = true;
			this.btInvia.Name = "btInvia";
			this.btInvia.UseUnderline = true;
			// Scale 0,0 with alignment 0.5,0.5 centres the icon and label inside the button at
			// their natural size.
			Gtk.Alignment sendAlignment = new Gtk.Alignment (0.5F, 0.5F, 0F, 0F);
			Gtk.HBox sendBox = new Gtk.HBox ();
			sendBox.Spacing = 2;
			Gtk.Image sendImage = new Gtk.Image ();
			// Stock lookup comes first; LoadIcon falls back to the icon theme and then to a
			// placeholder image.
			sendImage.Pixbuf = Stetic.IconLoader.LoadIcon (this, "stock_mail", Gtk.IconSize.Menu);
			sendBox.Add (sendImage);
			Gtk.Label sendLabel = new Gtk.Label ();
			sendLabel.LabelProp = Mono.Unix.Catalog.GetString ("Send to Dalranex");
			// With UseUnderline an underscore in the translated text marks the keyboard mnemonic
			// instead of being shown.
			sendLabel.UseUnderline = true;
			sendBox.Add (sendLabel);
			sendAlignment.Add (sendBox);
			this.btInvia.Add (sendAlignment);
			this.vbuttonbox.Add (this.btInvia);
			Gtk.ButtonBox.ButtonBoxChild sendChild = (Gtk.ButtonBox.ButtonBoxChild)this.vbuttonbox [this.btInvia];
			sendChild.Expand = false;
			sendChild.Fill = false;
			// Container child vbuttonbox.Gtk.ButtonBox+ButtonBoxChild
			this.btRiavvia = new Gtk.Button ();
			this.btRiavvia.CanFocus = true;
			this.btRiavvia.Name = "btRiavvia";
			this.btRiavvia.UseUnderline = true;
			Gtk.Alignment restartAlignment = new Gtk.Alignment (0.5F, 0.5F, 0F, 0F);
			Gtk.HBox restartBox = new Gtk.HBox ();
			restartBox.Spacing = 2;
			Gtk.Image restartImage = new Gtk.Image ();
			restartImage.Pixbuf = Stetic.IconLoader.LoadIcon (this, "gtk-refresh", Gtk.IconSize.Menu);
			restartBox.Add (restartImage);
			Gtk.Label restartLabel = new Gtk.Label ();
			restartLabel.LabelProp = Mono.Unix.Catalog.GetString ("Restart Explorer Client");
			restartLabel.UseUnderline = true;
			restartBox.Add (restartLabel);
			restartAlignment.Add (restartBox);
			this.btRiavvia.Add (restartAlignment);
			this.vbuttonbox.Add (this.btRiavvia);
			Gtk.ButtonBox.ButtonBoxChild restartChild = (Gtk.ButtonBox.ButtonBoxChild)this.vbuttonbox [this.btRiavvia];
			// Positions 0, 1 and 2 fix the top-to-bottom order send, restart, ignore; send needs
			// none because it was added first.
			restartChild.Position = 1;
			restartChild.Expand = false;
			restartChild.Fill = false;
			// Container child vbuttonbox.Gtk.ButtonBox+ButtonBoxChild
			this.btIgnora = new Gtk.Button ();
			this.btIgnora.CanFocus = true;
			this.btIgnora.Name = "btIgnora";
			this.btIgnora.UseUnderline = true;
			Gtk.Alignment ignoreAlignment = new Gtk.Alignment (0.5F, 0.5F, 0F, 0F);
			Gtk.HBox ignoreBox = new Gtk.HBox ();
			ignoreBox.Spacing = 2;
			Gtk.Image ignoreImage = new Gtk.Image ();
			ignoreImage.Pixbuf = Stetic.IconLoader.LoadIcon (this, "gtk-cancel", Gtk.IconSize.Menu);
			ignoreBox.Add (ignoreImage);
			Gtk.Label ignoreLabel = new Gtk.Label ();
			ignoreLabel.LabelProp = Mono.Unix.Catalog.GetString ("Ignore this error");
			ignoreLabel.UseUnderline = true;
			ignoreBox.Add (ignoreLabel);
			ignoreAlignment.Add (ignoreBox);
			this.btIgnora.Add (ignoreAlignment);
			this.vbuttonbox.Add (this.btIgnora);
			Gtk.ButtonBox.ButtonBoxChild ignoreChild = (Gtk.ButtonBox.ButtonBoxChild)this.vbuttonbox [this.btIgnora];
			ignoreChild.Position = 2;
			ignoreChild.Expand = false;
			ignoreChild.Fill = false;
			this.hbox1.Add (this.vbuttonbox);
			Gtk.Box.BoxChild buttonBoxChild = (Gtk.Box.BoxChild)this.hbox1 [this.vbuttonbox];
			buttonBoxChild.Position = 1;
			buttonBoxChild.Expand = false;
			buttonBoxChild.Fill = false;
			// Padding 3 leaves 3 pixels on each side of the button column, and Expand false keeps
			// the column at its natural width.
			buttonBoxChild.Padding = 3;
			this.vbox2.Add (this.hbox1);
			Gtk.Box.BoxChild contentChild = (Gtk.Box.BoxChild)this.vbox2 [this.hbox1];
			contentChild.Position = 1;
			this.dialog1_VBox.Add (this.vbox2);
			Gtk.Box.BoxChild innerBoxChild = (Gtk.Box.BoxChild)this.dialog1_VBox [this.vbox2];
			innerBoxChild.Position = 1;
			this.Add (this.dialog1_VBox);
			// ShowAll on the child makes every nested widget visible, so the Show call below only
			// has to map the window itself.
			if ((this.Child != null)) {
				this.Child.ShowAll ();
			}
			// Defaults take effect when the window is first mapped, so they must be set before
			// Show; 606 by 289 is the initial size.
			this.DefaultWidth = 606;
			this.DefaultHeight = 289;
			// Show runs inside Build, so constructing the window displays it at once; the Clicked
			// handlers are attached only after that.
			this.Show ();
			this.btInvia.Clicked += new System.EventHandler (this.btInviaClicked);
			this.btRiavvia.Clicked += new System.EventHandler (this.btRiavviaClicked);
			this.btIgnora.Clicked += new System.EventHandler (this.btIgnoraClicked);
		}
	}
}
