/*
 * Collects a date range and optional shop and till selections, then builds and runs an invoice
 * report from them. On load both dates default to today and every checked list is hooked so the
 * Clear button tracks whether any list has search text or checked items. Start calls
 * PrepareReport, which loads the chosen layout, fills three tables of an InvoicesDataSet, sorts
 * the two detail tables and writes the header labels. The two invoice queries share their filters
 * and split transactions by whether the till has an invoice counter. The IScheduledReport members
 * forward to the base form's members of the same names.
 */
#region using

using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraReports.UI;
using QUAVORIX.Admin.Components;
using DevExpress.XtraEditors;
using QUAVORIX.DbHelper;
using QUAVORIX.SharedData;

#endregion

namespace Report.Invoices 
{
	public class ReportInvoicesParametersForm : ReportParameterForm, IScheduledReport
	{
		#region Private variable declarations and initializations

		private QUAVORIXLabelControl lblDateTo;
		private QUAVORIXLabelControl lblDateFrom;
		/// <summary>
		/// InitializeComponent never assigns this, so it stays null and Dispose only reaches the
		/// base call.
		/// </summary>
		private IContainer components = null;
		private DbDateEdit edDateTo;
		private DbDateEdit edDateFrom;
		private GroupControl gbShops;
		private DbCheckedListBox clbShops;
		private GroupControl gbTills;
		private DbCheckedListBox clbTills;
		private QUAVORIXLabelControl lblParametersSet;
		private DbReportParameterSaver dbReportParameterSaver;
		private SimpleButton btnClear;
		#endregion

		/// <summary>
		/// Same report type that PrepareReport creates and fills.
		/// </summary>
		public override Type MasterReportType => typeof(InvoiceReport);

		// Constructor
		public ReportInvoicesParametersForm()
		{
			InitializeComponent();
		}

		private void ReportInvoicesParametersForm_Load(object sender, EventArgs e)
		{
			// Default both ends of the range to today, which replaces the fixed date set in the
			// designer.
			edDateFrom.DbValue = DateTime.Now.Date;
			edDateTo.DbValue = DateTime.Now.Date;
			// Hooked after the dates are set, so setting the dates does not go through these
			// handlers.
			BindDbCheckedListEvent();
			// Hides base-form controls that this report does not use.
			RemoveUnusedControls(0);
		}

		/// <summary>
		/// Run the report only when PrepareReport has filled both the report and its data.
		/// </summary>
		private void btnStart_Click(object sender, EventArgs e)
		{
			if (PrepareReport(out var report, out var data))
				ExecuteReport(report, data, true, null, true);
		}

		/// <summary>
		/// Returns false only when SelectDataTables fails; otherwise the report is laid out and
		/// true is returned.
		/// </summary>
		protected override bool PrepareReport(out XtraReport report, out DataSet data)
		{
			var dataSet = new InvoicesDataSet();
			var reportInvoice = new InvoiceReport();

			// Both out parameters are assigned before any early return, so even on false the
			// caller gets the new, unfilled objects.
			data = dataSet;
			report = reportInvoice;

			// Load the chosen custom layout before filling data and labels, so the values set
			// later are not overwritten by the stored state.
			cbCustomReports.LoadReportState(reportInvoice);

			var reportQueries = new ReportQueries();
			// Single-row table that gives the master report one record to bind to; the real rows
			// come from the two detail tables.
			reportQueries.Add(dataSet, "invoice", CreateDummyQuery());
			reportQueries.Add(dataSet, "invoices", CreateInvoiceQuery());
			reportQueries.Add(dataSet, "invoices_specific_counter", CreateInvoiceSpecificCounterQuery());

			// Stop when the selection fails, so no half-filled report is laid out or shown.
			if (!SelectDataTables(reportQueries))
			{
				return false;
			}

			// Rows are ordered here rather than in SQL, so the report's grouping by invoice
			// counter sees them in counter, shop, till order.
			SortDataTable(dataSet, "invoices", new[] { "invoice_counter_id", "shop_code", "till_code" });
			// The specific-counter table also sorts by fiscal_invoice right after the counter, so
			// invoices sharing one counter appear in number order across shops and tills.
			SortDataTable(dataSet, "invoices_specific_counter", new[] { "invoice_counter_id", "fiscal_invoice", "shop_code", "till_code" });

			SetReportLayoutVariables(reportInvoice);

			return true;
		}

