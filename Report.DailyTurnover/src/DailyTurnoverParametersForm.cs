/*
 * Collects the date range, visibility criterion and shop choices for the daily turnover report,
 * then builds the report's data and layout. The constructor registers the admin shop macro before
 * the designer builds the shop list. Load registers the filter controls, and Shown sets the
 * visibility combo, whose change handler refills the shop list under the chosen criterion. On
 * start, PrepareReport runs one grouped query of per-shop daily totals and
 * ComputeAdditionalInformation inserts zero rows for each shop and day without transactions. The
 * rows are then sorted by shop and date before the header labels are filled, and the scheduling
 * interface members forward to the base form.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Text;
using QUAVORIX.Admin;
using QUAVORIX.Admin.Components;
using QUAVORIX.DbHelper;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;
using QUAVORIX.Core.Debug;
using System.Collections.Generic;
using QUAVORIX.SharedData.DbData;
using System.Linq;
using QUAVORIX.SharedData.MailParameters;

namespace Report.DailyTurnover
{
	public class DailyTurnoverParametersForm : ReportParameterForm, IScheduledReport
	{
		#region - Overrided Properties -

		/// <summary>
		/// Gives the base form the report type, and PrepareReport creates an instance of this same
		/// type.
		/// </summary>
		public override Type MasterReportType
		{
			get
			{
				return typeof(DailyTurnoverReport);
			}
		}

		#endregion

		#region - Private Fields -

		private DevExpress.XtraEditors.GroupControl gbShops;
		/// <summary>
		/// The checked shop IDs narrow the turnover query, the shop list used for zero rows and the
		/// shops label in the report header.
		/// </summary>
		private DbCheckedListBox clbShops;
		private QUAVORIXLabelControl lblParametersSet;
		private DbReportParameterSaver dbReportParameterSaver;

		#endregion

		#region - Constructors -

		public DailyTurnoverParametersForm()
		{
			if (QUAVORIX.Admin.Admin.GetAssociatedShop() != null)
			{
				// The macro has to be registered before InitializeComponent builds clbShops, whose
				// fill SQL expands !!AdminShopFilter. When no shop is associated the macro is
				// never added here.
				SqlParser.AddMacro("AdminShopFilter", "AND shops.id = " + QUAVORIX.Admin.Admin.GetAssociatedShop().ID.ToString());
			}
			InitializeComponent();

			// Defaults to the first day of the current month up to today. This overrides the fixed
			// dates set in the designer code.
			edDateFrom.DbValue = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
			edDateTo.DbValue = DateTime.Now.Date;
		}

		#endregion

		#region - Protected Methods Overrides -

		protected void DailyTurnoverParametersForm_Load(object sender, EventArgs e)
		{
			// The middle argument is null, so only the shop list and the visibility combo are
			// handed to the base form's currency filter registration.
			RegisterCurrencyFilterControls(clbShops, null, cbVisibilityCriteria);
		}

		protected void DailyTurnoverParametersForm_Shown(object sender, EventArgs e)
		{
			// Set on Shown rather than Load, so the change event fires after
			// RegisterCurrencyFilterControls has already run in Load.
			cbVisibilityCriteria.DbValue = Convert.ToInt32(Globals.Operator["visibility_criteria_id"]);
		}

		/// <summary>
		/// Both out values are assigned before any early return, so a false result still leaves a
		/// dataset and a report object behind. btnStart_Click goes on only when true is returned.
		/// </summary>
		protected override bool PrepareReport(out DevExpress.XtraReports.UI.XtraReport report, out DataSet data)
		{
			DailyTurnoverDataSet ds = new DailyTurnoverDataSet();
			DailyTurnoverReport rep = new DailyTurnoverReport();

			data = ds;
			report = rep;

			// Query data
			ReportQueries queries = new ReportQueries();
			// Only the Transactions table is filled, and any other table in the dataset stays
			// empty.
			queries.Add(ds, ds.Transactions.TableName, CreateDailyTurnoverQuery());
			if (!SelectDataTables(queries))
				return false;

			// With no transactions the report is stopped here, so the gap filling always starts
			// from at least one real row.
			if (ds.Transactions.Count == 0)
			{
				QUAVORIXMessageBox.Show(this, Trl.T("No record selected"), Trl.T("Error"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}

			// Must run before SortDataTable. The gap filling relies on the date-then-shop order
			// returned by the query.
			ComputeAdditionalInformation(ds);

			cbCustomReports.LoadReportState(report);

			// After this sort each shop's days are contiguous and in date order, so zero rows
			// inserted out of order during gap filling end up in place.
			SortDataTable(data, ds.Transactions.TableName, new String[] { ds.Transactions.ShopCodeColumn.ColumnName, ds.Transactions.BookkeepingDateColumn.ColumnName});

			SetReportLayoutVariables(rep);

			RegisterCurrencyLabel(rep.xrlCurrency, false);

			return true;
		}
	
		#endregion

		#region - Query - 

		private string CreateDailyTurnoverQuery()
		{
			// WeekDay is selected as NULL only to give the row its column, and
			// ComputeAdditionalInformation fills it. Each group has at least one row, so COUNT(*)
			// is never zero in the average. For example, 3 transactions totalling 100.00 give an
			// AverageAmount of 33.33. BETWEEN includes both chosen dates, and rows with a delete
			// operator are left out.
			string query =
			"SELECT shops.code ShopCode, " +
			"shops.description ShopDescription, " +
			"t.bookkeeping_date BookkeepingDate, " +
			"NULL WeekDay, " +
			"COUNT(*) TransactionCount, " +
			"SUM(€[t.total_amount]) TotalAmount, " +
			"ROUND((SUM(€[t.total_amount])/COUNT(*)), 2) AverageAmount " +
			"FROM transactions t " +
			"INNER JOIN shops on t.shop_id = shops.id " +
			"WHERE t.delete_operator_id IS NULL " +
			"AND t.bookkeeping_date BETWEEN " + SqlHelper.ToChar(edDateFrom.DbValue) + " AND " + SqlHelper.ToChar(edDateTo.DbValue) +
			" !!ShopsFilter" +
			" !!AdminShopFilter " +
			VisibilityAnalyser.GetShopIDMacroFromVisibility(GetVisibilityCriteriaId().ToString()) +
			SqlHelper.GetIdListSqlFilter("t.shop_id", clbShops.GetSelectedItemsIDs());

			// Grouping and ordering by date first lets ComputeAdditionalInformation walk days in
			// sequence. PrepareReport re-sorts by shop code and then date only after the gaps are
			// filled.
			query += " GROUP BY t.bookkeeping_date, shops.code, shops.description ";
			query += " ORDER BY t.bookkeeping_date, shops.code ";

			query = ApplyChangeRatio(query, "t");

			return query;
		}

		/// <summary>
		/// Returns an empty string for providers other than Oracle and SQL Server, after logging
		/// them.
		/// </summary>
		private string GetSqlWeekDay(string dateTime)
		{
			ProviderType providerType = Globals.Server.GetProviderType(Globals.DbAlias);
			string query = "";

			if (providerType == ProviderType.Oracle)
			{
				query = string.Format("TO_CHAR({0},'D')", dateTime);
			}
			else if (providerType == ProviderType.SqlServer)
			{
				query = string.Format("DATEPART(WEEKDAY, {0})", dateTime);
			}
			else
			{
				Trace.Log("Provider {0} not supported from DailyTurnover Report", providerType.ToString());
			}

			return query;
		}

		#endregion

		#region - Events - 

		/// <summary>
		/// The report is executed only when PrepareReport succeeds, and on the empty-result path
		/// the user has already been warned.
		/// </summary>
		private void btnStart_Click(object sender, EventArgs e)
		{
			DevExpress.XtraReports.UI.XtraReport rep;
			DataSet data;

			if (PrepareReport(out rep, out data))
			{
				ExecuteReport(rep, data, true, "", true);
			}
		}

		#endregion

		#region - Private Methods -

		/// <summary>
		/// Fills WeekDay and inserts zero rows so that each filtered shop has one row per day from
		/// the start date on. Example with shops A and B, range day 1 to 4, and rows (1,A), (1,B),
		/// (3,A): day 1 is complete, so nothing is added for it. The visit to (3,A) inserts (2,A)
		/// and (2,B) before that row. The revisit of (3,A) as the last row appends (3,B), and the
		/// visit to (3,B) appends (4,A) and (4,B).
		/// </summary>
		private void ComputeAdditionalInformation(DailyTurnoverDataSet dataSet)
		{
			DateTime dateFrom = Convert.ToDateTime(edDateFrom.DbValue);
			DateTime dateTo = Convert.ToDateTime(edDateTo.DbValue);

			Dictionary<String, String> shops = new Dictionary<String, String>();
			// Same shop filters as the main query, so zero rows are made only for shops the report
			// may show. Codes must be unique, since Dictionary.Add throws on a duplicate key.
			DbDataTable dt = Globals.SelectTable(new SqlParser("Select code, description from shops where 1=1 " +
				" !!ShopsFilter" +
				" !!AdminShopFilter " +
				VisibilityAnalyser.GetShopIDMacroFromVisibility(GetVisibilityCriteriaId().ToString()) +
				SqlHelper.GetIdListSqlFilter("shops.id", clbShops.GetSelectedItemsIDs())).ToString());

			for (int i = 0; i < dt.RecordCount; i++)
			{
				DbDataRecord row = dt.GetRecord(i);
				shops.Add(SafeConvert.ToString(row["code"]), SafeConvert.ToString(row["description"]));
			}

			// keys holds the shop codes not yet met for the day in dateFrom, and it is rebuilt
			// from all shops whenever that day advances.
			List<String> keys = new List<String>(shops.Keys);

			// Walks rows sorted by date then shop code, keeping dateFrom as the day being filled
			// and keys as the shops not yet seen for that day. Rows inserted or appended inside
			// the loop are skipped by moving i past them, so each real row is visited once.
			for (int i = 0; i < dataSet.Transactions.Rows.Count; i++)
			{
				DailyTurnoverDataSet.TransactionsRow row = (DailyTurnoverDataSet.TransactionsRow) dataSet.Transactions.Rows[i];
				// The query returns NULL for this column, so the day name is set on every row the
				// index visits, including appended rows it later lands on.
				row.WeekDay = GetDayName(row.BookkeepingDate.DayOfWeek);

				// Dati non presenti. Aggiunta vuoti
				if (row.BookkeepingDate > dateFrom)
				{
					// Only the shops still missing for dateFrom get a zero row, and only for that
					// one day. When the gap spans several days, each revisit of the same real row
					// repeats this branch until dateFrom reaches the row's date.
					foreach (String key in keys)
					{
						DailyTurnoverDataSet.TransactionsRow emptyRow = dataSet.Transactions.NewTransactionsRow();
						emptyRow.ShopCode = key;
						emptyRow.ShopDescription = shops[key];
						emptyRow.BookkeepingDate = dateFrom;
						emptyRow.WeekDay = GetDayName(dateFrom.DayOfWeek);
						emptyRow.TransactionCount = 0;
						emptyRow.TotalAmount = 0.0M;
						emptyRow.AverageAmount = 0.0M;
						// Each InsertAt uses the same index, so the inserted rows end up in
						// reverse key order ahead of the real row.
						dataSet.Transactions.Rows.InsertAt(emptyRow, i);
					}

					// Together with the loop increment this moves i to the original row, now at
					// index i + keys.Count. Example: i = 3 with 4 shops inserts rows at 3..6 and
					// the real row moves to 7; 3 + 3 + 1 = 7.
					i += keys.Count - 1;
					dateFrom = dateFrom.AddDays(1);
					// Rimuove data utilizzato per verificare date mancanti
					keys = new List<String>(shops.Keys);
				}
				// Entro range visibilit√† ho tutti gli shop con dati. Aggiunte date finali
				else if (i == dataSet.Transactions.Rows.Count - 1)
				{
					// Last row and the day is only partly covered: the shops still missing on that
					// day get zero rows at the end of the table.
					if (keys.Count > 0)
					{
						// The last real row counts as seen before the rest of its day is appended.
						keys.Remove(row.ShopCode);
						foreach (String key in keys)
						{
							// Aggiunta data finale vuota
							dataSet.Transactions.AddTransactionsRow(key, shops[key], dateFrom, GetDayName(dateFrom.DayOfWeek), 0, 0.0M, 0.0M);
						}
						// Moves i onto the last appended row, so the next pass treats it as the
						// final row with keys empty, which leads to the trailing-day branch. When
						// nothing was appended, this steps back one, so the same row is revisited
						// with keys empty.
						i += keys.Count - 1;
						keys.Clear();
					}
					// Data indietro rispetto a date to. Aggiungo a keys tutti gli shop per data mancante
					else if (row.BookkeepingDate < dateTo)
					{
						// Each pass appends one whole day for every shop and lands i on the last
						// appended row. Trailing days are therefore added one at a time until a
						// final row dated dateTo ends the loop.
						dateFrom = dateFrom.AddDays(1);
						// Aggiungo data mancante per tutti
						foreach (string key in shops.Keys)
						{
							dataSet.Transactions.AddTransactionsRow(key, shops[key], dateFrom, GetDayName(dateFrom.DayOfWeek), 0, 0.0M, 0.0M);
						}
						i += shops.Count - 1;
					}
				}
				else
				{
					// A shop code met twice on one day is a no-op here, because Remove returns
					// false. The day advances only once every shop in the list has been seen.
					keys.Remove(row.ShopCode);
					if (keys.Count == 0)
					{
						dateFrom = dateFrom.AddDays(1);
						keys = new List<String>(shops.Keys);
					}
				}
			}
		}

		/// <summary>
		/// Fills the header labels from the current form values. The visibility query uses
		/// GetVisibilityCriteriaId, so an empty combo shows the operator's own criterion.
		/// </summary>
		private void SetReportLayoutVariables(DailyTurnoverReport report)
		{
			if (ReportLogo != null)
			{
				report.xpbLogo.Image = ReportLogo;
			}

			report.xrlShops.Text = GetCodesFromIDs("shops", clbShops.GetSelectedItemsIDs(), TranslateReport("All"), true);

			DbDataRecord visibility = Globals.SelectRecord(String.Format("select code, description from visibility_criteria where id = {0}", GetVisibilityCriteriaId()));
			report.xrlVisibilityCriterium.Text = String.Format("{0} {1}", visibility["code"].ToString(), visibility["description"].ToString());

			StringBuilder period = new StringBuilder();
			// Each part is added only when its date is set, so a missing date leaves its half out,
			// and two missing dates leave the period label empty.
			if (edDateFrom.DbValue != DBNull.Value)
			{
				period.Append(TranslateReport("From {0} ", edDateFrom.DateTime.ToString("d")));
			}
			if (edDateTo.DbValue != DBNull.Value)
			{
				period.Append(TranslateReport("to {0} ", edDateTo.DateTime.ToString("d")));
			}
			report.xrlPeriod.Text = period.ToString();

			report.xrlPrintedBy.Text = TranslateReport("Printed by {0} {1}", Globals.Operator["code"].ToString(), Globals.Operator["description"].ToString());

			// Shows the operator's own visibility criterion. The label filled above shows the
			// criterion chosen for the report.
			DbDataRecord visibilityCriteria = Globals.SelectRecord("select * from visibility_criteria where id = " + Globals.Operator["visibility_criteria_id"]);

			report.xrlVisibility.Text = TranslateReport("Visibility: {0} {1}", visibilityCriteria["code"].ToString(), visibilityCriteria["description"].ToString());
		}

		/// <summary>
		/// Names are translated with TranslateReport like the report's other texts. The empty
		/// string after the switch is reached only by a value outside the seven DayOfWeek members.
		/// </summary>
		private string GetDayName(DayOfWeek dayOfWeek)
		{
			switch (dayOfWeek)
			{
				case DayOfWeek.Monday:
					return TranslateReport("Monday");
				case DayOfWeek.Tuesday:
					return TranslateReport("Tuesday");
				case DayOfWeek.Wednesday:
					return TranslateReport("Wednesday");
				case DayOfWeek.Thursday:
					return TranslateReport("Thursday");
				case DayOfWeek.Friday:
					return TranslateReport("Friday");
				case DayOfWeek.Saturday:
					return TranslateReport("Saturday");
				case DayOfWeek.Sunday:
					return TranslateReport("Sunday");
			}
			return "";
		}

		/// <summary>
		/// Shop list macros are switched to the chosen criterion only while clbShops refills, then
		/// switched back to the operator's own criterion so other lists keep their scope.
		/// </summary>
		private void cbVisibilityCriteria_EditValueChanged(object sender, EventArgs e)
		{
			VisibilityAnalyser.RefreshVisibilityMacros(GetVisibilityCriteriaId().ToString(), QUAVORIX.Admin.Admin.ReadOnlyPricelevelIDs);

			// FillListBox reruns ListFillSql while the chosen criterion's macros are in effect.
			clbShops.FillListBox();

			VisibilityAnalyser.RefreshVisibilityMacros(Globals.Operator["visibility_criteria_id"].ToString(), QUAVORIX.Admin.Admin.ReadOnlyPricelevelIDs);
		}

		/// <summary>
		/// Falls back to the operator's criterion whenever the combo holds DBNull.
		/// </summary>
		private int GetVisibilityCriteriaId()
		{
			int visibilityCriteria = SafeConvert.ToInt32(Globals.Operator["visibility_criteria_id"]);

			if (cbVisibilityCriteria.DbValue != DBNull.Value)
			{
				visibilityCriteria = SafeConvert.ToInt32(cbVisibilityCriteria.DbValue);
			}

			return visibilityCriteria;
		}
		#endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private QUAVORIX.Admin.Components.QUAVORIXLabelControl lblDateTo;
		private QUAVORIX.Admin.Components.QUAVORIXLabelControl lblDateFrom;
		private DbDateEdit edDateTo;
		private DbDateEdit edDateFrom;
		protected QUAVORIXLabelControl lblVisibilityCriteria;
		protected DbSearchComboBox cbVisibilityCriteria;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Positions the inherited controls and adds the date editors, visibility combo, shop list
		/// and parameter saver. It also wires the start button, Load, Shown and visibility change
		/// handlers.
		/// </summary>
		void InitializeComponent()
		{
			this.lblDateTo = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
			this.lblDateFrom = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
			this.edDateTo = new QUAVORIX.Admin.Components.DbDateEdit();
			this.edDateFrom = new QUAVORIX.Admin.Components.DbDateEdit();
			this.cbVisibilityCriteria = new QUAVORIX.Admin.Components.DbSearchComboBox();
			this.lblVisibilityCriteria = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
			this.gbShops = new DevExpress.XtraEditors.GroupControl();
			this.clbShops = new QUAVORIX.Admin.Components.DbCheckedListBox();
			this.lblParametersSet = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
			this.dbReportParameterSaver = new QUAVORIX.Admin.Components.DbReportParameterSaver();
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
			((System.ComponentModel.ISupportInitialize)(this.cbVisibilityCriteria.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gbShops)).BeginInit();
			this.gbShops.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.clbShops)).BeginInit();
			this.SuspendLayout();
			// 
			// btnClose
			// 
			this.btnClose.Location = new System.Drawing.Point(381, 478);
			// 
			// btnStart
			// 
			this.btnStart.Location = new System.Drawing.Point(15, 478);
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
			this.lblTitle.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
			this.lblTitle.Size = new System.Drawing.Size(501, 63);
			this.lblTitle.Text = "Daily Turnover";
			// 
			// gcPageOrientation
			// 
			this.gcPageOrientation.Location = new System.Drawing.Point(124, 468);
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
			this.lCustomReports.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.lCustomReports.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.lCustomReports.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
			this.lCustomReports.Location = new System.Drawing.Point(21, 167);
			this.lCustomReports.Size = new System.Drawing.Size(102, 20);
			this.lCustomReports.Visible = true;
			// 
			// cbCustomReports
			// 
			this.cbCustomReports.Location = new System.Drawing.Point(125, 168);
			this.cbCustomReports.Size = new System.Drawing.Size(352, 20);
			this.cbCustomReports.TabIndex = 67;
			this.cbCustomReports.Visible = true;
			// 
			// cbReportLanguage
			// 
			this.cbReportLanguage.Location = new System.Drawing.Point(125, 238);
			this.cbReportLanguage.Size = new System.Drawing.Size(134, 20);
			this.cbReportLanguage.Visible = true;
			// 
			// lblReportLanguage
			// 
			this.lblReportLanguage.Appearance.BackColor = System.Drawing.Color.Transparent;
			this.lblReportLanguage.Appearance.Options.UseBackColor = true;
			this.lblReportLanguage.Appearance.Options.UseTextOptions = true;
			this.lblReportLanguage.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.lblReportLanguage.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.lblReportLanguage.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
			this.lblReportLanguage.Location = new System.Drawing.Point(21, 241);
			this.lblReportLanguage.Size = new System.Drawing.Size(53, 16);
			this.lblReportLanguage.Visible = true;
			// 
			// cbCurrency
			// 
			this.cbCurrency.Location = new System.Drawing.Point(343, 238);
			this.cbCurrency.Size = new System.Drawing.Size(134, 20);
			this.cbCurrency.Visible = true;
			// 
			// lblCurrency
			// 
			this.lblCurrency.Appearance.Options.UseTextOptions = true;
			this.lblCurrency.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.lblCurrency.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
			this.lblCurrency.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
			this.lblCurrency.Location = new System.Drawing.Point(281, 241);
			this.lblCurrency.Size = new System.Drawing.Size(53, 16);
			this.lblCurrency.Visible = true;
			// 
			// lblDateTo
			// 
			this.lblDateTo.Appearance.Options.UseTextOptions = true;
			this.lblDateTo.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.lblDateTo.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.lblDateTo.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
			this.lblDateTo.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
			this.lblDateTo.Location = new System.Drawing.Point(21, 96);
			this.lblDateTo.Name = "lblDateTo";
			this.lblDateTo.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.lblDateTo.Size = new System.Drawing.Size(96, 26);
			this.lblDateTo.TabIndex = 9;
			this.lblDateTo.Text = "Date to";
			this.lblDateTo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblDateFrom
			// 
			this.lblDateFrom.Appearance.Options.UseTextOptions = true;
			this.lblDateFrom.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.lblDateFrom.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.lblDateFrom.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
			this.lblDateFrom.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
			this.lblDateFrom.Location = new System.Drawing.Point(21, 61);
			this.lblDateFrom.Name = "lblDateFrom";
			this.lblDateFrom.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.lblDateFrom.Size = new System.Drawing.Size(96, 26);
			this.lblDateFrom.TabIndex = 7;
			this.lblDateFrom.Text = "Date from";
			this.lblDateFrom.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// edDateTo
			// 
			this.edDateTo.DbController = null;
			this.edDateTo.DbFieldName = null;
			this.edDateTo.DbValue = new System.DateTime(2005, 7, 10, 0, 0, 0, 0);
			this.edDateTo.EditValue = new System.DateTime(2005, 7, 10, 0, 0, 0, 0);
			this.edDateTo.Location = new System.Drawing.Point(125, 98);
			this.edDateTo.Name = "edDateTo";
			this.edDateTo.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.edDateTo.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
			this.edDateTo.Properties.Mask.BeepOnError = true;
			this.edDateTo.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.DateTimeAdvancingCaret;
			this.edDateTo.Properties.NullDate = "";
			this.edDateTo.Size = new System.Drawing.Size(96, 20);
			this.edDateTo.TabIndex = 10;
			// 
			// edDateFrom
			// 
			this.edDateFrom.DbController = null;
			this.edDateFrom.DbFieldName = null;
			this.edDateFrom.DbValue = new System.DateTime(2005, 7, 10, 0, 0, 0, 0);
			this.edDateFrom.EditValue = new System.DateTime(2005, 7, 10, 0, 0, 0, 0);
			this.edDateFrom.Location = new System.Drawing.Point(125, 63);
			this.edDateFrom.Name = "edDateFrom";
			this.edDateFrom.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.edDateFrom.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
			this.edDateFrom.Properties.Mask.BeepOnError = true;
			this.edDateFrom.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.DateTimeAdvancingCaret;
			this.edDateFrom.Properties.NullDate = "";
			this.edDateFrom.Size = new System.Drawing.Size(96, 20);
			this.edDateFrom.TabIndex = 8;
			// 
			// cbVisibilityCriteria
			// 
			this.cbVisibilityCriteria.AlphanumericSort = true;
			this.cbVisibilityCriteria.ComboFillSql = new string[] {
        "SELECT ",
        "VISIBILITY_CRITERIA.id,",
        "VISIBILITY_CRITERIA.code, ",
        "VISIBILITY_CRITERIA.description ",
        "FROM visibility_criteria",
        "LEFT OUTER JOIN visibility_categories vcat ON ",
        "VISIBILITY_CRITERIA.visibility_category_id = vcat.id",
        "WHERE",
        "COALESCE (vcat.apply_reports, 1) = 1",
        "!!VisibilityTableFilter"};
			this.cbVisibilityCriteria.DbController = null;
			this.cbVisibilityCriteria.DbFieldName = "VISIBILITY_CRITERIA_ID";
			this.cbVisibilityCriteria.EditValue = "";
			this.cbVisibilityCriteria.EditWidth = 80;
			this.cbVisibilityCriteria.LabelControl = this.lblVisibilityCriteria;
			this.cbVisibilityCriteria.Location = new System.Drawing.Point(125, 203);
			this.cbVisibilityCriteria.Name = "cbVisibilityCriteria";
			this.cbVisibilityCriteria.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.cbVisibilityCriteria.SearchColumnNames = new string[] {
        "Code",
        "Description"};
			this.cbVisibilityCriteria.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
			this.cbVisibilityCriteria.Size = new System.Drawing.Size(352, 20);
			this.cbVisibilityCriteria.TabIndex = 14;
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
			this.lblVisibilityCriteria.Location = new System.Drawing.Point(21, 201);
			this.lblVisibilityCriteria.Name = "lblVisibilityCriteria";
			this.lblVisibilityCriteria.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.lblVisibilityCriteria.Size = new System.Drawing.Size(96, 20);
			this.lblVisibilityCriteria.TabIndex = 13;
			this.lblVisibilityCriteria.Text = "Visibility criteria";
			this.lblVisibilityCriteria.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// gbShops
			// 
			this.gbShops.Controls.Add(this.clbShops);
			this.gbShops.Location = new System.Drawing.Point(15, 277);
			this.gbShops.Name = "gbShops";
			this.gbShops.Size = new System.Drawing.Size(462, 182);
			this.gbShops.TabIndex = 39;
			this.gbShops.Text = "Shops";
			// 
			// clbShops
			// 
			this.clbShops.AlphanumericSort = true;
			this.clbShops.CheckOnClick = true;
			this.clbShops.Dock = System.Windows.Forms.DockStyle.Fill;
			this.clbShops.ListFillSql = new string[] {
        "SELECT id,CAST(code AS VARCHAR(30))||' '||description",
        "FROM shops",
        "!!ShopsFilter",
        "!!AdminShopFilter"};
			this.clbShops.Location = new System.Drawing.Point(2, 20);
			this.clbShops.Name = "clbShops";
			this.clbShops.NullDescription = null;
			this.clbShops.SearchMinNumChars = 0;
			this.clbShops.SearchText = "";
			this.clbShops.SelectedIndex = -1;
			this.clbShops.ShowSearchEdit = true;
			this.clbShops.Size = new System.Drawing.Size(458, 160);
			this.clbShops.TabIndex = 22;
			// 
			// lblParametersSet
			// 
			this.lblParametersSet.Appearance.Options.UseTextOptions = true;
			this.lblParametersSet.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.lblParametersSet.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.lblParametersSet.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
			this.lblParametersSet.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
			this.lblParametersSet.Location = new System.Drawing.Point(21, 132);
			this.lblParametersSet.Name = "lblParametersSet";
			this.lblParametersSet.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.lblParametersSet.Size = new System.Drawing.Size(99, 26);
			this.lblParametersSet.TabIndex = 40;
			this.lblParametersSet.Text = "Parameters set";
			this.lblParametersSet.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// dbReportParameterSaver
			// 
			this.dbReportParameterSaver.Location = new System.Drawing.Point(125, 133);
			this.dbReportParameterSaver.Name = "dbReportParameterSaver";
			this.dbReportParameterSaver.SelectedIndex = -1;
			this.dbReportParameterSaver.Size = new System.Drawing.Size(352, 20);
			this.dbReportParameterSaver.TabIndex = 41;
			// 
			// DailyTurnoverParametersForm
			// 
			this.Appearance.Options.UseFont = true;
			this.ClientSize = new System.Drawing.Size(501, 523);
			this.Controls.Add(this.lblParametersSet);
			this.Controls.Add(this.dbReportParameterSaver);
			this.Controls.Add(this.gbShops);
			this.Controls.Add(this.cbVisibilityCriteria);
			this.Controls.Add(this.lblVisibilityCriteria);
			this.Controls.Add(this.lblDateTo);
			this.Controls.Add(this.lblDateFrom);
			this.Controls.Add(this.edDateTo);
			this.Controls.Add(this.edDateFrom);
			this.IsMultiLanguageEnabled = true;
			this.MenuText = "Daily Turnover Report";
			this.Name = "DailyTurnoverParametersForm";
			this.ReportName = "DailyTurnover";
			this.Text = "Daily turnover report";
			this.Load += new System.EventHandler(this.DailyTurnoverParametersForm_Load);
			this.Shown += new System.EventHandler(this.DailyTurnoverParametersForm_Shown);
			this.Controls.SetChildIndex(this.cbCustomReports, 0);
			this.Controls.SetChildIndex(this.lCustomReports, 0);
			this.Controls.SetChildIndex(this.gcPageOrientation, 0);
			this.Controls.SetChildIndex(this.cbCurrency, 0);
			this.Controls.SetChildIndex(this.lblCurrency, 0);
			this.Controls.SetChildIndex(this.lblReportLanguage, 0);
			this.Controls.SetChildIndex(this.cbReportLanguage, 0);
			this.Controls.SetChildIndex(this.btnStart, 0);
			this.Controls.SetChildIndex(this.btnClose, 0);
			this.Controls.SetChildIndex(this.lblTitle, 0);
			this.Controls.SetChildIndex(this.edDateFrom, 0);
			this.Controls.SetChildIndex(this.edDateTo, 0);
			this.Controls.SetChildIndex(this.lblDateFrom, 0);
			this.Controls.SetChildIndex(this.lblDateTo, 0);
			this.Controls.SetChildIndex(this.lblVisibilityCriteria, 0);
			this.Controls.SetChildIndex(this.cbVisibilityCriteria, 0);
			this.Controls.SetChildIndex(this.gbShops, 0);
			this.Controls.SetChildIndex(this.dbReportParameterSaver, 0);
			this.Controls.SetChildIndex(this.lblParametersSet, 0);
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
			((System.ComponentModel.ISupportInitialize)(this.cbVisibilityCriteria.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gbShops)).EndInit();
			this.gbShops.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.clbShops)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion

		#region - IScheduledReport Interface Implementation -

		/// <summary>
		/// Each explicit IScheduledReport member forwards to the base form's member of the same
		/// name, with no added logic.
		/// </summary>
		string IScheduledReport.ReportName
		{
			get
			{
				return base.ReportName;
			}
			set
			{
				base.ReportName = value;
			}
		}

		string IScheduledReport.ReportParameters
		{
			get
			{
				return base.ReportParameters;
			}
			set
			{
				base.ReportParameters = value;
			}
		}

		void IScheduledReport.Print(string printer)
		{
			base.Print(printer);
		}

		void IScheduledReport.SendByMail(SmtpData smtp, List<string> mailRecipients)
		{
			base.SendByMail(smtp, mailRecipients);
		}

		void IScheduledReport.SendByMail(SmtpData smtp, List<string> mailRecipients, ReportExportFormat format)
		{
			base.SendByMail(smtp, mailRecipients, format);
		}

		void IScheduledReport.Save(string path, ReportExportFormat format)
		{
			base.Save(path, format);
		}

		#endregion
	}
}
