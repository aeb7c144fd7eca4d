/*
 * Customer lookups that return data paired with an error text; CustomerQueriesRepository
 * implements it against a DBConnection.
 */
using System.Collections.Generic;
using System.Data;
using QUAVORIX.Core.DataClasses;

namespace Plugin.OrderAndDelivery.SharedClasses
{
    /// <summary>
    /// Customer queries interface for local/remote SQL queries
    /// </summary>
    public interface ICustomerQueriesRepository
    {
        (DbCustomer, string) GetByCardNum(DBConnection dbConnection, string getOrderParam);
        (List<DbCustomerAddress>, string) GetDeliveryAddress(DBConnection dbConnection, int customerId);
        (DataTable, string) GetSubsidies(DBConnection dbConnection, int customerId);
        /// <summary>
        /// In CustomerQueriesRepository, the dictionary holds ancestor and descendant id arrays
        /// under "ancestors" and "descendants".
        /// </summary>
        Dictionary<string, object> GetHierarchyInfo(DBConnection dbConnection, int customerId);

        /// <summary>
        /// Returns no error text, unlike the tuple-returning members.
        /// </summary>
        DbWebTopup[] GetPendingTopupPayments(DBConnection dbConnection, string cardNum);
    }
}
