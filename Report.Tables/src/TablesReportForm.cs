/*
 * Collects report filters (date and minute-of-day range, visibility criteria, halls, tables,
 * operators) and turns them into two SQL queries that feed the Tables report. PrepareReport runs
 * both queries into the same "tables_data" table, fills the per-guest and sort fields in memory
 * with CalculateFields, then writes the filter summary into the report header. The tables list is
 * rebuilt from trans_tables whenever either date changes, and all three lists are refilled when
 * the visibility criteria change. The Clear button is kept enabled only while some list has search
 * text or a checked item.
 */
#region Using Directives

using System;
using System.Linq;
using System.Data;
using QUAVORIX.Admin.Components;
using QUAVORIX.DbHelper;
using QUAVORIX.SharedData;
using QUAVORIX.SharedData.DbData;
using QUAVORIX.Admin;

using QUAVORIX.Utilities;

using System.Collections.Specialized;
using System.ComponentModel;

#endregion

namespace Report.Tables
{
	/// <summary>
	/// Generates the Tables report.
	/// </summary>
	public partial class TablesReportForm : ReportParameterForm, IScheduledReport
	{
		// Report type to check that we use a correct set of parameters
		public override Type MasterReportType { get { return typeof(TablesReport); } }

		public TablesReportForm()
		{
			//
			// Windows Form-Designer supported
			//
			InitializeComponent();

			// Runs right after InitializeComponent so the tables list holds tables from the
			// designer's starting dates before the form is shown.
			FillTables();
		}

		private void TablesReportForm_Load(object sender, System.EventArgs e)
		{
			// Dates initial values
			edDateFrom.DbValue = DateTime.Now.Date;
			edDateTo.DbValue = DateTime.Now.Date;

			// Hooks the search and check events of every box in CheckedListBoxes so the Clear
			// button tracks their state.
			BindDbCheckedListEvent();

			RegisterCurrencyFilterControls(null, null, cbVisibilityCriteria);
		}

		/// <summary>
		/// Trigger when Visibility Criteria changes
		/// </summary>
		void CbVisibilityCriteria_EditValueChanged(object sender, EventArgs e)
		{
			// CAREFUL - cbVisibilityCriteria.DbValue is still refreshing
			VisibilityAnalyser.RefreshVisibilityMacros(GetVisibilityCriteriaId().ToString(), QUAVORIX.Admin.Admin.ReadOnlyPricelevelIDs);
			// The lists are filled while the macros reflect the chosen criteria, so their
			// !!VisibilityChildFilter parts use that criteria; the next line sets the macros back
			// to the operator's own criteria.
			clbOperators.FillListBox();
			clbHalls.FillListBox();
			clbTables.FillListBox();
			VisibilityAnalyser.RefreshVisibilityMacros(Globals.Operator["visibility_criteria_id"].ToString(), QUAVORIX.Admin.Admin.ReadOnlyPricelevelIDs);

		}

		/// <summary>
		/// Joins the items with ", " and returns the all text when the collection is empty, e.g.
		/// {"A","B"} gives "A, B"; Substring(2) removes the leading ", " added before the first
		/// item.
		/// </summary>
		public string StringCollectionToString(StringCollection sc, string all)
		{
			string s = "";
			if (sc.Count == 0)
				return all;
			foreach (string expr in sc)
			{
				s += ", " + expr;
			}
			return s.Substring(2, s.Length - 2);
		}


		public string SelectedTablesConditon(StringCollection sc)
		{
			string s = "";
			if (sc.Count > 0)
			{
				// Starting with (1=0) lets every table add its own OR term, e.g. "(3)12" and
				// "(3)14" give " AND ((1=0) OR ((hall_num='3') and (table_num='12')) OR (...))",
				// with values passed through SqlHelper.Quote.
				s = " AND ((1=0)";
				foreach (string expr in sc)
				{
					int pos = expr.IndexOf(')');
					// Each item must have the form "(hall)table" as built in FillTables: the hall
					// code is the text between the first character and the first ')', the table
					// code is the rest.
					string hallCode = expr.Substring(1, pos - 1);
					string tableCode = expr.Substring(pos + 1, expr.Length - pos - 1);
					s += string.Format(" OR ((tt.hall_num={0}) and (tt.table_num={1}))",
					                   SqlHelper.Quote(hallCode), SqlHelper.Quote(tableCode));
				}
				s += ")";
			}
			return s;
		}

