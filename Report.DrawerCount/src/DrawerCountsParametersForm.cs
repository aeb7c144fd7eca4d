/*
 * Lets a user look up stored drawer counts by date, shop, till, operator and count type, and then
 * print one of them as an initial or final drawer count report. The Load handler sets defaults and
 * narrows the shop and till lists to the associated shop, or to every shop sharing its safe when
 * the treasury plugin is loaded. btnSearch_Click fills the grid, and btnStart_Click loads the
 * chosen closing and its counts into a DbShift and passes it to StartReport. StartReport resets
 * two running totals and fills a DrawerCountDataSet through AddGeneralData and the
 * per-payment-type methods, each of which adds to those totals; MakeTotal then stores the totals
 * and the matching report is run. Most record lookups read Admin.LocalDB when it exists and
 * Globals otherwise.
 */
using System;
using System.Collections;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Base;
using QUAVORIX.Admin;
using QUAVORIX.Admin.Components;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Core.Debug;
using QUAVORIX.DbHelper;
using QUAVORIX.SharedData;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;
using Admin = QUAVORIX.Admin;

namespace Report.DrawerCount
{
    public partial class DrawerCountsParametersForm : ReportParameterForm
    {
        /// <summary>
        /// Shift being printed; StartReport sets it before any data method runs, and every data
        /// method reads its drawer counts and item lists through it.
        /// </summary>
        private DbShift currentShift;
        /// <summary>
        /// Read from the shop's DRAWER_CREDITCARDS_DETAILS field in StartReport; it chooses between
        /// one row per card item and one summed row, and which credit sub-report is shown.
        /// </summary>
        private bool creditCardDetailsFlag;
        /// <summary>
        /// Read from DRAWER_CHEQUES_DETAILS in StartReport; it chooses per-item or summed cheque
        /// rows and the matching cheque sub-report.
        /// </summary>
        private bool chequesDetailsFlag;
        /// <summary>
        /// Running sum of the per-type differences. It is reset in StartReport, added to by each
        /// data method and written to the general data row by MakeTotal.
        /// </summary>
        private decimal globalDifference;
        /// <summary>
        /// Running sum of the per-type sold amounts, kept under the same reset, add and write order
        /// as globalDifference.
        /// </summary>
        private decimal globalTillTotalAmount;
        /// <summary>
        /// Set in the Load handler when the treasury plugin is registered; it shows the reference
        /// date choice, widens the shop filter to shops sharing a safe, and keeps the shop combo
        /// enabled in the Shown handler.
        /// </summary>
        bool isTreasuryPresent = false;
        /// <summary>
        /// Set by AddGeneralData only when it can compute a shift duration, and read later in
        /// StartReport to hide the tickets-per-hour labels. If the duration block is skipped, the
        /// value left by an earlier report stays.
        /// </summary>
        bool hideTicketsHours = false;


        #region Constructor and init

        public DrawerCountsParametersForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Starts true; it makes VouchersData write one row per voucher item and makes the final
        /// report show the voucher details sub-report rather than the summary.
        /// </summary>
        private bool showVoucherDetails = true;
        /// <summary>
        /// Comma-separated ids of the shops sharing the associated shop's safe, built in the Load
        /// handler and reused by btnSearch_Click when no shop is picked. It holds "-1" when that
        /// lookup returns no shops, so the IN clause matches nothing.
        /// </summary>
        private string treasuryFilter = "";

        /// <summary>
        /// Runs on Load, and also through OnLoad when StartReport is called with PrintOnly.
        /// Defaults and nullability are set before the early return, so they apply even in design
        /// mode or offline.
        /// </summary>
        private void DrawerCountsParametersForm_Load(object sender, EventArgs e)
        {
            this.RemoveUnusedControls(0);

            // Default range runs from the start of yesterday to today; btnSearch_Click widens the
            // "to" date to the end of that day.
            this.edDateFrom.DateTime = DateTime.Now.AddDays(-1).Date;
            this.edDateTo.DateTime = DateTime.Now.Date;
            // Nullable combos allow a DBNull DbValue, which btnSearch_Click reads as "no filter"
            // for that field.
            this.cbOperator.Nullable = true;
            this.cbTill.Nullable = true;
            this.cbShop.Nullable = true;

            // Without a server there is nothing to query, so the shop narrowing and
            // InitSelectionGrid are skipped; the grid then has no columns until a search binds a
            // result table.
            if (this.DesignMode || 
                Globals.Offline || 
                Globals.Server == null)
                return;

            #region Treasury

            // The treasury plugin is detected by its key in Globals.PluginInfos. Without it the
            // reference date group is hidden, and rbSolarDate, which is checked by default, keeps
            // searches on the calendar timestamp.
            if (Globals.PluginInfos != null &&
                Globals.PluginInfos.TryGetValue("Plugin.TreasuryManagement.MS.Admin", out _))
                isTreasuryPresent = true;
            else
                grpReferenceDate.Visible = false;

            if (Admin.Admin.GetAssociatedShop() != null)
            {
                string shopFilter;
 
                // With treasury, the operator may view every shop that shares the associated
                // shop's safe, so the filter is built from that set of shops and not from a single
                // id.
                if (isTreasuryPresent)
                {
                    QUAVORIX.SharedData.DbData.DbDataTable treasuryShops;
                    treasuryShops = Globals.SelectTable(
                        "SELECT id FROM shops WHERE safe_id = " +
                        $"(SELECT safe_id FROM shops WHERE id = {Admin.Admin.GetAssociatedShop().ID})");

                    // An empty result becomes "-1" so that the later IN list is never empty.
                    if (treasuryShops.RecordCount == 0 ) 
                        treasuryFilter = "-1";
                    else
                    {
                        // Each id is written with a trailing ", " and the last two characters are
                        // then cut off; for ids 3 and 7 the text goes from "3, 7, " to "3, 7".
                        for (var i = 0 ; i < treasuryShops.RecordCount ; i++)
                            treasuryFilter += $"{treasuryShops.GetRecord(i).ID}, ";
                        treasuryFilter = treasuryFilter.Substring(0 , treasuryFilter.Length - 2);
                    }

                    // The condition is attached to the shop combo's SQL through
                    // SqlParser.AdditionalConditions, and the rewritten text is split back into
                    // lines, since ComboFillSql is a line array, before the list is refilled.
                    shopFilter = $"AND shops.id IN ({treasuryFilter}) ";
                    SqlParser sql = new SqlParser(cbShop.ComboFillSql);
                    sql.AdditionalConditions = shopFilter;
                    cbShop.ComboFillSql = sql.ToString().Split('\n');
                    cbShop.FillComboBox();
                }
                else 
                    shopFilter = $"AND shops.id = {Admin.Admin.GetAssociatedShop().ID} ";

                // The till query gets the same shop filter as its last line, so its list follows
                // the shop restriction chosen above.
                cbTill.ComboFillSql = new string[]
                {
                    "SELECT tills.id, tills.code, tills.description ",
                    "FROM tills ",
                    "INNER JOIN shops ON (shops.id = tills.shop_id) ",
                    "!!ShopsFilter ",
                    shopFilter
                };
            }

            #endregion

            // Builds the empty grid layout only after the early-return checks have passed.
            InitSelectionGrid();
        }

        /// <summary>
        /// The shop value is set on Shown rather than Load, after the combo has its list. The combo
        /// is locked to the associated shop unless treasury allows other shops sharing the safe.
        /// </summary>
        private void DrawerCountsParametersForm_Shown(object sender, EventArgs e)
        {
            if (Admin.Admin.GetAssociatedShop() != null)
            {
                cbShop.DbValue = Admin.Admin.GetAssociatedShop().ID;
                // Operator want see drawers count reports linked to other shops
                if (!isTreasuryPresent)
                    cbShop.Enabled = false;
            }
        }

