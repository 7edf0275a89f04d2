/*
 * Runs a two-pane file manager window. Each side has a device combo, a path label and a tree view
 * whose rows carry a CustomFile in column 4. The Panels helper holds both current paths and a
 * SelectedPanel that later steps read. Button handlers pick a side, set SelectedPanel where needed
 * and call shared routines to navigate, rename, create, delete, copy or move. The copy, move and
 * delete dialogs rebind the affected panes when they are hidden. Volume mount and unmount events
 * rebuild both device lists, and the ricaricaDispositivi flag lets a rebuild keep a still-mounted
 * choice without moving the pane.
 */
using System;
using Gtk;
using Gdk;
using Gnome.Vfs;

namespace ExplorerClientApplication
{
public partial class FrmFileManager : Gtk.Window
{
        /// <summary>
        /// Mount and unmount events both rebuild the two device combos, so a drive that appears or
        /// goes away is reflected on both sides.
        /// </summary>
        protected void VolumeChanged (object o, VolumeMountedArgs args)
        {
            	LoadDevices(cbSelezionaL);
            	LoadDevices(cbSelezionaR);
        }
        
        protected void VolumeChanged (object o, VolumeUnmountedArgs args)
        {
            	LoadDevices(cbSelezionaL);
            	LoadDevices(cbSelezionaR); 
        }

        /// <summary>
        /// Build must run first because the translator and Initialize both work on the widgets it
        /// creates. Build also connects the widget handlers, so they are already live while
        /// Initialize fills the panes and combos.
        /// </summary>
        public FrmFileManager(): base (Gtk.WindowType.Toplevel)
        {
            Build();
            GlobalData.translator.TranslateUserForm(this);
	    	Initialize();
        }

        protected virtual void OnTvwKeyPressEvent (object o, Gtk.KeyPressEventArgs args)
        {
        	
        }

        protected virtual void OnTvwFocusGrabbed (object sender, System.EventArgs e)
        {
            
        }

        protected virtual void OnTvwCursorChanged (object sender, System.EventArgs e)
        {

        }

	/// <summary>
	/// ConnectBefore makes this handler run ahead of the TreeView's own button handling. A double
	/// click with at least one selected row acts only on the first selected row, passing its
	/// CustomFile from column 4 to DoAction.
	/// </summary>
	[GLib.ConnectBefore]
        protected virtual void OnTvwButtonPressEvent (object o, Gtk.ButtonPressEventArgs args)
        {
        	if (args.Event.Type == EventType.TwoButtonPress && ((TreeView)o).Selection.CountSelectedRows() > 0)
			{
				TreeIter iter;
				TreeModel model;
				TreePath[] path = ((TreeView)o).Selection.GetSelectedRows(out model);
				model.GetIter(out iter, path[0]);
				
				var cf = (ExplorerClientApplication.FileSystem.CustomFile)model.GetValue(iter, 4);
	        	DoAction(cf, (TreeView)o);
			}
        }
        
        protected void Initialize()
        {
			// Vfs must be initialized before the VolumeMonitor below is used.
			Gnome.Vfs.Vfs.Initialize();

			// Each view is set up by CreatePanel before the first BindFilesToList fills it. The
			// left pane starts in the personal folder and the right pane in the desktop folder.
			Panels.CreatePanel(tvwLeft);
			Panels.CreatePanel(tvwRight);	

			Panels.LeftPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
			Panels.RightPath = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
			Panels.BindFilesToList(Panels.LeftPath, tvwLeft, pbMain, lbPathL);
			Panels.BindFilesToList(Panels.RightPath, tvwRight, pbMain, lbPathR);
			
			tvwLeft.Selection.Mode = Gtk.SelectionMode.Multiple;
			tvwRight.Selection.Mode = Gtk.SelectionMode.Multiple;
			// Both views share one static handler, which keeps each row's CustomFile.Selected flag
			// in step with the view's selection.
			tvwLeft.Selection.Changed += new EventHandler (OnSelectionChanged);
			tvwRight.Selection.Changed += new EventHandler (OnSelectionChanged);
			
			LoadDevices(cbSelezionaL);
			LoadDevices(cbSelezionaR);
			
			VolumeMonitor mon = VolumeMonitor.Get ();
			mon.VolumeMounted += new VolumeMountedHandler (VolumeChanged);
			mon.VolumeUnmounted += new VolumeUnmountedHandler (VolumeChanged);
			
			tvwLeft.GrabFocus();
        }

