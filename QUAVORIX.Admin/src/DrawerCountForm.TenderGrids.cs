/*
 * Builds the drawer-count tender tabs: it loads each tab's grid, keeps row, parent and tab totals
 * in step as detail cells are edited, and turns the grids into DbDrawerCountItem arrays. An edit
 * flows from DetailsView_CellValueChanged to the detail row's TOTAL, then to the parent row's
 * QUANTITY and TOTAL, then to ComputeSum over the parent view, and UpdatePageTotal stores that sum
 * in the total field of the selected tab. The Init methods reload a tab's grid and zero that same
 * total field, so resetting and editing share those fields. Database reads go through SelectTable
 * and SelectTableByName, which prefer Admin.LocalDB when both Admin.MS and Admin.LocalDB are set.
 * GetNoteAmounts picks denominations by climbing the shop's region hierarchy.
 */
using DevExpress.XtraCharts;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using FluentFTP;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using QUAVORIX.Admin.Components;
using QUAVORIX.Core.CommonLogic;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Core.Debug;
using QUAVORIX.DbHelper;
using QUAVORIX.SharedData.DbData;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;

namespace QUAVORIX.Admin
{
    public partial class DrawerCountForm : FormBase
    {
        /// <summary>
        /// Walks every master row and collects one item per counted line. Rows without
        /// ALLOWS_DETAILS give a single item from the master row itself. Rows with details are
        /// expanded if needed so their detail view exists, each detail row goes through
        /// ProcessDataRow, and then the earlier expansion state is put back. BeginUpdate stops the
        /// grid from repainting while rows are expanded and collapsed. For example, a credit card
        /// row with QUANTITY 3 and AMOUNT 20.00 gives NewQuantity 3 and NewValue 20.00.
        /// </summary>
        protected virtual DbDrawerCountItem[] ItemDetails(GridView masterView, DbDrawerCountItem.CountType itemType)
        {
            var items = new List<DbDrawerCountItem>();
            masterView.BeginUpdate();
            try
            {
                // The row count is read once, before the loop starts.
                for (int i = masterView.DataRowCount, j = 0; j < i; j++)
                {
                    var row = masterView.GetDataRow(j);
                    if (!Convert.ToBoolean(row["ALLOWS_DETAILS"]))
                    {
                        string column;
                        // Notes and coins rows are counted only by their TOTAL, and other tenders
                        // by QUANTITY. A DBNull in that column means the row was never counted, so
                        // it is skipped.
                        if (itemType == DbDrawerCountItem.CountType.NotesCoins)
                        {
                            column = "TOTAL";
                        }
                        else
                        {
                            column = "QUANTITY";
                        }
                        if (!(row[column] is DBNull))
                        {
                            var item = new DbDrawerCountItem()
                            {
                                Type = itemType,
                            };
                            switch (itemType)
                            {
                                case DbDrawerCountItem.CountType.CreditCards:
                                    item.CreditCardID = Convert.ToInt32(row["ID"]);
                                    break;
                                case DbDrawerCountItem.CountType.Vouchers:
                                    item.VoucherID = Convert.ToInt32(row["ID"]);
                                    break;
                                case DbDrawerCountItem.CountType.NotesCoins:
                                    item.CountID = Convert.ToInt32(row["ID"]);
                                    break;
                            }
                            if (itemType != DbDrawerCountItem.CountType.NotesCoins)
                            {
                                // A row that has a quantity but no decimal AMOUNT, such as DBNull,
                                // is dropped by continue rather than sent to Convert.ToDecimal.
                                if (!(row["AMOUNT"] is decimal))
                                {
                                    continue;
                                }
                                item.NewQuantity = Convert.ToInt32(row["QUANTITY"]);
                                item.NewValue = Convert.ToDecimal(row["AMOUNT"]);
                            }
                            else
                            {
                                // A notes and coins master row becomes one item of quantity 1 that
                                // carries the whole row total. A TOTAL of 85.50 gives NewQuantity
                                // 1 and NewValue 85.50.
                                item.NewQuantity = 1;
                                item.NewValue = Convert.ToDecimal(row["TOTAL"]);
                            }
                            // Only the non-cash branch can set a quantity of zero, so this check
                            // drops zero-quantity card and voucher rows.
                            if (item.NewQuantity != 0)
                            {
                                items.Add(item);
                            }
                        }
                    }
                    else
                    {
                        // The current expansion state is saved here so that it can be restored
                        // after the detail rows have been read.
                        var expanded = masterView.GetMasterRowExpandedEx(j, 0);
                        var relationIndex = masterView.GetRelationIndex(j, "MasterDetails");
                        if (!expanded)
                        {
                            // GetDetailView gives a view only for an expanded master row, so the
                            // row is opened first.
                            masterView.SetMasterRowExpandedEx(j, relationIndex, true);
                        }
                        if (masterView.GetDetailView(j, relationIndex) is GridView view)
                        {
                            for (int i2 = view.DataRowCount, j2 = 0; j2 < i2; j2++)
                            {
                                row = view.GetDataRow(j2);
                                var item = ProcessDataRow(row, itemType);
                                if (item != null)
                                {
                                    items.Add(item);
                                }
                            }
                            // The row goes back to the state saved earlier, so the user sees no
                            // change in the layout. This happens only when a detail GridView was
                            // obtained.
                            masterView.SetMasterRowExpandedEx(j, relationIndex, expanded);
                        }
                    }
                }
            }
            finally
            {
                // EndUpdate is in finally so that it always pairs with BeginUpdate, even when a
                // Convert call throws on a bad cell.
                masterView.EndUpdate();
            }
            return items.ToArray();
        }

