using System;
using System.Collections.Generic;
using QUAVORIX.Admin.Components;
using DevExpress.XtraEditors.Repository;
using QUAVORIX.Admin.StandardForms;
using DevExpress.XtraEditors;
using System.Linq;

namespace Report.FinancialOverview1
{
  /// <summary>
  /// Designer class of the form.
  /// </summary>
  public partial class FinancialOverview1Form : ReportParameterForm, IScheduledReport
  {
    #region Windows Forms Designer generated code
    /// <summary>
    /// The container for the designer variables.
    /// </summary>
    private System.ComponentModel.IContainer components;

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FinancialOverview1Form));
            this.edDateFrom = new QUAVORIX.Admin.Components.DbDateEdit();
            this.lblDateFrom = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.lblDateTo = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.lblParametersSet = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edDateTo = new QUAVORIX.Admin.Components.DbDateEdit();
            this.dbReportParameterSaver = new QUAVORIX.Admin.Components.DbReportParameterSaver();
            this.chkIncludeWithdrawal = new QUAVORIX.Admin.Components.DbCheckEdit();
            this.groupBox1 = new DevExpress.XtraEditors.GroupControl();
            this.chkGroupReport = new QUAVORIX.Admin.Components.DbCheckEdit();
            this.chkOperatorReport = new QUAVORIX.Admin.Components.DbCheckEdit();
            this.chkTillsReport = new QUAVORIX.Admin.Components.DbCheckEdit();
            this.chkShopsReport = new QUAVORIX.Admin.Components.DbCheckEdit();
            this.rbVatGrouped = new QUAVORIX.Admin.Components.DbCheckEdit();
            this.rbVatDetailed = new QUAVORIX.Admin.Components.DbCheckEdit();
            this.ckWithdrawalDeposit = new QUAVORIX.Admin.Components.DbCheckEdit();
            this.chkPaymentTypeReport = new QUAVORIX.Admin.Components.DbCheckEdit();
            this.chkPaymentReport = new QUAVORIX.Admin.Components.DbCheckEdit();
            this.chkFiscalInfoReport = new QUAVORIX.Admin.Components.DbCheckEdit();
            this.chkArticleCausalsReport = new QUAVORIX.Admin.Components.DbCheckEdit();
            this.chkVoucherReport = new QUAVORIX.Admin.Components.DbCheckEdit();
            this.chkCreditCardReport = new QUAVORIX.Admin.Components.DbCheckEdit();
            this.chkCurrencyReport = new QUAVORIX.Admin.Components.DbCheckEdit();
            this.chkVATReport = new QUAVORIX.Admin.Components.DbCheckEdit();
            this.cbVisibilityCriteria = new QUAVORIX.Admin.Components.DbSearchComboBox();
            this.lblVisibilityCriteria = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.gbShops = new DevExpress.XtraEditors.GroupControl();
            this.clbShops = new QUAVORIX.Admin.Components.DbCheckedListBox();
            this.gbTills = new DevExpress.XtraEditors.GroupControl();
            this.clbTills = new QUAVORIX.Admin.Components.DbCheckedListBox();
            this.gbOperators = new DevExpress.XtraEditors.GroupControl();
            this.clbOperators = new QUAVORIX.Admin.Components.DbCheckedListBox();
            this.lblTimeTo = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.lblTimeFrom = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edTimeTo = new QUAVORIX.Admin.Components.DbTimeEdit();
            this.edTimeFrom = new QUAVORIX.Admin.Components.DbTimeEdit();
            this.grpReferenceDate = new DevExpress.XtraEditors.GroupControl();
            this.rbTimeEffective = new QUAVORIX.Admin.Components.DbCheckEdit();
            this.rbBookkeepingDate = new QUAVORIX.Admin.Components.DbCheckEdit();
            this.rbTimeStrip = new QUAVORIX.Admin.Components.DbCheckEdit();
            this.rbSolarDate = new QUAVORIX.Admin.Components.DbCheckEdit();
            this.lblGroupBy = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.cbGroupBy = new QUAVORIX.Admin.Components.DbComboBox();
            this.btnClear = new DevExpress.XtraEditors.SimpleButton();
            this.chkDigitalsReport = new QUAVORIX.Admin.Components.DbCheckEdit();
            ((System.ComponentModel.ISupportInitialize)(this.gcPageOrientation)).BeginInit();
            this.gcPageOrientation.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rdGroupPortrait.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rdGroupLandscape.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbReportLanguage.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbCurrency.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDateFrom.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDateFrom.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDateTo.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDateTo.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkIncludeWithdrawal.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupBox1)).BeginInit();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkGroupReport.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkOperatorReport.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkTillsReport.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkShopsReport.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rbVatGrouped.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rbVatDetailed.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ckWithdrawalDeposit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkPaymentTypeReport.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkPaymentReport.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkFiscalInfoReport.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkArticleCausalsReport.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkVoucherReport.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkCreditCardReport.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkCurrencyReport.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkVATReport.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbVisibilityCriteria.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbShops)).BeginInit();
            this.gbShops.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.clbShops)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbTills)).BeginInit();
            this.gbTills.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.clbTills)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbOperators)).BeginInit();
            this.gbOperators.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.clbOperators)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edTimeTo.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edTimeFrom.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpReferenceDate)).BeginInit();
            this.grpReferenceDate.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rbTimeEffective.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rbBookkeepingDate.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rbTimeStrip.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rbSolarDate.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbGroupBy.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkDigitalsReport.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(664, 534);
            this.btnClose.Size = new System.Drawing.Size(96, 38);
            this.btnClose.TabIndex = 29;
            // 
            // btnStart
            // 
            this.btnStart.Location = new System.Drawing.Point(12, 534);
            this.btnStart.Size = new System.Drawing.Size(96, 38);
            this.btnStart.TabIndex = 28;
            this.btnStart.Click += new System.EventHandler(this.btnStart_Click);
            // 
            // lblTitle
            // 
            this.lblTitle.Appearance.Font = new System.Drawing.Font("Tahoma", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTitle.Appearance.ForeColor = System.Drawing.Color.Firebrick;
            this.lblTitle.Appearance.Options.UseFont = true;
            this.lblTitle.Appearance.Options.UseForeColor = true;
            this.lblTitle.Appearance.Options.UseTextOptions = true;
            this.lblTitle.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.lblTitle.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblTitle.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblTitle.Size = new System.Drawing.Size(768, 52);
            this.lblTitle.Text = "Financial overview";
            // 
            // gcPageOrientation
            // 
            this.gcPageOrientation.Location = new System.Drawing.Point(216, 527);
            this.gcPageOrientation.Visible = true;
            // 
            // lCustomReports
            // 
            this.lCustomReports.Appearance.Options.UseTextOptions = true;
            this.lCustomReports.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lCustomReports.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lCustomReports.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lCustomReports.Location = new System.Drawing.Point(16, 167);
            this.lCustomReports.Size = new System.Drawing.Size(116, 20);
            this.lCustomReports.Visible = true;
            // 
            // cbCustomReports
            // 
            this.cbCustomReports.Location = new System.Drawing.Point(138, 167);
            this.cbCustomReports.Size = new System.Drawing.Size(221, 20);
            this.cbCustomReports.Visible = true;
            // 
            // cbReportLanguage
            // 
            this.cbReportLanguage.Location = new System.Drawing.Point(443, 142);
            this.cbReportLanguage.Size = new System.Drawing.Size(137, 20);
            // 
            // lblReportLanguage
            // 
            this.lblReportLanguage.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblReportLanguage.Appearance.Options.UseBackColor = true;
            this.lblReportLanguage.Appearance.Options.UseTextOptions = true;
            this.lblReportLanguage.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.lblReportLanguage.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblReportLanguage.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblReportLanguage.Location = new System.Drawing.Point(365, 141);
            this.lblReportLanguage.Size = new System.Drawing.Size(72, 20);
            this.lblReportLanguage.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // cbCurrency
            // 
            this.cbCurrency.Location = new System.Drawing.Point(443, 168);
            this.cbCurrency.Size = new System.Drawing.Size(137, 20);
            this.cbCurrency.TabIndex = 14;
            // 
            // lblCurrency
            // 
            this.lblCurrency.Appearance.Options.UseTextOptions = true;
            this.lblCurrency.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.lblCurrency.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblCurrency.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblCurrency.Location = new System.Drawing.Point(365, 167);
            this.lblCurrency.Size = new System.Drawing.Size(72, 20);
            this.lblCurrency.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // edDateFrom
            // 
            this.edDateFrom.DbController = null;
            this.edDateFrom.DbFieldName = null;
            this.edDateFrom.DbValue = new System.DateTime(2005, 7, 10, 0, 0, 0, 0);
            this.edDateFrom.EditValue = new System.DateTime(2005, 7, 10, 0, 0, 0, 0);
            this.edDateFrom.LabelControl = this.lblDateFrom;
            this.edDateFrom.Location = new System.Drawing.Point(138, 52);
            this.edDateFrom.Name = "edDateFrom";
            this.edDateFrom.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.edDateFrom.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.edDateFrom.Properties.Mask.BeepOnError = true;
            this.edDateFrom.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.DateTimeAdvancingCaret;
            this.edDateFrom.Properties.NullDate = "";
            this.edDateFrom.Size = new System.Drawing.Size(96, 20);
            this.edDateFrom.TabIndex = 0;
            // 
            // lblDateFrom
            // 
            this.lblDateFrom.Appearance.Options.UseTextOptions = true;
            this.lblDateFrom.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblDateFrom.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblDateFrom.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblDateFrom.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
            this.lblDateFrom.Location = new System.Drawing.Point(16, 56);
            this.lblDateFrom.Name = "lblDateFrom";
            this.lblDateFrom.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblDateFrom.Size = new System.Drawing.Size(116, 26);
            this.lblDateFrom.TabIndex = 3;
            this.lblDateFrom.Text = "Date from";
            this.lblDateFrom.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblDateTo
            // 
            this.lblDateTo.Appearance.Options.UseTextOptions = true;
            this.lblDateTo.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblDateTo.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblDateTo.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblDateTo.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
            this.lblDateTo.Location = new System.Drawing.Point(16, 85);
            this.lblDateTo.Name = "lblDateTo";
            this.lblDateTo.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblDateTo.Size = new System.Drawing.Size(116, 26);
            this.lblDateTo.TabIndex = 5;
            this.lblDateTo.Text = "Date to";
            this.lblDateTo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblParametersSet
            // 
            this.lblParametersSet.Appearance.Options.UseTextOptions = true;
            this.lblParametersSet.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblParametersSet.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblParametersSet.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblParametersSet.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
            this.lblParametersSet.Location = new System.Drawing.Point(15, 109);
            this.lblParametersSet.Name = "lblParametersSet";
            this.lblParametersSet.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblParametersSet.Size = new System.Drawing.Size(116, 26);
            this.lblParametersSet.TabIndex = 11;
            this.lblParametersSet.Text = "Parameters set";
            this.lblParametersSet.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edDateTo
            // 
            this.edDateTo.DbController = null;
            this.edDateTo.DbFieldName = null;
            this.edDateTo.DbValue = new System.DateTime(2005, 7, 10, 0, 0, 0, 0);
            this.edDateTo.EditValue = new System.DateTime(2005, 7, 10, 0, 0, 0, 0);
            this.edDateTo.LabelControl = this.lblDateTo;
            this.edDateTo.Location = new System.Drawing.Point(138, 81);
            this.edDateTo.Name = "edDateTo";
            this.edDateTo.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.edDateTo.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.edDateTo.Properties.Mask.BeepOnError = true;
            this.edDateTo.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.DateTimeAdvancingCaret;
            this.edDateTo.Properties.NullDate = "";
            this.edDateTo.Size = new System.Drawing.Size(96, 20);
            this.edDateTo.TabIndex = 3;
            // 
            // dbReportParameterSaver
            // 
            this.dbReportParameterSaver.Location = new System.Drawing.Point(138, 112);
            this.dbReportParameterSaver.Name = "dbReportParameterSaver";
            this.dbReportParameterSaver.SelectedIndex = -1;
            this.dbReportParameterSaver.Size = new System.Drawing.Size(221, 20);
            this.dbReportParameterSaver.TabIndex = 5;
            // 
            // chkIncludeWithdrawal
            // 
            this.chkIncludeWithdrawal.DbController = null;
            this.chkIncludeWithdrawal.DbFieldName = null;
            this.chkIncludeWithdrawal.Location = new System.Drawing.Point(12, 500);
            this.chkIncludeWithdrawal.Name = "chkIncludeWithdrawal";
            this.chkIncludeWithdrawal.Properties.Caption = "Include withdrawal/deposit in cash amount";
            this.chkIncludeWithdrawal.Size = new System.Drawing.Size(328, 20);
            this.chkIncludeWithdrawal.TabIndex = 13;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.chkDigitalsReport);
            this.groupBox1.Controls.Add(this.chkGroupReport);
            this.groupBox1.Controls.Add(this.chkOperatorReport);
            this.groupBox1.Controls.Add(this.chkTillsReport);
            this.groupBox1.Controls.Add(this.chkShopsReport);
            this.groupBox1.Controls.Add(this.rbVatGrouped);
            this.groupBox1.Controls.Add(this.rbVatDetailed);
            this.groupBox1.Controls.Add(this.ckWithdrawalDeposit);
            this.groupBox1.Controls.Add(this.chkPaymentTypeReport);
            this.groupBox1.Controls.Add(this.chkPaymentReport);
            this.groupBox1.Controls.Add(this.chkFiscalInfoReport);
            this.groupBox1.Controls.Add(this.chkArticleCausalsReport);
            this.groupBox1.Controls.Add(this.chkVoucherReport);
            this.groupBox1.Controls.Add(this.chkCreditCardReport);
            this.groupBox1.Controls.Add(this.chkCurrencyReport);
            this.groupBox1.Controls.Add(this.chkVATReport);
            this.groupBox1.Location = new System.Drawing.Point(12, 367);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(748, 127);
            this.groupBox1.TabIndex = 12;
            this.groupBox1.Text = "Included reports";
            // 
            // chkGroupReport
            // 
            this.chkGroupReport.DbController = null;
            this.chkGroupReport.DbFieldName = null;
            this.chkGroupReport.DefaultValue = true;
            this.chkGroupReport.EditValue = true;
            this.chkGroupReport.Location = new System.Drawing.Point(397, 100);
            this.chkGroupReport.Name = "chkGroupReport";
            this.chkGroupReport.Properties.Caption = "Group Report";
            this.chkGroupReport.Size = new System.Drawing.Size(164, 20);
            this.chkGroupReport.TabIndex = 15;
            // 
            // chkOperatorReport
            // 
            this.chkOperatorReport.DbController = null;
            this.chkOperatorReport.DbFieldName = null;
            this.chkOperatorReport.DefaultValue = true;
            this.chkOperatorReport.EditValue = true;
            this.chkOperatorReport.Location = new System.Drawing.Point(182, 100);
            this.chkOperatorReport.Name = "chkOperatorReport";
            this.chkOperatorReport.Properties.Caption = "Operator Report";
            this.chkOperatorReport.Size = new System.Drawing.Size(212, 20);
            this.chkOperatorReport.TabIndex = 14;
            // 
            // chkTillsReport
            // 
            this.chkTillsReport.DbController = null;
            this.chkTillsReport.DbFieldName = null;
            this.chkTillsReport.DefaultValue = true;
            this.chkTillsReport.EditValue = true;
            this.chkTillsReport.Location = new System.Drawing.Point(14, 100);
            this.chkTillsReport.Name = "chkTillsReport";
            this.chkTillsReport.Properties.Caption = "Till Report";
            this.chkTillsReport.Size = new System.Drawing.Size(124, 20);
            this.chkTillsReport.TabIndex = 13;
            // 
            // chkShopsReport
            // 
            this.chkShopsReport.DbController = null;
            this.chkShopsReport.DbFieldName = null;
            this.chkShopsReport.Location = new System.Drawing.Point(397, 75);
            this.chkShopsReport.Name = "chkShopsReport";
            this.chkShopsReport.Properties.Caption = "Shops Report";
            this.chkShopsReport.Size = new System.Drawing.Size(164, 20);
            this.chkShopsReport.TabIndex = 12;
            // 
            // rbVatGrouped
            // 
            this.rbVatGrouped.DbController = null;
            this.rbVatGrouped.DbFieldName = null;
            this.rbVatGrouped.DefaultValue = true;
            this.rbVatGrouped.EditValue = true;
            this.rbVatGrouped.Enabled = false;
            this.rbVatGrouped.Location = new System.Drawing.Point(602, 75);
            this.rbVatGrouped.Name = "rbVatGrouped";
            this.rbVatGrouped.Properties.Caption = "Grouped";
            this.rbVatGrouped.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.rbVatGrouped.Properties.RadioGroupIndex = 2;
            this.rbVatGrouped.Size = new System.Drawing.Size(135, 20);
            this.rbVatGrouped.TabIndex = 10;
            // 
            // rbVatDetailed
            // 
            this.rbVatDetailed.DbController = null;
            this.rbVatDetailed.DbFieldName = null;
            this.rbVatDetailed.Enabled = false;
            this.rbVatDetailed.Location = new System.Drawing.Point(602, 98);
            this.rbVatDetailed.Name = "rbVatDetailed";
            this.rbVatDetailed.Properties.Caption = "Detailed";
            this.rbVatDetailed.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.rbVatDetailed.Properties.RadioGroupIndex = 2;
            this.rbVatDetailed.Size = new System.Drawing.Size(135, 20);
            this.rbVatDetailed.TabIndex = 11;
            this.rbVatDetailed.TabStop = false;
            this.rbVatDetailed.Properties.ValueChecked = 1;
            // 
            // ckWithdrawalDeposit
            // 
            this.ckWithdrawalDeposit.DbController = null;
            this.ckWithdrawalDeposit.DbFieldName = null;
            this.ckWithdrawalDeposit.Location = new System.Drawing.Point(182, 75);
            this.ckWithdrawalDeposit.Name = "ckWithdrawalDeposit";
            this.ckWithdrawalDeposit.Properties.Caption = "Withdrawal/Deposit Report";
            this.ckWithdrawalDeposit.Size = new System.Drawing.Size(212, 20);
            this.ckWithdrawalDeposit.TabIndex = 5;
            // 
            // chkPaymentTypeReport
            // 
            this.chkPaymentTypeReport.DbController = null;
            this.chkPaymentTypeReport.DbFieldName = null;
            this.chkPaymentTypeReport.Location = new System.Drawing.Point(182, 50);
            this.chkPaymentTypeReport.Name = "chkPaymentTypeReport";
            this.chkPaymentTypeReport.Properties.Caption = "Payment Type Report";
            this.chkPaymentTypeReport.Size = new System.Drawing.Size(212, 20);
            this.chkPaymentTypeReport.TabIndex = 4;
            // 
            // chkPaymentReport
            // 
            this.chkPaymentReport.DbController = null;
            this.chkPaymentReport.DbFieldName = null;
            this.chkPaymentReport.Location = new System.Drawing.Point(14, 75);
            this.chkPaymentReport.Name = "chkPaymentReport";
            this.chkPaymentReport.Properties.Caption = "Payment Report";
            this.chkPaymentReport.Size = new System.Drawing.Size(124, 20);
            this.chkPaymentReport.TabIndex = 2;
            // 
            // chkFiscalInfoReport
            // 
            this.chkFiscalInfoReport.DbController = null;
            this.chkFiscalInfoReport.DbFieldName = null;
            this.chkFiscalInfoReport.Location = new System.Drawing.Point(397, 50);
            this.chkFiscalInfoReport.Name = "chkFiscalInfoReport";
            this.chkFiscalInfoReport.Properties.Caption = "Fiscal Info Report";
            this.chkFiscalInfoReport.Size = new System.Drawing.Size(164, 20);
            this.chkFiscalInfoReport.TabIndex = 7;
            // 
            // chkArticleCausalsReport
            // 
            this.chkArticleCausalsReport.DbController = null;
            this.chkArticleCausalsReport.DbFieldName = null;
            this.chkArticleCausalsReport.Location = new System.Drawing.Point(182, 25);
            this.chkArticleCausalsReport.Name = "chkArticleCausalsReport";
            this.chkArticleCausalsReport.Properties.Caption = "Article Causals Report";
            this.chkArticleCausalsReport.Size = new System.Drawing.Size(212, 20);
            this.chkArticleCausalsReport.TabIndex = 3;
            // 
            // chkVoucherReport
            // 
            this.chkVoucherReport.DbController = null;
            this.chkVoucherReport.DbFieldName = null;
            this.chkVoucherReport.Location = new System.Drawing.Point(14, 50);
            this.chkVoucherReport.Name = "chkVoucherReport";
            this.chkVoucherReport.Properties.Caption = "Voucher Report";
            this.chkVoucherReport.Size = new System.Drawing.Size(141, 20);
            this.chkVoucherReport.TabIndex = 1;
            // 
            // chkCreditCardReport
            // 
            this.chkCreditCardReport.DbController = null;
            this.chkCreditCardReport.DbFieldName = null;
            this.chkCreditCardReport.Location = new System.Drawing.Point(14, 25);
            this.chkCreditCardReport.Name = "chkCreditCardReport";
            this.chkCreditCardReport.Properties.Caption = "Credit Card Report";
            this.chkCreditCardReport.Size = new System.Drawing.Size(141, 20);
            this.chkCreditCardReport.TabIndex = 0;
            // 
            // chkCurrencyReport
            // 
            this.chkCurrencyReport.DbController = null;
            this.chkCurrencyReport.DbFieldName = null;
            this.chkCurrencyReport.Location = new System.Drawing.Point(397, 25);
            this.chkCurrencyReport.Name = "chkCurrencyReport";
            this.chkCurrencyReport.Properties.Caption = "Currency Report";
            this.chkCurrencyReport.Size = new System.Drawing.Size(164, 20);
            this.chkCurrencyReport.TabIndex = 6;
            // 
            // chkVATReport
            // 
            this.chkVATReport.DbController = null;
            this.chkVATReport.DbFieldName = null;
            this.chkVATReport.Location = new System.Drawing.Point(587, 50);
            this.chkVATReport.Name = "chkVATReport";
            this.chkVATReport.Properties.Caption = "VAT Report";
            this.chkVATReport.Size = new System.Drawing.Size(137, 20);
            this.chkVATReport.TabIndex = 8;
            this.chkVATReport.CheckedChanged += new System.EventHandler(this.chkVATReport_CheckedChanged);
            // 
            // cbVisibilityCriteria
            // 
            this.cbVisibilityCriteria.AlphanumericSort = true;
            this.cbVisibilityCriteria.ComboFillSql = new string[] {
        "SELECT ",
        "VISIBILITY_CRITERIA.id,",
        "VISIBILITY_CRITERIA.code,",
        "VISIBILITY_CRITERIA.description ",
        "FROM visibility_criteria",
        "LEFT OUTER JOIN visibility_categories vcat ON ",
        "VISIBILITY_CRITERIA.visibility_category_id = vcat.id",
        "WHERE",
        "COALESCE (vcat.apply_reports, 1) = 1",
        "!!FullAccessVisibilityTableFilter"};
            this.cbVisibilityCriteria.DbController = null;
            this.cbVisibilityCriteria.DbFieldName = "VISIBILITY_CRITERIA_ID";
            this.cbVisibilityCriteria.EditValue = "";
            this.cbVisibilityCriteria.EditWidth = 80;
            this.cbVisibilityCriteria.LabelControl = this.lblVisibilityCriteria;
            this.cbVisibilityCriteria.Location = new System.Drawing.Point(138, 141);
            this.cbVisibilityCriteria.Name = "cbVisibilityCriteria";
            this.cbVisibilityCriteria.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbVisibilityCriteria.SearchColumnNames = new string[] {
        "Code",
        "Description"};
            this.cbVisibilityCriteria.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            this.cbVisibilityCriteria.Size = new System.Drawing.Size(221, 20);
            this.cbVisibilityCriteria.TabIndex = 7;
            this.cbVisibilityCriteria.ToOpenFormName = null;
            this.cbVisibilityCriteria.EditValueChanged += new System.EventHandler(this.CbVisibilityCriteria_EditValueChanged);
            // 
            // lblVisibilityCriteria
            // 
            this.lblVisibilityCriteria.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblVisibilityCriteria.Appearance.Options.UseBackColor = true;
            this.lblVisibilityCriteria.Appearance.Options.UseTextOptions = true;
            this.lblVisibilityCriteria.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblVisibilityCriteria.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblVisibilityCriteria.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblVisibilityCriteria.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
            this.lblVisibilityCriteria.Location = new System.Drawing.Point(16, 138);
            this.lblVisibilityCriteria.Name = "lblVisibilityCriteria";
            this.lblVisibilityCriteria.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblVisibilityCriteria.Size = new System.Drawing.Size(116, 26);
            this.lblVisibilityCriteria.TabIndex = 13;
            this.lblVisibilityCriteria.Text = "Visibility criteria";
            this.lblVisibilityCriteria.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // gbShops
            // 
            this.gbShops.Controls.Add(this.clbShops);
            this.gbShops.Location = new System.Drawing.Point(12, 193);
            this.gbShops.Name = "gbShops";
            this.gbShops.Size = new System.Drawing.Size(250, 168);
            this.gbShops.TabIndex = 9;
            this.gbShops.Text = "Shops";
            // 
            // clbShops
            // 
            this.clbShops.AlphanumericSort = true;
            this.clbShops.CheckOnClick = true;
            this.clbShops.Dock = System.Windows.Forms.DockStyle.Fill;
            this.clbShops.ListFillSql = new string[] {
        "SELECT id,CAST(code AS VARCHAR(30))||\' \'||description",
        "FROM shops",
        "!!ShopsFilter"};
            this.clbShops.Location = new System.Drawing.Point(2, 23);
            this.clbShops.Name = "clbShops";
            this.clbShops.NullDescription = null;
            this.clbShops.SearchMinNumChars = 0;
            this.clbShops.SearchText = "";
            this.clbShops.SelectedIndex = -1;
            this.clbShops.ShowSearchEdit = true;
            this.clbShops.Size = new System.Drawing.Size(246, 143);
            this.clbShops.TabIndex = 0;
            // 
            // gbTills
            // 
            this.gbTills.Controls.Add(this.clbTills);
            this.gbTills.Location = new System.Drawing.Point(268, 193);
            this.gbTills.Name = "gbTills";
            this.gbTills.Size = new System.Drawing.Size(243, 168);
            this.gbTills.TabIndex = 10;
            this.gbTills.Text = "Tills";
            // 
            // clbTills
            // 
            this.clbTills.AlphanumericSort = true;
            this.clbTills.CheckOnClick = true;
            this.clbTills.Dock = System.Windows.Forms.DockStyle.Fill;
            this.clbTills.ListFillSql = new string[] {
        "SELECT tills.id,CAST(tills.code AS VARCHAR(30))||\' \'||tills.description",
        "FROM tills, shops ",
        "WHERE shops.id=tills.shop_id ",
        "!!ShopsFilter"};
            this.clbTills.Location = new System.Drawing.Point(2, 23);
            this.clbTills.Name = "clbTills";
            this.clbTills.NullDescription = null;
            this.clbTills.SearchMinNumChars = 0;
            this.clbTills.SearchText = "";
            this.clbTills.SelectedIndex = -1;
            this.clbTills.ShowSearchEdit = true;
            this.clbTills.Size = new System.Drawing.Size(239, 143);
            this.clbTills.TabIndex = 0;
            // 
            // gbOperators
            // 
            this.gbOperators.Controls.Add(this.clbOperators);
            this.gbOperators.Location = new System.Drawing.Point(517, 193);
            this.gbOperators.Name = "gbOperators";
            this.gbOperators.Size = new System.Drawing.Size(243, 168);
            this.gbOperators.TabIndex = 11;
            this.gbOperators.Text = "Operators";
            // 
            // clbOperators
            // 
            this.clbOperators.CheckOnClick = true;
            this.clbOperators.Dock = System.Windows.Forms.DockStyle.Fill;
            this.clbOperators.ListFillSql = new string[] {
        "SELECT id,CAST(code AS VARCHAR(30))||\' \'||description",
        "FROM operators",
        "!!VisibilityChildFilter",
        "ORDER BY code"};
            this.clbOperators.Location = new System.Drawing.Point(2, 23);
            this.clbOperators.Name = "clbOperators";
            this.clbOperators.NullDescription = null;
            this.clbOperators.SearchMinNumChars = 0;
            this.clbOperators.SearchText = "";
            this.clbOperators.SelectedIndex = -1;
            this.clbOperators.ShowSearchEdit = true;
            this.clbOperators.Size = new System.Drawing.Size(239, 143);
            this.clbOperators.TabIndex = 0;
            // 
            // lblTimeTo
            // 
            this.lblTimeTo.Appearance.Options.UseTextOptions = true;
            this.lblTimeTo.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.lblTimeTo.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblTimeTo.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblTimeTo.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
            this.lblTimeTo.Location = new System.Drawing.Point(355, 78);
            this.lblTimeTo.Name = "lblTimeTo";
            this.lblTimeTo.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblTimeTo.Size = new System.Drawing.Size(82, 26);
            this.lblTimeTo.TabIndex = 9;
            this.lblTimeTo.Text = "Time to";
            this.lblTimeTo.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblTimeFrom
            // 
            this.lblTimeFrom.Appearance.Options.UseTextOptions = true;
            this.lblTimeFrom.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.lblTimeFrom.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblTimeFrom.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblTimeFrom.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
            this.lblTimeFrom.Location = new System.Drawing.Point(355, 49);
            this.lblTimeFrom.Name = "lblTimeFrom";
            this.lblTimeFrom.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblTimeFrom.Size = new System.Drawing.Size(82, 26);
            this.lblTimeFrom.TabIndex = 7;
            this.lblTimeFrom.Text = "Time from";
            this.lblTimeFrom.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // edTimeTo
            // 
            this.edTimeTo.DbController = null;
            this.edTimeTo.DbFieldName = null;
            this.edTimeTo.DbValue = 0;
            this.edTimeTo.DefaultValue = 1439;
            this.edTimeTo.EditValue = new System.DateTime(2005, 7, 10, 0, 0, 0, 0);
            this.edTimeTo.LabelControl = this.lblTimeTo;
            this.edTimeTo.Location = new System.Drawing.Point(443, 81);
            this.edTimeTo.Name = "edTimeTo";
            this.edTimeTo.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.edTimeTo.Properties.Mask.EditMask = "HH:mm";
            this.edTimeTo.Size = new System.Drawing.Size(64, 20);
            this.edTimeTo.TabIndex = 4;
            // 
            // edTimeFrom
            // 
            this.edTimeFrom.DbController = null;
            this.edTimeFrom.DbFieldName = null;
            this.edTimeFrom.DbValue = 0;
            this.edTimeFrom.EditValue = new System.DateTime(2005, 7, 10, 0, 0, 0, 0);
            this.edTimeFrom.LabelControl = this.lblTimeFrom;
            this.edTimeFrom.Location = new System.Drawing.Point(443, 52);
            this.edTimeFrom.Name = "edTimeFrom";
            this.edTimeFrom.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.edTimeFrom.Properties.Mask.EditMask = "HH:mm";
            this.edTimeFrom.Size = new System.Drawing.Size(64, 20);
            this.edTimeFrom.TabIndex = 1;
            // 
            // grpReferenceDate
            // 
            this.grpReferenceDate.Controls.Add(this.rbTimeEffective);
            this.grpReferenceDate.Controls.Add(this.rbBookkeepingDate);
            this.grpReferenceDate.Controls.Add(this.rbTimeStrip);
            this.grpReferenceDate.Controls.Add(this.rbSolarDate);
            this.grpReferenceDate.Location = new System.Drawing.Point(586, 47);
            this.grpReferenceDate.Name = "grpReferenceDate";
            this.grpReferenceDate.Size = new System.Drawing.Size(174, 140);
            this.grpReferenceDate.TabIndex = 2;
            this.grpReferenceDate.Text = "Reference Date";
            // 
            // rbTimeEffective
            // 
            this.rbTimeEffective.DbController = null;
            this.rbTimeEffective.DbFieldName = null;
            this.rbTimeEffective.Enabled = false;
            this.rbTimeEffective.Location = new System.Drawing.Point(37, 88);
            this.rbTimeEffective.Name = "rbTimeEffective";
            this.rbTimeEffective.Properties.Caption = "Operating Time";
            this.rbTimeEffective.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.rbTimeEffective.Properties.RadioGroupIndex = 2;
            this.rbTimeEffective.Size = new System.Drawing.Size(137, 20);
            this.rbTimeEffective.TabIndex = 3;
            this.rbTimeEffective.TabStop = false;
            this.rbTimeEffective.Properties.ValueChecked = 2;
            // 
            // rbBookkeepingDate
            // 
            this.rbBookkeepingDate.DbController = null;
            this.rbBookkeepingDate.DbFieldName = null;
            this.rbBookkeepingDate.Location = new System.Drawing.Point(13, 22);
            this.rbBookkeepingDate.Name = "rbBookkeepingDate";
            this.rbBookkeepingDate.Properties.Caption = "Bookkeeping Date";
            this.rbBookkeepingDate.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.rbBookkeepingDate.Properties.RadioGroupIndex = 1;
            this.rbBookkeepingDate.Size = new System.Drawing.Size(161, 20);
            this.rbBookkeepingDate.TabIndex = 0;
            this.rbBookkeepingDate.TabStop = false;
            this.rbBookkeepingDate.CheckedChanged += new System.EventHandler(this.rbBookkeepingDate_CheckedChanged);
            // 
            // rbTimeStrip
            // 
            this.rbTimeStrip.DbController = null;
            this.rbTimeStrip.DbFieldName = null;
            this.rbTimeStrip.EditValue = true;
            this.rbTimeStrip.Enabled = false;
            this.rbTimeStrip.Location = new System.Drawing.Point(37, 65);
            this.rbTimeStrip.Name = "rbTimeStrip";
            this.rbTimeStrip.Properties.Caption = "Time Strip";
            this.rbTimeStrip.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.rbTimeStrip.Properties.RadioGroupIndex = 2;
            this.rbTimeStrip.Size = new System.Drawing.Size(137, 20);
            this.rbTimeStrip.TabIndex = 2;
            this.rbTimeStrip.Properties.ValueChecked = 0;
            // 
            // rbSolarDate
            // 
            this.rbSolarDate.DbController = null;
            this.rbSolarDate.DbFieldName = null;
            this.rbSolarDate.Location = new System.Drawing.Point(13, 45);
            this.rbSolarDate.Name = "rbSolarDate";
            this.rbSolarDate.Properties.Caption = "Calendar Date";
            this.rbSolarDate.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.rbSolarDate.Properties.RadioGroupIndex = 1;
            this.rbSolarDate.Size = new System.Drawing.Size(161, 20);
            this.rbSolarDate.TabIndex = 1;
            this.rbSolarDate.TabStop = false;
            this.rbSolarDate.CheckedChanged += new System.EventHandler(this.rbSolarDate_CheckedChanged);
            // 
            // lblGroupBy
            // 
            this.lblGroupBy.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblGroupBy.Appearance.Options.UseBackColor = true;
            this.lblGroupBy.Appearance.Options.UseTextOptions = true;
            this.lblGroupBy.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.lblGroupBy.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblGroupBy.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblGroupBy.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
            this.lblGroupBy.Location = new System.Drawing.Point(365, 109);
            this.lblGroupBy.Name = "lblGroupBy";
            this.lblGroupBy.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblGroupBy.Size = new System.Drawing.Size(72, 26);
            this.lblGroupBy.TabIndex = 23;
            this.lblGroupBy.Text = "Group by";
            this.lblGroupBy.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // cbGroupBy
            // 
            this.cbGroupBy.ComboFillSql = null;
            this.cbGroupBy.DbController = null;
            this.cbGroupBy.DbFieldName = null;
            this.cbGroupBy.EditValue = 1;
            this.cbGroupBy.LabelControl = this.lblGroupBy;
            this.cbGroupBy.Location = new System.Drawing.Point(443, 113);
            this.cbGroupBy.Name = "cbGroupBy";
            this.cbGroupBy.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbGroupBy.Properties.PopupSizeable = true;
            this.cbGroupBy.Size = new System.Drawing.Size(64, 20);
            this.cbGroupBy.TabIndex = 6;
            // 
            // btnClear
            // 
            this.btnClear.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnClear.Enabled = false;
            this.btnClear.Location = new System.Drawing.Point(114, 534);
            this.btnClear.Name = "btnClear";
            this.btnClear.Size = new System.Drawing.Size(96, 38);
            this.btnClear.TabIndex = 3;
            this.btnClear.Text = "Clear all";
            this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
            // 
            // chkDigitalsReport
            // 
            this.chkDigitalsReport.DbController = null;
            this.chkDigitalsReport.DbFieldName = null;
            this.chkDigitalsReport.Location = new System.Drawing.Point(587, 25);
            this.chkDigitalsReport.Name = "chkDigitalsReport";
            this.chkDigitalsReport.Properties.Caption = "Digital Report";
            this.chkDigitalsReport.Size = new System.Drawing.Size(150, 20);
            this.chkDigitalsReport.TabIndex = 16;
            // 
            // FinancialOverview1Form
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
            this.ClientSize = new System.Drawing.Size(768, 584);
            this.Controls.Add(this.cbGroupBy);
            this.Controls.Add(this.lblGroupBy);
            this.Controls.Add(this.grpReferenceDate);
            this.Controls.Add(this.lblTimeTo);
            this.Controls.Add(this.lblTimeFrom);
            this.Controls.Add(this.edTimeTo);
            this.Controls.Add(this.edTimeFrom);
            this.Controls.Add(this.cbVisibilityCriteria);
            this.Controls.Add(this.lblVisibilityCriteria);
            this.Controls.Add(this.gbOperators);
            this.Controls.Add(this.gbTills);
            this.Controls.Add(this.lblParametersSet);
            this.Controls.Add(this.chkIncludeWithdrawal);
            this.Controls.Add(this.lblDateFrom);
            this.Controls.Add(this.dbReportParameterSaver);
            this.Controls.Add(this.gbShops);
            this.Controls.Add(this.edDateFrom);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.lblDateTo);
            this.Controls.Add(this.edDateTo);
            this.Controls.Add(this.btnClear);
            this.IconOptions.Icon = ((System.Drawing.Icon)(resources.GetObject("FinancialOverview1Form.IconOptions.Icon")));
            this.IsMultiLanguageEnabled = true;
            this.MenuText = "Financial overview";
            this.Name = "FinancialOverview1Form";
            this.ReportName = "FinancialOverview1";
            this.RibbonBigButton = true;
            this.RibbonPageGroupName = "Bookkeeping";
            this.Text = "Financial Overview";
            this.Shown += new System.EventHandler(this.FinancialOverview1Form_Shown);
            this.Controls.SetChildIndex(this.cbCustomReports, 0);
            this.Controls.SetChildIndex(this.lCustomReports, 0);
            this.Controls.SetChildIndex(this.gcPageOrientation, 0);
            this.Controls.SetChildIndex(this.btnClear, 0);
            this.Controls.SetChildIndex(this.edDateTo, 0);
            this.Controls.SetChildIndex(this.lblDateTo, 0);
            this.Controls.SetChildIndex(this.lblReportLanguage, 0);
            this.Controls.SetChildIndex(this.cbReportLanguage, 0);
            this.Controls.SetChildIndex(this.cbCurrency, 0);
            this.Controls.SetChildIndex(this.lblCurrency, 0);
            this.Controls.SetChildIndex(this.groupBox1, 0);
            this.Controls.SetChildIndex(this.edDateFrom, 0);
            this.Controls.SetChildIndex(this.gbShops, 0);
            this.Controls.SetChildIndex(this.dbReportParameterSaver, 0);
            this.Controls.SetChildIndex(this.lblDateFrom, 0);
            this.Controls.SetChildIndex(this.chkIncludeWithdrawal, 0);
            this.Controls.SetChildIndex(this.lblParametersSet, 0);
            this.Controls.SetChildIndex(this.gbTills, 0);
            this.Controls.SetChildIndex(this.gbOperators, 0);
            this.Controls.SetChildIndex(this.lblVisibilityCriteria, 0);
            this.Controls.SetChildIndex(this.cbVisibilityCriteria, 0);
            this.Controls.SetChildIndex(this.btnStart, 0);
            this.Controls.SetChildIndex(this.btnClose, 0);
            this.Controls.SetChildIndex(this.lblTitle, 0);
            this.Controls.SetChildIndex(this.edTimeFrom, 0);
            this.Controls.SetChildIndex(this.edTimeTo, 0);
            this.Controls.SetChildIndex(this.lblTimeFrom, 0);
            this.Controls.SetChildIndex(this.lblTimeTo, 0);
            this.Controls.SetChildIndex(this.grpReferenceDate, 0);
            this.Controls.SetChildIndex(this.lblGroupBy, 0);
            this.Controls.SetChildIndex(this.cbGroupBy, 0);
            ((System.ComponentModel.ISupportInitialize)(this.gcPageOrientation)).EndInit();
            this.gcPageOrientation.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.rdGroupPortrait.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rdGroupLandscape.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbReportLanguage.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbCurrency.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDateFrom.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDateFrom.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDateTo.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDateTo.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkIncludeWithdrawal.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupBox1)).EndInit();
            this.groupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chkGroupReport.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkOperatorReport.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkTillsReport.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkShopsReport.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rbVatGrouped.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rbVatDetailed.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ckWithdrawalDeposit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkPaymentTypeReport.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkPaymentReport.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkFiscalInfoReport.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkArticleCausalsReport.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkVoucherReport.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkCreditCardReport.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkCurrencyReport.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkVATReport.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbVisibilityCriteria.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbShops)).EndInit();
            this.gbShops.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.clbShops)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbTills)).EndInit();
            this.gbTills.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.clbTills)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbOperators)).EndInit();
            this.gbOperators.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.clbOperators)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edTimeTo.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edTimeFrom.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpReferenceDate)).EndInit();
            this.grpReferenceDate.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.rbTimeEffective.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rbBookkeepingDate.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rbTimeStrip.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rbSolarDate.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbGroupBy.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkDigitalsReport.Properties)).EndInit();
            this.ResumeLayout(false);

    }
    #endregion
  }
}
