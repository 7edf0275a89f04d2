using System;

namespace ExplorerClientApplication
{
	// Un'eccezione non gestita nel ciclo GTK non chiude il programma: apre la segnalazione dell'errore
	class ExceptionHandler
	{
		public ExceptionHandler()
		{
			// The handler is registered in the constructor, so one instance must exist before the
			// main loop runs.
			GLib.ExceptionManager.UnhandledException += OnUnhandledException;
		}

		private void OnUnhandledException(GLib.UnhandledExceptionArgs args)
		{
			args.ExitApplication = false;
			// Each unhandled exception opens its own report window.
			FrmMyBugReport frmMyBugReport = new FrmMyBugReport();
			frmMyBugReport.SetErrorMsg(args.ExceptionObject.ToString());
		}
	}
}
