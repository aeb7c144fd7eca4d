/*
 * Searches customers by description in two steps. The repository first returns code matches, then
 * each match's Code loads the full customer by card number. A null match set becomes an info-level
 * ErrorResult with a translated message. Otherwise the loaded customers are wrapped in a
 * SuccessResult.
 */
using System.Collections.Generic;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.BusinessLogic.Adapters;
using QUAVORIX.FrontEnd.BusinessLogic.Adapters.Repositories;
using QUAVORIX.FrontEnd.BusinessLogic.Adapters.Services;
using QUAVORIX.FrontEnd.BusinessLogic.Result;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using QUAVORIX.Translation;

namespace QUAVORIX.FrontEnd.BusinessLogic.Customers
{
    public class CustomersService : ICustomerService
    {
        private readonly ICustomerRepository _repository;

        public CustomersService(ICustomerRepository repository)
        {
            _repository = repository;
        }

        public IResult<IEnumerable<DbCustomer>> SearchCustomersByDescription(CustomerSearchRequest request)
        {

            var codedesc =  _repository.GetByDescription(request.Description, request.SearchMode);
            // Only null counts as not found. An empty match set falls through and returns a
            // success with an empty list.
            if (codedesc == null)
            {
                return new ErrorResult<IEnumerable<DbCustomer>>(Trl.T("No customers found"), MessageTypes.Info, true);
            }

            var customers = new List<DbCustomer>();
            codedesc.ToList().ForEach(t =>
            {
                // There is one repository call per match, so 5 matches cost 6 lookups. Whatever
                // GetByCardNum returns is added as it is.
                customers.Add(_repository.GetByCardNum(t.Code));
            });

            return new SuccessResult<IEnumerable<DbCustomer>>(customers);
        }
    }

    public class CustomerSearchRequest : RequestBase
    {
        [Required]
        public string Description { get; set; }

        public StringMatchingMode SearchMode { get; set; }
    }

}
