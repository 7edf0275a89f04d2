using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

namespace ExplorerClientApplication
{
	// Il collegamento con l'Explorer Manager: blocchi di righe Chiave=Valore chiusi da una riga vuota
	class Server
	{
		/// <summary>
		/// TCP port used for every connect and reconnect to the manager.
		/// </summary>
		public const int porta = 4747;
		/// <summary>
		/// Milliseconds Richiesta waits for a reply before reporting the server unreachable.
		/// </summary>
		const int attesaRisposta = 10000;

		public Socket mainSocket = NuovoSocket();
		public string hostAddress = "";

		/// <summary>
		/// richiesta serialises whole request/reply exchanges and invio serialises socket writes.
		/// sync guards mainSocket, perso, inAttesa and risposta, and is the monitor that waiters
		/// block on.
		/// </summary>
		private object richiesta = new object();
		private object invio = new object();
		private object sync = new object();
		private bool inAttesa = false;
		private bool perso = false;
		private string risposta = null;

		private static Socket NuovoSocket()
		{
			return new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
		}

		/// <summary>
		/// The old socket is replaced first, so its listener no longer matches mainSocket and
		/// cannot mark the new link lost. If connecting fails, mainSocket stays unconnected and
		/// sends return false.
		/// </summary>
		public void Connect(string host, int timeout)
		{
			lock (sync)
			{
				mainSocket.Close();
				mainSocket = NuovoSocket();
				perso = false;
			}
			Collega(Misc.GetIPFromHost(host), timeout);
		}

		// Un collegamento perso si riapre con lo stesso server all'invio seguente; finché non risponde resta perso
		private void Collega(IPAddress ip, int timeout)
		{
			if (ip == null)
				return;
			Socket s = NuovoSocket();
			try
			{
				// Connects with a time limit. On timeout or any exception, s stays unconnected and
				// is closed below.
				IAsyncResult ar = s.BeginConnect(ip, porta, null, null);
				if (ar.AsyncWaitHandle.WaitOne(timeout))
					s.EndConnect(ar);
			}
			catch {}
			if (!s.Connected)
			{
				s.Close();
				return;
			}
			// The swap happens under sync so that Ascolta's check against mainSocket sees a
			// consistent value.
			lock (sync)
			{
				mainSocket.Close();
				mainSocket = s;
				perso = false;
			}
			hostAddress = ip.ToString();
			// Each socket gets its own background listener, which ends when that socket stops
			// receiving.
			Thread t = new Thread(Ascolta);
			t.IsBackground = true;
			t.Start(s);
		}

		// Legge i blocchi in arrivo: le risposte vanno alla richiesta in attesa, gli altri al thread di GTK,
		// che li esegue quando la richiesta ha avuto la risposta
		private void Ascolta(object o)
		{
			Socket s = (Socket)o;
			byte[] buf = new byte[4096];
			string dati = "";
			try
			{
				int n;
				while ((n = s.Receive(buf)) > 0)
				{
					// Text accumulates across reads, so a block split over two Receive calls is
					// joined before it is parsed.
					dati += Misc.ByteArrayToString255(buf, n);
					int fine;
					// A block ends at the first blank line. Leftover leading CR/LF is trimmed, and
					// empty blocks are skipped.
					while ((fine = dati.IndexOf("\r\n\r\n")) >= 0)
					{
						string blocco = dati.Substring(0, fine).TrimStart('\r', '\n');
						dati = dati.Remove(0, fine + 4);
						if (blocco != "")
							Arrivato(blocco);
					}
				}
			}
			catch {}
			// Only the current socket's end marks the link lost and wakes a waiting Richiesta. A
			// replaced socket ends silently.
			lock (sync)
			{
				if (s == mainSocket)
				{
					perso = true;
					Monitor.PulseAll(sync);
				}
			}
		}

		private void Arrivato(string blocco)
		{
			lock (sync)
			{
				// Blocks not starting with "Command=" are replies. One is kept only if a request
				// is waiting and has none yet; all others are dropped.
				if (!blocco.StartsWith("Command="))
				{
					if (inAttesa && risposta == null)
					{
						risposta = blocco;
						Monitor.PulseAll(sync);
					}
					return;
				}
				Smista(blocco);
			}
		}

		private void Smista(string blocco)
		{
			VariablesData vd = new VariablesData();
			vd.textData = blocco;
			// Commands run on the GTK thread. Unknown Command values are ignored.
			Gtk.Application.Invoke(delegate {
				switch (vd.StringValue("Command"))
				{
					case "Chat":
						MainMenu.FinestraChat().ShowChat(vd.StringValue("Message"), vd.IntValue("IDManager"));
						break;
					case "CloseSession":
						GlobalData.frmBrowserLogin.ChiudiSessione(vd.StringValue("Message"));
						break;
					case "ForceLogin":
						GlobalData.frmBrowserLogin.ForceLogin(vd);
						break;
				}
			});
		}

