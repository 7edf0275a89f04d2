/*
 * Helpers for the window code: Gui.Initialize records its first call in a static flag, and
 * LoadIcon turns an icon name into a pixbuf by trying stock rendering, then the default icon
 * theme, then the missing-image icon, and finally drawing a white square with a black border and a
 * red cross.
 */
using System;
using Mono.Posix;
using Stetic;

namespace Stetic {
	internal class Gui {
		private static bool initialized;
	
		public Gui ()
		{
		}

		static internal void Initialize (Gtk.Widget iconRenderer)
		{
			if (!initialized) {
				initialized = true;
			}
		}
	}

	internal class IconLoader
	{
		public IconLoader ()
		{
		}
	
		public static Gdk.Pixbuf LoadIcon (Gtk.Widget widget, string name, Gtk.IconSize size)
		{
			Gdk.Pixbuf res = widget.RenderIcon (name, size, null);
			if (res != null)
				return res;
			
			int width, height;
			// Only the width is used below, because both the theme lookup and the drawn
			// placeholder are square.
			Gtk.Icon.SizeLookup (size, out width, out height);
			try {
				return Gtk.IconTheme.Default.LoadIcon (name, width, 0);
			} catch (Exception) {
				// The name check limits this to one retry; a second failure for the missing-image
				// name falls through to drawing.
				if (name != "gtk-missing-image")
					return LoadIcon (widget, "gtk-missing-image", size);
				
				Gdk.Pixmap pix = new Gdk.Pixmap (Gdk.Screen.Default.RootWindow, width, width);
				Gdk.GC gc = new Gdk.GC (pix);
				gc.RgbFgColor = new Gdk.Color (255, 255, 255);
				pix.DrawRectangle (gc, true, 0, 0, width, width);
				gc.RgbFgColor = new Gdk.Color (0, 0, 0);
				pix.DrawRectangle (gc, false, 0, 0, width - 1, width - 1);
				gc.SetLineAttributes (3, Gdk.LineStyle.Solid, Gdk.CapStyle.Round, Gdk.JoinStyle.Round);
				gc.RgbFgColor = new Gdk.Color (255, 0, 0);
				// For width 16 the cross runs from (4,4) to (11,11) and from (11,4) to (4,11),
				// inset a quarter of the width from each edge.
				pix.DrawLine (gc, width/4, width/4, width - 1 - width/4, width - 1  - width/4);
				pix.DrawLine (gc, width - 1 - width/4, width/4, width/4, width - 1 - width/4);
				return Gdk.Pixbuf.FromDrawable (pix, pix.Colormap, 0, 0, 0, 0, width, width);
			}
		}
	}

	internal class ActionGroups
	{
		public ActionGroups ()
		{
		}
		
		public static Gtk.ActionGroup GetActionGroup (System.Type type)
		{
			return GetActionGroup (type.FullName);
		}
		
		public static Gtk.ActionGroup GetActionGroup (string name)
		{
			return null;
		}
	}
	
}
