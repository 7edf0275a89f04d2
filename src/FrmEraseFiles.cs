/*
 * Deletes the files selected in a file panel on a worker thread, while this window shows progress
 * and offers cancellation. Show collects the targets and passes them to a Delete object along with
 * four callbacks, then starts StartDelete on a new thread. The callbacks run on that worker, so
 * each one passes its GUI work to the main loop with Application.Invoke. The directory question
 * and the error message also block the worker until the main loop has handled them.
 */
using System;
using Gtk;
using ExplorerClientApplication.FileSystem;
using System.Threading;

namespace ExplorerClientApplication
{
	public class FrmEraseFiles : Gtk.Window
	{
		private Gtk.VBox vbox6;
		private Gtk.ProgressBar pbDelete;
		private Gtk.HButtonBox hbuttonbox3;
		private Gtk.Button btnCancel;
		/// <summary>
		/// Holds the worker that Show started so Cancel can abort it; it stays null until a
		/// deletion starts.
		/// </summary>
		protected Thread DeleteThread = null;
		
		public FrmEraseFiles () : base (Gtk.WindowType.Toplevel)
		{
			Build();
		
			GlobalData.translator.TranslateUserForm(this);
			this.Title = Misc.UserTls(Translator.usEliminaFile);
		}
		
		/// <summary>
		/// Uses the rows marked Selected when there are any. Otherwise it falls back to the cursor
		/// row, taking its file object from model column 4, unless the name in column 1 is "." or
		/// "..". With no usable target it returns before any thread starts.
		/// </summary>
		public void Show(Gtk.TreeView panel)
		{
			CustomFile[] files = Panels.GetCustomFiles(panel);
			CustomFile[] SelFiles = null;
			
			int count = 0;
			
			//Search for selected files
			foreach(CustomFile f in files)
			{
				if(f.Selected)
				{
					count++;
				}
			}

			if(count == 0)
			{
				Gtk.TreeIter iter;
				
				if(panel.Selection.GetSelected(out iter))
				{
					if(!panel.Model.GetValue(iter, 1).ToString().Equals(".") && !panel.Model.GetValue(iter, 1).ToString().Equals(".."))
					{
						SelFiles = new CustomFile[1];
						SelFiles.SetValue((CustomFile)panel.Model.GetValue(iter, 4), 0);
					}
					else
					{
						return;
					}
				}
				else
				{
					return;
				}
			}			
			else
			{
				// A second pass copies the marked files, in panel order, into an array sized by
				// the first count.
				SelFiles = new CustomFile[count];
				
				count = 0;
				foreach(CustomFile f in files)
				{
					if(f.Selected)
					{
						SelFiles.SetValue(f, count);
						count++;
					}
				}
			}
			
			pbDelete.Adjustment.Lower = 0;
			// One unit per file, so deleting 4 files moves the value from 0 to 4 in steps of one.
			pbDelete.Adjustment.Upper = SelFiles.Length;
			
			Delete d = new Delete(SelFiles, new IsDirHandler(DirectoryNonEmptyDeleting), 
			                           new FinishDeleteHandler(DeletingFinish),
			                           new NextOperationHandler(NextOperation),
									   new ExceptionCatch(ExceptionThrow));
			
			DeleteThread = new Thread(new ThreadStart(d.StartDelete));
			DeleteThread.Start();
		}
		
		/// <summary>
		/// Asks on the main loop what to do with a non-empty directory and returns the answer to
		/// the worker. dOp is written by the GUI delegate before the pulse and read here only after
		/// Wait returns.
		/// </summary>
		protected DeleteOperation DirectoryNonEmptyDeleting(string message, string name, string path)
		{
			DeleteOperation dOp = DeleteOperation.Ask;
			object delegate_done = new object ();
		
			// il lock preso prima dell'Invoke: l'impulso arriva solo quando questo thread attende
			lock (delegate_done) {
			Application.Invoke (delegate {
				YesNoAllCancel question = new YesNoAllCancel(message);
				
				// Yes to all answers Ok and No to all answers Cancel, so Ok maps to YesAll and
				// Cancel to NoAll. The dialog's Cancel button, which answers Close, or closing the
				// dialog falls to default and yields DeleteOperation.Cancel.
				switch(question.Run())
				{
					case ((int)ResponseType.Yes):
						dOp = DeleteOperation.Yes;
						break;
					case ((int)ResponseType.Ok):
						dOp = DeleteOperation.YesAll;
						break;
					case ((int)ResponseType.No):
						dOp = DeleteOperation.No;
						break;
					case ((int)ResponseType.Cancel):
						dOp = DeleteOperation.NoAll;
						break;
					default:
						dOp = DeleteOperation.Cancel;
						break;
				}
				question.Destroy();
				
				lock (delegate_done) {
					System.Threading.Monitor.Pulse (delegate_done);
				}
				
			});
				// Wait releases the lock so the delegate can take it and pulse; the worker stays
				// blocked until the dialog has been answered.
				System.Threading.Monitor.Wait (delegate_done);
			}
			
			return dOp;
		}
		
