using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using NUnit.Framework;
using ExplorerClientApplication.FileSystem;

namespace ExplorerClientApplication
{
	// The parts of the client that rest on the GNOME configuration, file transfer and smart-card stand-ins.
	[TestFixture]
	public class StubsTests
	{
		string dir;

		[SetUp]
		public void MakeDir()
		{
			// Each test gets its own folder, which is deleted with its contents after the test.
			dir = Path.Combine(Path.GetTempPath(), "stubstests-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
		}

		[TearDown]
		public void RemoveDir()
		{
			Directory.Delete(dir, true);
		}

		string Make(string rel, string text)
		{
			string p = Path.Combine(dir, rel);
			Directory.CreateDirectory(Path.GetDirectoryName(p));
			File.WriteAllText(p, text);
			return p;
		}

		// Starts the dialog on the files as the file manager does and pumps the loop until it hides;
		// gives answer to each question on a file that exists, and returns the questions.
		List<string> RunCopyDialog(bool move, Gtk.ResponseType answer, string target, params string[] paths)
		{
			List<string> asked = new List<string>();
			// Returning true keeps the timer firing until it is removed below.
			uint answering = GLib.Timeout.Add(50, delegate {
				// The windows are listed before any is answered, since answering can hide or
				// destroy them.
				foreach (YesNoAllCancel q in Gtk.Window.ListToplevels().OfType<YesNoAllCancel>().Where(w => w.Visible).ToList())
				{
					asked.Add(q.VBox.Children.OfType<Gtk.Label>().First().Text);
					q.Respond(answer);
				}
				return true;
			});
			FrmCopyFiles dlg = new FrmCopyFiles();
			dlg.RecursiveDirs = true;
			dlg.DeleteSourceUris = move;
			CustomFile[] files = new CustomFile[paths.Length];
			// Whether an entry is a Dir or a File depends on what is on disk now.
			for (int i = 0; i < paths.Length; i++)
				files[i] = new CustomFile(Directory.Exists(paths[i]) ? TargetType.Dir : TargetType.File, null, Path.GetFileName(paths[i]), paths[i], DateTime.Now, DateTime.Now, 0);
			dlg.Start(files, target);
			DateTime end = DateTime.Now.AddSeconds(20);
			// RunIteration(false) does not block, so the 20 s limit is checked even when no events
			// come.
			while (dlg.Visible && DateTime.Now < end)
				Gtk.Application.RunIteration(false);
			while (Gtk.Application.EventsPending())
				Gtk.Application.RunIteration();
			// The timer must go, or it would answer the dialogs of later tests.
			GLib.Source.Remove(answering);
			Assert.IsFalse(dlg.Visible, "the copy dialog did not finish");
			dlg.Destroy();
			return asked;
		}

		[Test]
		public void CopyFilesCopiesFoldersRecursivelyAndAsksBeforeReplacingExistingFiles()
		{
			string folder = Path.GetDirectoryName(Make("src/docs/sub/b.txt", "bee"));
			Make("src/docs/a.txt", "new");
			string single = Make("src/single.txt", "one");
			Make("dst/docs/a.txt", "old");
			// This copies src/docs and single.txt. Only dst/docs/a.txt exists already, so there is
			// exactly one question.
			List<string> asked = RunCopyDialog(false, Gtk.ResponseType.No, Path.Combine(dir, "dst"), Path.GetDirectoryName(folder), single);
			Assert.AreEqual(1, asked.Count);
			StringAssert.Contains(Path.Combine(dir, "dst/docs/a.txt"), asked[0]);
			Assert.AreEqual("old", File.ReadAllText(Path.Combine(dir, "dst/docs/a.txt")), "No keeps the file that exists");
			Assert.AreEqual(3, RunCopyDialog(false, Gtk.ResponseType.Yes, Path.Combine(dir, "dst"), Path.GetDirectoryName(folder), single).Count, "a.txt, b.txt and single.txt exist now");
			Assert.AreEqual("new", File.ReadAllText(Path.Combine(dir, "dst/docs/a.txt")));
			Assert.AreEqual("bee", File.ReadAllText(Path.Combine(dir, "dst/docs/sub/b.txt")));
			Assert.AreEqual("one", File.ReadAllText(Path.Combine(dir, "dst/single.txt")));
			Assert.IsTrue(File.Exists(Path.Combine(dir, "src/docs/sub/b.txt")) && File.Exists(single));
		}

		[Test]
		public void MoveFilesMovesIntoNewAndExistingFolders()
		{
			Make("src/docs/sub/b.txt", "bee");
			Make("src/photos/p.jpg", "jpg");
			Make("dst/docs/keep.txt", "keep");
			// No source file exists in the target, so no question is expected. dst/docs exists
			// already and must keep keep.txt.
			RunCopyDialog(true, Gtk.ResponseType.None, Path.Combine(dir, "dst"), Path.Combine(dir, "src/docs"), Path.Combine(dir, "src/photos"));
			Assert.AreEqual("bee", File.ReadAllText(Path.Combine(dir, "dst/docs/sub/b.txt")));
			Assert.AreEqual("keep", File.ReadAllText(Path.Combine(dir, "dst/docs/keep.txt")));
			Assert.AreEqual("jpg", File.ReadAllText(Path.Combine(dir, "dst/photos/p.jpg")));
			Assert.IsFalse(Directory.Exists(Path.Combine(dir, "src/docs")) || Directory.Exists(Path.Combine(dir, "src/photos")));
		}

		[Test]
		public void TransferOfMissingFileEndsWithAnError()
		{
			Gnome.Vfs.Result? res = null;
			string target = Path.Combine(dir, "copy");
			new XferOperation(new Gnome.Vfs.Uri[] { new Gnome.Vfs.Uri(Path.Combine(dir, "missing")) }, new Gnome.Vfs.Uri[] { new Gnome.Vfs.Uri(target) },
				Gnome.Vfs.XferOptions.Recursive, Gnome.Vfs.XferOverwriteMode.Query, delegate(Gnome.Vfs.Result r) { res = r; }, delegate { return 1; }).StartXferOperation();
			// The callback must have run before StartXferOperation returns.
			Assert.IsNotNull(res);
			Assert.AreNotEqual(Gnome.Vfs.Result.Ok, res.Value);
			Assert.IsFalse(File.Exists(target));
		}

		[Test]
		public void LockHidesTheMainPanelAndUnlockRestoresIt()
		{
			GConf.Client g = new GConf.Client();
			const string list = "/apps/panel/general/applet_id_list";
			List<string> applets = new List<string>((string[])g.Get(list));
			// This id has no applets keys, so it is left out of the map below. Lock and Unlock
			// must still keep it in the list.
			applets.Add("unknown_applet");
			g.Set(list, applets.ToArray());
			string main = new LibApplets(g).GetMainPanel(g);
			Dictionary<string, string> before = new Dictionary<string, string>();
			foreach (string a in applets.GetRange(0, applets.Count - 1))
				before["/apps/panel/applets/" + a + "/toplevel_id"] = (string)g.Get("/apps/panel/applets/" + a + "/toplevel_id");
			foreach (string o in (string[])g.Get("/apps/panel/general/object_id_list"))
				before["/apps/panel/objects/" + o + "/toplevel_id"] = (string)g.Get("/apps/panel/objects/" + o + "/toplevel_id");
			// Without an item on the main panel, the hide and restore checks would prove nothing.
			Assert.Contains(main, new List<string>(before.Values), "nothing on the main panel");

			Lockdown.Lock();
			// Lock appends ecmenu and ectray after the ids already there, in that order.
			CollectionAssert.AreEqual(applets.Concat(new string[] { "ecmenu", "ectray" }), (string[])g.Get(list));
			foreach (KeyValuePair<string, string> k in before)
				Assert.AreEqual(k.Value == main ? "_none_" : k.Value, g.Get(k.Key), k.Key);
			Assert.AreEqual(main, g.Get("/apps/panel/applets/ectray/toplevel_id"));
			Assert.AreEqual(false, g.Get("/apps/nautilus/preferences/show_desktop"));
			Assert.AreEqual(true, g.Get("/apps/panel/global/locked_down"));

			Lockdown.Unlock();
			CollectionAssert.AreEqual(applets, (string[])g.Get(list));
			foreach (KeyValuePair<string, string> k in before)
				Assert.AreEqual(k.Value, g.Get(k.Key), k.Key);
			Assert.AreEqual(true, g.Get("/apps/nautilus/preferences/show_desktop"));
			Assert.AreEqual(false, g.Get("/apps/panel/global/locked_down"));
		}

		[Test]
		public void SmartCardGivesIdNameAndSurnameWhileInserted()
		{
			string card = Path.Combine(dir, "card");
			Environment.SetEnvironmentVariable("EC4_SMARTCARD", card);
			// The layout is id at bytes 0–9, name at 10–59 and surname at 60–109. Unused bytes
			// stay zero.
			byte[] mem = new byte[110];
			Encoding.ASCII.GetBytes("U0042").CopyTo(mem, 0);
			Encoding.ASCII.GetBytes("Mario").CopyTo(mem, 10);
			Encoding.ASCII.GetBytes("Rossi").CopyTo(mem, 60);
			File.WriteAllBytes(card, mem);

			SmartExplorer se = new SmartExplorer();
			PCSClite.SCContext ctx = new PCSClite.SCContext();
			ctx.Establish(PCSClite.SCScope.System);
			// The field is not public, so it is set by reflection.
			typeof(SmartExplorer).GetField("hContext", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(se, ctx);
			se.mainReader = PCSClite.SCReader.GetReaders(ctx)[0];
			string id = "", nome = "", cognome = "";
			Assert.IsTrue(se.ReadUserData(ref id, ref nome, ref cognome));
			Assert.AreEqual(new string[] { "U0042", "Mario", "Rossi" }, new string[] { id, nome, cognome });

			File.Delete(card);
			// Once the file is gone, reading fails.
			Assert.IsFalse(se.ReadUserData(ref id, ref nome, ref cognome));
		}
	}
}
