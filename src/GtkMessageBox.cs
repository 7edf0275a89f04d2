/*
 * Shows a modal information dialog with an OK button. Unless autoClose is false, a GLib timeout
 * calls WindowCloser to hide the dialog after ten seconds.
 */
using System.Text;
using Gtk;
using GLib;
using Gdk;

namespace ExplorerClientApplication
{
	class WindowCloser
	{
		private
			MessageDialog messageDialog;
		public WindowCloser(MessageDialog md)
		{
		  messageDialog=md;
		}
		public bool CloseWindow()
		{
		  messageDialog.Hide();
		  // Returning false removes the GLib timeout, so it fires only once.
		  return false;
		}
	}
	class GtkMessageBox
	{
		public GtkMessageBox()
		{
		}
		public static void Show(Gtk.Window wnd, string msg)
		{
		  Show(wnd, msg, true);
		}
		public static void Show(Gtk.Window wnd, string msg, bool autoClose)
		{
			StringBuilder s = new StringBuilder();
			s.Append(msg);
		  MessageDialog md = new MessageDialog(wnd, DialogFlags.DestroyWithParent, MessageType.Info, ButtonsType.Ok, s.ToString());
		  if (autoClose)
		  {
			WindowCloser wc = new WindowCloser(md);
			GLib.Timeout.Add (10000, wc.CloseWindow);  // 10 secs
		  }
			// Blocks until OK is pressed or the timeout hides the dialog.
			md.Run ();
			md.Hide();
			md.Destroy();
		}
	}
}
