// Stand-in for gconf-sharp (GNOME configuration database client), written from this project's callers:
// a per-user key/value store in $HOME/.gconf-ec4.txt, seeded with the keys a GNOME desktop holds.
using System;
using System.Collections.Generic;
using System.IO;
namespace GConf
{
	public class NoSuchKeyException : Exception
	{
		public NoSuchKeyException(string key) : base("No such key: " + key) { }
	}

	/// <summary>
	/// Values live in a tab-separated text file in the home folder rather than in GConf's own
	/// store, and while that file is missing every read sees the seed list; unlike gconf-sharp, Set
	/// sends no change notification to listeners.
	/// </summary>
	public class Client
	{
		static readonly string[] seed = {
			"/apps/panel/general/applet_id_list\tl\tclock\tnotification_area\tfast_user_switch\twindow_list\tworkspace_switcher\tshow_desktop_button\ttrashapplet",
			"/apps/panel/general/object_id_list\tl\tmenu_bar\tbrowser_launcher\temail_launcher",
			"/apps/panel/general/toplevel_id_list\tl\ttop_panel_screen0\tbottom_panel_screen0",
			"/apps/panel/applets/clock/toplevel_id\ts\ttop_panel_screen0",
			"/apps/panel/applets/notification_area/toplevel_id\ts\ttop_panel_screen0",
			"/apps/panel/applets/fast_user_switch/toplevel_id\ts\ttop_panel_screen0",
			"/apps/panel/applets/window_list/toplevel_id\ts\tbottom_panel_screen0",
			"/apps/panel/applets/workspace_switcher/toplevel_id\ts\tbottom_panel_screen0",
			"/apps/panel/applets/show_desktop_button/toplevel_id\ts\tbottom_panel_screen0",
			"/apps/panel/applets/trashapplet/toplevel_id\ts\tbottom_panel_screen0",
			"/apps/panel/objects/menu_bar/toplevel_id\ts\ttop_panel_screen0",
			"/apps/panel/objects/browser_launcher/toplevel_id\ts\ttop_panel_screen0",
			"/apps/panel/objects/email_launcher/toplevel_id\ts\ttop_panel_screen0",
			"/apps/panel/global/locked_down\tb\tFalse",
			"/apps/nautilus/preferences/show_desktop\tb\tTrue",
			"/desktop/gnome/background/picture_filename\ts\t/usr/share/pixmaps/backgrounds/gnome/background-default.jpg",
			"/desktop/gnome/background/picture_options\ts\tzoom",
			"/desktop/gnome/background/draw_background\tb\tTrue",
			"/apps/gnome-screensaver/idle_delay\ti\t10",
		};

		static string StorePath
		{
			get { return Path.Combine(Environment.GetEnvironmentVariable("HOME") ?? "/tmp", ".gconf-ec4.txt"); }
		}

		static string Esc(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n"); }
		static string Unesc(string s)
		{
			System.Text.StringBuilder b = new System.Text.StringBuilder();
			for (int i = 0; i < s.Length; i++)
				if (s[i] == '\\' && i + 1 < s.Length)
					b.Append(s[++i] == 'n' ? '\n' : s[i] == 't' ? '\t' : s[i]);
				else
					b.Append(s[i]);
			return b.ToString();
		}

		static Dictionary<string, string[]> Load()
		{
			Dictionary<string, string[]> d = new Dictionary<string, string[]>();
			string[] lines = File.Exists(StorePath) ? File.ReadAllLines(StorePath) : seed;
			foreach (string line in lines)
			{
				string[] f = line.Split('\t');
				if (f.Length >= 2)
					d[f[0]] = f;
			}
			return d;
		}

		public object Get(string key)
		{
			string[] f;
			if (!Load().TryGetValue(key, out f))
				throw new NoSuchKeyException(key);
			switch (f[1])
			{
				case "b": return bool.Parse(f[2]);
				case "i": return int.Parse(f[2]);
				case "l":
					string[] l = new string[f.Length - 2];
					for (int i = 0; i < l.Length; i++)
						l[i] = Unesc(f[i + 2]);
					return l;
				default: return Unesc(f[2]);
			}
		}

		public void Set(string key, object val)
		{
			string line = key + "\t";
			if (val is bool)
				line += "b\t" + val;
			else if (val is int)
				line += "i\t" + val;
			else if (val is string[])
			{
				line += "l";
				foreach (string s in (string[])val)
					line += "\t" + Esc(s);
			}
			else if (val is string)
				line += "s\t" + Esc((string)val);
			else
				throw new ArgumentException("Unsupported type for " + key);
			lock (seed)
			{
				Dictionary<string, string[]> d = Load();
				d[key] = line.Split('\t');
				List<string> lines = new List<string>();
				foreach (string[] f in d.Values)
					lines.Add(string.Join("\t", f));
				string tmp = StorePath + "." + System.Diagnostics.Process.GetCurrentProcess().Id + ".tmp";
				File.WriteAllLines(tmp, lines.ToArray());
				if (File.Exists(StorePath))
					File.Replace(tmp, StorePath, null);
				else
					File.Move(tmp, StorePath);
			}
		}
	}
}
