/*
 * One cart row in the serialized cart JSON, identified by an integer row id and typed by
 * CartItemType.
 */
using Newtonsoft.Json;

namespace Plugin.Obrolix.Consumer.DataClasses
{
    public class CartItem
    {
        [JsonProperty("rowId")]
        public int RowId { get; set; }
        /// <summary>
        /// Nullable, so the row serializes parentRowId as null when no parent row is set.
        /// </summary>
        [JsonProperty("parentRowId")]
        public int? ParentRowId { get; set; }
        [JsonProperty("hasPromoEngineModifiedThisRow")]
        public bool HasPromoEngineModifiedThisRow { get; set; }
        [JsonProperty("reasonForPurchase")]
        public int ReasonForPurchase { get; set; }
        [JsonProperty("type")]
        public CartItemType Type { get; set; }
        /// <summary>
        /// Nullable, so a row can serialize without a numeric product id.
        /// </summary>
        [JsonProperty("productId")]
        public int? ProductId { get; set; }
        [JsonProperty("productExternalKey")]
        public string ProductExternalKey { get; set; }
        [JsonProperty("name")]
        public string Name { get; set; }
        /// <summary>
        /// Decimal, so fractional quantities such as 1.5 are kept without binary floating-point
        /// rounding.
        /// </summary>
        [JsonProperty("quantity")]
        public decimal Quantity { get; set; }
        [JsonProperty("price")]
        public decimal Price { get; set; }
    }
}
