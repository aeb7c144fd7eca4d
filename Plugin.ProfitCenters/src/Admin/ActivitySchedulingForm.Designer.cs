using QUAVORIX.Admin.Components;
namespace Plugin.ProfitCenters.Admin
{
    partial class ActivitySchedulingForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.dbMultiLanguageEdit1 = new QUAVORIX.Admin.Components.DbMultiLanguageEdit();
            this.lblDescription = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.lblCode = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edCode = new QUAVORIX.Admin.Components.DbTextEdit();
            this.pnlGrid = new DevExpress.XtraEditors.PanelControl();
            this.GrdScheduling = new QUAVORIX.Admin.Components.DbGrid();
            this.vwScheduling = new DevExpress.XtraGrid.Views.Grid.GridView();
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).BeginInit();
            this.pnlControls.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dbMultiLanguageEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edCode.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlGrid)).BeginInit();
            this.pnlGrid.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GrdScheduling)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwScheduling)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlControls
            // 
            this.pnlControls.Controls.Add(this.pnlGrid);
            this.pnlControls.Controls.Add(this.dbMultiLanguageEdit1);
            this.pnlControls.Controls.Add(this.lblDescription);
            this.pnlControls.Controls.Add(this.lblCode);
            this.pnlControls.Controls.Add(this.edCode);
            // 
            // dbController
            // 
            this.dbController.DbLanguageTableName = "PROFIT_LAN_ACTISCHEDS";
            this.dbController.DbTableName = "PROFIT_ACTISCHEDS";
            this.dbController.SearchStatement = new string[] { 
        "SELECT pa.id, pa.code, COALESCE(loas.description, lsas.description, pa.description)", 
        "FROM profit_actischeds pa", 
        "LEFT JOIN profit_lan_actischeds loas ON (loas.field_name = \'DESCRIPTION\'" +
            "  AND loas.language_id = !!CurrentLanguageID AND loas.parent_id = pa.id)", 
        "LEFT JOIN profit_lan_actischeds lsas ON (lsas.field_name = \'DESCRIPTION\'" +
            "  AND lsas.language_id = !!MainLanguageID AND lsas.parent_id = pa.id)", 
        "WHERE 1=1", 
        "ORDER BY code"};
            this.dbController.BeforeInsert += new QUAVORIX.Admin.Components.CheckUserInputEvent(this.PerformValidation);
            this.dbController.BeforeUpdate += new QUAVORIX.Admin.Components.CheckUserInputEvent(this.PerformValidation);
            // 
            // dbMultiLanguageEdit1
            // 
            this.dbMultiLanguageEdit1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dbMultiLanguageEdit1.DbController = this.dbController;
            this.dbMultiLanguageEdit1.DbFieldName = "DESCRIPTION";
            this.dbMultiLanguageEdit1.LabelControl = this.lblDescription;
            this.dbMultiLanguageEdit1.Location = new System.Drawing.Point(112, 47);
            this.dbMultiLanguageEdit1.Name = "dbMultiLanguageEdit1";
            this.dbMultiLanguageEdit1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.dbMultiLanguageEdit1.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            this.dbMultiLanguageEdit1.Size = new System.Drawing.Size(655, 20);
            this.dbMultiLanguageEdit1.TabIndex = 1;
            // 
            // lblDescription
            // 
            this.lblDescription.Appearance.Options.UseTextOptions = true;
            this.lblDescription.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblDescription.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblDescription.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblDescription.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblDescription.Location = new System.Drawing.Point(6, 44);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblDescription.Size = new System.Drawing.Size(100, 26);
            this.lblDescription.TabIndex = 14;
            this.lblDescription.Text = "Description";
            this.lblDescription.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblCode
            // 
            this.lblCode.Appearance.Options.UseTextOptions = true;
            this.lblCode.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblCode.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblCode.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblCode.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblCode.Location = new System.Drawing.Point(6, 12);
            this.lblCode.Name = "lblCode";
            this.lblCode.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblCode.Size = new System.Drawing.Size(100, 26);
            this.lblCode.TabIndex = 13;
            this.lblCode.Text = "Code";
            this.lblCode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edCode
            // 
            this.edCode.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.edCode.DbController = this.dbController;
            this.edCode.DbFieldName = "CODE";
            this.edCode.LabelControl = this.lblCode;
            this.edCode.Location = new System.Drawing.Point(112, 16);
            this.edCode.Name = "edCode";
            this.edCode.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            this.edCode.Size = new System.Drawing.Size(655, 20);
            this.edCode.TabIndex = 0;
            // 
            // pnlGrid
            // 
            this.pnlGrid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlGrid.Controls.Add(this.GrdScheduling);
            this.pnlGrid.Location = new System.Drawing.Point(6, 76);
            this.pnlGrid.Name = "pnlGrid";
            this.pnlGrid.Size = new System.Drawing.Size(759, 513);
            this.pnlGrid.TabIndex = 15;
            // 
            // GrdScheduling
            // 
            this.GrdScheduling.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.GrdScheduling.CanMerge = false;
            this.GrdScheduling.ChildGrids = new QUAVORIX.Admin.Components.DbGrid[0];
            this.GrdScheduling.DbColumns.AddRange(new QUAVORIX.Admin.Components.GridColumnData[] {
            new QUAVORIX.Admin.Components.GridColumnData("ACTIVITY_ID", "Description", new string[] {
                        "SELECT a.id,",
                        "a.code,",
                        "COALESCE(loa.description, lsa.description, a.description)",
                        "FROM profit_activities a",
                        "LEFT JOIN profit_lan_activities loa ON (loa.field_name = \'DESCRIPTION\' AND l" +
                            "oa.language_id = !!currentlanguageid AND loa.parent_id = a.id)",
                        "LEFT JOIN profit_lan_activities lsa ON (lsa.field_name = \'DESCRIPTION\' AND l" +
                            "sa.language_id = !!mainlanguageid AND lsa.parent_id = a.id)",
                        "WHERE 1=1",
                        "ORDER BY a.code"}, DbSearchMode.None, null, "", null, false, int.MaxValue, ColumnModes.Normal, null, System.Drawing.Color.Red, GridColumnFieldTypes.List, false, DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("TIME_FROM", "Start time", null, DbSearchMode.None, null, "", null, false, int.MaxValue, ColumnModes.Normal, null, System.Drawing.Color.Red, GridColumnFieldTypes.String, false, DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("TIME_TO", "End time", null, DbSearchMode.None, null, "", null, false, int.MaxValue, ColumnModes.Normal, null, System.Drawing.Color.Red, GridColumnFieldTypes.String, false, DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("PRICELEVEL_ID", "Pricelevel", new string[] {
                        "SELECT ",
                        "pricelevels.id,",
                        "pricelevels.code,",
                        "COALESCE(lol.description, lsl.description, pricelevels.description)",
                        "FROM pricelevels",
                        "LEFT JOIN lan_pricelevels lol ON (lol.field_name = \'DESCRIPTION\' AND lol.la" +
                            "nguage_id = !!CurrentLanguageID AND lol.parent_id = pricelevels.id)",
                        "LEFT JOIN lan_pricelevels lsl ON (lsl.field_name = \'DESCRIPTION\' AND lsl.la" +
                            "nguage_id = !!MainLanguageID AND lsl.parent_id = pricelevels.id)",
                        "WHERE 1=1",
                        "ORDER BY pricelevels.code"}, DbSearchMode.None, null, "", null, false, int.MaxValue, ColumnModes.Normal, null, System.Drawing.Color.Red, GridColumnFieldTypes.List, false, DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("DAY_OF_WEEK", "Day of week", null, DbSearchMode.None, new QUAVORIX.Admin.Components.ComboItem[] {
            new QUAVORIX.Admin.Components.ComboItem(0, "[placeholder]")}, "", null, false, int.MaxValue, ColumnModes.Normal, null, System.Drawing.Color.Red, GridColumnFieldTypes.List, false, DbSortMode.Default)});
            this.GrdScheduling.DbController = this.dbController;
            this.GrdScheduling.DbTableName = "PROFIT_ACTISCHEDDETAILS";
            this.GrdScheduling.EmbeddedNavigator.Buttons.Append.Visible = false;
            this.GrdScheduling.EmbeddedNavigator.Buttons.CancelEdit.Visible = false;
            this.GrdScheduling.EmbeddedNavigator.Buttons.Edit.Visible = false;
            this.GrdScheduling.EmbeddedNavigator.Buttons.EndEdit.Visible = false;
            this.GrdScheduling.EmbeddedNavigator.Buttons.Next.Visible = false;
            this.GrdScheduling.EmbeddedNavigator.Buttons.Prev.Visible = false;
            this.GrdScheduling.EmbeddedNavigator.Buttons.Remove.Visible = false;
            this.GrdScheduling.EmbeddedNavigator.CustomButtons.AddRange(new DevExpress.XtraEditors.NavigatorCustomButton[] {
            new DevExpress.XtraEditors.NavigatorCustomButton(-1, 12, true, true, "Export grid data", "export")});
            this.GrdScheduling.ForeignKeyField = "ACTIVITYSCHEDULE_ID";
            this.GrdScheduling.Location = new System.Drawing.Point(7, 8);
            this.GrdScheduling.MainView = this.vwScheduling;
            this.GrdScheduling.Name = "GrdScheduling";
            this.GrdScheduling.OrderBy = "time_from";
            this.GrdScheduling.Size = new System.Drawing.Size(744, 498);
            this.GrdScheduling.TabIndex = 16;
            this.GrdScheduling.UseEmbeddedNavigator = true;
            this.GrdScheduling.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.vwScheduling});
            // 
            // vwScheduling
            // 
            this.vwScheduling.GridControl = this.GrdScheduling;
            this.vwScheduling.Name = "vwScheduling";
            this.vwScheduling.OptionsView.EnableAppearanceEvenRow = true;
            this.vwScheduling.OptionsView.EnableAppearanceOddRow = true;
            this.vwScheduling.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
            this.vwScheduling.OptionsView.ShowGroupPanel = false;
            // 
            // ActivitySchedulingForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.ClientSize = new System.Drawing.Size(974, 601);
            this.MenuText = "Profit center activities scheduling";
            this.Name = "ActivitySchedulingForm";
            this.RelativeItemTypeName = "ActivityForm";
            this.RibbonBigButton = true;
            this.RibbonPageGroupName = "Profit centers";
            this.RibbonPageName = "Environment";
            this.Text = "Profit center activities scheduling";
            this.Deactivate += new System.EventHandler(this.ActivitySchedulingForm_Deactivate);
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).EndInit();
            this.pnlControls.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dbMultiLanguageEdit1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edCode.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlGrid)).EndInit();
            this.pnlGrid.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.GrdScheduling)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwScheduling)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
