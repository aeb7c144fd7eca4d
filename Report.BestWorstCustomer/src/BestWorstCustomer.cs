/*
 * A parameter form for the best and worst customer report: the user sets a date range and a daily
 * time window, chooses shops, tills, operators, price levels and a visibility criteria, and types
 * four row counts. The Start button, or the scheduler through the base form, calls PrepareReport.
 * PrepareReport builds four grouped customer queries that differ only in sort order, loads each
 * into its own dataset bound to a MainReport subreport, trims each one to its count and then fills
 * the header labels. A change of visibility criteria refills the four filter lists under
 * temporarily swapped macros. Shown selects the operator's own criteria, which triggers that
 * refill when the form opens.
 */
using QUAVORIX.Translation;
using QUAVORIX.SharedData.MailParameters;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraReports.UI;
using QUAVORIX.DbHelper;
using QUAVORIX.Admin;
using QUAVORIX.Admin.Components;
using QUAVORIX.Admin.StandardForms;
using QUAVORIX.Utilities;

namespace Report.BestWorstCustomer {
	/// <summary>
	/// The Start and Close buttons, the title, page orientation, custom reports, language and
	/// currency controls are inherited from ReportParameterForm; InitializeComponent only positions
	/// and styles them.
	/// </summary>
	public class BestWorstCustomer: ReportParameterForm, IScheduledReport {

		/// <summary>
		/// Design-time values of both date editors are replaced by today's date in
		/// BestWorstCustomer_Load, and their DbValue is rendered into SQL by SqlHelper.ToChar.
		/// </summary>
		private QUAVORIX.Admin.Components.DbDateEdit edDateFrom;
		private QUAVORIX.Admin.Components.DbDateEdit edDateTo;
		private QUAVORIX.Admin.Components.DbReportParameterSaver dbReportParameterSaver;
		private QUAVORIX.Admin.Components.QUAVORIXLabelControl lblDateFrom;
		private QUAVORIX.Admin.Components.QUAVORIXLabelControl lblDateTo;
		private QUAVORIX.Admin.Components.QUAVORIXLabelControl lblParametersSet;
		private DevExpress.XtraEditors.GroupControl grpIncludedReports;
		private QUAVORIX.Admin.Components.QUAVORIXLabelControl label1;
		private QUAVORIX.Admin.Components.QUAVORIXLabelControl label2;
		private QUAVORIX.Admin.Components.QUAVORIXLabelControl label3;
		private QUAVORIX.Admin.Components.QUAVORIXLabelControl label4;
		private DevExpress.XtraEditors.GroupControl gbPricelevels;
		/// <summary>
		/// Each list's selected IDs become an id-list filter in every customer query and are also
		/// listed by code in the report header.
		/// </summary>
		private QUAVORIX.Admin.Components.DbCheckedListBox clbPricelevels;
		private DevExpress.XtraEditors.GroupControl gbShops;
		private QUAVORIX.Admin.Components.DbCheckedListBox clbShops;
		private DevExpress.XtraEditors.GroupControl gbTills;
		private QUAVORIX.Admin.Components.DbCheckedListBox clbTills;
		private DevExpress.XtraEditors.GroupControl gbOperators;
		private QUAVORIX.Admin.Components.DbCheckedListBox clbOperators;
		private QUAVORIX.Admin.Components.QUAVORIXLabelControl lblTimeTo;
		private QUAVORIX.Admin.Components.QUAVORIXLabelControl lblTimeFrom;
		/// <summary>
		/// Checked by default; when cleared, the query keeps only article_type 1 rows.
		/// </summary>
		private QUAVORIX.Admin.Components.DbCheckEdit chkNoTurnover;
		/// <summary>
		/// DbValue holds minutes since midnight as an integer, which CreateCustomerQuery reads,
		/// while the Time property is used only for the printed time frame; edTimeTo defaults to
		/// 1439.
		/// </summary>
		private QUAVORIX.Admin.Components.DbTimeEdit edTimeTo;
		private QUAVORIX.Admin.Components.DbTimeEdit edTimeFrom;
		/// <summary>
		/// Row counts for the four lists, edited as integers and starting at "10"; PrepareReport
		/// converts their text directly, relying on EditCountChanged to have replaced bad input.
		/// </summary>
		private QUAVORIX.Admin.Components.DbTextEdit txtWorstQuantity;
		private QUAVORIX.Admin.Components.DbTextEdit txtBestQuantity;
		private QUAVORIX.Admin.Components.DbTextEdit txtWorstAmount;
		private QUAVORIX.Admin.Components.DbTextEdit txtBestAmount;
		/// <summary>
		/// These four boxes only set the visibility of their subreports; they do not stop any query
		/// from running.
		/// </summary>
		private QUAVORIX.Admin.Components.DbCheckEdit chkWorstAmountReport;
		private QUAVORIX.Admin.Components.DbCheckEdit chkBestQuantiytReport;
		private QUAVORIX.Admin.Components.DbCheckEdit chkBestAmountReport;
		private QUAVORIX.Admin.Components.DbCheckEdit chkWorstQuantityReport;
		/// <summary>
		/// Its DbValue is DBNull until a criteria is chosen, which GetVisibilityCriteriaId treats
		/// as "use the operator's criteria".
		/// </summary>
		protected QUAVORIX.Admin.Components.DbSearchComboBox cbVisibilityCriteria;
		protected QUAVORIX.Admin.Components.QUAVORIXLabelControl lblVisibilityCriteria;
		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// PrepareReport creates this same MainReport type as the report it returns.
		/// </summary>
		public override Type MasterReportType {
			get {
				return typeof(MainReport);
			}
		}

		public BestWorstCustomer() {
			InitializeComponent();
		}

