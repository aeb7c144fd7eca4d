/*
 * The handler gets the authorization data, the void flag and the TransPayment, and nothing is
 * returned.
 */
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;

namespace QUAVORIX.FrontEnd.BusinessLogic.Plugins
{
    public delegate void BeforeCreditCardOperationWithPaymentEvent(CreditCardAuthorization authorizationData, bool isVoid, TransPayment payment);
}
