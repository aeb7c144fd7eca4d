using Newtonsoft.Json;

namespace Plugin.Obrolix.Consumer.DataClasses
{
    //Where should displayed what is the missing amount to get the upsell discount, and what would be the discount beginning with price of missing amount.
    public class UpsellItem
    {
        [JsonProperty("promoId")]
        public int PromoId { get; set; }

        /// <summary>
        /// Discount the customer would get after adding MissingAmount more to the cart.
        /// </summary>
        [JsonProperty("supposedAmountOff")]
        public decimal SupposedAmountOff { get; set; }

        [JsonProperty("missingAmount")]
        public decimal MissingAmount { get; set; }

        [JsonProperty("message")]
        public string Message { get; set; }
    }
}
