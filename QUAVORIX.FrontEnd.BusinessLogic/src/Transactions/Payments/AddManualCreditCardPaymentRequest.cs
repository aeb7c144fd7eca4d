/*
 * Requests a manual card payment with a required payment code and an amount above zero. The card
 * code and card number are optional and carry no validation.
 */
using System.ComponentModel.DataAnnotations;
using QUAVORIX.FrontEnd.BusinessLogic.Adapters;
using QUAVORIX.FrontEnd.BusinessLogic.Transactions.Validation;

namespace QUAVORIX.FrontEnd.BusinessLogic.Transactions.Payments
{
    public class AddManualCreditCardPaymentRequest : RequestBase
    {
        [Required]
        public string PaymentCode { get; set; }

        /// <summary>
        /// An omitted Amount is 0 and fails the greater-than check.
        /// </summary>
        [Required]
        [GreaterThanDecimal(0)]
        public decimal Amount { get; set; }
        public int? CreditCardCode { get; set; }
        public string CardNumber { get; set; }
    }
}
