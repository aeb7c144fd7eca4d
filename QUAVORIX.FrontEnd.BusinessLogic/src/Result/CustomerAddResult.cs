/*
 * Couples a customer-add outcome code with a general result about a TransCustomer; the public
 * constructor copies all of its fields from another result.
 */
namespace QUAVORIX.FrontEnd.BusinessLogic.Result
{
    public class CustomerAddResult : ResultBase<TransCustomer>
    {
        public BLogic.AddCustomerResult EnumResult { get; private set; }

        public CustomerAddResult(BLogic.AddCustomerResult enumResult, IResult<TransCustomer> result) : base(result.IsSuccessful, result.MessageType, result.ResultObject, result.ResultMessage,
                                                                                                                      result.IsInteractive, result.AdditionalResults)
        {
            this.EnumResult = enumResult;
        }

        protected CustomerAddResult(BLogic.AddCustomerResult enumResult, bool successfully, MessageTypes messageType, TransCustomer result, string message, bool isInteractive = true) : base(successfully, messageType, result, message, isInteractive)
        {
            this.EnumResult = enumResult;
        }

        /// <summary>
        /// Merges through ResultBase.Merge and rewraps the outcome, keeping this EnumResult.
        /// Because it hides the base method, it is only reached through a reference typed as
        /// CustomerAddResult.
        /// </summary>
        public CustomerAddResult Merge(IResult<TransCustomer> result)
        {
            var merged = base.Merge(result);
            return new CustomerAddResult(EnumResult, merged);
        }
    }
}
