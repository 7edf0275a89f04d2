/*
 * Runs the workstation's login window and the session that follows: it connects to the server and
 * handshakes, logs a user in by username and password, prepaid ticket code, smart card or kiosk
 * account, and later logs them out. Server replies are stored as text in the shared
 * GlobalData.serverData, loginData and creditData objects, and most methods read those objects
 * rather than taking parameters. Two GLib timers started by the constructor poll the credit while
 * a user is logged in, rewrite the tray text file and react to SIGUSR1/SIGUSR2 sent by the tray
 * process. DoLogin and DoLogout flip GlobalData.logged before reshaping the window, because
 * ImpostaFinestra, PrepareTabs and the tray code all branch on that flag.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Threading;
using System.Configuration;

using Mono.Unix;
using Mono.Unix.Native;

using Gtk;
using GConf;
using Cairo;
using Gdk;

using WebKit;

namespace ExplorerClientApplication
{
	public partial class FrmBrowserLogin : Gtk.Window
	{
		/// <summary>
		/// Menu builder for the current session. DoLogin sets it to null first and creates it only
		/// once the terms-of-use check passes. DoLogout skips the menu update while it is null. A
		/// SIGUSR2 that arrives while it is null throws inside the try in timerCheckSignals_Tick,
		/// where the error is printed.
		/// </summary>
		private MainMenu mmCreator;
		/// <summary>
		/// Created only under Mono. timerCheckSignals_Tick returns before reading them on any other
		/// runtime, so they are never read while unset.
		/// </summary>
		private UnixSignal signalTray;
		private UnixSignal signalMenu;
		private SniffScreenSaver sniffScreenSaver;
		
		/// <summary>
		/// Text fields for the tray file. InitializeTrayArea and UpdateTrayArea fill them, and
		/// UpdateFileTrayArea writes them out trimmed.
		/// </summary>
		private string laUtente = "";
		private string laTempo = "";
		private string laConsumato = "";
		private string laResiduo = "";

		public FrmIntro frmIntro;
		/// <summary>
		/// Counts consecutive failed credit requests. RichiestaCredito forces a logout on the 21st
		/// failure in a row; a success, a login or a logout resets it to 0.
		/// </summary>
		public int richiesteFallite = 0;
		/// <summary>
		/// Makes the low-credit window appear once for each low-credit period.
		/// CheckCreaditoInEsaurimento clears it again when the credit recovers.
		/// </summary>
		public bool avvisatoCreditoInEsaurimento = false;
		/// <summary>
		/// DoLogin sets this to a fixed sentinel, and timerAggiorna_Tick compares against that same
		/// sentinel to request the credit on the first tick after login.
		/// </summary>
		public DateTime lastCreditRequest = new DateTime();
		public DateTime lastIamALiveSent = new DateTime();
		/// <summary>
		/// Set when DoLogin runs. Elapsed and remaining time are measured from it, and the tray
		/// file receives it as seconds since 1970.
		/// </summary>
		public DateTime startTime = new DateTime();
		/// <summary>
		/// Pango markup with white text, built by InitializeTrayArea and written as the fourth line
		/// of the tray file.
		/// </summary>
		private string markupUtente = "";
		/// <summary>
		/// Ensures the kiosk check in OnShown runs only on the first show.
		/// </summary>
		private bool firstTimeShown = true;
		/// <summary>
		/// The low-credit warning window, or null when none is shown. It is hidden and dropped when
		/// the credit recovers and on logout.
		/// </summary>
		private Gtk.Window ballonWin = null;

		public Cleaner cleaner = new Cleaner();
		public UserDrive userDrive = new UserDrive();
		private ExceptionHandler exceptionHandler = new ExceptionHandler();

		public FrmBrowserLogin (): base (Gtk.WindowType.Toplevel)
		{
			// Keeps the window out of the taskbar and pager and above other windows.
			SkipTaskbarHint = true;
    		SkipPagerHint = true;
			KeepAbove = true;
			
			// Build creates the widgets, so it must run before myBuild changes their fonts and
			// before the translator walks the form.
			Build();
			
			myBuild();

			Misc.CheckDefaultLanguage();
			
			GlobalData.translator.SetGeneralLanguage(Misc.GetConfigIntValue("Language"));
			GlobalData.translator.TranslateGeneralForm(this);
			
			// The signal handles must exist before StartClock, because the 500 ms timer reads
			// their counts.
			if (Misc.IsMono())
			{
				signalTray = new UnixSignal(Signum.SIGUSR1);
				signalMenu = new UnixSignal(Signum.SIGUSR2);
			}

			// The global reference is published before the timers and the listener thread start,
			// since those reach this window through GlobalData.
			GlobalData.frmBrowserLogin = this;
			StartClock();

			SmartExplorer smartExplorer = new SmartExplorer();
            // The listener runs on its own thread, which is started and never joined.
            Thread smartExplorerThread = new Thread(new ThreadStart(smartExplorer.StartListening));
            smartExplorerThread.Start();

			if (Misc.IsMono())
			{
				sniffScreenSaver = new SniffScreenSaver();
				sniffScreenSaver.StartSniffing();
			}
			

			if (Misc.GetConfigBoolValue("UsaGettoniera"))
			{
				GlobalData.gettoniera.Inizializza(Misc.GetConfigIntValue("PortaGettoniera"), false);
			}

			string currentWallpaper = Misc.GetConfigStringValue("Wallpaper");
			
			// When no wallpaper is stored yet, the current GNOME background file and options are
			// copied into the config and saved. ImpostaFinestra restores that wallpaper whenever
			// the window returns to the logged-out state.
			if (currentWallpaper == "")
			{
				GConf.Client gconfClient = new GConf.Client();
				Misc.config.AppSettings.Settings["Wallpaper"].Value = (string)gconfClient.Get("/desktop/gnome/background/picture_filename");
				Misc.config.AppSettings.Settings["WallpaperOptions"].Value = (string)gconfClient.Get("/desktop/gnome/background/picture_options");
				Misc.config.SaveAs(Misc.StartDir() + Misc.Slash() + "ec4.exe.config", ConfigurationSaveMode.Full);
				ConfigurationManager.RefreshSection("appSettings");
			}
		}
		
		/// <summary>
		/// Runs after Build and overrides part of it: the window is centred once instead of always.
		/// It also sets an 8 pt font for the hint labels and a 13 pt bold font for the status
		/// label.
		/// </summary>
		protected void myBuild()
		{
			this.Title = "Login";
			this.TypeHint = WindowTypeHint.Dialog;
			this.WindowPosition = WindowPosition.Center;
			this.Resizable = false;
			this.AllowGrow = false;
			
			Pango.FontDescription font = Pango.FontDescription.FromString("Sans 8");
			lbDigitareUtenteEPassword.ModifyFont( font);
			lbSeNonPossiediIDati.ModifyFont( font);
			
			font = Pango.FontDescription.FromString("Sans 13");
			font.Weight = Pango.Weight.Bold;
			lbStatoPostazione.ModifyFont( font);
		}
		
		/// <summary>
		/// Shows a yellow modal warning near the top-right corner. The text depends on the
		/// navigation mode; any mode other than prepaid, traffic or time leaves it empty, so the
		/// label shows only " ! ".
		/// </summary>
		private void ShowBallonWin()
		{
			
			ballonWin = new Gtk.Window("");
			ballonWin.WidthRequest=250;
			ballonWin.HeightRequest=30;
			ballonWin.Title = Misc.UserTls(Translator.usAttenzione) + " ! ";
			ballonWin.TypeHint = Gdk.WindowTypeHint.Dialog;
			ballonWin.WindowPosition = Gtk.WindowPosition.Center;
			
			ballonWin.Modal = true;
			ballonWin.BorderWidth =1;
			// Places the window's left edge at the root window's right edge minus the 250 px
			// width. For example, a root frame at x 0 that is 1920 wide gives x = 1670, y = 0.
			ballonWin.Move(Screen.RootWindow.FrameExtents.Left + Screen.RootWindow.FrameExtents.Width - ballonWin.WidthRequest, 0);
		
			Gtk.Label label = new Gtk.Label();
			ballonWin.Add(label);
			ballonWin.ModifyBg(Gtk.StateType.Normal,  new Gdk.Color(255,255,0));		
			string testo="";
			
			switch (GlobalData.loginData.IntValue("NavigationMode"))
			{
				case ModalitaDiNavigazione.PrePagata:
				testo = Misc.UserTls(Translator.usIlcreditoEquasiesaurito);
				break;

				case ModalitaDiNavigazione.Traffico:
				testo = Misc.UserTls(Translator.usIltrafficodisponibileEquasiesaurito);
				break;

				case ModalitaDiNavigazione.ATempo:
				testo = Misc.UserTls(Translator.usIltempodisponibileEquasiesaurito);
				break;
			}
			
			label.LabelProp =  testo  + " ! ";
			ballonWin.ShowAll();
			ballonWin.Show();
		}

		/// <summary>
		/// Closing needs operator verification. If verification fails, RetVal = true cancels the
		/// close. Otherwise the screensaver sniffer stops, the server is told the client is
		/// closing, the socket is disconnected and the main loop is asked to quit.
		/// </summary>
		protected void OnDeleteEvent (object sender, DeleteEventArgs a)
		{

			FrmVeriricaOperatore fvo = new FrmVeriricaOperatore();
			fvo.configMode = false;
			fvo.Present();
			// This nested loop keeps the UI processing events until the verification window hides
			// itself.
			while (fvo.Visible)
				if (Application.EventsPending())
				     Application.RunIteration();
			if (!fvo.verified)
			{
				a.RetVal = true;
				return;
			}
			
			sniffScreenSaver?.Stop();				
			GlobalData.server.ExplorerClientClosed();
			
			// A 300 ms pause between the closing notice and the disconnect. CheckKiosk uses the
			// same sequence.
			Thread.Sleep(300);
			GlobalData.server.mainSocket.Disconnect(false);
			Application.Quit ();
			a.RetVal = false;
			
			// In kiosk mode the open session is also logged out, and any error from that is
			// swallowed.
			try
			{
				if (GlobalData.kioskMode)
					btLogout_Click(null, null);
			}
			catch {}
			
			
			
		}

		// UTILITIES

		public string NomeUtenteCorrente()
		{
			// Returns the name and last name from the current login data, joined by a space.
			return GlobalData.loginData.StringValue("Name") + " " + GlobalData.loginData.StringValue("Lastname");
		}


		// SERVER
		public void RicercaServer()
		{
			FrmRicercaServer fr = new FrmRicercaServer();
			fr.Modal = true;
			fr.Show();
			fr.Cerca();
			
			fr.Hide();

			if (GlobalData.server.mainSocket.Connected)
			{
				GtkMessageBox.Show(this ,Misc.GenTls(Translator.gsIlserverEstatoindividuatosulcomputer) + " : " + GlobalData.server.hostAddress);
				AppSettingsSection appSettings = (AppSettingsSection)Misc.config.GetSection("appSettings");
				appSettings.Settings["Server"].Value = GlobalData.server.hostAddress;
				Misc.config.SaveAs(Misc.StartDir() + Misc.Slash() + "ec4.exe.config", ConfigurationSaveMode.Full);
				ConfigurationManager.RefreshSection("appSettings");
			}
			else
			{
				MessageDialog newMessageBox = new MessageDialog(
					                                     this, DialogFlags.DestroyWithParent, MessageType.Question, ButtonsType.YesNo, 
				                                     Misc.GenTls(Translator.gsNonEStatoPossibileIndividuareilserver), new object[0]);
				newMessageBox.Modal = true;
				WindowCloser wc = new WindowCloser(newMessageBox);
				// WindowCloser closes the question after 10000 ms when nobody answers, so Run
				// returns without a Yes and the configuration form is not opened.
				GLib.Timeout.Add(10000, new GLib.TimeoutHandler(wc.CloseWindow));
				ResponseType risposta = (ResponseType)newMessageBox.Run();
				newMessageBox.Hide();
				if (risposta == ResponseType.Yes)
				{
					FrmClientConfig fcc = new FrmClientConfig();
					fcc.Modal = true;
					fcc.Show();
					while (fcc.Visible)
						Application.RunIteration();
						
					GlobalData.server.Connect(Misc.GetConfigStringValue("Server"), 3000);
					if (!GlobalData.server.mainSocket.Connected)
					{
						GtkMessageBox.Show(this, Misc.GenTls(Translator.gsIlserverEirraggiungibile) );
					}
				}
			}
		}


		/// <summary>
		/// Connects with a 5000 ms timeout when a server is configured and offers a search if the
		/// connection fails. An empty setting forces the search. The result is true only when the
		/// socket is connected and a non-silent, pre-login handshake succeeds. The firstTime
		/// argument is not read.
		/// </summary>
		public bool TryToConnectToServer(bool firstTime)
		{
			if (Misc.GetConfigStringValue("Server") != "")
			{
				// 5000 msec timeout	
				GlobalData.server.Connect(Misc.GetConfigStringValue("Server"), 5000);
				
				if (!GlobalData.server.mainSocket.Connected)
				{
					MessageDialog newMessageBox = new MessageDialog(this, 
						DialogFlags.DestroyWithParent, MessageType.Question, 
						ButtonsType.YesNo, Misc.GenTls(Translator.gsIlserverEirraggiungibileVuoiprocedere));
					newMessageBox.Modal = true;
					WindowCloser wc = new WindowCloser(newMessageBox);
					GLib.Timeout.Add(10000, new GLib.TimeoutHandler(wc.CloseWindow));
					ResponseType risposta = (ResponseType)newMessageBox.Run();
					newMessageBox.Hide();
					if (risposta == ResponseType.Yes)
						RicercaServer();
				}
			}
			else
			{
				GtkMessageBox.Show(this, Misc.GenTls(Translator.gsQuestapostazionedeveessereconfigurata));
				RicercaServer();
			}
			
return ((GlobalData.server.mainSocket.Connected) && RichiestaHandShake(false, false));

		}

		public bool ConnettiAlServer()
		{
			// When the first attempt fails and LockWithoutServer is set, this keeps showing the
			// waiting window until a retry succeeds, and returns false if the user chooses not to
			// retry. Without that setting it returns the first result.
			bool retValue = TryToConnectToServer(true);

			while (!retValue && Misc.GetConfigBoolValue("LockWithoutServer"))
			{
				FrmServerWaiting fsw = new FrmServerWaiting();
				fsw.Modal = true;
				fsw.Show();
				while (fsw.Visible)
					Application.RunIteration();
				if (fsw.Retry)
					retValue = TryToConnectToServer(false);
				else
					return false;
			}
			return retValue;
		}
		
		// Creazione dello stato lato set client
		private void ResizeTaskBar()
		{
			// Does nothing while no user is logged in; otherwise it rebuilds the tray text.
			if (!GlobalData.logged)
				return;
			
			InitializeTrayArea();
		}
		
		/// <summary>
		/// Refreshes the tray fields and writes seven lines in a fixed order: session shown flag,
		/// navigation mode, start seconds, markup, user, consumed, remaining. Under Mono it then
		/// sends SIGUSR1 to the ectray process, if one is found. Any exception is printed to the
		/// console.
		/// </summary>
		public void UpdateFileTrayArea()
		{
			try
			{
				
				UpdateTrayArea();
				TextWriter writer = new StreamWriter(Misc.StartDir() + Misc.Slash() + "trayarea.txt");
				// The first line is true only for a logged-in session that is not in kiosk mode.
				writer.WriteLine((GlobalData.logged && !GlobalData.kioskMode).ToString());
				writer.WriteLine( GlobalData.modalitaDiNavigazione.ToString());
				// Seconds from 1970-01-01 to the local startTime; a start one minute and 40
				// seconds after that point gives 100. Before the first login, startTime is
				// DateTime's default, so the span is negative and Abs keeps the value non-negative
				// before the ulong cast.
				DateTime timezero = new DateTime(1970,1,1);
				TimeSpan ts = startTime - timezero;
				ulong seconds = (ulong)Convert.ToInt64((ulong)Math.Abs(ts.TotalSeconds));
				writer.WriteLine(seconds.ToString());
				writer.WriteLine(markupUtente );
				writer.WriteLine(laUtente.Trim());
				writer.WriteLine(laConsumato.Trim());
				writer.WriteLine(laResiduo.Trim());
				
				// The file is closed, and 100 ms pass, before the signal is sent, so the tray
				// process reads the finished file.
				writer.Close();
				Thread.Sleep(100);
				if (Misc.IsMono())
				{
					int pid = Misc.GetPIDByName("ectray");
					if (pid > 0)
						Syscall.kill(pid, Signum.SIGUSR1);
				}
			}
			catch (Exception exc)
			{
				System.Console.WriteLine(exc.ToString() + "\nUnable to write to  :" +  Misc.StartDir() + Misc.Slash() + "trayarea.txt");
			}
		}
		
		private void InitializeTrayArea()
		{
			
			// A kiosk station with nobody logged in gets empty tray fields. Otherwise the user
			// line is built from the login data. A prepaid ticket shows its code. For any other
			// user, a name shorter than 20 characters gets a "user :" prefix and a longer name is
			// shown bare.
			if (!GlobalData.logged && GlobalData.kioskMode)
			{
				laConsumato = "";
				laResiduo = "";
				laTempo = "";
				laUtente = "";
			}
			else
			{
				if (GlobalData.loginData.IntValue("UserType") == TipoUtente.BigliettoPrepagato)
					markupUtente = "<span color=" + '"' + "white" + '"' + ">" + Misc.UserTls(Translator.usBiglietto) + " : " +  GlobalData.loginData.StringValue("CodiceBiglietto") + "</span>";
				else
					markupUtente = "<span color=" + '"' + "white" + '"' + ">" + (NomeUtenteCorrente().Length < 20 ? (" " + Misc.UserTls(Translator.usUtente) + " : ") : "") + NomeUtenteCorrente() + "</span>";
				laUtente = markupUtente;
			}
			
			// The tray file is rewritten on every path.
			UpdateFileTrayArea();
		}

		/// <summary>
		/// The server's DefaultUser flag pre-fills the login and password boxes and shows the
		/// sample-user label. Without the flag, both boxes are cleared and the label is hidden.
		/// </summary>
		private void CheckDefaultUser()
		{
			if (GlobalData.serverData.BoolValue("DefaultUser"))
			{
				teLogin.Text = "demouser";
				tePassword.Text = "<password>";
				teDefaultUser.Visible =true;
			}
			else
			{
				teLogin.Text = "";
				tePassword.Text = "";
				teDefaultUser.Visible = false;
			}
		}
		
		// Imposta le opzioni grafiche della finestra di login a seconda dello stato di connesione
		// utente / anonimo
		public void ImpostaFinestra(bool loginInCorso)
		{
			// AppPaintable follows the logged flag.
			AppPaintable = GlobalData.logged;

			if (!GlobalData.logged)
			{
				// Logged out: the window is placed for a 455x320 layout, centred horizontally and
				// a quarter of the spare height down. On 1280x1024 that is (412, 176). The saved
				// wallpaper is also restored.
				Move((Screen.Width - 455) / 2 , (Screen.Height - 320) / 4);
				TypeHint = WindowTypeHint.Dialog;
				if (! Visible)
				    Visible = true;
				
				Misc.SetWallpaper(Misc.GetConfigStringValue("Wallpaper"), Misc.GetConfigStringValue("WallpaperOptions"));
						
			} else
			{
				// Logged in: under Mono the window is hidden. Pending events are flushed before
				// the type hint changes.
				if (Misc.IsMono())
				    Visible = false;
				
				while (Application.EventsPending())
					Application.RunIteration();
				
				TypeHint = WindowTypeHint.Splashscreen; 
				if (!Misc.IsMono())
					ResizeTaskBar();
				InitializeTrayArea();
			}
			
			
			// The tabs are rebuilt only when loginInCorso is false. InitializeTrayArea then runs
			// again, so a logged-in call writes the tray file twice.
			if (!loginInCorso)
				PrepareTabs();
			
			InitializeTrayArea();
		}
		

		private void PrepareTabs()
		{
			// The notebook is hidden while a user is logged in. Before any successful handshake,
			// serverData holds no text, so only the registration button is hidden.
			tnMain.Page = 0;
			tnMain.Visible = !GlobalData.logged;
			if (GlobalData.serverData.textData != "")
			{
				lbPageUtentePassword.Text = Misc.GenTls(Translator.gsUtenti);
				lbPageBigliettiPrepagati.Text = Misc.GenTls(Translator.geBigliettiPrepagati);
				tsUtentiRegistrati.Visible = GlobalData.serverData.BoolValue("ConsentiLoginPassword");
				tsBigliettoPrepagato.Visible = GlobalData.serverData.BoolValue("ConsentiBigliettiPrepagati");
				// The smart card page appears only when both other pages are disabled. The first
				// visible page of 0, 1 and 2 is selected, and LoginClick depends on these indexes.
				tsSmartCard.Visible = !(tsUtentiRegistrati.Visible || tsBigliettoPrepagato.Visible);
				if (tsUtentiRegistrati.Visible)
					tnMain.Page = 0;
				else if (tsBigliettoPrepagato.Visible)
					tnMain.Page = 1;
				else
					tnMain.Page = 2;
				
				btRegistrazione.Visible = GlobalData.serverData.BoolValue("AutenticazioneSMS");
				UpdateWorkstationStatus();
			}
			else
				btRegistrazione.Visible = false;

			lbSeNonPossiediIDati.Visible = btRegistrazione.Visible;
		}
		
		// Controllo del credito in esaurimento
		private void CheckCreaditoInEsaurimento()
		{
			// When the credit is low, the warning is shown once, and only if the server asks for
			// it. When the credit is not low, the window is hidden and the one-shot flag is
			// re-armed.
			if (GlobalData.creditData.BoolValue("CreditoInEsaurimento"))
			{
				if (!avvisatoCreditoInEsaurimento)
					if (GlobalData.serverData.BoolValue("AvvisaCreditoInEsaurimento"))
					{
						ShowBallonWin();
						avvisatoCreditoInEsaurimento = true;
					}
			}
			else
			{
				if (ballonWin != null)
				{
					ballonWin.Hide();
					ballonWin = null;
				} 
				
				avvisatoCreditoInEsaurimento=false;
			}
		}
		
		/// <summary>
		/// Splits seconds into days, hours, minutes and seconds. 3661 gives "01:01:01", and 90061
		/// gives 1 day plus 3661 seconds, which is "1:01:01:01". The day part appears only when it
		/// is non-zero.
		/// </summary>
		private string SecToTime(long sec)
		{
			long days = sec / 86400;
			sec -= days * 86400;
			long hours = sec / 3600 ;
			sec -= hours * 3600;
			long min = sec / 60;
			sec -= min * 60;
			string retValue = hours.ToString("D2") + ":" + min.ToString("D2") + ":" + sec.ToString("D2");
			if (days == 0)
				return retValue;
			else
				return days.ToString() + ":" + retValue;
		}
		
		// Aggiornamento della barra degli stati
		private void UpdateTrayArea()
		{
			// Free navigation shows only the labelled elapsed time. The other modes set laTempo
			// and then fill the consumed and remaining fields from creditData. Only the traffic,
			// time and prepaid cases run the low-credit check.
			if (GlobalData.modalitaDiNavigazione != ModalitaDiNavigazione.Gratuita)
			{
				laTempo = Misc.TimeSpanToStr(DateTime.Now.Subtract(startTime));
				switch ( GlobalData.modalitaDiNavigazione )
				{
					case ModalitaDiNavigazione.Traffico:// Dati Trasmessi
						laConsumato = Misc.Kb2Str(GlobalData.creditData.IntValue("TrafficoGenerato")) + " ";
						laResiduo = Misc.Kb2Str(GlobalData.creditData.IntValue("AvailableKb"));
						// A remaining-traffic string shorter than 8 characters gets a trailing
						// space.
						if (laResiduo.Length < 8)
							laResiduo = laResiduo + " " ;
						CheckCreaditoInEsaurimento();
						break;
					
					case ModalitaDiNavigazione.ATempo:
						DateTime tempoDisponibile = Misc.MyDecodeTime(GlobalData.creditData.StringValue("TempoDisponibileIniziale"));
						// When the elapsed time already exceeds the available time, the remaining
						// time shows zero.
						if (tempoDisponibile.Subtract((DateTime.Now.Subtract(startTime))).Ticks >= 0)
						{
							// Remaining ticks are the decoded available time's ticks, minus a
							// fixed tick offset, minus the ticks elapsed since startTime. A
							// non-negative result is turned into whole seconds for SecToTime.
							long residuo = tempoDisponibile.Ticks - 599264352000000000 - (DateTime.Now.Ticks - startTime.Ticks);
							if (residuo >= 0)
							{
								residuo /= TimeSpan.TicksPerSecond;
								laResiduo = SecToTime(residuo);
							}
							else
								laResiduo = "00:00:00";
						}
						else
						{
							laResiduo = "00:00:00";
						}
						CheckCreaditoInEsaurimento();
						break;
					
					case ModalitaDiNavigazione.Flat:
						DateTime scadenza = Misc.MyDecodeDate(GlobalData.creditData.StringValue("Scadenza"));
						laResiduo = scadenza.ToShortDateString();
						break;
					
					default:
						laConsumato = Misc.CurrencyString() + " " + GlobalData.creditData.StringValue("Cost") + " ";
						// Credit-based and other modes show the session cost. Prepaid mode also
						// shows the remaining time or the current credit, depending on
						// VisualizzaTempoResiduo.
						if (GlobalData.modalitaDiNavigazione == ModalitaDiNavigazione.PrePagata)
						{
							if (GlobalData.creditData.BoolValue("VisualizzaTempoResiduo"))
							{
								DateTime creditoResiduo = Misc.MyDecodeTime(GlobalData.creditData.StringValue("TempoResiduo"));
								laResiduo = creditoResiduo.ToShortTimeString() + " ";
							}
							else
								laResiduo = Misc.CurrencyString() + " " + GlobalData.creditData.StringValue("CreditoCorrente") + " ";
							
							// When the credit string has 8 or more characters, the padding spaces
							// are trimmed.
							if (GlobalData.creditData.StringValue("CreditoCorrente").Length >= 8)
							    laResiduo = laResiduo.Trim();
							
							CheckCreaditoInEsaurimento();
						}
						break;
				}
			}
			else
				laTempo = Misc.UserTls(Translator.usTempo) + " : " + Misc.TimeSpanToStr(DateTime.Now.Subtract(startTime));
		}
		
		private void TermsOfUseDialog()
		{
			// The accepted flag is cleared before the check. The form runs only when the login
			// data requires acceptance and the station is not a kiosk. "§§" markers become CRLF,
			// and a nested loop waits until the form hides. DoLogin reads the flag afterwards.
			GlobalData.termsOfUseAccepted = false;
			
			// If the accepting is forced and the workstation is not in kiosk mode, then show the message
			if (GlobalData.loginData.BoolValue("MustAcceptTermsOfUse") && !GlobalData.kioskMode)
			{
				string testo = GlobalData.loginData.StringValue("HtmlTermsOfUse");
				testo = testo.Replace("§§", "\r\n");
				
				
				GtkFrmTermsOfUse frmTermsOfUse = new GtkFrmTermsOfUse();
	            frmTermsOfUse.webview.LoadHtmlString(testo, "");
				
				frmTermsOfUse.Present();
				while (frmTermsOfUse.Visible)
					Application.RunIteration();
			}
		}

		private void ImpostaAvvisoUtente()
		{

			// BgAvviso
			string testo = GlobalData.loginData.StringValue("HtmlBGAvviso");
			// A non-empty background notice opens as a splash-type window. Pending events are
			// flushed so it is drawn, and Capture is scheduled 200 ms later.
			testo = testo.Replace("§§", "\r\n");
			
			
			if (testo != "")
			{
				// Avviso Utente
				GtkFrmVisualizzaAvvisiUtente frmVisualizzaAvvisiUtente = new GtkFrmVisualizzaAvvisiUtente();
				frmVisualizzaAvvisiUtente.TypeHint = Gdk.WindowTypeHint.Splashscreen;
				frmVisualizzaAvvisiUtente.SetData(testo,0,0,true);
				frmVisualizzaAvvisiUtente.Show();

				while (Application.EventsPending())
					Application.RunIteration();
				GLib.Timeout.Add(200, new GLib.TimeoutHandler(frmVisualizzaAvvisiUtente.Capture));
			}
			
			// Avviso
			
			testo = GlobalData.loginData.StringValue("HtmlAvviso");
			testo = testo.Replace("§§", "\r\n");
			
			// The second notice is skipped in kiosk mode. Any earlier notice window is destroyed
			// and replaced, then sized and set to full screen from the login data.
			if (!GlobalData.kioskMode)
				if (testo != "")
			{
				// Avviso Utente
				if (GlobalData.frmAvvisoUtente == null)
					GlobalData.frmAvvisoUtente = new GtkFrmVisualizzaAvvisiUtente();
				else
				{
					GlobalData.frmAvvisoUtente.Destroy();
					GlobalData.frmAvvisoUtente = new GtkFrmVisualizzaAvvisiUtente();
				}
				GlobalData.frmAvvisoUtente.SetData(testo,
				                             GlobalData.loginData.IntValue("LargAvviso"),
				                             GlobalData.loginData.IntValue("altAvviso"),
				                             GlobalData.loginData.BoolValue("FSAvviso"));
				GlobalData.frmAvvisoUtente.Present();
			}
		}

		// A login good
		private void DoLogin()
		{
			// Resets the session counters and stores the sentinel that forces an immediate credit
			// request. It clears the entries, then applies the mode and language from the login
			// data.
			richiesteFallite = 0;
			avvisatoCreditoInEsaurimento = false;
			ballonWin = null;
			lastCreditRequest = DateTime.Parse("01/01/2000");
			
			teLogin.Text = "";
			tePassword.Text = "";
			avvisatoCreditoInEsaurimento = false;
			GlobalData.startSceltaCancellazioneDriveUtente = GlobalData.loginData.StringValue("ClearChoiceDriveUser");
			GlobalData.modalitaDiNavigazione = GlobalData.loginData.IntValue("NavigationMode");
			
			// Setup dei ranguaggi
			GlobalData.translator.SetUserLanguage(GlobalData.loginData.IntValue("Language"));
			
			// Preparazione della finestra di login
			GlobalData.logged = true;
			// GlobalData.logged is already true at this point, which makes ImpostaFinestra switch
			// to the logged-in layout. creditData is emptied so the previous session's credit is
			// not shown.
			startTime = DateTime.Now;
			GlobalData.creditData.textData = "";
			ImpostaFinestra(false);
			GlobalData.clientLogger.StartLogging();
			sniffScreenSaver?.Enable(true);
			// mmCreator is cleared so that an early logout over the terms of use does not refresh
			// the previous session's menu.
			mmCreator = null;
			if (!GlobalData.kioskMode)
			{
			
			// Check to see if we need to display term of used
			TermsOfUseDialog();
			// If acceptance is required and was not given, the session ends before the menu, user
			// drive, cleaner and notices are set up.
			if (GlobalData.loginData.BoolValue("MustAcceptTermsOfUse") && !GlobalData.termsOfUseAccepted)
			{
				btLogout_Click(null, null);
				 return;
				
			}
			}
			
			// Loads the program list, then writes the menu data, before the user drive and the
			// browser preferences are prepared.
			mmCreator = new MainMenu();
			mmCreator.CaricaListaProgrammi();
			mmCreator.UpdateFileMenuData();
			
			// Creazione dell'unità sul desktop dell'utente
			userDrive.Create();
			Firefox.WriteFirefoxPreferences();
		
			cleaner.Start();
			
			// Attiva l'immagine del desktop dell'utente loggato
			Misc.SetDesktop(GlobalData.loginData.BoolValue("EnableDesktop"));
			
			// Controlla se c'è un'immagine di sfondo da visualizzare durante la connessione
			// e visualizza l'avviso per l'utente
			ImpostaAvvisoUtente();

			
			if (Misc.GetConfigBoolValue("UsaGettoniera"))
			{
				GlobalData.gettoniera.StartAcceptingCoins();
			}
		}
		
		// Force logout
		public void ChiudiSessione(string msg)
		{
			// Ends the session locally without calling the server's Logout. It then refreshes the
			// status label and shows msg only when msg is non-empty.
			DoLogout();
			UpdateWorkstationStatus();
			HasFocus = true;
			if (msg != "")
				GtkMessageBox.Show(this, msg);
		}
		
		// Forza Login dell'utente
		public void ForceLogin(VariablesData ld)
		{
			// Asks the server to force a login with the fields from ld. On an error it returns to
			// the first page with the password box focused. The login data is replaced and DoLogin
			// runs only after a post-login handshake succeeds.
			VariablesData fl = new VariablesData();
			fl.textData = GlobalData.server.ForceLogin(ld.IntValue("IDUser"), ld.StringValue("login"), ld.StringValue("password"), ld.StringValue("name"), ld.StringValue("lastName"), ld.IntValue("IDWorkstation"), ld.IntValue("IDManager"), ld.BoolValue("UseSmartCard"));
			if (fl.StringValue("ErrorMsg") != "")
			{
				tnMain.CurrentPage = 0;
				tePassword.HasFocus = true;
				return;
			}
			
			if (RichiestaHandShake(false, true))
			{ 
				GlobalData.loginData.textData = fl.textData;
				DoLogin();
			}

		}

		// Exec dei Logout per ogni programma
		public void ExecLogout()
		{
			// Walks the applications 1..AppCount through the keys "App{i}.…" and runs the logout
			// action of each one flagged ExecLogout. When AppCount is 0, nothing runs.
			for (int i = 1; i <= GlobalData.loginData.IntValue("AppCount"); i++)
				if (GlobalData.loginData.BoolValue("App" + i + ".ExecLogout"))
				{
					AppMenuItem ami = new AppMenuItem();
					ami.exename = GlobalData.loginData.StringValue("App" + i + ".ExeName");
					ami.parameter = GlobalData.loginData.StringValue("App" + i + ".Parameters");
					ami.workDir = GlobalData.loginData.StringValue("App" + i + ".Workdir");
					ami.IDApplication = GlobalData.loginData.IntValue("App" +i.ToString() + ".IDApplication");
					MainMenu.ExecMenuItemApplication(ami, ModalitaDiEsecuzione.Logout);
				}
		}

		public void KillPermittedApplications()
		{
			// Under Mono, each application not flagged ExecLogout is killed by its executable file
			// name. The two explicit killall calls run on every platform.
			if (Misc.IsMono())
			{
				for (int i = 1; i <= GlobalData.loginData.IntValue("AppCount"); i++)
					if (!GlobalData.loginData.BoolValue("App" + i.ToString() + ".ExecLogout"))
						Misc.RunCommand("killall", System.IO.Path.GetFileName(GlobalData.loginData.StringValue("App" + i + ".ExeName")), false);
			}
			
			// Required explicit kill here
			Misc.RunCommand("killall", "soffice.bin", false);
			Misc.RunCommand("killall", "firefox-bin", false);
		}

		// Logout richiesto dall'utente o indotto
		public void DoLogout()
		{
			// Logging stops and logged becomes false before applications are killed and before
			// ImpostaFinestra, which then builds the logged-out layout. No server call is made
			// here; btLogout_Click does that first.
			GlobalData.clientLogger.StopLogging();
			GlobalData.logged = false;
			
			
			KillPermittedApplications();

			ExecLogout();
			if (Misc.GetConfigBoolValue("UsaGettoniera"))
			{
				GlobalData.gettoniera.StopAcceptingCoins();
			}
			if (ballonWin != null)
			{
				ballonWin.Hide();
				ballonWin = null;
			}
			if (GlobalData.frmFileManager != null)
				GlobalData.frmFileManager.Hide();
			
			if (GlobalData.frmChat != null)
				GlobalData.frmChat.Hide();
			
			if (GlobalData.frmAvvisoUtente != null)
				GlobalData.frmAvvisoUtente.Hide();
			
				// The screensaver sniffer is disabled for the logged-out state.
				sniffScreenSaver?.Enable(false);

			richiesteFallite = 0;
			ImpostaFinestra(false);
			CheckDefaultUser();
			
			// Restart Browser
			if (mmCreator != null)
			    mmCreator.UpdateFileMenuData();

			// The cleaner runs last, after the windows are hidden and the menu data is rewritten.
			cleaner.ClearAll();
		}

		// Invio del saluto al server e richiesta del tipo di postazione
		public bool RichiestaHandShake(bool silent, bool postLogin)
		{
			// The previous server data is kept so that a failed handshake can restore it. Success
			// needs no error message and a non-zero operator count. It also sets kiosk mode and
			// sends an alive message. With silent set, the dialogs are suppressed.
			string oldValue = GlobalData.serverData.textData;

			// Chiamata su server
			GlobalData.serverData.textData = GlobalData.server.HandShake(postLogin);
			bool retValue = false;
			if (GlobalData.serverData.StringValue("ErrorMsg") == "")
			{
				if (GlobalData.serverData.StringValue("OperatoriCount") == "0")
				{
					if (! silent)
						GtkMessageBox.Show(this, Misc.GenTls(Translator.gsNonCisonoOperatoriAbilitati));
					retValue = false;
				}
				else
				{
				   GlobalData.kioskMode = GlobalData.serverData.BoolValue("Kiosk");
				   retValue = true;
				}
			}
			else
			{
				if (! silent)
				    GtkMessageBox.Show(this, GlobalData.serverData.StringValue("ErrorMsg"));
				retValue = false;
				// When the server reports a minimum required version, xdg-open is launched with a
				// fixed web address.
				if (GlobalData.serverData.StringValue("MinVersionRequired") != "")
				{
                    System.Diagnostics.Process.Start("xdg-open", "http://www.vendor-downloads.example/Eng/Download.asp");
				}
			}
			
			
			// On failure the old server data is put back, so PrepareTabs and
			// UpdateWorkstationStatus keep working from the last good reply.
			if (retValue)
			    GlobalData.server.SendImAlive();
			else
				GlobalData.serverData.textData = oldValue;
				
			return retValue;
		}

//		Click su login Login button
		private void LoginClick()
		{
			// A post-login handshake comes first. Page 0 sends the username and password; any
			// other page sends the ticket code with an empty password. Logged means no error
			// message and an IDUser greater than 0.
			if (RichiestaHandShake(false, true))
			{
				if (tnMain.Page == 0)
					GlobalData.loginData.textData = GlobalData.server.Login(teLogin.Text, tePassword.Text, false);
				else
					// Codice del biglietto prepagato
					GlobalData.loginData.textData = GlobalData.server.Login(teCodiceBiglietto.Text, "", false);

				GlobalData.logged = GlobalData.loginData.StringValue("ErrorMsg") == "" && GlobalData.loginData.IntValue("IDUser") > 0;
				if (GlobalData.logged)
				    DoLogin();
				else
					GtkMessageBox.Show(this, GlobalData.loginData.StringValue("ErrorMsg"));
			}
		}

		/// <summary>
		/// Ignored while someone is logged in. The server login is attempted even for an empty
		/// IDUser, whose reply is then reported as an unrecognised card.
		/// </summary>
		public void SmartCardInserted(string IDUser, string nome, string cognome)
		{
			// Because the Smart Card driver does not check
			// if the user is logged-in 
			if (GlobalData.logged)
				return;
			
			if (!RichiestaHandShake(false, true))
				return;
			 
			GlobalData.loginData.textData = GlobalData.server.LoginSmartCard(IDUser, nome, cognome);
			if (IDUser != "")
			{
				GlobalData.logged = GlobalData.loginData.StringValue("ErrorMsg") == "" && GlobalData.loginData.IntValue("IDUser") > 0;
				if (GlobalData.logged)
				    DoLogin();
				else
					GtkMessageBox.Show(this, GlobalData.loginData.StringValue("ErrorMsg"));
			}
			else
				GtkMessageBox.Show(this , Misc.GenTls(Translator.gsSmartCardnonriconosciuta));
		}
		
		/// <summary>
		/// Removing the card logs the session out.
		/// </summary>
		public void SmartCardRemoved()
		{
			if (GlobalData.logged)
				btLogout_Click(this, null);
		}
		
		
		// Richiesta dello stato del credito
		private void RichiestaCredito()
		{
			// Runs only while logged in. A reply with an error, or with Connesso false, counts as
			// a failure and empties creditData, until the 21st consecutive failure forces a
			// logout. Either way, the time of the request is stored and the tray file is
			// rewritten.
			if (GlobalData.logged)
			{
				GlobalData.creditData.textData = GlobalData.server.RequestInfoCredit(GlobalData.loginData.IntValue("IDUser"));
				if (GlobalData.creditData.StringValue("ErrorMsg") != "" || (!GlobalData.creditData.BoolValue("Connesso")))
				{
					richiesteFallite++;
					
					if (richiesteFallite > 20)
						btLogout_Click(this, null);
					else
						GlobalData.creditData.textData = "";
						
				}
				else
					richiesteFallite = 0;
				
				lastCreditRequest = DateTime.Now;
				UpdateFileTrayArea();
			}
		}
		
		protected virtual void btLogin_Click (object sender, System.EventArgs e)
		{
			// The button is disabled and the pending redraw is flushed before the blocking server
			// calls. The finally block re-enables it even if the login throws.
			btLogin.Sensitive =false;
			while (Application.EventsPending())
				Application.RunIteration();
			try
			{
				LoginClick();
			} finally {
			
				btLogin.Sensitive =true;
			}
		}
		
		/// <summary>
		/// Does nothing unless a user is logged in. Logging stops and the user drive is cleared
		/// before the server logout. On a server error, the local logout still runs and the error
		/// is then shown.
		/// </summary>
		public virtual void btLogout_Click (object sender, System.EventArgs e)
		{
			//Rapporto conclusivo
			VariablesData vd = new VariablesData();
			
			if (GlobalData.logged)
			{
				GlobalData.clientLogger.StopLogging();
				userDrive.Clear();
				vd.textData = GlobalData.server.Logout(GlobalData.loginData.IntValue("IDUser"));
				if (vd.StringValue("ErrorMsg") != "")
				{
					DoLogout();
					GtkMessageBox.Show(this, vd.StringValue("ErrorMsg") );
					return;
				}
				
				
				DoLogout();

				// Otherwise the workstation will retrieve a different info
				GlobalData.serverData.UpdateValue("InfoFlags", vd.StringValue("InfoFlags"));
				// To avoid further calls
				UpdateWorkstationStatus();
				if (!GlobalData.kioskMode)
				{
				    while (Application.EventsPending())
					       Application.RunIteration();
					FrmLogoutPopup frmLogoutPopup = new FrmLogoutPopup( vd.StringValue("PostLogoutInfo"));
					frmLogoutPopup.Modal = true;
					frmLogoutPopup.Present();
					while (frmLogoutPopup.Visible)
					    Application.RunIteration();
				}
			}
		}
		
		public void CheckKiosk()
		{
			// Only in kiosk mode: the server supplies the kiosk user. An error closes the client
			// with the same sequence OnDeleteEvent uses. Otherwise a post-login handshake leads to
			// DoLogin.
			if (GlobalData.kioskMode)
			{
				GlobalData.loginData.textData = GlobalData.server.RichiestaLoginKioskUser();
				if (GlobalData.loginData.StringValue("ErrorMsg") != "")
				{
					GtkMessageBox.Show(this, GlobalData.loginData.StringValue("ErrorMsg"));
						GlobalData.server.ExplorerClientClosed();
						Thread.Sleep(300);
						GlobalData.server.mainSocket.Disconnect(false);
						Application.Quit ();
				}
				else
				{
					if (RichiestaHandShake(false, true))
			        { 
				        DoLogin();
			        }
				}
			}
		}
		
		
		    

		protected virtual void OnShown (object sender, System.EventArgs e)
		{
			// Each show rebuilds the logged-out layout and the default-user fields. The kiosk
			// login runs only on the first show.
			ImpostaFinestra(false);
			CheckDefaultUser();
			teLogin.HasFocus = true;
			
			if (firstTimeShown)
				CheckKiosk();
			firstTimeShown = false;
		}

		/// <summary>
		/// Swaps the splash for this window. Returning false keeps a GLib timeout that calls it
		/// from running again.
		/// </summary>
		public bool HideSplash()
		{
			frmIntro.Hide();
			Show();
			return false;
		}

		/// <summary>
		/// Every 1000 ms the session and tray are updated; every 500 ms the tray signals are
		/// checked. Both handlers return true, so both timers keep running.
		/// </summary>
		private void StartClock()
		{
			GLib.Timeout.Add(1000, new GLib.TimeoutHandler(timerAggiorna_Tick));
			GLib.Timeout.Add(500, new GLib.TimeoutHandler(timerCheckSignals_Tick));
		}

		// Gestione dei segnali inviati dalla tray area
		private bool timerCheckSignals_Tick()
		{
			// Skipped off Mono or while disconnected. SIGUSR1 logs out. SIGUSR2 reads an integer
			// command from the first line of menucmd.txt and passes it to the menu. Each signal's
			// count is reset afterwards, so a signal is handled once per tick, however many
			// arrived.
			if (!Misc.IsMono())
				return true;

			if (!GlobalData.server.mainSocket.Connected)
				return true;

			if (signalTray.Count > 0)
			{
				btLogout_Click(null, null);
				signalTray.Reset();
			}

			if (signalMenu.Count > 0)
			{
				try
				{
					TextReader reader = new StreamReader(Misc.StartDir() + Misc.Slash() + "menucmd.txt");
					string comando = reader.ReadLine();
					reader.Close();
					mmCreator.ExecAppletCommand(int.Parse(comando));
				}
				catch (Exception exc)
				{
					System.Console.WriteLine(exc.ToString());
				}
				signalMenu.Reset();
			}
			return true;
		}

		private bool timerAggiorna_Tick()
		{
			// Nothing happens while the socket is disconnected.
			if (!GlobalData.server.mainSocket.Connected)
				return true;

			int intervalloRichiestaCredito = 15;
			if (GlobalData.logged)
			{
				// This uses the Seconds component of the elapsed span, which runs from 0 to 59. A
				// request fires when that component reaches 15 or more, or when lastCreditRequest
				// still holds DoLogin's sentinel. The tray fields are then recomputed.
				int secondi = DateTime.Now.Subtract(lastCreditRequest).Seconds;
				if (secondi >= intervalloRichiestaCredito || lastCreditRequest == DateTime.Parse("01/01/2000"))
					RichiestaCredito();
				UpdateTrayArea();
			}
			else if (DateTime.Now.Subtract(lastIamALiveSent).Seconds >= 25)
				lastIamALiveSent = DateTime.Now;

			return true;
		}

		private void tePasswordEventAfter(object sender, WidgetEventAfterArgs args)
		{
			// Pressing Return in the password box or the ticket box triggers the same login as the
			// button.
			if (args.Event.Type == EventType.KeyPress && ((EventKey)args.Event).Key == Gdk.Key.Return)
				btLogin_Click(sender, null);
		}

		protected virtual void btConfig_Click(object sender, System.EventArgs e)
		{
			// Operator verification is required before the client configuration opens. The
			// configuration form is shown without waiting for it to close.
			FrmVeriricaOperatore fvo = new FrmVeriricaOperatore();
			fvo.configMode = true;
			fvo.Modal = true;
			fvo.Present();
			while (fvo.Visible)
				if (Application.EventsPending())
					Application.RunIteration();

			if (fvo.verified)
			{
				FrmClientConfig fcc = new FrmClientConfig();
				fcc.Modal = true;
				fcc.Show();
			}
		}

		protected virtual void btRegistrazione_Click(object sender, System.EventArgs e)
		{
			// Opens the registration form modally without waiting for it to close.
			FrmRegistrazioneSMS frmRegistrazione = new FrmRegistrazioneSMS();
			frmRegistrazione.Modal = true;
			frmRegistrazione.Show();
		}

		// Aggiorna l'etichetta e il colore dello stato della postazione
		public void UpdateWorkstationStatus()
		{
			// Reads InfoFlags as a bitmask. Awaiting payment takes precedence over maintenance,
			// and with neither bit set the station shows as free in green. The colour is applied
			// to the event box behind the label.
			Gdk.Color colore;
			if ((GlobalData.serverData.IntValue("InfoFlags") & StatoPostazione.InAttesaDiSaldo) != 0)
			{
				lbStatoPostazione.LabelProp = Misc.GenTls(Translator.gsPostazioneInAttesaDiSaldo);
				colore = new Gdk.Color(254, 159, 114);
			}
			else if ((GlobalData.serverData.IntValue("InfoFlags") & StatoPostazione.InManutenzione) != 0)
			{
				lbStatoPostazione.LabelProp = Misc.GenTls(Translator.gsPostazioneinManutenzione);
				colore = new Gdk.Color();
				Gdk.Color.Parse("yellow", ref colore);
			}
			else
			{
				lbStatoPostazione.LabelProp = Misc.GenTls(Translator.gsPostazioneLibera);
				colore = new Gdk.Color(0, 255, 0);
			}
			eventboxStatoPostazione.ModifyBg(StateType.Normal, colore);
		}

		// Disegna la doppia cornice attorno allo stato della postazione
		protected virtual void OnEventboxStatoPostazioneExposeEvent(object o, ExposeEventArgs args)
		{
			// Draws two 2 px black frames, inset by 1 px and 4 px, inside the event box's
			// allocation. A 200x40 box gets rectangles 1,1,198,38 and 4,4,192,32. The surface and
			// the context are disposed after the stroke.
			EventBox eventBox = (EventBox)o;
			Cairo.Context cr = Gdk.CairoHelper.Create(eventBox.GdkWindow);
			int width = eventBox.Allocation.Width;
			int height = eventBox.Allocation.Height;

			cr.Color = new Cairo.Color(0, 0, 0);
			cr.LineWidth = 2;
			cr.Rectangle(1, 1, width - 2, height - 2);
			cr.Rectangle(4, 4, width - 8, height - 8);
			cr.Stroke();

			cr.Target.Dispose();
			cr.Dispose();
		}
		
		// Variabili utilizzate dal programma
		// Modalità di navigazione
		// 1 Credito
		// 2 Dati
		// 3 A scadenza
		// 4 Abbonamento Flat
		// 5 Tutto illimitato
		
	}
	
}