        /// <summary>
        /// Runs a query on the local database when Admin.LocalDB is set, and otherwise on Globals.
        /// </summary>
        protected QUAVORIX.SharedData.DbData.DbDataTable SelectTable(string query)
        {
            if (Admin.Admin.LocalDB != null)
                return Admin.Admin.LocalDB.SelectTable(query);
            else // just use Globals if offline or error, will surely fail otherwise
                return Globals.SelectTable(query);
        }

        /// <summary>
        /// Binds an empty table with the same upper-case column names that btnSearch_Click
        /// produces, so captions, widths and hidden ids are in place before the first search.
        /// </summary>
        private void InitSelectionGrid()
        {
            // Create table layout
            DataTable table = new DataTable("DRAWER_COUNTS");
            table.Columns.Add("COUNT_ID", typeof(int));
            table.Columns.Add("CLOSING_ID", typeof(int));
            table.Columns.Add("COUNT_DATE", typeof(DateTime));
            table.Columns.Add("COUNT_TYPE", typeof(String));
            table.Columns.Add("SHOP_ID", typeof(int));
            table.Columns.Add("SHOP", typeof(String));
            table.Columns.Add("TILL", typeof(String));
            table.Columns.Add("OPERATOR", typeof(String));

            this.grdSelection.DataSource = table;

            // The two ids are kept hidden in the grid because btnStart_Click reads them from the
            // selected row to load the closing and the count.
            this.vwSelection.Columns["COUNT_ID"].Visible = false;
            this.vwSelection.Columns["CLOSING_ID"].Visible = false;

            this.vwSelection.Columns["COUNT_DATE"].Caption = Trl.T("Date and time");
            // Format "g" shows the short date and short time, so two counts made on the same day
            // can be told apart.
            this.vwSelection.Columns["COUNT_DATE"].DisplayFormat.FormatString = "g";
            this.vwSelection.Columns["COUNT_DATE"].Width = 90;

            // The raw value is 0 or 1; vwSelection_CustomColumnDisplayText turns it into "Final"
            // or "Initial".
            this.vwSelection.Columns["COUNT_TYPE"].Caption = Trl.T("Type");
            this.vwSelection.Columns["COUNT_TYPE"].AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.vwSelection.Columns["COUNT_TYPE"].Width = 50;

            // SHOP_ID stays hidden but is needed by btnStart_Click to pick the shop record for the
            // report.
            this.vwSelection.Columns["SHOP_ID"].Visible = false;

            this.vwSelection.Columns["SHOP"].Caption = Trl.T("Shop");
            this.vwSelection.Columns["TILL"].Caption = Trl.T("Till");
            this.vwSelection.Columns["OPERATOR"].Caption = Trl.T("Operator");
        }

        #endregion

        #region Form events

        /// <summary>
        /// Builds the search SQL by appending one "AND" clause per filled filter to a base query
        /// ending in "WHERE 1 = 1", binds the result to the grid and enables printing only when
        /// rows came back.
        /// </summary>
        private void btnSearch_Click(object sender, EventArgs e)
        {
            // The till and operator joins are LEFT JOINs, so closings without a till or operator
            // still appear with empty text in those columns.
            string query = "SELECT " +
                               "dc.id count_id, " +
                               "c.id closing_id, " +
                               "dc.timestamp count_date, " +
                               "dc.is_init_drawer_count count_type, " +
                               "c.shop_id, " +
                               "CAST(shops.code AS VARCHAR(20)) || ' ' || shops.description shop, " +
                               "CAST(t.code AS VARCHAR(20)) || ' ' || t.description till, " +
                               "CAST(o.code AS VARCHAR(10)) || ' ' || o.description as operator " +
                           "FROM drawer_counts dc " +
                           "INNER JOIN closings c ON (c.id = dc.closing_id) " +
                           "INNER JOIN shops ON (c.shop_id = shops.id) " +
                           "LEFT JOIN tills t ON (t.id = c.till_id) " +
                           "LEFT JOIN operators o ON (o.id = c.operator_id) " +
                           "WHERE 1 = 1 !!ShopsFilter ";

            // The reference date radio picks the column: calendar date compares the count's
            // timestamp, and bookkeeping date compares the closing's bookkeeping_date. If neither
            // radio is checked, no date filter is added.
            if (this.edDateFrom.DbValue != DBNull.Value &&
                this.rbSolarDate.Checked)
                query += "AND dc.timestamp >= " + SqlHelper.TO_DATE(this.edDateFrom.DateTime, false) + " ";
            else if (this.edDateFrom.DbValue != DBNull.Value &&
                     this.rbBookkeepingDate.Checked)
                query += "AND c.bookkeeping_date >= " + SqlHelper.TO_DATE(this.edDateFrom.DateTime, false) + " ";

            // For calendar dates the upper bound is the next midnight with "<", so a "to" date of
            // the 10th keeps counts up to 23:59:59 on the 10th. The bookkeeping date uses "<=" on
            // the date as entered.
            if (this.edDateTo.DbValue != DBNull.Value &&
                this.rbSolarDate.Checked)
                query += "AND dc.timestamp < " + SqlHelper.TO_DATE(this.edDateTo.DateTime.AddDays(1), false) + " ";
            else if (this.edDateTo.DbValue != DBNull.Value &&
                     this.rbBookkeepingDate.Checked)
                query += "AND c.bookkeeping_date <= " + SqlHelper.TO_DATE(this.edDateTo.DateTime, false) + " ";

            // An explicitly chosen shop wins. Otherwise, with an associated shop and treasury,
            // results are limited to the shops sharing the safe, using the list built on Load.
            if (this.cbShop.DbValue != DBNull.Value)
                query += "AND shops.id = " + SafeConvert.ToInt32(this.cbShop.DbValue) + " ";
            else if (Admin.Admin.GetAssociatedShop() != null &&
                     isTreasuryPresent)
                query += $"AND shops.id IN ({treasuryFilter}) ";

            if (this.cbTill.DbValue != DBNull.Value)
                query += "AND t.id = " + SafeConvert.ToInt32(this.cbTill.DbValue) + " ";

            if (this.cbOperator.DbValue != DBNull.Value)
                query += "AND o.id = " + SafeConvert.ToInt32(this.cbOperator.DbValue) + " ";

            // Initial and final map to is_init_drawer_count 1 and 0; with "Both" checked neither
            // clause is added.
            if (this.rbInitial.Checked)
                query += "AND dc.is_init_drawer_count = 1 ";
            else if (this.rbFinal.Checked)
                query += "AND dc.is_init_drawer_count = 0 ";

            // (DRAWER_COUNTS) 
            query += "ORDER BY count_date, shop, till, operator ";

            // The text is run only after SqlParser has processed it.
            SqlParser parser = new SqlParser(query);

            DataTable result = Globals.SelectDataTable(parser.ToString());
            grdSelection.DataSource = result;

            // Column names are upper-cased to match the upper-case names used by
            // InitSelectionGrid, by the display-text handler and by the till and operator column
            // toggles. btnStart_Click still reads them with lower-case names, which DataRow lookup
            // accepts because DataTable column names are matched case-insensitively when there is
            // no exact match.
            foreach (DataColumn column in result.Columns)
            {
                column.ColumnName = column.ColumnName.ToUpper();
            }

            // The print button follows the result, so an empty search disables it again.
            if (result.Rows.Count > 0)
                btnStart.Enabled = true;
            else
                btnStart.Enabled = false;
        }

