/*
 * Lets an operator browse withdrawal and deposit transactions, see each payment line with its
 * currency breakdown, inspect reversal links and delete one transaction at a time. The search is
 * narrowed by the date editors in dbController_CustomizeSearch. Each loaded record passes through
 * AssignUnboundedControls into GetStornoDetails, which fills the reversal tab. The state of that
 * tab then decides, through IsCurrentTransactionReversable, whether delete and update are allowed.
 * A delete first asks the till's P2P queue to remove the transaction; if the station does not
 * confirm, the deletion is stamped and recorded in the database instead.
 */
using System;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using QUAVORIX.Admin.Components;
using QUAVORIX.Core.CommonLogic;
using QUAVORIX.Core.Debug;
using QUAVORIX.DbHelper;
using QUAVORIX.DbUpdate;
using QUAVORIX.Messaging;
using QUAVORIX.SharedData.DbData;
using QUAVORIX.SharedLogic;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;
using QUAVORIX.FrontEnd.UserInterface.Controls;


namespace QUAVORIX.Admin
{
    public partial class WithdrawalTransactionsForm : FormBase
    {
        /// <summary>
        /// Set by FillingSearchGrid when the search result holds a STORNOCHILD column; the
        /// cell-style handler reads row["STORNOCHILD"] only while this is true.
        /// </summary>
        private bool stornoChildColumnPresent;
        /// <summary>
        /// Assigned only at run time in the constructor; in design mode it keeps the default empty
        /// Color.
        /// </summary>
        private readonly Color stornoChildColor;
        private bool stornoParentColumnPresent;
        private readonly Color stornoParentColor;

        /// <summary>
        /// Created by the first SetDateColumn call and reused by every later call.
        /// </summary>
        private GridDateTimeEditor dateEditor = null;
   
        public WithdrawalTransactionsForm()
            : base()
        {
            this.InitializeComponent();

            if (!this.DesignMode)
            {
                this.stornoChildColor = Color.Gold;
                this.stornoParentColor = Color.Orange;
            }
        }

        #region Events

        /// <summary>
        /// Adds date bounds to the search SQL; an editor with no date gives year 1, which the Year
        /// &gt; 1 tests treat as unset. If only From is set and it falls exactly at midnight, the
        /// search covers that one day: From = day D 00:00 gives "&gt;= D AND &lt; D+1". A From
        /// value with a time part, such as D 14:30, stays open-ended.
        /// </summary>
        private void dbController_CustomizeSearch(SqlParser sql)
        {
            var tillTo = edDateTo.DateTime;
            var tillFrom = edDateFrom.DateTime;
            if (tillTo.Year > 1)
            {
                sql.AdditionalConditions += string.Format("AND t.withdrawal_date <= {0} ", SqlHelper.TO_DATE(tillTo, false));
            }
            if (tillFrom.Year > 1)
            {
                sql.AdditionalConditions += string.Format("AND t.withdrawal_date >= {0} ", SqlHelper.TO_DATE(tillFrom, false));
                if (tillFrom == tillFrom.Date && tillTo.Year == 1)
                {
                    sql.AdditionalConditions += string.Format("AND t.withdrawal_date < {0} ", SqlHelper.TO_DATE(tillFrom.AddDays(1), false));
                }
            }
        }

