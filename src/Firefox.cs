using System;
using System.IO;

namespace ExplorerClientApplication
{
	class Firefox
	{
		/// <summary>
		/// Writes user.js into every profile listed in profiles.ini. Firefox applies user.js over
		/// prefs.js at each start. An empty HomePage writes an empty user.js.
		/// </summary>
		public static void WriteFirefoxPreferences()
		{
			string dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), ".mozilla/firefox");
			string ini = Path.Combine(dir, "profiles.ini");
			if (!File.Exists(ini))
				return;
			string prefs = "";
			string homePage = GlobalData.loginData.StringValue("HomePage");
			if (homePage != "")
				prefs += "user_pref(\"browser.startup.homepage\", \"" + homePage.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\");\n";
			foreach (string line in File.ReadAllLines(ini))
				if (line.StartsWith("Path="))
				{
					// Path.Combine keeps an absolute Path= value unchanged and resolves a relative
					// one under dir.
					string profile = Path.Combine(dir, line.Substring(5).Trim());
					if (Directory.Exists(profile))
						File.WriteAllText(Path.Combine(profile, "user.js"), prefs);
				}
		}
	}
}
