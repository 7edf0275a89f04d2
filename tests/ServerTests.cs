using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Gtk;
using NUnit.Framework;
using static ExplorerClientApplication.TestSetup;

namespace ExplorerClientApplication
{
	// The client's requests against the stand-in Explorer Manager on loopback, then the protocol's rules
	[TestFixture]
	public class ServerTests
	{
		/// <summary>
		/// Two folders up from the assembly is the repository root, which holds build/ and stubs/.
		/// </summary>
		static string repo = Path.GetDirectoryName(Path.GetDirectoryName(typeof(ServerTests).Assembly.Location));
		static FrmBrowserLogin login;
		/// <summary>
		/// One card file path for the whole run. It is given to the client through EC4_SMARTCARD
		/// before the first login window exists.
		/// </summary>
		static string carta = Path.GetTempFileName();
		Process manager;
		List<string> uscita = new List<string>();
		List<string> messaggi = new List<string>();
		bool accetta = true;
		uint chiudi;

		[SetUp]
		public void Prepara()
		{
			// The login window is built once and reused by every test, so the variable must be set
			// before it is created.
			if (login == null)
			{
				// Deleted so that no card is inserted when the window starts watching.
				File.Delete(carta);
				Environment.SetEnvironmentVariable("EC4_SMARTCARD", carta);
				login = new FrmBrowserLogin();
			}
			GlobalData.frmBrowserLogin = login;
			uscita.Clear();
			messaggi.Clear();
			accetta = true;
			Misc.config.AppSettings.Settings["Server"].Value = "127.0.0.1";
			// Chiudi runs every 100 ms during the test; TearDown removes it.
			chiudi = GLib.Timeout.Add(100, Chiudi);
		}

		[TearDown]
		public void Termina()
		{
			// Logs out whoever is still logged in, so each test starts logged out in the shared
			// window.
			if (GlobalData.logged)
				login.DoLogout();
			GlobalData.kioskMode = false;
			GLib.Source.Remove(chiudi);
			if (manager != null)
			{
				manager.Kill();
				manager.WaitForExit();
				manager = null;
			}
		}

		// Closes what a user would answer: message boxes, the logout report, the terms of use
		bool Chiudi()
		{
			foreach (Window w in Window.ListToplevels())
				if (w.Visible && w is MessageDialog)
				{
					messaggi.Add(((MessageDialog)w).Text);
					((MessageDialog)w).Respond(ResponseType.Ok);
				}
				else if (w.Visible && w is FrmLogoutPopup)
				{
					// The logout report is recorded as "info1|info2", the form
					// LogoutReportAndAwaitingPayment matches.
					messaggi.Add(((Label)Named(w, "lbInfo1")).Text + "|" + ((Label)Named(w, "lbInfo2")).Text);
					w.Hide();
				}
				else if (w.Visible && w is GtkFrmTermsOfUse)
				{
					messaggi.Add(((GtkFrmTermsOfUse)w).webview.Buffer.Text);
					((Button)Named(w, accetta ? "btAccetta" : "btNonAccetto")).Click();
				}
			return true;
		}

		// Starts the stand-in on the shipped data, changed by pairs (old, new), and connects as the start does
		void Avvia(bool connetti, params string[] cambi)
		{
			// Changes are plain string replacements applied in order. An old text missing from the
			// file changes nothing and raises no error.
			string dati = File.ReadAllText(repo + "/stubs/explorer-manager.txt");
			// The pairs must come in even numbers: an odd count throws on cambi[i + 1].
			for (int i = 0; i < cambi.Length; i += 2)
				dati = dati.Replace(cambi[i], cambi[i + 1]);
			string file = Path.GetTempFileName();
			File.WriteAllText(file, dati);
			manager = new Process();
			manager.StartInfo = new ProcessStartInfo("mono", repo + "/build/explorer-manager.exe " + file);
			manager.StartInfo.UseShellExecute = false;
			manager.StartInfo.RedirectStandardInput = manager.StartInfo.RedirectStandardOutput = true;
			// Output lines arrive on another thread, so the list is locked here and in Scritto.
			manager.OutputDataReceived += delegate(object o, DataReceivedEventArgs a) { lock (uscita) uscita.Add(a.Data); };
			manager.Start();
			manager.BeginOutputReadLine();
			// Waits up to 200 × 50 ms = 10 seconds for the listening line. Not seeing it does not
			// fail here; the connect assertion does.
			for (int i = 0; i < 200 && !Scritto("on port"); i++)
				Thread.Sleep(50);
			if (connetti)
				Assert.IsTrue(login.ConnettiAlServer());
		}

