namespace Plugin.Obrolix.Admin.Forms
{
    partial class ObrolixPaymentsForm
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
            this.tabPaymentsObrolix = new DevExpress.XtraTab.XtraTabPage();
            this.lblObrolixPaymentCode = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edObrolixPaymentCode = new QUAVORIX.Admin.Components.DbTextEdit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).BeginInit();
            this.pnlControls.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tabControl)).BeginInit();
            this.tabControl.SuspendLayout();
            this.tabPaymentsObrolix.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edObrolixPaymentCode.Properties)).BeginInit();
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
            this.tabControl.SelectedTabPage = this.tabPaymentsObrolix;
            this.tabControl.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.tabPaymentsObrolix});
            // 
            // tabPaymentsObrolix
            // 
            this.tabPaymentsObrolix.Controls.Add(this.lblObrolixPaymentCode);
            this.tabPaymentsObrolix.Controls.Add(this.edObrolixPaymentCode);
            this.tabPaymentsObrolix.Name = "tabPaymentsObrolix";
            this.tabPaymentsObrolix.Text = "Obrolix";
            // 
            // lblObrolixPaymentCode
            // 
            this.lblObrolixPaymentCode.Location = new System.Drawing.Point(12, 15);
            this.lblObrolixPaymentCode.Name = "lblObrolixPaymentCode";
            this.lblObrolixPaymentCode.Size = new System.Drawing.Size(150, 20);
            this.lblObrolixPaymentCode.Text = "Obrolix payment code";
            // 
            // edObrolixPaymentCode
            // 
            this.edObrolixPaymentCode.DbController = this.dbController;
            this.edObrolixPaymentCode.DbFieldName = "OBROLIX_PAYMENT_CODE";
            this.edObrolixPaymentCode.LabelControl = this.lblObrolixPaymentCode;
            this.edObrolixPaymentCode.Location = new System.Drawing.Point(170, 12);
            this.edObrolixPaymentCode.Name = "edObrolixPaymentCode";
            this.edObrolixPaymentCode.Size = new System.Drawing.Size(250, 20);
            this.edObrolixPaymentCode.TabIndex = 1;
            // 
            // ObrolixPaymentsForm
            // 
            this.ClientSize = new System.Drawing.Size(884, 561);
            this.Name = "ObrolixPaymentsForm";
            this.Text = "ObrolixPaymentsForm";
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).EndInit();
            this.pnlControls.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tabControl)).EndInit();
            this.tabControl.ResumeLayout(false);
            this.tabPaymentsObrolix.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.edObrolixPaymentCode.Properties)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private DevExpress.XtraTab.XtraTabControl tabControl;
        private DevExpress.XtraTab.XtraTabPage tabPaymentsObrolix;
        private QUAVORIX.Admin.Components.QUAVORIXLabelControl lblObrolixPaymentCode;
        private QUAVORIX.Admin.Components.DbTextEdit edObrolixPaymentCode;
    }
}
