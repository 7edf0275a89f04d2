/*
 * Fills and reads the two file-list panels. CreatePanel sets up a list store holding icon, name,
 * size text, date text and the CustomFile itself, and the other methods read that object back from
 * column 4. BindFilesToList clears a panel and reloads it from a directory, adding a '..' row
 * except at a few top folders, and records the path as the left or right panel's folder. The
 * selection helpers set Selected on each CustomFile, and RenderPanel colours names from that flag.
 * The static fields are shared by the whole window, and Ready is false while a reload runs.
 */
using System;
using System.IO;
using Gtk;
using Gdk;
using GtkSharp;
using Gnome;

using ExplorerClientApplication.FileSystem;

namespace ExplorerClientApplication {
	public sealed class Panels {

        public Panels() {}

		public static string LeftPath;
		public static string RightPath;
		public static string LastCondition;
		public static TreeView SelectedPanel;

		public static bool Ready = true;

		/// <summary>
		/// The store's column order must match the AppendValues order in AddCustomFile. Column 4
		/// has no view column and only carries the entry object. Only the name column gets
		/// RenderPanel, so the selection colour shows on names alone.
		/// </summary>
		public static void CreatePanel (TreeView treePanel) {
			TreeViewColumn column;

			ListStore listStore = new ListStore (
				typeof (Gdk.Pixbuf),
				typeof (string),
				typeof (string),
				typeof (string),
				typeof (CustomFile)
			);

			treePanel.AppendColumn (" ", new CellRendererPixbuf(), "pixbuf", 0);
			column = treePanel.AppendColumn ("File", new CellRendererText(), "text", 1);
            treePanel.AppendColumn (Misc.UserTls(Translator.usDimensione), new CellRendererText(), "text", 2);
            treePanel.AppendColumn (Misc.UserTls(Translator.usModificato), new CellRendererText(), "text", 3);
		
			column.SetCellDataFunc (column.CellRenderers[0] , new TreeCellDataFunc(RenderPanel));
		
			treePanel.Model = listStore;
		}

		public static void BindFilesToList (string path , TreeView tv) {
			BindFilesToList ( path, tv, null);
		}

        	public static void BindFilesToList (string path , TreeView tv, ProgressBar pBar) {
			BindFilesToList (path, tv, pBar, null);
		}

		/// <summary>
		/// The progress bar has two steps, one after the directories and one after the files, and
		/// goes back to 0 at the end. A missing path leaves the panel and its stored path
		/// unchanged. Directories are listed first, then files.
		/// </summary>
		public static void BindFilesToList (string path , TreeView tv, ProgressBar pBar, Label lbPath)  {
			Ready = false;

			if ( pBar != null ) {
			    pBar.Adjustment.Lower = 0;
			    pBar.Adjustment.Value = 0;
			    pBar.Adjustment.Upper = 2 ;
			}

			if (!Directory.Exists (path)) {
				Ready = true;
				return;
			}

			// Any panel not named 'tvwLeft' is treated as the right one.
			if ( tv.Name == "tvwLeft" )
				LeftPath = path;
			else
				RightPath = path;

			if ( lbPath != null ) {
    				lbPath.Text = path;
			}

			((tv.Model) as Gtk.ListStore).Clear ();

			CustomFile cf;

			// There is no '..' row at the root, at the home folder or at any path starting with
			// '/media'.
			if ( path != "/" && path != Environment.GetFolderPath(Environment.SpecialFolder.Personal) && !path.StartsWith("/media") ) {
		
			    DirectoryInfo d = new DirectoryInfo(path);
			    cf  = new CustomFile ( path  );

			    // The parent row is synthetic: both dates are the current time, the size is 0, and
			    // Path is the parent's full path.
			    cf = new CustomFile ( TargetType.Parent,Icons.IconParent, ".." , d.Parent.FullName, System.DateTime.Now, System.DateTime.Now,  0 );
		
			    AddCustomFile ( cf , tv );
			}

			string[] dirs = Directory.GetDirectories (path);
			foreach (string d1 in dirs) {
				// The whole path is tested for '/.', so listing a folder that itself lies under a
				// dot-folder shows none of its subdirectories.
				if (d1.IndexOf("/.") == -1) {
					cf = new CustomFile ( d1 );
					AddCustomFile ( cf , tv );
				}
			}

			if ( pBar != null ) {
				pBar.Adjustment.Value = pBar.Adjustment.Value + 1;
				// Pumping pending events lets the bar redraw during the load.
				Utils.WaitGtkEvents();
			}
			
			string[] files = Directory.GetFiles (path);
			foreach (string f1 in files) {
				// Files are filtered by the Hidden attribute rather than by their name.
				if ((File.GetAttributes(f1) & FileAttributes.Hidden) == 0) {
					cf = new CustomFile ( f1  );
					AddCustomFile ( cf , tv );
				}
			}

			if ( pBar != null ) {
				pBar.Adjustment.Value = pBar.Adjustment.Value + 1;
				Utils.WaitGtkEvents();
			}

			
			tv.GrabFocus();

			if ( pBar != null )
				pBar.Adjustment.Value = 0;
			
			Ready = true;

			return;

		}

