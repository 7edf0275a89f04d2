using System.Configuration;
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
	}
}
