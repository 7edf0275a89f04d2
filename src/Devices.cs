/*
 * Shows a window listing the drives that the GNOME VFS volume monitor reports, and lets the user
 * mount, unmount or eject the chosen drive or jump to where it is mounted. LoadDevices fills the
 * combo box model with an icon, a display name and the Drive object itself, and every handler
 * reads the Drive back from column 2 of the active row. ChangeState works out which buttons are
 * enabled from the drive's mounted state and type. It runs when the selection changes, and again
 * three seconds after each mount, unmount or eject callback. Go raises GotoReturn with the local
 * path of the drive's first mounted volume and then hides the window.
 */
using System;
using Gtk;
using Gdk;
using Gnome;
using Gnome.Vfs;

namespace ExplorerClientApplication
{
	public class Devices : Gtk.Window
	{
		protected Gtk.Button btnGo;
		protected Gtk.Button btnMount;
		protected Gtk.Button btnUnmount;
		protected Gtk.Button btnEject;
		protected Gtk.Button btnClose;
		protected Gtk.ComboBox cmbDevice;
		
		public Devices() : base("")
		{
			// Build must come first because LoadDevices packs renderers into the cmbDevice that
			// Build creates; translation runs once all widgets exist.
			Build();
			GlobalData.translator.TranslateUserForm(this);
			LoadDevices();
		}
		
		/// <summary>
		/// Builds a button that holds a menu-size stock icon and a localized caption inside a
		/// centered alignment. The inner label's name replaces the first three characters of the
		/// button name with "lb", so "btnMount" gives "lbMount"; a name shorter than three
		/// characters would throw.
		/// </summary>
		private Gtk.Button CreateButton(string name, string icon, string caption)
		{
			Gtk.Button button = new Gtk.Button();
			button.CanFocus = true;
			button.Name = name;
			Gtk.Alignment w1 = new Gtk.Alignment(0.5F, 0.5F, 0F, 0F);
			Gtk.HBox w2 = new Gtk.HBox();
			w2.Spacing = 2;
			Gtk.Image w3 = new Gtk.Image();
			w3.Pixbuf = Stetic.IconLoader.LoadIcon(this, icon, Gtk.IconSize.Menu);
			w2.Add(w3);
			Gtk.Label w4 = new Gtk.Label();
			w4.Name = "lb" + name.Substring(3);
			w4.LabelProp = Mono.Unix.Catalog.GetString(caption);
			w2.Add(w4);
			w1.Add(w2);
			button.Add(w1);
			return button;
		}
		
		protected virtual void Build()
		{
			Stetic.Gui.Initialize(this);
			this.Name = "ExplorerClientApplication.Devices";
			this.Title = Mono.Unix.Catalog.GetString("Dispositivi");
			this.WindowPosition = Gtk.WindowPosition.Center;
			Gtk.VBox vbox1 = new Gtk.VBox();
			vbox1.Name = "vbox1";
			vbox1.Spacing = 6;
			vbox1.BorderWidth = 8;
			this.cmbDevice = new Gtk.ComboBox();
			this.cmbDevice.Name = "cmbDevice";
			vbox1.Add(this.cmbDevice);
			Gtk.Box.BoxChild w1 = (Gtk.Box.BoxChild)vbox1[this.cmbDevice];
			w1.Expand = false;
			w1.Fill = false;
			Gtk.HButtonBox hbuttonbox1 = new Gtk.HButtonBox();
			hbuttonbox1.Name = "hbuttonbox1";
			hbuttonbox1.Spacing = 6;
			this.btnGo = CreateButton("btnGo", "gtk-jump-to", "Vai");
			this.btnMount = CreateButton("btnMount", "gtk-connect", "Monta");
			this.btnUnmount = CreateButton("btnUnmount", "gtk-disconnect", "Smonta");
			this.btnEject = CreateButton("btnEject", "gtk-goto-top", "Espelli");
			this.btnClose = CreateButton("btnClose", "gtk-close", "Chiudi");
			foreach (Gtk.Button b in new Gtk.Button[] { btnGo, btnMount, btnUnmount, btnEject, btnClose })
			{
				// Only Close starts enabled; the other buttons stay disabled until ChangeState
				// sees a selected drive.
				b.Sensitive = b == btnClose;
				hbuttonbox1.Add(b);
			}
			vbox1.Add(hbuttonbox1);
			Gtk.Box.BoxChild w2 = (Gtk.Box.BoxChild)vbox1[hbuttonbox1];
			w2.Position = 1;
			w2.Expand = false;
			w2.Fill = false;
			this.Add(vbox1);
			if (this.Child != null)
				this.Child.ShowAll();
			this.DefaultWidth = 460;
			this.Show();
			this.cmbDevice.Changed += new System.EventHandler(this.OnCmbDeviceChanged);
			this.btnGo.Clicked += new System.EventHandler(this.OnBtnGoClicked);
			this.btnMount.Clicked += new System.EventHandler(this.OnBtnMountClicked);
			this.btnUnmount.Clicked += new System.EventHandler(this.OnBtnUnmountClicked);
			this.btnEject.Clicked += new System.EventHandler(this.OnBtnEjectClicked);
			this.btnClose.Clicked += new System.EventHandler(this.OnBtnCloseClicked);
		}
		
