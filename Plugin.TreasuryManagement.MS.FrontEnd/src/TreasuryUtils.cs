/*
 * Helpers for treasury safe movements: translated labels for count and payment types, SQL list
 * filters, sequence numbers, and inserts into safe_counts and safe_count_details. Each database
 * helper checks TreasuryPlugin.BL.DB.Online and uses the central database when online, or
 * otherwise the concentrator database named by the caller. ExecuteCashMovement writes the header
 * row and returns its guid, with its id through an out parameter. ExecuteCashMovementDetail takes
 * that guid and id to link a detail row, so the header must be written first, and both return an
 * empty string when a step they check fails.
 */
using System.Collections.Generic;
using System.Linq;
using QUAVORIX.DbHelper;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Translation;

namespace Plugin.TreasuryManagement.MS.FrontEnd
{
    public static class TreasuryUtils
    {
        public const int FromCashRegister = 1;
        public const int FromAdmin = 2;

        /// <summary>
        /// Returns an empty string for Money2, Payment, Payment2, Expense, Avance and
        /// BrareVik_AvanceCash, so callers get no label for those kinds.
        /// </summary>
        public static string DecodeCountType(DbDrawerCountItem.CountType currentType)
        {
            switch (currentType)
            {
                case DbDrawerCountItem.CountType.Credit:
                    return Trl.T("Custom value");
                case DbDrawerCountItem.CountType.Drawer:
                    return Trl.T("Drawer total");
                case DbDrawerCountItem.CountType.Money:
                    return Trl.T("Notes and coins");
                case DbDrawerCountItem.CountType.Money2:
                case DbDrawerCountItem.CountType.Payment:
                case DbDrawerCountItem.CountType.Payment2:
                case DbDrawerCountItem.CountType.Expense:
                    break;
                case DbDrawerCountItem.CountType.CreditCard:
                    return Trl.T("Credit cards");
                case DbDrawerCountItem.CountType.Voucher:
                    return Trl.T("Vouchers");
                case DbDrawerCountItem.CountType.Cheque:
                    return Trl.T("Cheques");
                case DbDrawerCountItem.CountType.Avance:
                    break;
                case DbDrawerCountItem.CountType.BrareVik_AvanceCash:
                    break;
                case DbDrawerCountItem.CountType.Currency:
                    return Trl.T("Currencies");
            }
            // Also reached by any enum value that has no case above, so such values get an empty
            // label too.
            return "";
        }

        /// <summary>
        /// Maps each listed payment type to a translated label; None and any value without a case
        /// give an empty string.
        /// </summary>
        public static string DecodePaymentType(DbPayment.PaymentType currentType)
        {
            switch (currentType)
            {
                case DbPayment.PaymentType.Cash: return Trl.T("Cash");
                case DbPayment.PaymentType.CustomerCard: return Trl.T("Customer card");
                case DbPayment.PaymentType.CreditCard: return Trl.T("Credit cards");
                case DbPayment.PaymentType.Voucher: return Trl.T("Vouchers");
                case DbPayment.PaymentType.Cheque: return Trl.T("Cheques");
                case DbPayment.PaymentType.Subsidy: return Trl.T("Subsidies");
                case DbPayment.PaymentType.Debitors: return Trl.T("Debitors");

                case DbPayment.PaymentType.None:
                default: return "";
            }
        }

        /// <summary>
        /// Builds a fragment to append to an existing WHERE clause, starting with AND and ending
        /// with a space, each item rendered by SqlHelper.ToChar; for example, field "shop_id", two
        /// items and includeValues true give "AND shop_id IN (a, b) ", with a and b as ToChar
        /// renders them, while false gives NOT IN, and a null or empty list gives an empty string
        /// so no filter is added.
        /// </summary>
        public static string ListCondition<T>(string fieldName, List<T> items, bool includeValues)
        {
            if (items == null || items.Count == 0) return "";
            string comaList = "";
            for (int i = 0; i < items.Count; i++)
            {
                comaList += SqlHelper.ToChar(items[i]) + ", ";
            }
            // The list is non-empty here, so the trailing ", " left by the loop is always present
            // to strip.
            comaList = comaList.Substring(0, comaList.Length - 2);
            string op = includeValues ? "IN" : "NOT IN";
            return string.Format("AND {0} {1} ({2}) ", fieldName, op, comaList);
        }

