/*
 * Searches customers from a search request and returns the matches wrapped in an IResult.
 */
using System.Collections.Generic;

using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.BusinessLogic.Customers;
using QUAVORIX.FrontEnd.BusinessLogic.Result;


namespace QUAVORIX.FrontEnd.BusinessLogic.Adapters.Services
{
    public interface ICustomerService
    {
        IResult<IEnumerable<DbCustomer>> SearchCustomersByDescription(CustomerSearchRequest request);
    }
}
