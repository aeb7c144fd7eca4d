/*
 * Carries the amount, quantity and free quantity that one promotion contributes, identified by
 * TransPromotionItemID and UseSimpleActions. The IPromotion constructor stores 0 as the ID for
 * generate-menu promotions, and IsGenerateMenuPromotion reads that 0 back. Equals and GetHashCode
 * depend only on the ID and UseSimpleActions, so values that differ only in their totals compare
 * equal. Cumulate folds another value's totals into this instance and returns it, so calls can be
 * chained.
 */
using System;
using QUAVORIX.Serialization.XMLs;

namespace QUAVORIX.Promotion.Interop
{
    [SerializationMap("PromotionValue-ffba7ac0-b58b-4c61-a61b-b6065ea93d47")]
    [SerializationCompatibilityMap("QUAVORIX.FrontEnd.BusinessLogic.PromotionValue")]
    public class PromotionValue : IEquatable<PromotionValue>
    {
        public readonly long TransPromotionItemID;
        public decimal? Amount;
        public decimal Quantity;
        public decimal FreeQuantity;
        public bool UseSimpleActions;

        public PromotionValue(IPromotion myTransPromotion, decimal? amount, decimal quantity, decimal freeQuantity) : this(myTransPromotion.Data.IsGenerateMenuPromotion ? 0 : myTransPromotion.ID, myTransPromotion.Data.UseSimpleActions, amount, quantity, freeQuantity) { }

        public bool IsGenerateMenuPromotion => TransPromotionItemID == 0;

        [Obsolete("Please use overloaded version")]
        public PromotionValue(long transPromotionItemID, bool useSimpleActions, decimal? amount, decimal quantity, decimal freeQuantity)
        {
            TransPromotionItemID = transPromotionItemID;
            Amount = amount;
            Quantity = quantity;
            FreeQuantity = freeQuantity;
            UseSimpleActions = useSimpleActions;
        }

        public PromotionValue() { }

        public PromotionValue GetACopy() => (PromotionValue)MemberwiseClone();

        public bool Equals(PromotionValue other) => IsSpawnBySamePromotion(other) && UseSimpleActions == other.UseSimpleActions;

        public override int GetHashCode() => $"{TransPromotionItemID}_{UseSimpleActions}".GetHashCode();

        public bool IsSpawnBySamePromotion(PromotionValue other) => other != null && TransPromotionItemID == other.TransPromotionItemID;

        public PromotionValue Cumulate(PromotionValue other)
        {
            if (other != null)
            {
                // Nullable addition is lifted: if either Amount is null the result is null, so 5 +
                // null gives null, while Quantity and FreeQuantity are always added.
                Amount = Amount + other.Amount;
                Quantity += other.Quantity;
                FreeQuantity += other.FreeQuantity;
            }

            return this;
        }
    }
}
