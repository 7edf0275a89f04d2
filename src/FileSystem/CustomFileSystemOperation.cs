/*
 * Holds three operations used by the panels. Delete walks a list of CustomFile entries and asks
 * through callbacks before removing directories. Files creates a new empty file or folder and
 * returns it as a CustomFile. XferOperation hands source and target URI lists to a single Gnome
 * VFS transfer. Delete reports each entry, each error and the end of the run only through the
 * delegates given to its constructor. XferOperation passes the transfer's result to its finish
 * delegate when the VFS call returns.
 */
using System;
using System.IO;

namespace ExplorerClientApplication.FileSystem {

    /// <summary>
    /// Deletes a batch of entries and asks before removing directories. All five delegates are
    /// invoked without null checks.
    /// </summary>
    public class Delete {

            protected CustomFile[] CDelete = null;
            protected IsDirHandler DirDeleteCallback = null;
            protected FinishDeleteHandler FinishCallback = null;
            protected NextOperationHandler NextCallback = null;
            protected ExceptionCatch Error = null;

            public Delete ( CustomFile[] ToDelete, IsDirHandler IsDirCallback, FinishDeleteHandler FinishCallback, NextOperationHandler NextOperationCallback, ExceptionCatch ErrorCallback ) {
                this.CDelete = ToDelete;
                this.DirDeleteCallback = IsDirCallback;
                this.FinishCallback = FinishCallback;
                this.NextCallback = NextOperationCallback;
                this.Error = ErrorCallback;
            }

            /// <summary>
            /// Two answers are kept apart: CompleteOp for non-empty directories and PartialOp for
            /// empty ones. A YesAll answer stays set and stops further questions of that kind. Yes
            /// and No are reset to Ask after each entry, and Cancel ends the loop. For example,
            /// YesAll on the first non-empty folder deletes later non-empty folders silently, while
            /// each empty folder is still asked about. Files are deleted without asking.
            /// </summary>
            public void StartDelete ( ) {
                DeleteOperation PartialOp = DeleteOperation.Ask;
                DeleteOperation CompleteOp = DeleteOperation.Ask;

                foreach ( CustomFile x in CDelete ) {
                        try {
                         switch ( x.PrepareToDelete() ) {
                                    case PrepareToDeleteReturnValue.IsDirAndNonEmpty :
					    if ( CompleteOp == DeleteOperation.Ask )
		                                CompleteOp = DirDeleteCallback ( string.Format ( Misc.UserTls( Translator.usLacartellanonEvuota ),x.Name ) , x.Name, x.Path );
                                            // This break only leaves the switch. The Cancel test
                                            // after the try is what ends the foreach.
                                            if ( CompleteOp == DeleteOperation.Cancel )
                                                break;
                                            if ( CompleteOp == DeleteOperation.Yes || CompleteOp == DeleteOperation.YesAll ) {
						x.Delete();
					    }
                                            break;
                                    case PrepareToDeleteReturnValue.IsDirAndEmpty  :
					    if (PartialOp == DeleteOperation.Ask)
	                                        PartialOp = DirDeleteCallback(string.Format(Misc.UserTls(Translator.usEunacartellaSeisicuro),x.Name),x.Name,x.Path);
                                            if (PartialOp == DeleteOperation.Cancel)
                                                break;
                                            if (PartialOp == DeleteOperation.Yes || PartialOp == DeleteOperation.YesAll)
						x.Delete();
                                            break;
                                    case PrepareToDeleteReturnValue.IsFile :
						x.Delete();
                                            break;
                                    default:
                                            break;

                                }

                        } catch (Exception er) {
                                // A failure on one entry is reported, and the loop goes on to the
                                // next entry. The progress callback still fires for the failed
                                // entry.
                                Error ( er );
                        }
			if ( PartialOp == DeleteOperation.Cancel || CompleteOp == DeleteOperation.Cancel )
				break;
			if ( PartialOp == DeleteOperation.No || PartialOp == DeleteOperation.Yes )
				PartialOp = DeleteOperation.Ask;
			if ( CompleteOp == DeleteOperation.No || CompleteOp == DeleteOperation.Yes )
				CompleteOp = DeleteOperation.Ask;
			// Fires once for each processed entry, but not for the entry on which Cancel was
			// chosen. FinishCallback below runs both after a full pass and after a Cancel.
			NextCallback( x.Name );
                }
                FinishCallback ();
            }
    }

    public sealed class Files {

        public Files() {}

        public static string GetCurrentDir () {
            return Directory.GetCurrentDirectory();
        }

	/// <summary>
	/// Joins path and name with '/' unless path is the root, so '/' plus 'a.txt' gives '/a.txt' and
	/// '/tmp' plus 'a.txt' gives '/tmp/a.txt'. An existing file raises IOException. Otherwise an
	/// empty file is created and its stream is closed at once. If the theme has no icon for the
	/// mime type, the generic file icon is used.
	/// </summary>
	public static CustomFile CreateFile (string path, string filename) {

	    string pname = path + ( path != "/" ? "/" : "" ) + filename; 

	    if (File.Exists( pname ))
		throw new IOException("File already exists");

	    File.Create( pname ).Close();

	    Gdk.Pixbuf ic = Icons.GetIcon( pname , 16 );
		if ( ic == null )
			ic = Icons.IconFile;
	    FileInfo fi = new FileInfo( pname );
	    return new CustomFile ( TargetType.File, ic,fi.Name, pname, fi.CreationTime, fi.LastWriteTime , fi.Length );
	}

	/// <summary>
	/// Directory.CreateDirectory does not fail when the folder already exists, so an entry is
	/// returned either way. The size is set to 0.
	/// </summary>
	public static CustomFile CreateFolder ( string path, string foldername ) {
		string pname = path + ( path != "/" ? "/" : "" ) + foldername; 
		Directory.CreateDirectory(pname);
	        DirectoryInfo di = new DirectoryInfo(pname);
	        return new CustomFile ( TargetType.Dir, Icons.IconDirectory ,di.Name, pname, di.CreationTime, di.LastWriteTime , 0 );
	}
    }

    /// <summary>
    /// Keeps the URI lists, options and callbacks until StartXferOperation runs them.
    /// </summary>
    public class XferOperation {

            protected Gnome.Vfs.Uri[] Source;
            protected Gnome.Vfs.Uri[] Target;
            protected Gnome.Vfs.XferOptions Options;
            protected Gnome.Vfs.XferOverwriteMode OverWrite;
            protected FinishedXfer EndOperation = null;
            protected Gnome.Vfs.XferProgressCallback ReturnValues = null;

            public XferOperation (Gnome.Vfs.Uri[] SourceUris, Gnome.Vfs.Uri[] TargetUris, Gnome.Vfs.XferOptions Opt, Gnome.Vfs.XferOverwriteMode OverW, FinishedXfer EndOp, Gnome.Vfs.XferProgressCallback CallBackProgress ) {
				this.EndOperation = EndOp;
                    this.ReturnValues = CallBackProgress;
		    this.Source = SourceUris;
		    this.Target = TargetUris;
		    this.Options = Opt;
		    this.OverWrite = OverW;

                    
            }

            public void StartXferOperation ( ) {
		// XferErrorMode.Query sends errors to the progress callback. The call blocks until the
		// transfer ends, and its result goes straight to the finish delegate.
		this.EndOperation( Gnome.Vfs.Xfer.XferUriList( Source, Target, Options, Gnome.Vfs.XferErrorMode.Query, OverWrite, ReturnValues ) );
                    
            }
    }

}
