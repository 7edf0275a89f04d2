/*
 * Shows a message with two answer buttons and a "remember" check box, and records the answer in
 * yesPressed and usaSempre before hiding. A one-shot 10-second timer hides it unanswered, leaving
 * yesPressed false.
 */
using System;
using Gtk;

namespace ExplorerClientApplication
{
	public partial class FrmCheckYesNoDialog : Gtk.Dialog
	{
		
		public FrmCheckYesNoDialog (string msg)
		{
			this.Build ();
			GLib.Timeout.Add(10000, new GLib.TimeoutHandler(winCloser));
			lbInfo.LabelProp=msg;
			GlobalData.translator.TranslateUserForm(this);
		}

		bool winCloser()
		{
			Hide();
			return false;
		}

		public bool yesPressed = false;
		public bool usaSempre = false;

		protected virtual void OnButtonYesClicked (object sender, System.EventArgs e)
		{
			yesPressed = true;
			usaSempre = cbUsaSempre.Active;
			this.Hide();
		}

		protected virtual void OnButtonOkClicked (object sender, System.EventArgs e)
		{
			yesPressed = false;
			usaSempre = cbUsaSempre.Active;         
			this.Hide();
		}
	}

}
