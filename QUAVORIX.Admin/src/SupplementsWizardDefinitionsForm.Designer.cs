namespace QUAVORIX.Admin
{
    partial class SupplementsWizardDefinitionsForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SupplementsWizardDefinitionsForm));
            this.layoutControl1 = new QUAVORIX.Admin.Components.QUAVORIXLayoutControl();
            this.cmbArticleSupplement = new QUAVORIX.Admin.Components.DbSearchComboBox();
            this.dedValidTo = new QUAVORIX.Admin.Components.DbDateEdit();
            this.btnSave = new DevExpress.XtraEditors.SimpleButton();
            this.edPrice = new QUAVORIX.Admin.Components.DbTextEdit();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.ckListMenu = new QUAVORIX.Admin.Components.DbBoundCheckedListBox();
            this.ckListArticles = new QUAVORIX.Admin.Components.DbBoundCheckedListBox();
            this.ckListPriceLevels = new QUAVORIX.Admin.Components.DbBoundCheckedListBox();
            this.dedValidFrom = new DevExpress.XtraEditors.DateEdit();
            this.chkDeleteRecords = new DevExpress.XtraEditors.CheckEdit();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.lciMenus = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciArticles = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciPriceLevels = new DevExpress.XtraLayout.LayoutControlItem();
            this.splitterItem1 = new DevExpress.XtraLayout.SplitterItem();
            this.splitterItem2 = new DevExpress.XtraLayout.SplitterItem();
            this.lciValidFrom = new DevExpress.XtraLayout.LayoutControlItem();
            this.lcgSupplement = new DevExpress.XtraLayout.LayoutControlGroup();
            this.lciPrice = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciValidTo = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
            this.layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmbArticleSupplement.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dedValidTo.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dedValidTo.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edPrice.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dedValidFrom.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dedValidFrom.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkDeleteRecords.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciMenus)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciArticles)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciPriceLevels)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitterItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitterItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciValidFrom)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcgSupplement)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciPrice)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciValidTo)).BeginInit();
            this.SuspendLayout();
            // 
            // layoutControl1
            // 
            this.layoutControl1.Controls.Add(this.cmbArticleSupplement);
            this.layoutControl1.Controls.Add(this.dedValidTo);
            this.layoutControl1.Controls.Add(this.btnSave);
            this.layoutControl1.Controls.Add(this.edPrice);
            this.layoutControl1.Controls.Add(this.btnCancel);
            this.layoutControl1.Controls.Add(this.ckListMenu);
            this.layoutControl1.Controls.Add(this.ckListArticles);
            this.layoutControl1.Controls.Add(this.ckListPriceLevels);
            this.layoutControl1.Controls.Add(this.dedValidFrom);
            this.layoutControl1.Controls.Add(this.chkDeleteRecords);
            this.layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControl1.Location = new System.Drawing.Point(0, 0);
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(-941, 89, 506, 568);
            this.layoutControl1.Root = this.layoutControlGroup1;
            this.layoutControl1.Size = new System.Drawing.Size(783, 342);
            this.layoutControl1.TabIndex = 14;
            this.layoutControl1.Text = " ";
            // 
            // cmbArticleSupplement
            // 
            this.cmbArticleSupplement.AlphanumericSort = true;
            this.cmbArticleSupplement.ComboFillSql = new string[] {
        "SELECT a2.id, CAST(a2.code AS VARCHAR(30)) as code, a2.description ",
        "FROM articles a2",
        "WHERE a2.is_valid = 1 ",
        "AND a2.is_supplement = 1 ",
        "!!VisibilityChildFilter(a2.)"};
            this.cmbArticleSupplement.DbController = null;
            this.cmbArticleSupplement.DbFieldName = null;
            this.cmbArticleSupplement.EditWidth = 80;
            this.cmbArticleSupplement.Location = new System.Drawing.Point(24, 255);
            this.cmbArticleSupplement.Name = "cmbArticleSupplement";
            this.cmbArticleSupplement.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cmbArticleSupplement.SearchColumnNames = new string[] {
        "Code",
        "Description"};
            this.cmbArticleSupplement.Size = new System.Drawing.Size(465, 20);
            this.cmbArticleSupplement.StyleController = this.layoutControl1;
            this.cmbArticleSupplement.TabIndex = 15;
            this.cmbArticleSupplement.ToOpenFormName = null;
            // 
            // dedValidTo
            // 
            this.dedValidTo.DbController = null;
            this.dedValidTo.DbFieldName = null;
            this.dedValidTo.DbValue = resources.GetObject("dedValidTo.DbValue");
            this.dedValidTo.EditValue = null;
            this.dedValidTo.Location = new System.Drawing.Point(629, 265);
            this.dedValidTo.Name = "dedValidTo";
            this.dedValidTo.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.dedValidTo.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.dedValidTo.Properties.Mask.BeepOnError = true;
            this.dedValidTo.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.DateTimeAdvancingCaret;
            this.dedValidTo.Properties.NullDate = "";
            this.dedValidTo.Size = new System.Drawing.Size(142, 20);
            this.dedValidTo.StyleController = this.layoutControl1;
            this.dedValidTo.TabIndex = 14;
            // 
            // btnSave
            // 
            this.btnSave.Location = new System.Drawing.Point(648, 308);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(123, 22);
            this.btnSave.StyleController = this.layoutControl1;
            this.btnSave.TabIndex = 12;
            this.btnSave.Text = "Save";
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // edPrice
            // 
            this.edPrice.DbController = null;
            this.edPrice.DbFieldName = null;
            this.edPrice.EditType = QUAVORIX.Admin.Components.TextEditEditTypes.Float;
            this.edPrice.Location = new System.Drawing.Point(493, 255);
            this.edPrice.Name = "edPrice";
            this.edPrice.Properties.Appearance.Options.UseTextOptions = true;
            this.edPrice.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.edPrice.Properties.DisplayFormat.FormatString = "N";
            this.edPrice.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.edPrice.Properties.EditFormat.FormatString = "0.00";
            this.edPrice.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.edPrice.Size = new System.Drawing.Size(120, 20);
            this.edPrice.StyleController = this.layoutControl1;
            this.edPrice.TabIndex = 9;
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(12, 308);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(123, 22);
            this.btnCancel.StyleController = this.layoutControl1;
            this.btnCancel.TabIndex = 11;
            this.btnCancel.Text = "Cancel";
            // 
            // ckListMenu
            // 
            this.ckListMenu.AlphanumericSort = true;
            this.ckListMenu.Caption = "Menus";
            this.ckListMenu.DbController = null;
            this.ckListMenu.DbFieldName = null;
            this.ckListMenu.DbValue = resources.GetObject("ckListMenu.DbValue");
            this.ckListMenu.Label = null;
            this.ckListMenu.LabelControl = null;
            this.ckListMenu.ListFillSql = new string[] {
        "SELECT m1.id, CAST(m1.code AS VARCHAR(30))||\' \'||m1.description ",
        "FROM menus m1 ",
        "WHERE 1 = 1 ",
        "AND m1.is_valid = 1",
        "AND m1.menu_type != 2",
        "!!VisibilityChildFilter(m1.)",
        "ORDER BY m1.code"};
            this.ckListMenu.Location = new System.Drawing.Point(12, 12);
            this.ckListMenu.Margin = new System.Windows.Forms.Padding(4);
            this.ckListMenu.Name = "ckListMenu";
            this.ckListMenu.Nullable = false;
            this.ckListMenu.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            this.ckListMenu.ShowSearchEdit = true;
            this.ckListMenu.Size = new System.Drawing.Size(251, 193);
            this.ckListMenu.TabIndex = 0;
            // 
            // ckListArticles
            // 
            this.ckListArticles.AlphanumericSort = true;
            this.ckListArticles.Caption = "Articles";
            this.ckListArticles.DbController = null;
            this.ckListArticles.DbFieldName = null;
            this.ckListArticles.DbValue = resources.GetObject("ckListArticles.DbValue");
            this.ckListArticles.Label = null;
            this.ckListArticles.LabelControl = null;
            this.ckListArticles.ListFillSql = new string[] {
        "SELECT a1.id, CAST(a1.code AS VARCHAR(30))||\' \'||a1.description FROM articles a1",
        "WHERE a1.is_valid = 1 AND a1.is_supplement = 0 !!VisibilityChildFilter(a1.)"};
            this.ckListArticles.Location = new System.Drawing.Point(272, 12);
            this.ckListArticles.Margin = new System.Windows.Forms.Padding(4);
            this.ckListArticles.Name = "ckListArticles";
            this.ckListArticles.Nullable = false;
            this.ckListArticles.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            this.ckListArticles.ShowSearchEdit = true;
            this.ckListArticles.Size = new System.Drawing.Size(240, 193);
            this.ckListArticles.TabIndex = 1;
            // 
            // ckListPriceLevels
            // 
            this.ckListPriceLevels.AlphanumericSort = true;
            this.ckListPriceLevels.Caption = "PriceLevels";
            this.ckListPriceLevels.DbController = null;
            this.ckListPriceLevels.DbFieldName = null;
            this.ckListPriceLevels.DbValue = resources.GetObject("ckListPriceLevels.DbValue");
            this.ckListPriceLevels.Label = null;
            this.ckListPriceLevels.LabelControl = null;
            this.ckListPriceLevels.ListFillSql = new string[] {
        "SELECT pl1.id, CAST(pl1.code AS VARCHAR(20))||\' \'||pl1.description FROM pricelevels pl1 WHERE 1 = 1 !!VisibilityChildFilter(pl1.)"};
            this.ckListPriceLevels.Location = new System.Drawing.Point(521, 12);
            this.ckListPriceLevels.Margin = new System.Windows.Forms.Padding(4);
            this.ckListPriceLevels.Name = "ckListPriceLevels";
            this.ckListPriceLevels.Nullable = false;
            this.ckListPriceLevels.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            this.ckListPriceLevels.ShowSearchEdit = true;
            this.ckListPriceLevels.Size = new System.Drawing.Size(250, 193);
            this.ckListPriceLevels.TabIndex = 2;
            // 
            // dedValidFrom
            // 
            this.dedValidFrom.EditValue = null;
            this.dedValidFrom.Location = new System.Drawing.Point(629, 225);
            this.dedValidFrom.Name = "dedValidFrom";
            this.dedValidFrom.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.dedValidFrom.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.dedValidFrom.Size = new System.Drawing.Size(142, 20);
            this.dedValidFrom.StyleController = this.layoutControl1;
            this.dedValidFrom.TabIndex = 10;
            // 
            // chkDeleteRecords
            // 
            this.chkDeleteRecords.Location = new System.Drawing.Point(533, 308);
            this.chkDeleteRecords.Name = "chkDeleteRecords";
            this.chkDeleteRecords.Properties.Caption = "Delete records";
            this.chkDeleteRecords.Size = new System.Drawing.Size(111, 19);
            this.chkDeleteRecords.StyleController = this.layoutControl1;
            this.chkDeleteRecords.TabIndex = 13;
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.CustomizationFormText = "Root";
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lciMenus,
            this.lciArticles,
            this.lciPriceLevels,
            this.splitterItem1,
            this.splitterItem2,
            this.lciValidFrom,
            this.lcgSupplement,
            this.layoutControlItem1,
            this.layoutControlItem3,
            this.emptySpaceItem1,
            this.emptySpaceItem2,
            this.layoutControlItem2,
            this.lciValidTo});
            this.layoutControlGroup1.Name = "Root";
            this.layoutControlGroup1.Size = new System.Drawing.Size(783, 342);
            this.layoutControlGroup1.TextVisible = false;
            // 
            // lciMenus
            // 
            this.lciMenus.Control = this.ckListMenu;
            this.lciMenus.CustomizationFormText = "Menus";
            this.lciMenus.Location = new System.Drawing.Point(0, 0);
            this.lciMenus.Name = "lciMenus";
            this.lciMenus.Size = new System.Drawing.Size(255, 197);
            this.lciMenus.Text = "Menus";
            this.lciMenus.TextLocation = DevExpress.Utils.Locations.Top;
            this.lciMenus.TextSize = new System.Drawing.Size(0, 0);
            this.lciMenus.TextVisible = false;
            // 
            // lciArticles
            // 
            this.lciArticles.Control = this.ckListArticles;
            this.lciArticles.CustomizationFormText = "Articles";
            this.lciArticles.Location = new System.Drawing.Point(260, 0);
            this.lciArticles.Name = "lciArticles";
            this.lciArticles.Size = new System.Drawing.Size(244, 197);
            this.lciArticles.Text = "Articles";
            this.lciArticles.TextLocation = DevExpress.Utils.Locations.Top;
            this.lciArticles.TextSize = new System.Drawing.Size(0, 0);
            this.lciArticles.TextVisible = false;
            // 
            // lciPriceLevels
            // 
            this.lciPriceLevels.Control = this.ckListPriceLevels;
            this.lciPriceLevels.CustomizationFormText = "Price levels";
            this.lciPriceLevels.Location = new System.Drawing.Point(509, 0);
            this.lciPriceLevels.Name = "lciPriceLevels";
            this.lciPriceLevels.Size = new System.Drawing.Size(254, 197);
            this.lciPriceLevels.Text = "Price levels";
            this.lciPriceLevels.TextLocation = DevExpress.Utils.Locations.Top;
            this.lciPriceLevels.TextSize = new System.Drawing.Size(0, 0);
            this.lciPriceLevels.TextVisible = false;
            // 
            // splitterItem1
            // 
            this.splitterItem1.AllowHotTrack = true;
            this.splitterItem1.CustomizationFormText = "splitterItem1";
            this.splitterItem1.Location = new System.Drawing.Point(504, 0);
            this.splitterItem1.Name = "splitterItem1";
            this.splitterItem1.Size = new System.Drawing.Size(5, 197);
            // 
            // splitterItem2
            // 
            this.splitterItem2.AllowHotTrack = true;
            this.splitterItem2.CustomizationFormText = "splitterItem2";
            this.splitterItem2.Location = new System.Drawing.Point(255, 0);
            this.splitterItem2.Name = "splitterItem2";
            this.splitterItem2.Size = new System.Drawing.Size(5, 197);
            // 
            // lciValidFrom
            // 
            this.lciValidFrom.Control = this.dedValidFrom;
            this.lciValidFrom.CustomizationFormText = "Valid from";
            this.lciValidFrom.Location = new System.Drawing.Point(617, 197);
            this.lciValidFrom.Name = "lciValidFrom";
            this.lciValidFrom.Size = new System.Drawing.Size(146, 40);
            this.lciValidFrom.Text = "Valid from";
            this.lciValidFrom.TextLocation = DevExpress.Utils.Locations.Top;
            this.lciValidFrom.TextSize = new System.Drawing.Size(89, 13);
            // 
            // lcgSupplement
            // 
            this.lcgSupplement.CustomizationFormText = "Supplement";
            this.lcgSupplement.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lciPrice,
            this.layoutControlItem4});
            this.lcgSupplement.Location = new System.Drawing.Point(0, 197);
            this.lcgSupplement.Name = "lcgSupplement";
            this.lcgSupplement.Size = new System.Drawing.Size(617, 82);
            this.lcgSupplement.Text = "Supplement";
            // 
            // lciPrice
            // 
            this.lciPrice.Control = this.edPrice;
            this.lciPrice.CustomizationFormText = "Price";
            this.lciPrice.Location = new System.Drawing.Point(469, 0);
            this.lciPrice.Name = "lciPrice";
            this.lciPrice.Size = new System.Drawing.Size(124, 40);
            this.lciPrice.Text = "Price";
            this.lciPrice.TextLocation = DevExpress.Utils.Locations.Top;
            this.lciPrice.TextSize = new System.Drawing.Size(89, 13);
            // 
            // layoutControlItem4
            // 
            this.layoutControlItem4.Control = this.cmbArticleSupplement;
            this.layoutControlItem4.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem4.Name = "layoutControlItem4";
            this.layoutControlItem4.Size = new System.Drawing.Size(469, 40);
            this.layoutControlItem4.Text = "Supplement Article";
            this.layoutControlItem4.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutControlItem4.TextSize = new System.Drawing.Size(89, 13);
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.btnCancel;
            this.layoutControlItem1.CustomizationFormText = "layoutControlItem1";
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 296);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new System.Drawing.Size(127, 26);
            this.layoutControlItem1.Text = " ";
            this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem1.TextVisible = false;
            // 
            // layoutControlItem3
            // 
            this.layoutControlItem3.Control = this.btnSave;
            this.layoutControlItem3.CustomizationFormText = "layoutControlItem3";
            this.layoutControlItem3.Location = new System.Drawing.Point(636, 296);
            this.layoutControlItem3.Name = "layoutControlItem3";
            this.layoutControlItem3.Size = new System.Drawing.Size(127, 26);
            this.layoutControlItem3.Text = " ";
            this.layoutControlItem3.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem3.TextVisible = false;
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            this.emptySpaceItem1.CustomizationFormText = "Empty";
            this.emptySpaceItem1.Location = new System.Drawing.Point(127, 296);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(394, 26);
            this.emptySpaceItem1.Text = "Empty";
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem2
            // 
            this.emptySpaceItem2.AllowHotTrack = false;
            this.emptySpaceItem2.CustomizationFormText = "emptySpaceItem2";
            this.emptySpaceItem2.Location = new System.Drawing.Point(0, 279);
            this.emptySpaceItem2.Name = "emptySpaceItem2";
            this.emptySpaceItem2.Size = new System.Drawing.Size(763, 17);
            this.emptySpaceItem2.Text = " ";
            this.emptySpaceItem2.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlItem2
            // 
            this.layoutControlItem2.Control = this.chkDeleteRecords;
            this.layoutControlItem2.CustomizationFormText = "layoutControlItem2";
            this.layoutControlItem2.Location = new System.Drawing.Point(521, 296);
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.Size = new System.Drawing.Size(115, 26);
            this.layoutControlItem2.Text = " ";
            this.layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem2.TextVisible = false;
            // 
            // lciValidTo
            // 
            this.lciValidTo.Control = this.dedValidTo;
            this.lciValidTo.CustomizationFormText = "Valid to";
            this.lciValidTo.Location = new System.Drawing.Point(617, 237);
            this.lciValidTo.Name = "lciValidTo";
            this.lciValidTo.Size = new System.Drawing.Size(146, 42);
            this.lciValidTo.Text = "Valid to";
            this.lciValidTo.TextLocation = DevExpress.Utils.Locations.Top;
            this.lciValidTo.TextSize = new System.Drawing.Size(89, 13);
            // 
            // SupplementsWizardDefinitionsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(783, 342);
            this.Controls.Add(this.layoutControl1);
            this.IconOptions.ShowIcon = false;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SupplementsWizardDefinitionsForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Wizard Definitions";
            this.Load += new System.EventHandler(this.WizardDefinitionsForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
            this.layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cmbArticleSupplement.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dedValidTo.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dedValidTo.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edPrice.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dedValidFrom.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dedValidFrom.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkDeleteRecords.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciMenus)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciArticles)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciPriceLevels)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitterItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitterItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciValidFrom)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcgSupplement)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciPrice)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciValidTo)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private QUAVORIX.Admin.Components.DbBoundCheckedListBox ckListMenu;
        private QUAVORIX.Admin.Components.DbBoundCheckedListBox ckListArticles;
        private QUAVORIX.Admin.Components.DbBoundCheckedListBox ckListPriceLevels;
        private QUAVORIX.Admin.Components.DbTextEdit edPrice;
        private DevExpress.XtraEditors.DateEdit dedValidFrom;
        private DevExpress.XtraEditors.SimpleButton btnCancel;
        private DevExpress.XtraEditors.SimpleButton btnSave;
        private DevExpress.XtraEditors.CheckEdit chkDeleteRecords;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraLayout.LayoutControlItem lciMenus;
        private DevExpress.XtraLayout.LayoutControlItem lciArticles;
        private DevExpress.XtraLayout.LayoutControlItem lciPriceLevels;
        private DevExpress.XtraLayout.SplitterItem splitterItem1;
        private DevExpress.XtraLayout.SplitterItem splitterItem2;
        private DevExpress.XtraLayout.LayoutControlItem lciValidFrom;
        private DevExpress.XtraLayout.LayoutControlGroup lcgSupplement;
        private DevExpress.XtraLayout.LayoutControlItem lciPrice;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;
        private QUAVORIX.Admin.Components.QUAVORIXLayoutControl layoutControl1;
        private QUAVORIX.Admin.Components.DbDateEdit dedValidTo;
        private DevExpress.XtraLayout.LayoutControlItem lciValidTo;
        private QUAVORIX.Admin.Components.DbSearchComboBox cmbArticleSupplement;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
    }
}
