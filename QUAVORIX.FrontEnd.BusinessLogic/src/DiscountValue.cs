/*
 * Holds the values of one applied discount and of one discounted item as plain mutable records;
 * DiscountValue derives its PrepaymentBonus flag from the entry mode at construction and can clone
 * itself, while DiscountedItem offers a copy constructor.
 */
namespace QUAVORIX.FrontEnd.BusinessLogic
{
    public class DiscountValue
    {
        public long TransDiscountItemID;
        public decimal Amount;
        public decimal Quantity;
        public long TransPromotionItemID;
        public bool PrepaymentBonus;
        public QUAVORIX.Core.DataClasses.DbDiscount.ApplicationType AppliedOn;
        public bool ApplyAfterPromotions;
        /// <summary>
        /// True whenever a promotion item id is set; an id of zero means the discount is not linked
        /// to a promotion.
        /// </summary>
        public bool Promotion => TransPromotionItemID != 0;

        public DiscountValue(
            long transDiscountItemID,
            decimal amount,
            decimal quantity,
            long transPromotionItemID,
            TransItem.EnterMode enterMode,
            QUAVORIX.Core.DataClasses.DbDiscount.ApplicationType appliedOn,
            bool applyAfterPromotions
        )
        {
            TransDiscountItemID = transDiscountItemID;
            Amount = amount;
            Quantity = quantity;
            ApplyAfterPromotions = applyAfterPromotions;
            TransPromotionItemID = transPromotionItemID;
            // The entry mode itself is not stored; only whether it was DiscountBonus survives, in
            // this flag.
            PrepaymentBonus = enterMode == TransItem.EnterMode.DiscountBonus;
            AppliedOn = appliedOn;
        }
        public DiscountValue() { }

        public DiscountValue GetACopy()
        {
            // MemberwiseClone gives a shallow copy, so assigning the copy's fields later does not
            // change this instance.
            return (DiscountValue)MemberwiseClone();
        }
    }

    public class DiscountedItem
    {
        public long ItemID;
        public decimal? DiscountedQuantity;
        public DiscountedItem()
        { }
        public DiscountedItem(DiscountedItem item)
           : this(item.ItemID, item.DiscountedQuantity)
        { }
        public DiscountedItem(long itemID, decimal? discountedQuantity)
        {
            ItemID = itemID;
            DiscountedQuantity = discountedQuantity;
        }
    }
}
