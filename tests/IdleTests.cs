using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using Gtk;
using NUnit.Framework;

namespace ExplorerClientApplication
{
	// The login window against the Explorer Manager stand-in, for the tests that need a logged user
	static class Postazione
	{
		static Process manager;
		static FrmBrowserLogin frm;

		internal static FrmBrowserLogin Login()
		{
			// The manager process and the login window are created once and shared by every test
			// that calls Login; Stop kills the process when the fixture ends.
			if (manager == null)
			{
				string data = Path.GetTempFileName();
				// The [user] section holds the credentials typed below, so a change here must
				// change the typed login and password too.
				File.WriteAllText(data, "[manager]\nPrezzoOra=0\nMinVersion=402\n[workstation]\nKiosk=False\nConsentiLoginPassword=True\n"
					+ "InfoFlags=0\n[login]\nClearChoiceDriveUser=1\n[operator]\nLogin=admin\nPassword=admin\nopChiusura=True\nopConfig=True\n"
					+ "[user]\nLogin=mario\nPassword=rossi\nName=Mario\nLastname=Rossi\nLanguage=1\nNavigationMode=1\nCredito=10.00\n");
				ProcessStartInfo psi = new ProcessStartInfo("mono", IdleTests.Build("explorer-manager.exe") + " " + data);
				psi.UseShellExecute = false;
				psi.RedirectStandardInput = true;
				manager = Process.Start(psi);
				// Connect is retried until the freshly started process listens, for up to 5
				// seconds.
				Assert.IsTrue(TestSetup.WaitFor(() => { GlobalData.server.Connect("127.0.0.1", 1000); return GlobalData.server.mainSocket.Connected; }, 5000));
			}
			if (frm == null)
			{
				frm = new FrmBrowserLogin();
				frm.Show();
				TestSetup.Pump(1000);	// its dbus-monitor gets ready
			}
			// Set on every call, so code that reaches the login window through GlobalData always
			// gets this shared one.
			GlobalData.frmBrowserLogin = frm;
			((Entry)TestSetup.Named(frm, "teLogin")).Text = "mario";
			((Entry)TestSetup.Named(frm, "tePassword")).Text = "rossi";
			((Button)TestSetup.Named(frm, "btLogin")).Click();
			// The click must complete the login before returning; nothing is pumped in between.
			Assert.IsTrue(GlobalData.logged);
			return frm;
		}

		internal static void Stop()
		{
			// The logout runs inside a Utente, so the boxes and the summary it opens are closed
			// instead of waiting for a user.
			if (GlobalData.logged)
				using (new Utente())
					frm.btLogout_Click(null, null);
			if (manager != null)
			{
				manager.Kill();
				// Waits for the exit before clearing the field, so the process is gone when Stop
				// returns.
				manager.WaitForExit();
				manager = null;
			}
		}
	}

	// Answers the message boxes and hides the logout summaries that open, as their user would, keeping the boxes' text
	class Utente : IDisposable
	{
		public List<string> shown = new List<string>();
		uint timer;

		/// <summary>
		/// Polls every 100 ms and only looks at visible toplevels. Returning true keeps the timeout
		/// alive until Dispose removes it.
		/// </summary>
		public Utente()
		{
			timer = GLib.Timeout.Add(100, delegate {
				foreach (Gtk.Window w in Gtk.Window.ListToplevels().Where(w => w.Visible))
					if (w is MessageDialog)
					{
						shown.Add(((MessageDialog)w).Text);
						((MessageDialog)w).Respond(ResponseType.Ok);
					}
					else if (w is FrmLogoutPopup)
						w.Hide();
				return true;
			});
		}

		public void Dispose()
		{
			GLib.Source.Remove(timer);
		}
	}

	[TestFixture]
	public class IdleTests
	{
		internal static string Build(string file)
		{
			return Path.Combine(Path.GetDirectoryName(typeof(IdleTests).Assembly.Location), file);
		}

		[TestFixtureTearDown]
		public void Done()
		{
			Postazione.Stop();
		}

		static void ScreenSaver(bool active)
		{
			Process.Start("dbus-send", "--session --type=signal /org/gnome/ScreenSaver org.gnome.ScreenSaver.ActiveChanged boolean:" + active.ToString().ToLower()).WaitForExit();
		}

		[Test]
		public void ScreenSaverLogsTheUserOutAndSaysWhy()
		{
			// The idle delay set here is the number that replaces XX in the expected text and that
			// the " 7 " check looks for.
			new GConf.Client().Set("/apps/gnome-screensaver/idle_delay", 7);
			Postazione.Login();
			using (Utente utente = new Utente())
			{
				ScreenSaver(true);
				// Waits up to 10 seconds for the first box, then requires exactly one.
				Assert.IsTrue(TestSetup.WaitFor(() => utente.shown.Count > 0, 10000));
				Assert.IsFalse(GlobalData.logged);
				Assert.AreEqual(Misc.UserTls(Translator.usPostazioneInattivadaXXminuti).Replace("XX", "7"), utente.shown.Single());
				StringAssert.Contains(" 7 ", utente.shown[0]);
			}
		}

		[Test]
		public void ScreenSaverOffOrNobodyLoggedInDoesNotLogOut()
		{
			FrmBrowserLogin frm = Postazione.Login();
			using (Utente utente = new Utente())
			{
				ScreenSaver(false);
				TestSetup.Pump(1000);
				Assert.IsTrue(GlobalData.logged);
				frm.btLogout_Click(null, null);
				Assert.IsFalse(GlobalData.logged);
				ScreenSaver(true);
				TestSetup.Pump(1000);
				Assert.IsEmpty(utente.shown);
			}
		}

		[Test]
		public void ExceptionInHandlerOpensTheReportThatMailsIt()
		{
			// Constructed before the click, because the report window must already be open when
			// Click returns.
			new ExceptionHandler();
			Button button = new Button();
			button.Clicked += delegate { throw new InvalidOperationException("broken handler"); };
			button.Click();
			// Takes the last visible report, since reports left open by earlier runs may still be
			// listed.
			FrmMyBugReport report = Gtk.Window.ListToplevels().OfType<FrmMyBugReport>().Last(w => w.Visible);

			string folder = Path.Combine(Path.GetTempPath(), "ec4-mail-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(folder);
			Process smtp = Process.Start("mono", Build("smtp-standin.exe") + " " + folder);
			try
			{
				// Polls until something accepts on port 25, so the send below has a server to
				// reach.
				Assert.IsTrue(TestSetup.WaitFor(() => { try { new System.Net.Sockets.TcpClient("127.0.0.1", 25).Close(); return true; } catch { return false; } }, 5000));
				using (Utente utente = new Utente())
				{
					((Button)TestSetup.Named(report, "btInvia")).Click();
					Assert.AreEqual("Bug report has been sent. Thank you !", utente.shown.Single());
				}
				string mail = File.ReadAllText(Directory.GetFiles(folder).Single());
				StringAssert.Contains("To: support@vendor.example", mail);
				// The search starts at "Error : ", so the exception has to appear in the report
				// body.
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
