/*
 * Runs the drawer count form's event handlers and fills its grids. It rebuilds the tab grids with
 * used items kept first in their original order and unused items moved to the end. It checks
 * quantities and amounts as they are typed and rebuilds the list of shifts that need a count. It
 * also recomputes the tab and drawer totals when the cash entry mode or a currency's details
 * change. Handlers share form state: the per-tab filter flags, drawerCountDetails, currencyTotal
 * and currentShift. Each handler that changes amounts then rewrites edTabTotal and edDrawerTotal,
 * in that order.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraTab;

using QUAVORIX.SharedData;
using QUAVORIX.SharedData.DbData;
using QUAVORIX.Utilities;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Translation;
using QUAVORIX.Core.CommonLogic;
using QUAVORIX.Utilities.Win;

using QUAVORIX.Admin.Components;

#pragma warning disable 1591

namespace QUAVORIX.Admin
{
    public partial class DrawerCountForm : FormBase
    {
        #region Methods for Grids

        /// <summary>
        /// Rebuilds every count tab, then writes the drawer total and sets the tab total text to
        /// zero.
        /// </summary>
        protected void btnResetAll_Click(object sender, EventArgs e)
        {
            // A null sender skips the confirmation, so code can call this handler to reset without
            // asking the user.
            if (sender == null || QUAVORIXMessageBox.Show(Trl.T("This will clear all tabs: continue?"),
                    Trl.T("Warning"),
                    MessageBoxButtons.YesNo,
                    MessageBoxIcon.Warning) == DialogResult.Yes)
            {
                InitNotes();
                InitCurrencies();
                InitCreditCards();
                InitVouchers();
                InitCheques();
                this.edDrawerTotal.Text = DrawerTotal.ToString(amountNumbersFormat);
                this.edTabTotal.Text = 0.ToString(amountNumbersFormat);
                // Runs after the total fields are rewritten, so the note/coin split is computed
                // from the reset values.
                this.UpdateSeparatedNoteAndCoins();
            }
        }

        /// <summary>
        /// Rebuilds masterTable from dataToLoad. Rows whose code is in usedDataCode keep their
        /// source order at the top, and the others are appended after them. Example: A (used), B
        /// (unused), C (used) gives A at 0, then B appended, then C inserted at 1, ending as A, C,
        /// B. A null usedDataCode marks every row as visible.
        /// </summary>
        protected static void LoadGridData(DataTable masterTable, DbDataTable dataToLoad, List<int> usedDataCode, GridDetailsType showDetails, string detailsDiscriminator)
        {
            // Detail rows are cleared before the master rows, so no detail row is left pointing at
            // a master row that is being removed.
            if (masterTable.ChildRelations["MasterDetails"] != null)
            {
                masterTable.ChildRelations["MasterDetails"].ChildTable.Rows.Clear();
            }

            masterTable.Rows.Clear();

            // Count of visible rows placed so far, which is also the insert position for the next
            // visible row.
            int pos = 0;

            foreach (DbDataRecord row in dataToLoad)
            {
                DataRow dta = masterTable.NewRow();

                dta["ID"] = row.GetPrimaryKey("ID");
                dta["DESCRIPTION"] = row["DESCRIPTION"];

                if (usedDataCode != null)
                {
                    // The match uses the original value of the CODE field, so an edit to CODE that
                    // has not been accepted does not change which rows are hidden.
                    int usedDataCodeID = Convert.ToInt32((row.GetField("CODE").OriginalValue));

                    dta["HIDE"] = (!(usedDataCode.Contains(usedDataCodeID)));
                }
                else
                {
                    dta["HIDE"] = false;
                }

                switch (showDetails)
                {
                    case GridDetailsType.None:
                        dta["ALLOWS_DETAILS"] = false;
                        break;

                    case GridDetailsType.Complete:
                        dta["ALLOWS_DETAILS"] = true;
                        break;

                    // With Partial, a positive value in the discriminator column fixes the row's
                    // AMOUNT and turns details off. Example: 50 gives AMOUNT 50 and no details. A
                    // value of 0 or less, a DBNull, or an empty discriminator name leaves details
                    // allowed.
                    case GridDetailsType.Partial:

                        if (!string.IsNullOrEmpty(detailsDiscriminator) && row[detailsDiscriminator] != DBNull.Value)
                        {
                            decimal amountFix = SafeConvert.ToDecimal(row[detailsDiscriminator]);
                            if (amountFix > 0.0M)
                            {
                                dta["AMOUNT"] = amountFix;
                                dta["ALLOWS_DETAILS"] = false;
                            }
                            else
                            {
                                dta["ALLOWS_DETAILS"] = true;
                            }
                        }
                        else
                        {
                            dta["ALLOWS_DETAILS"] = true;
                        }
                        break;
                }

                // Hidden rows go to the end of the table, and visible rows are inserted just after
                // the last visible row.
                if ((bool)dta["HIDE"])
                {
                    masterTable.Rows.Add(dta);
                }
                else
                {
                    masterTable.Rows.InsertAt(dta, pos);
                    pos++;
                }
            }
        }

        /// <summary>
        /// Builds the currency grid with the same used-first ordering as LoadGridData. Each row
        /// also stores its rate, decimals and round factor. Only the master rows are cleared here.
        /// The showDetails and detailsDiscriminator arguments play no part in the result.
        /// </summary>
        protected void LoadGridCurrenciesData(DataTable masterTable, DbDataTable dataToLoad, List<int> usedDataCode, GridDetailsType showDetails, string detailsDiscriminator)
        {
            int pos = 0;
            masterTable.Rows.Clear();

            foreach (DbDataRecord row in dataToLoad)
            {
                // The rate is computed with the currency's own decimals before the row is built,
                // so CHANGE already has that precision.
                decimal chge = GetCurrencyRate(row, Convert.ToInt32(row["decimals"]));

                DataRow dta = masterTable.NewRow();

                dta["CURRENCY_ID"] = row.GetPrimaryKey("ID");
                dta["DESCRIPTION"] = row["DESCRIPTION"];
                dta["CHANGE"] = chge;
                dta["DECIMALS"] = row["decimals"];
                dta["ROUND_FACTOR"] = row["round_factor"];

                if (usedDataCode != null)
                {
                    // Currencies are matched on the original ID field, not on CODE as in
                    // LoadGridData.
                    int usedDataCodeID = Convert.ToInt32((row.GetField("ID").OriginalValue));

                    dta["HIDE"] = (!(usedDataCode.Contains(usedDataCodeID)));
                }
                else
                {
                    dta["HIDE"] = false;
                }

                if ((bool)dta["HIDE"])
                {
                    masterTable.Rows.Add(dta);
                }
                else
                {
                    masterTable.Rows.InsertAt(dta, pos);
                    pos++;
                }
            }
        }

        /// <summary>
        /// Splits message on xmlSplitter using ordinal comparison and keeps empty pieces. With
        /// separator S, "aSbS" gives "a", "b", "". The result always has at least one entry, and an
        /// empty message gives a single empty string.
        /// </summary>
        protected static StringCollection SplitMessage(string message)
        {
            StringCollection result = new StringCollection();

            int startOffset = 0;
            int pos;

            do
            {
                // The search starts after the previous separator. When none is found, the rest of
                // the string is added as the last piece and the loop ends.
                pos = message.IndexOf(xmlSplitter, startOffset, StringComparison.Ordinal);
                if (pos < 0)
                    result.Add(message.Substring(startOffset));
                else
                {
                    result.Add(message.Substring(startOffset, pos - startOffset));
                    startOffset = pos + xmlSplitter.Length;
                }
            }
            while (pos >= 0);

            return result;
        }

        /// <summary>
        /// Quantities in this column must be zero or positive.
        /// </summary>
        protected void riIntColumnEdit_EditPositiveValueChanging(object sender, ChangingEventArgs e)
        {
            CheckIntValue(e, false);
        }

        /// <summary>
        /// Cancels the edit when the new value is not an integer, is negative and negatives are not
        /// allowed, or is larger than 9999 in absolute value. A null event and an empty string are
        /// accepted unchanged.
        /// </summary>
        protected void CheckIntValue(ChangingEventArgs e, bool allowNegative)
        {
            if (e == null || (e.NewValue is string && string.IsNullOrEmpty((string)e.NewValue)))
                return;

            try
            {
                // A lone "-" counts as -1, so typing a minus sign first is accepted only when
                // negatives are allowed. A null NewValue converts to 0 and is accepted.
                int val = e.NewValue != null && e.NewValue.ToString() == "-" ? -1 : Convert.ToInt32(e.NewValue);

                // Example: "10000" is cancelled because it is over 9999, and "-5" is cancelled
                // when allowNegative is false.
                e.Cancel = (!allowNegative && val < 0) || Math.Abs(val) > 9999;
            }
            catch (Exception)
            {
                // Unparsable text and values out of int range land here and cancel the edit. So
                // does int.MinValue, for which Math.Abs throws.
                e.Cancel = true;
            }
        }

        #endregion

        #region Events

        protected void btnCountSelected_Click(object sender, EventArgs e)
        {
            // The currency AMOUNT column loses any custom editor before a count starts.
            this.vwCurrencies.Columns["AMOUNT"].ColumnEdit = null; // back to editable
            // Without a selected row there is nothing to count, so the user is told and the
            // handler stops.
            if (this.vwDrawerSelection.GetSelectedRows().Length == 0)
            {
                QUAVORIXMessageBox.Show(
                    Trl.T("No drawer count is selected in the list"),
                    Trl.T("Error"),
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Hand);
                return;
            }

            // Selecting through the button runs the same path as double-clicking a row, passing
            // null arguments.
            this.vwDrawerSelection_DoubleClick(null, null);
        }

        protected void chkAutomaticRefresh_CheckedChanged(object sender, EventArgs e)
        {
            // The timer runs only while automatic refresh is checked.
            this.tmRefresh.Enabled = chkAutomaticRefresh.Checked;
        }

        protected void tmRefresh_Tick(object sender, EventArgs e)
        {
            // The refresh is skipped when the form is hidden, when the selection tab is not shown,
            // or while a shift is being counted (currentShift set).
            if (!this.Visible || this.tabPageSelect.SelectedTabPage != tabSelection || currentShift != null)
                return;

            this.RefreshDrawersList();
        }

        /// <summary>
        /// Synchronized holds a lock on the form instance for the whole call, so two callers cannot
        /// rebuild the list at the same time.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        protected virtual void RefreshDrawersList()
        {
            try
            {
                // The operator and drawer lists are queried again only when both Admin.MS and
                // Admin.AdminShop are set. Otherwise the grid is rebuilt from the drawerCounts
                // already loaded.
                if (Admin.MS != null && Admin.AdminShop != null)
                {
                    this.Cursor = Cursors.WaitCursor;
                    lblWait.Text = Trl.T("Refreshing list of drawers to count");
                    lblWait.BringToFront();
                    lblWait.Refresh();

                    FindLoggedOperators();

                    SelectDrawersToCount();
                }

                // A new table is built on every refresh. BLOB holds the DbShift object itself, so
                // a selected row carries its shift, and the column is hidden below.
                DataTable dataTable = new DataTable();
                dataTable.Columns.Add("OPENING_DATE", typeof(DateTime));
                dataTable.Columns.Add("CLOSING_DATE", typeof(DateTime));
                dataTable.Columns.Add(colNameDrawerCountType, typeof(string));
                dataTable.Columns.Add("TILL", typeof(string));
                dataTable.Columns.Add("OPERATOR", typeof(string));
                dataTable.Columns.Add("BLOB", typeof(object));

                foreach (DbShift shift in drawerCounts)
                {
                    DataRow dtr = dataTable.NewRow();

                    dtr["OPENING_DATE"] = shift.OpeningDate;

                    // An ID of 0 means no operator and leaves the cell empty. An ID with no local
                    // record gets a placeholder text instead.
                    if (shift.OperatorID != 0)
                    {
                        DbOperator foundOperator = Admin.LocalDB.SelectObject<DbOperator>(shift.OperatorID);
                        if (foundOperator != null)
                        {
                            dtr["OPERATOR"] = string.Format("{0} {1}", foundOperator.Code, foundOperator.Description);
                        }
                        else
                        {
                            dtr["OPERATOR"] = string.Format("Operator ID {0} Description not available", shift.OperatorID);
                        }
                    }

                    if (shift.TillID != 0)
                    {
                        DbTill foundTill = Admin.LocalDB.SelectObject<DbTill>(shift.TillID);
                        if (foundTill != null)
                        {
                            dtr["TILL"] = string.Format("{0} {1}", foundTill.Code, foundTill.Description);
                        }
                        else
                        {
                            dtr["TILL"] = string.Format("Till ID {0} Description not available", shift.TillID);
                        }
                    }

                    // A shift whose initial drawer count is missing is listed as an initial count.
                    // Every other shift is listed as a final count.
                    dtr[colNameDrawerCountType] = IsMissingDrawerCount(shift.InitialDrawerCount) ? Trl.T("Initial") : DrawerCountTypeFinal;

                    // Open shifts keep an empty closing date.
                    if (!shift.Open)
                    {
                        dtr["CLOSING_DATE"] = shift.ClosingDate;
                    }

                    dtr["BLOB"] = shift;

                    dataTable.Rows.Add(dtr);
                }

                this.grdDrawers.DataSource = dataTable;

                // Captions and formats are applied after binding. The "G" format shows the general
                // date with the long time.
                vwDrawerSelection.Columns["OPENING_DATE"].Caption = Trl.T("Opening date");
                vwDrawerSelection.Columns["OPENING_DATE"].DisplayFormat.FormatString = "G";
                vwDrawerSelection.Columns["CLOSING_DATE"].Caption = Trl.T("Closing date");
                vwDrawerSelection.Columns["CLOSING_DATE"].DisplayFormat.FormatString = "G";

                vwDrawerSelection.Columns[colNameDrawerCountType].Caption = Trl.T("Count type");
                vwDrawerSelection.Columns["TILL"].Caption = Trl.T("Till");
                vwDrawerSelection.Columns["OPERATOR"].Caption = Trl.T("Operator");
                vwDrawerSelection.Columns["BLOB"].Visible = false;

                vwDrawerSelection.BestFitColumns();
            }
            finally
            {
                this.Cursor = Cursors.Default;
                lblWait.SendToBack();
            }
        }

        private void ColumnEdit_ParseEditValue(object sender, ConvertEditValueEventArgs e)
        {
            // Blank or whitespace text is stored as DBNull, so clearing a cell empties it instead
            // of failing conversion.
            if (e.Value is string && e.Value.ToString().Trim() == string.Empty)
            {
                e.Value = DBNull.Value;
            }
        }

        /// <summary>
        /// Rejects negative or non-numeric amounts while they are typed. Empty text and DBNull are
        /// let through so a cell can be cleared.
        /// </summary>
        private void riDecimalColumnEdit_EditValueChanging(object sender, ChangingEventArgs e)
        {
            if (e.NewValue is string && string.IsNullOrEmpty((string)e.NewValue))
                return;

            if (e.NewValue == DBNull.Value)
                return;

            try
            {
                if (Convert.ToDecimal(e.NewValue) < 0)
                {
                    e.Cancel = true;
                }
            }
            catch (Exception)
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Flips the filter flag of the visible tab, updates the button text and reapplies the
        /// filter to that tab's view. On any other tab the button is hidden instead.
        /// </summary>
        protected void btnShowAllItems_Click(object sender, EventArgs e)
        {
            if (this.tabControl.SelectedTabPage == tabCreditCards)
            {
                filterUnusedCreditCards = !filterUnusedCreditCards;
                SetShowAllItemsText(filterUnusedCreditCards);
                FilterGridViewData(filterUnusedCreditCards, vwCreditCards);
            }
            else if (this.tabControl.SelectedTabPage == tabCurrencies)
            {
                filterUnusedCoins = !filterUnusedCoins;
                SetShowAllItemsText(filterUnusedCoins);
                FilterGridViewData(filterUnusedCoins, vwCurrencies);
            }
            else if (this.tabControl.SelectedTabPage == tabCheques)
            {
                filterUnusedCheques = !filterUnusedCheques;
                SetShowAllItemsText(filterUnusedCheques);
                FilterGridViewData(filterUnusedCheques, vwCheques);
            }
            else if (this.tabControl.SelectedTabPage == tabVouchers)
            {
                filterUnusedVouchers = !filterUnusedVouchers;
                SetShowAllItemsText(filterUnusedVouchers);
                FilterGridViewData(filterUnusedVouchers, vwVouchers);
            }
            else
            {
                this.btnShowAllItems.Visible = false;
            }
        }

        protected virtual void btnPrintOnly_Click(object sender, EventArgs e)
        {
            // Print-only counts are refused offline or when the drawer count report plugin is not
            // registered.
            if (Globals.Offline)
            {
                QUAVORIXMessageBox.Show(
                    this,
                    Trl.T("Print-only drawer counts can be executed only when Admin is online."),
                    Trl.T("Error"),
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
                return;
            }

            if (!Globals.PluginInfos.ContainsKey("Report.DrawerCount"))
            {
                QUAVORIXMessageBox.Show(
                    this,
                    Trl.T("Drawer Count report is not loaded.\nPlease check the configuration."),
                    Trl.T("Error"),
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
                return;
            }

            // The trick is to set the target count to null, 
            // so the InitCountPanels function is forced to see a new drawer count to start the count from.
            this.InitCountPanels(null, "", "");
        }

        /// <summary>
        /// Switches cash entry between a single total and the detailed note/coin grid. Exactly one
        /// of the two is visible, and saveNotesCoinsDetail records whether the detail grid is the
        /// one in use.
        /// </summary>
        private void btnCashTotalAmt_Click(object sender, EventArgs e)
        {
            pnlCashTotalAmt.Visible = !pnlCashTotalAmt.Visible;
            grdNotesCoins.Visible = !pnlCashTotalAmt.Visible;
            saveNotesCoinsDetail = grdNotesCoins.Visible;

            if (pnlCashTotalAmt.Visible)
            {
                // The value handler of the mode now shown is called directly, so the totals match
                // that mode at once.
                this.edTotCashAmt_EditValueChanged(null, null);
                btnCashCountMode.Text = Trl.T("Specify detailed notes/coins");
            }
            else
            {
                this.vwNotesCoins_CellValueChanged(null, null);
                btnCashCountMode.Text = Trl.T("Specify cash total amount");
            }
        }

        /// <summary>
        /// Applies the typed cash total to the current page. The drawer total is read only after
        /// UpdatePageTotal has been given the new amount.
        /// </summary>
        private void edTotCashAmt_EditValueChanged(object sender, EventArgs e)
        {
            decimal amount = SafeConvert.ToDecimal(edTotCashAmt.DbValue);
            UpdatePageTotal(amount);
            this.edTabTotal.Text = amount.ToString(amountNumbersFormat);
            this.edDrawerTotal.Text = DrawerTotal.ToString(amountNumbersFormat);
        }

        private void tabNotesCoins_VisibleChanged(object sender, EventArgs e)
        {
            // The mode button is shown only together with the notes/coins tab.
            btnCashCountMode.Visible = tabNotesCoins.Visible;
        }

        private void Show_Click(object sender, EventArgs e)
        {
            // Reads the currency ID and description from the focused currency row, then opens the
            // details dialog for them.
            int currencyId = SafeConvert.ToInt32(this.vwCurrencies.GetDataRow(this.vwCurrencies.FocusedRowHandle)["CURRENCY_ID"]);
            string currencyDesc = SafeConvert.ToString(this.vwCurrencies.GetDataRow(this.vwCurrencies.FocusedRowHandle)["DESCRIPTION"]);

            ShowDetailsCurrencyDialog(this.currentType, currencyId, currencyDesc);
        }

        /// <summary>
        /// Lets the user edit the detail lines of one currency. On OK the details are stored by
        /// currency ID, and the row's AMOUNT, TOTAL and the tab and drawer totals are recomputed.
        /// Any other result leaves everything unchanged.
        /// </summary>
        protected virtual void ShowDetailsCurrencyDialog(DrawerCountType drawerType, int currencyId, string currencyDesc)
        {
            DrawerCountDetailsForm dlg = new DrawerCountDetailsForm(currencyId);

            // When the currency has no stored details, countDetails stays null and the dialog
            // receives null.
            drawerCountDetails.TryGetValue(currencyId, out Dictionary<int, DbDrawerCountItemsCurrencies> countDetails);
            dlg.Details = countDetails;
            dlg.CurrencyDesc = currencyDesc;

            DialogResult res = dlg.ShowDialog(this);
            dlg.Dispose();

            if (res != DialogResult.OK)
                return;

            drawerCountDetails[currencyId] = dlg.Details;

            // The row handle is saved before focus moves, so the row that was edited is still
            // found afterwards.
            int editedRowHandle = this.vwCurrencies.FocusedRowHandle;
            this.vwCurrencies.GetDataRow(editedRowHandle)["AMOUNT"] = dlg.TotalAmount;
            // Setting focus to int.MinValue moves it off the edited row. Every later GetDataRow
            // call reads the row at the handle saved before the move.
            this.vwCurrencies.FocusedRowHandle = int.MinValue;

            // TOTAL is AMOUNT times CHANGE, rounded with the system round factor. Example: 120 ×
            // 1.25 gives 150. A non-decimal AMOUNT, such as DBNull, clears TOTAL.
            if (vwCurrencies.GetDataRow(editedRowHandle)["AMOUNT"] is decimal)
            {
                decimal tot = Convert.ToDecimal(vwCurrencies.GetDataRow(editedRowHandle)["AMOUNT"]) *
                    Convert.ToDecimal(vwCurrencies.GetDataRow(editedRowHandle)["CHANGE"]);
                vwCurrencies.GetDataRow(editedRowHandle)["TOTAL"] = Util.Round(tot, Admin.SystemParameters.RoundFactor);
            }
            else
            {
                vwCurrencies.GetDataRow(editedRowHandle)["TOTAL"] = DBNull.Value;
            }

            // The tab total is the sum of the TOTAL column over the currency view.
            currencyTotal = ComputeSum(this.vwCurrencies, "TOTAL");
            this.edTabTotal.Text = currencyTotal.ToString(amountNumbersFormat);

            this.edDrawerTotal.Text = DrawerTotal.ToString(amountNumbersFormat);
        }

        private void edTabTotal_EditValueChanged(object sender, EventArgs e)
        {
            // The note/coin split is recomputed only while the notes/coins tab is shown.
            if (this.tabControl.SelectedTabPage == tabNotesCoins)
            {
                this.UpdateSeparatedNoteAndCoins();
            }
        }

        /// <summary>
        /// Left and Right are swallowed, so the page tabs cannot be changed from the keyboard.
        /// </summary>
        private void tabPageSelect_KeyDown(object sender, KeyEventArgs e)
        {
            // Disable arrow key navigation
            if (e.KeyCode == Keys.Left || e.KeyCode == Keys.Right)
            {
                e.Handled = true;
                return;
            }
        }

        /// <summary>
        /// Maps the selected count tab to its list kind. Any tab not listed here counts as custom
        /// items.
        /// </summary>
        public ActiveList GetActiveList()
        {
            XtraTabPage memPage = this.tabControl.SelectedTabPage;

            if (memPage == tabNotesCoins)
                return ActiveList.NotesCoins;
            else if (memPage == tabCurrencies)
                return ActiveList.Currencies;
            else if (memPage == tabCreditCards)
                return ActiveList.CreditCards;
            else if (memPage == tabCheques)
                return ActiveList.Cheques;
            else if (memPage == tabVouchers)
                return ActiveList.Vouchers;
            else
                return ActiveList.CustomItems;
        }
        #endregion

        private void riSignedQuantityEdit_EditValueChanging(object sender, ChangingEventArgs e)
        {
            // Negative quantities are accepted only when PerformFinalCount is true.
            CheckIntValue(e, PerformFinalCount);
        }

        protected override void Dispose(bool disposing)
        {
            // Frees the form's components only on an explicit dispose, then lets the base class
            // finish.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
#pragma warning restore 1591