        /// <summary>
        /// Turns one detail row into an item, or returns null when QUANTITY or AMOUNT is DBNull or
        /// the quantity is zero. Unlike master cash rows, detail rows of every type use QUANTITY
        /// and AMOUNT. For example, QUANTITY 2 and AMOUNT 10.00 give NewQuantity 2 and NewValue
        /// 10.00, while QUANTITY 0 gives null.
        /// </summary>
        protected virtual DbDrawerCountItem ProcessDataRow(DataRow row, DbDrawerCountItem.CountType itemType)
        {
            if (row["QUANTITY"] is DBNull || row["AMOUNT"] is DBNull)
            {
                return null;
            }
            var item = new DbDrawerCountItem()
            {
                Type = itemType,
            };
            // The row's ID goes into the item's ID field that matches the tender type.
            switch (itemType)
            {
                case DbDrawerCountItem.CountType.CreditCards:
                    item.CreditCardID = Convert.ToInt32(row["ID"]);
                    break;
                case DbDrawerCountItem.CountType.Vouchers:
                    item.VoucherID = Convert.ToInt32(row["ID"]);
                    break;
                case DbDrawerCountItem.CountType.NotesCoins:
                    item.CountID = Convert.ToInt32(row["ID"]);
                    break;
            }
            item.NewQuantity = Convert.ToInt32(row["QUANTITY"]);
            item.NewValue = Convert.ToDecimal(row["AMOUNT"]);
            if (item.NewQuantity == 0)
            {
                return null;
            }
            return item;
        }

        /// <summary>
        /// Toggles the expansion of the first selected row when a grid is clicked. It is static, so
        /// it can be wired to any GridView. Other senders, and clicks with no selected row, are
        /// ignored.
        /// </summary>
        protected static void GridView_Click(object sender, EventArgs e)
        {
            if (!(sender is GridView view))
            {
                return;
            }
            var rows = view.GetSelectedRows();
            if (rows.Length != 0)
            {
                var row = rows[0];
                if (view.GetMasterRowExpanded(row))
                {
                    view.CollapseMasterRow(row);
                }
                else
                {
                    view.ExpandMasterRow(row);
                }
            }
        }

        /// <summary>
        /// Stores a tab total in the field that matches the selected tab page. If no listed tab is
        /// selected, nothing is changed, so the value must be computed while its own tab is
        /// showing.
        /// </summary>
        protected void UpdatePageTotal(decimal value)
        {
            if (tabControl.SelectedTabPage == tabCurrencies)
            {
                currencyTotal = value;
            }
            else if (tabControl.SelectedTabPage == tabCreditCards)
            {
                creditCardsTotal = value;
            }
            else if (tabControl.SelectedTabPage == tabNotesCoins)
            {
                cashAmountTotal = value;
            }
            else if (tabControl.SelectedTabPage == tabCheques)
            {
                chequesTotal = value;
            }
            else if (tabControl.SelectedTabPage == tabVouchers)
            {
                vouchersTotal = value;
            }
        }

