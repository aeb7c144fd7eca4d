/*
 * Builds a successful customer-add result of type Info that carries the added customer with an
 * empty message.
 */
using System;
using System.Collections.Generic;

namespace QUAVORIX.FrontEnd.BusinessLogic.Result
{
    public class SuccessCustomerAddResult : CustomerAddResult
    {
        public SuccessCustomerAddResult(BLogic.AddCustomerResult enumResult, TransCustomer customerAdded, IList<IResult<TransCustomer>> internalMessages = null) : base(enumResult, true, MessageTypes.Info, customerAdded, String.Empty)
        {
        }
    }
}
