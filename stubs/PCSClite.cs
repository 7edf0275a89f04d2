// Stand-in for the PC/SC smart-card reader library, written from this project's callers.
using System;
namespace PCSClite
{
	public enum SCErrCode { Success, Error }
	public enum SCScope { User, Terminal, System }
	public enum SCShareMode { Exclusive, Shared, Direct }
	public enum SCProtocol { Raw }
	public enum SCReaderDisposition { Leave, Reset }
	[Flags] public enum SCRState { Unaware = 0, Ignore = 1, Changed = 2, Unknown = 4, Unavailable = 8, Empty = 16, Present = 32, AtrMatch = 64, Exclusive = 128, InUse = 256, Mute = 512 }
	public class SCContext { public SCErrCode Establish(SCScope scope) { throw new NotImplementedException(); } }
	public class SCReaderState { public string ReaderName; public SCRState CurrentState; public SCRState EventState; }
	public class SCPci { public static SCPci PCI_RAW = new SCPci(); }
	public class SCReader
	{
		public static string[] GetReaders(SCContext ctx) { throw new NotImplementedException(); }
		public static SCErrCode GetStatusChange(SCContext ctx, uint timeout, SCReaderState[] states) { throw new NotImplementedException(); }
		public SCErrCode Connect(SCContext ctx, string reader, SCShareMode mode, SCProtocol proto) { throw new NotImplementedException(); }
		public SCErrCode Transmit(SCPci sendPci, byte[] send, ref SCPci recvPci, ref byte[] recv) { throw new NotImplementedException(); }
		public SCErrCode Disconnect(SCReaderDisposition disp) { throw new NotImplementedException(); }
	}
}
