/*
 * Defines the callback for the end of a background credit card authorization, carrying its data,
 * an error message and an integer retry value.
 */
using QUAVORIX.Utilities;

namespace QUAVORIX.FrontEnd.Devices.Interfaces
{
    using SharedInterfaces;

    public delegate void BackgroundCreditCardAuthorizationTerminatedEvent(
        CreditCardAuthorization authData,
        string errorMessage,
        int retry);
}
