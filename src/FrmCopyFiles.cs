/*
 * Copies or moves a set of files into one target folder with GNOME VFS on a worker thread while
 * this window shows per-file and overall progress. Callers set the option properties first,
 * because Start reads them into transfer flags, and then call Start. OnProgress and
 * OnFinishCopying are handed to the transfer as callbacks and post their widget updates to the GTK
 * thread with Application.Invoke. When a target already exists, OverwriteQuery blocks the worker
 * until the user answers a dialog on the GTK thread. Cancel aborts the worker.
 */
using System;
using System.Threading;
using Mono.Unix.Native;
using Mono.Unix;
using Gnome.Vfs;
using Gtk;

namespace ExplorerClientApplication
{
	public partial class FrmCopyFiles : Gtk.Window
	{

		protected bool Silent = false;
		protected bool FollowSym = true;
		protected bool Recursive = true;
		protected bool DeleteSource = false;
		
		protected FileSystem.CustomFile[] CopyFiles;
		protected System.Threading.Thread ThrCopy = null;

		public FrmCopyFiles () : 
				base (Gtk.WindowType.Toplevel)
		{
			Build ();
			GlobalData.translator.TranslateUserForm(this);		
		}	
		
		
		public bool SilentDialog 
		{
			set
			{
				Silent = value;
			}
		}
		public bool RecursiveDirs 
		{
			set
			{
				Recursive = value;
			}
		}
		public bool DeleteSourceUris
		{
			set 
			{
				DeleteSource = value;
				// The title follows the flag: true means a move, since Start then adds
				// RemoveSource.
				if (value)
				{
					this.Title = Misc.UserTls(Translator.usSpostamentoFile);
				}
				else
				{
					this.Title = Misc.UserTls(Translator.usCopiaFile);
				}
			}
		}
		
		public bool FollowSymLinks
		{
			set
			{
				FollowSym = value;
			}
		}
		
		
		public void Start(FileSystem.CustomFile[] Copy, string Target)
		{
			// Parallel arrays: index i pairs a source with its target, which is Target joined with
			// the file's name, e.g. "/data/out" and "a.txt" give "/data/out/a.txt".
			Gnome.Vfs.Uri[] SourceUris = new Gnome.Vfs.Uri[Copy.Length];
			Gnome.Vfs.Uri[] TargetUris = new Gnome.Vfs.Uri[Copy.Length];
			int i = 0;
			Gnome.Vfs.XferOptions XferOpts = Gnome.Vfs.XferOptions.Default;
			// Query mode makes the transfer report existing targets with Overwrite status, which
			// is answered through OverwriteQuery.
			Gnome.Vfs.XferOverwriteMode XOvrwrtMode = Gnome.Vfs.XferOverwriteMode.Query;
			if (Recursive)
			{
				XferOpts |= Gnome.Vfs.XferOptions.Recursive;
			}
			if (FollowSym)
			{
				// Recursive copies take the recursive follow-links flag, and the others take the
				// plain one.
				if (Recursive)
				{
					XferOpts |= Gnome.Vfs.XferOptions.FollowLinksRecursive;
				}
				else
				{
					XferOpts |= Gnome.Vfs.XferOptions.FollowLinks;
				}
			}
			if (DeleteSource)
			{
				XferOpts |= Gnome.Vfs.XferOptions.RemoveSource;
			}
			foreach (FileSystem.CustomFile cf in Copy)
			{
				SourceUris.SetValue(new Gnome.Vfs.Uri(cf.Path),i);
				TargetUris.SetValue(new Gnome.Vfs.Uri(UnixPath.Combine(Target,cf.Name)),i);
				i++;
			}
			// Showing the window and flushing GTK events before the worker starts gets the window
			// drawn before progress updates begin queueing.
			this.Show();
			Utils.WaitGtkEvents();
			FileSystem.XferOperation CopyOperation = new FileSystem.XferOperation(SourceUris, TargetUris, XferOpts, XOvrwrtMode, new FileSystem.FinishedXfer(OnFinishCopying),new Gnome.Vfs.XferProgressCallback(OnProgress));
			ThrCopy = new System.Threading.Thread(new ThreadStart(CopyOperation.StartXferOperation));
			ThrCopy.Start();
		}
		
		protected void OnFinishCopying(Gnome.Vfs.Result res)
		{
			// The transfer runs on the worker thread, so hiding and the error warning are posted
			// to the GTK thread; the window hides in both outcomes.
			Gtk.Application.Invoke(delegate
			{
				if (res == Gnome.Vfs.Result.Ok)
				{
					this.Hide();
				}
				else
				{
					Utils.ShowWarningMessage (this,  string.Format ("The process return an error: {0}", Gnome.Vfs.Vfs.ResultToString (res)));
					this.Hide();
				}
			});
		}
		