        /// <summary>
        /// Works on Panels.SelectedPanel, which the rename buttons set first, and on its first
        /// selected row. Those buttons only call it when exactly one row is selected.
        /// </summary>
        protected void Rename()
        {
          	TreeIter iter;
			TreeModel model;
			TreePath[] path = Panels.SelectedPanel.Selection.GetSelectedRows(out model);
			model.GetIter(out iter, path[0]);
			
            var cf = (ExplorerClientApplication.FileSystem.CustomFile)Panels.SelectedPanel.Model.GetValue(iter, 4);
            NewItem nd = new NewItem(Misc.UserTls(Translator.usRinomina), Misc.UserTls(Translator.usNuovoNome), cf.Name);
            string newName = nd.RunDialog();
            nd.Destroy();
            // Nothing happens unless the dialog ends with Ok and the name differs. On success, the
            // new name is written back into column 1 of the same row instead of rebinding the
            // pane. A failed rename only shows an error.
            if (nd.ResponseType == (int)ResponseType.Ok && newName != cf.Name)
            {
                try
                {
                    cf.RenameTo(newName);
                    Panels.SelectedPanel.Model.SetValue(iter, 1, cf.Name);
                }
                catch (Exception err)
                {
                    Utils.ShowErrorMessage(this, string.Format(Misc.UserTls(Translator.usImpossibileRinominareIlFile) + " : {0}", err.Message));
                }
            }
        }

        protected void NewFolder(TreeView panel)
        {
            NewItem nd = new NewItem(Misc.UserTls(Translator.usNuovaCartella), Misc.UserTls(Translator.usNuovaCartella));
            string folderName = nd.RunDialog();
            nd.Destroy();
            // A blank or whitespace-only name creates nothing.
            if (folderName.Trim() != "")
            {
                // The side is chosen by name: "tvwLeft".IndexOf("Left") is 3, so > 0 selects the
                // left side, while "tvwRight" gives -1 and selects the right.
                string path = panel.Name.IndexOf("Left") > 0 ? Panels.LeftPath : Panels.RightPath;
            
                try
                {
                	// The folder is created in that side's current path, and the returned item is
                	// added to the view without rebinding it.
                	Panels.AddCustomFile(ExplorerClientApplication.FileSystem.Files.CreateFolder(path, folderName), panel.Name.IndexOf("Left") > 0 ? tvwLeft : tvwRight);
                } 
                catch (Exception err)
                {
                    Utils.ShowErrorMessage(this, string.Format(Misc.UserTls(Translator.usImpossibileCrearelaCartella) + " : {0}", err.Message));
                }
            }
        }       
        
        protected void RefreshPanel()
        {
            // Rebinds whichever view is Panels.SelectedPanel, using that side's stored path and
            // path label.
            if (Panels.SelectedPanel.Name.IndexOf("Left") > 0)
                Panels.BindFilesToList(Panels.LeftPath, tvwLeft, pbMain, lbPathL);
            else
                Panels.BindFilesToList(Panels.RightPath, tvwRight, pbMain, lbPathR);
        }
        
        protected void DoAction(ExplorerClientApplication.FileSystem.CustomFile cf, TreeView panel)
        {

			// Only Root, Parent and Dir entries are navigated, each by binding cf.Path into the
			// clicked view. Any other type does nothing on double click.
			switch (cf.TType)
			{
				case ExplorerClientApplication.FileSystem.TargetType.Root:
					Panels.BindFilesToList(cf.Path, panel, pbMain, panel.Name.IndexOf("Left") > 0 ? lbPathL : lbPathR);
					break;
				case ExplorerClientApplication.FileSystem.TargetType.Parent:
					Panels.BindFilesToList(cf.Path, panel, pbMain, panel.Name.IndexOf("Left") > 0 ? lbPathL : lbPathR);
					break;
				case ExplorerClientApplication.FileSystem.TargetType.Dir:
					Panels.BindFilesToList(cf.Path, panel, pbMain, panel.Name.IndexOf("Left") > 0 ? lbPathL : lbPathR);
					break;
			}
        }
        
        protected void DelFiles(TreeView panel)
        {
            // SelectedPanel is set before the dialog opens, so the RefreshPanel call from
            // OnDeleteDialogHidden rebinds this same side.
            Panels.SelectedPanel = panel;
            FrmEraseFiles fef = new FrmEraseFiles();
            fef.Hidden += new EventHandler(OnDeleteDialogHidden);
            fef.Show(panel);
        }

