// Stand-in for the coin acceptor on a serial port. Usage: mono coin-acceptor.exe <serial path>
// Line protocol: TEST -> OK, ENABLE, DISABLE from the client; COIN <value> for each value typed on the console.
using System;
using System.IO;
using System.Threading;
using Mono.Unix;
using Mono.Unix.Native;

class CoinAcceptor
{
	static volatile bool enabled = false;

	static void Main(string[] args)
	{
		int fd = Syscall.open(args[0], OpenFlags.O_RDWR | OpenFlags.O_NOCTTY);
		UnixMarshal.ThrowExceptionForLastErrorIf(fd);
		UnixStream serial = new UnixStream(fd);
		StreamWriter writer = new StreamWriter(serial);
		writer.NewLine = "\n";
		writer.AutoFlush = true;
		Thread reader = new Thread(delegate() {
			StreamReader sr = new StreamReader(serial);
			string line;
			while ((line = sr.ReadLine()) != null)
			{
				line = line.Trim();
				Console.WriteLine("< " + line);
				if (line == "TEST")
					lock (writer) writer.WriteLine("OK");
				else if (line == "ENABLE" || line == "DISABLE")
					enabled = line == "ENABLE";
			}
		});
		reader.IsBackground = true;
		reader.Start();
		string value;
		while ((value = Console.ReadLine()) != null)
		{
			value = value.Trim();
			if (value == "")
				continue;
			if (!enabled)
			{
				Console.WriteLine("coin " + value + " rejected: disabled");
				continue;
			}
			lock (writer) writer.WriteLine("COIN " + value);
			Console.WriteLine("> COIN " + value);
		}
	}
}
