using DevExpress.XtraLayout;
using DevExpress.XtraTab;
using QUAVORIX.Admin.Components;

namespace QUAVORIX.Admin
{
    public partial class AbcAreasForm
    {
        /// <summary>
        /// Variabile di progettazione necessaria.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private XtraTabControl tabControl;
        private XtraTabPage tabMain;
        private DbTextEdit edDescription;
        private QUAVORIXLabelControl lblDescription;
        private DbTextEdit edCode;
        private QUAVORIXLabelControl lblCode;
        private QUAVORIXLabelControl lblDefaultAbc;
        private DbComboBox cbDefaultAbc;
        private DevExpress.XtraEditors.ColorPickEdit cpeBackground;
        private DbFieldRepository dbBackground;
        private DbCheckEdit chkDrawBorders;
        private DbComboBox cbScrollMode;
        private QUAVORIXLabelControl lblScrollMode;
        private QUAVORIXLabelControl lblBackgroundColor;
        private DevExpress.Utils.Behaviors.BehaviorManager behaviorManager1;
        private QUAVORIXLabelControl lblButtonsMargin;
        private DevExpress.XtraEditors.SpinEdit seMargin;
        private DbFieldRepository dbMargin;
        protected DbSearchComboBox cbVisibilityCriteria;
        protected QUAVORIXLabelControl lblVisibilityCriteria;

        /// <summary>
        /// Pulire le risorse in uso.
        /// </summary>
        /// <param name="disposing">ha valore true se le risorse gestite devono essere eliminate, false in caso contrario.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Codice generato da Progettazione componenti

