/*
 * Wraps a web payment as a transaction item, exposing its amount and id flag. GetCreditCardDetails
 * first confirms the payment is a credit card, using the database record for payments by id and
 * the payment's own type otherwise. Only then does it fetch authorization details, returning null
 * on any failed check or lookup.
 */
using System;
using System.Data.SqlClient;

using QUAVORIX.Core.Debug;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Concentrator;
using QUAVORIX.Concentrator.Client;
using QUAVORIX.DbHelper;
using QUAVORIX.Translation;
using QUAVORIX.SharedData;
using QUAVORIX.Utilities;
using QUAVORIX.FrontEnd.SharedClasses;
using QUAVORIX.FrontEnd.Server;
using QUAVORIX.FrontEnd.BusinessLogic;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;

namespace Plugin.OrderAndDelivery.SharedClasses
{
    public class TransZensaroPrepayment : TransItem
    {
        /// <summary>
        /// Null after the parameterless constructor; the properties then yield false and zero, and
        /// GetCreditCardDetails returns null.
        /// </summary>
        private WebPayments _payment;

        public TransZensaroPrepayment()
        {
        }

        public TransZensaroPrepayment(WebPayments payment)
        {
            _payment = payment;
        }

        public bool IsPaymentById => _payment?.IsPaymentById ?? false;

        public decimal Amount => _payment?.PaymentAmount ?? decimal.Zero;

        public WebPayments Payment => _payment;

        public CreditCardAuthorization GetCreditCardDetails(BLogic bl)
        {
            if (IsPaymentById)
            {
                // A missing database record counts as not a card.
                var dbPayment = bl.DB.GetPaymentByID(_payment.PaymentID);
                if (dbPayment == null
                    || dbPayment.Type != DbPayment.PaymentType.CreditCard)
                {
                    return null;
                }
            }
            else if (Payment?.PaymentType != WebPaymentType.CreditCard)
            {
                return null;
            }

            // The lookup fills ec, but it is not read here; failure just gives null.
            var ec = ErrorCode.Init();
            if (OnDUtils.GetCreditCardPaymentAuthorizationDetails(bl, _payment, true, out var ccauthorization, ref ec))
            {
                return ccauthorization;
            }

            return null;
        }
    }
}
