/*
 * Collects filter choices on a Windows Forms parameter form and produces a sales report of best
 * and worst selling articles, ranked separately by amount and by quantity. PrepareReport asks
 * CreateArticlesQuery for four SQL statements, one per SortType, and fills four ArticlesDataset
 * instances in a single SelectDataTables batch. It binds each dataset to one subreport of a
 * MainReport, with optional bar and pie charts, and then trims the tables and their chart copies
 * with Reduce. SetReportLayoutVariables runs last and writes the header labels from the same form
 * state. The Start button and the IScheduledReport members are the entry points, while the event
 * handlers keep the filter lists, count fields, unsold-articles option and Clear button consistent
 * with each other.
 */
using System;
using DevExpress.XtraReports.UI;
using QUAVORIX.Admin;
using QUAVORIX.Admin.Components;
using System.Data;
using System.Windows.Forms;
using QUAVORIX.Translation;
using QUAVORIX.DbHelper;
using DevExpress.Utils;
using DevExpress.XtraCharts;
using QUAVORIX.Utilities;
using System.Drawing;
using QUAVORIX.SharedData;
using System.Collections.Generic;
using QUAVORIX.SharedData.MailParameters;
using DevExpress.XtraEditors.Controls;

using XRControl = DevExpress.XtraReports.UI.XRControl;

namespace Report.BestWorstArticle
{
	/// <summary>
	/// Report about best worst articles
	/// </summary>
	public class BestWorstArticle : ReportParameterForm, IScheduledReport
	{
		#region Fields

		/// <summary>
		/// The two dates go through SqlHelper.ToChar into the bookkeeping_date BETWEEN test of both
		/// the sales query and the unsold subquery, and they are also printed as the report's date
		/// range.
		/// </summary>
		private DbDateEdit edDateFrom;
		private DbDateEdit edDateTo;
		private DbReportParameterSaver dbReportParameterSaver;
		private QUAVORIXLabelControl lblDateFrom;
		private QUAVORIXLabelControl lblDateTo;
		private QUAVORIXLabelControl lblParametersSet;
		private DevExpress.XtraEditors.GroupControl grpIncludedReports;
		private QUAVORIXLabelControl label1;
		private QUAVORIXLabelControl label2;
		private QUAVORIXLabelControl label3;
		private QUAVORIXLabelControl label4;
		private DevExpress.XtraEditors.GroupControl gbPricelevels;
		private DbCheckedListBox clbPricelevels;
		private DevExpress.XtraEditors.GroupControl gbShops;
		private DbCheckedListBox clbShops;
		private DevExpress.XtraEditors.GroupControl gbTills;
		private DbCheckedListBox clbTills;
		private DevExpress.XtraEditors.GroupControl gbOperators;
		private DbCheckedListBox clbOperators;
		private DevExpress.XtraEditors.GroupControl gbGroups;
		private DbCheckedListBox clbGroups;
		private QUAVORIXLabelControl lblTimeTo;
		private QUAVORIXLabelControl lblTimeFrom;
		private DbCheckEdit chkNoTurnover;
		/// <summary>
		/// Both time editors hold minutes after midnight. CreateArticlesQuery reads their DbValue
		/// as integers and compares them with DATE_MINUTES of the transaction date.
		/// </summary>
		private DbTimeEdit edTimeTo;
		private DbTimeEdit edTimeFrom;
		/// <summary>
		/// These four counts set how many rows each list keeps. PrepareReport parses their text
		/// with Convert.ToInt32, and the same text is copied verbatim into the list and chart
		/// titles.
		/// </summary>
		private DbTextEdit txtWorstQuantity;
		private DbTextEdit txtBestQuantity;
		private DbTextEdit txtWorstAmount;
		private DbTextEdit txtBestAmount;
		/// <summary>
		/// These four boxes only decide which subreports are visible; the matching query is built
		/// and run either way.
		/// </summary>
		private DbCheckEdit chkWorstAmountReport;
		private DbCheckEdit chkBestQuantiytReport;
		private DbCheckEdit chkBestAmountReport;
		private DbCheckEdit chkWorstQuantityReport;
		/// <summary>
		/// The selected criteria id feeds the shop macro of both query halves and the visibility
		/// label. GetVisibilityCriteriaId falls back to the operator's own criteria while this
		/// holds DBNull.
		/// </summary>
		protected DbSearchComboBox cbVisibilityCriteria;
		protected QUAVORIXLabelControl lblVisibilityCriteria;
		private DevExpress.XtraEditors.GroupControl groupBox1;
		/// <summary>
		/// The four radios share RadioGroupIndex 1. They choose which group column of articles,
		/// group_a_id to group_d_id, defines group_code in the query, which in turn drives the
		/// per-group trimming and the Group by label.
		/// </summary>
		private DbCheckEdit rbGroupA;
		private DbCheckEdit rbGroupB;
		private DbCheckEdit rbGroupC;
		private DbCheckEdit rbGroupD;
		/// <summary>
		/// When checked, Reduce trims each table per group_code and the subreports keep their group
		/// columns and band. When unchecked, trimming is overall and CheckGroupVisibility removes
		/// the group split.
		/// </summary>
		private DbCheckEdit chkBestWorstByGroup;
		/// <summary>
		/// There are eight chart options, a bar and a pie for each of the four lists. Each one
		/// shows its chart footer and binds the chart to the trimmed copy of that list's data.
		/// </summary>
		private DbCheckEdit chkWorstQuantityPieChart;
		private DbCheckEdit chkWorstAmountReportPieChart;
		private DbCheckEdit chkBestQuantiytPieChart;
		private DbCheckEdit chkWorstQuantityBarChart;
		private DbCheckEdit chkWorstAmountBarChart;
		private DbCheckEdit chkBestQuantiytBarChart;
		private DbCheckEdit chkBestAmountPieChart;
		private DbCheckEdit chkBestAmountBarChart;
		/// <summary>
		/// Affects only the two worst lists. cbCurrency_SelectedIndexChanged disables and clears it
		/// for any currency value other than 0.
		/// </summary>
		private DbCheckEdit chkIncludeArticlesNotSold;
		private DevExpress.XtraEditors.GroupControl sortControl1;
		/// <summary>
		/// The two sort radios share a radio group. Only rbSortByArticleDescription is read, so the
		/// code-first order applies whenever it is unchecked.
		/// </summary>
		private DbCheckEdit rbSortByArticleCode;
		private DbCheckEdit rbSortByArticleDescription;
		/// <summary>
		/// Starts disabled. EnableClearButton turns it on while any checked list has search text or
		/// a checked item.
		/// </summary>
		protected DevExpress.XtraEditors.SimpleButton btnClear;
		/// <summary>
		/// Disposed in Dispose only when it is not null.
		/// </summary>
		private readonly System.ComponentModel.IContainer components;

		#endregion

		#region Subclasses

		/// <summary>
		/// Defines the type of report
		/// </summary>
		private enum SortType
		{
			/// <summary>
			/// Ranks by amount_sold, highest first.
			/// </summary>
			BestAmount,

			/// <summary>
			/// Ranks by pieces_sold, highest first.
			/// </summary>
			BestQuantity,

			/// <summary>
			/// Ranks by amount_sold, lowest first. With the unsold option checked, articles without
			/// sales are added to this query.
			/// </summary>
			WorstAmount,

			/// <summary>
			/// Ranks by pieces_sold, lowest first, and also takes the unsold articles when that
			/// option is checked.
			/// </summary>
			WorstQuantity
		}

		#endregion

		#region Properties

		/// <summary>
		/// Type of the master report
		/// </summary>
		public override Type MasterReportType
		{
			// PrepareReport creates a MainReport directly, so this type and the one built there
			// must stay the same.
			get { return typeof(MainReport); }
		}

		#endregion
		
		#region IScheduledReport

		/// <summary>
		/// ReportName
		/// </summary>
		string IScheduledReport.ReportName
		{
			// The explicit interface members forward to the form's own properties and methods, so
			// scheduled runs and the interactive form share one implementation.
			get { return ReportName; }
			set { ReportName = value; }
		}

		/// <summary>
		/// ReportParameters
		/// </summary>
		string IScheduledReport.ReportParameters
		{
			// The saved parameter string reaches the scheduler through the form's
			// ReportParameters.
			get { return ReportParameters; }
			set { ReportParameters = value; }
		}

		/// <summary>
		/// Print
		/// </summary>
		/// <param name="printer">printer</param>
		void IScheduledReport.Print(string printer)
		{
			// Forwards the printer name unchanged.
			Print(printer);
		}

		/// <summary>
		/// Send mail
		/// </summary>
		/// <param name="mailRecipients">email addresses</param>
		void IScheduledReport.SendByMail(SmtpData smtp, List<string> mailRecipients)
		{
			// Forwards to the form's SendByMail without a format argument.
			SendByMail(smtp, mailRecipients);
		}

		/// <summary>
		/// Send mail
		/// </summary>
		/// <param name="mailRecipients">email addresses</param>
		/// <param name="format"></param>
		void IScheduledReport.SendByMail(SmtpData smtp, List<string> mailRecipients, ReportExportFormat format)
		{
			// Same as the overload above, but passes the export format through.
			SendByMail(smtp, mailRecipients, format);
		}

		/// <summary>
		/// Saves the report
		/// </summary>
		/// <param name="path">Path</param>
		/// <param name="format">Save format</param>
		void IScheduledReport.Save(string path, ReportExportFormat format)
		{
			// Forwards the target path and the export format unchanged.
			Save(path, format);
		}

		#endregion

		#region Constructors

		/// <summary>
		/// Constructor
		/// </summary>
		public BestWorstArticle()
		{
			// Builds the controls with their defaults. Each count starts at "10", all four list
			// boxes are checked, no-turnover articles are included, and Group A and sort by
			// article code are selected.
			InitializeComponent();
		}

