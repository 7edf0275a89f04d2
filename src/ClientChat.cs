/*
 * Chat window for messages with an administrator. ShowChat stores the sender id, shows or focuses
 * the window and appends the incoming line. btInvia_Click sends the typed text to that id through
 * GlobalData.server and echoes it into the same transcript.
 */
using System;
using Gtk;
using Gdk;

namespace ExplorerClientApplication
{
	public partial class FrmClientChat : Gtk.Window
	{
		/// <summary>
		/// Stays -1 until the first ShowChat call, so a send made before any incoming message
		/// passes -1 as the recipient.
		/// </summary>
		public int IDManager = -1;

		public FrmClientChat() :  base (Gtk.WindowType.Toplevel)
		{
			this.Build();
			GlobalData.translator.TranslateUserForm(this);
			Misc.SetButtonText(btInvia,Misc.UserTls(Translator.usInviaSMS).Replace("SMS","").Trim());
		}

		private delegate void ShowChatDelegate(string msg, int IDManager);

		public void ShowChat(string msg, int IDManager)
		{
			// The latest sender's id replaces the previous one, so the next reply goes to whoever
			// wrote last.
			this.IDManager = IDManager;
			if (this.Visible == false)
				this.Show();
			else
				this.HasFocus = true;
			Gtk.TextBuffer tb = this.tbDiscussione.Buffer;
			tb.Text = tb.Text + "[" + Misc.UserTls(Translator.usAmministratore) + "] : " + msg + Environment.NewLine;
			this.Focus = tbMessaggio;
		}


		protected void btInvia_Click (object sender, EventArgs e)
		{
			GlobalData.server.MessaggioTesto(tbMessaggio.Buffer.Text, GlobalData.loginData.IntValue("IDUser"), this.IDManager);
			Gtk.TextBuffer tb = this.tbDiscussione.Buffer;
			tb.Text = tb.Text + "[" + GlobalData.loginData.StringValue("Name") + " " + GlobalData.loginData.StringValue("Lastname") + "]" + tbMessaggio.Buffer.Text + Environment.NewLine;
			// Cleared only after the text has been sent and echoed, so both steps use the same
			// text.
			tbMessaggio.Buffer.Text = "";
		}

	}
}
