/*
 * Runs customer lookups through a DBConnection and returns most results paired with the error text
 * from the underlying call. A card number lookup first resolves an ID and then loads the customer
 * with GetCustomerByIDCentralDB. Hierarchy info reads customer_links in both directions. When a
 * link query reports an error, the same SQL runs once more through the connection's BL.DB. Card
 * numbers are quoted with SqlHelper, and integer IDs are inserted into the SQL directly.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.DbHelper;

namespace Plugin.OrderAndDelivery.SharedClasses.Customer
{
    [Serializable]
    public class CustomerQueriesRepository : ICustomerQueriesRepository
    {
        public (DbCustomer, string) GetByCardNum(DBConnection dbConnection, string cardNum)
        {
            DbCustomer customer;
            // A missing card and a failed query both yield zero; a failed query reports its
            // error text, a missing card is reported as not found.
            var customerId = dbConnection.SelectScalar("SELECT id FROM customers WHERE card_num = " + SqlHelper.Quote(cardNum), out string errorMessage);

            if (customerId == 0)
                return (null, string.IsNullOrEmpty(errorMessage) ? $"Customer with card num '{cardNum}' was not found." : errorMessage);

            // The error text from this second step is returned along with the customer, so callers
            // must check both parts.
            customer = dbConnection.GetCustomerByIDCentralDB(customerId, out string error, true);

            return (customer, error);
        }

        /// <summary>
        /// Negative IDs skip the query and return a null list with an empty error; zero still runs
        /// the query.
        /// </summary>
        public (List<DbCustomerAddress>, string) GetDeliveryAddress(DBConnection dbConnection, int customerId)
        {
            if (customerId >= 0)
            {
                var deliveryAddresses = dbConnection.SelectDeliveryAddresses(customerId, out string errorMessage);
                return (deliveryAddresses, errorMessage);
            }
            return (null, string.Empty);
        }
        /// <summary>
        /// Rows come back ordered by priority, and the error text is whatever SelectDataTable
        /// reported.
        /// </summary>
        public (DataTable, string) GetSubsidies(DBConnection dbConnection, int customerId)
        {
            var dataTable = dbConnection.SelectDataTable($"SELECT * FROM customer_subsidies WHERE customer_id = {customerId} ORDER BY priority", out string errorMessage);

            return (dataTable, errorMessage);
        }
        /// <summary>
        /// Each direction is queried separately, so either array may be null while the dictionary
        /// still holds both keys.
        /// </summary>
        public Dictionary<string, object> GetHierarchyInfo(DBConnection dbConnection, int customerId)
        {
            return new Dictionary<string, object>
            {
                { "ancestors", GetAncestors(dbConnection, customerId ) },
                { "descendants", GetDescendants(dbConnection, customerId) }
            };
        }

        /// <summary>
        /// Returns the raw id column values of the customer's ancestors as objects, without
        /// converting them to int.
        /// </summary>
        private object[] GetAncestors(DBConnection dbConnection, int customerId)
        {
            var queryGetAncestorsId = $"SELECT ancestor_id as id FROM customer_links WHERE descendant_id = {customerId}";
            var ancestorsIdNewDb = dbConnection.SelectDataTable(queryGetAncestorsId, out string errorMessage);

            // A non-empty error switches to ExecuteDataTable on BL.DB with the same SQL. If that
            // returns null, the method returns null, and the original error text is not passed on.
            if (!string.IsNullOrEmpty(errorMessage))
            {
                var ancestorsIdOldDb = dbConnection.BL.DB.ExecuteDataTable(queryGetAncestorsId);

                if (ancestorsIdOldDb == null)
                {
                    return null;
                }

                return ancestorsIdOldDb.AsEnumerable().Select(r => r["id"]).ToArray();

            }

            // With no error, a null table still yields null, while an empty table yields an empty
            // array.
            if (ancestorsIdNewDb == null)
            {
                return null;
            }

            return ancestorsIdNewDb.AsEnumerable().Select(r => r["id"]).ToArray();
        }
        /// <summary>
        /// Mirrors GetAncestors with the columns swapped, selecting descendants where this customer
        /// is the ancestor, with the same fallback and null rules.
        /// </summary>
        private object[] GetDescendants(DBConnection dbConnection, int customerId)
        {
            var queryGetDescendantsId = $"SELECT descendant_id as id FROM customer_links WHERE ancestor_id = {customerId}";
            var descendantsIdNewDb = dbConnection.SelectDataTable(queryGetDescendantsId, out string errorMessage);

            if (!string.IsNullOrEmpty(errorMessage))
            {
                var descendantsIdOldDb = dbConnection.BL.DB.ExecuteDataTable(queryGetDescendantsId);

                if (descendantsIdOldDb == null)
                {
                    return null;
                }

                return descendantsIdOldDb.AsEnumerable().Select(r => r["id"]).ToArray();

            }

            if (descendantsIdNewDb == null)
            {
                return null;
            }

            return descendantsIdNewDb.AsEnumerable().Select(r => r["id"]).ToArray();
        }

        /// <summary>
        /// Selects web payments for the card with authorization_state 4 and a balance write
        /// timestamp equal to DbWebTopup.PendingDateTime. The query's error text is discarded, and
        /// the table is handed straight to ConvertDataTable.
        /// </summary>
        public DbWebTopup[] GetPendingTopupPayments(DBConnection dBConnection, string cardNum)
        {
            var queryGetPendingTopup = "SELECT * FROM web_payments " +
                "WHERE card_num = " + SqlHelper.Quote(cardNum) + " " +
                "AND authorization_state = 4 " +
                "AND balance_write_timestamp = " + SqlHelper.TO_DATE(DbWebTopup.PendingDateTime, false);
            return DbWebTopup.ConvertDataTable<DbWebTopup>(dBConnection.SelectDataTable(queryGetPendingTopup, out _));
        }
    }
}
