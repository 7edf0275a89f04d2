using System;
using System.IO.Ports;
using System.Threading;

namespace ExplorerClientApplication
{
	// Gettoniera su porta seriale, protocollo a righe: TEST -> OK, ENABLE, DISABLE; dalla gettoniera COIN <importo>
	class Gettoniera
	{
		private SerialPort porta;
		/// <summary>
		/// volatile because the reader thread reads it while the UI thread sets it.
		/// </summary>
		private volatile bool accepting = false;
		private AutoResetEvent rispostaTest = new AutoResetEvent(false);

		public string PortName(int i)
		{
			// Indexes 0-9 map to USB adapters and 10-19 to native ports. For example, 3 gives
			// /dev/ttyUSB3 and 12 gives /dev/ttyS2.
			return i < 10 ? "/dev/ttyUSB" + i : "/dev/ttyS" + (i - 10);
		}

		private SerialPort Apri(string portName)
		{
			SerialPort sp = new SerialPort(portName, 9600);
			sp.NewLine = "\n";
			sp.ReadTimeout = 1000;
			sp.Open();
			return sp;
		}

		public bool TestPort(string portName)
		{
			// A port this object already holds open is not reopened. TEST goes through it, and the
			// reader thread signals the OK line.
			if (porta != null && porta.PortName == portName)
			{
				// Clears an OK left over from an earlier test.
				rispostaTest.Reset();
				Invia("TEST");
				return rispostaTest.WaitOne(1000);
			}
			try
			{
				SerialPort sp = Apri(portName);
				try
				{
					sp.WriteLine("TEST");
					// No answer within ReadTimeout (1 s) throws, and the catch turns that into
					// false.
					return sp.ReadLine().Trim() == "OK";
				}
				finally
				{
					sp.Close();
				}
			}
			catch
			{
				return false;
			}
		}

		public int ScanPorts()
		{
			// Returns the first of the 20 indexes that answers OK, or -1 if none does.
			for (int i = 0; i < 20; i++)
				if (TestPort(PortName(i)))
					return i;
			return -1;
		}

		public void Inizializza(int portIndex, bool accepting)
		{
			try
			{
				porta = Apri(PortName(portIndex));
			}
			catch (Exception exc)
			{
				System.Console.WriteLine("Gettoniera " + PortName(portIndex) + " : " + exc.Message);
				// porta stays null, so later Invia calls do nothing.
				return;
			}
			Thread reader = new Thread(Leggi);
			reader.IsBackground = true;
			reader.Start();
			if (accepting)
				StartAcceptingCoins();
			else
				StopAcceptingCoins();
		}

		public void StartAcceptingCoins()
		{
			accepting = true;
			Invia("ENABLE");
		}

		public void StopAcceptingCoins()
		{
			accepting = false;
			Invia("DISABLE");
		}

		private void Invia(string messaggio)
		{
			if (porta != null)
				porta.WriteLine(messaggio);
		}

		private void Leggi()
		{
			while (true)
			{
				string riga;
				try
				{
					riga = porta.ReadLine().Trim();
				}
				catch (TimeoutException)
				{
					// Timeouts only mean the line was quiet, so the loop keeps polling. Any other
					// error ends the thread.
					continue;
				}
				catch (Exception exc)
				{
					System.Console.WriteLine("Gettoniera : " + exc.Message);
					return;
				}
				if (riga == "OK")
					rispostaTest.Set();
				else if (riga.StartsWith("COIN ") && accepting)
				{
					string importo = riga.Substring(5).Trim();
					// Accredita shows dialogs and updates forms, so it runs on the GTK main
					// thread.
					Gtk.Application.Invoke(delegate { Accredita(importo); });
				}
			}
		}

		private void Accredita(string importo)
		{
			VariablesData vd = new VariablesData();
			vd.textData = GlobalData.server.RichiestaAccreditoGettoniera(importo, GlobalData.loginData.IntValue("IDUser"));
			if (vd.StringValue("ErrorMsg") != "")
			{
				GtkMessageBox.Show(GlobalData.frmBrowserLogin, vd.StringValue("ErrorMsg"));
				return;
			}
			// The server reply replaces the credit data only when ErrorMsg is empty.
			GlobalData.creditData.textData = vd.textData;
			GlobalData.frmBrowserLogin.UpdateFileTrayArea();
		}
	}
}
