using System;
using Gtk;

namespace ExplorerClientApplication
{
	// Cerca l'Explorer Manager sui computer della sottorete della postazione
	public class FrmRicercaServer : Gtk.Window
	{
		private Gtk.VBox vbox1;
		private Gtk.Label lbRicerca;
		private Gtk.ProgressBar pbRicerca;

		public FrmRicercaServer() : base(Gtk.WindowType.Toplevel)
		{
			this.Build();
			GlobalData.translator.TranslateGeneralForm(this);
			this.Title = Misc.GenTls(Translator.gsRicercadelserverNelComputer);
		}

		/// <summary>
		/// Tries hosts .1 to .254 under the local address's prefix up to its last dot, and stops at
		/// the first successful connection. It expects a dotted IPv4 address.
		/// </summary>
		public void Cerca()
		{
			string locale = Misc.GetLocalIPAddress();
			string rete = locale.Substring(0, locale.LastIndexOf('.') + 1);
			for (int i = 1; i <= 254 && !GlobalData.server.mainSocket.Connected; i++)
			{
				this.lbRicerca.LabelProp = Misc.GenTls(Translator.gsRicercadelserverNelComputer) + " " + rete + i;
				this.pbRicerca.Fraction = i / 254.0;
				// The loop runs on the GTK thread, so pending events are pumped before each
				// connect to repaint the label and the progress bar.
				while (Application.EventsPending())
					Application.RunIteration();
				GlobalData.server.Connect(rete + i, 100);
			}
		}

		protected virtual void Build()
		{
			Stetic.Gui.Initialize(this);
			this.Name = "ExplorerClientApplication.FrmRicercaServer";
			this.Title = "Ricerca del server";
			this.TypeHint = Gdk.WindowTypeHint.Dialog;
			this.WindowPosition = Gtk.WindowPosition.Center;
			this.BorderWidth = 12;

			this.vbox1 = new Gtk.VBox();
			this.vbox1.Name = "vbox1";
			this.vbox1.Spacing = 10;

			this.lbRicerca = new Gtk.Label();
			this.lbRicerca.Name = "lbRicerca";
			this.lbRicerca.Xalign = 0F;
			this.vbox1.Add(this.lbRicerca);
			Gtk.Box.BoxChild w1 = (Gtk.Box.BoxChild)this.vbox1[this.lbRicerca];
			w1.Position = 0;
			w1.Expand = false;
			w1.Fill = false;

			this.pbRicerca = new Gtk.ProgressBar();
			this.pbRicerca.Name = "pbRicerca";
			this.vbox1.Add(this.pbRicerca);
			Gtk.Box.BoxChild w2 = (Gtk.Box.BoxChild)this.vbox1[this.pbRicerca];
			w2.Position = 1;
			w2.Expand = false;
			w2.Fill = false;

			this.Add(this.vbox1);
			if (this.Child != null)
			{
				this.Child.ShowAll();
			}
			this.DefaultWidth = 380;
			this.DefaultHeight = 90;
		}
	}
}
