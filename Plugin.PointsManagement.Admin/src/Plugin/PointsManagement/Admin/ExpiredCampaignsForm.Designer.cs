using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using System.Media;

namespace Plugin.PointsManagement.Admin
{
    partial class ExpiredCampaignsForm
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
       
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExpiredCampaignsForm));
            this.xtraTabControl1 = new DevExpress.XtraTab.XtraTabControl();
            this.ExpiredCampaigns = new DevExpress.XtraTab.XtraTabPage();
            this.grdExpiredCampaigns = new QUAVORIX.Admin.Components.DbGrid();
            this.vwExpiredCampaigns = new DevExpress.XtraGrid.Views.Grid.GridView();
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).BeginInit();
            this.pnlControls.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).BeginInit();
            this.xtraTabControl1.SuspendLayout();
            this.ExpiredCampaigns.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdExpiredCampaigns)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwExpiredCampaigns)).BeginInit();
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
            this.xtraTabControl1.Location = new System.Drawing.Point(12, 12);
            this.xtraTabControl1.Name = "xtraTabControl1";
            this.xtraTabControl1.SelectedTabPage = this.ExpiredCampaigns;
            this.xtraTabControl1.Size = new System.Drawing.Size(950, 577);
            this.xtraTabControl1.TabIndex = 0;
            this.xtraTabControl1.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.ExpiredCampaigns});
            // 
            // ExpiredCampaigns
            // 
            this.ExpiredCampaigns.Controls.Add(this.grdExpiredCampaigns);
            this.ExpiredCampaigns.Name = "ExpiredCampaigns";
            this.ExpiredCampaigns.Size = new System.Drawing.Size(944, 549);
            this.ExpiredCampaigns.Text = "Expired Campaigns";
            // 
            // grdExpiredCampaigns
            // 
            this.grdExpiredCampaigns.CanMerge = false;
            this.grdExpiredCampaigns.ChildGrids = new QUAVORIX.Admin.Components.DbGrid[0];
            this.grdExpiredCampaigns.DbColumns.AddRange(new QUAVORIX.Admin.Components.GridColumnData[] {
            new QUAVORIX.Admin.Components.GridColumnData("CODE", "Code", null, QUAVORIX.Admin.Components.DbSearchMode.Equal, null, "", null, false, int.MaxValue, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false),
            new QUAVORIX.Admin.Components.GridColumnData("DESCRIPTION", "Description", null, QUAVORIX.Admin.Components.DbSearchMode.Equal, null, "", null, false, int.MaxValue, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false),
            new QUAVORIX.Admin.Components.GridColumnData("POINT_USAGE_TO", "Points Exp Date", null, QUAVORIX.Admin.Components.DbSearchMode.Equal, null, "", null, false, int.MaxValue, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.Date, false)});
            this.grdExpiredCampaigns.DbController = dbController;
            this.grdExpiredCampaigns.DbTableName = "POINT_CAMPAIGNS";
            this.grdExpiredCampaigns.Location = new System.Drawing.Point(3, 3);
            this.grdExpiredCampaigns.MainView = this.vwExpiredCampaigns;
            this.grdExpiredCampaigns.Name = "grdExpiredCampaigns";
            this.grdExpiredCampaigns.Size = new System.Drawing.Size(938, 543);
            this.grdExpiredCampaigns.TabIndex = 0;
            this.grdExpiredCampaigns.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.vwExpiredCampaigns});
            // 
            // vwExpiredCampaigns
            // 
            this.vwExpiredCampaigns.GridControl = this.grdExpiredCampaigns;
            this.vwExpiredCampaigns.Name = "vwExpiredCampaigns";
            this.vwExpiredCampaigns.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.False;
            this.vwExpiredCampaigns.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.False;
            this.vwExpiredCampaigns.OptionsCustomization.AllowColumnMoving = false;
            this.vwExpiredCampaigns.OptionsCustomization.AllowFilter = false;
            this.vwExpiredCampaigns.OptionsCustomization.AllowGroup = false;
            this.vwExpiredCampaigns.OptionsMenu.EnableColumnMenu = false;
            this.vwExpiredCampaigns.OptionsMenu.EnableFooterMenu = false;
            this.vwExpiredCampaigns.OptionsMenu.EnableGroupPanelMenu = false;
            this.vwExpiredCampaigns.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.vwExpiredCampaigns.OptionsSelection.EnableAppearanceFocusedRow = false;
            this.vwExpiredCampaigns.OptionsSelection.EnableAppearanceHideSelection = false;
            this.vwExpiredCampaigns.ShowingEditor += new System.ComponentModel.CancelEventHandler(this.vwExpiredCampaigns_ShowingEditor);
            // 
            // ExpiredCampaignsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(974, 601);
            this.EnableToolbarDelete = false;
            this.EnableToolbarInsert = false;
            this.EnableToolbarUndo = false;
            this.HideSearchGrid = true;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MenuText = "Expired Campaigns";
            this.Name = "ExpiredCampaignsForm";
            this.RibbonBigButton = true;
            this.RibbonPageGroupName = "Campaigns";
            this.RibbonPageName = "Utilities";
            this.Text = "Expired Campaign Form";
            this.BeforeActionSearch += new QUAVORIX.Admin.Components.CheckUserInputEvent(this.ExpiredCampaignsForm_BeforeActionSearch);
            this.BeforeActionUpdate += new QUAVORIX.Admin.Components.CheckUserInputEvent(this.ExpiredCampaignsForm_BeforeActionUpdate);
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).EndInit();
            this.pnlControls.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).EndInit();
            this.xtraTabControl1.ResumeLayout(false);
            this.ExpiredCampaigns.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdExpiredCampaigns)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwExpiredCampaigns)).EndInit();
            this.ResumeLayout(false);
        }

        private DevExpress.XtraTab.XtraTabControl xtraTabControl1;
        private DevExpress.XtraTab.XtraTabPage ExpiredCampaigns;
        private QUAVORIX.Admin.Components.DbGrid grdExpiredCampaigns;
        private GridView vwExpiredCampaigns;
    }
}