        /// <summary>
        /// Runs after a detail cell changes. It checks the edited row, recomputes that row's TOTAL,
        /// totals the detail view into the parent row, and then refreshes the tab total and the
        /// drawer total.
        /// </summary>
        protected void DetailsView_CellValueChanged(object sender, CellValueChangedEventArgs cellEvent)
        {
            if (!(sender is GridView detailsView) || !(detailsView.ParentView is ColumnView parentView))
            {
                return;
            }

            decimal total = 0.0M;
            bool rowDeleted = false;
            DataRow detailsRow = detailsView.GetDataRow(cellEvent.RowHandle);
            DataRow parentRow = parentView.GetDataRow(detailsView.SourceRowHandle);
            // Only real data rows have handles of zero or more. A negative handle, such as the new
            // item row, is never deleted here.
            if (cellEvent.RowHandle >= 0)
            {
                // A row with no integer quantity, or with a quantity of zero, counts as empty and
                // is removed at once.
                if (!(detailsRow["QUANTITY"] is int) || Convert.ToInt32(detailsRow["QUANTITY"]) == 0)
                {
                    // Delete empty rows.
                    detailsView.DeleteRow(cellEvent.RowHandle);
                    rowDeleted = true;
                }
                else if (!(detailsRow["AMOUNT"] is decimal) || Convert.ToDecimal(detailsRow["AMOUNT"]) == 0)
                {
                    // Delete empty rows.
                    detailsView.DeleteRow(cellEvent.RowHandle);
                    rowDeleted = true;
                }
            }
            if (!rowDeleted)
            {
                // A row with no description takes the parent's description, but only when the
                // DESCRIPTION column exists and the user cannot edit it.
                if (!(detailsRow["DESCRIPTION"] is string) && detailsView.Columns["DESCRIPTION"] != null && !detailsView.Columns["DESCRIPTION"].OptionsColumn.AllowEdit)
                {
                    detailsRow["DESCRIPTION"] = parentRow["DESCRIPTION"];
                }
                // A row that is still incomplete leaves all totals alone until both its quantity
                // and its amount are set.
                if (!(detailsRow["QUANTITY"] is int) || !(detailsRow["AMOUNT"] is decimal))
                {
                    return;
                }
                // The row total is quantity times unit amount. For example, 3 × 20.00 gives 60.00.
                total = Convert.ToInt32(detailsRow["QUANTITY"]) * Convert.ToDecimal(detailsRow["AMOUNT"]);
                detailsRow["TOTAL"] = total;
            }
            int count = 0;
            decimal innerTotal = 0.0M;
            // Suspend ordering.
            detailsView.BeginSort();
            try
            {
                for (int i = detailsView.DataRowCount, j = 0; j < i; j++)
                {
                    object val = detailsView.GetRowCellValue(j, detailsView.Columns["TOTAL"]);
                    if (val is decimal)
                    {
                        innerTotal += (decimal)val;
                    }
                    val = detailsView.GetRowCellValue(j, detailsView.Columns["QUANTITY"]);
                    if (val is int)
                    {
                        count += (int)val;
                    }
                }
            }
            finally
            {
                detailsView.EndSort();
            }

            // New rows
            if (cellEvent.RowHandle < 0 && cellEvent.RowHandle != GridControl.InvalidRowHandle)
            {
                innerTotal += total;
                count += Convert.ToInt32(detailsRow["QUANTITY"]);
            }

            // A zero count sets the parent QUANTITY to DBNull, so ItemDetails treats the parent as
            // uncounted and skips it.
            if (count != 0.0M)
            {
                parentRow["QUANTITY"] = count;
            }
            else
            {
                parentRow["QUANTITY"] = DBNull.Value;
            }
            if (innerTotal != 0.0M)
            {
                parentRow["TOTAL"] = innerTotal;
            }
            else
            {
                parentRow["TOTAL"] = DBNull.Value;
            }
            // The tab total is summed again over all parent rows rather than adjusted by the
            // change, so earlier edits cannot drift. It is stored before DrawerTotal is read
            // below.
            decimal value = ComputeSum(parentView, "TOTAL");
            UpdatePageTotal(value);

            edTabTotal.Text = value.ToString(amountNumbersFormat);
            edDrawerTotal.Text = DrawerTotal.ToString(amountNumbersFormat);
        }

        /// <summary>
        /// Adds up the decimal cells of one column across the view's data rows. DBNull and other
        /// non-decimal cells are skipped, and a missing column gives 0. For example, 10.00, DBNull
        /// and 5.50 give 15.50.
        /// </summary>
        protected static decimal ComputeSum(ColumnView currentView, string columnName)
        {
            decimal sum = 0.00M;

            // Get the column to compute data about. 
            GridColumn column = currentView.Columns[columnName];

            if (column == null)
                return sum;

            // Suspend ordering.
            currentView.BeginSort();
            try
            {
                // Iterate throw the rows and obtain required information.
                for (int i = currentView.DataRowCount, iRow = 0; iRow < i; iRow++)
                {
                    // Get the cell value for the given column. 
                    object val = currentView.GetRowCellValue(iRow, column);

                    // if the value is of type decimal, aggregate it. 
                    if (val is decimal)
                        sum += (decimal)val;
                }
            }
            finally
            {
                // Restore ordering.
                currentView.EndSort();
            }
            return sum;
        }

