/*
 * Builds the whole window in code. A default action group comes first, then two mirrored side
 * panes around a middle column of copy and move buttons, with a progress bar below. Each side pane
 * holds a device label and combo, a toolbar of icon buttons at fixed coordinates, a path label and
 * a scrolled tree view. Small static helpers do the repeated work: adding a child to a box at a
 * position (optionally without expand or fill), placing a child at x,y in a Fixed area, and
 * building a button from an icon and an optional caption. After the tree is shown, every button,
 * both combos and both tree views' button presses are wired to handlers in FrmFileManager.cs.
 */
namespace ExplorerClientApplication
{
    public partial class FrmFileManager
    {
        /// <summary>
        /// Holds the action group created in Build; its accelerator group is attached to the
        /// window.
        /// </summary>
        private Gtk.UIManager UIManager;
        private Gtk.Action removeAction;
        private Gtk.Action newAction;
        private Gtk.Action FileAction;
        private Gtk.Action EliminaAction;
        private Gtk.Action CopiaAction;
        private Gtk.Action SpostaAction;
        private Gtk.Action DeleteAction;
        private Gtk.Action CopyAction;
        private Gtk.Action MoveAction;
        private Gtk.Action RenameAction;
        /// <summary>
        /// Container fields follow the nesting built in Build: hbox1 holds vbox1, which stacks
        /// hbox2 (the three columns) above pbMain.
        /// </summary>
        private Gtk.HBox hbox1;
        private Gtk.VBox vbox1;
        private Gtk.HBox hbox2;
        private Gtk.VBox vbox4;
        private Gtk.HBox hbox3;
        private Gtk.VBox vbox5;
        private Gtk.Label lbSelezionaL;
        private Gtk.ComboBox cbSelezionaL;
        private Gtk.Alignment alignment1;
        private Gtk.Fixed fixed3;
        private Gtk.Button btMoveUPL;
        private Gtk.Button btHomeL;
        private Gtk.Button btDeleteFileL;
        private Gtk.Button btNewFolderL;
        private Gtk.Button btRenameL;
        private Gtk.HBox hbox5;
        private Gtk.Label lbPathL;
        private Gtk.ScrolledWindow GtkScrolledWindow1;
        private Gtk.TreeView tvwLeft;
        private Gtk.VBox vbox2;
        private Gtk.Fixed fixed5;
        private Gtk.VButtonBox vbuttonbox1;
        private Gtk.Button btCopyLR;
        private Gtk.Button btCopyRL;
        private Gtk.Fixed fixed2;
        private Gtk.VButtonBox vbuttonbox2;
        private Gtk.Button btMoveLR;
        private Gtk.Button btMoveRL;
        private Gtk.VBox vbox3;
        private Gtk.HBox hbox4;
        private Gtk.VBox vbox6;
        private Gtk.Label lbSelezionaR;
        private Gtk.ComboBox cbSelezionaR;
        private Gtk.Alignment alignment2;
        private Gtk.Fixed fixed4;
        private Gtk.Button btDeleteFileR;
        private Gtk.Button btNewFolderR;
        private Gtk.Button btMoveUPR;
        private Gtk.Button btHomeR;
        private Gtk.Button btRenameR;
        private Gtk.HBox hbox6;
        private Gtk.Label lbPathR;
        private Gtk.ScrolledWindow GtkScrolledWindow2;
        private Gtk.TreeView tvwRight;
        private Gtk.ProgressBar pbMain;

        /// <summary>
        /// A relative path joined to the application base directory by FolderNewIcon; its leading
        /// parent steps climb up from that directory before descending again.
        /// </summary>
        private const string FolderNewIconPath = "../../../../../../usr/lib/explorerclient-4/images/FolderNew.png";

        /// <summary>
        /// Creates an action with no tooltip or stock icon and uses the catalog translation of
        /// label as both its label and short label. The action is registered in the given group
        /// before being returned.
        /// </summary>
        private static Gtk.Action CreateLabeledAction(Gtk.ActionGroup group, string name, string label)
        {
            Gtk.Action action = new Gtk.Action(name, Mono.Unix.Catalog.GetString(label), null, null);
            action.ShortLabel = Mono.Unix.Catalog.GetString(label);
            group.Add(action, null);
            return action;
        }