		bool Scritto(string testo)
		{
			lock (uscita)
				return uscita.Exists(r => r != null && r.Contains(testo));
		}

		void Digita(string riga)
		{
			// Commands go to the manager's standard input. The 1500 ms pump lets the client handle
			// what the manager pushes.
			manager.StandardInput.WriteLine(riga);
			Pump(1500);
		}

		static void Entra(string utente, string password)
		{
			((Notebook)Named(login, "tnMain")).Page = 0;
			((Entry)Named(login, "teLogin")).Text = utente;
			((Entry)Named(login, "tePassword")).Text = password;
			((Button)Named(login, "btLogin")).Click();
			Pump(1500);
		}

		static void Esci()
		{
			login.btLogout_Click(null, null);
			Pump(200);
		}

		static string[] Tray()
		{
			return File.ReadAllLines(Misc.StartDir() + "/trayarea.txt");
		}

		static string Testo(Widget w, string nome)
		{
			Widget t = Named(w, nome);
			// Anything that is not an Entry is treated as a TextView; any other widget makes the
			// cast throw.
			return t is Entry ? ((Entry)t).Text : ((TextView)t).Buffer.Text;
		}

		static void Scrivi(Widget w, string nome, string testo)
		{
			Widget t = Named(w, nome);
			if (t is Entry)
				((Entry)t).Text = testo;
			else
				((TextView)t).Buffer.Text = testo;
		}

		[Test]
		public void PasswordLogin()
		{
			Avvia(true);
			Entra("mario", "sbagliata");
			Assert.IsFalse(GlobalData.logged);
			Assert.Contains("Wrong user name or password", messaggi);
			Entra("mario", "rossi");
			Assert.IsTrue(GlobalData.logged);
			StringAssert.Contains("Mario Rossi", Tray()[4]);
		}

		[Test]
		public void LogoutReportAndAwaitingPayment()
		{
			Avvia(true, "PrezzoOra=3.00", "PrezzoOra=3600");
			Entra("anna", "bianchi");
			Esci();
			Assert.IsFalse(GlobalData.logged);
			// Only single-digit seconds are accepted, so login and logout must fall within 10
			// seconds.
			StringAssert.IsMatch(@"^Time 0:00:0\d\|Cost € \d\.\d\d$", messaggi[0]);
			Assert.AreEqual(StatoPostazione.InAttesaDiSaldo, GlobalData.serverData.IntValue("InfoFlags"));
			Assert.AreEqual(Misc.GenTls(Translator.gsPostazioneInAttesaDiSaldo), ((Label)Named(login, "lbStatoPostazione")).Text);
		}

		[Test]
		public void DefaultUser()
		{
			Avvia(true, "DefaultUser=False", "DefaultUser=True");
			// Hidden and shown again so that the window's showing runs with DefaultUser=True, and
			// the click then logs in with no login typed.
			login.Hide();
			login.Show();
			((Button)Named(login, "btLogin")).Click();
			Pump(1500);
			Assert.AreEqual("Demo", GlobalData.loginData.StringValue("Name"));
			StringAssert.Contains(":40", Tray()[6]);
		}

		[Test]
		public void PrepaidTicket()
		{
			Avvia(true);
			((Notebook)Named(login, "tnMain")).Page = 1;
			((Entry)Named(login, "teCodiceBiglietto")).Text = "TK123456";
			((Button)Named(login, "btLogin")).Click();
			Pump(1500);
			Assert.IsTrue(GlobalData.logged);
			StringAssert.Contains("TK123456", Tray()[3]);
		}

