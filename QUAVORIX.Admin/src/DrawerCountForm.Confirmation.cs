/*
 * Handles the confirmation side of a drawer count. The grid edit handlers keep each row's TOTAL
 * and the on-screen tab and drawer totals current, and the confirm button turns the grids into
 * drawer count items on the current shift. btnConfirm_Click then loops through
 * Admin.PM.CheckDrawerCount and SendDrawerCount. SendDrawerCount picks a till through
 * SelectTillToUse and the loggedOperators map filled by FindLoggedOperators, sends an XML header
 * plus the serialized shift over the message service, and parses the till's reply. The hard-limit,
 * retry and tolerance results in the reply decide whether the loop asks the operator to recount,
 * forces a save or stops, while a PrintOnly count skips the till exchange and goes to
 * PrintDrawerCount, which loads a report form from a plugin assembly by reflection.
 */
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Collections;
using System.Collections.Specialized;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Xml;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTab;
using QUAVORIX.Admin;
using QUAVORIX.Admin.Components;
using QUAVORIX.Admin.Server;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.DbHelper;
using QUAVORIX.FrontEnd.Server;
using QUAVORIX.FrontEnd.SharedClasses;
using QUAVORIX.FrontEnd.UserInterface.Controls;
using QUAVORIX.Messaging;
using QUAVORIX.Serialization.XMLs;
using QUAVORIX.SharedData;
using QUAVORIX.SharedLogic;
using QUAVORIX.Translation;
using QUAVORIX.Update.Components;
using QUAVORIX.Core.Debug;
using QUAVORIX.GraphicsHelper;
using QUAVORIX.Utilities;

namespace QUAVORIX.Admin
{
    public partial class DrawerCountForm : FormBase
    {
        /// <summary>
        /// Recomputes the edited row's TOTAL as QUANTITY times AMOUNT, so 3 notes of 20.00 give
        /// 60.00; a QUANTITY that is not an Int32, such as a cleared cell holding DBNull, blanks
        /// TOTAL instead.
        /// </summary>
        protected void MixedView_CellValueChanged(object sender, CellValueChangedEventArgs cellEvent)
        {
            // Events from anything that is not a GridView are ignored, because the row lookup
            // below needs a grid view.
            GridView view = sender as GridView;
            if (view == null) return;
            DataRow dr = view.GetDataRow(cellEvent.RowHandle);
            if (dr["QUANTITY"] is Int32)
                dr["TOTAL"] = Convert.ToInt32(dr["QUANTITY"]) * Convert.ToDecimal(dr["AMOUNT"]);
            else
                dr["TOTAL"] = DBNull.Value;

            // The sum is taken after the row update so that the new TOTAL of this row is part of
            // the page balance.
            decimal newBalance = ComputeSum(view, "TOTAL");

            UpdatePageTotal(newBalance);
            this.edTabTotal.Text = newBalance.ToString(amountNumbersFormat);
            // DrawerTotal is read only after UpdatePageTotal has run for the new balance.
            this.edDrawerTotal.Text = DrawerTotal.ToString(amountNumbersFormat);
        }

        /// <summary>
        /// Writes the split between notes and coins to their own fields; when the notes grid has no
        /// is_coin column, both fields keep their current text.
        /// </summary>
        void UpdateSeparatedNoteAndCoins()
        {
            bool hasCoins = false;
            decimal notesTotal = 0.0m;
            decimal coinsTotal = 0.0m;
            CalculateNoteAndCoins(out notesTotal, out coinsTotal, out hasCoins);
            if (hasCoins)
            {
                edOnlyCoins.Text = coinsTotal.ToString(amountNumbersFormat);
                edOnlyNotes.Text = notesTotal.ToString(amountNumbersFormat);
            }
        }

        /// <summary>
        /// Overload for callers that need only the two totals; btnConfirm_Click uses it to fill
        /// NotesAmount and CoinsAmount of the drawer count.
        /// </summary>
        void CalculateNoteAndCoins(out decimal notesTotal, out decimal coinsTotal)
        {
            bool hasCoins = false;
            CalculateNoteAndCoins(out notesTotal, out coinsTotal, out hasCoins);
        }

