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
			LoadDevices();
		}
		
		public event GotoEventHandler GotoReturn;
		
		protected void LoadDevices()
		{
			//DEVICE
			CellRendererPixbuf crpDevice = new CellRendererPixbuf();
			CellRendererText crtDevice = new CellRendererText();
			ListStore liststoreDevice = new ListStore(typeof(Gdk.Pixbuf), typeof(string), typeof(Drive));

			cmbDevice.PackStart(crpDevice, false);
			cmbDevice.PackStart(crtDevice, true);
			cmbDevice.AddAttribute(crpDevice, "pixbuf", 0);
			cmbDevice.AddAttribute(crtDevice, "text", 1);			
			
			Gnome.Vfs.VolumeMonitor volMon = Gnome.Vfs.VolumeMonitor.Get();
			Gnome.Vfs.Drive[] dd = volMon.ConnectedDrives;
			Gdk.Pixbuf Img;
			foreach(Gnome.Vfs.Drive d in dd)
			{
				if(d.DeviceType == Gnome.Vfs.DeviceType.Floppy) //Floppy
				{
					Img = Icons.IconFloppy;
				}
				else if(d.DeviceType == Gnome.Vfs.DeviceType.Cdrom || d.DeviceType == Gnome.Vfs.DeviceType.AudioCd || d.DeviceType == Gnome.Vfs.DeviceType.VideoDvd) //CD
				{
					Img = Icons.IconCd;
				}
				else
				{
					Img = Icons.GetIconTheme(d.Icon);
				}
				
				liststoreDevice.AppendValues(Img, d.DisplayName, d);

			}
			
			cmbDevice.Model = liststoreDevice;
						
		}
		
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
					OnGotoReturnPress(new GotoDeviceEventArgs(Gnome.Vfs.Uri.GetLocalPathFromUri(((Volume)d.MountedVolumes[0]).ActivationUri)));
				}				
			}
			
			Hide();
		}
		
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
