namespace Plugin.EpsonFP90IIIRT.Admin
{
    partial class RTParametersForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraTab.XtraTabControl xtraTabControl1;
        private DevExpress.XtraTab.XtraTabPage tpRTVat;
        private QUAVORIX.Admin.Components.DbGrid grdRTVat;
        private DevExpress.XtraGrid.Views.Grid.GridView vwRTVat;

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
            this.xtraTabControl1 = new DevExpress.XtraTab.XtraTabControl();
            this.tpRTVat = new DevExpress.XtraTab.XtraTabPage();
            this.grdRTVat = new QUAVORIX.Admin.Components.DbGrid();
            this.vwRTVat = new DevExpress.XtraGrid.Views.Grid.GridView();
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).BeginInit();
            this.pnlControls.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).BeginInit();
            this.xtraTabControl1.SuspendLayout();
            this.tpRTVat.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdRTVat)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwRTVat)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlControls
            // 
            this.pnlControls.Controls.Add(this.xtraTabControl1);
            this.pnlControls.Location = new System.Drawing.Point(0, 0);
            this.pnlControls.Size = new System.Drawing.Size(974, 601);
            // 
            // xtraTabControl1
            // 
            this.xtraTabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.xtraTabControl1.Location = new System.Drawing.Point(12, 5);
            this.xtraTabControl1.Name = "xtraTabControl1";
            this.xtraTabControl1.SelectedTabPage = this.tpRTVat;
            this.xtraTabControl1.Size = new System.Drawing.Size(950, 584);
            this.xtraTabControl1.TabIndex = 22;
            this.xtraTabControl1.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.tpRTVat});
            // 
            // tpRTVat
            // 
            this.tpRTVat.Controls.Add(this.grdRTVat);
            this.tpRTVat.Name = "tpRTVat";
            this.tpRTVat.Size = new System.Drawing.Size(944, 556);
            this.tpRTVat.Text = "RT VAT";
            // 
            // grdRTVat
            // 
            this.grdRTVat.CanMerge = true;
            this.grdRTVat.ChildGrids = new QUAVORIX.Admin.Components.DbGrid[0];
            this.grdRTVat.DbColumns.AddRange(new QUAVORIX.Admin.Components.GridColumnData[] {
            new QUAVORIX.Admin.Components.GridColumnData("VAT_PERCENT", "VAT Percent", null, QUAVORIX.Admin.Components.DbSearchMode.Like, null, null, null, false, 2147483647, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Transparent, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("DEP", "Department", null, QUAVORIX.Admin.Components.DbSearchMode.Like, null, null, null, false, 2147483647, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Transparent, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("VAT_DESCRIPTION", "VAT Description", null, QUAVORIX.Admin.Components.DbSearchMode.Like, null, null, null, false, 2147483647, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Transparent, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("RT_DATE", "RT date", null, QUAVORIX.Admin.Components.DbSearchMode.Like, null, null, null, false, 2147483647, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Transparent, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("RT_SALE_TYPES", "RT Sale Types", null, QUAVORIX.Admin.Components.DbSearchMode.Like, null, null, null, false, 2147483647, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Transparent, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("RT_ATECO_CODE", "RT Ateco Code", null, QUAVORIX.Admin.Components.DbSearchMode.Like, null, null, null, false, 2147483647, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Transparent, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("RT_SND_VAT", "RT Send Vat", null, QUAVORIX.Admin.Components.DbSearchMode.Like, null, null, null, false, 2147483647, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Transparent, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default)});
            this.grdRTVat.DbController = this.dbController;
            this.grdRTVat.DbTableName = "RT_VATS";
            this.grdRTVat.ExtraFilter = new string[] {
        "AND RT_SND_VAT = 1"};
            this.grdRTVat.EmbeddedNavigator.Buttons.Append.Visible = false;
            this.grdRTVat.EmbeddedNavigator.Buttons.CancelEdit.Visible = false;
            this.grdRTVat.EmbeddedNavigator.Buttons.Edit.Visible = false;
            this.grdRTVat.EmbeddedNavigator.Buttons.EndEdit.Visible = false;
            this.grdRTVat.EmbeddedNavigator.Buttons.Next.Visible = false;
            this.grdRTVat.EmbeddedNavigator.Buttons.Prev.Visible = false;
            this.grdRTVat.EmbeddedNavigator.Buttons.Remove.Visible = false;
            this.grdRTVat.EmbeddedNavigator.CustomButtons.AddRange(new DevExpress.XtraEditors.NavigatorCustomButton[] {
            new DevExpress.XtraEditors.NavigatorCustomButton(-1, 12, true, true, "Export grid data", "export")});
            this.grdRTVat.Enabled = false;
            this.grdRTVat.Location = new System.Drawing.Point(3, 3);
            this.grdRTVat.MainView = this.vwRTVat;
            this.grdRTVat.Name = "grdRTVat";
            this.grdRTVat.Size = new System.Drawing.Size(917, 537);
            this.grdRTVat.TabIndex = 0;
            this.grdRTVat.UseEmbeddedNavigator = true;
            this.grdRTVat.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.vwRTVat});
            // 
            // vwRTVat
            // 
            this.vwRTVat.GridControl = this.grdRTVat;
            this.vwRTVat.Name = "vwRTVat";
            this.vwRTVat.OptionsBehavior.ReadOnly = true;
            this.vwRTVat.OptionsCustomization.AllowFilter = false;
            this.vwRTVat.OptionsCustomization.AllowGroup = false;
            this.vwRTVat.OptionsMenu.EnableColumnMenu = false;
            this.vwRTVat.OptionsMenu.EnableFooterMenu = false;
            this.vwRTVat.OptionsMenu.EnableGroupPanelMenu = false;
            this.vwRTVat.OptionsView.EnableAppearanceEvenRow = true;
            this.vwRTVat.OptionsView.EnableAppearanceOddRow = true;
            this.vwRTVat.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
            this.vwRTVat.OptionsView.ShowGroupPanel = false;
            this.vwRTVat.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(this.vwRTVat_CustomDrawCell);
            // 
            // RTParametersForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(974, 601);
            this.EnableToolbarClean = false;
            this.EnableToolbarDelete = false;
            this.EnableToolbarInsert = false;
            this.EnableToolbarSearch = false;
            this.HideSearchGrid = true;
            this.MenuText = "RT vats";
            this.Name = "RTParametersForm";
            this.RibbonPageGroupName = "Settings";
            this.RibbonPageName = "RT";
            this.Text = "RTParametersForm";
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).EndInit();
            this.pnlControls.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).EndInit();
            this.xtraTabControl1.ResumeLayout(false);
            this.tpRTVat.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdRTVat)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwRTVat)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
