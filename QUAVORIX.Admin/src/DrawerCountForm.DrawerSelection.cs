/*
 * Builds the drawer-count screen's grids and handles drawer selection and count entry. CreateGrids
 * binds in-memory tables for notes and coins and for currencies, and sets up the voucher, cheque
 * and credit-card grids according to shop flags. When a drawer row is double-clicked, permissions
 * are checked and the matching message queues are asked for a dataset report. That report fills
 * the used-item lists and forced exchange rates, and for a final count the queue returns an
 * updated shift. The count panels and items are then initialized from that shift. Cell-edit
 * handlers keep quantities and totals consistent and refresh the tab and drawer totals, which
 * btnCancel_Click resets to zero.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Windows.Forms;

using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

using QUAVORIX.Admin;
using QUAVORIX.Admin.Components;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.DbHelper;
using QUAVORIX.Messaging;
using QUAVORIX.SharedData.DbData;
using QUAVORIX.Translation;
using QUAVORIX.Serialization.XMLs;
using QUAVORIX.Utilities;
using System.Globalization;

namespace QUAVORIX.Admin
{
	/// <summary>
	/// This container let the user perform drawer counts of easily closed days
	/// </summary>
    public partial class DrawerCountForm : FormBase
    {
        /// <summary>
        /// Creates grdNotesCoins and grdCurrencies
        /// </summary>
        protected void CreateGrids()
        {
            #region grdNotesCoins
            // The notes and coins table is keyed on NOTE_ID, so its rows can be found by id, and
            // the DataTable rejects a second row with the same id.
            DataTable dataTable = new DataTable();
            dataTable.Columns.Add("QUANTITY", typeof(int));
            dataTable.Columns.Add("VALUE", typeof(decimal));
            dataTable.Columns.Add("TOTAL", typeof(decimal));
            dataTable.Columns.Add("NOTE_ID", typeof(int));
            dataTable.Columns.Add("IS_COIN", typeof(bool));
            dataTable.PrimaryKey = new DataColumn[] { dataTable.Columns["NOTE_ID"] };
            grdNotesCoins.DataSource = dataTable;

            InitNotes();
				
            // IS_COIN and VALUE cannot be edited or focused, so the user can change only QUANTITY
            // and TOTAL. vwNotesCoins_CellValueChanged then derives each of these from the other.
            vwNotesCoins.Columns["IS_COIN"].Caption = Trl.T("Is coin");
            vwNotesCoins.Columns["IS_COIN"].OptionsColumn.AllowEdit = false;
            vwNotesCoins.Columns["IS_COIN"].OptionsColumn.AllowFocus = false;

            vwNotesCoins.Columns["QUANTITY"].Caption = Trl.T("Quantity");
            // QUANTITY and TOTAL use different editors. vwNotesCoins_CellValueChanged tells a
            // quantity edit from a total edit by the runtime type of the new value (int or
            // decimal).
            vwNotesCoins.Columns["QUANTITY"].ColumnEdit = riIntColumnEdit;

            vwNotesCoins.Columns["VALUE"].Caption = Trl.T("Value");
            vwNotesCoins.Columns["VALUE"].OptionsColumn.AllowEdit = false;
            vwNotesCoins.Columns["VALUE"].OptionsColumn.AllowFocus = false;
            vwNotesCoins.Columns["VALUE"].DisplayFormat.FormatType = FormatType.Numeric;
            // The same amountNumbersFormat is used for every amount column and for the total text
            // boxes, so grid cells and totals are formatted alike.
            vwNotesCoins.Columns["VALUE"].DisplayFormat.FormatString = amountNumbersFormat;

            vwNotesCoins.Columns["TOTAL"].Caption = Trl.T("Total");
            vwNotesCoins.Columns["TOTAL"].DisplayFormat.FormatType = FormatType.Numeric;
            vwNotesCoins.Columns["TOTAL"].DisplayFormat.FormatString = amountNumbersFormat;
            vwNotesCoins.Columns["TOTAL"].ColumnEdit = decimalEdit;

            // NOTE_ID stays in the table as the primary key but is hidden from the user.
            vwNotesCoins.Columns["NOTE_ID"].Visible = false;
            #endregion

            #region grdCurrencies
            // The currency table is keyed on CURRENCY_ID. DECIMALS, ROUND_FACTOR, ID and HIDE are
            // carried in each row but hidden further down.
            dataTable = new DataTable();
            dataTable.Columns.Add("AMOUNT", typeof(decimal));
            dataTable.Columns.Add("CHANGE", typeof(decimal));
            dataTable.Columns.Add("TOTAL", typeof(decimal));
            dataTable.Columns.Add("DESCRIPTION", typeof(string));
            dataTable.Columns.Add("DECIMALS", typeof(int));
            dataTable.Columns.Add("ROUND_FACTOR", typeof(decimal));
            dataTable.Columns.Add("CURRENCY_ID", typeof(int));
            dataTable.Columns.Add("ID", typeof(int));
            dataTable.Columns.Add("HIDE", typeof(bool));
            dataTable.PrimaryKey = new DataColumn[] { dataTable.Columns["CURRENCY_ID"] };

            grdCurrencies.DataSource = dataTable;
            InitCurrencies();

            // The decimal repository item is named AMOUNT and limited to 17 characters of input.
            riDecimalColumnEdit.Name = "AMOUNT";
            riDecimalColumnEdit.MaxLength = 17;

            vwCurrencies.Columns["AMOUNT"].Caption = Trl.T("Amount");
            vwCurrencies.Columns["AMOUNT"].DisplayFormat.FormatType = FormatType.Numeric;
            vwCurrencies.Columns["AMOUNT"].DisplayFormat.FormatString = amountNumbersFormat;
            // AMOUNT starts with no editor. vwCurrencies_ShowingEditor picks riShow or decimalEdit
            // for each row each time an editor is about to open.
            vwCurrencies.Columns["AMOUNT"].ColumnEdit = null;
            // riShow's changing handler cancels typed changes for currencies that have note and
            // coin details, so those amounts cannot be entered directly.
            riShow.EditValueChanging += RiShowOnEditValueChanging;

            vwCurrencies.Columns["CHANGE"].Caption = Trl.T("Change");
            vwCurrencies.Columns["CHANGE"].OptionsColumn.AllowEdit = false;
            vwCurrencies.Columns["CHANGE"].OptionsColumn.AllowFocus = false;

            vwCurrencies.Columns["TOTAL"].Caption = Trl.T("Total");
            vwCurrencies.Columns["TOTAL"].OptionsColumn.AllowEdit = false;
            vwCurrencies.Columns["TOTAL"].OptionsColumn.AllowFocus = false;
            vwCurrencies.Columns["TOTAL"].DisplayFormat.FormatType = FormatType.Numeric;
            vwCurrencies.Columns["TOTAL"].DisplayFormat.FormatString = amountNumbersFormat;

            vwCurrencies.Columns["DESCRIPTION"].Caption = Trl.T("Description");
            vwCurrencies.Columns["DESCRIPTION"].OptionsColumn.AllowEdit = false;
            vwCurrencies.Columns["DESCRIPTION"].OptionsColumn.AllowFocus = false;
            vwCurrencies.Columns["DECIMALS"].Visible = false;
            vwCurrencies.Columns["ROUND_FACTOR"].Visible = false;
            vwCurrencies.Columns["CURRENCY_ID"].Visible = false;
            vwCurrencies.Columns["ID"].Visible = false;
            vwCurrencies.Columns["HIDE"].Visible = false;

            // The handler is added on every call, so calling CreateGrids twice would run
            // vwCurrencies_ShowingEditor twice per editor.
            vwCurrencies.ShowingEditor += vwCurrencies_ShowingEditor;
            #endregion

            #region vouchers
            // Only vouchers whose is_valid column is 1 are offered. The grid is given whatever
            // usedVouchers list exists when CreateGrids runs.
            DbDataTable dt = SelectTable("SELECT * FROM vouchers WHERE is_valid = 1 ");
            InitDynamicGrid(vwVouchers, dt, usedVouchers, GridDetailsType.Partial, "VOUCHER_VALUE");
            #endregion

            #region cheques
            // With the drawer_cheques_details shop flag set (it defaults to false), the cheque
            // grid uses complete details; otherwise it uses partial details.
            bool chequeDetails = GetShopFlag("drawer_cheques_details", false);
            // Cheques are read from payments filtered by a fixed payment_type, ordered by code,
            // and loaded as a table named "cheques".
            dt = SelectTableByName("cheques", "SELECT * FROM payments cheques WHERE payment_type = 5 ORDER BY code");
            InitDynamicGrid(vwCheques, dt, usedCheques, chequeDetails ? GridDetailsType.Complete : GridDetailsType.Partial, "");
            #endregion

            #region creditcards
            // The credit-card flag defaults to true and is kept in hasCreditCardDetails. When it
            // is false, the grid is not initialized and the tab is hidden, so CustomizeItem, which
            // checks tabCreditCards.PageVisible, skips credit-card items.
            hasCreditCardDetails = GetShopFlag("drawer_creditcards_details", true);
            if (hasCreditCardDetails)
            {
                dt = SelectTableByName("credit_cards");
                InitDynamicGrid(vwCreditCards, dt, usedCreditCards, GridDetailsType.Complete, "");
            }

            tabCreditCards.PageVisible = hasCreditCardDetails;
            #endregion
        }

        /// <summary>
        /// Chooses the AMOUNT editor for the focused currency row just before it opens; other
        /// columns are left alone. A currency missing from hasCurrenciesDetails counts as having no
        /// details, because TryGetValue leaves the flag false. For example, currency 3 mapped to
        /// true with saveNotesCoinsDetail set gets riShow. Currency 3 with saveNotesCoinsDetail
        /// unset, or a currency that is absent from the map, gets decimalEdit.
        /// </summary>
        private void vwCurrencies_ShowingEditor(object sender, System.ComponentModel.CancelEventArgs e)
        {
            DataRow dr = vwCurrencies.GetDataRow(vwCurrencies.FocusedRowHandle);
            if(dr != null)
            {
                if (vwCurrencies.FocusedColumn != vwCurrencies.Columns["AMOUNT"])
                    return;                  
                int id = SafeConvert.ToInt32(dr["CURRENCY_ID"]);
                bool hasNoteCoinsDetail = false;
                hasCurrenciesDetails.TryGetValue(id, out hasNoteCoinsDetail);
                if (hasNoteCoinsDetail && saveNotesCoinsDetail)
                {
                    if (vwCurrencies.Columns["AMOUNT"].ColumnEdit != riShow)
                        vwCurrencies.Columns["AMOUNT"].ColumnEdit = riShow;
                }
                else
                {
                    vwCurrencies.Columns["AMOUNT"].ColumnEdit = decimalEdit;
                }
            }
        }

        /// <summary>
        /// Blocks value changes through riShow on AMOUNT for currencies flagged in
        /// hasCurrenciesDetails. saveNotesCoinsDetail is not checked here, because riShow is
        /// assigned only when that flag is also set.
        /// </summary>
        private void RiShowOnEditValueChanging(object sender, ChangingEventArgs changingEventArgs)
        {
            DataRow dr = vwCurrencies.GetDataRow(vwCurrencies.FocusedRowHandle);
            if (dr != null)
            {
                if (vwCurrencies.FocusedColumn != vwCurrencies.Columns["AMOUNT"])
                    return;
                int id = SafeConvert.ToInt32(dr["CURRENCY_ID"]);
                bool hasNoteCoinsDetail = false;
                hasCurrenciesDetails.TryGetValue(id, out hasNoteCoinsDetail);
                if (hasNoteCoinsDetail)
                {
                    changingEventArgs.Cancel = true;
                }
            }
        }

        /// <summary>
        /// After the form is shown, tab headers are turned on and the Closing handler is attached.
        /// The print-only button is enabled only for FullAccess or AuthorizedNotInPermissionTable.
        /// The drawer list is refreshed last. In the designer, the handler does nothing.
        /// </summary>
        protected void DrawerCountForm_Shown(object sender, EventArgs e)
        {
            if (DesignMode)
                return;

            tabPageSelect.ShowTabHeader = DefaultBoolean.True;
            Closing += DrawerCountForm_Closing;

            Permissions permission = Admin.GetPermission("admin_permissions", "PrintOnlyDrawerCount");
            btnPrintOnly.Enabled = permission == Permissions.FullAccess || permission == Permissions.AuthorizedNotInPermissionTable;

            RefreshDrawersList();
        }		

		/// <summary>
		/// Populates the drawer selection page of DrawerCountForm
		/// </summary>
		protected virtual void SelectDrawersToCount()
		{			
			// Both lists and last24HourClosing are rebuilt from scratch on each call, and the out
			// parameter refills last24HourClosing. For example, an open shift with an initial
			// count goes into openShifts only. A closed shift with an initial count but no final
			// count goes into drawerCounts.
			drawerCounts = new List<DbShift>();
            openShifts = new List<DbShift>();
            last24HourClosing = null;
            List<DbShift> shifts = Admin.GetAllShiftsFromTills(levelToShow, Admin.AdminShop.ID, true, out last24HourClosing);
            foreach (DbShift shiftToCheck in shifts)
            {
                // Contains keeps a shift from being added twice, as judged by DbShift equality.
                if (shiftToCheck.Open && !openShifts.Contains(shiftToCheck))
                {
                    openShifts.Add(shiftToCheck);
                }
                // An open shift is listed when it lacks an initial count. A closed shift is listed
                // when it lacks either count.
                if (IsMissingDrawerCount(shiftToCheck.InitialDrawerCount)
                    || (!shiftToCheck.Open && IsMissingDrawerCount(shiftToCheck.FinalDrawerCount)))
                {
                    drawerCounts.Add(shiftToCheck);
                }
            }
		}

        /// <summary>
        /// A count is missing only when the object is null. Any attached count object counts as
        /// done, whatever it contains.
        /// </summary>
        protected static bool IsMissingDrawerCount(DbDrawerCount drawerCount)
        {
            return drawerCount == null;
        }

        /// <summary>
        /// Handler of the cancel button
        /// </summary>
        protected virtual void btnCancel_Click(object sender, EventArgs e)
        {
            // Returns to the selection tab and clears the current shift, every page total and the
            // forced currency rates. The used-item lists are not cleared here; the next
            // double-click replaces them.
            tabPageSelect.SelectedTabPage = tabSelection;
            currentShift = null;
            cashAmountTotal = 0.0M;
            chequesTotal = 0.0M;
            currencyTotal = 0.0M;
            creditCardsTotal = 0.0M;
            vouchersTotal = 0.0M;
            forcedCurrencyRates.Clear();
            btnConfirm.Text = Trl.T("Save");
            Text = Trl.T("Drawer counts");
        }


        /// <summary>
        /// True only when the first selected drawer row has the final count type; with no selection
        /// or no data row it is false. It is read from the grid each time, so the loop in
        /// vwDrawerSelection_DoubleClick sees the selection as it is at that moment.
        /// </summary>
        protected bool PerformFinalCount
        {
            get
            {
                bool performFinalCount = false;

                int[] selectedIndexes = vwDrawerSelection.GetSelectedRows();
                if (selectedIndexes != null && selectedIndexes.Length > 0)
                {
                    DataRow selectedRow = vwDrawerSelection.GetDataRow(selectedIndexes[0]);
                    performFinalCount = selectedRow != null && SafeConvert.ToString(selectedRow[colNameDrawerCountType]) == DrawerCountTypeFinal;
                }

                return performFinalCount;
            }
        }

        /// <summary>
        /// Handler of the 'DoubleClick' event for vwDrawerSelection
        /// </summary>
        protected virtual void vwDrawerSelection_DoubleClick(object sender, EventArgs e)
        {
            // These resets happen before any permission check. If the handler returns early, the
            // lists stay null and no forced rates remain.
            usedCheques = null;
            usedCreditCards = null;
            usedVouchers = null;
            forcedCurrencyRates.Clear();

            int[] selectedIndexes = vwDrawerSelection.GetSelectedRows();
            // Only the first selected row is used. Nothing happens when no row is selected.
            if (selectedIndexes.Length > 0)
            {
                string operatorText = "";
                string tillText = "";

                DataRow dr = vwDrawerSelection.GetDataRow(selectedIndexes[0]);
                // The BLOB column holds the DbShift object itself, so the cast expects exactly
                // that type.
                DbShift shift = (DbShift)dr["BLOB"];

                // For operator-level Temp or Daily shifts, counting another operator's drawer is
                // refused when AllowDrawerCountOnOtherOperator is Denied. Other permission values
                // allow it.
                if (shift.Level == DbShift.ShiftLevel.Operator)
                {
                    if (shift.Type == DbShift.ClosingType.Temp ||
                        shift.Type == DbShift.ClosingType.Daily)
                    {
                        if (Admin.GetPermission("admin_permissions", "AllowDrawerCountOnOtherOperator") == Permissions.Denied &&
                            shift.OperatorID != Globals.Operator.ID)
                        {
                            QUAVORIXMessageBox.Show(Trl.T("Cannot execute drawer count on another user"));
                            return;
                        }
                    }
                }

                // An open shift needs the initial-count permission and a closed shift needs the
                // final-count permission. Only Denied blocks the count.
                if (shift.Open)
                {
                    if (Admin.GetPermission("admin_permissions", "AllowInitialDrawerCount") == Permissions.Denied)
                    {
                        QUAVORIXMessageBox.Show(Trl.T("Initial drawer count execution not allowed"));
                        return;
                    }

                }
                else
                {
                    if (Admin.GetPermission("admin_permissions", "AllowFinalDrawerCount") == Permissions.Denied)
                    {
                        QUAVORIXMessageBox.Show(Trl.T("Final drawer count execution not allowed"));
                        return;
                    }
                }

                // A true result from BeforeDrawerCount stops the count before any message is sent.
                if (Admin.PM.BeforeDrawerCount(shift))
                {
                    return;
                }

                // OPERATOR and TILL are copied only when they hold strings. A DBNull leaves the
                // empty text.
                if (dr["OPERATOR"] is string)
                {
                    operatorText = (string)dr["OPERATOR"];
                }

                if (dr["TILL"] is string)
                {
                    tillText = (string)dr["TILL"];
                }

                // The flag is read again on each double-click, so a change in shop settings
                // applies to the next selection.
                filterPaymentItems = GetShopFlag("drawer_filter_payments", false);

                try
                {
                    Cursor = Cursors.WaitCursor;
                    // New lists are created for this selection, and the report answers below fill
                    // them across all queried queues.
                    usedCoins = new List<int>();
                    usedCheques = new List<int>();
                    usedVouchers = new List<int>();
                    usedCreditCards = new List<int>();
                    filterUnusedCoins = true;
                    filterUnusedCheques = true;
                    filterUnusedVouchers = true;
                    filterUnusedCreditCards = true;
                    // A ShopID or TillID of 0 on the shift matches any queue. For example, a shift
                    // with shop 4 and till 0 queries every active queue of shop 4 until the loop
                    // breaks.
                    foreach (MessageQueueManager mqm in Admin.MS.ActiveQueues)
                    {
                        if (shift.ShopID == 0 || shift.ShopID == mqm.ShopID)
                        {
                            if (shift.TillID == 0 || shift.TillID == mqm.TillID)
                            {
                                string request;

                                // && binds tighter than ||, so the report is requested when
                                // payment filtering is on, or when currencies are defined and the
                                // shift is closed, or when the shift has till 0. For example, an
                                // open shift on till 7 with filtering off requests no report.
                                if (filterPaymentItems || (hasCurrenciesDefined && !shift.Open || shift.TillID == 0))
                                {
                                    // An unset closing date (DateTime.MinValue) makes the report
                                    // end now. Temp shifts ask for the local database. Both dates
                                    // are sent in the yyyyMMddTHHmmss form.
                                    bool ClosingDateDefined = shift.ClosingDate > DateTime.MinValue;
                                    bool UseLocalDb = shift.Type == DbShift.ClosingType.Temp;
                                    request = String.Format("<execute-dataset-report>\n" +
                                        "  <start-date>{0:yyyyMMddTHHmmss}</start-date>\n" +
                                        "  <end-date>{1:yyyyMMddTHHmmss}</end-date>\n" +
                                        "  <operator-id>{2}</operator-id>\n" +
                                        "  <till-id>{3}</till-id>\n" +
                                        "  <shop-id>{4}</shop-id>\n" +
                                        "  <use-bookkeeping-date>false</use-bookkeeping-date>\n" +
                                        "  <use-local-db>{5}</use-local-db>\n" +
                                        "  <language>{6}</language>\n" +
                                        "  <training>false</training>\n" +
                                        "</execute-dataset-report>\n",
                                        shift.OpeningDate, ClosingDateDefined ? shift.ClosingDate : DateTime.Now, shift.OperatorID,
                                        shift.TillID, shift.ShopID, UseLocalDb.ToString().ToLower(), 0);

                                    string answer;
                                    // The timeout is p2pGetPaymentTimeout multiplied by 1000. A
                                    // failed send skips this queue entirely, including the
                                    // final-count request below.
                                    if (!Admin.MS.SendSynchronousMessage(request, out answer, mqm.DestinationIpAddress, p2pGetPaymentTimeout * 1000, false))
                                    {
                                        continue;
                                    }

                                    DataSet dataSet = new DataSet();
                                    StringReader sr = new StringReader(answer);
                                    // The answer is read as an XML DataSet. Each table used below
                                    // is looked up by name and checked for before use.
                                    dataSet.ReadXml(sr);

                                    // useLocalDb holds the negation of the returned use_local_db
                                    // value. It stays false when the ReportParameter table is
                                    // absent or has no rows.
                                    bool useLocalDb = false;
                                    DataTable dtParams = dataSet.Tables["ReportParameter"];
                                    if (dtParams != null && dtParams.Rows.Count > 0 && dtParams.Rows[0]["use_local_db"] != null)
                                    {
                                        useLocalDb = !SafeConvert.ToBoolean(dtParams.Rows[0]["use_local_db"]);
                                    }

                                    // Only for Temp shifts with a Tills table, the user is warned
                                    // about tills that are offline. Online master, server, mobile
                                    // take-away, waiter mobile and online back-office tills are
                                    // not counted. For example, with three counted tills where one
                                    // has P2P_active false and one has it null, the message says 3
                                    // tills, 1 active, and lists only the first.
                                    if (!useLocalDb && shift.Type == DbShift.ClosingType.Temp && dataSet.Tables.Contains("Tills"))
                                    {
                                        var tillsCounter = 0;
                                        var activeTillsCounter = 0;
                                        var tillActive = false;

                                        DataTable dtTills = dataSet.Tables["Tills"];
                                        var message = Trl.T("Following tills are not online:\n\n");

                                        foreach (DataRow tillRow in dtTills.Rows)
                                        {
                                            // till_type is parsed case-insensitively by name or
                                            // number; a value outside DbTill.Types makes
                                            // Enum.Parse throw.
                                            var tillType = (DbTill.Types)Enum.Parse(typeof(DbTill.Types), tillRow["till_type"].ToString(), true);
                                            if (tillType == DbTill.Types.OnlineMaster ||
                                                tillType == DbTill.Types.Server ||
                                                tillType == DbTill.Types.MobileTakeAway ||
                                                tillType == DbTill.Types.WaiterMobile ||
                                                tillType == DbTill.Types.OnlineBackoffice
                                                )
                                            {
                                                continue;
                                            }

                                            // The flag is reset for each row, so a till whose
                                            // P2P_active is null counts as inactive but is not
                                            // listed.
                                            tillActive = false;
                                            if (tillRow["P2P_active"] != DBNull.Value)
                                            {
                                                tillActive = Convert.ToBoolean(tillRow["P2P_active"]);
                                                if (!tillActive)
                                                {
                                                    string tillCode = Convert.ToString(tillRow["code"]);
                                                    string tillDescription = Convert.ToString(tillRow["description"]);
                                                    message += Trl.T("Till: {0} - {1}\n", tillCode, tillDescription);
                                                }
                                            }

                                            tillsCounter++;

                                            if (tillActive)
                                            {
                                                activeTillsCounter++;
                                            }
                                        }

                                        // The warning is informational only; the count continues
                                        // either way.
                                        if (tillsCounter != activeTillsCounter)
                                        {
                                            QUAVORIXMessageBox.Show(this, Trl.T("The shop has {0} tills but only {1} are currently active.\n\n", tillsCounter, activeTillsCounter) + message, Trl.T("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                        }
                                    }

                                    // Cash rows with a currency code record a forced exchange rate
                                    // and mark that currency as used. Voucher and cheque rows mark
                                    // their codes as used, and all other payment types are
                                    // ignored.
                                    if (dataSet.Tables.Contains("StatPayments"))
                                    {
                                        DataTable tableStatPayments = dataSet.Tables["StatPayments"];
                                        foreach (DataRow row in tableStatPayments.Rows)
                                        {
                                            switch ((DbPayment.PaymentType)Enum.Parse(typeof(DbPayment.PaymentType), row["payment_type"].ToString(), true))
                                            {
                                                case DbPayment.PaymentType.Cash:
                                                    if (tableStatPayments.Columns.Contains("curr_code") && row["curr_code"] != DBNull.Value)
                                                    {
                                                        decimal amount = Convert.ToDecimal(row["sum_amounts"], NumberFormatInfo.InvariantInfo);
                                                        string currCode = Convert.ToString(row["curr_code"]);
                                                        // Only the first row with a non-zero amount sets the
                                                        // rate for each currency code; later rows are
                                                        // ignored. Zero amounts are skipped because the
                                                        // division would fail. For example, sum_amounts 100
                                                        // with curr_amount 110 gives a rate of 1.1.
                                                        if (!forcedCurrencyRates.ContainsKey(currCode) && amount != decimal.Zero)
                                                        {
                                                            decimal exchangeRate = Convert.ToDecimal(row["curr_amount"], NumberFormatInfo.InvariantInfo) / amount;
                                                            forcedCurrencyRates.Add(currCode, exchangeRate);
                                                        }

                                                        var currency = default(DbCurrency);
                                                        // The currency is looked up by its code, quoted
                                                        // through SqlHelper.ToChar, in Admin.LocalDB when it
                                                        // exists and otherwise through
                                                        // LocalDatabase.GetRecord.
                                                        string selectCurrency = string.Format("select * from currencies where code={0}", SqlHelper.ToChar(row["curr_code"]));
                                                        if (Admin.LocalDB != null)
                                                        {
                                                            currency = Admin.LocalDB.SelectObject<DbCurrency>(selectCurrency);
                                                        }
                                                        else
                                                        {
                                                            currency = LocalDatabase.GetRecord<DbCurrency>(Globals.SelectRecord(selectCurrency));
                                                        }
                                                        if (currency != null)
                                                        {
                                                            // usedCoins receives currency IDs, and the same ID
                                                            // can be added once for each row or queue that
                                                            // reports it.
                                                            this.usedCoins.Add(SafeConvert.ToInt32(currency.ID));
                                                        }
                                                    }
                                                    break;
                                                case DbPayment.PaymentType.Voucher:
                                                    usedVouchers.Add(SafeConvert.ToInt32(row["voucher_code"]));
                                                    break;
                                                case DbPayment.PaymentType.Cheque:
                                                    usedCheques.Add(Convert.ToInt32(row["payment_code"]));
                                                    break;
                                            }
                                        }
                                    }

                                    // Every credit-card code found in the report is added to
                                    // usedCreditCards.
                                    if (dataSet.Tables.Contains("StatCreditCards"))
                                    {
                                        DataTable tableCreditCard = dataSet.Tables["StatCreditCards"];
                                        foreach (DataRow row in tableCreditCard.Rows)
                                        {
                                            usedCreditCards.Add(Convert.ToInt32(row["creditcard_code"]));
                                        }
                                    }
                                }

                                // For an initial count, the first matching queue that is not
                                // skipped by a failed report ends the loop.
                                if (!PerformFinalCount)
                                {
                                    break;
                                }

                                // A final count sends the customize-parameters XML with the final
                                // type, then xmlSplitter, then the serialized shift. A successful
                                // answer replaces shift and ends the loop; a failure moves on to
                                // the next queue. If no queue answers, the shift from the grid row
                                // is kept.
                                request = String.Format("<drawer-count-customize-parameters>\n" +
                                    "<drawer-count-type>{0}</drawer-count-type>\n" +
                                    "</drawer-count-customize-parameters>", (int)DrawerCountType.Final);

                                request += xmlSplitter + Serializator.SerializeString(shift);

                                string finalAnswer;
                                if (Admin.MS.SendSynchronousMessage(request, out finalAnswer, mqm.DestinationIpAddress, p2pGetPaymentTimeout * 1000, false))
                                {
                                    shift = Serializator.DeserializeString<DbShift>(finalAnswer);
                                    break;
                                }
                            }
                        }
                    }
                }
                finally
                {
                    // The cursor is restored even when a send or parse throws. The exception still
                    // propagates, so the panels below are not initialized in that case.
                    Cursor = Cursors.Default;
                }

                // The panels and items are built from shift, which may be the updated shift
                // returned by a queue. BeforeEditDrawerCount runs between setting up the panels
                // and filling the items.
                InitCountPanels(shift, operatorText, tillText);
                Admin.PM.BeforeEditDrawerCount(shift);

                InitializeItems(shift);
            }
        }

        /// <summary>
        /// When called from a worker thread, this re-invokes itself on the UI thread through Invoke
        /// and returns. Only final counts load items. After the items are applied, the voucher and
        /// credit-card totals are summed from the TOTAL column of their grids and the drawer total
        /// text is refreshed.
        /// </summary>
        protected virtual void InitializeItems(DbShift shift)
        {
            if (InvokeRequired)
            {
                Invoke(new IntitializeItemsDelegate(InitializeItems), shift);
                return;
            }

            if (currentType == DrawerCountType.Final)
            {
                foreach (DbDrawerCountItem item in shift.FinalDrawerCountItems)
                {
                    CustomizeItem(item);
                }

                vouchersTotal = ComputeSum(vwVouchers, "TOTAL");
                creditCardsTotal = ComputeSum(vwCreditCards, "TOTAL");

                edDrawerTotal.Text = DrawerTotal.ToString(amountNumbersFormat);
            }
        }

        /// <summary>
        /// Applies one saved count item to the voucher or credit-card grid row whose key matches
        /// the item's id. A missing table or row, a hidden tab, or any other item type leaves the
        /// grid unchanged. For example, a voucher with details whose existing rows total 20 for
        /// quantity 2, given an item of quantity 3 and value 5, ends with a total of 35 and a
        /// quantity of 5.
        /// </summary>
        protected virtual void CustomizeItem(DbDrawerCountItem item)
        {
            DataRow dr = null;
            decimal total = 0.0M;
            decimal quantity = 0.0M;

            if (tabVouchers.PageVisible && item.Type == DbDrawerCountItem.CountType.Vouchers)
            {
                DataTable dt = grdVouchers.DataSource as DataTable;
                if (dt == null)
                {
                    return;
                }

                dr = dt.Rows.Find(item.VoucherID);
                if (dr == null)
                {
                    return;
                }

                // Vouchers that allow details get a new detail row, and the master row then shows
                // the sum over all its detail rows. Other vouchers are written directly on the
                // master row as quantity times value.
                if (SafeConvert.ToBoolean(dr["allows_details"]))
                {
                    DataTable childTable = dt.ChildRelations["MasterDetails"].ChildTable;
                    DataRow childRow = childTable.NewRow();
                    childRow["id"] = item.VoucherID;
                    childRow["quantity"] = item.NewQuantity;
                    childRow["amount"] = item.NewValue;
                    childRow["total"] = item.NewQuantity * item.NewValue;
                    childTable.Rows.Add(childRow);

                    foreach (DataRow detail in dr.GetChildRows("MasterDetails"))
                    {
                        total += SafeConvert.ToDecimal(detail["total"]);
                        quantity += SafeConvert.ToDecimal(detail["quantity"]);
                    }
                }
                else
                {
                    dr["id"] = item.VoucherID;
                    dr["amount"] = item.NewValue;
                    quantity = item.NewQuantity;
                    total = item.NewQuantity * item.NewValue;
                }
            }
            else if (tabCreditCards.PageVisible && item.Type == DbDrawerCountItem.CountType.CreditCards)
            {
                DataTable dt = grdCreditCards.DataSource as DataTable;
                if (dt == null)
                {
                    return;
                }

                dr = dt.Rows.Find(item.CreditCardID);
                if (dr == null)
                {
                    return;
                }

                // Credit cards always go through detail rows. The master row gets the sum of every
                // detail that GetChildRows returns for it.
                DataTable childTable = dt.ChildRelations["MasterDetails"].ChildTable;
                DataRow childRow = childTable.NewRow();
                childRow["id"] = item.CreditCardID;
                childRow["quantity"] = item.NewQuantity;
                childRow["amount"] = item.NewValue;
                childRow["total"] = item.NewQuantity * item.NewValue;
                childTable.Rows.Add(childRow);

                foreach (DataRow detail in dr.GetChildRows("MasterDetails"))
                {
                    total += SafeConvert.ToDecimal(detail["total"]);
                    quantity += SafeConvert.ToDecimal(detail["quantity"]);
                }
            }

            // Zero sums are stored as DBNull, so an empty count shows a blank cell rather than 0.
            if (dr != null)
            {
                if (total != 0.0M)
                {
                    dr["total"] = total;
                }
                else
                {
                    dr["total"] = DBNull.Value;
                }

                if (quantity != 0.0M)
                {
                    dr["quantity"] = quantity;
                }
                else
                {
                    dr["quantity"] = DBNull.Value;
                }
            }
        }

        /// <summary>
        /// Rejects a TOTAL entry that is not an exact multiple of the note's VALUE or that implies
        /// more than 9999 pieces. For example, with VALUE 20, a total of 50 leaves a remainder of
        /// 10 and is invalid. A total of 60 gives a quantity of 3 and is valid, while 200020 gives
        /// 10001 and is rejected.
        /// </summary>
        protected void vwNotesCoins_ValidatingEditor(object sender, BaseContainerValidateEditorEventArgs validateEvent)
        {
            GridView view = sender as GridView;
            if (view == null)
            {
                return;
            }

            if (view.FocusedColumn.FieldName == "TOTAL")
            {
                DataRow dr = vwNotesCoins.GetDataRow(view.FocusedRowHandle);

                decimal quantity = SafeConvert.ToDecimal(validateEvent.Value) / (decimal)dr["VALUE"];

                if (SafeConvert.ToDecimal(validateEvent.Value) % (decimal)dr["VALUE"] != 0.0M || quantity > 9999)
                {
                    validateEvent.Valid = false;
                    validateEvent.ErrorText = Trl.T("Invalid total amount");
                }
            }
        }

        /// <summary>
        /// An int value means QUANTITY was edited, so TOTAL becomes quantity times VALUE. A decimal
        /// means TOTAL was edited, so QUANTITY becomes total divided by VALUE. Any other value,
        /// such as a cleared cell, empties both. For example, with VALUE 5, a quantity of 4 gives a
        /// total of 20, and a total of 35 gives a quantity of 7.
        /// </summary>
        protected void vwNotesCoins_CellValueChanged(object sender, CellValueChangedEventArgs cellEvent)
        {
            if (cellEvent != null)
            {
                DataRow dr = vwNotesCoins.GetDataRow(cellEvent.RowHandle);

                if (cellEvent.Value is int)
                {
                    dr["TOTAL"] = Convert.ToInt32(cellEvent.Value) * (decimal)dr["VALUE"];
                }
                else if (cellEvent.Value is decimal)
                {
                    dr["QUANTITY"] = Convert.ToInt32(Convert.ToDecimal(cellEvent.Value) / (decimal)dr["VALUE"]);
                }
                else
                {
                    dr["TOTAL"] = DBNull.Value;
                    dr["QUANTITY"] = DBNull.Value;
                }
            }

            // The cash total is recomputed from every row, even when no event data was supplied,
            // and the tab and drawer totals are refreshed.
            cashAmountTotal = ComputeSum(vwNotesCoins, "TOTAL");
            edTabTotal.Text = cashAmountTotal.ToString(amountNumbersFormat);
            edDrawerTotal.Text = DrawerTotal.ToString(amountNumbersFormat);
        }

        /// <summary>
        /// Handles cell changes in a master grid view. The view's TOTAL column is summed again and
        /// passed to UpdatePageTotal before the tab and drawer totals are refreshed.
        /// </summary>
        protected void MasterView_CellValueChanged(object sender, CellValueChangedEventArgs cellEvent)
        {
            GridView view = sender as GridView;
            if (view == null)
            {
                return;
            }

            decimal total = ComputeSum(view, "TOTAL");

            // UpdatePageTotal runs before DrawerTotal is read, so the drawer total below is
            // computed after the page total has been handed over.
            UpdatePageTotal(total);

            edTabTotal.Text = total.ToString(amountNumbersFormat);
            edDrawerTotal.Text = DrawerTotal.ToString(amountNumbersFormat);
        }
    }
}
