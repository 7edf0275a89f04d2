using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using NUnit.Framework;

namespace ExplorerClientApplication
{
	[TestFixture]
	public class LanguageTests
	{
		// Every code that the sources pass to GenTls / UserTls reads back from the installed files in all six languages.
		[Test]
		public void UsedCodesHaveTextsInSixLanguages()
		{
			// Sources are found relative to the folder of the test assembly.
			string src = Path.GetDirectoryName(typeof(LanguageTests).Assembly.Location) + "/../src";
			// Group 1 chooses GenTls or UserTls and group 2 is the Translator field. Only calls
			// whose first argument starts with Translator. are counted.
			Regex uso = new Regex(@"(GenTls|UserTls)\(\s*Translator\.(\w+)");
			int trovati = 0;
			foreach (string file in Directory.GetFiles(src, "*.cs", SearchOption.AllDirectories))
				foreach (Match m in uso.Matches(File.ReadAllText(file)))
				{
					// A matched name that is not a static int field of Translator fails here,
					// before any text is read.
					int code = (int)typeof(Translator).GetField(m.Groups[2].Value).GetValue(null);
					// MaxLanguage is inclusive, so every language index from 0 up to and including
					// it is checked.
					for (int lang = 0; lang <= Language.MaxLanguage; lang++)
					{
						string text = m.Groups[1].Value == "GenTls" ? Misc.GenTls(code, lang) : Misc.UserTls(code, lang);
						Assert.AreNotEqual("", text, m.Groups[2].Value + "." + Language.NomiLingue3[lang]);
					}
					trovati++;
				}
			// Requiring more than 50 uses keeps a pattern that stops matching from passing with
			// nothing checked.
			Assert.Greater(trovati, 50);
			Assert.AreEqual("The server is unreachable", Misc.GenTls(Translator.gsIlserverEirraggiungibile));
			Assert.AreEqual("La ricarica di XXX è stata accreditata", Misc.UserTls(Translator.usLaricaricadiXXXEstataaccreditata, Language.Italiano));
			Assert.AreEqual("Der Server ist nicht erreichbar", Misc.GenTls(Translator.gsIlserverEirraggiungibile, Misc.StrLang2Code("ger")));
		}

		static T Campo<T>(object form, string name)
		{
			// The controls are private instance fields, so they are read by reflection. A wrong
			// name gives a null FieldInfo.
			return (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
		}

		// A general window in English: its own caption and a check box by [components], labels and a tab by Italian source text.
		[Test]
		public void ConfigWindowInEnglish()
		{
			FrmClientConfig f = new FrmClientConfig();
			Assert.AreEqual("Configuration", f.Title);
			Assert.AreEqual("Run automatically at startup", Campo<Gtk.CheckButton>(f, "cbAutoRun").Label);
			Assert.AreEqual("Server Address", Campo<Gtk.Label>(f, "lbServer").LabelProp);
			Assert.AreEqual("General", Campo<Gtk.Label>(f, "tsMain").LabelProp);
			Assert.AreEqual("Lock the workstation if the server is unreachable (CTRL+ALT+S to unlock)", Campo<Gtk.CheckButton>(f, "cbBloccaSenzaServer").Label);
			f.Destroy();
		}

		static bool HasLabel(Gtk.Widget w, string text)
		{
			// Recursion goes through AllChildren, so labels inside internal children such as
			// dialog button boxes are found too.
			return w is Gtk.Label ? ((Gtk.Label)w).LabelProp == text
				: w is Gtk.Container && ((Gtk.Container)w).AllChildren.Cast<Gtk.Widget>().Any(c => HasLabel(c, text));
		}

		// User windows in English: button labels and a caption by their Italian source text
		[Test]
		public void UserWindowsInEnglish()
		{
			Gtk.Window[] w = { new GtkFrmTermsOfUse(), new GtkFrmVisualizzaAvvisiUtente(), new FrmInvioSMS(), new FrmCheckYesNoDialog("") };
			Assert.IsTrue(HasLabel(w[0], "I accept") && HasLabel(w[0], "I do not accept"));
			Assert.AreEqual("Notice", w[1].Title);
			Assert.IsTrue(HasLabel(w[2], "Send"));
			Assert.IsTrue(HasLabel(w[3], "Yes"));
			foreach (Gtk.Window f in w)
				f.Destroy();
		}
	}
}
