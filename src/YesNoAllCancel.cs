/*
 * Builds a modal question dialog with a message label and five buttons, each tied to a Gtk
 * response code that Run returns. The mapping is not the obvious one: Yes gives Yes, No gives No,
 * Yes to all gives Ok, No to all gives Cancel, and the Cancel button gives Close, so callers must
 * decode the codes accordingly. The constructor that takes a message escapes it and puts it in the
 * label. Build also shows the dialog, so it is visible as soon as it is constructed.
 */
using Gtk;

namespace ExplorerClientApplication
{
	public class YesNoAllCancel : Gtk.Dialog
	{
		protected Gtk.Label lblQuestion;
		
		/// <summary>
		/// Leaves the placeholder text "label2" in the label; only the other constructor sets a
		/// question.
		/// </summary>
		public YesNoAllCancel()
		{
			this.Build();
		}
		public YesNoAllCancel(string msg)
		{
			this.Build();
			// Escaping makes characters such as < and & in file names display literally instead of
			// being read as Pango markup.
			lblQuestion.Markup = GLib.Markup.EscapeText(msg);
		}
		/// <summary>
		/// Creates every widget by hand. Each button's icon and label sit in an HBox inside a
		/// centered Alignment, each button is registered with the action area through
		/// AddActionWidget, and then each widget and finally the dialog are shown.
		/// </summary>
		private void Build ()
		{
			System.Collections.Hashtable widget_table = new System.Collections.Hashtable();
			
			// Widget ExplorerClientApplication.UI.YesNoAllCancel
			Gtk.Dialog w1 = this;
			// The title comes from the translator, while the button captions below are fixed
			// English strings.
			w1.Title = Misc.UserTls(Translator.usRichiestadiConferma);
			w1.Icon = Gtk.IconTheme.Default.LoadIcon ("gtk-dialog-question", 16, (Gtk.IconLookupFlags) 0);
			w1.WindowPosition = Gtk.WindowPosition.CenterOnParent;
			// Modal, so input to other windows is blocked while a caller waits in Run.
			w1.Modal = true;
			w1.HasSeparator = false;
			w1.Events = Gdk.EventMask.ButtonPressMask;
			w1.Name = "ExplorerClientApplication.UI.YesNoAllCancel";
			
			// Internal child ExplorerClientApplication.UI.YesNoAllCancel.VBox
			Gtk.VBox vbox1 = w1.VBox;
			vbox1.BorderWidth = 2;
			vbox1.Events = Gdk.EventMask.ButtonPressMask;
			vbox1.Name = "dialog_VBox";
			
			// Container child dialog_VBox.Gtk.Box+BoxChild
			this.lblQuestion = new Gtk.Label();
			// Placeholder text that the message constructor replaces.
			this.lblQuestion.LabelProp = "label2";
			// Xalign 0 left-aligns the question text.
			this.lblQuestion.Xalign = 0F;
			this.lblQuestion.Events = ((Gdk.EventMask)(0));
			this.lblQuestion.Name = "lblQuestion";
			widget_table["lblQuestion"] = this.lblQuestion;
			vbox1.Add (this.lblQuestion);
			Gtk.Box.BoxChild w3 = ((Gtk.Box.BoxChild)(vbox1[this.lblQuestion]));
			w3.Position = 0;
			w3.Expand = false;
			w3.Fill = false;
			widget_table["dialog_VBox"] = vbox1;
			
			// Internal child ExplorerClientApplication.UI.YesNoAllCancel.ActionArea
			Gtk.HButtonBox w4 = w1.ActionArea;
			// Buttons sit at the end of the action area, 6 pixels apart.
			w4.LayoutStyle = Gtk.ButtonBoxStyle.End;
			w4.Spacing = 6;
			w4.BorderWidth = 5;
			w4.Events = Gdk.EventMask.ButtonPressMask;
			w4.Name = "ExplorerClientApplication.YesNoAllCancel_ActionArea";
			
			// Container child ExplorerClientApplication.YesNoAllCancel_ActionArea.Gtk.ButtonBox+ButtonBoxChild
			Gtk.Button w5 = new Gtk.Button();
			w5.UseUnderline = true;
			w5.CanFocus = true;
			w5.Events = ((Gdk.EventMask)(0));
			w5.Name = "btnYes";
			// CanDefault lets the button become the dialog's default, but no button is made
			// default here.
			w5.CanDefault = true;
			
			// Container child btnYes.Gtk.Container+ContainerChild
			Gtk.Alignment w6 = new Gtk.Alignment(0.5F, 0.5F, 0F, 0F);
			w6.Events = ((Gdk.EventMask)(0));
			w6.Name = "GtkAlignment";
			
			// Container child GtkAlignment.Gtk.Container+ContainerChild
			Gtk.HBox w7 = new Gtk.HBox();
			w7.Spacing = 2;
			w7.Events = ((Gdk.EventMask)(0));
			w7.Name = "GtkHBox";
			
			// Container child GtkHBox.Gtk.Container+ContainerChild
			Gtk.Image w8 = new Gtk.Image();
			w8.Pixbuf = Gtk.IconTheme.Default.LoadIcon ("gtk-yes", 16, (Gtk.IconLookupFlags)0);
			w8.Events = ((Gdk.EventMask)(0));
			w8.Name = "image15";
			widget_table["image15"] = w8;
			w7.Add (w8);
			
			// Container child GtkHBox.Gtk.Container+ContainerChild
			Gtk.Label w9 = new Gtk.Label();
			// The underscore marks the mnemonic, so Alt+Y activates this button.
			w9.LabelProp = "_Yes";
			w9.UseUnderline = true;
			w9.Events = ((Gdk.EventMask)(0));
			w9.Name = "GtkLabel";
			widget_table["GtkLabel"] = w9;
			w7.Add (w9);
			widget_table["GtkHBox"] = w7;
			w6.Add (w7);
			widget_table["GtkAlignment"] = w6;
			w5.Add (w6);
			widget_table["btnYes"] = w5;
			// AddActionWidget makes a click emit this response, which ends Run with
			// ResponseType.Yes.
			this.AddActionWidget (w5, ((int)(Gtk.ResponseType.Yes)));
			Gtk.ButtonBox.ButtonBoxChild w13 = ((Gtk.ButtonBox.ButtonBoxChild)(w4[w5]));
			w13.Expand = false;
			w13.Fill = false;
			
			// Container child ExplorerClientApplication.YesNoAllCancel_ActionArea.Gtk.ButtonBox+ButtonBoxChild
			Gtk.Button w14 = new Gtk.Button();
			w14.UseUnderline = true;
			w14.CanFocus = true;
			w14.Events = ((Gdk.EventMask)(0));
			w14.Name = "btnNo";
			w14.CanDefault = true;
			
			// Container child btnNo.Gtk.Container+ContainerChild
			Gtk.Alignment w15 = new Gtk.Alignment(0.5F, 0.5F, 0F, 0F);
			w15.Events = ((Gdk.EventMask)(0));
			w15.Name = "GtkAlignment1";
			
			// Container child GtkAlignment1.Gtk.Container+ContainerChild
			Gtk.HBox w16 = new Gtk.HBox();
			w16.Spacing = 2;
			w16.Events = ((Gdk.EventMask)(0));
			w16.Name = "GtkHBox1";
			
			// Container child GtkHBox1.Gtk.Container+ContainerChild
			Gtk.Image w17 = new Gtk.Image();
			w17.Pixbuf = Gtk.IconTheme.Default.LoadIcon ("gtk-no", 16, (Gtk.IconLookupFlags)0);
			w17.Events = ((Gdk.EventMask)(0));
			w17.Name = "image16";
			widget_table["image16"] = w17;
			w16.Add (w17);
			
			// Container child GtkHBox1.Gtk.Container+ContainerChild
			Gtk.Label w18 = new Gtk.Label();
			w18.LabelProp = "_No";
			w18.UseUnderline = true;
			w18.Events = ((Gdk.EventMask)(0));
			w18.Name = "GtkLabel1";
			widget_table["GtkLabel1"] = w18;
			w16.Add (w18);
			widget_table["GtkHBox1"] = w16;
			w15.Add (w16);
			widget_table["GtkAlignment1"] = w15;
			w14.Add (w15);
			widget_table["btnNo"] = w14;
			// A click ends Run with ResponseType.No.
			this.AddActionWidget (w14, ((int)(Gtk.ResponseType.No)));
			Gtk.ButtonBox.ButtonBoxChild w22 = ((Gtk.ButtonBox.ButtonBoxChild)(w4[w14]));
			w22.Position = 1;
			w22.Expand = false;
			w22.Fill = false;
			
			// Container child ExplorerClientApplication.YesNoAllCancel_ActionArea.Gtk.ButtonBox+ButtonBoxChild
			Gtk.Button w23 = new Gtk.Button();
			w23.UseUnderline = true;
			w23.CanFocus = true;
			w23.Events = ((Gdk.EventMask)(0));
			w23.Name = "btnYesAll";
			w23.CanDefault = true;
			
			// Container child btnYesAll.Gtk.Container+ContainerChild
			Gtk.Alignment w24 = new Gtk.Alignment(0.5F, 0.5F, 0F, 0F);
			w24.Events = ((Gdk.EventMask)(0));
			w24.Name = "GtkAlignment2";
			
			// Container child GtkAlignment2.Gtk.Container+ContainerChild
			Gtk.HBox w25 = new Gtk.HBox();
			w25.Spacing = 2;
			w25.Events = ((Gdk.EventMask)(0));
			w25.Name = "GtkHBox2";
			
			// Container child GtkHBox2.Gtk.Container+ContainerChild
			Gtk.Image w26 = new Gtk.Image();
			w26.Pixbuf = Gtk.IconTheme.Default.LoadIcon ("gtk-apply", 16, (Gtk.IconLookupFlags)0);
			w26.Events = ((Gdk.EventMask)(0));
			w26.Name = "image17";
			widget_table["image17"] = w26;
			w25.Add (w26);
			
			// Container child GtkHBox2.Gtk.Container+ContainerChild
			Gtk.Label w27 = new Gtk.Label();
			// Alt+A activates this button.
			w27.LabelProp = "Yes to _all";
			w27.UseUnderline = true;
			w27.Events = ((Gdk.EventMask)(0));
			w27.Name = "GtkLabel2";
			widget_table["GtkLabel2"] = w27;
			w25.Add (w27);
			widget_table["GtkHBox2"] = w25;
			w24.Add (w25);
			widget_table["GtkAlignment2"] = w24;
			w23.Add (w24);
			widget_table["btnYesAll"] = w23;
			// Yes to all uses the Ok response, which FrmEraseFiles reads as
			// DeleteOperation.YesAll.
			this.AddActionWidget (w23, ((int)(Gtk.ResponseType.Ok)));
			Gtk.ButtonBox.ButtonBoxChild w31 = ((Gtk.ButtonBox.ButtonBoxChild)(w4[w23]));
			w31.Position = 2;
			w31.Expand = false;
			w31.Fill = false;
			
			// Container child ExplorerClientApplication.YesNoAllCancel_ActionArea.Gtk.ButtonBox+ButtonBoxChild
			Gtk.Button w32 = new Gtk.Button();
			w32.UseUnderline = true;
			w32.CanFocus = true;
			w32.Events = ((Gdk.EventMask)(0));
			w32.Name = "btnNoAll";
			w32.CanDefault = true;
			
			// Container child btnNoAll.Gtk.Container+ContainerChild
			Gtk.Alignment w33 = new Gtk.Alignment(0.5F, 0.5F, 0F, 0F);
			w33.Events = ((Gdk.EventMask)(0));
			w33.Name = "GtkAlignment3";
			
			// Container child GtkAlignment3.Gtk.Container+ContainerChild
			Gtk.HBox w34 = new Gtk.HBox();
			w34.Spacing = 2;
			w34.Events = ((Gdk.EventMask)(0));
			w34.Name = "GtkHBox3";
			
			// Container child GtkHBox3.Gtk.Container+ContainerChild
			Gtk.Image w35 = new Gtk.Image();
			w35.Pixbuf = Gtk.IconTheme.Default.LoadIcon ("gtk-clear", 16, (Gtk.IconLookupFlags)0);
			w35.Events = ((Gdk.EventMask)(0));
			w35.Name = "image18";
			widget_table["image18"] = w35;
			w34.Add (w35);
			
			// Container child GtkHBox3.Gtk.Container+ContainerChild
			Gtk.Label w36 = new Gtk.Label();
			// Alt+O activates this button, separate from Alt+N for No.
			w36.LabelProp = "N_o to all";
			w36.UseUnderline = true;
			w36.Events = ((Gdk.EventMask)(0));
			w36.Name = "GtkLabel3";
			widget_table["GtkLabel3"] = w36;
			w34.Add (w36);
			widget_table["GtkHBox3"] = w34;
			w33.Add (w34);
			widget_table["GtkAlignment3"] = w33;
			w32.Add (w33);
			widget_table["btnNoAll"] = w32;
			// No to all uses the Cancel response, not the Cancel button below; FrmEraseFiles maps
			// it to DeleteOperation.NoAll.
			this.AddActionWidget (w32, ((int)(Gtk.ResponseType.Cancel)));
			Gtk.ButtonBox.ButtonBoxChild w40 = ((Gtk.ButtonBox.ButtonBoxChild)(w4[w32]));
			w40.Position = 3;
			w40.Expand = false;
			w40.Fill = false;
			
			// Container child ExplorerClientApplication.YesNoAllCancel_ActionArea.Gtk.ButtonBox+ButtonBoxChild
			Gtk.Button w41 = new Gtk.Button();
			w41.UseUnderline = true;
			w41.CanFocus = true;
			w41.Events = ((Gdk.EventMask)(0));
			w41.Name = "btnCancel";
			w41.CanDefault = true;
			
			// Container child btnCancel.Gtk.Container+ContainerChild
			Gtk.Alignment w42 = new Gtk.Alignment(0.5F, 0.5F, 0F, 0F);
			w42.Events = ((Gdk.EventMask)(0));
			w42.Name = "GtkAlignment4";
			
			// Container child GtkAlignment4.Gtk.Container+ContainerChild
			Gtk.HBox w43 = new Gtk.HBox();
			w43.Spacing = 2;
			w43.Events = ((Gdk.EventMask)(0));
			w43.Name = "GtkHBox4";
			
			// Container child GtkHBox4.Gtk.Container+ContainerChild
			Gtk.Image w44 = new Gtk.Image();
			w44.Pixbuf = Gtk.IconTheme.Default.LoadIcon ("gtk-cancel", 16, (Gtk.IconLookupFlags)0);
			w44.Events = ((Gdk.EventMask)(0));
			w44.Name = "image19";
			widget_table["image19"] = w44;
			w43.Add (w44);
			
			// Container child GtkHBox4.Gtk.Container+ContainerChild
			Gtk.Label w45 = new Gtk.Label();
			w45.LabelProp = "_Cancel";
			w45.UseUnderline = true;
			w45.Events = ((Gdk.EventMask)(0));
			w45.Name = "GtkLabel4";
			widget_table["GtkLabel4"] = w45;
			w43.Add (w45);
			widget_table["GtkHBox4"] = w43;
			w42.Add (w43);
			widget_table["GtkAlignment4"] = w42;
			w41.Add (w42);
			widget_table["btnCancel"] = w41;
			// The Cancel button emits Close, which FrmEraseFiles does not name. Like closing the
			// dialog from the window frame, it falls to that switch's default and becomes
			// DeleteOperation.Cancel.
			this.AddActionWidget (w41, ((int)(Gtk.ResponseType.Close)));
			Gtk.ButtonBox.ButtonBoxChild w49 = ((Gtk.ButtonBox.ButtonBoxChild)(w4[w41]));
			// Positions 0 to 4 order the buttons Yes, No, Yes to all, No to all, Cancel.
			w49.Position = 4;
			w49.Expand = false;
			w49.Fill = false;
			widget_table["ExplorerClientApplication.YesNoAllCancel_ActionArea"] = w4;
			// Default size is 549 by 75 pixels.
			w1.DefaultWidth = 549;
			w1.DefaultHeight = 75;
			widget_table["ExplorerClientApplication.UI.YesNoAllCancel"] = w1;
			
			// Show children
			// Widget ExplorerClientApplication.UI.YesNoAllCancel
			this.lblQuestion.Show ();
			vbox1.Show ();
			w8.Show ();
			w9.Show ();
			w7.Show ();
			w6.Show ();
			w5.Show ();
			w17.Show ();
			w18.Show ();
			w16.Show ();
			w15.Show ();
			w14.Show ();
			w26.Show ();
			w27.Show ();
			w25.Show ();
			w24.Show ();
			w23.Show ();
			w35.Show ();
			w36.Show ();
			w34.Show ();
			w33.Show ();
			w32.Show ();
			w44.Show ();
			w45.Show ();
			w43.Show ();
			w42.Show ();
			w41.Show ();
			w4.Show ();
			// Showing the dialog here makes it appear on construction, before Run is called.
			w1.Show ();
		}
	}
}
