/*
 * Wraps one filesystem entry as a row object for the file panels. The path constructor asks
 * Mono.Unix for the entry's kind, times and size and picks an icon, while the second constructor
 * takes those values from the caller and only looks up the mime type and the Unix entry. Every
 * instance keeps that Unix entry in ufsi, and GetPermission reads the permission bits from it.
 * Selection is plain mutable state that the panels read when drawing. The other methods act on the
 * path: they rename, delete, classify for deletion, run the file as a program or open it in the
 * default text editor.
 */
using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using Mono.Unix;

namespace ExplorerClientApplication.FileSystem {

	public class CustomFile : ITarget {

		private TargetType ttCur;
		private Gdk.Pixbuf icCur;
		private string nameCur, pathCur;
		private DateTime creationCur, modifiedCur;
		private long sizeCur;
		private string mimeCur;
		private bool selCurr = false;
		/// <summary>
		/// Looked up once at construction. RenameTo does not replace it.
		/// </summary>
		private UnixFileSystemInfo ufsi;

		public CustomFile (string path) {
			ufsi = UnixFileSystemInfo.GetFileSystemEntry (path);
			// The kind tests run in this order. An entry that matches none of them leaves ttCur at
			// the enum's zero value and icCur null. Icons.GetIcon also returns null when the theme
			// has no icon for the mime type, and that null is kept.
			if (ufsi is UnixDirectoryInfo) {
                            ttCur = TargetType.Dir;
			    icCur = Icons.IconDirectory;
                        } else if (ufsi is UnixFileInfo) {
                            ttCur = TargetType.File;
			    icCur = Icons.GetIcon (path,16);
                        } else if (ufsi is UnixSymbolicLinkInfo) {
                            ttCur = TargetType.Symbolic;
			    icCur = Icons.GetIcon (path,16);
                        }

			// This check runs after the kind tests, so block and character devices override
			// whatever kind was set above.
			if ( ufsi.IsBlockDevice || ufsi.IsCharacterDevice ) {
			    ttCur = TargetType.Device;
			    icCur = Icons.IconDevice ;
			}

                        nameCur = ufsi.Name;
                        pathCur = path;
                        // Creation holds the last status-change time, not a birth time.
                        creationCur = ufsi.LastStatusChangeTime;
                        modifiedCur = ufsi.LastWriteTime;
                        sizeCur = ufsi.Length;
			mimeCur = Utils.GetMimeType (path);
		}

                /// <summary>
                /// Builds an entry from values the caller supplies, as Panels does for the
                /// synthetic '..' row. Kind, icon and times are not checked against the disk, but
                /// the Unix entry is still looked up for GetPermission.
                /// </summary>
                public CustomFile(TargetType tt,Gdk.Pixbuf ic, string name, string path, DateTime creation, DateTime modified, long size ) {
                    ttCur = tt;
		    icCur = ic;
                    nameCur = name;
                    pathCur = path;
                    creationCur = creation;
                    modifiedCur = modified;
                    sizeCur = size;
		    mimeCur = Utils.GetMimeType (path);
		    // This is the static lookup inherited from UnixFileSystemInfo, so the result may be a
		    // directory or link entry and not only a file.
		    ufsi = UnixFileInfo.GetFileSystemEntry (path);
                }

                public TargetType TType {
                        get { return ttCur; }
                }

		public Gdk.Pixbuf Icon {
			get { return icCur; }
		}

                public long Size {
                        get { return sizeCur; }
                }

                public DateTime Creation {
                        get { return creationCur; }
                }

                public DateTime Modified {
                        get { return modifiedCur; }
                }

                public string Name {
                        get { return nameCur; } set { nameCur = value; }
                }

                public string Path {
                        get { return pathCur; } set { pathCur = value; }
                }

                public bool Selected {
                        get { return selCurr; } set { selCurr = value; }
                }

		public string Mime {
			get { return mimeCur; }
		}

