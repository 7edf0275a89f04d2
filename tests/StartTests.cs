using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using NUnit.Framework;

namespace ExplorerClientApplication
{
	// The installed program started as `ec` starts it, against the stand-in Explorer Manager
	[TestFixture]
	public class StartTests
	{
		/// <summary>
		/// The repository root is the parent of the folder that holds the test assembly. The stubs
		/// and build paths below are relative to it.
		/// </summary>
		static string repo = Path.GetDirectoryName(Path.GetDirectoryName(typeof(StartTests).Assembly.Location));

		static Process Avvia(string file, string argomenti, string home)
		{
			ProcessStartInfo psi = new ProcessStartInfo(file, argomenti);
			// Redirecting input and setting environment variables both need UseShellExecute off.
			psi.UseShellExecute = false;
			psi.RedirectStandardInput = true;
			// Whatever the child writes under HOME lands in the test's own folder.
			psi.EnvironmentVariables["HOME"] = home;
			return Process.Start(psi);
		}

		// True when the screen shows a pixel of the colour
		static bool SulloSchermo(byte r, byte g, byte b)
		{
			Gdk.Window root = Gdk.Global.DefaultRootWindow;
			int w, h;
			root.GetSize(out w, out h);
			Gdk.Pixbuf pb = Gdk.Pixbuf.FromDrawable(root, Gdk.Colormap.System, 0, 0, 0, 0, w, h);
			byte[] px = new byte[pb.Rowstride * h];
			Marshal.Copy(pb.Pixels, px, 0, px.Length);
			for (int y = 0; y < h; y++)
				for (int x = 0; x < w; x++)
				{
					// Rows lie Rowstride bytes apart, which can be more than w * NChannels. With a
					// Rowstride of 4000 and 3 channels, pixel (2, 1) starts at byte 4006, red
					// first.
					int i = y * pb.Rowstride + x * pb.NChannels;
					if (px[i] == r && px[i + 1] == g && px[i + 2] == b)
						return true;
				}
			return false;
		}

		[Test]
		public void InstalledClientReachesTheLoginWindowWithTheServersStatus()
		{
			string dati = Path.GetTempFileName();
			// The test works on a temporary copy, so the file under stubs stays unchanged.
			File.WriteAllText(dati, File.ReadAllText(repo + "/stubs/explorer-manager.txt").Replace("InfoFlags=0", "InfoFlags=16"));
			Misc.config.AppSettings.Settings["Server"].Value = "127.0.0.1";
			Misc.config.AppSettings.Settings["AccountPassword"].Value = EncDec.Encrypt("root", Misc.Dordassap());
			Misc.config.Save();
			// GetTempFileName creates a file with a unique name. Deleting it and making a folder
			// of that name gives an empty HOME.
			string home = Path.GetTempFileName();
			File.Delete(home);
			Directory.CreateDirectory(home);
			// The children keep this user's GTK settings although HOME changes.
			File.Copy(Environment.GetEnvironmentVariable("HOME") + "/.gtkrc-2.0", home + "/.gtkrc-2.0");
			Process manager = Avvia("mono", repo + "/build/explorer-manager.exe " + dati, home);
			Process client = Avvia("bash", "/usr/bin/ec", home);
			try
			{
				bool giallo = false;
				// Checks once a second for up to 60 s and stops at the first pure yellow pixel.
				for (int i = 0; i < 60 && !giallo; i++)
				{
					Thread.Sleep(1000);
					giallo = SulloSchermo(255, 255, 0);
				}
				Assert.IsTrue(giallo, "no login window in maintenance");
				Assert.IsTrue(File.Exists(Misc.StartDir() + "/ec.pid"));
			}
			finally
			{
				// Runs even when an assertion fails, so neither program outlives the test.
				client.Kill();
				manager.Kill();
			}
		}
	}
}
