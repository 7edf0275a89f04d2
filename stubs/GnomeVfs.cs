// Stand-in for gnome-vfs-sharp and gnome-sharp's Gnome.Icon, written from this project's callers.
using System;
using System.Collections;
namespace Gnome.Vfs
{
	public enum Result { Ok, Error, ErrorNotFound, ErrorFileExists, ErrorAccessDenied, ErrorInterrupted }
	[Flags] public enum XferOptions { Default = 0, FollowLinks = 8, Recursive = 16, RemoveSource = 64, FollowLinksRecursive = 4096 }
	public enum XferOverwriteMode { Abort, Query, Replace, Skip }
	public enum XferErrorMode { Abort, Query }
	public enum XferProgressStatus { Ok, Vfserror, Overwrite, Duplicate }
	public enum XferPhase { PhaseInitial, PhaseCheckingDestination, PhaseCollecting, PhaseReadytogo, PhaseOpensource, PhaseOpentarget, PhaseCopying, PhaseMoving, PhaseReadsource, PhaseWritetarget, PhaseClosesource, PhaseClosetarget, PhaseDeletesource, PhaseSetattributes, PhaseFilecompleted, PhaseCleanup, PhaseCompleted }
	public enum DeviceType { Unknown, Audiocd, AudioCd = Audiocd, Cdrom, Floppy, Harddrive, VideoDvd, UsbMassStorage }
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
		public Uri(string text) { }
		public static string GetLocalPathFromUri(string uri) { throw new NotImplementedException(); }
		public static string GetUriFromLocalPath(string path) { throw new NotImplementedException(); }
	}
	public class Vfs
	{
		public static bool Initialize() { return true; }
		public static string ResultToString(Result r) { return r.ToString(); }
	}
	public class Xfer
	{
		public static Result XferUriList(Uri[] sources, Uri[] targets, XferOptions options, XferErrorMode errorMode, XferOverwriteMode overwriteMode, XferProgressCallback callback) { throw new NotImplementedException(); }
	}
	public class MimeType { public static string GetMimeTypeForUri(string uri) { throw new NotImplementedException(); } }
	public class MimeApplication { public string BinaryName; }
	public class Mime { public static MimeApplication GetDefaultApplication(string mimeType) { throw new NotImplementedException(); } }
	public class Volume { public string ActivationUri; }
	public class Drive
	{
		public DeviceType DeviceType; public string Icon; public string DisplayName; public bool IsMounted; public ArrayList MountedVolumes = new ArrayList();
		public void Mount(VolumeOpCallback cb) { throw new NotImplementedException(); }
		public void Unmount(VolumeOpCallback cb) { throw new NotImplementedException(); }
		public void Eject(VolumeOpCallback cb) { throw new NotImplementedException(); }
	}
	public class VolumeMountedArgs : EventArgs { }
	public class VolumeUnmountedArgs : EventArgs { }
	public delegate void VolumeMountedHandler(object o, VolumeMountedArgs args);
	public delegate void VolumeUnmountedHandler(object o, VolumeUnmountedArgs args);
	public class VolumeMonitor
	{
		public static VolumeMonitor Get() { throw new NotImplementedException(); }
		public Drive[] ConnectedDrives { get { throw new NotImplementedException(); } }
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
		public static string Lookup(Gtk.IconTheme theme, object thumbnailFactory, string fileUri, string customIcon, object fileInfo, string mimeType, IconLookupFlags flags, out IconLookupResultFlags result) { throw new NotImplementedException(); }
	}
}
