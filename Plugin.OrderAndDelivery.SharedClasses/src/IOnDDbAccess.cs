using QUAVORIX.Core.DataClasses;
using QUAVORIX.DbHelper;
using System.ServiceModel;
using System;


namespace Plugin.OrderAndDelivery.SharedClasses
{
    /// <summary>
    /// Service contract shared by client and server; any change to a signature or known type must
    /// be made on both sides or calls fail to deserialize.
    /// </summary>
    [ServiceContract]
    //We need to tell the OperationsContract [ServiceKnownType(typeof(DBNull))]. Description of this problem can be found in the link bellow
    //http://forums.devarticles.com/net-framework-65/wcf-exception-the-data-contract-type-systemdbnull-is-not-expected-28336.html
    [ServiceKnownType(typeof(DBNull))]
    [ServiceKnownType(typeof(DbOndTransactions))]
    public interface IOnDDbAccess
    {
        /// <summary>
        /// Returns the next counter for the identifier in NextValue; maxValue bounds the counter,
        /// and failures come back as a DbFaultException fault.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(DbFaultException))]
        void GetNextCounter(string dbAlias, string identifier, Int32 maxValue, out Int32 NextValue);

        /// <summary>
        /// Inserts a record without an identity column; the int result and errorMessage are the
        /// only report of failure besides the fault.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(DbFaultException))]
        int InsertRecordNoId(string dbAlias, LocalDBClassBase record, out string errorMessage);

    }
}
