#region using directives

using System.ComponentModel;
using System.Resources;
using DevExpress.Utils;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTab;
using QUAVORIX.Translation;
using QUAVORIX.Admin.Components;

#endregion

namespace QUAVORIX.Admin
{
    partial class ChangeConnectionsForm
    {
        private IContainer components;
        protected XtraTabControl xrtcChangeConnections;
        protected XtraTabPage xrtpClientConnections;
        protected GridControl grdControlClients;
        private GridView vwClientsProtocols;
        private System.Windows.Forms.BindingSource bsClientProtocols;
        private ImageCollection imageCollection;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ChangeConnectionsForm));
            this.xrtcChangeConnections = new XtraTabControl();
            this.xrtpClientConnections = new XtraTabPage();
            this.grdControlClients = new GridControl();
            this.vwClientsProtocols = new GridView();
            this.bsClientProtocols = new System.Windows.Forms.BindingSource(this.components);
            this.imageCollection = new ImageCollection(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).BeginInit();
            this.pnlControls.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.xrtcChangeConnections)).BeginInit();
            this.xrtcChangeConnections.SuspendLayout();
            this.xrtpClientConnections.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdControlClients)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwClientsProtocols)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bsClientProtocols)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageCollection)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlControls
            // 
            this.pnlControls.Controls.Add(this.xrtcChangeConnections);
            this.pnlControls.Location = new System.Drawing.Point(0, 0);
            this.pnlControls.Size = new System.Drawing.Size(884, 562);
            // 
            // dbController
            // 
            this.dbController.SearchColumnNames = new string[0];
            this.dbController.SearchStatement = new string[0];
            this.dbController.BeforeUpdate += new QUAVORIX.Admin.Components.CheckUserInputEvent(this.DbController_BeforeUpdate);
            // 
            // xrtcChangeConnections
            // 
            this.xrtcChangeConnections.Location = new System.Drawing.Point(0, 0);
            this.xrtcChangeConnections.Name = "xrtcChangeConnections";
            this.xrtcChangeConnections.SelectedTabPage = this.xrtpClientConnections;
            this.xrtcChangeConnections.Size = new System.Drawing.Size(884, 557);
            this.xrtcChangeConnections.TabIndex = 1;
            this.xrtcChangeConnections.TabPages.AddRange(new XtraTabPage[] {
            this.xrtpClientConnections});
            // 
            // xrtpClientConnections
            // 
            this.xrtpClientConnections.AccessibleRole = System.Windows.Forms.AccessibleRole.PageTab;
            this.xrtpClientConnections.Controls.Add(this.grdControlClients);
            this.xrtpClientConnections.Name = "xrtpClientConnections";
            this.xrtpClientConnections.Size = new System.Drawing.Size(878, 529);
            this.xrtpClientConnections.Text = "Clients connections";
            // 
            // grdControlClients
            // 
            this.grdControlClients.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdControlClients.Location = new System.Drawing.Point(0, 0);
            this.grdControlClients.MainView = this.vwClientsProtocols;
            this.grdControlClients.Name = "grdControlClients";
            this.grdControlClients.Size = new System.Drawing.Size(878, 529);
            this.grdControlClients.TabIndex = 0;
            this.grdControlClients.ViewCollection.AddRange(new BaseView[] {
            this.vwClientsProtocols});
            // 
            // vwClientsProtocols
            // 
            this.vwClientsProtocols.GridControl = this.grdControlClients;
            this.vwClientsProtocols.Name = "vwClientsProtocols";
            this.vwClientsProtocols.OptionsCustomization.AllowFilter = false;
            this.vwClientsProtocols.OptionsCustomization.AllowGroup = false;
            this.vwClientsProtocols.OptionsMenu.EnableColumnMenu = false;
            this.vwClientsProtocols.OptionsMenu.EnableFooterMenu = false;
            this.vwClientsProtocols.OptionsMenu.EnableGroupPanelMenu = false;
            this.vwClientsProtocols.OptionsView.EnableAppearanceEvenRow = true;
            this.vwClientsProtocols.OptionsView.EnableAppearanceOddRow = true;
            this.vwClientsProtocols.OptionsView.ShowAutoFilterRow = true;
            this.vwClientsProtocols.OptionsView.ShowGroupPanel = false;
            // 
            // imageCollection
            // 
            this.imageCollection.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("imageCollection.ImageStream")));
            // 
            // ChangeConnectionsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.ClientSize = new System.Drawing.Size(884, 562);
            this.EnableToolbarClean = false;
            this.EnableToolbarDelete = false;
            this.EnableToolbarInsert = false;
            this.EnableToolbarUndo = false;
            this.HideSearchGrid = true;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MenuText = "Change Connections";
            this.Name = "ChangeConnectionsForm";
            this.RibbonBigButton = true;
            this.RibbonPageGroupName = "General";
            this.RibbonPageName = "System";
            this.Text = "Change Connections";
            this.BeforeActionSearch += new QUAVORIX.Admin.Components.CheckUserInputEvent(this.ChangeConnectionsProtocolsForm_BeforeActionSearch);
            this.Load += new System.EventHandler(this.ChangeConnectionsProtocolsForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).EndInit();
            this.pnlControls.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.xrtcChangeConnections)).EndInit();
            this.xrtcChangeConnections.ResumeLayout(false);
            this.xrtpClientConnections.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdControlClients)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwClientsProtocols)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bsClientProtocols)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageCollection)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
