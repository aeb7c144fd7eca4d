/*
 * Requests a currency payment by a required code and a positive amount.
 */
using System.ComponentModel.DataAnnotations;
using QUAVORIX.FrontEnd.BusinessLogic.Adapters;
using QUAVORIX.FrontEnd.BusinessLogic.Transactions.Validation;

namespace QUAVORIX.FrontEnd.BusinessLogic.Transactions.Payments
{
    public class AddCurrencyPaymentRequest : RequestBase
    {
        [Required]
        public string Code { get; set; }

        /// <summary>
        /// Required cannot fail on a non-nullable decimal, so an omitted amount arrives as 0 and
        /// GreaterThanDecimal(0) rejects it.
        /// </summary>
        [Required]
        [GreaterThanDecimal(0)]
        public decimal Amount { get; set; }
    }
}
