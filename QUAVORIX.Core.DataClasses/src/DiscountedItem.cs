/*
 * Names an item by ItemID, with an optional discounted quantity and a discountable amount, for
 * discount handling.
 */
using QUAVORIX.Serialization.XMLs;

namespace QUAVORIX.Core.DataClasses
{
    [SerializationMap("DiscountedItem-cb72a2cd-a902-4fe2-9a9b-3a61e97f7ebb")]
    [SerializationCompatibilityMap("QUAVORIX.FrontEnd.BusinessLogic.DiscountedItem")]
    [SerializationCompatibilityMap("QUAVORIX.FrontEnd.SharedClasses.DiscountedItem")]
    public class DiscountedItem
    {
        public long ItemID;
        public decimal? DiscountedQuantity;
        public decimal DiscountableAmount;

        public DiscountedItem()
        {
        }

        /// <summary>
        /// discountableAmount defaults to 0 when omitted; discountedQuantity may be null.
        /// </summary>
        public DiscountedItem(long itemID, decimal? discountedQuantity, decimal discountableAmount = 0M)
        {
            this.ItemID = itemID;
            this.DiscountedQuantity = discountedQuantity;
            this.DiscountableAmount = discountableAmount;
        }
    }
}
