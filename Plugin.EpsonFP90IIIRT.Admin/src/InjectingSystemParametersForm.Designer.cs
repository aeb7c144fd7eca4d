using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraTab;
using QUAVORIX.Admin.Components;

namespace Plugin.EpsonFP90IIIRT.Admin
{
    partial class InjectingSystemParametersForm
    {
        private System.ComponentModel.IContainer components = null;

        private XtraTabControl tabControl;
        private XtraTabPage tpRT;
        private XtraTabPage tpFirmware;
        private XtraTabPage tpRTRounding;
        private DbTextEdit edVatLab, edFiscalCode, edMaxVouchers, edWizardPasswd, edWizardTimeout, edILotteryAlertDays, edUrlDST, edUrlNTP, edEreceiptClearPanel;
        private DbTextEdit edRTNearEndReceiptTouch, edRTNearEndReceiptSelf, edRTNearEndReceiptVirtual;
        private DbTextEdit tbMOTFP81II, tbSIGFP81II, tbMOTFP81IIn, tbSIGFP81IIn, tbMOTFP90III, tbSIGFP90III, tbMOTFP90IIIn, tbSIGFP90IIIn, tbRetryNum, tbOTPFirmware;
        private DbComboBox cbPaperSaving, cbSaleTypes, cbereceiptdefault;
        private DbCheckEdit chkPrintingPayment, chkFinancialReportClosing, chkDoubleInvoice, chkAutomaticStorno, chkVoidOuterTill;
        private DbCheckEdit chkEnableRTCheckStartInstantLottery, chkEnableRTWarningMessInstantLottery, chkAbilitaOraLegale, chkEnableNTPService;
        private DbCheckEdit chkUpdateFirmware, chkEnableRTRounding;
        private DbDateEdit edInstantLotteryStartDate;
        private DbTimeEdit RTTimeoutUpd;
        private DbSearchComboBox cbRTRoundingPaymentType, cbRTPaymentDifferenceArticle;
        private DbGrid grdApplyForPaymentsRT;
        private DevExpress.XtraGrid.Views.Grid.GridView vwApplyForPaymentsRT;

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
        /// One column of caption and editor per row on each page; positions are counted per page.
        /// </summary>
        private T Add<T>(XtraTabPage page, T editor, string name, string caption) where T : Control
        {
            int y = 12 + page.Controls.Count / 2 * 26;
            var label = new QUAVORIXLabelControl { Name = "lbl" + name, Text = caption, Location = new System.Drawing.Point(12, y + 3), Size = new System.Drawing.Size(220, 20) };
            editor.Name = name;
            editor.Location = new System.Drawing.Point(240, y);
            editor.Size = new System.Drawing.Size(editor is DbCheckEdit ? 20 : 300, 20);
            page.Controls.Add(label);
            page.Controls.Add(editor);
            return editor;
        }

