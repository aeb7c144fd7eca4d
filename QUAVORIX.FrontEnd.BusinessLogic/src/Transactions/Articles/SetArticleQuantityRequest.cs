/*
 * Validates a quantity change. Exactly one of Quantity or NotCountedQty must be set, and the set
 * one must be strictly positive. Each failure flags its members separately.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using QUAVORIX.FrontEnd.BusinessLogic.Adapters;

namespace QUAVORIX.FrontEnd.BusinessLogic.Transactions.Articles
{
    public class SetArticleQuantityRequest : RequestBase, IValidatableObject
    {
        public int? Quantity { get; set; }

        public decimal? NotCountedQty { get; set; }

        public IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
        {
            // Both null or both set fail here. When both are null, no further checks yield
            // anything.
            if (Quantity.HasValue == NotCountedQty.HasValue)
            {
                yield return new ValidationResult("One and only one between 'Quantity' and 'NotCountedQty' must be valued.", new List<string> { nameof(Quantity) });
                yield return new ValidationResult("One and only one between 'Quantity' and 'NotCountedQty' must be valued.", new List<string> { nameof(NotCountedQty) });
            }
            if (Quantity.HasValue)
            {
                // A Quantity of 0 or -1 fails, and 1 passes.
                if (Quantity <= 0)
                {
                    yield return new ValidationResult("Must be a value greater than zero.", new List<string> { nameof(Quantity) });
                }
            }
            if(NotCountedQty.HasValue)
            {
                // Any positive fraction, such as 0.001, passes, while 0 and below fail.
                if (NotCountedQty <= 0)
                {
                    yield return new ValidationResult("Must be a value greater than zero.", new List<string> { nameof(NotCountedQty) });
                }
            }
        }
    }
}
