/*
 * Turns the filter controls on this form into one SQL query over sold transaction articles, loads
 * its result and the unit-of-measure table into an ArticleAnalysisDataset, adjusts the figures and
 * fills the ArticleAnalysisReport. A run starts from Start or from the article-selection dialog,
 * and both go through PrepareReport. PrepareReport calls CreateArticlesQuery, which builds the
 * query as text from the checked lists, the date and time choices and the optional customer,
 * company and article filters. Changing the visibility criterion refills the shop, till, operator,
 * group and pricelevel lists. The country code read in the Shown handler is later used for VAT
 * removal.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraReports.UI;
using System.Windows.Forms.VisualStyles;

using QUAVORIX.Admin.Components;
using QUAVORIX.Utilities;
using QUAVORIX.Admin;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Admin.StandardForms;
using QUAVORIX.Translation;
using QUAVORIX.DbHelper;
using QUAVORIX.Core.Debug;
using QUAVORIX.SharedData;
using Report.ArticleAnalysis;
using DevExpress.XtraEditors.Controls;

namespace Report.ArticleAnalysis
{
	public partial class ArticleAnalysisForm : QUAVORIX.Admin.Components.ReportParameterForm,
        IScheduledReport
	{
		/// <summary>
		/// Read from system_parameters in the Shown handler and passed to RemoveVatFromAmounts; it
		/// stays 0 until the form has been shown.
		/// </summary>
		private int countryCode;
		/// <summary>
		/// Comma-joined values from the article-selection dialog, placed into an a.id IN list by
		/// FilterArticles; it is set only for the single run started by that dialog and is empty
		/// otherwise, which adds no article restriction.
		/// </summary>
		private string _articlesFilter = string.Empty;

		public override Type MasterReportType => typeof(ArticleAnalysisReport);

		/// <summary>
		/// Ordered by uom_group_id with is_default DESC, so within each unit group the default unit
		/// comes first.
		/// </summary>
		private string _uomQuery => "SELECT id, uom_group_id, factor, description, display_description, is_default, formula FROM uom_units ORDER BY uom_group_id, is_default DESC";

		#region Constructor


		public ArticleAnalysisForm()
		{
            InitializeComponent();
			// The VAT check box defaults to checked unless the system country is one of the two
			// listed country codes, in which case it defaults to unchecked.
			this.chkIsVatIncludedInAmounts.DefaultValue = (Admin.GetSystemParameters().Country != (DbSystemParameters.CountryCodes)246 && Admin.GetSystemParameters().Country != (DbSystemParameters.CountryCodes)124);
		}

		#endregion

		#region Control's events

		protected override void OnLoad(EventArgs e)
		{
            base.OnLoad(e);

            // Both dates are set to today, replacing the fixed designer values, so a freshly
            // opened form reports the current day.
            edDateFrom.DbValue = DateTime.Now.Date;
            edDateTo.DbValue = DateTime.Now.Date;

            // Hooks every checked list box exposed by the base form, so checking items or typing
            // search text re-evaluates whether Clear all is enabled.
            BindDbCheckedListEvent();

            RegisterCurrencyFilterControls(clbShops, clbTills, cbVisibilityCriteria);
        }

		private void ArticleAnalysisForm_Shown(object sender, EventArgs e)
		{
			var systemRow = Globals.SelectRecord("SELECT * FROM system_parameters WHERE id = 0");
			countryCode = Convert.ToInt32(systemRow["country"]);
			// Preselects the logged-in operator's own visibility criterion;
			// GetVisibilityCriteriaId falls back to the same value when the combo is empty.
			cbVisibilityCriteria.DbValue = Convert.ToInt32(Globals.Operator["visibility_criteria_id"]);
		}


		private void btnStart_Click(object sender, System.EventArgs e)
		{
            // The report is executed only when PrepareReport returns true, which means the data
            // queries succeeded.
            if (PrepareReport(out var report, out var data))
                ExecuteReport(report, data, true, null, true);
		}

        #endregion Control's events

        #region Methods

        protected override bool PrepareReport(out XtraReport report, out DataSet data)
        {
            var dataset = new ArticleAnalysisDataset();
            // The customer header is hidden when no customer is checked, the same case in which
            // the query returns null customer columns.
            var dataReport = new ArticleAnalysisReport() { HideCustomerHeader = clbCustomers.GetSelectedItemsIDs().Count == 0 };
            data = dataset;
            report = dataReport;

            // ottiene i dati
            var q = new ReportQueries();
            // Both queries are queued first and then run together by SelectDataTables; if that
            // fails, nothing else is prepared and false is returned.
            q.Add(data, "articles_data", CreateArticlesQuery());

            q.Add(data, "uom_units", this._uomQuery);

            if (!SelectDataTables(q))
                return false;

            // With the box unchecked the dataset removes VAT from its amounts, using the country
            // code read when the form was shown.
            if (!chkIsVatIncludedInAmounts.Checked)
                dataset.RemoveVatFromAmounts(countryCode);

            // se non devo dettagliare per ogni uom converto tutto nell'uom di default
            if (!chkUOMDetail.Checked)
                dataset.ConvertAllInDefaultUOMs();

            // Averages and group percents are computed after the VAT and UOM adjustments above, so
            // they work on the adjusted rows.
            dataset.CalculateAverages();

            dataset.CalculateGroupPercents(dataReport);

            // Saved custom-report state is applied to the report before the layout labels are
            // filled below.
            cbCustomReports.LoadReportState(report);
            SetReportLayoutVariables(dataReport);

            //if print articles = no, do not print a single article in the report
            if (!chkPrintArticles.Checked)
            {
                // Hiding the detail band removes the per-article rows, and the article header
                // caption is blanked to match.
                dataReport.detailBand.Visible = false;
                dataReport.xrcArticleHeader.Text = "";
            }
            //if uomdetail = no, remove uom column
            if (!chkUOMDetail.Checked)
            {
                // The UOM column is dropped from all four tables. The detail table removes cell 4
                // and gives its width to cell 1, while the other tables remove cell 3 and give it
                // to cell 0, so the positions differ between the detail row and the header, footer
                // and grand-total rows.
                RemoveColumnFromTable(dataReport.xrtArticleHeader, cellIndex: 3, widthReceiver: 0);
                RemoveColumnFromTable(dataReport.xrtArticleDetail, cellIndex: 4, widthReceiver: 1);
                RemoveColumnFromTable(dataReport.xrtArticleFooter, cellIndex: 3, widthReceiver: 0);
                RemoveColumnFromTable(dataReport.xrtArticleGrandTotal, cellIndex: 3, widthReceiver: 0);
            }

            RegisterCurrencyLabel(dataReport.xrlCurrency, false);
            return true;
        }

        /// <summary>
        /// Returns the lowercase letter that CreateArticlesQuery puts into the column name
        /// a.group_{letter}_id; for example, rbGroupC checked gives "c" and joins groups on
        /// a.group_c_id. Any state in which A, B and C are unchecked yields "d".
        /// </summary>
        private string GetGroupLetter()
		{
			if (rbGroupA.Checked)
				return "a";
			else if (rbGroupB.Checked)
				return "b";
			else if (rbGroupC.Checked)
				return "c";
			else
				return "d";
		}

		/// <summary>
		/// Crea la query per ottenere i dati delle vendite articolo giornaliere
		/// </summary>
		/// <returns></returns>
		private string CreateArticlesQuery()
		{
			// Amount expressions are wrapped in €[...] markers, and the finished text goes through
			// ApplyChangeRatio with the transactions alias t. Pieces count the quantity for
			// measure_unit_type 1 and otherwise the sign of qty_weight, so a return counts as -1
			// piece.
			StringBuilder sql = new StringBuilder();

			// seleziona tutti gli articoli venduti, per quell'uom, con quella iva e quel prezzo
			// raggruppa gli articoli venduti e calcola la somma dell'amount, della qty
			// ed il numero progressivo per l'articolo
			sql.Append("SELECT g.code group_code, COALESCE(lg1.description, lg2.description, g.description) group_description, ")
				.Append("a.code article_code, ")
				.Append("COALESCE(la1.description, la2.description, a.description) article_description, ")
				.Append("COALESCE(ln11.description, ln12.description, a.notes1) article_notes1, ")
				.Append("COALESCE(ln21.description, ln22.description, a.notes2) article_notes2, ")
				.Append("COALESCE(ln31.description, ln32.description, a.notes3) article_notes3, ")
				.Append("SUM(€[ta.price]) amount_sold, ")
				.Append("SUM(€[ta.price + COALESCE(ta.discount,0) + COALESCE(ta.promotion_discount,0)]) amount_net, ")
				.Append("SUM(CASE WHEN mu.measure_unit_type=1 THEN ta.qty_weight ELSE SIGN(ta.qty_weight) END) pieces_sold, ")
				.Append("SUM(CASE WHEN mu.measure_unit_type<>1 THEN ta.qty_weight ELSE NULL END) quantity_sold, ")
				.Append("SUM(€[ta.price]) average_price,")
				.Append("SUM(€[COALESCE(ta.discount,0) + COALESCE(ta.promotion_discount,0)]) amount_discounted, ")
				.Append("SUM(€[COALESCE(ta.discount,0) + COALESCE(ta.promotion_discount,0)]) average_discount, ")
				.Append("SUM(€[COALESCE (ta.reference_price, ta.price)]) reference_price, ")
				.Append("SUM(€[COALESCE(ta.reference_price,ta.price)]) reference_price_percent, ")
				.Append("null amount_percent, ")
				.Append("ta.uom_id UOM_id, ")
				.Append("uom.display_description UOM_display_description, ")                    
				.Append("acau.causal_type, ")
				.Append("ta.vat_percent vat_percent, ");

            // The customer columns are real only when customers are checked; otherwise nulls keep
            // the column set the same. The GROUP BY extension further down uses the same test, so
            // the two places must stay in step.
            if (clbCustomers.GetSelectedItemsIDs().Count > 0)
                sql.Append("c.id customer_id, c.description customer_description, t.card_num ");
            else
                sql.Append("null customer_id, null customer_description, null card_num ");

			// {0} is the report-language hash, {1} the main multilanguage language ID and {2} the
			// group letter. Each lan_* table is joined twice, so COALESCE prefers the report
			// language, then the main language, then the base column. Deleted transactions and
			// deleted rows are excluded, as are transaction causals whose in_statistics is not 1;
			// a transaction without a causal is kept.
			sql
				.AppendFormat("FROM trans_articles ta " // trans_articles
				    + "INNER JOIN transactions t ON (ta.transaction_id = t.id) " // transazioni
				    + "LEFT JOIN trans_cards tc ON (tc.transaction_id = t.id) "
				    + "INNER JOIN articles a ON (a.id = ta.article_id) " // articoli
                    + "INNER JOIN shops ON (shops.id = t.shop_id) "                                
                    + "LEFT JOIN lan_articles la1 ON (la1.parent_id = a.id AND la1.field_name = 'DESCRIPTION' AND la1.language_id = {0}) "
					+ "LEFT JOIN lan_articles la2 ON (la2.parent_id = a.id AND la2.field_name = 'DESCRIPTION' AND la2.language_id = {1}) "
					+ "LEFT JOIN lan_articles ln11 ON (ln11.parent_id = a.id AND ln11.field_name = 'NOTES1' AND ln11.language_id = {0}) "
					+ "LEFT JOIN lan_articles ln12 ON (ln12.parent_id = a.id AND ln12.field_name = 'NOTES1' AND ln12.language_id = {1}) "
					+ "LEFT JOIN lan_articles ln21 ON (ln21.parent_id = a.id AND ln21.field_name = 'NOTES2' AND ln21.language_id = {0}) "
					+ "LEFT JOIN lan_articles ln22 ON (ln22.parent_id = a.id AND ln22.field_name = 'NOTES2' AND ln22.language_id = {1}) "
					+ "LEFT JOIN lan_articles ln31 ON (ln31.parent_id = a.id AND ln31.field_name = 'NOTES3' AND ln31.language_id = {0}) "
					+ "LEFT JOIN lan_articles ln32 ON (ln32.parent_id = a.id AND ln32.field_name = 'NOTES3' AND ln32.language_id = {1}) "
					+ "LEFT JOIN uom_units uom ON (ta.uom_id = uom.id) "
					+ "LEFT JOIN article_causals acau ON (acau.id = ta.causal_id) " // per filtrare le righe annullate
					+ "LEFT JOIN transaction_causals tcau ON (tcau.id = t.transaction_causal_id) "
					+ "LEFT JOIN customers c ON (c.card_num = t.card_num) "
					+ "LEFT JOIN companies c2 ON (c2.id = tc.company_id) "
					+ "LEFT JOIN groups g ON (g.id = a.group_{2}_id) "
					+ "LEFT JOIN lan_groups lg1 ON (lg1.parent_id = g.id AND lg1.field_name = 'DESCRIPTION' AND lg1.language_id = {0}) "
					+ "LEFT JOIN lan_groups lg2 ON (lg2.parent_id = g.id AND lg2.field_name = 'DESCRIPTION' AND lg2.language_id = {1}) "
					// unità di misura articolo
					+ "INNER JOIN measure_units mu ON (a.measure_unit_id = mu.id) "
					+ "WHERE t.delete_operator_id IS null AND ta.delete_operator_id IS null AND COALESCE(tcau.in_statistics, 1) = 1 "
					+ GetDateTimeFilters("t.bookkeeping_date", "t.trans_date", false)
					+ "!!ShopsFilter "
					, QUAVORIX.Translation.Trl.LanguageCodeToHash(this.ReportLanguage)
					, Globals.MainMultilanguageLanguageID
					, this.GetGroupLetter()
					);

            // Adds the shop macro derived from the effective visibility criterion, ahead of the
            // explicit ID filters.
            sql.Append(VisibilityAnalyser.GetShopIDMacroFromVisibility(this.GetVisibilityCriteriaId().ToString()));
			// Each ID filter receives the checked IDs of one list. The pricelevel filter matches
			// the row's pricelevel and falls back to the transaction's pricelevel when the row has
			// none.
			sql
				.Append(SqlHelper.GetIdListSqlFilter("t.shop_id", new StringCollection[] { clbShops.GetSelectedItemsIDs() }))
				.Append(SqlHelper.GetIdListSqlFilter("t.till_id", new StringCollection[] { clbTills.GetSelectedItemsIDs() }))
				.Append(SqlHelper.GetIdListSqlFilter("t.operator_id", new StringCollection[] { clbOperators.GetSelectedItemsIDs() }))
            
				.Append(SqlHelper.GetIdListSqlFilter("g.id", new StringCollection[] { clbGroups.GetSelectedItemsIDs() }))
				.Append(SqlHelper.GetIdListSqlFilter("COALESCE(ta.pricelevel_id, t.pricelevel_id)",
             		new StringCollection[] { clbPricelevels.GetSelectedItemsIDs() }));
			
			// Rows without an article causal always pass this filter. With only Offered checked,
			// causal_type 1 is also kept; with only Discarded checked, type 2 is kept; with both
			// checked there is no restriction; with neither checked, only rows without a causal
			// remain.
			if (chkDiscardedArticles.Checked && chkOfferedArticles.Checked)
			{ 
				//includi annulli
				sql.Append("");
			}
			else if (chkOfferedArticles.Checked)
			{
				//escludi gli annulli
				sql.Append("AND (acau.causal_type IS NULL OR acau.causal_type = 1) ");
			}
			else if (chkDiscardedArticles.Checked)
			{
				//escludi gli offerti
				sql.Append("AND (acau.causal_type IS NULL OR acau.causal_type = 2) ");
			}
			else
			{
				//escludi tutti
				sql.Append("AND acau.causal_type IS NULL ");
			}

			// With include-no-turnover unchecked, only articles of article_type 1 are kept.
			if (!chkNoTurnover.Checked)
			{
                //Non includere gli articoli non a ricetta
                sql.Append("AND a.article_type = 1 ");
            }

			// These three filters are appended last, right before GROUP BY, and each one
			// contributes an empty string when it is not in use.
			sql.Append(FilterCustomers);
			sql.Append(FilterCompanies);
            sql.Append(FilterArticles);
			//raggruppa per articolo
			sql
				.Append(" GROUP BY acau.causal_type, g.code, COALESCE(lg1.description, lg2.description, g.description), a.code, ")
				.Append("COALESCE(la1.description, la2.description, a.description), ")
				.Append("COALESCE(ln11.description, ln12.description, a.notes1), ")
				.Append("COALESCE(ln21.description, ln22.description, a.notes2), ")
				.Append("COALESCE(ln31.description, ln32.description, a.notes3), ")
				.Append("ta.uom_id, uom.display_description, ta.vat_percent ");
			
			if (clbCustomers.GetSelectedItemsIDs().Count > 0)
                sql.Append(", c.id, c.description, t.card_num ");

			// The two sort radios share one radio group, so at most one ORDER BY is appended; both
			// sorts put higher causal types first and then order by group code.
			if (rbSortByArticleCode.Checked)
				sql.Append("ORDER BY acau.causal_type DESC, g.code, a.code, COALESCE(la1.description, la2.description, a.description)");

			if (rbSortByArticleDescription.Checked)
				sql.Append("ORDER BY acau.causal_type DESC, g.code, COALESCE(la1.description, la2.description, a.description), a.code");

            return ApplyChangeRatio(sql.ToString(), transactionsAlias: "t");
		}
        
		/// <summary>
		/// Builds the date condition in one of two modes. With calendar date plus operating time,
		/// it is a single continuous range; for example, time-from 480 and time-to 1080 run from
		/// 08:00:00 on the start day to 18:00:59 on the end day. Otherwise it takes whole days,
		/// from the start date to 23:59:59 of the end date, and adds a separate minute-of-day
		/// window.
		/// </summary>
		private string GetDateTimeFilters(string bookkeepingDateField, string calendarDateField, bool isFirstFilter = false)
		{
			string dateTimeFilters = "";

			// A leading AND is added unless the caller marks this as the first condition;
			// CreateArticlesQuery passes false because it follows the fixed WHERE terms.
			if (!isFirstFilter)
			{
				dateTimeFilters += " AND ";
			}

			// The radio chooses only the field for the day range; the minute-of-day window below
			// always uses the calendar field.
			string dateFilterField = rbBookkeepingDate.Checked ? bookkeepingDateField : calendarDateField;

			// se la data è calendar e viene selezionato l'orario di apertura,
			// filtra dal momento iniziale al momento finale
			if (rbCalendarDate.Checked && rbTimeEffective.Checked)
			{
				DateTime dateTimeFrom = Convert.ToDateTime(edDateFrom.DbValue).Date
					.AddMinutes(Convert.ToInt32(edTimeFrom.DbValue));
				DateTime dateTimeTo = Convert.ToDateTime(edDateTo.DbValue).Date
					.AddMinutes(Convert.ToInt32(edTimeTo.DbValue)).AddSeconds(59);

				dateTimeFilters += string.Format("{0} BETWEEN " + SqlHelper.ToChar(dateTimeFrom) + 
                    " AND " + SqlHelper.ToChar(dateTimeTo),
					dateFilterField);
			}
			else
			{
				// altrimenti filtra per data e per fascia oraria

				dateTimeFilters += string.Format("{0} BETWEEN " + SqlHelper.ToChar(edDateFrom.DbValue) + 
                    " AND " + SqlHelper.ToChar(Convert.ToDateTime(edDateTo.DbValue).Date.AddDays(1).AddSeconds(-1)),
					dateFilterField);

				int timeFrom = Convert.ToInt32(edTimeFrom.DbValue);
				int timeTo = Convert.ToInt32(edTimeTo.DbValue);
				// When time-to is greater than time-from, the window lies inside one day, for
				// example 480 to 1080 keeps 08:00 to 18:00. Otherwise it wraps past midnight: from
				// 1320 to 120 keeps minutes of 1320 or more, or 120 or less. Equal values such as
				// 0 and 0 also take the wrapping branch and match every minute.
				if (timeTo > timeFrom)
				{
					dateTimeFilters += string.Format(" AND (DATE_MINUTES({0}) >={1} AND DATE_MINUTES({2}) <={3}) ",
						 calendarDateField, timeFrom, calendarDateField, timeTo); 
				} else {
					if (timeFrom >= 0)
					{
						// The opening parenthesis is written here and the closing one by the OR
						// clause below.
						dateTimeFilters += string.Format(" AND (DATE_MINUTES({0})>={1}", calendarDateField, timeFrom);
					}
					if (timeTo <= 1439)
					{
						dateTimeFilters += string.Format(" OR DATE_MINUTES({0})<={1} )", calendarDateField, timeTo);
					}
				}
		   }

			return dateTimeFilters;
		}

		/// <summary>
		/// Splits the checked customers by their card_num. A card number containing * or ? is
		/// matched with LIKE against t.card_num after wildcard conversion, and every other customer
		/// is matched by c.id IN. When both kinds exist they are joined with OR; for example,
		/// customer 5 with card "12*" and customer 7 with card "900" give AND (c.id IN (7) OR
		/// t.card_num LIKE ...). With nothing checked, the property returns an empty string before
		/// running any query.
		/// </summary>
		private string FilterCustomers
		{
			get
			{
				string sqlCustFilter = string.Empty;
				List<int> customerIDs = new List<int>();
				List<string> cardNums = new List<string>();
                var custIDs = new List<string>();
                foreach (string item in clbCustomers.GetSelectedItemsIDs())
                {
                    custIDs.Add(item);
                }

                if (custIDs.Count == 0)
                    return sqlCustFilter;

				DataTable tableCustomers = Globals.SelectDataTable(
					"SELECT c.id, c.card_num FROM customers c WHERE id IN (" + string.Join(",", custIDs) + ")");
				if (tableCustomers?.Rows.Count > 0)
				{
					foreach (DataRow Row in tableCustomers.Rows)
					{
						var cardNum = SafeConvert.ToString(Row["card_num"]);
						//controllo se nel filtro ci sono caratteri jolly nella query dell'anagrafica clienti per filtrare le transazioni
						//altrimenti aggiungo in query la condizione assoluta di selezione per id cliente (negli operandi con caratteri jolly non funziona per la clausola IN)
						if (!string.IsNullOrEmpty(cardNum)
                            && (cardNum.IndexOf("*", StringComparison.Ordinal) >= 0 ||
							cardNum.IndexOf("?", StringComparison.Ordinal) >= 0))
						{
							cardNums.Add(cardNum);
						}
						else
						{
							customerIDs.Add(SafeConvert.ToInt32(Row["id"]));
						}
					}
				}

				List<string> cardNumsOperands = new List<string>();
				foreach (string cardNum in cardNums)
				{
					cardNumsOperands.Add("t.card_num LIKE " + SqlHelper.QuoteConvertWildcards(cardNum));
				}
				if (customerIDs.Count > 0 && cardNums.Count == 0)
				{
					sqlCustFilter += " AND c.id IN (" + string.Join(",", customerIDs) + ") ";
				}
				if (cardNums.Count > 0 && customerIDs.Count == 0)
				{
					sqlCustFilter += " AND (" + string.Join(" OR ", cardNumsOperands) + ")";

				}
				if (customerIDs.Count > 0 && cardNums.Count > 0)
				{
					sqlCustFilter += " AND (c.id IN (" + string.Join(",", customerIDs) + ") ";
					sqlCustFilter += " OR " + string.Join(" OR ", cardNumsOperands) + ")";

				}

				if (customerIDs.Count == 0 && cardNums.Count == 0)
				{
					sqlCustFilter = string.Empty;
				}
				return sqlCustFilter;
			}
		}

		/// <summary>
		/// A chosen company restricts rows to transactions whose card company matches. Because the
		/// companies join is a LEFT JOIN on trans_cards, transactions without a card company drop
		/// out whenever a company is set.
		/// </summary>
		private string FilterCompanies => cbCompany.DbValue != DBNull.Value ? string.Format(" AND c2.id = '{0}' ", cbCompany.DbValue) : "";

        private string FilterArticles => _articlesFilter.Length > 0? 
            " AND a.id IN (" +_articlesFilter + ") " : "";
        
		/// <summary>
		/// Imposta tutte le variabili del report-layout
		/// </summary>
		private void SetReportLayoutVariables(ArticleAnalysisReport report)
        {
			// The logo is replaced only when the base form provides one.
			if (base.ReportLogo != null)
				report.xpbLogo.Image = base.ReportLogo;
            
			report.ReportLanguage = this.ReportLanguage;

            report.xrlPrintedBy.Text = $"{Globals.Operator["code"]} {Globals.Operator["description"]}";

			// Data
			string tempString = GetCodesFromIDs("shops", clbShops.GetSelectedItemsIDs(),
			   Trl.TL("All", this.ReportLanguage), true);
			report.xrlShops.Text = tempString;

			tempString = GetCodesFromIDs("tills", clbTills.GetSelectedItemsIDs(),
			   Trl.TL("All", this.ReportLanguage), true
			);
			report.xrlTills.Text = tempString;

			tempString = GetCodesFromIDs("operators", clbOperators.GetSelectedItemsIDs(), 
			   Trl.TL("All", this.ReportLanguage), true);
			report.xrlOperators.Text = tempString;

			tempString = GetCodesFromIDs("pricelevels", clbPricelevels.GetSelectedItemsIDs(),
			   Trl.TL("All", this.ReportLanguage), true);
			report.xrlPricelevels.Text = tempString;

			// The range shows dates only, except in calendar-plus-operating-time mode, where it
			// shows full date-times with the from and to minutes added.
			report.xrlDateRange.Text = !rbCalendarDate.Checked || !rbTimeEffective.Checked
				? edDateFrom.DateTime.ToString("d") + " - " + edDateTo.DateTime.ToString("d")
				: edDateFrom.DateTime.AddMinutes(SafeConvert.ToInt32(edTimeFrom.DbValue)).ToString("G") + " - " +
				  edDateTo.DateTime.AddMinutes(SafeConvert.ToInt32(edTimeTo.DbValue)).ToString("G");

			// In operating-time mode the times are already part of the date range, so the separate
			// time-frame label is hidden.
			if (rbCalendarDate.Checked && rbTimeEffective.Checked)
			{
				report.xrlTimeFrame.Text = "";
				report.xrlTimeFrame.Visible = false;
			}
			else
			{
				report.xrlTimeFrame.Text = edTimeFrom.Time.ToString("t") + " - " + edTimeTo.Time.ToString("t");
			}

			tempString = GetCodesFromIDs("groups", clbGroups.GetSelectedItemsIDs(), 
			   Trl.TL("All", this.ReportLanguage), true);
			report.xrlGroups.Text = tempString;

			// Visibility
			var row = Globals.SelectRecord($"SELECT code, description FROM visibility_criteria WHERE id = {GetVisibilityCriteriaId()}");
			// This label shows the effective criterion used by the query, while xrlVisibility
			// below always shows the operator's own criterion.
			report.xrlVisibilityCriteria.Text = $"{row["code"]} {row["description"]}";
            
			// Visibility sulla label
            var visibility = Globals.SelectRecord("SELECT * FROM visibility_criteria WHERE id = " + Globals.Operator["visibility_criteria_id"]);
            report.xrlVisibility.Text = Trl.TL("Visibility: {0} {1}", this.ReportLanguage, visibility["code"], visibility["description"]);

			report.xrlPrintArticles.Text = Trl.TL((chkPrintArticles.Checked ? "Yes" : "No"), this.ReportLanguage);
			report.xrlIncludeNoTurnoverArticles.Text =
				Trl.TL((chkNoTurnover.Checked ? "Yes" : "No"), this.ReportLanguage);
			report.xrlUOMDetails.Text = Trl.TL((chkUOMDetail.Checked ? "Yes" : "No"), this.ReportLanguage);

			if (rbBookkeepingDate.Checked)
				tempString = Trl.TL("Bookkeeping Date", this.ReportLanguage);
			else if (rbCalendarDate.Checked)
				tempString = Trl.TL("Calendar Date - {0}", this.ReportLanguage,
					rbTimeStrip.Checked ? Trl.TL("Time Strip", this.ReportLanguage) : Trl.TL("Operating Time", this.ReportLanguage));

			report.xrlReferenceDate.Text = tempString;
            
			report.xrlIsVatIncludedInAmounts.Text = Trl.TL((chkIsVatIncludedInAmounts.Checked ? "Yes" : "No"), ReportLanguage);

			if (rbGroupA.Checked)
				tempString = "A";
			else if (rbGroupB.Checked)
				tempString = "B";
			else if (rbGroupC.Checked)
				tempString = "C";
			else if (rbGroupD.Checked)
				tempString = "D";

			report.xrlGroupBy.Text = tempString;

            // The text is appended to the label's existing caption: "None" for no selection, the
            // item's description for one selection, "All" when every item is checked, and
            // otherwise a generic plural text.
            if (clbCustomers.GetSelectedItemsIDs().Count == 0)
                report.xrlCustomer.Text += Trl.TL("None", this.ReportLanguage);
            else if (clbCustomers.GetSelectedItemsIDs().Count == 1)
                report.xrlCustomer.Text += clbCustomers.GetSelectedItemsDescriptions()[0];
            else if (clbCustomers.GetSelectedItemsIDs().Count == clbCustomers.ItemCount)
            	report.xrlCustomer.Text += Trl.TL("All", this.ReportLanguage);
            else
                report.xrlCustomer.Text += Trl.TL("multiples customers selected", this.ReportLanguage);

			if (cbCompany.DbValue != DBNull.Value)
			{
				var company = Globals.SelectRecord("SELECT code, description FROM companies WHERE id = " + cbCompany.DbValue);
				report.xrlCompany.Text = $"{company["code"]} {company["description"]}";
			}
			else
				report.xrlCompany.Text += Trl.TL("All", this.ReportLanguage);
		}

		private void cbLanguageCriteria_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The macros are first set for the selected criterion so the lists refill with its
			// scope, and are then set back to the operator's own criterion.
			VisibilityAnalyser.RefreshVisibilityMacros(this.GetVisibilityCriteriaId().ToString(), Admin.ReadOnlyPricelevelIDs);
			clbOperators.FillListBox();
			clbShops.FillListBox();
			clbTills.FillListBox();
			clbGroups.FillListBox();
            clbPricelevels.FillListBox();
			VisibilityAnalyser.RefreshVisibilityMacros(Globals.Operator["visibility_criteria_id"].ToString(), Admin.ReadOnlyPricelevelIDs);
		}

		private void CbVisibilityCriteria_EditValueChanged(object sender, EventArgs e)
		{
			// Same sequence as the handler above: the macros must be set before FillListBox so the
			// refilled lists reflect the new criterion, and they are reset to the operator's
			// criterion afterwards.
			VisibilityAnalyser.RefreshVisibilityMacros(this.GetVisibilityCriteriaId().ToString(), Admin.ReadOnlyPricelevelIDs);
			clbOperators.FillListBox();
			clbShops.FillListBox();
			clbTills.FillListBox();
			clbGroups.FillListBox();
            clbPricelevels.FillListBox();
			VisibilityAnalyser.RefreshVisibilityMacros(Globals.Operator["visibility_criteria_id"].ToString(), Admin.ReadOnlyPricelevelIDs);
		}

        private void BindDbCheckedListEvent()
        {
            foreach (DbCheckedListBox dblist in base.CheckedListBoxes)
            {
                dblist.SearchTextChanged += SearchTextChanged;
                dblist.ItemCheck += ItemCheck;
            }
        }

        private void ItemCheck(object sender, DevExpress.XtraEditors.Controls.ItemCheckEventArgs e)
        {
            EnableClearButton();
        }

        private void SearchTextChanged(object sender, EventArgs e)
        {
            EnableClearButton();
        }

        private void btnClear_Click(object sender, EventArgs e)
        {
            // Clears every checked list box exposed by the base form.
            foreach (DbCheckedListBox dblist in base.CheckedListBoxes)
            {
                dblist.Clear();
            }
        }
        /// <summary>
        /// The button is enabled as soon as any list has search text or at least one checked item;
        /// the loop stops at the first such list.
        /// </summary>
        private void EnableClearButton()
        {
            bool enable = false;
            foreach (DbCheckedListBox dblist in base.CheckedListBoxes)
            {
                enable = !string.IsNullOrEmpty(dblist.SearchText) || dblist.GetSelectedItemsIDs().Count > 0;

                if (enable)
                    break;
            }

            btnClear.Enabled = enable;
        }

        /// <summary>
        /// Returns the operator's own criterion unless the combo holds a value, in which case the
        /// combo's value wins.
        /// </summary>
        private int GetVisibilityCriteriaId()
		{
			// controllo se l'utente può vedere i dati di tutti gli altri utenti
			// ritorno l'id di visibilità corrispondente
			int id = SafeConvert.ToInt32(Globals.Operator["visibility_criteria_id"]);
			if (this.cbVisibilityCriteria.DbValue != DBNull.Value)
			{
				id = SafeConvert.ToInt32(this.cbVisibilityCriteria.DbValue);
			}

			return id;
		}

		/// <summary>
		/// Time Strip and Operating Time can be chosen only under calendar date. Checking Calendar
		/// Date selects Time Strip by default, and leaving it unchecks Time Strip.
		/// </summary>
		private void rbCalendarDate_CheckedChanged(object sender, EventArgs e)
        {
            this.rbTimeEffective.Enabled = this.rbCalendarDate.Checked;
            this.rbTimeStrip.Enabled = this.rbCalendarDate.Checked;
			
			this.rbTimeStrip.Checked = this.rbCalendarDate.Checked;
        }

        /// <summary>
        /// Articles can be chosen only within checked article groups, so the dialog is refused when
        /// no group is checked.
        /// </summary>
        private void btnSelectArticles_Click(object sender, EventArgs e)
        {
            StringCollection groupIDs = this.clbGroups.GetSelectedItemsIDs();
            if (groupIDs.Count == 0)
            {
	            QUAVORIXMessageBox.Show(Trl.T("No article group selected, choose at least an article group before pressing the button"), 
                    Trl.T("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
            }

            using (var selectionForm = new ArticlesSelectionForm(groupIDs, GetGroupLetter()))
            {
                // The handler is attached only while the dialog is shown and is detached after
                // ShowDialog returns.
                selectionForm.ArticlesSelected += ArticleSelection_ArticlesSelected;
                selectionForm.ShowDialog();
                selectionForm.ArticlesSelected -= ArticleSelection_ArticlesSelected;
            }
        }

        private void ArticleSelection_ArticlesSelected(StringCollection articleCodes)
        {
            // The filter is set, one report is run through the Start handler, and then the filter
            // is cleared, so later Start clicks are not restricted to these articles.
            this._articlesFilter = string.Join(",", articleCodes.Cast<string>().ToArray());
            
            btnStart_Click(this, null);
            this._articlesFilter = string.Empty;
        }
        #endregion Methods
    }
}
