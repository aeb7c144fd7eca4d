/*
 * Request body with a loyalty card number and a channel group key, both set through the
 * constructor and serialized under the JSON names shown.
 */
using Newtonsoft.Json;

namespace Plugin.Obrolix.Consumer.DataClasses
{
    public class WsCustomerRequest
    {
        [JsonProperty("channelGroupExternalKey")]
        public string ChannelGroupExternalKey { get; set; }

        [JsonProperty("cardNumber")]
        public string CardNumber { get; set; }

        public WsCustomerRequest(string cardNum, string channelGroup)
        {
            CardNumber = cardNum;
            ChannelGroupExternalKey = channelGroup;
        }
    }
}
