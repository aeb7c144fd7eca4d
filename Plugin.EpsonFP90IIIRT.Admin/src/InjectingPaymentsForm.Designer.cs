namespace Plugin.EpsonFP90IIIRT.Admin
{
    partial class InjectingPaymentsForm
    {
        private System.ComponentModel.IContainer components;

        private DevExpress.XtraTab.XtraTabControl xtraTabControl1;
        private DevExpress.XtraTab.XtraTabPage tpRTPayment;
        protected DevExpress.XtraEditors.GroupControl grpRTPaymentType;
        private QUAVORIX.Admin.Components.QUAVORIXLabelControl lblRTPaymentType;
        protected QUAVORIX.Admin.Components.DbComboBox cbRTPaymentType;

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
            this.tpRTPayment = new DevExpress.XtraTab.XtraTabPage();
            this.grpRTPaymentType = new DevExpress.XtraEditors.GroupControl();
            this.cbRTPaymentType = new QUAVORIX.Admin.Components.DbComboBox();
            this.lblRTPaymentType = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).BeginInit();
            this.pnlControls.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).BeginInit();
            this.xtraTabControl1.SuspendLayout();
            this.tpRTPayment.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grpRTPaymentType)).BeginInit();
            this.grpRTPaymentType.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbRTPaymentType.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlControls
            // 
            this.pnlControls.Controls.Add(this.xtraTabControl1);
            this.pnlControls.Size = new System.Drawing.Size(687, 561);
            // 
            // dbController
            // 
            this.dbController.DbTableName = "SHOPS";
            // 
            // xtraTabControl1
            // 
            this.xtraTabControl1.Location = new System.Drawing.Point(46, 25);
            this.xtraTabControl1.Name = "xtraTabControl1";
            this.xtraTabControl1.SelectedTabPage = this.tpRTPayment;
            this.xtraTabControl1.Size = new System.Drawing.Size(451, 360);
            this.xtraTabControl1.TabIndex = 1;
            this.xtraTabControl1.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.tpRTPayment});
            // 
            // tpRTPayment
            // 
            this.tpRTPayment.Controls.Add(this.grpRTPaymentType);
            this.tpRTPayment.Name = "tpRTPayment";
            this.tpRTPayment.Size = new System.Drawing.Size(445, 332);
            this.tpRTPayment.Text = "RT Payment Type";
            // 
            // grpRTPaymentType
            // 
            this.grpRTPaymentType.Controls.Add(this.cbRTPaymentType);
            this.grpRTPaymentType.Controls.Add(this.lblRTPaymentType);
            this.grpRTPaymentType.Location = new System.Drawing.Point(13, 14);
            this.grpRTPaymentType.Name = "grpRTPaymentType";
            this.grpRTPaymentType.Size = new System.Drawing.Size(410, 147);
            this.grpRTPaymentType.TabIndex = 13;
            this.grpRTPaymentType.Text = "RTPayment Type";            
            // 
            // cbRTPaymentType
            // 
            this.cbRTPaymentType.ComboFillSql = null;
            this.cbRTPaymentType.DbController = null;
            this.cbRTPaymentType.DbFieldName = "";
            this.cbRTPaymentType.EditValue = "";
            this.cbRTPaymentType.Enabled = false;
            this.cbRTPaymentType.LabelControl = this.lblRTPaymentType;
            this.cbRTPaymentType.Location = new System.Drawing.Point(115, 45);
            this.cbRTPaymentType.Name = "cbRTPaymentType";
            this.cbRTPaymentType.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbRTPaymentType.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("ticket", 1, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("non riscosso", 2, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("non riscosso segue fattura", 3, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("sconto a pagare", 4, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("sconto a pagare buono multiuso", 5, -1)});
            this.cbRTPaymentType.Properties.PopupSizeable = true;
            this.cbRTPaymentType.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            this.cbRTPaymentType.Size = new System.Drawing.Size(196, 20);
            this.cbRTPaymentType.TabIndex = 15;
            // 
            // lblRTPaymentType
            // 
            this.lblRTPaymentType.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblRTPaymentType.Appearance.Options.UseBackColor = true;
            this.lblRTPaymentType.Appearance.Options.UseTextOptions = true;
            this.lblRTPaymentType.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblRTPaymentType.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblRTPaymentType.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblRTPaymentType.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblRTPaymentType.Location = new System.Drawing.Point(14, 41);
            this.lblRTPaymentType.Name = "lblRTPaymentType";
            this.lblRTPaymentType.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblRTPaymentType.Size = new System.Drawing.Size(97, 26);
            this.lblRTPaymentType.TabIndex = 14;
            this.lblRTPaymentType.Text = "RT Payment Type";
            this.lblRTPaymentType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // InjectingPaymentsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(884, 561);
            this.Name = "InjectingPaymentsForm";
            this.Text = "InjectingPaymentsForm";
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).EndInit();
            this.pnlControls.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).EndInit();
            this.xtraTabControl1.ResumeLayout(false);
            this.tpRTPayment.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grpRTPaymentType)).EndInit();
            this.grpRTPaymentType.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cbRTPaymentType.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
