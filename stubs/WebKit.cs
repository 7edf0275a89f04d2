// Stand-in for webkit-sharp (HTML renderer), written from this project's callers: shows the page's text, tags stripped.
using System.Text.RegularExpressions;
namespace WebKit
{
	public class WebView : Gtk.TextView
	{
		public WebView() { WrapMode = Gtk.WrapMode.Word; }

		public new bool Editable { get { return base.Editable; } set { base.Editable = value; CursorVisible = value; } }

		/// <summary>
		/// Unlike WebKit, this shows only the stripped text, with no layout or images, and ignores
		/// baseUri.
		/// </summary>
		public void LoadHtmlString(string html, string baseUri)
		{
			string t = Regex.Replace(html ?? "", "<(head|script|style)[^>]*>.*?</\\1\\s*>|<!--.*?-->", "", RegexOptions.Singleline | RegexOptions.IgnoreCase);
			t = Regex.Replace(t, "\\s+", " ");
			t = Regex.Replace(t, "<br[^>]*>|</?(p|div|tr|li|h[1-6]|table|ul|ol)(\\s[^>]*)?>", "\n", RegexOptions.IgnoreCase);
			t = System.Net.WebUtility.HtmlDecode(Regex.Replace(t, "<[^>]*>", ""));
			Buffer.Text = Regex.Replace(Regex.Replace(t, " *\n *", "\n"), "\n{3,}", "\n\n").Trim();
		}
	}
}
