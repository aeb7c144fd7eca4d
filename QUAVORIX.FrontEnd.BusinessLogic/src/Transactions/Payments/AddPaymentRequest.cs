/*
 * Requests a payment by a required code and amount. Required cannot fail on a non-nullable
 * decimal, so 0 and negative amounts pass.
 */
using System.ComponentModel.DataAnnotations;
using QUAVORIX.FrontEnd.BusinessLogic.Adapters;

namespace QUAVORIX.FrontEnd.BusinessLogic.Transactions.Payments
{
    public class AddPaymentRequest : RequestBase
    {
        [Required]
        public string Code { get; set; }
        
        [Required]
        public decimal Amount { get; set; }
    }
}