		protected void ExceptionThrow(Exception ex)
		{
			// ThreadAbortException is what Abort in OnBtnCancelClicked raises, so no message is
			// shown for it; any other error is shown on the main loop while the worker waits.
			if (ex is ThreadAbortException)	// Annulla
				return;
			object delegate_done = new object ();
			
			lock (delegate_done) {
			Application.Invoke (delegate {
				Utils.ShowErrorMessage(this, ex.Message);	
				
				lock (delegate_done) {
					System.Threading.Monitor.Pulse (delegate_done);
				}
			});
			
				System.Threading.Monitor.Wait (delegate_done);
			}		
		}
		
		protected void NextOperation(string name)
		{
			// Does not wait for the main loop, so progress updates queue while the worker moves
			// on.
			Application.Invoke (delegate {
				pbDelete.Adjustment.Value++;
				pbDelete.Text = "Deleting " + name;
				Utils.WaitGtkEvents();
			});
		}
		
		protected void DeletingFinish()
		{
			Application.Invoke (delegate {
				Hide();
			});
		}
		
		
		//Designer
		
		
		protected virtual void Build ()
		{
			Stetic.Gui.Initialize (this);
			// Widget ExplorerClientApplication.FrmEraseFiles
			this.Name = "ExplorerClientApplication.FrmEraseFiles";
			this.Title = Mono.Unix.Catalog.GetString ("Elimina File");
			this.WindowPosition = Gtk.WindowPosition.CenterOnParent;
			// Container child ExplorerClientApplication.FrmEraseFiles.Gtk.Container+ContainerChild
			this.vbox6 = new Gtk.VBox ();
			this.vbox6.Name = "vbox6";
			this.vbox6.Spacing = 6;
			this.vbox6.BorderWidth = 7;
			// Container child vbox6.Gtk.Box+BoxChild
			this.pbDelete = new Gtk.ProgressBar ();
			this.pbDelete.Name = "pbDelete";
			this.vbox6.Add (this.pbDelete);
			Gtk.Box.BoxChild w1 = ((Gtk.Box.BoxChild)(this.vbox6 [this.pbDelete]));
			w1.Position = 0;
			w1.Expand = false;
			w1.Fill = false;
			w1.Padding = 10;
			// Container child vbox6.Gtk.Box+BoxChild
			this.hbuttonbox3 = new Gtk.HButtonBox ();
			this.hbuttonbox3.Name = "hbuttonbox3";
			// Container child hbuttonbox3.Gtk.ButtonBox+ButtonBoxChild
			this.btnCancel = new Gtk.Button ();
			this.btnCancel.CanFocus = true;
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.UseUnderline = true;
			// Container child btnCancel.Gtk.Container+ContainerChild
			Gtk.Alignment w2 = new Gtk.Alignment (0.5f, 0.5f, 0f, 0f);
			// Container child GtkAlignment.Gtk.Container+ContainerChild
			Gtk.HBox w3 = new Gtk.HBox ();
			w3.Spacing = 2;
			// Container child GtkHBox.Gtk.Container+ContainerChild
			Gtk.Image w4 = new Gtk.Image ();
			w4.Pixbuf = Stetic.IconLoader.LoadIcon (this, "gtk-cancel", Gtk.IconSize.Menu);
			w3.Add (w4);
			// Container child GtkHBox.Gtk.Container+ContainerChild
			Gtk.Label w6 = new Gtk.Label ();
			w6.LabelProp = Mono.Unix.Catalog.GetString ("Annulla");
			w6.UseUnderline = true;
			w3.Add (w6);
			w2.Add (w3);
			this.btnCancel.Add (w2);
			this.hbuttonbox3.Add (this.btnCancel);
			Gtk.ButtonBox.ButtonBoxChild w11 = ((Gtk.ButtonBox.ButtonBoxChild)(this.hbuttonbox3 [this.btnCancel]));
			w11.Expand = false;
			w11.Fill = false;
			this.vbox6.Add (this.hbuttonbox3);
			Gtk.Box.BoxChild w12 = ((Gtk.Box.BoxChild)(this.vbox6 [this.hbuttonbox3]));
			w12.Position = 1;
			w12.Expand = false;
			w12.Fill = false;
			this.Add (this.vbox6);
			if ((this.Child != null)) {
				this.Child.ShowAll ();
			}
			this.DefaultWidth = 260;
			this.DefaultHeight = 115;
			this.Show ();
			this.btnCancel.Clicked += new System.EventHandler (this.OnBtnCancelClicked);
		}

		protected virtual void OnBtnCancelClicked (object sender, System.EventArgs e)
		{
			// Abort is attempted only on a running worker; the window hides either way.
			if (DeleteThread != null && DeleteThread.IsAlive)
				DeleteThread.Abort ();
			Hide ();
		}
	}
}
