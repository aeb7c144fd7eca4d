/*
 * Shows, for the selected transaction, its loyalty send statuses, loyalty customer, coupons and
 * vouchers, read from four trans_loyalty_* child tables. The designer wires four controller events
 * to the public handlers here. LoadExtraRecordData attaches the child tables to the record.
 * AssignUnboundedControls relies on those attached tables: it resets every control, then fills
 * each panel, turning stored integer codes into Italian labels for the status grid. Edited
 * statuses go back either through SaveExtraRecordData (combo value) or btnUpdateStatus_Click,
 * which maps the labels back to integers and updates each grid row matched by hash_code.
 */
using System;
using System.Data;
using System.Linq;
using System.Collections.Generic;
using System.Windows.Forms;
using QUAVORIX.Utilities;
using QUAVORIX.SharedData.DbData;
using DevExpress.XtraTab;
using DevExpress.XtraEditors;
using QUAVORIX.Admin.Components;
using QUAVORIX.DbHelper;
using QUAVORIX.Translation;

namespace Plugin.Alleria.Admin.Forms
{
    public partial class AlleriaTransactionForm : FormBase
    {
        public AlleriaTransactionForm() : base()
        {
            InitializeComponent();

            // Promotions are read once per form instance and used only to label coupon promotion
            // codes. When the query returns nothing, _promotions stays null, and the ?. in
            // _loadAndBoundCoupons then leaves the raw codes.
            var recordset = Globals.SelectTable("promotions", "SELECT * FROM promotions ORDER BY description");
            if (recordset != null && recordset.RecordCount > 0)
            {
                _promotions = new List<DbDataRecord>();

                for (int i = 0; i < recordset.RecordCount; i++)
                {
                    _promotions.Add(recordset.GetRecord(i));
                }
            }
        }

        #region  Db Controller Events

        /// <summary>
        /// Each child table is filtered by the parent record's ID and attached under its own table
        /// name. The _getDbDataRecord and _getDbDataTable helpers later look them up by these same
        /// names, so the strings must match.
        /// </summary>
        public void LoadExtraRecordData(DbDataRecord record)
        {
            var sql = string.Format("SELECT * FROM trans_loyalty_statuses WHERE transaction_id = {0}", record.ID);
            var extraData = Globals.SelectTable("trans_loyalty_statuses", sql);
            record.AddTable(extraData);

            sql = string.Format("SELECT * FROM trans_loyalty_customers WHERE transaction_id = {0}", record.ID);
            extraData = Globals.SelectTable("trans_loyalty_customers", sql);
            record.AddTable(extraData);

            sql = string.Format("SELECT * FROM trans_loyalty_coupons WHERE transaction_id = {0}", record.ID);
            extraData = Globals.SelectTable("trans_loyalty_coupons", sql);
            record.AddTable(extraData);

            sql = string.Format("SELECT * FROM trans_loyalty_vouchers WHERE transaction_id = {0}", record.ID);
            extraData = Globals.SelectTable("trans_loyalty_vouchers", sql);
            record.AddTable(extraData);
        }

        /// <summary>
        /// Writes back only the send status, and only when exactly one status row is attached. With
        /// zero or several status rows, nothing is stored here.
        /// </summary>
        public void SaveExtraRecordData(DbDataRecord record)
        {
            var extraData = _getDbDataRecord(record, "trans_loyalty_statuses");
            if (extraData != null)
            {
                // While the first combo item is selected, the pending-attempts editor value is stored
                // instead of the combo value.
                extraData["send_status"] = cmbLoyaltySendStatus.SelectedIndex == 0 ?
                    txtPendingAttempts.EditValue : cmbLoyaltySendStatus.EditValue;
                // The parent record is passed to UpdateRecord, not the status row that was just
                // changed.
                Globals.UpdateRecord(ref record);
            }

            _getDbDataRecord(record, "trans_loyalty_customers");
        }

        public void AssignUnboundedControls(DbDataTable table)
        {
            // Clearing first means a panel whose child table is missing or empty shows reset
            // values instead of the previous transaction's data.
            ClearExtraControls();
            _loadAndBoundStatuses(table);
            _loadAndBoundCustomers(table);
            _loadAndBoundCoupons(table);
            _loadAndBoundVoucher(table);
        }