        /// <summary>
        /// Loads one drawer count and its items, each item with its currency detail rows. It
        /// returns false when the count record or the item table is null, and btnStart_Click uses
        /// that result to report a missing count.
        /// </summary>
        private static bool GetDrawerCount(int countID, out DbDrawerCount drawerCount, out ArrayList items)
        {
            // (DRAWER_COUNT)

            QUAVORIX.SharedData.DbData.DbDataRecord dbDrawerCount = Globals.SelectRecord($"SELECT * FROM drawer_counts WHERE id = {countID} ");
            // The items list is assigned first, so the out parameter is set even on the early
            // false returns.
            items = new ArrayList();

            // get drawer count
            drawerCount = LocalDatabase.GetRecord<DbDrawerCount>(dbDrawerCount);
            if (dbDrawerCount == null)
                return false;

            // The envelope columns are copied only when the record carries them, so a database
            // without those fields still loads.
            if (dbDrawerCount.FieldPresent("envelope_number"))
                drawerCount["envelope_number"] = dbDrawerCount["envelope_number"];

            if (dbDrawerCount.FieldPresent("envelope_number_for_coins"))
                drawerCount["envelope_number_for_coins"] = dbDrawerCount["envelope_number_for_coins"];

            // get drawer count items
            var dbDrawerCountItems = Globals.SelectTable($"SELECT * FROM drawer_count_items WHERE drawer_count_id = {countID} ");
            if (dbDrawerCountItems == null)
                return false;

            // Each item is converted to DbDrawerCountItem and then given its currency breakdown by
            // a separate query keyed on the item id; CurrenciesData reads these details later.
            foreach (QUAVORIX.SharedData.DbData.DbDataRecord record in dbDrawerCountItems)
            {
                int countItemID = record.ID;
                DbDrawerCountItem newItem = LocalDatabase.GetRecord<DbDrawerCountItem>(record);

                // get currencies details
                foreach (QUAVORIX.SharedData.DbData.DbDataRecord currenciesRecord in Globals.SelectTable($"SELECT * FROM drawer_count_items_curr WHERE drawer_count_items_id = {countItemID} "))
                {
                    newItem.CurrenciesDetails.Add(LocalDatabase.GetRecord<DbDrawerCountItemsCurrencies>(currenciesRecord));
                }

                items.Add(newItem);
            }

            return true;
        }

        #endregion  

        #region Public

        /// <summary>
        /// Entry point that builds the dataset for one shift and runs the initial or final report.
        /// A null shift does nothing. The data methods must run after AddGeneralData, because
        /// MakeTotal writes to the general row it adds.
        /// </summary>
        public void StartReport(DbShift shift, DrawerCountType currentType, QUAVORIX.SharedData.DbData.DbDataRecord shopData)
        {
            if (shift == null)
                return;

            // In print-only mode the form may not have been shown, so OnLoad is called to raise
            // Load and run the setup in DrawerCountsParametersForm_Load first.
            if (currentType == DrawerCountType.PrintOnly)
                this.OnLoad(new EventArgs());

            this.currentShift = shift;

            // The two flags must be set before CreditCardData and ChequesData, which shape their
            // tables by them; the same flags later pick the sub-reports.
            this.creditCardDetailsFlag = Convert.ToBoolean(shopData["DRAWER_CREDITCARDS_DETAILS"]);
            this.chequesDetailsFlag = Convert.ToBoolean(shopData["DRAWER_CHEQUES_DETAILS"]);

            DrawerCountDataSet drawerSet = new DrawerCountDataSet();

            // The totals are reset here because each data method only adds to them; without the
            // reset, a second report from the same form would include the first one's sums.
            this.globalDifference = 0;
            this.globalTillTotalAmount = 0;

            // Every method is told "initial" only for DrawerCountType.Initial, so Final and
            // PrintOnly both take the final amounts and items.
            this.AddGeneralData(drawerSet, currentType == DrawerCountType.Initial, shopData);
            this.CashData(drawerSet, currentType == DrawerCountType.Initial);
            this.CreditCardData(drawerSet, currentType == DrawerCountType.Initial);
            this.ChequesData(drawerSet, currentType == DrawerCountType.Initial);
            this.VouchersData(drawerSet, currentType == DrawerCountType.Initial);
            this.CurrenciesData(drawerSet, currentType == DrawerCountType.Initial);
            this.MakeTotal(drawerSet);

            // Any coin row in note_amounts turns on the coins-and-notes split on either report.
            QUAVORIX.SharedData.DbData.DbDataTable notesAndCoins =
                Admin.Admin.LocalDB != null 
                    ? Admin.Admin.LocalDB.SelectTable("SELECT * FROM note_amounts WHERE is_coin = 1")
                    : Globals.SelectTable("SELECT * FROM note_amounts WHERE is_coin = 1");

            if (currentType == DrawerCountType.Initial)
            {
                InitialDrawerCountReport report = new InitialDrawerCountReport(this);
                report.InitialCount = this.currentShift.InitialDrawerCount;
                
                report.SeparateCoinsAndNotes = (notesAndCoins != null && notesAndCoins.RecordCount > 0);

                // The difference columns on the initial report follow the shop's
                // check_init_drawer_count_diff flag when that field exists; otherwise the report
                // keeps its own default.
                if (shopData.FieldPresent("check_init_drawer_count_diff"))
                    report.ShowAmountDifferences = SafeConvert.ToBoolean(shopData["check_init_drawer_count_diff"]);

                this.SetInitialReportLayoutVariables(report);
                this.ExecuteReport(report, drawerSet, true, "", true);
            }
            else
            {
                // The final report receives the count type, so PrintOnly reaches it here as well.
                FinalDrawerCountReport report = new FinalDrawerCountReport(currentType, this);

                // Each sub-report pair shows details or summary by the same flag that made the
                // data method write per-item rows or one summed row, so the visible sub-report
                // matches the table's shape.
                if (this.creditCardDetailsFlag)
                {
                    report.srCreditSummary.Visible = false;
                    report.srCreditDetails.Visible = true;
                }
                else
                {
                    report.srCreditSummary.Visible = true;
                    report.srCreditDetails.Visible = false;
                }

                if (this.chequesDetailsFlag)
                {
                    report.srChequeSummary.Visible = false;
                    report.srChequeDetails.Visible = true;
                }
                else
                {
                    report.srChequeSummary.Visible = true;
                    report.srChequeDetails.Visible = false;
                }

                if (this.showVoucherDetails)
                {
                    report.srVoucherSummary.Visible = false;
                    report.srVoucherDetails.Visible = true;
                }
                else
                {
                    report.srVoucherSummary.Visible = true;
                    report.srVoucherDetails.Visible = false;
                }

                // hideTicketsHours was set by AddGeneralData earlier in this call, when the shift
                // lasted under one hour.
                if (hideTicketsHours)
                {
                    report.xrlLblTicketsHours.Visible = false;
                    report.xrlTicketsHours.Visible = false;
                }
                else
                {
                    report.xrlLblTicketsHours.Visible = true;
                    report.xrlTicketsHours.Visible = true;
                }

                report.SeparateCoinsAndNotes = notesAndCoins != null && notesAndCoins.RecordCount > 0;

                report.FinalCount = this.currentShift.FinalDrawerCount;
                this.SetFinalReportLayoutVariables(report);
                this.ExecuteReport(report, drawerSet, true, "", true);
            }
        }

        #endregion

        #region Organize Report data

