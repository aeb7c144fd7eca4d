using System.Collections.Generic;
using System.Data;
using QUAVORIX.Core.DataClasses;

namespace Plugin.OrderAndDelivery.SharedClasses.Customer
{
    /// <summary>
    /// Most queries return the result together with an error message instead of throwing.
    /// </summary>
    public interface ICustomerQueriesRepository
    {

        (DbCustomer customer, string errorMessage) GetByCardNum(DBConnection dbConnection, string cardNum);
   
        (List<DbCustomerAddress> deliveryAddresses, string errorMessage) GetDeliveryAddress(DBConnection dbConnection, int customerId);


        /// <summary>
        /// Retrieve all the subsidies for charging customer balance On &amp; D
        /// </summary>
        /// <param name="dbConnection">Db connection</param>
        /// <param name="customerId">Customer Guid</param>
        /// <returns>(Subsidies table, error message if any)</returns>
        (DataTable subsidies, string errorMessage) GetSubsidies(DBConnection dbConnection, int customerId);

        /// <summary>
        /// Retrieve pending topup payments which are pending authorization and authorization granted
        /// </summary>
        /// <param name="dBConnection">Database connection</param>
        /// <returns>Array of DbWebTopup</returns>
        DbWebTopup[] GetPendingTopupPayments(DBConnection dBConnection, string cardNum);
    
    }
}
