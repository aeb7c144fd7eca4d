/*
 * Finds a customer by card number and searches code-description pairs by description with a string
 * matching mode.
 */
using System.Collections.Generic;

using QUAVORIX.Core.DataClasses;

namespace QUAVORIX.FrontEnd.BusinessLogic.Adapters.Repositories
{
    public interface ICustomerRepository
    {
        DbCustomer GetByCardNum(string cardNum);

        IEnumerable<DbCodeDescription> GetByDescription(string description, StringMatchingMode searchMode);
    }
}
