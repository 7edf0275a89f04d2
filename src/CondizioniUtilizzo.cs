/*
 * Shows a modal, non-resizable dialog holding a WebKit view above two buttons, and records
 * acceptance in a shared flag. The constructor has Build create the widget tree and wire the
 * button handlers. It then creates the web view, places it in the scrolled area, shows everything
 * and passes the window to the translator. Accepting sets GlobalData.termsOfUseAccepted to true
 * and hides the window. Declining only hides it. Nothing here loads content, so callers fill the
 * public webview after construction.
 */
using System;
using Gtk;
using WebKit;

namespace ExplorerClientApplication
{
	public class GtkFrmTermsOfUse : Gtk.Window
	{
		private Gtk.VBox vboxmain;
		private Gtk.ScrolledWindow scrolledwindowBrowser;
		private Gtk.HButtonBox hbutton2;
		private Gtk.Button btAccetta;
		private Gtk.Button btNonAccetto;

		/// <summary>
		/// Public so callers can load the text to show; it stays null until the constructor creates
		/// it after Build.
		/// </summary>
		public WebKit.WebView webview=null;
		
		public GtkFrmTermsOfUse () : 
				base (Gtk.WindowType.Toplevel)
		{
			this.Build ();
			// Build must run first, because scrolledwindowBrowser is only created there and adding
			// to a null field would throw.
			webview=new WebKit.WebView();
			webview.Editable=false;
			scrolledwindowBrowser.Add(webview);
			// A second ShowAll is needed because the web view is added after Build has already
			// shown the other children.
			this.ShowAll();
			GlobalData.translator.TranslateUserForm(this);
			
		}

		

		protected virtual void OnBtAccettaClicked (object sender, System.EventArgs e)
		{
			GlobalData.termsOfUseAccepted=true;
			this.Hide();
		}

		/// <summary>
		/// Declining does not reset termsOfUseAccepted, so an earlier acceptance stays in effect.
		/// </summary>
		protected virtual void OnBtNonAccettoClicked (object sender, System.EventArgs e)
		{
			this.Hide();
		}

		protected virtual void Build ()
		{
			// Stetic initialization runs before any widget in the dialog is created.
			Stetic.Gui.Initialize (this);
			this.WidthRequest = 700;
			this.HeightRequest = 500;
			this.Name = "ExplorerClientApplication.GtkFrmTermsOfUse";
			this.Title = "Condizioni di Utilizzo";
			this.TypeHint = Gdk.WindowTypeHint.Dialog;
			this.WindowPosition = Gtk.WindowPosition.CenterOnParent;
			this.Modal = true;
			this.Resizable = false;
			this.AllowGrow = false;
			this.Gravity = Gdk.Gravity.Center;

			this.vboxmain = new Gtk.VBox ();
			this.vboxmain.WidthRequest = 600;
			this.vboxmain.HeightRequest = 300;
			this.vboxmain.Name = "vboxmain";
			this.vboxmain.Spacing = 6;

			this.scrolledwindowBrowser = new Gtk.ScrolledWindow ();
			this.scrolledwindowBrowser.CanFocus = true;
			this.scrolledwindowBrowser.Name = "scrolledwindowBrowser";
			this.scrolledwindowBrowser.ShadowType = Gtk.ShadowType.In;
			this.vboxmain.Add (this.scrolledwindowBrowser);
			// Position 0 puts the browser above the button row, which is given position 1 later.
			Gtk.Box.BoxChild browserChild = (Gtk.Box.BoxChild)this.vboxmain [this.scrolledwindowBrowser];
			browserChild.Position = 0;

			this.hbutton2 = new Gtk.HButtonBox ();
			this.hbutton2.Name = "hbutton2";
			this.hbutton2.LayoutStyle = Gtk.ButtonBoxStyle.Spread;

			this.btAccetta = new Gtk.Button ();
			this.btAccetta.HeightRequest = 36;
			this.btAccetta.CanFocus = true;
			this.btAccetta.Name = "btAccetta";
			// Alignment 0.5, 0.5 with zero scale centres the icon-and-label box inside the button
			// without stretching it.
			Gtk.Alignment acceptAlignment = new Gtk.Alignment (0.5f, 0.5f, 0f, 0f);
			Gtk.HBox acceptBox = new Gtk.HBox ();
			acceptBox.Spacing = 2;
			Gtk.Image acceptImage = new Gtk.Image ();
			acceptImage.Pixbuf = Stetic.IconLoader.LoadIcon (this, "gtk-ok", Gtk.IconSize.Menu);
			acceptBox.Add (acceptImage);
			Gtk.Label acceptLabel = new Gtk.Label ();
			// Catalog.GetString looks up a translation for the label text, falling back to the
			// text given.
			acceptLabel.LabelProp = Mono.Unix.Catalog.GetString ("Accetto");
			acceptBox.Add (acceptLabel);
			acceptAlignment.Add (acceptBox);
			this.btAccetta.Add (acceptAlignment);
			this.hbutton2.Add (this.btAccetta);
			Gtk.ButtonBox.ButtonBoxChild acceptChild = (Gtk.ButtonBox.ButtonBoxChild)this.hbutton2 [this.btAccetta];
			acceptChild.Expand = false;
			acceptChild.Fill = false;

			this.btNonAccetto = new Gtk.Button ();
			this.btNonAccetto.HeightRequest = 36;
			this.btNonAccetto.CanFocus = true;
			this.btNonAccetto.Name = "btNonAccetto";
			Gtk.Alignment declineAlignment = new Gtk.Alignment (0.5f, 0.5f, 0f, 0f);
			Gtk.HBox declineBox = new Gtk.HBox ();
			declineBox.Spacing = 2;
			Gtk.Image declineImage = new Gtk.Image ();
			declineImage.Pixbuf = Stetic.IconLoader.LoadIcon (this, "gtk-delete", Gtk.IconSize.Menu);
			declineBox.Add (declineImage);
			Gtk.Label declineLabel = new Gtk.Label ();
			declineLabel.LabelProp = Mono.Unix.Catalog.GetString ("Non Accetto");
			declineBox.Add (declineLabel);
			declineAlignment.Add (declineBox);
			this.btNonAccetto.Add (declineAlignment);
			this.hbutton2.Add (this.btNonAccetto);
			Gtk.ButtonBox.ButtonBoxChild declineChild = (Gtk.ButtonBox.ButtonBoxChild)this.hbutton2 [this.btNonAccetto];
			declineChild.Position = 1;
			declineChild.Expand = false;
			declineChild.Fill = false;

			this.vboxmain.Add (this.hbutton2);
			Gtk.Box.BoxChild buttonsChild = (Gtk.Box.BoxChild)this.vboxmain [this.hbutton2];
			buttonsChild.Position = 1;
			buttonsChild.Expand = false;
			buttonsChild.Fill = false;
			// The button row keeps its natural height plus 7 pixels of padding, so the remaining
			// height goes to the browser.
			buttonsChild.Padding = 7;

			this.Add (this.vboxmain);
			if (this.Child != null) {
				this.Child.ShowAll ();
			}
			// The default size of 750x632 exceeds the 700x500 size request, and the window is not
			// resizable.
			this.DefaultWidth = 750;
			this.DefaultHeight = 632;
			this.Show ();
			// The handlers are connected last, after every widget exists.
			this.btAccetta.Clicked += new System.EventHandler (this.OnBtAccettaClicked);
			this.btNonAccetto.Clicked += new System.EventHandler (this.OnBtNonAccettoClicked);
		}
	}
}
