/*
 * Declares handler signatures for after a credit card operation, each receiving the authorization
 * data, its AuthorizationResult and whether the operation was a void.
 */
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;

namespace QUAVORIX.FrontEnd.BusinessLogic.Plugins
{
    /// <summary>
    /// This event is called after some credit card transaction
    /// </summary>
    [System.Obsolete("Use AfterCreditCardOperationWithPaymentEvent instead")]
    public delegate void AfterCreditCardOperationEvent(CreditCardAuthorization authorizationData, CreditCardAuthorization.AuthorizationResult authorizationResult, bool isVoid);

    /// <summary>
    /// Unlike the obsolete signature above, it also passes the TransPayment involved.
    /// </summary>
    public delegate void AfterCreditCardOperationWithPaymentEvent(CreditCardAuthorization authorizationData, CreditCardAuthorization.AuthorizationResult authorizationResult, bool isVoid, TransPayment payment);
}