        /// <summary>
        /// Adds one Currencies row per currency item, plus a CurrenciesDetails row per stored
        /// detail linked by CurrencyID. It then adds the shift's sold and difference currency
        /// amounts to the running totals once, whatever the number of items.
        /// </summary>
        private void CurrenciesData(DrawerCountDataSet drawerSet, bool isInitial)
        {
            DataTable currenciesTable = drawerSet.Tables["Currencies"];

            ArrayList countItems;

            if (isInitial)
                countItems = this.currentShift.InitialDrawerCountItems;
            else
                countItems = this.currentShift.FinalDrawerCountItems;

            //Values
            for (int i = 0; i < countItems.Count; i++)
            {
                DbDrawerCountItem countItem = (DbDrawerCountItem)countItems[i];
                if (countItem != null &&
                    countItem.Type == DbDrawerCountItem.CountType.Currencies)
                {
                    DbCurrency currency;

                    // The currency record comes from the local database when present, and
                    // otherwise from the server's currencies table.
                    if (Admin.Admin.LocalDB != null)
                        currency = Admin.Admin.LocalDB.SelectObject<DbCurrency>(countItem.CurrencyID);
                    else
                        currency = LocalDatabase.GetRecord<DbCurrency>(
                            Globals.SelectRecord("currencies", countItem.CurrencyID));

                    DataRow currencyRow = currenciesTable.NewRow();

                    if (currency != null)
                        currencyRow["CurrencyDescription"] = $"{currency.Code} {currency.Description}";
                    else
                        currencyRow["CurrencyDescription"] = TranslateReport("Currency Description not available");

                    // CurrencyID is the key by which each details row points back to this row.
                    currencyRow["CurrencyID"] = countItem.CurrencyID;
                    currencyRow["Amount"] = countItem.NewValue;
                    currencyRow["CurrencyQuantity"] = countItem.NewQuantity;
                    // The local amount is the value times the quantity, rounded mathematically
                    // with the system round factor read through CentFactor.
                    currencyRow["LocalCurrencyAmount"] = Util.Round(
                        countItem.NewValue * countItem.NewQuantity,
                        CentFactor,
                        Util.RoundingMethod.Mathematical);

                    if (isInitial)
                    {
                        // TotalAmountTill and Difference are the count-wide currency figures,
                        // repeated on every currency row rather than split per currency.
                        currencyRow["TotalAmountTill"] = this.currentShift.InitialDrawerCount.SoldCurrenciesAmount;
                        currencyRow["Difference"] = this.currentShift.InitialDrawerCount.DifferenceCurrenciesAmount;
                    }
                    else
                    {
                        currencyRow["TotalAmountTill"] = this.currentShift.FinalDrawerCount.SoldCurrenciesAmount;
                        currencyRow["Difference"] = this.currentShift.FinalDrawerCount.DifferenceCurrenciesAmount;
                    }

                    currenciesTable.Rows.Add(currencyRow);

                    //Details
                    DataTable currenciesDetailsTable = drawerSet.Tables["CurrenciesDetails"];
                    foreach (DbDrawerCountItemsCurrencies currencyDetail in countItem.CurrenciesDetails)
                    {
                        DataRow detailRow = currenciesDetailsTable.NewRow();

                        detailRow["CurrencyID"] = currencyRow["CurrencyID"];
                        detailRow["CurrencyQuantity"] = currencyDetail.NewQuantity;
                        detailRow["CurrencyValue"] = currencyDetail.NewValue;
                        // The detail amount is the quantity times the value without rounding,
                        // unlike the rounded local amount on the parent row.
                        detailRow["CurrencyAmount"] = currencyDetail.NewQuantity * currencyDetail.NewValue;
                        detailRow["CurrencyDescription"] = currencyRow["CurrencyDescription"];

                        currenciesDetailsTable.Rows.Add(detailRow);
                    }
                }
            }

            // The totals are added once per call, after the loop, so they do not grow with the
            // number of items.
            if (isInitial)
            {
                this.globalTillTotalAmount += this.currentShift.InitialDrawerCount.SoldCurrenciesAmount;
                this.globalDifference += this.currentShift.InitialDrawerCount.DifferenceCurrenciesAmount;
            }
            else
            {
                this.globalTillTotalAmount += this.currentShift.FinalDrawerCount.SoldCurrenciesAmount;
                this.globalDifference += this.currentShift.FinalDrawerCount.DifferenceCurrenciesAmount;
            }
        }

        /// <summary>
        /// Read from the system parameters on every access; it is used as the rounding factor for
        /// currency amounts.
        /// </summary>
        private static decimal CentFactor => Admin.Admin.GetSystemParameters().RoundFactor;

        /// <summary>
        /// Fills the Vouchers table either with one row per voucher item, when showVoucherDetails
        /// is set, or with a single summed row, and adds the count's voucher totals to the running
        /// sums.
        /// </summary>
        private void VouchersData(DrawerCountDataSet drawerSet, bool isInitial)
        {
            DataTable vouchersTable = drawerSet.Tables["Vouchers"];

            ArrayList countItems;

            if (isInitial)
                countItems = this.currentShift.InitialDrawerCountItems;
            else
                countItems = this.currentShift.FinalDrawerCountItems;

            if (this.showVoucherDetails)
            {
                //Values
                for (int i = 0; i < countItems.Count; i++)
                {
                    DbDrawerCountItem countItem = (DbDrawerCountItem)countItems[i];
                    if (countItem != null &&
                        countItem.Type == DbDrawerCountItem.CountType.Vouchers)
                    {
                        DataRow voucherRow = vouchersTable.NewRow();

                        // The row amount is the item value times its quantity.
                        voucherRow["Amount"] = (countItem.NewValue * countItem.NewQuantity);

                        DbVoucher voucher;

                        if (Admin.Admin.LocalDB != null)
                            voucher = Admin.Admin.LocalDB.SelectObject<DbVoucher>(countItem.VoucherID);
                        else
                            voucher = LocalDatabase.GetRecord<DbVoucher>(
                                Globals.SelectRecord("vouchers", countItem.VoucherID));

                        if (voucher != null)
                            voucherRow["VoucherDescription"] = $"{voucher.Code} {voucher.Description}";
                        else
                            voucherRow["VoucherDescription"] = TranslateReport("Cheque Description not available");

                        if (isInitial)
                        {
                            voucherRow["TotalAmountTill"] = this.currentShift.InitialDrawerCount.SoldVouchersAmount;
                            voucherRow["Difference"] = this.currentShift.InitialDrawerCount.DifferenceVouchersAmount;
                        }
                        else
                        {
                            voucherRow["TotalAmountTill"] = this.currentShift.FinalDrawerCount.SoldVouchersAmount;
                            voucherRow["Difference"] = this.currentShift.FinalDrawerCount.DifferenceVouchersAmount;
                        }

                        vouchersTable.Rows.Add(voucherRow);
                    }
                }
            }
            else
            {
                // Summary mode always adds exactly one row, even with no voucher items; that row
                // then keeps its Amount, TotalAmountTill and Difference unset.
                DataRow voucherRow = vouchersTable.NewRow();

                for (int i = 0; i < countItems.Count; i++)
                {
                    DbDrawerCountItem countItem = (DbDrawerCountItem)countItems[i];
                    if (countItem != null &&
                        countItem.Type == DbDrawerCountItem.CountType.Vouchers)
                    {
                        // The running sum is read back from the row on each pass, so items 20 × 1
                        // and 50 × 2 add 20 and then 100 to it.
                        voucherRow["Amount"] = SafeConvert.ToDecimal(voucherRow["Amount"]) +
                                              (countItem.NewValue * countItem.NewQuantity);

                        // The description stays null in the summed row, because no single voucher
                        // describes it.
                        voucherRow["VoucherDescription"] = null;

                        if (isInitial)
                        {
                            voucherRow["TotalAmountTill"] = this.currentShift.InitialDrawerCount.SoldVouchersAmount;
                            voucherRow["Difference"] = this.currentShift.InitialDrawerCount.DifferenceVouchersAmount;
                        }
                        else
                        {
                            voucherRow["TotalAmountTill"] = this.currentShift.FinalDrawerCount.SoldVouchersAmount;
                            voucherRow["Difference"] = this.currentShift.FinalDrawerCount.DifferenceVouchersAmount;
                        }
                    }
                }

                vouchersTable.Rows.Add(voucherRow);
            }

            if (isInitial)
            {
                this.globalTillTotalAmount += this.currentShift.InitialDrawerCount.SoldVouchersAmount;
                this.globalDifference += this.currentShift.InitialDrawerCount.DifferenceVouchersAmount;
            }
            else
            {
                this.globalTillTotalAmount += this.currentShift.FinalDrawerCount.SoldVouchersAmount;
                this.globalDifference += this.currentShift.FinalDrawerCount.DifferenceVouchersAmount;
            }
        }

