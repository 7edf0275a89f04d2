/*
 * Shows a modal end-of-session notice whose text is split across two labels. A timer raises it
 * every second while it is visible, and it hides after ten seconds or when Ok is pressed.
 */
using System;
using Gtk;
using Gdk;

namespace ExplorerClientApplication
{
	public partial class FrmLogoutPopup : Gtk.Window
	{
		public FrmLogoutPopup (string infos) : 
				base (Gtk.WindowType.Toplevel)
		{
			this.Build ();
			GlobalData.translator.TranslateUserForm(this);
			infos=infos.Replace("&euro","€");
			// Splits at the first "<BR>" only: "A<BR>B<BR>C" gives lbInfo1 "A" and lbInfo2
			// "B<BR>C"; with no marker, lbInfo2 is emptied.
			int i = infos.IndexOf("<BR>");
			if (i>=0)
			{
				this.lbInfo1.LabelProp=infos.Substring(0,i);
				infos=infos.Remove(0,i+"<BR>".Length);
				lbInfo2.LabelProp=infos;
			}
			else
			{
				this.lbInfo1.LabelProp=infos;
				this.lbInfo2.LabelProp="";
			}
                      
			Gdk.Color colore=new Gdk.Color(128,255,255);
			eventboxStatoPostazione.ModifyBg(StateType.Normal,colore);
			Pango.FontDescription font = Pango.FontDescription.FromString("Sans 10");
			font.Weight=Pango.Weight.Bold;
			lbStatoPostazione.ModifyFont(font);
                       
                       
			GLib.Timeout.Add(10000, new GLib.TimeoutHandler(winCloser));
			// Returning true repeats the one-second timer while the window is visible; once it is
			// hidden the timer returns false and stops.
			GLib.Timeout.Add(1000, new GLib.TimeoutHandler(BringToFront));

		}

		protected virtual void OnEventboxStatoPostazioneExposeEvent(object o, Gtk.ExposeEventArgs args)
		{
			Widget widget = (Widget)o;
                        
			Cairo.Context gr=Gdk.CairoHelper.Create(widget.GdkWindow);
                        
			int width=widget.Allocation.Size.Width;
			int height=widget.Allocation.Size.Height;
                       
			gr.Color=new Cairo.Color(0,0,0);
			gr.LineWidth=2;
			// Two nested black frames, inset 1 and 4 pixels, each 2 pixels wide.
			gr.Rectangle(1,1,width-2,height-2);
			gr.Rectangle(4,4,width-8,height-8);
			gr.Stroke();
                       
			gr.Target.Dispose();
			gr.Dispose();   
		}

		bool BringToFront()
		{
			if (this.Visible)
			{
				Present();
				return true;
			}
			return false;
		}

		protected virtual void OnBtOkClicked (object sender, System.EventArgs e)
		{
			Hide();
		}

		bool winCloser()
		{
			Hide();
			return false;
		}
	}
}
