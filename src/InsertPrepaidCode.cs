/*
 * Dialog that redeems a prepaid code. btRicarica_Click checks the code, asks the server to credit
 * it to the logged-in user, and copies the returned credit data into GlobalData.creditData. It
 * then sets ricaricaAccreditata and hides, so code that reads the flag later can tell whether
 * credit was applied.
 */
using System;


namespace ExplorerClientApplication
{
	public partial class FrmInsCodicePrepagato : Gtk.Window
	{
		public bool ricaricaAccreditata = false;
		public FrmInsCodicePrepagato() :  base (Gtk.WindowType.Toplevel)
		{
			this.Build();
			GlobalData.translator.TranslateUserForm(this);
			this.Title =  Misc.UserTls(Translator.usRicaricaPrepagata) ;
			ricaricaAccreditata = false;
		}

		protected void btRicarica_Click (object sender, EventArgs e)
		{
			// Only the length is checked here: exactly 8 characters, whether or not they are
			// digits.
			if (tbCodiceRicarica.Text.Length != 8)
			{
				GtkMessageBox.Show(this, Misc.UserTls(Translator.usIlcodicedellaricaricanonEcorretto));
				return;
			}
			VariablesData VADATI = new VariablesData();
			VADATI.textData = GlobalData.server.RichiestaAccreditoRicaricaPrepagata(tbCodiceRicarica.Text,GlobalData.loginData.IntValue("IDUser"));
			// A non-empty ErrorMsg stops here, leaving ricaricaAccreditata false and the credit
			// data unchanged.
			if (VADATI.StringValue("ErrorMsg") != "")
			{
				GtkMessageBox.Show(this, VADATI.StringValue("ErrorMsg"));
				return;
			}
			// Keeps the reply up to two characters before "Amount" starts. If "Amount" begins at
			// index 40, the first 38 characters become the credit data and the amount field is
			// left out.
			GlobalData.creditData.textData = VADATI.textData.Substring(0, VADATI.textData.IndexOf("Amount") - 2);
			string message =  Misc.UserTls(Translator.usLaricaricadiXXXEstataaccreditata).Replace("XXX",Misc.CurrencyString() + " " + VADATI.StringValue("Amount")) ;
			GtkMessageBox.Show(this,message);
			this.ricaricaAccreditata = true;
			this.Hide();
		}

		protected void tbCodiceRicarica_KeyPress (object sender, Gtk.KeyPressEventArgs e)
		{
		}

	}
}