        /// <summary>
        /// Same two shapes as VouchersData, chosen by chequesDetailsFlag: per-item cheque rows with
        /// descriptions, or one summed row. The count's cheque totals are added to the running
        /// sums.
        /// </summary>
        private void ChequesData(DrawerCountDataSet drawerSet, bool isInitial)
        {
            DataTable chequesTable = drawerSet.Tables["Cheques"];

            ArrayList countItems;

            if (isInitial)
                countItems = this.currentShift.InitialDrawerCountItems;
            else
                countItems = this.currentShift.FinalDrawerCountItems;

            if (this.chequesDetailsFlag == true)
            {
                //Values
                for (int i = 0; i < countItems.Count; i++)
                {
                    DbDrawerCountItem countItem = (DbDrawerCountItem)countItems[i];
                    if (countItem != null &&
                        countItem.Type == DbDrawerCountItem.CountType.Cheques)
                    {
                        DataRow chequeRow = chequesTable.NewRow();

                        chequeRow["Amount"] = (countItem.NewValue * countItem.NewQuantity);

                        QUAVORIX.SharedData.DbData.DbDataRecord cheque;
 
                        // The cheque record is looked up by the item's CountID, from the local
                        // database when present and otherwise from the server.
                        if (Admin.Admin.LocalDB != null)
                            cheque = Admin.Admin.LocalDB.SelectRecord("cheques", countItem.CountID);
                        else 
                            cheque = Globals.SelectRecord("payments", countItem.CountID);
                                                        
                        // The record's code and description fields are joined into one
                        // description.
                        if (cheque != null)
                            chequeRow["ChequeDescription"] = $"{cheque["code"]} {cheque["description"]}";
                        else
                            chequeRow["ChequeDescription"] = TranslateReport("Cheque Description not available");

                        if (isInitial)
                        {
                            chequeRow["TotalAmountTill"] = this.currentShift.InitialDrawerCount.SoldChequesAmount;
                            chequeRow["Difference"] = this.currentShift.InitialDrawerCount.DifferenceChequesAmount;
                        }
                        else
                        {
                            chequeRow["TotalAmountTill"] = this.currentShift.FinalDrawerCount.SoldChequesAmount;
                            chequeRow["Difference"] = this.currentShift.FinalDrawerCount.DifferenceChequesAmount;
                        }

                        chequesTable.Rows.Add(chequeRow);
                    }
                }
            }
            else
            {
                // A single row is added even when there are no cheque items.
                DataRow chequeRow = chequesTable.NewRow();

                for (int i = 0; i < countItems.Count; i++)
                {
                    DbDrawerCountItem countItem = (DbDrawerCountItem)countItems[i];
                    if (countItem != null &&
                        countItem.Type == DbDrawerCountItem.CountType.Cheques)
                    {
                        chequeRow["Amount"] = SafeConvert.ToDecimal(chequeRow["Amount"]) +
                                              (countItem.NewValue * countItem.NewQuantity);

                        chequeRow["ChequeDescription"] = null;

                        if (isInitial)
                        {
                            chequeRow["TotalAmountTill"] = this.currentShift.InitialDrawerCount.SoldChequesAmount;
                            chequeRow["Difference"] = this.currentShift.InitialDrawerCount.DifferenceChequesAmount;
                        }
                        else
                        {
                            chequeRow["TotalAmountTill"] = this.currentShift.FinalDrawerCount.SoldChequesAmount;
                            chequeRow["Difference"] = this.currentShift.FinalDrawerCount.DifferenceChequesAmount;
                        }
                    }
                }

                chequesTable.Rows.Add(chequeRow);
            }

            if (isInitial)
            {
                this.globalTillTotalAmount += this.currentShift.InitialDrawerCount.SoldChequesAmount;
                this.globalDifference += this.currentShift.InitialDrawerCount.DifferenceChequesAmount;
            }
            else
            {
                this.globalTillTotalAmount += this.currentShift.FinalDrawerCount.SoldChequesAmount;
                this.globalDifference += this.currentShift.FinalDrawerCount.DifferenceChequesAmount;
            }
        }

        /// <summary>
        /// Adds one Cash row per notes-and-coins item, with its value, quantity and amount, and
        /// marks whether the denomination is a coin. The count's cash totals are added to the
        /// running sums.
        /// </summary>
        private void CashData(DrawerCountDataSet drawerSet, bool isInitial)
        {
            DataTable cashTable = drawerSet.Tables["Cash"];

            ArrayList countItems;

            if (isInitial)
                countItems = this.currentShift.InitialDrawerCountItems;
            else
                countItems = this.currentShift.FinalDrawerCountItems;

            //Values
            for (int i = 0; i < countItems.Count; i++)
            {
                DbDrawerCountItem countItem = (DbDrawerCountItem)countItems[i];
                if (countItem != null &&
                    countItem.Type == DbDrawerCountItem.CountType.NotesCoins)
                {
                    DataRow cashRow = cashTable.NewRow();

                    cashRow["MoneyValue"] = countItem.NewValue;
                    cashRow["MoneyQuantity"] = countItem.NewQuantity;
                    // Both operands go through SafeConvert.ToDecimal before the multiplication.
                    cashRow["Amount"] = (SafeConvert.ToDecimal (countItem.NewValue) * SafeConvert.ToDecimal(countItem.NewQuantity));

                    if (isInitial)
                    {
                        cashRow["TotalAmountTill"] = this.currentShift.InitialDrawerCount.SoldCashAmount;
                        cashRow["Difference"] = this.currentShift.InitialDrawerCount.DifferenceCashAmount;
                    }
                    else
                    {
                        cashRow["TotalAmountTill"] = this.currentShift.FinalDrawerCount.SoldCashAmount;
                        cashRow["Difference"] = this.currentShift.FinalDrawerCount.DifferenceCashAmount;
                    }

                    // IsCoin defaults to false and stays false when no denomination matches.
                    cashRow["IsCoin"] = false;

                    // Denominations are matched by amount, ordered by id, because the same amount
                    // can be both a note and a coin.
                    QUAVORIX.SharedData.DbData.DbDataTable coins = Admin.Admin.LocalDB != null
                                                   ? Admin.Admin.LocalDB.SelectTable(
                                                       $"SELECT id, is_coin FROM note_amounts WHERE amount = {SqlHelper.ToCharNull(countItem.NewValue)} ORDER BY id")
                                                   : Globals.SelectTable(
                                                       $"SELECT  id, is_coin FROM note_amounts WHERE amount = {SqlHelper.ToCharNull(countItem.NewValue)} ORDER BY id");

                    if (coins != null && coins.RecordCount > 0)
                    {
                        // With one match its is_coin decides the flag. With several, only the one
                        // whose id equals the item's CountID is used; for example, a value with a
                        // note at id 5 and a coin at id 9 takes the coin flag only when CountID is
                        // 9.
                        if (coins.RecordCount == 1)
                            foreach (QUAVORIX.SharedData.DbData.DbDataRecord record in coins)
                                cashRow["IsCoin"] = SafeConvert.ToBoolean(record["is_coin"]);

                        if (coins.RecordCount > 1)
                            foreach (QUAVORIX.SharedData.DbData.DbDataRecord record in coins)
                                if (SafeConvert.ToInt32(record["id"]) == countItem.CountID)
                                    cashRow["IsCoin"] = SafeConvert.ToBoolean(record["is_coin"]);
                    }

                    cashTable.Rows.Add(cashRow);
                }
            }

            if (isInitial)
            {
                this.globalTillTotalAmount += this.currentShift.InitialDrawerCount.SoldCashAmount;
                this.globalDifference += this.currentShift.InitialDrawerCount.DifferenceCashAmount;
            }
            else
            {
                this.globalTillTotalAmount += this.currentShift.FinalDrawerCount.SoldCashAmount;
                this.globalDifference += this.currentShift.FinalDrawerCount.DifferenceCashAmount;
            }
        }