		/// <summary>
		/// Raised by Go with the drive's local path; nothing is raised when no handler is attached.
		/// </summary>
		public event GotoEventHandler GotoReturn;
		
		protected void LoadDevices()
		{
			//DEVICE
			CellRendererPixbuf crpDevice = new CellRendererPixbuf();
			CellRendererText crtDevice = new CellRendererText();
			// Column 0 is the icon, column 1 the display name and column 2 the Drive object that
			// every handler casts back.
			ListStore liststoreDevice = new ListStore(typeof(Gdk.Pixbuf), typeof(string), typeof(Drive));

			cmbDevice.PackStart(crpDevice, false);
			cmbDevice.PackStart(crtDevice, true);
			cmbDevice.AddAttribute(crpDevice, "pixbuf", 0);
			cmbDevice.AddAttribute(crtDevice, "text", 1);			
			
			Gnome.Vfs.VolumeMonitor volMon = Gnome.Vfs.VolumeMonitor.Get();
			Gnome.Vfs.Drive[] drives = volMon.ConnectedDrives;
			Gdk.Pixbuf icon;
			foreach(Gnome.Vfs.Drive d in drives)
			{
				// Floppies and the three optical types get fixed icons; any other drive is looked
				// up in the icon theme by the icon name it reports.
				if(d.DeviceType == Gnome.Vfs.DeviceType.Floppy) //Floppy
				{
					icon = Icons.IconFloppy;
				}
				else if(d.DeviceType == Gnome.Vfs.DeviceType.Cdrom || d.DeviceType == Gnome.Vfs.DeviceType.AudioCd || d.DeviceType == Gnome.Vfs.DeviceType.VideoDvd) //CD
				{
					icon = Icons.IconCd;
				}
				else
				{
					icon = Icons.GetIconTheme(d.Icon);
				}
				
				liststoreDevice.AppendValues(icon, d.DisplayName, d);

			}
			
			cmbDevice.Model = liststoreDevice;
						
		}
		
		/// <summary>
		/// If no row is active, no button changes. Returning false matters when this runs as a GLib
		/// timeout, because false makes the timeout fire once instead of repeating.
		/// </summary>
		protected bool ChangeState()
		{
			TreeIter iter;
	
			if(cmbDevice.GetActiveIter(out iter))
			{
				Drive d = (Drive)cmbDevice.Model.GetValue(iter, 2);
				
				if(d.IsMounted)
				{
					btnMount.Sensitive = false;
					btnUnmount.Sensitive = true;
					btnGo.Sensitive = true;
					
					// Eject is offered only for a mounted optical drive; a mounted floppy, for
					// example, gets Mount disabled, Unmount and Go enabled, and Eject disabled.
					if(d.DeviceType == Gnome.Vfs.DeviceType.AudioCd || d.DeviceType == Gnome.Vfs.DeviceType.Cdrom || d.DeviceType == Gnome.Vfs.DeviceType.VideoDvd)
					{
						btnEject.Sensitive = true;
					}
					else
					{
						btnEject.Sensitive = false;
					}
				}
				else
				{
					btnMount.Sensitive = true;
					btnUnmount.Sensitive = false;
					btnGo.Sensitive = false;
					btnEject.Sensitive = false;
				}	
			}
						
			return false;
		}

