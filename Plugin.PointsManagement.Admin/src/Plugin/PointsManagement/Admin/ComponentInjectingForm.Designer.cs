namespace Plugin.PointsManagement.Admin
{
    partial class ComponentInjectingForm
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
            this.tabControl = new DevExpress.XtraTab.XtraTabControl();
            this.tabPointsManagement = new DevExpress.XtraTab.XtraTabPage();
            this.grdPrizeReservations = new DevExpress.XtraGrid.GridControl();
            this.vwPrizeReservations = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.grdCampaignBalances = new DevExpress.XtraGrid.GridControl();
            this.vwCampaignBalances = new DevExpress.XtraGrid.Views.Grid.GridView();
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).BeginInit();
            this.pnlControls.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tabControl)).BeginInit();
            this.tabControl.SuspendLayout();
            this.tabPointsManagement.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdPrizeReservations)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwPrizeReservations)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdCampaignBalances)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwCampaignBalances)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlControls
            // 
            this.pnlControls.Controls.Add(this.tabControl);
            // 
            // tabControl
            // 
            this.tabControl.Location = new System.Drawing.Point(7, 6);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedTabPage = this.tabPointsManagement;
            this.tabControl.Size = new System.Drawing.Size(765, 590);
            this.tabControl.TabIndex = 0;
            this.tabControl.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.tabPointsManagement});
            // 
            // tabPointsManagement
            // 
            this.tabPointsManagement.Controls.Add(this.grdPrizeReservations);
            this.tabPointsManagement.Controls.Add(this.grdCampaignBalances);
            this.tabPointsManagement.Name = "tabPointsManagement";
            this.tabPointsManagement.Size = new System.Drawing.Size(759, 562);
            this.tabPointsManagement.Text = "Points management";
            // 
            // grdPrizeReservations
            // 
            this.grdPrizeReservations.Location = new System.Drawing.Point(3, 259);
            this.grdPrizeReservations.MainView = this.vwPrizeReservations;
            this.grdPrizeReservations.Name = "grdPrizeReservations";
            this.grdPrizeReservations.Size = new System.Drawing.Size(753, 300);
            this.grdPrizeReservations.TabIndex = 3;
            this.grdPrizeReservations.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.vwPrizeReservations});
            // 
            // vwPrizeReservations
            // 
            this.vwPrizeReservations.GridControl = this.grdPrizeReservations;
            this.vwPrizeReservations.Name = "vwPrizeReservations";
            this.vwPrizeReservations.OptionsBehavior.Editable = false;
            this.vwPrizeReservations.OptionsBehavior.ReadOnly = true;
            this.vwPrizeReservations.OptionsCustomization.AllowFilter = false;
            this.vwPrizeReservations.OptionsCustomization.AllowGroup = false;
            this.vwPrizeReservations.OptionsMenu.EnableColumnMenu = false;
            this.vwPrizeReservations.OptionsMenu.EnableFooterMenu = false;
            this.vwPrizeReservations.OptionsMenu.EnableGroupPanelMenu = false;
            this.vwPrizeReservations.OptionsView.EnableAppearanceEvenRow = true;
            this.vwPrizeReservations.OptionsView.EnableAppearanceOddRow = true;
            this.vwPrizeReservations.OptionsView.ShowGroupPanel = false;
            // 
            // grdCampaignBalances
            // 
            this.grdCampaignBalances.Location = new System.Drawing.Point(3, 3);
            this.grdCampaignBalances.MainView = this.vwCampaignBalances;
            this.grdCampaignBalances.Name = "grdCampaignBalances";
            this.grdCampaignBalances.Size = new System.Drawing.Size(753, 250);
            this.grdCampaignBalances.TabIndex = 1;
            this.grdCampaignBalances.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.vwCampaignBalances});
            // 
            // vwCampaignBalances
            // 
            this.vwCampaignBalances.GridControl = this.grdCampaignBalances;
            this.vwCampaignBalances.Name = "vwCampaignBalances";
            this.vwCampaignBalances.OptionsBehavior.Editable = false;
            this.vwCampaignBalances.OptionsBehavior.ReadOnly = true;
            this.vwCampaignBalances.OptionsCustomization.AllowFilter = false;
            this.vwCampaignBalances.OptionsCustomization.AllowGroup = false;
            this.vwCampaignBalances.OptionsMenu.EnableColumnMenu = false;
            this.vwCampaignBalances.OptionsMenu.EnableFooterMenu = false;
            this.vwCampaignBalances.OptionsMenu.EnableGroupPanelMenu = false;
            this.vwCampaignBalances.OptionsView.EnableAppearanceEvenRow = true;
            this.vwCampaignBalances.OptionsView.EnableAppearanceOddRow = true;
            this.vwCampaignBalances.OptionsView.ShowGroupPanel = false;
            // 
            // ComponentInjectingForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(974, 601);
            this.Name = "ComponentInjectingForm";
            this.Text = "ComponentInjectingForm";
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).EndInit();
            this.pnlControls.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tabControl)).EndInit();
            this.tabControl.ResumeLayout(false);
            this.tabPointsManagement.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdPrizeReservations)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwPrizeReservations)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdCampaignBalances)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwCampaignBalances)).EndInit();
            this.ResumeLayout(false);
        }

        private DevExpress.XtraTab.XtraTabControl tabControl;
        private DevExpress.XtraTab.XtraTabPage tabPointsManagement;
        private DevExpress.XtraGrid.GridControl grdCampaignBalances;
        private DevExpress.XtraGrid.Views.Grid.GridView vwCampaignBalances;
        private DevExpress.XtraGrid.GridControl grdPrizeReservations;
        private DevExpress.XtraGrid.Views.Grid.GridView vwPrizeReservations;
    }
}