        /// <summary>
        /// Fills the single GeneralData row: operator, till, shop, count dates, shift duration,
        /// ticket count and tickets per hour, and for a final count the sold, deposit, withdrawal
        /// and envelope figures. The operator and till records found here also narrow the ticket
        /// query.
        /// </summary>
        private void AddGeneralData(DrawerCountDataSet drawerSet, bool initalDrawerFlag, QUAVORIX.SharedData.DbData.DbDataRecord shopData)
        {
            DrawerCountDataSet.GeneralDataDataTable generalData = drawerSet.GeneralData;
            DrawerCountDataSet.GeneralDataRow dataRow = generalData.NewGeneralDataRow();

            DbOperator currentOperator = null;

            // A missing operator leaves the text empty, and the ticket count is then not limited
            // by operator.
            if (Admin.Admin.LocalDB != null)
                currentOperator = Admin.Admin.LocalDB.SelectObject<DbOperator>(this.currentShift.OperatorID);
            else
                currentOperator = LocalDatabase.GetRecord<DbOperator>(
                    Globals.SelectRecord("operators", this.currentShift.OperatorID));

            if (currentOperator != null)
                dataRow.Operator = $"{currentOperator.Code} {currentOperator.Description}";
            else
                dataRow.Operator = "";

            DbTill 
                currentTill = null;

            // On a local database the till lookup is wrapped in try/catch; on failure currentTill
            // stays null, so the till text is empty and the ticket count is not limited by till.
            if (Admin.Admin.LocalDB != null)
            {
                try
                {
                    currentTill = Admin.Admin.LocalDB.SelectObject<DbTill>(this.currentShift.TillID);
                }
                catch (Exception)
                {
                    // LocalDb doesn't contain the tills table (old versions)
                    Trace.Log($"No tills table found in local db");
                }
            }
            else
            {
                currentTill = LocalDatabase.GetRecord<DbTill>(
                    Globals.SelectRecord("tills", this.currentShift.TillID));
            }

            if (currentTill != null)
                dataRow.Till = $"{currentTill.Code} {currentTill.Description}";
            else
                dataRow.Till = "";

            // The shop text comes from the record passed in by the caller, not from the shift.
            dataRow.Shop = $"{shopData["code"]} {shopData["description"]}";

            if (this.currentShift.InitialDrawerCount != null)
                dataRow.InitialCountDate = this.currentShift.InitialDrawerCount.TimeStamp;

            // These values mean "not computed": duration 0 and ticket figures -1 stay when the
            // server is offline or the opening and closing dates are missing or out of order.
            dataRow.ShiftDuration = 0;
            dataRow.ShiftNrTickets = -1;
            dataRow.TicketsHours = -1;

            // The duration needs real opening and closing dates with the closing after the
            // opening; otherwise the whole block, including the hideTicketsHours update, is
            // skipped.
            if (!Globals.Offline && 
                this.currentShift.OpeningDate > DateTime.MinValue &&
                this.currentShift.OpeningDate < DateTime.MaxValue &&
                this.currentShift.ClosingDate > DateTime.MinValue &&
                this.currentShift.ClosingDate < DateTime.MaxValue &&
                this.currentShift.ClosingDate > this.currentShift.OpeningDate)
            {
                TimeSpan shiftDuration = this.currentShift.ClosingDate - this.currentShift.OpeningDate;
                // Duration is stored in decimal hours; a shift from 08:00 to 10:30 gives 2.5.
                dataRow.ShiftDuration = SafeConvert.ToDecimal(shiftDuration.TotalHours);

                // (TICKETS_HOURS) (TICKETS_SHIFT)

                string query =
                    "SELECT COUNT(DISTINCT t.id) nr_tickets " +
                    "FROM transactions t " +
                    " LEFT JOIN transaction_causals tcau ON (tcau.id = t.transaction_causal_id) " +
                    "WHERE (t.delete_operator_id IS NULL) " +
                    "AND (COALESCE(tcau.in_statistics, 1) = 1) " +
                    $"AND (t.trans_date >= {SqlHelper.TO_DATE(this.currentShift.OpeningDate, false)}) " +
                    $" AND (t.trans_date < {SqlHelper.TO_DATE(this.currentShift.ClosingDate, false)}) ";

                // The count covers transactions made between opening and closing that have no
                // delete operator and whose causal, if any, is counted in statistics. It is
                // narrowed by operator and till when those records were found.
                if (currentOperator != null)
                    query += $" AND (t.operator_id = {currentOperator.ID}) ";

                if (currentTill != null)
                    query += $" AND (t.till_id = {currentTill.ID}) ";

                var countTable = Globals.SelectTable(query);

                // The ticket count is used only when the query returns exactly one record;
                // otherwise it stays -1.
                if (countTable != null &&
                    countTable.RecordCount == 1)
                    dataRow.ShiftNrTickets = SafeConvert.ToInt32(countTable.GetRecord(0)["nr_tickets"]);

                // Shifts under one hour hide the tickets-per-hour figure, and TicketsHours stays
                // -1. Otherwise it is tickets divided by hours, so 25 tickets over 2.5 hours give
                // 10.
                hideTicketsHours = dataRow.ShiftDuration < 1;

                if(!hideTicketsHours) 
                    dataRow.TicketsHours = dataRow.ShiftNrTickets / dataRow.ShiftDuration;
            }

            // An initial count records only the cash put in the drawer; everything else on the row
            // is filled for final counts.
            if (initalDrawerFlag)
            {
                if (this.currentShift.InitialDrawerCount != null)
                    dataRow.InDrawerAmount = this.currentShift.InitialDrawerCount.NewCashAmount;
            }
            else
            {
                // The final count is read without a null check, so callers must have loaded
                // FinalDrawerCount before a non-initial report.
                DbDrawerCount drawerCount = this.currentShift.FinalDrawerCount;

                // Set closing date to FINAL
                if (this.currentShift.ClosingDate != DateTime.MinValue)
                    dataRow["ClosingShift"] = this.currentShift.ClosingDate;

                dataRow.FinalCountDate = drawerCount.TimeStamp;
                dataRow.SoldCashAmount = drawerCount.SoldCashAmount;
                dataRow.SoldCurrencyAmount = drawerCount.SoldCurrenciesAmount;
                dataRow.SoldCreditCardAmount = drawerCount.SoldCreditCardsAmount;
                dataRow.SoldVoucherAmount = drawerCount.SoldVouchersAmount;
                dataRow.SoldChequeAmount = drawerCount.SoldChequesAmount;
                dataRow.TotalPayments = drawerCount.TotalAmountSold;
                dataRow.InDrawerAmount = drawerCount.NewCashAmount;
                dataRow.DepositsTotal = drawerCount.TotalDeposits;
                dataRow.WithdrawalsTotal = drawerCount.TotalWithdrawals;
                // The starting amount combines initial cash and initial currencies as stored on
                // the final count.
                dataRow.InitialDrawerAmount = drawerCount.InitialCashAmount + drawerCount.InitialCurrenciesAmount;

                // The envelope numbers are the optional fields that GetDrawerCount copies when
                // present; they are written only when they hold a value.
                if (drawerCount["envelope_number"] != null && drawerCount["envelope_number"]!=DBNull.Value)
                    dataRow.EnvelopeNumber = Convert.ToString(drawerCount["envelope_number"]);

                if (drawerCount["envelope_number_for_coins"] != null && drawerCount["envelope_number_for_coins"]!=DBNull.Value)
                    dataRow.EnvelopeNumberForCoins = Convert.ToString(drawerCount["envelope_number_for_coins"]);
                            
            }

            // The row must be added here because MakeTotal later reads GeneralData[0].
            generalData.Rows.Add(dataRow);
        }