		// The card's memory as SmartExplorer reads it: ID at 0, name at 10, surname at 60
		static void Inserisci(string id, string nome, string cognome)
		{
			// 110 bytes: a 10-byte ID at 0, 50 bytes for the name at 10, and 50 for the surname at
			// 60.
			byte[] b = new byte[110];
			Misc.String255ToByteArray(id).CopyTo(b, 0);
			Misc.String255ToByteArray(nome).CopyTo(b, 10);
			Misc.String255ToByteArray(cognome).CopyTo(b, 60);
			File.WriteAllBytes(carta, b);
			Pump(1500);
		}

		[Test]
		public void SmartCard()
		{
			Avvia(true);
			Inserisci("0000000099", "Ugo", "Nessuno");
			Assert.IsFalse(GlobalData.logged);
			Assert.Contains("Unknown user", messaggi);
			// The card is removed and the client is given 500 ms to notice before the next card is
			// written.
			File.Delete(carta);
			Pump(500);
			Inserisci("0000000042", "Franco", "Carta");
			Assert.AreEqual("Franco", GlobalData.loginData.StringValue("Name"));
			// Removing the card must log the user out.
			File.Delete(carta);
			Pump(1000);
			Assert.IsFalse(GlobalData.logged);
		}

		[Test]
		public void KioskAutoLogin()
		{
			Avvia(true, "Kiosk=False", "Kiosk=True");
			login.CheckKiosk();
			Pump(1500);
			Assert.AreEqual("Kiosk", GlobalData.loginData.StringValue("Name"));
			Assert.AreEqual("False", Tray()[0]);
		}

		[Test]
		public void TermsOfUseAndNotice()
		{
			Avvia(true);
			accetta = false;
			Entra("giulia", "blu");
			Assert.IsFalse(GlobalData.logged);
			StringAssert.Contains("Be kind to the workstation", messaggi[0]);
			accetta = true;
			Entra("giulia", "blu");
			Assert.IsTrue(GlobalData.logged);
			StringAssert.Contains("shop closes", GlobalData.frmAvvisoUtente.webview.Buffer.Text);
		}

		[Test]
		public void TrayFiguresForEveryNavigationMode()
		{
			Avvia(true, "KbAlMinuto=512", "KbAlMinuto=0");
			string[,] casi = { { "anna", "bianchi", "0", "0.00", "" }, { "mario", "rossi", "1", "", "10.00" },
				{ "luca", "verdi", "2", Misc.Kb2Str(0), Misc.Kb2Str(102400) }, { "sara", "neri", "3", "", new DateTime(2030, 12, 31).ToShortDateString() },
				{ "paolo", "gialli", "4", "", "00:59:5" }, { "kiosk", "kiosk", "5", "", "" } };
			for (int i = 0; i < casi.GetLength(0); i++)
			{
				Entra(casi[i, 0], casi[i, 1]);
				string[] t = null;
				WaitFor(() => (t = Tray())[1] == casi[i, 2] && t[5].EndsWith(casi[i, 3])
					&& t[6].Replace(Misc.CurrencyString() + " ", "").StartsWith(casi[i, 4]), 5000);
				Assert.AreEqual(casi[i, 2], t[1]);
				StringAssert.EndsWith(casi[i, 3], t[5], casi[i, 0]);
				StringAssert.StartsWith(casi[i, 4], t[6].Replace(Misc.CurrencyString() + " ", ""), casi[i, 0]);
				Esci();
			}
		}

		// A failed credit request empties the figures: the tray shows 0, and the requests reach the server once it is back
		[Test]
		public void FailedCreditRequestInTrafficModeShowsZeroAndTheRequestsGoOn()
		{
			Avvia(true);
			Entra("luca", "verdi");
			manager.Kill();
			manager.WaitForExit();
			manager = null;
			string tray = Misc.StartDir() + "/trayarea.txt";
			for (int i = 0; i < 2; i++)
			{
				File.Delete(tray);
				// Pushing the last request far into the past makes the next credit request due at
				// once. Deleting the tray file first shows that it was written again.
				login.lastCreditRequest = DateTime.Parse("01/01/2000");
				Assert.IsTrue(WaitFor(() => File.Exists(tray), 3000), "request " + i);
			}
			Assert.AreEqual(Misc.Kb2Str(0), Tray()[6]);
			// Cleared so that Scritto only sees what the new manager process prints.
			uscita.Clear();
			Avvia(false);
			login.lastCreditRequest = DateTime.Parse("01/01/2000");
			Assert.IsTrue(WaitFor(() => Scritto("<- RequestInfoCredit"), 5000), "request to the server started again");
		}

