/*
 * Reply to a coupon check that adds the service's isValid flag, result code and message to the
 * shared response fields.
 */
using Newtonsoft.Json;
using System;

namespace Plugin.Obrolix.Consumer.DataClasses
{
    [Serializable]
    public class CouponResponse : WsResponseBase
    {
        [JsonProperty("isValid")]
        public bool Valid { get; set; }

        [JsonProperty("resultCode")]
        public string ResultCode { get; set; }

        [JsonProperty("message")]
        public string Message { get; set; }
    }
}