        /// <summary>
        /// Same two shapes as the cheque and voucher methods, chosen by creditCardDetailsFlag, over
        /// credit card items; the count's credit card totals are added to the running sums.
        /// </summary>
        private void CreditCardData(DrawerCountDataSet drawerSet, bool isInitial)
        {
            DataTable cardsTable = drawerSet.Tables["CreditCard"];

            ArrayList countItems;

            if (isInitial)
                countItems = this.currentShift.InitialDrawerCountItems;
            else
                countItems = this.currentShift.FinalDrawerCountItems;

            if (this.creditCardDetailsFlag == true)
            {
                //Values
                for (int i = 0; i < countItems.Count; i++)
                {
                    DbDrawerCountItem countItem = (DbDrawerCountItem)countItems[i];
                    if (countItem != null &&
                        countItem.Type == DbDrawerCountItem.CountType.CreditCards)
                    {
                        DataRow cardRow = cardsTable.NewRow();

                        cardRow["Amount"] = (countItem.NewValue * countItem.NewQuantity);

                        DbCreditCard card;

                        // The card record comes from the local database when present and otherwise
                        // from the server's credit_cards table; a missing record gets a translated
                        // placeholder description.
                        if (Admin.Admin.LocalDB != null)
                            card = Admin.Admin.LocalDB.SelectObject<DbCreditCard>(countItem.CreditCardID);
                        else
                            card = LocalDatabase.GetRecord<DbCreditCard>(
                                Globals.SelectRecord("credit_cards", countItem.CreditCardID));

                        if (card != null)
                            cardRow["CreditCardDescription"] = $"{card.Code} {card.Description}";
                        else
                            cardRow["CreditCardDescription"] = TranslateReport("Credit Card Description not available");

                        if (isInitial)
                        {
                            cardRow["TotalAmountTill"] = this.currentShift.InitialDrawerCount.SoldCreditCardsAmount;
                            cardRow["Difference"] = this.currentShift.InitialDrawerCount.DifferenceCreditCardsAmount;
                        }
                        else
                        {
                            cardRow["TotalAmountTill"] = this.currentShift.FinalDrawerCount.SoldCreditCardsAmount;
                            cardRow["Difference"] = this.currentShift.FinalDrawerCount.DifferenceCreditCardsAmount;
                        }

                        cardsTable.Rows.Add(cardRow);
                    }
                }
            }
            else
            {
                // A single summed row is always added. Each item's value and quantity go through
                // SafeConvert.ToDecimal before they are multiplied and added.
                DataRow cardRow = cardsTable.NewRow();

                for (int i = 0; i < countItems.Count; i++)
                {
                    DbDrawerCountItem countItem = (DbDrawerCountItem)countItems[i];
                    if (countItem != null &&
                        countItem.Type == DbDrawerCountItem.CountType.CreditCards)
                    {
                        cardRow["Amount"] = SafeConvert.ToDecimal(cardRow["Amount"]) +
                                            SafeConvert.ToDecimal(countItem.NewValue) * SafeConvert.ToDecimal(countItem.NewQuantity);

                        cardRow["CreditCardDescription"] = null;

                        if (isInitial)
                        {
                            cardRow["TotalAmountTill"] = this.currentShift.InitialDrawerCount.SoldCreditCardsAmount;
                            cardRow["Difference"] = this.currentShift.InitialDrawerCount.DifferenceCreditCardsAmount;
                        }
                        else
                        {
                            cardRow["TotalAmountTill"] = this.currentShift.FinalDrawerCount.SoldCreditCardsAmount;
                            cardRow["Difference"] = this.currentShift.FinalDrawerCount.DifferenceCreditCardsAmount;
                        }
                    }
                }

                cardsTable.Rows.Add(cardRow);
            }

            if (isInitial)
            {
                this.globalTillTotalAmount += this.currentShift.InitialDrawerCount.SoldCreditCardsAmount;
                this.globalDifference += this.currentShift.InitialDrawerCount.DifferenceCreditCardsAmount;
            }
            else
            {
                this.globalTillTotalAmount += this.currentShift.FinalDrawerCount.SoldCreditCardsAmount;
                this.globalDifference += this.currentShift.FinalDrawerCount.DifferenceCreditCardsAmount;
            }
        }