        private void _loadAndBoundStatuses(DbDataTable table)
        {
            var extraData = _getDbDataTable(table, "trans_loyalty_statuses");

            if (extraData == null)
                return;

            // The grid shows display strings, so a new DataTable is built instead of binding the
            // stored rows. transaction_id and hash_code have no grid column, because
            // AutoPopulateColumns is off. They ride along hidden so btnUpdateStatus_Click can find
            // the matching stored row.
            var dataTable = new DataTable();
            dataTable.Columns.Add(new DataColumn("transaction_id", typeof(int)));
            dataTable.Columns.Add(new DataColumn("hash_code", typeof(int)));
            dataTable.Columns.Add(new DataColumn("send_status", typeof(string)));
            dataTable.Columns.Add(new DataColumn("last_send_timestamp", typeof(DateTime)));
            dataTable.Columns.Add(new DataColumn("transaction_type", typeof(string)));
            dataTable.Columns.Add(new DataColumn("message", typeof(string)));

            for (var i = 0; i < extraData.RecordCount; i++)
            {
                var row = extraData.GetRecord(i);
                var designRow = dataTable.NewRow();
                designRow["transaction_id"] = SafeConvert.ToInt32(row["transaction_id"]);
                designRow["hash_code"] = SafeConvert.ToInt32(row["hash_code"]);

                // A null or unreadable send_status becomes 0. Negative values show "Da inviare", 1
                // shows "Inviato", 0 shows "Invio Fallito", and every other value shows
                // "Da non inviare".
                var sendStatus = SafeConvert.ToInt32(row["send_status"], 0);
                string sendStatusLabel;
                if (sendStatus < 0)
                    sendStatusLabel = "Da inviare";
                else
                    sendStatusLabel = sendStatus == 1 ? "Inviato" : sendStatus == 0 ? "Invio Fallito" : "Da non inviare";

                designRow["send_status"] = sendStatusLabel;
                designRow["last_send_timestamp"] = row["last_send_timestamp"];

                // Only 0 or an unreadable value maps to "Inserisci"; any other value, for example
                // 1 or 5, shows "Cancella" and is saved back as 1.
                designRow["transaction_type"] = SafeConvert.ToInt32(row["transaction_type"], 0) == 0 ? "Inserisci" : "Cancella";
                designRow["message"] = row["message"];
                dataTable.Rows.Add(designRow);
            }

            grdStatuses.DataSource = dataTable;
        }

        private void _loadAndBoundCustomers(DbDataTable table)
        {
            // Uses the single-record helper, so the customer panel fills only when exactly one
            // customer row is attached.
            var extraData = _getDbDataRecord(table, "trans_loyalty_customers");

            if (extraData == null)
                return;

            txtLoyaltyCardNum.Text = SafeConvert.ToString(extraData["card_num"]);
            txtFirstName.Text = SafeConvert.ToString(extraData["first_name"]);
            txtLastName.Text = SafeConvert.ToString(extraData["last_name"]);
            txtEmail.Text = SafeConvert.ToString(extraData["email"]);
            // This is the only place that replaces the "9999" set by the designer and the "----"
            // set by ClearExtraControls.
            lblOriginalPoints.Text = SafeConvert.ToString(extraData["original_points"]);
        }

