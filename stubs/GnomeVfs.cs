// Stand-in for gnome-vfs-sharp and gnome-sharp's Gnome.Icon, written from this project's callers: local copy/move,
// MIME types from the system's MIME database, default applications, and the drives mounted under /media and /mnt.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;
using Mono.Unix;
using Mono.Unix.Native;
namespace Gnome.Vfs
{
	public enum Result { Ok, Error, ErrorNotFound, ErrorFileExists, ErrorAccessDenied, ErrorInterrupted, ErrorIsDirectory }
	[Flags] public enum XferOptions { Default = 0, FollowLinks = 8, Recursive = 16, RemoveSource = 64, FollowLinksRecursive = 4096 }
	public enum XferOverwriteMode { Abort, Query, Replace, Skip }
	public enum XferErrorMode { Abort, Query }
	public enum XferProgressStatus { Ok, Vfserror, Overwrite, Duplicate }
	public enum XferPhase { PhaseInitial, PhaseCheckingDestination, PhaseCollecting, PhaseReadytogo, PhaseOpensource, PhaseOpentarget, PhaseCopying, PhaseMoving, PhaseReadsource, PhaseWritetarget, PhaseClosesource, PhaseClosetarget, PhaseDeletesource, PhaseSetattributes, PhaseFilecompleted, PhaseCleanup, PhaseCompleted }
	public enum DeviceType { Unknown, AudioCd, Cdrom, Floppy, Harddrive, VideoDvd, UsbMassStorage }
	public class XferProgressInfo
	{
		public XferProgressStatus Status; public Result VfsStatus; public XferPhase Phase;
		public string SourceName; public string TargetName;
		public long FileIndex; public long FilesTotal; public long BytesTotal; public long FileSize; public long BytesCopied; public long TotalBytesCopied;
	}
	public delegate int XferProgressCallback(XferProgressInfo info);
	public delegate void VolumeOpCallback(bool succeeded, string error, string detailedError);

	public class Uri
	{
		internal string LocalPath;
		public Uri(string text) { LocalPath = GetLocalPathFromUri(text) ?? text; }
		public static string GetLocalPathFromUri(string uri)
		{
			return uri.StartsWith("file://") ? System.Uri.UnescapeDataString(uri.Substring(7)) : null;
		}
		public static string GetUriFromLocalPath(string path)
		{
			string[] parts = path.Split('/');
			for (int i = 0; i < parts.Length; i++)
				parts[i] = System.Uri.EscapeDataString(parts[i]);
			return "file://" + string.Join("/", parts);
		}
	}

	public class Vfs
	{
		/// <summary>
		/// This does nothing and always returns true, while the GNOME VFS initialiser sets up the
		/// library and can report failure.
		/// </summary>
		public static bool Initialize() { return true; }
		/// <summary>
		/// This gives the enum member's name, unlike GNOME VFS, which returns a readable message.
		/// </summary>
		public static string ResultToString(Result r) { return r.ToString(); }
	}

	// Copies (moves with RemoveSource) local files and folders; the callback's answers are those of GNOME VFS:
	// Ok status 0 = abort; Overwrite 0 abort, 1 replace, 2 replace all, 3 skip, 4 skip all; Vfserror 2 = skip, else abort.
	public class Xfer
	{
		class Item { public string Src, Dst; public bool Dir, Link; public long Size; }

		XferProgressCallback cb;
		XferProgressInfo st = new XferProgressInfo();

		int Report(XferPhase phase, XferProgressStatus status, Result r)
		{
			st.Phase = phase; st.Status = status; st.VfsStatus = r;
			XferProgressInfo i = new XferProgressInfo();
			foreach (System.Reflection.FieldInfo f in typeof(XferProgressInfo).GetFields())
				f.SetValue(i, f.GetValue(st));
			return cb == null ? 1 : cb(i);
		}
		int Report(XferPhase phase) { return Report(phase, XferProgressStatus.Ok, Result.Ok); }

		static Result ToResult(Exception e)
		{
			UnixIOException u = e as UnixIOException ?? e.InnerException as UnixIOException;
			Errno n = u != null ? u.ErrorCode : 0;
			if (e is FileNotFoundException || e is DirectoryNotFoundException || n == Errno.ENOENT)
				return Result.ErrorNotFound;
			if (e is UnauthorizedAccessException || n == Errno.EACCES || n == Errno.EPERM)
				return Result.ErrorAccessDenied;
			return n == Errno.EEXIST ? Result.ErrorFileExists : n == Errno.EISDIR ? Result.ErrorIsDirectory : Result.Error;
		}