        /// <summary>
        /// Opens a new shift after checking the AllowOpenNewShift permission. The dialog gets the
        /// open shifts, the last 24-hour closing and a copy of loggedOperators. The copy is made
        /// under the same lock as the dictionary, so the dialog never reads it while it changes.
        /// When the shop makes an initial count mandatory, the count panels open for the new shift
        /// with Cancel disabled. Otherwise OnShown(null) runs again. The dialog is disposed on both
        /// paths.
        /// </summary>
        protected void btnOpenShift_Click(object sender, EventArgs e)
        {
            if (Admin.GetPermission("admin_permissions", "AllowOpenNewShift") == Permissions.Denied)
            {
                QUAVORIXMessageBox.Show(Trl.T("Opening a new shift is not allowed"));
                return;
            }
            OpenShiftForm form = new OpenShiftForm();
            // FindLoggedOperators is called before the dictionary is copied.
            FindLoggedOperators();
            lock (loggedOperators)
            {
                form.LoggedOperators = loggedOperators.ToDictionary(entry => entry.Key, entry => entry.Value);
            }
            form.OpenShifts = openShifts.ToArray();
            form.Last24HourClosing = last24HourClosing;
            if (form.ShowDialog() == DialogResult.OK)
            {
                if (GetShopFlag("initial_drawer_count_mandatory", false))
                {
                    string opDescr = "";
                    string tillDescr = "";
                    DbShift shift = form.NewShift;
                    // An operator or till ID of 0 leaves its label empty. Otherwise the label is
                    // "code description".
                    if (shift.OperatorID != 0)
                    {
                        DbOperator op = Admin.LocalDB.SelectObject<DbOperator>(shift.OperatorID);
                        opDescr = string.Format("{0} {1}", op.Code, op.Description);
                    }
                    if (shift.TillID != 0)
                    {
                        DbTill till = Admin.LocalDB.SelectObject<DbTill>(shift.TillID);
                        tillDescr = string.Format("{0} {1}", till.Code, till.Description);
                    }
                    btnCancel.Enabled = false; // force drawer count.
                    InitCountPanels(shift, opDescr, tillDescr);
                }
                else
                {
                    OnShown(null);
                }
            }
            form.Dispose();
        }