		/// <summary>
		/// Returns true only if the whole message was written. If the link is lost, one reconnect
		/// to the last host is tried first, with a 3000 ms limit.
		/// </summary>
		private bool Invia(string comando, object[] argomenti)
		{
			StringBuilder sb = new StringBuilder("Command=" + comando + Misc.CRLF);
			// a capo nei valori (testo di chat e SMS) come ##13##, perché una riga vuota chiude il blocco
			for (int i = 0; i < argomenti.Length; i += 2)
				sb.Append(argomenti[i] + "=" + Regex.Replace(Convert.ToString(argomenti[i + 1]), "\r\n|\r|\n", "##13##") + Misc.CRLF);
			// The extra CRLF produces the blank line that closes the block.
			sb.Append(Misc.CRLF);
			byte[] ba = Misc.String255ToByteArray(sb.ToString());
			if (perso)
				Collega(IPAddress.Parse(hostAddress), 3000);
			try
			{
				lock (invio)
					return mainSocket.Connected && !perso && mainSocket.Send(ba) == ba.Length;
			}
			catch
			{
				return false;
			}
		}

		// argomenti: coppie nome, valore
		private string Richiesta(string comando, params object[] argomenti)
		{
			string testo = null;
			lock (richiesta)
			{
				lock (sync)
				{
					// Reset before sending, so a fast reply cannot arrive while inAttesa is still
					// false.
					risposta = null;
					inAttesa = true;
				}
				bool inviata = Invia(comando, argomenti);
				lock (sync)
				{
					DateTime limite = DateTime.Now.AddMilliseconds(attesaRisposta);
					// Each wait is capped at the remaining time, at least 1 ms, so every wake
					// rechecks the deadline. The loop stops on a reply, a lost link, an unsent
					// message, or timeout.
					while (inviata && risposta == null && !perso && DateTime.Now < limite)
						Monitor.Wait(sync, Math.Max(1, (int)(limite - DateTime.Now).TotalMilliseconds));
					testo = risposta;
					inAttesa = false;
				}
			}
			// Callers never get null: every failure comes back as an ErrorMsg block.
			if (testo == null)
				return "ErrorMsg=" + Misc.GenTls(Translator.gsIlserverEirraggiungibile);
			return testo;
		}

		public string HandShake(bool postLogin)
		{
			return Richiesta("HandShake", "postLogin", postLogin, "Version", GlobalData.version);
		}

		public string Login(string login, string password, bool smartCard)
		{
			return Richiesta("Login", "login", login, "password", password, "smartCard", smartCard);
		}

		public string LoginSmartCard(string IDUser, string nome, string cognome)
		{
			return Richiesta("LoginSmartCard", "IDUser", IDUser, "nome", nome, "cognome", cognome);
		}

		public string RichiestaLoginKioskUser()
		{
			return Richiesta("RichiestaLoginKioskUser");
		}

		public string ForceLogin(int IDUser, string login, string password, string name, string lastName, int IDWorkstation, int IDManager, bool useSmartCard)
		{
			return Richiesta("ForceLogin", "IDUser", IDUser, "login", login, "password", password, "name", name, "lastName", lastName,
				"IDWorkstation", IDWorkstation, "IDManager", IDManager, "UseSmartCard", useSmartCard);
		}

		public string Logout(int IDUser)
		{
			return Richiesta("Logout", "IDUser", IDUser);
		}

		public string RequestInfoCredit(int IDUser)
		{
			return Richiesta("RequestInfoCredit", "IDUser", IDUser);
		}

		/// <summary>
		/// No reply is awaited here, and a failed send goes unreported.
		/// </summary>
		public void SendImAlive()
		{
			Invia("SendImAlive", new object[0]);
		}

		public void ExplorerClientClosed()
		{
			Invia("ExplorerClientClosed", new object[0]);
		}

		public void MessaggioTesto(string testo, int IDUser, int IDManager)
		{
			Invia("MessaggioTesto", new object[] { "testo", testo, "IDUser", IDUser, "IDManager", IDManager });
		}

		public string RichiestaAccreditoRicaricaPrepagata(string codice, int IDUser)
		{
			return Richiesta("RichiestaAccreditoRicaricaPrepagata", "codice", codice, "IDUser", IDUser);
		}

		public string RichiestaAccreditoGettoniera(string importo, int IDUser)
		{
			return Richiesta("RichiestaAccreditoGettoniera", "importo", importo, "IDUser", IDUser);
		}

		public string RichiestaInvioSMS(string testo, string cellulare, string mittente, int IDUser)
		{
			return Richiesta("RichiestaInvioSMS", "testo", testo, "cellulare", cellulare, "mittente", mittente, "IDUser", IDUser);
		}

		public string RichiestaRegistrazioneSMS(string cellulare, string nome, string cognome, string dataDiNascita, string nazione, string indirizzo, string cap, string citta, string provincia, string email, string codiceRicarica, string telefono)
		{
			return Richiesta("RichiestaRegistrazioneSMS", "cellulare", cellulare, "nome", nome, "cognome", cognome, "dataDiNascita", dataDiNascita,
				"nazione", nazione, "indirizzo", indirizzo, "cap", cap, "citta", citta, "provincia", provincia, "email", email,
				"codiceRicarica", codiceRicarica, "telefono", telefono);
		}

		public string CambioPreferenze(string password, int language, int IDUser)
		{
			return Richiesta("CambioPreferenze", "password", password, "language", language, "IDUser", IDUser);
		}
	}
}
