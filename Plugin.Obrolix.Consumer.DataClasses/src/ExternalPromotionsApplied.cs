/*
 * One externally applied promotion: its code, its description, what it applies to and the decimal
 * amount it takes off.
 */
using Newtonsoft.Json;

namespace Plugin.Obrolix.Consumer.DataClasses
{
    public class ExternalPromotionsApplied
    {
        [JsonProperty("externalPromoCode")]
        public string ExternalPromoCode { get; set; }
        [JsonProperty("externalPromoDescription")]
        public string ExternalPromoDescription { get; set; }
        [JsonProperty("appliedTo")]
        public PromoAppliedTo AppliedTo { get; set; }
        /// <summary>
        /// Nullable, so it serializes as null when no target row is set.
        /// </summary>
        [JsonProperty("appliedToRowId")]
        public int? AppliedToRowId { get; set; }
        [JsonProperty("amountOff")]
        public decimal AmountOff { get; set; }
    }
}