        /// <summary>
        /// The child must be added before box[child] can return its child properties, so Add comes
        /// first and the position is set afterwards.
        /// </summary>
        private static Gtk.Box.BoxChild PackAt(Gtk.Box box, Gtk.Widget child, int position)
        {
            box.Add(child);
            Gtk.Box.BoxChild boxChild = (Gtk.Box.BoxChild)box[child];
            boxChild.Position = position;
            return boxChild;
        }

        /// <summary>
        /// Same as PackAt, except the child neither takes extra space nor stretches, so it keeps
        /// its natural size.
        /// </summary>
        private static Gtk.Box.BoxChild PackTightAt(Gtk.Box box, Gtk.Widget child, int position)
        {
            Gtk.Box.BoxChild boxChild = PackAt(box, child, position);
            boxChild.Expand = false;
            boxChild.Fill = false;
            return boxChild;
        }

        /// <summary>
        /// The coordinates are absolute pixel offsets inside the Fixed container.
        /// </summary>
        private static void PlaceAt(Gtk.Fixed container, Gtk.Widget child, int x, int y)
        {
            container.Add(child);
            Gtk.Fixed.FixedChild fixedChild = (Gtk.Fixed.FixedChild)container[child];
            fixedChild.X = x;
            fixedChild.Y = y;
        }

        /// <summary>
        /// A null tooltip leaves the tooltip unset, and a null caption leaves the label empty. So
        /// toolbar buttons show only an icon, while the copy and move buttons show an icon with a
        /// translated caption. The 0,0 scale alignment keeps the icon and label centered at their
        /// natural size.
        /// </summary>
        private static Gtk.Button CreateIconButton(string name, string tooltip, Gdk.Pixbuf icon, string caption)
        {
            Gtk.Button button = new Gtk.Button();
            if (tooltip != null)
                button.TooltipMarkup = tooltip;
            button.CanFocus = true;
            button.Name = name;
            button.UseUnderline = true;

            Gtk.Alignment buttonAlignment = new Gtk.Alignment(0.5f, 0.5f, 0f, 0f);
            Gtk.HBox buttonContent = new Gtk.HBox();
            buttonContent.Spacing = 2;
            Gtk.Image buttonImage = new Gtk.Image();
            buttonImage.Pixbuf = icon;
            buttonContent.Add(buttonImage);
            Gtk.Label buttonLabel = new Gtk.Label();
            if (caption != null)
            {
                buttonLabel.LabelProp = Mono.Unix.Catalog.GetString(caption);
                buttonLabel.UseUnderline = true;
            }
            buttonContent.Add(buttonLabel);
            buttonAlignment.Add(buttonContent);
            button.Add(buttonAlignment);
            return button;
        }

        private Gdk.Pixbuf StockIcon(string stockId)
        {
            // Loads a stock icon at menu size through the Stetic loader, using this window as the
            // widget context.
            return Stetic.IconLoader.LoadIcon(this, stockId, Gtk.IconSize.Menu);
        }

        private static Gdk.Pixbuf FolderNewIcon()
        {
            // Reads the image file on every call, so each new-folder button gets its own pixbuf.
            return new Gdk.Pixbuf(System.IO.Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, FolderNewIconPath));
        }

        /// <summary>
        /// Both toolbars use the same 170x48 area. With HasWindow false, the area has no window of
        /// its own and draws on its parent's window.
        /// </summary>
        private static Gtk.Fixed CreateToolbarArea(string name)
        {
            Gtk.Fixed area = new Gtk.Fixed();
            area.WidthRequest = 170;
            area.HeightRequest = 48;
            area.Name = name;
            area.HasWindow = false;
            return area;
        }

        /// <summary>
        /// A left-aligned label showing the translated devices caption, one above each combo.
        /// </summary>
        private static Gtk.Label CreateDevicesLabel(string name)
        {
            Gtk.Label label = new Gtk.Label();
            label.Name = name;
            label.Xalign = 0f;
            label.LabelProp = Mono.Unix.Catalog.GetString("Dispositivi");
            return label;
        }

