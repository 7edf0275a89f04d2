// Stand-in for the PC/SC smart-card reader library, written from this project's callers: one reader whose card
// is the file named by EC4_SMARTCARD (default /tmp/ec4-smartcard), present while it exists, its bytes the card's memory.
using System;
using System.IO;
using System.Threading;
namespace PCSClite
{
	public enum SCErrCode { Success, Error }
	public enum SCScope { User, Terminal, System }
	public enum SCShareMode { Exclusive, Shared, Direct }
	public enum SCProtocol { Raw }
	public enum SCReaderDisposition { Leave, Reset }
	[Flags] public enum SCRState { Unaware = 0, Ignore = 1, Changed = 2, Unknown = 4, Unavailable = 8, Empty = 16, Present = 32, AtrMatch = 64, Exclusive = 128, InUse = 256, Mute = 512 }

	public class SCContext
	{
		internal bool established;
		public SCErrCode Establish(SCScope scope) { established = true; return SCErrCode.Success; }
	}

	public class SCReaderState { public string ReaderName; public SCRState CurrentState; public SCRState EventState; }
	public class SCPci { public static SCPci PCI_RAW = new SCPci(); }

	public class SCReader
	{
		const string ReaderName = "EC4 card file reader 00 00";
		string card;

		static string CardFile { get { return Environment.GetEnvironmentVariable("EC4_SMARTCARD") ?? "/tmp/ec4-smartcard"; } }

		public static string[] GetReaders(SCContext ctx)
		{
			return ctx != null && ctx.established ? new string[] { ReaderName } : null;
		}

		// Waits (timeout in ms, uint.MaxValue for ever) until the card's presence differs from CurrentState.
		public static SCErrCode GetStatusChange(SCContext ctx, uint timeout, SCReaderState[] states)
		{
			if (ctx == null || !ctx.established)
				return SCErrCode.Error;
			DateTime end = timeout == uint.MaxValue ? DateTime.MaxValue : DateTime.Now.AddMilliseconds(timeout);
			while (true)
			{
				SCRState now = File.Exists(CardFile) ? SCRState.Present : SCRState.Empty;
				foreach (SCReaderState s in states)
					if ((s.CurrentState & now) == 0)
					{
						foreach (SCReaderState t in states)
							t.EventState = now | ((t.CurrentState & now) == 0 ? SCRState.Changed : 0);
						return SCErrCode.Success;
					}
				if (DateTime.Now >= end)
					return SCErrCode.Error;
				Thread.Sleep(200);
			}
		}

		public SCErrCode Connect(SCContext ctx, string reader, SCShareMode mode, SCProtocol proto)
		{
			if (ctx == null || !ctx.established || reader != ReaderName || !File.Exists(CardFile))
				return SCErrCode.Error;
			card = CardFile;
			return SCErrCode.Success;
		}

		// SELECT (INS A4) answers 90 00; READ BINARY (INS B0) answers Le bytes of the card's memory from offset 0, then 90 00.
		public SCErrCode Transmit(SCPci sendPci, byte[] send, ref SCPci recvPci, ref byte[] recv)
		{
			if (card == null || !File.Exists(card) || send.Length < 4)
				return SCErrCode.Error;
			byte[] data = new byte[0];
			if (send[1] == 0xB0)
			{
				byte[] mem = File.ReadAllBytes(card);
				data = new byte[send.Length > 4 ? send[4] : 0];
				Array.Copy(mem, data, Math.Min(mem.Length, data.Length));
			}
			else if (send[1] != 0xA4)
				return SCErrCode.Error;
			recv = new byte[data.Length + 2];
			data.CopyTo(recv, 0);
			recv[data.Length] = 0x90;
			recv[data.Length + 1] = 0x00;
			return SCErrCode.Success;
		}

		public SCErrCode Disconnect(SCReaderDisposition disp)
		{
			card = null;
			return SCErrCode.Success;
		}
	}
}
