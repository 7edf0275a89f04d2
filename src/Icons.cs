/*
 * Loads the 16-pixel icons the panels show. The fixed icons are loaded from the default GTK theme
 * in static fields when the class is first used, so GTK must be initialised before then. GetIcon
 * maps a file's mime type to a theme icon name and loads that icon.
 */
using Gtk;
using Gdk;
using GtkSharp;
using Gnome;
using Gnome.Vfs;

namespace ExplorerClientApplication {
	public sealed class Icons {

        public Icons() {}

		public static Gdk.Pixbuf IconDirectory = GetIconTheme("gnome-fs-directory");
		public static Gdk.Pixbuf IconParent = GetIconTheme("undo");
		public static Gdk.Pixbuf IconFile = GetIconTheme("gnome-fs-regular");
		public static Gdk.Pixbuf IconFloppy = GetIconTheme("gtk-floppy");
		public static Gdk.Pixbuf IconCd = GetIconTheme("gtk-cdrom");
		public static Gdk.Pixbuf IconDevice = GetIconTheme("gtk-connect");

		/// <summary>
		/// Returns null when the theme has no icon of the looked-up name. CreateFile handles this
		/// by falling back to IconFile.
		/// </summary>
		public static Gdk.Pixbuf GetIcon (string filename, int size) {
				string mime = Utils.GetMimeType(filename);
				IconLookupResultFlags r;
				string icon = Gnome.Icon.Lookup (Gtk.IconTheme.Default, null, null, null , null, mime, Gnome.IconLookupFlags.None, out r);
				if (Gtk.IconTheme.Default.HasIcon ( icon ))
				return Gtk.IconTheme.Default.LoadIcon(icon,size,Gtk.IconLookupFlags.UseBuiltin);
			else 
				return null;
		}

		public static Gdk.Pixbuf GetIconTheme (string name) {
			return Gtk.IconTheme.Default.LoadIcon ( name , 16 , 0 );
		}
	}
}
