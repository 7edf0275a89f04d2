/*
 * Small helpers shared by the UI: mime lookup through Gnome VFS, modal message boxes, a file
 * chooser, pumping pending GTK events and finding a widget's window.
 */
using System;
using Gtk;
using GtkSharp;
using Gnome;
using Gnome.Vfs;

namespace ExplorerClientApplication {
    public class Utils {

    public Utils() {}

    /// <summary>
    /// The local path is converted to a URI first because the Gnome VFS lookup takes a URI.
    /// </summary>
    public static string GetMimeType (string FileName) {
	return Gnome.Vfs.MimeType.GetMimeTypeForUri (
		Gnome.Vfs.Uri.GetUriFromLocalPath (FileName) );
    }

    /// <summary>
    /// Each message box runs modally and is destroyed once the user closes it.
    /// </summary>
    public static void ShowWarningMessage (Gtk.Window owner, string message) {
		MessageDialog md = new MessageDialog (owner,DialogFlags.Modal, MessageType.Warning, ButtonsType.Close, message);
		md.Run();
		md.Destroy();
    }

    public static void ShowErrorMessage (Gtk.Window owner, string message) {
		MessageDialog md = new MessageDialog (owner,DialogFlags.Modal, MessageType.Error, ButtonsType.Close, message);
		md.Run();
		md.Destroy();
	}

    public static void ShowInformation (Gtk.Window owner, string message) {
		MessageDialog md = new MessageDialog (owner,DialogFlags.Modal, MessageType.Info, ButtonsType.Close, message);
		md.Run();
		md.Destroy();
	}

    /// <summary>
    /// Runs GTK main-loop iterations until none are pending, so the UI can redraw during long work
    /// on the main thread.
    /// </summary>
    public static void WaitGtkEvents () {
	while ( Gtk.Application.EventsPending () )
		Gtk.Application.RunIteration ();
    }

    /// <summary>
    /// Returns the chosen item as a URI, not a plain path, or null when the dialog ends with any
    /// response other than Ok.
    /// </summary>
    public static string Open ( FileChooserAction action, Gtk.Window owner ) {
		string title = "Open";
		if ( action == FileChooserAction.SelectFolder )
			title = "Select Folder";
        FileChooserDialog chooser = new FileChooserDialog (title, owner , action, Gtk.Stock.Cancel, Gtk.ResponseType.Cancel, Gtk.Stock.Open, Gtk.ResponseType.Ok); 
        int res = chooser.Run ();

        string selectedItem = null;

        if (res == (int)Gtk.ResponseType.Ok)
            selectedItem = chooser.Uri;

        chooser.Destroy ();

        return selectedItem;

    }

    /// <summary>
    /// Walks up the Parent links to the first Gtk.Window. A widget with no window above it ends in
    /// a NullReferenceException once Parent is null.
    /// </summary>
    public static Gtk.Window FindWindow(Widget w) {
    	while (!(w is Gtk.Window))
	{
	 	w = w.Parent;    
	}
	return (Gtk.Window) w;
    }
    } 

}