		static void Collect(string src, string dst, bool follow, bool recursive, bool followInside, List<Item> items)
		{
			UnixFileSystemInfo fi = UnixFileSystemInfo.GetFileSystemEntry(src);
			if (!fi.Exists)
				throw new FileNotFoundException(src);
			Item it = new Item { Src = src, Dst = dst, Link = fi.IsSymbolicLink && !follow };
			if (fi.IsSymbolicLink && follow)
				fi = ((UnixSymbolicLinkInfo)fi).GetContents();
			it.Dir = !it.Link && fi.IsDirectory;
			it.Size = !it.Link && fi.IsRegularFile ? fi.Length : 0;
			if (it.Dir && !recursive)
				throw new UnixIOException(Errno.EISDIR);
			items.Add(it);
			if (it.Dir)
				foreach (string e in Directory.GetFileSystemEntries(src))
					Collect(e, Path.Combine(dst, Path.GetFileName(e)), followInside, true, followInside, items);
		}

		static bool Exists(string p) { Stat s; return Syscall.lstat(p, out s) == 0; }

		// True to go on, false to stop with r.
		bool OnError(Result r, XferErrorMode errorMode)
		{
			return errorMode == XferErrorMode.Query && Report(st.Phase, XferProgressStatus.Vfserror, r) == 2;
		}

		public static Result XferUriList(Uri[] sources, Uri[] targets, XferOptions options, XferErrorMode errorMode, XferOverwriteMode overwriteMode, XferProgressCallback callback)
		{
			return new Xfer { cb = callback }.Run(sources, targets, options, errorMode, overwriteMode);
		}

		Result Run(Uri[] sources, Uri[] targets, XferOptions options, XferErrorMode errorMode, XferOverwriteMode overwriteMode)
		{
			bool move = (options & XferOptions.RemoveSource) != 0;
			if (Report(XferPhase.PhaseInitial) == 0)
				return Result.ErrorInterrupted;
			List<Item> items = new List<Item>();
			for (int k = 0; k < sources.Length; k++)
			{
				string src = sources[k].LocalPath, dst = targets[k].LocalPath;
				st.SourceName = src; st.TargetName = dst;
				if (move && !Exists(dst) && Syscall.rename(src, dst) == 0)
				{
					if (Report(XferPhase.PhaseMoving) == 0)
						return Result.ErrorInterrupted;
					continue;
				}
				try
				{
					if (Path.GetFullPath(src) == Path.GetFullPath(dst))
						throw new UnixIOException(Errno.EEXIST);
					Collect(src, dst, (options & (XferOptions.FollowLinks | XferOptions.FollowLinksRecursive)) != 0,
						(options & XferOptions.Recursive) != 0, (options & XferOptions.FollowLinksRecursive) != 0, items);
				}
				catch (Exception e)
				{
					Result r = ToResult(e);
					if (!OnError(r, errorMode))
						return r;
				}
			}
			st.FilesTotal = items.Count;
			foreach (Item it in items)
				st.BytesTotal += it.Size;
			if (Report(XferPhase.PhaseCollecting) == 0 || Report(XferPhase.PhaseReadytogo) == 0)
				return Result.ErrorInterrupted;

			bool replaceAll = overwriteMode == XferOverwriteMode.Replace, skipAll = overwriteMode == XferOverwriteMode.Skip;
			List<string> doneDirs = new List<string>();
			byte[] buf = new byte[65536];
			DateTime lastCopying = DateTime.MinValue; // PhaseCopying at most every 100 ms, and at each file's end
			foreach (Item it in items)
			{
				st.FileIndex++; st.SourceName = it.Src; st.TargetName = it.Dst; st.FileSize = it.Size; st.BytesCopied = 0;
				try
				{
					if (it.Dir)
					{
						Directory.CreateDirectory(it.Dst);
						doneDirs.Add(it.Src);
						continue;
					}
					if (Exists(it.Dst))
					{
						int answer = replaceAll ? 1 : skipAll ? 3 : overwriteMode == XferOverwriteMode.Abort ? 0 : Report(XferPhase.PhaseCheckingDestination, XferProgressStatus.Overwrite, Result.ErrorFileExists);
						if (answer == 0)
							return Result.ErrorFileExists;
						replaceAll |= answer == 2; skipAll |= answer == 4;
						if (answer >= 3)
							continue;
						File.Delete(it.Dst);
					}
					if (it.Link)
						new UnixSymbolicLinkInfo(it.Dst).CreateSymbolicLinkTo(new UnixSymbolicLinkInfo(it.Src).ContentsPath);
					else
					{
						if (Report(XferPhase.PhaseOpensource) == 0 || Report(XferPhase.PhaseOpentarget) == 0)
							return Result.ErrorInterrupted;
						using (FileStream i = File.OpenRead(it.Src))
						using (FileStream o = new FileStream(it.Dst, FileMode.Create, FileAccess.Write))
						{
							int n;
							do
							{
								n = i.Read(buf, 0, buf.Length);
								o.Write(buf, 0, n);
								st.BytesCopied += n; st.TotalBytesCopied += n;
								if (n > 0 && DateTime.Now < lastCopying.AddMilliseconds(100))
									continue;
								lastCopying = DateTime.Now;
								if (Report(XferPhase.PhaseCopying) == 0)
									return Result.ErrorInterrupted;
							} while (n > 0);
						}
						new UnixFileInfo(it.Dst).FileAccessPermissions = new UnixFileInfo(it.Src).FileAccessPermissions;
						if (Report(XferPhase.PhaseClosesource) == 0 || Report(XferPhase.PhaseClosetarget) == 0)
							return Result.ErrorInterrupted;
					}
					if (move)
					{
						Report(XferPhase.PhaseDeletesource);
						File.Delete(it.Src);
					}
					if (Report(XferPhase.PhaseFilecompleted) == 0)
						return Result.ErrorInterrupted;
				}
				catch (Exception e)
				{
					Result r = ToResult(e);
					if (!OnError(r, errorMode))
						return r;
				}
			}
			if (move)
				for (int d = doneDirs.Count - 1; d >= 0; d--)
					try { Directory.Delete(doneDirs[d]); } catch { }
			Report(XferPhase.PhaseCompleted);
			return Result.Ok;
		}
	}

