/*
 * Declares a validator contract that checks a customer or a string and returns validity plus an
 * error code.
 */
using QUAVORIX.Core.DataClasses;

namespace Plugin.OrderAndDelivery.SharedClasses.Customer
{
    public interface IValidator<T,T1>
    {
        (bool isValid, ErrorCode errorCode) IsValid(DbCustomer customer, string errorMessage);
        (bool isValid, ErrorCode errorCode) IsValid(string paramsObject, string errorMessage);
    }
}