		// The tray applet is signalled by the PID that ps gives for its name
		[Test]
		public void TrayAppletIsFoundByName()
		{
			string ectray = Path.Combine(Path.GetTempPath(), "ectray");
			// A copy of sleep gives a process with a known name that lives for 30 seconds. It is
			// killed and removed in finally.
			File.Copy("/bin/sleep", ectray, true);
			Process p = Process.Start(ectray, "30");
			try
			{
				Assert.AreEqual(p.Id, Misc.GetPIDByName("ectray"));
			}
			finally { p.Kill(); File.Delete(ectray); }
		}

		// Ctrl+Alt+S leaves the window that waits for the server, with Num Lock on too
		[Test]
		public void ServerWaitingLeavesOnCtrlAltS()
		{
			FrmServerWaiting fsw = new FrmServerWaiting();
			Gdk.Event tasto = Gdk.EventHelper.New(Gdk.EventType.KeyPress);
			// Offsets 8, 24 and 28 are the window, state and keyval fields of GdkEventKey on a
			// 64-bit build. Mod2 is added to the state together with Control and Alt.
			System.Runtime.InteropServices.Marshal.WriteIntPtr(tasto.Handle, 8, fsw.GdkWindow.Handle);
			System.Runtime.InteropServices.Marshal.WriteInt32(tasto.Handle, 24, (int)(Gdk.ModifierType.ControlMask | Gdk.ModifierType.Mod1Mask | Gdk.ModifierType.Mod2Mask));
			System.Runtime.InteropServices.Marshal.WriteInt32(tasto.Handle, 28, (int)Gdk.Key.s);
			fsw.ProcessEvent(tasto);
			Assert.IsFalse(fsw.Retry);
			Assert.IsFalse(fsw.Visible);
			fsw.Destroy();
		}

		[Test]
		public void OperatorRights()
		{
			Avvia(true);
			FrmVeriricaOperatore fvo = new FrmVeriricaOperatore();
			((ComboBox)Named(fvo, "cbOperatore")).Active = 1;
			((Entry)Named(fvo, "tePassword")).Text = "cassa";
			// The same operator and password must fail in config mode and pass outside it.
			// Operator 0 passes config mode only with the second password.
			fvo.configMode = true;
			((Button)Named(fvo, "btConferma")).Click();
			Assert.IsFalse(fvo.verified);
			fvo.configMode = false;
			((Button)Named(fvo, "btConferma")).Click();
			Assert.IsTrue(fvo.verified);
			((ComboBox)Named(fvo, "cbOperatore")).Active = 0;
			((Entry)Named(fvo, "tePassword")).Text = "cassa";
			fvo.configMode = true;
			((Button)Named(fvo, "btConferma")).Click();
			Assert.IsFalse(fvo.verified);
			((Entry)Named(fvo, "tePassword")).Text = "ADMIN";
			((Button)Named(fvo, "btConferma")).Click();
			Assert.IsTrue(fvo.verified);
		}

