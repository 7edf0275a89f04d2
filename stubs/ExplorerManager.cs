// Stand-in for the Explorer Manager, the shop's server that the workstations ask for logins, credit and messages.
// Usage: mono explorer-manager.exe <data file> [port]; the data file's header says its format. Console: chat, close, forcelogin.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

class Sezione
{
	public string nome;
	public List<string[]> righe = new List<string[]>();
	public string this[string k]
	{
		get { foreach (string[] r in righe) if (r[0] == k) return r[1]; return ""; }
		set { foreach (string[] r in righe) if (r[0] == k) { r[1] = value; return; } righe.Add(new string[] { k, value }); }
	}
	public double D(string k) { double d; double.TryParse(this[k].Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture, out d); return d; }
}

class Client
{
	public Socket s;
	public Sezione utente;
	public DateTime inizio;
}

class ExplorerManager
{
	static List<Sezione> dati = new List<Sezione>();
	static List<Client> clients = new List<Client>();
	static object lk = new object();
	static Sezione manager, postazione;
	static string[] noti = { "Login", "Password", "Name", "Lastname", "Language", "NavigationMode", "UserType", "SmartCard", "Credito", "Kb", "Scadenza", "Minuti", "VisualizzaTempoResiduo" };

	static void Main(string[] args)
	{
		Sezione sez = null;
		foreach (string l in System.IO.File.ReadAllLines(args[0]))
		{
			string riga = l.Trim();
			if (riga.StartsWith("["))
				dati.Add(sez = new Sezione { nome = riga.Trim('[', ']') });
			else if (riga != "" && !riga.StartsWith("#") && riga.Contains("="))
				sez.righe.Add(new string[] { riga.Substring(0, riga.IndexOf('=')), riga.Substring(riga.IndexOf('=') + 1) });
		}
		manager = Tutte("manager")[0];
		postazione = Tutte("workstation")[0];
		int porta = args.Length > 1 ? int.Parse(args[1]) : 4747;
		TcpListener listener = new TcpListener(IPAddress.Any, porta);
		listener.Server.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
		listener.Start();
		Console.WriteLine("Explorer Manager stand-in on port " + porta);
		new Thread(delegate() {
			while (true)
			{
				Client c = new Client { s = listener.AcceptSocket() };
				lock (lk) clients.Add(c);
				new Thread(delegate() { Servi(c); }) { IsBackground = true }.Start();
			}
		}) { IsBackground = true }.Start();
		string cmd;
		while ((cmd = Console.ReadLine()) != null)
			lock (lk) Comando(cmd.Trim());
		Thread.Sleep(Timeout.Infinite);
	}

	static List<Sezione> Tutte(string nome)
	{
		return dati.FindAll(x => x.nome == nome);
	}

	// Lines typed on the console push a block to the connected workstations
	static void Comando(string cmd)
	{
		string verbo = cmd.Split(' ')[0], testo = cmd.Substring(verbo.Length).Trim();
		Sezione u = Utente("Login", testo);
		if (verbo != "chat" && verbo != "close" && (verbo != "forcelogin" || u == null))
			Console.WriteLine("commands: chat <text> | close <text> | forcelogin <login>");
		else if (clients.Count == 0)
			Console.WriteLine("no workstation connected");
		foreach (Client c in clients)
			if (verbo == "chat")
				Invia(c, "Command=Chat\r\nMessage=" + testo + "\r\nIDManager=1");
			else if (verbo == "close")
			{
				FineSessione(c);
				Invia(c, "Command=CloseSession\r\nMessage=" + testo);
			}
			else if (verbo == "forcelogin" && u != null)
				Invia(c, "Command=ForceLogin\r\nIDUser=" + ID(u) + "\r\nlogin=" + u["Login"] + "\r\npassword=" + u["Password"] + "\r\nname=" + u["Name"]
					+ "\r\nlastName=" + u["Lastname"] + "\r\nIDWorkstation=1\r\nIDManager=1\r\nUseSmartCard=False");
	}

	static void Invia(Client c, string testo)
	{
		byte[] ba = Array.ConvertAll((testo + "\r\n\r\n").ToCharArray(), ch => (byte)ch);
		try { lock (c) c.s.Send(ba); } catch {}
	}

