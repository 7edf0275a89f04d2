using System;
using System.Configuration;
using System.Threading;
using Gtk;
using NUnit.Framework;

namespace ExplorerClientApplication
{
	// Runs once before all tests: GTK, the installed configuration and the language files.
	[SetUpFixture]
	public class TestSetup
	{
		/// <summary>
		/// This runs once before every fixture. GTK must be initialised before any widget is made.
		/// </summary>
		[SetUp]
		public void Init()
		{
			Gtk.Application.Init();
			// Tests read and save the installed configuration, which the started client then uses.
			Misc.config = ConfigurationManager.OpenExeConfiguration(Misc.StartDir() + Misc.Slash() + "ec4.exe");
			GlobalData.translator.SetGeneralLanguage(Language.Inglese);
			GlobalData.translator.SetUserLanguage(Language.Inglese);
		}

		// Runs the GTK loop for pending events, then for ms more
		internal static void Pump(int ms = 0)
		{
			WaitFor(() => false, ms);
		}

		// Runs the GTK loop until the condition holds or ms have gone by
		internal static bool WaitFor(Func<bool> cond, int ms)
		{
			// Pending events are run before each check. With ms 0 there is a single round.
			for (DateTime end = DateTime.Now.AddMilliseconds(ms); ; Thread.Sleep(10))
			{
				while (Application.EventsPending())
					Application.RunIteration();
				// The condition is tested again, so the result tells whether it holds at the end.
				if (cond() || DateTime.Now >= end)
					return cond();
			}
		}

		// The widget of that name inside w
		internal static Widget Named(Widget w, string name)
		{
			if (w.Name == name)
				return w;
			if (w is Container)
				foreach (Widget c in ((Container)w).AllChildren)
					if (Named(c, name) != null)
						return Named(c, name);
			return null;
		}

		// The login window's smart-card listener is a thread that never ends: leave with nunit-console's code once it returns
		[TearDown]
		public void Done()
		{
			// int.MinValue marks that no exit code is set yet. The thread exits with the code
			// nunit-console sets.
			Environment.ExitCode = int.MinValue;
			new Thread(delegate() {
				while (Environment.ExitCode == int.MinValue)
					Thread.Sleep(100);
				Environment.Exit(Environment.ExitCode);
			}) { IsBackground = true }.Start();
		}
	}
}
