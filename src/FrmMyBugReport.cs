/*
 * Shows a modal bug report window with three actions. Text passed to SetErrorMsg is kept and, on
 * send, mailed over SMTP in a plain-text body with the language, the local IP and the user's
 * description from tvErrore. Restart logs out any open session, quits the GTK main loop, runs the
 * restart commands and sets exitApplication; ignore only hides the window.
 */
using System;
using System.Net.Mail;
using Gdk;
using Gtk;
using Mono.Unix;

namespace ExplorerClientApplication{
	public partial class FrmMyBugReport : Gtk.Window
	{
		public bool exitApplication = false;
		/// <summary>
		/// Never displayed; it only ends up in the mailed body, so it stays empty unless
		/// SetErrorMsg runs before send is pressed.
		/// </summary>
		string errorMsg = "";

		public FrmMyBugReport () :
			base (Gtk.WindowType.Toplevel)
		{
			Build ();
		}
		
		public void SetErrorMsg (string msg) {
			this.errorMsg = msg;
		}
		
		protected virtual void btIgnoraClicked (object sender, System.EventArgs e)
		{
			this.Hide ();
		}
		
		protected virtual void btRiavviaClicked (object sender, System.EventArgs e)
		{
			Lockdown.Unlock();

			if (GlobalData.logged) GlobalData.frmBrowserLogin.btLogout_Click(sender, e);
			this.Hide ();
			Gtk.Application.Quit();
			Misc.RunCommand("bash", "/usr/bin/ec", false);
			Misc.SudoRunCommand("killall ec4.exe");

			this.exitApplication = true;
		}
		
		protected virtual void btInviaClicked (object sender, System.EventArgs e)
		{
			// invia mail con contenuto
			MailMessage email = new MailMessage();
			email.From = new MailAddress ("support@vendor.example", "Linux Client");
			email.To.Add("support@vendor.example");
			email.Subject = "Linux Explorer Client Bug Report " + Misc.VersioneStr();
			email.IsBodyHtml = false;
			email.Body =  "Language=" + Language.NomiLingue[Language.Italiano,GlobalData.generalLanguage] + "\r\n" ;
			email.Body +=  "Local IP=" + Misc.GetLocalIPAddress() + "\r\n\r\n";
			email.Body +=  "Description : " + tvErrore.Buffer.Text + "\r\n\r\nError : " + errorMsg + "\r\n";
			SmtpClient smtp = new SmtpClient("www.vendor.example");
			smtp.Send(email);
			smtp.Dispose();
			email.Dispose();
			GtkMessageBox.Show(this, "Bug report has been sent. Thank you !");
			this.Hide ();
		}
		
	}
}
