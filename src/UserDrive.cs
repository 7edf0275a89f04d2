using System;
using System.IO;

namespace ExplorerClientApplication
{
	public class UserDrive
	{
		// Scelte "usa sempre" fatte dagli utenti (per IDUser): valgono fino alla chiusura del programma
		private System.Collections.Generic.Dictionary<int, int> sceltaSempre = new System.Collections.Generic.Dictionary<int, int>();

		/// <summary>
		/// The "Drive utente" folder on the desktop.
		/// </summary>
		public static string Path()
		{
			return System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Desktop), "Drive utente");
		}

		public void Create()
		{
			try
			{
				Directory.CreateDirectory(Path());
			}
			catch
			{
				GtkMessageBox.Show(GlobalData.frmBrowserLogin, Misc.GenTls(Translator.gsIlDriveUtentenonEstatocreatocorrettamente));
			}
		}

		/// <summary>
		/// Does nothing if the folder is missing or empty. An unparsable setting counts as asking.
		/// A remembered "always" choice applies only while the setting is to ask, and only for the
		/// same IDUser until the program closes.
		/// </summary>
		public void Clear()
		{
			if (!Directory.Exists(Path()) || Directory.GetFileSystemEntries(Path()).Length == 0)
				return;
			int scelta;
			if (!int.TryParse(GlobalData.startSceltaCancellazioneDriveUtente, out scelta))
				scelta = YesNo.Chiedi;
			int idUtente = GlobalData.loginData.IntValue("IDUser");
			if (scelta == YesNo.Chiedi && sceltaSempre.ContainsKey(idUtente))
				scelta = sceltaSempre[idUtente];
			if (scelta == YesNo.Chiedi)
			{
				FrmCheckYesNoDialog dlg = new FrmCheckYesNoDialog(Misc.UserTls(Translator.usIltuodriveprivatocontienedeifile));
				dlg.Modal = true;
				dlg.Run();
				dlg.Hide();
				dlg.Destroy();
				scelta = dlg.yesPressed ? YesNo.Yes : YesNo.No;
				if (dlg.usaSempre)
					sceltaSempre[idUtente] = scelta;
			}
			if (scelta == YesNo.Yes)
				foreach (string entry in Directory.GetFileSystemEntries(Path()))
					Cleaner.Remove(entry);
		}
	}
}
