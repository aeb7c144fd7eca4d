/*
 * Defines discounts and supplements from discounts, together with their threshold values from
 * discount_values. The enums set each discount's kind, how thresholds are measured, what it
 * applies to, its usage limits and its subsidy filter. DiscountSubsidized tests an article against
 * that filter. GetACopy also copies the cached threshold values, which are held outside the mapped
 * columns.
 */
using System;

using QUAVORIX.Utilities;

namespace QUAVORIX.Core.DataClasses
{
    [DbTable("discounts")]
    public class DbDiscount : LocalDBClassBase
    {
        [DbField("id")]
        public int ID;
        [DbField("code", IsUniqueKeyMember = true)]
        public string Code;
        [DbField("description")]
        public string Description;
        [DbField("notes1")]
        public string Notes1;
        [DbField("notes2")]
        public string Notes2;
        [DbField("notes3")]
        public string Notes3;
        [DbField("is_valid")]
        public bool IsValid;
        /// <summary>
        /// Has no default, so an unset Type is 0, which is no member, and both IsSupplement and
        /// IsDiscount are then false.
        /// </summary>
        [DbField("discount_type")]
        public DiscountType Type;
        [DbField("threshold_type")]
        public ThresholdTypes ThresholdType = ThresholdTypes.Amount;
        /// <summary>
        /// ApplicationType starts at 1, so an unset AppliedOn is 0 and matches no member.
        /// </summary>
        [DbField("applied_on")]
        public ApplicationType AppliedOn;
        [DbField("apply_after_promotions")]
        public bool ApplyAfterPromotions;
        [DbField("non_promoted_items")]
        public bool NonPromotedItemsOnly;
        [DbField("usage_restrictions")]
        public UsageRestrictions UsageRestriction;
        [DbField("visibility_criteria_id")]
        public int VisibilityCriteriaID;
        [DbField("group_a_id", Nullable = true)]
        public int GroupAID;
        /// <summary>
        /// Defaults to AllArticles, so a discount whose value is never loaded applies to every
        /// article in DiscountSubsidized.
        /// </summary>
        [DbField("apply_on_subsidized_articles")]
        public SubsidizedType discountSubsidized = SubsidizedType.AllArticles;
        /// <summary>
        /// Which articles the discount applies to when subsidies are there (apply_on_subsidized_articles).
        /// </summary>
        public SubsidizedType WithSubsidiesAppliedOn
        {
            get { return discountSubsidized; }
            set { discountSubsidized = value; }
        }
        [DbField("use_last_threshold")]
        public bool UseLastThreshold;
        [DbField("is_variable")]
        public bool IsVariable;
        [DbField("use_gross_amount")]
        public bool UseGrossAmount;
        [DbField("stop_promotions")]
        public bool StopPromotions;

        /// <summary>
        /// Alias names such as Percent or FixedAmount share values with these members, so they
        /// count here too, while ARTICLE and MENU fall under neither property.
        /// </summary>
        public bool IsSupplement => (Type == DiscountType.AmountSupplement || Type == DiscountType.PercentSupplement);
        public bool IsDiscount => (Type == DiscountType.AmountDiscount || Type == DiscountType.PercentDiscount);

        /// <summary>
        /// Marked NonSerialized and given no DbField, so it is neither a column nor part of runtime
        /// serialization.
        /// </summary>
        [NonSerialized]
        public DbDiscountValue[] CachedDiscountValues;

        /// <summary>
        /// Returns true when the subsidy filter accepts an article with the given subsidized state.
        /// For example, SubsidizedArticles with subsidized false returns false. Any value outside
        /// the three members also returns false.
        /// </summary>
        public bool DiscountSubsidized(bool subsidized)
        {
            if (discountSubsidized == SubsidizedType.AllArticles)
                return true;
            if (discountSubsidized == SubsidizedType.NonSubsidizedArticles && !subsidized)
                return true;
            if (discountSubsidized == SubsidizedType.SubsidizedArticles && subsidized)
                return true;

            return false;
        }

        public override LocalDBClassBase GetACopy()
        {
            DbDiscount newObj = (DbDiscount)base.GetACopy();

            // A null cache is left as base.GetACopy set it.
            if (CachedDiscountValues != null)
            {
                // A new array is built and each element comes from its own GetACopy, so the copy
                // never shares this object's array.
                newObj.CachedDiscountValues = new DbDiscountValue[CachedDiscountValues.Length];
                for (int i = 0; i < CachedDiscountValues.Length; i++)
                {
                    DbDiscountValue discV = CachedDiscountValues[i];
                    newObj.CachedDiscountValues[i] = (DbDiscountValue)discV.GetACopy();
                }
            }

            return newObj;
        }

        public enum ApplicationType
        {
            LastArticle = 1,
            NonDiscounted = 2,
            AllPreviousArticles = 3,
            WholeTransaction = 4,
            Article = 5,
            BonusDiscount = 6,
            ItemsToTotal = 7,
            Order = 8,
            Prepayment = 9,
            SALEITEM = 10,
            SelectedArticle = 11,
            Total = 12,
            TotalSign = 13,
            TransactionAmount = 14,
            Transaction = 15
        }

        /// <summary>
        /// Several names share one value, so parsing any alias gives the same member as its target.
        /// </summary>
        public enum DiscountType
        {
            AmountDiscount = 1,
            AmountSupplement = 2,
            PercentDiscount = 3,
            PercentSupplement = 4,
            ARTICLE = 5,
            MENU = 6,
            Amount = AmountDiscount,
            AMOUNT = AmountDiscount,
            FixedAmount = AmountDiscount,
            Percent = PercentDiscount,
            PERCENT = PercentDiscount,
            Percentage = PercentDiscount,
            Relative = PercentDiscount
        }

        public enum ThresholdTypes
        {
            Amount = 1,
            Quantity = 2,
            QuantityMultiply = 3,
        }

        /// <summary>
        /// The aliases map to different members: No equals NoOtherDiscount, not NoRestrictions, and
        /// Exclusive equals OnlyOnce.
        /// </summary>
        public enum UsageRestrictions
        {
            NoRestrictions = 0,
            OnlyOnce = 1,
            NoOtherDiscount = 2,
            NoOtherDiscountsSameGroup = 3,
            None = NoRestrictions,
            No = NoOtherDiscount,
            Exclusive = OnlyOnce,
            OncePerGroupA = NoOtherDiscountsSameGroup
        }

        public enum SubsidizedType
        {
            AllArticles = 1,
            SubsidizedArticles = 2,
            NonSubsidizedArticles = 3,
            Subsidized = SubsidizedArticles,
            NotSubsidized = NonSubsidizedArticles,
            Unsubsidized = NonSubsidizedArticles
        }
    }



    /// <summary>
    /// One threshold step of a discount. The unique key combines price level, discount and
    /// threshold, so each price level can hold its own series of thresholds.
    /// </summary>
    [DbTable("discount_values")]
    public class DbDiscountValue : LocalDBClassBase
    {
        [DbField("id")]
        public int ID;
        /// <summary>
        /// A null price level is mapped to 0 by NullValue.
        /// </summary>
        [DbField("pricelevel_id", Nullable = true, NullValue = 0, IsUniqueKeyMember = true)]
        public int PricelevelID;
        [DbField("discount_id", IsUniqueKeyMember = true)]
        public int DiscountID;
        [DbField("threshold", IsUniqueKeyMember = true)]
        public decimal Threshold;
        [DbField("discount")]
        public decimal Discount;
    }
}