		[Test]
		public void RegistrationBySMS()
		{
			Avvia(true);
			FrmRegistrazioneSMS fr = new FrmRegistrazioneSMS();
			fr.Show();
			Scrivi(fr, "tbCellulare", "3331234567");
			Scrivi(fr, "tbNome", "Elena");
			Scrivi(fr, "tbCognome", "Viola");
			Scrivi(fr, "tbDataDiNascita", "1990-05-01");
			Scrivi(fr, "tbCodiceRicarica", "EF56GH78");
			((Button)Named(fr, "btRegistra")).Click();
			Assert.IsFalse(fr.Visible);
			Pump(300);
			// The manager prints the generated password as the last word of the line, and it is
			// used to log in.
			string riga = uscita.Find(r => r != null && r.StartsWith("SMS to 3331234567: login 3331234567 password "));
			Entra("3331234567", riga.Substring(riga.LastIndexOf(' ') + 1));
			Assert.AreEqual("Elena", GlobalData.loginData.StringValue("Name"));
			StringAssert.EndsWith("10.00", Tray()[6]);
			// the birth date is optional in the shipped data: left empty, the registration goes
			fr = new FrmRegistrazioneSMS();
			fr.Show();
			Scrivi(fr, "tbCellulare", "3337654321");
			Scrivi(fr, "tbNome", "Ivo");
			Scrivi(fr, "tbCognome", "Rosa");
			((Button)Named(fr, "btRegistra")).Click();
			Assert.IsFalse(fr.Visible);
			Assert.IsTrue(WaitFor(() => Scritto("SMS to 3337654321: login"), 1000));
		}

		[Test]
		public void SendSMS()
		{
			Avvia(true);
			Entra("mario", "rossi");
			FrmInvioSMS fs = new FrmInvioSMS();
			fs.Show();
			Scrivi(fs, "tbCellulare", "3339876543");
			// The newline must reach the manager as ##13##.
			Scrivi(fs, "tbTestoSMS", "Arrivo\nalle 8");
			((Button)Named(fs, "btInvia")).Click();
			// One SMS takes 10.00 down to 9.85.
			Assert.AreEqual("9.85", GlobalData.creditData.StringValue("CreditoCorrente"));
			Pump(300);
			Assert.IsTrue(Scritto("SMS to 3339876543 from : Arrivo##13##alle 8"));
		}

		[Test]
		public void PrepaidRecharge()
		{
			Avvia(true);
			Entra("mario", "rossi");
			for (int i = 0; i < 2; i++)
			{
				FrmInsCodicePrepagato fi = new FrmInsCodicePrepagato();
				Scrivi(fi, "tbCodiceRicarica", "ab12cd34");
				((Button)Named(fi, "btRicarica")).Click();
				// The same code twice: only the first use is credited.
				Assert.AreEqual(i == 0, fi.ricaricaAccreditata);
			}
			Assert.AreEqual("15.00", GlobalData.creditData.StringValue("CreditoCorrente"));
			StringAssert.EndsWith("AvailableKb=0", GlobalData.creditData.textData);
			Assert.AreEqual("Invalid recharge code", messaggi[messaggi.Count - 1]);
		}

		[Test]
		public void UserPreferences()
		{
			Avvia(true);
			Entra("mario", "rossi");
			FrmPreferenzeUtente fp = new FrmPreferenzeUtente();
			// Both new-password entries must hide their text.
			Assert.IsFalse(((Entry)Named(fp, "tbPassword")).Visibility || ((Entry)Named(fp, "tbConfermaPassword")).Visibility);
			Scrivi(fp, "tePassword", "rossi");
			Scrivi(fp, "tbPassword", "Nuova");
			Scrivi(fp, "tbConfermaPassword", "nuova");
			((Button)Named(fp, "btConferma")).Click();
			Assert.AreEqual(Misc.GenTls(Translator.gsLepasswordnoncoincidono), messaggi[messaggi.Count - 1]);
			Scrivi(fp, "tbPassword", "nuova");
			((ComboBox)Named(fp, "cbLingua")).Active = Language.Francese;
			((Button)Named(fp, "btConferma")).Click();
			Assert.AreEqual("nuova", GlobalData.loginData.StringValue("Password"));
			Assert.AreEqual(Language.Francese, GlobalData.loginData.IntValue("Language"));
			Esci();
			Entra("mario", "nuova");
			Assert.AreEqual(Language.Francese, GlobalData.loginData.IntValue("Language"));
			// 999 is an ID that the data does not contain.
			Assert.AreEqual("ErrorMsg=Unknown user", GlobalData.server.CambioPreferenze("", 1, 999));
		}

