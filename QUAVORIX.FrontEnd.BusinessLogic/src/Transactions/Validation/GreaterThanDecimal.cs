using System;
using System.ComponentModel.DataAnnotations;

namespace QUAVORIX.FrontEnd.BusinessLogic.Transactions.Validation
{
    // Custom Validator
    public class GreaterThanDecimal : ValidationAttribute
    {
        /// <summary>
        /// The double bound is converted to decimal once in the constructor, because attribute
        /// arguments cannot be decimal.
        /// </summary>
        readonly decimal _val;

        public GreaterThanDecimal(double val)
        {
            _val = (decimal)val;
        }

        // Default value is set to false
        public bool AllowNull { get; set; }

        /// <summary>
        /// The comparison is strict, so with a bound of 0 the value 0 fails and 0.01 passes.
        /// </summary>
        public override bool IsValid(object value)
        {
            // Null values are valid only if AllowNull is true
            if (value == null)
                return AllowNull;

            // Check if decimal value is greater than the given value
            return Convert.ToDecimal(value) > _val;
        }
    }
}