		private void SetReportLayoutVariables(TablesReport report)
		{

			// Report logo
			if (ReportLogo != null) {
				report.xpbLogo.Image = this.ReportLogo;
			}

			// printed by
			report.xrlPrintedBy.Text =	TranslateReport("Printed by {0} {1}",
			                                            Globals.Operator["code"].ToString(),
			                                            Globals.Operator["description"].ToString());

			// halls						
			string s = GetCodesFromIDs("restaurant_halls", clbHalls.GetSelectedItemsIDs(), TranslateReport("All"), true);

			// Halls and operators are shown as codes looked up from their selected IDs, while
			// tables are shown by their list descriptions.
			report.xrlHalls.Text = s;
			// tables
			s = StringCollectionToString(clbTables.GetSelectedItemsDescriptions(), TranslateReport("All"));
			report.xrlTables.Text = s;

			// operators
			s = GetCodesFromIDs("operators", clbOperators.GetSelectedItemsIDs(), TranslateReport("All"), true);
			report.xrlOperators.Text = s;

			// Date range
			report.xrlDateRange.Text = edDateFrom.DateTime.ToString("d") + " " + edDateTo.DateTime.ToString("d");

			// Time frame
			report.xrlTimeFrame.Text = edTimeFrom.Time.ToString("t") + " " + edTimeTo.Time.ToString("t");
			// Visibility criteria
			DbDataRecord visCrit = Globals.SelectRecord("select code, description from visibility_criteria where id = " + GetVisibilityCriteriaId());
			// Uses the criteria chosen on the form, falling back to the operator's own, while the
			// next lookup always shows the operator's criteria.
			report.xrlVisibilityCriteria.Text = visCrit["code"].ToString() + " " + visCrit["description"].ToString();
			DbDataRecord operatorVisCrit = Globals.SelectRecord("select code, description from visibility_criteria where id = " + Globals.Operator["visibility_criteria_id"]);
			report.xrlVisibility.Text = TranslateReport("Visibility: {0} {1}", operatorVisCrit["code"].ToString(), operatorVisCrit["description"].ToString());			
		}

		private string CreateTablesQuery()
		{
			// One row per hall, table and currency ratio; unique_key "hall-table" is shared with
			// CreateTablesQueryArticles, and article_amount, tip_amount, guests_trans,
			// amount_guest and table_sort start as placeholders filled later. avg_occupancy scales
			// DIFF_DAYS by 1440, the minutes in a day.
			string sql = "SELECT CAST(tt.hall_num AS VARCHAR(30)) ||'-'|| " +
						"CAST(tt.table_num AS VARCHAR(30)) unique_key, " +
						"tt.hall_num hall_code, " +						
						"COALESCE(rh.description, '') hall_desc, " +						
						"CAST(tt.table_num AS VARCHAR(30)) table_code, " +
						"COALESCE(rt.description, '') table_desc, " +						
						"ROUND(CAST(AVG(DIFF_DAYS(t.trans_date,tt.opening_time) * 1440) AS numeric(10)), 0) avg_occupancy," +
						"count(distinct t.id) quantity, " +
						"SUM(t.guests_num) guests, " +
						"null guests_trans, " +
						"null amount_guest, " +
						"€[SUM(t.total_amount)] total_amount, " +
						"null article_amount, " +
						"null tip_amount, " +
						"'' table_sort " +
						"FROM transactions t LEFT JOIN transaction_causals tcau on tcau.id=t.TRANSACTION_CAUSAL_ID,trans_tables tt " +
						"LEFT JOIN restaurant_halls rh ON rh.code = tt.hall_num " +
						"LEFT JOIN restaurant_tables rt ON rt.code = tt.table_num " +
						"AND rt.hall_id = rh.id, shops " +
						"WHERE tt.transaction_id = t.id " +
						"AND t.delete_operator_id IS NULL " +
						"AND COALESCE(tcau.in_statistics,1) = 1 " + 
						"AND t.bookkeeping_date " +
						"BETWEEN " + SqlHelper.ToChar(edDateFrom.DbValue) + " AND " +
						SqlHelper.ToChar(edDateTo.DbValue) + "AND shops.id=t.shop_id !!ShopsFilter " +
						VisibilityAnalyser.GetShopIDMacroFromVisibility(GetVisibilityCriteriaId().ToString()) +
						SqlHelper.GetIdListSqlFilter("rh.id", clbHalls.GetSelectedItemsIDs()) +
						SelectedTablesConditon(clbTables.GetSelectedItemsDescriptions()) +
						SqlHelper.GetIdListSqlFilter("t.operator_id", clbOperators.GetSelectedItemsIDs());

			//time filter
			int dtFrom = Convert.ToInt32(edTimeFrom.DbValue);
			// Both editors hold minutes of the day; the 1439 default of edTimeTo is 23:59.
			int dtTo = Convert.ToInt32(edTimeTo.DbValue);
			// A range that does not go forward wraps past midnight: from 1320 (22:00) to 120
			// (02:00) gives ">=1320 OR <=120"; equal values match the whole day.
			if (dtTo > dtFrom)
			{
				sql += string.Format("AND (DATE_MINUTES(t.trans_date) >={0} AND DATE_MINUTES(t.trans_date) <={1}) ", dtFrom, dtTo);
			}
			else
			{
				if (dtFrom >= 0)
				{
					sql += "AND (DATE_MINUTES(t.trans_date)>=" + dtFrom.ToString() + " ";
				}
				if (dtTo <= 60 * 24 - 1)
				{
					sql += "OR DATE_MINUTES(t.trans_date)<=" + dtTo.ToString() + ")";
				}
			}
			// Grouping also by t.currency_ratio lets ApplyChangeRatio work on rows that share one
			// ratio; one table can therefore give several rows.
			sql += "GROUP BY tt.hall_num, rh.description, tt.table_num, rt.description, t.currency_ratio";

			return ApplyChangeRatio(sql, "t");
		}

