namespace Plugin.OrderAndDelivery.Admin
{
    partial class TimeSlotsForm : QUAVORIX.Admin.Components.FormBase
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Windows Form Designer generated code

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

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TimeSlotsForm));
            this.tabControl = new DevExpress.XtraTab.XtraTabControl();
            this.tabMainParameters = new DevExpress.XtraTab.XtraTabPage();
            this.grpHolidayDates = new DevExpress.XtraEditors.GroupControl();
            this.grdHolidayDates = new QUAVORIX.Admin.Components.DbGrid();
            this.vwHolidayDates = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gbTimeSlots = new DevExpress.XtraEditors.GroupControl();
            this.grdTimeSlots = new QUAVORIX.Admin.Components.DbGrid();
            this.grdTimeSlotProdCenters = new QUAVORIX.Admin.Components.DbGrid();
            this.vwTimeSlotProdCenters = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.vwTimeSlots = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.edDescription = new QUAVORIX.Admin.Components.DbMultiLanguageEdit();
            this.lblDescription = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edCode = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblCode = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).BeginInit();
            this.pnlControls.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tabControl)).BeginInit();
            this.tabControl.SuspendLayout();
            this.tabMainParameters.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grpHolidayDates)).BeginInit();
            this.grpHolidayDates.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdHolidayDates)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwHolidayDates)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbTimeSlots)).BeginInit();
            this.gbTimeSlots.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdTimeSlots)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdTimeSlotProdCenters)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwTimeSlotProdCenters)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwTimeSlots)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDescription.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edCode.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlControls
            // 
            this.pnlControls.Controls.Add(this.tabControl);
            // 
            // dbController
            // 
            this.dbController.DbTableName = "OND_TIME_SLOT_SETS";
            this.dbController.SearchStatement = new[] {
        "select id, code, description",
        "from ond_time_slot_sets",
        "order by code"};
            this.dbController.CheckUserInput += new QUAVORIX.Admin.Components.CheckUserInputEvent(this.dbController_CheckUserInput);
            // 
            // tabControl
            // 
            this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl.Location = new System.Drawing.Point(2, 2);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedTabPage = this.tabMainParameters;
            this.tabControl.Size = new System.Drawing.Size(773, 597);
            this.tabControl.TabIndex = 13;
            this.tabControl.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.tabMainParameters});
            // 
            // tabMainParameters
            // 
            this.tabMainParameters.Controls.Add(this.grpHolidayDates);
            this.tabMainParameters.Controls.Add(this.gbTimeSlots);
            this.tabMainParameters.Controls.Add(this.edDescription);
            this.tabMainParameters.Controls.Add(this.edCode);
            this.tabMainParameters.Controls.Add(this.lblCode);
            this.tabMainParameters.Controls.Add(this.lblDescription);
            this.tabMainParameters.Name = "tabMainParameters";
            this.tabMainParameters.Size = new System.Drawing.Size(767, 569);
            this.tabMainParameters.Text = "Main parameters";
            // 
            // grpHolidayDates
            // 
            this.grpHolidayDates.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.grpHolidayDates.Appearance.Options.UseBackColor = true;
            this.grpHolidayDates.Controls.Add(this.grdHolidayDates);
            this.grpHolidayDates.Location = new System.Drawing.Point(536, 82);
            this.grpHolidayDates.Name = "grpHolidayDates";
            this.grpHolidayDates.Size = new System.Drawing.Size(223, 479);
            this.grpHolidayDates.TabIndex = 10;
            this.grpHolidayDates.Text = "Holidays";
            // 
            // grdHolidayDates
            // 
            this.grdHolidayDates.CanMerge = false;
            this.grdHolidayDates.ChildGrids = new QUAVORIX.Admin.Components.DbGrid[] {
            };
            this.grdHolidayDates.DbColumns.AddRange(new QUAVORIX.Admin.Components.GridColumnData[] {
            new QUAVORIX.Admin.Components.GridColumnData("HOLIDAY_DATE", "Closed date", null, QUAVORIX.Admin.Components.DbSearchMode.Like, null, "", null, false, int.MaxValue, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.Date, false, QUAVORIX.Admin.Components.DbSortMode.Default)});
            this.grdHolidayDates.DbController = this.dbController;
            this.grdHolidayDates.DbTableName = "OND_TIME_SLOT_HOLIDAYS";
            this.grdHolidayDates.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdHolidayDates.EmbeddedNavigator.Buttons.Append.Visible = false;
            this.grdHolidayDates.EmbeddedNavigator.Buttons.CancelEdit.Visible = false;
            this.grdHolidayDates.EmbeddedNavigator.Buttons.Edit.Visible = false;
            this.grdHolidayDates.EmbeddedNavigator.Buttons.EndEdit.Visible = false;
            this.grdHolidayDates.EmbeddedNavigator.Buttons.Next.Visible = false;
            this.grdHolidayDates.EmbeddedNavigator.Buttons.Prev.Visible = false;
            this.grdHolidayDates.EmbeddedNavigator.Buttons.Remove.Visible = false;
            this.grdHolidayDates.EmbeddedNavigator.CustomButtons.AddRange(new DevExpress.XtraEditors.NavigatorCustomButton[] {
            new DevExpress.XtraEditors.NavigatorCustomButton(-1, 12, true, true, "Export grid data", "export")});
            this.grdHolidayDates.ForeignKeyField = "OND_TIME_SLOT_SET_ID";
            this.grdHolidayDates.Location = new System.Drawing.Point(2, 20);
            this.grdHolidayDates.MainView = this.vwHolidayDates;
            this.grdHolidayDates.Name = "grdHolidayDates";
            this.grdHolidayDates.OrderBy = "holiday_date";
            this.grdHolidayDates.Size = new System.Drawing.Size(219, 457);
            this.grdHolidayDates.TabIndex = 0;
            this.grdHolidayDates.UseEmbeddedNavigator = true;
            this.grdHolidayDates.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.vwHolidayDates});
            // 
            // vwHolidayDates
            // 
            this.vwHolidayDates.GridControl = this.grdHolidayDates;
            this.vwHolidayDates.Name = "vwHolidayDates";
            this.vwHolidayDates.OptionsCustomization.AllowFilter = false;
            this.vwHolidayDates.OptionsCustomization.AllowGroup = false;
            this.vwHolidayDates.OptionsMenu.EnableColumnMenu = false;
            this.vwHolidayDates.OptionsMenu.EnableFooterMenu = false;
            this.vwHolidayDates.OptionsMenu.EnableGroupPanelMenu = false;
            this.vwHolidayDates.OptionsView.EnableAppearanceEvenRow = true;
            this.vwHolidayDates.OptionsView.EnableAppearanceOddRow = true;
            this.vwHolidayDates.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
            this.vwHolidayDates.OptionsView.ShowGroupPanel = false;
            // 
            // gbTimeSlots
            // 
            this.gbTimeSlots.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.gbTimeSlots.Appearance.Options.UseBackColor = true;
            this.gbTimeSlots.Controls.Add(this.grdTimeSlots);
            this.gbTimeSlots.Location = new System.Drawing.Point(9, 82);
            this.gbTimeSlots.Name = "gbTimeSlots";
            this.gbTimeSlots.Size = new System.Drawing.Size(521, 479);
            this.gbTimeSlots.TabIndex = 9;
            this.gbTimeSlots.Text = "Time slots";
            // 
            // grdTimeSlots
            // 
            this.grdTimeSlots.CanMerge = false;
            this.grdTimeSlots.ChildGrids = new QUAVORIX.Admin.Components.DbGrid[] {
        this.grdTimeSlotProdCenters};
            this.grdTimeSlots.DbColumns.AddRange(new QUAVORIX.Admin.Components.GridColumnData[] {
            new QUAVORIX.Admin.Components.GridColumnData("DAY_OF_WEEK", "Day of week", null, QUAVORIX.Admin.Components.DbSearchMode.Like, new QUAVORIX.Admin.Components.ComboItem[] {
                        new QUAVORIX.Admin.Components.ComboItem(1, "Monday"),
                        new QUAVORIX.Admin.Components.ComboItem(2, "Tuesday"),
                        new QUAVORIX.Admin.Components.ComboItem(3, "Wednesday"),
                        new QUAVORIX.Admin.Components.ComboItem(4, "Thursday"),
                        new QUAVORIX.Admin.Components.ComboItem(5, "Friday"),
                        new QUAVORIX.Admin.Components.ComboItem(6, "Saturday"),
                        new QUAVORIX.Admin.Components.ComboItem(7, "Sunday"),
                        new QUAVORIX.Admin.Components.ComboItem(8, "Monday-Friday"),
                        new QUAVORIX.Admin.Components.ComboItem(9, "Weekend"),
                        new QUAVORIX.Admin.Components.ComboItem(10, "Everyday")
                    }, "", null, false, int.MaxValue, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("START_TIME", "Start time", null, QUAVORIX.Admin.Components.DbSearchMode.Like, null, "", null, false, int.MaxValue, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("END_TIME", "End time", null, QUAVORIX.Admin.Components.DbSearchMode.Like, null, "", null, false, int.MaxValue, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("ORDER_TYPE", "Order Type", null, QUAVORIX.Admin.Components.DbSearchMode.Like, new QUAVORIX.Admin.Components.ComboItem[] {
                        new QUAVORIX.Admin.Components.ComboItem(0, "None"),
                        new QUAVORIX.Admin.Components.ComboItem(1, "Dine in"),
                        new QUAVORIX.Admin.Components.ComboItem(2, "Take Away"),
                        new QUAVORIX.Admin.Components.ComboItem(3, "Delivery")
                    }, "", null, false, int.MaxValue, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.List, false, QUAVORIX.Admin.Components.DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("VALUE", "Production capacity", null, QUAVORIX.Admin.Components.DbSearchMode.Like, null, "", null, false, int.MaxValue, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.Currency, false, QUAVORIX.Admin.Components.DbSortMode.Default)});
            this.grdTimeSlots.DbController = this.dbController;
            this.grdTimeSlots.DbTableName = "OND_TIME_SLOTS";
            this.grdTimeSlots.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdTimeSlots.EmbeddedNavigator.Buttons.Append.Visible = false;
            this.grdTimeSlots.EmbeddedNavigator.Buttons.CancelEdit.Visible = false;
            this.grdTimeSlots.EmbeddedNavigator.Buttons.Edit.Visible = false;
            this.grdTimeSlots.EmbeddedNavigator.Buttons.EndEdit.Visible = false;
            this.grdTimeSlots.EmbeddedNavigator.Buttons.Next.Visible = false;
            this.grdTimeSlots.EmbeddedNavigator.Buttons.Prev.Visible = false;
            this.grdTimeSlots.EmbeddedNavigator.Buttons.Remove.Visible = false;
            this.grdTimeSlots.EmbeddedNavigator.CustomButtons.AddRange(new DevExpress.XtraEditors.NavigatorCustomButton[] {
            new DevExpress.XtraEditors.NavigatorCustomButton(-1, 12, true, true, "Export grid data", "export")});
            this.grdTimeSlots.ForeignKeyField = "OND_TIME_SLOT_SET_ID";
            this.grdTimeSlots.Location = new System.Drawing.Point(2, 20);
            this.grdTimeSlots.MainView = this.vwTimeSlots;
            this.grdTimeSlots.Name = "grdTimeSlots";
            this.grdTimeSlots.OrderBy = "day_of_week, start_time";
            this.grdTimeSlots.Size = new System.Drawing.Size(517, 457);
            this.grdTimeSlots.TabIndex = 0;
            this.grdTimeSlots.UseEmbeddedNavigator = true;
            this.grdTimeSlots.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.vwTimeSlots});
            // 
            // grdTimeSlotProdCenters
            // 
            this.grdTimeSlotProdCenters.CanMerge = false;
            this.grdTimeSlotProdCenters.ChildGrids = new QUAVORIX.Admin.Components.DbGrid[] {
            };
            this.grdTimeSlotProdCenters.DbColumns.AddRange(new QUAVORIX.Admin.Components.GridColumnData[] {
            new QUAVORIX.Admin.Components.GridColumnData("PRODUCTION_CENTER_ID", "Production Center", new[] { 
                "SELECT id, code, description", 
                "FROM production_centers", 
                "WHERE id IN (", 
                "  SELECT DISTINCT apc.production_center_id ", 
                "  FROM articles_prod_centers apc JOIN articles a ON apc.article_id = a.id", 
                "  WHERE a.ond_is_for_dine_in=1 OR a.ond_is_for_take_away=1 OR a.ond_is_for_delivery=1)",
                "ORDER BY code" }, QUAVORIX.Admin.Components.DbSearchMode.Like, null, "", null, false, int.MaxValue, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.List, false, QUAVORIX.Admin.Components.DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("VALUE", "Production Capacity", null, QUAVORIX.Admin.Components.DbSearchMode.Like, null, "", null, false, int.MaxValue, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.Currency, false, QUAVORIX.Admin.Components.DbSortMode.Default)});
            this.grdTimeSlotProdCenters.DbController = null;
            this.grdTimeSlotProdCenters.DbTableName = "OND_TIME_SLOT_PRODCENTERS";
            this.grdTimeSlotProdCenters.EmbeddedNavigator.CustomButtons.AddRange(new DevExpress.XtraEditors.NavigatorCustomButton[] {
            new DevExpress.XtraEditors.NavigatorCustomButton(-1, 12, true, true, "Export grid data", "export")});
            this.grdTimeSlotProdCenters.ForeignKeyField = "OND_TIME_SLOT_ID";
            this.grdTimeSlotProdCenters.Location = new System.Drawing.Point(0, 0);
            this.grdTimeSlotProdCenters.MainView = this.vwTimeSlotProdCenters;
            this.grdTimeSlotProdCenters.Name = "grdTimeSlotProdCenters";
            this.grdTimeSlotProdCenters.Size = new System.Drawing.Size(400, 200);
            this.grdTimeSlotProdCenters.TabIndex = 0;
            this.grdTimeSlotProdCenters.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.vwTimeSlotProdCenters});
            // 
            // vwTimeSlotProdCenters
            // 
            this.vwTimeSlotProdCenters.GridControl = this.grdTimeSlotProdCenters;
            this.vwTimeSlotProdCenters.Name = "vwTimeSlotProdCenters";
            this.vwTimeSlotProdCenters.OptionsCustomization.AllowFilter = false;
            this.vwTimeSlotProdCenters.OptionsCustomization.AllowGroup = false;
            this.vwTimeSlotProdCenters.OptionsMenu.EnableColumnMenu = false;
            this.vwTimeSlotProdCenters.OptionsMenu.EnableFooterMenu = false;
            this.vwTimeSlotProdCenters.OptionsMenu.EnableGroupPanelMenu = false;
            this.vwTimeSlotProdCenters.OptionsView.EnableAppearanceEvenRow = true;
            this.vwTimeSlotProdCenters.OptionsView.EnableAppearanceOddRow = true;
            this.vwTimeSlotProdCenters.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
            this.vwTimeSlotProdCenters.OptionsView.ShowGroupPanel = false;
            // 
            // vwTimeSlots
            // 
            this.vwTimeSlots.GridControl = this.grdTimeSlots;
            this.vwTimeSlots.Name = "vwTimeSlots";
            this.vwTimeSlots.OptionsCustomization.AllowFilter = false;
            this.vwTimeSlots.OptionsCustomization.AllowGroup = false;
            this.vwTimeSlots.OptionsDetail.AllowExpandEmptyDetails = true;
            this.vwTimeSlots.OptionsDetail.AllowZoomDetail = false;
            this.vwTimeSlots.OptionsMenu.EnableColumnMenu = false;
            this.vwTimeSlots.OptionsMenu.EnableFooterMenu = false;
            this.vwTimeSlots.OptionsMenu.EnableGroupPanelMenu = false;
            this.vwTimeSlots.OptionsPrint.ExpandAllDetails = true;
            this.vwTimeSlots.OptionsView.EnableAppearanceEvenRow = true;
            this.vwTimeSlots.OptionsView.EnableAppearanceOddRow = true;
            this.vwTimeSlots.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
            this.vwTimeSlots.OptionsView.ShowGroupPanel = false;
            // 
            // edDescription
            // 
            this.edDescription.DbController = this.dbController;
            this.edDescription.DbFieldName = "DESCRIPTION";
            this.edDescription.LabelControl = this.lblDescription;
            this.edDescription.Location = new System.Drawing.Point(127, 49);
            this.edDescription.Name = "edDescription";
            this.edDescription.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            this.edDescription.Size = new System.Drawing.Size(345, 20);
            this.edDescription.TabIndex = 3;
            // 
            // lblDescription
            // 
            this.lblDescription.Appearance.Options.UseTextOptions = true;
            this.lblDescription.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblDescription.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblDescription.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblDescription.Location = new System.Drawing.Point(23, 46);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblDescription.Size = new System.Drawing.Size(98, 26);
            this.lblDescription.TabIndex = 2;
            this.lblDescription.Text = "Description";
            this.lblDescription.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edCode
            // 
            this.edCode.DbController = this.dbController;
            this.edCode.DbFieldName = "CODE";
            this.edCode.LabelControl = this.lblCode;
            this.edCode.Location = new System.Drawing.Point(127, 18);
            this.edCode.Name = "edCode";
            this.edCode.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            this.edCode.Size = new System.Drawing.Size(104, 20);
            this.edCode.TabIndex = 1;
            // 
            // lblCode
            // 
            this.lblCode.Appearance.Options.UseTextOptions = true;
            this.lblCode.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblCode.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblCode.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblCode.Location = new System.Drawing.Point(23, 15);
            this.lblCode.Name = "lblCode";
            this.lblCode.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblCode.Size = new System.Drawing.Size(98, 26);
            this.lblCode.TabIndex = 0;
            this.lblCode.Text = "Code";
            this.lblCode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // TimeSlotsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.ClientSize = new System.Drawing.Size(974, 601);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MenuText = "Time slots";
            this.Name = "TimeSlotsForm";
            this.RibbonBigButton = true;
            this.RibbonPageGroupName = "Main";
            this.RibbonPageName = "Order And Delivery";
            this.Text = "Order and Delivery Time Slots";
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).EndInit();
            this.pnlControls.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tabControl)).EndInit();
            this.tabControl.ResumeLayout(false);
            this.tabMainParameters.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grpHolidayDates)).EndInit();
            this.grpHolidayDates.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdHolidayDates)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwHolidayDates)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbTimeSlots)).EndInit();
            this.gbTimeSlots.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdTimeSlots)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdTimeSlotProdCenters)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwTimeSlotProdCenters)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwTimeSlots)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDescription.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edCode.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraTab.XtraTabControl tabControl;
        private DevExpress.XtraTab.XtraTabPage tabMainParameters;
        protected QUAVORIX.Admin.Components.DbMultiLanguageEdit edDescription;
        protected QUAVORIX.Admin.Components.QUAVORIXLabelControl lblDescription;
        protected QUAVORIX.Admin.Components.DbTextEdit edCode;
        protected QUAVORIX.Admin.Components.QUAVORIXLabelControl lblCode;
        protected DevExpress.XtraEditors.GroupControl gbTimeSlots;
        protected QUAVORIX.Admin.Components.DbGrid grdTimeSlots;
        protected DevExpress.XtraGrid.Views.Grid.GridView vwTimeSlots;
        protected DevExpress.XtraGrid.Views.Grid.GridView vwTimeSlotProdCenters;
        protected DevExpress.XtraEditors.GroupControl grpHolidayDates;
        protected QUAVORIX.Admin.Components.DbGrid grdHolidayDates;
        protected DevExpress.XtraGrid.Views.Grid.GridView vwHolidayDates;
        private QUAVORIX.Admin.Components.DbGrid grdTimeSlotProdCenters;

    }
}
