namespace Plugin.EpsonFP90IIIRT.Admin
{
    partial class InjectingTillsForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        private DevExpress.XtraTab.XtraTabControl xtraTabControl1;
        private DevExpress.XtraTab.XtraTabPage tpRTTill;
        protected QUAVORIX.Admin.Components.DbCheckEdit chkTillUpdate;
        protected DevExpress.XtraEditors.GroupControl grpRTereceipt;
        private QUAVORIX.Admin.Components.QUAVORIXLabelControl lblereceipt;
        private QUAVORIX.Admin.Components.DbComboBox cbereceiptdefault;
        private QUAVORIX.Admin.Components.QUAVORIXLabelControl lblereceiptenabled;
        private QUAVORIX.Admin.Components.DbComboBox cbereceiptenabled;
        protected QUAVORIX.Admin.Components.DbCheckEdit chkereceiptprintqrcode;
        protected DevExpress.XtraEditors.GroupControl grpRTNearEndReceipt;
        private QUAVORIX.Admin.Components.QUAVORIXLabelControl lblRTNearEndReceipt;
        private QUAVORIX.Admin.Components.DbTextEdit edRTNearEndReceipt;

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
            this.tpRTTill = new DevExpress.XtraTab.XtraTabPage();
            this.chkTillUpdate = new QUAVORIX.Admin.Components.DbCheckEdit();
            this.grpRTereceipt = new DevExpress.XtraEditors.GroupControl();
            this.lblereceipt = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.cbereceiptdefault = new QUAVORIX.Admin.Components.DbComboBox();
            this.lblereceiptenabled = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.cbereceiptenabled = new QUAVORIX.Admin.Components.DbComboBox();
            this.chkereceiptprintqrcode = new QUAVORIX.Admin.Components.DbCheckEdit();
            this.grpRTNearEndReceipt = new DevExpress.XtraEditors.GroupControl();
            this.lblRTNearEndReceipt = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edRTNearEndReceipt = new QUAVORIX.Admin.Components.DbTextEdit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).BeginInit();
            this.pnlControls.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).BeginInit();
            this.xtraTabControl1.SuspendLayout();
            this.tpRTTill.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkTillUpdate.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpRTereceipt)).BeginInit();
            this.grpRTereceipt.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbereceiptdefault.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbereceiptenabled.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkereceiptprintqrcode.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpRTNearEndReceipt)).BeginInit();
            this.grpRTNearEndReceipt.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edRTNearEndReceipt.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlControls
            // 
            this.pnlControls.Controls.Add(this.xtraTabControl1);
            this.pnlControls.Size = new System.Drawing.Size(687, 561);
            // 
            // xtraTabControl1
            // 
            this.xtraTabControl1.Location = new System.Drawing.Point(46, 25);
            this.xtraTabControl1.Name = "xtraTabControl1";
            this.xtraTabControl1.SelectedTabPage = this.tpRTTill;
            this.xtraTabControl1.Size = new System.Drawing.Size(451, 360);
            this.xtraTabControl1.TabIndex = 1;
            this.xtraTabControl1.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.tpRTTill});
            // 
            // tpRTTill
            // 
            this.tpRTTill.Controls.Add(this.chkTillUpdate);
            this.tpRTTill.Controls.Add(this.grpRTereceipt);
            this.tpRTTill.Controls.Add(this.grpRTNearEndReceipt);
            this.tpRTTill.Name = "tpRTTill";
            this.tpRTTill.Size = new System.Drawing.Size(445, 332);
            this.tpRTTill.Text = "RT Till Firmware Update";
            // 
            // chkTillUpdate
            // 
            this.chkTillUpdate.DbController = this.dbController;
            this.chkTillUpdate.DbFieldName = "RT_TILL_FRMW_UPDATE";
            this.chkTillUpdate.Location = new System.Drawing.Point(14, 24);
            this.chkTillUpdate.Name = "chkTillUpdate";
            this.chkTillUpdate.Properties.Caption = "Enable Till Firmware Update";
            this.chkTillUpdate.Size = new System.Drawing.Size(199, 19);
            this.chkTillUpdate.TabIndex = 17;
            // 
            // grpRTereceipt
            // 
            this.grpRTereceipt.Controls.Add(this.lblereceipt);
            this.grpRTereceipt.Controls.Add(this.cbereceiptdefault);
            this.grpRTereceipt.Controls.Add(this.lblereceiptenabled);
            this.grpRTereceipt.Controls.Add(this.cbereceiptenabled);
            this.grpRTereceipt.Controls.Add(this.chkereceiptprintqrcode);
            this.grpRTereceipt.Location = new System.Drawing.Point(14, 54);
            this.grpRTereceipt.Name = "grpRTereceipt";
            this.grpRTereceipt.Size = new System.Drawing.Size(463, 100);
            this.grpRTereceipt.TabIndex = 20;
            this.grpRTereceipt.Text = "RT ereceipt";
            // 
            // lblereceipt
            // 
            this.lblereceipt.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblereceipt.Appearance.Options.UseBackColor = true;
            this.lblereceipt.Appearance.Options.UseTextOptions = true;
            this.lblereceipt.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblereceipt.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblereceipt.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblereceipt.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblereceipt.Location = new System.Drawing.Point(5, 30);
            this.lblereceipt.Name = "lblereceipt";
            this.lblereceipt.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblereceipt.Size = new System.Drawing.Size(70, 26);
            this.lblereceipt.TabIndex = 15;
            this.lblereceipt.Text = "ereceipt default";
            this.lblereceipt.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbereceiptdefault
            // 
            this.cbereceiptdefault.ComboFillSql = null;
            this.cbereceiptdefault.DbController = this.dbController;
            this.cbereceiptdefault.DbFieldName = "ERECEIPT_TYPE";
            this.cbereceiptdefault.LabelControl = this.lblereceipt;
            this.cbereceiptdefault.Location = new System.Drawing.Point(107, 35);
            this.cbereceiptdefault.Name = "cbereceiptdefault";
            this.cbereceiptdefault.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbereceiptdefault.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Paper Receipt", 0, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Digital Receipt", 1, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Paper + Digital Receipt", 2, -1)});
            this.cbereceiptdefault.Properties.PopupSizeable = true;
            this.cbereceiptdefault.Size = new System.Drawing.Size(150, 20);
            this.cbereceiptdefault.TabIndex = 2;
            // 
            // lblereceiptenabled
            // 
            this.lblereceiptenabled.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblereceiptenabled.Appearance.Options.UseBackColor = true;
            this.lblereceiptenabled.Appearance.Options.UseTextOptions = true;
            this.lblereceiptenabled.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblereceiptenabled.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblereceiptenabled.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblereceiptenabled.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblereceiptenabled.Location = new System.Drawing.Point(5, 55);
            this.lblereceiptenabled.Name = "lblereceiptenabled";
            this.lblereceiptenabled.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblereceiptenabled.Size = new System.Drawing.Size(70, 26);
            this.lblereceiptenabled.TabIndex = 15;
            this.lblereceiptenabled.Text = "ereceipt";
            this.lblereceiptenabled.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbereceiptenabled
            // 
            this.cbereceiptenabled.ComboFillSql = null;
            this.cbereceiptenabled.DbController = this.dbController;
            this.cbereceiptenabled.DbFieldName = "ERECEIPT_ENABLED";
            this.cbereceiptenabled.LabelControl = this.lblereceiptenabled;
            this.cbereceiptenabled.Location = new System.Drawing.Point(107, 60);
            this.cbereceiptenabled.Name = "cbereceiptenabled";
            this.cbereceiptenabled.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbereceiptenabled.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Disabled", 0, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Enabled", 1, -1)});
            this.cbereceiptenabled.Properties.PopupSizeable = true;
            this.cbereceiptenabled.Size = new System.Drawing.Size(150, 20);
            this.cbereceiptenabled.TabIndex = 2;
            // 
            // chkereceiptprintqrcode
            // 
            this.chkereceiptprintqrcode.DbController = this.dbController;
            this.chkereceiptprintqrcode.DbFieldName = "ERECEIPT_PRINT_QRCODE";
            this.chkereceiptprintqrcode.Location = new System.Drawing.Point(5, 80);
            this.chkereceiptprintqrcode.Name = "chkereceiptprintqrcode";
            this.chkereceiptprintqrcode.Properties.Caption = "Enable print qrcode";
            this.chkereceiptprintqrcode.Size = new System.Drawing.Size(199, 19);
            this.chkereceiptprintqrcode.TabIndex = 17;
            // 
            // grpRTNearEndReceipt
            // 
            this.grpRTNearEndReceipt.Controls.Add(this.lblRTNearEndReceipt);
            this.grpRTNearEndReceipt.Controls.Add(this.edRTNearEndReceipt);
            this.grpRTNearEndReceipt.Location = new System.Drawing.Point(14, 180);
            this.grpRTNearEndReceipt.Name = "grpRTNearEndReceipt";
            this.grpRTNearEndReceipt.Size = new System.Drawing.Size(463, 156);
            this.grpRTNearEndReceipt.TabIndex = 20;
            this.grpRTNearEndReceipt.Text = "RT Near End Receipt";
            // 
            // lblRTNearEndReceipt
            // 
            this.lblRTNearEndReceipt.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblRTNearEndReceipt.Appearance.Options.UseBackColor = true;
            this.lblRTNearEndReceipt.Appearance.Options.UseTextOptions = true;
            this.lblRTNearEndReceipt.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblRTNearEndReceipt.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblRTNearEndReceipt.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblRTNearEndReceipt.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblRTNearEndReceipt.Location = new System.Drawing.Point(5, 62);
            this.lblRTNearEndReceipt.Name = "lblRTNearEndReceipt";
            this.lblRTNearEndReceipt.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblRTNearEndReceipt.Size = new System.Drawing.Size(90, 26);
            this.lblRTNearEndReceipt.TabIndex = 15;
            this.lblRTNearEndReceipt.Text = "Max number of printable receipts";
            this.lblRTNearEndReceipt.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edRTNearEndReceipt
            // 
            this.edRTNearEndReceipt.DbController = this.dbController;
            this.edRTNearEndReceipt.DbFieldName = "RT_NEARENDRECEIPT";
            this.edRTNearEndReceipt.LabelControl = this.lblRTNearEndReceipt;
            this.edRTNearEndReceipt.Location = new System.Drawing.Point(107, 65);
            this.edRTNearEndReceipt.Name = "edRTNearEndReceiptTouch";
            this.edRTNearEndReceipt.Size = new System.Drawing.Size(150, 20);
            this.edRTNearEndReceipt.TabIndex = 13;
            // 
            // InjectingTillsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(884, 561);
            this.Name = "InjectingTillsForm";
            this.Text = "InjectingTillsForm";
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).EndInit();
            this.pnlControls.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).EndInit();
            this.xtraTabControl1.ResumeLayout(false);
            this.tpRTTill.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chkTillUpdate.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpRTereceipt)).EndInit();
            this.grpRTereceipt.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cbereceiptdefault.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbereceiptenabled.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkereceiptprintqrcode.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpRTNearEndReceipt)).EndInit();
            this.grpRTNearEndReceipt.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.edRTNearEndReceipt.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