		private string CreateTablesQueryArticles()
		{
			// Splits article value into article_type 1 (article_amount) and every other type
			// (tip_amount), each as price plus both discounts with nulls counted as 0. The WHERE
			// and time filter repeat CreateTablesQuery and must be changed together with it.
			string sql = "SELECT CAST(tt.hall_num AS VARCHAR(30)) ||'-'|| " +
						"CAST(tt.table_num AS VARCHAR(30)) unique_key, " +
						"€[SUM(CASE WHEN a.article_type = 1 THEN " +
						"ta.price + COALESCE(ta.discount,0) + COALESCE(ta.promotion_discount,0) ELSE 0 END)] " +
						"article_amount, " +
						"€[SUM(CASE WHEN a.article_type <> 1 THEN " +
						"ta.price + COALESCE(ta.discount,0) + COALESCE(ta.promotion_discount,0) ELSE 0 END)] " +
						"tip_amount " +
						"FROM transactions t LEFT JOIN transaction_causals tcau on tcau.id=t.TRANSACTION_CAUSAL_ID, trans_articles ta, articles a" +
						", trans_tables tt " +
						"LEFT JOIN restaurant_halls rh ON rh.code = tt.hall_num " +
						"LEFT JOIN restaurant_tables rt ON rt.code = tt.table_num " +
						"AND rt.hall_id = rh.id, shops ";
			sql +=		"WHERE tt.transaction_id = t.id " +
						"AND ta.transaction_id = t.id " +
						"AND ta.delete_operator_id is null " +
						"AND ta.article_id = a.id " +
						"AND t.delete_operator_id IS NULL " +
						"AND COALESCE(tcau.in_statistics,1) = 1 " +
						"AND t.bookkeeping_date " +
						"BETWEEN " + SqlHelper.ToChar(edDateFrom.DbValue) + " AND " +
						SqlHelper.ToChar(edDateTo.DbValue) + "AND shops.id=t.shop_id !!ShopsFilter " +
						VisibilityAnalyser.GetShopIDMacroFromVisibility(GetVisibilityCriteriaId().ToString()) +
						SqlHelper.GetIdListSqlFilter("rh.id", clbHalls.GetSelectedItemsIDs()) +
						SelectedTablesConditon(clbTables.GetSelectedItemsDescriptions()) +
						SqlHelper.GetIdListSqlFilter("t.operator_id", clbOperators.GetSelectedItemsIDs());

			//time filter
			int dtFrom = Convert.ToInt32(edTimeFrom.DbValue);
			int dtTo = Convert.ToInt32(edTimeTo.DbValue);
			if (dtTo > dtFrom)
			{
				sql += string.Format("AND (DATE_MINUTES(t.trans_date) >={0} AND DATE_MINUTES(t.trans_date) <={1}) ", dtFrom, dtTo);
			}
			else
			{
				if (dtFrom >= 0)
				{
					sql += "AND (DATE_MINUTES(t.trans_date)>=" + dtFrom.ToString() + " ";
				}
				if (dtTo <= 60 * 24 - 1)
				{
					sql += "OR DATE_MINUTES(t.trans_date)<=" + dtTo.ToString() + ")";
				}
			}
			sql += "GROUP BY tt.hall_num, tt.table_num, t.currency_ratio";

			return ApplyChangeRatio(sql, "t");
		}