        private void _loadAndBoundCoupons(DbDataTable table)
        {
            var extraData = _getDbDataTable(table, "trans_loyalty_coupons");

            if (extraData == null)
                return;

            var dataTable = new DataTable();
            dataTable.Columns.Add(new DataColumn("coupon_code", typeof(string)));
            dataTable.Columns.Add(new DataColumn("description", typeof(string)));
            dataTable.Columns.Add(new DataColumn("is_valid", typeof(bool)));
            dataTable.Columns.Add(new DataColumn("status", typeof(string)));
            dataTable.Columns.Add(new DataColumn("promotion_code", typeof(string)));

            for (var i = 0; i < extraData.RecordCount; i++)
            {
                var currentRecord = extraData.GetRecord(i);
                var designRow = dataTable.NewRow();

                designRow["coupon_code"] = currentRecord["coupon_code"];
                designRow["description"] = currentRecord["description"];
                designRow["is_valid"] = currentRecord["is_valid"];

                // The stored status text is shown through the translation lookup, not as stored.
                designRow["status"] = Trl.T(SafeConvert.ToString(currentRecord["status"]));
                designRow["promotion_code"] = currentRecord["promotion_code"];

                // Matches on the string form of the code. On a match the cell becomes "code
                // description": code P1 with description Spring gives "P1 Spring". With no match
                // the raw code stays.
                var promotion = _promotions?.FirstOrDefault(p =>
                    SafeConvert.ToString(p["code"]) == SafeConvert.ToString(currentRecord["promotion_code"]));
                if (promotion != null)
                {
                    designRow["promotion_code"] = $"{promotion["code"]} {promotion["description"]}";
                }
                dataTable.Rows.Add(designRow);
            }

            grdCoupons.DataSource = dataTable;
        }

        private void _loadAndBoundVoucher(DbDataTable table)
        {
            // Same rules as the coupon grid: one selected parent record and at least one voucher
            // row, otherwise the grid keeps the null source set by ClearExtraControls.
            var extraData = _getDbDataTable(table, "trans_loyalty_vouchers");

            if (extraData == null)
                return;

            var dataTable = new DataTable();
            dataTable.Columns.Add(new DataColumn("voucher_code", typeof(string)));
            dataTable.Columns.Add(new DataColumn("description", typeof(string)));
            dataTable.Columns.Add(new DataColumn("is_exclusive", typeof(bool)));
            dataTable.Columns.Add(new DataColumn("voucher_burn_code", typeof(string)));

            for (var i = 0; i < extraData.RecordCount; i++)
            {
                var currentRecord = extraData.GetRecord(i);
                var designRow = dataTable.NewRow();

                designRow["voucher_code"] = currentRecord["voucher_code"];
                designRow["description"] = currentRecord["description"];
                designRow["is_exclusive"] = currentRecord["is_exclusive"];
                designRow["voucher_burn_code"] = currentRecord["voucher_burn_code"];

                dataTable.Rows.Add(designRow);
            }

            grdVouchers.DataSource = dataTable;
        }

        public void ClearExtraControls()
        {
            // Value 2 selects the "Not to Send" item defined in the designer. The loaders never
            // set this combo, the last-send label or the message box, so after a load they keep
            // these reset values.
            cmbLoyaltySendStatus.EditValue = 2;
            txtLastSendAttempt.Text = "__/__/____ __:__:__";
            txtSendMessage.Text = string.Empty;
            txtLoyaltyCardNum.Text = string.Empty;
            txtFirstName.Text = string.Empty;
            txtLastName.Text = string.Empty;
            txtEmail.Text = string.Empty;
            lblOriginalPoints.Text = "----";
            grdStatuses.DataSource = null;
            grdCoupons.DataSource = null;
            grdVouchers.DataSource = null;
        }

        #endregion

        #region  Private Members

        /// <summary>
        /// Unwraps the parent only when exactly one record is selected. With zero or several
        /// selected, it returns null and callers skip their panel.
        /// </summary>
        private DbDataRecord _getDbDataRecord(DbDataTable table, string tableName)
        {
            if (table == null || table.RecordCount != 1)
                return null;

            var row = table.GetRecord(0);
            return _getDbDataRecord(row, tableName);
        }

        private DbDataRecord _getDbDataRecord(DbDataRecord record, string tableName)
        {
            if (record == null)
                return null;

            var extraData = record.GetTable(tableName);

            // Exactly one child row is required; an empty or multi-row child table yields null.
            if (extraData == null || extraData.RecordCount != 1)
                return null;

            return extraData.GetRecord(0);
        }

        private DbDataTable _getDbDataTable(DbDataTable table, string tableName)
        {
            // Also requires a single selected parent record.
            if (table == null || table.RecordCount != 1)
                return null;

            var row = table.GetRecord(0);
            return _getDbDataTable(row, tableName);
        }