        /// <summary>
        /// Metodo necessario per il supporto della finestra di progettazione. Non modificare
        /// il contenuto del metodo con l'editor di codice.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            DevExpress.XtraEditors.Controls.EditorButtonImageOptions colorPickEditButtonImageOptions1 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AbcAreasForm));
            this.tabControl = new DevExpress.XtraTab.XtraTabControl();
            this.tabMain = new DevExpress.XtraTab.XtraTabPage();
            this.cbVisibilityCriteria = new QUAVORIX.Admin.Components.DbSearchComboBox();
            this.lblVisibilityCriteria = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.dbMargin = new QUAVORIX.Admin.Components.DbFieldRepository();
            this.seMargin = new DevExpress.XtraEditors.SpinEdit();
            this.lblBackgroundColor = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.lblScrollMode = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.cbScrollMode = new QUAVORIX.Admin.Components.DbComboBox();
            this.dbBackground = new QUAVORIX.Admin.Components.DbFieldRepository();
            this.cbDefaultAbc = new QUAVORIX.Admin.Components.DbComboBox();
            this.lblDefaultAbc = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edDescription = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblDescription = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edCode = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblCode = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.cpeBackground = new DevExpress.XtraEditors.ColorPickEdit();
            this.lblButtonsMargin = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.chkDrawBorders = new QUAVORIX.Admin.Components.DbCheckEdit();
            this.behaviorManager1 = new DevExpress.Utils.Behaviors.BehaviorManager(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).BeginInit();
            this.pnlControls.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tabControl)).BeginInit();
            this.tabControl.SuspendLayout();
            this.tabMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbVisibilityCriteria.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.seMargin.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbScrollMode.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbDefaultAbc.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDescription.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edCode.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cpeBackground.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkDrawBorders.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.behaviorManager1)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlControls
            // 
            this.pnlControls.Controls.Add(this.tabControl);
            this.pnlControls.Margin = new System.Windows.Forms.Padding(48, 22, 48, 22);
            this.pnlControls.Size = new System.Drawing.Size(682, 561);
            // 
            // dbController
            // 
            this.dbController.DbTableName = "ABC_AREAS";
            this.dbController.SearchStatement = new string[] {
        "SELECT id,code,description ",
        "FROM abc_areas ",
        "WHERE",
        "!!VisibilityChildFilter",
        "ORDER BY code"};
            this.dbController.ClearExtraControls += new QUAVORIX.Admin.Components.SimpleEvent(this.dbController_ClearExtraControls);
            this.dbController.CustomizeSearch += new QUAVORIX.Admin.Components.CustomizeSearch(this.dbController_CustomizeSearch);
            // 
            // tabControl
            // 
            this.tabControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl.Location = new System.Drawing.Point(0, 5);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedTabPage = this.tabMain;
            this.tabControl.Size = new System.Drawing.Size(677, 556);
            this.tabControl.TabIndex = 0;
            this.tabControl.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.tabMain});
            // 
            // tabMain
            // 
            this.tabMain.Controls.Add(this.cbVisibilityCriteria);
            this.tabMain.Controls.Add(this.lblVisibilityCriteria);
            this.tabMain.Controls.Add(this.dbMargin);
            this.tabMain.Controls.Add(this.seMargin);
            this.tabMain.Controls.Add(this.lblBackgroundColor);
            this.tabMain.Controls.Add(this.lblScrollMode);
            this.tabMain.Controls.Add(this.cbScrollMode);
            this.tabMain.Controls.Add(this.dbBackground);
            this.tabMain.Controls.Add(this.cbDefaultAbc);
            this.tabMain.Controls.Add(this.lblDefaultAbc);
            this.tabMain.Controls.Add(this.edDescription);
            this.tabMain.Controls.Add(this.lblDescription);
            this.tabMain.Controls.Add(this.edCode);
            this.tabMain.Controls.Add(this.lblCode);
            this.tabMain.Controls.Add(this.cpeBackground);
            this.tabMain.Controls.Add(this.lblButtonsMargin);
            this.tabMain.Controls.Add(this.chkDrawBorders);
            this.tabMain.Name = "tabMain";
            this.tabMain.Size = new System.Drawing.Size(675, 531);
            this.tabMain.Text = "Main definitions";
            // 
            // cbVisibilityCriteria
            // 
            this.cbVisibilityCriteria.AlphanumericSort = true;
            this.cbVisibilityCriteria.ComboFillSql = new string[] {
        @"SELECT ",
        "visibility_criteria.id,",
        "visibility_criteria.code,",
        "visibility_criteria.description,",
        "  !!ReadOnlyVisibilityTable",
        "FROM visibility_criteria",
        "LEFT OUTER JOIN visibility_categories vc ON ",
        "  visibility_criteria.visibility_category_id = vc.id",
        "WHERE",
        "  COALESCE (vc.apply_customers, 1) = 1",
        "!!VisibilityTableFilter"};
            this.cbVisibilityCriteria.DbController = this.dbController;
            this.cbVisibilityCriteria.DbFieldName = "VISIBILITY_CRITERIA_ID";
            this.cbVisibilityCriteria.EditValue = "";
            this.cbVisibilityCriteria.EditWidth = 80;
            this.cbVisibilityCriteria.LabelControl = this.lblVisibilityCriteria;
            this.cbVisibilityCriteria.Location = new System.Drawing.Point(118, 71);
            this.cbVisibilityCriteria.Name = "cbVisibilityCriteria";
            this.cbVisibilityCriteria.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(-5)), "", -1, false, true, false, DevExpress.XtraEditors.ImageLocation.MiddleCenter, ((System.Drawing.Image)(resources.GetObject("cbVisibilityCriteria.Properties.Buttons")))),
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbVisibilityCriteria.SearchColumnNames = new string[] {
        "Code",
        "Description"};
            this.cbVisibilityCriteria.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            this.cbVisibilityCriteria.Size = new System.Drawing.Size(321, 20);
            this.cbVisibilityCriteria.TabIndex = 37;
            this.cbVisibilityCriteria.ToOpenFormName = null;
            this.cbVisibilityCriteria.EditValueChanged += new System.EventHandler(this.cbVisibilityCriteria_EditValueChanged);
            // 
            // lblVisibilityCriteria
            // 
            this.lblVisibilityCriteria.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblVisibilityCriteria.Appearance.Options.UseBackColor = true;
            this.lblVisibilityCriteria.Appearance.Options.UseTextOptions = true;
            this.lblVisibilityCriteria.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.lblVisibilityCriteria.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblVisibilityCriteria.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblVisibilityCriteria.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
            this.lblVisibilityCriteria.Location = new System.Drawing.Point(3, 68);
            this.lblVisibilityCriteria.Name = "lblVisibilityCriteria";
            this.lblVisibilityCriteria.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblVisibilityCriteria.Size = new System.Drawing.Size(106, 26);
            this.lblVisibilityCriteria.TabIndex = 36;
            this.lblVisibilityCriteria.Text = "Visibility criteria";
            this.lblVisibilityCriteria.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dbMargin
            // 
            this.dbMargin.BackColor = System.Drawing.Color.Red;
            this.dbMargin.DbController = this.dbController;
            this.dbMargin.DbFieldName = "MARGIN";
            this.dbMargin.Location = new System.Drawing.Point(541, 36);
            this.dbMargin.Name = "dbMargin";
            this.dbMargin.Size = new System.Drawing.Size(126, 23);
            this.dbMargin.TabIndex = 35;
            this.dbMargin.Text = "Margin";
            // 
            // seMargin
            // 
            this.seMargin.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.seMargin.Location = new System.Drawing.Point(118, 191);
            this.seMargin.Margin = new System.Windows.Forms.Padding(5);
            this.seMargin.Name = "seMargin";
            this.seMargin.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(-5)), "", -1, false, true, false, DevExpress.XtraEditors.ImageLocation.MiddleCenter, ((System.Drawing.Image)(resources.GetObject("seMargin.Properties.Buttons"))))});
            this.seMargin.Properties.IsFloatValue = false;
            this.seMargin.Properties.Mask.EditMask = "N00";
            this.seMargin.Properties.MaxValue = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.seMargin.Size = new System.Drawing.Size(65, 20);
            this.seMargin.TabIndex = 10;
            this.seMargin.EditValueChanged += new System.EventHandler(this.seMargin_EditValueChanged);
            // 
            // lblBackgroundColor
            // 
            this.lblBackgroundColor.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblBackgroundColor.Appearance.Options.UseBackColor = true;
            this.lblBackgroundColor.Appearance.Options.UseTextOptions = true;
            this.lblBackgroundColor.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.lblBackgroundColor.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblBackgroundColor.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblBackgroundColor.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
            this.lblBackgroundColor.Location = new System.Drawing.Point(3, 155);
            this.lblBackgroundColor.Name = "lblBackgroundColor";
            this.lblBackgroundColor.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblBackgroundColor.Size = new System.Drawing.Size(106, 26);
            this.lblBackgroundColor.TabIndex = 7;
            this.lblBackgroundColor.Text = "Background Color";
            this.lblBackgroundColor.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblScrollMode
            // 
            this.lblScrollMode.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblScrollMode.Appearance.Options.UseBackColor = true;
            this.lblScrollMode.Appearance.Options.UseTextOptions = true;
            this.lblScrollMode.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.lblScrollMode.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblScrollMode.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblScrollMode.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
            this.lblScrollMode.Location = new System.Drawing.Point(3, 126);
            this.lblScrollMode.Name = "lblScrollMode";
            this.lblScrollMode.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblScrollMode.Size = new System.Drawing.Size(106, 26);
            this.lblScrollMode.TabIndex = 5;
            this.lblScrollMode.Text = "Scroll mode";
            this.lblScrollMode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbScrollMode
            // 
            this.cbScrollMode.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.cbScrollMode.ComboFillSql = null;
            this.cbScrollMode.DbController = this.dbController;
            this.cbScrollMode.DbFieldName = "SCROLL_MODE";
            this.cbScrollMode.EditValue = "";
            this.cbScrollMode.LabelControl = this.lblScrollMode;
            this.cbScrollMode.Location = new System.Drawing.Point(118, 129);
            this.cbScrollMode.Name = "cbScrollMode";
            this.cbScrollMode.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(-5)), "", -1, false, true, false, DevExpress.XtraEditors.ImageLocation.MiddleCenter, ((System.Drawing.Image)(resources.GetObject("cbScrollMode.Properties.Buttons")))),
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbScrollMode.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Automatic", 0, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Horizontal", 1, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Vertical", 2, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("DisableScrollBar", 3, -1)});
            this.cbScrollMode.Properties.PopupSizeable = true;
            this.cbScrollMode.Size = new System.Drawing.Size(320, 20);
            this.cbScrollMode.TabIndex = 6;
            // 
            // dbBackground
            // 
            this.dbBackground.BackColor = System.Drawing.Color.Red;
            this.dbBackground.DbController = this.dbController;
            this.dbBackground.DbFieldName = "BACKGROUND_COLOR";
            this.dbBackground.Location = new System.Drawing.Point(541, 3);
            this.dbBackground.Name = "dbBackground";
            this.dbBackground.Size = new System.Drawing.Size(126, 23);
            this.dbBackground.TabIndex = 29;
            this.dbBackground.OnFieldChanged += new QUAVORIX.Admin.Components.FieldChanged(this.dbBackground_OnFieldChanged);
            // 
            // cbDefaultAbc
            // 
            this.cbDefaultAbc.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.cbDefaultAbc.ComboFillSql = new string[] {
        @"SELECT ",
        "id, CAST(code AS VARCHAR(30))||' '||description as description",
        "FROM abc",
        "WHERE 1=1",
        "!!AbcAreasVisibilityFilter",
        "ORDER BY code"};
            this.cbDefaultAbc.DbController = this.dbController;
            this.cbDefaultAbc.DbFieldName = "DEFAULT_ABC_ID";
            this.cbDefaultAbc.EditValue = "";
            this.cbDefaultAbc.LabelControl = this.lblDefaultAbc;
            this.cbDefaultAbc.Location = new System.Drawing.Point(118, 100);
            this.cbDefaultAbc.Name = "cbDefaultAbc";
            this.cbDefaultAbc.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(-5)), "", -1, false, true, false, DevExpress.XtraEditors.ImageLocation.MiddleCenter, ((System.Drawing.Image)(resources.GetObject("cbDefaultAbc.Properties.Buttons")))),
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbDefaultAbc.Properties.PopupSizeable = true;
            this.cbDefaultAbc.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            this.cbDefaultAbc.Size = new System.Drawing.Size(320, 20);
            this.cbDefaultAbc.TabIndex = 4;
            // 
            // lblDefaultAbc
            // 
            this.lblDefaultAbc.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblDefaultAbc.Appearance.Options.UseBackColor = true;
            this.lblDefaultAbc.Appearance.Options.UseTextOptions = true;
            this.lblDefaultAbc.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.lblDefaultAbc.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblDefaultAbc.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblDefaultAbc.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
            this.lblDefaultAbc.Location = new System.Drawing.Point(3, 97);
            this.lblDefaultAbc.Name = "lblDefaultAbc";
            this.lblDefaultAbc.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblDefaultAbc.Size = new System.Drawing.Size(106, 26);
            this.lblDefaultAbc.TabIndex = 3;
            this.lblDefaultAbc.Text = "Default abc";
            this.lblDefaultAbc.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edDescription
            // 
            this.edDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.edDescription.DbController = this.dbController;
            this.edDescription.DbFieldName = "DESCRIPTION";
            this.edDescription.LabelControl = this.lblDescription;
            this.edDescription.Location = new System.Drawing.Point(118, 42);
            this.edDescription.Name = "edDescription";
            this.edDescription.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Equal;
            this.edDescription.Size = new System.Drawing.Size(320, 20);
            this.edDescription.TabIndex = 2;
            // 
            // lblDescription
            // 
            this.lblDescription.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblDescription.Appearance.Options.UseBackColor = true;
            this.lblDescription.Appearance.Options.UseTextOptions = true;
            this.lblDescription.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.lblDescription.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblDescription.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblDescription.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
            this.lblDescription.Location = new System.Drawing.Point(3, 39);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblDescription.Size = new System.Drawing.Size(106, 26);
            this.lblDescription.TabIndex = 1;
            this.lblDescription.Text = "Description";
            this.lblDescription.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edCode
            // 
            this.edCode.DbController = this.dbController;
            this.edCode.DbFieldName = "CODE";
            this.edCode.LabelControl = this.lblCode;
            this.edCode.Location = new System.Drawing.Point(118, 13);
            this.edCode.Name = "edCode";
            this.edCode.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Equal;
            this.edCode.Size = new System.Drawing.Size(206, 20);
            this.edCode.TabIndex = 0;
            // 
            // lblCode
            // 
            this.lblCode.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblCode.Appearance.Options.UseBackColor = true;
            this.lblCode.Appearance.Options.UseTextOptions = true;
            this.lblCode.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.lblCode.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblCode.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblCode.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
            this.lblCode.Location = new System.Drawing.Point(3, 10);
            this.lblCode.Name = "lblCode";
            this.lblCode.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblCode.Size = new System.Drawing.Size(106, 26);
            this.lblCode.TabIndex = 2;
            this.lblCode.Text = "Code";
            this.lblCode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cpeBackground
            // 
            this.behaviorManager1.SetBehaviors(this.cpeBackground, new DevExpress.Utils.Behaviors.Behavior[] {
            DevExpress.XtraEditors.Behaviors.MagnifierBehavior.Create(typeof(DevExpress.XtraEditors.Behaviors.MagnifierBehaviorSourceForColorEdit), colorPickEditButtonImageOptions1, 2F, true, false, DevExpress.Utils.ColorFormat.Default, true)});
            this.cpeBackground.EditValue = System.Drawing.Color.Empty;
            this.cpeBackground.Location = new System.Drawing.Point(118, 158);
            this.cpeBackground.Name = "cpeBackground";
            this.cpeBackground.Properties.AutomaticColor = System.Drawing.Color.Black;
            this.cpeBackground.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(-5)), "", -1, false, true, false, DevExpress.XtraEditors.ImageLocation.MiddleCenter, ((System.Drawing.Image)(resources.GetObject("cpeBackground.Properties.Buttons"))))});
            this.cpeBackground.Properties.ColorDialogOptions.AllowTransparency = false;
            this.cpeBackground.Properties.ColorDialogType = DevExpress.XtraEditors.Popup.ColorDialogType.Advanced;
            this.cpeBackground.Size = new System.Drawing.Size(206, 20);
            this.cpeBackground.TabIndex = 8;
            this.cpeBackground.ColorChanged += new System.EventHandler(this.CpeBackground_ColorChanged);
            // 
            // lblButtonsMargin
            // 
            this.lblButtonsMargin.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblButtonsMargin.Appearance.Options.UseBackColor = true;
            this.lblButtonsMargin.Appearance.Options.UseTextOptions = true;
            this.lblButtonsMargin.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.lblButtonsMargin.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblButtonsMargin.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblButtonsMargin.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
            this.lblButtonsMargin.Location = new System.Drawing.Point(4, 184);
            this.lblButtonsMargin.Margin = new System.Windows.Forms.Padding(4);
            this.lblButtonsMargin.Name = "lblButtonsMargin";
            this.lblButtonsMargin.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblButtonsMargin.Size = new System.Drawing.Size(105, 32);
            this.lblButtonsMargin.TabIndex = 9;
            this.lblButtonsMargin.Text = "Buttons margin";
            this.lblButtonsMargin.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // chkDrawBorders
            // 
            this.chkDrawBorders.DbController = this.dbController;
            this.chkDrawBorders.DbFieldName = "DRAW_BORDERS";
            this.chkDrawBorders.Location = new System.Drawing.Point(118, 224);
            this.chkDrawBorders.Name = "chkDrawBorders";
            this.chkDrawBorders.Properties.Caption = "Draw borders";
            this.chkDrawBorders.Size = new System.Drawing.Size(321, 20);
            this.chkDrawBorders.TabIndex = 11;
            // 
            // AbcAreasForm
            // 
            this.AutoResize = false;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.ClientSize = new System.Drawing.Size(884, 561);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(48, 22, 48, 22);
            this.MenuText = "Abc areas";
            this.MinimumSize = new System.Drawing.Size(898, 596);
            this.Name = "AbcAreasForm";
            this.RibbonPageGroupName = "Shops";
            this.RibbonPageName = "Shops";
            this.Text = "Abc area definition";
            this.SizeChanged += new System.EventHandler(this.AbcAreasForm_SizeChanged);
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).EndInit();
            this.pnlControls.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tabControl)).EndInit();
            this.tabControl.ResumeLayout(false);
            this.tabMain.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cbVisibilityCriteria.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.seMargin.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbScrollMode.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbDefaultAbc.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDescription.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edCode.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cpeBackground.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkDrawBorders.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.behaviorManager1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
