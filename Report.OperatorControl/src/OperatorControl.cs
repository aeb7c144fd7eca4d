/*
 * Builds a per-operator control report from a parameter form. Three SQL texts are assembled from
 * the date, time, shop, till, operator and visibility-criterion editors: a transaction totals
 * query, an activity-log query and a storno query. PrepareReport fixes the order of work: it
 * builds the transactions query before the activities query, fills the typed dataset, lets
 * CalculateExtraColumn merge activity and storno counts into the transaction rows and compute
 * percentages, and only then fills the header labels. The visibility combo feeds both the shop
 * macros in the SQL and the refilling of the three checked lists. The Clear button's enabled state
 * follows the checks and search text in those lists.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;
using QUAVORIX.Admin;
using QUAVORIX.Admin.Components;
using QUAVORIX.Admin.StandardForms;
using QUAVORIX.DbHelper;
using QUAVORIX.SharedData.DbData;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;
using Trl = QUAVORIX.Translation.Trl;

namespace Report.OperatorControl
{
	/// <summary>
	/// Parameter form for the per-cashier control report. Each report row is one operator, built
	/// from transaction totals, activity-log counts and a storno count, which are merged in
	/// CalculateExtraColumn.
	/// </summary>
	public class OperatorControl : ReportParameterForm, IScheduledReport
	{
		/// <summary>
		/// InitializeComponent does not assign this container, so Dispose skips it while it is
		/// null.
		/// </summary>
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Its DbValue goes through SqlHelper.ToChar for the bookkeeping_date filters, while its
		/// DateTime.Date is used for the activity timestamp range and the header date range.
		/// </summary>
		private QUAVORIX.Admin.Components.DbDateEdit edDateFrom;
		/// <summary>
		/// Inclusive upper bound of the date range, both in the bookkeeping_date BETWEEN and,
		/// extended to the last second of the day, in the activity timestamp BETWEEN.
		/// </summary>
		private QUAVORIX.Admin.Components.DbDateEdit edDateTo;
		/// <summary>
		/// Placed beside the Parameters set label; in this class it is only configured in
		/// InitializeComponent.
		/// </summary>
		private QUAVORIX.Admin.Components.DbReportParameterSaver dbReportParameterSaver;
		private QUAVORIX.Admin.Components.QUAVORIXLabelControl lblDateFrom;
		private QUAVORIX.Admin.Components.QUAVORIXLabelControl lblDateTo;
		private QUAVORIX.Admin.Components.QUAVORIXLabelControl lblParametersSet;
		private DevExpress.XtraEditors.GroupControl gbShops;
		/// <summary>
		/// Filled from shops through the !!ShopsFilter macro. Its checked IDs filter t.shop_id or
		/// shops.id, and with nothing checked no shop ID filter is added.
		/// </summary>
		private QUAVORIX.Admin.Components.DbCheckedListBox clbShops;
		private DevExpress.XtraEditors.GroupControl gbTills;
		/// <summary>
		/// Filled from tills joined to shops through !!ShopsFilter. Its checked IDs filter
		/// t.till_id or tills.id in the queries.
		/// </summary>
		private QUAVORIX.Admin.Components.DbCheckedListBox clbTills;
		private DevExpress.XtraEditors.GroupControl gbOperators;
		/// <summary>
		/// Filled through !!VisibilityChildFilter and ordered by code. Its checked IDs filter
		/// t.operator_id or a.operator_id in all three queries.
		/// </summary>
		private QUAVORIX.Admin.Components.DbCheckedListBox clbOperators;
		private QUAVORIX.Admin.Components.QUAVORIXLabelControl lblTimeTo;
		private QUAVORIX.Admin.Components.QUAVORIXLabelControl lblTimeFrom;
		/// <summary>
		/// Inclusive upper bound of the daily minute window, read with Convert.ToInt32 from DbValue
		/// by every query builder.
		/// </summary>
		private QUAVORIX.Admin.Components.DbTimeEdit edTimeTo;
		/// <summary>
		/// Inclusive lower bound of the daily minute window, starting at 0 so the window begins at
		/// midnight.
		/// </summary>
		private QUAVORIX.Admin.Components.DbTimeEdit edTimeFrom;
		/// <summary>
		/// Its DbValue drives GetVisibilityCriteriaId. The fill SQL keeps only criteria whose
		/// category applies to reports, or that have no category at all.
		/// </summary>
		protected QUAVORIX.Admin.Components.DbSearchComboBox cbVisibilityCriteria;
		protected QUAVORIX.Admin.Components.QUAVORIXLabelControl lblVisibilityCriteria;
		/// <summary>
		/// When checked, SetReportLayoutVariables overwrites the report's legend text.
		/// </summary>
		private QUAVORIX.Admin.Components.DbCheckEdit chkShowLegend;
		/// <summary>
		/// Starts disabled, and EnableClearButton switches it as the lists change.
		/// </summary>
		private DevExpress.XtraEditors.SimpleButton btnClear;
		/// <summary>
		/// Label shown beside cbCustomReports, the report version selector.
		/// </summary>
		private QUAVORIX.Admin.Components.QUAVORIXLabelControl lblCustomReport;

		/// <summary>
		/// Tells the base form which report class this form produces. It matches the
		/// OperatorControlReport created in PrepareReport.
		/// </summary>
		public override Type MasterReportType
		{
			get { return typeof (OperatorControlReport); }
		}

		public OperatorControl()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Both dates default to today. The time editors keep their designer defaults, so From is 0
		/// and To is 1439, covering the whole day.
		/// </summary>
		private void OperatorControl_Load(object sender, EventArgs e)
		{
			// Set periods default values
			edDateFrom.DbValue = DateTime.Now.Date;
			edDateTo.DbValue = DateTime.Now.Date;
			// Hooks every list in CheckedListBoxes to the Clear button logic, so the button state
			// follows both checks and search text.
			BindDbCheckedListEvent();
			// Passes the shop list, the till list and the visibility combo to the base form's
			// currency filter registration.
			RegisterCurrencyFilterControls(clbShops, clbTills, cbVisibilityCriteria);
		}

		/// <summary>
		/// The visibility combo is only set once the form is shown, so its default is the logged-in
		/// operator's own visibility criterion.
		/// </summary>
		private void OperatorControl_Shown(object sender, EventArgs e)
		{
			// Convert.ToInt32 throws InvalidCastException if the operator's visibility_criteria_id
			// is DBNull, whereas GetVisibilityCriteriaId uses SafeConvert for the same field.
			cbVisibilityCriteria.DbValue = Convert.ToInt32(Globals.Operator["visibility_criteria_id"]);
		}

		/// <summary>
		/// Builds the per-operator totals from transaction items. Amounts wrapped in €[...] are
		/// converted by ApplyChangeRatio. Netto and the percent, cancelled and drawer columns come
		/// back as 0 and are filled in afterwards.
		/// </summary>
		private string CreateOperatorTransactionsQuery()
		{
			// 操作員単位の取引金額、注文商品数、取引数などの統計
			string query =
				"select " +
				"  o.id as operator_id, " + // 操作員 ID
				"  o.code as operator_code, " + // 操作員コード
				"  o.description as operator_description, " + // 操作員の説明
				"  sum(€[" + // 毛額（転換対象）
					"case " +
					"  when " +
					"    t.delete_operator_id is null " + // 取引が削除されていない
					"  then" +
					"    (case when ta.delete_operator_id is null then " + // 取引物品が削除されていない場合
							"(case when ta.causal_operator_id is null then " + // 取引項目の原因演算子が null である
							"	(coalesce(ta.price,0))" +
							" else" +
							" 	0" +
							" end)" +
						" else 0" +
						" end)" +
					" else 0" +
					" end]) as brutto_amount, " +
				"  sum(€[" + // ディスカウント額（変換対象）
					"case " +
					"  when " +
					"    t.delete_operator_id is null " + // 取引が削除されていない
					"  then" +
					"    (case when ta.delete_operator_id is null then " + // 取引物品が削除されていない場合
							"(coalesce(ta.discount,0))" + //総額からの割引額
						" else 0" +
						" end)" +
					" else 0" +
					" end]) as discount_amount, " +
				"  sum(€[" + // プロモーションの割引額
					"case " +
					"  when " +
					"    t.delete_operator_id is null " + // 取引が削除されていない
					"  then" +
					"    (case when ta.delete_operator_id is null then " + // 取引物品が削除されていない場合
							"(coalesce(ta.promotion_discount,0))" + // 総額からのプロモーション割引額
						" else 0" +
						" end)" +
					" else 0" +
					" end]) as promotion_amount, " +
				"  0 as netto_amount, " + // 実額（転換対象）
				"  sum(€[case when a.article_type = 2 then ta.price else 0 end]) as no_turnover_article_amount, " + // タイプ 2 (非回転) の勘定項目に対するアイテム価格
				"  count(distinct t.id) as transactions_count, " + // 取引 ID 数。 個別の取引のみ
				"  count(distinct case when t.delete_operator_id = o.id then t.id else null end) " + //取引削除 操作員 ID とこの操作員 ID が一致する場合、取引 ID、それ以外は無効です
					"as deleted_transactions_count, " +
				"  sum(case when ta.delete_operator_id = o.id then 1 else 0 end) as deleted_articles_count, " + // 同上、アイテム用
				"  abs(sum(case when ta.qty_weight < 0 then 1 else 0 end)) as negative_articles_count, " + // 負の数量を持つすべての商品の数
				"  coalesce(sum(case when ta.causal_operator_id = o.id then " +
					"(case when ac.causal_type = 1 then 1 else 0 end) else 0 end),0) as offered_articles_count, " + // 与えられる因果タイプのすべての商品
				"  coalesce(sum(case when ta.causal_operator_id = o.id then " +
					"(case when ac.causal_type = 2 then 1 else 0 end) else 0 end),0) as discarded_articles_count, " + // 廃棄が因果関係の種類であるすべての商品
				"  count(*) as articles_count, " + // 建値物品の総数
				"  0 as cancelled_transactions_count, " +
				"  0 as cancelled_articles_count, " +
				"  0 as drawer_opens_count, " +
				"  0 as transactions_percent, " +
				"  0 as articles_percent, " +
				"  0 as drawer_opens_percent, " +
				"  0 as articles_typed, " +
				
				"  count(" + 
				"     case when t.delete_operator_id is null" + // 取引が削除されていない
				"      then (case when ta.delete_operator_id " + //アイテムにも同じロジック
					"           is null then 1 " +
					"           else null end) " + // 削除されたデータの場合はヌル
				"    else null end) " + //削除された場合、ヌルは計数されない
					"as articles_sold " +
				
				"from " +
				"  trans_articles ta " +
				"  left join article_causals ac on (ta.causal_id = ac.id), " +
				"  transactions t, " +
				"  operators o, " +
				"  articles a, " +
				"  shops, " +
				"  tills " +
				"where " +
				"  t.till_id = tills.id and tills.shop_id = shops.id and " +
				"  t.id = ta.transaction_id and " +
				"  t.operator_id = o.id and " +
				"  ta.article_id = a.id ";

			//開始時刻と終了時刻間のフィルタリング
			int fromTime = Convert.ToInt32(edTimeFrom.DbValue);
			// Equal bounds are allowed and keep a single minute. For example, 600 and 600 keep
			// only transactions dated in the 10:00 minute.
			int toTime = Convert.ToInt32(edTimeTo.DbValue);

			// A reversed time window is reset to the full day, both in the editors and locally.
			// The activity and storno queries read the editors later, so they get the reset values
			// only because this query is built first.
			if (fromTime > toTime)
			{
				edTimeFrom.DbValue = 0;
				// Times are minutes since midnight, compared with DATE_MINUTES. 1439 is 23 * 60 +
				// 59, the 23:59 minute.
				edTimeTo.DbValue = 1439;
				fromTime = 0;
				toTime = 1439;
				// The message does not stop the build, so the report still runs with the full-day
				// window.
				MessageBox.Show(Trl.T("Date from can not be bigger than date to, time fields has been reset"));
			}

			// The time window is applied to every day in the date range, not to the span from the
			// first date to the last. For example, 09:00 to 12:00 over three days keeps only the
			// mornings.
			query += string.Format("AND (DATE_MINUTES(t.trans_date) >={0} AND DATE_MINUTES(t.trans_date) <={1}) ", fromTime, toTime);
			// The !!ShopsFilter macro, together with the macro chosen for the visibility
			// criterion, limits rows to the shops that criterion allows. Empty selections in the
			// lists add no ID filter.
			query += "!!ShopsFilter " + VisibilityAnalyser.GetShopIDMacroFromVisibility(GetVisibilityCriteriaId().ToString()) +
					SqlHelper.GetIdListSqlFilter("t.shop_id", clbShops.GetSelectedItemsIDs()) +
					SqlHelper.GetIdListSqlFilter("t.till_id", clbTills.GetSelectedItemsIDs()) +
					SqlHelper.GetIdListSqlFilter("t.operator_id", clbOperators.GetSelectedItemsIDs()) +
					"AND t.bookkeeping_date BETWEEN " + SqlHelper.ToChar(edDateFrom.DbValue) + " AND " + SqlHelper.ToChar(edDateTo.DbValue) +
					"group by o.id, o.code, o.description order by o.code";

			// This must run after the query text is complete, because it rewrites the €[...]
			// amount markers using the "t" alias.
			query = ApplyChangeRatio(query, "t");

			// The result becomes the operators_transactions_data table in PrepareReport. Its
			// column names must match that typed table.
			return query;
		}

		/// <summary>
		/// Builds per-operator counts from the activity log. Activity type 3 counts cancelled
		/// transactions. Type 2 counts cancelled articles. Type 6 counts drawer opens only when the
		/// function code is 1 or 11.
		/// </summary>
		private string CreateOperatorActivitiesQuery()
		{
			// オペレータ単位の活動統計（ドロワーを開くなど）
			string query =
				"select " +
				"  a.operator_id as operator_id, " + // 操作員 ID
				"  sum(case when activity_type = 3 " + // 取引の取り消し
					"then 1 else 0 end) as cancelled_transactions_count, " +
				"  sum(case when activity_type = 2 " + // 記事がキャンセルされた（delete_trans_item）
					"then 1 else 0 end) as cancelled_articles_count, " +
				"  sum(case when activity_type = 6 then " +
					"		(case when function_code in (1,11) then 1 else 0 end) " +
					"else 0 end) as drawer_opens_count " + //タイプ 6 (取引機能) で関数コードが 1 または 11 の場合
				
				"from " +
				"	activity_log a, tills, shops " +
				"where " +
				"	a.till_id = tills.id and tills.shop_id = shops.id ";

			//開始時刻と終了時刻間のフィルタリング
			int fromTime = Convert.ToInt32(edTimeFrom.DbValue);
			// There is no reversed-window check here. If this method ran alone with From after To,
			// the minute filter below would match no rows, because no value is both at least From
			// and at most To.
			int toTime = Convert.ToInt32(edTimeTo.DbValue);

			// Filters on activity_timestamp, so the window applies to when each logged activity
			// happened, not to a transaction date.
			query += string.Format("AND (DATE_MINUTES(a.activity_timestamp) >={0} AND DATE_MINUTES(a.activity_timestamp) <={1}) ", fromTime, toTime);

			// The activity log has no bookkeeping date, so the day range runs from the start of
			// the From day to 23:59:59 on the To day. For example, 1 to 3 March becomes 1 March
			// 00:00:00 to 3 March 23:59:59.
			query += "!!ShopsFilter " + VisibilityAnalyser.GetShopIDMacroFromVisibility(GetVisibilityCriteriaId().ToString()) +
					SqlHelper.GetIdListSqlFilter("shops.id", clbShops.GetSelectedItemsIDs()) +
					SqlHelper.GetIdListSqlFilter("tills.id", clbTills.GetSelectedItemsIDs()) +
					SqlHelper.GetIdListSqlFilter("a.operator_id", clbOperators.GetSelectedItemsIDs()) +
					"AND a.activity_timestamp BETWEEN " + SqlHelper.TO_DATE(edDateFrom.DateTime.Date, false) + " AND " + SqlHelper.TO_DATE(edDateTo.DateTime.Date.AddDays(1).AddSeconds(-1), false) +
					" group by a.operator_id ";

			// Grouped by operator_id only, so the relation from a transaction row finds at most
			// one activity row for its operator.
			return query;
		}

		/// <summary>
		/// オペレータごとの取消（ストルノ）取引数
		/// </summary>
		private string CreateOperatorsStornoTransactionsQuery()
		{
			
			// Counts transactions that have a link of type 1. Causals that are excluded from
			// statistics are skipped, while transactions without a causal are kept.
			string result = "SELECT t.operator_id operator_id, COUNT(*) total\r\n" +
			                "                      FROM transactions t " +
			                "                      INNER JOIN transaction_links tl ON tl.transaction_id = t.id " +
			                "                      LEFT JOIN transaction_causals tcau ON(tcau.id = t.transaction_causal_id)\r\n" +
			                "                      WHERE (COALESCE(tcau.in_statistics, 1) = 1) AND tl.link_type = 1 \r\n" +
			                "                      AND t.bookkeeping_date BETWEEN " + SqlHelper.ToChar(edDateFrom.DbValue) + " AND " + SqlHelper.ToChar(edDateTo.DbValue);

			// Read again from the editors, so this query uses the same minute window as the other
			// two queries.
			int fromTime = Convert.ToInt32(edTimeFrom.DbValue);
			int toTime = Convert.ToInt32(edTimeTo.DbValue);

			// The leading space is needed because the text before it ends directly after the date
			// literal from ToChar.
			result += string.Format(" AND (DATE_MINUTES(t.trans_date) >={0} AND DATE_MINUTES(t.trans_date) <={1}) ", fromTime, toTime);
			// Each ID filter comes from the same lists as in the other queries. GROUP BY yields
			// one total per operator.
			result +=
					SqlHelper.GetIdListSqlFilter("t.shop_id", clbShops.GetSelectedItemsIDs()) +
					SqlHelper.GetIdListSqlFilter("t.till_id", clbTills.GetSelectedItemsIDs()) +
					SqlHelper.GetIdListSqlFilter("t.operator_id", clbOperators.GetSelectedItemsIDs()) +
					"GROUP BY t.operator_id ";
			// CalculateExtraColumn looks rows up by operator_id and reads total, so these two
			// aliases must stay as they are.
			return result;
		}

		/// <summary>
		/// Fills the report header with the printing operator, the selected shops, tills and
		/// operators (shown as "All" when none are chosen), the date and time ranges, and both
		/// visibility criteria.
		/// </summary>
		private void SetReportLayoutVariables(OperatorControlReport report)
		{
			// The code and description of the logged-in operator fill the two placeholders, for
			// example "Printed by 12 Smith" with code 12.
			report.xrlPrintedBy.Text = TranslateReport("Printed by {0} {1}", Globals.Operator["code"].ToString(), Globals.Operator["description"].ToString());

			// The translated All text is what GetCodesFromIDs receives for an empty selection. The
			// same pattern repeats for tills and operators.
			var codes = GetCodesFromIDs("shops", clbShops.GetSelectedItemsIDs(), TranslateReport("All"), true);
			report.xrlShops.Text = codes;

			codes = GetCodesFromIDs("tills", clbTills.GetSelectedItemsIDs(), TranslateReport("All"), true);
			report.xrlTills.Text = codes;

			codes = GetCodesFromIDs("operators", clbOperators.GetSelectedItemsIDs(), TranslateReport("All"), true);
			report.xrlOperators.Text = codes;

			// The "d" format is the short date pattern of the current culture, so the header
			// follows the user's locale.
			report.xrlDateRange.Text = TranslateReport("Date range: {0} - {1}", 
			edDateFrom.DateTime.ToString("d"), edDateTo.DateTime.ToString("d"));
			
			// This one is the criterion chosen in the form.
			var vc = Globals.SelectRecord("select code, description from visibility_criteria where id = " + GetVisibilityCriteriaId());
			// The id comes from GetVisibilityCriteriaId as an integer, so the combo's fallback to
			// the operator's criterion applies here too.
			report.xrlVisibilityCriteria.Text = string.Format("{0} {1}", vc["code"], vc["description"]);

			// This one is the logged-in operator's own criterion, which may differ from the chosen
			// one.
			var operatorCriterion = Globals.SelectRecord("select code, description from visibility_criteria where id = " + Globals.Operator["visibility_criteria_id"]);
			// The raw operator field is formatted into the SQL. The result is printed with a
			// translated Visibility prefix, while the chosen criterion above has none.
			report.xrlVisibility.Text = TranslateReport("Visibility: {0} {1}", operatorCriterion["code"], operatorCriterion["description"]);

			// The "t" format is the short time pattern of the current culture, giving for example
			// 09:00 - 12:00.
			report.xrlTimeFrame.Text = string.Format("{0} - {1}", edTimeFrom.Time.ToString("t"), edTimeTo.Time.ToString("t"));
			
			// The legend text is only set when the box is checked. Otherwise the report keeps its
			// design-time legend text.
			if (chkShowLegend.Checked)
			{
			// Each description carries its own trailing newline inside the translated text, so a
			// translation that drops it merges two legend lines.
			report.xrlLegend.Text = 
				TranslateReport("Brutto") + ":               \t" + TranslateReport("the amount of all the valid transactions not considering the discount or promotions.\n") +
				TranslateReport("Discount") + ":               \t" + TranslateReport("the amount of the discounts\n") +
				TranslateReport("Promotion") + ":               \t" + TranslateReport("the amount of the promotion discounts\n") +
				TranslateReport("Netto") + ":               \t" + TranslateReport("the amount paid by the customers, brutto - discount - promotion.\n") +
				TranslateReport("No turnover amount") + ":\t" + TranslateReport("the amount of the non turnover articles (tipically the TIP) belonging to a transaction made by the operator.\n") +
				TranslateReport("Transaction count") + ":\t" + TranslateReport("the number of transactions made by the operator, including the deleted ones.\n") +
				TranslateReport("Transactions voided") + ":\t" + TranslateReport("the number of transaction deleted by the operator and using the functions 4x, the transaction is still present in the DB, flagged as deleted.\n") +
				TranslateReport("Transactions deleted") + ":\t" + TranslateReport("the number of transactions deleted by the operator using the function 'cancel', the transaction is not anymore in the DB.\n") +
				TranslateReport("Transactions %") + ":               \t" + TranslateReport("(transactions deleted + transactions cancelled) / transactions count + transactions cancelled).\n") +
				TranslateReport("Drawer opens") + ":\t" + TranslateReport("the number of times the drawer has been opened by the operator.\n") +
				TranslateReport("Drawer %") + ":               \t" + TranslateReport("drawer opens / transactions count\n") +
				TranslateReport("Articles typed") + " *:\t" + TranslateReport("the number of articles sold in transactions made by the operator, including the deleted articles and articles belonging to a deleted transaction + the articles cancelled.\n") +
				TranslateReport("Articles voided") + " *:\t" + TranslateReport("the number of articles deleted(void article) by the operator belonging to both a valid or deleted transaction.\n") +
				TranslateReport("Articles deleted") + " *:\t" + TranslateReport("the number of articles cancelled(delete transaction item) by the operator.\n") +
				TranslateReport("Articles %") + ":               \t" + TranslateReport("(articles deleted + articles cancelled) / (articles typed).\n") +
				TranslateReport("Articles offered") + " *:\t" + TranslateReport("the number of articles offered by the operator belonging to both a valid or deleted transaction.\n") +
				TranslateReport("Articles discarded") + " *:\t" + TranslateReport("the number of articles discarded by the operator belonging to both a valid or deleted transaction.\n") +
				TranslateReport("Articles sold") + " *:          \t" + TranslateReport("the number of articles sold and not cancelled in a valid transaction belonging to the operator, this is not (articles typed - articles cancelled - articles deleted).\n") +
				TranslateReport("*All the articles field does not sum the quantity, but consider every transaction article as 1. \nSelling twice an article will result in a count of 2, selling the same article once with quantity 2 will result in a count of 1.");
			}
		}

		/// <summary>
		/// The report is executed only when PrepareReport returns true. When the queries fail, this
		/// handler shows nothing and returns.
		/// </summary>
		private void btnStart_Click(object sender, EventArgs e)
		{
			DevExpress.XtraReports.UI.XtraReport preparedReport;
			DataSet data;
			if (PrepareReport(out preparedReport, out data))
			{
				ExecuteReport(preparedReport, data, true, null, true);
			}
		}

		/// <summary>
		/// Returns false when the queries fail. In that case the report is not executed, and the
		/// out values are left holding an empty dataset and report.
		/// </summary>
		protected override bool PrepareReport(out DevExpress.XtraReports.UI.XtraReport report, out DataSet data)
		{
			// Typed dataset whose two tables and their relation receive the query results.
			OperatorControlDataset dataset = new OperatorControlDataset();
			OperatorControlReport objReport = new OperatorControlReport();

			// Set the data source for the report
			data = dataset;
			report = objReport;

			// load and set custom reports
			cbCustomReports.LoadReportState(report);

			// Query building operations
			ReportQueries queries = new ReportQueries();
			// The dataset names must match its table names. The percent step relies on the
			// relation between the two tables to find each operator's activity row.
			queries.Add(dataset, "operators_transactions_data", CreateOperatorTransactionsQuery());
			// Built second on purpose: the transactions query may first reset the time editors,
			// and this builder reads them afterwards.
			queries.Add(dataset, "operators_activities_data", CreateOperatorActivitiesQuery());

			// Query execution
			if (!SelectDataTables(queries))
			{
				return false;
			}

			// Runs after the data is loaded, because it reads and rewrites the transaction rows in
			// place.
			CalculateExtraColumn(ref dataset);

			cbCustomReports.LoadReportState(report);

			// The header is filled only after the data and the custom report state are in place.
			SetReportLayoutVariables(objReport);
			
			// Hands the report's currency label to the base form, passing false through unchanged.
			RegisterCurrencyLabel(objReport.xrlCurrency, false);

			return true;
		}

		/// <summary>
		/// Merges the activity counts and the storno count into each transaction row and computes
		/// the percentages. Operators with no activity row keep the zeros produced by the SQL and
		/// get no storno count added.
		/// </summary>
		private void CalculateExtraColumn(ref OperatorControlDataset operatorDataset)
		{
			// One row per operator, ordered by operator code as in the transactions query.
			OperatorControlDataset.operators_transactions_dataDataTable transactionsDataTable =
				operatorDataset.operators_transactions_data;

			// The storno query runs here rather than through ReportQueries, so its result is a
			// separate DbDataTable outside the typed dataset.
			DbDataTable stornoTransactionTable = Globals.SelectTable(CreateOperatorsStornoTransactionsQuery());

			// Rows are changed in place, so the report reads the merged values from this same
			// table.
			foreach (var operatorTransactionsData in transactionsDataTable)
			{
				// The relation lookup returns the matching activity rows. None means the operator
				// had no logged activity in the chosen window, and the row is left as the SQL
				// produced it.
				if (operatorTransactionsData.Getoperators_activities_dataRows().Length != 0)
				{
					// Index 0 is the only row, because the activities query groups by operator_id.
					var operatirs_activities_data = operatorTransactionsData.Getoperators_activities_dataRows()[0];

					// avoid division by zero
					if (operatorTransactionsData.articles_count + operatirs_activities_data.cancelled_articles_count != 0)
					{
						// For example, 3 cancelled plus 2 deleted articles over 95 articles plus 5
						// cancelled give 5 / 100 * 100 = 5. The decimal casts prevent integer
						// division, which would truncate to 0.
						operatorTransactionsData.articles_percent =
							(operatirs_activities_data.cancelled_articles_count +
							 (decimal) operatorTransactionsData.deleted_articles_count)
							/ (operatorTransactionsData.articles_count +
							   (decimal) operatirs_activities_data.cancelled_articles_count)*100;
					}
					else
					{
						// A null percent prints as blank rather than 0.
						operatorTransactionsData["articles_percent"] = null;
					}

					// avoid division by zero
					if (operatorTransactionsData.transactions_count
						+ operatirs_activities_data.cancelled_transactions_count != 0)
					{
						// For example, 1 cancelled plus 3 deleted transactions over 39 plus 1 give
						// 4 / 40 * 100 = 10.
						operatorTransactionsData.transactions_percent =
							(operatirs_activities_data.cancelled_transactions_count +
							 (decimal) operatorTransactionsData.deleted_transactions_count)
							/ (operatorTransactionsData.transactions_count +
							   (decimal) operatirs_activities_data.cancelled_transactions_count)*100;
					}
					else
					{
						operatorTransactionsData["transactions_percent"] = null;
					}

					// avoid division by zero
					if (operatorTransactionsData.transactions_count != 0)
					{
						// Worked example: 6 drawer opens over 20 transactions give 6 / 20 * 100 =
						// 30.
						operatorTransactionsData.drawer_opens_percent =
                             operatirs_activities_data.drawer_opens_count /
							(decimal) operatorTransactionsData.transactions_count*100;
					}
					else
					{
						operatorTransactionsData["drawer_opens_percent"] = null;
					}

					// Copied after the percentages, so the row shows the same activity counts that
					// those percentages were computed from.
					operatorTransactionsData.cancelled_transactions_count =
						operatirs_activities_data.cancelled_transactions_count;
					operatorTransactionsData.cancelled_articles_count =
						operatirs_activities_data.cancelled_articles_count;

					

					// The storno count is added after transactions_percent has been computed, so
					// that percentage does not include it. If the operator has no storno row, the
					// lookup yields null and nothing is added.
					operatorTransactionsData.deleted_transactions_count += SafeConvert.ToInt32(stornoTransactionTable.GetRecordByID("operator_id", operatorTransactionsData.operator_id)?["total"]);
					// drawer_opens_percent above read the count from the activity row, so copying
					// it into the transaction row last does not affect the percent.
					operatorTransactionsData.drawer_opens_count = operatirs_activities_data.drawer_opens_count;

				}
			}
		}

		/// <summary>
		/// Macros are switched to the chosen criterion only while the three lists refill. They are
		/// then put back to the operator's own criterion, so other screens keep the operator's
		/// scope.
		/// </summary>
		private void CbVisibilityCriteria_EditValueChanged(object sender, EventArgs e)
		{
			// While the chosen criterion's macros are active, FillListBox runs each list's SQL
			// with that criterion's shop and visibility filters.
			VisibilityAnalyser.RefreshVisibilityMacros(GetVisibilityCriteriaId().ToString(), QUAVORIX.Admin.Admin.ReadOnlyPricelevelIDs);
			clbOperators.FillListBox();
			clbShops.FillListBox();
			clbTills.FillListBox();
			// The operator's own macros are restored, but the combo keeps the chosen value. The
			// report queries get the chosen shop macro separately through GetVisibilityCriteriaId.
			VisibilityAnalyser.RefreshVisibilityMacros(Globals.Operator["visibility_criteria_id"].ToString(), QUAVORIX.Admin.Admin.ReadOnlyPricelevelIDs);
		}

		/// <summary>
		/// Falls back to the operator's own criterion while the combo holds no value.
		/// </summary>
		private int GetVisibilityCriteriaId()
		{
			// For example, with the combo empty and the operator's criterion 4, the result is 4.
			int id = SafeConvert.ToInt32(Globals.Operator["visibility_criteria_id"]);
			// Only DBNull counts as empty. Any other value replaces the operator's criterion.
			if (cbVisibilityCriteria.DbValue != DBNull.Value)
				id = SafeConvert.ToInt32(cbVisibilityCriteria.DbValue);
			return id;
		}

		private void BindDbCheckedListEvent()
        {
            // CheckedListBoxes comes from the base form. btnClear_Click and EnableClearButton walk
            // the same collection.
            foreach (DbCheckedListBox dbCheckedListBox in CheckedListBoxes)
            {
                dbCheckedListBox.SearchTextChanged += SearchTextChanged;
                dbCheckedListBox.ItemCheck += ItemCheck;
            }
        }

        /// <summary>
        /// Both list handlers ignore their arguments and recompute the button state from all lists.
        /// </summary>
        private void ItemCheck(object sender, DevExpress.XtraEditors.Controls.ItemCheckEventArgs e)
        {
            EnableClearButton();
        }

        private void SearchTextChanged(object sender, EventArgs e)
        {
            EnableClearButton();
        }

		/// <summary>
		/// After clearing, any list with no checked items adds no ID filter, so the queries cover
		/// all of its shops, tills or operators.
		/// </summary>
		private void btnClear_Click(object sender, EventArgs e)
		{
			foreach (DbCheckedListBox checkedListBox in this.CheckedListBoxes)
			{
				checkedListBox.Clear();
			}
		}

		/// <summary>
		/// The button is enabled as soon as any list has search text or a checked item. The loop
		/// stops at the first such list.
		/// </summary>
		private void EnableClearButton()
        {
			// Stays false when CheckedListBoxes is empty, so the button is then disabled.
			bool enableButton = false;
			foreach (DbCheckedListBox checkedListBox in this.CheckedListBoxes)
			{
				// Search text alone is enough to enable the button, even with no items checked.
				enableButton = !string.IsNullOrEmpty(checkedListBox.SearchText) || checkedListBox.GetSelectedItemsIDs().Count > 0;

				if (enableButton)
					break;
			}
            btnClear.Enabled = enableButton;
        }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Only the managed container is disposed here, and only when disposing is true.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			// Base disposal runs in every case, after the container.
			base.Dispose(disposing);
		}
		
		#region Windows Forms Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.edDateFrom = new QUAVORIX.Admin.Components.DbDateEdit();
			this.edDateTo = new QUAVORIX.Admin.Components.DbDateEdit();
			this.dbReportParameterSaver = new QUAVORIX.Admin.Components.DbReportParameterSaver();
			this.lblDateFrom = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
			this.lblDateTo = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
			this.lblParametersSet = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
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
			this.cbVisibilityCriteria = new QUAVORIX.Admin.Components.DbSearchComboBox();
			this.lblVisibilityCriteria = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
			this.chkShowLegend = new QUAVORIX.Admin.Components.DbCheckEdit();
			this.btnClear = new DevExpress.XtraEditors.SimpleButton();
			this.lblCustomReport = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
			this.gcPageOrientation.BeginInit();
			this.gcPageOrientation.SuspendLayout();
			this.rdGroupPortrait.Properties.BeginInit();
			this.rdGroupLandscape.Properties.BeginInit();
			this.cbReportLanguage.Properties.BeginInit();
			this.cbCurrency.Properties.BeginInit();
			this.edDateFrom.Properties.CalendarTimeProperties.BeginInit();
			this.edDateFrom.Properties.BeginInit();
			this.edDateTo.Properties.CalendarTimeProperties.BeginInit();
			this.edDateTo.Properties.BeginInit();
			this.gbShops.BeginInit();
			this.gbShops.SuspendLayout();
			this.clbShops.BeginInit();
			this.gbTills.BeginInit();
			this.gbTills.SuspendLayout();
			this.clbTills.BeginInit();
			this.gbOperators.BeginInit();
			this.gbOperators.SuspendLayout();
			this.clbOperators.BeginInit();
			this.edTimeTo.Properties.BeginInit();
			this.edTimeFrom.Properties.BeginInit();
			this.cbVisibilityCriteria.Properties.BeginInit();
			this.chkShowLegend.Properties.BeginInit();
			this.SuspendLayout();
			// 
			// btnClose
			// 
			this.btnClose.Location = new System.Drawing.Point(688, 524);
			this.btnClose.Size = new System.Drawing.Size(95, 38);
			this.btnClose.TabIndex = 23;
			// 
			// btnStart
			// 
			this.btnStart.Location = new System.Drawing.Point(12, 524);
			this.btnStart.Size = new System.Drawing.Size(96, 38);
			this.btnStart.TabIndex = 22;
			this.btnStart.Click += new System.EventHandler(this.btnStart_Click);
			// 
			// lblTitle
			// 
			this.lblTitle.Appearance.Font = new System.Drawing.Font("Tahoma", 18F);
			this.lblTitle.Appearance.ForeColor = System.Drawing.Color.Firebrick;
			this.lblTitle.Appearance.Options.UseFont = true;
			this.lblTitle.Appearance.Options.UseForeColor = true;
			this.lblTitle.Appearance.Options.UseTextOptions = true;
			this.lblTitle.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.lblTitle.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.lblTitle.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
			this.lblTitle.Size = new System.Drawing.Size(792, 46);
			this.lblTitle.TabIndex = 0;
			this.lblTitle.Text = "Operator control";
			// 
			// gcPageOrientation
			// 
			this.gcPageOrientation.Location = new System.Drawing.Point(215, 517);
			this.gcPageOrientation.Visible = true;
			// 
			// rdGroupPortrait
			// 
			this.rdGroupPortrait.Size = new System.Drawing.Size(75, 20);
			// 
			// rdGroupLandscape
			// 
			this.rdGroupLandscape.Size = new System.Drawing.Size(75, 20);
			// 
			// lCustomReports
			// 
			this.lCustomReports.Appearance.Options.UseTextOptions = true;
			this.lCustomReports.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.lCustomReports.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.lCustomReports.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
			// 
			// cbCustomReports
			// 
			this.cbCustomReports.Location = new System.Drawing.Point(540, 80);
			this.cbCustomReports.Size = new System.Drawing.Size(236, 20);
			this.cbCustomReports.TabIndex = 65;
			this.cbCustomReports.Visible = true;
			// 
			// cbReportLanguage
			// 
			this.cbReportLanguage.Location = new System.Drawing.Point(130, 110);
			this.cbReportLanguage.Size = new System.Drawing.Size(96, 20);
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
			this.lblReportLanguage.Location = new System.Drawing.Point(16, 112);
			this.lblReportLanguage.Size = new System.Drawing.Size(53, 13);
			this.lblReportLanguage.Visible = true;
			// 
			// cbCurrency
			// 
			this.cbCurrency.Location = new System.Drawing.Point(309, 108);
			this.cbCurrency.Size = new System.Drawing.Size(95, 20);
			this.cbCurrency.Visible = true;
			// 
			// lblCurrency
			// 
			this.lblCurrency.Appearance.Options.UseTextOptions = true;
			this.lblCurrency.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.lblCurrency.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
			this.lblCurrency.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
			this.lblCurrency.Location = new System.Drawing.Point(248, 112);
			this.lblCurrency.Visible = true;
			// 
			// edDateFrom
			// 
			this.edDateFrom.DbController = null;
			this.edDateFrom.DbFieldName = null;
			this.edDateFrom.DbValue = new System.DateTime(2005, 7, 10, 0, 0, 0, 0);
			this.edDateFrom.EditValue = new System.DateTime(2005, 7, 10, 0, 0, 0, 0);
			this.edDateFrom.Location = new System.Drawing.Point(130, 52);
			this.edDateFrom.Name = "edDateFrom";
			this.edDateFrom.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.edDateFrom.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
			this.edDateFrom.Properties.Mask.BeepOnError = true;
			this.edDateFrom.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.DateTimeAdvancingCaret;
			this.edDateFrom.Size = new System.Drawing.Size(96, 20);
			this.edDateFrom.TabIndex = 2;
			// 
			// edDateTo
			// 
			this.edDateTo.DbController = null;
			this.edDateTo.DbFieldName = null;
			this.edDateTo.DbValue = new System.DateTime(2005, 7, 10, 0, 0, 0, 0);
			this.edDateTo.EditValue = new System.DateTime(2005, 7, 10, 0, 0, 0, 0);
			this.edDateTo.Location = new System.Drawing.Point(130, 81);
			this.edDateTo.Name = "edDateTo";
			this.edDateTo.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.edDateTo.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
			this.edDateTo.Properties.Mask.BeepOnError = true;
			this.edDateTo.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.DateTimeAdvancingCaret;
			this.edDateTo.Size = new System.Drawing.Size(96, 20);
			this.edDateTo.TabIndex = 6;
			// 
			// dbReportParameterSaver
			// 
			this.dbReportParameterSaver.Location = new System.Drawing.Point(540, 51);
			this.dbReportParameterSaver.Name = "dbReportParameterSaver";
			this.dbReportParameterSaver.SelectedIndex = -1;
			this.dbReportParameterSaver.Size = new System.Drawing.Size(236, 20);
			this.dbReportParameterSaver.TabIndex = 10;
			// 
			// lblDateFrom
			// 
			this.lblDateFrom.Appearance.Options.UseTextOptions = true;
			this.lblDateFrom.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.lblDateFrom.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.lblDateFrom.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
			this.lblDateFrom.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
			this.lblDateFrom.Location = new System.Drawing.Point(16, 49);
			this.lblDateFrom.Name = "lblDateFrom";
			this.lblDateFrom.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.lblDateFrom.Size = new System.Drawing.Size(108, 25);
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
			this.lblDateTo.Location = new System.Drawing.Point(16, 77);
			this.lblDateTo.Name = "lblDateTo";
			this.lblDateTo.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.lblDateTo.Size = new System.Drawing.Size(108, 26);
			this.lblDateTo.TabIndex = 5;
			this.lblDateTo.Text = "Date to";
			this.lblDateTo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblParametersSet
			// 
			this.lblParametersSet.Appearance.Options.UseTextOptions = true;
			this.lblParametersSet.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.lblParametersSet.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.lblParametersSet.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
			this.lblParametersSet.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
			this.lblParametersSet.Location = new System.Drawing.Point(425, 49);
			this.lblParametersSet.Name = "lblParametersSet";
			this.lblParametersSet.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.lblParametersSet.Size = new System.Drawing.Size(110, 25);
			this.lblParametersSet.TabIndex = 9;
			this.lblParametersSet.Text = "Parameters set";
			this.lblParametersSet.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// gbShops
			// 
			this.gbShops.Controls.Add(this.clbShops);
			this.gbShops.Location = new System.Drawing.Point(413, 138);
			this.gbShops.Name = "gbShops";
			this.gbShops.Size = new System.Drawing.Size(363, 173);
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
			this.clbShops.Location = new System.Drawing.Point(2, 23);
			this.clbShops.Name = "clbShops";
			this.clbShops.NullDescription = null;
			this.clbShops.SearchMinNumChars = 0;
			this.clbShops.SearchText = "";
			this.clbShops.SelectedIndex = -1;
			this.clbShops.ShowSearchEdit = true;
			this.clbShops.Size = new System.Drawing.Size(359, 148);
			this.clbShops.TabIndex = 0;
			// 
			// gbTills
			// 
			this.gbTills.Controls.Add(this.clbTills);
			this.gbTills.Location = new System.Drawing.Point(413, 326);
			this.gbTills.Name = "gbTills";
			this.gbTills.Size = new System.Drawing.Size(363, 162);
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
			this.clbTills.Location = new System.Drawing.Point(2, 23);
			this.clbTills.Name = "clbTills";
			this.clbTills.NullDescription = null;
			this.clbTills.SearchMinNumChars = 0;
			this.clbTills.SearchText = "";
			this.clbTills.SelectedIndex = -1;
			this.clbTills.ShowSearchEdit = true;
			this.clbTills.Size = new System.Drawing.Size(359, 137);
			this.clbTills.TabIndex = 0;
			// 
			// gbOperators
			// 
			this.gbOperators.Controls.Add(this.clbOperators);
			this.gbOperators.Location = new System.Drawing.Point(16, 138);
			this.gbOperators.Name = "gbOperators";
			this.gbOperators.Size = new System.Drawing.Size(388, 351);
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
			this.clbOperators.Location = new System.Drawing.Point(2, 23);
			this.clbOperators.Name = "clbOperators";
			this.clbOperators.NullDescription = null;
			this.clbOperators.SearchMinNumChars = 0;
			this.clbOperators.SearchText = "";
			this.clbOperators.SelectedIndex = -1;
			this.clbOperators.ShowSearchEdit = true;
			this.clbOperators.Size = new System.Drawing.Size(384, 326);
			this.clbOperators.TabIndex = 0;
			// 
			// lblTimeTo
			// 
			this.lblTimeTo.Appearance.Options.UseTextOptions = true;
			this.lblTimeTo.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.lblTimeTo.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.lblTimeTo.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
			this.lblTimeTo.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
			this.lblTimeTo.Location = new System.Drawing.Point(250, 77);
			this.lblTimeTo.Name = "lblTimeTo";
			this.lblTimeTo.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.lblTimeTo.Size = new System.Drawing.Size(80, 26);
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
			this.lblTimeFrom.Location = new System.Drawing.Point(250, 49);
			this.lblTimeFrom.Name = "lblTimeFrom";
			this.lblTimeFrom.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.lblTimeFrom.Size = new System.Drawing.Size(80, 25);
			this.lblTimeFrom.TabIndex = 3;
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
			this.edTimeTo.Location = new System.Drawing.Point(340, 81);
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
			this.edTimeFrom.Location = new System.Drawing.Point(340, 52);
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
        "VISIBILITY_CRITERIA.code, ",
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
			this.cbVisibilityCriteria.Location = new System.Drawing.Point(540, 110);
			this.cbVisibilityCriteria.Name = "cbVisibilityCriteria";
			this.cbVisibilityCriteria.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.cbVisibilityCriteria.SearchColumnNames = new string[] {
        "Code",
        "Description"};
			this.cbVisibilityCriteria.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
			this.cbVisibilityCriteria.Size = new System.Drawing.Size(236, 20);
			this.cbVisibilityCriteria.TabIndex = 12;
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
			this.lblVisibilityCriteria.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
			this.lblVisibilityCriteria.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
			this.lblVisibilityCriteria.Location = new System.Drawing.Point(415, 105);
			this.lblVisibilityCriteria.Name = "lblVisibilityCriteria";
			this.lblVisibilityCriteria.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.lblVisibilityCriteria.Size = new System.Drawing.Size(110, 27);
			this.lblVisibilityCriteria.TabIndex = 11;
			this.lblVisibilityCriteria.Text = "Visibility criteria";
			this.lblVisibilityCriteria.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// chkShowLegend
			// 
			this.chkShowLegend.DbController = null;
			this.chkShowLegend.DbFieldName = null;
			this.chkShowLegend.Location = new System.Drawing.Point(12, 495);
			this.chkShowLegend.Name = "chkShowLegend";
			this.chkShowLegend.Properties.Caption = "Show legend";
			this.chkShowLegend.Size = new System.Drawing.Size(365, 20);
			this.chkShowLegend.TabIndex = 46;
			// 
			// btnClear
			// 
			this.btnClear.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.btnClear.Enabled = false;
			this.btnClear.Location = new System.Drawing.Point(114, 524);
			this.btnClear.Name = "btnClear";
			this.btnClear.Size = new System.Drawing.Size(95, 38);
			this.btnClear.TabIndex = 47;
			this.btnClear.Text = "Clear all";
			this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
			// 
			// lblCustomReport
			// 
			this.lblCustomReport.Appearance.Options.UseTextOptions = true;
			this.lblCustomReport.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.lblCustomReport.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.lblCustomReport.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
			this.lblCustomReport.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
			this.lblCustomReport.Location = new System.Drawing.Point(406, 77);
			this.lblCustomReport.Name = "lblCustomReport";
			this.lblCustomReport.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.lblCustomReport.Size = new System.Drawing.Size(129, 26);
			this.lblCustomReport.TabIndex = 66;
			this.lblCustomReport.Text = "Report version";
			this.lblCustomReport.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// OperatorControl
			// 
			this.Appearance.Options.UseFont = true;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
			this.ClientSize = new System.Drawing.Size(792, 567);
			this.Controls.Add(this.lblCustomReport);
			this.Controls.Add(this.btnClear);
			this.Controls.Add(this.chkShowLegend);
			this.Controls.Add(this.cbVisibilityCriteria);
			this.Controls.Add(this.lblVisibilityCriteria);
			this.Controls.Add(this.gbShops);
			this.Controls.Add(this.gbTills);
			this.Controls.Add(this.gbOperators);
			this.Controls.Add(this.lblTimeTo);
			this.Controls.Add(this.lblTimeFrom);
			this.Controls.Add(this.edTimeTo);
			this.Controls.Add(this.edTimeFrom);
			this.Controls.Add(this.lblParametersSet);
			this.Controls.Add(this.lblDateTo);
			this.Controls.Add(this.lblDateFrom);
			this.Controls.Add(this.dbReportParameterSaver);
			this.Controls.Add(this.edDateTo);
			this.Controls.Add(this.edDateFrom);
			this.IsMultiLanguageEnabled = true;
			this.MenuText = "Operator control";
			this.Name = "OperatorControl";
			this.ReportName = "OperatorControl";
			this.RibbonPageGroupName = "Operators";
			this.Text = "Operator control";
			this.Load += new System.EventHandler(this.OperatorControl_Load);
			this.Shown += new EventHandler(this.OperatorControl_Shown);
			this.Controls.SetChildIndex(this.cbCustomReports, 0);
			this.Controls.SetChildIndex(this.lCustomReports, 0);
			this.Controls.SetChildIndex(this.gcPageOrientation, 0);
			this.Controls.SetChildIndex(this.cbCurrency, 0);
			this.Controls.SetChildIndex(this.lblCurrency, 0);
			this.Controls.SetChildIndex(this.lblReportLanguage, 0);
			this.Controls.SetChildIndex(this.cbReportLanguage, 0);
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
			this.Controls.SetChildIndex(this.lblTimeFrom, 0);
			this.Controls.SetChildIndex(this.lblTimeTo, 0);
			this.Controls.SetChildIndex(this.gbOperators, 0);
			this.Controls.SetChildIndex(this.gbTills, 0);
			this.Controls.SetChildIndex(this.gbShops, 0);
			this.Controls.SetChildIndex(this.lblVisibilityCriteria, 0);
			this.Controls.SetChildIndex(this.cbVisibilityCriteria, 0);
			this.Controls.SetChildIndex(this.chkShowLegend, 0);
			this.Controls.SetChildIndex(this.btnClear, 0);
			this.Controls.SetChildIndex(this.lblCustomReport, 0);
			this.gcPageOrientation.EndInit();
			this.gcPageOrientation.ResumeLayout(false);
			this.rdGroupPortrait.Properties.EndInit();
			this.rdGroupLandscape.Properties.EndInit();
			this.cbReportLanguage.Properties.EndInit();
			this.cbCurrency.Properties.EndInit();
			this.edDateFrom.Properties.CalendarTimeProperties.EndInit();
			this.edDateFrom.Properties.EndInit();
			this.edDateTo.Properties.CalendarTimeProperties.EndInit();
			this.edDateTo.Properties.EndInit();
			this.gbShops.EndInit();
			this.gbShops.ResumeLayout(false);
			this.clbShops.EndInit();
			this.gbTills.EndInit();
			this.gbTills.ResumeLayout(false);
			this.clbTills.EndInit();
			this.gbOperators.EndInit();
			this.gbOperators.ResumeLayout(false);
			this.clbOperators.EndInit();
			this.edTimeTo.Properties.EndInit();
			this.edTimeFrom.Properties.EndInit();
			this.cbVisibilityCriteria.Properties.EndInit();
			this.chkShowLegend.Properties.EndInit();
			this.ResumeLayout(false);
		}

		#endregion
	}
}