		/// <summary>
		/// Directory.Move is used for every kind of entry. The target is rebuilt from the old
		/// path's folder plus FileName, so the entry stays in the same parent. Path and Name change
		/// only after the move returns, so a throwing move leaves them as they were.
		/// </summary>
		public void RenameTo (string FileName) {
			Directory.Move (pathCur, System.IO.Path.Combine(System.IO.Path.GetDirectoryName (pathCur), FileName) );
			pathCur = System.IO.Path.Combine(System.IO.Path.GetDirectoryName (pathCur), FileName) ;
			nameCur = FileName;
		}

		/// <summary>
		/// Turns a shell wildcard into an anchored, case-sensitive regex by escaping the text and
		/// then turning each escaped '*' into '.*'. Only '*' acts as a wildcard. For example,
		/// 'a*.txt' becomes '^a.*\.txt$', which matches 'ab.txt' but not 'ab.txt.bak'. A match sets
		/// Selected to cond and a miss sets the opposite, so every call assigns a value.
		/// </summary>
		public void SetSelectByWildcard (string wildcard, bool cond) {

			StringBuilder pattern = new StringBuilder(Regex.Escape(wildcard));

			pattern.Replace("\\*",".*");

			Regex reg = new Regex("^" + pattern.ToString() + "$");

			if ( reg.IsMatch(this.Name)) {
				Selected = cond;
			} else {
				Selected = !cond;
			}
		}

		/// <summary>
		/// Builds an ls-style string of nine characters for owner, group and others, each as r, w,
		/// x or '-'. For example, bits 0754 give 'rwxr-xr--'. Root and Parent rows return all
		/// dashes without reading ufsi. If reading the bits throws, the exception message is
		/// appended after any characters already built, so the result is not always nine characters
		/// long.
		/// </summary>
		public string GetPermission () {
			
			if ( ttCur == TargetType.Root || ttCur == TargetType.Parent )
				return "---------";

			StringBuilder ret = new StringBuilder();

			try {
				ret.Append ( ( ufsi.FileAccessPermissions & FileAccessPermissions.UserRead ) == 0 ? "-" : "r");
				ret.Append ( ( ufsi.FileAccessPermissions & FileAccessPermissions.UserWrite ) == 0 ? "-" : "w");
				ret.Append ( ( ufsi.FileAccessPermissions & FileAccessPermissions.UserExecute ) == 0 ? "-" : "x");
				ret.Append ( ( ufsi.FileAccessPermissions & FileAccessPermissions.GroupRead ) == 0 ? "-" : "r");
				ret.Append ( ( ufsi.FileAccessPermissions & FileAccessPermissions.GroupWrite ) == 0 ? "-" : "w");
				ret.Append ( ( ufsi.FileAccessPermissions & FileAccessPermissions.GroupExecute ) == 0 ? "-" : "x");
				ret.Append ( ( ufsi.FileAccessPermissions & FileAccessPermissions.OtherRead ) == 0 ? "-" : "r");
				ret.Append ( ( ufsi.FileAccessPermissions & FileAccessPermissions.OtherWrite ) == 0 ? "-" : "w");
				ret.Append ( ( ufsi.FileAccessPermissions & FileAccessPermissions.OtherExecute ) == 0 ? "-" : "x");
			} catch (Exception er) {
				ret.Append (er.Message);
			}
			
			return ret.ToString();
		}

		/// <summary>
		/// Devices and the synthetic Root and Parent kinds fall through to the default text.
		/// </summary>
		public string GetStreamType () {
			switch (ttCur) {
				case TargetType.Dir:
					return "Directory";
				case TargetType.File:
					return "File";
				case TargetType.Symbolic:
					return "Symbolic Link";
				default:
					return "Unknow";
			}
		}

		/// <summary>
		/// Starts pathCur as a process with the given argument string and returns without waiting
		/// for it.
		/// </summary>
		public void Execute (string args) {

			System.Diagnostics.Process.Start(pathCur, args);
		}

