/*
 * Modal SMS form. The constructor clears the fields and fills the remaining-characters label, and
 * KeyPress and EventAfter recompute that label as events arrive. btInvia_Click checks the number,
 * encodes line breaks and sends the request through GlobalData.server. On success it stores the
 * returned text as the new credit data.
 */
using System;
using Gtk;

namespace ExplorerClientApplication
{
	public partial class FrmInvioSMS : Gtk.Window
	{
		public FrmInvioSMS () : base (Gtk.WindowType.Toplevel)
		{
			this.Build();
            GlobalData.translator.TranslateUserForm(this);
			
			
			
			lbMittente.LabelProp = Misc.UserTls(Translator.usMittentedelmessaggioSMS); 
			tbTestoSMS.Buffer.Text = "";
			tbCellulare.Text = "";
			tbMittenteSMS.Text = "";

			// Both parameters are unused, so passing nulls just runs the counter once and replaces
			// the label's placeholder.
			KeyPress(null, null);
		}
		
		protected virtual void btInvia_Click (object sender, System.EventArgs e)
		{
			// Needs at least 8 characters and a true Misc.OnlyNumber result. A 7-digit number such
			// as "3331234" is rejected before any request is made.
			if (tbCellulare.Text.Length < 8 || !Misc.OnlyNumber(tbCellulare.Text))
			{
				GtkMessageBox.Show(this, Misc.UserTls(Translator.usIlcellularenonEcorretto));
				return;
			}
			// The clock cursor stays while the request runs; setting null afterwards restores the
			// window's default cursor.
			this.GdkWindow.Cursor = new Gdk.Cursor(Gdk.CursorType.Clock);
			string sms = tbTestoSMS.Buffer.Text;
			// "\r\n" is replaced before a lone "\r". If the order were reversed, each pair would
			// become "##13##" followed by a leftover "\n". A bare "\n" is not touched by either
			// line.
			sms = sms.Replace("\r\n","##13##");
			sms = sms.Replace("\r","##13##");
			VariablesData VADATI = new VariablesData();
			VADATI.textData = GlobalData.server.RichiestaInvioSMS(sms,tbCellulare.Text,tbMittenteSMS.Text, GlobalData.loginData.IntValue("IDUser"));
			
			this.GdkWindow.Cursor = null;
			
			if (VADATI.StringValue("ErrorMsg") != "")
			{
				GtkMessageBox.Show(this,VADATI.StringValue("ErrorMsg"));
			}
			else
			{
				GlobalData.creditData.textData = VADATI.textData;
				GtkMessageBox.Show(this,Misc.UserTls(Translator.usSMSinviato));
			}
		}


		protected void KeyPress(object sender, Gtk.KeyPressEventArgs args) 
		{
			// Counts against 160, so 25 characters typed show 135.
			lbCaratteriRimasti.LabelProp=Misc.UserTls(Translator.usCaratteririmasti) + " : " + (160 - tbTestoSMS.Buffer.Text.Length).ToString();
		}

		protected void EventAfter(object sender, Gtk.WidgetEventAfterArgs args) 
		{
			Gdk.Event e = args.Event;
			if (e.Type!=Gdk.EventType.KeyPress) //se non è la pressione di un tasto
			{ 
				KeyPress(null,null); //Simulo l'evento del KeyDown
			}
		}

	}
}
