using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using Gtk;
using NUnit.Framework;

namespace ExplorerClientApplication
{
	[TestFixture]
	public class IdleTests
	{
		internal static void Pump()
		{
			while (Application.EventsPending())
				Application.RunIteration();
		}

		internal static bool WaitFor(Func<bool> cond, int ms)
		{
			for (int i = 0; i < ms / 50 && !cond(); i++)
			{
				Pump();
				Thread.Sleep(50);
			}
			return cond();
		}

		internal static T Find<T>(Widget w, string name) where T : Widget
		{
			if (w is T && w.Name == name)
				return (T)w;
			if (w is Container)
				foreach (Widget c in ((Container)w).Children)
				{
					T found = Find<T>(c, name);
					if (found != null)
						return found;
				}
			return null;
		}

		internal static string Build(string file)
		{
			return Path.Combine(Path.GetDirectoryName(typeof(IdleTests).Assembly.Location), file);
		}

		// Answers the next message box that opens and keeps its text
		internal static string[] AnswerMessageBox()
		{
			string[] text = new string[1];
			GLib.Timeout.Add(100, delegate {
				MessageDialog md = Gtk.Window.ListToplevels().OfType<MessageDialog>().FirstOrDefault(d => d.Visible);
				if (md == null)
					return true;
				text[0] = md.Text;
				md.Respond(ResponseType.Ok);
				return false;
			});
			return text;
		}

		[Test]
		public void ExceptionInHandlerOpensTheReportThatMailsIt()
		{
			new ExceptionHandler();
			Button button = new Button();
			button.Clicked += delegate { throw new InvalidOperationException("broken handler"); };
			button.Click();
			Pump();
			FrmMyBugReport report = Gtk.Window.ListToplevels().OfType<FrmMyBugReport>().Last(w => w.Visible);

			string folder = Path.Combine(Path.GetTempPath(), "ec4-mail-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(folder);
			Process smtp = Process.Start("mono", Build("smtp-standin.exe") + " " + folder);
			try
			{
				Assert.IsTrue(WaitFor(() => { try { new System.Net.Sockets.TcpClient("127.0.0.1", 25).Close(); return true; } catch { return false; } }, 5000));
				string[] shown = AnswerMessageBox();
				Find<Button>(report, "btInvia").Click();
				Assert.AreEqual("Bug report has been sent. Thank you !", shown[0]);
				string mail = File.ReadAllText(Directory.GetFiles(folder).Single());
				StringAssert.Contains("To: support@vendor.example", mail);
				StringAssert.Contains("System.InvalidOperationException: broken handler", mail.Substring(mail.IndexOf("Error : ")));
				Assert.IsFalse(report.Visible);
			}
			finally
			{
				smtp.Kill();
				Directory.Delete(folder, true);
			}
		}
	}
}
