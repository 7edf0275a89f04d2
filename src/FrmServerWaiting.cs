/*
 * Modal, centred utility window saying the workstation is not connected to the server. Build
 * creates the widget tree, shows the window and attaches the handlers; the constructor then swaps
 * in translated title and label text, a yellow background and a bold font. Each expose of the
 * event box draws a double black border around the label. The Connetti button hides the window
 * with Retry still true, while Ctrl+Alt+S hides it with Retry set to false, so Retry records which
 * of the two closed it.
 */
using System;
using Gtk;
using Gdk;
using Stetic;
using Pango;

namespace ExplorerClientApplication
{
	public class FrmServerWaiting : Gtk.Window
	{
		private Gtk.VBox vbox1;
		private Gtk.EventBox eventboxStatoPostazione;
		private Gtk.Label lbStatoPostazione;
		private Gtk.HButtonBox hbuttonbox1;
		private Gtk.Button btConnetti;

		/// <summary>
		/// Starts true; only the Ctrl+Alt+S handler sets it false, and nothing here sets it back.
		/// </summary>
		public bool Retry = true;
		
		public FrmServerWaiting() : 
				base(Gtk.WindowType.Toplevel)
		{
			// Must come first, because it creates the label and event box changed below; it also
			// already shows the window, so the translated text replaces the placeholder on a
			// visible window.
			this.Build();
			// genero gli opportuni messaggi con il traduttore
			GlobalData.translator.TranslateGeneralForm (this);
			this.lbStatoPostazione.LabelProp = Misc.GenTls(Translator.gsLapostazionenonEconnessaalsever);
	 		this.Title = Misc.GenTls(Translator.gsPostazioneBloccata);
			// mi serve per dargli il giallino delle postazioni bloccate
	 		Gdk.Color colore = new Gdk.Color();
			// Parse writes the named colour into colore through the ref argument.
			Gdk.Color.Parse("yellow", ref colore);
			this.eventboxStatoPostazione.ModifyBg(Gtk.StateType.Normal, colore );

			FontDescription Font = FontDescription.FromString ("Sans 10");
			Font.Weight = Weight.Bold;
	 		this.lbStatoPostazione.ModifyFont (Font);
		}

		/// <summary>
		/// A new Cairo context is made on every expose and disposed, together with its target
		/// surface, once the stroke is done.
		/// </summary>
		protected virtual void OnEventboxStatoPostazioneExposeEvent (object o, Gtk.ExposeEventArgs args)
		{
			Gtk.EventBox evb = (Gtk.EventBox) o;
			Cairo.Context GC_border;
			GC_border = Gdk.CairoHelper.Create(evb.GdkWindow);
			int width = evb.Allocation.Size.Width;  
			int height = evb.Allocation.Size.Height;  
	 		GC_border.Color = new Cairo.Color (0, 0, 0);
			GC_border.LineWidth = 2;  
			// Two rectangles inset 1 and 4 pixels: for a 400 by 36 allocation they are 398 by 34
			// at (1,1) and 392 by 28 at (4,4), stroked at width 2.
			GC_border.Rectangle (1,1,width-2,height-2);  
			GC_border.Rectangle (4,4,width-8,height-8);  
			GC_border.Stroke();  
			GC_border.Target.Dispose();
			GC_border.Dispose();
		}

		protected virtual void OnBtConnettiClicked (object sender, System.EventArgs e)
		{
			this.Hide ();
		}

		protected virtual void OnKeyPressEvent (object o, Gtk.KeyPressEventArgs args)
		{
			// Matches s or S through ToUpper; masking with DefaultModMask leaves out lock keys,
			// and the equality needs exactly Ctrl and Alt, so Ctrl+Alt+Shift+S does not match.
			if (args.Event.Key.ToString().ToUpper() == "S" && (args.Event.State & Gtk.Accelerator.DefaultModMask) == (Gdk.ModifierType.ControlMask | Gdk.ModifierType.Mod1Mask)) {
				Retry = false;
				this.Hide ();
			}
		}