		private static string CreateDummyQuery()
		{
			return "select 1 invoice from dual";
		}
		/// <summary>
		/// Only tills with no invoice counter (tl.invoice_counter_id is null) are selected here;
		/// tills with a counter come from CreateInvoiceSpecificCounterQuery, so each transaction
		/// lands in exactly one of the two tables.
		/// </summary>
		private string CreateInvoiceQuery()
		{
			// Dates go through SqlHelper.ToChar into a BETWEEN, so both ends are inclusive. The
			// GROUP BY lists every selected column and no aggregate, so it acts as a DISTINCT and
			// collapses repeated rows for the same transaction.
			return "SELECT s.code shop_code, s.description shop_description, tl.code till_code, tl.description till_description, "
			       + "tl.invoice_counter_id, t.trans_num, t.bookkeeping_date, t.fiscal_invoice "
			       + "FROM transactions t, shops s, tills tl "
			       + "WHERE t.delete_operator_id IS NULL "
			       + "AND t.bookkeeping_date BETWEEN " + SqlHelper.ToChar(edDateFrom.DbValue) + " AND " + SqlHelper.ToChar(edDateTo.DbValue)
			       + "AND fiscal_invoice is not null "
			       + SqlHelper.GetIdListSqlFilter("t.shop_id", clbShops.GetSelectedItemsIDs())
			       + SqlHelper.GetIdListSqlFilter("t.till_id", clbTills.GetSelectedItemsIDs())
			       + "AND tl.id = t.till_id AND s.id = t.shop_id AND tl.invoice_counter_id is null "
			       + "GROUP BY tl.invoice_counter_id, s.code, s.description, tl.code, tl.description, t.trans_num, t.bookkeeping_date, t.fiscal_invoice ";
		}

		/// <summary>
		/// Counterpart of CreateInvoiceQuery for tills that have an invoice counter. The LEFT JOIN
		/// keeps a row even when no shared_counters record matches, leaving the shared counter code
		/// and description null.
		/// </summary>
		private string CreateInvoiceSpecificCounterQuery()
		{
			// sc.code and sc.description are also in the GROUP BY because they are selected, and
			// with no aggregates the grouping again removes duplicate rows.
			return "SELECT s.code shop_code, s.description shop_description, tl.code till_code, tl.description till_description, "
			       + "tl.invoice_counter_id, sc.code shared_counter_code, sc.description shared_counter_description, t.trans_num, "
			       + "t.bookkeeping_date, t.fiscal_invoice "
			       + "FROM transactions t, shops s, tills tl "
			       + "LEFT JOIN shared_counters sc ON sc.id = tl.invoice_counter_id "
			       + "WHERE t.delete_operator_id IS NULL "
			       + "AND t.bookkeeping_date BETWEEN " + SqlHelper.ToChar(edDateFrom.DbValue) + " AND " + SqlHelper.ToChar(edDateTo.DbValue)
			       + "AND fiscal_invoice is not null "
			       + SqlHelper.GetIdListSqlFilter("t.shop_id", clbShops.GetSelectedItemsIDs())
			       + SqlHelper.GetIdListSqlFilter("t.till_id", clbTills.GetSelectedItemsIDs())
			       + "AND tl.id = t.till_id AND s.id = t.shop_id AND tl.invoice_counter_id is not null "
			       + "GROUP BY tl.invoice_counter_id, s.code, s.description, tl.code, tl.description, t.trans_num, "
			       + "t.bookkeeping_date, t.fiscal_invoice, sc.code, sc.description ";
		}

