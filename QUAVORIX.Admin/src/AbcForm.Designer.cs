namespace QUAVORIX.Admin
{
    partial class AbcForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AbcForm));
            this.tabControl = new DevExpress.XtraTab.XtraTabControl();
            this.tabMain = new DevExpress.XtraTab.XtraTabPage();
            this.cbVisibilityCriteria = new QUAVORIX.Admin.Components.DbSearchComboBox();
            this.lblVisibilityCriteria = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.dbfrDefaultKeyPropertiesID = new QUAVORIX.Admin.Components.DbFieldRepository();
            this.cbDisabledItems = new QUAVORIX.Admin.Components.DbComboBox();
            this.lblDisabledItems = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.cbOrderBy = new QUAVORIX.Admin.Components.DbComboBox();
            this.lblOrderBy = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.btnKeyProperties = new DevExpress.XtraEditors.SimpleButton();
            this.gbAbcItems = new DevExpress.XtraEditors.GroupControl();
            this.btnSelectArticles = new DevExpress.XtraEditors.SimpleButton();
            this.grdAbcItems = new QUAVORIX.Admin.Components.DbGrid();
            this.vwAbcItems = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.edButtonsGridY = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblButtonsGridY = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edButtonsGridX = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblButtonsGridX = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edDescription = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblDescription = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edCode = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblCode = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).BeginInit();
            this.pnlControls.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tabControl)).BeginInit();
            this.tabControl.SuspendLayout();
            this.tabMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbVisibilityCriteria.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbDisabledItems.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbOrderBy.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbAbcItems)).BeginInit();
            this.gbAbcItems.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdAbcItems)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwAbcItems)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edButtonsGridY.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edButtonsGridX.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDescription.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edCode.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlControls
            // 
            this.pnlControls.Controls.Add(this.tabControl);
            this.pnlControls.Size = new System.Drawing.Size(682, 561);
            // 
            // dbController
            // 
            this.dbController.DbTableName = "ABC";
            this.dbController.MultipleSelection = false;
            this.dbController.SearchStatement = new string[] {
        "SELECT id,code,description",
        "FROM abc ",
        "WHERE",
        "!!VisibilityChildFilter",
        "ORDER BY code"};
            this.dbController.LoadExtraRecordData += new QUAVORIX.Admin.Components.RecordHandlingEvent(this.dbController_LoadExtraRecordData);
            this.dbController.SaveExtraRecordData += new QUAVORIX.Admin.Components.RecordHandlingEvent(this.dbController_SaveExtraRecordData);
            this.dbController.AssignUnboundedControls += new QUAVORIX.Admin.Components.TableHandlingEvent(this.dbController_AssignUnboundedControls);
            this.dbController.CheckUserInput += new QUAVORIX.Admin.Components.CheckUserInputEvent(this.dbController_CheckUserInput);
            this.dbController.ClearExtraControls += new QUAVORIX.Admin.Components.SimpleEvent(this.dbController_ClearExtraControls);
            this.dbController.AfterSetupControls += new QUAVORIX.Admin.Components.SimpleEvent(this.dbController_AfterSetupControls);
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
            this.tabControl.Size = new System.Drawing.Size(684, 559);
            this.tabControl.TabIndex = 0;
            this.tabControl.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.tabMain});
            // 
            // tabMain
            // 
            this.tabMain.Controls.Add(this.cbVisibilityCriteria);
            this.tabMain.Controls.Add(this.lblVisibilityCriteria);
            this.tabMain.Controls.Add(this.dbfrDefaultKeyPropertiesID);
            this.tabMain.Controls.Add(this.cbDisabledItems);
            this.tabMain.Controls.Add(this.lblDisabledItems);
            this.tabMain.Controls.Add(this.cbOrderBy);
            this.tabMain.Controls.Add(this.lblOrderBy);
            this.tabMain.Controls.Add(this.btnKeyProperties);
            this.tabMain.Controls.Add(this.gbAbcItems);
            this.tabMain.Controls.Add(this.edButtonsGridY);
            this.tabMain.Controls.Add(this.lblButtonsGridY);
            this.tabMain.Controls.Add(this.edButtonsGridX);
            this.tabMain.Controls.Add(this.lblButtonsGridX);
            this.tabMain.Controls.Add(this.edDescription);
            this.tabMain.Controls.Add(this.lblDescription);
            this.tabMain.Controls.Add(this.edCode);
            this.tabMain.Controls.Add(this.lblCode);
            this.tabMain.Name = "tabMain";
            this.tabMain.Size = new System.Drawing.Size(682, 534);
            this.tabMain.Text = "Main definitions";
            // 
            // cbVisibilityCriteria
            // 
            this.cbVisibilityCriteria.AlphanumericSort = true;
            this.cbVisibilityCriteria.ComboFillSql = new string[] {
        "SELECT ",
        "visibility_criteria.id,",
        "visibility_criteria.code,",
        "visibility_criteria.description,",
        "!!ReadOnlyVisibilityTable",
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
            this.cbVisibilityCriteria.Location = new System.Drawing.Point(118, 65);
            this.cbVisibilityCriteria.Name = "cbVisibilityCriteria";
            this.cbVisibilityCriteria.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbVisibilityCriteria.SearchColumnNames = new string[] {
        "Code",
        "Description"};
            this.cbVisibilityCriteria.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            this.cbVisibilityCriteria.Size = new System.Drawing.Size(309, 20);
            this.cbVisibilityCriteria.TabIndex = 16;
            this.cbVisibilityCriteria.ToOpenFormName = null;
            this.cbVisibilityCriteria.EditValueChanged += new System.EventHandler(this.cbVisibilityCriteria_EditValueChanged);
            // 
            // lblVisibilityCriteria
            // 
            this.lblVisibilityCriteria.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblVisibilityCriteria.Appearance.Options.UseBackColor = true;
            this.lblVisibilityCriteria.Appearance.Options.UseTextOptions = true;
            this.lblVisibilityCriteria.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblVisibilityCriteria.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblVisibilityCriteria.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblVisibilityCriteria.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblVisibilityCriteria.Location = new System.Drawing.Point(3, 62);
            this.lblVisibilityCriteria.Name = "lblVisibilityCriteria";
            this.lblVisibilityCriteria.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblVisibilityCriteria.Size = new System.Drawing.Size(106, 26);
            this.lblVisibilityCriteria.TabIndex = 15;
            this.lblVisibilityCriteria.Text = "Visibility criteria";
            this.lblVisibilityCriteria.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dbfrDefaultKeyPropertiesID
            // 
            this.dbfrDefaultKeyPropertiesID.BackColor = System.Drawing.Color.Red;
            this.dbfrDefaultKeyPropertiesID.DbController = this.dbController;
            this.dbfrDefaultKeyPropertiesID.DbFieldName = "DEFAULT_KEY_PROPERTIES_ID";
            this.dbfrDefaultKeyPropertiesID.Location = new System.Drawing.Point(472, 159);
            this.dbfrDefaultKeyPropertiesID.Name = "dbfrDefaultKeyPropertiesID";
            this.dbfrDefaultKeyPropertiesID.Size = new System.Drawing.Size(75, 30);
            this.dbfrDefaultKeyPropertiesID.TabIndex = 14;
            this.dbfrDefaultKeyPropertiesID.Visible = false;
            // 
            // cbDisabledItems
            // 
            this.cbDisabledItems.ComboFillSql = null;
            this.cbDisabledItems.DbController = this.dbController;
            this.cbDisabledItems.DbFieldName = "DISABLED_ITEMS_BEHAVIOR";
            this.cbDisabledItems.EditValue = "";
            this.cbDisabledItems.LabelControl = this.lblDisabledItems;
            this.cbDisabledItems.Location = new System.Drawing.Point(118, 117);
            this.cbDisabledItems.Name = "cbDisabledItems";
            this.cbDisabledItems.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbDisabledItems.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Keep position", 0, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Move to bottom", 1, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Hide", 2, -1)});
            this.cbDisabledItems.Properties.PopupSizeable = true;
            this.cbDisabledItems.Size = new System.Drawing.Size(206, 20);
            this.cbDisabledItems.TabIndex = 7;
            // 
            // lblDisabledItems
            // 
            this.lblDisabledItems.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblDisabledItems.Appearance.Options.UseBackColor = true;
            this.lblDisabledItems.Appearance.Options.UseTextOptions = true;
            this.lblDisabledItems.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblDisabledItems.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblDisabledItems.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblDisabledItems.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblDisabledItems.Location = new System.Drawing.Point(3, 113);
            this.lblDisabledItems.Name = "lblDisabledItems";
            this.lblDisabledItems.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblDisabledItems.Size = new System.Drawing.Size(106, 26);
            this.lblDisabledItems.TabIndex = 6;
            this.lblDisabledItems.Text = "Disabled items behavior";
            this.lblDisabledItems.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbOrderBy
            // 
            this.cbOrderBy.ComboFillSql = null;
            this.cbOrderBy.DbController = this.dbController;
            this.cbOrderBy.DbFieldName = "ORDER_BY";
            this.cbOrderBy.EditValue = "";
            this.cbOrderBy.LabelControl = this.lblOrderBy;
            this.cbOrderBy.Location = new System.Drawing.Point(118, 91);
            this.cbOrderBy.Name = "cbOrderBy";
            this.cbOrderBy.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbOrderBy.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Description", 0, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Code", 1, -1)});
            this.cbOrderBy.Properties.PopupSizeable = true;
            this.cbOrderBy.Size = new System.Drawing.Size(206, 20);
            this.cbOrderBy.TabIndex = 5;
            // 
            // lblOrderBy
            // 
            this.lblOrderBy.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblOrderBy.Appearance.Options.UseBackColor = true;
            this.lblOrderBy.Appearance.Options.UseTextOptions = true;
            this.lblOrderBy.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblOrderBy.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblOrderBy.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblOrderBy.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblOrderBy.Location = new System.Drawing.Point(3, 88);
            this.lblOrderBy.Name = "lblOrderBy";
            this.lblOrderBy.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblOrderBy.Size = new System.Drawing.Size(106, 26);
            this.lblOrderBy.TabIndex = 4;
            this.lblOrderBy.Text = "Order by";
            this.lblOrderBy.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnKeyProperties
            // 
            this.btnKeyProperties.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnKeyProperties.Appearance.Options.UseTextOptions = true;
            this.btnKeyProperties.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.btnKeyProperties.Enabled = false;
            this.btnKeyProperties.Location = new System.Drawing.Point(552, 153);
            this.btnKeyProperties.Name = "btnKeyProperties";
            this.btnKeyProperties.Size = new System.Drawing.Size(125, 36);
            this.btnKeyProperties.TabIndex = 12;
            this.btnKeyProperties.Text = "Default key properties";
            this.btnKeyProperties.Click += new System.EventHandler(this.btnKeyProperties_Click);
            // 
            // gbAbcItems
            // 
            this.gbAbcItems.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gbAbcItems.Controls.Add(this.btnSelectArticles);
            this.gbAbcItems.Controls.Add(this.grdAbcItems);
            this.gbAbcItems.Location = new System.Drawing.Point(3, 195);
            this.gbAbcItems.Name = "gbAbcItems";
            this.gbAbcItems.Size = new System.Drawing.Size(674, 336);
            this.gbAbcItems.TabIndex = 13;
            this.gbAbcItems.Text = "Abc items association";
            // 
            // btnSelectArticles
            // 
            this.btnSelectArticles.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSelectArticles.Appearance.Options.UseTextOptions = true;
            this.btnSelectArticles.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.btnSelectArticles.Location = new System.Drawing.Point(549, 306);
            this.btnSelectArticles.Name = "btnSelectArticles";
            this.btnSelectArticles.Size = new System.Drawing.Size(120, 27);
            this.btnSelectArticles.TabIndex = 35;
            this.btnSelectArticles.Text = "Select Articles";
            this.btnSelectArticles.Click += new System.EventHandler(this.btnSelectArticles_Click);
            // 
            // grdAbcItems
            // 
            this.grdAbcItems.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grdAbcItems.CanMerge = false;
            this.grdAbcItems.ChildGrids = new QUAVORIX.Admin.Components.DbGrid[0];
            this.grdAbcItems.DbColumns.AddRange(new QUAVORIX.Admin.Components.GridColumnData[] {
            new QUAVORIX.Admin.Components.GridColumnData("FUNCTION_NUM", "Function", null, QUAVORIX.Admin.Components.DbSearchMode.Like,  null, "", null, false, System.Int32.MaxValue, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.List, false, QUAVORIX.Admin.Components.DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("DATA_ID", "Item", null, QUAVORIX.Admin.Components.DbSearchMode.Like,  null, "", null, false, System.Int32.MaxValue, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("DATA_ID_LOOKUP", "Item lookup", null, QUAVORIX.Admin.Components.DbSearchMode.None,  null, "", null, false, System.Int32.MaxValue, QUAVORIX.Admin.Components.ColumnModes.Normal, new string[] {
        "'' DATA_ID_LOOKUP"}, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, true, QUAVORIX.Admin.Components.DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("GROUP_ID", "Group", new string[] {
        "SELECT ",
        "groups.id,",
        "groups.code,",
        "COALESCE(lolg2.description, lslg2.description, groups.description)",
        "FROM groups ",
        "LEFT JOIN lan_groups lolg2 ON (lolg2.field_name = \'DESCRIPTION\' AND lolg2.language_id = !!CurrentLanguageID AND lolg2.parent_id = groups.id)",
        "LEFT JOIN lan_groups lslg2 ON (lslg2.field_name = \'DESCRIPTION\' AND lslg2.language_id = !!MainLanguageID AND lslg2.parent_id = groups.id)",
        "WHERE 1=1",
        "!!VisibilityChildFilter",
        "!!AbcAreasVisibilityFilter"}, QUAVORIX.Admin.Components.DbSearchMode.Like,  null, "", null, false, System.Int32.MaxValue, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.List, false, QUAVORIX.Admin.Components.DbSortMode.Alphanumeric),
            new QUAVORIX.Admin.Components.GridColumnData("ITEM_ORDER", "Order", null, QUAVORIX.Admin.Components.DbSearchMode.None,  null, "", null, false, System.Int32.MaxValue, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.List, false, QUAVORIX.Admin.Components.DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("VALID_FROM", "Valid from", null, QUAVORIX.Admin.Components.DbSearchMode.None,  null, "", null, false, System.Int32.MaxValue, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.DateTime, false, QUAVORIX.Admin.Components.DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("VALID_TO", "Valid to", null, QUAVORIX.Admin.Components.DbSearchMode.None,  null, "", null, false, System.Int32.MaxValue, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.DateTime, false, QUAVORIX.Admin.Components.DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("KEY_PROPERTIES_ID", "Key properties", null, QUAVORIX.Admin.Components.DbSearchMode.None,  null, "", null, false, System.Int32.MaxValue, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.List, false, QUAVORIX.Admin.Components.DbSortMode.Default)});
            this.grdAbcItems.DbController = this.dbController;
            this.grdAbcItems.DbTableName = "ABC_ITEMS";
            // 
            // grdAbcItems.EmbeddedNavigator
            // 
            this.grdAbcItems.EmbeddedNavigator.Buttons.Append.Visible = false;
            this.grdAbcItems.EmbeddedNavigator.Buttons.CancelEdit.Visible = false;
            this.grdAbcItems.EmbeddedNavigator.Buttons.Edit.Visible = false;
            this.grdAbcItems.EmbeddedNavigator.Buttons.EndEdit.Visible = false;
            this.grdAbcItems.EmbeddedNavigator.Buttons.Next.Visible = false;
            this.grdAbcItems.EmbeddedNavigator.Buttons.Prev.Visible = false;
            this.grdAbcItems.EmbeddedNavigator.Buttons.Remove.Visible = false;
            this.grdAbcItems.EmbeddedNavigator.CustomButtons.AddRange(new DevExpress.XtraEditors.NavigatorCustomButton[] {
            new DevExpress.XtraEditors.NavigatorCustomButton(-1, 12, true, true, "Export grid data", "export")});
            this.grdAbcItems.ForeignKeyField = "ABC_ID";
            this.grdAbcItems.Location = new System.Drawing.Point(5, 23);
            this.grdAbcItems.MainView = this.vwAbcItems;
            this.grdAbcItems.Name = "grdAbcItems";
            this.grdAbcItems.OrderBy = "COALESCE(ITEM_ORDER, 0)";
            this.grdAbcItems.Size = new System.Drawing.Size(664, 281);
            this.grdAbcItems.TabIndex = 0;
            this.grdAbcItems.UseEmbeddedNavigator = true;
            this.grdAbcItems.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.vwAbcItems});
            // 
            // vwAbcItems
            // 
            this.vwAbcItems.GridControl = this.grdAbcItems;
            this.vwAbcItems.Name = "vwAbcItems";
            this.vwAbcItems.OptionsCustomization.AllowSort = true;
            this.vwAbcItems.OptionsView.EnableAppearanceEvenRow = true;
            this.vwAbcItems.OptionsView.EnableAppearanceOddRow = true;
            this.vwAbcItems.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
            this.vwAbcItems.OptionsView.ShowGroupPanel = false;
            this.vwAbcItems.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(this.vwAbcItems_CustomDrawCell);
            this.vwAbcItems.CustomRowCellEdit += new DevExpress.XtraGrid.Views.Grid.CustomRowCellEditEventHandler(this.vwAbcItems_CustomRowCellEdit);
            this.vwAbcItems.ShowingEditor += new System.ComponentModel.CancelEventHandler(this.vwAbcItems_ShowingEditor);
            this.vwAbcItems.CellValueChanging += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(this.vwAbcItems_CellValueChanging);
            // 
            // edButtonsGridY
            // 
            this.edButtonsGridY.DbController = this.dbController;
            this.edButtonsGridY.DbFieldName = "BUTTONS_GRID_Y";
            this.edButtonsGridY.LabelControl = this.lblButtonsGridY;
            this.edButtonsGridY.Location = new System.Drawing.Point(118, 169);
            this.edButtonsGridY.Name = "edButtonsGridY";
            this.edButtonsGridY.Size = new System.Drawing.Size(50, 20);
            this.edButtonsGridY.TabIndex = 11;
            // 
            // lblButtonsGridY
            // 
            this.lblButtonsGridY.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblButtonsGridY.Appearance.Options.UseBackColor = true;
            this.lblButtonsGridY.Appearance.Options.UseTextOptions = true;
            this.lblButtonsGridY.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblButtonsGridY.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblButtonsGridY.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblButtonsGridY.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblButtonsGridY.Location = new System.Drawing.Point(3, 166);
            this.lblButtonsGridY.Name = "lblButtonsGridY";
            this.lblButtonsGridY.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblButtonsGridY.Size = new System.Drawing.Size(106, 26);
            this.lblButtonsGridY.TabIndex = 10;
            this.lblButtonsGridY.Text = "Buttons grid Y";
            this.lblButtonsGridY.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edButtonsGridX
            // 
            this.edButtonsGridX.DbController = this.dbController;
            this.edButtonsGridX.DbFieldName = "BUTTONS_GRID_X";
            this.edButtonsGridX.LabelControl = this.lblButtonsGridX;
            this.edButtonsGridX.Location = new System.Drawing.Point(118, 143);
            this.edButtonsGridX.Name = "edButtonsGridX";
            this.edButtonsGridX.Size = new System.Drawing.Size(50, 20);
            this.edButtonsGridX.TabIndex = 9;
            // 
            // lblButtonsGridX
            // 
            this.lblButtonsGridX.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblButtonsGridX.Appearance.Options.UseBackColor = true;
            this.lblButtonsGridX.Appearance.Options.UseTextOptions = true;
            this.lblButtonsGridX.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblButtonsGridX.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblButtonsGridX.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblButtonsGridX.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblButtonsGridX.Location = new System.Drawing.Point(3, 140);
            this.lblButtonsGridX.Name = "lblButtonsGridX";
            this.lblButtonsGridX.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblButtonsGridX.Size = new System.Drawing.Size(106, 26);
            this.lblButtonsGridX.TabIndex = 8;
            this.lblButtonsGridX.Text = "Buttons grid X";
            this.lblButtonsGridX.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edDescription
            // 
            this.edDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.edDescription.DbController = this.dbController;
            this.edDescription.DbFieldName = "DESCRIPTION";
            this.edDescription.LabelControl = this.lblDescription;
            this.edDescription.Location = new System.Drawing.Point(118, 39);
            this.edDescription.Name = "edDescription";
            this.edDescription.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            this.edDescription.Size = new System.Drawing.Size(308, 20);
            this.edDescription.TabIndex = 3;
            // 
            // lblDescription
            // 
            this.lblDescription.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblDescription.Appearance.Options.UseBackColor = true;
            this.lblDescription.Appearance.Options.UseTextOptions = true;
            this.lblDescription.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblDescription.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblDescription.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblDescription.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblDescription.Location = new System.Drawing.Point(3, 36);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblDescription.Size = new System.Drawing.Size(106, 26);
            this.lblDescription.TabIndex = 2;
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
            this.edCode.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            this.edCode.Size = new System.Drawing.Size(206, 20);
            this.edCode.TabIndex = 1;
            // 
            // lblCode
            // 
            this.lblCode.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblCode.Appearance.Options.UseBackColor = true;
            this.lblCode.Appearance.Options.UseTextOptions = true;
            this.lblCode.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblCode.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblCode.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblCode.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblCode.Location = new System.Drawing.Point(3, 10);
            this.lblCode.Name = "lblCode";
            this.lblCode.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblCode.Size = new System.Drawing.Size(106, 26);
            this.lblCode.TabIndex = 0;
            this.lblCode.Text = "Code";
            this.lblCode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // AbcForm
            // 
            this.AutoResize = false;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.ClientSize = new System.Drawing.Size(884, 561);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MenuText = "Abc";
            this.MinimumSize = new System.Drawing.Size(898, 597);
            this.Name = "AbcForm";
            this.RibbonPageGroupName = "Shops";
            this.RibbonPageName = "Shops";
            this.Text = "Abc definition";
            this.SelectionChanged += new QUAVORIX.Admin.Components.FormBase.SelectionChangedEvent(this.AbcForm_SelectionChanged);
            this.Load += new System.EventHandler(this.AbcForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).EndInit();
            this.pnlControls.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tabControl)).EndInit();
            this.tabControl.ResumeLayout(false);
            this.tabMain.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cbVisibilityCriteria.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbDisabledItems.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbOrderBy.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbAbcItems)).EndInit();
            this.gbAbcItems.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdAbcItems)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwAbcItems)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edButtonsGridY.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edButtonsGridX.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDescription.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edCode.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        protected QUAVORIX.Admin.Components.GridSearchComboBox comboMenus;
        protected QUAVORIX.Admin.Components.GridSearchComboBox comboArticles;
        protected QUAVORIX.Admin.Components.GridSearchComboBox comboArticleComments;
        protected QUAVORIX.Admin.Components.GridSearchComboBox comboDiscounts;
        protected QUAVORIX.Admin.Components.GridSearchComboBox comboVouchers;
        protected QUAVORIX.Admin.Components.GridSearchComboBox comboCustomers;

        private DevExpress.XtraTab.XtraTabControl tabControl;
        private DevExpress.XtraTab.XtraTabPage tabMain;
        private QUAVORIX.Admin.Components.QUAVORIXLabelControl lblCode;
        private QUAVORIX.Admin.Components.DbTextEdit edCode;
        private QUAVORIX.Admin.Components.DbTextEdit edButtonsGridX;
        private QUAVORIX.Admin.Components.QUAVORIXLabelControl lblButtonsGridX;
        private QUAVORIX.Admin.Components.DbTextEdit edDescription;
        private QUAVORIX.Admin.Components.QUAVORIXLabelControl lblDescription;
        private QUAVORIX.Admin.Components.DbTextEdit edButtonsGridY;
        private QUAVORIX.Admin.Components.QUAVORIXLabelControl lblButtonsGridY;
        private DevExpress.XtraEditors.GroupControl gbAbcItems;
        protected QUAVORIX.Admin.Components.DbGrid grdAbcItems;
        protected DevExpress.XtraGrid.Views.Grid.GridView vwAbcItems;
        protected DevExpress.XtraEditors.SimpleButton btnKeyProperties;
        private QUAVORIX.Admin.Components.QUAVORIXLabelControl lblOrderBy;
        private QUAVORIX.Admin.Components.DbComboBox cbOrderBy;
        private QUAVORIX.Admin.Components.DbComboBox cbDisabledItems;
        private QUAVORIX.Admin.Components.QUAVORIXLabelControl lblDisabledItems;
        private QUAVORIX.Admin.Components.DbFieldRepository dbfrDefaultKeyPropertiesID;
        protected DevExpress.XtraEditors.SimpleButton btnSelectArticles;
        protected QUAVORIX.Admin.Components.DbSearchComboBox cbVisibilityCriteria;
        protected QUAVORIX.Admin.Components.QUAVORIXLabelControl lblVisibilityCriteria;
    }
}