		[Test]
		public void ChatBothWays()
		{
			Avvia(true);
			Entra("mario", "rossi");
			new MainMenu().ExecAppletCommand(MainMenu.MessaggioAlGestore);
			// closed as a window manager's close button does: the same window comes back with the message
			GlobalData.frmChat.ProcessEvent(Gdk.EventHelper.New(Gdk.EventType.Delete));
			Assert.IsFalse(GlobalData.frmChat.Visible);
			Digita("chat Serve aiuto?");
			Assert.IsTrue(GlobalData.frmChat.Visible);
			StringAssert.Contains("] : Serve aiuto?", Testo(GlobalData.frmChat, "tbDiscussione"));
			Scrivi(GlobalData.frmChat, "tbMessaggio", "Si, grazie");
			((Button)Named(GlobalData.frmChat, "btInvia")).Click();
			Pump(300);
			Assert.IsTrue(Scritto("[Mario Rossi] Si, grazie"));
		}

		[Test]
		public void ForcedLoginAndClose()
		{
			Avvia(true);
			Digita("forcelogin anna");
			Assert.AreEqual("Anna", GlobalData.loginData.StringValue("Name"));
			Digita("close Chiusura forzata");
			Assert.IsFalse(GlobalData.logged);
			Assert.Contains("Chiusura forzata", messaggi);
			// After a forced close, a credit request reports that the user is not connected.
			Assert.IsTrue(GlobalData.server.RequestInfoCredit(2).StartsWith("Connesso=False"));
		}

		[Test]
		public void ServerSearchFindsLoopback()
		{
			Avvia(false);
			GlobalData.server.mainSocket.Disconnect(false);
			// Disconnected and with no address, so RicercaServer has to find the server itself.
			GlobalData.server.hostAddress = "";
			login.RicercaServer();
			Assert.AreEqual("127.0.0.1", GlobalData.server.hostAddress);
			Assert.AreEqual("127.0.0.1", Misc.GetConfigStringValue("Server"));
		}

		// A server of the test's own on the protocol's port: answers each request with the given bytes (null: closes)
		static Thread Finto(TcpListener l, List<string> richieste, params string[] risposte)
		{
			Thread t = new Thread(new ThreadStart(delegate {
				// Accepts a single connection and serves every answer on it.
				System.Net.Sockets.Socket c = l.AcceptSocket();
				foreach (string r in risposte)
				{
					string blocco = "";
					byte[] b = new byte[1];
					// Reads one byte at a time up to the empty line, or until the peer closes
					// (Receive returns 0).
					while (!blocco.EndsWith("\r\n\r\n") && c.Receive(b) == 1)
						blocco += (char)b[0];
					richieste.Add(blocco);
					if (r == null)
						break;
					// Each '|' splits the answer into sends 300 ms apart, so the client has to
					// join a block that arrives in pieces.
					foreach (string parte in r.Split('|'))
					{
						c.Send(Misc.String255ToByteArray(parte));
						Thread.Sleep(300);
					}
				}
				c.Close();
			}));
			t.Start();
			return t;
		}

		[Test]
		public void BlocksAreLatin1LinesEndedByAnEmptyLine()
		{
			TcpListener l = new TcpListener(IPAddress.Loopback, Server.porta);
			l.Start();
			try
			{
				Server s = new Server();
				s.Connect("127.0.0.1", 1000);
				List<string> richieste = new List<string>();
				Thread t = Finto(l, richieste, "Name=Jürgen§\r\nLast|name=Weiß\r\n\r\n");
				// Non-ASCII characters must survive both ways as Latin-1. The closing empty line
				// is not part of the returned text.
				Assert.AreEqual("Name=Jürgen§\r\nLastname=Weiß", s.Login("Zoë", "pässwörd", false));
				t.Join();
				Assert.AreEqual("Command=Login\r\nlogin=Zoë\r\npassword=pässwörd\r\nsmartCard=False\r\n\r\n", richieste[0]);
			}
			finally { l.Stop(); }
		}