		private void SetReportLayoutVariables(InvoiceReport report)
		{
			// With no logo on the base form, the report keeps whatever image its own layout holds.
			if (ReportLogo != null)
			{
				report.xpbLogo.Image = ReportLogo;
			}
			// Operator code and description both come from Globals.Operator and fill the two
			// placeholders in the translated text.
			report.xrlPrintedBy.Text = TranslateReport("Printed by {0} {1}", Globals.Operator["code"].ToString(), Globals.Operator["description"].ToString());

			// With nothing checked, the label shows the translated "All", which matches the query,
			// where no filter is added for an empty selection.
			var shops = GetCodesFromIDs("shops", clbShops.GetSelectedItemsIDs(), TranslateReport("All"), true);
			// The codes come back comma-joined; a space is added after each comma so a long list
			// can wrap on the report.
			shops = shops.Replace(",", ", ");
			// For example, a returned "01,02,07" is shown as "01, 02, 07".
			report.xrlShops.Text = shops;
			var tills = GetCodesFromIDs("tills", clbTills.GetSelectedItemsIDs(), TranslateReport("All"), true);
			tills = tills.Replace(",", ", ");
			report.xrlTills.Text = tills;
			// Both dates use the "d" short-date pattern of the current culture, read from the
			// editors' DateTime values rather than DbValue.
			report.xrlDateRange.Text = $"{edDateFrom.DateTime.ToString("d")} - {edDateTo.DateTime.ToString("d")}";

			// Prints the operator's visibility criteria on the report, so a reader knows which
			// records the operator was allowed to see.
			var visibility = Globals.SelectRecord("SELECT * FROM visibility_criteria where id = " + Globals.Operator["visibility_criteria_id"]);
			// Code and description are joined with one space; the record is looked up by the
			// operator's visibility_criteria_id.
			report.xrlVisibility.Text = visibility["code"] + " " + visibility["description"];
		}

		/// <summary>
		/// Each call adds the handlers again; Load is the only caller shown.
		/// </summary>
		private void BindDbCheckedListEvent()
		{
			foreach (var dbCheckedListBox in CheckedListBoxes)
			{
				dbCheckedListBox.SearchTextChanged += SearchTextChanged;
				dbCheckedListBox.ItemCheck += ItemCheck;
			}
		}

		/// <summary>
		/// Any check change re-evaluates the Clear button over all lists, not just the sender.
		/// </summary>
		private void ItemCheck(object sender, DevExpress.XtraEditors.Controls.ItemCheckEventArgs e)
		{
			EnableClearButton();
		}

		/// <summary>
		/// Search text counts as well, so typing in an otherwise empty list enables Clear.
		/// </summary>
		private void SearchTextChanged(object sender, EventArgs e)
		{
			EnableClearButton();
		}

		/// <summary>
		/// Empties every list in CheckedListBoxes, shops and tills alike.
		/// </summary>
		private void btnClear_Click(object sender, EventArgs e)
		{
			foreach (var dbCheckedListBox in CheckedListBoxes)
			{
				dbCheckedListBox.Clear();
			}
		}

		/// <summary>
		/// For example, an unchecked shops list with search "ab" enables the button at once; if
		/// every list has no search text and nothing checked, the last pass leaves false and the
		/// button is disabled.
		/// </summary>
		private void EnableClearButton()
		{
			var enableButton = false;
			foreach (var dbCheckedListBox in CheckedListBoxes)
			{
				// One list with search text or a checked item is enough to enable the button, so
				// the loop stops at the first match.
				enableButton = !string.IsNullOrEmpty(dbCheckedListBox.SearchText) || dbCheckedListBox.GetSelectedItemsIDs().Count > 0;
				if (enableButton)
				{
					break;
				}
			}

			btnClear.Enabled = enableButton;
		}

