/*
 * Coupon payload that pairs a coupon code with a channel group key and a language key, serialized
 * with Newtonsoft.Json.
 */
using Newtonsoft.Json;

namespace Plugin.Obrolix.Consumer.DataClasses
{
    public class Coupon
    {
        [JsonProperty("code")]
        public string Code { get; set; }
        [JsonProperty("channelGroupExternalKey")]
        public string ChannelGroupExternalKey { get; set; }
        [JsonProperty("languageKey")]
        public string LanguageKey { get; set; }

        public Coupon()
        { }

        /// <summary>
        /// The track argument becomes the coupon code, and all three arguments are stored
        /// unchanged.
        /// </summary>
        public Coupon(string track, string channelGroup, string language)
        {
            this.Code = track;
            this.ChannelGroupExternalKey = channelGroup;
            this.LanguageKey = language;
        }
    }
}
