using System;
using System.Collections.Generic;
using System.IO;
using Mono.Unix;

namespace ExplorerClientApplication
{
	/// <summary>
	/// Takes a snapshot of the home tree at login, and at logout deletes every entry that was not
	/// in that snapshot.
	/// </summary>
	public class Cleaner
	{
		private HashSet<string> presenti = null;

		public void Start()
		{
			// A new set on each Start, so the snapshot holds only what existed at the latest
			// login.
			presenti = new HashSet<string>();
			Scan(Home(), null);
		}

		// Senza Start (login non completato) la home resta com'era
		public void ClearAll()
		{
			if (presenti != null)
				Scan(Home(), presenti);
			// The snapshot is dropped after the sweep, so a second ClearAll without a new Start
			// leaves home untouched.
			presenti = null;
			Misc.ClearTempDir();
		}

		private static string Home()
		{
			return Environment.GetFolderPath(Environment.SpecialFolder.Personal);
		}

		// Con "start" nullo annota il contenuto, altrimenti rimuove quello che non c'era
		private void Scan(string dir, HashSet<string> start)
		{
			string[] entries;
			// An unreadable directory is skipped, so its content is neither recorded nor removed.
			try { entries = Directory.GetFileSystemEntries(dir); }
			catch { return; }
			foreach (string entry in entries)
			{
				// The user drive path is never recorded, removed or descended into.
				if (entry == UserDrive.Path())
					continue;
				if (start == null)
					presenti.Add(entry);
				else if (!start.Contains(entry))
				{
					// A new entry is removed whole, so recursion only goes into directories that
					// were in the snapshot.
					Remove(entry);
					continue;
				}
				if (UnixFileSystemInfo.GetFileSystemEntry(entry) is UnixDirectoryInfo)
					Scan(entry, start);
			}
		}

		public static void Remove(string path)
		{
			try
			{
				UnixFileSystemInfo info = UnixFileSystemInfo.GetFileSystemEntry(path);
				if (info is UnixDirectoryInfo)
					((UnixDirectoryInfo)info).Delete(true);
				else
					info.Delete();
			}
			catch (Exception exc)
			{
				// A failure is only printed, and the sweep goes on with the next entry.
				Console.WriteLine(path + " : " + exc.Message);
			}
		}
	}
}