		/// <summary>
		/// The vbox holds the event box with the label at position 0 and the button row at position
		/// 1, neither expanding, with 17 pixels of padding around the button row.
		/// </summary>
		protected virtual void Build ()
		{
			Stetic.Gui.Initialize (this);
			this.Name = "ExplorerClientApplication.FrmServerWaiting";
			this.Title = "Postazione bloccata";
			this.TypeHint = Gdk.WindowTypeHint.Utility;
			this.WindowPosition = Gtk.WindowPosition.Center;
			this.Modal = true;

			this.vbox1 = new Gtk.VBox ();
			this.vbox1.Name = "vbox1";
			this.vbox1.Spacing = 6;

			this.eventboxStatoPostazione = new Gtk.EventBox ();
			this.eventboxStatoPostazione.Name = "eventboxStatoPostazione";

			this.lbStatoPostazione = new Gtk.Label ();
			this.lbStatoPostazione.HeightRequest = 36;
			this.lbStatoPostazione.Name = "lbStatoPostazione";
			// Placeholder text, replaced by the constructor once Build returns.
			this.lbStatoPostazione.LabelProp = Mono.Unix.Catalog.GetString ("Stato postazione");
			this.eventboxStatoPostazione.Add (this.lbStatoPostazione);
			this.vbox1.Add (this.eventboxStatoPostazione);
			Gtk.Box.BoxChild eventboxChild = (Gtk.Box.BoxChild) this.vbox1 [this.eventboxStatoPostazione];
			eventboxChild.Position = 0;
			eventboxChild.Expand = false;
			eventboxChild.Fill = false;

			this.hbuttonbox1 = new Gtk.HButtonBox ();

			this.btConnetti = new Gtk.Button ();
			this.btConnetti.CanFocus = true;
			this.btConnetti.Name = "btConnetti";
			this.btConnetti.UseUnderline = true;
			Gtk.Alignment alignment = new Gtk.Alignment (0.5f, 0.5f, 0f, 0f);
			Gtk.HBox buttonBox = new Gtk.HBox ();
			buttonBox.Spacing = 2;
			Gtk.Image image = new Gtk.Image ();
			image.Pixbuf = Stetic.IconLoader.LoadIcon (this, "gtk-properties", Gtk.IconSize.Menu);
			buttonBox.Add (image);
			Gtk.Label label = new Gtk.Label ();
			label.LabelProp = Mono.Unix.Catalog.GetString ("Connetti");
			label.UseUnderline = true;
			buttonBox.Add (label);
			alignment.Add (buttonBox);
			this.btConnetti.Add (alignment);
			this.hbuttonbox1.Add (this.btConnetti);
			Gtk.ButtonBox.ButtonBoxChild buttonChild = (Gtk.ButtonBox.ButtonBoxChild) this.hbuttonbox1 [this.btConnetti];
			buttonChild.Expand = false;
			buttonChild.Fill = false;

			this.vbox1.Add (this.hbuttonbox1);
			Gtk.Box.BoxChild buttonBoxChild = (Gtk.Box.BoxChild) this.vbox1 [this.hbuttonbox1];
			buttonBoxChild.Position = 1;
			buttonBoxChild.Expand = false;
			buttonBoxChild.Fill = false;
			buttonBoxChild.Padding = 17;

			this.Add (this.vbox1);
			if (this.Child != null) {
				this.Child.ShowAll ();
			}
			this.DefaultWidth = 413;
			this.DefaultHeight = 135;
			// The window is shown before the three handlers below are attached.
			this.Show ();
			this.KeyPressEvent += new Gtk.KeyPressEventHandler (this.OnKeyPressEvent);
			this.eventboxStatoPostazione.ExposeEvent += new Gtk.ExposeEventHandler (this.OnEventboxStatoPostazioneExposeEvent);
			this.btConnetti.Clicked += new System.EventHandler (this.OnBtConnettiClicked);
		}
		
	}
}