        /// <summary>
        /// The chosen side becomes Panels.SelectedPanel. Its selected files are handed to the copy
        /// dialog with the other side's current path as the target. The copy is recursive and does
        /// not follow symbolic links.
        /// </summary>
        protected void CopyFiles(bool leftToright)
        {
            string source;
            string target;

            if (leftToright)
            {
                source = Panels.LeftPath;
                target = Panels.RightPath;
                Panels.SelectedPanel = tvwLeft;
            }
            else
            {
                source = Panels.RightPath;
                target = Panels.LeftPath;
                Panels.SelectedPanel = tvwRight;
            }
       
            var copyDlg = new FrmCopyFiles();
			copyDlg.FollowSymLinks = false;
			copyDlg.RecursiveDirs = true;
			copyDlg.SilentDialog = true;
            copyDlg.Hidden += new EventHandler(OnCopyDialogHidden);
            copyDlg.Start(Panels.GetCustomFilesSelected(Panels.SelectedPanel), target);
        }
        
        /// <summary>
        /// Follows the same flow as CopyFiles, but sets DeleteSourceUris and follows symbolic
        /// links.
        /// </summary>
        protected void MoveFiles(bool leftToright)
        {
            string source;
            string target;

            if (leftToright)
            {
                source = Panels.LeftPath;
                target = Panels.RightPath;
                Panels.SelectedPanel = tvwLeft;
            }
            else
            {
                source = Panels.RightPath;
                target = Panels.LeftPath;
                Panels.SelectedPanel = tvwRight;
            }
            var copyDlg = new FrmCopyFiles();
            copyDlg.DeleteSourceUris = true;
            copyDlg.FollowSymLinks = true;
			copyDlg.RecursiveDirs = true;
			copyDlg.SilentDialog = true;
            copyDlg.Hidden += new EventHandler(OnMoveDialogHidden);
            copyDlg.Start(Panels.GetCustomFilesSelected(Panels.SelectedPanel), target);
        }

        protected virtual void OnDeleteDialogHidden(object sender, System.EventArgs args)
        {
            RefreshPanel();
        }

        protected virtual void OnCopyDialogHidden(object sender, System.EventArgs args)
        {
            // A copy changes only the target, which is the side opposite SelectedPanel, so only
            // that pane is rebound.
            if (Panels.SelectedPanel.Name.IndexOf("Left") > 0)
                Panels.BindFilesToList(Panels.RightPath, tvwRight, pbMain, lbPathR);
            else
                Panels.BindFilesToList(Panels.LeftPath, tvwLeft, pbMain, lbPathL);
        }

        protected virtual void OnMoveDialogHidden(object sender, System.EventArgs args)
        {
            // A move changes both the source and target folders, so both panes are rebound.
            Panels.BindFilesToList(Panels.LeftPath, tvwLeft, pbMain, lbPathL);
            Panels.BindFilesToList(Panels.RightPath, tvwRight, pbMain, lbPathR);
        }        

        protected virtual void OnBtCopyLTRClicked(object sender, System.EventArgs e)
        {
            // The copy, move and delete buttons do nothing when their source view has no selected
            // row.
            if (tvwLeft.Selection.CountSelectedRows() > 0)
            {
                CopyFiles(true);
            }
        }

        protected virtual void OnBtCopyRTLClicked(object sender, System.EventArgs e)
        {
            if (tvwRight.Selection.CountSelectedRows() > 0)
            {
                CopyFiles(false);
            }
        }      

        /// <summary>
        /// First clears the flag on every row of the model (the first row, then each following row
        /// via IterNext). Then it sets the flag on each selected row, so a row that was just
        /// deselected does not keep a true flag.
        /// </summary>
        private static void OnSelectionChanged (object o, EventArgs args)
		{
            TreeIter iter;
            TreeModel model;
            TreePath[] path = ((TreeSelection)o).GetSelectedRows(out model);

            if (model.GetIterFirst(out iter))
            {
				var cf = (ExplorerClientApplication.FileSystem.CustomFile)model.GetValue(iter, 4);
                cf.Selected = false;
            }
            
			while (model.IterNext(ref iter))
			{
				var cf = (ExplorerClientApplication.FileSystem.CustomFile)model.GetValue(iter, 4);
                cf.Selected = false;
            };
            
            foreach (TreePath p in path)
            {
                model.GetIter(out iter, p);
				var cf = (ExplorerClientApplication.FileSystem.CustomFile)model.GetValue(iter, 4);
                cf.Selected = true;
            }
		}
        
        protected virtual void OnBtMoveLRClicked (object sender, System.EventArgs e)
        {
            if (tvwLeft.Selection.CountSelectedRows() > 0)
            {
                MoveFiles(true);
            }
        }

        protected virtual void OnBtMoveRLClicked (object sender, System.EventArgs e)
        {
            if (tvwRight.Selection.CountSelectedRows() > 0)
            {
                MoveFiles(false);
            }
        }
        
