/*
 * One payment method and the decimal amount paid with it.
 */
using Newtonsoft.Json;

namespace Plugin.Obrolix.Consumer.DataClasses
{
    public class PaymentMode
    {
        [JsonProperty("mode")]
        public string Mode { get; set; }

        [JsonProperty("amount")]
        public decimal Amount { get; set; }
    }
}
