/*
 * Turns a query result into a validity flag and an ErrorCode. The customer overload fails with
 * NotExistCustomerParam when the customer is null or an error text is present, and carries that
 * text as the message. The string overload fails with DbErrorRetrieveData on any error text,
 * attaching the parameters and the text through AddOnlyTrcFull. Success returns true with a null
 * error code.
 */
using System;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Utilities;
using QUAVORIX.Core.Debug;

namespace Plugin.OrderAndDelivery.SharedClasses.Customer
{
    [Serializable]
    public class CustomerValidator : IValidator<DbCustomer, string>
    {
        public (bool, ErrorCode) IsValid(DbCustomer customer, string errorMessage)
        {
            if (customer == null || !string.IsNullOrEmpty(errorMessage))
            {
                var errorCode = ErrorCode.Init(WebErrorCodes.ApiErrorCodes.NotExistCustomerParam);
                errorCode.Message = errorMessage;
                return (false, errorCode);
            }
            return (true, null);
        }
        public (bool, ErrorCode) IsValid(string paramsObject, string errorMessage)
        {
            if (!string.IsNullOrEmpty(errorMessage))
            {
                return (false, ErrorCode.Init(WebErrorCodes.ApiErrorCodes.DbErrorRetrieveData)
                    .Params(paramsObject).AddOnlyTrcFull(errorMessage));
            }
            return (true, null);
        }
    }
}
