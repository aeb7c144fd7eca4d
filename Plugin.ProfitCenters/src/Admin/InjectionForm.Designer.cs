using QUAVORIX.Admin.Components;

namespace Plugin.ProfitCenters.Admin
{
    public partial class InjectionForm
    {
        private void InitializeComponent()
        {
            this.xTabControl = new DevExpress.XtraTab.XtraTabControl();
            this.xtpTills = new DevExpress.XtraTab.XtraTabPage();
            this.lblProfitAskForEachArticle = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.cbProfitCenterAskForEachArticle = new QUAVORIX.Admin.Components.DbComboBox();
            this.lblProfitCenterVisible = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.cbProfitCenterVisible = new QUAVORIX.Admin.Components.DbComboBox();
            this.lblProfitCenterMandatory = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.cbProfitCenterMandatory = new QUAVORIX.Admin.Components.DbComboBox();
            this.lblDefaultProfitCenter = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.pnlSchedulingGrid = new DevExpress.XtraEditors.PanelControl();
            this.grdScheduling = new QUAVORIX.Admin.Components.DbGrid();
            this.vwScheduling = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.grdProfitCentersScheduling = new QUAVORIX.Admin.Components.DbGrid();
            this.vwProfitCentersScheduling = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.cbDefaultProfitCenter = new QUAVORIX.Admin.Components.DbSearchComboBox();
            this.xtpShops = new DevExpress.XtraTab.XtraTabPage();
            this.xtpPromotions = new DevExpress.XtraTab.XtraTabPage();
            this.grdPromotionsProfitCenters = new QUAVORIX.Admin.Components.DbGrid();
            this.vwPromotionsProfitCenter = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.grdPromotionProfitCenterGroups = new QUAVORIX.Admin.Components.DbGrid();
            this.vwPromotionProfitCenterGroups = new DevExpress.XtraGrid.Views.Grid.GridView();
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).BeginInit();
            this.pnlControls.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.xTabControl)).BeginInit();
            this.xTabControl.SuspendLayout();
            this.xtpTills.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbProfitCenterAskForEachArticle.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbProfitCenterVisible.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbProfitCenterMandatory.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlSchedulingGrid)).BeginInit();
            this.pnlSchedulingGrid.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdScheduling)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwScheduling)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdProfitCentersScheduling)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwProfitCentersScheduling)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbDefaultProfitCenter.Properties)).BeginInit();
            this.xtpPromotions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdPromotionsProfitCenters)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwPromotionsProfitCenter)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdPromotionProfitCenterGroups)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwPromotionProfitCenterGroups)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlControls
            // 
            this.pnlControls.Controls.Add(this.xTabControl);
            this.pnlControls.Size = new System.Drawing.Size(687, 561);
            // 
            // xTabControl
            // 
            this.xTabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.xTabControl.Location = new System.Drawing.Point(2, 2);
            this.xTabControl.Name = "xTabControl";
            this.xTabControl.SelectedTabPage = this.xtpTills;
            this.xTabControl.Size = new System.Drawing.Size(683, 557);
            this.xTabControl.TabIndex = 0;
            this.xTabControl.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.xtpTills,
            this.xtpShops,
            this.xtpPromotions});
            // 
            // xtpTills
            // 
            this.xtpTills.Controls.Add(this.lblProfitAskForEachArticle);
            this.xtpTills.Controls.Add(this.cbProfitCenterAskForEachArticle);
            this.xtpTills.Controls.Add(this.lblProfitCenterVisible);
            this.xtpTills.Controls.Add(this.cbProfitCenterVisible);
            this.xtpTills.Controls.Add(this.lblProfitCenterMandatory);
            this.xtpTills.Controls.Add(this.cbProfitCenterMandatory);
            this.xtpTills.Controls.Add(this.lblDefaultProfitCenter);
            this.xtpTills.Controls.Add(this.pnlSchedulingGrid);
            this.xtpTills.Controls.Add(this.cbDefaultProfitCenter);
            this.xtpTills.Name = "xtpTills";
            this.xtpTills.Size = new System.Drawing.Size(677, 529);
            this.xtpTills.Text = "Profit center";
            // 
            // lblProfitAskForEachArticle
            // 
            this.lblProfitAskForEachArticle.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblProfitAskForEachArticle.Appearance.Options.UseBackColor = true;
            this.lblProfitAskForEachArticle.Appearance.Options.UseTextOptions = true;
            this.lblProfitAskForEachArticle.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblProfitAskForEachArticle.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblProfitAskForEachArticle.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblProfitAskForEachArticle.Location = new System.Drawing.Point(12, 66);
            this.lblProfitAskForEachArticle.Name = "lblProfitAskForEachArticle";
            this.lblProfitAskForEachArticle.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblProfitAskForEachArticle.Size = new System.Drawing.Size(173, 26);
            this.lblProfitAskForEachArticle.TabIndex = 12;
            this.lblProfitAskForEachArticle.Text = "Do not consider default profit center";
            this.lblProfitAskForEachArticle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbProfitCenterAskForEachArticle
            // 
            this.cbProfitCenterAskForEachArticle.ComboFillSql = null;
            this.cbProfitCenterAskForEachArticle.DbController = this.dbController;
            this.cbProfitCenterAskForEachArticle.DbFieldName = "PROFIT_CENTER_ASK_EACH_ART";
            this.cbProfitCenterAskForEachArticle.EditValue = "";
            this.cbProfitCenterAskForEachArticle.LabelControl = this.lblProfitAskForEachArticle;
            this.cbProfitCenterAskForEachArticle.Location = new System.Drawing.Point(191, 70);
            this.cbProfitCenterAskForEachArticle.Name = "cbProfitCenterAskForEachArticle";
            this.cbProfitCenterAskForEachArticle.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbProfitCenterAskForEachArticle.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Consider default profit center", 0, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Not Consider default profit center", 1, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Default (inherited from shop)", 2, -1)});
            this.cbProfitCenterAskForEachArticle.Properties.PopupSizeable = true;
            this.cbProfitCenterAskForEachArticle.Size = new System.Drawing.Size(310, 20);
            this.cbProfitCenterAskForEachArticle.TabIndex = 13;
            // 
            // lblProfitCenterVisible
            // 
            this.lblProfitCenterVisible.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblProfitCenterVisible.Appearance.Options.UseBackColor = true;
            this.lblProfitCenterVisible.Appearance.Options.UseTextOptions = true;
            this.lblProfitCenterVisible.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblProfitCenterVisible.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblProfitCenterVisible.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblProfitCenterVisible.Location = new System.Drawing.Point(12, 92);
            this.lblProfitCenterVisible.Name = "lblProfitCenterVisible";
            this.lblProfitCenterVisible.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblProfitCenterVisible.Size = new System.Drawing.Size(173, 26);
            this.lblProfitCenterVisible.TabIndex = 10;
            this.lblProfitCenterVisible.Text = "Show Profit center for every article";
            this.lblProfitCenterVisible.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbProfitCenterVisible
            // 
            this.cbProfitCenterVisible.ComboFillSql = null;
            this.cbProfitCenterVisible.DbController = this.dbController;
            this.cbProfitCenterVisible.DbFieldName = "PROFIT_CENTER_VISIBLE";
            this.cbProfitCenterVisible.EditValue = "";
            this.cbProfitCenterVisible.LabelControl = this.lblProfitCenterVisible;
            this.cbProfitCenterVisible.Location = new System.Drawing.Point(191, 96);
            this.cbProfitCenterVisible.Name = "cbProfitCenterVisible";
            this.cbProfitCenterVisible.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbProfitCenterVisible.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Not visible", 0, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Visible", 1, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Default (inherited from shop)", 2, -1)});
            this.cbProfitCenterVisible.Properties.PopupSizeable = true;
            this.cbProfitCenterVisible.Size = new System.Drawing.Size(310, 20);
            this.cbProfitCenterVisible.TabIndex = 11;
            // 
            // lblProfitCenterMandatory
            // 
            this.lblProfitCenterMandatory.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblProfitCenterMandatory.Appearance.Options.UseBackColor = true;
            this.lblProfitCenterMandatory.Appearance.Options.UseTextOptions = true;
            this.lblProfitCenterMandatory.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblProfitCenterMandatory.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblProfitCenterMandatory.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblProfitCenterMandatory.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblProfitCenterMandatory.Location = new System.Drawing.Point(12, 40);
            this.lblProfitCenterMandatory.Name = "lblProfitCenterMandatory";
            this.lblProfitCenterMandatory.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblProfitCenterMandatory.Size = new System.Drawing.Size(173, 26);
            this.lblProfitCenterMandatory.TabIndex = 8;
            this.lblProfitCenterMandatory.Text = "Profit center is mandatory for every article";
            this.lblProfitCenterMandatory.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbProfitCenterMandatory
            // 
            this.cbProfitCenterMandatory.ComboFillSql = null;
            this.cbProfitCenterMandatory.DbController = this.dbController;
            this.cbProfitCenterMandatory.DbFieldName = "PROFIT_CENTER_MANDATORY";
            this.cbProfitCenterMandatory.EditValue = "";
            this.cbProfitCenterMandatory.LabelControl = this.lblProfitCenterMandatory;
            this.cbProfitCenterMandatory.Location = new System.Drawing.Point(191, 44);
            this.cbProfitCenterMandatory.Name = "cbProfitCenterMandatory";
            this.cbProfitCenterMandatory.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbProfitCenterMandatory.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Not mandatory", 0, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Mandatory", 1, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Default (inherited from shop)", 2, -1)});
            this.cbProfitCenterMandatory.Properties.PopupSizeable = true;
            this.cbProfitCenterMandatory.Size = new System.Drawing.Size(310, 20);
            this.cbProfitCenterMandatory.TabIndex = 9;
            this.cbProfitCenterMandatory.EditValueChanged += new System.EventHandler(this.cbProfitCenterMandatory_EditValueChanged);
            // 
            // lblDefaultProfitCenter
            // 
            this.lblDefaultProfitCenter.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblDefaultProfitCenter.Appearance.Options.UseBackColor = true;
            this.lblDefaultProfitCenter.Appearance.Options.UseTextOptions = true;
            this.lblDefaultProfitCenter.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblDefaultProfitCenter.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblDefaultProfitCenter.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblDefaultProfitCenter.Location = new System.Drawing.Point(12, 8);
            this.lblDefaultProfitCenter.Name = "lblDefaultProfitCenter";
            this.lblDefaultProfitCenter.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblDefaultProfitCenter.Size = new System.Drawing.Size(173, 26);
            this.lblDefaultProfitCenter.TabIndex = 4;
            this.lblDefaultProfitCenter.Text = "Default profit center";
            this.lblDefaultProfitCenter.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pnlSchedulingGrid
            // 
            this.pnlSchedulingGrid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlSchedulingGrid.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pnlSchedulingGrid.Controls.Add(this.grdScheduling);
            this.pnlSchedulingGrid.Controls.Add(this.grdProfitCentersScheduling);
            this.pnlSchedulingGrid.Location = new System.Drawing.Point(12, 124);
            this.pnlSchedulingGrid.Name = "pnlSchedulingGrid";
            this.pnlSchedulingGrid.Size = new System.Drawing.Size(660, 400);
            this.pnlSchedulingGrid.TabIndex = 7;
            // 
            // grdScheduling
            // 
            this.grdScheduling.CanMerge = false;
            this.grdScheduling.ChildGrids = new QUAVORIX.Admin.Components.DbGrid[0];
            this.grdScheduling.DbColumns.AddRange(new QUAVORIX.Admin.Components.GridColumnData[] {
            new QUAVORIX.Admin.Components.GridColumnData("ACTIVITY_ID", "Description", new string[] {
                        "SELECT a.id,",
                        "a.code,",
                        "COALESCE(loa.description, lsa.description, a.description)",
                        "FROM profit_activities a",
                        "LEFT JOIN profit_lan_activities loa ON (loa.field_name = 'DESCRIPTION' AND loa.language_id = !!currentlanguageid AND loa.parent_id = a.id)",
                        "LEFT JOIN profit_lan_activities lsa ON (lsa.field_name = 'DESCRIPTION' AND lsa.language_id = !!mainlanguageid AND lsa.parent_id = a.id)",
                        "WHERE 1=1",
                        "ORDER BY a.code"}, DbSearchMode.Like, null, "", null, false, int.MaxValue, ColumnModes.Normal, null, System.Drawing.Color.Red, GridColumnFieldTypes.List, false, DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("TIME_FROM", "Start time", null, DbSearchMode.Like, null, "", null, false, int.MaxValue, ColumnModes.Normal, null, System.Drawing.Color.Red, GridColumnFieldTypes.DateTime, false, DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("TIME_TO", "End time", null, DbSearchMode.Like, null, "", null, false, int.MaxValue, ColumnModes.Normal, null, System.Drawing.Color.Red, GridColumnFieldTypes.DateTime, false, DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("PRICELEVEL_ID", "Pricelevel", new string[] {
                        "SELECT ",
                        "pricelevels.id,",
                        "pricelevels.code,",
                        "COALESCE(lol.description, lsl.description, pricelevels.description)",
                        "FROM pricelevels",
                        "LEFT JOIN lan_pricelevels lol ON (lol.field_name = 'DESCRIPTION' AND lol.language_id = !!CurrentLanguageID AND lol.parent_id = pricelevels.id)",
                        "LEFT JOIN lan_pricelevels lsl ON (lsl.field_name = 'DESCRIPTION' AND lsl.language_id = !!MainLanguageID AND lsl.parent_id = pricelevels.id)",
                        "WHERE 1=1",
                        "ORDER BY pricelevels.code"}, DbSearchMode.Like, null, "", null, false, int.MaxValue, ColumnModes.Normal, null, System.Drawing.Color.Red, GridColumnFieldTypes.List, false, DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("DAY_OF_WEEK", "Day of week", null, DbSearchMode.Like, new QUAVORIX.Admin.Components.ComboItem[] {
                        new QUAVORIX.Admin.Components.ComboItem(0, "[placeholder]")}, "", null, false, int.MaxValue, ColumnModes.Normal, null, System.Drawing.Color.Red, GridColumnFieldTypes.List, false, DbSortMode.Default)});
            this.grdScheduling.DbController = this.dbController;
            this.grdScheduling.DbTableName = "PROFIT_ACTISCHEDDETAILS";
            this.grdScheduling.EmbeddedNavigator.Buttons.Append.Visible = false;
            this.grdScheduling.EmbeddedNavigator.Buttons.CancelEdit.Visible = false;
            this.grdScheduling.EmbeddedNavigator.Buttons.Edit.Visible = false;
            this.grdScheduling.EmbeddedNavigator.Buttons.EndEdit.Visible = false;
            this.grdScheduling.EmbeddedNavigator.Buttons.Next.Visible = false;
            this.grdScheduling.EmbeddedNavigator.Buttons.Prev.Visible = false;
            this.grdScheduling.EmbeddedNavigator.Buttons.Remove.Visible = false;
            this.grdScheduling.EmbeddedNavigator.CustomButtons.AddRange(new DevExpress.XtraEditors.NavigatorCustomButton[] {
            new DevExpress.XtraEditors.NavigatorCustomButton(-1, 12, true, true, "Export grid data", "export")});
            this.grdScheduling.ForeignKeyField = "ACTIVITYSCHEDULE_ID";
            this.grdScheduling.Location = new System.Drawing.Point(5, 192);
            this.grdScheduling.MainView = this.vwScheduling;
            this.grdScheduling.Name = "grdScheduling";
            this.grdScheduling.OrderBy = "time_from";
            this.grdScheduling.Size = new System.Drawing.Size(650, 198);
            this.grdScheduling.TabIndex = 17;
            this.grdScheduling.UseEmbeddedNavigator = true;
            this.grdScheduling.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.vwScheduling});
            // 
            // vwScheduling
            // 
            this.vwScheduling.GridControl = this.grdScheduling;
            this.vwScheduling.Name = "vwScheduling";
            this.vwScheduling.OptionsBehavior.ReadOnly = true;
            this.vwScheduling.OptionsView.EnableAppearanceEvenRow = true;
            this.vwScheduling.OptionsView.EnableAppearanceOddRow = true;
            this.vwScheduling.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
            this.vwScheduling.OptionsView.ShowGroupPanel = false;
            // 
            // grdProfitCentersScheduling
            // 
            this.grdProfitCentersScheduling.CanMerge = true;
            this.grdProfitCentersScheduling.ChildGrids = new QUAVORIX.Admin.Components.DbGrid[0];
            this.grdProfitCentersScheduling.DbColumns.AddRange(new QUAVORIX.Admin.Components.GridColumnData[] {
            new QUAVORIX.Admin.Components.GridColumnData("START_TIME", "From time", null, DbSearchMode.Like, null, "", null, false, int.MaxValue, ColumnModes.Normal, null, System.Drawing.Color.Red, GridColumnFieldTypes.DateTime, false, DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("END_TIME", "To time", null, DbSearchMode.Like, null, "", null, false, int.MaxValue, ColumnModes.Normal, null, System.Drawing.Color.Red, GridColumnFieldTypes.DateTime, false, DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("DAY_OF_WEEK", "Day of week", null, DbSearchMode.Like, null, "", null, false, int.MaxValue, ColumnModes.Normal, null, System.Drawing.Color.Red, GridColumnFieldTypes.List, false, DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("PROFIT_CENTER_ID", "Profit center", new string[] {
                        "SELECT ID, profit_centers.code, profit_centers.description",
                        "FROM profit_centers",
                        "ORDER BY profit_centers.code"}, DbSearchMode.Like, null, "", null, false, int.MaxValue, ColumnModes.Normal, null, System.Drawing.Color.Red, GridColumnFieldTypes.String, false, DbSortMode.Default)});
            this.grdProfitCentersScheduling.DbController = this.dbController;
            this.grdProfitCentersScheduling.DbTableName = "PROFIT_CENTER_SCHED";
            this.grdProfitCentersScheduling.EmbeddedNavigator.Buttons.Append.Visible = false;
            this.grdProfitCentersScheduling.EmbeddedNavigator.Buttons.CancelEdit.Visible = false;
            this.grdProfitCentersScheduling.EmbeddedNavigator.Buttons.Edit.Visible = false;
            this.grdProfitCentersScheduling.EmbeddedNavigator.Buttons.EndEdit.Visible = false;
            this.grdProfitCentersScheduling.EmbeddedNavigator.Buttons.Next.Visible = false;
            this.grdProfitCentersScheduling.EmbeddedNavigator.Buttons.Prev.Visible = false;
            this.grdProfitCentersScheduling.EmbeddedNavigator.Buttons.Remove.Visible = false;
            this.grdProfitCentersScheduling.EmbeddedNavigator.CustomButtons.AddRange(new DevExpress.XtraEditors.NavigatorCustomButton[] {
            new DevExpress.XtraEditors.NavigatorCustomButton(-1, 12, true, true, "Export grid data", "export")});
            this.grdProfitCentersScheduling.ForeignKeyField = "TILL_ID";
            this.grdProfitCentersScheduling.Location = new System.Drawing.Point(5, 5);
            this.grdProfitCentersScheduling.MainView = this.vwProfitCentersScheduling;
            this.grdProfitCentersScheduling.Name = "grdProfitCentersScheduling";
            this.grdProfitCentersScheduling.OrderBy = "start_time,profit_centers.code";
            this.grdProfitCentersScheduling.Size = new System.Drawing.Size(650, 183);
            this.grdProfitCentersScheduling.TabIndex = 5;
            this.grdProfitCentersScheduling.UseEmbeddedNavigator = true;
            this.grdProfitCentersScheduling.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.vwProfitCentersScheduling});
            // 
            // vwProfitCentersScheduling
            // 
            this.vwProfitCentersScheduling.GridControl = this.grdProfitCentersScheduling;
            this.vwProfitCentersScheduling.Name = "vwProfitCentersScheduling";
            this.vwProfitCentersScheduling.OptionsCustomization.AllowFilter = false;
            this.vwProfitCentersScheduling.OptionsCustomization.AllowGroup = false;
            this.vwProfitCentersScheduling.OptionsMenu.EnableColumnMenu = false;
            this.vwProfitCentersScheduling.OptionsMenu.EnableFooterMenu = false;
            this.vwProfitCentersScheduling.OptionsMenu.EnableGroupPanelMenu = false;
            this.vwProfitCentersScheduling.OptionsView.EnableAppearanceEvenRow = true;
            this.vwProfitCentersScheduling.OptionsView.EnableAppearanceOddRow = true;
            this.vwProfitCentersScheduling.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
            this.vwProfitCentersScheduling.OptionsView.ShowGroupPanel = false;
            this.vwProfitCentersScheduling.InitNewRow += new DevExpress.XtraGrid.Views.Grid.InitNewRowEventHandler(this.tillsForm_vwProfitCentersScheduling_InitNewRow);
            this.vwProfitCentersScheduling.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.vwProfitCentersScheduling_FocusedRowChanged);
            this.vwProfitCentersScheduling.CellValueChanged += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(this.vwProfitCentersScheduling_CellValueChanged);
            this.vwProfitCentersScheduling.GotFocus += new System.EventHandler(this.vwProfitCentersScheduling_GotFocus);
            // 
            // cbDefaultProfitCenter
            // 
            this.cbDefaultProfitCenter.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbDefaultProfitCenter.ComboFillSql = new string[] {
        "SELECT id,code,description",
        "FROM profit_centers",
        "!!VisibilityChildFilter",
        "ORDER BY code",
        null};
            this.cbDefaultProfitCenter.DbController = this.dbController;
            this.cbDefaultProfitCenter.DbFieldName = "DEFAULT_PROFIT_CENTER_ID";
            this.cbDefaultProfitCenter.EditValue = "";
            this.cbDefaultProfitCenter.EditWidth = 80;
            this.cbDefaultProfitCenter.LabelControl = this.lblDefaultProfitCenter;
            this.cbDefaultProfitCenter.Location = new System.Drawing.Point(191, 12);
            this.cbDefaultProfitCenter.Name = "cbDefaultProfitCenter";
            this.cbDefaultProfitCenter.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbDefaultProfitCenter.SearchColumnNames = new string[] {
        "Code",
        "Description"};
            this.cbDefaultProfitCenter.Size = new System.Drawing.Size(220, 20);
            this.cbDefaultProfitCenter.TabIndex = 6;
            this.cbDefaultProfitCenter.ToOpenFormName = null;
            this.cbDefaultProfitCenter.EditValueChanged += new System.EventHandler(this.cbDefaultProfitCenter_EditValueChanged);
            this.cbDefaultProfitCenter.Enter += new System.EventHandler(this.cbDefaultProfitCenter_Enter);
            // 
            // xtpShops
            // 
            this.xtpShops.Name = "xtpShops";
            this.xtpShops.Size = new System.Drawing.Size(767, 569);
            // 
            // xtpPromotions
            // 
            this.xtpPromotions.Controls.Add(this.grdPromotionsProfitCenters);
            this.xtpPromotions.Controls.Add(this.grdPromotionProfitCenterGroups);
            this.xtpPromotions.Name = "xtpPromotions";
            this.xtpPromotions.Size = new System.Drawing.Size(767, 569);
            this.xtpPromotions.Text = "How and Whom Profit Centers";
            // 
            // grdPromotionsProfitCenters
            // 
            this.grdPromotionsProfitCenters.CanMerge = false;
            this.grdPromotionsProfitCenters.ChildGrids = new QUAVORIX.Admin.Components.DbGrid[0];
            this.grdPromotionsProfitCenters.DbColumns.AddRange(new QUAVORIX.Admin.Components.GridColumnData[] {
            new QUAVORIX.Admin.Components.GridColumnData("PROFIT_CENTER_ID", "Profit Center", new string[] {
                        "SELECT pf.id,CAST(pf.code AS VARCHAR(30))||' '||pf.description",
                        "FROM profit_centers pf",
                        "!!VisibilityChildFilter(pf.)",
                        "ORDER BY pf.code"}, DbSearchMode.Like, null, "No profit center", null, false, int.MaxValue, ColumnModes.Normal, null, System.Drawing.Color.Red, GridColumnFieldTypes.String, false, DbSortMode.Default)});
            this.grdPromotionsProfitCenters.DbController = this.dbController;
            this.grdPromotionsProfitCenters.DbTableName = "PFC_PROMO_PROFITCENTERS";
            this.grdPromotionsProfitCenters.EmbeddedNavigator.Buttons.Append.Visible = false;
            this.grdPromotionsProfitCenters.EmbeddedNavigator.Buttons.CancelEdit.Visible = false;
            this.grdPromotionsProfitCenters.EmbeddedNavigator.Buttons.Edit.Visible = false;
            this.grdPromotionsProfitCenters.EmbeddedNavigator.Buttons.EndEdit.Visible = false;
            this.grdPromotionsProfitCenters.EmbeddedNavigator.Buttons.Next.Visible = false;
            this.grdPromotionsProfitCenters.EmbeddedNavigator.Buttons.Prev.Visible = false;
            this.grdPromotionsProfitCenters.EmbeddedNavigator.Buttons.Remove.Visible = false;
            this.grdPromotionsProfitCenters.EmbeddedNavigator.CustomButtons.AddRange(new DevExpress.XtraEditors.NavigatorCustomButton[] {
            new DevExpress.XtraEditors.NavigatorCustomButton(-1, 12, true, true, "Export grid data", "export")});
            this.grdPromotionsProfitCenters.ForeignKeyField = "PROMOTION_ID";
            this.grdPromotionsProfitCenters.Location = new System.Drawing.Point(12, 13);
            this.grdPromotionsProfitCenters.MainView = this.vwPromotionsProfitCenter;
            this.grdPromotionsProfitCenters.Name = "grdPromotionsProfitCenters";
            this.grdPromotionsProfitCenters.OrderBy = "pf.code";
            this.grdPromotionsProfitCenters.Size = new System.Drawing.Size(270, 200);
            this.grdPromotionsProfitCenters.TabIndex = 20;
            this.grdPromotionsProfitCenters.UseEmbeddedNavigator = true;
            this.grdPromotionsProfitCenters.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.vwPromotionsProfitCenter});
            // 
            // vwPromotionsProfitCenter
            // 
            this.vwPromotionsProfitCenter.GridControl = this.grdPromotionsProfitCenters;
            this.vwPromotionsProfitCenter.Name = "vwPromotionsProfitCenter";
            this.vwPromotionsProfitCenter.OptionsCustomization.AllowFilter = false;
            this.vwPromotionsProfitCenter.OptionsCustomization.AllowGroup = false;
            this.vwPromotionsProfitCenter.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
            this.vwPromotionsProfitCenter.OptionsView.ShowGroupPanel = false;
            // 
            // grdPromotionProfitCenterGroups
            // 
            this.grdPromotionProfitCenterGroups.CanMerge = false;
            this.grdPromotionProfitCenterGroups.ChildGrids = new QUAVORIX.Admin.Components.DbGrid[0];
            this.grdPromotionProfitCenterGroups.DbColumns.AddRange(new QUAVORIX.Admin.Components.GridColumnData[] {
            new QUAVORIX.Admin.Components.GridColumnData("PC_GROUP_ID", "Profit Center Groups", new string[] {
                        "SELECT pfg.id,CAST(pfg.code AS VARCHAR(30))||' '||pfg.description",
                        "FROM profitcenter_groups pfg",
                        "ORDER BY pfg.code"}, DbSearchMode.Like, null, "No profit center group", null, false, int.MaxValue, ColumnModes.Normal, null, System.Drawing.Color.Red, GridColumnFieldTypes.String, false, DbSortMode.Default)});
            this.grdPromotionProfitCenterGroups.DbController = this.dbController;
            this.grdPromotionProfitCenterGroups.DbTableName = "PFC_PROMO_PROFITCENTERS_GROUP";
            this.grdPromotionProfitCenterGroups.EmbeddedNavigator.Buttons.Append.Visible = false;
            this.grdPromotionProfitCenterGroups.EmbeddedNavigator.Buttons.CancelEdit.Visible = false;
            this.grdPromotionProfitCenterGroups.EmbeddedNavigator.Buttons.Edit.Visible = false;
            this.grdPromotionProfitCenterGroups.EmbeddedNavigator.Buttons.EndEdit.Visible = false;
            this.grdPromotionProfitCenterGroups.EmbeddedNavigator.Buttons.Next.Visible = false;
            this.grdPromotionProfitCenterGroups.EmbeddedNavigator.Buttons.Prev.Visible = false;
            this.grdPromotionProfitCenterGroups.EmbeddedNavigator.Buttons.Remove.Visible = false;
            this.grdPromotionProfitCenterGroups.EmbeddedNavigator.CustomButtons.AddRange(new DevExpress.XtraEditors.NavigatorCustomButton[] {
            new DevExpress.XtraEditors.NavigatorCustomButton(-1, 12, true, true, "Export grid data", "export")});
            this.grdPromotionProfitCenterGroups.ForeignKeyField = "PROMOTION_ID";
            this.grdPromotionProfitCenterGroups.Location = new System.Drawing.Point(297, 13);
            this.grdPromotionProfitCenterGroups.MainView = this.vwPromotionProfitCenterGroups;
            this.grdPromotionProfitCenterGroups.Name = "grdPromotionProfitCenterGroups";
            this.grdPromotionProfitCenterGroups.OrderBy = "pfg.code";
            this.grdPromotionProfitCenterGroups.Size = new System.Drawing.Size(270, 200);
            this.grdPromotionProfitCenterGroups.TabIndex = 21;
            this.grdPromotionProfitCenterGroups.UseEmbeddedNavigator = true;
            this.grdPromotionProfitCenterGroups.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.vwPromotionProfitCenterGroups});
            // 
            // vwPromotionProfitCenterGroups
            // 
            this.vwPromotionProfitCenterGroups.GridControl = this.grdPromotionProfitCenterGroups;
            this.vwPromotionProfitCenterGroups.Name = "vwPromotionProfitCenterGroups";
            this.vwPromotionProfitCenterGroups.OptionsCustomization.AllowFilter = false;
            this.vwPromotionProfitCenterGroups.OptionsCustomization.AllowGroup = false;
            this.vwPromotionProfitCenterGroups.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
            this.vwPromotionProfitCenterGroups.OptionsView.ShowGroupPanel = false;
            // 
            // InjectionForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.ClientSize = new System.Drawing.Size(884, 561);
            this.Name = "InjectionForm";
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).EndInit();
            this.pnlControls.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.xTabControl)).EndInit();
            this.xTabControl.ResumeLayout(false);
            this.xtpTills.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cbProfitCenterAskForEachArticle.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbProfitCenterVisible.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbProfitCenterMandatory.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlSchedulingGrid)).EndInit();
            this.pnlSchedulingGrid.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdScheduling)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwScheduling)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdProfitCentersScheduling)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwProfitCentersScheduling)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbDefaultProfitCenter.Properties)).EndInit();
            this.xtpPromotions.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdPromotionsProfitCenters)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwPromotionsProfitCenter)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdPromotionProfitCenterGroups)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwPromotionProfitCenterGroups)).EndInit();
            this.ResumeLayout(false);

        }

        private DevExpress.XtraTab.XtraTabControl xTabControl;
        private DevExpress.XtraTab.XtraTabPage xtpTills;
        private DevExpress.XtraTab.XtraTabPage xtpShops;
        private QUAVORIX.Admin.Components.QUAVORIXLabelControl lblDefaultProfitCenter;
        private DevExpress.XtraEditors.PanelControl pnlSchedulingGrid;
        private QUAVORIX.Admin.Components.DbSearchComboBox cbDefaultProfitCenter;
        private QUAVORIX.Admin.Components.DbGrid grdProfitCentersScheduling;
        private DevExpress.XtraGrid.Views.Grid.GridView vwProfitCentersScheduling;
        private QUAVORIX.Admin.Components.QUAVORIXLabelControl lblProfitCenterMandatory;
        private QUAVORIX.Admin.Components.DbComboBox cbProfitCenterMandatory;
        private QUAVORIX.Admin.Components.QUAVORIXLabelControl lblProfitCenterVisible;
        private QUAVORIX.Admin.Components.DbComboBox cbProfitCenterVisible;
        private DevExpress.XtraGrid.Views.Grid.GridView vwScheduling;
        private QUAVORIX.Admin.Components.DbGrid grdScheduling;
        private DevExpress.XtraTab.XtraTabPage xtpPromotions;
        private QUAVORIX.Admin.Components.DbGrid grdPromotionsProfitCenters;
        private DevExpress.XtraGrid.Views.Grid.GridView vwPromotionsProfitCenter;
        private QUAVORIX.Admin.Components.QUAVORIXLabelControl lblProfitAskForEachArticle;
        private QUAVORIX.Admin.Components.DbComboBox cbProfitCenterAskForEachArticle;
        private QUAVORIX.Admin.Components.DbGrid grdPromotionProfitCenterGroups;
        private DevExpress.XtraGrid.Views.Grid.GridView vwPromotionProfitCenterGroups;
    }
}
