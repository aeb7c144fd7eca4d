/*
 * Displays the fiscal-printer fields of one transaction record on a single tab, with each editor
 * bound by column name through the inherited dbController. Besides layout, the only code is a
 * handler that puts the decrypted RT_LOTTERY_CODE value into an unbound editor whenever the bound
 * one changes. InitializeComponent must run first, since it creates the controls and wires that
 * handler.
 */
namespace Plugin.EpsonFP90IIIRT.Admin;

using System;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraTab;
using QUAVORIX.Admin.Components;
using QUAVORIX.Utilities;

/// <summary>
/// Read-only view of the fiscal data on an injected transaction; every editor is disabled.
/// </summary>
public class InjectingTransactionsForm : FormBase
{
    private System.ComponentModel.IContainer components;

    private XtraTabControl xtraTabControl1;
    private XtraTabPage tpRTTransInfo;

    private QUAVORIXLabelControl lblRTVoidClosing;

    private QUAVORIXLabelControl lblRTDocNum;

    private QUAVORIXLabelControl lblRTVoidBill;

    protected DbTextEdit edRTDocNum;

    protected DbTextEdit edRTVoidBill;

    protected DbTextEdit edRTVoidClosing;

    protected DbTextEdit edRTSerialNumber;

    private QUAVORIXLabelControl lblRTSerial;

    protected DbTextEdit edRTIP;

    private QUAVORIXLabelControl lblRTIP;

    protected DbTextEdit edRTFiscalReturnID;

    private QUAVORIXLabelControl lblRTFiscalReturnID;
    /// <summary>
    /// Bound to RT_LOTTERY_CODE; its text is the input that edRTLotteryCodeDeCrypt shows decrypted.
    /// </summary>
    protected QUAVORIX.Admin.Components.DbTextEdit edRTLotteryCodeCrypt;
    private QUAVORIX.Admin.Components.QUAVORIXLabelControl lblRTLotteryCodeCrypt;
    /// <summary>
    /// Not bound to any field; its text comes only from decrypting the stored lottery code.
    /// </summary>
    protected QUAVORIX.Admin.Components.DbTextEdit edRTLotteryCodeDeCrypt;
    private QUAVORIX.Admin.Components.QUAVORIXLabelControl lblRTLotteryCodeDecrypt;

    public InjectingTransactionsForm()
    {
        InitializeComponent();
    }

    private void edRTLotteryCodeCrypt_TextChanged(object sender, EventArgs e)
    {
        Exception ret;
        // The decryption error is discarded, so a failed decrypt shows only whatever DecryptString
        // returns. This runs on every change of the stored code, including when the bound record
        // loads.
        edRTLotteryCodeDeCrypt.Text = Encryption.DecryptString(edRTLotteryCodeCrypt.Text, out ret);
    }

