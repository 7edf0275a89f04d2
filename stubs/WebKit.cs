// Stand-in for webkit-sharp (HTML renderer), written from this project's callers.
namespace WebKit
{
	public class WebView : Gtk.TextView
	{
		public new bool Editable { set { base.Editable = value; } }
		public void LoadHtmlString(string html, string baseUri) { Buffer.Text = html; }
	}
}
