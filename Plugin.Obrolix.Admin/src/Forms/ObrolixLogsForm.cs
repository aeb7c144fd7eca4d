/*
 * Searches the OBROLIX_LOGS send log by transaction date range and sending status, then shows the
 * results in a grid whose status cells are coloured by value. The search button handler builds a
 * SQL WHERE clause from whichever editors are filled in. It passes the full query to GetData,
 * which runs it through Globals.SelectDataTable, and binds the returned table to the grid. The
 * RowCellStyle handler then colours each SENDING_STATUS cell from the text made by the query's
 * CASE expression, so the status labels in the SQL and in the switch must match.
 */
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid;
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraGrid.Columns;
using QUAVORIX.Admin;
using QUAVORIX.Admin.Components;
using QUAVORIX.DbHelper;
using QUAVORIX.Translation;

namespace Plugin.Obrolix.Admin.Forms
{
    public partial class ObrolixLogsForm : FormBase
    {
        public ObrolixLogsForm()
        {
            InitializeComponent();
        }

        #region Event's

        /// <summary>
        /// Only editors that hold a value add a condition. If all three are empty, a message is
        /// shown, TotalData stays null and the grid keeps its previous rows.
        /// </summary>
        private void btnSearch_ObrolixSendEvents_Click(object sender, EventArgs e)
        {
            DataTable TotalData = null;

            // DateTime.MinValue is how an empty date editor reads here.
            if (dbDateEditFrom_ObrolixSendEvents.DateTime == DateTime.MinValue && dbDateEditTo_ObrolixSendEvents.DateTime == DateTime.MinValue && dbComboBoxStatus_ObrolixSendEvents.SelectedItem == null)
            {
                QUAVORIXMessageBox.Show(Trl.T("Filter is empty"), Trl.T("Information"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            else
            {
                // EditValue is read rather than the item's text, so the combo's value must parse
                // as a numeric status code, or be -1.
                string statusSelect = dbComboBoxStatus_ObrolixSendEvents.SelectedItem != null ? dbComboBoxStatus_ObrolixSendEvents.EditValue.ToString() : string.Empty;
                string sqlFilter = string.Empty;
                string appFilter = string.Empty;

                if (dbDateEditFrom_ObrolixSendEvents.DateTime != DateTime.MinValue)
                {
                    sqlFilter = " t.trans_date >= " + SqlHelper.TO_DATE(dbDateEditFrom_ObrolixSendEvents.DateTime, false);
                    // After the first condition, appFilter becomes " and " so later conditions are
                    // joined to it. The first condition has no leading connector.
                    appFilter = " and ";
                }
                if (dbDateEditTo_ObrolixSendEvents.DateTime != DateTime.MinValue)
                {
                    // AddDays(1) moves the upper bound to the next day, so rows later on the
                    // chosen day still match. For example, To = 5 March becomes trans_date < 6
                    // March.
                    sqlFilter += appFilter + "t.trans_date < " + SqlHelper.TO_DATE(dbDateEditTo_ObrolixSendEvents.DateTime.AddDays(1), false);
                    appFilter = " and ";
                }
                int statusValue;
                // "-1" is the "All" item, so no status condition is added and every status
                // matches.
                if (!string.IsNullOrEmpty(statusSelect) && !statusSelect.Equals("-1") && int.TryParse(statusSelect, out statusValue))
                {
                    // When no date was given, appFilter is still empty, so the status condition
                    // opens the clause. For example, status 1 alone gives WHERE ths.status = 1.
                    sqlFilter += appFilter + " ths.status = " + statusValue;
                }

                // The inner join keeps only logs that have a status row. The left join keeps logs
                // with no matching transaction; those rows have null trans_num and trans_date, and
                // any date condition drops them. Statuses outside 0 to 3 give a null
                // sending_status. residual_att subtracts the stored residual attempts from
                // attempts, reading a missing value as 0.
                string sqlEvent = "SELECT hl.transaction_id " +
                    ", t.trans_num, t.trans_date" +
                    ", hl.processing_date" +
                    ", CASE WHEN ths.status = 0 THEN 'Not send' WHEN ths.status = 1 THEN 'Sent' WHEN ths.status = 2 THEN 'To Send' WHEN ths.status = 3 THEN 'Aborted' END AS sending_status" +
                    ", (attempts - COALESCE(ths.residual_attempts,0)) AS residual_att" +
                    ", hl.webservice_response" +
                    " FROM OBROLIX_LOGS hl INNER JOIN TRANS_OBROLIX_STATUS ths ON hl.transaction_id = ths.transaction_id LEFT JOIN transactions t ON hl.transaction_id = t.id" +
                    (string.IsNullOrEmpty(sqlFilter) ? string.Empty : " WHERE " + sqlFilter);

                // GetData throws instead of returning null, and nothing catches it here, so a
                // failed query leaves the handler before the grid is touched.
                TotalData = GetData(sqlEvent);
            }
            if (TotalData != null)
            {
                // BeginUpdate and EndUpdate wrap the rebinding so the grid redraws once. The
                // finally block ends the update even if binding throws.
                gridControl_ObrolixSendEvents.BeginUpdate();
                try
                {
                    // Clearing DataSource first detaches the previous table before the new one is
                    // bound.
                    gridControl_ObrolixSendEvents.DataSource = null;
                    gridControl_ObrolixSendEvents.DataSource = TotalData;
                }
                finally
                {
                    gridControl_ObrolixSendEvents.EndUpdate();
                    // The search button is re-enabled only on this path, after a table was bound.
                    btnSearch.Enabled = true;
                }
            }
        }

        #endregion Event's

        private DataTable GetData(string query)
        {
            string tableName = "OBROLIX_LOGS";
            DataTable table = Globals.SelectDataTable(query);

            // A null table is turned into an exception, so callers only ever receive a table.
            if (table == null)
            {
                throw new ArgumentNullException(tableName + "is null");
            }
            return table;
        }

        /// <summary>
        /// Runs for each cell but changes only SENDING_STATUS cells. A value that matches no case,
        /// including a null converted to an empty string, keeps the default colour.
        /// </summary>
        private void gridView_ObrolixSendEvents_RowCellStyle(object sender, RowCellStyleEventArgs e)
        {
            GridView view = sender as GridView;
            // The column is compared by its upper-case FieldName, as set on gcStatus.
            if (e.Column.FieldName == "SENDING_STATUS")
            {
                var status = Convert.ToString(view.GetRowCellValue(e.RowHandle, "SENDING_STATUS"));

                switch (status)
                {
                    case "Sent":
                        e.Appearance.ForeColor = Color.Green;
                        break;

                    case "To Send":
                    case "Failed":
                        e.Appearance.ForeColor = Color.Orange;
                        break;

                    case "Aborted":
                        e.Appearance.ForeColor = Color.Red;
                        break;

                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Disposes the designer-created components only when called with disposing true, then lets
        /// the base form release its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
