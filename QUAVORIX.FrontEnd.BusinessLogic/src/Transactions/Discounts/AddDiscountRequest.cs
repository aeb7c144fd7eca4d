/*
 * Requests a discount by a required code, with an optional manual value.
 */
using System.ComponentModel.DataAnnotations;
using QUAVORIX.FrontEnd.BusinessLogic.Adapters;
using QUAVORIX.FrontEnd.BusinessLogic.Transactions.Validation;

namespace QUAVORIX.FrontEnd.BusinessLogic.Transactions.Discounts
{
    public class AddDiscountRequest : RequestBase
    {
        [Required]
        public string Code { get; set; }

        /// <summary>
        /// AllowNull lets ManualValue be omitted. When it is given, values such as 0 or -5 fail.
        /// </summary>
        [GreaterThanDecimal(0, AllowNull = true)]
        public decimal? ManualValue { get; set; }
    }
}