		protected override void Dispose(bool disposing)
		{
			// Only managed disposal frees components; the base form always gets the call.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Places this form's controls next to the inherited ones and hooks Start, Clear and Load.
		/// The fixed dates set on the editors here are replaced in the Load handler. Clear starts
		/// disabled until a list changes.
		/// </summary>
		private void InitializeComponent()
		{
			this.lblDateTo = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
			this.lblDateFrom = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
			this.edDateTo = new QUAVORIX.Admin.Components.DbDateEdit();
			this.edDateFrom = new QUAVORIX.Admin.Components.DbDateEdit();
			this.gbShops = new DevExpress.XtraEditors.GroupControl();
			this.clbShops = new QUAVORIX.Admin.Components.DbCheckedListBox();
			this.gbTills = new DevExpress.XtraEditors.GroupControl();
			this.clbTills = new QUAVORIX.Admin.Components.DbCheckedListBox();
			this.lblParametersSet = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
			this.dbReportParameterSaver = new QUAVORIX.Admin.Components.DbReportParameterSaver();
			this.btnClear = new DevExpress.XtraEditors.SimpleButton();
			((System.ComponentModel.ISupportInitialize)(this.gcPageOrientation)).BeginInit();
			this.gcPageOrientation.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.rdGroupPortrait.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.rdGroupLandscape.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cbReportLanguage.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cbCurrency.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.edDateTo.Properties.CalendarTimeProperties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.edDateTo.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.edDateFrom.Properties.CalendarTimeProperties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.edDateFrom.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gbShops)).BeginInit();
			this.gbShops.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.clbShops)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gbTills)).BeginInit();
			this.gbTills.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.clbTills)).BeginInit();
			this.SuspendLayout();
			// 
			// btnClose
			// 
			this.btnClose.Location = new System.Drawing.Point(335, 541);
			// 
			// btnStart
			// 
			this.btnStart.Location = new System.Drawing.Point(19, 541);
			this.btnStart.Click += new System.EventHandler(this.btnStart_Click);
			// 
			// lblTitle
			// 
			this.lblTitle.Appearance.Font = new System.Drawing.Font("Tahoma", 18.0F);
			this.lblTitle.Appearance.ForeColor = System.Drawing.Color.Firebrick;
			this.lblTitle.Appearance.Options.UseFont = true;
			this.lblTitle.Appearance.Options.UseForeColor = true;
			this.lblTitle.Appearance.Options.UseTextOptions = true;
			this.lblTitle.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.lblTitle.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.lblTitle.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			this.lblTitle.Size = new System.Drawing.Size(450, 52);
			this.lblTitle.Text = "Report Invoices";
			// 
			// gcPageOrientation
			// 
			this.gcPageOrientation.Location = new System.Drawing.Point(96, 491);
			this.gcPageOrientation.Visible = true;
			// 
			// rdGroupPortrait
			// 
			this.rdGroupPortrait.EditValue = true;
			this.rdGroupPortrait.TabStop = true;
			// 
			// rdGroupLandscape
			// 
			this.rdGroupLandscape.EditValue = false;
			this.rdGroupLandscape.TabStop = false;
			// 
			// lCustomReports
			// 
			this.lCustomReports.Appearance.Options.UseTextOptions = true;
			this.lCustomReports.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.lCustomReports.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.lCustomReports.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			this.lCustomReports.Location = new System.Drawing.Point(19, 211);
			this.lCustomReports.Size = new System.Drawing.Size(126, 20);
			this.lCustomReports.Visible = true;
			// 
			// cbCustomReports
			// 
			this.cbCustomReports.Location = new System.Drawing.Point(151, 211);
			this.cbCustomReports.Size = new System.Drawing.Size(280, 20);
			this.cbCustomReports.Visible = true;
			// 
			// cbReportLanguage
			// 
			this.cbReportLanguage.Location = new System.Drawing.Point(151, 127);
			this.cbReportLanguage.Size = new System.Drawing.Size(280, 20);
			// 
			// lblReportLanguage
			// 
			this.lblReportLanguage.Appearance.BackColor = System.Drawing.Color.Transparent;
			this.lblReportLanguage.Appearance.Options.UseBackColor = true;
			this.lblReportLanguage.Appearance.Options.UseTextOptions = true;
			this.lblReportLanguage.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.lblReportLanguage.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.lblReportLanguage.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			this.lblReportLanguage.Location = new System.Drawing.Point(19, 131);
			// 
			// cbCurrency
			// 
			this.cbCurrency.Location = new System.Drawing.Point(151, 155);
			this.cbCurrency.Size = new System.Drawing.Size(280, 20);
			// 
			// lblCurrency
			// 
			this.lblCurrency.Appearance.Options.UseTextOptions = true;
			this.lblCurrency.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.lblCurrency.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
			this.lblCurrency.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			this.lblCurrency.Location = new System.Drawing.Point(19, 158);
			// 
			// lblDateTo
			// 
			this.lblDateTo.Appearance.Options.UseTextOptions = true;
			this.lblDateTo.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.lblDateTo.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.lblDateTo.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			this.lblDateTo.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
			this.lblDateTo.Location = new System.Drawing.Point(19, 92);
			this.lblDateTo.Name = "lblDateTo";
			this.lblDateTo.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.lblDateTo.Size = new System.Drawing.Size(125, 26);
			this.lblDateTo.TabIndex = 18;
			this.lblDateTo.Text = "Date to";
			this.lblDateTo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblDateFrom
			// 
			this.lblDateFrom.Appearance.Options.UseTextOptions = true;
			this.lblDateFrom.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.lblDateFrom.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.lblDateFrom.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			this.lblDateFrom.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
			this.lblDateFrom.Location = new System.Drawing.Point(19, 66);
			this.lblDateFrom.Name = "lblDateFrom";
			this.lblDateFrom.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.lblDateFrom.Size = new System.Drawing.Size(125, 26);
			this.lblDateFrom.TabIndex = 17;
			this.lblDateFrom.Text = "Date from";
			this.lblDateFrom.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// edDateTo
			// 
			this.edDateTo.DbController = null;
			this.edDateTo.DbFieldName = null;
			this.edDateTo.DbValue = new System.DateTime(2005, 7, 10, 0, 0, 0, 0);
			this.edDateTo.EditValue = new System.DateTime(2005, 7, 10, 0, 0, 0, 0);
			this.edDateTo.Location = new System.Drawing.Point(151, 92);
			this.edDateTo.Name = "edDateTo";
			this.edDateTo.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.edDateTo.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
			this.edDateTo.Properties.Mask.BeepOnError = true;
			this.edDateTo.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.DateTime;
			this.edDateTo.Properties.NullDate = "";
			this.edDateTo.Size = new System.Drawing.Size(96, 20);
			this.edDateTo.TabIndex = 16;
			// 
			// edDateFrom
			// 
			this.edDateFrom.DbController = null;
			this.edDateFrom.DbFieldName = null;
			this.edDateFrom.DbValue = new System.DateTime(2005, 7, 10, 0, 0, 0, 0);
			this.edDateFrom.EditValue = new System.DateTime(2005, 7, 10, 0, 0, 0, 0);
			this.edDateFrom.Location = new System.Drawing.Point(151, 66);
			this.edDateFrom.Name = "edDateFrom";
			this.edDateFrom.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.edDateFrom.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
			this.edDateFrom.Properties.Mask.BeepOnError = true;
			this.edDateFrom.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.DateTime;
			this.edDateFrom.Properties.NullDate = "";
			this.edDateFrom.Size = new System.Drawing.Size(96, 20);
			this.edDateFrom.TabIndex = 15;
			// 
			// gbShops
			// 
			this.gbShops.Controls.Add(this.clbShops);
			this.gbShops.Location = new System.Drawing.Point(19, 237);
			this.gbShops.Name = "gbShops";
			this.gbShops.Size = new System.Drawing.Size(412, 126);
			this.gbShops.TabIndex = 35;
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
			this.clbShops.Size = new System.Drawing.Size(408, 104);
			this.clbShops.TabIndex = 22;
			// 
			// gbTills
			// 
			this.gbTills.Controls.Add(this.clbTills);
			this.gbTills.Location = new System.Drawing.Point(19, 369);
			this.gbTills.Name = "gbTills";
			this.gbTills.Size = new System.Drawing.Size(412, 116);
			this.gbTills.TabIndex = 34;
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
			this.clbTills.Size = new System.Drawing.Size(408, 94);
			this.clbTills.TabIndex = 23;
			// 
			// lblParametersSet
			// 
			this.lblParametersSet.Appearance.Options.UseTextOptions = true;
			this.lblParametersSet.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.lblParametersSet.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.lblParametersSet.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			this.lblParametersSet.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
			this.lblParametersSet.Location = new System.Drawing.Point(19, 185);
			this.lblParametersSet.Name = "lblParametersSet";
			this.lblParametersSet.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.lblParametersSet.Size = new System.Drawing.Size(125, 26);
			this.lblParametersSet.TabIndex = 37;
			this.lblParametersSet.Text = "Parameters set";
			this.lblParametersSet.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// dbReportParameterSaver
			// 
			this.dbReportParameterSaver.Location = new System.Drawing.Point(151, 185);
			this.dbReportParameterSaver.Name = "dbReportParameterSaver";
			this.dbReportParameterSaver.SelectedIndex = -1;
			this.dbReportParameterSaver.Size = new System.Drawing.Size(280, 20);
			this.dbReportParameterSaver.TabIndex = 36;
			// 
			// btnClear
			// 
			this.btnClear.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.btnClear.Enabled = false;
			this.btnClear.Location = new System.Drawing.Point(121, 541);
			this.btnClear.Name = "btnClear";
			this.btnClear.Size = new System.Drawing.Size(96, 35);
			this.btnClear.TabIndex = 40;
			this.btnClear.Text = "Clear all";
			this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
			// 
			// ReportInvoicesParametersForm
			// 
			this.ClientSize = new System.Drawing.Size(450, 588);
			this.Controls.Add(this.btnClear);
			this.Controls.Add(this.lblParametersSet);
			this.Controls.Add(this.dbReportParameterSaver);
			this.Controls.Add(this.gbShops);
			this.Controls.Add(this.gbTills);
			this.Controls.Add(this.lblDateTo);
			this.Controls.Add(this.edDateTo);
			this.Controls.Add(this.edDateFrom);
			this.Controls.Add(this.lblDateFrom);
			this.IsMultiLanguageEnabled = true;
			this.MenuText = "Report Invoices";
			this.Name = "ReportInvoicesParametersForm";
			this.ReportName = "ReportInvoices";
			this.Text = "Report Invoices";
			this.Load += new System.EventHandler(this.ReportInvoicesParametersForm_Load);
			this.Controls.SetChildIndex(this.cbCustomReports, 0);
			this.Controls.SetChildIndex(this.lCustomReports, 0);
			this.Controls.SetChildIndex(this.lblDateFrom, 0);
			this.Controls.SetChildIndex(this.edDateFrom, 0);
			this.Controls.SetChildIndex(this.edDateTo, 0);
			this.Controls.SetChildIndex(this.gcPageOrientation, 0);
			this.Controls.SetChildIndex(this.cbCurrency, 0);
			this.Controls.SetChildIndex(this.lblCurrency, 0);
			this.Controls.SetChildIndex(this.lblReportLanguage, 0);
			this.Controls.SetChildIndex(this.cbReportLanguage, 0);
			this.Controls.SetChildIndex(this.lblDateTo, 0);
			this.Controls.SetChildIndex(this.btnStart, 0);
			this.Controls.SetChildIndex(this.btnClose, 0);
			this.Controls.SetChildIndex(this.lblTitle, 0);
			this.Controls.SetChildIndex(this.gbTills, 0);
			this.Controls.SetChildIndex(this.gbShops, 0);
			this.Controls.SetChildIndex(this.dbReportParameterSaver, 0);
			this.Controls.SetChildIndex(this.lblParametersSet, 0);
			this.Controls.SetChildIndex(this.btnClear, 0);
			((System.ComponentModel.ISupportInitialize)(this.gcPageOrientation)).EndInit();
			this.gcPageOrientation.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.rdGroupPortrait.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.rdGroupLandscape.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cbReportLanguage.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cbCurrency.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.edDateTo.Properties.CalendarTimeProperties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.edDateTo.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.edDateFrom.Properties.CalendarTimeProperties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.edDateFrom.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gbShops)).EndInit();
			this.gbShops.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.clbShops)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gbTills)).EndInit();
			this.gbTills.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.clbTills)).EndInit();
			this.ResumeLayout(false);
		}

		#region IScheduledReport implementation
		/// <summary>
		/// The scheduler members pass straight to the base form, so a scheduled run uses the same
		/// name and stored parameters as an interactive one.
		/// </summary>
		string IScheduledReport.ReportName
		{
			get
			{
				// Reads and writes the base form's ReportName, which the designer sets to
				// "ReportInvoices".
				return ReportName;
			}
			set
			{
				ReportName = value;
			}
		}

		string IScheduledReport.ReportParameters
		{
			get
			{
				// Forwards to the base form's ReportParameters.
				return ReportParameters;
			}
			set
			{
				ReportParameters = value;
			}
		}

		void IScheduledReport.Print(string printer)
		{
			// Forwards the printer name to the base form's Print.
			Print(printer);
		}

		void IScheduledReport.SendByMail(QUAVORIX.SharedData.MailParameters.SmtpData smtp, System.Collections.Generic.List<string> mailRecipients)
		{
			// Same as the overload below without a format argument, so the base form decides the
			// export format.
			SendByMail(smtp, mailRecipients);
		}

		void IScheduledReport.SendByMail(QUAVORIX.SharedData.MailParameters.SmtpData smtp, System.Collections.Generic.List<string> mailRecipients, ReportExportFormat format)
		{
			// Forwards the SMTP data, recipients and format unchanged.
			SendByMail(smtp, mailRecipients, format);
		}

		void IScheduledReport.Save(string path, ReportExportFormat format)
		{
			// Forwards path and format to the base form's Save.
			Save(path, format);
		}
		#endregion
	}
}
