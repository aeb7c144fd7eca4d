/*
 * A discount amount and quantity applied to an item, identified by the discount item and the
 * promotion item that produced it. Equality ignores Amount and Quantity and compares where the
 * value came from and how it applies, so equal instances can be merged with Cumulate. A legacy
 * boolean prepayment flag still exists next to the Purpose enum. The Purpose getter gives the flag
 * priority, and the obsolete property and constructor write through Purpose.
 */
using System;
using QUAVORIX.Serialization.XMLs;
using QUAVORIX.Translation;

namespace QUAVORIX.Core.DataClasses
{
    [SerializationMap("DiscountValue-cdc574f5-c6e5-4c30-80ba-0cb67e208dc0")]
    [SerializationCompatibilityMap("QUAVORIX.FrontEnd.BusinessLogic.DiscountValue")]
    [SerializationCompatibilityMap("QUAVORIX.FrontEnd.SharedClasses.DiscountValue")]
    [FieldNameConversionMapping("PrepaymentBonus", "_prepaymentBonus")]
    public class DiscountValue : IEquatable<DiscountValue>
    {
        public long TransDiscountItemID;
        public decimal Amount;
        public decimal Quantity;
        /// <summary>
        /// A value of 0 means no promotion; the Promotion property tests exactly this.
        /// </summary>
        public long TransPromotionItemID;

        /// <summary>
        /// Holds the purpose when the legacy flag below is false.
        /// </summary>
        private UsageContext _purpose;
        
        /// <summary>
        /// The field name mapping attribute on the class links the serialized PrepaymentBonus name
        /// to this field.
        /// </summary>
        [Obsolete("Use Purpose == UsageContext.PrepaymentBonus")]
        private bool _prepaymentBonus;  
        
        public DbDiscount.ApplicationType AppliedOn;
        public bool ApplyAfterPromotions;

        public bool Promotion => TransPromotionItemID != 0;

        [Obsolete("Use Purpose == UsageContext.PrepaymentBonus")]
        public bool PrepaymentBonus
        {
            get => Purpose == UsageContext.PrepaymentBonus;
            // Writes through Purpose: true stores 1 (PrepaymentBonus) and false stores 0
            // (RegularDiscount), so false overwrites any other purpose.
            set => Purpose = (UsageContext)(value ? 1 : 0);
        }

        public UsageContext Purpose
        {
            // While the legacy flag is true, this returns PrepaymentBonus whatever _purpose holds,
            // and the setter only changes _purpose.
            get => _prepaymentBonus ? UsageContext.PrepaymentBonus : _purpose;
            set => _purpose = value;
        }

        public DiscountValue(long transDiscountItemID, decimal amount, decimal quantity, long transPromotionItemID, UsageContext purpose, DbDiscount.ApplicationType appliedOn, bool applyAfterPromotions)
        {
            this.TransDiscountItemID = transDiscountItemID;
            this.Amount = amount;
            this.Quantity = quantity;
            this.ApplyAfterPromotions = applyAfterPromotions;
            this.TransPromotionItemID = transPromotionItemID;
            this._purpose = purpose;
            this.AppliedOn = appliedOn;
        }

        [Obsolete]
        public DiscountValue(long transDiscountItemID, decimal amount, decimal quantity, long transPromotionItemID, bool prepaymentBonus, DbDiscount.ApplicationType appliedOn, bool applyAfterPromotions)
        {
            this.TransDiscountItemID = transDiscountItemID;
            this.Amount = amount;
            this.Quantity = quantity;
            this.ApplyAfterPromotions = applyAfterPromotions;
            this.TransPromotionItemID = transPromotionItemID;
            // Goes through the obsolete property, so prepaymentBonus true sets Purpose to
            // PrepaymentBonus and false sets it to RegularDiscount.
            this.PrepaymentBonus = prepaymentBonus;
            this.AppliedOn = appliedOn;
        }

        /// <summary>
        /// Numbered from 0 in declaration order, so RegularDiscount is 0 and PrepaymentBonus is 1;
        /// Subsidy is an alias of SubsidySettlement.
        /// </summary>
        public enum UsageContext
        {
            [Trl_T("Regular discount")]
            RegularDiscount,
            [Trl_T("Discount associated to a prepayment bonus")]
            PrepaymentBonus,
            [Trl_T("Discount applied as a subsidy settlement")]
            SubsidySettlement,
            Contract,
            DiscountBonus,
            ECR,
            Item,
            Subsidy = SubsidySettlement,
        }

        public DiscountValue()
        {
        }

        public DiscountValue GetACopy()
        {
            // A member-by-member copy, so Cumulate on the copy leaves the original's Amount and
            // Quantity unchanged.
            return (DiscountValue)MemberwiseClone();
        }

        public bool Equals(DiscountValue other)
        {
            // False for null, through IsSpawnBySameDiscount; Amount and Quantity are not compared.
            return IsSpawnBySameDiscount(other) && Purpose == other.Purpose && AppliedOn == other.AppliedOn && ApplyAfterPromotions == other.ApplyAfterPromotions;
        }

        public override int GetHashCode()
        {
            // Built from the same fields as Equals, using the prepayment flag in place of the full
            // Purpose, so equal instances get equal hashes.
            return $"{TransPromotionItemID}_{TransDiscountItemID}_{PrepaymentBonus}_{AppliedOn}_{ApplyAfterPromotions}".GetHashCode();
        }

        public bool IsSpawnBySameDiscount(DiscountValue other)
        {
            return (other!=null && this.TransDiscountItemID == other.TransDiscountItemID && this.TransPromotionItemID == other.TransPromotionItemID);
        }

        /// <summary>
        /// Adds the other value's Amount and Quantity into this instance and returns it, e.g.
        /// amounts 2.50 and 1.00 give 3.50; a null other leaves it unchanged.
        /// </summary>
        public DiscountValue Cumulate(DiscountValue other)
        {
            if (other != null)
            {
                Amount += other.Amount;
                Quantity += other.Quantity;
            }
            return this;
        }
    }
}
