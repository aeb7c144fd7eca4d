/*
 * JSON shape of one discount the promotion engine reports. AppliedTo says whether it targets a row
 * or the whole order; for rows, AppliedToRowId refers to a CartItem RowId as numbered by WsCart.
 * Nullable fields stay null when the JSON leaves them out.
 */
using Newtonsoft.Json;

namespace Plugin.Obrolix.Consumer.DataClasses
{
    //List of the discounts that were applied.
    public class PromotionsApplied
    {
        [JsonProperty("appliedTo")]
        public PromoAppliedTo AppliedTo { get; set; }

        [JsonProperty("appliedToRowId")]
        public int? AppliedToRowId { get; set; }

        [JsonProperty("appliedQuantity")]
        public decimal? AppliedQuantity { get; set; }

        [JsonProperty("promoId")]
        public int PromoId { get; set; }

        [JsonProperty("amountOff")]
        public decimal AmountOff { get; set; }

        [JsonProperty("isNewItem")]
        public bool? IsNewItem { get; set; }

        [JsonProperty("isGift")]
        public bool IsGift { get; set; }

        /// <summary>
        /// Kept together with OriginalPrice; WsCart sends ReasonForPurchase as 1 for offered items
        /// and 0 otherwise.
        /// </summary>
        [JsonProperty("originalReasonForPurchase")]
        public int? OriginalReasonForPurchase { get; set; }

        [JsonProperty("originalPrice")]
        public decimal? OriginalPrice { get; set; }

        [JsonProperty("promoCode")]
        public string PromoCode { get; set; }
    }
}
