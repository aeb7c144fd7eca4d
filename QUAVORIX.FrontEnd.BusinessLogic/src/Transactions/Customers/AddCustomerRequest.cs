/*
 * Carries the card number of a customer to add. Required rejects null or empty values.
 */
using System.ComponentModel.DataAnnotations;
using QUAVORIX.FrontEnd.BusinessLogic.Adapters;

namespace QUAVORIX.FrontEnd.BusinessLogic.Transactions.Customers
{
    public class AddCustomerRequest : RequestBase
    {
        [Required]
        public string CardNum { get; set; }
    }
}
