/*
 * Loads and reacts to the transaction editing form. When a record is assigned,
 * dbController_AssignUnboundedControls looks up the rows linked to the transaction ID: cards,
 * subsidies, fiscal data, tables, links and split number. It copies them into controls that are
 * not bound to the main table, then sets the invoice controls, the currency, the service total and
 * the tree list. The search handlers put totals in the status bar and remove flag columns from the
 * search grid, recording which ones they found; the row-style handler colors rows only after those
 * flags are set. The invoice print button finds print job data in the print-job grid, from the
 * receipt printer or through a queued till request, and starts a polling timer that BeforeLeaveRow
 * disposes.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraTreeList;
using QUAVORIX.Admin.Components;
using QUAVORIX.Admin.Server;
using QUAVORIX.Compression;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.DbHelper;
using QUAVORIX.Messaging;
using QUAVORIX.Serialization;
using QUAVORIX.SharedData.DbData;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;
using QUAVORIX.Utilities.DbSerializable;

namespace QUAVORIX.Admin
{
    public partial class TransactionsForm : FormBase
    {
        /// <summary>
        /// Runs each time a transaction record is assigned to the form. It queries every related
        /// table separately by the record's ID, fills the tabs and labels from the results and
        /// recomputes derived values. It ends by refreshing the tree list, so the other steps do
        /// not depend on the tree's state.
        /// </summary>
        private void dbController_AssignUnboundedControls(DbDataTable table)
        {
            // Only grids are affected: editing and the new-item row are turned off for every grid
            // reached through tab pages, panels and group controls inside the tab control.
            EnableControls(tabControl, false);

            edDateTo.DbValue = null;
            edTotalAmountTo.DbValue = null;

            cbCustomer.EditText = table["CARD_NUM"].ToString();

            // The customer tab is cleared before copying because SelectRecord can return null, as
            // the null check below shows. The same card record also fills the delete-balances
            // group.
            dbController.ClearUnboundedControls(tabCustomer);
            var transCards = Globals.SelectRecord(
                "SELECT * " +
                "FROM trans_cards " +
                "WHERE transaction_id = " + table["ID"]);
            dbController.CopyToUnboundedControls(tabCustomer, transCards);
            dbController.CopyToUnboundedControls(gbDeleteBalances, transCards);

            if (transCards != null)
            {
                // The transaction's own cost center takes priority, and the customer's cost center
                // is used only when the first is zero. For example, 0 and 12 give 12, and 5 and 12
                // give 5. When both are zero, cbCostCenter keeps its earlier value.
                var costCenterId = SafeConvert.ToInt32(transCards[DbFields.TRANS_CARDS_COST_CENTER_ID]);
                var customerCostCenterId = SafeConvert.ToInt32(transCards[DbFields.TRANS_CARDS_CUST_COST_CENTER_ID]);
                if (costCenterId != 0)
                {
                    cbCostCenter.DbValue = costCenterId;
                }
                else if (customerCostCenterId != 0)
                {
                    cbCostCenter.DbValue = customerCostCenterId;
                }
            }

            var transSubsidies = Globals.SelectRecord(
                "SELECT * " +
                "FROM trans_subsidies " +
                "WHERE transaction_id = " + table["ID"]);
            // Subsidy fields go into the customer tab after the card fields, with no clear in
            // between.
            dbController.CopyToUnboundedControls(tabCustomer, transSubsidies);

            var transFiscalData = Globals.SelectRecord(
                "SELECT * " +
                "FROM trans_fiscal_data " +
                "WHERE transaction_id = " + table["ID"]);
            if (transFiscalData != null)
            {
                string name;
                // With a fiscal code, the person's name and surname are shown. Without one, the
                // legal denomination is used and the VAT number takes the code's place on the
                // first line.
                string vatNum = SafeConvert.ToString(transFiscalData[DbFields.TRANS_FISCAL_DATA_FISCAL_CODE]);
                if(String.IsNullOrEmpty(vatNum))
                {
                    name = SafeConvert.ToString(transFiscalData[DbFields.TRANS_FISCAL_DATA_LEGAL_DENOMINATION]);
                    vatNum = SafeConvert.ToString(transFiscalData[DbFields.TRANS_FISCAL_DATA_FISCAL_VAT_NUMBER]);
                }
                else
                { 
                    name = SafeConvert.ToString(transFiscalData[DbFields.TRANS_FISCAL_DATA_NAME]) + " " + SafeConvert.ToString(transFiscalData[DbFields.TRANS_FISCAL_DATA_SURNAME]);
                }
                
                // Index {0} is the newline, so the label shows code, name, street, city and
                // country on five lines, each followed by a line break. For example, code ABC and
                // name "X Y" begin the text as "ABC", newline, "X Y", newline.
                lblFiscalData.Text = String.Format("{1}{0}{2}{0}{3}{0}{4}{0}{5}{0}",
                    Environment.NewLine,
                    vatNum,
                    name,
                    SafeConvert.ToString(transFiscalData[DbFields.TRANS_FISCAL_DATA_TAXRES_STREET]),
                    SafeConvert.ToString(transFiscalData[DbFields.TRANS_FISCAL_DATA_TAXRES_CITY]),
                    SafeConvert.ToString(transFiscalData[DbFields.TRANS_FISCAL_DATA_TAXRES_COUNTRY]));
            }
            else
            {
                // Emptied so that the fiscal text of a previously shown transaction does not
                // remain.
                lblFiscalData.Text = String.Empty;
            }

            // Joins the transaction, its table row and the hall whose code equals the table's hall
            // number. This adds the hall id and the table operator to the trans_tables columns.
            // When no hall matches, no row comes back.
            var transTables = Globals.SelectRecord(
                    "SELECT h.id hall_id, tt.*, t.table_operator_id " +
                    "FROM transactions t, trans_tables tt, restaurant_halls h " +
                    "WHERE t." + DbFields.TRANSACTIONS_ID + "=tt." + DbFields.TRANS_TABLES_TRANSACTION_ID + 
                    " AND h.code = tt.hall_num " +
                    "AND transaction_id = " + table["ID"]);
            dbController.CopyToUnboundedControls(tabTables, transTables);

            // Cleared before GetReversalDetails, which returns early for deleted transactions or a
            // read-only form and then leaves this tab empty.
            dbController.ClearUnboundedControls(tabStornoDetails);
            GetReversalDetails(table);

            //CP-16658
            if (edSplitNum.Visible)
            {
                // Only read while the field is visible. The Load handler hides it when the table
                // structure has no SPLIT_NUM, and FieldPresent guards again against a record
                // without that column.
                var transactionsTables = Globals.SelectRecord(
                    "SELECT * FROM " + DbTableNames.Transactions + " WHERE " + DbFields.TRANSACTIONS_ID + " = " + table["ID"]);
                if (transactionsTables.FieldPresent("SPLIT_NUM"))
                {
                    edSplitNum.DbValue = transactionsTables["SPLIT_NUM"];
                }
            }

            // The shop's country decides here, on every record, so this overrides what the Load
            // handler set from the system country. For France the invoice editor and the print
            // indicator are disabled; otherwise both are enabled.
            if (PricelevelsForm.GetCountryByShopID((SafeConvert.ToInt32(table["shop_id"]))) == DbSystemParameters.CountryCodes.FR)
            {
                edInvoice.Enabled = false;
                pbPrintAvailable.Enabled = false;
            }
            else
            {
                edInvoice.Enabled = true;
                pbPrintAvailable.Enabled = true;
            }
            GetPrintAvailable();

            if (Admin.MultiCountry)
            {
                // In multi-country mode, a DBNull record currency falls back to the system
                // currency for the label.
                if (frCurrency.DbValue == DBNull.Value)
                {
                    lblCurrency.Text = Admin.SystemParameters.SystemCurrency;
                }
                else
                {
                    lblCurrency.Text = frCurrency.DbValue.ToString();
                }
            }

            // Adds the service column over the rows currently in the articles view. For example,
            // rows of 1.50 and 2.00 give 3.50, and an empty view gives 0.
            decimal serviceAmount = 0;
            for (int i = 0; i < vwArticles.RowCount; i++)
            {
                var row = vwArticles.GetDataRow(i);
                serviceAmount += SafeConvert.ToDecimal(row[DbFields.TRANS_ARTICLES_SERVICE]);
            }
            edService.DbValue = serviceAmount;

            UpdateTreeList();
        }

        /// <summary>
        /// Recurses only into tab pages, panel controls and group controls. It changes only grids,
        /// which become editable with a new-item row at the bottom or read-only with none; other
        /// editors are left as they are.
        /// </summary>
        private static void EnableControls(Control owner, bool enabled)
        {
            foreach (Control ctrl in owner.Controls)
            {
                var dbGrid = ctrl as DbGrid;
                if (dbGrid != null)
                {
                    dbGrid.MainView.OptionsBehavior.Editable = enabled;
                    dbGrid.MainView.OptionsView.NewItemRowPosition = enabled
                        ? DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom
                        : DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.None;
                }
                if (ctrl is DevExpress.XtraTab.XtraTabPage)
                {
                    EnableControls(ctrl, enabled);
                }
                if (ctrl is DevExpress.XtraEditors.PanelControl)
                {
                    EnableControls(ctrl, enabled);
                }
                if (ctrl is GroupControl)
                {
                    EnableControls(ctrl, enabled);
                }
            }
        }

        /// <summary>
        /// The date editor is created once and cached in dateEditor. It is added to the repository
        /// of the grid passed on the first call and named after that call's column; later calls
        /// reuse it. Columns are looked up by the upper-cased name.
        /// </summary>
        private void SetDateColumn(DevExpress.XtraGrid.GridControl grid, string columnName)
        {
            if (dateEditor == null)
            {
                dateEditor = new GridDateTimeEditor();
                dateEditor.Name = columnName;
                grid.RepositoryItems.Add(dateEditor);
            }
            ((DevExpress.XtraGrid.Views.Grid.GridView)grid.MainView).Columns[columnName.ToUpper()].ColumnEdit = dateEditor;
        }

        /// <summary>
        /// Built once and cached like the date editor. Value 1 shows Reversal, 2 shows Generic and
        /// null shows the translated None; the image index -1 means no image.
        /// </summary>
        private void SetLinkTypeColumn(DevExpress.XtraGrid.GridControl grid, string columnName)
        {
            if (linkTypeEditor == null)
            {
                linkTypeEditor = new GridComboBox(null);
                linkTypeEditor.NullDescription = Trl.T("None");
                linkTypeEditor.Items.Add(new ImageComboBoxItem(Trl.T("Reversal"), 1, -1));
                linkTypeEditor.Items.Add(new ImageComboBoxItem(Trl.T("Generic"), 2, -1));
                linkTypeEditor.Name = columnName;
                grid.RepositoryItems.Add(linkTypeEditor);
            }
            ((DevExpress.XtraGrid.Views.Grid.GridView)grid.MainView).Columns[columnName.ToUpper()].ColumnEdit = linkTypeEditor;
        }

        /// <summary>
        /// Uses the transaction_links row where this transaction is the child. If one exists, the
        /// parent's date and till are shown with a message that depends on the link type. Otherwise
        /// it lists child transactions whose parent date and till equal this record's. When there
        /// are none, it shows whether a reversal request from the admin is already queued for the
        /// till.
        /// </summary>
        private void GetReversalDetails(DbDataTable table)
        {
            var transLink = Globals.SelectRecord(
                "SELECT * FROM " + DbTableNames.TransactionLinks + " WHERE " + DbFields.TRANSACTION_LINKS_TRANSACTION_ID + " = " + table["ID"]);

            // The return comes after the link query, so for deleted transactions or a read-only
            // form none of the hint controls are changed here.
            if (table["DELETE_OPERATOR_ID"] != DBNull.Value || ReadOnly)
            {
                return;
            }

            if (transLink != null)
            {
                // Convert is used instead of SafeConvert, so the link row must carry both a parent
                // date and a parent till.
                edParentTransDate.DbValue = Convert.ToDateTime(transLink[DbFields.TRANSACTION_LINKS_PARENT_TRANS_DATE]);
                cbParentTillID.DbValue = Convert.ToInt32(transLink[DbFields.TRANSACTION_LINKS_PARENT_TILL_ID]);

                pbParentHint.Visible = true;
                lblParentStornoInfo.Visible = true;

                if (SafeConvert.ToInt32(transLink[DbFields.TRANSACTION_LINKS_LINK_TYPE]) == (int)TransLinks.ReversalTransaction)
                {
                    lblParentStornoInfo.Text = Trl.T("The current transaction is a reversal transaction. Information above determines which was the original transaction that was reversed.");
                }
                else
                {
                    lblParentStornoInfo.Text = Trl.T("This transaction is linked to another");
                }
            }
            else
            {
                // A child is any transaction whose link row names this transaction's date and till
                // as its parent. The till column joins the till code and description with a space,
                // and the rows are ordered by transaction date.
                var sql = new SqlParser("SELECT tr.trans_date, tr.trans_num, " +
                    "CAST(tills." + DbFields.TILLS_CODE + " AS VARCHAR(30))||' '||" +
                    "CAST(tills." + DbFields.TILLS_DESCRIPTION + " AS VARCHAR(50)) as till, " +
                    "tl.link_type AS link_type " +
                    "FROM transactions tr, transaction_links tl, tills " +
                    "WHERE tl.transaction_id = tr.id AND " +
                    "tills.id = tr.till_id AND " +
                    "tl.parent_trans_date = " + SqlHelper.TO_DATE(Convert.ToDateTime(table["trans_date"]), false) + " AND " +
                    "tl.parent_till_id = " + table["till_id"] + " " +
                    "ORDER BY tr.trans_date");

                // BeginUpdate and EndUpdate wrap the data source change and the column setup so
                // the grid repaints once. Columns are addressed by the query's aliases in upper
                // case.
                grdStornoChildren.BeginUpdate();
                var dataTable = Globals.SelectDataTable(sql.ToString());
                grdStornoChildren.DataSource = dataTable;
                vwStornoChildren.Columns["TRANS_DATE"].Caption = Trl.T("Trans. date");
                SetDateColumn(grdStornoChildren, "TRANS_DATE");
                vwStornoChildren.Columns["TRANS_NUM"].Caption = Trl.T("Trans. num.");
                vwStornoChildren.Columns["TRANS_NUM"].DisplayFormat.FormatType = FormatType.Numeric;
                vwStornoChildren.Columns["TILL"].Caption = Trl.T("Till");
                vwStornoChildren.Columns["LINK_TYPE"].Caption = Trl.T("Link type");
                SetLinkTypeColumn(grdStornoChildren, "LINK_TYPE");

                vwStornoChildren.BestFitColumns();
                grdStornoChildren.EndUpdate();

                // When children exist, only the child hint is shown and the queued-request check
                // is skipped.
                if (vwStornoChildren.RowCount > 0)
                {
                    pbChildHint.Visible = true;
                    lblChildStornoInfo.Visible = true;
                    return;
                }
                else
                {
                    // Counts queued rows with the reverse-from-admin function code. The till comes
                    // from cbTill, the date part from edDateFrom and the transaction number is
                    // quoted as text. These are taken from the form's controls, not from the table
                    // argument.
                    var countEnqueued = Globals.SelectRecord(String.Format("SELECT COUNT(*) c FROM ad_till_execfunction WHERE till_id = {0} AND function_code = {1} AND function_date = {2} AND trans_num = {3} ",
                                                      cbTill.DbValue, (int)ExecFunctionCodeEnum.ReverseTransactionFromAdmin, SqlHelper.TO_DATE(Convert.ToDateTime(edDateFrom.DbValue).Date, false),
                                                      SqlHelper.Quote(edTransNum.DbValue.ToString())));

                    if (countEnqueued != null && Convert.ToInt32(countEnqueued["c"]) > 0)
                    {
                        pbStornoEnqueued.Visible = true;
                        lblStornoEnqueued.Visible = true;
                    }
                    else
                    {
                        pbStornoEnqueued.Visible = false;
                        lblStornoEnqueued.Visible = false;
                    }
                }
            }
        }

        /// <summary>
        /// Reads only the customer text, which must not be blank, and the balance-on-card check
        /// box. No payment rows are examined.
        /// </summary>
        private Boolean AnyPaymentWithCustomerCardWithBalanceOnCard()
        {
            return !String.IsNullOrWhiteSpace(cbCustomer.Text) && chkBalanceOnCard.Checked;
        }

        /// <summary>
        /// Walks the TRANS_PAYMENTS child table of the first selected record and runs one query per
        /// payment. It returns true at the first payment whose type is 3 or 6, and false when there
        /// are no payments. At least one record must be selected.
        /// </summary>
        private bool AnyCreditDebitCardPayment()
        {
            DbDataTable dbTransPayment = dbController.SelectedRecords.GetRecord(0).GetTable("TRANS_PAYMENTS");
            for (int i = 0; i < dbTransPayment.RecordCount; i++)
            {
                object paymentId = dbTransPayment.GetRecord(i)["PAYMENT_ID"];
                string cmdSql = string.Format(
                    "SELECT " + DbFields.PAYMENTS_PAYMENT_TYPE + " FROM " + DbTableNames.Payments +
                    " WHERE " + DbFields.PAYMENTS_ID + " = {0} AND " + DbFields.PAYMENTS_PAYMENT_TYPE + " IN (3, 6)",
                    paymentId);

                if (Globals.SelectTable(cmdSql).RecordCount > 0)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns false when there is no message server. Otherwise it returns true as soon as one
        /// of the active queues belongs to the given till.
        /// </summary>
        internal static bool P2PTillAvailable(int tillID)
        {
            if (Admin.MS != null)
            {
                foreach (MessageQueueManager msgQueue in Admin.MS.ActiveQueues)
                {
                    if (msgQueue.TillID == tillID)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Clears the child tables of the first selected record only, then returns true so the
        /// update goes ahead.
        /// </summary>
        public bool dbController_BeforeUpdate()
        {
            dbController.SelectedRecords.GetRecord(0).ClearTables();   // prevent deleting trans_payments
            return true;
        }

        /// <summary>
        /// Skipped in the designer. The card type combo must already hold at least two items,
        /// because the first two descriptions are replaced by index.
        /// </summary>
        private void TransactionsForm_Load(object sender, EventArgs e)
        {
            if (!DesignMode)
            {
                cbCardType.Properties.Items[0].Description = Trl.T("Credit");
                cbCardType.Properties.Items[1].Description = Trl.T("Prepayment");

                foreach (PrepayMode mode in Enum.GetValues(typeof(PrepayMode)))
                { 
                    // One item is added for each PrepayMode value, using the translated enum name
                    // as text and the numeric value as the item value.
                    cbPrepayMode.Properties.Items.Add(new ImageComboBoxItem(Trl.TrlEnum(mode), (int)mode, -1));
                }
                
                SetSearchColors(tabCustomer);
                SetSearchColors(tabTables);

                tabCustomer.PageVisible = true;
                tabTables.PageVisible = true;

                lblAdditionalCardNum.ForeColor = DbController.SearchLabelColor;
                lblCardNum.ForeColor = DbController.SearchLabelColor;
                // Any nonzero permission value allows invoice printing. Without it, the invoice
                // editor loses all its buttons, so its print button click cannot be raised.
                printInvoicePermission =
                    (Admin.GetPermission(DbTableNames.AdminPermissions, "AllowPrintInvoice") != 0);
                if (!printInvoicePermission)
                {
                    edInvoice.Properties.Buttons.Clear();
                }

                // For any system country other than France, invoice editing starts disabled.
                // AssignUnboundedControls sets it again from the shop's country each time a record
                // loads.
                if ((int)Admin.SystemParameters.Country != (int)DbSystemParameters.CountryCodes.FR)
                {
                    edInvoice.Enabled = false;
                    pbPrintAvailable.Enabled = false;
                }

                var tableInfo = Globals.GetTableStructure(dbController.DbTableName);
                // AssignUnboundedControls reads the split number only while edSplitNum stays
                // visible, so hiding it here also stops that query.
                if (tableInfo.IndexOf("SPLIT_NUM") < 0)//CP-22502
                {
                    edSplitNum.Visible = false;
                    lblSplitNum.Visible = false;
                }
            }
        }

        /// <summary>
        /// Checks only the direct children of the container, with no recursion. It colors the
        /// labels of data controls that have no controller but have a field name, a label and a
        /// search mode.
        /// </summary>
        private static void SetSearchColors(Control container)
        {
            for (int i = 0; i < container.Controls.Count; i++)
            {
                IDbControl dbCtrl = container.Controls[i] as IDbControl;
                if (dbCtrl != null && dbCtrl.DbController == null &&
                    dbCtrl.DbFieldName != null &&
                    dbCtrl.Label != null &&
                    dbCtrl.SearchMode != DbSearchMode.None)
                {
                    dbCtrl.Label.ForeColor = DbController.SearchLabelColor;
                }
            }
        }

        /// <summary>
        /// A picked value with no time part is moved to 23:59:59 of the same day, so the upper
        /// bound covers the whole day. For example, 00:00:00 becomes 23:59:59, while 10:15 is kept.
        /// Empty values are left unchanged.
        /// </summary>
        private void edDateTo_CloseUp(object sender, CloseUpEventArgs e)
        {
            if (!String.IsNullOrEmpty(Convert.ToString(e.Value)))
            {
                DateTime dateTo = Convert.ToDateTime(e.Value);
                if (dateTo == dateTo.Date)
                {
                    dateTo = dateTo.AddHours(23);
                    dateTo = dateTo.AddMinutes(59);
                    dateTo = dateTo.AddSeconds(59);
                }
                e.Value = dateTo;
            }
        }

        /// <summary>
        /// Reports the row as unmodified, clears the extra controls and disposes the print polling
        /// timer, so it does not keep firing for the next record.
        /// </summary>
        private void TransactionsForm_BeforeLeaveRow(ref bool isDataModified)
        {
            isDataModified = false;
            dbController_ClearExtraControls();

            if (checkPrintDataTimer != null)
            {
                checkPrintDataTimer.Dispose();
                checkPrintDataTimer = null;
            }
        }

        protected virtual bool TransactionsForm_BeforeActionSearch()
        {
            // Reuses the parsed search and replaces its select list with two conditional sums,
            // dropping ORDER BY for the aggregate query. For example, live totals of 10 and
            // deleted totals of 4 give pos_total 10 and del_total 4.
            SqlParser sql = dbController.ParsedSearch();
            sql.Fields.Clear();
            sql.Fields.Add("sum(CASE WHEN t.delete_operator_id IS null THEN t.total_amount ELSE 0 END) pos_total");
            sql.Fields.Add("sum(CASE WHEN t.delete_operator_id IS null THEN 0 ELSE t.total_amount END) del_total");
            sql.OrderBy = "";
            DbDataTable totalsAmounts = Globals.SelectTable(sql.ToString());
            decimal posTotal = 0;
            decimal deleteTotal = 0;
            // Both totals stay 0 unless exactly one row comes back. The handler always returns
            // true.
            if (totalsAmounts.RecordCount == 1)
            {
                posTotal = SafeConvert.ToDecimal(totalsAmounts["pos_total"]);
                deleteTotal = SafeConvert.ToDecimal(totalsAmounts["del_total"]);
            }
            statusBar.Text = Trl.T("Transactions total: {0:N} - Deleted transactions total: {1:N}", posTotal, deleteTotal);

            return true;
        }

        private void TransactionsForm_FillingSearchGrid(DevExpress.XtraGrid.GridControl grdSearch, DevExpress.XtraGrid.Views.Grid.GridView vwSearch)
        {
            
            // TRANSTOTAL is shown with two decimals when that column exists.
            if (vwSearch.Columns["TRANSTOTAL"] != null)
            {
                vwSearch.Columns["TRANSTOTAL"].DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
                vwSearch.Columns["TRANSTOTAL"].DisplayFormat.FormatString = "0.00";
            }
            //CP-55236 lasciamo solo le colonne della SELECT e non le colonne DELARTCOUNT, DELMENUCOUNT e STORNOCHILD
            if (vwSearch.Columns["STORNOCHILD"] != null)
            {
                // The flag columns are removed from the view only. Their values stay in the data
                // row, where the style handler reads them, and the fields record that they were
                // present. These flags are set to true here and never reset.
                int columnIndex = vwSearch.Columns.IndexOf(vwSearch.Columns["STORNOCHILD"]);
                vwSearch.Columns.RemoveAt(columnIndex);
                stornoChildColumnPresent = true;
            }
            if (vwSearch.Columns["STORNOPARENT"] != null)
            {
                int columnIndex = vwSearch.Columns.IndexOf(vwSearch.Columns["STORNOPARENT"]);
                vwSearch.Columns.RemoveAt(columnIndex);
                stornoParentColumnPresent = true;
            }
            if (vwSearch.Columns["DELARTCOUNT"] != null)
            { 
                int columnIndex = vwSearch.Columns.IndexOf(vwSearch.Columns["DELARTCOUNT"]);
                vwSearch.Columns.RemoveAt(columnIndex);
                deletedItemPresent = true;
            }
            if (vwSearch.Columns["DELMENUCOUNT"] != null)
            {
                int columnIndex = vwSearch.Columns.IndexOf(vwSearch.Columns["DELMENUCOUNT"]);
                vwSearch.Columns.RemoveAt(columnIndex);               
                deletedItemPresent = true;
            }
        }

        /// <summary>
        /// The three checks run in order, and a later match overwrites BackColor2. A row that is
        /// both a storno child and has deleted items therefore shows the deleted-item color.
        /// Selected rows use purple as the second color. Each match draws a diagonal gradient from
        /// GhostWhite.
        /// </summary>
        private void TransactionsForm_CustomizeSearchGridRowCellStyle(DataRowView row, DevExpress.XtraGrid.Views.Grid.RowCellStyleEventArgs e, DevExpress.XtraGrid.Views.Grid.GridView vwSearch)
        {
            if (stornoChildColumnPresent)
            {
                // Color of a special row
                if (row["STORNOCHILD"].ToString() == "1")
                {
                    // Show a special selfcolor
                    int[] selectedRowHandles = vwSearch.GetSelectedRows();
                    if (selectedRowHandles != null && 
                        Array.IndexOf(selectedRowHandles, e.RowHandle) >= 0)
                    {
                        e.Appearance.BackColor2 = System.Drawing.Color.Purple;
                    }
                    else
                    {
                        e.Appearance.BackColor2 = stornoChildColor;
                    }
                    e.Appearance.BackColor = Color.GhostWhite;
                    e.Appearance.GradientMode = LinearGradientMode.ForwardDiagonal;
                }
            }
            if (stornoParentColumnPresent)
            {
                // Color of a special row
                if (row["STORNOPARENT"].ToString() == "1")
                {
                    // Show a special selfcolor
                    int[] selectedRowHandles = vwSearch.GetSelectedRows();
                    if (selectedRowHandles != null &&
                        Array.IndexOf(selectedRowHandles, e.RowHandle) >= 0)
                    {
                        e.Appearance.BackColor2 = System.Drawing.Color.Purple;
                    }
                    else
                    {
                        e.Appearance.BackColor2 = stornoParentColor;
                    }
                    e.Appearance.BackColor = Color.GhostWhite;
                    e.Appearance.GradientMode = LinearGradientMode.ForwardDiagonal;
                }
            }
            // Values are compared as strings, so a DBNull count, which gives an empty string, is
            // not "0" and colors the row.
            if (deletedItemPresent)
            {
                // Color of a special row
                if ((row["DELARTCOUNT"].ToString() != "0" || row["DELMENUCOUNT"].ToString() != "0"))
                {
                    // Show a special selfcolor
                    int[] selectedRowHandles = vwSearch.GetSelectedRows();
                    if (selectedRowHandles != null &&
                        Array.IndexOf(selectedRowHandles, e.RowHandle) >= 0)
                    {
                        e.Appearance.BackColor2 = System.Drawing.Color.Purple;
                    }
                    else
                    {
                        e.Appearance.BackColor2 = deletedItemPresentColor;
                    }
                    e.Appearance.BackColor = Color.GhostWhite;
                    e.Appearance.GradientMode = LinearGradientMode.ForwardDiagonal;
                }
            }

        }

        /// <summary>
        /// Works only when exactly one record is selected. Compressed job data from the first
        /// print-job row is tried first, then plain job_data when that is missing or empty, then
        /// the receipt printer using till, date, number and split.
        /// </summary>
        private void edInvoice_PrintButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            if (dbController.SelectedRecords.RecordCount != 1) { return; }
            DbDataRecord transaction = dbController.SelectedRecords.GetRecord(0);
            String jobData = null;
            if (grdPrintJob.DataSource != null && grdPrintJob.DataSource.RecordCount > 0)
            {
                if (grdPrintJob.DataSource.GetRecord(0)["compressed_job_data"] != DBNull.Value)
                {
                    jobData = CompressionHelper.GZipArrayToString((byte[])grdPrintJob.DataSource.GetRecord(0)["compressed_job_data"]);
                }
                if (String.IsNullOrEmpty(jobData))
                {
                    jobData = Convert.ToString(grdPrintJob.DataSource.GetRecord(0)["job_data"]);
                }
            }
            //CP-31424 if print job data are not present I let the user "force" the re-printing from fiscal card
            if (String.IsNullOrEmpty(jobData))
            {
                // The queued-request checks below need the transaction number, so printing stops
                // when the editor holds DBNull.
                if (edTransNum.DbValue is System.DBNull)
                {
                    QUAVORIXMessageBox.Show(this, Trl.T("It is impossible to print a transaction invoice without transaction num.\nClean and select the transaction again."), Trl.T("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                jobData = ReceiptPrinter.GetJobData(
                    Convert.ToInt32(transaction["till_id"]),
                    Convert.ToDateTime(transaction["trans_date"]),
                    Convert.ToInt32(transaction["trans_num"]),
                    SafeConvert.ToInt32(transaction["split_num"]));
            }

            // altrimenti può anche non esserci e stampo
            if (jobData == null)
            {
                // Only a null result reaches this branch; an empty string from GetJobData goes on
                // to the invoice step. An existing queued request only shows a notice and starts
                // polling at 500 ms. A new request deletes old matching rows, inserts one row,
                // logs the action and starts polling at 1000 ms. A timer is created only when none
                // exists. System.Threading.Timer runs its callback on a thread-pool thread.
                string checkCmd = String.Format("SELECT COUNT(*) c FROM ad_till_execfunction WHERE till_id = {0} AND function_code = {1} AND function_date = {2} AND trans_num = {3} ",
                                                  cbTill.DbValue, (int)ExecFunctionCodeEnum.GetPrintJobData, SqlHelper.TO_DATE(Convert.ToDateTime(edDateFrom.DbValue).Date, false),
                                                  SqlHelper.Quote(edTransNum.DbValue.ToString()));
                DbDataRecord countEnqued = Globals.SelectRecord(checkCmd);
                if (countEnqued != null && Convert.ToInt32(countEnqued["c"]) > 0)
                {
                    QUAVORIXMessageBox.Show(Trl.T("The print data request has already been queued for this till.\nPlease wait some minutes.\nIf the data does not become available, check if\nthe till is currently online"), Trl.T("Information"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    pbPrintAvailable.Image = imlPrintAvailable.Images[2];
                    if (checkPrintDataTimer == null)
                    {
                        checkPrintDataTimer = new System.Threading.Timer(PrintCheckTimer, null, 500, 500);
                    }
                    return;
                }
                else if (QUAVORIXMessageBox.Show(Trl.T("The print data is not available on the network.\nDo you want to enqueue a request for the till?"), Trl.T("Question"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                {
                    // Declining the request sets image 1 and leaves the queue unchanged.
                    pbPrintAvailable.Image = imlPrintAvailable.Images[1];
                    return;
                }
                else
                {
                    checkCmd = String.Format("DELETE FROM ad_till_execfunction WHERE till_id = {0} AND function_code = {1} AND function_date = {2} AND trans_num = {3}",
                                                      Convert.ToInt32(cbTill.DbValue), (int)ExecFunctionCodeEnum.GetPrintJobData, SqlHelper.TO_DATE(Convert.ToDateTime(edDateFrom.DbValue).Date, false),
                                                      SqlHelper.Quote(edTransNum.DbValue.ToString()));
                    Globals.Server.ExecuteSql(Globals.DbAlias, checkCmd);
                    countEnqued = new DbDataRecord(DbTableNames.AdTillExecfunction);
                    countEnqued["ID"] = -1;
                    countEnqued[DbFields.AD_TILL_EXECFUNCTION_TILL_ID] = Convert.ToInt32(cbTill.DbValue);
                    countEnqued[DbFields.AD_TILL_EXECFUNCTION_FUNCTION_CODE] = (int)ExecFunctionCodeEnum.GetPrintJobData;
                    countEnqued[DbFields.AD_TILL_EXECFUNCTION_FUNCTION_DATE] = Convert.ToDateTime(edDateFrom.DbValue).Date;
                    countEnqued[DbFields.AD_TILL_EXECFUNCTION_TRANS_NUM] = edTransNum.DbValue.ToString();
                    Globals.InsertRecord(ref countEnqued, true);
                    ActivityLogManager.Log(DbActivityLog.ActivityTypes.DataSent, (int)ExecFunctionCodeEnum.GetPrintJobData, string.Empty);
                    pbPrintAvailable.Image = imlPrintAvailable.Images[2];
                    if (checkPrintDataTimer == null)
                    {
                        checkPrintDataTimer = new System.Threading.Timer(PrintCheckTimer, null, 1000, 1000);
                    }
                    return;
                }
            }

            // assignInvoiceNum can change jobData by reference, and a false result ends the
            // handler.
            if (!assignInvoiceNum(transaction, ref jobData))
            {
                return;
            }

            // A true result ends the handler without opening the print dialog.
            if (Admin.PM.CheckPrintJobData(transaction, ref jobData))
            {
                return;
            }

            //stampa scontrino
            using (PrintReceiptForm frm = new PrintReceiptForm { TransactionID = SafeConvert.ToInt32(transaction[DbFields.TRANSACTIONS_ID]) }) //CP-5101
            {
                // The print form gets the final job data and the default invoice copy count, and
                // the using block disposes it after the dialog closes.
                frm.Setup(jobData, Admin.DefaultInvoiceCopies);
                frm.ShowDialog(this);
            }
            // The controller is cleared after the dialog closes, whatever the user chose there.
            dbController.Clear();
        }

    }
}