        protected void GoHome(TreeView panel)
        {
            // Home is always the personal folder, on either side; the device combo is not touched
            // here.
            if (panel.Name.IndexOf("Left") > 0)
                Panels.BindFilesToList(Environment.GetFolderPath(Environment.SpecialFolder.Personal), panel, pbMain, lbPathL);
            else
                Panels.BindFilesToList(Environment.GetFolderPath(Environment.SpecialFolder.Personal), panel, pbMain, lbPathR);
        }

        protected void GoUP(TreeView panel)
        {
            string path = panel.Name.IndexOf("Left") > 0 ? Panels.LeftPath : Panels.RightPath;
            // Going up is refused at "/", at the personal folder and at any path starting with
            // "/media". Otherwise the directory's parent is shown, for example "/home/u/Documents"
            // becomes "/home/u".
            if (path != "/" && path != Environment.GetFolderPath(Environment.SpecialFolder.Personal) && !path.StartsWith("/media"))
            {
	            var dir = new System.IO.DirectoryInfo(path);
	            path = dir.Parent.ToString();
	            if (panel.Name.IndexOf("Left") > 0)
	                Panels.BindFilesToList(path, panel, pbMain, lbPathL);
	            else
	                Panels.BindFilesToList(path, panel, pbMain, lbPathR);
            }
        }
                             
        protected virtual void OnBtMoveUPLClicked (object sender, System.EventArgs e)
        {
            GoUP(tvwLeft);
        }

        protected virtual void OnBtMoveUPRClicked (object sender, System.EventArgs e)
        {
            GoUP(tvwRight);
        }

        protected virtual void OnBtHomeLClicked(object sender, EventArgs e)
        {
            TreeIter iter;
            // Resets the combo to its first row, the Hard Disk entry with no drive, before showing
            // the personal folder.
            cbSelezionaL.Model.GetIterFirst(out iter);
            cbSelezionaL.SetActiveIter(iter);
            GoHome(tvwLeft);
        }

        protected virtual void OnBtHomeRClicked (object sender, System.EventArgs e)
        {
            TreeIter iter;
            cbSelezionaR.Model.GetIterFirst(out iter);
            cbSelezionaR.SetActiveIter(iter);
            GoHome(tvwRight);
        }

        protected virtual void OnBtNewFolderLClicked(object sender, EventArgs e)
        {
            NewFolder(tvwLeft);
        }

        protected virtual void OnBtNewFolderRClicked (object sender, System.EventArgs e)
        {
            NewFolder(tvwRight);
        }

        protected virtual void OnBtDeleteFileLClicked (object sender, System.EventArgs e)
        {
            if (tvwLeft.Selection.CountSelectedRows() > 0)
            {
                DelFiles(tvwLeft);
            }
        }

        protected virtual void OnBtDeleteFileRClicked (object sender, System.EventArgs e)
        {
            if (tvwRight.Selection.CountSelectedRows() > 0)
            {
                DelFiles(tvwRight);
            }
        }

