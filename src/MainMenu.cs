using System;
using System.IO;
using System.Diagnostics;

namespace ExplorerClientApplication
{
	class MainMenu
	{
		// Numeri fissi del menu dell'applet (i programmi vanno da 1 ad AppCount)
		public const int FileManager = 1001;
		public const int Dispositivi = 1002;
		public const int MessaggioAlGestore = 1003;
		public const int RicaricaPrepagata = 1004;
		public const int InviaSMS = 1005;
		public const int PreferenzeUtente = 1006;
		public const int LogOut = 1007;

		public static string FileMenu()
		{
			return Misc.StartDir() + Misc.Slash() + "menuarea.txt";
		}

		public void CaricaListaProgrammi()
		{
			GlobalData.appMenuData.Clear();
			// Programs are numbered from 1 in loginData. Program i is stored at appMenuData[i -
			// 1].
			for (int i = 1; i <= GlobalData.loginData.IntValue("AppCount"); i++)
			{
				AppMenuItem ami = new AppMenuItem();
				ami.exename = GlobalData.loginData.StringValue("App" + i + ".ExeName");
				ami.parameter = GlobalData.loginData.StringValue("App" + i + ".Parameters");
				ami.workDir = GlobalData.loginData.StringValue("App" + i + ".Workdir");
				ami.IDApplication = GlobalData.loginData.IntValue("App" + i + ".IDApplication");
				ami.autorun = GlobalData.loginData.BoolValue("App" + i + ".Autorun");
				ami.maximized = GlobalData.loginData.BoolValue("App" + i + ".Maximized");
				GlobalData.appMenuData.Add(ami);
				// Autorun programs start while the list is loaded. In Autorun mode a failure is
				// only logged.
				if (ami.autorun)
					ExecMenuItemApplication(ami, ModalitaDiEsecuzione.Autorun);
			}
		}

		public void UpdateFileMenuData()
		{
			// The file is rewritten on every call. When not logged in it is left empty, which
			// clears the applet menu.
			TextWriter writer = new StreamWriter(FileMenu());
			if (GlobalData.logged)
			{
				for (int i = 1; i <= GlobalData.appMenuData.Count; i++)
				{
					// Caption is read by position. When it is empty, the exe file name is used, so
					// "/usr/bin/gedit" gives "gedit".
					string caption = GlobalData.loginData.StringValue("App" + i + ".Caption");
					if (caption == "")
						caption = Path.GetFileName(GlobalData.appMenuData[i - 1].exename);
					// Each line has the form "<number>=<caption>". ExecAppletCommand receives that
					// number back.
					writer.WriteLine(i + "=" + caption);
				}
				writer.WriteLine(FileManager + "=" + Misc.UserTls(Translator.usFileManager));
				writer.WriteLine(Dispositivi + "=" + Misc.UserTls(Translator.usDispositivi));
				writer.WriteLine(MessaggioAlGestore + "=" + Misc.UserTls(Translator.usMessaggioAlGestore));
				writer.WriteLine(RicaricaPrepagata + "=" + Misc.UserTls(Translator.usRicaricaPrepagata));
				writer.WriteLine(InviaSMS + "=" + Misc.UserTls(Translator.usInviaSMS));
				writer.WriteLine(PreferenzeUtente + "=" + Misc.UserTls(Translator.usPreferenzeUtente));
				writer.WriteLine(LogOut + "=" + Misc.UserTls(Translator.usLogOut));
			}
			writer.Close();
		}

		public void ExecAppletCommand(int comando)
		{
			if (!GlobalData.logged)
				return;
			// Numbers 1 to Count launch programs; all other numbers are the fixed items. The two
			// ranges stay apart only while AppCount is below 1001.
			if (comando >= 1 && comando <= GlobalData.appMenuData.Count)
			{
				ExecMenuItemApplication(GlobalData.appMenuData[comando - 1], ModalitaDiEsecuzione.Menu);
				return;
			}
			switch (comando)
			{
				case FileManager:
					MostraFileManager();
					break;
				case Dispositivi:
					Devices devices = new Devices();
					// Choosing a device opens the file manager at that device's path.
					devices.GotoReturn += delegate(object sender, GotoDeviceEventArgs args) {
						MostraFileManager().ShowFolder(args.Path);
					};
					break;
				case MessaggioAlGestore:
					FinestraChat().Present();
					break;
				case RicaricaPrepagata:
					new FrmInsCodicePrepagato().Present();
					break;
				case InviaSMS:
					new FrmInvioSMS().Present();
					break;
				case PreferenzeUtente:
					new FrmPreferenzeUtente().Present();
					break;
				case LogOut:
					GlobalData.frmBrowserLogin.btLogout_Click(null, null);
					break;
			}
		}

		private FrmFileManager MostraFileManager()
		{
			// One file manager is kept and reused, since closing it only hides it.
			if (GlobalData.frmFileManager == null)
			{
				GlobalData.frmFileManager = new FrmFileManager();
				NascondiAllaChiusura(GlobalData.frmFileManager);
			}
			GlobalData.frmFileManager.Present();
			return GlobalData.frmFileManager;
		}

		// La finestra della chat, una sola per il menu e per i messaggi del server
		public static FrmClientChat FinestraChat()
		{
			if (GlobalData.frmChat == null)
			{
				GlobalData.frmChat = new FrmClientChat();
				NascondiAllaChiusura(GlobalData.frmChat);
			}
			return GlobalData.frmChat;
		}

		private static void NascondiAllaChiusura(Gtk.Window finestra)
		{
			finestra.DeleteEvent += delegate(object o, Gtk.DeleteEventArgs a) {
				finestra.Hide();
				// RetVal true cancels the default destroy, so the window object stays usable.
				a.RetVal = true;
			};
		}

		public static void ExecMenuItemApplication(AppMenuItem ami, int modalita)
		{
			try
			{
				Process process = new Process();
				process.StartInfo.FileName = ami.exename;
				process.StartInfo.Arguments = ami.parameter;
				if (!string.IsNullOrEmpty(ami.workDir))
					process.StartInfo.WorkingDirectory = ami.workDir;
				// With shell execution off, FileName is started directly as an executable.
				process.StartInfo.UseShellExecute = false;
				process.Start();
				// Close only releases the handle. The started program keeps running.
				process.Close();
			}
			catch (Exception exc)
			{
				Console.WriteLine(ami.exename + " : " + exc.Message);
				// Only a launch from the menu shows a message to the user.
				if (modalita == ModalitaDiEsecuzione.Menu)
					GtkMessageBox.Show(GlobalData.frmBrowserLogin, ami.exename + " " + Misc.UserTls(Translator.usnonEinstallatosuquestocomputer));
			}
		}
	}
}