        /// <summary>
        /// Offline, the concentrator supplies the next number for tableName in databaseName;
        /// online, CentralDbGetNextVal supplies it and receives only tableName. Any exception
        /// returns countSeq, which is 0 unless the concentrator call had already set it, so callers
        /// can receive 0 as an id.
        /// </summary>
        public static int GetNextSequence(string databaseName, string tableName)
        {
            int countSeq = 0;
            string strErr = "";
            try
            {
                if (!TreasuryPlugin.BL.DB.Online)
                {
                    TreasuryPlugin.Concentrator.GetNextSequenceNum(databaseName, tableName, out countSeq, out strErr);
                    return countSeq;
                }
                else
                    return TreasuryPlugin.BL.DB.CentralDbGetNextVal(tableName);
            }
            catch (System.Exception ex)
            {
                strErr += ex.Message;
                return countSeq;
            }
        }

        /// <summary>
        /// Inserts one safe_counts row for a deposit or withdrawal and returns the row's new guid,
        /// with its id in safeCountId; both are obtained before the insert, the guid from the shop
        /// code and the id from the safe_counts sequence.
        /// </summary>
        public static string ExecuteCashMovement(string concentratorDbName, int shopCode, int safeId, int operatorId
            , System.DateTime refDate, decimal amount, int causalID,
            CausalType causalType, FundType fundType, SafeSpecialAction? specialAction, string comment
            , int tillId, int currencyId, System.DateTime recordDate, out int safeCountId)
        {
            string guid = QUAVORIX.Concentrator.Counters.Guid.GetGuid(shopCode);

            safeCountId = GetNextSequence(concentratorDbName, "safe_counts");

            // the stored value is relative with sign depending on type: deposit (positive) / withdrawal (negative)
            decimal storedAmount = 0;

            // fund
            string fundColumnName = "";
            // Both funds follow the same sign rule, with deposits stored as given and any other
            // causal type negated, so a withdrawal of 50 is stored as -50; only the target column
            // differs.
            if (fundType == FundType.CashFund)
            {
                fundColumnName = "cash_fund_amount";
                if (causalType == CausalType.DepositType) storedAmount = amount;
                else storedAmount = amount * -1;
            }
            else {
                fundColumnName = "safe_fund_amount";
                if (causalType == CausalType.DepositType) storedAmount = amount;
                else storedAmount = amount * -1;
            }

            // Optional columns appear only when set: special_action when specialAction has a
            // value, till_id when tillId is nonzero, currency_id when currencyId is nonzero.
            // Placeholders 12 to 15 add column names and 6, 10 and 11 add matching values, each
            // carrying its own comma so both lists stay aligned; with only tillId 4 set, the
            // columns end ", till_id " and the values end ",4".
            string query = string.Format("insert into safe_counts (id, guid, safe_id, record_date, bookkeeping_date, {12}, {13} causal_id, operator_id, comment_text {14} {15}) VALUES ({0},{1},{2},{3},{4},{5},{6}{7},{8},{9}{10}{11})", safeCountId
                        , SqlHelper.Quote(guid)
                        , safeId
                        , SqlHelper.TO_DATE(recordDate)
                        , SqlHelper.TO_DATE(refDate)
                        , SqlHelper.TO_NUMBER(storedAmount) 
                        , specialAction == null ? "" : (int)specialAction + ","
                        , causalID
                        , operatorId
                        , SqlHelper.Quote(comment)
                        , tillId == 0 ? "" : "," + System.Convert.ToString(tillId)
                        , currencyId == 0 ? "" : "," + System.Convert.ToString(currencyId)
                        , fundColumnName
                        , specialAction == null ? "" : "special_action,"
                        , tillId == 0 ? "" : ", till_id "
                        , currencyId == 0 ? "" : ", currency_id");

            int noAffectedRows;
            string ErrMsg;
            // Online, the insert goes to the central database; offline, a failed concentrator
            // insert logs the message, resets safeCountId to 0 and returns an empty string instead
            // of the guid.
            if (TreasuryPlugin.BL.DB.Online)
                noAffectedRows = TreasuryPlugin.BL.DB.CentralDbExecuteNonQuery(query);
            else if (!TreasuryPlugin.Concentrator.ExecuteNonQuery(concentratorDbName, query, true, out noAffectedRows, out ErrMsg))
            {
                QUAVORIX.Debug.Trace.Log("Add safe movement to concentrator failed: {0}", ErrMsg);
                safeCountId = 0;
                return string.Empty;
            }

            return guid;
        }

