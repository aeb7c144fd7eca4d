/*
 * JSON shape for one coupon code with its coupon id, validity window and promotion display texts;
 * Newtonsoft parses both validity dates into DateTime values.
 */
using Newtonsoft.Json;
using System;

namespace Plugin.Obrolix.Consumer.DataClasses
{
    public class CouponCodesInfo
    {
        [JsonProperty("code")]
        public string Code { get; set; }

        [JsonProperty("couponId")]
        public int CouponId { get; set; }

        [JsonProperty("validityStartDate")]
        public DateTime ValidityStartDate { get; set; }

        [JsonProperty("validityEndDate")]
        public DateTime ValidityEndDate { get; set; }

        [JsonProperty("promoFrontendName")]
        public string PromoFrontendName { get; set; }

        [JsonProperty("promoDetails")]
        public string PromoDetails { get; set; }
    }
}
