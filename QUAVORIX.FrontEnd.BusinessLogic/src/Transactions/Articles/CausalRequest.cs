/*
 * Requests a causal by numeric code and rejects code 0 with one translated message tied to
 * CausalCode.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using QUAVORIX.FrontEnd.BusinessLogic.Adapters;
using QUAVORIX.Translation;

namespace QUAVORIX.FrontEnd.BusinessLogic.Transactions.Articles
{
    public class CausalRequest : RequestBase, IValidatableObject
    {
        public int CausalCode { get; set; }
        public IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
        {
            // CausalCode is a non-nullable int, so an omitted value arrives as 0 and is caught
            // here. Negative codes pass.
            if (CausalCode == 0)
                yield return new ValidationResult(Trl.T("Causal code not found. Provide a causal code in the request."), new List<string> { nameof(CausalCode) });
        }
    }
}
