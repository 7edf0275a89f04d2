using System;
using System.Diagnostics;
using System.Threading;

namespace ExplorerClientApplication
{
	// Ascolta il segnale ActiveChanged dello screensaver: se si attiva con un utente collegato lo disconnette
	class SniffScreenSaver
	{
		private Process dbusMonitor;
		private bool enabled = false;
		private bool activeChanged = false;

		public void StartSniffing()
		{
			// Runs dbus-monitor filtered to ActiveChanged and reads its output on a background
			// thread.
			dbusMonitor = new Process();
			dbusMonitor.StartInfo.FileName = "dbus-monitor";
			dbusMonitor.StartInfo.Arguments = "--session \"type='signal',interface='org.gnome.ScreenSaver',member='ActiveChanged'\"";
			dbusMonitor.StartInfo.UseShellExecute = false;
			dbusMonitor.StartInfo.RedirectStandardOutput = true;
			dbusMonitor.Start();
			Thread reader = new Thread(delegate() {
				string riga;
				while ((riga = dbusMonitor.StandardOutput.ReadLine()) != null)
					ElaboraRiga(riga);
			});
			reader.IsBackground = true;
			reader.Start();
		}

		// Una riga di dbus-monitor: "signal ... member=ActiveChanged" seguita da "boolean true"
		public void ElaboraRiga(string riga)
		{
			riga = riga.Trim();
			// A "signal" line arms activeChanged only for ActiveChanged. The following "boolean
			// true" line triggers logout, while "boolean false" does nothing.
			if (riga.StartsWith("signal "))
				activeChanged = riga.EndsWith("member=ActiveChanged");
			else if (activeChanged && riga == "boolean true" && enabled)
				Gtk.Application.Invoke(delegate { Disconnetti(); });
		}

		private void Disconnetti()
		{
			// Rechecked on the GTK thread because enabled can change after the call was queued.
			if (!enabled)
				return;
			GConf.Client gconfClient = new GConf.Client();
			// The idle delay is read before logout so the message can show the minutes.
			string minuti = gconfClient.Get("/apps/gnome-screensaver/idle_delay").ToString();
			GlobalData.frmBrowserLogin.btLogout_Click(null, null);
			GtkMessageBox.Show(GlobalData.frmBrowserLogin, Misc.UserTls(Translator.usPostazioneInattivadaXXminuti).Replace("XX", minuti));
		}

		public void Enable(bool enabled)
		{
			this.enabled = enabled;
		}

		public void Stop()
		{
			if (!dbusMonitor.HasExited)
				dbusMonitor.Kill();
		}
	}
}
