/*
 * Builds the SQL text used by the Obrolix plugin, with every value written straight into the
 * statement. Profile queries find which web service profile applies and load its parameters;
 * EventToSendSql picks the transactions waiting to be sent; UpdateTransObrolixStatus and
 * RegisterAttempt record the outcome of each send.
 */
namespace Plugin.Obrolix.SharedClasses
{
    using System;
    using QUAVORIX.DbHelper;

    public static class SqlQueryBuilder
    {
        /// <summary>
        /// Selects the general profile, stored as the obrolix_settings row with id 0.
        /// </summary>
        public static string GeneralWebserviceProfile()
        {
            return @"SELECT * FROM obrolix_settings WHERE id=0";
        }

        /// <summary>
        /// For tableName "shops", whereClause "id" and id 5 this gives "SELECT obrolix_ws_profiles,
        /// obrolix_gift_causal_id FROM shops WHERE id = 5"; tableNameSelect prefixes both columns
        /// with a table name when a join makes them ambiguous.
        /// </summary>
        public static string WebserviceProfileId(string tableName, string whereClause, int id, string joinClause = null, string tableNameSelect = null)
        {
            string fieldAlias = "SELECT obrolix_ws_profiles, obrolix_gift_causal_id FROM ";

            if (!string.IsNullOrEmpty(tableNameSelect))
            {
                fieldAlias = "SELECT " + tableNameSelect + ".obrolix_ws_profiles, " + tableNameSelect + ".obrolix_gift_causal_id FROM ";
            }

            // joinClause is appended right after tableName with no space added, so it must start
            // with its own leading space.
            return fieldAlias +
                tableName +
                (!string.IsNullOrEmpty(joinClause) ? joinClause : string.Empty) +
                " WHERE " + whereClause + " = " + id;
        }

        public static string GiftCausalId(string tableName, string whereClause, int id, string joinClause = null)
        {
            return "SELECT obrolix_gift_causal_id FROM " +
                tableName +
                (!string.IsNullOrEmpty(joinClause) ? joinClause : string.Empty) +
                " WHERE " + whereClause + " = " + id;
        }

        public static string WebserviceParameters(int id)
        {
            return "SELECT url, client_id, client_secret, security_protocol, ws_timeout, training_url, training_client_id, training_client_secret " +
                   "FROM obrolix_ws_profiles " +
                   $"WHERE id = {id}";
        }

        public static string WebserviceParameters()
        {
            return "SELECT id, url, client_id, client_secret, security_protocol, ws_timeout , training_url, training_client_id, training_client_secret " +
                   "FROM obrolix_ws_profiles";
        }

        /// <summary>
        /// Returns rows in ToSend state that still have attempts left, in transaction order;
        /// is_storno is 1 when a linked row has a parent transaction number, and the till and shop
        /// come from the transaction.
        /// </summary>
        public static string EventToSendSql()
        {
            return "SELECT ths.*, (CASE WHEN tl.parent_trans_num IS NULL THEN 0 ELSE 1 END) " +
               "AS is_storno, t.till_id AS tillId, t.shop_id AS shopId " +
               "FROM trans_obrolix_status ths " +
               "LEFT JOIN transaction_links tl ON ths.transaction_id = tl.transaction_id " +
               "INNER JOIN transactions t ON t.ID = ths.transaction_id " +
               $"WHERE ths.status = {(int)Enums.ObrolixSendStatus.ToSend} " +
               "AND ths.residual_attempts > 0 ORDER BY ths.transaction_id";
        }

        /// <summary>
        /// Sets both the new status and the remaining attempt count of one transaction in a single
        /// statement.
        /// </summary>
        public static string UpdateTransObrolixStatus(int status, int numAttempts, long transId)
        {
            return "  UPDATE trans_obrolix_status " +
                   $"  SET status = {status}, " +
                   $"  residual_attempts = {numAttempts} " +
                   $"  WHERE transaction_id = {transId}";
        }

        /// <summary>
        /// serviceResponse and status go into the VALUES list verbatim, so callers must pass them
        /// already written as SQL literals.
        /// </summary>
        public static string RegisterAttempt(int logId, long transId, string serviceResponse, string status)
        {
            return "  INSERT INTO obrolix_logs (id, transaction_id, processing_date, webservice_response, sending_status) " +
                $"  VALUES ({logId},{transId},{SqlHelper.TO_DATE(DateTime.Now, false)},{serviceResponse},{status})";
        }

        public static string ProfitCenterLockedStatement(int profitCenterId)
        {
            return $"SELECT lock_multisplit FROM profit_centers WHERE id = {profitCenterId}";
        }
    }
}
