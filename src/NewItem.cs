/*
 * A small dialog with a label and one text entry that asks the user for a name. Every constructor
 * calls build first and only then sets the title, the label text and the starting entry text.
 * RunDialog runs the dialog modally, hides it and returns whatever is in the entry. The response
 * code is kept for ResponseType.
 */
using System;
using System.IO;
using System.Collections;
using Gtk;
using Gdk;
using GtkSharp;
using Gnome;
using Gnome.Vfs;

namespace ExplorerClientApplication {

	public class NewItem : Gtk.Dialog {

		protected int resp;
		protected Gtk.Label lblText;
		protected Gtk.Entry entDats;

		public NewItem () {
			build();

		}

		/// <summary>
		/// The description is trimmed and padded with one space on each side.
		/// </summary>
		public NewItem ( string title, string description ) {
			build();
			this.Title = title;
			lblText.Text = " " + description.Trim () + " ";
		}

		public NewItem ( string title, string description, string content ) {
			build();
			this.Title = title;
			lblText.Text = " " + description.Trim () + " ";
			entDats.Text = content;
			
		}

		/// <summary>
		/// Lays out one row holding the label, a 15-pixel separator and the entry, with an OK
		/// button in the action area that answers ResponseType.Ok. The widgets table only collects
		/// widgets by name here and is not kept. The constructors that take a title overwrite the
		/// title and label text set here.
		/// </summary>
		private void build () {

		Hashtable widgets = new Hashtable ();
		Gtk.Dialog w1 = this;
		w1.Title = "New Directory";
		w1.WindowPosition = Gtk.WindowPosition.CenterOnParent;
		w1.HasSeparator = false;
		w1.Events = Gdk.EventMask.ButtonPressMask;
		w1.Name = "gcommander.UI.NewItem";
		Gtk.VBox w5 = w1.VBox;
		w5.BorderWidth = 2;
		w5.Events = Gdk.EventMask.ButtonPressMask;
		w5.Name = "dialog_VBox";
		Gtk.HBox w6 = new Gtk.HBox ();
		w6.Events = 0;
		w6.Name = "hbContent";
		Gtk.Label w7 = new Gtk.Label ();
		w7.LabelProp = "Direcot";
		w7.Events = 0;
		w7.Name = "lblText";
		widgets["lblText"] = w7;
		lblText = w7;
		w6.Add (w7);
		Gtk.Box.BoxChild w8 = ((Gtk.Box.BoxChild)(w6[w7]));
		w8.Position = 0;
		w8.Expand = false;
		w8.Fill = false;
		Gtk.VSeparator w9 = new Gtk.VSeparator ();
		w9.Events = 0;
		w9.Name = "vsMain";
		w9.WidthRequest = 15;
		widgets["vsMain"] = w9;
		w6.Add (w9);
		Gtk.Box.BoxChild w10 = ((Gtk.Box.BoxChild)(w6[w9]));
		w10.Position = 1;
		w10.Expand = false;
		w10.Fill = false;
		Gtk.Entry w11 = new Gtk.Entry ();
		w11.IsEditable = true;
		w11.InvisibleChar = '●';
		w11.CanFocus = true;
		w11.Events = 0;
		w11.Name = "entDats";
		widgets["entDats"] = w11;
		entDats = w11;
		w6.Add (w11);
		Gtk.Box.BoxChild w12 = ((Gtk.Box.BoxChild)(w6[w11]));
		w12.Position = 2;
		widgets["hbContent"] = w6;
		w5.Add (w6);
		Gtk.Box.BoxChild w13 = ((Gtk.Box.BoxChild)(w5[w6]));
		w13.Position = 0;
		w13.Expand = false;
		w13.Fill = false;
		widgets["dialog_VBox"] = w5;
		Gtk.HButtonBox w14 = w1.ActionArea;
		w14.LayoutStyle = Gtk.ButtonBoxStyle.End;
		w14.Events = Gdk.EventMask.ButtonPressMask;
		w14.Name = "gcommander.UI.NewItem_ActionArea";
		Gtk.Button w15 = new Gtk.Button ();
		w15.CanFocus = true;
		w15.Events = 0;
		w15.Name = "button7";
		w15.CanDefault = true;
		w15.Label = "OK";
		widgets["button7"] = w15;
		// The handler shows a warning for an empty entry but sets no response itself.
		w15.Pressed += new EventHandler (OnBtnApplyPressed);
		w1.AddActionWidget (w15, Gtk.ResponseType.Ok);
		Gtk.ButtonBox.ButtonBoxChild w16 = ((Gtk.ButtonBox.ButtonBoxChild)(w14[w15]));
		w16.Expand = false;
		w16.Fill = false;
		widgets["gcommander.UI.NewItem_ActionArea"] = w14;
		w1.DefaultWidth = 409;
		w1.DefaultHeight = 99;
		widgets["gcommander.UI.NewItem"] = w1;
		w7.Show ();
		w9.Show ();
		w11.Show ();
		w6.Show ();
		w5.Show ();
		w15.Show ();
		w14.Show ();
		w1.Show ();

		}

		/// <summary>
		/// Holds the int returned by Run, a Gtk.ResponseType value. Only RunDialog sets it.
		/// </summary>
		public int ResponseType {
			get { return resp; }
		}

		[GLib.ConnectBeforeAttribute]
		protected virtual void OnBtnApplyPressed (object sender, System.EventArgs e) {
			if ( entDats.Text.Equals("") ) {
				MessageDialog md = new MessageDialog (this,DialogFlags.Modal, MessageType.Warning, ButtonsType.Close, "Insert the name of the new item");
				md.Run();
				md.Destroy();
				return;
			}

		}

		/// <summary>
		/// Hide is used instead of Destroy, so the entry text can still be read. The caller still
		/// owns the dialog.
		/// </summary>
		public string RunDialog () {
					resp = Run();
					Hide ();
					return entDats.Text;
		}

		protected virtual void OnEntDatsActivated (object sender, System.EventArgs e) {
			if ( entDats.Text.Equals("") ) {
				OnBtnApplyPressed (sender, e);
			} else {
					Destroy ();
			}
		}
	}
}
