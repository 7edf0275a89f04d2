using System;
using System.IO;
using Gtk;

namespace ExplorerClientApplication {
	public class FrmIntro : Gtk.Window {
		private Gtk.Fixed fixed2;
		private Gtk.Image image7;
		private Gtk.Label lbVersione;

		public FrmIntro() : 
				base(Gtk.WindowType.Toplevel) {
			this.Build();
			this.lbVersione.LabelProp = Misc.GenTls(Translator.gsVersione) + " " + Misc.VersioneStr();

			// With no account password stored, the config window is shown and the constructor runs
			// the GTK loop until that window hides. Construction waits until then.
			if (Misc.AccountPassword() == "") {
				FrmClientConfig frmClientConfig = new FrmClientConfig();
				frmClientConfig.Modal = true;
				frmClientConfig.Show();
				while (frmClientConfig.Visible) {
					Gtk.Application.RunIteration();
				}
			}
		}

		protected virtual void Build() {
			this.Name = "MainWindow";
			this.Title = "Intro";
			this.WindowPosition = Gtk.WindowPosition.CenterAlways;
			this.BorderWidth = 3;
			this.Resizable = false;
			this.AllowGrow = false;
			this.Decorated = false;
			// Container child MainWindow.Gtk.Container+ContainerChild
			this.fixed2 = new Gtk.Fixed();
			this.fixed2.Name = "fixed2";
			this.fixed2.HasWindow = false;
			// Container child fixed2.Gtk.Fixed+FixedChild
			this.image7 = new Gtk.Image();
			this.image7.Name = "image7";
			// The image path is relative to the application base directory, not the working
			// directory.
			this.image7.Pixbuf = new Gdk.Pixbuf(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "./images/IntroC.png"));
			this.fixed2.Add(this.image7);
			// Container child fixed2.Gtk.Fixed+FixedChild
			this.lbVersione = new Gtk.Label();
			this.lbVersione.Name = "lbVersione";
			// The constructor overwrites this with the translated version text.
			this.lbVersione.LabelProp = "Versione 1.0";
			this.fixed2.Add(this.lbVersione);
			Gtk.Fixed.FixedChild w2 = (Gtk.Fixed.FixedChild)this.fixed2[this.lbVersione];
			w2.X = 10;
			w2.Y = 200;
			this.Add(this.fixed2);
			if ((this.Child != null)) {
				this.Child.ShowAll();
			}
			this.DefaultWidth = 506;
			this.DefaultHeight = 316;
			Pango.FontDescription font = Pango.FontDescription.FromString("Sans 12");
            					font.Weight =  Pango.Weight.Bold;
							this.lbVersione.ModifyFont (font);
			this.lbVersione.ModifyFg(Gtk.StateType.Normal, new Gdk.Color (255, 255, 255));
		}
	}
}