        /// <summary>
        /// Stops the form from closing while an initial count for a current shift is under way and
        /// the shop makes it mandatory. This matches the disabled Cancel button. Only when closing
        /// goes ahead is the refresh timer stopped.
        /// </summary>
        protected void DrawerCountForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (currentShift != null && currentType == DrawerCountType.Initial && GetShopFlag("initial_drawer_count_mandatory", false))
            {
                QUAVORIXMessageBox.Show(this, Trl.T("It's not possible to close the form because a mandatory drawer count is in progress"), Trl.T("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                e.Cancel = true;
            }
            else
            {
                tmRefresh.Stop();
            }
        }

        /// <summary>
        /// Clears and reloads the grid of the selected tab. A null sender skips the confirmation,
        /// so code can call this directly. If no known tab is selected, it returns before the total
        /// fields are rewritten. Otherwise the drawer total is shown again and the tab total is set
        /// to zero.
        /// </summary>
        protected void btnResetPage_Click(object sender, EventArgs e)
        {
            if (sender == null || QUAVORIXMessageBox.Show(Trl.T("This will clear current tab: continue?"), Trl.T("Warning"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
            {
                if (tabControl.SelectedTabPage == tabNotesCoins)
                {
                    InitNotes();
                }
                else if (tabControl.SelectedTabPage == tabCurrencies)
                {
                    InitCurrencies();
                }
                else if (tabControl.SelectedTabPage == tabCreditCards)
                {
                    InitCreditCards();
                }
                else if (tabControl.SelectedTabPage == tabVouchers)
                {
                    InitVouchers();
                }
                else if (tabControl.SelectedTabPage == tabCheques)
                {
                    InitCheques();
                }
                else
                {
                    return;
                }
                edDrawerTotal.Text = DrawerTotal.ToString(amountNumbersFormat);
                edTabTotal.Text = 0.0M.ToString(amountNumbersFormat);
            }
        }

        protected DbDataTable SelectTableByName(string localTableName)
        {
            return SelectTableByName(localTableName, null);
        }

        /// <summary>
        /// With both Admin.MS and Admin.LocalDB set, the local table is read by name and
        /// remoteQuery is ignored. Otherwise the central database runs remoteQuery, or "SELECT *
        /// FROM" the table name when remoteQuery is null or empty. For example, cheques are read
        /// centrally from payments with payment_type 5.
        /// </summary>
        protected DbDataTable SelectTableByName(string localTableName, string remoteQuery)
        {
            if (Admin.MS != null && Admin.LocalDB != null)
            {
                return Admin.LocalDB.SelectTableByName(localTableName);
            }
            return Globals.SelectTable(String.IsNullOrEmpty(remoteQuery) ? string.Format("SELECT * FROM {0}", localTableName) : remoteQuery);
        }

	    /// <summary>
	    /// Returns the "id" column of the first row from the central database, or 0 when there is
	    /// no table or no row. Callers select COALESCE(..., 0) AS id, so 0 means either no row or a
	    /// null link.
	    /// </summary>
	    public static int GetCentralDBIdScalar(string query)
	    {
		    DbDataTable table = Globals.SelectTable(query);
		    return (table == null || table.RecordCount == 0) ? 0 : SafeConvert.ToInt32(table.GetRecord(0)["id"]);
	    }
		
		/// <summary>
		/// Works like GetCentralDBIdScalar but against Admin.LocalDB, and returns 0 when there is
		/// no local database.
		/// </summary>
		public static int GetLocalDBIdScalar(string query)
		{
			if (Admin.LocalDB != null)
			{
				DbDataTable table = Admin.LocalDB.SelectTable(query);
				return (table == null || table.RecordCount == 0) ? 0 : SafeConvert.ToInt32(table.GetRecord(0)["id"]);
			}
			return 0;
		}

        /// <summary>
        /// Uses the same routing rule as SelectTableByName: the local database when Admin.MS and
        /// Admin.LocalDB are both set, otherwise the central one.
        /// </summary>
        protected static DbDataTable SelectTable(string query)
        {
            if (Admin.MS != null && Admin.LocalDB != null)
            {
                return Admin.LocalDB.SelectTable(query);
            }
            return Globals.SelectTable(query);
        }

        /// <summary>
        /// Reads a boolean field from the admin shop record. It returns defaultValue when there is
        /// no shop or the field is absent.
        /// </summary>
        protected bool GetShopFlag(string fieldName, bool defaultValue)
        {
            if (Admin.AdminShop != null && Admin.AdminShop.FieldPresent(fieldName))
            {
                return Convert.ToBoolean(Admin.AdminShop[fieldName]);
            }
            return defaultValue;
        }

        /// <summary>
        /// Reloads the vouchers grid when its page is visible and bound to a DataTable. Each
        /// voucher's DESCRIPTION is replaced by its translated text: the current language first,
        /// then the main language, then the base description. Rows are matched by ID, and the inner
        /// loop stops at the first match. The grid then gets partial details and the voucher total
        /// goes back to zero.
        /// </summary>
        protected virtual void InitVouchers()
        {
            if (!tabVouchers.PageVisible) return;
            DataTable grid = grdVouchers.DataSource as DataTable;
            if (grid != null)
            {
                var tableTranslated = SelectTable(new SqlParser("SELECT v.id, COALESCE(lolv.description, lslv.description, v.description) description FROM vouchers v LEFT JOIN lan_vouchers lolv ON (lolv.field_name = 'DESCRIPTION' AND lolv.language_id = !!CurrentLanguageID AND lolv.parent_id = v.id) LEFT JOIN lan_vouchers lslv ON (lslv.field_name = 'DESCRIPTION' AND lslv.language_id = !!MainLanguageID AND lslv.parent_id = v.id) WHERE is_valid = 1").ToString());
                DbDataTable table = SelectTable("SELECT * FROM vouchers WHERE is_valid = 1 ");

                foreach (DbDataRecord tableRow in table)
                    foreach (DbDataRecord tableTranslatedRow in tableTranslated)
                        if ((int)tableRow["ID"] == (int)tableTranslatedRow["ID"])
                        {
                            tableRow["DESCRIPTION"] = tableTranslatedRow["DESCRIPTION"];
                            break;
                        }
                LoadGridData(grid, table, usedVouchers, GridDetailsType.Partial, "VOUCHER_VALUE");
                vouchersTotal = 0.0M;
            }
        }

        /// <summary>
        /// Sets up the cash tab from the shop's DRAWER_CASH_MODE, using NOTES when there is no
        /// shop. TOTAL mode shows only a single amount panel and does not save denomination detail.
        /// NOTES_PLUS_TOTAL shows the grid and the mode toggle button. Any other mode shows only
        /// the grid. Unlike the other Init methods, this one does not check whether its page is
        /// visible, and it always zeroes the cash totals.
        /// </summary>
        protected void InitNotes()
        {
            if (Admin.AdminShop != null)
            {
                cashCountMode = (DbShop.DrawerCashCountModes)SafeConvert.ToInt32(Admin.AdminShop["DRAWER_CASH_MODE"]);
            }
            else
            {
                cashCountMode = DbShop.DrawerCashCountModes.NOTES;
            }
            switch (cashCountMode)
            {
                case DbShop.DrawerCashCountModes.TOTAL:
                    grdNotesCoins.Visible = false;
                    pnlCashTotalAmt.Visible = true;
                    btnCashCountMode.Visible = false;
                    saveNotesCoinsDetail = false;
                    break;
                
                case DbShop.DrawerCashCountModes.NOTES_PLUS_TOTAL:
                    grdNotesCoins.Visible = true;
                    pnlCashTotalAmt.Visible = false;
                    btnCashCountMode.Visible = tabNotesCoins.Visible;
                    btnCashCountMode.BringToFront();
                    saveNotesCoinsDetail = true;
                    break;

                default:
                    grdNotesCoins.Visible = true;
                    pnlCashTotalAmt.Visible = false;
                    btnCashCountMode.Visible = false;                
                    saveNotesCoinsDetail = true;
                    break;
            }

            DataTable grid = grdNotesCoins.DataSource as DataTable;
            if (grid != null)
            {
                // The rows are rebuilt from the denominations in the order GetNoteAmounts returns
                // them: the largest amount first, then by is_coin. If any row is a coin, the
                // layout grows to show the coin and note subtotals.
                grid.Rows.Clear();
                DbDataTable noteAmounts = GetNoteAmounts(Admin.AdminShop == null ? 0 : Admin.AdminShop.ID);

                bool useCoins = false;
                foreach (DbDataRecord noteAmount in noteAmounts)
                {
                    DataRow row = grid.NewRow();
                    row["value"] = noteAmount["amount"];
                    row["note_id"] = noteAmount.ID;
                    row["is_coin"] = noteAmount["is_coin"];
                    if (SafeConvert.ToBoolean(noteAmount["is_coin"]))
                    {
                        useCoins = true;
                    }
                    grid.Rows.Add(row);
                }
                StretchFormForCoins(useCoins);
            }
            edTotCashAmt.DbValue = 0;
            cashAmountTotal = 0.0M;
        }
        // centrale server/Admin
		public static DbDataTable GetNoteAmounts(int ShopId)
		{
			DbDataTable noteAmounts = null;
			int locationId, regionId; 
			int parentRegionCount = 0;
		    if (!Globals.Offline)
		    {
            if (Admin.SystemParameters.MultiCountry && ShopId > 0)
			{
				// Valuta specifica
				if ((locationId = GetCentralDBIdScalar(string.Format("SELECT COALESCE(location_id, 0) id FROM shops WHERE id={0}", ShopId))) > 0)
				{
					if ((regionId = GetCentralDBIdScalar(string.Format("SELECT COALESCE(region_id, 0) id FROM locations WHERE id={0}", locationId))) > 0)
					{						
							noteAmounts = SelectTable(string.Format("SELECT * FROM note_amounts WHERE region_id={0} ORDER BY amount DESC, is_coin", regionId));
					}
					// The climb stops when rows are found, when the owner region is 0 (the top),
					// or after 20 parent steps. The step limit keeps the loop bounded even if the
					// region links form a loop.
					while ((noteAmounts == null || noteAmounts.RecordCount == 0) && regionId > 0 && parentRegionCount++ < 20)
					{					
						if ((regionId = GetCentralDBIdScalar(string.Format("SELECT COALESCE(owner_region_id, 0) id FROM regions WHERE id={0}", regionId))) > 0)
						{
							noteAmounts = SelectTable(string.Format("SELECT * FROM note_amounts WHERE region_id={0} ORDER BY amount DESC, is_coin", regionId));
						}
					}					
				}
		        if (noteAmounts == null || noteAmounts.RecordCount == 0)
		        {
		            // Valuta generica
		            noteAmounts = SelectTable("SELECT * FROM note_amounts WHERE region_id is null ORDER BY amount DESC, is_coin");
		        }
			}
			else
			{
				noteAmounts = SelectTable("SELECT * FROM note_amounts WHERE region_id is null ORDER BY amount DESC, is_coin");
			}
		    }
			else
			{
				// Versione backoffice
				if (Admin.SystemParameters.MultiCountry && ShopId > 0)
				{
					// Valuta specifica
					if ((locationId = GetLocalDBIdScalar(string.Format("SELECT COALESCE(location_id, 0) id FROM shops WHERE id={0}", ShopId))) > 0)
					{
						if ((regionId = GetLocalDBIdScalar(string.Format("SELECT COALESCE(region_id, 0) id FROM locations WHERE id={0}", locationId))) > 0)
						{
							noteAmounts = Admin.LocalDB.SelectTable(string.Format("SELECT * FROM note_amounts WHERE region_id={0} ORDER BY amount DESC, is_coin", regionId));
						}
						while ((noteAmounts == null || noteAmounts.RecordCount == 0) && regionId > 0 && parentRegionCount++ < 20)
						{						
							if ((regionId = GetLocalDBIdScalar(string.Format("SELECT COALESCE(owner_region_id, 0) id FROM regions WHERE id={0}", regionId))) > 0)
							{
								noteAmounts = Admin.LocalDB.SelectTable(string.Format("SELECT * FROM note_amounts WHERE region_id={0} ORDER BY amount DESC, is_coin", regionId));
							}
						};
					}
					if (noteAmounts == null || noteAmounts.RecordCount == 0)
					{
						// Valuta generica
						noteAmounts = Admin.LocalDB.SelectTable("SELECT * FROM note_amounts WHERE region_id is null ORDER BY amount DESC, is_coin");
					}
				}
				else
				{
					noteAmounts = Admin.LocalDB.SelectTable("SELECT * FROM note_amounts WHERE region_id is null ORDER BY amount DESC, is_coin");
				}
			}
			return noteAmounts;
		}

      

        /// <summary>
        /// Switches between two layouts, tracked in FormCoinsStatus. Adapted makes the tab control
        /// 50 pixels shorter and places the coin and note subtotal fields and labels 40 pixels
        /// above the tab and drawer totals, at the same widths. Going back adds the 50 pixels again
        /// and hides those fields. The status check changes the height only once per switch. If the
        /// status is not Adapted and there are no coins, nothing changes.
        /// </summary>
        private void StretchFormForCoins(bool useCoins)
        {
            if (useCoins && FormCoinsStatus == FormCoinsStatusTypes.Adapted) { return; }
            if (!useCoins && FormCoinsStatus == FormCoinsStatusTypes.Adapted)
            {
                FormCoinsStatus = FormCoinsStatusTypes.NoCoins;
                tabControl.Height += 50;
                edOnlyCoins.Visible = false;
                edOnlyNotes.Visible = false;
                lbTotalCoins.Visible = false;            
                lbTotalNotes.Visible = false;
            }
            else if (useCoins && FormCoinsStatus != FormCoinsStatusTypes.Adapted)
            {
                FormCoinsStatus = FormCoinsStatusTypes.Adapted;
                tabControl.Height -= 50;
                //Position show field 
                edOnlyCoins.Location = new Point(edTabTotal.Location.X, edTabTotal.Location.Y - 40);
                edOnlyCoins.Width = edTabTotal.Width;
                edOnlyCoins.Visible = true;

                edOnlyNotes.Location = new Point(edDrawerTotal.Location.X, edDrawerTotal.Location.Y - 40);
                edOnlyNotes.Width = edDrawerTotal.Width;
                edOnlyNotes.Visible = true;
                lbTotalCoins.Location = new Point(lblTabTotal.Location.X, lblTabTotal.Location.Y - 40);
                lbTotalCoins.Width = lblTabTotal.Width;
                lbTotalCoins.Visible = true;
                lbTotalNotes.Location = new Point(lblDrawerTotal.Location.X, lblDrawerTotal.Location.Y - 40);
                lbTotalNotes.Width = lblDrawerTotal.Width;
                lbTotalNotes.Visible = true;
            }
        }

        /// <summary>
        /// Reloads the currencies grid when its page is visible and bound. hasCurrenciesDefined
        /// records whether the query returned any currency.
        /// </summary>
        protected void InitCurrencies()
        {
            if (!tabCurrencies.PageVisible) return;
            DataTable grid = grdCurrencies.DataSource as DataTable;
            if (grid != null)
            {
                DbDataTable table = SelectTable(GetCurrencySql());
                LoadGridCurrenciesData(grid, table, usedCoins, GridDetailsType.Partial, "CODE");
                currencyTotal = 0.0M;
				hasCurrenciesDefined = table.RecordCount > 0;
            }
        }

	    /// <summary>
	    /// Builds the currency query. With a shop and a local database, a visibility filter is
	    /// taken from SHOP_VISIBILITY_FILTER when offline, or from VisibilityAnalyser when online.
	    /// That filter is also registered as the ShopSafesFilter macro. Without a shop or a local
	    /// database, SqlParser expands its macros for read-only status and visibility.
	    /// </summary>
	    protected string GetCurrencySql()
        {
            string currencySql;
            if (Admin.AdminShop != null && Admin.LocalDB != null)
            {
                string shopSafesFilter = "";
                if (Admin.LocalDB != null && Globals.Offline)
                {
                    var shopVisibility = Admin.LocalDB.SelectTable("select * from SHOP_VISIBILITY_FILTER");
                    if (shopVisibility.RecordCount > 0)
                    {
                        shopSafesFilter = SafeConvert.ToString(shopVisibility.GetRecord(0)["CHILDFILTER"]);
                    }
                }
                else
                {
                    string noUsed, other;
                    VisibilityAnalyser.PrepareVisibilityMacrosFromShopId(Admin.AdminShop.ID.ToString(), out noUsed, out shopSafesFilter, out other);
                }
                SqlParser.AddMacro("ShopSafesFilter", shopSafesFilter);
                currencySql = "SELECT DISTINCT c.*, r.visibility_criteria_id  FROM currencies c JOIN currency_rates r on c.id=r.currency_id ";
                if (shopSafesFilter.Length > 0)
                {
                    // string.Format replaces each {0} in the filter with the alias prefix "r.", so
                    // the filter applies to currency_rates. "WHERE 1=1" lets the filter text be
                    // appended as it is.
                    currencySql += "WHERE 1=1 " + string.Format(shopSafesFilter, "r.");
                }
                currencySql += " ORDER BY code";
            }
            else
            {
                currencySql = new SqlParser("SELECT c.*, !!ReadOnlyCurrency FROM currencies c !!CurrencyVisibilityFilter ORDER BY code").ToString();
            }
            return currencySql;
        }

        /// <summary>
        /// Reloads the cheques grid when its page is visible and bound. The shop flag
        /// drawer_cheques_details turns on the translated descriptions and complete details.
        /// Without the flag, descriptions stay untranslated and details are partial.
        /// </summary>
        protected void InitCheques()
        {
            if (!tabCheques.PageVisible) return;
            DataTable grid = grdCheques.DataSource as DataTable;
            if (grid != null)
            {
                bool detailCheques = GetShopFlag("drawer_cheques_details", false);
                DbDataTable table = SelectTableByName("cheques", "SELECT * FROM payments cheques WHERE payment_type = 5 ORDER BY code");
                if (detailCheques)
                {
                    var tableTranslated = SelectTable(new SqlParser("SELECT c.id, COALESCE(lolpay.description, lslpay.description, c.description) description FROM cheques c LEFT JOIN lan_payments lolpay ON (lolpay.field_name = 'DESCRIPTION' AND lolpay.language_id = !!CurrentLanguageID AND lolpay.parent_id = c.id) LEFT JOIN lan_payments lslpay ON (lslpay.field_name = 'DESCRIPTION' AND lslpay.language_id = !!MainLanguageID AND lslpay.parent_id = c.id) WHERE 1 = 1").ToString());
                    foreach (DbDataRecord tableRow in table)
                        foreach (DbDataRecord tableTranslatedRow in tableTranslated)
                            if ((int)tableRow["ID"] == (int)tableTranslatedRow["ID"])
                            {
                                tableRow["DESCRIPTION"] = tableTranslatedRow["DESCRIPTION"];
                                break;
                            }
                }
                LoadGridData(grid, table, usedCheques, detailCheques ? GridDetailsType.Complete : GridDetailsType.Partial, "");
                chequesTotal = 0.0M;
            }
        }

        /// <summary>
        /// Reloads the credit cards grid with complete details and zeroes the card total. This
        /// happens only when the page is visible and the grid is bound to a DataTable.
        /// </summary>
        protected void InitCreditCards()
        {
            if (!tabCreditCards.PageVisible) return;
            DataTable grid = grdCreditCards.DataSource as DataTable;
            if (grid != null)
            {
                DbDataTable table = SelectTableByName("credit_cards");
                LoadGridData(grid, table, usedCreditCards, GridDetailsType.Complete, "");
                creditCardsTotal = 0.0M;
            }
        }
    }
}
