/*
 * Builds the operator check window as a fixed-size, centred modal dialog whose widgets sit at
 * absolute pixel positions inside one Gtk.Fixed. It creates every field the form code uses and
 * shows the tree. Only then does it connect the combo, entry and button handlers, so Build must
 * run before any other code touches these widgets.
 */
namespace ExplorerClientApplication
{
	public partial class FrmVeriricaOperatore
	{
		private Gtk.Fixed fixed1;
		private Gtk.HSeparator hseparator1;
		private Gtk.Image imUsers;
		private Gtk.Label lbOperatore;
		private Gtk.ComboBox cbOperatore;
		private Gtk.Label lbPassword;
		/// <summary>
		/// Key presses here reach tePasswordEventAfter, which treats Return as OK.
		/// </summary>
		private Gtk.Entry tePassword;
		private Gtk.Button btAnnulla;
		private Gtk.Button btConferma;
		/// <summary>
		/// Shown only when the selected operator still has the default password; the form
		/// constructor sets its text.
		/// </summary>
		private Gtk.Label lbPredefinita;

		protected virtual void Build()
		{
			Stetic.Gui.Initialize(this);
			// Widget ExplorerClientApplication.FrmVeriricaOperatore
			this.WidthRequest = 336;
			this.HeightRequest = 195;
			this.Name = "ExplorerClientApplication.FrmVeriricaOperatore";
			// Catalog.GetString returns the gettext translation of the text, or the text itself
			// when there is none.
			this.Title = Mono.Unix.Catalog.GetString("Verifica Operatore");
			this.Icon = Stetic.IconLoader.LoadIcon(this, "gtk-dialog-authentication", Gtk.IconSize.Menu);
			this.TypeHint = Gdk.WindowTypeHint.Dialog;
			this.WindowPosition = Gtk.WindowPosition.Center;
			// Modal, non-resizable dialog centred on screen; AllowGrow false stops the user
			// enlarging it beyond its requested size.
			this.Modal = true;
			this.Resizable = false;
			this.AllowGrow = false;
			this.Gravity = Gdk.Gravity.Center;
			// Container child ExplorerClientApplication.FrmVeriricaOperatore
			this.fixed1 = new Gtk.Fixed();
			this.fixed1.WidthRequest = 76;
			this.fixed1.HeightRequest = 195;
			this.fixed1.Name = "fixed1";
			// Without a window of its own, the container draws on the dialog's window.
			this.fixed1.HasWindow = false;
			// Container child fixed1
			this.hseparator1 = new Gtk.HSeparator();
			this.hseparator1.WidthRequest = 312;
			this.hseparator1.Name = "hseparator1";
			this.fixed1.Add(this.hseparator1);
			// Indexing the container by a widget returns that widget's child record, whose X and Y
			// set its pixel offset within fixed1. Each widget below repeats this pattern.
			Gtk.Fixed.FixedChild separatorChild = ((Gtk.Fixed.FixedChild)(this.fixed1[this.hseparator1]));
			separatorChild.X = 12;
			separatorChild.Y = 149;
			// Container child fixed1
			this.imUsers = new Gtk.Image();
			this.imUsers.Name = "imUsers";
			// The image path is combined with the application's base directory, so its relative
			// segments are resolved from there.
			this.imUsers.Pixbuf = new Gdk.Pixbuf(System.IO.Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "../../../../../../usr/lib/explorerclient-4/images/Login.png"));
			this.fixed1.Add(this.imUsers);
			Gtk.Fixed.FixedChild usersChild = ((Gtk.Fixed.FixedChild)(this.fixed1[this.imUsers]));
			usersChild.X = 13;
			usersChild.Y = 11;
			// Container child fixed1
			this.lbOperatore = new Gtk.Label();
			this.lbOperatore.Name = "lbOperatore";
			this.lbOperatore.LabelProp = Mono.Unix.Catalog.GetString("Operatore");
			this.fixed1.Add(this.lbOperatore);
			Gtk.Fixed.FixedChild operatoreLabelChild = ((Gtk.Fixed.FixedChild)(this.fixed1[this.lbOperatore]));
			operatoreLabelChild.X = 88;
			operatoreLabelChild.Y = 18;
			// Container child fixed1
			this.cbOperatore = Gtk.ComboBox.NewText();
			this.cbOperatore.WidthRequest = 180;
			this.cbOperatore.Name = "cbOperatore";
			this.fixed1.Add(this.cbOperatore);
			Gtk.Fixed.FixedChild operatoreComboChild = ((Gtk.Fixed.FixedChild)(this.fixed1[this.cbOperatore]));
			operatoreComboChild.X = 87;
			operatoreComboChild.Y = 38;
			// Container child fixed1
			this.lbPassword = new Gtk.Label();
			this.lbPassword.Name = "lbPassword";
			this.lbPassword.LabelProp = Mono.Unix.Catalog.GetString("Password");
			this.fixed1.Add(this.lbPassword);
			Gtk.Fixed.FixedChild passwordLabelChild = ((Gtk.Fixed.FixedChild)(this.fixed1[this.lbPassword]));
			passwordLabelChild.X = 88;
			passwordLabelChild.Y = 82;
			// Container child fixed1
			this.tePassword = new Gtk.Entry();
			this.tePassword.WidthRequest = 180;
			this.tePassword.CanFocus = true;
			this.tePassword.Name = "tePassword";
			this.tePassword.IsEditable = true;
			// Typed characters are masked with the invisible character set on the next line.
			this.tePassword.Visibility = false;
			this.tePassword.InvisibleChar = '●';
			this.fixed1.Add(this.tePassword);
			Gtk.Fixed.FixedChild passwordEntryChild = ((Gtk.Fixed.FixedChild)(this.fixed1[this.tePassword]));
			passwordEntryChild.X = 86;
			passwordEntryChild.Y = 100;
			// Container child fixed1
			this.btAnnulla = new Gtk.Button();
			this.btAnnulla.WidthRequest = 90;
			this.btAnnulla.CanFocus = true;
			this.btAnnulla.Name = "btAnnulla";
			this.btAnnulla.UseUnderline = true;
			// Centres the icon and label inside the button without stretching them; the OK button
			// below uses the same layout.
			Gtk.Alignment annullaAlignment = new Gtk.Alignment(0.5F, 0.5F, 0F, 0F);
			Gtk.HBox annullaBox = new Gtk.HBox();
			annullaBox.Spacing = 2;
			Gtk.Image annullaImage = new Gtk.Image();
			annullaImage.Pixbuf = Stetic.IconLoader.LoadIcon(this, "gtk-cancel", Gtk.IconSize.Menu);
			annullaBox.Add(annullaImage);
			Gtk.Label annullaLabel = new Gtk.Label();
			annullaLabel.LabelProp = Mono.Unix.Catalog.GetString("Annulla");
			annullaLabel.UseUnderline = true;
			annullaBox.Add(annullaLabel);
			annullaAlignment.Add(annullaBox);
			this.btAnnulla.Add(annullaAlignment);
			this.fixed1.Add(this.btAnnulla);
			Gtk.Fixed.FixedChild annullaChild = ((Gtk.Fixed.FixedChild)(this.fixed1[this.btAnnulla]));
			annullaChild.X = 136;
			annullaChild.Y = 158;
			// Container child fixed1
			this.btConferma = new Gtk.Button();
			this.btConferma.WidthRequest = 90;
			this.btConferma.CanFocus = true;
			this.btConferma.Name = "btConferma";
			this.btConferma.UseUnderline = true;
			Gtk.Alignment confermaAlignment = new Gtk.Alignment(0.5F, 0.5F, 0F, 0F);
			Gtk.HBox confermaBox = new Gtk.HBox();
			confermaBox.Spacing = 2;
			Gtk.Image confermaImage = new Gtk.Image();
			confermaImage.Pixbuf = Stetic.IconLoader.LoadIcon(this, "gtk-ok", Gtk.IconSize.Menu);
			confermaBox.Add(confermaImage);
			Gtk.Label confermaLabel = new Gtk.Label();
			confermaLabel.LabelProp = Mono.Unix.Catalog.GetString("Ok");
			confermaLabel.UseUnderline = true;
			confermaBox.Add(confermaLabel);
			confermaAlignment.Add(confermaBox);
			this.btConferma.Add(confermaAlignment);
			this.fixed1.Add(this.btConferma);
			Gtk.Fixed.FixedChild confermaChild = ((Gtk.Fixed.FixedChild)(this.fixed1[this.btConferma]));
			confermaChild.X = 235;
			confermaChild.Y = 158;
			// Container child fixed1
			this.lbPredefinita = new Gtk.Label();
			this.lbPredefinita.Name = "lbPredefinita";
			this.lbPredefinita.LabelProp = Mono.Unix.Catalog.GetString("Password predefinita");
			this.fixed1.Add(this.lbPredefinita);
			Gtk.Fixed.FixedChild predefinitaChild = ((Gtk.Fixed.FixedChild)(this.fixed1[this.lbPredefinita]));
			predefinitaChild.X = 86;
			predefinitaChild.Y = 131;
			this.Add(this.fixed1);
			// ShowAll makes every widget visible, lbPredefinita included, which is why the form
			// constructor hides that label after Build returns.
			if ((this.Child != null))
			{
				this.Child.ShowAll();
			}
			// The default size is slightly larger than the requested 336 by 195.
			this.DefaultWidth = 342;
			this.DefaultHeight = 225;
			this.Show();
			// Combo changes go to SelectedIndexChanged, while the form constructor calls
			// cbOperatore_SelectedIndexChanged itself for the first selection.
			this.cbOperatore.Changed += new System.EventHandler(this.SelectedIndexChanged);
			this.tePassword.WidgetEventAfter += new Gtk.WidgetEventAfterHandler(this.tePasswordEventAfter);
			this.btAnnulla.Clicked += new System.EventHandler(this.btAnnulla_Click);
			// The OK button and the Return key in tePassword both end in btLogin_Click.
			this.btConferma.Clicked += new System.EventHandler(this.btLogin_Click);
		}
	}
}
