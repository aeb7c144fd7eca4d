/*
 * JSON shape for the coupons one promotion yields: ids, quantity, a generated flag and the
 * individual codes, each described by CouponCodesInfo.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Plugin.Obrolix.Consumer.DataClasses
{
    public class CouponItem
    {
        [JsonProperty("promoId")]
        public int PromoId { get; set; }

        [JsonProperty("couponId")]
        public int CouponId { get; set; }

        [JsonProperty("quantity")]
        public int Quantity { get; set; }

        [JsonProperty("isGenerated")]
        public bool IsGenerated { get; set; }

        [JsonProperty("couponCodesInfo")]
        public List<CouponCodesInfo> CouponCodesInfo { get; set; }
    }
}
