/*
 * Holds language index constants with their display names and three-letter codes, plus a small
 * component/value pair.
 */
namespace ExplorerClientApplication
	{
	using System.Net.Sockets;
	using Gtk;
	using Gdk;
	using WebKit;

	class Language
		{
		public const int Italiano = 0;
		public const int Inglese = 1;
		public const int Francese = 2;
		public const int Tedesco = 3;
		public const int Spagnolo = 4;
		public const int Portoghese = 5;
		/// <summary>
		/// Highest valid index, equal to Portoghese, not a count of languages.
		/// </summary>
		public const int MaxLanguage = 5;

		/// <summary>
		/// Row 0 holds Italian names and rows 1 to 5 English ones; columns follow the constants
		/// above, as does NomiLingue3.
		/// </summary>
		public static string[,] NomiLingue =
			{
			{"Italiano","Inglese","Francese","Tedesco","Spagnolo","Portoghese"},
			{"Italian","English","French","German","Spanish","Portuguese"},
			{"Italian","English","French","German","Spanish","Portuguese"},
			{"Italian","English","French","German","Spanish","Portuguese"},
			{"Italian","English","French","German","Spanish","Portuguese"},
			{"Italian","English","French","German","Spanish","Portuguese"}
			};
		public static string[] NomiLingue3 = {"ita","eng","fre","ger","spa","por"};

		}


	class CompData
		{
		public string componentNP = "";
		public string value = "";
		}


	}