        /// <summary>
        /// Walks every data row of vwNotesCoins and adds each decimal TOTAL to the coin or the note
        /// sum according to the row's is_coin flag, so a note row of 2 x 20.00 and a coin row of 5
        /// x 0.50 give notesTotal 40.00 and coinsTotal 2.50. hasCoins becomes true as soon as a
        /// row's table has an is_coin column, even when no row is a coin, and a TOTAL that is not a
        /// decimal, such as DBNull, adds nothing.
        /// </summary>
        void CalculateNoteAndCoins(out decimal notesTotal, out decimal coinsTotal, out bool hasCoins)
        {
            hasCoins = false;
            notesTotal = 0.0m;
            coinsTotal = 0.0m;
            for (int i = 0; i < vwNotesCoins.DataRowCount; i++)
            {
                var dataRow = vwNotesCoins.GetDataRow(i);
                // The check runs per row, but all rows share one table, so without an is_coin
                // column nothing is summed and both totals stay zero.
                if (dataRow.Table.Columns.Contains("is_coin"))
                {
                    hasCoins = true;
                    var value = dataRow["TOTAL"];
                    if (value is decimal)
                    {
                        if (SafeConvert.ToBoolean(dataRow["is_coin"]))
                        {
                            coinsTotal += (decimal)value;
                        }
                        else
                        {
                            notesTotal += (decimal)value;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns false and sets currentShift to null when no Report.DrawerCount plugin is
        /// registered; otherwise it stamps the shift, hands it to the plugin's report form and
        /// returns true.
        /// </summary>
        public virtual bool PrintDrawerCount()
        {
            Globals.PluginInfo pluginInfo;
            if (Globals.PluginInfos.TryGetValue("Report.DrawerCount", out pluginInfo))
            {
                DbData.DbDataRecord shop = Admin.AdminShop;
                // With no admin shop, a placeholder shops record is built: every field of the
                // table structure starts as DBNull, then the code, the credit card detail flag and
                // the cheque detail flag are filled in for the report.
                if (shop == null)
                {
                    shop = new DbData.DbDataRecord("shops");
                    DbData.TableStructure tableStructure = Globals.GetTableStructure("shops");
                    for (int i = 0; i < tableStructure.FieldCount; i++)
                    {
                        shop[tableStructure[i].Name] = DBNull.Value;
                    }
                    shop["code"] = Trl.T("Not specified");
                    // Convert.ToInt32 turns the bool into 1 or 0.
                    shop["drawer_creditcards_details"] = Convert.ToInt32(hasCreditCardDetails);
                    shop["drawer_cheques_details"] = 0;
                }
                if (currentType == DrawerCountType.PrintOnly)
                {
                    // A print-only count runs on the new DbShift created in btnConfirm_Click, so
                    // the logged-in operator, or 0 when none is logged in, is recorded as its
                    // operator.
                    currentShift.OperatorID = (Globals.Operator != null) ? Globals.Operator.ID : 0;
                }
                // Only the count being printed gets a fresh timestamp; every type other than
                // Initial, PrintOnly included, uses FinalDrawerCount, which btnConfirm_Click has
                // already created.
                if (currentType == DrawerCountType.Initial)
                {
                    currentShift.InitialDrawerCount.TimeStamp = DateTime.Now;
                }
                else
                {
                    currentShift.FinalDrawerCount.TimeStamp = DateTime.Now;
                }

                // The form type and its StartReport method are looked up by name at run time, so
                // the plugin must expose this exact type name and a StartReport that takes the
                // shift, the count type and the shop in that order; a missing type or method
                // raises an exception here rather than returning false.
                Type formType = pluginInfo.Assembly.GetType("Report.DrawerCount.DrawerCountsParametersForm");
                var formInstance = Activator.CreateInstance(formType);
                formType.GetMethod("StartReport").Invoke(formInstance, new object[] { currentShift, currentType, shop });
                return true;
            }
            else
            {
                currentShift = null;
                return false;
            }
        }

        /// <summary>
        /// Builds the drawer count for the current type from the grids, then either prints it
        /// (PrintOnly) or sends it to a till in a loop until the till reports it saved or the
        /// operator or a hook stops.
        /// </summary>
        protected virtual void btnConfirm_Click(object sender, EventArgs e)
        {
            DbDrawerCount drawerCount;
            ArrayList drawerCountItems;
            // An initial count always replaces InitialDrawerCount with a new object, while a final
            // count reuses any existing FinalDrawerCount, so its CurrentRetries carries over from
            // one attempt to the next.
            if (currentType == DrawerCountType.Initial)
            {
                currentShift.InitialDrawerCount = new DbDrawerCount();
                drawerCount = currentShift.InitialDrawerCount;
                drawerCountItems = currentShift.InitialDrawerCountItems;
                drawerCount.IsInitDrawerCount = true;
                drawerCount.CountedCashAmount = cashAmountTotal;
                drawerCount.CountedCurrenciesAmount = currencyTotal;
                drawerCount.PrintAtNextLogon = PrintAtNextLogon;
                // The out arguments write straight into the NotesAmount and CoinsAmount fields of
                // the count.
                CalculateNoteAndCoins(out currentShift.InitialDrawerCount.NotesAmount, out currentShift.InitialDrawerCount.CoinsAmount);
            }
            else
            {
                // PrintOnly works on a new, empty DbShift instead of the selected one.
                if (currentType == DrawerCountType.PrintOnly)
                    currentShift = new DbShift();
                if (currentShift.FinalDrawerCount == null)
                    currentShift.FinalDrawerCount = new DbDrawerCount();
                drawerCount = currentShift.FinalDrawerCount;
                drawerCountItems = currentShift.FinalDrawerCountItems;
                drawerCount.IsInitDrawerCount = false;
                drawerCount.CountedCashAmount = cashAmountTotal;
                drawerCount.CountedCurrenciesAmount = currencyTotal;
                // Card, voucher and cheque totals are set only for non-initial counts; an initial
                // count records just cash and currencies.
                drawerCount.CountedCreditCardsAmount = creditCardsTotal;
                drawerCount.CountedVouchersAmount = vouchersTotal;
                drawerCount.CountedChequesAmount = chequesTotal;
                CalculateNoteAndCoins(out currentShift.FinalDrawerCount.NotesAmount, out currentShift.FinalDrawerCount.CoinsAmount);
            }
            drawerCount.ClosingID = currentShift.ID;
            drawerCount.OperatorID = (Globals.Operator != null) ? Globals.Operator.ID : 0;
            drawerCount.NewCashAmount = DrawerTotal;
            drawerCount.TimeStamp = DateTime.Now;
            // The attempt is counted before sending and taken back after a communication failure,
            // so only attempts that reach the till stay counted.
            drawerCount.CurrentRetries++;
            // The items are rebuilt from scratch on every confirm, so a repeated attempt does not
            // add the grid rows twice.
            drawerCountItems.Clear();
            // AddedCashInput is the inverse of saveNotesCoinsDetail.
            drawerCount.AddedCashInput = !saveNotesCoinsDetail;
            drawerCountItems.AddRange(NotesDetails());
            drawerCountItems.AddRange(CurrencyDetails());
            // Card, cheque and voucher items are gathered only for final and print-only counts; a
            // DataException from ItemDetails is shown and ends the confirm, with CurrentRetries
            // already raised.
            if (currentType != DrawerCountType.Initial)
            {
                try
                {
                    drawerCountItems.AddRange(ItemDetails(vwCreditCards, DbDrawerCountItem.CountType.Card));
                    drawerCountItems.AddRange(ItemDetails(vwCheques, DbDrawerCountItem.CountType.Cheque));
                    drawerCountItems.AddRange(ItemDetails(vwVouchers, DbDrawerCountItem.CountType.Vouchers));
                }
                catch (DataException dataEx)
                {
                    QUAVORIXMessageBox.Show(this, dataEx.Message, Trl.T("Exception"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
            }
            // Print-only counts end here and are never sent to a till.
            if (currentType == DrawerCountType.PrintOnly)
            {
                PrintDrawerCount();
                return;
            }
            DrawerCountResults drawerResults = null;

            string message;
            try
            {
                // drawerResults stays null on the first pass, which lets CheckDrawerCount and
                // CustomizeDrawerResults tell the first send (initialSave true) from later ones;
                // drawerCountAction starts as Save and may become ForceSave after a warning or a
                // tolerance choice.
                bool continueDrawerCount = false;

                DrawerCountAction drawerCountAction = DrawerCountAction.Save;
                string customData = "";
                // The wait cursor and label stay up for the whole exchange; the finally block
                // restores them on every exit, including the early returns inside the loop.
                Cursor = Cursors.WaitCursor;
                bool initialSave = true;
                lblWait.Text = Trl.T("Sending drawer count to the till");
                lblWait.BringToFront();
                lblWait.Refresh();


                // Each pass runs the hook, sends the count and reads the result; the loop ends
                // normally only once CountSaved is true, every other exit is a return, and a pass
                // that is neither saved nor over a limit nor tolerance-checked sends again with
                // the same action.
                while (!continueDrawerCount)
                {
                    // The hook sees the results of the previous pass and may change the action or
                    // the custom data by ref.
                    Admin.PM.CheckDrawerCount(currentType == DrawerCountType.Initial, currentShift, drawerResults, ref drawerCountAction, ref customData);
                    if (drawerResults != null)
                    {
                        initialSave = false;
                    }
                    // AbortRequest ends the confirm without saving and without a message, leaving
                    // the form open.
                    if (drawerCountAction == DrawerCountAction.AbortRequest)
                    {
                        return; // no error message is needed
                    }

                    // On failure, the till's ExtraMessage, when set, replaces the generic
                    // communication text, the attempt counter is undone and Cancel is enabled
                    // again.
                    if (!SendDrawerCount(ref currentShift, drawerCountAction, customData, out drawerResults))
                    {
                        message = Trl.T("A communication error occurred while sending the drawer count");
                        if (drawerResults != null && !String.IsNullOrEmpty(drawerResults.ExtraMessage))
                        {
                            message = drawerResults.ExtraMessage;
                        }
                        QUAVORIXMessageBox.Show(this, message, Trl.T("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        drawerCount.CurrentRetries--;
                        btnCancel.Enabled = true;
                        return;
                    }
                    // CustomizeDrawerResults may rewrite the parsed results before the flags below
                    // are read, and it is told whether this was the first send.
                    Admin.PM.CustomizeDrawerResults(currentType == DrawerCountType.Initial, currentShift, initialSave, ref drawerResults);
                    // CountSaved ends the loop after this pass, and the hard-limit and tolerance
                    // checks below are then skipped.
                    if (drawerResults.CountSaved)
                    {
                        continueDrawerCount = true;
                    }
                    // With a hard limit exceeded and retries left, the operator chooses between
                    // recounting, which returns to the form, and forcing a save on the next pass;
                    // with the retries used up, the tolerance form below decides when it applies,
                    // otherwise the operator is told and a forced save follows.
                    if (!continueDrawerCount && drawerResults.HardLimitExceeded)
                    {
                        if (drawerResults.RetriesExceeded == false)
                        {
                            if (QUAVORIXMessageBox.Show(this, Trl.T("There is a difference between the entered and the reported drawer content.\nDo you want to enter the amounts again?"), Trl.T("Warning"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                            {
                                return;
                            }
                            drawerCountAction = DrawerCountAction.ForceSave;
                            continue;
                        }
                        else
                        {
                            // When the results carry tolerance items, nothing is done here and the
                            // tolerance check below takes over; its OK turns the action into
                            // ForceSave.
                            if (DrawerToleranceCheckForm.IsToleranceEnabled(drawerResults.Items))
                            {
                                // force tolerance check, the user must proceed
                            }
                            else
                            {
                                QUAVORIXMessageBox.Show(this, Trl.T("There is a difference between the entered and the reported drawer content,\nbut the final drawercount retries allowed caught up.\nCurrent drawer count is not more modifiable !"), Trl.T("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                                drawerCountAction = DrawerCountAction.ForceSave;
                            }
                        }
                    }

                    // Cancel in the tolerance dialog returns without saving, OK forces a save on
                    // the next pass, and any other result, such as None when the form reports
                    // tolerance disabled, loops again with the current action.
                    if (!continueDrawerCount && DrawerToleranceCheckForm.IsToleranceEnabled(drawerResults.Items))
                    {
                        DialogResult toleranceResult = ShowToleranceForm(drawerResults);
                        // The trace block logs each result item's type, difference and tolerance
                        // level, padded into columns, followed by the operator's choice.
                        Trace.Trc("****************************************************************");
                        foreach (DrawerCountResultItem di in drawerResults.Items)
                        {
                            Trace.Trc((("Type " + di.CountType.ToString()).PadRight(20, ' ') + " Difference = " + di.Difference.ToString()).PadRight(46, ' ') + " Tollerance Level = " + di.ToleranceLevel.ToString());
                        }
                        Trace.Trc(" ");
                        Trace.Trc("Drawer count tollerance operator choice : {0}", toleranceResult.ToString());
                        Trace.Trc(" ");
                        Trace.Trc("****************************************************************");
                        if (toleranceResult == DialogResult.Cancel)
                        {
                            return;
                        }
                        else if (toleranceResult == DialogResult.OK)
                        {
                            drawerCountAction = DrawerCountAction.ForceSave;
                        }
                    }
                }
            }
            finally
            {
                Cursor = Cursors.Default;
                lblWait.SendToBack();
            }
            // This is reached only after CountSaved: the success message is shown, the currency
            // details are cleared, the after-write hook is told, the drawer list is refreshed and
            // the cancel handler is run.
            message = Trl.T("Drawer count has been stored correctly.");
            QUAVORIXMessageBox.Show(this, message, Trl.T("Information"), MessageBoxButtons.OK, MessageBoxIcon.Information);
            drawerCountDetails.Clear();
            Admin.PM.AfterWriteDrawerCount(this, currentType == DrawerCountType.Initial, currentShift, drawerResults);
            RefreshDrawersList();
            btnCancel.Enabled = true;
            btnCancel_Click(this, null);
        }

        /// <summary>
        /// Returns DialogResult.None without showing anything when the tolerance form reports
        /// tolerance disabled, and otherwise the modal result; the using block disposes the form in
        /// both cases.
        /// </summary>
        protected virtual DialogResult ShowToleranceForm(DrawerCountResults drawerResults)
        {
            using (DrawerToleranceCheckForm drawerToleranceCheckForm = new DrawerToleranceCheckForm(drawerResults))
            {
                if (!drawerToleranceCheckForm.ToleranceEnabled)
                {
                    return DialogResult.None;
                }
                return drawerToleranceCheckForm.ShowDialog(this);
            }
        }

        /// <summary>
        /// Hides the show-all button on tabs other than the four filterable ones; on those it is
        /// shown through SetShowAllItemsText only when filterPaymentItems is set, and otherwise its
        /// visibility is left as it was. The cash count mode button is shown only on the notes and
        /// coins tab in OnlyNotesAndCoins mode, and edTabTotal gets the stored total of the
        /// selected tab.
        /// </summary>
        private void tabControl_SelectedPageChanged(object sender, TabPageChangedEventArgs currentPage)
        {
            if (currentPage.Page != tabCreditCards && currentPage.Page != tabCheques && currentPage.Page != tabVouchers && currentPage.Page != tabCurrencies)
            {
                btnShowAllItems.Visible = false;
            }

            if (currentPage.Page == tabNotesCoins && cashCountMode == DbShop.DrawerCashCountModes.OnlyNotesAndCoins)
            {
                btnCashCountMode.Visible = true;
                btnCashCountMode.BringToFront();
            }
            else
            {
                btnCashCountMode.Visible = false;
            }

            if (currentPage.Page == tabCurrencies)
            {
                if (filterPaymentItems)
                {
                    SetShowAllItemsText(filterUnusedCoins);
                    FilterGridViewData(filterUnusedCoins, vwCurrencies);
                }
                this.edTabTotal.Text = currencyTotal.ToString(amountNumbersFormat);
            }
            else if (currentPage.Page == tabCreditCards)
            {
                if (filterPaymentItems)
                {
                    SetShowAllItemsText(filterUnusedCreditCards);
                    FilterGridViewData(filterUnusedCreditCards, vwCreditCards);
                }
                this.edTabTotal.Text = creditCardsTotal.ToString(amountNumbersFormat);
            }
            else if (currentPage.Page == tabNotesCoins)
            {
                // The notes and coins tab has no unused-item filter.
                this.edTabTotal.Text = cashAmountTotal.ToString(amountNumbersFormat);
            }
            else if (currentPage.Page == tabCheques)
            {
                if (filterPaymentItems)
                {
                    SetShowAllItemsText(filterUnusedCheques);
                    FilterGridViewData(filterUnusedCheques, vwCheques);
                }
                this.edTabTotal.Text = chequesTotal.ToString(amountNumbersFormat);
            }
            else if (currentPage.Page == tabVouchers)
            {
                if (filterPaymentItems)
                {
                    SetShowAllItemsText(filterUnusedVouchers);
                    FilterGridViewData(filterUnusedVouchers, vwVouchers);
                }
                this.edTabTotal.Text = vouchersTotal.ToString(amountNumbersFormat);
            }
        }

        /// <summary>
        /// The text is the opposite of the current state: with the filter on it offers to show
        /// unused items, with the filter off it offers to hide them.
        /// </summary>
        private void SetShowAllItemsText(bool filterIsActive)
        {
            if (filterIsActive)
            {
                btnShowAllItems.Text = Trl.T("Show unused items");
            }
            else
            {
                btnShowAllItems.Text = Trl.T("Hide unused items");
            }
            btnShowAllItems.Visible = true;
            btnShowAllItems.BringToFront();
        }

        /// <summary>
        /// An active filter keeps rows whose HIDE is false or whose TOTAL has a value, so a hidden
        /// row still appears once something is counted on it; the empty string removes the filter.
        /// </summary>
        private static void FilterGridViewData(bool filterIsActive, GridView vwData)
        {
            string filter = "";
            if (filterIsActive)
            {
                filter = "[HIDE] = false OR [TOTAL] is not null";
            }
            vwData.ActiveFilter.NonColumnFilter = filter;
        }

        /// <summary>
        /// Returns the local-currency factor of a currency, rounded with Util.Round to decimals + 4
        /// places, so decimals 2 gives 6 places. A forced rate for the code wins and is inverted,
        /// so a forced 1.25 gives 0.8. Otherwise the newest currency_rates row valid today or
        /// earlier gives LocalValue / Change, and with no such row the result is 0.
        /// </summary>
        protected decimal GetCurrencyRate(QUAVORIX.SharedData.DbData.DbDataRecord currency, int decimals)
        {
            decimal retVal = 0.0m;

            string code = Convert.ToString(currency["code"]);
            if (forcedCurrencyRates.ContainsKey(code))
            {
                retVal = Util.Round(decimal.One / forcedCurrencyRates[code], decimals + 4);
                return retVal;
            }

            // The ShopSafesFilter macro, when present, is a format string whose {0} receives the
            // currency_rates table prefix, and the result is appended to the WHERE clause.
            string additionalSafesFilter = SqlParser.Macros["ShopSafesFilter"] ?? "";
            if (additionalSafesFilter != "")
            {
                additionalSafesFilter = string.Format(additionalSafesFilter, "currency_rates.");
            }
            // The rows come newest first, so the loop takes the first one whose ValidFrom is not
            // after today and skips future-dated rates.
            DbCurrencyRate[] rates = LocalDatabase.GetRecords<DbCurrencyRate>(SelectTable(string.Format("SELECT * FROM currency_rates WHERE currency_id = {0} {1} ORDER BY valid_from DESC", currency.ID, additionalSafesFilter)));
            foreach (DbCurrencyRate rate in rates)
            {
                if (rate.ValidFrom <= DateTime.Today)
                {
                    retVal = Util.Round(rate.LocalValue / rate.Change, decimals + 4);
                    break;
                }
            }
            return retVal;
        }

        /// <summary>
        /// Entering an amount first clears any stored currency details for that currency. TOTAL
        /// then becomes the amount times CHANGE, rounded with the system round factor, so 100 at
        /// 1.1 gives 110; a value that is not a decimal clears TOTAL, and the currency and drawer
        /// totals are recomputed.
        /// </summary>
        protected void vwCurrencies_CellValueChanged(object sender, CellValueChangedEventArgs cellEvent)
        {
            DataRow dr = vwCurrencies.GetDataRow(cellEvent.RowHandle);

            int currencyId = SafeConvert.ToInt32(dr["CURRENCY_ID"]);
            if (drawerCountDetails.ContainsKey(currencyId))
            {
                drawerCountDetails[currencyId].Clear();
            }

            if (cellEvent.Value is decimal)
            {
                decimal newValue = Convert.ToDecimal(cellEvent.Value) * Convert.ToDecimal(dr["CHANGE"]);
                dr["TOTAL"] = Util.Round(newValue, Admin.SystemParameters.RoundFactor);
            }
            else
            {
                dr["TOTAL"] = DBNull.Value;
            }

            currencyTotal = ComputeSum(vwCurrencies, "TOTAL");
            edTabTotal.Text = currencyTotal.ToString(amountNumbersFormat);
            edDrawerTotal.Text = DrawerTotal.ToString(amountNumbersFormat);
        }

        /// <summary>
        /// Picks the till for a shift: the shift's own till first; otherwise, for a shift with an
        /// operator, the till where that operator is logged in, then a till with no operator (key
        /// 0), then the first value in the map. A shift with neither a till nor an operator, or an
        /// empty map, yields 0, which SendDrawerCount treats as no usable till.
        /// </summary>
        protected virtual int SelectTillToUse(DbShift shift)
        {
            int tillID = 0;
            if (shift.TillID != 0)
            {
                //If there is a till saved in the shift, then return it
                tillID = shift.TillID;
            }
            else if (shift.OperatorID != 0)
            {
                //Otherwise, if a single operator is selected, then prefer that till
                lock (loggedOperators)
                {
                    // This runs under the same lock that FindLoggedOperators holds while it
                    // refills the map.
                    if (loggedOperators.ContainsKey(shift.OperatorID))
                    {
                        tillID = loggedOperators[shift.OperatorID];
                    }
                    else if (loggedOperators.ContainsKey(0))
                    {
                        tillID = loggedOperators[0];
                    }
                    else if (loggedOperators.Count > 0)
                    {
                        tillID = loggedOperators.Values.First();
                    }
                }
            }
            return tillID;
        }

        /// <summary>
        /// Sends one drawer count to the chosen till and fills drawerResult from its reply. Returns
        /// false when there are no queues, no till, an unreachable till, a failed or empty
        /// exchange, or a reply without a root element; ExtraMessage is set only for the first
        /// three. AbortRequest returns true with empty results and sends nothing.
        /// </summary>
        protected virtual bool SendDrawerCount(ref DbShift shift, DrawerCountAction action, string customData, out DrawerCountResults drawerResult)
        {
            drawerResult = new DrawerCountResults();
            if (action == DrawerCountAction.AbortRequest)
            {
                return true;
            }
            if (Admin.MS.ActiveQueues == null || Admin.MS.ActiveQueues.Length == 0)
            {
                drawerResult.ExtraMessage = Trl.T("It's not possible to contact any till.");
                return false;
            }
            int tillID = SelectTillToUse(shift);
            if (tillID == 0)
            {
                drawerResult.ExtraMessage = Trl.T("It is not possible to process the drawer count because no till can handle it.");
                return false;
            }
            // The till ID is matched against the active queues, and the first queue with that ID
            // is used.
            MessageQueueManager selectedQueue = null;
            foreach (MessageQueueManager queue in Admin.MS.ActiveQueues)
            {
                if (queue.TillID == tillID)
                {
                    selectedQueue = queue;
                    break;
                }
            }
            if (selectedQueue == null)
            {
                drawerResult.ExtraMessage = Trl.T("The selected till is not reachable.");
                return false;
            }

            string outgoingData;
            // The header values are bools formatted by String.Format, so they appear as True or
            // False.
            outgoingData = String.Format("<drawer-count>\n" +
                "  <initial-count>{0}</initial-count>\n" +
                "  <validation-only>{1}</validation-only>\n" +
                "  <force-save>{2}</force-save>\n",
                currentType == DrawerCountType.Initial,
                action == DrawerCountAction.ValidateOnly,
                action == DrawerCountAction.ForceSave);
            // Custom data is inserted as raw text, so it must already be valid XML content.
            if (!string.IsNullOrEmpty(customData))
            {
                outgoingData += String.Format("  <custom-data>\n" +
                    "    {0}\n" +
                    "  </custom-data>\n", customData);
            }
            // A fixed splitter line separates the header document from the serialized shift, and
            // SplitMessage splits the reply the same way, with the header first and an optional
            // shift second.
            outgoingData += "</drawer-count>\n" +
                "@<<< xml documents splitter >>>>@\n" +
                Serializator.SerializeString(shift);
            string incomingData;
            // The timeout setting is in seconds and is converted to milliseconds, so 30 gives
            // 30000.
            if (!Admin.MS.SendSynchronousMessage(outgoingData, out incomingData,
                selectedQueue.DestinationIpAddress, Admin.P2PSendDrawerCountTimeout * 1000, false))
                return false;
            if (String.IsNullOrEmpty(incomingData))
            {
                return false;
            }
            StringCollection messageList = SplitMessage(incomingData);

            XmlDocument document = new XmlDocument();
            // Only the first part of the reply is parsed here; malformed XML throws an
            // XmlException out of this method instead of returning false.
            document.LoadXml(messageList[0]);
            XmlNode messageNode = document.DocumentElement;
            if (messageNode == null)
            {
                return false;
            }
            // Each flag is optional, and an absent node leaves its default in the new
            // DrawerCountResults, except max-retries, which falls back to -1.
            XmlNode dataNode = messageNode.SelectSingleNode("executed");
            if (dataNode != null)
            {
                drawerResult.CountSaved = Convert.ToBoolean(dataNode.InnerText);
            }
            dataNode = messageNode.SelectSingleNode("hard-limit-exceeded");
            if (dataNode != null)
            {
                drawerResult.HardLimitExceeded = Convert.ToBoolean(dataNode.InnerText);
            }
            dataNode = messageNode.SelectSingleNode("retries-exceeded");
            if (dataNode != null)
            {
                drawerResult.RetriesExceeded = Convert.ToBoolean(dataNode.InnerText);
            }
            dataNode = messageNode.SelectSingleNode("max-retries");
            if (dataNode != null)
            {
                drawerResult.MaxRetries = Convert.ToInt32(dataNode.InnerText);
            }
            else
            {
                drawerResult.MaxRetries = -1;
            }

            dataNode = messageNode.SelectSingleNode("tolerance-checks");
            if (dataNode != null)
            {
                // Each child of tolerance-checks becomes one result item: type and level are
                // parsed case-insensitively from enum names, difference and currency id with
                // XmlConvert, and missing fields keep their defaults. Items stays unset when the
                // node is absent.
                drawerResult.Items = new List<DrawerCountResultItem>();
                foreach (XmlNode itemResult in dataNode.ChildNodes)
                {
                    DrawerCountResultItem drawerCountResultItem = new DrawerCountResultItem();
                    XmlNode itemNode = itemResult.SelectSingleNode("item-type");
                    if (itemNode != null)
                    {
                        drawerCountResultItem.CountType = (DbDrawerCountItem.CountType)Enum.Parse(typeof(DbDrawerCountItem.CountType), itemNode.InnerText, true);
                    }
                    itemNode = itemResult.SelectSingleNode("level");
                    if (itemNode != null)
                    {
                        drawerCountResultItem.ToleranceLevel = (DbDrawerCountTolerance.ToleranceLevel)Enum.Parse(typeof(DbDrawerCountTolerance.ToleranceLevel), itemNode.InnerText, true);
                    }
                    itemNode = itemResult.SelectSingleNode("difference");
                    if (itemNode != null)
                    {
                        drawerCountResultItem.Difference = XmlConvert.ToDecimal(itemNode.InnerText);
                    }
                    itemNode = itemResult.SelectSingleNode("currency-id");
                    if (itemNode != null)
                    {
                        drawerCountResultItem.CurrencyID = XmlConvert.ToInt32(itemNode.InnerText);
                    }
                    itemNode = itemResult.SelectSingleNode("currency-code");
                    if (itemNode != null)
                    {
                        drawerCountResultItem.CurrencyCode = itemNode.InnerText;
                    }
                    drawerResult.Items.Add(drawerCountResultItem);
                }
            }

            // The shift is replaced with the till's copy only when the count was saved and a
            // second part came back, which is why shift is passed by ref.
            if (drawerResult.CountSaved && messageList.Count > 1)
            {
                shift = Serializator.DeserializeString<DbShift>(messageList[1]);
            }
            return true;
        }


        /// <summary>
        /// Rebuilds loggedOperators by asking each active queue of the admin shop, or every queue
        /// when there is no admin shop, for its current operator, with a 10 second timeout. Each
        /// answering till is stored under its operator ID, with 0 for a till that has no operator,
        /// and when several tills share an ID the last one to answer wins.
        /// </summary>
        protected void FindLoggedOperators()
        {
            lock (loggedOperators)
            {
                loggedOperators.Clear();
                Parallel.ForEach(Admin.MS.ActiveQueues, queue =>
                    {
                        if (Admin.AdminShop != null && queue.ShopID != Admin.AdminShop.ID)
                        {
                            return;
                        }
                        string incomingData;
                        if (Admin.MS.SendSynchronousMessage("<current-operator />", out incomingData, queue.DestinationIpAddress, 10000, false))
                        {
                            XmlDocument document = new XmlDocument();
                            document.LoadXml(incomingData);
                            // The root element of the reply must have an operator-id child, and a
                            // till whose call fails is left out of the map.
                            int operatorId = Convert.ToInt32(document.SelectSingleNode("*/operator-id").InnerText);
                            if (operatorId == 0)
                            {
                                loggedOperators[0] = queue.TillID;
                            }
                            else
                            {
                                loggedOperators[operatorId] = queue.TillID;
                            }
                        }
                    });
            }
        }

        /// <summary>
        /// Turns the currency grid into Currency items. Each row with an AMOUNT gets the currency
        /// ID, the amount as quantity, CHANGE as value and any stored details for that currency,
        /// and rows with a zero amount are dropped. BeginSort and EndSort hold off re-sorting while
        /// the rows are read.
        /// </summary>
        protected virtual DbDrawerCountItem[] CurrencyDetails()
        {
            List<DbDrawerCountItem> countItems = new List<DbDrawerCountItem>();

            vwCurrencies.BeginSort();
            try
            {
                int rows = vwCurrencies.DataRowCount;
                for (int i = 0; i < rows; i++)
                {
                    DataRow dr = vwCurrencies.GetDataRow(i);
                    if (!(dr["AMOUNT"] is DBNull))
                    {
                        Dictionary<int, DbDrawerCountItemsCurrencies> currenciesDetails = null;
                        drawerCountDetails.TryGetValue(SafeConvert.ToInt32(dr["CURRENCY_ID"]), out currenciesDetails);
                        DbDrawerCountItem item = new DbDrawerCountItem();
                        item.Type = DbDrawerCountItem.CountType.Currency;
                        item.CurrencyID = SafeConvert.ToInt32(dr["CURRENCY_ID"]);
                        item.NewQuantity = SafeConvert.ToDecimal(dr["AMOUNT"], null);
                        item.NewValue = SafeConvert.ToDecimal(dr["CHANGE"], null);
                        if (currenciesDetails != null && currenciesDetails.Count > 0)
                        {
                            foreach (var curDet in currenciesDetails)
                            {
                                item.CurrenciesDetails.Add(curDet.Value);
                            }
                        }
                        if (item.NewQuantity != decimal.Zero)
                        {
                            countItems.Add(item);
                        }
                    }
                }
            }
            finally
            {
                vwCurrencies.EndSort();
            }
            return countItems.ToArray();
        }

        /// <summary>
        /// Builds Note items from the notes and coins grid: each row with a QUANTITY yields NOTE_ID
        /// as count ID, the quantity and VALUE, and zero quantities are dropped. Coin rows also
        /// come through with the Note type here.
        /// </summary>
        protected virtual DbDrawerCountItem[] NotesDetails()
        {
            List<DbDrawerCountItem> countItems = new List<DbDrawerCountItem>();

            vwNotesCoins.BeginSort();
            try
            {
                int rows = vwNotesCoins.DataRowCount;
                for (int i = 0; i < rows; i++)
                {
                    DataRow dr = vwNotesCoins.GetDataRow(i);
                    if (!(dr["QUANTITY"] is DBNull))
                    {
                        DbDrawerCountItem item = new DbDrawerCountItem();
                        item.Type = DbDrawerCountItem.CountType.Note;
                        // Convert.ToInt32 and Convert.ToDecimal throw on a DBNull NOTE_ID or
                        // VALUE, so these columns must be filled on every counted row.
                        item.CountID = Convert.ToInt32(dr["NOTE_ID"]);
                        item.NewQuantity = Convert.ToInt32(dr["QUANTITY"]);
                        item.NewValue = Convert.ToDecimal(dr["VALUE"]);
                        if (item.NewQuantity != decimal.Zero)
                        {
                            countItems.Add(item);
                        }
                    }
                }
            }
            finally
            {
                vwNotesCoins.EndSort();
            }
            return countItems.ToArray();
        }
    }
}