        protected virtual void Build()
        {
            // The order is actions, window properties, widget tree, show, then handler wiring.
            // Handlers are attached only after the whole tree exists and is shown.
            Stetic.Gui.Initialize(this);

            UIManager = new Gtk.UIManager();
            Gtk.ActionGroup defaultGroup = new Gtk.ActionGroup("Default");
            removeAction = new Gtk.Action("removeAction", null, null, "gtk-remove");
            defaultGroup.Add(removeAction, null);
            newAction = new Gtk.Action("newAction", null, null, "gtk-new");
            defaultGroup.Add(newAction, null);
            FileAction = CreateLabeledAction(defaultGroup, "FileAction", "File");
            EliminaAction = CreateLabeledAction(defaultGroup, "EliminaAction", "Elimina");
            CopiaAction = CreateLabeledAction(defaultGroup, "CopiaAction", "Copia");
            SpostaAction = CreateLabeledAction(defaultGroup, "SpostaAction", "Sposta");
            DeleteAction = CreateLabeledAction(defaultGroup, "DeleteAction", "Delete");
            CopyAction = CreateLabeledAction(defaultGroup, "CopyAction", "Copy");
            MoveAction = CreateLabeledAction(defaultGroup, "MoveAction", "Move");
            RenameAction = CreateLabeledAction(defaultGroup, "RenameAction", "Rename");
            // The action group is inserted at position 0 of the UIManager.
            UIManager.InsertActionGroup(defaultGroup, 0);
            AddAccelGroup(UIManager.AccelGroup);

            Name = "ExplorerClientApplication.FrmFileManager";
            Title = Mono.Unix.Catalog.GetString("File Manager");
            WindowPosition = Gtk.WindowPosition.Center;

            hbox1 = new Gtk.HBox();
            hbox1.Name = "hbox1";
            hbox1.Spacing = 6;
            hbox1.BorderWidth = 2;

            vbox1 = new Gtk.VBox();
            vbox1.Name = "vbox1";
            vbox1.Spacing = 6;

            hbox2 = new Gtk.HBox();
            hbox2.Name = "hbox2";
            hbox2.Spacing = 6;

            // Left panel
            vbox4 = new Gtk.VBox();
            vbox4.Name = "vbox4";
            vbox4.Spacing = 6;

            hbox3 = new Gtk.HBox();
            hbox3.Name = "hbox3";
            hbox3.Spacing = 6;

            vbox5 = new Gtk.VBox();
            vbox5.Name = "vbox5";
            lbSelezionaL = CreateDevicesLabel("lbSelezionaL");
            PackTightAt(vbox5, lbSelezionaL, 0);
            cbSelezionaL = Gtk.ComboBox.NewText();
            // The text renderer from NewText and this entry are both replaced later, when
            // LoadDevices clears the renderers and assigns a new model.
            cbSelezionaL.AppendText(Mono.Unix.Catalog.GetString("kkkkkf"));
            cbSelezionaL.Name = "cbSelezionaL";
            PackTightAt(vbox5, cbSelezionaL, 1);
            PackTightAt(hbox3, vbox5, 0);

            alignment1 = new Gtk.Alignment(0.5f, 0.5f, 1f, 1f);
            alignment1.Name = "alignment1";
            fixed3 = CreateToolbarArea("fixed3");
            // Toolbar buttons sit at y 20 with x 16 home, 47 up, 78 new folder, 109 rename and 140
            // delete, 31 pixels apart. The right toolbar repeats these coordinates although it
            // adds the buttons in another order.
            btMoveUPL = CreateIconButton("btMoveUPL", "Vai su", StockIcon("gtk-go-up"), null);
            PlaceAt(fixed3, btMoveUPL, 47, 20);
            btHomeL = CreateIconButton("btHomeL", "Home", StockIcon("gtk-home"), null);
            PlaceAt(fixed3, btHomeL, 16, 20);
            btDeleteFileL = CreateIconButton("btDeleteFileL", "Elimina", StockIcon("gtk-cancel"), null);
            PlaceAt(fixed3, btDeleteFileL, 140, 20);
            btNewFolderL = CreateIconButton("btNewFolderL", "Nuova Cartella", FolderNewIcon(), null);
            PlaceAt(fixed3, btNewFolderL, 78, 20);
            btRenameL = CreateIconButton("btRenameL", "Rinomina", StockIcon("gtk-edit"), null);
            PlaceAt(fixed3, btRenameL, 109, 20);
            alignment1.Add(fixed3);
            Gtk.Box.BoxChild leftToolbarChild = PackTightAt(hbox3, alignment1, 2);
            // PackType.End puts the toolbar at the far end of the row, away from the device
            // selector packed at the start.
            leftToolbarChild.PackType = Gtk.PackType.End;
            PackTightAt(vbox4, hbox3, 0);

            hbox5 = new Gtk.HBox();
            hbox5.Name = "hbox5";
            hbox5.Spacing = 6;
            lbPathL = new Gtk.Label();
            lbPathL.Name = "lbPathL";
            lbPathL.LabelProp = Mono.Unix.Catalog.GetString("PATH : /usr/bin/home");
            PackTightAt(hbox5, lbPathL, 0);
            PackTightAt(vbox4, hbox5, 1);

            GtkScrolledWindow1 = new Gtk.ScrolledWindow();
            GtkScrolledWindow1.Name = "GtkScrolledWindow1";
            GtkScrolledWindow1.ShadowType = Gtk.ShadowType.In;
            tvwLeft = new Gtk.TreeView();
            tvwLeft.CanFocus = true;
            // The other half tells the sides apart with Name.IndexOf("Left") > 0. This name has
            // "Left" at index 3, so it counts as the left side, and "tvwRight" counts as the
            // right.
            tvwLeft.Name = "tvwLeft";
            GtkScrolledWindow1.Add(tvwLeft);
            // PackAt keeps the box's default expand and fill, so the scrolled tree view takes the
            // pane's remaining height.
            PackAt(vbox4, GtkScrolledWindow1, 2);
            PackAt(hbox2, vbox4, 0);

            // Middle column with copy and move buttons
            vbox2 = new Gtk.VBox();
            vbox2.Name = "vbox2";
            vbox2.Spacing = 6;

            fixed5 = new Gtk.Fixed();
            // A 54-pixel spacer pushes the copy buttons down; fixed2 below adds a 6-pixel gap
            // between the copy and move groups.
            fixed5.HeightRequest = 54;
            fixed5.Name = "fixed5";
            fixed5.HasWindow = false;
            PackTightAt(vbox2, fixed5, 0);

            vbuttonbox1 = new Gtk.VButtonBox();
            vbuttonbox1.Name = "vbuttonbox1";
            // Spread distributes the two buttons evenly along the box.
            vbuttonbox1.LayoutStyle = Gtk.ButtonBoxStyle.Spread;
            btCopyLR = CreateIconButton("btCopyLR", null, StockIcon("stock_right"), "Copia");
            PackTightAt(vbuttonbox1, btCopyLR, 0);
            btCopyRL = CreateIconButton("btCopyRL", null, StockIcon("stock_left"), "Copia");
            PackTightAt(vbuttonbox1, btCopyRL, 1);
            PackAt(vbox2, vbuttonbox1, 1);

            fixed2 = new Gtk.Fixed();
            fixed2.HeightRequest = 6;
            fixed2.Name = "fixed2";
            fixed2.HasWindow = false;
            PackTightAt(vbox2, fixed2, 2);

            vbuttonbox2 = new Gtk.VButtonBox();
            vbuttonbox2.Name = "vbuttonbox2";
            vbuttonbox2.LayoutStyle = Gtk.ButtonBoxStyle.Spread;
            btMoveLR = CreateIconButton("btMoveLR", null, StockIcon("stock_right"), "Sposta");
            PackTightAt(vbuttonbox2, btMoveLR, 0);
            btMoveRL = CreateIconButton("btMoveRL", null, StockIcon("stock_left"), "Sposta");
            PackTightAt(vbuttonbox2, btMoveRL, 1);
            PackAt(vbox2, vbuttonbox2, 3);
            // The middle column is packed tight, so extra width goes to the two side panes packed
            // with PackAt.
            PackTightAt(hbox2, vbox2, 1);

            // Right panel
            vbox3 = new Gtk.VBox();
            vbox3.Name = "vbox3";
            vbox3.Spacing = 6;

            hbox4 = new Gtk.HBox();
            hbox4.Name = "hbox4";
            hbox4.Spacing = 6;

            vbox6 = new Gtk.VBox();
            vbox6.Name = "vbox6";
            lbSelezionaR = CreateDevicesLabel("lbSelezionaR");
            PackTightAt(vbox6, lbSelezionaR, 0);
            cbSelezionaR = Gtk.ComboBox.NewText();
            cbSelezionaR.Name = "cbSelezionaR";
            PackTightAt(vbox6, cbSelezionaR, 1);
            PackTightAt(hbox4, vbox6, 0);

            alignment2 = new Gtk.Alignment(0.5f, 0.5f, 1f, 1f);
            alignment2.Name = "alignment2";
            fixed4 = CreateToolbarArea("fixed4");
            btDeleteFileR = CreateIconButton("btDeleteFileR", "Elimina", StockIcon("gtk-cancel"), null);
            PlaceAt(fixed4, btDeleteFileR, 140, 20);
            btNewFolderR = CreateIconButton("btNewFolderR", "Nuova Cartella", FolderNewIcon(), null);
            PlaceAt(fixed4, btNewFolderR, 78, 20);
            btMoveUPR = CreateIconButton("btMoveUPR", "Vai su", StockIcon("gtk-go-up"), null);
            PlaceAt(fixed4, btMoveUPR, 47, 20);
            btHomeR = CreateIconButton("btHomeR", "Home", StockIcon("gtk-home"), null);
            PlaceAt(fixed4, btHomeR, 16, 20);
            btRenameR = CreateIconButton("btRenameR", "Rinomina", StockIcon("gtk-edit"), null);
            PlaceAt(fixed4, btRenameR, 109, 20);
            alignment2.Add(fixed4);
            Gtk.Box.BoxChild rightToolbarChild = PackTightAt(hbox4, alignment2, 2);
            rightToolbarChild.PackType = Gtk.PackType.End;
            PackTightAt(vbox3, hbox4, 0);

            hbox6 = new Gtk.HBox();
            hbox6.Name = "hbox6";
            hbox6.Spacing = 6;
            lbPathR = new Gtk.Label();
            lbPathR.Name = "lbPathR";
            lbPathR.LabelProp = Mono.Unix.Catalog.GetString("label6");
            PackTightAt(hbox6, lbPathR, 0);
            PackTightAt(vbox3, hbox6, 1);

            GtkScrolledWindow2 = new Gtk.ScrolledWindow();
            GtkScrolledWindow2.Name = "GtkScrolledWindow2";
            GtkScrolledWindow2.ShadowType = Gtk.ShadowType.In;
            tvwRight = new Gtk.TreeView();
            tvwRight.CanFocus = true;
            tvwRight.Name = "tvwRight";
            GtkScrolledWindow2.Add(tvwRight);
            PackAt(vbox3, GtkScrolledWindow2, 2);
            PackAt(hbox2, vbox3, 2);

            // hbox2 expands to fill vbox1, while the progress bar packed after it keeps its
            // natural height.
            PackAt(vbox1, hbox2, 1);

            pbMain = new Gtk.ProgressBar();
            pbMain.Name = "pbMain";
            PackTightAt(vbox1, pbMain, 2);

            PackAt(hbox1, vbox1, 0);
            Add(hbox1);
            // ShowAll makes every widget in the tree visible before the window itself is shown.
            if (Child != null)
            {
                Child.ShowAll();
            }
            // The initial window size, 938 by 584 pixels, centered by the earlier WindowPosition
            // setting.
            DefaultWidth = 938;
            DefaultHeight = 584;
            Show();

            cbSelezionaL.Changed += new System.EventHandler(OnCbSelezionaLChanged);
            btMoveUPL.Clicked += new System.EventHandler(OnBtMoveUPLClicked);
            btHomeL.Clicked += new System.EventHandler(OnBtHomeLClicked);
            btDeleteFileL.Clicked += new System.EventHandler(OnBtDeleteFileLClicked);
            btNewFolderL.Clicked += new System.EventHandler(OnBtNewFolderLClicked);
            btRenameL.Clicked += new System.EventHandler(OnBtRenameLClicked);
            // Both tree views share OnTvwButtonPressEvent, which tells them apart by the sender it
            // receives.
            tvwLeft.ButtonPressEvent += new Gtk.ButtonPressEventHandler(OnTvwButtonPressEvent);
            btCopyLR.Clicked += new System.EventHandler(OnBtCopyLTRClicked);
            btCopyRL.Clicked += new System.EventHandler(OnBtCopyRTLClicked);
            btMoveLR.Clicked += new System.EventHandler(OnBtMoveLRClicked);
            btMoveRL.Clicked += new System.EventHandler(OnBtMoveRLClicked);
            cbSelezionaR.Changed += new System.EventHandler(OnCbSelezionaRChanged);
            btDeleteFileR.Clicked += new System.EventHandler(OnBtDeleteFileRClicked);
            btNewFolderR.Clicked += new System.EventHandler(OnBtNewFolderRClicked);
            btMoveUPR.Clicked += new System.EventHandler(OnBtMoveUPRClicked);
            btHomeR.Clicked += new System.EventHandler(OnBtHomeRClicked);
            btRenameR.Clicked += new System.EventHandler(OnBtRenameRClicked);
            tvwRight.ButtonPressEvent += new Gtk.ButtonPressEventHandler(OnTvwButtonPressEvent);
        }
    }
}
