using System;
using System.Configuration;
using System.Threading;
using NUnit.Framework;

namespace ExplorerClientApplication
{
	// Runs once before all tests: GTK, the installed configuration and the language files.
	[SetUpFixture]
	public class TestSetup
	{
		[SetUp]
		public void Init()
		{
			Gtk.Application.Init();
			Misc.config = ConfigurationManager.OpenExeConfiguration(Misc.StartDir() + Misc.Slash() + "ec4.exe");
			GlobalData.translator.SetGeneralLanguage(Language.Inglese);
			GlobalData.translator.SetUserLanguage(Language.Inglese);
		}

		// The login window's smart-card listener is a thread that never ends: leave with nunit-console's code once it returns
		[TearDown]
		public void Done()
		{
			Environment.ExitCode = int.MinValue;
			new Thread(delegate() {
				while (Environment.ExitCode == int.MinValue)
					Thread.Sleep(100);
				Environment.Exit(Environment.ExitCode);
			}) { IsBackground = true }.Start();
		}
	}
}