        private void InitializeComponent()
        {
            this.tabControl = new XtraTabControl();
            this.tpRT = new XtraTabPage { Name = "tpRT", Text = "RT parameters" };
            this.tpFirmware = new XtraTabPage { Name = "tpFirmware", Text = "RT firmware" };
            this.tpRTRounding = new XtraTabPage { Name = "tpRTRounding", Text = "RT rounding" };
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).BeginInit();
            this.pnlControls.SuspendLayout();
            this.SuspendLayout();
            this.pnlControls.Controls.Add(this.tabControl);
            this.tabControl.Dock = DockStyle.Fill;
            this.tabControl.Name = "tabControl";
            this.tabControl.TabPages.AddRange(new XtraTabPage[] { this.tpRT, this.tpFirmware, this.tpRTRounding });
            // 
            // tpRT
            // 
            this.edVatLab = Add(tpRT, new DbTextEdit(), "edVatLab", "VAT number");
            this.edFiscalCode = Add(tpRT, new DbTextEdit(), "edFiscalCode", "Fiscal code");
            this.cbPaperSaving = Add(tpRT, new DbComboBox(), "cbPaperSaving", "Paper saving");
            this.cbPaperSaving.Properties.Items.AddRange(new ImageComboBoxItem[] { new ImageComboBoxItem("No", 0, -1), new ImageComboBoxItem("Yes", 1, -1) });
            this.cbSaleTypes = Add(tpRT, new DbComboBox(), "cbSaleTypes", "Sale type");
            this.cbSaleTypes.Properties.Items.AddRange(new ImageComboBoxItem[] { new ImageComboBoxItem("Beni", 1, -1), new ImageComboBoxItem("Servizi", 2, -1) });
            this.chkPrintingPayment = Add(tpRT, new DbCheckEdit(), "chkPrintingPayment", "Print payments");
            this.chkFinancialReportClosing = Add(tpRT, new DbCheckEdit(), "chkFinancialReportClosing", "Financial report at closing");
            this.chkDoubleInvoice = Add(tpRT, new DbCheckEdit(), "chkDoubleInvoice", "Double invoice");
            this.edMaxVouchers = Add(tpRT, new DbTextEdit(), "edMaxVouchers", "Maximum vouchers");
            this.chkAutomaticStorno = Add(tpRT, new DbCheckEdit(), "chkAutomaticStorno", "Automatic storno");
            this.chkVoidOuterTill = Add(tpRT, new DbCheckEdit(), "chkVoidOuterTill", "Void from another till");
            this.chkEnableRTCheckStartInstantLottery = Add(tpRT, new DbCheckEdit(), "chkEnableRTCheckStartInstantLottery", "Check instant lottery start");
            this.chkEnableRTWarningMessInstantLottery = Add(tpRT, new DbCheckEdit(), "chkEnableRTWarningMessInstantLottery", "Instant lottery warning message");
            this.edInstantLotteryStartDate = Add(tpRT, new DbDateEdit(), "edInstantLotteryStartDate", "Instant lottery start date");
            this.edILotteryAlertDays = Add(tpRT, new DbTextEdit(), "edILotteryAlertDays", "Instant lottery alert days");
            this.edWizardPasswd = Add(tpRT, new DbTextEdit(), "edWizardPasswd", "Wizard password");
            this.edWizardTimeout = Add(tpRT, new DbTextEdit(), "edWizardTimeout", "Wizard timeout");
            this.chkAbilitaOraLegale = Add(tpRT, new DbCheckEdit(), "chkAbilitaOraLegale", "Daylight saving time");
            this.edUrlDST = Add(tpRT, new DbTextEdit(), "edUrlDST", "Daylight saving URL");
            this.chkEnableNTPService = Add(tpRT, new DbCheckEdit(), "chkEnableNTPService", "NTP service");
            this.edUrlNTP = Add(tpRT, new DbTextEdit(), "edUrlNTP", "NTP server URL");
            this.cbereceiptdefault = Add(tpRT, new DbComboBox(), "cbereceiptdefault", "Default e-receipt");
            this.cbereceiptdefault.Properties.Items.AddRange(new ImageComboBoxItem[] { new ImageComboBoxItem("Paper Receipt", 0, -1), new ImageComboBoxItem("Digital Receipt", 1, -1), new ImageComboBoxItem("Paper + Digital Receipt", 2, -1) });
            this.edEreceiptClearPanel = Add(tpRT, new DbTextEdit(), "edEreceiptClearPanel", "E-receipt monitor clear");
            this.edRTNearEndReceiptTouch = Add(tpRT, new DbTextEdit(), "edRTNearEndReceiptTouch", "Near end of paper (touch)");
            this.edRTNearEndReceiptSelf = Add(tpRT, new DbTextEdit(), "edRTNearEndReceiptSelf", "Near end of paper (self-checkout)");
            this.edRTNearEndReceiptVirtual = Add(tpRT, new DbTextEdit(), "edRTNearEndReceiptVirtual", "Near end of paper (virtual till)");
            // 
            // tpFirmware
            // 
            this.chkUpdateFirmware = Add(tpFirmware, new DbCheckEdit(), "chkUpdateFirmware", "Update firmware");
            this.tbMOTFP81II = Add(tpFirmware, new DbTextEdit(), "tbMOTFP81II", "FP81II MOT URL");
            this.tbSIGFP81II = Add(tpFirmware, new DbTextEdit(), "tbSIGFP81II", "FP81II SIG URL");
            this.tbMOTFP81IIn = Add(tpFirmware, new DbTextEdit(), "tbMOTFP81IIn", "FP81IIn MOT URL");
            this.tbSIGFP81IIn = Add(tpFirmware, new DbTextEdit(), "tbSIGFP81IIn", "FP81IIn SIG URL");
            this.tbMOTFP90III = Add(tpFirmware, new DbTextEdit(), "tbMOTFP90III", "FP90III MOT URL");
            this.tbSIGFP90III = Add(tpFirmware, new DbTextEdit(), "tbSIGFP90III", "FP90III SIG URL");
            this.tbMOTFP90IIIn = Add(tpFirmware, new DbTextEdit(), "tbMOTFP90IIIn", "FP90IIIn MOT URL");
            this.tbSIGFP90IIIn = Add(tpFirmware, new DbTextEdit(), "tbSIGFP90IIIn", "FP90IIIn SIG URL");
            this.RTTimeoutUpd = Add(tpFirmware, new DbTimeEdit(), "RTTimeoutUpd", "Update timeout");
            this.tbRetryNum = Add(tpFirmware, new DbTextEdit(), "tbRetryNum", "Update retries");
            this.tbOTPFirmware = Add(tpFirmware, new DbTextEdit(), "tbOTPFirmware", "OTP firmware");
            // 
            // tpRTRounding
            // 
            this.chkEnableRTRounding = Add(tpRTRounding, new DbCheckEdit(), "chkEnableRTRounding", "Fiscal rounding");
            this.cbRTRoundingPaymentType = Add(tpRTRounding, new DbSearchComboBox(), "cbRTRoundingPaymentType", "Rounding payment");
            this.cbRTRoundingPaymentType.ComboFillSql = new string[] {
        "select p.id,p.code,p.description from payments p left join rt_payments_config rtp on rtp.payment_id=p.id",
        "where rtp.rt_payment_type=4 and p.payment_type=6 and p.comment_required =0 and p.ask_signature = 0 and p.causal_required = 0 and p.payment_use_mode = 0",
        "order by p.code"};
            this.cbRTPaymentDifferenceArticle = Add(tpRTRounding, new DbSearchComboBox(), "cbRTPaymentDifferenceArticle", "Payment difference article");
            this.cbRTPaymentDifferenceArticle.ComboFillSql = new string[] {
        "SELECT a.id, CAST(a.code AS VARCHAR(30)) as code, a.description ",
        "FROM articles a",
        "WHERE a.is_valid = 1 ",
        "ORDER BY a.code"};
            this.grdApplyForPaymentsRT = new DbGrid();
            this.vwApplyForPaymentsRT = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.grdApplyForPaymentsRT.Name = "grdApplyForPaymentsRT";
            this.grdApplyForPaymentsRT.MainView = this.vwApplyForPaymentsRT;
            this.grdApplyForPaymentsRT.Location = new System.Drawing.Point(12, 100);
            this.grdApplyForPaymentsRT.Size = new System.Drawing.Size(528, 300);
            this.grdApplyForPaymentsRT.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { this.vwApplyForPaymentsRT });
            this.vwApplyForPaymentsRT.GridControl = this.grdApplyForPaymentsRT;
            this.vwApplyForPaymentsRT.Name = "vwApplyForPaymentsRT";
            this.tpRTRounding.Controls.Add(this.grdApplyForPaymentsRT);
            // 
            // InjectingSystemParametersForm
            // 
            this.ClientSize = new System.Drawing.Size(884, 761);
            this.Name = "InjectingSystemParametersForm";
            this.Text = "InjectingSystemParametersForm";
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).EndInit();
            this.pnlControls.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
