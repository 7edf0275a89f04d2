using System;

namespace ExplorerClientApplication
{
	public class FrmRicercaServer : Gtk.Window
	{
		public FrmRicercaServer() : base(Gtk.WindowType.Toplevel) { }
		public void Cerca() { throw new NotImplementedException(); }
	}
}
