/*
 * Collects a date or time window, grouping options and shop, till, driver and payment selections,
 * and turns them into two SQL queries for the delivery drivers report. PrepareReport registers
 * both queries on one DataSet2 under "drivers_data" and "drivers_articles_data", binds the
 * articles subreport to that DataSet, runs the selection and then fills the header labels. The
 * query builders and SetReportLayoutVariables read the same controls, so the header text describes
 * the filters that were applied. btnStart_Click runs the report only when PrepareReport returns
 * true, and the IScheduledReport members pass scheduled print, mail and save requests on to
 * members of the form.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using QUAVORIX.Admin.Components;
using QUAVORIX.DbHelper;
using QUAVORIX.SharedData.DbData;
using QUAVORIX.Translation;

#endregion

namespace Report.OrderAndDelivery.Drivers
{
    /// <summary>
    /// Parameters form for the delivery drivers report.
    /// </summary>
    public class DriversReportForm : ReportParameterForm, IScheduledReport
	{
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Chooses whether the date range filters bookkeeping_date or trans_date, and whether the
		/// time bounds apply at all. The designer sets its DefaultValue to true.
		/// </summary>
		private QUAVORIX.Admin.Components.DbCheckEdit chkBookkepingDate;
		private System.Windows.Forms.Label lblTimeTo;
		private System.Windows.Forms.Label lblTimeFrom;
		private QUAVORIX.Admin.Components.DbTimeEdit edTimeTo;
		private QUAVORIX.Admin.Components.DbTimeEdit edTimeFrom;
		protected QUAVORIX.Admin.Components.DbSearchComboBox cbVisibilityCriteria;
		protected System.Windows.Forms.Label lblVisibilityCriteria;
		private System.Windows.Forms.Label lblParametersSet;
		private System.Windows.Forms.Label lblDateTo;
		private System.Windows.Forms.Label lblDateFrom;
		private QUAVORIX.Admin.Components.DbReportParameterSaver dbReportParameterSaver;
		private QUAVORIX.Admin.Components.DbDateEdit edDateTo;
		private QUAVORIX.Admin.Components.DbDateEdit edDateFrom;
		private DevExpress.XtraEditors.GroupControl gcPayments;
		/// <summary>
		/// Its ListFillSql is empty, so OnLoad fills it in code. Each item keeps the payment id as
		/// its value and the translated description as its text.
		/// </summary>
		private QUAVORIX.Admin.Components.DbCheckedListBox clbPayments;
		private DevExpress.XtraEditors.GroupControl gcTills;
		private QUAVORIX.Admin.Components.DbCheckedListBox clbTills;
		private DevExpress.XtraEditors.GroupControl gcShops;
		private QUAVORIX.Admin.Components.DbCheckedListBox clbShops;
		/// <summary>
		/// The two grouping checks build group_id and group_desc in CreateDriversQuery. With both
		/// of them off, SetReportLayoutVariables also recolours a header cell.
		/// </summary>
		private QUAVORIX.Admin.Components.DbCheckEdit chkGroupByPayments;
		private QUAVORIX.Admin.Components.DbCheckEdit chkGroupByShops;
		private DevExpress.XtraEditors.GroupControl gcOperators;
		/// <summary>
		/// Holds operator ids, which the report query matches against ot.deliver_operator_id rather
		/// than against the transaction's operator.
		/// </summary>
		private QUAVORIX.Admin.Components.DbCheckedListBox clbDrivers;
		/// <summary>
		/// This one check drives three things: the articles query returns no rows, every main row
		/// gets trans_id -1, and the subreport is hidden.
		/// </summary>
		private QUAVORIX.Admin.Components.DbCheckEdit chkShowArticles;

		public DriversReportForm()
		{
			// Event handlers for btnStart, chkBookkepingDate and Shown are attached only inside
			// InitializeComponent, so this call must stay.
			InitializeComponent();
		}

		/// <summary>
		/// OnLoad Override
		/// </summary>
		/// <param name="e">EventArgs</param>
		protected override void OnLoad(System.EventArgs e)
		{
			base.OnLoad(e);

			// The form opens on today's date for both bounds. OnLoad runs after base.OnLoad, so
			// these values replace the designer dates.
			edDateFrom.DbValue = DateTime.Now.Date;
			edDateTo.DbValue = DateTime.Now.Date;

			// Payment descriptions fall back from the current language to the main multilanguage
			// language, and then to the base description. The same rule is used in the report
			// query, so the list and the report show the same text.
			DbDataTable paymentsData = Globals.SelectTable(
                    "SELECT p.id, COALESCE(" +
                       " (SELECT lan_payments.description FROM lan_payments WHERE (lan_payments.parent_id = p.id) AND (lan_payments.field_name = 'DESCRIPTION') AND (lan_payments.language_id = " + Trl.CurrentLanguageID.ToString() + "))," +
                       " (SELECT lan_payments.description FROM lan_payments WHERE (lan_payments.parent_id = p.id) AND (lan_payments.field_name = 'DESCRIPTION') AND (lan_payments.language_id = " + Globals.MainMultilanguageLanguageID.ToString() + "))," +
                       " p.description) description " +
                    "FROM payments p " +
                    "ORDER BY code, id");

            // A null result leaves the payment list empty. In that case the report applies no
            // payment filter.
            if (paymentsData != null)
				for (int i = 0; i < paymentsData.RecordCount; i++)
				{
					// The value stored here is read back as paymentItem.Value to build the payment
					// id filter. The text is joined into the header's payment line.
					DbDataRecord paymentRow = paymentsData.GetRecord(i);
					clbPayments.Items.Add(new CheckedListBoxItem(paymentRow["id"].ToString(), paymentRow["description"].ToString()));
				}
		}

        /// <summary>
        /// This builds the article lines per transaction for the subreport, linked to the main rows
        /// by trans_id and excluding deleted lines.
        /// </summary>
        private string CreateDriversArticlesQuery()
        {
            // The line price is the price minus the discount minus the promotion discount, with
            // each null counted as 0. For example, price 10, discount 1 and a null promotion give
            // 9. A null quantity becomes 0.
            string sql = "SELECT ta.transaction_id trans_id," +
                "a.id article_id," +
                "a.description article_description," +
                "COALESCE(ta.price,0) + COALESCE(-ta.discount,0) + COALESCE(-ta.promotion_discount,0) article_price," +
                "COALESCE(ta.qty_weight,0) article_quantity " + 
                "FROM trans_articles ta " +
                "JOIN articles a ON (ta.article_id = a.id) " +
                "WHERE (delete_operator_id is null)";
            if (!chkShowArticles.Checked)
            {
                // Adding 1 = 0 keeps the query valid and the result shape intact while returning
                // no rows. This lets the articles table be filled in every case.
                sql += " AND (1 = 0)";
            }
            return sql;
        }

        /// <summary>
        /// This builds the main report query from the form state. It covers grouping keys, the date
        /// or time window, and the shop, till, driver and payment filters.
        /// </summary>
        private string CreateDriversQuery()
        {
            // Both strings collect SQL fragments that each start with " || ". They are later
            // appended to the literal seeds '/' and '' in the SELECT, so an empty string leaves
            // only the seed.
            string groupId = ("");
            string groupDesc = ("");

            if (chkGroupByShops.Checked)
            {
                // Each grouping adds a '/'-separated id segment, so the final group_id is '/'
                // alone with no grouping, '/3' by shop, '/3/7' by shop and then payment. The shop
                // segment always comes first, and reordering these blocks changes both the keys
                // and the order of the group descriptions.
                groupId += (" || '/' || CAST(sh.id AS VARCHAR(30))");
                // groupDesc is still empty here, because this is the first block, so no separator
                // is added. The check only matters in the payment block.
                if (groupDesc.Length > 0)
                {
                    groupDesc += (" || '; '");
                }
                // SqlHelper.Quote makes the translated label a SQL string literal. If the label
                // translates to "Shop", shop code 3 named Centre reads "Shop: 3 Centre".
                groupDesc += (" || " + SqlHelper.Quote(Trl.TL("Shop", ReportLanguage) + ": ") + " || CAST(sh.code AS VARCHAR(30)) || ' ' || sh.description");
            }

            if (chkGroupByPayments.Checked)
            {
                groupId += (" || '/' || CAST(p.id AS VARCHAR(30))");
                // With shop grouping also on, '; ' separates the two parts, for example "Shop: 3
                // Centre; Payment: Cash".
                if (groupDesc.Length > 0)
                {
                    groupDesc += (" || '; '");
                }
                groupDesc += (" || " + SqlHelper.Quote(Trl.TL("Payment", ReportLanguage) + ": ") +
                              " || COALESCE(" +
                                    " (SELECT lan_payments.description FROM lan_payments WHERE (lan_payments.parent_id = p.id) AND (lan_payments.field_name = 'DESCRIPTION') AND (lan_payments.language_id = " + Trl.CurrentLanguageID.ToString() + "))," +
                                    " (SELECT lan_payments.description FROM lan_payments WHERE (lan_payments.parent_id = p.id) AND (lan_payments.field_name = 'DESCRIPTION') AND (lan_payments.language_id = " + Globals.MainMultilanguageLanguageID.ToString() + "))," +
                                    " p.description" +
                                 ")");
            }

            // The parts are joined with no separator, so each one carries its own leading comma or
            // space. Traced for shop id 3 with shop grouping only, group_id is '/' || '/' || '3',
            // which is '//3'.
            List<String> sql = new List<String>() {
            
                 "SELECT ('/'" + groupId + ") group_id"
                , ", (''" + groupDesc + ") group_desc"
                , ", t.trans_num trans_num"
                , ", (CAST(dr.code AS VARCHAR(30)) || ' ' || dr.description) driver_description"
                , ", t.trans_date trans_date"
                , ", t.bookkeeping_date bookkeping_date"
                , ", (CAST(sh.code AS VARCHAR(30)) || ' ' || sh.description) shop_description"
                , ", (CAST(ti.code AS VARCHAR(30)) || ' ' || ti.description) till_description"
                , ", ot.creation_timestamp punching_time"
                , ", ot.delivery_pickup_timestamp pickup_time"
                , ", ot.last_update_timestamp closing_time"
                , ", COALESCE((SELECT lan_payments.description FROM lan_payments WHERE (lan_payments.parent_id = p.id) AND (lan_payments.field_name = 'DESCRIPTION') AND (lan_payments.language_id = " + Trl.CurrentLanguageID.ToString() + "))," +
                    " (SELECT lan_payments.description FROM lan_payments WHERE (lan_payments.parent_id = p.id) AND (lan_payments.field_name = 'DESCRIPTION') AND (lan_payments.language_id = " + Globals.MainMultilanguageLanguageID.ToString() + ")), p.description) payment_type_desc "
                , ", tp.amount total"
            };

            if (chkShowArticles.Checked)
            {
                // The real transaction id is the key the subreport uses to match article lines,
                // through trans_id, to their row.
                sql.Add(", t.id trans_id");
            }
            else
            {
                // With articles hidden, every row gets -1 as its transaction id, so no article row
                // can link to it. The articles query also returns no rows in that case.
                sql.Add(", -1 trans_id");
            }

            // All joins are inner joins. A transaction is left out if it has no ond_transactions
            // row, payment, delivering operator, shop or till, including when deliver_operator_id
            // is null.
            sql.Add(" FROM transactions t ");
            sql.Add(" JOIN ond_transactions ot ON (t.ond_guid = ot.guid) ");
            // The join to trans_payments yields one row per payment of a transaction. A
            // transaction split across two payments therefore appears twice, each row with its
            // own payment's amount.
            sql.Add(" JOIN trans_payments tp ON (t.id = tp.transaction_id)");
            sql.Add(" JOIN payments p ON (tp.payment_id = p.id)");
            sql.Add(" JOIN operators dr ON (dr.id = ot.deliver_operator_id)");
            sql.Add(" JOIN shops sh ON (sh.id = t.shop_id)");
            sql.Add(" JOIN tills ti ON (ti.id = t.till_id)");
            sql.Add(" WHERE (t.delete_operator_id is null) ");

            // The time window applies only to the transaction date. With the bookkeeping date,
            // filtering is by whole days, which matches the time editors being disabled in that
            // mode.
            if (chkBookkepingDate.Checked)
            {
                // BETWEEN includes both ends, so From and To set to the same date select that
                // single day.
                sql.Add(" AND (TRUNCDATE(t.bookkeeping_date) BETWEEN " + SqlHelper.ToChar(edDateFrom.DbValue) + " AND " + SqlHelper.ToChar(edDateTo.DbValue) + ")");
            }
            else
            {
                sql.Add(" AND (TRUNCDATE(t.trans_date) BETWEEN " + SqlHelper.ToChar(edDateFrom.DbValue) + " AND " + SqlHelper.ToChar(edDateTo.DbValue) + ")");
                // These values are read only in transaction-date mode. With from 0 and to 1439,
                // the first branch below keeps every minute of the day.
                int timeFrom = Convert.ToInt32(edTimeFrom.DbValue);
                int timeTo = Convert.ToInt32(edTimeTo.DbValue);

                // The time editors hold minutes since midnight (the default upper bound is 23 * 60
                // + 59 = 1439), compared with DATE_MINUTES of the transaction date. Equal bounds
                // select a single minute.
                if (timeTo >= timeFrom) {
                    // Example: from 480 to 600 keeps transactions from 08:00 through 10:00, both
                    // minutes included.
                    sql.Add(string.Format(" AND (DATE_MINUTES(t.trans_date)>={0} AND DATE_MINUTES(t.trans_date)<={1})", timeFrom, timeTo));
                }
                else{
                    // A reversed range crosses midnight, so it keeps everything outside the gap
                    // between the two times. Example: from 1320 (22:00) to 120 (02:00) excludes
                    // minutes 121 to 1319 and keeps 22:00 to 02:00.
                    sql.Add(string.Format(" AND NOT(DATE_MINUTES(t.trans_date)>{0} AND DATE_MINUTES(t.trans_date)<{1})", timeTo, timeFrom));
                }
            }

            // Shop, till and driver ids come from GetSelectedItemsIDs. Payment ids are instead
            // collected below by check state, the same way the header collects them.
            sql.Add(SqlHelper.GetIdListSqlFilter("t.shop_id", clbShops.GetSelectedItemsIDs()));
            sql.Add(SqlHelper.GetIdListSqlFilter("t.till_id", clbTills.GetSelectedItemsIDs()));
            sql.Add(SqlHelper.GetIdListSqlFilter("ot.deliver_operator_id", clbDrivers.GetSelectedItemsIDs()));

            StringCollection paymentsIds = new StringCollection();
            // Only items whose state is exactly Checked are counted. If none are checked, the list
            // is empty and the filter from GetIdListSqlFilter applies to all payments, the same
            // case the header reports as "All".
            foreach (CheckedListBoxItem paymentItem in clbPayments.CheckedItems)
            {
                if (paymentItem.CheckState == CheckState.Checked)
                    paymentsIds.Add(paymentItem.Value.ToString());
            }

            sql.Add(SqlHelper.GetIdListSqlFilter("p.id", paymentsIds));
            // Ordering by t.id keeps the payment rows of one transaction next to each other.
            sql.Add(" ORDER BY t.id");

            return String.Join("", sql.ToArray());
        }

        /// <summary>
		/// Metodo per la gestione degli eventi sul report richiamabile sia in anteprima che in stampa diretta.
		/// Evita duplicazioni di codice.
		/// </summary>
		/// <param name="report"></param>
        private void SetReportLayoutVariables(DriversReport report)
        {
            // When no logo is configured, the report keeps whatever image its own layout defines.
            if (ReportLogo != null)
                report.xpbLogo.Image = ReportLogo;

            // The header follows the same date mode as the WHERE clause. It leaves the times out
            // in bookkeeping mode, where they are not applied.
            if (chkBookkepingDate.Checked)
                report.xrlDateTime.Text = Trl.TL("Bookkeping date: {0} - {1}", ReportLanguage
                    , edDateFrom.DateTime.ToString("d")
                    , edDateTo.DateTime.ToString("d")
                    );
            else
                report.xrlDateTime.Text = Trl.TL("Date: {0} - {1} Time: {2} - {3}", ReportLanguage
                    , edDateFrom.DateTime.ToString("d")
                    , edDateTo.DateTime.ToString("d")
                    , edTimeFrom.Time.ToString("t")
                    , edTimeTo.Time.ToString("t")
                    );

            // Each of these lines reads the same id list as the matching filter in
            // CreateDriversQuery, with the translated "All" text passed as the fallback.
            report.xrlShops.Text = Trl.TL("Shops: {0}", ReportLanguage, GetCodesFromIDs("shops", clbShops.GetSelectedItemsIDs(), Trl.TL("All", ReportLanguage), true));
            report.xrlTills.Text = Trl.TL("Tills: {0}", ReportLanguage, GetCodesFromIDs("tills", clbTills.GetSelectedItemsIDs(), Trl.TL("All", ReportLanguage), true));
            report.xrlDrivers.Text = Trl.TL("Drivers: {0}", ReportLanguage, GetCodesFromIDs("operators", clbDrivers.GetSelectedItemsIDs(), Trl.TL("All", ReportLanguage), true));

            string listPaymentsDescriptions = "";

            // Descriptions are joined with ", " in list order, using the same CheckState test as
            // the payment filter. For example, checking Cash and Card gives "Cash, Card".
            foreach (CheckedListBoxItem paymentItem in clbPayments.CheckedItems)
            {
                if (paymentItem.CheckState == CheckState.Checked)
                {
                    if (listPaymentsDescriptions.Length == 0)
                    {
                        listPaymentsDescriptions = paymentItem.Description;
                    }
                    else
                    {
                        listPaymentsDescriptions += ", " + paymentItem.Description;
                    }
                }
            }

            //Stringa vuota quando l'array è vuoto 
            if (listPaymentsDescriptions.Length == 0)
                listPaymentsDescriptions = Trl.TL("All", ReportLanguage);
            // The label is translated with an empty argument, and the joined descriptions, or
            // "All", are appended after it.
            report.xrlPayments.Text = Trl.TL("Payments: ", ReportLanguage, "") + listPaymentsDescriptions;

            // With no grouping, the group header cell takes the background of the visibility
            // label.
            if (!chkGroupByShops.Checked && !chkGroupByPayments.Checked)
                report.xrTableCell29.BackColor = report.xrlVisibility.BackColor;

            // Uses the code and description of the logged-in operator from Globals.Operator.
            report.xrlPrintedBy.Text = Trl.TL("Printed by {0} {1}", ReportLanguage, Globals.Operator["code"], Globals.Operator["description"]);
            // The header shows the logged-in operator's visibility criteria, not the value chosen
            // in the combo box.
            DbDataRecord record = Globals.SelectRecord("SELECT * FROM visibility_criteria where id = " + Globals.Operator["visibility_criteria_id"]);
            report.xrlVisibility.Text = String.Format("{0} {1}", record["code"], record["description"]);
        }

		private void btnStart_Click(object sender, System.EventArgs e)
		{
            // Both out values are set inside PrepareReport, and ExecuteReport runs only after it
            // returns true.
            DevExpress.XtraReports.UI.XtraReport report;
            DataSet data;
            if (PrepareReport(out report, out data))
                ExecuteReport(report, data, true, null, true);
        }

		/// <summary>
		/// Metodo per effettuare la preparazione iniziale dei dati utili alla stampa del report.
		/// </summary>
        protected override bool PrepareReport(out DevExpress.XtraReports.UI.XtraReport report, out DataSet data)
		{
            // The queries are only registered here. SelectDataTables below runs them and fills the
            // named tables of data2.
            DataSet2 data2 = new DataSet2();
            ReportQueries queries = new ReportQueries();
            queries.Add(data2, "drivers_data", CreateDriversQuery());
            queries.Add(data2, "drivers_articles_data", CreateDriversArticlesQuery());

            DriversReport currentReport = new DriversReport();
            report = currentReport;
            data = data2;

            // The subreport is bound to the same DataSet before the tables are filled, so it reads
            // drivers_articles_data once SelectDataTables has run.
            currentReport.srTransArticles.ReportSource.DataSource = data;

            // When the selection fails, the report object is already assigned but false is
            // returned, and btnStart_Click skips running it.
            if (!SelectDataTables(queries))
                return false;

            // Header texts are set only after the tables were selected, since a failed selection
            // returns before this call.
            SetReportLayoutVariables(currentReport);

            // Hiding the subreport matches the empty articles table and the -1 trans_id produced
            // when articles are off.
            if (!chkShowArticles.Checked)
                currentReport.srTransArticles.Visible = false;

            return true;
        }

		private void ParametersForm_Shown(object sender, System.EventArgs e)
		{
			// This preselects the operator's own visibility criteria once the form is visible.
			cbVisibilityCriteria.DbValue = Convert.ToInt32(Globals.Operator["visibility_criteria_id"]);
		}

		/// <summary>
		/// Time bounds take effect only for the transaction date, so they are disabled while the
		/// bookkeeping date is in use.
		/// </summary>
		private void chkBookkepingDate_CheckedChanged(object sender, EventArgs e)
		{
			// Only Enabled changes here. The time values stay as they were and are used again once
			// the check is cleared.
			edTimeFrom.Enabled = !chkBookkepingDate.Checked;
			edTimeTo.Enabled = !chkBookkepingDate.Checked;
		}
		#region Codice generato da Windows Form Designer

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Child components are released only on an explicit Dispose; base.Dispose runs in both
			// cases.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.chkBookkepingDate = new QUAVORIX.Admin.Components.DbCheckEdit();
            this.lblTimeTo = new System.Windows.Forms.Label();
            this.lblTimeFrom = new System.Windows.Forms.Label();
            this.edTimeTo = new QUAVORIX.Admin.Components.DbTimeEdit();
            this.edTimeFrom = new QUAVORIX.Admin.Components.DbTimeEdit();
            this.cbVisibilityCriteria = new QUAVORIX.Admin.Components.DbSearchComboBox();
            this.lblVisibilityCriteria = new System.Windows.Forms.Label();
            this.lblParametersSet = new System.Windows.Forms.Label();
            this.lblDateTo = new System.Windows.Forms.Label();
            this.lblDateFrom = new System.Windows.Forms.Label();
            this.dbReportParameterSaver = new QUAVORIX.Admin.Components.DbReportParameterSaver();
            this.edDateTo = new QUAVORIX.Admin.Components.DbDateEdit();
            this.edDateFrom = new QUAVORIX.Admin.Components.DbDateEdit();
            this.gcPayments = new DevExpress.XtraEditors.GroupControl();
            this.clbPayments = new QUAVORIX.Admin.Components.DbCheckedListBox();
            this.gcTills = new DevExpress.XtraEditors.GroupControl();
            this.clbTills = new QUAVORIX.Admin.Components.DbCheckedListBox();
            this.gcShops = new DevExpress.XtraEditors.GroupControl();
            this.clbShops = new QUAVORIX.Admin.Components.DbCheckedListBox();
            this.chkGroupByPayments = new QUAVORIX.Admin.Components.DbCheckEdit();
            this.chkGroupByShops = new QUAVORIX.Admin.Components.DbCheckEdit();
            this.gcOperators = new DevExpress.XtraEditors.GroupControl();
            this.clbDrivers = new QUAVORIX.Admin.Components.DbCheckedListBox();
            this.chkShowArticles = new QUAVORIX.Admin.Components.DbCheckEdit();
            ((System.ComponentModel.ISupportInitialize)(this.chkBookkepingDate.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edTimeTo.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edTimeFrom.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbVisibilityCriteria.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDateTo.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDateTo.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDateFrom.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDateFrom.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcPayments)).BeginInit();
            this.gcPayments.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.clbPayments)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcTills)).BeginInit();
            this.gcTills.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.clbTills)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcShops)).BeginInit();
            this.gcShops.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.clbShops)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkGroupByPayments.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkGroupByShops.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcOperators)).BeginInit();
            this.gcOperators.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.clbDrivers)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkShowArticles.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(577, 481);
            // 
            // btnStart
            // 
            this.btnStart.Location = new System.Drawing.Point(24, 481);
            this.btnStart.Click += new System.EventHandler(btnStart_Click);
            // 
            // lblTitle
            // 
            this.lblTitle.Size = new System.Drawing.Size(699, 52);
            this.lblTitle.Text = "Delivery Drivers";
            // 
            // chkBookkepingDate
            // 
            this.chkBookkepingDate.DbController = null;
            this.chkBookkepingDate.DbFieldName = null;
            this.chkBookkepingDate.DefaultValue = true;
            this.chkBookkepingDate.Location = new System.Drawing.Point(447, 55);
            this.chkBookkepingDate.Name = "chkBookkepingDate";
            this.chkBookkepingDate.Properties.Caption = "Bookkeping date";
            this.chkBookkepingDate.Size = new System.Drawing.Size(228, 19);
            this.chkBookkepingDate.TabIndex = 123;
            this.chkBookkepingDate.CheckedChanged += new System.EventHandler(this.chkBookkepingDate_CheckedChanged);
            // 
            // lblTimeTo
            // 
            this.lblTimeTo.Location = new System.Drawing.Point(255, 88);
            this.lblTimeTo.Name = "lblTimeTo";
            this.lblTimeTo.Size = new System.Drawing.Size(72, 26);
            this.lblTimeTo.TabIndex = 121;
            this.lblTimeTo.Text = "Time to";
            this.lblTimeTo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblTimeFrom
            // 
            this.lblTimeFrom.Location = new System.Drawing.Point(255, 52);
            this.lblTimeFrom.Name = "lblTimeFrom";
            this.lblTimeFrom.Size = new System.Drawing.Size(72, 26);
            this.lblTimeFrom.TabIndex = 119;
            this.lblTimeFrom.Text = "Time from";
            this.lblTimeFrom.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edTimeTo
            // 
            this.edTimeTo.DbController = null;
            this.edTimeTo.DbFieldName = null;
            this.edTimeTo.DbValue = 0;
            this.edTimeTo.DefaultValue = 23 * 60 + 59;
            this.edTimeTo.EditValue = new System.DateTime(2005, 7, 10, 0, 0, 0, 0);
            this.edTimeTo.Location = new System.Drawing.Point(333, 91);
            this.edTimeTo.Name = "edTimeTo";
            this.edTimeTo.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.edTimeTo.Properties.Mask.EditMask = "HH:mm";
            this.edTimeTo.Size = new System.Drawing.Size(64, 20);
            this.edTimeTo.TabIndex = 122;
            // 
            // edTimeFrom
            // 
            this.edTimeFrom.DbController = null;
            this.edTimeFrom.DbFieldName = null;
            this.edTimeFrom.DbValue = 0;
            this.edTimeFrom.EditValue = new System.DateTime(2005, 7, 10, 0, 0, 0, 0);
            this.edTimeFrom.Location = new System.Drawing.Point(333, 55);
            this.edTimeFrom.Name = "edTimeFrom";
            this.edTimeFrom.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.edTimeFrom.Properties.Mask.EditMask = "HH:mm";
            this.edTimeFrom.Size = new System.Drawing.Size(64, 20);
            this.edTimeFrom.TabIndex = 120;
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
            this.cbVisibilityCriteria.Label = this.lblVisibilityCriteria;
            this.cbVisibilityCriteria.Location = new System.Drawing.Point(117, 129);
            this.cbVisibilityCriteria.Name = "cbVisibilityCriteria";
            this.cbVisibilityCriteria.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbVisibilityCriteria.Properties.PopupSizeable = true;
            this.cbVisibilityCriteria.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            this.cbVisibilityCriteria.Size = new System.Drawing.Size(217, 20);
            this.cbVisibilityCriteria.TabIndex = 127;
            // 
            // lblVisibilityCriteria
            // 
            this.lblVisibilityCriteria.BackColor = System.Drawing.Color.Transparent;
            this.lblVisibilityCriteria.Location = new System.Drawing.Point(21, 126);
            this.lblVisibilityCriteria.Name = "lblVisibilityCriteria";
            this.lblVisibilityCriteria.Size = new System.Drawing.Size(88, 26);
            this.lblVisibilityCriteria.TabIndex = 126;
            this.lblVisibilityCriteria.Text = "Visibility criteria";
            this.lblVisibilityCriteria.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblParametersSet
            // 
            this.lblParametersSet.Location = new System.Drawing.Point(340, 126);
            this.lblParametersSet.Name = "lblParametersSet";
            this.lblParametersSet.Size = new System.Drawing.Size(100, 26);
            this.lblParametersSet.TabIndex = 124;
            this.lblParametersSet.Text = "Parameters set";
            this.lblParametersSet.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblDateTo
            // 
            this.lblDateTo.Location = new System.Drawing.Point(21, 88);
            this.lblDateTo.Name = "lblDateTo";
            this.lblDateTo.Size = new System.Drawing.Size(96, 26);
            this.lblDateTo.TabIndex = 117;
            this.lblDateTo.Text = "Date to";
            this.lblDateTo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblDateFrom
            // 
            this.lblDateFrom.Location = new System.Drawing.Point(21, 52);
            this.lblDateFrom.Name = "lblDateFrom";
            this.lblDateFrom.Size = new System.Drawing.Size(96, 26);
            this.lblDateFrom.TabIndex = 115;
            this.lblDateFrom.Text = "Date from";
            this.lblDateFrom.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dbReportParameterSaver
            // 
            this.dbReportParameterSaver.Location = new System.Drawing.Point(443, 129);
            this.dbReportParameterSaver.Name = "dbReportParameterSaver";
            this.dbReportParameterSaver.SelectedIndex = -1;
            this.dbReportParameterSaver.Size = new System.Drawing.Size(232, 20);
            this.dbReportParameterSaver.TabIndex = 125;
            // 
            // edDateTo
            // 
            this.edDateTo.DbController = null;
            this.edDateTo.DbFieldName = null;
            this.edDateTo.DbValue = new System.DateTime(2005, 7, 10, 0, 0, 0, 0);
            this.edDateTo.EditValue = new System.DateTime(2005, 7, 10, 0, 0, 0, 0);
            this.edDateTo.Location = new System.Drawing.Point(117, 91);
            this.edDateTo.Name = "edDateTo";
            this.edDateTo.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.edDateTo.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.edDateTo.Properties.Mask.BeepOnError = true;
            this.edDateTo.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.DateTimeAdvancingCaret;
            this.edDateTo.Properties.NullDate = "";
            this.edDateTo.Size = new System.Drawing.Size(96, 20);
            this.edDateTo.TabIndex = 118;
            // 
            // edDateFrom
            // 
            this.edDateFrom.DbController = null;
            this.edDateFrom.DbFieldName = null;
            this.edDateFrom.DbValue = new System.DateTime(2005, 7, 10, 0, 0, 0, 0);
            this.edDateFrom.EditValue = new System.DateTime(2005, 7, 10, 0, 0, 0, 0);
            this.edDateFrom.Location = new System.Drawing.Point(117, 55);
            this.edDateFrom.Name = "edDateFrom";
            this.edDateFrom.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.edDateFrom.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.edDateFrom.Properties.Mask.BeepOnError = true;
            this.edDateFrom.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.DateTimeAdvancingCaret;
            this.edDateFrom.Properties.NullDate = "";
            this.edDateFrom.Size = new System.Drawing.Size(96, 20);
            this.edDateFrom.TabIndex = 116;
            // 
            // gcPayments
            // 
            this.gcPayments.Controls.Add(this.clbPayments);
            this.gcPayments.Location = new System.Drawing.Point(364, 318);
            this.gcPayments.Name = "gcPayments";
            this.gcPayments.Size = new System.Drawing.Size(311, 109);
            this.gcPayments.TabIndex = 114;
            this.gcPayments.Text = "Payments";
            // 
            // clbPayments
            // 
            this.clbPayments.CheckOnClick = true;
            this.clbPayments.Dock = System.Windows.Forms.DockStyle.Fill;
            this.clbPayments.ListFillSql = new string[0];
            this.clbPayments.Location = new System.Drawing.Point(2, 21);
            this.clbPayments.Name = "clbPayments";
            this.clbPayments.SearchMinNumChars = 0;
            this.clbPayments.SelectedIndex = -1;
            this.clbPayments.Size = new System.Drawing.Size(307, 86);
            this.clbPayments.TabIndex = 24;
            // 
            // gcTills
            // 
            this.gcTills.Controls.Add(this.clbTills);
            this.gcTills.Location = new System.Drawing.Point(364, 169);
            this.gcTills.Name = "gcTills";
            this.gcTills.Size = new System.Drawing.Size(311, 109);
            this.gcTills.TabIndex = 113;
            this.gcTills.Text = "Tills";
            // 
            // clbTills
            // 
            this.clbTills.CheckOnClick = true;
            this.clbTills.Dock = System.Windows.Forms.DockStyle.Fill;
            this.clbTills.ListFillSql = new string[] {
        "SELECT tills.id,CAST(tills.code AS VARCHAR(30))||\' \'||tills.description",
        "FROM tills, shops ",
        "WHERE shops.id=tills.shop_id ",
        "!!ShopsFilter",
        "ORDER BY tills.code"};
            this.clbTills.Location = new System.Drawing.Point(2, 21);
            this.clbTills.Name = "clbTills";
            this.clbTills.SearchMinNumChars = 0;
            this.clbTills.SelectedIndex = -1;
            this.clbTills.ShowSearchEdit = true;
            this.clbTills.Size = new System.Drawing.Size(307, 86);
            this.clbTills.TabIndex = 24;
            // 
            // gcShops
            // 
            this.gcShops.Controls.Add(this.clbShops);
            this.gcShops.Location = new System.Drawing.Point(18, 169);
            this.gcShops.Name = "gcShops";
            this.gcShops.Size = new System.Drawing.Size(316, 109);
            this.gcShops.TabIndex = 112;
            this.gcShops.Text = "Shops";
            // 
            // clbShops
            // 
            this.clbShops.CheckOnClick = true;
            this.clbShops.Dock = System.Windows.Forms.DockStyle.Fill;
            this.clbShops.ListFillSql = new string[] {
        "SELECT id,CAST(code AS VARCHAR(30))||\' \'||description",
        "FROM shops",
        "!!ShopsFilter",
        "ORDER BY code"};
            this.clbShops.Location = new System.Drawing.Point(2, 21);
            this.clbShops.Name = "clbShops";
            this.clbShops.SearchMinNumChars = 0;
            this.clbShops.SelectedIndex = -1;
            this.clbShops.ShowSearchEdit = true;
            this.clbShops.Size = new System.Drawing.Size(312, 86);
            this.clbShops.TabIndex = 24;
            // 
            // chkGroupByPayments
            // 
            this.chkGroupByPayments.DbController = null;
            this.chkGroupByPayments.DbFieldName = null;
            this.chkGroupByPayments.Location = new System.Drawing.Point(364, 433);
            this.chkGroupByPayments.Name = "chkGroupByPayments";
            this.chkGroupByPayments.Properties.Caption = "Group by payments";
            this.chkGroupByPayments.Size = new System.Drawing.Size(181, 19);
            this.chkGroupByPayments.TabIndex = 111;
            // 
            // chkGroupByShops
            // 
            this.chkGroupByShops.DbController = null;
            this.chkGroupByShops.DbFieldName = null;
            this.chkGroupByShops.Location = new System.Drawing.Point(18, 284);
            this.chkGroupByShops.Name = "chkGroupByShops";
            this.chkGroupByShops.Properties.Caption = "Group by shops";
            this.chkGroupByShops.Size = new System.Drawing.Size(265, 19);
            this.chkGroupByShops.TabIndex = 110;
            // 
            // gcOperators
            // 
            this.gcOperators.Controls.Add(this.clbDrivers);
            this.gcOperators.Location = new System.Drawing.Point(18, 318);
            this.gcOperators.Name = "gcOperators";
            this.gcOperators.Size = new System.Drawing.Size(316, 109);
            this.gcOperators.TabIndex = 109;
            this.gcOperators.Text = "Drivers";
            // 
            // clbDrivers
            // 
            this.clbDrivers.CheckOnClick = true;
            this.clbDrivers.Dock = System.Windows.Forms.DockStyle.Fill;
            this.clbDrivers.ListFillSql = new string[] {
        "SELECT id,CAST(code AS VARCHAR(30))||\' \'||description",
        "FROM operators",
        "!!VisibilityChildFilter",
        "ORDER BY code"};
            this.clbDrivers.Location = new System.Drawing.Point(2, 21);
            this.clbDrivers.Name = "clbDrivers";
            this.clbDrivers.SearchMinNumChars = 0;
            this.clbDrivers.SelectedIndex = -1;
            this.clbDrivers.ShowSearchEdit = true;
            this.clbDrivers.Size = new System.Drawing.Size(312, 86);
            this.clbDrivers.TabIndex = 24;
            // 
            // chkShowArticles
            // 
            this.chkShowArticles.DbController = null;
            this.chkShowArticles.DbFieldName = null;
            this.chkShowArticles.DefaultValue = true;
            this.chkShowArticles.Location = new System.Drawing.Point(447, 91);
            this.chkShowArticles.Name = "chkShowArticles";
            this.chkShowArticles.Properties.Caption = "Show articles";
            this.chkShowArticles.Size = new System.Drawing.Size(228, 19);
            this.chkShowArticles.TabIndex = 128;
            // 
            // DriversReportForm
            // 
            this.ClientSize = new System.Drawing.Size(699, 540);
            this.Controls.Add(this.chkShowArticles);
            this.Controls.Add(this.chkBookkepingDate);
            this.Controls.Add(this.lblTimeTo);
            this.Controls.Add(this.lblTimeFrom);
            this.Controls.Add(this.edTimeTo);
            this.Controls.Add(this.edTimeFrom);
            this.Controls.Add(this.cbVisibilityCriteria);
            this.Controls.Add(this.lblVisibilityCriteria);
            this.Controls.Add(this.lblParametersSet);
            this.Controls.Add(this.lblDateTo);
            this.Controls.Add(this.lblDateFrom);
            this.Controls.Add(this.dbReportParameterSaver);
            this.Controls.Add(this.edDateTo);
            this.Controls.Add(this.edDateFrom);
            this.Controls.Add(this.gcPayments);
            this.Controls.Add(this.gcTills);
            this.Controls.Add(this.gcShops);
            this.Controls.Add(this.chkGroupByPayments);
            this.Controls.Add(this.chkGroupByShops);
            this.Controls.Add(this.gcOperators);
            this.MenuText = "Delivery Drivers";
            this.Name = "DriversReportForm";
            this.RelativeItemPosition = QUAVORIX.Admin.Components.RelativeItemPositionStyle.After;
            this.ReportName = "OrderAndDeliveryDriversReport";
            this.RibbonBigButton = true;
            this.Shown += new System.EventHandler(this.ParametersForm_Shown);
            this.Controls.SetChildIndex(this.btnStart, 0);
            this.Controls.SetChildIndex(this.btnClose, 0);
            this.Controls.SetChildIndex(this.lblTitle, 0);
            this.Controls.SetChildIndex(this.gcOperators, 0);
            this.Controls.SetChildIndex(this.chkGroupByShops, 0);
            this.Controls.SetChildIndex(this.chkGroupByPayments, 0);
            this.Controls.SetChildIndex(this.gcShops, 0);
            this.Controls.SetChildIndex(this.gcTills, 0);
            this.Controls.SetChildIndex(this.gcPayments, 0);
            this.Controls.SetChildIndex(this.edDateFrom, 0);
            this.Controls.SetChildIndex(this.edDateTo, 0);
            this.Controls.SetChildIndex(this.dbReportParameterSaver, 0);
            this.Controls.SetChildIndex(this.lblDateFrom, 0);
            this.Controls.SetChildIndex(this.lblDateTo, 0);
            this.Controls.SetChildIndex(this.lblParametersSet, 0);
            this.Controls.SetChildIndex(this.lblVisibilityCriteria, 0);
            this.Controls.SetChildIndex(this.cbVisibilityCriteria, 0);
            this.Controls.SetChildIndex(this.edTimeFrom, 0);
            this.Controls.SetChildIndex(this.edTimeTo, 0);
            this.Controls.SetChildIndex(this.lblTimeFrom, 0);
            this.Controls.SetChildIndex(this.lblTimeTo, 0);
            this.Controls.SetChildIndex(this.chkBookkepingDate, 0);
            this.Controls.SetChildIndex(this.chkShowArticles, 0);
            ((System.ComponentModel.ISupportInitialize)(this.chkBookkepingDate.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edTimeTo.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edTimeFrom.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbVisibilityCriteria.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDateTo.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDateTo.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDateFrom.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDateFrom.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcPayments)).EndInit();
            this.gcPayments.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.clbPayments)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcTills)).EndInit();
            this.gcTills.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.clbTills)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcShops)).EndInit();
            this.gcShops.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.clbShops)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkGroupByPayments.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkGroupByShops.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcOperators)).EndInit();
            this.gcOperators.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.clbDrivers)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkShowArticles.Properties)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        #region IScheduledReport Members

        /// <summary>
        /// The scheduler reads and writes the same ReportName and ReportParameters that the form
        /// itself uses.
        /// </summary>
        string IScheduledReport.ReportName
        {
            get
            {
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
                return ReportParameters;
            }
            set
            {
                ReportParameters = value;
            }
        }

        /// <summary>
        /// Each scheduled action is handed to the form's own member of the same name, with the same
        /// arguments.
        /// </summary>
        void IScheduledReport.Print(string printer)
        {
            this.Print(printer);
        }

        void IScheduledReport.SendByMail(QUAVORIX.SharedData.MailParameters.SmtpData smtp, List<string> mailRecipients)
        {
            SendByMail(smtp, mailRecipients);
        }

        void IScheduledReport.SendByMail(QUAVORIX.SharedData.MailParameters.SmtpData smtp, List<string> mailRecipients, ReportExportFormat format)
        {
            SendByMail(smtp, mailRecipients, format);
        }

        void IScheduledReport.Save(string path, ReportExportFormat format)
        {
            Save(path, format);
        }
        #endregion
        #endregion
    }
}
