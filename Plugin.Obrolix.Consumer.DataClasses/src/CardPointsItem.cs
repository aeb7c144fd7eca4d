/*
 * JSON shape for one loyalty points entry: the promotion and loyalty program it refers to, the
 * action, the point count and whether it has been processed.
 */
using Newtonsoft.Json;

namespace Plugin.Obrolix.Consumer.DataClasses
{
    public class CardPointsItem
    {
        [JsonProperty("promoId")]
        public int PromoId { get; set; }

        [JsonProperty("loyaltyProgramId")]
        public int LoyaltyProgramId { get; set; }

        [JsonProperty("action")]
        public CardPointsAction Action { get; set; }

        [JsonProperty("points")]
        public int Points { get; set; }

        [JsonProperty("isProcessed")]
        public bool IsProcessed { get; set; }
    }
}
