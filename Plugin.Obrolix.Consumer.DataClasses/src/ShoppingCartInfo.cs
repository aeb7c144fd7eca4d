/*
 * Top-level cart payload sent as JSON. It groups vendor and channel identifiers, notes, selling
 * mode, payment modes, loyalty card, shipping and billing details and coupon codes. Dates travel
 * as plain strings, so their format depends entirely on whoever fills them. Each vendor, channel
 * group and channel is given as a nullable numeric id alongside an external key.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace Plugin.Obrolix.Consumer.DataClasses
{
    public class ShoppingCartInfo
    {
        /// <summary>
        /// This is a string, not a DateTimeOffset, so no conversion or format check happens during
        /// serialization.
        /// </summary>
        [JsonProperty("dateTimeOffset")]
        public string DateTimeOffset { get; set; }
        [JsonProperty("deliveryOrPickupDesiredDate")]
        public string DeliveryOrPickupDesiredDate { get; set; }
        /// <summary>
        /// Nullable, so null serializes as a JSON null when only VendorExternalKey is filled.
        /// </summary>
        [JsonProperty("vendorId")]
        public int? VendorId { get; set; }
        [JsonProperty("vendorExternalKey")]
        public string VendorExternalKey { get; set; }

        [JsonProperty("channelGroupExternalKey")]
        public string ChannelGroupExternalKey { get; set; }

        [JsonProperty("channelGroupId")]
        public int? ChannelGroupId { get; set; }

        [JsonProperty("channelExternalKey")]
        public string ChannelExternalKey { get; set; }

        [JsonProperty("channelId")]
        public int? ChannelId { get; set; }

        [JsonProperty("notes")]
        public string Notes { get; set; }
        [JsonProperty("sellingMode")]
        public string SellingMode { get; set; }

        /// <summary>
        /// Set to an empty list by the constructor, so callers can add to it without a null check
        /// unless they replace it.
        /// </summary>
        [JsonProperty("paymentModes")]
        public List<PaymentMode> PaymentModes { get; set; }
        [JsonProperty("loyaltyCardId")]
        public string LoyaltyCardId { get; set; }
        [JsonProperty("languageKey")]
        public string LanguageKey { get; set; }
        [JsonProperty("shippingMethod")]
        public string ShippingMethod { get; set; }

        /// <summary>
        /// The constructor does not create this, so it stays null, and serializes as null, until
        /// assigned.
        /// </summary>
        [JsonProperty("shippingAddress")]
        public ShippingAddress ShippingAddress { get; set; }

        [JsonProperty("billingInfo")]
        public BillingInfo BillingInfo { get; set; }

        [JsonProperty("couponCodes")]
        public List<string> CouponCodes { get; set; }

        /// <summary>
        /// Only the two lists are created here, so a fresh cart serializes them as empty arrays
        /// rather than null.
        /// </summary>
        public ShoppingCartInfo()
        {
            this.CouponCodes = new List<string>();
            this.PaymentModes = new List<PaymentMode>();
        }
    }
}
