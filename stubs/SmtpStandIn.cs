// Stand-in for the mail server that receives the bug reports (www.vendor.example).
// Usage: mono smtp-standin.exe <folder> [port]; each message received is kept as a file in the folder.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;

class SmtpStandIn
{
	static void Main(string[] args)
	{
		TcpListener listener = new TcpListener(IPAddress.Any, args.Length > 1 ? int.Parse(args[1]) : 25);
		listener.Start();
		// Clients are served one at a time, MAIL and RCPT get 250 without any check of sender or
		// recipient, and commands such as AUTH or STARTTLS get 502.
		for (int n = 1; ; n++)
			using (TcpClient client = listener.AcceptTcpClient())
			{
				NetworkStream stream = client.GetStream();
				StreamReader reader = new StreamReader(stream, Encoding.ASCII);
				StreamWriter writer = new StreamWriter(stream, Encoding.ASCII);
				writer.NewLine = "\r\n";
				writer.AutoFlush = true;
				writer.WriteLine("220 smtp-standin");
				string line;
				while ((line = reader.ReadLine()) != null)
				{
					string command = line.ToUpper();
					if (command.StartsWith("DATA"))
					{
						writer.WriteLine("354 End data with <CR><LF>.<CR><LF>");
						StringBuilder message = new StringBuilder();
						while ((line = reader.ReadLine()) != null && line != ".")
							message.Append(line.StartsWith(".") ? line.Substring(1) : line).Append("\r\n");
						string file = Path.Combine(args[0], DateTime.Now.ToString("yyyyMMdd-HHmmss-") + n + ".eml");
						File.WriteAllText(file, message.ToString());
						Console.WriteLine("Message kept in " + file);
						writer.WriteLine("250 OK");
					}
					else if (command.StartsWith("QUIT"))
					{
						writer.WriteLine("221 Bye");
						break;
					}
					else if (command.StartsWith("EHLO") || command.StartsWith("HELO") || command.StartsWith("MAIL")
						|| command.StartsWith("RCPT") || command.StartsWith("RSET") || command.StartsWith("NOOP"))
						writer.WriteLine("250 OK");
					else
						writer.WriteLine("502 Command not implemented");
				}
			}
	}
}