        private DbDataTable _getDbDataTable(DbDataRecord record, string tableName)
        {
            if (record == null)
                return null;

            var extraData = record.GetTable(tableName);

            // Unlike the record variant, any number of rows from one upward is accepted; only a
            // missing or empty table gives null.
            if (extraData == null || extraData.RecordCount < 1)
                return null;

            return extraData;
        }

        #endregion

        #region Infro Types

        private void cmbLoyaltySendStatus_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The pending-attempts box is visible only while the first item ("Pending", value -1)
            // is selected. SaveExtraRecordData stores that box's value in the same case.
            txtPendingAttempts.Visible = cmbLoyaltySendStatus.SelectedIndex == 0;
        }

        private void btnUpdateStatus_Click(object sender, EventArgs eventArgs)
        {
            // The grid holds a DataTable only after _loadAndBoundStatuses has bound one; after a
            // clear it is null and nothing happens.
            var dataTable = grdStatuses.DataSource as DataTable;

            if (dataTable == null)
                return;

            // CurrentRecord is null unless exactly one record is selected.
            if (CurrentRecord == null)
                return;

            var extraData = CurrentRecord.GetTable("trans_loyalty_statuses");
            if (extraData == null)
                return;

            // Copied into a list so each grid row can be matched with a LINQ search.
            var extraDataRecords = new List<DbDataRecord>();
            for (int i = 0; i < extraData.RecordCount; i++)
            {
                extraDataRecords.Add(extraData.GetRecord(i));
            }

            foreach (DataRow row in dataTable.Rows)
            {
                var hashCode = SafeConvert.ToInt32(row["hash_code"]);
                // A grid row whose hash_code matches no attached status row is skipped. If two
                // stored rows share a hash, the first one is updated in memory.
                var record = extraDataRecords.FirstOrDefault(d => SafeConvert.ToInt32(d["hash_code"]) == hashCode);
                if (record == null)
                    continue;

                var transactionId = SafeConvert.ToInt32(row["transaction_id"]);
                // An empty or unreadable timestamp becomes DateTime.MinValue and is written as
                // that date.
                var lastDate = SafeConvert.ToDate(row["last_send_timestamp"], DateTime.MinValue);
                var status = SafeConvert.ToString(row["send_status"]);

                // Any text other than the three labels below, including the loader's "Da inviare",
                // becomes -10. The loader shows -10 again as "Da inviare", so the pending state
                // round-trips.
                int sendStatus = -10;
                switch (status)
                {
                    case "Inviato":
                        sendStatus = 1;
                        break;
                    case "Invio Fallito":
                        sendStatus = 0;
                        break;
                    case "Da non inviare":
                        sendStatus = 2;
                        break;
                    default:
                        break;
                }

                var typeStr = SafeConvert.ToString(row["transaction_type"]);
                // Unrecognised type text keeps 0, the same value as "Inserisci".
                int transactionType = 0;
                switch (typeStr)
                {
                    case "Inserisci":
                        transactionType = 0;
                        break;
                    case "Cancella":
                        transactionType = 1;
                        break;
                }
                var message = SafeConvert.ToString(row["message"]);

                // The in-memory row is updated as well, so the attached table matches the database
                // without a reload.
                record.SetPrimaryKey("transaction_id", transactionId);
                record["last_send_timestamp"] = lastDate;
                record["send_status"] = sendStatus;
                record["transaction_type"] = transactionType;
                record["message"] = message;

                // The WHERE clause matches on both transaction_id and hash_code. The message goes
                // through SqlHelper.Quote and the date through TO_DATE; the integers are inlined.
                var sql = $@"
UPDATE trans_loyalty_statuses 
SET 
  send_status = {sendStatus}, 
  last_send_timestamp = {SqlHelper.TO_DATE(lastDate, false)},
  transaction_type = {transactionType},
  message = {SqlHelper.Quote(message)}
WHERE transaction_id = {transactionId} AND hash_code = {hashCode}";

                // Each row runs as its own statement, so rows handled before an exception are
                // already written.
                Globals.Server.ExecuteSql(Globals.DbAlias, sql);
            }
        }

        #endregion
    }
}