	public class MimeType
	{
		class Glob { public int Weight; public string Pattern, Type; public Regex Rx; public bool Literal, Suffix, CaseSensitive; }
		static List<Glob> globs;

		static List<Glob> Globs()
		{
			if (globs != null)
				return globs;
			List<Glob> l = new List<Glob>();
			foreach (string dir in new string[] { "/usr/share/mime", "/usr/local/share/mime" })
			{
				if (!File.Exists(dir + "/globs2"))
					continue;
				foreach (string line in File.ReadAllLines(dir + "/globs2"))
				{
					string[] f = line.Split(':');
					if (line.StartsWith("#") || f.Length < 3)
						continue;
					Glob g = new Glob { Weight = int.Parse(f[0]), Type = f[1], Pattern = f[2], CaseSensitive = f.Length > 3 && f[3].Contains("cs") };
					string rest = g.Pattern.StartsWith("*") ? g.Pattern.Substring(1) : g.Pattern;
					g.Literal = g.Pattern.IndexOfAny("*?[".ToCharArray()) < 0;
					g.Suffix = !g.Literal && rest.IndexOfAny("*?[".ToCharArray()) < 0;
					if (!g.Literal && !g.Suffix)
						g.Rx = new Regex("^" + Regex.Escape(g.Pattern).Replace("\\*", ".*").Replace("\\?", ".").Replace("\\[", "[") + "$",
							g.CaseSensitive ? RegexOptions.None : RegexOptions.IgnoreCase);
					if (!g.CaseSensitive)
						g.Pattern = g.Pattern.ToLowerInvariant();
					l.Add(g);
				}
			}
			l.Sort(delegate(Glob a, Glob b) {
				return a.Literal != b.Literal ? (a.Literal ? -1 : 1) : a.Weight != b.Weight ? b.Weight - a.Weight : b.Pattern.Length - a.Pattern.Length;
			});
			return globs = l;
		}