    protected override void Dispose(bool disposing)
    {
        // components may be null when the designer added no container-owned items.
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Suspends layout and begins initialization on the panel, tab control, page and editor
    /// properties before setting them, then ends them in turn so layout resumes only after all
    /// values are set. pnlControls and dbController come from FormBase.
    /// </summary>
    private void InitializeComponent()
    {
            this.xtraTabControl1 = new DevExpress.XtraTab.XtraTabControl();
            this.tpRTTransInfo = new DevExpress.XtraTab.XtraTabPage();
            this.edRTFiscalReturnID = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblRTFiscalReturnID = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edRTIP = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblRTIP = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edRTSerialNumber = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblRTSerial = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edRTVoidBill = new QUAVORIX.Admin.Components.DbTextEdit();
            this.edRTVoidClosing = new QUAVORIX.Admin.Components.DbTextEdit();
            this.edRTDocNum = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblRTVoidBill = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.lblRTDocNum = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.lblRTVoidClosing = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edRTLotteryCodeCrypt = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblRTLotteryCodeCrypt = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edRTLotteryCodeDeCrypt = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblRTLotteryCodeDecrypt = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).BeginInit();
            this.pnlControls.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).BeginInit();
            this.xtraTabControl1.SuspendLayout();
            this.tpRTTransInfo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edRTFiscalReturnID.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edRTIP.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edRTSerialNumber.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edRTVoidBill.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edRTVoidClosing.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edRTDocNum.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edRTLotteryCodeCrypt.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edRTLotteryCodeDeCrypt.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlControls
            // 
            this.pnlControls.Controls.Add(this.xtraTabControl1);
            this.pnlControls.Size = new System.Drawing.Size(687, 562);
            // 
            // xtraTabControl1
            // 
            this.xtraTabControl1.Location = new System.Drawing.Point(21, 13);
            this.xtraTabControl1.Name = "xtraTabControl1";
            this.xtraTabControl1.SelectedTabPage = this.tpRTTransInfo;
            this.xtraTabControl1.Size = new System.Drawing.Size(451, 360);
            this.xtraTabControl1.TabIndex = 0;
            this.xtraTabControl1.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.tpRTTransInfo});
            // 
            // tpRTTransInfo
            // 
            this.tpRTTransInfo.Controls.Add(this.edRTLotteryCodeDeCrypt);
            this.tpRTTransInfo.Controls.Add(this.lblRTLotteryCodeDecrypt);
            this.tpRTTransInfo.Controls.Add(this.edRTLotteryCodeCrypt);
            this.tpRTTransInfo.Controls.Add(this.lblRTLotteryCodeCrypt);
            this.tpRTTransInfo.Controls.Add(this.edRTFiscalReturnID);
            this.tpRTTransInfo.Controls.Add(this.lblRTFiscalReturnID);
            this.tpRTTransInfo.Controls.Add(this.edRTIP);
            this.tpRTTransInfo.Controls.Add(this.lblRTIP);
            this.tpRTTransInfo.Controls.Add(this.edRTSerialNumber);
            this.tpRTTransInfo.Controls.Add(this.lblRTSerial);
            this.tpRTTransInfo.Controls.Add(this.edRTVoidBill);
            this.tpRTTransInfo.Controls.Add(this.edRTVoidClosing);
            this.tpRTTransInfo.Controls.Add(this.edRTDocNum);
            this.tpRTTransInfo.Controls.Add(this.lblRTVoidBill);
            this.tpRTTransInfo.Controls.Add(this.lblRTDocNum);
            this.tpRTTransInfo.Controls.Add(this.lblRTVoidClosing);
            this.tpRTTransInfo.Name = "tpRTTransInfo";
            this.tpRTTransInfo.Size = new System.Drawing.Size(445, 332);
            this.tpRTTransInfo.Text = "RT TRANS INFO";
            // 
            // edRTFiscalReturnID
            // 
            this.edRTFiscalReturnID.DbController = this.dbController;
            this.edRTFiscalReturnID.DbFieldName = "FISCAL_RETURN_ID";
            this.edRTFiscalReturnID.EditValue = "";
            this.edRTFiscalReturnID.Enabled = false;
            this.edRTFiscalReturnID.Location = new System.Drawing.Point(226, 198);
            this.edRTFiscalReturnID.Name = "edRTFiscalReturnID";
            this.edRTFiscalReturnID.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            this.edRTFiscalReturnID.Size = new System.Drawing.Size(190, 20);
            this.edRTFiscalReturnID.TabIndex = 80;
            // 
            // lblRTFiscalReturnID
            // 
            this.lblRTFiscalReturnID.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblRTFiscalReturnID.Appearance.Options.UseBackColor = true;
            this.lblRTFiscalReturnID.Appearance.Options.UseTextOptions = true;
            this.lblRTFiscalReturnID.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.lblRTFiscalReturnID.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblRTFiscalReturnID.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblRTFiscalReturnID.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblRTFiscalReturnID.Location = new System.Drawing.Point(13, 192);
            this.lblRTFiscalReturnID.Name = "lblRTFiscalReturnID";
            this.lblRTFiscalReturnID.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblRTFiscalReturnID.Size = new System.Drawing.Size(186, 26);
            this.lblRTFiscalReturnID.TabIndex = 79;
            this.lblRTFiscalReturnID.Text = "RT FISCAL RETURN ID";
            this.lblRTFiscalReturnID.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edRTIP
            // 
            this.edRTIP.DbController = this.dbController;
            this.edRTIP.DbFieldName = "FISCAL_PRINTER_IP";
            this.edRTIP.EditValue = "";
            this.edRTIP.Enabled = false;
            this.edRTIP.Location = new System.Drawing.Point(226, 166);
            this.edRTIP.Name = "edRTIP";
            this.edRTIP.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            this.edRTIP.Size = new System.Drawing.Size(190, 20);
            this.edRTIP.TabIndex = 78;
            // 
            // lblRTIP
            // 
            this.lblRTIP.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblRTIP.Appearance.Options.UseBackColor = true;
            this.lblRTIP.Appearance.Options.UseTextOptions = true;
            this.lblRTIP.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.lblRTIP.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblRTIP.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblRTIP.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblRTIP.Location = new System.Drawing.Point(13, 160);
            this.lblRTIP.Name = "lblRTIP";
            this.lblRTIP.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblRTIP.Size = new System.Drawing.Size(186, 26);
            this.lblRTIP.TabIndex = 77;
            this.lblRTIP.Text = "RT PRINTER IP";
            this.lblRTIP.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edRTSerialNumber
            // 
            this.edRTSerialNumber.DbController = this.dbController;
            this.edRTSerialNumber.DbFieldName = "PRINTER_SERIAL_NUMBER";
            this.edRTSerialNumber.EditValue = "";
            this.edRTSerialNumber.Enabled = false;
            this.edRTSerialNumber.Location = new System.Drawing.Point(226, 134);
            this.edRTSerialNumber.Name = "edRTSerialNumber";
            this.edRTSerialNumber.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            this.edRTSerialNumber.Size = new System.Drawing.Size(190, 20);
            this.edRTSerialNumber.TabIndex = 76;
            // 
            // lblRTSerial
            // 
            this.lblRTSerial.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblRTSerial.Appearance.Options.UseBackColor = true;
            this.lblRTSerial.Appearance.Options.UseTextOptions = true;
            this.lblRTSerial.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.lblRTSerial.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblRTSerial.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblRTSerial.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblRTSerial.Location = new System.Drawing.Point(13, 128);
            this.lblRTSerial.Name = "lblRTSerial";
            this.lblRTSerial.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblRTSerial.Size = new System.Drawing.Size(186, 26);
            this.lblRTSerial.TabIndex = 75;
            this.lblRTSerial.Text = "RT SERIAL NUMBER";
            this.lblRTSerial.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edRTVoidBill
            // 
            this.edRTVoidBill.DbController = this.dbController;
            this.edRTVoidBill.DbFieldName = "RT_VOID_FISCAL_BILL_NUM";
            this.edRTVoidBill.EditValue = "";
            this.edRTVoidBill.Enabled = false;
            this.edRTVoidBill.Location = new System.Drawing.Point(226, 100);
            this.edRTVoidBill.Name = "edRTVoidBill";
            this.edRTVoidBill.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            this.edRTVoidBill.Size = new System.Drawing.Size(190, 20);
            this.edRTVoidBill.TabIndex = 74;
            // 
            // edRTVoidClosing
            // 
            this.edRTVoidClosing.DbController = this.dbController;
            this.edRTVoidClosing.DbFieldName = "RT_VOID_FISCAL_CLOSING_NUM";
            this.edRTVoidClosing.EditValue = "";
            this.edRTVoidClosing.Enabled = false;
            this.edRTVoidClosing.Location = new System.Drawing.Point(226, 68);
            this.edRTVoidClosing.Name = "edRTVoidClosing";
            this.edRTVoidClosing.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            this.edRTVoidClosing.Size = new System.Drawing.Size(190, 20);
            this.edRTVoidClosing.TabIndex = 73;
            // 
            // edRTDocNum
            // 
            this.edRTDocNum.DbController = this.dbController;
            this.edRTDocNum.DbFieldName = "RT_DOCUMENT_NUMBER";
            this.edRTDocNum.EditValue = "";
            this.edRTDocNum.Enabled = false;
            this.edRTDocNum.Location = new System.Drawing.Point(226, 36);
            this.edRTDocNum.Name = "edRTDocNum";
            this.edRTDocNum.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            this.edRTDocNum.Size = new System.Drawing.Size(190, 20);
            this.edRTDocNum.TabIndex = 72;
            // 
            // lblRTVoidBill
            // 
            this.lblRTVoidBill.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblRTVoidBill.Appearance.Options.UseBackColor = true;
            this.lblRTVoidBill.Appearance.Options.UseTextOptions = true;
            this.lblRTVoidBill.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.lblRTVoidBill.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblRTVoidBill.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblRTVoidBill.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblRTVoidBill.Location = new System.Drawing.Point(13, 96);
            this.lblRTVoidBill.Name = "lblRTVoidBill";
            this.lblRTVoidBill.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblRTVoidBill.Size = new System.Drawing.Size(186, 26);
            this.lblRTVoidBill.TabIndex = 12;
            this.lblRTVoidBill.Text = "RT VOID FISCAL BILL";
            this.lblRTVoidBill.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblRTDocNum
            // 
            this.lblRTDocNum.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblRTDocNum.Appearance.Options.UseBackColor = true;
            this.lblRTDocNum.Appearance.Options.UseTextOptions = true;
            this.lblRTDocNum.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.lblRTDocNum.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblRTDocNum.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblRTDocNum.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblRTDocNum.Location = new System.Drawing.Point(13, 32);
            this.lblRTDocNum.Name = "lblRTDocNum";
            this.lblRTDocNum.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblRTDocNum.Size = new System.Drawing.Size(186, 26);
            this.lblRTDocNum.TabIndex = 11;
            this.lblRTDocNum.Text = "RT DOC NUM";
            this.lblRTDocNum.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblRTVoidClosing
            // 
            this.lblRTVoidClosing.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblRTVoidClosing.Appearance.Options.UseBackColor = true;
            this.lblRTVoidClosing.Appearance.Options.UseTextOptions = true;
            this.lblRTVoidClosing.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.lblRTVoidClosing.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblRTVoidClosing.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblRTVoidClosing.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblRTVoidClosing.Location = new System.Drawing.Point(13, 64);
            this.lblRTVoidClosing.Name = "lblRTVoidClosing";
            this.lblRTVoidClosing.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblRTVoidClosing.Size = new System.Drawing.Size(186, 26);
            this.lblRTVoidClosing.TabIndex = 11;
            this.lblRTVoidClosing.Text = "RT VOID FISCAL CLOSING";
            this.lblRTVoidClosing.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edRTLotteryCodeCrypt
            // 
            this.edRTLotteryCodeCrypt.DbController = this.dbController;
            this.edRTLotteryCodeCrypt.DbFieldName = "RT_LOTTERY_CODE";
            this.edRTLotteryCodeCrypt.EditValue = "";
            this.edRTLotteryCodeCrypt.Enabled = false;
            this.edRTLotteryCodeCrypt.Location = new System.Drawing.Point(226, 228);
            this.edRTLotteryCodeCrypt.Name = "edRTLotteryCodeCrypt";
            this.edRTLotteryCodeCrypt.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            this.edRTLotteryCodeCrypt.Size = new System.Drawing.Size(190, 20);
            this.edRTLotteryCodeCrypt.TabIndex = 82;
            this.edRTLotteryCodeCrypt.TextChanged += new System.EventHandler(this.edRTLotteryCodeCrypt_TextChanged);
            // 
            // lblRTLotteryCodeCrypt
            // 
            this.lblRTLotteryCodeCrypt.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblRTLotteryCodeCrypt.Appearance.Options.UseBackColor = true;
            this.lblRTLotteryCodeCrypt.Appearance.Options.UseTextOptions = true;
            this.lblRTLotteryCodeCrypt.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.lblRTLotteryCodeCrypt.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblRTLotteryCodeCrypt.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblRTLotteryCodeCrypt.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblRTLotteryCodeCrypt.Location = new System.Drawing.Point(13, 222);
            this.lblRTLotteryCodeCrypt.Name = "lblRTLotteryCodeCrypt";
            this.lblRTLotteryCodeCrypt.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblRTLotteryCodeCrypt.Size = new System.Drawing.Size(186, 26);
            this.lblRTLotteryCodeCrypt.TabIndex = 81;
            this.lblRTLotteryCodeCrypt.Text = "RT LOTTERY CODE CRYPT";
            this.lblRTLotteryCodeCrypt.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edRTLotteryCodeDeCrypt
            // 
            this.edRTLotteryCodeDeCrypt.DbController = null;
            this.edRTLotteryCodeDeCrypt.DbFieldName = "";
            this.edRTLotteryCodeDeCrypt.EditValue = "";
            this.edRTLotteryCodeDeCrypt.Enabled = false;
            this.edRTLotteryCodeDeCrypt.Location = new System.Drawing.Point(226, 260);
            this.edRTLotteryCodeDeCrypt.Name = "edRTLotteryCodeDeCrypt";
            this.edRTLotteryCodeDeCrypt.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            this.edRTLotteryCodeDeCrypt.Size = new System.Drawing.Size(190, 20);
            this.edRTLotteryCodeDeCrypt.TabIndex = 84;
            // 
            // lblRTLotteryCodeDecrypt
            // 
            this.lblRTLotteryCodeDecrypt.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblRTLotteryCodeDecrypt.Appearance.Options.UseBackColor = true;
            this.lblRTLotteryCodeDecrypt.Appearance.Options.UseTextOptions = true;
            this.lblRTLotteryCodeDecrypt.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.lblRTLotteryCodeDecrypt.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblRTLotteryCodeDecrypt.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblRTLotteryCodeDecrypt.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblRTLotteryCodeDecrypt.Location = new System.Drawing.Point(13, 254);
            this.lblRTLotteryCodeDecrypt.Name = "lblRTLotteryCodeDecrypt";
            this.lblRTLotteryCodeDecrypt.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblRTLotteryCodeDecrypt.Size = new System.Drawing.Size(186, 26);
            this.lblRTLotteryCodeDecrypt.TabIndex = 83;
            this.lblRTLotteryCodeDecrypt.Text = "RT LOTTERY CODE DECRYPT";
            this.lblRTLotteryCodeDecrypt.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // InjectingTransactionsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(884, 562);
            this.Name = "InjectingTransactionsForm";
            this.Text = "InjectingTransactionsForm";
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).EndInit();
            this.pnlControls.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).EndInit();
            this.xtraTabControl1.ResumeLayout(false);
            this.tpRTTransInfo.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.edRTFiscalReturnID.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edRTIP.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edRTSerialNumber.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edRTVoidBill.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edRTVoidClosing.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edRTDocNum.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edRTLotteryCodeCrypt.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edRTLotteryCodeDeCrypt.Properties)).EndInit();
            this.ResumeLayout(false);

    }
}
