/*
 * Validates an add-article request through IValidatableObject. Exactly one of Code or Barcode must
 * name the article, and exactly one of Quantity or NotCountedQty must give the amount. The given
 * amount must not be zero. Each failed pairing rule yields one result per member, so both fields
 * are flagged.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using QUAVORIX.FrontEnd.BusinessLogic.Adapters;

namespace QUAVORIX.FrontEnd.BusinessLogic.Transactions.Articles
{
    public class AddArticleRequest : RequestBase, IValidatableObject
    {
        public string Code { get; set; }

        public string Barcode { get; set; }

        public string VisibilityCode { get; set; }

        public int? Quantity { get; set; }

        public decimal? NotCountedQty { get; set; }

        public decimal? ManualPrice { get; set; }

        public IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
        {
            // Comparing the two emptiness checks catches both cases at once: both empty and both
            // filled give true. An empty string counts as missing, the same as null.
            if (string.IsNullOrEmpty(Code) == string.IsNullOrEmpty(Barcode))
            {
                yield return new ValidationResult("One and only one between 'Code' and 'Barcode' must be valued.", new List<string> { nameof(Code) });
                yield return new ValidationResult("One and only one between 'Code' and 'Barcode' must be valued.", new List<string> { nameof(Barcode) });
            }
            // This uses the same pattern for the amounts. With neither set, the zero checks below
            // are skipped.
            if (Quantity.HasValue == NotCountedQty.HasValue)
            {
                yield return new ValidationResult("One and only one between 'Quantity' and 'NotCountedQty' must be valued.", new List<string> { nameof(Quantity) });
                yield return new ValidationResult("One and only one between 'Quantity' and 'NotCountedQty' must be valued.", new List<string> { nameof(NotCountedQty) });
            }
            if (Quantity.HasValue)
            {
                // Only zero is rejected, so a Quantity of -2 passes here, while
                // SetArticleQuantityRequest requires greater than zero.
                if (Quantity == 0)
                {
                    yield return new ValidationResult("Cannot be zero.", new List<string> { nameof(Quantity) });
                }
            }
            if (NotCountedQty.HasValue)
            {
                // If both amounts are set to zero, the pairing pair plus one zero result per field
                // gives four results from these checks.
                if (NotCountedQty == 0)
                {
                    yield return new ValidationResult("Cannot be zero.", new List<string> { nameof(NotCountedQty) });
                }
            }
        }
    }
}