		protected override void Dispose( bool disposing ) {
			if( disposing && components != null) {
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// The !!ShopsFilter, !!VisibilityChildFilter and !!FullAccessVisibilityTableFilter tokens
		/// in the list and combo SQL are macros resolved when the lists fill, which is why
		/// cbVisibilityCriteria_EditValueChanged refreshes the macros before calling FillListBox.
		/// </summary>
		private void InitializeComponent() {
			this.edDateFrom = new QUAVORIX.Admin.Components.DbDateEdit();
			this.edDateTo = new QUAVORIX.Admin.Components.DbDateEdit();
			this.dbReportParameterSaver = new QUAVORIX.Admin.Components.DbReportParameterSaver();
			this.lblDateFrom = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
			this.lblDateTo = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
			this.lblParametersSet = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
			this.grpIncludedReports = new DevExpress.XtraEditors.GroupControl();
			this.chkWorstAmountReport = new QUAVORIX.Admin.Components.DbCheckEdit();
			this.chkBestQuantiytReport = new QUAVORIX.Admin.Components.DbCheckEdit();
			this.chkBestAmountReport = new QUAVORIX.Admin.Components.DbCheckEdit();
			this.chkWorstQuantityReport = new QUAVORIX.Admin.Components.DbCheckEdit();
			this.txtBestAmount = new QUAVORIX.Admin.Components.DbTextEdit();
			this.txtWorstQuantity = new QUAVORIX.Admin.Components.DbTextEdit();
			this.txtBestQuantity = new QUAVORIX.Admin.Components.DbTextEdit();
			this.label3 = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
			this.label4 = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
			this.label2 = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
			this.label1 = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
			this.txtWorstAmount = new QUAVORIX.Admin.Components.DbTextEdit();
			this.gbPricelevels = new DevExpress.XtraEditors.GroupControl();
			this.clbPricelevels = new QUAVORIX.Admin.Components.DbCheckedListBox();
			this.gbShops = new DevExpress.XtraEditors.GroupControl();
			this.clbShops = new QUAVORIX.Admin.Components.DbCheckedListBox();
			this.gbTills = new DevExpress.XtraEditors.GroupControl();
			this.clbTills = new QUAVORIX.Admin.Components.DbCheckedListBox();
			this.gbOperators = new DevExpress.XtraEditors.GroupControl();
			this.clbOperators = new QUAVORIX.Admin.Components.DbCheckedListBox();
			this.lblTimeTo = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
			this.lblTimeFrom = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
			this.chkNoTurnover = new QUAVORIX.Admin.Components.DbCheckEdit();
			this.edTimeTo = new QUAVORIX.Admin.Components.DbTimeEdit();
			this.edTimeFrom = new QUAVORIX.Admin.Components.DbTimeEdit();
			this.cbVisibilityCriteria = new QUAVORIX.Admin.Components.DbSearchComboBox();
			this.lblVisibilityCriteria = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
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
			((System.ComponentModel.ISupportInitialize)(this.grpIncludedReports)).BeginInit();
			this.grpIncludedReports.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.chkWorstAmountReport.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chkBestQuantiytReport.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chkBestAmountReport.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chkWorstQuantityReport.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtBestAmount.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtWorstQuantity.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtBestQuantity.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtWorstAmount.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gbPricelevels)).BeginInit();
			this.gbPricelevels.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.clbPricelevels)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gbShops)).BeginInit();
			this.gbShops.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.clbShops)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gbTills)).BeginInit();
			this.gbTills.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.clbTills)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gbOperators)).BeginInit();
			this.gbOperators.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.clbOperators)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chkNoTurnover.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.edTimeTo.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.edTimeFrom.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cbVisibilityCriteria.Properties)).BeginInit();
			this.SuspendLayout();
			// 
			// btnClose
			// 
			this.btnClose.Location = new System.Drawing.Point(418, 503);
			this.btnClose.Size = new System.Drawing.Size(96, 38);
			this.btnClose.TabIndex = 23;
			// 
			// btnStart
			// 
			this.btnStart.Location = new System.Drawing.Point(16, 503);
			this.btnStart.Size = new System.Drawing.Size(96, 38);
			this.btnStart.TabIndex = 22;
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
			this.lblTitle.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
			this.lblTitle.Size = new System.Drawing.Size(522, 37);
			this.lblTitle.TabIndex = 0;
			this.lblTitle.Text = "Best / worst customer";
			// 
			// gcPageOrientation
			// 
			this.gcPageOrientation.Location = new System.Drawing.Point(342, 393);
			this.gcPageOrientation.Size = new System.Drawing.Size(170, 74);
			this.gcPageOrientation.Visible = true;
			// 
			// rdGroupPortrait
			// 
			this.rdGroupPortrait.Location = new System.Drawing.Point(5, 48);
			// 
			// lCustomReports
			// 
			this.lCustomReports.Appearance.Options.UseTextOptions = true;
			this.lCustomReports.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.lCustomReports.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.lCustomReports.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
			this.lCustomReports.Location = new System.Drawing.Point(16, 157);
			this.lCustomReports.Size = new System.Drawing.Size(96, 20);
			this.lCustomReports.Visible = true;
			// 
			// cbCustomReports
			// 
			this.cbCustomReports.Location = new System.Drawing.Point(120, 157);
			this.cbCustomReports.Size = new System.Drawing.Size(304, 20);
			this.cbCustomReports.Visible = true;
			// 
			// lblReportLanguage
			// 
			this.lblReportLanguage.Appearance.BackColor = System.Drawing.Color.Transparent;
			this.lblReportLanguage.Appearance.Options.UseBackColor = true;
			this.lblReportLanguage.Appearance.Options.UseTextOptions = true;
			this.lblReportLanguage.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.lblReportLanguage.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.lblReportLanguage.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
			// 
			// lblCurrency
			// 
			this.lblCurrency.Appearance.Options.UseTextOptions = true;
			this.lblCurrency.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.lblCurrency.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
			this.lblCurrency.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
			// 
			// edDateFrom
			// 
			this.edDateFrom.DbController = null;
			this.edDateFrom.DbFieldName = null;
			this.edDateFrom.DbValue = new System.DateTime(2005, 7, 10, 0, 0, 0, 0);
			this.edDateFrom.EditValue = new System.DateTime(2005, 7, 10, 0, 0, 0, 0);
			this.edDateFrom.Location = new System.Drawing.Point(120, 45);
			this.edDateFrom.Name = "edDateFrom";
			this.edDateFrom.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.edDateFrom.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
			this.edDateFrom.Properties.Mask.BeepOnError = true;
			this.edDateFrom.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.DateTime;
			this.edDateFrom.Properties.NullDate = "";
			this.edDateFrom.Size = new System.Drawing.Size(96, 20);
			this.edDateFrom.TabIndex = 2;
			// 
			// edDateTo
			// 
			this.edDateTo.DbController = null;
			this.edDateTo.DbFieldName = null;
			this.edDateTo.DbValue = new System.DateTime(2005, 7, 10, 0, 0, 0, 0);
			this.edDateTo.EditValue = new System.DateTime(2005, 7, 10, 0, 0, 0, 0);
			this.edDateTo.Location = new System.Drawing.Point(120, 71);
			this.edDateTo.Name = "edDateTo";
			this.edDateTo.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.edDateTo.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
			this.edDateTo.Properties.Mask.BeepOnError = true;
			this.edDateTo.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.DateTime;
			this.edDateTo.Properties.NullDate = "";
			this.edDateTo.Size = new System.Drawing.Size(96, 20);
			this.edDateTo.TabIndex = 6;
			// 
			// dbReportParameterSaver
			// 
			this.dbReportParameterSaver.Location = new System.Drawing.Point(120, 105);
			this.dbReportParameterSaver.Name = "dbReportParameterSaver";
			this.dbReportParameterSaver.SelectedIndex = -1;
			this.dbReportParameterSaver.Size = new System.Drawing.Size(304, 20);
			this.dbReportParameterSaver.TabIndex = 10;
			// 
			// lblDateFrom
			// 
			this.lblDateFrom.Appearance.Options.UseTextOptions = true;
			this.lblDateFrom.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.lblDateFrom.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.lblDateFrom.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
			this.lblDateFrom.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
			this.lblDateFrom.Location = new System.Drawing.Point(16, 42);
			this.lblDateFrom.Name = "lblDateFrom";
			this.lblDateFrom.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.lblDateFrom.Size = new System.Drawing.Size(96, 26);
			this.lblDateFrom.TabIndex = 1;
			this.lblDateFrom.Text = "Date from";
			this.lblDateFrom.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblDateTo
			// 
			this.lblDateTo.Appearance.Options.UseTextOptions = true;
			this.lblDateTo.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.lblDateTo.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.lblDateTo.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
			this.lblDateTo.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
			this.lblDateTo.Location = new System.Drawing.Point(16, 68);
			this.lblDateTo.Name = "lblDateTo";
			this.lblDateTo.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.lblDateTo.Size = new System.Drawing.Size(96, 26);
			this.lblDateTo.TabIndex = 5;
			this.lblDateTo.Text = "Date to";
			this.lblDateTo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblParametersSet
			// 
			this.lblParametersSet.Appearance.Options.UseTextOptions = true;
			this.lblParametersSet.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.lblParametersSet.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.lblParametersSet.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
			this.lblParametersSet.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
			this.lblParametersSet.Location = new System.Drawing.Point(16, 105);
			this.lblParametersSet.Name = "lblParametersSet";
			this.lblParametersSet.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.lblParametersSet.Size = new System.Drawing.Size(98, 20);
			this.lblParametersSet.TabIndex = 9;
			this.lblParametersSet.Text = "Parameters set";
			this.lblParametersSet.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// grpIncludedReports
			// 
			this.grpIncludedReports.Controls.Add(this.chkWorstAmountReport);
			this.grpIncludedReports.Controls.Add(this.chkBestQuantiytReport);
			this.grpIncludedReports.Controls.Add(this.chkBestAmountReport);
			this.grpIncludedReports.Controls.Add(this.chkWorstQuantityReport);
			this.grpIncludedReports.Controls.Add(this.txtBestAmount);
			this.grpIncludedReports.Controls.Add(this.txtWorstQuantity);
			this.grpIncludedReports.Controls.Add(this.txtBestQuantity);
			this.grpIncludedReports.Controls.Add(this.label3);
			this.grpIncludedReports.Controls.Add(this.label4);
			this.grpIncludedReports.Controls.Add(this.label2);
			this.grpIncludedReports.Controls.Add(this.label1);
			this.grpIncludedReports.Controls.Add(this.txtWorstAmount);
			this.grpIncludedReports.Location = new System.Drawing.Point(14, 354);
			this.grpIncludedReports.Name = "grpIncludedReports";
			this.grpIncludedReports.Size = new System.Drawing.Size(320, 137);
			this.grpIncludedReports.TabIndex = 20;
			this.grpIncludedReports.Text = "Included reports";
			// 
			// chkWorstAmountReport
			// 
			this.chkWorstAmountReport.DbController = null;
			this.chkWorstAmountReport.DbFieldName = null;
			this.chkWorstAmountReport.DefaultValue = true;
			this.chkWorstAmountReport.EditValue = true;
			this.chkWorstAmountReport.Location = new System.Drawing.Point(16, 81);
			this.chkWorstAmountReport.Name = "chkWorstAmountReport";
			this.chkWorstAmountReport.Properties.Caption = "Worst amount customers";
			this.chkWorstAmountReport.Size = new System.Drawing.Size(168, 19);
			this.chkWorstAmountReport.TabIndex = 6;
			// 
			// chkBestQuantiytReport
			// 
			this.chkBestQuantiytReport.DbController = null;
			this.chkBestQuantiytReport.DbFieldName = null;
			this.chkBestQuantiytReport.DefaultValue = true;
			this.chkBestQuantiytReport.EditValue = true;
			this.chkBestQuantiytReport.Location = new System.Drawing.Point(16, 55);
			this.chkBestQuantiytReport.Name = "chkBestQuantiytReport";
			this.chkBestQuantiytReport.Properties.Caption = "Best quantity customers";
			this.chkBestQuantiytReport.Size = new System.Drawing.Size(168, 19);
			this.chkBestQuantiytReport.TabIndex = 3;
			// 
			// chkBestAmountReport
			// 
			this.chkBestAmountReport.DbController = null;
			this.chkBestAmountReport.DbFieldName = null;
			this.chkBestAmountReport.DefaultValue = true;
			this.chkBestAmountReport.EditValue = true;
			this.chkBestAmountReport.Location = new System.Drawing.Point(16, 29);
			this.chkBestAmountReport.Name = "chkBestAmountReport";
			this.chkBestAmountReport.Properties.Caption = "Best amount customers";
			this.chkBestAmountReport.Size = new System.Drawing.Size(168, 19);
			this.chkBestAmountReport.TabIndex = 0;
			// 
			// chkWorstQuantityReport
			// 
			this.chkWorstQuantityReport.DbController = null;
			this.chkWorstQuantityReport.DbFieldName = null;
			this.chkWorstQuantityReport.DefaultValue = true;
			this.chkWorstQuantityReport.EditValue = true;
			this.chkWorstQuantityReport.Location = new System.Drawing.Point(16, 106);
			this.chkWorstQuantityReport.Name = "chkWorstQuantityReport";
			this.chkWorstQuantityReport.Properties.Caption = "Worst quantity customers";
			this.chkWorstQuantityReport.Size = new System.Drawing.Size(168, 19);
			this.chkWorstQuantityReport.TabIndex = 9;
			// 
			// txtBestAmount
			// 
			this.txtBestAmount.DbController = null;
			this.txtBestAmount.DbFieldName = null;
			this.txtBestAmount.EditType = QUAVORIX.Admin.Components.TextEditEditTypes.Integer;
			this.txtBestAmount.EditValue = "10";
			this.txtBestAmount.Location = new System.Drawing.Point(248, 28);
			this.txtBestAmount.Name = "txtBestAmount";
			this.txtBestAmount.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.txtBestAmount.Properties.Appearance.Options.UseFont = true;
			this.txtBestAmount.Properties.Appearance.Options.UseTextOptions = true;
			this.txtBestAmount.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.txtBestAmount.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.txtBestAmount.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.txtBestAmount.Size = new System.Drawing.Size(48, 20);
			this.txtBestAmount.TabIndex = 2;
			this.txtBestAmount.Validated += new System.EventHandler(this.EditCountChanged);
			// 
			// txtWorstQuantity
			// 
			this.txtWorstQuantity.DbController = null;
			this.txtWorstQuantity.DbFieldName = null;
			this.txtWorstQuantity.EditType = QUAVORIX.Admin.Components.TextEditEditTypes.Integer;
			this.txtWorstQuantity.EditValue = "10";
			this.txtWorstQuantity.Location = new System.Drawing.Point(248, 105);
			this.txtWorstQuantity.Name = "txtWorstQuantity";
			this.txtWorstQuantity.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.txtWorstQuantity.Properties.Appearance.Options.UseFont = true;
			this.txtWorstQuantity.Properties.Appearance.Options.UseTextOptions = true;
			this.txtWorstQuantity.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.txtWorstQuantity.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.txtWorstQuantity.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.txtWorstQuantity.Size = new System.Drawing.Size(48, 20);
			this.txtWorstQuantity.TabIndex = 11;
			this.txtWorstQuantity.Validated += new System.EventHandler(this.EditCountChanged);
			// 
			// txtBestQuantity
			// 
			this.txtBestQuantity.DbController = null;
			this.txtBestQuantity.DbFieldName = null;
			this.txtBestQuantity.EditType = QUAVORIX.Admin.Components.TextEditEditTypes.Integer;
			this.txtBestQuantity.EditValue = "10";
			this.txtBestQuantity.Location = new System.Drawing.Point(248, 54);
			this.txtBestQuantity.Name = "txtBestQuantity";
			this.txtBestQuantity.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.txtBestQuantity.Properties.Appearance.Options.UseFont = true;
			this.txtBestQuantity.Properties.Appearance.Options.UseTextOptions = true;
			this.txtBestQuantity.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.txtBestQuantity.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.txtBestQuantity.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.txtBestQuantity.Size = new System.Drawing.Size(48, 20);
			this.txtBestQuantity.TabIndex = 5;
			this.txtBestQuantity.Validated += new System.EventHandler(this.EditCountChanged);
			// 
			// label3
			// 
			this.label3.Appearance.Options.UseTextOptions = true;
			this.label3.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.label3.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.label3.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
			this.label3.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
			this.label3.Location = new System.Drawing.Point(194, 102);
			this.label3.Name = "label3";
			this.label3.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.label3.Size = new System.Drawing.Size(48, 26);
			this.label3.TabIndex = 10;
			this.label3.Text = "count";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label4
			// 
			this.label4.Appearance.Options.UseTextOptions = true;
			this.label4.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.label4.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.label4.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
			this.label4.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
			this.label4.Location = new System.Drawing.Point(194, 77);
			this.label4.Name = "label4";
			this.label4.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.label4.Size = new System.Drawing.Size(48, 26);
			this.label4.TabIndex = 7;
			this.label4.Text = "count";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label2
			// 
			this.label2.Appearance.Options.UseTextOptions = true;
			this.label2.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.label2.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.label2.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
			this.label2.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
			this.label2.Location = new System.Drawing.Point(194, 51);
			this.label2.Name = "label2";
			this.label2.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.label2.Size = new System.Drawing.Size(48, 26);
			this.label2.TabIndex = 4;
			this.label2.Text = "count";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label1
			// 
			this.label1.Appearance.Options.UseTextOptions = true;
			this.label1.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.label1.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.label1.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
			this.label1.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
			this.label1.Location = new System.Drawing.Point(194, 25);
			this.label1.Name = "label1";
			this.label1.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.label1.Size = new System.Drawing.Size(48, 26);
			this.label1.TabIndex = 1;
			this.label1.Text = "count";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// txtWorstAmount
			// 
			this.txtWorstAmount.DbController = null;
			this.txtWorstAmount.DbFieldName = null;
			this.txtWorstAmount.EditType = QUAVORIX.Admin.Components.TextEditEditTypes.Integer;
			this.txtWorstAmount.EditValue = "10";
			this.txtWorstAmount.Location = new System.Drawing.Point(248, 80);
			this.txtWorstAmount.Name = "txtWorstAmount";
			this.txtWorstAmount.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.txtWorstAmount.Properties.Appearance.Options.UseFont = true;
			this.txtWorstAmount.Properties.Appearance.Options.UseTextOptions = true;
			this.txtWorstAmount.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.txtWorstAmount.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.txtWorstAmount.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.txtWorstAmount.Size = new System.Drawing.Size(48, 20);
			this.txtWorstAmount.TabIndex = 8;
			this.txtWorstAmount.Validated += new System.EventHandler(this.EditCountChanged);
			// 
			// gbPricelevels
			// 
			this.gbPricelevels.Controls.Add(this.clbPricelevels);
			this.gbPricelevels.Location = new System.Drawing.Point(266, 271);
			this.gbPricelevels.Name = "gbPricelevels";
			this.gbPricelevels.Size = new System.Drawing.Size(248, 77);
			this.gbPricelevels.TabIndex = 16;
			this.gbPricelevels.Text = "Pricelevels";
			// 
			// clbPricelevels
			// 
			this.clbPricelevels.CheckOnClick = true;
			this.clbPricelevels.Dock = System.Windows.Forms.DockStyle.Fill;
			this.clbPricelevels.ListFillSql = new string[] {
        "SELECT id,CAST(code AS VARCHAR(30))||\' \'||description",
        "FROM pricelevels",
        "ORDER BY code"};
			this.clbPricelevels.Location = new System.Drawing.Point(2, 20);
			this.clbPricelevels.Name = "clbPricelevels";
			this.clbPricelevels.NullDescription = null;
			this.clbPricelevels.SearchMinNumChars = 0;
			this.clbPricelevels.SearchText = "";
			this.clbPricelevels.SelectedIndex = -1;
			this.clbPricelevels.ShowSearchEdit = true;
			this.clbPricelevels.Size = new System.Drawing.Size(244, 55);
			this.clbPricelevels.TabIndex = 0;
			// 
			// gbShops
			// 
			this.gbShops.Controls.Add(this.clbShops);
			this.gbShops.Location = new System.Drawing.Point(14, 186);
			this.gbShops.Name = "gbShops";
			this.gbShops.Size = new System.Drawing.Size(248, 78);
			this.gbShops.TabIndex = 13;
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
			this.clbShops.Location = new System.Drawing.Point(2, 20);
			this.clbShops.Name = "clbShops";
			this.clbShops.NullDescription = null;
			this.clbShops.SearchMinNumChars = 0;
			this.clbShops.SearchText = "";
			this.clbShops.SelectedIndex = -1;
			this.clbShops.ShowSearchEdit = true;
			this.clbShops.Size = new System.Drawing.Size(244, 56);
			this.clbShops.TabIndex = 0;
			// 
			// gbTills
			// 
			this.gbTills.Controls.Add(this.clbTills);
			this.gbTills.Location = new System.Drawing.Point(266, 186);
			this.gbTills.Name = "gbTills";
			this.gbTills.Size = new System.Drawing.Size(248, 78);
			this.gbTills.TabIndex = 14;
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
			this.clbTills.Location = new System.Drawing.Point(2, 20);
			this.clbTills.Name = "clbTills";
			this.clbTills.NullDescription = null;
			this.clbTills.SearchMinNumChars = 0;
			this.clbTills.SearchText = "";
			this.clbTills.SelectedIndex = -1;
			this.clbTills.ShowSearchEdit = true;
			this.clbTills.Size = new System.Drawing.Size(244, 56);
			this.clbTills.TabIndex = 0;
			// 
			// gbOperators
			// 
			this.gbOperators.Controls.Add(this.clbOperators);
			this.gbOperators.Location = new System.Drawing.Point(14, 271);
			this.gbOperators.Name = "gbOperators";
			this.gbOperators.Size = new System.Drawing.Size(248, 77);
			this.gbOperators.TabIndex = 15;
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
			this.clbOperators.Location = new System.Drawing.Point(2, 20);
			this.clbOperators.Name = "clbOperators";
			this.clbOperators.NullDescription = null;
			this.clbOperators.SearchMinNumChars = 0;
			this.clbOperators.SearchText = "";
			this.clbOperators.SelectedIndex = -1;
			this.clbOperators.ShowSearchEdit = true;
			this.clbOperators.Size = new System.Drawing.Size(244, 55);
			this.clbOperators.TabIndex = 0;
			// 
			// lblTimeTo
			// 
			this.lblTimeTo.Appearance.Options.UseTextOptions = true;
			this.lblTimeTo.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.lblTimeTo.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.lblTimeTo.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
			this.lblTimeTo.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
			this.lblTimeTo.Location = new System.Drawing.Point(254, 68);
			this.lblTimeTo.Name = "lblTimeTo";
			this.lblTimeTo.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.lblTimeTo.Size = new System.Drawing.Size(100, 26);
			this.lblTimeTo.TabIndex = 7;
			this.lblTimeTo.Text = "Time to";
			this.lblTimeTo.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lblTimeFrom
			// 
			this.lblTimeFrom.Appearance.Options.UseTextOptions = true;
			this.lblTimeFrom.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.lblTimeFrom.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.lblTimeFrom.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
			this.lblTimeFrom.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
			this.lblTimeFrom.Location = new System.Drawing.Point(254, 42);
			this.lblTimeFrom.Name = "lblTimeFrom";
			this.lblTimeFrom.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.lblTimeFrom.Size = new System.Drawing.Size(100, 26);
			this.lblTimeFrom.TabIndex = 3;
			this.lblTimeFrom.Text = "Time from";
			this.lblTimeFrom.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// chkNoTurnover
			// 
			this.chkNoTurnover.DbController = null;
			this.chkNoTurnover.DbFieldName = null;
			this.chkNoTurnover.DefaultValue = true;
			this.chkNoTurnover.EditValue = true;
			this.chkNoTurnover.Location = new System.Drawing.Point(342, 368);
			this.chkNoTurnover.Name = "chkNoTurnover";
			this.chkNoTurnover.Properties.Caption = "Include no turnover articles";
			this.chkNoTurnover.Size = new System.Drawing.Size(160, 19);
			this.chkNoTurnover.TabIndex = 19;
			// 
			// edTimeTo
			// 
			this.edTimeTo.DbController = null;
			this.edTimeTo.DbFieldName = null;
			this.edTimeTo.DbValue = 0;
			this.edTimeTo.DefaultValue = 1439;
			this.edTimeTo.EditValue = new System.DateTime(2005, 7, 10, 0, 0, 0, 0);
			this.edTimeTo.Location = new System.Drawing.Point(360, 71);
			this.edTimeTo.Name = "edTimeTo";
			this.edTimeTo.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
			this.edTimeTo.Properties.Mask.EditMask = "HH:mm";
			this.edTimeTo.Size = new System.Drawing.Size(64, 20);
			this.edTimeTo.TabIndex = 8;
			// 
			// edTimeFrom
			// 
			this.edTimeFrom.DbController = null;
			this.edTimeFrom.DbFieldName = null;
			this.edTimeFrom.DbValue = 0;
			this.edTimeFrom.EditValue = new System.DateTime(2005, 7, 10, 0, 0, 0, 0);
			this.edTimeFrom.Location = new System.Drawing.Point(360, 45);
			this.edTimeFrom.Name = "edTimeFrom";
			this.edTimeFrom.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
			this.edTimeFrom.Properties.Mask.EditMask = "HH:mm";
			this.edTimeFrom.Size = new System.Drawing.Size(64, 20);
			this.edTimeFrom.TabIndex = 4;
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
			this.cbVisibilityCriteria.Location = new System.Drawing.Point(120, 131);
			this.cbVisibilityCriteria.Name = "cbVisibilityCriteria";
			this.cbVisibilityCriteria.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.cbVisibilityCriteria.SearchColumnNames = new string[] {
        "Code",
        "Description"};
			this.cbVisibilityCriteria.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
			this.cbVisibilityCriteria.Size = new System.Drawing.Size(304, 20);
			this.cbVisibilityCriteria.TabIndex = 12;
			this.cbVisibilityCriteria.ToOpenFormName = null;
			this.cbVisibilityCriteria.EditValueChanged += new System.EventHandler(this.cbVisibilityCriteria_EditValueChanged);
			// 
			// lblVisibilityCriteria
			// 
			this.lblVisibilityCriteria.Appearance.BackColor = System.Drawing.Color.Transparent;
			this.lblVisibilityCriteria.Appearance.Options.UseBackColor = true;
			this.lblVisibilityCriteria.Appearance.Options.UseTextOptions = true;
			this.lblVisibilityCriteria.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.lblVisibilityCriteria.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.lblVisibilityCriteria.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
			this.lblVisibilityCriteria.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
			this.lblVisibilityCriteria.Location = new System.Drawing.Point(16, 134);
			this.lblVisibilityCriteria.Name = "lblVisibilityCriteria";
			this.lblVisibilityCriteria.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.lblVisibilityCriteria.Size = new System.Drawing.Size(96, 17);
			this.lblVisibilityCriteria.TabIndex = 11;
			this.lblVisibilityCriteria.Text = "Visibility criteria";
			this.lblVisibilityCriteria.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// BestWorstCustomer
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
			this.ClientSize = new System.Drawing.Size(522, 551);
			this.Controls.Add(this.cbVisibilityCriteria);
			this.Controls.Add(this.lblVisibilityCriteria);
			this.Controls.Add(this.gbPricelevels);
			this.Controls.Add(this.gbShops);
			this.Controls.Add(this.gbTills);
			this.Controls.Add(this.gbOperators);
			this.Controls.Add(this.lblTimeTo);
			this.Controls.Add(this.lblTimeFrom);
			this.Controls.Add(this.chkNoTurnover);
			this.Controls.Add(this.edTimeTo);
			this.Controls.Add(this.edTimeFrom);
			this.Controls.Add(this.lblParametersSet);
			this.Controls.Add(this.lblDateTo);
			this.Controls.Add(this.lblDateFrom);
			this.Controls.Add(this.dbReportParameterSaver);
			this.Controls.Add(this.edDateTo);
			this.Controls.Add(this.edDateFrom);
			this.Controls.Add(this.grpIncludedReports);
			this.MenuText = "Best / Worst Customer";
			this.Name = "BestWorstCustomer";
			this.ReportName = "Best / Worst Customer";
			this.RibbonButtonGroupName = "Other Reports";
			this.RibbonPageGroupName = "Sales";
			this.Text = "Best / Worst Customer";
			this.Load += new System.EventHandler(this.BestWorstCustomer_Load);
			this.Shown += new System.EventHandler(this.BestWorstCustomer_Shown);
			this.Controls.SetChildIndex(this.cbCustomReports, 0);
			this.Controls.SetChildIndex(this.lCustomReports, 0);
			this.Controls.SetChildIndex(this.gcPageOrientation, 0);
			this.Controls.SetChildIndex(this.cbCurrency, 0);
			this.Controls.SetChildIndex(this.lblCurrency, 0);
			this.Controls.SetChildIndex(this.lblReportLanguage, 0);
			this.Controls.SetChildIndex(this.cbReportLanguage, 0);
			this.Controls.SetChildIndex(this.grpIncludedReports, 0);
			this.Controls.SetChildIndex(this.edDateFrom, 0);
			this.Controls.SetChildIndex(this.edDateTo, 0);
			this.Controls.SetChildIndex(this.dbReportParameterSaver, 0);
			this.Controls.SetChildIndex(this.lblDateFrom, 0);
			this.Controls.SetChildIndex(this.lblDateTo, 0);
			this.Controls.SetChildIndex(this.lblParametersSet, 0);
			this.Controls.SetChildIndex(this.btnStart, 0);
			this.Controls.SetChildIndex(this.btnClose, 0);
			this.Controls.SetChildIndex(this.lblTitle, 0);
			this.Controls.SetChildIndex(this.edTimeFrom, 0);
			this.Controls.SetChildIndex(this.edTimeTo, 0);
			this.Controls.SetChildIndex(this.chkNoTurnover, 0);
			this.Controls.SetChildIndex(this.lblTimeFrom, 0);
			this.Controls.SetChildIndex(this.lblTimeTo, 0);
			this.Controls.SetChildIndex(this.gbOperators, 0);
			this.Controls.SetChildIndex(this.gbTills, 0);
			this.Controls.SetChildIndex(this.gbShops, 0);
			this.Controls.SetChildIndex(this.gbPricelevels, 0);
			this.Controls.SetChildIndex(this.lblVisibilityCriteria, 0);
			this.Controls.SetChildIndex(this.cbVisibilityCriteria, 0);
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
			((System.ComponentModel.ISupportInitialize)(this.grpIncludedReports)).EndInit();
			this.grpIncludedReports.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.chkWorstAmountReport.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkBestQuantiytReport.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkBestAmountReport.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkWorstQuantityReport.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtBestAmount.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtWorstQuantity.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtBestQuantity.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtWorstAmount.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gbPricelevels)).EndInit();
			this.gbPricelevels.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.clbPricelevels)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gbShops)).EndInit();
			this.gbShops.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.clbShops)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gbTills)).EndInit();
			this.gbTills.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.clbTills)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gbOperators)).EndInit();
			this.gbOperators.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.clbOperators)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkNoTurnover.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.edTimeTo.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.edTimeFrom.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cbVisibilityCriteria.Properties)).EndInit();
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Both dates start at today, giving a one-day range on open.
		/// </summary>
		private void BestWorstCustomer_Load(object sender, EventArgs e) {
			edDateFrom.DbValue = DateTime.Now.Date;
			edDateTo.DbValue = DateTime.Now.Date;
			this.RemoveUnusedControls(0);
		}

		/// <summary>
		/// Returns one SQL statement with one row per customer code and description, with columns
		/// amount_sold, amount_net (price plus both discount columns), pieces_sold, average_price,
		/// amount_discounted and average_discount; only the ORDER BY depends on sortType.
		/// </summary>
		private string CreateCustomerQuery(SortType sortType) {
			// Pieces count weighed articles (measure_unit_type 1) by their weight and other
			// articles by the sign of the quantity, so a return counts as -1. The averages are
			// NULL when total quantity is zero, which avoids dividing by zero.
			string query =
					"SELECT c.code code,c.description description,SUM(ta.price) amount_sold,SUM(ta.price + COALESCE(ta.discount,0) + COALESCE(ta.promotion_discount,0)) amount_net,SUM(CASE WHEN mu.measure_unit_type=1 THEN ta.qty_weight ELSE SIGN(ta.qty_weight) END) pieces_sold,CASE WHEN SUM(ta.qty_weight)=0 THEN NULL ELSE ROUND(SUM(ta.price)/SUM(ta.qty_weight),2) END average_price,SUM(COALESCE(ta.discount,0) + COALESCE(ta.promotion_discount,0)) amount_discounted,CASE WHEN SUM(ta.qty_weight)=0 THEN NULL ELSE ROUND(SUM(COALESCE(ta.discount,0) + COALESCE(ta.promotion_discount,0))/SUM(ta.qty_weight),2) END average_discount " +
					"FROM shops, transactions t INNER JOIN trans_articles ta ON (ta.transaction_id = t.id) INNER JOIN articles a ON (a.id = ta.article_id) INNER JOIN measure_units mu ON (a.measure_unit_id = mu.id) LEFT JOIN transaction_causals tcau on tcau.id=t.TRANSACTION_CAUSAL_ID,customers c";
			// Deleted transactions, deleted or cancelled lines and causals excluded from
			// statistics are left out; an absent causal counts as included. Customers are matched
			// to transactions by card number.
			query = query +
			        " WHERE t.delete_operator_id IS NULL AND ta.causal_operator_id IS NULL AND COALESCE(tcau.in_statistics,1) = 1 AND t.bookkeeping_date BETWEEN " + SqlHelper.ToChar(edDateFrom.DbValue) + " AND " + SqlHelper.ToChar(edDateTo.DbValue) + "AND shops.id=t.shop_id !!ShopsFilter " +
			        VisibilityAnalyser.GetShopIDMacroFromVisibility(GetVisibilityCriteriaId().ToString()) +
			        SqlHelper.GetIdListSqlFilter("t.shop_id", clbShops.GetSelectedItemsIDs()) +
			        SqlHelper.GetIdListSqlFilter("t.till_id", clbTills.GetSelectedItemsIDs()) +
			        SqlHelper.GetIdListSqlFilter("t.operator_id", clbOperators.GetSelectedItemsIDs()) +
			        SqlHelper.GetIdListSqlFilter("t.pricelevel_id", clbPricelevels.GetSelectedItemsIDs()) +
			        " AND ta.transaction_id=t.id "+
			        " AND ta.delete_operator_id IS NULL AND t.card_num = c.card_num AND a.id=ta.article_id ";
			// Times are minutes since midnight (0..1439, the default end is 1439 = 23:59). When
			// the end is after the start the window is a plain range; otherwise it wraps past
			// midnight, e.g. from 1320 to 120 keeps 22:00–23:59 and 00:00–02:00.
			int timeFrom = Convert.ToInt32(edTimeFrom.DbValue);
			int timeTo = Convert.ToInt32(edTimeTo.DbValue);
			// Equal start and end times fall into the wrap branch, so 0 to 0 produces ">=0 OR <=0"
			// and keeps the whole day.
			if(timeTo > timeFrom) {
				query = query + String.Format("AND (DATE_MINUTES(t.trans_date) >={0} AND DATE_MINUTES(t.trans_date) <={1}) ", timeFrom, timeTo);
			} else {
				// The wrap-around branch opens a parenthesis here and closes it in the next check,
				// so both conditions must hold together or the generated SQL has unbalanced
				// brackets.
				if(timeFrom >= 0) {
					query = query + "AND (DATE_MINUTES(t.trans_date)>=" + timeFrom.ToString() + " ";
				}
				if(timeTo <= 24 * 60 - 1) {
					query = query + "OR DATE_MINUTES(t.trans_date)<=" + timeTo.ToString() + ")";
				}
			}
			// Unless no-turnover articles are included, only article_type 1 rows are counted.
			if(!chkNoTurnover.Checked) {
				query += "AND a.article_type = 1 ";
			}
			// Because customers are joined on card_num in the WHERE clause, transactions whose
			// card number matches no customer contribute to no row.
			query += " GROUP BY c.code, c.description ";
			// c.code is the secondary sort so customers with equal totals keep a stable order
			// before trimming.
			switch(sortType) {
				case SortType.BestAmount:
					query += "ORDER BY amount_sold desc, c.code";
					break;
				case SortType.BestQuantity:
					query += "ORDER BY pieces_sold desc, c.code";
					break;
				case SortType.WorstAmount:
					query += "ORDER BY amount_sold, c.code";
					break;
				// Ascending order puts the lowest totals first, so a customer whose returns
				// outweigh purchases, giving a negative pieces_sold, heads the worst quantity
				// list.
				case SortType.WorstQuantity:
					query += "ORDER BY pieces_sold, c.code";
					break;
			}
			return query;
		}

		/// <summary>
		/// Writes the header labels and list titles of the main report from the current form state;
		/// PrepareReport calls it last, after the data is loaded, trimmed and the subreports
		/// translated.
		/// </summary>
		private void SetReportLayoutVariables(MainReport report) {
			if(ReportLogo != null) {
				report.xpbLogo.Image = ReportLogo;
			}
			report.xrlPrintedBy.Text = Trl.T("Printed by {0} {1}", Globals.Operator["code"].ToString(), Globals.Operator["description"].ToString());
			// GetCodesFromIDs receives the translated word "All" as its alternative text for each
			// selection list.
			String codes = GetCodesFromIDs("shops", clbShops.GetSelectedItemsIDs(), Trl.T("All"), true);
			report.xrlShops.Text = codes;
			codes = GetCodesFromIDs("tills", clbTills.GetSelectedItemsIDs(), Trl.T("All"), true);
			report.xrlTills.Text = codes;
			codes = GetCodesFromIDs("operators", clbOperators.GetSelectedItemsIDs(), Trl.T("All"), true);
			report.xrlOperators.Text = codes;
			report.xrlDateRange.Text = string.Format("{0} - {1}", edDateFrom.DateTime.ToString("d"), edDateTo.DateTime.ToString("d"));
			// Two labels are filled: xrlVisibilityCriteria shows the criteria the data was
			// filtered by, xrlVisibility the operator's own; they differ when another criteria was
			// picked in the combo.
			var visibilityCriteria = Globals.SelectRecord($"select code, description from visibility_criteria where id = {GetVisibilityCriteriaId()}");
			report.xrlVisibilityCriteria.Text = visibilityCriteria["code"] + " " + visibilityCriteria["description"];
			var visibilityOperator = Globals.SelectRecord("select * from visibility_criteria where id = " + Globals.Operator["visibility_criteria_id"]);
			report.xrlVisibility.Text = visibilityOperator["code"] + " " + visibilityOperator["description"];
			report.xrlTimeFrame.Text = string.Format("{0} - {1}", edTimeFrom.Time.ToString("t"), edTimeTo.Time.ToString("t"));
			// The list titles are set only when the subreport source is a CustomerReport; other
			// sources keep their own titles.
			CustomerReport customerReport = report.srBestAmount.ReportSource as CustomerReport;
			if(customerReport != null) {
				// The title repeats the typed count, e.g. "10 Best amount customers", even when
				// fewer customers matched and Reduce removed nothing.
				customerReport.xrListType.Text = Trl.T("{0} Best amount customers", txtBestAmount.Text);
			}
			customerReport = report.srBestQuantity.ReportSource as CustomerReport;
			if(customerReport != null) {
				customerReport.xrListType.Text = Trl.T("{0} Best quantity customers", txtBestQuantity.Text);
			}
			customerReport = report.srWorstAmount.ReportSource as CustomerReport;
			if(customerReport != null) {
				customerReport.xrListType.Text = Trl.T("{0} Worst amount customers", txtWorstAmount.Text);
			}
			customerReport = report.srWorstQuantity.ReportSource as CustomerReport;
			if(customerReport != null) {
				customerReport.xrListType.Text = Trl.T("{0} Worst quantity customers", txtWorstQuantity.Text);
			}
			// Every dataset is filled regardless of these boxes; an unchecked list is only hidden.
			report.srBestAmount.Visible = chkBestAmountReport.Checked;
			report.srBestQuantity.Visible = chkBestQuantiytReport.Checked;
			report.srWorstAmount.Visible = chkWorstAmountReport.Checked;
			report.srWorstQuantity.Visible = chkWorstQuantityReport.Checked;
			report.xrlIncludeNoTurnoverArticles.Text = Trl.T(chkNoTurnover.Checked ? "Yes" : "No");
			report.xrlPriceLevels.Text = GetCodesFromIDs("priceLevels", this.clbPricelevels.GetSelectedItemsIDs(), "All", true);
		}

		/// <summary>
		/// Trims the collection to at most size rows by removing from the tail, so the leading rows
		/// of the query order survive. A size of zero or more than Count leaves nothing or
		/// everything respectively.
		/// </summary>
		private static void Reduce(DataRowCollection coll, int size) {
			while(coll.Count > size) {
				// With 25 rows and size 10, RemoveAt(10) runs 15 times, each call shifting the
				// next row into index 10 until Count equals 10.
				coll.RemoveAt( size);
			}
		}

		private void btnStart_Click(object sender, EventArgs e) {
			XtraReport report;
			DataSet data;
			if(PrepareReport(out report, out data)) {
				ExecuteReport(report, data, true, null, true);
			}
		}

		protected override bool PrepareReport(out XtraReport report, out DataSet data) {
			// Separate datasets are needed because each list is trimmed to its own count and bound
			// to its own subreport.
			BestWorstCustomerDataSet bestAmountDataset=new BestWorstCustomerDataSet();
			BestWorstCustomerDataSet bestQuantityDataset=new BestWorstCustomerDataSet();
			BestWorstCustomerDataSet worstAmountDataset = new BestWorstCustomerDataSet();
			BestWorstCustomerDataSet worstQuantityDataset = new BestWorstCustomerDataSet();
			ReportQueries queries = new ReportQueries();
			// The four lists run the same query with different ORDER BY clauses, each into its own
			// dataset bound to one subreport.
			queries.Add(bestAmountDataset, "CustomerData", CreateCustomerQuery(SortType.BestAmount));
			queries.Add(bestQuantityDataset, "CustomerData", CreateCustomerQuery(SortType.BestQuantity));
			queries.Add(worstAmountDataset, "CustomerData", CreateCustomerQuery(SortType.WorstAmount));
			queries.Add(worstQuantityDataset, "CustomerData", CreateCustomerQuery(SortType.WorstQuantity));
			MainReport mainReport = new MainReport();
			report = mainReport;
			// data stays null because each dataset is attached directly to its subreport's
			// ReportSource rather than handed back to the caller.
			data = null;
			// The custom report state is loaded before the data sources are assigned so the
			// assignments below apply to the loaded subreports.
			cbCustomReports.LoadReportState(mainReport);
			mainReport.srBestAmount.ReportSource.DataSource = bestAmountDataset;
			mainReport.srBestQuantity.ReportSource.DataSource = bestQuantityDataset;
			mainReport.srWorstAmount.ReportSource.DataSource = worstAmountDataset;
			mainReport.srWorstQuantity.ReportSource.DataSource = worstQuantityDataset;
			// When the queries fail, false is returned and the report is not run.
			if(!SelectDataTables(queries)) {
				return false;
			}
			// Each query returns every matching customer, ordered best or worst first; only the
			// first N rows are kept afterwards, N being the count typed for that list.
			Reduce(bestAmountDataset.Tables[0].Rows, Convert.ToInt32(txtBestAmount.Text));
			Reduce(bestQuantityDataset.Tables[0].Rows, Convert.ToInt32(txtBestQuantity.Text));
			Reduce(worstAmountDataset.Tables[0].Rows, Convert.ToInt32(txtWorstAmount.Text));
			Reduce(worstQuantityDataset.Tables[0].Rows, Convert.ToInt32(txtWorstQuantity.Text));
			// Each subreport is translated into the chosen report language before
			// SetReportLayoutVariables writes its own label texts.
			Globals.TranslateForm(mainReport.srBestAmount.ReportSource, false, ReportLanguage);
			Globals.TranslateForm(mainReport.srBestQuantity.ReportSource, false, ReportLanguage);
			Globals.TranslateForm(mainReport.srWorstAmount.ReportSource, false, ReportLanguage);
			Globals.TranslateForm(mainReport.srWorstQuantity.ReportSource, false, ReportLanguage);
			SetReportLayoutVariables(mainReport);
			return true;
		}

		/// <summary>
		/// All four count boxes share this handler through their Validated events; for example "-3"
		/// or "" becomes "10", while "25" is kept.
		/// </summary>
		private void EditCountChanged(object sender, System.EventArgs e) {
			DbTextEdit editControl =(DbTextEdit)sender;
			// Counts that are empty, unparsable or not positive fall back to 10, so the
			// Convert.ToInt32 calls in PrepareReport receive a positive number once the field has
			// been validated.
			if(string.IsNullOrEmpty(editControl.Text) || SafeConvert.ToInt32(editControl.Text) <= 0) {
				editControl.Text = "10";
			}
		}
		
		private void cbVisibilityCriteria_EditValueChanged(object sender, EventArgs e) {
			// The macros are first switched to the chosen criteria so the four lists refill with
			// the items it allows, then switched back to the operator's own criteria so the rest
			// of the form keeps the operator's filtering.
			VisibilityAnalyser.RefreshVisibilityMacros(GetVisibilityCriteriaId().ToString(), Admin.ReadOnlyPricelevelIDs);
			clbOperators.FillListBox();
			clbShops.FillListBox();
			clbTills.FillListBox();
			clbPricelevels.FillListBox();
			VisibilityAnalyser.RefreshVisibilityMacros(Globals.Operator["visibility_criteria_id"].ToString(), Admin.ReadOnlyPricelevelIDs);
		}

		private void BestWorstCustomer_Shown(object sender, EventArgs e) {
			// Selecting the operator's criteria on Shown raises EditValueChanged, which refills
			// the filter lists under that criteria.
			cbVisibilityCriteria.DbValue = Convert.ToInt32(Globals.Operator["visibility_criteria_id"]);
		}

		
		/// <summary>
		/// The criteria picked in the combo wins; while it holds DBNull the operator's own
		/// visibility criteria id is used.
		/// </summary>
		private int GetVisibilityCriteriaId() {
			var id = SafeConvert.ToInt32(Globals.Operator["visibility_criteria_id"]);
			// Both sources go through SafeConvert.ToInt32, so the id placed into SQL in
			// SetReportLayoutVariables and passed to the macro refresh is an integer.
			if(cbVisibilityCriteria.DbValue != DBNull.Value)
				id = SafeConvert.ToInt32(cbVisibilityCriteria.DbValue);
			return id;
		}

		#region Scheduler

		/// <summary>
		/// The scheduler members pass straight through to the base form, so scheduled runs use the
		/// same PrepareReport as the Start button.
		/// </summary>
		string IScheduledReport.ReportName {
			get { return ReportName; }
			set { ReportName = value; }
		}

		/// <summary>
		/// The interface members are implemented explicitly, so they are reachable only through an
		/// IScheduledReport reference and not as members of the form type.
		/// </summary>
		string IScheduledReport.ReportParameters {
			get {
				return ReportParameters;
			}

			set {
				ReportParameters = value;
			}
		}

		/// <summary>
		/// Printing, mailing and saving delegate to the base form methods of the same names, which
		/// act on the report built by PrepareReport.
		/// </summary>
		void IScheduledReport.Print(string printer) {
			Print(printer);
		}

		void IScheduledReport.SendByMail(SmtpData smtp, List<string> mailRecipients) {
			SendByMail(smtp, mailRecipients);
		}

		void IScheduledReport.SendByMail(SmtpData smtp, List<string> mailRecipients, ReportExportFormat format) {
			SendByMail(smtp, mailRecipients, format);
		}

		void IScheduledReport.Save(string path, ReportExportFormat format) {
			Save(path, format);
		}

		#endregion

		/// <summary>
		/// Selects only the ORDER BY clause in CreateCustomerQuery; the columns and filters are
		/// identical for all four values.
		/// </summary>
		private enum SortType {
			BestAmount,
			BestQuantity,
			WorstAmount,
			WorstQuantity
		}
	}
}
