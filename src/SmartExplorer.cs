/*
 * Watches the first PC/SC smart card reader and turns card insertion and removal into calls on the
 * login form. StartListening opens the context, picks the reader and then blocks in a
 * status-change loop until the reader fails. Errors are stored in lastError rather than thrown. On
 * insertion ReadUserData uses the shared context and reader name to fetch identity fields, and
 * results reach the form through Gtk.Application.Invoke on the GTK main loop.
 */
using System;
using System.IO.Ports;
using PCSClite;
using Gtk;

namespace ExplorerClientApplication
	{
	class SmartExplorer
		{
		public string mainReader;
		public string lastError;
		/// <summary>
		/// Set only by StartListening; ReadUserData needs both it and mainReader already in place.
		/// </summary>
		SCContext	hContext;
		
		public SmartExplorer()
			{
			lastError = "";
			}
	
		public void StartListening()
			{
			try
			{
			hContext = new SCContext();
            SCErrCode rc;
			rc = hContext.Establish(SCScope.System);
            if (rc == SCErrCode.Success)
                {
				string[] readers = SCReader.GetReaders(hContext);
				
                if (readers != null && readers.Length > 0)
                    {
					mainReader = readers[0];
					
					// Point to be monitored
					SCReaderState[] rdrStates = new SCReaderState[1];
                	rdrStates[0] = new SCReaderState();
                	rdrStates[0].ReaderName = mainReader;
                	rdrStates[0].CurrentState = SCRState.Changed | SCRState.Empty | SCRState.InUse;
					while (true)
						{
						// A timeout of uint.MaxValue waits without limit, so the loop only
						// advances on a reader state change or a failure.
						rc = SCReader.GetStatusChange(hContext, uint.MaxValue, rdrStates);
						if (rc != SCErrCode.Success)
							{
							lastError = "The smart card reader is no longer available ! ";
							break;
							}
						// Update the status structure
						rdrStates[0].CurrentState = rdrStates[0].EventState;

						// smart card removed
						if ((rdrStates[0].CurrentState & SCRState.Empty) == SCRState.Empty)
							{
							// Empty is tested before Present, so a state carrying both flags
							// counts as a removal.
							SmartCardRemoved();
							}
						 // smart card inserted
						else if ((rdrStates[0].CurrentState & SCRState.Present) == SCRState.Present)
							{
							
							// una carta che risponde in modo inatteso non ferma l'ascolto
							try
								{
								SmartCardInserted();
								}
							catch
								{
								lastError = "Error reading smart card !";
								}
							}
						}
					}
				else
					{
					lastError = "Ther's no smart card reader insalled ! ";
					}
				}
			else
				{
				lastError = "Could not create a communication context to the PC/SC Resource Manager ! ";
				
				}
			}
			catch
				{
				lastError = "Smart card reader are disabled on windows ! ";
				}
			}

			public void SmartCardInserted()
				{
				string id = "";
				string nome = "";
				string cognome = "";
				// On failure no UI call is made; exceptions from the reader propagate to the catch
				// around SmartCardInserted in StartListening.
				if (ReadUserData(ref id,ref nome,ref cognome))
				{
				// Make sure we have access to the global UI thread
				Gtk.Application.Invoke(delegate {
					GlobalData.frmBrowserLogin.SmartCardInserted(id,nome,cognome);
				});
				}
				else
					{
					lastError = "Error reading smart card !";

					}
				}

			public void SmartCardRemoved()
				{
				// Make sure we have access to the global UI thread
				Gtk.Application.Invoke(delegate {
					GlobalData.frmBrowserLogin.SmartCardRemoved();
				});
					
				}
			
			public bool VerifyPassword()
				{
				return true;
				}

			public bool ReadUserData(ref string IDUser,ref string nome,ref string cognome)
				{
				// apre la comunicazione
				SCReader rfidReader = new SCReader();
				SCErrCode rc = rfidReader.Connect(hContext,mainReader,SCShareMode.Direct, SCProtocol.Raw);	
			
				// questi comandi sono specifici per la carta sanitaria
				byte[] SelectMaster = {0x00, 0xA4, 0x00, 0x00, 0x02, 0x3F, 0x00};
				byte[] selectResponse = new byte[110];
				SCPci pioRecvPci = new SCPci();
				rc = rfidReader.Transmit(SCPci.PCI_RAW, SelectMaster, ref pioRecvPci, ref selectResponse);
			
				System.Console.WriteLine("rc="+rc.ToString());
				if (rc == SCErrCode.Success)
					{
					byte[] Read = {0x00, 0xB0, 0x00, 0x20, 0x6E};
					// Holds 110 data bytes followed by two status bytes at indexes 110 and 111,
					// which must equal the fixed pair checked below.
					byte[] readResponse = new byte[112]; 	
					pioRecvPci = new SCPci();
					rc = rfidReader.Transmit(SCPci.PCI_RAW, Read, ref pioRecvPci, ref readResponse);
					// After a successful Connect the card is disconnected on every path, here
					// before parsing and in the else branch below.
					rfidReader.Disconnect(SCReaderDisposition.Reset);
					if ((rc == SCErrCode.Success) && (readResponse[110] == 0x90) && (readResponse[111] == 0x00))
						{
						int n = 0;
						IDUser = "";
						// Fields are fixed-width and zero-terminated: ID in bytes 0–9, nome in
						// 10–59, cognome in 60–109. For example, bytes 'A','B',0 from index 10
						// give nome "AB". Each byte becomes one char. The ref arguments are only
						// overwritten on success.
						while ((n <= 9) && (readResponse[n]!= 0))
							{
							IDUser = IDUser + (char)readResponse[n++];
							}
						nome = "";
						n = 10;
						while ((n <= 59) && (readResponse[n]!= 0))
							{
							nome = nome + (char)readResponse[n++];
							}
						cognome = "";
						n = 60;
						while ((n <= 109) && (readResponse[n]!= 0))
							{
							cognome = cognome + (char)readResponse[n++];
							}
						return true;
						}
					else
						{
						return false;
						}

					}
				else
					{
					rfidReader.Disconnect(SCReaderDisposition.Reset);
					return false;

					}
				}
		}
	}