		/// <summary>
		/// Dispose
		/// </summary>
		/// <param name="disposing">true if disposing</param>
		protected override void Dispose(bool disposing)
		{
			// Only the components container is disposed here; everything else is left to the base
			// class.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#endregion

		#region Windows Form Designer generated code

		/// <summary>
		/// Initialize the components
		/// </summary>
		void InitializeComponent()
		{
			edDateFrom = new DbDateEdit();
			edDateTo = new DbDateEdit();
			this.dbReportParameterSaver = new DbReportParameterSaver();
			this.lblDateFrom = new QUAVORIXLabelControl();
			this.lblDateTo = new QUAVORIXLabelControl();
			this.lblParametersSet = new QUAVORIXLabelControl();
			this.grpIncludedReports = new DevExpress.XtraEditors.GroupControl();
			this.chkWorstQuantityPieChart = new QUAVORIX.Admin.Components.DbCheckEdit();
			this.chkWorstAmountReportPieChart = new QUAVORIX.Admin.Components.DbCheckEdit();
			this.chkBestQuantiytPieChart = new QUAVORIX.Admin.Components.DbCheckEdit();
			this.chkWorstQuantityBarChart = new QUAVORIX.Admin.Components.DbCheckEdit();
			this.chkWorstAmountBarChart = new QUAVORIX.Admin.Components.DbCheckEdit();
			this.chkBestQuantiytBarChart = new QUAVORIX.Admin.Components.DbCheckEdit();
			this.chkBestAmountPieChart = new QUAVORIX.Admin.Components.DbCheckEdit();
			this.chkBestAmountBarChart = new QUAVORIX.Admin.Components.DbCheckEdit();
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
			this.gbGroups = new DevExpress.XtraEditors.GroupControl();
			this.clbGroups = new QUAVORIX.Admin.Components.DbCheckedListBox();
			this.lblTimeTo = new QUAVORIXLabelControl();
			this.lblTimeFrom = new QUAVORIXLabelControl();
			this.chkNoTurnover = new QUAVORIX.Admin.Components.DbCheckEdit();
			edTimeTo = new DbTimeEdit();
			edTimeFrom = new DbTimeEdit();
			this.cbVisibilityCriteria = new QUAVORIX.Admin.Components.DbSearchComboBox();
			this.lblVisibilityCriteria = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
			this.groupBox1 = new DevExpress.XtraEditors.GroupControl();
			this.rbGroupA = new QUAVORIX.Admin.Components.DbCheckEdit();
			this.rbGroupB = new QUAVORIX.Admin.Components.DbCheckEdit();
			this.rbGroupC = new QUAVORIX.Admin.Components.DbCheckEdit();
			this.rbGroupD = new QUAVORIX.Admin.Components.DbCheckEdit();
			this.chkBestWorstByGroup = new QUAVORIX.Admin.Components.DbCheckEdit();
			this.chkIncludeArticlesNotSold = new QUAVORIX.Admin.Components.DbCheckEdit();
			this.sortControl1 = new DevExpress.XtraEditors.GroupControl();
			this.rbSortByArticleCode = new QUAVORIX.Admin.Components.DbCheckEdit();
			this.rbSortByArticleDescription = new QUAVORIX.Admin.Components.DbCheckEdit();
			this.btnClear = new DevExpress.XtraEditors.SimpleButton();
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
			((System.ComponentModel.ISupportInitialize)(this.chkWorstQuantityPieChart.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chkWorstAmountReportPieChart.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chkBestQuantiytPieChart.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chkWorstQuantityBarChart.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chkWorstAmountBarChart.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chkBestQuantiytBarChart.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chkBestAmountPieChart.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chkBestAmountBarChart.Properties)).BeginInit();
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
			((System.ComponentModel.ISupportInitialize)(this.gbGroups)).BeginInit();
			this.gbGroups.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.clbGroups)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chkNoTurnover.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.edTimeTo.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.edTimeFrom.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cbVisibilityCriteria.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.groupBox1)).BeginInit();
			this.groupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.rbGroupA.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.rbGroupB.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.rbGroupC.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.rbGroupD.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chkBestWorstByGroup.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chkIncludeArticlesNotSold.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.sortControl1)).BeginInit();
			this.sortControl1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.rbSortByArticleCode.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.rbSortByArticleDescription.Properties)).BeginInit();
			this.SuspendLayout();
			// 
			// btnClose
			// 
			this.btnClose.Location = new System.Drawing.Point(667, 622);
			this.btnClose.Size = new System.Drawing.Size(96, 38);
			// 
			// btnStart
			// 
			this.btnStart.Location = new System.Drawing.Point(16, 622);
			this.btnStart.Size = new System.Drawing.Size(96, 38);
			this.btnStart.Click += new System.EventHandler(this.btnStart_Click);
			// 
			// lblTitle
			// 
			this.lblTitle.Appearance.Font = new System.Drawing.Font("Tahoma", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.lblTitle.Appearance.ForeColor = System.Drawing.Color.Firebrick;
			this.lblTitle.Appearance.Options.UseFont = true;
			this.lblTitle.Appearance.Options.UseForeColor = true;
			this.lblTitle.Appearance.Options.UseTextOptions = true;
			this.lblTitle.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.lblTitle.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.lblTitle.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			this.lblTitle.Size = new System.Drawing.Size(784, 37);
			this.lblTitle.Text = "Best / Worst Articles";
			// 
			// gcPageOrientation
			// 
			this.gcPageOrientation.Location = new System.Drawing.Point(309, 557);
			this.gcPageOrientation.Size = new System.Drawing.Size(245, 51);
            this.gcPageOrientation.Visible = true;
            // 
            // rdGroupPortrait
            // 
            this.rdGroupPortrait.Location = new System.Drawing.Point(157, 26);
			// 
			// rdGroupLandscape
			// 
			this.rdGroupLandscape.Location = new System.Drawing.Point(5, 26);
            // 
            // lCustomReports
            // 
            this.lCustomReports.Appearance.Options.UseTextOptions = true;
            this.lCustomReports.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.lCustomReports.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lCustomReports.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			this.lCustomReports.Location = new System.Drawing.Point(427, 101);
			this.lCustomReports.Size = new System.Drawing.Size(99, 20);
            this.lCustomReports.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lCustomReports.Visible = true;
            // 
            // cbCustomReports
            // 
			this.cbCustomReports.Location = new System.Drawing.Point(534, 101);
			this.cbCustomReports.Size = new System.Drawing.Size(232, 20);
            this.cbCustomReports.Visible = true;
            // 
            // cbReportLanguage
            // 
			this.cbReportLanguage.Location = new System.Drawing.Point(120, 127);
			this.cbReportLanguage.Size = new System.Drawing.Size(186, 20);
            // 
            // lblReportLanguage
            // 
            this.lblReportLanguage.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblReportLanguage.Appearance.Options.UseBackColor = true;
            this.lblReportLanguage.Appearance.Options.UseTextOptions = true;
            this.lblReportLanguage.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblReportLanguage.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblReportLanguage.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			this.lblReportLanguage.Location = new System.Drawing.Point(16, 126);
			this.lblReportLanguage.Size = new System.Drawing.Size(96, 20);
			// 
			// cbCurrency
			// 
			this.cbCurrency.Location = new System.Drawing.Point(534, 127);
			this.cbCurrency.Size = new System.Drawing.Size(232, 20);
			this.cbCurrency.TabIndex = 7;
			this.cbCurrency.SelectedIndexChanged += new System.EventHandler(this.cbCurrency_SelectedIndexChanged);
			// 
			// lblCurrency
			// 
            this.lblCurrency.Appearance.Options.UseTextOptions = true;
			this.lblCurrency.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.lblCurrency.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblCurrency.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			this.lblCurrency.Location = new System.Drawing.Point(430, 127);
			this.lblCurrency.Size = new System.Drawing.Size(96, 20);
            this.lblCurrency.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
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
            this.edDateFrom.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.DateTimeAdvancingCaret;
            this.edDateFrom.Properties.NullDate = "";
            this.edDateFrom.Size = new System.Drawing.Size(96, 20);
            this.edDateFrom.TabIndex = 0;
            // 
            // edDateTo
            // 
            this.edDateTo.DbController = null;
            this.edDateTo.DbFieldName = null;
            this.edDateTo.DbValue = new System.DateTime(2005, 7, 10, 0, 0, 0, 0);
            this.edDateTo.EditValue = new System.DateTime(2005, 7, 10, 0, 0, 0, 0);
            this.edDateTo.Location = new System.Drawing.Point(120, 75);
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
			this.dbReportParameterSaver.Location = new System.Drawing.Point(534, 45);
			this.dbReportParameterSaver.Name = "dbReportParameterSaver";
			this.dbReportParameterSaver.SelectedIndex = -1;
			this.dbReportParameterSaver.Size = new System.Drawing.Size(232, 20);
			this.dbReportParameterSaver.TabIndex = 2;
			// 
			// lblDateFrom
			// 
            this.lblDateFrom.Appearance.Options.UseTextOptions = true;
            this.lblDateFrom.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblDateFrom.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblDateFrom.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblDateFrom.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
			this.lblDateFrom.Location = new System.Drawing.Point(16, 42);
			this.lblDateFrom.Name = "lblDateFrom";
			this.lblDateFrom.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.lblDateFrom.Size = new System.Drawing.Size(96, 26);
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
            this.lblDateTo.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
			this.lblDateTo.Location = new System.Drawing.Point(16, 72);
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
			this.lblParametersSet.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.lblParametersSet.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblParametersSet.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblParametersSet.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
			this.lblParametersSet.Location = new System.Drawing.Point(430, 41);
			this.lblParametersSet.Name = "lblParametersSet";
			this.lblParametersSet.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.lblParametersSet.Size = new System.Drawing.Size(96, 29);
			this.lblParametersSet.TabIndex = 13;
			this.lblParametersSet.Text = "Parameters set";
            this.lblParametersSet.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // grpIncludedReports
            // 
			this.grpIncludedReports.Controls.Add(this.chkWorstQuantityPieChart);
			this.grpIncludedReports.Controls.Add(this.chkWorstAmountReportPieChart);
			this.grpIncludedReports.Controls.Add(this.chkBestQuantiytPieChart);
			this.grpIncludedReports.Controls.Add(this.chkWorstQuantityBarChart);
			this.grpIncludedReports.Controls.Add(this.chkWorstAmountBarChart);
			this.grpIncludedReports.Controls.Add(this.chkBestQuantiytBarChart);
			this.grpIncludedReports.Controls.Add(this.chkBestAmountPieChart);
			this.grpIncludedReports.Controls.Add(this.chkBestAmountBarChart);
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
            this.grpIncludedReports.Location = new System.Drawing.Point(16, 414);
            this.grpIncludedReports.Name = "grpIncludedReports";
			this.grpIncludedReports.Size = new System.Drawing.Size(747, 137);
            this.grpIncludedReports.TabIndex = 17;
            this.grpIncludedReports.Text = "Included reports";
            // 
			// chkWorstQuantityPieChart
			// 
			this.chkWorstQuantityPieChart.DbController = null;
			this.chkWorstQuantityPieChart.DbFieldName = null;
			this.chkWorstQuantityPieChart.Location = new System.Drawing.Point(546, 107);
			this.chkWorstQuantityPieChart.Name = "chkWorstQuantityPieChart";
			this.chkWorstQuantityPieChart.Properties.Caption = "Show pie chart  Worst quantity";
			this.chkWorstQuantityPieChart.Size = new System.Drawing.Size(196, 19);
			this.chkWorstQuantityPieChart.TabIndex = 19;
			// 
			// chkWorstAmountReportPieChart
			// 
			this.chkWorstAmountReportPieChart.DbController = null;
			this.chkWorstAmountReportPieChart.DbFieldName = null;
			this.chkWorstAmountReportPieChart.Location = new System.Drawing.Point(546, 82);
			this.chkWorstAmountReportPieChart.Name = "chkWorstAmountReportPieChart";
			this.chkWorstAmountReportPieChart.Properties.Caption = "Show pie chart  Worst amount";
			this.chkWorstAmountReportPieChart.Size = new System.Drawing.Size(196, 19);
			this.chkWorstAmountReportPieChart.TabIndex = 18;
			// 
			// chkBestQuantiytPieChart
			// 
			this.chkBestQuantiytPieChart.DbController = null;
			this.chkBestQuantiytPieChart.DbFieldName = null;
			this.chkBestQuantiytPieChart.Location = new System.Drawing.Point(546, 56);
			this.chkBestQuantiytPieChart.Name = "chkBestQuantiytPieChart";
			this.chkBestQuantiytPieChart.Properties.Caption = "Show pie chart Best quantity";
			this.chkBestQuantiytPieChart.Size = new System.Drawing.Size(196, 19);
			this.chkBestQuantiytPieChart.TabIndex = 17;
			// 
			// chkWorstQuantityBarChart
			// 
			this.chkWorstQuantityBarChart.DbController = null;
			this.chkWorstQuantityBarChart.DbFieldName = null;
			this.chkWorstQuantityBarChart.Location = new System.Drawing.Point(320, 107);
			this.chkWorstQuantityBarChart.Name = "chkWorstQuantityBarChart";
			this.chkWorstQuantityBarChart.Properties.Caption = "Show bar chart Worst quantity";
			this.chkWorstQuantityBarChart.Size = new System.Drawing.Size(199, 19);
			this.chkWorstQuantityBarChart.TabIndex = 15;
			// 
			// chkWorstAmountBarChart
			// 
			this.chkWorstAmountBarChart.DbController = null;
			this.chkWorstAmountBarChart.DbFieldName = null;
			this.chkWorstAmountBarChart.Location = new System.Drawing.Point(320, 82);
			this.chkWorstAmountBarChart.Name = "chkWorstAmountBarChart";
			this.chkWorstAmountBarChart.Properties.Caption = "Show bar chart Worst amount";
			this.chkWorstAmountBarChart.Size = new System.Drawing.Size(199, 19);
			this.chkWorstAmountBarChart.TabIndex = 14;
			// 
			// chkBestQuantiytBarChart
			// 
			this.chkBestQuantiytBarChart.DbController = null;
			this.chkBestQuantiytBarChart.DbFieldName = null;
			this.chkBestQuantiytBarChart.Location = new System.Drawing.Point(320, 56);
			this.chkBestQuantiytBarChart.Name = "chkBestQuantiytBarChart";
			this.chkBestQuantiytBarChart.Properties.Caption = "Show bar chart Best quantity";
			this.chkBestQuantiytBarChart.Size = new System.Drawing.Size(199, 19);
			this.chkBestQuantiytBarChart.TabIndex = 13;
			// 
			// chkBestAmountPieChart
			// 
			this.chkBestAmountPieChart.DbController = null;
			this.chkBestAmountPieChart.DbFieldName = null;
			this.chkBestAmountPieChart.Location = new System.Drawing.Point(546, 30);
			this.chkBestAmountPieChart.Name = "chkBestAmountPieChart";
			this.chkBestAmountPieChart.Properties.Caption = "Show pie chart Best amount";
			this.chkBestAmountPieChart.Size = new System.Drawing.Size(196, 19);
			this.chkBestAmountPieChart.TabIndex = 16;
			// 
			// chkBestAmountBarChart
			// 
			this.chkBestAmountBarChart.DbController = null;
			this.chkBestAmountBarChart.DbFieldName = null;
			this.chkBestAmountBarChart.Location = new System.Drawing.Point(320, 30);
			this.chkBestAmountBarChart.Name = "chkBestAmountBarChart";
			this.chkBestAmountBarChart.Properties.Caption = "Show bar chart Best amount";
			this.chkBestAmountBarChart.Size = new System.Drawing.Size(199, 19);
			this.chkBestAmountBarChart.TabIndex = 12;
			// 
			// chkWorstAmountReport
			// 
			this.chkWorstAmountReport.DbController = null;
			this.chkWorstAmountReport.DbFieldName = null;
			this.chkWorstAmountReport.DefaultValue = true;
			this.chkWorstAmountReport.EditValue = true;
			this.chkWorstAmountReport.Location = new System.Drawing.Point(16, 82);
			this.chkWorstAmountReport.Name = "chkWorstAmountReport";
			this.chkWorstAmountReport.Properties.Caption = "Worst amount articles";
			this.chkWorstAmountReport.Size = new System.Drawing.Size(168, 19);
			this.chkWorstAmountReport.TabIndex = 2;
			// 
			// chkBestQuantiytReport
			// 
			this.chkBestQuantiytReport.DbController = null;
			this.chkBestQuantiytReport.DbFieldName = null;
			this.chkBestQuantiytReport.DefaultValue = true;
			this.chkBestQuantiytReport.EditValue = true;
			this.chkBestQuantiytReport.Location = new System.Drawing.Point(16, 56);
			this.chkBestQuantiytReport.Name = "chkBestQuantiytReport";
			this.chkBestQuantiytReport.Properties.Caption = "Best quantity articles ";
			this.chkBestQuantiytReport.Size = new System.Drawing.Size(168, 19);
			this.chkBestQuantiytReport.TabIndex = 1;
			// 
			// chkBestAmountReport
			// 
			this.chkBestAmountReport.DbController = null;
			this.chkBestAmountReport.DbFieldName = null;
			this.chkBestAmountReport.DefaultValue = true;
			this.chkBestAmountReport.EditValue = true;
			this.chkBestAmountReport.Location = new System.Drawing.Point(16, 30);
			this.chkBestAmountReport.Name = "chkBestAmountReport";
			this.chkBestAmountReport.Properties.Caption = "Best amount articles ";
			this.chkBestAmountReport.Size = new System.Drawing.Size(168, 19);
			this.chkBestAmountReport.TabIndex = 0;
			// 
			// chkWorstQuantityReport
			// 
			this.chkWorstQuantityReport.DbController = null;
			this.chkWorstQuantityReport.DbFieldName = null;
			this.chkWorstQuantityReport.DefaultValue = true;
			this.chkWorstQuantityReport.EditValue = true;
			this.chkWorstQuantityReport.Location = new System.Drawing.Point(16, 107);
			this.chkWorstQuantityReport.Name = "chkWorstQuantityReport";
			this.chkWorstQuantityReport.Properties.Caption = "Worst quantity articles";
			this.chkWorstQuantityReport.Size = new System.Drawing.Size(168, 19);
			this.chkWorstQuantityReport.TabIndex = 3;
			// 
			// txtBestAmount
			// 
			this.txtBestAmount.DbController = null;
			this.txtBestAmount.DbFieldName = null;
			this.txtBestAmount.EditType = QUAVORIX.Admin.Components.TextEditEditTypes.Integer;
			this.txtBestAmount.EditValue = "10";
			this.txtBestAmount.Location = new System.Drawing.Point(248, 30);
			this.txtBestAmount.Name = "txtBestAmount";
			// 
			// txtBestAmount.Properties
			// 
			this.txtBestAmount.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.txtBestAmount.Properties.Appearance.Options.UseFont = true;
			this.txtBestAmount.Properties.Appearance.Options.UseTextOptions = true;
			this.txtBestAmount.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.txtBestAmount.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.txtBestAmount.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.txtBestAmount.Size = new System.Drawing.Size(48, 20);
			this.txtBestAmount.TabIndex = 8;
			this.txtBestAmount.Validated += new System.EventHandler(this.EditCountChanged);
			// 
			// txtWorstQuantity
			// 
			this.txtWorstQuantity.DbController = null;
			this.txtWorstQuantity.DbFieldName = null;
			this.txtWorstQuantity.EditType = QUAVORIX.Admin.Components.TextEditEditTypes.Integer;
			this.txtWorstQuantity.EditValue = "10";
			this.txtWorstQuantity.Location = new System.Drawing.Point(248, 107);
			this.txtWorstQuantity.Name = "txtWorstQuantity";
			// 
			// txtWorstQuantity.Properties
			// 
			this.txtWorstQuantity.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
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
			this.txtBestQuantity.Location = new System.Drawing.Point(248, 56);
			this.txtBestQuantity.Name = "txtBestQuantity";
			// 
			// txtBestQuantity.Properties
			// 
			this.txtBestQuantity.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.txtBestQuantity.Properties.Appearance.Options.UseFont = true;
			this.txtBestQuantity.Properties.Appearance.Options.UseTextOptions = true;
			this.txtBestQuantity.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.txtBestQuantity.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.txtBestQuantity.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.txtBestQuantity.Size = new System.Drawing.Size(48, 20);
			this.txtBestQuantity.TabIndex = 9;
			this.txtBestQuantity.Validated += new System.EventHandler(this.EditCountChanged);
			// 
			// label3
			// 
            this.label3.Appearance.Options.UseTextOptions = true;
            this.label3.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.label3.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.label3.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.label3.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
			this.label3.Location = new System.Drawing.Point(194, 104);
			this.label3.Name = "label3";
			this.label3.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.label3.Size = new System.Drawing.Size(48, 26);
			this.label3.TabIndex = 7;
			this.label3.Text = "count";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label4
			// 
            this.label4.Appearance.Options.UseTextOptions = true;
            this.label4.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.label4.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.label4.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.label4.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
			this.label4.Location = new System.Drawing.Point(194, 79);
			this.label4.Name = "label4";
			this.label4.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.label4.Size = new System.Drawing.Size(48, 26);
			this.label4.TabIndex = 6;
			this.label4.Text = "count";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label2
			// 
            this.label2.Appearance.Options.UseTextOptions = true;
            this.label2.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.label2.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.label2.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.label2.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
			this.label2.Location = new System.Drawing.Point(194, 53);
			this.label2.Name = "label2";
			this.label2.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.label2.Size = new System.Drawing.Size(48, 26);
			this.label2.TabIndex = 5;
			this.label2.Text = "count";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label1
			// 
            this.label1.Appearance.Options.UseTextOptions = true;
            this.label1.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.label1.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.label1.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.label1.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
			this.label1.Location = new System.Drawing.Point(194, 27);
			this.label1.Name = "label1";
			this.label1.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.label1.Size = new System.Drawing.Size(48, 26);
			this.label1.TabIndex = 4;
			this.label1.Text = "count";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// txtWorstAmount
			// 
			this.txtWorstAmount.DbController = null;
			this.txtWorstAmount.DbFieldName = null;
			this.txtWorstAmount.EditType = QUAVORIX.Admin.Components.TextEditEditTypes.Integer;
			this.txtWorstAmount.EditValue = "10";
			this.txtWorstAmount.Location = new System.Drawing.Point(248, 82);
			this.txtWorstAmount.Name = "txtWorstAmount";
			// 
			// txtWorstAmount.Properties
			// 
			this.txtWorstAmount.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.txtWorstAmount.Properties.Appearance.Options.UseFont = true;
			this.txtWorstAmount.Properties.Appearance.Options.UseTextOptions = true;
			this.txtWorstAmount.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.txtWorstAmount.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.txtWorstAmount.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.txtWorstAmount.Size = new System.Drawing.Size(48, 20);
			this.txtWorstAmount.TabIndex = 10;
			this.txtWorstAmount.Validated += new System.EventHandler(this.EditCountChanged);
			// 
            // gbPricelevels
            // 
			this.gbPricelevels.Controls.Add(this.clbPricelevels);
			this.gbPricelevels.Location = new System.Drawing.Point(324, 250);
            this.gbPricelevels.Name = "gbPricelevels";
			this.gbPricelevels.Size = new System.Drawing.Size(290, 77);
            this.gbPricelevels.TabIndex = 12;
            this.gbPricelevels.Text = "Pricelevels";
            // 
            // clbPricelevels
            // 
			this.clbPricelevels.CheckOnClick = true;
			this.clbPricelevels.Dock = System.Windows.Forms.DockStyle.Fill;
			this.clbPricelevels.ListFillSql = new string[] {
        "SELECT pl.id,",
        "CAST(pl.code AS VARCHAR(30))||\' \'||COALESCE(lol.description, lsl.description, pl.d" +
            "escription) ",
        "FROM pricelevels pl ",
        "LEFT JOIN lan_pricelevels lol ON (lol.field_name = \'DESCRIPTION\' AND lol.language" +
            "_id = !!CurrentLanguageID AND lol.parent_id = pl.id)",
        "LEFT JOIN lan_pricelevels lsl ON (lsl.field_name = \'DESCRIPTION\' AND lsl.language" +
            "_id = !!MainLanguageID AND lsl.parent_id = pl.id)",
        "WHERE 1=1",
        "ORDER BY pl.code"};
            this.clbPricelevels.Location = new System.Drawing.Point(2, 20);
            this.clbPricelevels.Name = "clbPricelevels";
            this.clbPricelevels.NullDescription = null;
            this.clbPricelevels.SearchMinNumChars = 0;
            this.clbPricelevels.SearchText = "";
            this.clbPricelevels.SelectedIndex = -1;
            this.clbPricelevels.ShowSearchEdit = true;
			this.clbPricelevels.Size = new System.Drawing.Size(286, 55);
            this.clbPricelevels.TabIndex = 0;
            // 
            // gbShops
            // 
            this.gbShops.Controls.Add(this.clbShops);
            this.gbShops.Location = new System.Drawing.Point(16, 153);
            this.gbShops.Name = "gbShops";
            this.gbShops.Size = new System.Drawing.Size(290, 97);
            this.gbShops.TabIndex = 8;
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
            this.clbShops.Size = new System.Drawing.Size(286, 75);
            this.clbShops.TabIndex = 0;
            // 
            // gbTills
            // 
            this.gbTills.Controls.Add(this.clbTills);
            this.gbTills.Location = new System.Drawing.Point(324, 153);
            this.gbTills.Name = "gbTills";
            this.gbTills.Size = new System.Drawing.Size(290, 97);
            this.gbTills.TabIndex = 9;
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
            this.clbTills.Size = new System.Drawing.Size(286, 75);
            this.clbTills.TabIndex = 0;
            // 
            // gbOperators
            // 
            this.gbOperators.Controls.Add(this.clbOperators);
            this.gbOperators.Location = new System.Drawing.Point(16, 250);
            this.gbOperators.Name = "gbOperators";
            this.gbOperators.Size = new System.Drawing.Size(290, 77);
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
            this.clbOperators.Location = new System.Drawing.Point(2, 20);
            this.clbOperators.Name = "clbOperators";
            this.clbOperators.NullDescription = null;
            this.clbOperators.SearchMinNumChars = 0;
            this.clbOperators.SearchText = "";
            this.clbOperators.SelectedIndex = -1;
            this.clbOperators.ShowSearchEdit = true;
            this.clbOperators.Size = new System.Drawing.Size(286, 55);
            this.clbOperators.TabIndex = 0;
            // 
            // gbGroups
            // 
			this.gbGroups.Controls.Add(this.clbGroups);
            this.gbGroups.Location = new System.Drawing.Point(16, 327);
            this.gbGroups.Name = "gbGroups";
			this.gbGroups.Size = new System.Drawing.Size(290, 78);
            this.gbGroups.TabIndex = 13;
            this.gbGroups.Text = "Article groups";
            // 
            // clbGroups
            // 
            this.clbGroups.AlphanumericSort = true;
            this.clbGroups.CheckOnClick = true;
            this.clbGroups.Dock = System.Windows.Forms.DockStyle.Fill;
            this.clbGroups.ListFillSql = new string[] {
        "SELECT g.id,CAST(g.code AS VARCHAR(30))||\' \'||COALESCE(lol.description, lsl.de" +
            "scription, g.description) ",
        "FROM groups g ",
        "LEFT JOIN lan_groups lol ON (lol.field_name = \'DESCRIPTION\' AND lol.language_id " +
            "= !!CurrentLanguageID AND lol.parent_id = g.id)",
        "LEFT JOIN lan_groups lsl ON (lsl.field_name = \'DESCRIPTION\' AND lsl.language_id =" +
            " !!MainLanguageID AND lsl.parent_id = g.id)",
        "WHERE 1=1"};
            this.clbGroups.Location = new System.Drawing.Point(2, 20);
            this.clbGroups.Name = "clbGroups";
            this.clbGroups.NullDescription = null;
            this.clbGroups.SearchMinNumChars = 0;
            this.clbGroups.SearchText = "";
            this.clbGroups.SelectedIndex = -1;
            this.clbGroups.ShowSearchEdit = true;
			this.clbGroups.Size = new System.Drawing.Size(286, 56);
            this.clbGroups.TabIndex = 0;
            // 
			// lblTimeTo
			// 
            this.lblTimeTo.Appearance.Options.UseTextOptions = true;
            this.lblTimeTo.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.lblTimeTo.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblTimeTo.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblTimeTo.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
			this.lblTimeTo.Location = new System.Drawing.Point(244, 72);
			this.lblTimeTo.Name = "lblTimeTo";
			this.lblTimeTo.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.lblTimeTo.Size = new System.Drawing.Size(72, 26);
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
            this.lblTimeFrom.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
			this.lblTimeFrom.Location = new System.Drawing.Point(244, 42);
			this.lblTimeFrom.Name = "lblTimeFrom";
			this.lblTimeFrom.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.lblTimeFrom.Size = new System.Drawing.Size(72, 26);
			this.lblTimeFrom.TabIndex = 7;
			this.lblTimeFrom.Text = "Time from";
            this.lblTimeFrom.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // chkNoTurnover
            // 
            this.chkNoTurnover.DbController = null;
            this.chkNoTurnover.DbFieldName = null;
            this.chkNoTurnover.DefaultValue = true;
            this.chkNoTurnover.EditValue = true;
            this.chkNoTurnover.Location = new System.Drawing.Point(324, 358);
            this.chkNoTurnover.Name = "chkNoTurnover";
            this.chkNoTurnover.Properties.Caption = "Include no turnover articles";
            this.chkNoTurnover.Size = new System.Drawing.Size(240, 19);
            this.chkNoTurnover.TabIndex = 65;
            // 
            // edTimeTo
            // 
            this.edTimeTo.DbController = null;
            this.edTimeTo.DbFieldName = null;
            this.edTimeTo.DbValue = 0;
            this.edTimeTo.DefaultValue = 1439;
            this.edTimeTo.EditValue = new System.DateTime(2005, 7, 10, 0, 0, 0, 0);
            this.edTimeTo.Location = new System.Drawing.Point(324, 75);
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
            this.edTimeFrom.Location = new System.Drawing.Point(324, 45);
            this.edTimeFrom.Name = "edTimeFrom";
            this.edTimeFrom.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.edTimeFrom.Properties.Mask.EditMask = "HH:mm";
            this.edTimeFrom.Size = new System.Drawing.Size(64, 20);
            this.edTimeFrom.TabIndex = 1;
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
            this.cbVisibilityCriteria.Location = new System.Drawing.Point(534, 75);
            this.cbVisibilityCriteria.Name = "cbVisibilityCriteria";
            this.cbVisibilityCriteria.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbVisibilityCriteria.SearchColumnNames = new string[] {
        "Code",
        "Description"};
            this.cbVisibilityCriteria.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            this.cbVisibilityCriteria.Size = new System.Drawing.Size(232, 20);
            this.cbVisibilityCriteria.TabIndex = 5;
            this.cbVisibilityCriteria.ToOpenFormName = null;
            this.cbVisibilityCriteria.EditValueChanged += new System.EventHandler(this.CbVisibilityCriteria_EditValueChanged);
            // 
            // lblVisibilityCriteria
            // 
            this.lblVisibilityCriteria.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblVisibilityCriteria.Appearance.Options.UseBackColor = true;
            this.lblVisibilityCriteria.Appearance.Options.UseTextOptions = true;
            this.lblVisibilityCriteria.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.lblVisibilityCriteria.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblVisibilityCriteria.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblVisibilityCriteria.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblVisibilityCriteria.Location = new System.Drawing.Point(430, 71);
            this.lblVisibilityCriteria.Name = "lblVisibilityCriteria";
            this.lblVisibilityCriteria.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblVisibilityCriteria.Size = new System.Drawing.Size(96, 29);
            this.lblVisibilityCriteria.TabIndex = 15;
            this.lblVisibilityCriteria.Text = "Visibility criteria";
            this.lblVisibilityCriteria.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.rbGroupA);
            this.groupBox1.Controls.Add(this.rbGroupB);
            this.groupBox1.Controls.Add(this.rbGroupC);
            this.groupBox1.Controls.Add(this.rbGroupD);
            this.groupBox1.Location = new System.Drawing.Point(628, 153);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(135, 171);
            this.groupBox1.TabIndex = 10;
            this.groupBox1.Text = "Group articles by";
            // 
            // rbGroupA
            // 
            this.rbGroupA.DbController = null;
            this.rbGroupA.DbFieldName = null;
            this.rbGroupA.DefaultValue = true;
            this.rbGroupA.EditValue = true;
            this.rbGroupA.Location = new System.Drawing.Point(8, 30);
            this.rbGroupA.Name = "rbGroupA";
            this.rbGroupA.Properties.Caption = "Group A";
            this.rbGroupA.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.rbGroupA.Properties.RadioGroupIndex = 1;
            this.rbGroupA.Size = new System.Drawing.Size(122, 19);
            this.rbGroupA.TabIndex = 0;
            // 
            // rbGroupB
            // 
            this.rbGroupB.DbController = null;
            this.rbGroupB.DbFieldName = null;
            this.rbGroupB.Location = new System.Drawing.Point(8, 60);
            this.rbGroupB.Name = "rbGroupB";
            this.rbGroupB.Properties.Caption = "Group B";
            this.rbGroupB.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.rbGroupB.Properties.RadioGroupIndex = 1;
            this.rbGroupB.Size = new System.Drawing.Size(122, 19);
            this.rbGroupB.TabIndex = 1;
            this.rbGroupB.TabStop = false;
            // 
            // rbGroupC
            // 
            this.rbGroupC.DbController = null;
            this.rbGroupC.DbFieldName = null;
            this.rbGroupC.Location = new System.Drawing.Point(8, 90);
            this.rbGroupC.Name = "rbGroupC";
            this.rbGroupC.Properties.Caption = "Group C";
            this.rbGroupC.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.rbGroupC.Properties.RadioGroupIndex = 1;
            this.rbGroupC.Size = new System.Drawing.Size(122, 19);
            this.rbGroupC.TabIndex = 2;
            this.rbGroupC.TabStop = false;
            // 
            // rbGroupD
            // 
            this.rbGroupD.DbController = null;
            this.rbGroupD.DbFieldName = null;
            this.rbGroupD.Location = new System.Drawing.Point(8, 120);
            this.rbGroupD.Name = "rbGroupD";
            this.rbGroupD.Properties.Caption = "Group D";
            this.rbGroupD.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.rbGroupD.Properties.RadioGroupIndex = 1;
            this.rbGroupD.Size = new System.Drawing.Size(122, 19);
            this.rbGroupD.TabIndex = 3;
            this.rbGroupD.TabStop = false;
            // 
            // chkBestWorstByGroup
            // 
            this.chkBestWorstByGroup.DbController = null;
            this.chkBestWorstByGroup.DbFieldName = null;
            this.chkBestWorstByGroup.Location = new System.Drawing.Point(324, 383);
            this.chkBestWorstByGroup.Name = "chkBestWorstByGroup";
            this.chkBestWorstByGroup.Properties.Caption = "Best/Worst articles of each group";
            this.chkBestWorstByGroup.Size = new System.Drawing.Size(240, 19);
            this.chkBestWorstByGroup.TabIndex = 16;
            // 
            // chkIncludeArticlesNotSold
            // 
            this.chkIncludeArticlesNotSold.DbController = null;
            this.chkIncludeArticlesNotSold.DbFieldName = null;
            this.chkIncludeArticlesNotSold.Location = new System.Drawing.Point(541, 358);
            this.chkIncludeArticlesNotSold.Name = "chkIncludeArticlesNotSold";
            this.chkIncludeArticlesNotSold.Properties.Caption = "Include articles not sold";
            this.chkIncludeArticlesNotSold.Size = new System.Drawing.Size(171, 19);
            this.chkIncludeArticlesNotSold.TabIndex = 15;
            // 
            // sortControl1
            // 
            this.sortControl1.Controls.Add(this.rbSortByArticleCode);
            this.sortControl1.Controls.Add(this.rbSortByArticleDescription);
            this.sortControl1.Location = new System.Drawing.Point(16, 557);
            this.sortControl1.Name = "sortControl1";
            this.sortControl1.Size = new System.Drawing.Size(287, 51);
            this.sortControl1.TabIndex = 18;
            this.sortControl1.Text = "Sort by";
            // 
            // rbSortByArticleCode
            // 
            this.rbSortByArticleCode.DbController = null;
            this.rbSortByArticleCode.DbFieldName = null;
            this.rbSortByArticleCode.DefaultValue = true;
            this.rbSortByArticleCode.EditValue = true;
            this.rbSortByArticleCode.Location = new System.Drawing.Point(15, 25);
            this.rbSortByArticleCode.Name = "rbSortByArticleCode";
            this.rbSortByArticleCode.Properties.Caption = "Article code";
            this.rbSortByArticleCode.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.rbSortByArticleCode.Properties.RadioGroupIndex = 1;
            this.rbSortByArticleCode.Size = new System.Drawing.Size(106, 19);
            this.rbSortByArticleCode.TabIndex = 0;
            // 
            // rbSortByArticleDescription
            // 
            this.rbSortByArticleDescription.DbController = null;
            this.rbSortByArticleDescription.DbFieldName = null;
            this.rbSortByArticleDescription.Location = new System.Drawing.Point(127, 25);
            this.rbSortByArticleDescription.Name = "rbSortByArticleDescription";
            this.rbSortByArticleDescription.Properties.Caption = "Article description";
            this.rbSortByArticleDescription.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.rbSortByArticleDescription.Properties.RadioGroupIndex = 1;
            this.rbSortByArticleDescription.Size = new System.Drawing.Size(116, 19);
            this.rbSortByArticleDescription.TabIndex = 1;
            this.rbSortByArticleDescription.TabStop = false;
            // 
            // btnClear
            // 
            this.btnClear.Anchor = (System.Windows.Forms.AnchorStyles.Bottom);
            this.btnClear.Enabled = false;
            this.btnClear.Location = new System.Drawing.Point(118, 622);
            this.btnClear.Name = "btnClear";
            this.btnClear.Size = new System.Drawing.Size(96, 38);
            this.btnClear.TabIndex = 54;
            this.btnClear.Text = "Clear all";
            // 
            // BestWorstArticle
            // 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
			this.ClientSize = new System.Drawing.Size(784, 670);
			this.Controls.Add(this.btnClear);
			this.Controls.Add(this.sortControl1);
            this.Controls.Add(this.chkIncludeArticlesNotSold);
            this.Controls.Add(this.chkBestWorstByGroup);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.cbVisibilityCriteria);
			this.Controls.Add(this.lblVisibilityCriteria);
			this.Controls.Add(this.gbPricelevels);
            this.Controls.Add(this.gbShops);
            this.Controls.Add(this.gbTills);
            this.Controls.Add(this.gbOperators);
            this.Controls.Add(this.gbGroups);
            this.Controls.Add(this.lblTimeFrom);
			this.Controls.Add(this.chkNoTurnover);
            this.Controls.Add(this.edTimeFrom);
            this.Controls.Add(this.lblParametersSet);
            this.Controls.Add(this.lblDateFrom);
            this.Controls.Add(this.dbReportParameterSaver);
            this.Controls.Add(this.edDateFrom);
            this.Controls.Add(this.grpIncludedReports);
            this.Controls.Add(this.lblTimeTo);
            this.Controls.Add(this.edTimeTo);
            this.Controls.Add(this.lblDateTo);
            this.Controls.Add(this.edDateTo);
            this.IsMultiLanguageEnabled = true;
            this.MenuText = "Best / Worst Article";
            this.Name = "BestWorstArticle";
            this.ReportName = "Best / Worst Article";
            this.RibbonButtonGroupName = "Other Reports";
            this.RibbonPageGroupName = "Sales";
            this.Text = "Best / Worst Articles";
            this.Shown += new System.EventHandler(this.BestWorstArticle_Shown);
            this.Controls.SetChildIndex(this.cbCustomReports, 0);
            this.Controls.SetChildIndex(this.lCustomReports, 0);
            this.Controls.SetChildIndex(this.gcPageOrientation, 0);
            this.Controls.SetChildIndex(this.edDateTo, 0);
            this.Controls.SetChildIndex(this.lblDateTo, 0);
            this.Controls.SetChildIndex(this.lblReportLanguage, 0);
            this.Controls.SetChildIndex(this.cbReportLanguage, 0);
            this.Controls.SetChildIndex(this.edTimeTo, 0);
            this.Controls.SetChildIndex(this.lblTimeTo, 0);
            this.Controls.SetChildIndex(this.cbCurrency, 0);
            this.Controls.SetChildIndex(this.lblCurrency, 0);
            this.Controls.SetChildIndex(this.grpIncludedReports, 0);
            this.Controls.SetChildIndex(this.edDateFrom, 0);
            this.Controls.SetChildIndex(this.dbReportParameterSaver, 0);
            this.Controls.SetChildIndex(this.lblDateFrom, 0);
            this.Controls.SetChildIndex(this.lblParametersSet, 0);
            this.Controls.SetChildIndex(this.edTimeFrom, 0);
            this.Controls.SetChildIndex(this.chkNoTurnover, 0);
            this.Controls.SetChildIndex(this.lblTimeFrom, 0);
            this.Controls.SetChildIndex(this.gbGroups, 0);
            this.Controls.SetChildIndex(this.gbOperators, 0);
            this.Controls.SetChildIndex(this.gbTills, 0);
            this.Controls.SetChildIndex(this.gbShops, 0);
            this.Controls.SetChildIndex(this.gbPricelevels, 0);
            this.Controls.SetChildIndex(this.lblVisibilityCriteria, 0);
            this.Controls.SetChildIndex(this.cbVisibilityCriteria, 0);
            this.Controls.SetChildIndex(this.groupBox1, 0);
            this.Controls.SetChildIndex(this.chkBestWorstByGroup, 0);
            this.Controls.SetChildIndex(this.btnStart, 0);
            this.Controls.SetChildIndex(this.btnClose, 0);
            this.Controls.SetChildIndex(this.lblTitle, 0);
            this.Controls.SetChildIndex(this.chkIncludeArticlesNotSold, 0);
            this.Controls.SetChildIndex(this.sortControl1, 0);
            this.Controls.SetChildIndex(this.btnClear, 0);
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
            ((System.ComponentModel.ISupportInitialize)(this.chkWorstQuantityPieChart.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkWorstAmountReportPieChart.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkBestQuantiytPieChart.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkWorstQuantityBarChart.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkWorstAmountBarChart.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkBestQuantiytBarChart.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkBestAmountPieChart.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkBestAmountBarChart.Properties)).EndInit();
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
            ((System.ComponentModel.ISupportInitialize)(this.gbGroups)).EndInit();
            this.gbGroups.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.clbGroups)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkNoTurnover.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edTimeTo.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edTimeFrom.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbVisibilityCriteria.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupBox1)).EndInit();
            this.groupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.rbGroupA.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rbGroupB.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rbGroupC.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rbGroupD.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkBestWorstByGroup.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkIncludeArticlesNotSold.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sortControl1)).EndInit();
            this.sortControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.rbSortByArticleCode.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rbSortByArticleDescription.Properties)).EndInit();
            this.ResumeLayout(false);

		}

		#endregion
		
		#region Events

		/// <summary>
		/// OnLoad
		/// </summary>
		/// <param name="e"></param>
		protected override void OnLoad(System.EventArgs e)
		{
			// Base loading runs first, before the dates and handlers below are set.
			base.OnLoad (e);
			// Both dates default to today when the form loads.
			edDateFrom.DbValue = DateTime.Now.Date;
			edDateTo.DbValue = DateTime.Now.Date;	
			// Hooks every list in CheckedListBoxes to EnableClearButton through SearchTextChanged
			// and ItemCheck.
			BindDbCheckedListEvent();
			// The shop, till and visibility controls are registered for the currency filter.
			RegisterCurrencyFilterControls(clbShops, clbTills, cbVisibilityCriteria);
		}

		/// <summary>
		/// Creates a query
		/// </summary>
		/// <returns>query</returns>
		private string CreateArticlesQuery(SortType sortType)
		{
			// This is the lowest id among the global price levels. Only the unsold-articles branch
			// uses it, to show a list price for articles that have no sales.
			int pricelevel_id = SafeConvert.ToInt32(Globals.SelectRecord("select min(id) pricelevel_id from pricelevels where global_pricelevel=1")["pricelevel_id"]);
			
			// Holds the single letter spliced into a.group_{2}_id, so it is always one of a, b, c
			// or d.
			string groupField;

			// Selects which of the four columns a.group_a_id to a.group_d_id joins the groups
			// table. Group D is used when no other radio is checked. The same choice is repeated
			// below, so the branches must stay in step.
			if (rbGroupA.Checked)
			{
				groupField = "a";
			}
			else if (rbGroupB.Checked)
			{
				groupField = "b";
			}
			else if (rbGroupC.Checked)
			{
				groupField = "c";
			}
			else
			{
				groupField = "d";
			}

			// Builds the sales part of the query. The €[...] expressions are passed to
			// ApplyChangeRatio together with the transaction alias t. {0} is the report language
			// and {1} the main language. Each text falls back from the report language to the main
			// language and then to the base column.
			string query = ApplyChangeRatio(string.Format(@"SELECT g.code group_code, COALESCE(lg1.description, lg2.description, g.description) group_description, 
												a.code article_code, COALESCE(la1.description, la2.description, a.description) article_description, 
												COALESCE(ln11.description, ln12.description, a.notes1) article_notes1, 
												COALESCE(ln21.description, ln22.description, a.notes2) article_notes2, 
												COALESCE(ln31.description, ln32.description, a.notes3) article_notes3, 
												SUM(€[ta.price]) amount_sold, 
												SUM(€[ta.price + COALESCE(ta.discount,0) + COALESCE(ta.promotion_discount,0)]) amount_net, 
												SUM(CASE WHEN mu.measure_unit_type=1 THEN ta.qty_weight ELSE SIGN(ta.qty_weight) END) pieces_sold, 
												SUM(CASE WHEN mu.measure_unit_type<>1 THEN ta.qty_weight ELSE NULL END) quantity_sold, 
												CASE WHEN SUM(ta.qty_weight)=0 THEN NULL ELSE ROUND(SUM(€[ta.price])/SUM(ta.qty_weight),2) END average_price, 
												SUM(€[COALESCE(ta.discount,0) + COALESCE(ta.promotion_discount,0)]) amount_discounted, 
												CASE WHEN SUM(ta.qty_weight)=0 THEN NULL ELSE ROUND(SUM(€[COALESCE(ta.discount,0) + COALESCE(ta.promotion_discount,0)])/SUM(ta.qty_weight),2) END average_discount, 
												SUM(€[COALESCE (ta.reference_price, ta.price)]) reference_price, 
												ROUND(CASE WHEN SUM(ta.price)=0 THEN NULL ELSE SUM(€[COALESCE(ta.reference_price,ta.price)])/SUM(€[ta.price]) END * 100,2) reference_price_percent, 
												0 price
												FROM trans_articles ta 
												INNER JOIN transactions t ON (ta.transaction_id = t.id) 
												INNER JOIN articles a ON (a.id = ta.article_id) 
												INNER JOIN shops ON (shops.id = t.shop_id) 
												LEFT JOIN lan_articles la1 ON (la1.parent_id = a.id AND la1.field_name = 'DESCRIPTION' AND la1.language_id = {0}) 
												LEFT JOIN lan_articles la2 ON (la2.parent_id = a.id AND la2.field_name = 'DESCRIPTION' AND la2.language_id = {1}) 
												LEFT JOIN lan_articles ln11 ON (ln11.parent_id = a.id AND ln11.field_name = 'NOTES1' AND ln11.language_id = {0})
												LEFT JOIN lan_articles ln12 ON (ln12.parent_id = a.id AND ln12.field_name = 'NOTES1' AND ln12.language_id = {1})
												LEFT JOIN lan_articles ln21 ON (ln21.parent_id = a.id AND ln21.field_name = 'NOTES2' AND ln21.language_id = {0}) 
												LEFT JOIN lan_articles ln22 ON (ln22.parent_id = a.id AND ln22.field_name = 'NOTES2' AND ln22.language_id = {1}) 
												LEFT JOIN lan_articles ln31 ON (ln31.parent_id = a.id AND ln31.field_name = 'NOTES3' AND ln31.language_id = {0}) 
												LEFT JOIN lan_articles ln32 ON (ln32.parent_id = a.id AND ln32.field_name = 'NOTES3' AND ln32.language_id = {1}) 
												LEFT JOIN transaction_causals tcau ON (tcau.id = t.transaction_causal_id) 
												LEFT JOIN groups g on g.id=a.group_{2}_id 
												LEFT JOIN lan_groups lg1 ON (lg1.parent_id = g.id AND lg1.field_name = 'DESCRIPTION' AND lg1.language_id = {0}) 
												LEFT JOIN lan_groups lg2 ON (lg2.parent_id = g.id AND lg2.field_name = 'DESCRIPTION' AND lg2.language_id = {1})
												INNER JOIN measure_units mu ON (a.measure_unit_id = mu.id)
												WHERE t.delete_operator_id IS NULL 
												AND ta.delete_operator_id IS NULL 
												AND ta.causal_operator_id IS NULL 
												AND COALESCE(tcau.in_statistics, 1) = 1 
												AND t.bookkeeping_date BETWEEN {3} AND {4}
												!!ShopsFilter ", Trl.LanguageCodeToHash(ReportLanguage), Globals.MainMultilanguageLanguageID, groupField, 
															   SqlHelper.ToChar(edDateFrom.DbValue), SqlHelper.ToChar(edDateTo.DbValue)), "t");
			// These filters are appended after the !!ShopsFilter macro. The unsold branch repeats
			// them, so both parts must always apply the same conditions.
			query += VisibilityAnalyser.GetShopIDMacroFromVisibility(GetVisibilityCriteriaId().ToString());
			// Each list adds a filter on its column from its checked IDs. The same five filters
			// are rebuilt inside the unsold subquery.
			query += SqlHelper.GetIdListSqlFilter("t.shop_id", clbShops.GetSelectedItemsIDs());
			query += SqlHelper.GetIdListSqlFilter("t.till_id", clbTills.GetSelectedItemsIDs());
			query += SqlHelper.GetIdListSqlFilter("t.operator_id", clbOperators.GetSelectedItemsIDs());
			// g is joined through the group column picked above, so checked article groups are
			// matched against that column. Switching the Group by radio changes which articles
			// pass this filter.
			query += SqlHelper.GetIdListSqlFilter("g.id", clbGroups.GetSelectedItemsIDs());			
			// This filters on the price level stored on the transaction, not on the article's
			// prices.
			query += SqlHelper.GetIdListSqlFilter("t.pricelevel_id", clbPricelevels.GetSelectedItemsIDs());
			// Keeps a separator before the time clause that follows.
			query += " ";
			
			// These minute values feed the time clause in both the main query and the NOT IN
			// subquery.
			int timeFrom = Convert.ToInt32(edTimeFrom.DbValue);
			int timeTo = Convert.ToInt32(edTimeTo.DbValue);

			if (timeTo > timeFrom)
			{
				// Times are minutes after midnight, 0 to 1439. When the end is later than the
				// start this is a plain range, e.g. 480 to 1020 keeps 08:00 through 17:00
				// inclusive.
				query += string.Format("AND (DATE_MINUTES(t.trans_date) >= {0} AND DATE_MINUTES(t.trans_date) <= {1}) ", timeFrom, timeTo);
			}
			else
			{
				// Otherwise the window wraps past midnight and is an OR of two ranges. For
				// example, from 1320 to 120 keeps 22:00 to 23:59 and 00:00 to 02:00. When start
				// equals end, both ranges together match every minute of the day.
				if(timeFrom >= 0)query += "AND (DATE_MINUTES(t.trans_date) >= " + timeFrom.ToString() + " ";
				if(timeTo <= 1439)query += "OR DATE_MINUTES(t.trans_date) <= " + timeTo.ToString() + ") ";
			}

			// When no-turnover articles are excluded, only article_type 1 is kept.
			if (!chkNoTurnover.Checked)
			{
				// The same article_type = 1 test is added again in the subquery and in the unsold
				// part, so all three must change together.
				query += "AND a.article_type = 1 ";
			}
		
			// The GROUP BY repeats the same COALESCE expressions as the select list. A text column
			// changed in one place must be changed in the other.
			query += "GROUP BY g.code, COALESCE(lg1.description, lg2.description, g.description), a.code, COALESCE(la1.description, la2.description, a.description), COALESCE(ln11.description, ln12.description, a.notes1), COALESCE(ln21.description, ln22.description, a.notes2), COALESCE(ln31.description, ln32.description, a.notes3) ";

			// Unsold articles are added only to the worst lists, where their zero amounts rank
			// first. UNION needs the same columns in the same order as the first SELECT. The sales
			// part fills price with 0, and this part fills it with SUM(p.price).
			if(chkIncludeArticlesNotSold.Checked)
			{
				// The best lists never take the UNION, so their rows come only from sales.
				if(sortType == SortType.WorstAmount || sortType == SortType.WorstQuantity)
				{
					// Plain UNION also removes exact duplicate rows from the combined result.
					query += "UNION ";
					// The measures in this half are constants. price sums p.price over the rows
					// joined to the global price level chosen at the top, so an article with more
					// than one price row at that level shows their sum.
					query += @" SELECT g.code group_code, COALESCE(lg1.description, lg2.description, g.description) group_description, 
								a.code article_code, COALESCE(la1.description, la2.description, a.description) article_description, 
								COALESCE(ln11.description, ln12.description, a.notes1) article_notes1, 
								COALESCE(ln21.description, ln22.description, a.notes2) article_notes2, 
								COALESCE(ln31.description, ln32.description, a.notes3) article_notes3, 
								0 amount_sold,0 amount_net, 
								0 pieces_sold, 0 quantity_sold,
								0 average_price, 0 amount_discounted, 
								0 average_discount,  0 reference_price, 0 
								reference_price_percent, 
								SUM(p.price) price 
							FROM articles a 
							LEFT JOIN groups g on g.id=a.group_";
					// This must match the group column chosen above, so that group_code means the
					// same thing in both halves.
					if(rbGroupA.Checked)
					{
						query +="a_id";
					}
					else if(rbGroupB.Checked)
					{
						query += "b_id";
					}
					else if(rbGroupC.Checked)
					{
						query += "c_id";
					}
					else
					{
						query += "d_id";
					}

					// The inner join on the global price level drops articles that have no price
					// at that level.
					query += string.Format(@" LEFT JOIN prices p on p.article_id = a.id 
											 JOIN pricelevels pl on (pl.id = p.pricelevel_id 
											 and pl.id={0}) ", pricelevel_id);
					// These are the same language joins as in the sales part, with the report
					// language as {0} and the main language as {1}, so the text columns fall back
					// in the same way.
					query += string.Format(@" LEFT JOIN lan_articles la1 
											 ON (la1.parent_id = a.id 
											 AND la1.field_name = 'DESCRIPTION' 
											 AND la1.language_id = {0}) 
											 LEFT JOIN lan_articles la2 
											 ON (la2.parent_id = a.id 
											 AND la2.field_name = 'DESCRIPTION' 
											 AND la2.language_id = {1}) 
											 LEFT JOIN lan_articles ln11 
											 ON (ln11.parent_id = a.id 
											 AND ln11.field_name = 'NOTES1' 
											 AND ln11.language_id = {0})
											 LEFT JOIN lan_articles ln12 
											 ON (ln12.parent_id = a.id 
											 AND ln12.field_name = 'NOTES1' 
											 AND ln12.language_id = {1})
											 LEFT JOIN lan_articles ln21 
											 ON (ln21.parent_id = a.id 
											 AND ln21.field_name = 'NOTES2' 
											 AND ln21.language_id = {0}) 
											 LEFT JOIN lan_articles ln22 
											 ON (ln22.parent_id = a.id 
											 AND ln22.field_name = 'NOTES2' 
											 AND ln22.language_id = {1}) 
											 LEFT JOIN lan_articles ln31 
											 ON (ln31.parent_id = a.id 
											 AND ln31.field_name = 'NOTES3' 
											 AND ln31.language_id = {0}) 
											 LEFT JOIN lan_articles ln32 
											 ON (ln32.parent_id = a.id 
											 AND ln32.field_name = 'NOTES3' 
											 AND ln32.language_id = {1}) ", Trl.LanguageCodeToHash(ReportLanguage), Globals.MainMultilanguageLanguageID);
					// Group descriptions use the same language pair as the sales part.
					query += string.Format(@" LEFT JOIN lan_groups lg1 
											 ON (lg1.parent_id = g.id 
											 AND lg1.field_name = 'DESCRIPTION' 
											 AND lg1.language_id = {0}) 
											 LEFT JOIN lan_groups lg2 
											 ON (lg2.parent_id = g.id 
											 AND lg2.field_name = 'DESCRIPTION' 
											 AND lg2.language_id = {1}) ", Trl.LanguageCodeToHash(ReportLanguage), Globals.MainMultilanguageLanguageID);
					// An article counts as unsold only when it has no line that passes the same
					// date, shop, till, operator, group, price level, time and type filters as the
					// sales part.
					query += @" WHERE a.id NOT IN 
							   (SELECT a.id FROM trans_articles ta, shops, 
							   transactions t LEFT JOIN transaction_causals tcau on tcau.id=t.TRANSACTION_CAUSAL_ID, 
							   articles a LEFT JOIN groups g on g.id=a.group_";
					// This is the same group column choice again, so the g.id filter inside the
					// subquery uses the same grouping.
					if(rbGroupA.Checked)
					{
						query +="a_id";
					}
					else if(rbGroupB.Checked)
					{
						query += "b_id";
					}
					else if(rbGroupC.Checked)
					{
						query += "c_id";
					}
					else
					{
						query += "d_id";
					}

					// Unlike the sales part, this subquery joins with commas and puts the shop and
					// transaction join conditions in WHERE. !!ShopsFilter follows directly after
					// shops.id = t.shop_id.
					query += " WHERE t.delete_operator_id IS NULL AND ta.causal_operator_id IS NULL AND COALESCE(tcau.in_statistics,1) = 1 AND t.bookkeeping_date BETWEEN " + SqlHelper.ToChar(edDateFrom.DbValue) + " AND " + SqlHelper.ToChar(edDateTo.DbValue) +
											"AND shops.id=t.shop_id !!ShopsFilter " + VisibilityAnalyser.GetShopIDMacroFromVisibility(GetVisibilityCriteriaId().ToString())
											+ SqlHelper.GetIdListSqlFilter("t.shop_id", clbShops.GetSelectedItemsIDs())
											+ SqlHelper.GetIdListSqlFilter("t.till_id", clbTills.GetSelectedItemsIDs())
											+ SqlHelper.GetIdListSqlFilter("t.operator_id", clbOperators.GetSelectedItemsIDs())
											+ SqlHelper.GetIdListSqlFilter("g.id", clbGroups.GetSelectedItemsIDs())
											+ SqlHelper.GetIdListSqlFilter("t.pricelevel_id", clbPricelevels.GetSelectedItemsIDs())
											+ " AND ta.transaction_id=t.id " 
											+ " AND ta.delete_operator_id IS NULL AND a.id=ta.article_id ";
					// Uses the same minute window as the sales part, so an article sold only
					// outside the window still counts as unsold.
					if (timeTo > timeFrom)
					{
						query += string.Format("AND (DATE_MINUTES(t.trans_date) >={0} AND DATE_MINUTES(t.trans_date) <={1}) ", timeFrom, timeTo);
					}
					else
					{
						if(timeFrom >= 0)query += "AND (DATE_MINUTES(t.trans_date)>=" + timeFrom.ToString() + " ";
						if(timeTo <= 1439)query += "OR DATE_MINUTES(t.trans_date)<=" + timeTo.ToString() + ")";
					}

					// Keeps the subquery's type filter in step with the sales part.
					if (!chkNoTurnover.Checked)
					{
						query += "AND a.article_type = 1 ";
					}
					// Lists each sold article id once for the NOT IN test.
					query += " GROUP BY a.id) ";
					// The unsold part keeps only articles of the selected groups and types.
					query += SqlHelper.GetIdListSqlFilter("g.id", clbGroups.GetSelectedItemsIDs()) + " ";
					// Applied to the outer unsold SELECT, after the NOT IN subquery has closed.
					if (!chkNoTurnover.Checked)
					{
						query += "AND a.article_type = 1 ";
					}
					// This grouping matches the select list of the unsold part, one row per
					// article and text combination.
					query += "GROUP BY g.code, COALESCE(lg1.description, lg2.description, g.description), a.code, COALESCE(la1.description, la2.description, a.description), COALESCE(ln11.description, ln12.description, a.notes1), COALESCE(ln21.description, ln22.description, a.notes2), COALESCE(ln31.description, ln32.description, a.notes3) ";
				}
			}

			// Tie break after the ranking value and the group: by code then description by
			// default, or the reverse when sorting by description.
			string orderBy = "article_code, article_description ";

			// Only the description radio is read. Any other state uses the code-first order.
			if(rbSortByArticleDescription.Checked)
			{
				orderBy = "article_description, article_code ";
			}

			// Rows come out ranked first and group_code only breaks ties. Reduce counts rows in
			// this order, so each group keeps its own top entries.
			switch (sortType)
			{

				case SortType.BestAmount:
					// Ranking uses amount_sold, the plain price sum, while the charts summarise
					// amount_net, which is price plus both discount columns.
					query += "ORDER BY amount_sold desc, group_code, " + orderBy;
					break;

				case SortType.BestQuantity:
					// pieces_sold adds qty_weight for unit type 1 and the SIGN of qty_weight
					// otherwise, so for other types a line with negative quantity counts as minus
					// one.
					query += "ORDER BY pieces_sold desc, group_code, " + orderBy;
					break;

				case SortType.WorstAmount:
					// With unsold articles included, many rows tie at 0. Those ties are ordered by
					// price, highest first.
					query += string.Format("ORDER BY amount_sold{0}, group_code, " + orderBy, chkIncludeArticlesNotSold.Checked && (sortType == SortType.WorstAmount || sortType == SortType.WorstQuantity) ? ", price desc" : "");
					break;

				case SortType.WorstQuantity:
					// Same pattern on pieces_sold. The checkbox inserts price desc directly after
					// the ranking column.
					query += string.Format("ORDER BY pieces_sold{0}, group_code, " + orderBy, chkIncludeArticlesNotSold.Checked && (sortType == SortType.WorstAmount || sortType == SortType.WorstQuantity) ? ", price desc" : "");
					break;
			}

			// Returned without running. PrepareReport queues it through ReportQueries.
			return query;
		}
		
		/// <summary>
		/// Sets all layout variables
		/// </summary>
		private void SetReportLayoutVariables(MainReport report)
		{
			// The logo is set only when one is configured. Otherwise the report keeps whatever
			// image it already has.
			if (ReportLogo != null)
			{
				report.xpbLogo.Image = ReportLogo;
			}

			// The printed-by line uses the logged-in operator's code and description, translated
			// into the report language.
			report.xrlPrintedBy.Text = Trl.TL("Printed by {0} {1}", ReportLanguage, new object[] {Globals.Operator["code"], Globals.Operator["description"]});
			// Each filter label is built by GetCodesFromIDs from the checked IDs of its list, with
			// the translated word All passed along.
			string shops = GetCodesFromIDs("shops", this.clbShops.GetSelectedItemsIDs(), Trl.TL("All", this.ReportLanguage), true);
			report.xrlShops.Text = shops;
			string tills = GetCodesFromIDs("tills", this.clbTills.GetSelectedItemsIDs(), Trl.TL("All", this.ReportLanguage), true);
			report.xrlTills.Text = tills;
			string operators = GetCodesFromIDs("operators", this.clbOperators.GetSelectedItemsIDs(), Trl.TL("All", this.ReportLanguage), true);
			report.xrlOperators.Text = operators;
			// ToString("d") formats with the current culture's short date, not with the report
			// language.
			report.xrlDateRange.Text = edDateFrom.DateTime.ToString("d") + " - " + edDateTo.DateTime.ToString("d");
			// Shows the criteria selected on the form, or the operator's own when none is chosen.
			QUAVORIX.SharedData.DbData.DbDataRecord visibilityCriteria = Globals.SelectRecord(string.Format("select code, description from visibility_criteria where id = {0}", GetVisibilityCriteriaId()));
			// Shows the criteria from GetVisibilityCriteriaId, the same one the queries were built
			// with.
			report.xrlVisibilityCriteria.Text = visibilityCriteria["code"] + " " + visibilityCriteria["description"];
			// This line shows the operator's own visibility criteria, not the one selected on the
			// form.
			QUAVORIX.SharedData.DbData.DbDataRecord visibility = Globals.SelectRecord("SELECT * FROM visibility_criteria WHERE id = " + Globals.Operator["visibility_criteria_id"]);
			report.xrlVisibility.Text = Trl.TL("Visibility: {0} {1}", ReportLanguage, new object[] { visibility["code"], visibility["description"] }); ;
			// Times print in short time format from the editors' Time values.
			report.xrlTimeFrame.Text = edTimeFrom.Time.ToString("t") + " - " + edTimeTo.Time.ToString("t");
			string groups = GetCodesFromIDs("groups", this.clbGroups.GetSelectedItemsIDs(), Trl.TL("All", this.ReportLanguage), true);
			report.xrlGroups.Text = groups;

			// Follows the same A, B, C, else D order as the query, so the label names the column
			// that was actually used.
			if (rbGroupA.Checked)
			{
				report.xrlGroupBy.Text = rbGroupA.Text;
			}
			else if (rbGroupB.Checked)
			{
				report.xrlGroupBy.Text = rbGroupB.Text;
			}
			else if (rbGroupC.Checked)
			{
				report.xrlGroupBy.Text = rbGroupC.Text;
			}
			else
			{
				report.xrlGroupBy.Text = rbGroupD.Text;
			}

			// The list titles reuse the raw count text, so a subreport shows the number typed even
			// when it has fewer rows.
			ArticlesReport subAmount = report.srBestAmount.ReportSource as ArticlesReport;
			// Each of the four lists repeats the same two steps: set the title text, then show or
			// hide its group columns.
			if (subAmount != null)
			{
				subAmount.xrListType.Text = Trl.TL("{0} Best amount articles", ReportLanguage, new object[] { txtBestAmount.Text });
				CheckGroupVisibility(subAmount, chkBestWorstByGroup.Checked);
			}

			ArticlesReport subBestQuantity = report.srBestQuantity.ReportSource as ArticlesReport;
			if (subBestQuantity != null)
			{
				subBestQuantity.xrListType.Text = Trl.TL("{0} Best quantity articles", ReportLanguage, new object[] { txtBestQuantity.Text });
				CheckGroupVisibility(subBestQuantity, chkBestWorstByGroup.Checked);
			}

			ArticlesReport subWorstAmount = report.srWorstAmount.ReportSource as ArticlesReport;
			if (subWorstAmount != null)
			{
				subWorstAmount.xrListType.Text = Trl.TL("{0} Worst amount articles", ReportLanguage, new object[] { txtWorstAmount.Text });
				CheckGroupVisibility(subWorstAmount, chkBestWorstByGroup.Checked);
			}

			ArticlesReport subWorstQuantity = report.srWorstQuantity.ReportSource as ArticlesReport;
			if (subWorstQuantity != null)
			{
				subWorstQuantity.xrListType.Text = Trl.TL("{0} Worst quantity articles", ReportLanguage, new object[] { txtWorstQuantity.Text });
				CheckGroupVisibility(subWorstQuantity, chkBestWorstByGroup.Checked);
			}

			// Subreports that are not checked stay hidden, but their queries still run in
			// PrepareReport.
			report.srBestAmount.Visible = chkBestAmountReport.Checked;
			report.srBestQuantity.Visible = chkBestQuantiytReport.Checked;
			report.srWorstAmount.Visible = chkWorstAmountReport.Checked;
			report.srWorstQuantity.Visible = chkWorstQuantityReport.Checked;
			// Yes or No goes through Trl.TL, so it appears in the report language.
			report.xrlBestWorstArticles.Text = Trl.TL(chkBestWorstByGroup.Checked ? "Yes" : "No", ReportLanguage);
			report.xrlIncludeNoTurnoverArticles.Text = Trl.TL(chkNoTurnover.Checked ? "Yes" : "No", ReportLanguage);
			// Price levels use the same label pattern, with the table name priceLevels.
			report.xrlPriceLevels.Text = GetCodesFromIDs("priceLevels", this.clbPricelevels.GetSelectedItemsIDs(), Trl.TL("All", this.ReportLanguage), true);
		}

		/// <summary>
		/// Checks if the group colums should be visible
		/// </summary>
		/// <param name="report">The report</param>
		/// <param name="groupVisible">Is visible?</param>
		private static void CheckGroupVisibility(ArticlesReport report, bool groupVisible)
		{
			// The three group controls are shown or hidden together in each subreport.
			report.xrlGroupTitle.Visible = groupVisible;
			report.xrlGroupCode.Visible = groupVisible;
			report.xrlGroupDescription.Visible = groupVisible;

			// Without group ranking, the group split is removed and the band's labels move up to
			// the group code row. The band then shrinks by that row's top plus its height. For
			// example, Top 20 and Height 18 remove 38.
			if (!groupVisible)
			{
				// Clearing GroupFields stops the band from breaking per group, so the list is no
				// longer split by group_code.
				report.groupHeaderBand2.GroupFields.Clear();

				foreach (XRControl xrlControl in report.groupHeaderBand2.Controls)
				{
					// xrlGroupCode and the other hidden group labels are skipped. xrlGroupCode's
					// Top therefore stays unchanged and serves as the anchor for both the move and
					// the shrink below.
					if (xrlControl is XRLabel && xrlControl.Visible)
					{
						xrlControl.Top = report.xrlGroupCode.Top;
					}
				}

				report.groupHeaderBand2.Height -= report.xrlGroupCode.Top + report.xrlGroupCode.Height;
			}
		}

		#endregion

		#region Methods
		
		/// <summary>
		/// Limits the amount of rows, by group or full reduce
		/// </summary>
		/// <param name="coll">Rows</param>
		/// <param name="size">Max amount</param>
		/// <param name="byGroup">Limit by group or full</param>
		private static void Reduce(DataRowCollection coll, int size, bool byGroup)
		{
			// Keeps the first size rows and drops the rest. A size of 0 empties the collection,
			// and a size at or above Count leaves it unchanged.
			if (!byGroup)
			{
				// Each pass removes the row at index size, and later rows shift down into its
				// place. With 12 rows and size 10, index 10 is removed twice and 10 rows remain. A
				// negative size would make RemoveAt throw.
				while (true)
				{
					if (coll.Count <= size)
					{
						break;
					}
					else
					{
						coll.RemoveAt(size);
					}
				}
			}
			else
			{
				// Keeps the first size rows of each group_code in the current row order. A null
				// group code is counted as one group under an empty key. Rows are gathered first
				// and removed afterwards, so the loop indexes stay valid.
				Dictionary<string, int> counter = new Dictionary<string, int>();
				List<DataRow> rowsToRemove = new List<DataRow>();

				// Rows arrive in ranking order, so groups interleave. With size 2 and group codes
				// X, Y, X, X, Y, X, the counts run 1, 1, 2, 3, 2, 4, and the fourth and sixth rows
				// are dropped.
				for (int idx = 0; idx < coll.Count; idx++)
				{					
					object group = coll[idx]["group_code"];
					string currentGroup;

					if (group is DBNull)
					{
						currentGroup = string.Empty;
					}
					else
					{
						// group_code is compared as text through Convert.ToString.
						currentGroup = Convert.ToString(group);
					}

					int count;

					if (counter.ContainsKey(currentGroup))
					{
						count = counter[currentGroup];
						count++;
					}
					else
					{
						count = 1;
					}

					counter[currentGroup] = count;

					// For example, with size 3 the fourth and later rows of a group are dropped,
					// while other groups keep their own three.
					if (count > size)
					{
						rowsToRemove.Add(coll[idx]);
					}
				}

				foreach (DataRow row in rowsToRemove)
				{
					// DataRowCollection.Remove takes the row out of its table, so the datasets
					// already bound in PrepareReport lose these rows too.
					coll.Remove(row);
				}
			}
		}

		#endregion

		#region DbControl events

		/// <summary>
		/// btnStart_Click
		/// </summary>
		private void btnStart_Click(object sender, System.EventArgs e)
		{
			// Both are filled by PrepareReport through its out parameters.
			DevExpress.XtraReports.UI.XtraReport report;
			DataSet data;
			// The report runs only when PrepareReport succeeds.
			if (PrepareReport(out report, out data))
			{
				// Nothing is shown when PrepareReport returns false, for example when
				// SelectDataTables fails.
				ExecuteReport(report, data, true, null, true);
			}
		}

		#endregion

		#region Report methods

		/// <summary>
		/// Prepares the report
		/// </summary>
		/// <param name="report">The prepared report</param>
		/// <param name="data">The prepared data</param>
		/// <returns>success</returns>
		protected override bool PrepareReport(out DevExpress.XtraReports.UI.XtraReport report, out DataSet data)
		{
			// Each of the four lists has its own query and dataset, filled in one batch by
			// SelectDataTables.
			ArticlesDataset amountDataSet = new ArticlesDataset();
			// worsfAmountDataSet and worsfQuantityDataSet receive the WorstAmount and
			// WorstQuantity queries.
			ArticlesDataset quantityDataSet = new ArticlesDataset();
			ArticlesDataset worsfAmountDataSet = new ArticlesDataset();
			ArticlesDataset worsfQuantityDataSet = new ArticlesDataset();

			ReportQueries q = new ReportQueries();
			// Each call reads the current form state, so the four statements share their filters
			// and differ only in the unsold part and the ORDER BY.
			q.Add(amountDataSet, "articles_data", CreateArticlesQuery(SortType.BestAmount));
			q.Add(quantityDataSet, "articles_data", CreateArticlesQuery(SortType.BestQuantity));
			q.Add(worsfAmountDataSet, "articles_data", CreateArticlesQuery(SortType.WorstAmount));
			q.Add(worsfQuantityDataSet, "articles_data", CreateArticlesQuery(SortType.WorstQuantity));

			MainReport resultReport = new MainReport();
			report = resultReport;

			cbCustomReports.LoadReportState(resultReport);

			RegisterCurrencyLabel(resultReport.xrlCurrencyLabel, true);

			// Data stays null because the subreports bind their own datasets.
			data = null;
			// On failure the out report is already set, but nothing has been bound to its
			// subreports yet.
			if (!SelectDataTables(q))
			{
				return false;
			}

			// The chart copies are taken after filling and before any Reduce. This lets charts and
			// tables be trimmed independently.
			ArticlesDataset amountModifiedDataSet = (ArticlesDataset) amountDataSet.Copy();
			// DataSet.Copy copies structure and rows, so trimming a copy does not change the table
			// data.
			ArticlesDataset quantityModifiedDataSet = (ArticlesDataset) quantityDataSet.Copy();
			ArticlesDataset worstAmountModifiedDataSet = (ArticlesDataset) worsfAmountDataSet.Copy();
			ArticlesDataset worstQuantityModifiedDataSet = (ArticlesDataset) worsfQuantityDataSet.Copy();

			#region Best Amount
			// A missing ArticlesReport source skips all setup for that list, and the subreport
			// keeps its null source.
			ArticlesReport subAmount = resultReport.srBestAmount.ReportSource as ArticlesReport;
			if (subAmount != null)
			{
				// The table is bound to the untrimmed dataset. Reduce trims that same object in
				// place further down, so the bound list still ends up trimmed.
				subAmount.DataSource = amountDataSet;
				ChartTitle title = new ChartTitle();
				// TranslateReport fills {0} with the raw count text.
				title.Text = TranslateReport("{0} Best amount articles", new object[] { txtBestAmount.Text });

				if (chkBestAmountBarChart.Checked)
				{
					subAmount.FooterBarChart.Visible = true;
					subAmount.chBarArticles.Visible = true;
					subAmount.chBarArticles.Titles.Clear();
					subAmount.chBarArticles.Titles.Add(title);
					// The best charts sort points descending by value and the worst charts
					// ascending, matching the order of the table.
					subAmount.chBarArticles.Series[0].SeriesPointsSorting = SortingMode.Descending;
					// Sorting keys on the first value of each point, the summed amount.
					subAmount.chBarArticles.Series[0].SeriesPointsSortingKey = SeriesPointKey.Value_1;
					// The bar and pie charts share one title object and read their totals from the
					// trimmed copy.
					subAmount.chBarArticles.Series[0].QualitativeSummaryOptions.SummaryFunction = "SUM([articles_data.amount_net])";
					subAmount.chBarArticles.DataSource = amountModifiedDataSet;
				}
				else
				{
					subAmount.FooterBarChart.Visible = false;
					subAmount.chBarArticles.Visible = false;
				}

				if (chkBestAmountPieChart.Checked)
				{
					subAmount.FooterPieChart.Visible = true;
					subAmount.chPieArticles.Visible = true;
					subAmount.chPieArticles.Titles.Clear();
					subAmount.chPieArticles.Titles.Add(title);
					subAmount.chPieArticles.Series[0].SeriesPointsSorting = SortingMode.Descending;
					subAmount.chPieArticles.Series[0].SeriesPointsSortingKey = SeriesPointKey.Value_1;
					subAmount.chPieArticles.Series[0].QualitativeSummaryOptions.SummaryFunction = "SUM([articles_data.amount_net])";
					// The pie reads the same copy as the bar, so both show the same articles, at
					// most 15.
					subAmount.chPieArticles.DataSource = amountModifiedDataSet;
				}
				else
				{
					subAmount.FooterPieChart.Visible = false;
					subAmount.chPieArticles.Visible = false;
				}
			}
			// The configured subreport is assigned back to its slot.
			resultReport.srBestAmount.ReportSource = subAmount;
            #endregion

            #region Best Quantity
			ArticlesReport subBestQuantity = resultReport.srBestQuantity.ReportSource as ArticlesReport;
			if (subBestQuantity != null)
			{
				// Best quantity repeats the best amount setup, with pieces_sold as the chart
				// summary.
				subBestQuantity.DataSource = quantityDataSet;
				ChartTitle title = new ChartTitle();
				title.Text = TranslateReport("{0} Best quantity articles", new object[] { txtBestQuantity.Text });

				if (chkBestQuantiytBarChart.Checked)
				{
					subBestQuantity.FooterBarChart.Visible = true;
					subBestQuantity.chBarArticles.Visible = true;
					subBestQuantity.chBarArticles.Titles.Clear();
					subBestQuantity.chBarArticles.Titles.Add(title);
					subBestQuantity.chBarArticles.Series[0].SeriesPointsSorting = SortingMode.Descending;
					subBestQuantity.chBarArticles.Series[0].SeriesPointsSortingKey = SeriesPointKey.Value_1;
					subBestQuantity.chBarArticles.Series[0].QualitativeSummaryOptions.SummaryFunction = "SUM([articles_data.pieces_sold])";
					subBestQuantity.chBarArticles.DataSource = quantityModifiedDataSet;
				}
				else
				{
					subBestQuantity.FooterBarChart.Visible = false;
					subBestQuantity.chBarArticles.Visible = false;
				}

				if (chkBestQuantiytPieChart.Checked)
				{
					subBestQuantity.FooterPieChart.Visible = true;
					subBestQuantity.chPieArticles.Visible = true;
					subBestQuantity.chPieArticles.Titles.Clear();
					subBestQuantity.chPieArticles.Titles.Add(title);
					subBestQuantity.chPieArticles.Series[0].SeriesPointsSorting = SortingMode.Descending;
					subBestQuantity.chPieArticles.Series[0].SeriesPointsSortingKey = SeriesPointKey.Value_1;
					subBestQuantity.chPieArticles.Series[0].QualitativeSummaryOptions.SummaryFunction = "SUM([articles_data.pieces_sold])";
					subBestQuantity.chPieArticles.DataSource = quantityModifiedDataSet;
				}
				else
				{
					subBestQuantity.FooterPieChart.Visible = false;
					subBestQuantity.chPieArticles.Visible = false;
				}
			}
			resultReport.srBestQuantity.ReportSource = subBestQuantity;
			#endregion

			#region Worst Amount
			ArticlesReport subWorstAmount = resultReport.srWorstAmount.ReportSource as ArticlesReport;
			if (subWorstAmount != null)
			{
				// The worst lists sort chart points ascending, the same direction as their ORDER
				// BY.
				subWorstAmount.DataSource = worsfAmountDataSet;
				ChartTitle title = new ChartTitle();
				title.Text = TranslateReport("{0} Worst amount articles", new object[] { txtWorstAmount.Text });

				if (chkWorstAmountBarChart.Checked)
				{
					subWorstAmount.FooterBarChart.Visible = true;
					subWorstAmount.chBarArticles.Visible = true;
					subWorstAmount.chBarArticles.Titles.Clear();
					subWorstAmount.chBarArticles.Titles.Add(title);
					subWorstAmount.chBarArticles.Series[0].SeriesPointsSorting = SortingMode.Ascending;
					subWorstAmount.chBarArticles.Series[0].SeriesPointsSortingKey = SeriesPointKey.Value_1;
					subWorstAmount.chBarArticles.Series[0].QualitativeSummaryOptions.SummaryFunction = "SUM([articles_data.amount_net])";
					subWorstAmount.chBarArticles.DataSource = worstAmountModifiedDataSet;
				}
				else
				{
					subWorstAmount.FooterBarChart.Visible = false;
					subWorstAmount.chBarArticles.Visible = false;
				}

				if (chkWorstAmountReportPieChart.Checked)
				{
					subWorstAmount.FooterPieChart.Visible = true;
					subWorstAmount.chPieArticles.Visible = true;
					subWorstAmount.chPieArticles.Titles.Clear();
					subWorstAmount.chPieArticles.Titles.Add(title);
					subWorstAmount.chPieArticles.Series[0].SeriesPointsSorting = SortingMode.Ascending;
					subWorstAmount.chPieArticles.Series[0].SeriesPointsSortingKey = SeriesPointKey.Value_1;
					subWorstAmount.chPieArticles.Series[0].QualitativeSummaryOptions.SummaryFunction = "SUM([articles_data.amount_net])";
					subWorstAmount.chPieArticles.DataSource = worstAmountModifiedDataSet;
				}
				else
				{
					subWorstAmount.FooterPieChart.Visible = false;
					subWorstAmount.chPieArticles.Visible = false;
				}
			}
			resultReport.srWorstAmount.ReportSource = subWorstAmount;
			#endregion

			#region Worst Quantity
			ArticlesReport subWorstQuantity = resultReport.srWorstQuantity.ReportSource as ArticlesReport;
			if (subWorstQuantity != null)
			{
				// Same setup as worst amount, but summarising pieces_sold.
				subWorstQuantity.DataSource = worsfQuantityDataSet;
				ChartTitle title = new ChartTitle();
				title.Text = TranslateReport("{0} Worst quantity articles", new object[] { txtWorstQuantity.Text});

				if (chkWorstQuantityBarChart.Checked)
				{
					subWorstQuantity.FooterBarChart.Visible = true;
					subWorstQuantity.chBarArticles.Visible = true;
					subWorstQuantity.chBarArticles.Titles.Clear();
                    subWorstQuantity.chBarArticles.Titles.Add(title);
					subWorstQuantity.chBarArticles.Series[0].SeriesPointsSorting = SortingMode.Ascending;
					subWorstQuantity.chBarArticles.Series[0].SeriesPointsSortingKey = SeriesPointKey.Value_1;
					subWorstQuantity.chBarArticles.Series[0].QualitativeSummaryOptions.SummaryFunction = "SUM([articles_data.pieces_sold])";
					subWorstQuantity.chBarArticles.DataSource = worstQuantityModifiedDataSet;
				}
				else
				{
					subWorstQuantity.FooterBarChart.Visible = false;
					subWorstQuantity.chBarArticles.Visible = false;
				}

				if (chkWorstQuantityPieChart.Checked)
				{
					subWorstQuantity.FooterPieChart.Visible = true;
					subWorstQuantity.chPieArticles.Visible = true;
					subWorstQuantity.chPieArticles.Titles.Clear();
					subWorstQuantity.chPieArticles.Titles.Add(title);
					subWorstQuantity.chPieArticles.Series[0].SeriesPointsSorting = SortingMode.Ascending;
					subWorstQuantity.chPieArticles.Series[0].SeriesPointsSortingKey = SeriesPointKey.Value_1;
					subWorstQuantity.chPieArticles.Series[0].QualitativeSummaryOptions.SummaryFunction = "SUM([articles_data.pieces_sold])";
					subWorstQuantity.chPieArticles.DataSource = worstQuantityModifiedDataSet;
				}
				else
				{
					subWorstQuantity.FooterPieChart.Visible = false;
					subWorstQuantity.chPieArticles.Visible = false;
				}
			}
			resultReport.srWorstQuantity.ReportSource = subWorstQuantity;
			#endregion

			// Charts are capped at 15 points and are always trimmed across all groups. For
			// example, a count of 40 charts 15 articles, and a count of 8 charts 8.
			if (Convert.ToInt32(txtBestAmount.Text) > 15)
			{
				// Reduce with byGroup false cuts across groups, ignoring group_code.
				Reduce(amountModifiedDataSet.Tables[0].Rows, 15, false);
			}
			else
			{
				// Convert.ToInt32 throws on text that is not numeric. EditCountChanged resets
				// empty or non-positive values to 10 only when the field is validated.
				Reduce(amountModifiedDataSet.Tables[0].Rows, Convert.ToInt32(txtBestAmount.Text), false);
			}

			if (Convert.ToInt32(txtBestQuantity.Text) > 15)
			{
				Reduce(quantityModifiedDataSet.Tables[0].Rows, 15, false);
			}
			else
			{
				Reduce(quantityModifiedDataSet.Tables[0].Rows, Convert.ToInt32(txtBestQuantity.Text), false);
			}

			if (Convert.ToInt32(txtWorstAmount.Text) > 15)
			{
				Reduce(worstAmountModifiedDataSet.Tables[0].Rows, 15, false);
			}
			else
			{
				Reduce(worstAmountModifiedDataSet.Tables[0].Rows, Convert.ToInt32(txtWorstAmount.Text), false);
			}

			if (Convert.ToInt32(txtWorstQuantity.Text) > 15)
			{
				Reduce(worstQuantityModifiedDataSet.Tables[0].Rows, 15, false);
			}
			else
			{
				Reduce(worstQuantityModifiedDataSet.Tables[0].Rows, Convert.ToInt32(txtWorstQuantity.Text), false);
			}

			{
				// The tables are trimmed last, either per group or overall depending on the group
				// option.
				Reduce(amountDataSet.Tables[0].Rows, Convert.ToInt32(txtBestAmount.Text), chkBestWorstByGroup.Checked);
				// In by-group mode each group keeps up to the count, so a table can hold more rows
				// than its chart, which was cut to at most 15 overall.
				Reduce(quantityDataSet.Tables[0].Rows, Convert.ToInt32(txtBestQuantity.Text), chkBestWorstByGroup.Checked);
				Reduce(worsfAmountDataSet.Tables[0].Rows, Convert.ToInt32(txtWorstAmount.Text), chkBestWorstByGroup.Checked);
				Reduce(worsfQuantityDataSet.Tables[0].Rows, Convert.ToInt32(txtWorstQuantity.Text), chkBestWorstByGroup.Checked);
			}

			// Layout labels are set after the data is bound and trimmed.
			SetReportLayoutVariables(resultReport);			

			// Reached only after all four lists are bound and trimmed; data stays null.
			return true;
		}

		#endregion

		#region Bottom panel events

		/// <summary>
		/// Bottom panel count events
		/// </summary>
		/// <param name="sender">sender</param>
		/// <param name="e">e</param>
		private void EditCountChanged(object sender, EventArgs e)
		{
			// The cast assumes a DbTextEdit sender, and only the four count fields wire this
			// handler through Validated.
			DbTextEdit edit = (DbTextEdit)sender;

			// An empty, zero or negative count falls back to 10, so Reduce never receives a size
			// below 1 from this editor.
			if (string.IsNullOrEmpty(edit.Text) || SafeConvert.ToInt32(edit.Text) <= 0)
			{
				// The value is written back as text, which PrepareReport later parses.
				edit.Text = "10";
			}
		}

		/// <summary>
		/// OnValueChanged
		/// </summary>
		/// <param name="sender"> sender</param>
		/// <param name="e"> e</param>
		private void CbVisibilityCriteria_EditValueChanged(object sender, EventArgs e)
		{
			// The visibility macros are switched to the selected criteria only while the lists
			// refill. They are then restored to the operator's own, so later queries see the
			// operator's macros.
			VisibilityAnalyser.RefreshVisibilityMacros(GetVisibilityCriteriaId().ToString(), Admin.ReadOnlyPricelevelIDs);
			// Each list refills with the switched macros, so the operators, shops, tills, groups
			// and price levels offered match the chosen criteria.
			clbOperators.FillListBox();
			clbShops.FillListBox();
			clbTills.FillListBox();
			clbGroups.FillListBox();
			clbPricelevels.FillListBox();
			// Restored only after all five lists have been filled.
			VisibilityAnalyser.RefreshVisibilityMacros(Globals.Operator["visibility_criteria_id"].ToString(), Admin.ReadOnlyPricelevelIDs);
		}

		/// <summary>
		/// BestWorstArticle_Shown
		/// </summary>
		/// <param name="sender">sender</param>
		/// <param name="e">e</param>
		private void BestWorstArticle_Shown(object sender, EventArgs e)
		{
			// Starts with the operator's own visibility criteria selected.
			this.cbVisibilityCriteria.DbValue = SafeConvert.ToInt32(Globals.Operator["visibility_criteria_id"]);
		}

		/// <summary>
		/// Handles the registration of the event
		/// </summary>
		private void BindDbCheckedListEvent()
		{
			// CheckedListBoxes comes from the base form, and every list it holds is hooked.
			foreach (DbCheckedListBox list in CheckedListBoxes)
			{
				list.SearchTextChanged += new EventHandler(SearchTextChanged);
				list.ItemCheck += new DevExpress.XtraEditors.Controls.ItemCheckEventHandler(ItemCheck);
			}
		}

		/// <summary>
		/// Gets the selected visibility id
		/// </summary>
		/// <returns>selected id</returns>
		private int GetVisibilityCriteriaId()
		{
			// Starts from the operator's own criteria.
			int visibilityCriteriaId = SafeConvert.ToInt32(Globals.Operator["visibility_criteria_id"]);

			// Falls back to the operator's criteria when nothing is selected.
			if (this.cbVisibilityCriteria.DbValue != DBNull.Value)
			{
				// A selected value replaces the default, converted with SafeConvert.
				visibilityCriteriaId = SafeConvert.ToInt32(this.cbVisibilityCriteria.DbValue);
			}

			return visibilityCriteriaId;
		}

		/// <summary>
		/// Event fired when the currency is changed
		/// </summary>
		/// <param name="sender">sender</param>
		/// <param name="e">Arguments</param>
		private void cbCurrency_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Articles not sold can only be included in the system currency. The box is also
			// unchecked when it is disabled, so a hidden choice cannot reach the query.
			chkIncludeArticlesNotSold.Enabled = SafeConvert.ToInt32(cbCurrency.EditValue) == 0;

			if (!chkIncludeArticlesNotSold.Enabled)
			{
				chkIncludeArticlesNotSold.Checked = false;
			}
		}

		/// <summary>
		/// Fired when item changed
		/// </summary>
		/// <param name="sender">Sender</param>
		/// <param name="e">Event</param>
		private void ItemCheck(object sender, DevExpress.XtraEditors.Controls.ItemCheckEventArgs e)
		{
			// Any check change re-evaluates the Clear button across all lists.
			EnableClearButton();
		}

		/// <summary>
		/// Fired when search changed
		/// </summary>
		/// <param name="sender">sender</param>
		/// <param name="e">event</param>
		private void SearchTextChanged(object sender, EventArgs e)
		{
			// Typing in a list's search box triggers the same check.
			EnableClearButton();
		}

		/// <summary>
		/// Checks if the clear button should be enabled 
		/// </summary>
		private void EnableClearButton()
		{
			// Stays false when CheckedListBoxes is empty.
			bool enabled = false;

			foreach (DbCheckedListBox list in CheckedListBoxes)
			{
				// The button is enabled as soon as any list has search text or a checked item, and
				// the loop stops at the first match.
				enabled = !string.IsNullOrEmpty(list.SearchText) || list.GetSelectedItemsIDs().Count > 0;

				if (enabled)
				{
					break;
				}
			}

			// Set on every call, so the button also turns off once all lists are cleared again.
			this.btnClear.Enabled = enabled;
		}

		#endregion

	}
}
