namespace Plugin.Obrolix.Admin.Forms
{
    partial class ObrolixProfitCentersForm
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
            this.tabControl = new DevExpress.XtraTab.XtraTabControl();
            this.tabObrolixProfitCenters = new DevExpress.XtraTab.XtraTabPage();
            this.lblObrolixChannel = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edObrolixChannel = new QUAVORIX.Admin.Components.DbTextEdit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).BeginInit();
            this.pnlControls.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tabControl)).BeginInit();
            this.tabControl.SuspendLayout();
            this.tabObrolixProfitCenters.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edObrolixChannel.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlControls
            // 
            this.pnlControls.Controls.Add(this.tabControl);
            // 
            // tabControl
            // 
            this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedTabPage = this.tabObrolixProfitCenters;
            this.tabControl.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.tabObrolixProfitCenters});
            // 
            // tabObrolixProfitCenters
            // 
            this.tabObrolixProfitCenters.Controls.Add(this.lblObrolixChannel);
            this.tabObrolixProfitCenters.Controls.Add(this.edObrolixChannel);
            this.tabObrolixProfitCenters.Name = "tabObrolixProfitCenters";
            this.tabObrolixProfitCenters.Text = "Obrolix";
            // 
            // lblObrolixChannel
            // 
            this.lblObrolixChannel.Location = new System.Drawing.Point(12, 15);
            this.lblObrolixChannel.Name = "lblObrolixChannel";
            this.lblObrolixChannel.Size = new System.Drawing.Size(150, 20);
            this.lblObrolixChannel.Text = "Obrolix channel";
            // 
            // edObrolixChannel
            // 
            this.edObrolixChannel.DbController = this.dbController;
            this.edObrolixChannel.DbFieldName = "OBROLIX_CHANNEL";
            this.edObrolixChannel.LabelControl = this.lblObrolixChannel;
            this.edObrolixChannel.Location = new System.Drawing.Point(170, 12);
            this.edObrolixChannel.Name = "edObrolixChannel";
            this.edObrolixChannel.Size = new System.Drawing.Size(250, 20);
            this.edObrolixChannel.TabIndex = 1;
            // 
            // ObrolixProfitCentersForm
            // 
            this.ClientSize = new System.Drawing.Size(884, 561);
            this.Name = "ObrolixProfitCentersForm";
            this.Text = "ObrolixProfitCentersForm";
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).EndInit();
            this.pnlControls.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tabControl)).EndInit();
            this.tabControl.ResumeLayout(false);
            this.tabObrolixProfitCenters.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.edObrolixChannel.Properties)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private DevExpress.XtraTab.XtraTabControl tabControl;
        private DevExpress.XtraTab.XtraTabPage tabObrolixProfitCenters;
        private QUAVORIX.Admin.Components.QUAVORIXLabelControl lblObrolixChannel;
        private QUAVORIX.Admin.Components.DbTextEdit edObrolixChannel;
    }
}