		/// <summary>
		/// Pads each run of digits with leading zeros to nZeros digits so text sorts like numbers,
		/// scanning right to left: with 10, "A12" becomes "A0000000012". Zeros come from a
		/// 26-character string, so nZeros can be at most 27.
		/// </summary>
		public static string AddZerosToNum(string s, int nZeros)
		{
			string padded = "";
			int z = 0;
			for (int i = s.Length - 1; i >= 0; i--)
			{
				if ((s[i] >= '0') && (s[i] <= '9'))
				{
					// The first digit of a run, met from the right, starts a new count of zeros
					// still owed.
					if (z == 0)
						z = nZeros;
					if (z > 0)
						z--;
				}
				else
				{
					// A non-digit ends the run; the zeros still owed go in front of it.
					if (z > 0)
						padded = "00000000000000000000000000".Substring(0, z) + padded;
					z = 0;
				}
				padded = s[i] + padded;
			}
			// Pads a run that reaches the start of the string.
			if (z > 0)
				padded = "00000000000000000000000000".Substring(0, z) + padded;
			return padded;
		}

		/// <summary>
		/// CalculateFields Calculates Guests_trans and Amount_guest; adds 0 to string part table_code
		/// </summary>
		/// <param name="data">calculated dataset</param>
		private static void CalculateFields(TablesDataSet data)
		{
			foreach (DataRow row in data.Tables[0].Rows)
			{
				decimal guests_num = ObjectToDecimal(row["guests"]);
				decimal quantity = ObjectToDecimal(row["quantity"]);
				decimal total_amount = ObjectToDecimal(row["total_amount"]);

				// table_sort is the padded table code, so "2" orders before "10".
				row["table_sort"] = AddZerosToNum(SafeConvert.ToString(row["table_code"]), 10);

				// Rows with no transactions or no guests keep the null set by the query instead of
				// dividing by zero; e.g. 6 guests over 3 transactions gives guests_trans 2.
				if (quantity != 0)
					row["guests_trans"] = guests_num / quantity;

				if (guests_num != 0)
					row["amount_guest"] = total_amount / guests_num;
			}
		}

		/// <summary>
		/// Prepares the report, loads the data and launches the report
		/// </summary>
		private void btnStart_Click(object sender, EventArgs e)
		{
			DevExpress.XtraReports.UI.XtraReport report;
			DataSet data;
			if (PrepareReport(out report, out data))
			{	
				ExecuteReport(report, data, true, null, true);
			}
		}

		/// <summary>
		/// Prepares the report
		/// </summary>
		/// <param name="report">Returns the report</param>
		/// <param name="data">Returns the loaded data table (can be null)</param>
		protected override bool PrepareReport(out DevExpress.XtraReports.UI.XtraReport report, out DataSet data)
		{
			TablesDataSet typedDataset = new TablesDataSet();
			TablesReport typedReport = new TablesReport();
			data = typedDataset;
			report = typedReport;

			// Report and data are assigned before any failure, so on false the out values are
			// still set but empty.
			this.cbCustomReports.LoadReportState(typedReport);

			// Now fill tables with data
			ReportQueries queries = new ReportQueries();
			queries.Add(typedDataset, "tables_data", CreateTablesQuery());
			queries.Add(typedDataset, "tables_data", CreateTablesQueryArticles());

			if (!SelectDataTables(queries))
			{
				return false;
			}

			// Must run after SelectDataTables, as it reads guests, quantity and total_amount from
			// the loaded rows.
			CalculateFields(typedDataset);

			if (!ckArticleDetail.Checked)
			{
				typedReport.DocumentType = DocumentTypes.Special;
			}

			// Now set up external report layout variables

			// Report header
			SetReportLayoutVariables(typedReport);
			return true;
		}

