/*
 * Lets the user pick an operator and type a password, then checks it against operator records from
 * GlobalData.serverData and the permission the current mode needs. The constructor runs Build,
 * fills the list and the combo box in one pass, and preselects the first operator. OK and Return
 * both go through btLogin_Click, which sets verified and hides the window only on success.
 */
using System.Collections.Generic;

namespace ExplorerClientApplication
{
class Operatore
	{
	public string login;
	public string password;
	public bool canClose;
	public bool canConfig;
	}

public partial class FrmVeriricaOperatore : Gtk.Window
{
 public bool configMode = false;
 public bool verified = false;
 /// <summary>
 /// Indexed in step with the cbOperatore rows, since CaricaOperatori appends to both in the same
 /// order and btLogin_Click uses the combo index on this list.
 /// </summary>
 List<Operatore> operatori = new List<Operatore>();

	public FrmVeriricaOperatore() :
		base(Gtk.WindowType.Toplevel)
	{
		this.Build();
		
		lbPredefinita.LabelProp = Misc.GenTls(Translator.gsPasswordPredefinita)+" : "+Misc.GenTls(Translator.gsCambiami);
		lbPredefinita.Visible = false;
		CaricaOperatori();
		GlobalData.translator.TranslateGeneralForm(this);
		cbOperatore.Active = 0;
		// Called directly so the default-password hint matches the preselected operator; it
		// returns early when nothing is selected.
		cbOperatore_SelectedIndexChanged(this,null);
		tePassword.HasFocus = true;
    }

	protected virtual void CaricaOperatori()
		{
		int totaleOperatori = GlobalData.serverData.IntValue("OperatoriCount");
		// Keys are 1-based: with OperatoriCount 2 the loop reads Operatore1.* and then
		// Operatore2.*. A count of zero or less adds nothing.
		for (int n=1;n<= totaleOperatori;n++)
			{
			Operatore op = new Operatore();
			op.login = GlobalData.serverData.StringValue("Operatore"+n.ToString()+".Login");
			op.password = GlobalData.serverData.StringValue("Operatore"+n.ToString()+".Password");
			op.canClose = GlobalData.serverData.BoolValue("Operatore"+n.ToString()+".opChiusura");
			op.canConfig = GlobalData.serverData.BoolValue("Operatore"+n.ToString()+".opConfig");
			
			operatori.Add(op);
			cbOperatore.AppendText(op.login);
			}
		tePassword.HasFocus = true;
		}


	private void btAnnulla_Click(object sender, System.EventArgs e)
	{
		Hide();
	}

	private void tePasswordEventAfter (object sender, Gtk.WidgetEventAfterArgs args)
	{
		if (args.Event.Type == Gdk.EventType.KeyPress)
		if (((Gdk.EventKey)args.Event).Key == Gdk.Key.Return)
			{
			btLogin_Click(null,null);
			}

	}

	protected virtual void btLogin_Click(object sender, System.EventArgs e)
	{
		verified = false;
		Operatore op = operatori[cbOperatore.Active];
		// Both sides are lowercased before comparing, so the lowercase default password prefilled
		// by cbOperatore_SelectedIndexChanged matches a stored one in any case.
		if (op.password.ToLower() != tePassword.Text.ToLower())
			{
			GtkMessageBox.Show(this,Misc.GenTls(Translator.gsImpossibileaccedereLapasswordnonEvalida));
			tePassword.HasFocus = true;
			return;
			}
		bool loginOk = false;
		if (configMode)
			{
			// In config mode canConfig decides; otherwise canClose does.
			loginOk = op.canConfig;
			}
		else
			{
			loginOk = op.canClose;
			}

		if (loginOk)
			{
			verified = true;
			Hide();
			}
		else
			{
			GtkMessageBox.Show(this,Misc.GenTls(Translator.gsLoperatorenonEabilitatoadeseguirequestaoperazione));

			}
	}

	protected virtual void cbOperatore_SelectedIndexChanged(object sender, System.EventArgs e)
	{
		if (cbOperatore.Active < 0)
			return;
		lbPredefinita.Visible = operatori[cbOperatore.Active].password.ToLower() == Misc.GenTls(Translator.gsCambiami).ToLower();
		if (lbPredefinita.Visible)
			{
			tePassword.Text = Misc.GenTls(Translator.gsCambiami).ToLower();

			}
	}

	protected virtual void SelectedIndexChanged(object sender, System.EventArgs e)
	{
	}
	}

}
