using System;
using System.IO;
using System.Linq;
using System.Threading;
using Gtk;
using NUnit.Framework;
using static ExplorerClientApplication.TestSetup;
using ExplorerClientApplication.FileSystem;

namespace ExplorerClientApplication
{
	[TestFixture]
	public class SessionTests
	{
		string home, work;
		uint guard;
		System.Collections.Generic.List<string> messages = new System.Collections.Generic.List<string>();

		[SetUp]
		public void Init()
		{
			// An error box would wait for a click: close it and fail the test
			messages.Clear();
			// Error boxes are closed and recorded. TearDown fails the test if any were shown.
			guard = GLib.Timeout.Add(200, delegate {
				foreach (Gtk.Window w in Gtk.Window.ListToplevels())
					if (w is MessageDialog && w.Visible)
					{
						messages.Add(((MessageDialog)w).Text);
						((MessageDialog)w).Respond(ResponseType.Close);
					}
				return true;
			});
			home = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
			work = Path.Combine(Path.GetTempPath(), "ec4-session-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(work);
			// Clears the login state that tests using Login leave behind.
			GlobalData.loginData.textData = "";
			GlobalData.logged = false;
		}

		[TearDown]
		public void Done()
		{
			GLib.Source.Remove(guard);
			Directory.Delete(work, true);
			GlobalData.logged = false;
			Assert.IsEmpty(messages);
		}

		static void Login(params string[] lines)
		{
			// Lines are joined with CRLF. IDUser=7 and the names are what SessionEndIsLoggedOnce
			// expects in the log.
			GlobalData.loginData.textData = "IDUser=7\r\nName=Anna\r\nLastname=Rossi\r\n" + string.Join("\r\n", lines);
			GlobalData.logged = true;
		}

		/// <summary>
		/// Depth-first search that returns the first widget of type T, or null.
		/// </summary>
		static T Find<T>(Widget w) where T : Widget
		{
			if (w is T)
				return (T)w;
			if (w is Container)
				foreach (Widget c in ((Container)w).Children)
				{
					T found = Find<T>(c);
					if (found != null)
						return found;
				}
			return null;
		}

		// Name|modified date of each row
		static string[] Rows(TreeView tv)
		{
			System.Collections.Generic.List<string> rows = new System.Collections.Generic.List<string>();
			TreeIter iter;
			if (tv.Model.GetIterFirst(out iter))
				do
					rows.Add(tv.Model.GetValue(iter, 1) + "|" + tv.Model.GetValue(iter, 3));
				while (tv.Model.IterNext(ref iter));
			return rows.ToArray();
		}

		static void Select(TreeView tv, string name)
		{
			tv.Selection.UnselectAll();
			TreeIter iter;
			if (tv.Model.GetIterFirst(out iter))
				do
					if ((string)tv.Model.GetValue(iter, 1) == name)
						tv.Selection.SelectIter(iter);
				while (tv.Model.IterNext(ref iter));
		}

		// Types the text into the NewItem dialog that shows up and confirms it
		static void TypeIntoNewItem(string text)
		{
			// Must be armed before the click, because the click does not return until the dialog
			// is answered. It stops after the first dialog it confirms.
			GLib.Timeout.Add(100, delegate {
				foreach (Gtk.Window w in Gtk.Window.ListToplevels())
					if (w is NewItem && w.Visible)
					{
						Find<Entry>(w).Text = text;
						((NewItem)w).Respond(ResponseType.Ok);
						return false;
					}
				return true;
			});
		}

		/// <summary>
		/// Counts the questions answered; the caller resets it before each round.
		/// </summary>
		static int answered;

		// Answers the FrmCheckYesNoDialog that shows up: yes or no, with or without "always"
		static uint Answer(bool yes, bool always)
		{
			return GLib.Timeout.Add(100, delegate {
				foreach (Gtk.Window w in Gtk.Window.ListToplevels())
					if (w is FrmCheckYesNoDialog && w.Visible)
					{
						FrmCheckYesNoDialog d = (FrmCheckYesNoDialog)w;
						Find<CheckButton>(d.VBox).Active = always;
						((Button)d.ActionArea.Children.First(b => b.Name == (yes ? "buttonYes" : "buttonOk"))).Click();
						answered++;
						return false;
					}
				return true;
			});
		}

		[Test]
		public void MenuListsProgramsThenWindowsAndRunsThem()
		{
			string autorun = Path.Combine(work, "autorun"), second = Path.Combine(work, "second");
			Login("AppCount=2", "App1.ExeName=/bin/touch", "App1.Parameters=" + autorun, "App1.Autorun=True",
				"App2.ExeName=/usr/bin/touch", "App2.Parameters=" + second, "App2.Caption=Second");
			MainMenu mm = new MainMenu();
			mm.CaricaListaProgrammi();
			mm.UpdateFileMenuData();
			string[] menu = File.ReadAllLines(MainMenu.FileMenu());
			// Programs come first, numbered from 1. Without a Caption, the entry is the
			// executable's file name.
			Assert.AreEqual(new string[] { "1=touch", "2=Second" }, menu.Take(2).ToArray());
			// The fixed entries follow, 1001 to 1007.
			Assert.AreEqual(new string[] { "1001", "1002", "1003", "1004", "1005", "1006", "1007" },
				menu.Skip(2).Select(l => l.Split('=')[0]).ToArray());
			// The Autorun program starts on loading the list, while the second runs only from the
			// menu.
			Assert.IsTrue(WaitFor(() => File.Exists(autorun), 5000), "autorun program");
			Assert.IsFalse(File.Exists(second));
			mm.ExecAppletCommand(2);
			Assert.IsTrue(WaitFor(() => File.Exists(second), 5000), "menu program");

			GlobalData.logged = false;
			mm.UpdateFileMenuData();
			// Logged out, the menu file is empty.
			Assert.AreEqual(0, File.ReadAllLines(MainMenu.FileMenu()).Length);
		}

		[Test]
		public void ProgramStartsWithItsParametersInItsFolder()
		{
			AppMenuItem ami = new AppMenuItem();
			ami.exename = "/bin/sh";
			// The quoted argument reaches sh as one, and pwd shows that the program ran in
			// workDir.
			ami.parameter = "-c \"pwd > out\"";
			ami.workDir = work;
			MainMenu.ExecMenuItemApplication(ami, ModalitaDiEsecuzione.Logout);
			string outFile = Path.Combine(work, "out");
			Assert.IsTrue(WaitFor(() => File.Exists(outFile) && File.ReadAllText(outFile) != "", 5000));
			Assert.AreEqual(work, File.ReadAllText(outFile).Trim());
		}

		[Test]
		public void UserDriveClearFollowsTheChoice()
		{
			UserDrive drive = new UserDrive();
			drive.Create();
			Assert.IsTrue(Directory.Exists(UserDrive.Path()));
			// The user drive is a folder directly under ~/Desktop.
			Assert.AreEqual(Path.Combine(home, "Desktop"), Path.GetDirectoryName(UserDrive.Path()));
			string file = Path.Combine(UserDrive.Path(), "doc.txt");
			// answer: null when no question is expected (one would be answered yes), else "yes", "no", "no always"
			Func<int, string, bool> clear = delegate(int choice, string answer) {
				File.WriteAllText(file, "x");
				Directory.CreateDirectory(Path.Combine(UserDrive.Path(), "sub"));
				GlobalData.startSceltaCancellazioneDriveUtente = choice.ToString();
				answered = 0;
				// A question is answered yes unless "no" or "no always" is expected. With null, a
				// question that should not come is still answered, and the count below catches it.
				uint watch = Answer(answer != "no" && answer != "no always", answer == "no always");
				drive.Clear();
				GLib.Source.Remove(watch);
				Assert.AreEqual(answer == null ? 0 : 1, answered, "asked");
				// Clearing empties the drive but never removes the drive folder itself.
				Assert.IsTrue(Directory.Exists(UserDrive.Path()));
				return !File.Exists(file) && !Directory.Exists(Path.Combine(UserDrive.Path(), "sub"));
			};
			Assert.IsTrue(clear(YesNo.Yes, null), "Yes empties");
			Assert.IsFalse(clear(YesNo.No, null), "No keeps");
			Assert.IsFalse(clear(YesNo.Chiedi, "no"), "asked, no");
			Assert.IsTrue(clear(YesNo.Chiedi, "yes"), "asked, yes");
			Assert.IsFalse(clear(YesNo.Chiedi, "no always"), "asked, no, always");
			Assert.IsFalse(clear(YesNo.Chiedi, null), "always no: not asked again");
			// "Always no" is kept per user: another IDUser is asked again.
			GlobalData.loginData.textData = "IDUser=8";
			Assert.IsTrue(clear(YesNo.Chiedi, "yes"), "another user is asked");
			GlobalData.loginData.textData = "";
			Assert.IsFalse(clear(YesNo.Chiedi, null), "the first user's always no still holds");
			Assert.IsTrue(clear(YesNo.Yes, null), "the server's Yes still empties");
			Directory.Delete(Path.Combine(home, "Desktop"), true);
		}

		[Test]
		public void CleanerRemovesOnlyWhatTheSessionAdded()
		{
			string kept = Path.Combine(home, "kept");
			Directory.CreateDirectory(kept);
			File.WriteAllText(Path.Combine(kept, "old.txt"), "old");
			new UserDrive().Create();
			File.WriteAllText(Path.Combine(Misc.TempDir(), "tmpfile"), "t");
			Cleaner cleaner = new Cleaner();
			cleaner.ClearAll();
			// ClearAll before Start must remove nothing.
			Assert.IsTrue(File.Exists(Path.Combine(kept, "old.txt")), "no Start: nothing removed");

			cleaner.Start();
			// An existing file that was changed stays, because only what the session added is
			// removed.
			File.WriteAllText(Path.Combine(kept, "old.txt"), "changed");
			File.WriteAllText(Path.Combine(kept, "new.txt"), "new");
			Directory.CreateDirectory(Path.Combine(home, "newdir/inner"));
			File.WriteAllText(Path.Combine(home, "newfile"), "n");
			File.WriteAllText(Path.Combine(UserDrive.Path(), "mine.txt"), "m");
			// A symlink to a kept folder: the link goes, the target stays.
			new Mono.Unix.UnixSymbolicLinkInfo(Path.Combine(home, "link")).CreateSymbolicLinkTo(kept);
			cleaner.ClearAll();

			Assert.AreEqual("changed", File.ReadAllText(Path.Combine(kept, "old.txt")));
			Assert.IsFalse(File.Exists(Path.Combine(kept, "new.txt")));
			Assert.IsFalse(Directory.Exists(Path.Combine(home, "newdir")));
			Assert.IsFalse(File.Exists(Path.Combine(home, "newfile")));
			Assert.IsFalse(File.Exists(Path.Combine(home, "link")));
			Assert.IsTrue(File.Exists(Path.Combine(UserDrive.Path(), "mine.txt")), "the user drive is UserDrive's");
			Assert.AreEqual(0, Directory.GetFiles(Misc.TempDir()).Length);
			Directory.Delete(kept, true);
			Directory.Delete(Path.Combine(home, "Desktop"), true);
		}

		[Test]
		public void FirefoxProfilesGetTheHomePage()
		{
			string ff = Path.Combine(home, ".mozilla/firefox");
			Login("HomePage=http://www.example.org/");
			Firefox.WriteFirefoxPreferences();
			Assert.IsFalse(Directory.Exists(ff), "no profile: nothing written");
			Directory.CreateDirectory(Path.Combine(ff, "abc.default"));
			File.WriteAllText(Path.Combine(ff, "profiles.ini"), "[Profile0]\nName=default\nIsRelative=1\nPath=abc.default\n");
			Firefox.WriteFirefoxPreferences();
			StringAssert.Contains("user_pref(\"browser.startup.homepage\", \"http://www.example.org/\");",
				File.ReadAllText(Path.Combine(ff, "abc.default/user.js")));
			Directory.Delete(Path.Combine(home, ".mozilla"), true);
		}

		[Test]
		public void SessionEndIsLoggedOnce()
		{
			Login();
			ClientLogger logger = new ClientLogger();
			// The log file lasts across runs, so only lines after the existing ones are read.
			int before = File.Exists(ClientLogger.LogFile()) ? File.ReadAllLines(ClientLogger.LogFile()).Length : 0;
			logger.StartLogging();
			logger.StopLogging();
			// A second StopLogging must not write another End line.
			logger.StopLogging();
			string[] lines = File.ReadAllLines(ClientLogger.LogFile()).Skip(before).ToArray();
			Assert.AreEqual(2, lines.Length);
			StringAssert.Contains("Start 7 Anna Rossi", lines[0]);
			StringAssert.Contains("End 7 Anna Rossi", lines[1]);
		}

		[Test]
		public void FileManagerWorksOnRealFiles()
		{
			string left = Path.Combine(home, "fmL"), right = Path.Combine(home, "fmR");
			Directory.CreateDirectory(left);
			Directory.CreateDirectory(right);
			File.WriteAllText(Path.Combine(left, "a.txt"), "text");
			File.SetLastWriteTime(Path.Combine(left, "a.txt"), new DateTime(2001, 2, 3));
			File.SetLastAccessTime(Path.Combine(left, "a.txt"), new DateTime(2005, 6, 7));
			File.WriteAllText(Path.Combine(left, ".hidden"), "h");
			// Hidden by its dot name; ReadOnly must not stop the listing.
			File.SetAttributes(Path.Combine(left, ".hidden"), FileAttributes.ReadOnly);
			FrmFileManager fm = new FrmFileManager();
			TreeView tvL = (TreeView)Named(fm, "tvwLeft"), tvR = (TreeView)Named(fm, "tvwRight");
			Action<string> click = name => { ((Button)Named(fm, name)).Click(); Pump(); };
			fm.ShowFolder(left);
			Panels.BindFilesToList(right, tvR);
			// Past the first row, only a.txt is listed, with its modified date and not its access
			// date.
			Assert.AreEqual(new string[] { "a.txt|" + new DateTime(2001, 2, 3).ToShortDateString() }, Rows(tvL).Skip(1).ToArray(), "hidden files left out, modified date");
			Panels.BindFilesToList(Path.Combine(left, "missing"), tvR);
			Assert.IsTrue(Panels.Ready, "a missing folder leaves the panels ready");
			// a double click on no row does nothing
			tvL.Selection.UnselectAll();
			Gdk.Event doubleClick = Gdk.EventHelper.New(Gdk.EventType.TwoButtonPress);
			// Offset 8 is the window field of GdkEventButton. BinWindow is the one the rows are
			// drawn on.
			System.Runtime.InteropServices.Marshal.WriteIntPtr(doubleClick.Handle, 8, tvL.BinWindow.Handle);
			tvL.ProcessEvent(doubleClick);
			Files.CreateFile(left, "new.txt");
			// Writing over the created file shows that CreateFile left it closed.
			File.WriteAllText(Path.Combine(left, "new.txt"), "the created file is closed");
			File.Delete(Path.Combine(left, "new.txt"));

			TypeIntoNewItem("made");
			click("btNewFolderL");
			Assert.IsTrue(Directory.Exists(Path.Combine(left, "made")), "new folder");
			Select(tvL, "a.txt");
			TypeIntoNewItem("b.txt");
			click("btRenameL");
			Assert.IsTrue(File.Exists(Path.Combine(left, "b.txt")) && !File.Exists(Path.Combine(left, "a.txt")), "rename");
			Select(tvL, "made");
			TypeIntoNewItem("done");
			click("btRenameL");
			Assert.IsTrue(Directory.Exists(Path.Combine(left, "done")), "rename a folder");

			Select(tvL, "b.txt");
			click("btCopyLR");
			Assert.IsTrue(WaitFor(() => File.Exists(Path.Combine(right, "b.txt")), 5000), "copy");
			Assert.AreEqual("text", File.ReadAllText(Path.Combine(left, "b.txt")));
			File.WriteAllText(Path.Combine(left, "done/inner.txt"), "in");
			// Shown again so that the left panel lists the folder's new content.
			fm.ShowFolder(left);
			Select(tvL, "done");
			click("btMoveLR");
			Assert.IsTrue(WaitFor(() => File.Exists(Path.Combine(right, "done/inner.txt")) && !Directory.Exists(Path.Combine(left, "done")), 5000), "move");

			Select(tvR, "b.txt");
			click("btDeleteFileR");
			Assert.IsTrue(WaitFor(() => !File.Exists(Path.Combine(right, "b.txt")), 5000), "delete");
			Assert.IsTrue(Directory.Exists(Path.Combine(right, "done")));

			click("btMoveUPL");
			Assert.AreEqual(home, Panels.LeftPath, "up");
			click("btMoveUPL");
			// Going up stops at the home folder.
			Assert.AreEqual(home, Panels.LeftPath, "not above the home");
			fm.Destroy();
			Directory.Delete(left, true);
			Directory.Delete(right, true);
		}

		[Test]
		public void FileRunsItsProgramMatchesWildcardsAndOpensInTheEditor()
		{
			string output = null;
			// seq prints more than a pipe buffer holds, so the output must be read while it runs.
			// A background thread keeps a hang from blocking the test run.
			Thread run = new Thread(() => output = new CustomFile("/usr/bin/seq").ExecuteAndGet("100000")) { IsBackground = true };
			run.Start();
			Assert.IsTrue(run.Join(20000), "an output larger than a pipe holds is read while the program runs");
			StringAssert.EndsWith("\n100000\n", output);

			string file = Path.Combine(work, "my notes.txt");
			File.WriteAllText(file, "x");
			CustomFile cf = new CustomFile(file);
			foreach (string w in new string[] { "*", "my*", "*.txt", "my", "*.t", "my.notes.txt", "?" })
			{
				cf.SetSelectByWildcard(w, true);
				// Only a pattern that covers the whole name matches: each one with "*" except
				// "*.t".
				Assert.AreEqual(w.Contains("*") && w != "*.t", cf.Selected, w);
			}

			string apps = Path.Combine(home, ".local/share/applications"), editor = Path.Combine(work, "editor");
			Directory.CreateDirectory(apps);
			Directory.CreateDirectory(Path.Combine(home, ".config"));
			// The text/plain default points at a desktop entry that runs a script. The script
			// writes its argument count and first argument.
			File.WriteAllText(Path.Combine(home, ".config/mimeapps.list"), "[Default Applications]\ntext/plain=ec4-editor.desktop\n");
			File.WriteAllText(Path.Combine(apps, "ec4-editor.desktop"), "[Desktop Entry]\nMimeType=text/plain;\nExec=" + editor + " %f\n");
			File.WriteAllText(editor, "#!/bin/sh\necho \"$#:$1\" > " + editor + ".out\n");
			new Mono.Unix.UnixFileInfo(editor).FileAccessPermissions = Mono.Unix.FileAccessPermissions.UserReadWriteExecute;
			try
			{
				cf.Edit();
				Assert.IsTrue(WaitFor(() => File.Exists(editor + ".out") && File.ReadAllText(editor + ".out") != "", 5000));
				// "1:" means the path with a space reached the editor as one argument.
				Assert.AreEqual("1:" + file, File.ReadAllText(editor + ".out").Trim());
			}
			finally
			{
				File.Delete(Path.Combine(home, ".config/mimeapps.list"));
				Directory.Delete(Path.Combine(home, ".local"), true);
			}
		}

		[Test]
		public void DeleteDirRemovesTheFilesAndEverySubfolder()
		{
			foreach (string d in new string[] { "one/a", "one/b/c", "two" })
				Directory.CreateDirectory(Path.Combine(work, d));
			foreach (string f in new string[] { "one/f", "one/a/f", "one/b/c/f", "two/f" })
				File.WriteAllText(Path.Combine(work, f), "x");
			// The folder itself must remain; only its content is removed.
			Assert.IsTrue(Misc.DeleteDir(Path.Combine(work, "one"), true));
			Assert.IsTrue(Misc.DeleteDir(Path.Combine(work, "two"), true));
			Assert.AreEqual(0, Directory.GetFileSystemEntries(Path.Combine(work, "one")).Length);
			Assert.AreEqual(0, Directory.GetFileSystemEntries(Path.Combine(work, "two")).Length);
		}

		[Test]
		public void NonEmptyFolderDeleteAnsweredYesNoCancel()
		{
			Func<DeleteOperation, string> delete = delegate(DeleteOperation answer) {
				foreach (string d in new string[] { "d1", "d2" })
				{
					Directory.CreateDirectory(Path.Combine(work, d));
					File.WriteAllText(Path.Combine(work, d + "/f"), "x");
				}
				File.WriteAllText(Path.Combine(work, "file"), "x");
				int asked = 0;
				CustomFile[] files = new string[] { "d1", "file", "d2" }.Select(n => new CustomFile(Path.Combine(work, n))).ToArray();
				// Only non-empty folders are asked about. Yes deletes everything; No keeps both
				// folders and deletes the file; Cancel stops at the first question.
				new Delete(files, (msg, name, path) => { asked++; return answer; }, () => {}, n => {}, e => { throw e; }).StartDelete();
				return asked + ":" + string.Join(",", new string[] { "d1", "file", "d2" }.Where(n => File.Exists(Path.Combine(work, n)) || Directory.Exists(Path.Combine(work, n))));
			};
			Assert.AreEqual("2:", delete(DeleteOperation.Yes));
			Assert.AreEqual("2:d1,d2", delete(DeleteOperation.No));
			Assert.AreEqual("1:d1,file,d2", delete(DeleteOperation.Cancel));
		}

		[Test]
		public void EraseWindowDeletesTheSelectedRow()
		{
			File.WriteAllText(Path.Combine(work, "one"), "1");
			File.WriteAllText(Path.Combine(work, "two"), "2");
			TreeView panel = new TreeView();
			Panels.CreatePanel(panel);
			Panels.BindFilesToList(work, panel);
			Select(panel, "two");
			FrmEraseFiles fef = new FrmEraseFiles();
			fef.Show(panel);
			// The window closes itself when deletion ends.
			Assert.IsTrue(WaitFor(() => !fef.Visible, 5000), "the window closes when done");
			Assert.IsFalse(File.Exists(Path.Combine(work, "two")));
			Assert.IsTrue(File.Exists(Path.Combine(work, "one")));

			// Cancel while the question on a folder named with markup waits: the window closes and nothing more is deleted
			Directory.CreateDirectory(Path.Combine(work, "R&D {1}"));
			File.WriteAllText(Path.Combine(work, "R&D {1}/f"), "x");
			Panels.BindFilesToList(work, panel);
			Select(panel, "R&D {1}");
			fef = new FrmEraseFiles();
			string asked = null;
			bool shownAfterCancel = true;
			// Cancel is clicked while the question is open, then the question is answered Yes. The
			// folder must still exist.
			GLib.Timeout.Add(100, delegate {
				YesNoAllCancel question = Gtk.Window.ListToplevels().OfType<YesNoAllCancel>().FirstOrDefault(w => w.Visible);
				if (question == null)
					return true;
				asked = Find<Label>(question.VBox).Text;
				((Button)Named(fef, "btnCancel")).Click();
				shownAfterCancel = fef.Visible;
				question.Respond(ResponseType.Yes);
				return false;
			});
			fef.Show(panel);
			Assert.IsTrue(WaitFor(() => asked != null, 5000));
			Pump(500);
			// The name must be shown literally, with the & and braces intact.
			StringAssert.Contains("R&D {1}", asked);
			Assert.IsFalse(shownAfterCancel);
			Assert.IsTrue(Directory.Exists(Path.Combine(work, "R&D {1}")));
		}

		[Test]
		public void MenuOpensTheClientWindowsAndDevicesGoesToTheDrive()
		{
			Login();
			MainMenu mm = new MainMenu();
			Func<Type, Gtk.Window> shown = t => Gtk.Window.ListToplevels().FirstOrDefault(w => w.GetType() == t && w.Visible);
			mm.ExecAppletCommand(MainMenu.FileManager);
			Assert.IsNotNull(shown(typeof(FrmFileManager)));
			// The window shown must be the instance kept in GlobalData.
			Assert.AreSame(GlobalData.frmFileManager, shown(typeof(FrmFileManager)));
			GlobalData.frmFileManager.Hide();
			mm.ExecAppletCommand(MainMenu.MessaggioAlGestore);
			mm.ExecAppletCommand(MainMenu.RicaricaPrepagata);
			mm.ExecAppletCommand(MainMenu.InviaSMS);
			mm.ExecAppletCommand(MainMenu.PreferenzeUtente);
			foreach (Type t in new Type[] { typeof(FrmClientChat), typeof(FrmInsCodicePrepagato), typeof(FrmInvioSMS), typeof(FrmPreferenzeUtente) })
			{
				Assert.IsNotNull(shown(t), t.Name);
				shown(t).Destroy();
			}
			// The chat window was destroyed, so the reference is cleared.
			GlobalData.frmChat = null;

			// A tmpfs over /media keeps the test's mounts off the real folder.
			Misc.RunCommand("mount", "-t tmpfs tmpfs /media", true);
			Directory.CreateDirectory("/media/ec4usb");
			Misc.RunCommand("mount", "-t tmpfs ec4usb /media/ec4usb", true);
			try
			{
				mm.ExecAppletCommand(MainMenu.Dispositivi);
				Devices devices = (Devices)shown(typeof(Devices));
				ComboBox combo = (ComboBox)Named(devices, "cmbDevice");
				TreeIter iter;
				Assert.IsTrue(combo.Model.GetIterFirst(out iter));
				while ((string)combo.Model.GetValue(iter, 1) != "ec4usb")
					Assert.IsTrue(combo.Model.IterNext(ref iter), "the mounted drive is listed");
				combo.SetActiveIter(iter);
				((Button)Named(devices, "btnGo")).Click();
				Pump();
				Assert.AreEqual("/media/ec4usb", Panels.LeftPath);
				Assert.IsTrue(GlobalData.frmFileManager.Visible);
				// another drive mounted meanwhile: the device lists are read again, the panels stay
				Directory.CreateDirectory("/media/ec4usb2");
				Misc.RunCommand("mount", "-t tmpfs ec4usb2 /media/ec4usb2", true);
				// Gives 3 seconds for the new mount to be noticed and the device lists reread.
				Pump(3000);
				Assert.AreEqual("/media/ec4usb", Panels.LeftPath, "the left panel stays");
				Misc.RunCommand("umount", "/media/ec4usb2", true);
				((Button)Named(devices, "btnUnmount")).Click();
				// Checked against /proc/mounts after the Unmount button.
				Assert.IsFalse(File.ReadAllText("/proc/mounts").Contains("/media/ec4usb"), "unmounted");
				devices.Destroy();
			}
			finally
			{
				// The test drive is unmounted before /media, whether or not the test passed.
				Misc.RunCommand("umount", "/media/ec4usb", true);
				Misc.RunCommand("umount", "/media", true);
			}
			GlobalData.frmFileManager.Destroy();
			GlobalData.frmFileManager = null;
		}
	}
}
