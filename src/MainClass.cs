using System;
using System.Runtime.CompilerServices;
using Gtk;

[assembly: InternalsVisibleTo("ec4tests")]

namespace ExplorerClientApplication
{
	class MainClass
	{
		public static void Main(string[] args)
		{
			Application.Init();
			// Must run before SetGeneralLanguage, so the config "Language" value is no longer -1.
			Misc.CheckDefaultLanguage();
			GlobalData.translator.SetGeneralLanguage(Misc.GetConfigIntValue("Language"));
			Misc.WriteMyPID(true);

			FrmIntro frmIntro = new FrmIntro();
			frmIntro.Show();
			// Flushes pending events so the splash is drawn before the connection to the server
			// blocks.
			while (Application.EventsPending())
				Application.RunIteration();

			FrmBrowserLogin frmBrowserLogin = new FrmBrowserLogin();
			frmBrowserLogin.frmIntro = frmIntro;
			frmBrowserLogin.ConnettiAlServer();
			Lockdown.Lock();
			GLib.Timeout.Add(2000, new GLib.TimeoutHandler(frmBrowserLogin.HideSplash));
			Application.Run();

			// Runs only after Application.Run returns. It undoes Lock and removes the PID file.
			Lockdown.Unlock();
			Misc.WriteMyPID(false);
			Environment.Exit(0);
		}
	}
}
