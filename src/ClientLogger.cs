using System;
using System.IO;

namespace ExplorerClientApplication
{
	/// <summary>
	/// Appends one line per session start and end to sessions.log in the start directory.
	/// </summary>
	class ClientLogger
	{
		private bool logging = false;

		public static string LogFile()
		{
			return Misc.StartDir() + Misc.Slash() + "sessions.log";
		}

		public void StartLogging()
		{
			// "Start" is written before the flag is set, so only a started session can write
			// "End".
			Write("Start");
			logging = true;
		}

		public void StopLogging()
		{
			// Repeated StopLogging calls write a single "End" line per session.
			if (!logging)
				return;
			logging = false;
			Write("End");
		}

		private void Write(string evento)
		{
			try
			{
				File.AppendAllText(LogFile(), DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + evento + " " +
					GlobalData.loginData.IntValue("IDUser") + " " + GlobalData.loginData.StringValue("Name") + " " +
					GlobalData.loginData.StringValue("Lastname") + Environment.NewLine);
			}
			catch (Exception exc)
			{
				Console.WriteLine(exc.Message);
			}
		}
	}
}
