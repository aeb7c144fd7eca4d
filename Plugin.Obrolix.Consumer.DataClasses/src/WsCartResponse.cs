/*
 * Cart-calculation response exchanged as JSON through Newtonsoft.Json. The wsCart constructor
 * first runs the default constructor and then overwrites the identity, line and total fields from
 * the cart. The two NoObrolix decimals are plain fields marked JsonIgnore, so they travel only in
 * memory and never appear in the serialized payload.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Plugin.Obrolix.Consumer.DataClasses
{
    [Serializable]
    public class WsCartResponse : WsResponseBase
    {
        /// <summary>
        /// Starts every list as empty rather than null, so callers can add to them and the
        /// serializer writes an empty array. Info, Items and the string properties are not set here
        /// and stay null.
        /// </summary>
        public WsCartResponse()
    {
      this.Promos = new List<PromoInfo>();
      this.PromotionsApplied = new List<PromotionsApplied>();
      this.UpsellItems = new List<UpsellItem>();
      this.CardPointsItems = new List<CardPointsItem>();
      this.CouponItems = new List<CouponItem>();
      this.ExternalPromotionsApplied = new List<ExternalPromotionsApplied>();
      this.GrossAmountNoObrolix = 0M;
      this.NetTotalNoObrolix = 0M;
    }

    /// <summary>
    /// Copies the cart's totals into both the serialized totals and the NoObrolix fields, so the
    /// NoObrolix values keep the cart's own figures if the serialized totals are later replaced.
    /// </summary>
    public WsCartResponse(
      string externalOrderKey,
      string transactionGuid,
      WsCart wsCart)
      : this()
    {
      this.ExternalOrderKey = externalOrderKey;
      this.TransactionId = transactionGuid;
      this.Info = wsCart.Info;
      // Assigns the cart's list reference without copying it, so later changes to Items also show
      // up in wsCart.Items.
      this.Items = wsCart.Items;
      this.TotalAmountOff = wsCart.TotalAmountOff;
      this.TotalGross = wsCart.TotalGross;
      this.NetTotal = wsCart.NetTotal;
      this.GrossAmountNoObrolix = wsCart.TotalGross;
      this.NetTotalNoObrolix = wsCart.NetTotal;
      // Replaces the empty list created by this() with the cart's list. If
      // wsCart.PromotionsApplied is null, this property becomes null too.
      this.PromotionsApplied = wsCart.PromotionsApplied;
    }

    [JsonIgnore] public decimal GrossAmountNoObrolix;
    [JsonIgnore] public decimal NetTotalNoObrolix;

    [JsonProperty("promos")]
        public List<PromoInfo> Promos { get; set; }

        [JsonProperty("promotionsApplied")]
        public List<PromotionsApplied> PromotionsApplied { get; set; }

        [JsonProperty("upsellItems")]
        public List<UpsellItem> UpsellItems { get; set; }

        [JsonProperty("cardPointsItems")]
        public List<CardPointsItem> CardPointsItems { get; set; }

        [JsonProperty("couponItems")]
        public List<CouponItem> CouponItems { get; set; }

        [JsonProperty("externalOrderKey")]
        public string ExternalOrderKey { get; set; }

        [JsonProperty("transactionId")]
        public string TransactionId { get; set; }

        [JsonProperty("currency")]
        public string Currency { get; set; }

        [JsonProperty("info")]
        public ShoppingCartInfo Info { get; set; }

        [JsonProperty("totalGross")]
        public decimal TotalGross { get; set; }

        [JsonProperty("totalAmountOff")]
        public decimal TotalAmountOff { get; set; }

        /// <summary>
        /// Neither constructor sets PaymentRounding or Currency, so they stay 0 and null until
        /// assigned.
        /// </summary>
        [JsonProperty("paymentRounding")]
        public decimal PaymentRounding { get; set; }

        [JsonProperty("netTotal")]
        public decimal NetTotal { get; set; }

        [JsonProperty("items")]
        public List<CartItem> Items { get; set; }

        /// <summary>
        /// This list is not taken from the cart and stays the empty list made by the default
        /// constructor.
        /// </summary>
        [JsonProperty("externalPromotionsApplied")]
        public List<ExternalPromotionsApplied> ExternalPromotionsApplied { get; set; }
    }
}