		// Sets visibility criteria combobox here
		private void TablesReportForm_Shown(object sender, System.EventArgs e)
		{
			// Setting the combo here raises CbVisibilityCriteria_EditValueChanged, which refills
			// the lists for the operator's criteria.
			cbVisibilityCriteria.DbValue = Convert.ToInt32(Globals.Operator["visibility_criteria_id"]);
		}
		
		#region FillListBoxes
		void edDateFrom_EditValueChanged(object sender, EventArgs e)
		{
			FillTables();
		}

		void edDateTo_EditValueChanged(object sender, EventArgs e)
		{
			FillTables();
		}

		public void FillTables()
		{
			// FillTables can be reached before both editors exist or while one holds no date; it
			// then leaves the list unchanged.
			if (edDateFrom == null || edDateTo == null)
				return;

			if (!(edDateFrom.DbValue is DateTime) || !(edDateTo.DbValue is DateTime))
				return;
			
			DateTime dateFrom = (DateTime)edDateFrom.DbValue;
			DateTime dateTo = (DateTime)edDateTo.DbValue;
			
			// ckeck date values
			DateTime minDbDate = new DateTime(2000, 1, 1);
			DateTime maxDbDate = new DateTime(2100, 1, 1);
			// Dates outside 2000–2100 leave the current list in place and build no query.
			if (dateFrom < minDbDate || dateFrom > maxDbDate ||
			    dateTo < minDbDate || dateTo > maxDbDate)
			{
				return;
			}
			
			// Adding a day makes BETWEEN cover tables opened at any time on the last chosen day.
			dateTo = dateTo.AddDays(1);

			if (!Globals.Offline)
			{
				// Every item gets id 0, so tables are told apart only by the "(hall)table"
				// description that SelectedTablesConditon parses.
				clbTables.ListFillSql = new string[] { 
				    "SELECT 0 id", 
				    ", '(' || CAST(tt.hall_num AS VARCHAR(30)) || ')' || CAST(tt.table_num AS VARCHAR(30)) description ",
				    "FROM trans_tables tt ",
				    "WHERE tt.opening_time BETWEEN " + SqlHelper.ToChar(dateFrom) + " AND " + SqlHelper.ToChar(dateTo),
				    "GROUP BY tt.hall_num, tt.table_num ",
				    "ORDER BY tt.hall_num, tt.table_num "
				};

				clbTables.FillListBox();
			}
			
		}
		#endregion

		private int GetVisibilityCriteriaId()
		{
			int result = SafeConvert.ToInt32(Globals.Operator["visibility_criteria_id"]);
			// A DBNull combo value falls back to the operator's own visibility criteria.
			if (this.cbVisibilityCriteria.DbValue != DBNull.Value)
			{
				result = SafeConvert.ToInt32(this.cbVisibilityCriteria.DbValue);
			}
			return result;
		}
		private void BindDbCheckedListEvent()
		{
			foreach (var c in CheckedListBoxes)
			{
				c.SearchTextChanged += new EventHandler(SearchTextChanged);
				c.ItemCheck += new DevExpress.XtraEditors.Controls.ItemCheckEventHandler(ItemCheck);
			}
		}

		void SearchTextChanged(object sender, EventArgs e)
		{
			EnableClearButton();
		}

		void ItemCheck(object sender, DevExpress.XtraEditors.Controls.ItemCheckEventArgs e)
		{
			EnableClearButton();
		}

		private void btnClear_Click(object sender, System.EventArgs e)
		{
			foreach (var c in CheckedListBoxes)
			{
				c.Clear();	
			}
		}

		private void EnableClearButton()
		{
			bool enabled = false;
			foreach (var c in CheckedListBoxes)
			{
				// The loop stops at the first box with search text or a checked item; otherwise
				// the button stays disabled.
				enabled = !string.IsNullOrEmpty(c.SearchText) || c.GetSelectedItemsIDs().Count > 0;
				if (enabled) break;				
			}
			btnClear.Enabled = enabled;
		}
	}
}
