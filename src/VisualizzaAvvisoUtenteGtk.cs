/*
 * Shows HTML in a top-level window holding a web view, and can turn the window's pixels into the
 * desktop wallpaper. After construction, SetData sizes the window and loads markup. Capture then
 * grabs the window to a temporary JPEG, hands that path to Misc.SetWallpaper and hides the window.
 */
using Gtk;
using Gdk;
using WebKit;
namespace ExplorerClientApplication
{
	public class GtkFrmVisualizzaAvvisiUtente : Gtk.Window
	{
		private Gtk.ScrolledWindow scrolledwindowBrowser;

		public WebKit.WebView webview=null;
		
		public GtkFrmVisualizzaAvvisiUtente () : 
				base (Gtk.WindowType.Toplevel)
		{
			this.Build ();
			webview=new WebKit.WebView();
			webview.Editable=false;
			scrolledwindowBrowser.Add(webview);
			this.ShowAll();
			GlobalData.translator.TranslateUserForm(this);
		}
	
		public void SetData(string html,int L,int H,bool fullScreen)
		{

			// When fullScreen is true, L and H are ignored.
			if (fullScreen)
				this.Maximize ();
			else {
				
				this.WidthRequest=L;
				this.HeightRequest=H;
			}

			// An empty base URI is passed, so the markup is loaded with no base location.
			webview.LoadHtmlString(html,"");
			
		}
		
		/// <summary>
		/// Returns false in every case.
		/// </summary>
		public bool Capture()
		{
			this.TypeHint = Gdk.WindowTypeHint.Splashscreen;
			int W,H;
			this.GetSize(out W,out H);
			// A 400x300 window gives a 400x300 RGB buffer with 8 bits per channel and no alpha.
			Gdk.Pixbuf buffer = new Gdk.Pixbuf (Gdk.Colorspace.Rgb, false, 8, W, H);
			buffer.GetFromDrawable (this.GdkWindow, Gdk.Colormap.System, 0, 0, 0, 0, W, H);		
			buffer.Save("/tmp/tmpWallpaper.jpeg", "jpeg");
			Misc.SetWallpaper("/tmp/tmpWallpaper.jpeg","centered");
			// Hiding comes only after the grab, because the pixels are read from the window while
			// it is shown.
			this.Hide();
		
			return false;
		}

		protected virtual void Build ()
		{
			Stetic.Gui.Initialize (this);
			this.Name = "ExplorerClientApplication.GtkFrmVisualizzaAvvisiUtente";
			this.Title = Mono.Unix.Catalog.GetString ("Avviso");
			this.WindowPosition = Gtk.WindowPosition.Center;
			this.Gravity = Gdk.Gravity.Center;

			this.scrolledwindowBrowser = new Gtk.ScrolledWindow ();
			this.scrolledwindowBrowser.CanFocus = true;
			this.scrolledwindowBrowser.Name = "scrolledwindowBrowser";
			this.scrolledwindowBrowser.ShadowType = Gtk.ShadowType.In;
			this.Add (this.scrolledwindowBrowser);
			if (this.Child != null) {
				this.Child.ShowAll ();
			}
			this.DefaultWidth = 400;
			this.DefaultHeight = 300;
			this.Show ();
		}
	}
}
