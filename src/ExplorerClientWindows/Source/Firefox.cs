using System;

namespace ExplorerClientApplication
{
	class Firefox
	{
		public static void WriteFirefoxPreferences() { throw new NotImplementedException(); }
	}
}