	static void Servi(Client c)
	{
		byte[] buf = new byte[4096];
		StringBuilder ricevuti = new StringBuilder();
		int n, fine;
		try
		{
			while ((n = c.s.Receive(buf)) > 0)
			{
				for (int i = 0; i < n; i++)
					ricevuti.Append((char)buf[i]);
				while ((fine = ricevuti.ToString().IndexOf("\r\n\r\n")) >= 0)
				{
					string blocco = ricevuti.ToString(0, fine);
					ricevuti.Remove(0, fine + 4);
					Dictionary<string, string> richiesta = new Dictionary<string, string>();
					foreach (string riga in blocco.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries))
						if (riga.Contains("="))
							richiesta[riga.Substring(0, riga.IndexOf('='))] = riga.Substring(riga.IndexOf('=') + 1);
					if (!richiesta.ContainsKey("Command"))
						continue;
					Console.WriteLine("<- " + richiesta["Command"]);
					string risposta, spinto = null;
					lock (lk)
					{
						risposta = Risposta(c, richiesta);
						if (richiesta["Command"] == "RequestInfoCredit" && c.utente != null && Esaurito(c))
						{
							FineSessione(c);
							spinto = "Command=CloseSession\r\nMessage=Your credit is exhausted";
						}
					}
					if (risposta != null)
						Invia(c, risposta);
					if (spinto != null)
						Invia(c, spinto);
				}
			}
		}
		catch {}
		lock (lk) clients.Remove(c);
	}

	static Sezione Utente(string chiave, string valore)
	{
		return Tutte("user").Find(u => valore != "" && string.Equals(u[chiave], valore, StringComparison.OrdinalIgnoreCase));
	}

	static int ID(Sezione u)
	{
		return Tutte("user").IndexOf(u) + 1;
	}

	static string Risposta(Client c, Dictionary<string, string> richiesta)
	{
		Func<string, string> arg = k => richiesta.ContainsKey(k) ? richiesta[k] : "";
		int id;
		int.TryParse(arg("IDUser"), out id);
		Sezione u = id > 0 && id <= Tutte("user").Count ? Tutte("user")[id - 1] : null;
		switch (richiesta["Command"])
		{
			case "HandShake":
				if (manager.D("MinVersion") > double.Parse("0" + arg("Version")))
					return "ErrorMsg=This client version is too old\r\nMinVersionRequired=" + manager["MinVersion"];
				List<Sezione> op = Tutte("operator");
				StringBuilder sb = new StringBuilder("OperatoriCount=" + op.Count);
				for (int i = 0; i < op.Count; i++)
					foreach (string k in new string[] { "Login", "Password", "opChiusura", "opConfig" })
						sb.Append("\r\nOperatore" + (i + 1) + "." + k + "=" + op[i][k]);
				return sb + Righe(postazione);
			case "Login":
				u = Utente("Login", arg("login"));
				if (u == null || !string.Equals(u["Password"], arg("password"), StringComparison.OrdinalIgnoreCase))
					return "ErrorMsg=Wrong user name or password";
				return Accesso(c, u);
			case "LoginSmartCard":
				return Accesso(c, Utente("SmartCard", arg("IDUser")));
			case "RichiestaLoginKioskUser":
				return Accesso(c, Utente("Login", manager["KioskUser"]));
			case "ForceLogin":
				return Accesso(c, u ?? Utente("Login", arg("login")));
			case "Logout":
				if (u == null || c.utente != u)
					return "ErrorMsg=No session open for this user";
				int modo = (int)u.D("NavigationMode");
				string[] resti = { "Cost &euro {0:0.00}", "Cost &euro {0:0.00} - Credit &euro {1:0.00}", "Traffic {3} Kb - Left {2} Kb",
					"Valid until " + u["Scadenza"], "Time left {4}", "Free" };
				double[] f = Conti(c, u);
				string info = "Time " + (DateTime.Now - c.inizio).ToString(@"h\:mm\:ss") + "<BR>"
					+ string.Format(CultureInfo.InvariantCulture, resti[modo], f[0], f[1], f[2], f[3], TimeSpan.FromMinutes(f[4]).ToString(@"h\:mm\:ss"));
				FineSessione(c);
				return "InfoFlags=" + ((int)postazione.D("InfoFlags") | (modo == 0 && f[0] > 0 ? 8 : 0)) + "\r\nPostLogoutInfo=" + info;
			case "RequestInfoCredit":
				return u == null ? "ErrorMsg=Unknown user" : Credito(c, u);
			case "RichiestaAccreditoRicaricaPrepagata":
				Sezione r = u == null ? null : Ricarica(arg("codice"));
				if (u == null || r == null)
					return "ErrorMsg=Invalid recharge code";
				u["Credito"] = (u.D("Credito") + r.D("Importo")).ToString("0.00", CultureInfo.InvariantCulture);
				return Credito(c, u) + "\r\nAmount=" + r["Importo"];
			case "RichiestaRegistrazioneSMS":
				if (postazione["AutenticazioneSMS"] != "True")
					return "ErrorMsg=Registration by SMS is not enabled";
				if (Utente("Login", arg("cellulare")) != null)
					return "ErrorMsg=This mobile number is already registered";
				r = Ricarica(arg("codiceRicarica"));
				if (arg("codiceRicarica") != "" && r == null)
					return "ErrorMsg=Invalid recharge code";
				u = new Sezione { nome = "user" };
				dati.Add(u);
				u["Login"] = arg("cellulare");
				u["Password"] = new Random().Next(100000, 999999).ToString();
				u["Name"] = arg("nome");
				u["Lastname"] = arg("cognome");
				u["Language"] = "1";
				u["NavigationMode"] = r == null ? "0" : "1";
				u["Credito"] = r == null ? "0" : r["Importo"];
				Console.WriteLine("SMS to " + arg("cellulare") + ": login " + u["Login"] + " password " + u["Password"]);
				return Credito(c, u);
			case "RichiestaAccreditoGettoniera":
				if (u == null)
					return "ErrorMsg=Unknown user";
				u["Credito"] = (u.D("Credito") + double.Parse(arg("importo").Replace(',', '.'), CultureInfo.InvariantCulture)).ToString("0.00", CultureInfo.InvariantCulture);
				return Credito(c, u);
			case "RichiestaInvioSMS":
				if (u == null)
					return "ErrorMsg=Unknown user";
				if (u["NavigationMode"] == "1")
				{
					if (Conti(c, u)[1] < manager.D("PrezzoSMS"))
						return "ErrorMsg=Not enough credit";
					u["Credito"] = (u.D("Credito") - manager.D("PrezzoSMS")).ToString("0.00", CultureInfo.InvariantCulture);
				}
				Console.WriteLine("SMS to " + arg("cellulare") + " from " + arg("mittente") + ": " + arg("testo"));
				return Credito(c, u);
			case "CambioPreferenze":
				if (u == null)
					return "ErrorMsg=Unknown user";
				if (arg("password") != "")
					u["Password"] = arg("password");
				u["Language"] = arg("language");
				return "OK";
			case "MessaggioTesto":
				Console.WriteLine("[" + (u == null ? "?" : u["Name"] + " " + u["Lastname"]) + "] " + arg("testo"));
				return null;
		}
		return null;
	}

	// A recharge code can be used once
	static Sezione Ricarica(string codice)
	{
		Sezione r = Tutte("ricarica").Find(x => codice != "" && string.Equals(x["Codice"], codice, StringComparison.OrdinalIgnoreCase));
		dati.Remove(r);
		return r;
	}

	static string Righe(Sezione s)
	{
		StringBuilder sb = new StringBuilder();
		foreach (string[] r in s.righe)
			sb.Append("\r\n" + r[0] + "=" + r[1]);
		return sb.ToString();
	}

	// Login answer: the fields that callers read first (Name before Lastname and AppN.ExeName), then the rest
	static string Accesso(Client c, Sezione u)
	{
		if (u == null)
			return "ErrorMsg=Unknown user";
		FineSessione(c);
		c.utente = u;
		c.inizio = DateTime.Now;
		if (Esaurito(c))
		{
			c.utente = null;
			return "ErrorMsg=Your credit is exhausted";
		}
		StringBuilder sb = new StringBuilder("IDUser=" + ID(u));
		foreach (string k in new string[] { "Name", "Lastname", "Password", "Language", "NavigationMode" })
			sb.Append("\r\n" + k + "=" + u[k]);
		sb.Append("\r\nUserType=" + (u["UserType"] == "1" ? "1\r\nCodiceBiglietto=" + u["Login"] : "0\r\nCodiceBiglietto="));
		foreach (string[] r in u.righe)
			if (Array.IndexOf(noti, r[0]) < 0)
				sb.Append("\r\n" + r[0] + "=" + r[1]);
		sb.Append(Righe(Tutte("login")[0]));
		List<Sezione> app = Tutte("app");
		sb.Append("\r\nAppCount=" + app.Count);
		for (int i = 0; i < app.Count; i++)
		{
			sb.Append("\r\nApp" + (i + 1) + ".IDApplication=" + (i + 1));
			foreach (string[] r in app[i].righe)
				sb.Append("\r\nApp" + (i + 1) + "." + r[0] + "=" + r[1]);
		}
		Console.WriteLine("session of " + u["Login"] + " started");
		return sb.ToString();
	}

	// cost, residual credit, residual Kb, used Kb, residual minutes, from the time the session has run
	static double[] Conti(Client c, Sezione u)
	{
		double min = c.utente == u ? (DateTime.Now - c.inizio).TotalMinutes : 0;
		int modo = (int)u.D("NavigationMode");
		double costo = modo <= 1 ? Math.Round(min / 60 * manager.D("PrezzoOra"), 2) : 0;
		double kbUsati = modo == 2 ? Math.Floor(min * manager.D("KbAlMinuto")) : 0;
		return new double[] { costo, Math.Max(0, u.D("Credito") - (modo == 1 ? costo : 0)), Math.Max(0, u.D("Kb") - kbUsati), kbUsati,
			Math.Max(0, u.D("Minuti") - (modo == 4 ? min : 0)) };
	}

	static bool Esaurito(Client c)
	{
		double[] f = Conti(c, c.utente);
		switch (c.utente["NavigationMode"])
		{
			case "1": return f[1] <= 0;
			case "2": return f[2] <= 0;
			case "3": return DateTime.Parse(c.utente["Scadenza"], CultureInfo.InvariantCulture) < DateTime.Today;
			case "4": return f[4] <= 0;
		}
		return false;
	}

	static void FineSessione(Client c)
	{
		if (c.utente == null)
			return;
		double[] f = Conti(c, c.utente);
		c.utente["Credito"] = f[1].ToString("0.00", CultureInfo.InvariantCulture);
		c.utente["Kb"] = f[2].ToString(CultureInfo.InvariantCulture);
		c.utente["Minuti"] = f[4].ToString(CultureInfo.InvariantCulture);
		Console.WriteLine("session of " + c.utente["Login"] + " ended");
		c.utente = null;
	}

	// Times as days x 0xffffffff, the date as OADate days
	static string Giorni(double minuti)
	{
		return ((long)(minuti / 1440 * 0xffffffff)).ToString();
	}

	// Credit fields; TempoResiduo before VisualizzaTempoResiduo, as a caller's search finds the first
	static string Credito(Client c, Sezione u)
	{
		double[] f = Conti(c, u);
		double prezzo = manager.D("PrezzoOra"), preavviso = manager.D("MinutiPreavviso");
		double minutiCredito = prezzo > 0 ? f[1] / prezzo * 60 : 0;
		bool inEsaurimento = u["NavigationMode"] == "1" ? minutiCredito < preavviso : u["NavigationMode"] == "2" ? f[2] < manager.D("KbAlMinuto") * preavviso
			: u["NavigationMode"] == "4" && f[4] < preavviso;
		DateTime scadenza;
		DateTime.TryParse(u["Scadenza"], CultureInfo.InvariantCulture, DateTimeStyles.None, out scadenza);
		return "Connesso=" + (c.utente == u) + "\r\nCost=" + f[0].ToString("0.00", CultureInfo.InvariantCulture)
			+ "\r\nCreditoCorrente=" + f[1].ToString("0.00", CultureInfo.InvariantCulture) + "\r\nCreditoInEsaurimento=" + inEsaurimento
			+ "\r\nTempoResiduo=" + Giorni(minutiCredito) + "\r\nVisualizzaTempoResiduo=" + (u["VisualizzaTempoResiduo"] == "True")
			+ "\r\nTempoDisponibileIniziale=" + Giorni(u.D("Minuti")) + "\r\nScadenza=" + (scadenza == DateTime.MinValue ? 0 : (long)scadenza.ToOADate())
			+ "\r\nTrafficoGenerato=" + f[3] + "\r\nAvailableKb=" + f[2];
	}
}