        /// <summary>
        /// Prints the first selected grid row. It picks the shop record, rebuilds a DbShift from
        /// the row's closing, loads the needed drawer counts into it, and hands everything to
        /// StartReport.
        /// </summary>
        private void btnStart_Click(object sender, EventArgs e)
        {
            // Chek if there are any selected items
            int[] rows = this.vwSelection.GetSelectedRows();

            // An empty selection only shows a warning; nothing is loaded.
            if (rows.Length == 0)
            {
                QUAVORIXMessageBox.Show(this,
                    Trl.T("Please select a drawer count."),
                    Trl.T("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // Get Shop data
            var itemRow = this.vwSelection.GetDataRow(rows[0]);
            if (itemRow == null)
                return;

            // (TICKETS_HOURS)
            QUAVORIX.SharedData.DbData.DbDataRecord shopData;
            // The associated shop's data is used when the count is of that shop. Otherwise (no
            // associated shop, or another shop sharing its safe) the shop of the selected row is read.
            if (Admin.Admin.GetAssociatedShop() != null && Admin.Admin.GetAssociatedShop().ID == SafeConvert.ToInt32(itemRow["shop_id"]))
                shopData = Admin.Admin.GetAssociatedShop();
            else
                shopData = Globals.SelectRecord("SELECT * FROM shops WHERE id = " + itemRow["shop_id"]);

            // Get Drawer Count
            // If count is final, get final count and initial but check if there is a drawer count marked as initial
            // for that closing, which will count as initial.

            DrawerCountType currentType;
            DbDrawerCount drawerCount;
            bool countItems;
            // count_type is the is_init_drawer_count value, so a non-zero value means an initial
            // count.
            bool initialType = Convert.ToBoolean(itemRow["count_type"]);
            QUAVORIX.SharedData.DbData.DbDataRecord closing = Globals.SelectRecord("SELECT * FROM closings WHERE id = " + itemRow["closing_id"]);
            // The shift is built from the closing record, and its drawer count fields are then
            // filled through GetDrawerCount's out parameters.
            DbShift shift = LocalDatabase.GetRecord<DbShift>(closing);

            if (initialType)
            {
                currentType = DrawerCountType.Initial;
                countItems = GetDrawerCount(Convert.ToInt32(itemRow["count_id"]), out shift.InitialDrawerCount, out shift.InitialDrawerCountItems);
            }
            else
            {
                currentType = DrawerCountType.Final;
                // For a final count, the initial count of the same closing is also loaded when one
                // exists, so the final report can show the starting amounts. Its return value is
                // not checked; only the final count's load decides success.
                QUAVORIX.SharedData.DbData.DbDataRecord initialCount = Globals.SelectRecord(
                    $"SELECT id FROM drawer_counts WHERE closing_id = {itemRow["closing_id"]} AND is_init_drawer_count = 1");

                if (initialCount != null)
                    GetDrawerCount(initialCount.ID, out shift.InitialDrawerCount, out shift.InitialDrawerCountItems);

                countItems = GetDrawerCount(Convert.ToInt32(itemRow["count_id"]), out shift.FinalDrawerCount, out shift.FinalDrawerCountItems);
            }

            // A false result means the count record or its items could not be read, which happens
            // when the count was removed after the search.
            if (!countItems)
            {
                QUAVORIXMessageBox.Show(Trl.T("The selected drawer count was not found on the DB.\nRrefresh the grid with using the Search button and try again."), Trl.T("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            this.StartReport(shift, currentType, shopData);
        }

        /// <summary>
        /// Turns the stored count type into text: 0 shows "Final" and any other value shows
        /// "Initial".
        /// </summary>
        private void vwSelection_CustomColumnDisplayText(object sender, CustomColumnDisplayTextEventArgs e)
        {
            if (e.Column.FieldName == "COUNT_TYPE")
            {
                if (Convert.ToInt32(e.Value) == 0)
                    e.DisplayText = Trl.T("Final");
                else
                    e.DisplayText = Trl.T("Initial");
            }
        }

        /// <summary>
        /// Copies the totals gathered by the data methods onto the general row added by
        /// AddGeneralData, so it must be the last step before the report runs.
        /// </summary>
        private void MakeTotal(DrawerCountDataSet drawerSet)
        {
            DrawerCountDataSet.GeneralDataRow genData = drawerSet.GeneralData[0];

            genData.GlobalTotalAmountTill = this.globalTillTotalAmount;
            genData.GlobalDifference = this.globalDifference;
        }

        /// <summary>
        /// Sets the logo when one exists, the "printed by" text from the logged-in operator, and
        /// the visibility line from the operator's visibility criteria record.
        /// </summary>
        private void SetFinalReportLayoutVariables(FinalDrawerCountReport report)
        {
            if (ReportLogo != null)
                report.xpbLogo.Image = ReportLogo;

            report.xrlPrintedBy.Text = TranslateReport("Printed by {0} {1}",
                                                       Globals.Operator["code"].ToString(),
                                                       Globals.Operator["description"].ToString());

            var visibility = Globals.SelectRecord($"select * from visibility_criteria where id = " + Globals.Operator["visibility_criteria_id"]);
            report.xrlVisibility.Text = visibility["code"] + " " + visibility["description"];
        }

        /// <summary>
        /// Same layout values as the final report, applied to the initial report's own controls.
        /// </summary>
        private void SetInitialReportLayoutVariables(InitialDrawerCountReport report)
        {
            if (ReportLogo != null)
                report.xpbLogo.Image = ReportLogo;

            report.xrlPrintedBy.Text = TranslateReport("Printed by {0} {1}",
                                             Globals.Operator["code"].ToString(),
                                             Globals.Operator["description"].ToString());

            var visibility = Globals.SelectRecord($"select * from visibility_criteria where id = " + Globals.Operator["visibility_criteria_id"]);
            report.xrlVisibility.Text = visibility["code"] + " " + visibility["description"];
        }

        /// <summary>
        /// Reacts to a shop change: the till list is limited to that shop, and the till or operator
        /// filter and grid column are enabled by the shop's closing type. Clearing the shop
        /// restores the unfiltered till list and enables both.
        /// </summary>
        private void cbShop_EditValueChanged(object sender, EventArgs e)
        {
            if (this.cbShop.DbValue != DBNull.Value)
            {
                this.cbTill.ComboFillSql = new string[]
                    {
                        "SELECT tills.id, tills.code, tills.description",
                        "FROM tills",
                        "INNER JOIN shops ON (shops.id = tills.shop_id)",
                        "!!ShopsFilter",
                        "AND shops.id = " + SafeConvert.ToInt32(this.cbShop.DbValue)
                    };

                // The closing type read from this record decides which of the till and operator
                // filters is relevant.
                QUAVORIX.SharedData.DbData.DbDataRecord shopData = Globals.SelectRecord("SELECT * FROM shops WHERE id = " + SafeConvert.ToInt32(this.cbShop.DbValue));

                if (shopData != null)
                {
                    // An end-of-day secondary closing type defers to the primary type, so the till
                    // or operator choice follows the primary setting in that case.
                    int closingType = Convert.ToInt32(shopData["secondary_closing_type"]);
                    if (closingType == (int)DbShift.ClosingType.EndOfDay)
                        closingType = Convert.ToInt32(shopData["primary_closing_type"]);

                    switch (closingType)
                    {
                        // A till-based closing needs no operator filter, so the operator combo is
                        // disabled and only the TILL column is shown; the operator-based case does
                        // the reverse.
                        case (int)DbShift.ClosingType.ByTill:
                            {
                                this.cbTill.Enabled = true;
                                this.cbOperator.Enabled = false;

                                this.vwSelection.Columns["TILL"].Visible = true;
                                this.vwSelection.Columns["OPERATOR"].Visible = false;
                            }
                            break;

                        case (int)DbShift.ClosingType.ByOperator:
                            {
                                this.cbTill.Enabled = false;
                                this.cbOperator.Enabled = true;

                                this.vwSelection.Columns["TILL"].Visible = false;
                                this.vwSelection.Columns["OPERATOR"].Visible = true;
                            }
                            break;

                        // Any other closing type keeps both filters and both columns.
                        default:
                            {
                                this.cbTill.Enabled = true;
                                this.cbOperator.Enabled = true;

                                this.vwSelection.Columns["TILL"].Visible = true;
                                this.vwSelection.Columns["OPERATOR"].Visible = true;
                            }
                            break;
                    }
                }

                // Clearing the grid drops results found for the previous shop.
                this.grdSelection.DataSource = null;
            }
            else
            {
                this.cbTill.ComboFillSql = new String[] {
                                                      "SELECT tills.id, tills.code, tills.description",
                                                      "FROM tills",
                                                      "INNER JOIN shops ON (shops.id = tills.shop_id)",
                                                      "!!ShopsFilter"
                                                  };

                this.cbTill.Enabled = true;
                this.cbOperator.Enabled = true;

                this.vwSelection.Columns["TILL"].Visible = true;
                this.vwSelection.Columns["OPERATOR"].Visible = true;
            }

            // The till list is refilled in both branches so that it follows the SQL just assigned.
            this.cbTill.FillComboBox();
        }

        #endregion
    }
}