		/// <summary>
		/// 'N' uses the current culture's group separator and two decimals, so 1234 shows as
		/// '1,234.00' in an English culture.
		/// </summary>
		public static void AddCustomFile (CustomFile f, TreeView tv) {
	
			(tv.Model as Gtk.ListStore).AppendValues (
				f.Icon,
				f.Name,
				f.Size.ToString("N") ,
				f.Modified.ToShortDateString(),
				f
			);         
		}

		/// <summary>
		/// Selected names are drawn blue, and other names black, or green for symbolic links. The
		/// colour is set on every call because one renderer draws all rows.
		/// </summary>
		public static void RenderPanel (TreeViewColumn column, CellRenderer cell, TreeModel model, TreeIter iter) {

			Gdk.Color black = new Gdk.Color ( 0 , 0 , 0 );
			Gdk.Color blue = new Gdk.Color ( 0 , 0 , 255 );
			Gdk.Color green = new Gdk.Color ( 0 , 255 , 0 );

		        CustomFile cf = ( CustomFile ) model.GetValue ( iter , 4 );
			if ( cf != null ) { 
					if ( cf.Selected ) {
						(cell as CellRendererText).ForegroundGdk = blue;
						return;
					} else {
						(cell as CellRendererText).ForegroundGdk = black;
					}
			}
			if ( cf.TType == TargetType.Symbolic )
				(cell as CellRendererText).ForegroundGdk = green;
		}

		/// <summary>
		/// Applies one wildcard to every row, the '..' row included, setting matches to Condition
		/// and the rest to its opposite. Unlike DoSelectInverse, it emits no row-changed signal.
		/// </summary>
		public static void DoSelectChangeAll ( TreeView Panel, string WildCards, bool Condition ) {
			
		 TreeIter  iter;
	 	 TreeModel model = Panel.Model;
	 	 ListStore listStore = (ListStore) model;

		 if ( listStore.GetIterFirst (out iter) ) {
			do {
				CustomFile cf = ( CustomFile ) model.GetValue ( iter , 4 );
				cf.SetSelectByWildcard ( WildCards , Condition );
		 	} while ( listStore.IterNext ( ref iter ) );
		 }
		}

		/// <summary>
		/// Passes each row's flipped flag, so a matching row flips and a non-matching row gets
		/// !(!Selected), which keeps its flag. With '*', every row flips. EmitRowChanged makes the
		/// view redraw each row in its new colour.
		/// </summary>
		public static void DoSelectInverse ( TreeView  Panel , string WildCards) {
			
		 TreeIter  iter;
	 	 TreeModel model = Panel.Model;
	 	 ListStore listStore = (ListStore) model;

		 if ( listStore.GetIterFirst (out iter) ) {
			do {
				CustomFile cf = ( CustomFile ) model.GetValue ( iter , 4 );
				cf.SetSelectByWildcard ( WildCards , !cf.Selected );
		 	    TreePath p = listStore.GetPath(iter);
			    listStore.EmitRowChanged(p,iter);
		 	} while ( listStore.IterNext ( ref iter ) );
		 }
		}

		/// <summary>
		/// Counts the selected entries, then copies them in row order into an array of exactly that
		/// size. If none is marked, the row under the cursor is returned alone, and it may be the
		/// '..' row because it is read straight from column 4. Null comes back when the panel is
		/// empty or nothing is marked or focused.
		/// </summary>
		public static CustomFile[] GetCustomFilesSelected ( TreeView Panel ) {

		    int Counter=0;
		    CustomFile[] AttContent = GetCustomFiles ( Panel );
		    CustomFile[] ReturnValue = null;

		    if ( AttContent == null )
			return null;

                    foreach (CustomFile x in AttContent) {
                            if ( x.Selected )
                                Counter++;
                    }

                    if (Counter>0) {

                        ReturnValue = new CustomFile[Counter];
                        Counter=0;

                        foreach (CustomFile x in AttContent) {
                                if ( x.Selected ) {
                                    ReturnValue.SetValue ( x,  Counter);
                                    Counter++;
                                }
                        }
                    } 

		    Gtk.TreeIter iter;

                    if ( ReturnValue == null && Panel.Selection.GetSelected( out iter) ) {
                        ReturnValue = new CustomFile[1];
                        ReturnValue.SetValue (Panel.Model.GetValue( iter , 4), 0 );
                    } 

		    return ReturnValue;
		}

	        /// <summary>
	        /// Returns every row's entry except '..'. The array is one shorter when the first row
	        /// is '..', which matches BindFilesToList adding that row first. An empty model gives
	        /// null.
	        /// </summary>
	        public static CustomFile[] GetCustomFiles ( TreeView Panel ) {
		    Gtk.TreeIter iter;
		    int Counter=0;
		    CustomFile[] ReturnValue = null;
                    
		    if ( Panel.Model.GetIterFirst(out iter ) ) {
				if ( ! Panel.Model.GetValue(iter,1).ToString ().Equals("..") ) {
					ReturnValue = new CustomFile[ Panel.Model.IterNChildren() ];
				} else {
				 		ReturnValue = new CustomFile[ Panel.Model.IterNChildren() - 1 ];
				}
				do {
					if ( ! Panel.Model.GetValue(iter,1).ToString ().Equals("..") ) {
						ReturnValue.SetValue ( (CustomFile) Panel.Model.GetValue(iter,4) , Counter);
				    Counter++;
					}
				} while ( Panel.Model.IterNext(ref iter ) );
		    }
		    return ReturnValue;
		}
	}
}