		protected virtual void OnBtnMountClicked(object sender, System.EventArgs e)
		{
			TreeIter iter;
			
			if(cmbDevice.GetActiveIter(out iter))
			{
				Drive d = (Drive)cmbDevice.Model.GetValue(iter, 2);				
				d.Mount(new VolumeOpCallback(OnVolumeMountChange));
			}

		}

		protected virtual void OnCmbDeviceChanged(object sender, System.EventArgs e)
		{
			ChangeState();
		}

		protected void OnVolumeMountChange(bool Succeded, string error, string detailed_error)
		{
			// The success flag and error texts are not examined; the buttons are recomputed 3000
			// ms later from whatever state the drive has then.
			GLib.Timeout.Add(3000, new GLib.TimeoutHandler(ChangeState));	
		}

		protected virtual void OnBtnUnmountClicked(object sender, System.EventArgs e)
		{
			TreeIter iter;
			
			if(cmbDevice.GetActiveIter(out iter))
			{
				Drive d = (Drive)cmbDevice.Model.GetValue(iter, 2);				
				d.Unmount(new VolumeOpCallback(OnVolumeMountChange));
			}

		}

		protected virtual void OnBtnCloseClicked(object sender, System.EventArgs e)
		{
			Hide();
			Destroy();
		}

		protected virtual void OnBtnEjectClicked(object sender, System.EventArgs e)
		{		
			TreeIter iter;
			
			if(cmbDevice.GetActiveIter(out iter))
			{
				Drive d = (Drive)cmbDevice.Model.GetValue(iter, 2);				
				d.Eject(new VolumeOpCallback(OnVolumeMountChange));
			}
		}

		protected virtual void OnGotoReturnPress(GotoDeviceEventArgs args)
		{
			if(GotoReturn != null)
			{
				GotoReturn(this, args);
			}
		}

		protected virtual void OnBtnGoClicked(object sender, System.EventArgs e)
		{
			TreeIter iter;
			
			if(cmbDevice.GetActiveIter(out iter))
			{
				Drive d = (Drive)cmbDevice.Model.GetValue(iter, 2);	
				
				if(GotoReturn != null)
				{
					// Go is enabled only while ChangeState saw the drive mounted; the activation
					// URI of the first mounted volume is turned into a local path for the event.
					OnGotoReturnPress(new GotoDeviceEventArgs(Gnome.Vfs.Uri.GetLocalPathFromUri(((Volume)d.MountedVolumes[0]).ActivationUri)));
				}				
			}
			
			Hide();
		}
		
		/// <summary>
		/// Tries the types in argument order and selects the first row whose drive matches. With
		/// (Cdrom, Floppy) and only a floppy present, the floppy row is chosen. If nothing matches,
		/// the selection is left unchanged.
		/// </summary>
		public void SetSelectDrive(params Gnome.Vfs.DeviceType[] type)
		{
			TreeIter iter;
			
			foreach (Gnome.Vfs.DeviceType dev in type) 
			{
			    if (cmbDevice.Model.GetIterFirst (out iter)) 
			    {
			        do 
			        {
				        Drive d = (Drive)cmbDevice.Model.GetValue(iter, 2);	
				
				        if(d.DeviceType == dev) 
				        {
				            cmbDevice.SetActiveIter(iter);
							
				            return;
				        }				
			        } while (cmbDevice.Model.IterNext (ref iter));
			    }
			}
		}
		
	}
}