	   /// <summary>
	   /// Rebuilds the combo's model with a fixed Hard Disk row followed by one row per connected
	   /// drive. The columns are icon, display name and Drive, with null for Hard Disk. Clear
	   /// removes the old renderers first, so repeated calls do not stack renderers.
	   /// </summary>
	   protected void LoadDevices(ComboBox cmbDevice)
	   {
                        
        TreeIter iter = TreeIter.Zero;
        // la voce scelta, ritrovata per nome nella nuova lista finché il suo disco è montato
        string attivo = cmbDevice.GetActiveIter(out iter) ? (string)cmbDevice.Model.GetValue(iter, 1) : null;
        // Reset so that, after the loop, Zero means that no mounted drive matched the previous
        // name.
        iter = TreeIter.Zero;
                        
		Gtk.CellRendererPixbuf iconCell = new Gtk.CellRendererPixbuf();
		Gtk.CellRendererText textCell = new Gtk.CellRendererText();
		Gtk.ListStore listStore = new Gtk.ListStore(typeof(Gdk.Pixbuf), typeof(string), typeof(Gnome.Vfs.Drive));
		cmbDevice.Clear();
		cmbDevice.PackStart(iconCell, false);
		cmbDevice.PackStart(textCell, true);
		cmbDevice.AddAttribute(iconCell, "pixbuf", 0);
		cmbDevice.AddAttribute(textCell, "text", 1);
		
		Gnome.Vfs.VolumeMonitor mon = Gnome.Vfs.VolumeMonitor.Get ();
		Gnome.Vfs.Drive[] drives = mon.ConnectedDrives;

		listStore.AppendValues(Icons.IconDirectory, "Hard Disk", null);
		
		foreach (Gnome.Vfs.Drive drive in drives)
		{
			Gdk.Pixbuf icon;
			
			// Floppy and optical drive types get the app's own icons; every other type uses the
			// theme icon the drive names.
			if (drive.DeviceType.Equals (Gnome.Vfs.DeviceType.Floppy))
				icon = Icons.IconFloppy;
			else if (drive.DeviceType.Equals (Gnome.Vfs.DeviceType.Cdrom) || drive.DeviceType.Equals (Gnome.Vfs.DeviceType.AudioCd) || drive.DeviceType.Equals (Gnome.Vfs.DeviceType.VideoDvd))
				icon = Icons.IconCd;
			else
			{
				icon = Icons.GetIconTheme(drive.Icon);
			}
			TreeIter riga = listStore.AppendValues(icon, drive.DisplayName, drive);
			// Only a mounted drive carrying the old display name is reselected; an unmounted one
			// falls through to the first row.
			if (drive.DisplayName == attivo && drive.IsMounted)
				iter = riga;
		}

		cmbDevice.Model = listStore;

		// Example: if "USB" was chosen and is now unmounted, iter stays Zero and becomes the Hard
		// Disk row. "USB" differs from "Hard Disk", so the flag stays false and the Changed
		// handler sends the pane home. If "USB" is still mounted, the names match and the flag
		// makes the handler skip during SetActiveIter.
		if (iter.Equals(TreeIter.Zero)) cmbDevice.Model.GetIterFirst(out iter);
		// la stessa voce di prima lascia il pannello dov'è
		ricaricaDispositivi = attivo == (string)listStore.GetValue(iter, 1);
		cmbDevice.SetActiveIter(iter);
		// Cleared straight away so later user choices are handled normally.
		ricaricaDispositivi = false;

		// Fallback to the first row when no row ended up active.
		if (!cmbDevice.GetActiveIter(out iter))
		{
		    	cmbDevice.Model.GetIterFirst(out iter);
		    	cmbDevice.SetActiveIter(iter);			
		}
		
       }
  
       /// <summary>
       /// While true, ComboDeviceChange ignores combo changes. It is only set during the
       /// SetActiveIter call in LoadDevices.
       /// </summary>
       private bool ricaricaDispositivi = false;

       /// <summary>
       /// A null Drive (the Hard Disk row) sends the pane home. A mounted drive opens the folder of
       /// its first mounted volume. A drive that is no longer mounted rebuilds this combo, and the
       /// rebuild falls back to the Hard Disk row.
       /// </summary>
       protected void ComboDeviceChange(ComboBox combo, TreeView panel, Label label) 
       {
            TreeIter iter;
            if (!ricaricaDispositivi && combo.GetActiveIter (out iter)) 
            {
        	Drive drive = (Drive)combo.Model.GetValue (iter, 2);

        	if (drive == null) 
        	{
        		GoHome(panel);
        	} 
        	else 
        		if (drive.IsMounted) 
        		{
					Volume volume = (Volume)drive.MountedVolumes[0];
					string path = System.Uri.UnescapeDataString(volume.ActivationUri.Replace("file://", ""));
					Panels.BindFilesToList(path, panel, pbMain, label);
				} 
				else 
				{
					LoadDevices(combo);
				}
			}
        }
        
       protected virtual void OnCbSelezionaLChanged(object sender, System.EventArgs e)
       {
            ComboDeviceChange(cbSelezionaL, tvwLeft, lbPathL);
        }

        protected virtual void OnCbSelezionaRChanged(object sender, System.EventArgs e)
        {
            ComboDeviceChange(cbSelezionaR, tvwRight, lbPathR);
        }

        protected virtual void OnBtRenameLClicked(object sender, System.EventArgs e)
        {
            // SelectedPanel is set even when the rename is skipped, because Rename reads it.
            Panels.SelectedPanel = tvwLeft;
            if (tvwLeft.Selection.CountSelectedRows() == 1)
            {
                Rename();
            }
        }

        protected virtual void OnBtRenameRClicked(object sender, System.EventArgs e)
        {
            Panels.SelectedPanel = tvwRight;
            if (tvwRight.Selection.CountSelectedRows() == 1)
            {
                Rename();
            }
        }

        // Cartella scelta in Dispositivi
        public void ShowFolder(string path)
        {
            // Always opens the folder in the left pane, whatever the current SelectedPanel is.
            Panels.BindFilesToList(path, tvwLeft, pbMain, lbPathL);
        }
}
}
