namespace Plugin.WebOrderAndDelivery.Admin
{
    partial class InjectionShopOwnersForm
    {
        /// <summary>
        ///  Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        ///  Clean up any resources being used.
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
        ///  Required method for Designer support - do not modify
        ///  the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InjectionShopOwnersForm));
            this.tabControl = new DevExpress.XtraTab.XtraTabControl();
            this.pgZensaroShopOwners = new DevExpress.XtraTab.XtraTabPage();
            this.edInvoiceCounter = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblInvoiceCounter = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edInvoiceEmail = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblInvoiceEmail = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edInvoiceInfo = new QUAVORIX.Admin.Components.DbMemoEdit();
            this.lblInvoiceInfo = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edInvoiceSerial = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblInvoiceSerial = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edResetDete = new QUAVORIX.Admin.Components.DbDateEdit();
            this.lblResetDate = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).BeginInit();
            this.pnlControls.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tabControl)).BeginInit();
            this.tabControl.SuspendLayout();
            this.pgZensaroShopOwners.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edInvoiceCounter.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edInvoiceEmail.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edInvoiceInfo.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edInvoiceSerial.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edResetDete.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edResetDete.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlControls
            // 
            this.pnlControls.Controls.Add(this.tabControl);
            this.pnlControls.Size = new System.Drawing.Size(687, 561);
            // 
            // dbController
            // 
            this.dbController.DbTableName = "SHOP_OWNERS";
            // 
            // tabControl
            // 
            this.tabControl.Location = new System.Drawing.Point(0, 5);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedTabPage = this.pgZensaroShopOwners;
            this.tabControl.Size = new System.Drawing.Size(682, 556);
            this.tabControl.TabIndex = 0;
            this.tabControl.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.pgZensaroShopOwners});
            // 
            // pgZensaroShopOwners
            // 
            this.pgZensaroShopOwners.Controls.Add(this.edInvoiceCounter);
            this.pgZensaroShopOwners.Controls.Add(this.lblInvoiceCounter);
            this.pgZensaroShopOwners.Controls.Add(this.edInvoiceEmail);
            this.pgZensaroShopOwners.Controls.Add(this.lblInvoiceEmail);
            this.pgZensaroShopOwners.Controls.Add(this.edInvoiceInfo);
            this.pgZensaroShopOwners.Controls.Add(this.lblInvoiceInfo);
            this.pgZensaroShopOwners.Controls.Add(this.edInvoiceSerial);
            this.pgZensaroShopOwners.Controls.Add(this.lblInvoiceSerial);
            this.pgZensaroShopOwners.Controls.Add(this.edResetDete);
            this.pgZensaroShopOwners.Controls.Add(this.lblResetDate);
            this.pgZensaroShopOwners.Name = "pgZensaroShopOwners";
            this.pgZensaroShopOwners.Size = new System.Drawing.Size(676, 528);
            this.pgZensaroShopOwners.Text = "Zensaro Ivoices Parameters";
            // 
            // edInvoiceCounter
            // 
            this.edInvoiceCounter.DbController = this.dbController;
            this.edInvoiceCounter.DbFieldName = "ZENSARO_INVOICE_COUNTER";
            this.edInvoiceCounter.EditValue = "";
            this.edInvoiceCounter.LabelControl = this.lblInvoiceCounter;
            this.edInvoiceCounter.Location = new System.Drawing.Point(157, 30);
            this.edInvoiceCounter.Name = "edInvoiceCounter";
            this.edInvoiceCounter.Size = new System.Drawing.Size(94, 20);
            this.edInvoiceCounter.TabIndex = 10;
            // 
            // lblInvoiceCounter
            // 
            this.lblInvoiceCounter.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblInvoiceCounter.Appearance.Options.UseBackColor = true;
            this.lblInvoiceCounter.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblInvoiceCounter.Location = new System.Drawing.Point(16, 30);
            this.lblInvoiceCounter.Name = "lblInvoiceCounter";
            this.lblInvoiceCounter.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblInvoiceCounter.Size = new System.Drawing.Size(135, 26);
            this.lblInvoiceCounter.TabIndex = 19;
            this.lblInvoiceCounter.Text = "Invoice counter";
            this.lblInvoiceCounter.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // edInvoiceEmail
            // 
            this.edInvoiceEmail.DbController = this.dbController;
            this.edInvoiceEmail.DbFieldName = "ZENSARO_INVOICE_EMAIL";
            this.edInvoiceEmail.EditValue = "";
            this.edInvoiceEmail.LabelControl = this.lblInvoiceEmail;
            this.edInvoiceEmail.Location = new System.Drawing.Point(157, 120);
            this.edInvoiceEmail.Name = "edInvoiceEmail";
            this.edInvoiceEmail.Size = new System.Drawing.Size(200, 20);
            this.edInvoiceEmail.TabIndex = 13;
            // 
            // lblInvoiceEmail
            // 
            this.lblInvoiceEmail.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblInvoiceEmail.Appearance.Options.UseBackColor = true;
            this.lblInvoiceEmail.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblInvoiceEmail.Location = new System.Drawing.Point(16, 120);
            this.lblInvoiceEmail.Name = "lblInvoiceEmail";
            this.lblInvoiceEmail.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblInvoiceEmail.Size = new System.Drawing.Size(135, 26);
            this.lblInvoiceEmail.TabIndex = 19;
            this.lblInvoiceEmail.Text = "Invoice email";
            this.lblInvoiceEmail.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // edInvoiceInfo
            // 
            this.edInvoiceInfo.DbController = this.dbController;
            this.edInvoiceInfo.DbFieldName = "INVOICE_INFOS";
            this.edInvoiceInfo.EditValue = "";
            this.edInvoiceInfo.LabelControl = this.lblInvoiceInfo;
            this.edInvoiceInfo.Location = new System.Drawing.Point(157, 150);
            this.edInvoiceInfo.MaxLineLength = null;
            this.edInvoiceInfo.Name = "edInvoiceInfo";
            this.edInvoiceInfo.Size = new System.Drawing.Size(200, 80);
            this.edInvoiceInfo.TabIndex = 14;
            // 
            // lblInvoiceInfo
            // 
            this.lblInvoiceInfo.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblInvoiceInfo.Appearance.Options.UseBackColor = true;
            this.lblInvoiceInfo.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblInvoiceInfo.Location = new System.Drawing.Point(16, 150);
            this.lblInvoiceInfo.Name = "lblInvoiceInfo";
            this.lblInvoiceInfo.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblInvoiceInfo.Size = new System.Drawing.Size(135, 26);
            this.lblInvoiceInfo.TabIndex = 19;
            this.lblInvoiceInfo.Text = "Invoice info (address)";
            this.lblInvoiceInfo.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // edInvoiceSerial
            // 
            this.edInvoiceSerial.DbController = this.dbController;
            this.edInvoiceSerial.DbFieldName = "INVOICE_SERIAL";
            this.edInvoiceSerial.EditValue = "";
            this.edInvoiceSerial.LabelControl = this.lblInvoiceSerial;
            this.edInvoiceSerial.Location = new System.Drawing.Point(157, 60);
            this.edInvoiceSerial.Name = "edInvoiceSerial";
            this.edInvoiceSerial.Size = new System.Drawing.Size(94, 20);
            this.edInvoiceSerial.TabIndex = 11;
            // 
            // lblInvoiceSerial
            // 
            this.lblInvoiceSerial.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblInvoiceSerial.Appearance.Options.UseBackColor = true;
            this.lblInvoiceSerial.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblInvoiceSerial.Location = new System.Drawing.Point(16, 60);
            this.lblInvoiceSerial.Name = "lblInvoiceSerial";
            this.lblInvoiceSerial.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblInvoiceSerial.Size = new System.Drawing.Size(135, 26);
            this.lblInvoiceSerial.TabIndex = 19;
            this.lblInvoiceSerial.Text = "Invoice serial";
            this.lblInvoiceSerial.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // edResetDete
            // 
            this.edResetDete.DbController = this.dbController;
            this.edResetDete.DbFieldName = "RESET_COUNTER_DATE";
            this.edResetDete.DbValue = resources.GetObject("edResetDete.DbValue");
            this.edResetDete.EditValue = null;
            this.edResetDete.LabelControl = this.lblResetDate;
            this.edResetDete.Location = new System.Drawing.Point(157, 90);
            this.edResetDete.Name = "edResetDete";
            this.edResetDete.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.True;
            this.edResetDete.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo),
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.edResetDete.Properties.DisplayFormat.FormatString = "G";
            this.edResetDete.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.edResetDete.Properties.EditFormat.FormatString = "G";
            this.edResetDete.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.edResetDete.Properties.Mask.BeepOnError = true;
            this.edResetDete.Properties.Mask.EditMask = "G";
            this.edResetDete.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.DateTimeAdvancingCaret;
            this.edResetDete.Size = new System.Drawing.Size(94, 20);
            this.edResetDete.TabIndex = 12;
            // 
            // lblResetDate
            // 
            this.lblResetDate.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblResetDate.Appearance.Options.UseBackColor = true;
            this.lblResetDate.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblResetDate.Location = new System.Drawing.Point(16, 90);
            this.lblResetDate.Name = "lblResetDate";
            this.lblResetDate.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblResetDate.Size = new System.Drawing.Size(135, 26);
            this.lblResetDate.TabIndex = 19;
            this.lblResetDate.Text = "Invoice reset date";
            this.lblResetDate.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // InjectionShopOwnersForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(884, 561);
            this.Name = "InjectionShopOwnersForm";
            this.Text = "InjectionForm";
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).EndInit();
            this.pnlControls.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tabControl)).EndInit();
            this.tabControl.ResumeLayout(false);
            this.pgZensaroShopOwners.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.edInvoiceCounter.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edInvoiceEmail.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edInvoiceInfo.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edInvoiceSerial.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edResetDete.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edResetDete.Properties)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion

        private QUAVORIX.Admin.Components.DbTextEdit edInvoiceCounter;
        private QUAVORIX.Admin.Components.QUAVORIXLabelControl lblInvoiceCounter;
        private QUAVORIX.Admin.Components.DbTextEdit edInvoiceEmail;
        private QUAVORIX.Admin.Components.QUAVORIXLabelControl lblInvoiceEmail;
        private QUAVORIX.Admin.Components.DbMemoEdit edInvoiceInfo;
        private QUAVORIX.Admin.Components.QUAVORIXLabelControl lblInvoiceInfo;
        private QUAVORIX.Admin.Components.DbTextEdit edInvoiceSerial;
        private QUAVORIX.Admin.Components.QUAVORIXLabelControl lblInvoiceSerial;
        private QUAVORIX.Admin.Components.DbDateEdit edResetDete;
        private QUAVORIX.Admin.Components.QUAVORIXLabelControl lblResetDate;
        private DevExpress.XtraTab.XtraTabControl tabControl;
        private DevExpress.XtraTab.XtraTabPage pgZensaroShopOwners;
    }
}