        /// <summary>
        /// Adds one safe_count_details row under the header given by safeCountGuid and safeCountId,
        /// after finding the safe_count_items row whose amount equals value and whose currency
        /// matches. Returns the new detail guid, or an empty string when the offline select fails,
        /// no item matches, or the offline insert fails.
        /// </summary>
        public static string ExecuteCashMovementDetail(string concentratorDbName, int shopCode, string safeCountGuid, int safeCountId 
            , decimal quantity, decimal value, SafeCountDetailType amountType, int currencyId)
        {
            string ErrMsg;
            string guid = QUAVORIX.Concentrator.Counters.Guid.GetGuid(shopCode);
            int detailId = GetNextSequence(concentratorDbName, "safe_count_details");

            #region retrieve item id
            // currencyId 0 means no currency and matches items with a null currency_id; currencyId
            // 2 gives "currency_id =2".
            string query = string.Format("select id from safe_count_items where amount = {0} and currency_id{1}"
                , SqlHelper.TO_NUMBER(value)
                , currencyId == 0 ? " is null" : " =" + System.Convert.ToString(currencyId));

            System.Data.DataTable dt;
            if (TreasuryPlugin.BL.DB.Online)
                dt = TreasuryPlugin.BL.DB.CentralDbSelectDataTable(query);
            else
            {
                TreasuryPlugin.Concentrator.SelectDataTable(concentratorDbName, query, out dt, out ErrMsg);
                // Offline, a null table counts as a failed select, and its error message is
                // logged.
                if (dt == null)
                {
                    QUAVORIX.Debug.Trace.Log("Retrieve safe count item failed: {0}", ErrMsg);
                    return string.Empty;
                }
            }

            if (dt.Rows.Count == 0)
            {
                QUAVORIX.Debug.Trace.Log("Retrieve safe item item failed: no record found in safe_count_items for value={0}", value);
                return string.Empty;
            }
            // With several matching items, the first returned row is used; the cast needs id to
            // come back as an int.
            int currencyItemId = (int)dt.Rows[0]["id"];
            #endregion

            // The detail stores the value used for the item lookup together with its quantity, and
            // amountType as its integer value.
            query = string.Format("insert into safe_count_details (id, guid, safe_count_id, safe_count_guid, safe_count_item_id, amount_type, quantity, value) VALUES ({0},{1},{2},{3},{4},{5},{6},{7})", detailId
                        , SqlHelper.Quote(guid)
                        , safeCountId
                        , SqlHelper.Quote(safeCountGuid)
                        , currencyItemId
                        , (int)amountType
                        , SqlHelper.TO_NUMBER(quantity)
                        , SqlHelper.TO_NUMBER(value));

            int noAffectedRows;
            // Uses the same online and offline split as the header insert; only an offline failure
            // is logged and returned as an empty string.
            if (TreasuryPlugin.BL.DB.Online)
                noAffectedRows = TreasuryPlugin.BL.DB.CentralDbExecuteNonQuery(query);
            else if(!TreasuryPlugin.Concentrator.ExecuteNonQuery(concentratorDbName, query, true, out noAffectedRows, out ErrMsg))
            {
                QUAVORIX.Debug.Trace.Log("Add safe movement detail to concentrator failed: {0}", ErrMsg);
                return string.Empty;
            }
            return guid;
        }
    }
}