		[Test]
		public void PushedBlockIsDispatchedAfterTheAnswer()
		{
			TcpListener l = new TcpListener(IPAddress.Loopback, Server.porta);
			l.Start();
			try
			{
				Server s = new Server();
				s.Connect("127.0.0.1", 1000);
				// A pushed Chat block is sent ahead of the answer to the request.
				Finto(l, new List<string>(), "Command=Chat\r\nMessage=Prima\r\nIDManager=3\r\n\r\n|Connesso=True\r\n\r\n");
				if (GlobalData.frmChat != null)
					((TextView)Named(GlobalData.frmChat, "tbDiscussione")).Buffer.Text = "";
				string risposta = s.RequestInfoCredit(1);
				// Read before pumping: the pushed block must be queued for the main loop, not
				// handled inside RequestInfoCredit.
				bool primaDellaRisposta = GlobalData.frmChat != null && Testo(GlobalData.frmChat, "tbDiscussione").Contains("Prima");
				Pump(200);
				Assert.AreEqual("Connesso=True", risposta);
				Assert.IsFalse(primaDellaRisposta);
				Assert.AreEqual(3, GlobalData.frmChat.IDManager);
				StringAssert.Contains("Prima", Testo(GlobalData.frmChat, "tbDiscussione"));
			}
			finally { l.Stop(); }
		}

		[Test]
		public void NoServerNoAnswerAndReconnection()
		{
			string errore = "ErrorMsg=" + Misc.GenTls(Translator.gsIlserverEirraggiungibile);
			Server s = new Server();
			// Nothing listens yet, so after 500 ms the connect gives up and every request returns
			// the unreachable-server error.
			s.Connect("127.0.0.1", 500);
			Assert.IsFalse(s.mainSocket.Connected);
			Assert.AreEqual(errore, s.HandShake(false));
			Assert.AreEqual(errore, s.CambioPreferenze("x", 1, 1));
			s.SendImAlive();
			s.mainSocket.Disconnect(false);
			TcpListener l = new TcpListener(IPAddress.Loopback, Server.porta);
			l.Start();
			try
			{
				s.Connect("127.0.0.1", 1000);
				// A null answer closes the connection without replying; Logout must then fail
				// within 3 seconds.
				Thread t = Finto(l, new List<string>(), new string[] { null });
				DateTime inizio = DateTime.Now;
				Assert.AreEqual(errore, s.Logout(1));
				Assert.Less((DateTime.Now - inizio).TotalSeconds, 3);
				t.Join();
				s.Connect("127.0.0.1", 1000);
				Finto(l, new List<string>(), "OK\r\n\r\n");
				Assert.AreEqual("OK", s.CambioPreferenze("x", 1, 1));
			}
			finally { l.Stop(); }
		}

		[Test]
		public void ConfiguredPasswordsAreEncrypted()
		{
			string cifrata = EncDec.Encrypt("pässwörd 1", Misc.Dordassap());
			// The encrypted text is Base64 and must not contain the plain password.
			StringAssert.IsMatch("^[A-Za-z0-9+/]+=*$", cifrata);
			StringAssert.DoesNotContain("ssw", cifrata);
			Misc.config.AppSettings.Settings["AccountPassword"].Value = cifrata;
			try
			{
				Assert.AreEqual("pässwörd 1", Misc.AccountPassword());
				Misc.CreatePasswordFile();
				Assert.AreEqual("pässwörd 1", File.ReadAllText(Misc.PasswordFile()));
				// The password file must be readable and writable by its owner alone (0600).
				Assert.AreEqual(Mono.Unix.FileAccessPermissions.UserRead | Mono.Unix.FileAccessPermissions.UserWrite,
					new Mono.Unix.UnixFileInfo(Misc.PasswordFile()).FileAccessPermissions, "the owner's alone");
				File.Delete(Misc.PasswordFile());
			}
			finally { Misc.config.AppSettings.Settings["AccountPassword"].Value = ""; }
			string altra = null;
			// With another key, decryption either throws or gives a different text; both outcomes
			// pass.
			try { altra = EncDec.Decrypt(cifrata, "altra chiave"); } catch (System.Security.Cryptography.CryptographicException) {}
			Assert.AreNotEqual("pässwörd 1", altra);
		}
	}
}
