namespace QUAVORIX.DbHelper
{
    using System.Collections;
    using System.Collections.Generic;
    using System;
    using QUAVORIX.Core.DataClasses;

    /// <summary>
    /// A subsidies repository that can also be cloned, enumerated and written to a database for one
    /// customer.
    /// </summary>
    public interface IPersistableSubsidiesRepository : ICustomerSubsidiesRepository, IEnumerable<DbSubsidy>, IEnumerable, ICloneable
    {
        /// <summary>saves the repository</summary>
        /// <param name="dbAccess">
        ///     The database access to use for persisting the repository
        /// </param>
        /// <param name="customerId">
        ///     The customerId to associate to the subsidy repository when saving
        /// </param>
        /// <returns>a flag indicating whether the the repository was saved successfully</returns>
        bool SaveTo(
            IDataAccess dbAccess,
            int customerId);
    }
}