                /// <summary>
                /// Runs pathCur directly, without the shell, and waits for it to exit. The result
                /// is re-split into lines, each ending in '\n'; for example, output 'a\r\nb' comes
                /// back as 'a\nb\n'.
                /// </summary>
                public string ExecuteAndGet (string args) {

                    StringBuilder lines = new StringBuilder();
                    System.Diagnostics.Process myProcess = new System.Diagnostics.Process();
                    myProcess.StartInfo.FileName = pathCur;
                    myProcess.StartInfo.Arguments = args;
                    myProcess.StartInfo.RedirectStandardOutput = true;
                    myProcess.StartInfo.RedirectStandardError = true;
                    myProcess.StartInfo.UseShellExecute = false;
                    myProcess.Start();

                    // le due uscite lette mentre il programma gira, perché non si blocchi su una pipe piena
                    System.Threading.Tasks.Task<string> errore = myProcess.StandardError.ReadToEndAsync();
                    string uscita = myProcess.StandardOutput.ReadToEnd();
                    myProcess.WaitForExit();

                    TextReader reader;
                    // Only one stream is returned. With exit code 0 anything on stderr is dropped,
                    // and with any other code stdout is dropped.
                    if ( myProcess.ExitCode == 0)
                        reader = new StringReader(uscita);
                    else
                        reader = new StringReader(errore.Result);

                    String line = reader.ReadLine();
                    while (line != null) {
                        lines.Append(line);
                        lines.Append("\n");
                        line = reader.ReadLine();
                    }

                    return lines.ToString();
                }

	        public void Execute () {
                    Execute("");
                }

                public void Edit () {
                    // Opens the file with the default text/plain application. The path is
                    // single-quoted, and each embedded quote becomes '\'' so the argument still
                    // reads back as one path.
                    System.Diagnostics.Process.Start ( Gnome.Vfs.Mime.GetDefaultApplication("text/plain").BinaryName , "'" + pathCur.Replace("'", "'\\''") + "'");
                }

                public void View () {
                }

                /// <summary>
                /// Drops one trailing slash and cuts at the last '/'. For example, '/home/u/docs/'
                /// gives '/home/u'. A top-level entry such as '/etc' gives the empty string, and a
                /// path with no '/' makes Substring throw.
                /// </summary>
                public string GetFolder () {
                    string strInit = pathCur.Substring (pathCur.Length -1 , 1) == "/" ? pathCur.Substring (0,pathCur.Length -1) : pathCur;
                    return strInit.Substring ( 0 , strInit.LastIndexOf("/") );
                }

                /// <summary>
                /// Directories are removed recursively with their contents. Every other kind,
                /// including links and devices, goes through File.Delete.
                /// </summary>
                public void Delete () {
                    if ( ttCur == TargetType.Dir) {
                        System.IO.Directory.Delete(pathCur,true);
                    } else {
                        System.IO.File.Delete( pathCur );
                    }
                }

                /// <summary>
                /// Classifies the entry for the prompts in Delete. Files and links need no
                /// question, and directories are checked on disk for any subdirectory or file.
                /// Other kinds return Unknow. The directory listing calls can throw, and the caller
                /// catches that.
                /// </summary>
                public PrepareToDeleteReturnValue PrepareToDelete () {

                    if ( ttCur==TargetType.File || ttCur==TargetType.Symbolic )
                        return PrepareToDeleteReturnValue.IsFile;
                    else if ( ttCur == TargetType.Dir ) {
                        if ( System.IO.Directory.GetDirectories(pathCur).Length > 0 || System.IO.Directory.GetFiles(pathCur).Length > 0 )
                            return PrepareToDeleteReturnValue.IsDirAndNonEmpty;
                        else
                            return PrepareToDeleteReturnValue.IsDirAndEmpty;
                    }
                    return PrepareToDeleteReturnValue.Unknow;
                }

	}
}