		// La risposta parte prima che il delegato vada sul thread di GTK: su un errore interrompe (1 lo riproverebbe),
		// su un file che esiste già è quella dell'utente
		protected int OnProgress(Gnome.Vfs.XferProgressInfo info)
		{
			int RetVal = info.Status == Gnome.Vfs.XferProgressStatus.Vfserror ? 0 : 1;
			// OverwriteQuery blocks until the user answers, so its value is returned directly.
			if (info.Status == Gnome.Vfs.XferProgressStatus.Overwrite)
				RetVal = OverwriteQuery(info.TargetName);
			Gtk.Application.Invoke(delegate 
			{
				Utils.WaitGtkEvents();
				switch (info.Status)
				{
					case Gnome.Vfs.XferProgressStatus.Vfserror:
						pbTotal.Text = string.Format ("Vfs error: {0}", Gnome.Vfs.Vfs.ResultToString (info.VfsStatus));
						break;
					case Gnome.Vfs.XferProgressStatus.Overwrite:
						pbTotal.Text = string.Format("Overwriting `{0}'", info.TargetName);
						break;
					case Gnome.Vfs.XferProgressStatus.Ok:
						switch (info.Phase)
						{
							case Gnome.Vfs.XferPhase.PhaseInitial:
								RetVal = 1;
								break;
							case Gnome.Vfs.XferPhase.PhaseCollecting:
								RetVal = 1;
								break;
							case Gnome.Vfs.XferPhase.PhaseReadytogo:
								RetVal = 1;
								break;
							case Gnome.Vfs.XferPhase.PhaseOpensource:
								RetVal = 1;
								break;
							case Gnome.Vfs.XferPhase.PhaseOpentarget:
								RetVal = 1;
								break;
							case Gnome.Vfs.XferPhase.PhaseCopying:
								lbCurrent.Text = string.Format(Misc.UserTls(Translator.usFilecorrente)+ " : {0}", UnixPath.GetFileName(info.TargetName));
								pbCurrent.Text = string.Format(Misc.UserTls(Translator.usBytedaCopiareCopiati)+ " : {0}/{1}",info.FileSize.ToString("N"),info.BytesCopied.ToString("N"));
								// Total bar: 0 to FilesTotal with value FileIndex, so file 2 of 5
								// fills two fifths; the current bar runs from 0 to the file size
								// and takes bytes copied as its value.
								pbTotal.Adjustment.Lower = 0;
								pbTotal.Adjustment.Upper = info.FilesTotal;
								pbTotal.Adjustment.Value = info.FileIndex;
								pbCurrent.Adjustment.Lower = 0;
								pbCurrent.Adjustment.Upper = Convert.ToDouble(info.FileSize);
								pbCurrent.Adjustment.Value = Convert.ToDouble(info.BytesCopied);
								break;
							case Gnome.Vfs.XferPhase.PhaseClosesource:
								RetVal = 1;
								break;
							case Gnome.Vfs.XferPhase.PhaseClosetarget:
								RetVal = 1;
								break;
							case Gnome.Vfs.XferPhase.PhaseFilecompleted:
								pbCurrent.Text = string.Format ("Done with `{0}', going next", info.SourceName);
								RetVal = 1;
								break;
							case Gnome.Vfs.XferPhase.PhaseCompleted:
								RetVal = 1;
								break;                            
							default:
								RetVal = 1;
								break;
						}				
						break;
					case Gnome.Vfs.XferProgressStatus.Duplicate:
						break;
				}
				RetVal = 1;
			});
			return RetVal;
		}

		// Chiede sul thread di GTK se sostituire il file; risponde come GNOME VFS:
		// 1 sostituisci, 2 sostituisci tutti, 3 salta, 4 salta tutti, 0 interrompi
		protected int OverwriteQuery(string name)
		{
			int Action = 0;
			object delegate_done = new object ();

			// The lock is held from before posting the delegate until Wait releases it, so the GTK
			// thread's Pulse cannot fire before the worker waits and be lost.
			lock (delegate_done) {
			Gtk.Application.Invoke (delegate {
				YesNoAllCancel ovr = new YesNoAllCancel(string.Format("`{0}' already exists. Overwrite it?", name));

				// Any other response, such as closing the dialog, leaves Action at 0.
				switch(ovr.Run())
				{
					case ((int)ResponseType.Yes):
						Action = 1;
						break;
					case ((int)ResponseType.Ok):
						Action = 2;
						break;
					case ((int)ResponseType.No):
						Action = 3;
						break;
					case ((int)ResponseType.Cancel):
						Action = 4;
						break;
				}
				ovr.Destroy();

				lock (delegate_done) {
					System.Threading.Monitor.Pulse (delegate_done);
				}
			});
				// Must run off the GTK thread: the delegate runs on the GTK main loop, which this
				// Wait would block.
				System.Threading.Monitor.Wait (delegate_done);
			}

			return Action;
		}

		protected virtual void OnbtCancelClicked (object sender, System.EventArgs e)
		{
			FinishThread();
			this.Hide();
		}
		protected virtual void OnDeleteEvent (object o, Gtk.DeleteEventArgs args)
		{
			FinishThread();
		}
		
		protected void FinishThread()
		{
			// Does nothing before Start or once the transfer thread has ended.
			if (ThrCopy!=null)
				if (ThrCopy.IsAlive)
					ThrCopy.Abort();
		}

	}
}
