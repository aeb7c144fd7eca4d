/*
 * Builds failed customer-add results of type Error with no customer attached; the message defaults
 * to an empty string, and the result is interactive unless isInteractive says otherwise.
 */
using System;

namespace QUAVORIX.FrontEnd.BusinessLogic.Result
{
    public class ErrorCustomerAddResult : CustomerAddResult
    {
        public ErrorCustomerAddResult(BLogic.AddCustomerResult enumResult) : base(enumResult, false, MessageTypes.Error, null, String.Empty)
        {

        }

        public ErrorCustomerAddResult(BLogic.AddCustomerResult enumResult, string errorMessage, bool isInteractive) : base(enumResult, false, MessageTypes.Error, null, errorMessage, isInteractive)
        {

        }

        public ErrorCustomerAddResult(BLogic.AddCustomerResult enumResult, string errorMessage) : base(enumResult, false, MessageTypes.Error, null, errorMessage)
        {

        }
    }
}