        /// <summary>
        /// Returns false on every path, so the base form never runs its own delete; PerformDelete
        /// does the whole job.
        /// </summary>
        private bool WithdrawalTransactionsForm_BeforeActionDelete()
        {
            if (dbController.SelectedRecords.RecordCount == 0)
            {
                QUAVORIXMessageBox.Show(this, Trl.T("No record selected"), Trl.T("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            if (dbController.SelectedRecords.RecordCount > 1)
            {
                QUAVORIXMessageBox.Show(this, Trl.T("It is possible to delete only single withdrawal transactios"), Trl.T("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
         
            // PerformDelete's result is ignored here.
            PerformDelete(dbController.SelectedRecords.GetRecord(0));
            return false;
        }

        protected virtual bool PerformDelete(DbDataRecord toBeDeleted)
        {
            // Undo runs first, so the checks below read the stored record and not pending edits.
            dbController.Undo();

            // A non-null delete operator means the record already carries a deletion stamp.
            if (DBNull.Value != cbDeleteOperator.DbValue)
            {
                QUAVORIXMessageBox.Show(this, Trl.T("The withdrawal transaction has already been deleted"), Trl.T("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            // Relies on GetStornoDetails having filled the reversal tab for this record.
            if (!this.IsCurrentTransactionReversable())
            {
                QUAVORIXMessageBox.Show(Trl.T("Cannot delete reversal or reversed transactions!"), Trl.T("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            int[] ids;

            // One timestamp is shared by the P2P message and the local insert, so both record the
            // same moment.
            DateTime deleteTime = DateTime.Now;
            var id = Convert.ToInt32(toBeDeleted["ID"]);
            var tillID = Convert.ToInt32(toBeDeleted["TILL_ID"]);

            // A true result from this hook cancels the delete; the hook is told whether the till
            // is reachable over P2P.
            if(Admin.PM.BeforeDeleteWidthdrawal(TransactionsForm.P2PTillAvailable(tillID), toBeDeleted))
            {
                return false;
            }

            if (QUAVORIXMessageBox.Show(this, Trl.T("Do you want to delete the selected withdrawal transaction?"), Trl.T("Deleting..."), MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
            {
                return false;
            }

            // Need the Withdrawal to be send to the P2P service
            if (P2PDeleteWithdrawal(id, Convert.ToInt32(toBeDeleted["withdrawal_num"]), tillID, Globals.Operator.ID, deleteTime, Convert.ToDateTime(toBeDeleted["withdrawal_date"])))
            {
                // The station confirmed the delete, so nothing is written locally and only this id
                // is refreshed.
                ids = new int[] {id};
            }
            else
            {
                // Without confirmation, the delete operator and time are put into the bound
                // editors so dbController.Update saves them. The insert below adds an audit row to
                // ad_withdrawal_trans_deleted.
                cbDeleteOperator.DbValue = Globals.Operator.ID;
                edDeleteTimestamp.DbValue = deleteTime;

                StringBuilder sb = new StringBuilder();
                sb.Append("INSERT INTO ad_withdrawal_trans_deleted (withdrawal_trans_id, till_id, delete_operator_id, delete_timestamp) VALUES (");
                sb.AppendFormat("{0}, ", id);
                sb.AppendFormat("{0}, ", tillID);
                sb.AppendFormat("{0}, ", Globals.Operator.ID);
                sb.AppendFormat("{0})", SqlHelper.TO_DATE(deleteTime, false));

                Globals.Server.ExecuteSql(Globals.DbAlias, sb.ToString());

                // Update returns the ids that RefreshUpdatedRecords reloads.
                ids = dbController.Update();
            }

            // The pause runs whenever the till has P2P, even when the local branch did the delete.
            if (TransactionsForm.P2PTillAvailable(tillID))
            {
                // Need time to process the message on the P2P service
                System.Threading.Thread.Sleep(1000);
            }
            RefreshUpdatedRecords(ids);

            return true;
        }

        /// <summary>
        /// Returns true only when the first queue for this till answers with XML whose root has a
        /// child "deleted" that parses to true. It returns false when Admin.MS is null, no queue
        /// matches, sending throws, the answer is empty, the XML is malformed, or the node is
        /// missing or false.
        /// </summary>
        public static bool P2PDeleteWithdrawal(int withdrawalID, int withdrawalNum, int tillID, int deleteOperatorID, DateTime deleteTimestamp, DateTime withdrawalDate)
        {
            bool deletedByP2P = false;
            if (Admin.MS != null)
            {
                // Both timestamps are formatted as yyyyMMddTHHmmss, so 09:05:30 on a given day
                // becomes the eight date digits followed by "T090530".
                string performDelete = string.Format(
                        @"<delete-withdrawal>
 <withdrawal-id>{0}</withdrawal-id>
 <withdrawal-num>{1}</withdrawal-num>
 <till-id>{2}</till-id>
 <delete-operator-id>{3}</delete-operator-id>
 <delete-timestamp>{4:yyyyMMddTHHmmss}</delete-timestamp>
 <withdrawal-date>{5:yyyyMMddTHHmmss}</withdrawal-date>
</delete-withdrawal>",
                withdrawalID,
                withdrawalNum,
                tillID,
                deleteOperatorID,
                deleteTimestamp,
                withdrawalDate);

                string answer;
                foreach (MessageQueueManager p2pQueue in Admin.MS.ActiveQueues)
                {
                    if (p2pQueue.TillID == tillID)
                    {
                        try
                        {
                            // Blocks for up to 30000 ms waiting for the station's answer.
                            Admin.MS.SendSynchronousMessage(performDelete, out answer, p2pQueue.DestinationIpAddress, 30000, false);
                        }
                        catch (Exception e)
                        {
                            Trace.LogException(e, true);
                            // A send failure is logged and reported as not deleted, so the caller
                            // falls back to the local delete.
                            return false;
                        }

                        if (string.IsNullOrEmpty(answer))
                        {
                            // No response from the Station: manually delete the transaction afterwards
                            break;
                        }

                        XmlDocument xml = new XmlDocument();
                        // With a null resolver, LoadXml does not fetch external resources named in
                        // the reply.
                        xml.XmlResolver = null;
                        try
                        {
                            xml.LoadXml(answer);
                        }
                        catch (XmlException ex)
                        {
                            // Error in the message from the Station: manually delete the transaction afterwards
                            Trace.LogException(ex, true);
                            break;
                        }
                        XmlNode parentNode = xml.DocumentElement;
                        if (parentNode == null)
                        { // Error in the message from the Station: manually delete the transaction afterwards
                            break;
                        }

                        // The XPath is relative to the root, so only a direct child named
                        // "deleted" counts. bool.TryParse ignores case, so "True" and "true" both
                        // confirm.
                        XmlNode deletedNode = parentNode.SelectSingleNode("deleted");
                        bool deletedValue;
                        if (deletedNode == null || !bool.TryParse(deletedNode.InnerText, out deletedValue) || !deletedValue)
                        { // The Station said the authorization was not deleted: manually delete the transaction afterwards
                            break;
                        }

                        deletedByP2P = true;
                        // Only the first queue whose TillID matches is ever contacted.
                        break;
                    }
                }
            }

            return deletedByP2P;
        }

        /// <summary>
        /// Forces isDataModified to false, so leaving a row never saves edits, then resets the
        /// unbound controls.
        /// </summary>
        private void WithdrawalTransactionsForm_BeforeLeaveRow(ref bool isDataModified)
        {
            isDataModified = false; // Prevent updating data.

            dbController_ClearExtraControls();
        }

        /// <summary>
        /// Resets the unbound editors and the reversal tab. edDateFrom defaults to today at
        /// midnight, which together with an empty edDateTo limits the next search to today in
        /// CustomizeSearch. A null grid source makes IsCurrentTransactionReversable treat the
        /// record as unreversed until GetStornoDetails runs again.
        /// </summary>
        private void dbController_ClearExtraControls()
        {
            edDateTo.DbValue = null;
            edDateFrom.DbValue = DateTime.Now.Date;
            edParentTransDate.DbValue = null;
            cbParentTillID.DbValue = null;

            pbParentHint.Visible = false;
            pbChildHint.Visible = false;
            lblParentStornoInfo.Visible = false;
            lblChildStornoInfo.Visible = false;
            grdStornoChildren.DataSource = null;
        }

        /// <summary>
        /// QUANTITY is shown without decimals. VALUE is shown with group separators and 2 to 5
        /// decimals, so 1234.5 shows as 1,234.50 and 0.123456 as 0.12346 (separators follow the
        /// culture).
        /// </summary>
        private void dbController_AfterSetupControls()
        {
            vwWithdrawalTransItems.Columns["QUANTITY"].DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            vwWithdrawalTransItems.Columns["QUANTITY"].DisplayFormat.FormatString = "{0:0}";

            vwWithdrawalTransItems.Columns["VALUE"].DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            vwWithdrawalTransItems.Columns["VALUE"].DisplayFormat.FormatString = "{0:#,0.00###}";
        }

        /// <summary>
        /// STORNOCHILD and STORNOPARENT are taken out of the visible columns, but the row data
        /// still holds them. The flags set here let the cell-style handler colour rows by these
        /// values.
        /// </summary>
        private void WithdrawalTransactionsForm_FillingSearchGrid(DevExpress.XtraGrid.GridControl grdSearch, DevExpress.XtraGrid.Views.Grid.GridView vwSearch)
        {
            if (vwSearch.Columns["WITHDRAWALAMOUNT"] != null)
            {
                vwSearch.Columns["WITHDRAWALAMOUNT"].DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
                vwSearch.Columns["WITHDRAWALAMOUNT"].DisplayFormat.FormatString = "0.00";
            }

            if (vwSearch.Columns["STORNOCHILD"] != null)
            {
                int index = vwSearch.Columns.IndexOf(vwSearch.Columns["STORNOCHILD"]);
                vwSearch.Columns.RemoveAt(index);
                this.stornoChildColumnPresent = true;
            }

            if (vwSearch.Columns["STORNOPARENT"] != null)
            {
                int index = vwSearch.Columns.IndexOf(vwSearch.Columns["STORNOPARENT"]);
                vwSearch.Columns.RemoveAt(index);
                this.stornoParentColumnPresent = true;
            }
        }

        /// <summary>
        /// A row flagged "1" gets a diagonal gradient from GhostWhite to gold for a reversal child
        /// or orange for a reversal parent, and purple when the row is selected. When both flags
        /// are set, the parent block runs second and its colour wins.
        /// </summary>
        private void WithdrawalTransactionsForm_CustomizeSearchGridRowCellStyle(DataRowView row, DevExpress.XtraGrid.Views.Grid.RowCellStyleEventArgs e, DevExpress.XtraGrid.Views.Grid.GridView vwSearch)
        {
            if (this.stornoChildColumnPresent && row["STORNOCHILD"].ToString() == "1")
            {
                // The selected rows are fetched again for every styled cell.
                int[] rows = vwSearch.GetSelectedRows();
                if (rows != null && Array.IndexOf(rows, e.RowHandle) >= 0)
                {
                    e.Appearance.BackColor2 = Color.Purple;
                }
                else
                {
                    e.Appearance.BackColor2 = this.stornoChildColor;
                }

                e.Appearance.BackColor = Color.GhostWhite;
                e.Appearance.GradientMode = LinearGradientMode.ForwardDiagonal;
            }

            if (this.stornoParentColumnPresent && row["STORNOPARENT"].ToString() == "1")
            {
                int[] rows = vwSearch.GetSelectedRows();
                if (rows != null && Array.IndexOf(rows, e.RowHandle) >= 0)
                {
                    e.Appearance.BackColor2 = Color.Purple;
                }
                else
                {
                    e.Appearance.BackColor2 = this.stornoParentColor;
                }

                e.Appearance.BackColor = Color.GhostWhite;
                e.Appearance.GradientMode = LinearGradientMode.ForwardDiagonal;
            }
        }
        
        /// <summary>
        /// Runs for each record loaded by the controller. It fills the reversal tab only when the
        /// record has no delete operator and the form is not read-only; otherwise the tab keeps the
        /// state left by ClearExtraControls.
        /// </summary>
        private void GetStornoDetails(DbDataTable table)    
        {
            if (table.RecordCount == 0)
            {
                return;
            }
         
            // A link row with this id as withdrawaltrans_id marks the current transaction as a
            // reversal; the link row holds the reversed transaction's date and till.
            var stornoParent = Globals.SelectRecord("SELECT * FROM withdrawal_trans_links WHERE withdrawaltrans_id = " + SafeConvert.ToInt32(table["ID"]));
            if (table["DELETE_OPERATOR_ID"] == DBNull.Value && !this.ReadOnly)
            {
                if (stornoParent != null)
                {
                    edParentTransDate.DbValue = Convert.ToDateTime(stornoParent["parent_withdrawaltrans_date"]);
                    cbParentTillID.DbValue = Convert.ToInt32(stornoParent["parent_withdrawaltrans_till_id"]);

                    pbParentHint.Visible = true;
                    lblParentStornoInfo.Visible = true;
                }
                else
                {
                    // With no parent link, reversal children are found by matching their link's
                    // parent date and till against this transaction's withdrawal_date and till_id,
                    // not by id.
                    string sql = new SqlParser(
                        "SELECT tr.withdrawal_date, tr.withdrawal_num, " +
                        "  CAST(tills.code AS VARCHAR(30))||' '||CAST(tills.description AS VARCHAR(50)) as till " +
                        "FROM withdrawal_transactions tr " +
                        "  INNER JOIN withdrawal_trans_links tl ON tl.withdrawaltrans_id = tr.id " +
                        "  INNER JOIN tills ON tills.id = tr.till_id " +
                        " WHERE " +
                        " tl.parent_withdrawaltrans_date = " + SqlHelper.TO_DATE(Convert.ToDateTime(table["withdrawal_date"]), false) +
                        " AND tl.parent_withdrawaltrans_till_id = " + SafeConvert.ToInt32(table["till_id"]) +
                        " ORDER BY tr.withdrawal_date"
                        ).ToString();

                    // BeginUpdate and EndUpdate bracket the rebinding and column setup so the grid
                    // repaints once.
                    grdStornoChildren.BeginUpdate();

                    DataTable t = Globals.SelectDataTable(sql);

                    grdStornoChildren.DataSource = t;

                    // Column names are looked up in upper case.
                    vwStornoChildren.Columns["WITHDRAWAL_DATE"].Caption = Trl.T("Trans. date");
                    SetDateColumn(grdStornoChildren, "WITHDRAWAL_DATE");

                    vwStornoChildren.Columns["WITHDRAWAL_NUM"].Caption = Trl.T("Trans. num.");
                    vwStornoChildren.Columns["WITHDRAWAL_NUM"].DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;

                    vwStornoChildren.Columns["TILL"].Caption = Trl.T("Till");
                    vwStornoChildren.BestFitColumns(); grdStornoChildren.EndUpdate();

                    // The hint for reversal children appears only when at least one row was found.
                    if (vwStornoChildren.RowCount > 0)
                    {
                        this.pbChildHint.Visible = true;
                        this.lblChildStornoInfo.Visible = true;
                    }
                }
            }
        }

        /// <summary>
        /// The first call creates the editor, names it after that column and adds it to this grid's
        /// repository. Later calls reuse the same editor, and the column name is upper-cased before
        /// the lookup.
        /// </summary>
        private void SetDateColumn(DevExpress.XtraGrid.GridControl grid, string columnName)
        {
            if (null == dateEditor)
            { 
                dateEditor = new GridDateTimeEditor();
                dateEditor.Name = columnName;
                grid.RepositoryItems.Add(dateEditor);
            }

            ((DevExpress.XtraGrid.Views.Grid.GridView)grid.MainView).Columns[columnName.ToUpper()].ColumnEdit = dateEditor;
        }

        private void dbController_AssignUnboundedControls(DbDataTable table)
        {
            GetStornoDetails(table);
        }

        /// <summary>
        /// Returning false stops dbController from saving and shows the warning.
        /// </summary>
        private bool dbController_BeforeUpdate()
        {
            var ret = IsCurrentTransactionReversable();
            if (!ret)
            {
                QUAVORIXMessageBox.Show(Trl.T("Cannot modify reversal or reversed transactions!"), Trl.T("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            return ret;
        }

        /// <summary>
        /// Returns true only when the record is on neither side of a reversal: no parent date is
        /// shown and the children grid is unbound or empty. Both null and DBNull count as no parent
        /// date.
        /// </summary>
        private bool IsCurrentTransactionReversable()
        {
            return ((edParentTransDate.DbValue == null || edParentTransDate.DbValue == DBNull.Value)
                    && (grdStornoChildren.DataSource == null || ((DataTable)grdStornoChildren.DataSource).Rows.Count == 0));
        }

        /// <summary>
        /// Clicking a payment line shows its currency breakdown.
        /// </summary>
        private void vwWithdrawalTransItems_RowCellClick(object sender, DevExpress.XtraGrid.Views.Grid.RowCellClickEventArgs e)
        {
            var row = vwWithdrawalTransItems.GetDataRow(e.RowHandle);
            LoadCurrencyDetails(row);
        }

        /// <summary>
        /// Uses only the first selected payment line; an empty selection leaves the currency grid
        /// as it is.
        /// </summary>
        private void WithdrawalTransactionsForm_SelectionChanged()
        {
            int[] rows = vwWithdrawalTransItems.GetSelectedRows();
            if (rows.Length == 0)
            {
                return;
            }

            var row = vwWithdrawalTransItems.GetDataRow(rows[0]);
            LoadCurrencyDetails(row);
        }

        /// <summary>
        /// A null row returns at once. Otherwise the currency grid is filtered by the line's
        /// HASH_CODE, set up and formatted, and then loaded for the line's parent transaction.
        /// </summary>
        private void LoadCurrencyDetails(DataRow row)
        {
            if (row == null)
            {
                return;
            }

            var hashCode = SafeConvert.ToInt32(row["HASH_CODE"]);
            var withdrawalTransID = SafeConvert.ToInt32(row["WITHDRAWAL_TRANS_ID"]);

            grdWithdrawalTransCurr.ExtraFilter = new string[] { string.Format(" and withd_trans_item_hash_code = {0}", hashCode) };
            grdWithdrawalTransCurr.DefaultView.RefreshData();
            grdWithdrawalTransCurr.Setup();

            vwWithdrawalTransCurr.Columns["QUANTITY"].DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            vwWithdrawalTransCurr.Columns["QUANTITY"].DisplayFormat.FormatString = "N";
            // QUANTITY uses the "N" format with Italian number settings and no decimals, so 1500
            // shows as 1.500.
            var nfi = new System.Globalization.CultureInfo("IT-it").NumberFormat;
            nfi.NumberDecimalDigits = 0;
            nfi.CurrencyDecimalDigits = 0;
            vwWithdrawalTransCurr.Columns["QUANTITY"].DisplayFormat.Format = nfi;

            vwWithdrawalTransCurr.Columns["VALUE"].DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            vwWithdrawalTransCurr.Columns["VALUE"].DisplayFormat.FormatString = "{0:#,0.00###}";

            // SelectData loads by the parent transaction id, and the ExtraFilter set above narrows
            // the rows to this payment line.
            var sourceTable = grdWithdrawalTransCurr.SelectData(withdrawalTransID);

            // Show the currencies for the currently select withdrawal
            grdWithdrawalTransCurr.DataSource = sourceTable;
        }
        #endregion Events
    }
}
