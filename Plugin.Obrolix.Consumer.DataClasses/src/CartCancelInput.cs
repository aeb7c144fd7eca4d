/*
 * Request body that cancels a cart transaction, serialized as transactionId and cancelReason.
 */
using Newtonsoft.Json;

namespace Plugin.Obrolix.Consumer.DataClasses
{
    public class CartCancelInput
    {
        [JsonProperty("transactionId")]
        public string TransactionId { get; set; }
        [JsonProperty("cancelReason")]
        public string CancelReason { get; set; }

        /// <summary>
        /// The order id is sent as the transaction id, and both values are stored as given,
        /// including null.
        /// </summary>
        public CartCancelInput(string orderId, string cancelReason)
        {
            this.TransactionId = orderId;
            this.CancelReason = cancelReason;
                
        }

    }
}