		public static string GetMimeTypeForUri(string uri)
		{
			string path = Uri.GetLocalPathFromUri(uri) ?? uri;
			if (Directory.Exists(path))
				return "x-directory/normal";
			string name = Path.GetFileName(path), lower = name.ToLowerInvariant();
			foreach (Glob g in Globs())
			{
				string n = g.CaseSensitive ? name : lower;
				if (g.Literal ? n == g.Pattern : g.Suffix ? n.EndsWith(g.Pattern.Substring(1)) : g.Rx.IsMatch(name))
					return g.Type;
			}
			try
			{
				Process p = Process.Start(new ProcessStartInfo("file", "--mime-type -b \"" + path.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"") { UseShellExecute = false, RedirectStandardOutput = true });
				string t = p.StandardOutput.ReadToEnd().Trim();
				p.WaitForExit();
				if (p.ExitCode == 0 && t.Contains("/"))
					return t;
			}
			catch { }
			return "application/octet-stream";
		}
	}

	public class MimeApplication { public string BinaryName; }

	public class Mime
	{
		// The default in mimeapps.list, else the first installed application that declares the type; null when none.
		public static MimeApplication GetDefaultApplication(string mimeType)
		{
			string home = Environment.GetEnvironmentVariable("HOME") ?? "/";
			string[] appDirs = { home + "/.local/share/applications", "/usr/local/share/applications", "/usr/share/applications" };
			List<string> desktops = new List<string>();
			foreach (string list in new string[] { home + "/.config/mimeapps.list", "/etc/xdg/mimeapps.list", appDirs[0] + "/mimeapps.list", appDirs[2] + "/mimeapps.list" })
			{
				bool section = false;
				if (File.Exists(list))
					foreach (string line in File.ReadAllLines(list))
					{
						if (line.StartsWith("["))
							section = line.Trim() == "[Default Applications]";
						else if (section && line.StartsWith(mimeType + "="))
							desktops.AddRange(line.Substring(mimeType.Length + 1).Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries));
					}
			}
			foreach (string dir in appDirs)
				if (Directory.Exists(dir))
					foreach (string f in Directory.GetFiles(dir, "*.desktop"))
						foreach (string line in File.ReadAllLines(f))
							if (line.StartsWith("MimeType=") && Array.IndexOf(line.Substring(9).Split(';'), mimeType) >= 0)
								desktops.Add(Path.GetFileName(f));
			foreach (string d in desktops)
				foreach (string dir in appDirs)
					if (File.Exists(dir + "/" + d))
						foreach (string line in File.ReadAllLines(dir + "/" + d))
							if (line.StartsWith("Exec="))
								return new MimeApplication { BinaryName = line.Substring(5).Trim().Split(' ')[0] };
			return null;
		}
	}

	public class Volume { public string ActivationUri; }

	public class Drive
	{
		internal string Device, MountPoint, FsType;
		internal bool InFstab;
		public DeviceType DeviceType; public string Icon = "drive-removable-media"; public string DisplayName;
		public bool IsMounted { get { return VolumeMonitor.Table("/proc/mounts").ContainsKey(MountPoint); } }
		public ArrayList MountedVolumes
		{
			get
			{
				ArrayList l = new ArrayList();
				if (IsMounted)
					l.Add(new Volume { ActivationUri = Uri.GetUriFromLocalPath(MountPoint) });
				return l;
			}
		}

		void Run(string cmd, string args, VolumeOpCallback cb)
		{
			string err;
			bool ok;
			try
			{
				Process p = Process.Start(new ProcessStartInfo(cmd, args) { UseShellExecute = false, RedirectStandardError = true });
				err = p.StandardError.ReadToEnd().Trim();
				p.WaitForExit();
				ok = p.ExitCode == 0;
			}
			catch (Exception e)
			{
				err = e.Message;
				ok = false;
			}
			VolumeMonitor.Get().Poll();
			if (cb != null)
				cb(ok, ok ? "" : err.Split('\n')[0], err);
		}

		static string Q(string s) { return "\"" + s.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\""; }

		public void Mount(VolumeOpCallback cb)
		{
			Run("mount", InFstab ? Q(MountPoint) : "-t " + FsType + " " + Q(Device) + " " + Q(MountPoint), cb);
		}
		public void Unmount(VolumeOpCallback cb) { Run("umount", Q(MountPoint), cb); }
		public void Eject(VolumeOpCallback cb) { Run("eject", Q(IsMounted ? MountPoint : Device), cb); }
	}

	public class VolumeMountedArgs : EventArgs { }
	public class VolumeUnmountedArgs : EventArgs { }
	public delegate void VolumeMountedHandler(object o, VolumeMountedArgs args);
	public delegate void VolumeUnmountedHandler(object o, VolumeUnmountedArgs args);

	// The drives are the file systems mounted, or listed in /etc/fstab, on /media/NAME, /media/USER/NAME or /mnt/NAME.
	public class VolumeMonitor
	{
		static VolumeMonitor monitor;
		Dictionary<string, string[]> mounted;

		public static VolumeMonitor Get()
		{
			if (monitor == null)
			{
				monitor = new VolumeMonitor();
				monitor.mounted = Table("/proc/mounts");
				GLib.Timeout.Add(2000, delegate { monitor.Poll(); return true; });
			}
			return monitor;
		}

		// Mount point → device, mount point, type.
		internal static Dictionary<string, string[]> Table(string file)
		{
			Dictionary<string, string[]> t = new Dictionary<string, string[]>();
			if (File.Exists(file))
				foreach (string line in File.ReadAllLines(file))
				{
					string[] f = line.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
					if (f.Length < 3 || f[0].StartsWith("#"))
						continue;
					for (int i = 0; i < 3; i++)
						f[i] = Regex.Replace(f[i], "\\\\([0-7]{3})", m => ((char)Convert.ToInt32(m.Groups[1].Value, 8)).ToString());
					if ((f[1].StartsWith("/media/") || f[1].StartsWith("/mnt/")) && f[1].TrimEnd('/').Split('/').Length <= 4)
						t[f[1]] = f;
				}
			return t;
		}

		public Drive[] ConnectedDrives
		{
			get
			{
				Dictionary<string, string[]> fstab = Table("/etc/fstab"), all = new Dictionary<string, string[]>(fstab);
				foreach (KeyValuePair<string, string[]> m in Table("/proc/mounts"))
					all[m.Key] = m.Value;
				List<Drive> l = new List<Drive>();
				foreach (string[] f in all.Values)
				{
					Drive d = new Drive { Device = f[0], MountPoint = f[1], FsType = f[2], InFstab = fstab.ContainsKey(f[1]), DisplayName = Path.GetFileName(f[1]) };
					d.DeviceType = f[2] == "iso9660" || f[2] == "udf" ? DeviceType.Cdrom : f[0].StartsWith("/dev/fd") ? DeviceType.Floppy : DeviceType.UsbMassStorage;
					l.Add(d);
				}
				return l.ToArray();
			}
		}

		internal void Poll()
		{
			Dictionary<string, string[]> now = Table("/proc/mounts"), before = mounted;
			mounted = now;
			foreach (string m in now.Keys)
				if (!before.ContainsKey(m) && VolumeMounted != null)
					VolumeMounted(this, new VolumeMountedArgs());
			foreach (string m in before.Keys)
				if (!now.ContainsKey(m) && VolumeUnmounted != null)
					VolumeUnmounted(this, new VolumeUnmountedArgs());
		}

		public event VolumeMountedHandler VolumeMounted;
		public event VolumeUnmountedHandler VolumeUnmounted;
	}
}
namespace Gnome
{
	public enum IconLookupFlags { None = 0 }
	public enum IconLookupResultFlags { None = 0 }
	public class Icon
	{
		// The freedesktop icon name for the MIME type (text/plain → text-plain), else its generic icon, the first the theme has.
		public static string Lookup(Gtk.IconTheme theme, object thumbnailFactory, string fileUri, string customIcon, object fileInfo, string mimeType, IconLookupFlags flags, out IconLookupResultFlags result)
		{
			result = IconLookupResultFlags.None;
			string name = mimeType.Replace('/', '-');
			List<string> c = new List<string>();
			if (mimeType == "x-directory/normal" || mimeType == "inode/directory")
				c.Add("folder");
			c.Add(name);
			c.Add("gnome-mime-" + name);
			if (File.Exists("/usr/share/mime/generic-icons"))
				foreach (string line in File.ReadAllLines("/usr/share/mime/generic-icons"))
					if (line.StartsWith(mimeType + ":"))
						c.Add(line.Substring(mimeType.Length + 1));
			c.Add(mimeType.Split('/')[0] + "-x-generic");
			foreach (string n in c)
				if (theme != null && theme.HasIcon(n))
					return n;
			return name;
		}
	}
}
