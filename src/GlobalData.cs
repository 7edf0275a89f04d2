/*
 * Holds the client's shared state as static fields: open form references, the login flag, language
 * indices, the version number, and three VariablesData text stores for credit, server and login
 * values. Every field is static, so all code reads and writes the same instances, and the empty
 * constructor adds nothing. Fields with initializers are created when the class is first used.
 */
using System.Collections.Generic;
using System.Net.Sockets;
using System.Security.Cryptography;
using Gtk;
using Mono.Unix;

namespace ExplorerClientApplication
{
	class GlobalData
	{
		/// <summary>
		/// Misc.VersioneStr formats this; 402 is shown as 4.02.
		/// </summary>
		public static uint version = 402;
		public static int modalitaDiNavigazione = ModalitaDiNavigazione.PostPagata;
		public static FrmBrowserLogin frmBrowserLogin;
		public static string startSceltaCancellazioneDriveUtente="";
		public static bool termsOfUseAccepted = false;
		public static List<AppMenuItem> appMenuData = new List<AppMenuItem>();
		public static VariablesData creditData = new VariablesData();
		public static VariablesData serverData = new VariablesData();
		public static VariablesData loginData = new VariablesData();
		public static Server server = new Server();
		public static FrmClientChat frmChat = null;
		public static bool logged = false;
		public static int generalLanguage = 0;
		public static int userLanguage = 0;
		public static FrmFileManager frmFileManager = null;
		public static GtkFrmVisualizzaAvvisiUtente frmAvvisoUtente = null;
		public static ClientLogger clientLogger = new ClientLogger();
		public static Gettoniera gettoniera = new Gettoniera();
		public static Translator translator = new Translator(Language.MaxLanguage);
		public static bool kioskMode=false;
		
		public GlobalData()
		{
		}
	}
}
