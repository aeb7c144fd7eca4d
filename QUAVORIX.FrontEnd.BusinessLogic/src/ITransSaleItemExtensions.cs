/*
 * Extension helpers for sale items that sum discounts with optional exclusions and merge like
 * items for printing. IsPrintJoinable decides whether two items may be printed as one line by
 * comparing type, code, price and flags, and by comparing their promotion and discount values as
 * sets. JoinForPrint then adds the second item's quantities and cumulates each matching promotion
 * and discount value into the first. The private comparers and set helpers back both steps.
 */
using System.Collections.Generic;
using System.Linq;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Promotion.Interop;

namespace QUAVORIX.FrontEnd.BusinessLogic {
	public static class ITransSaleItemExtensions {
		private delegate bool MatchingDelegate<T>(T a, T b);
		private delegate T AggregationDelegate<T>(T a, T b);

		private class PromotionValuesSourceComparer : IEqualityComparer<PromotionValue> {
			public bool Equals(PromotionValue x, PromotionValue y) {
				// Returns false whenever x is null, including when both are null; otherwise
				// equality is the value's own Equals.
				return x?.Equals(y) ?? false;
			}
			public int GetHashCode(PromotionValue obj) {
				return obj.GetHashCode();
			}
		}

		private class DiscountValuesSourceComparer : IEqualityComparer<DiscountValue> {
			public bool Equals(DiscountValue x, DiscountValue y) {
				return x?.Equals(y) ?? false;
			}
			public int GetHashCode(DiscountValue obj) {
				return obj.GetHashCode();
			}
		}

		/// <summary>
		/// Considers promotion and discounts together
		/// </summary>
		public static decimal GetDiscountedAmountExcept(this ITransSaleItem saleItem, TransDiscount excludeDiscount = null, bool excludePrepaymentBonus = false, bool excludePromotionDiscount = false) {
			DiscountValue.UsageContext allowedUsage = DiscountValue.UsageContext.ECR;

			decimal discountedAmount = 0;
			// When prepayment bonuses are not excluded every discount value counts; otherwise only
			// values whose Purpose is ECR do.
			bool ShouldConsider(DiscountValue myDiscountValue, bool includeBonusPrepayment) {
				return includeBonusPrepayment
					|| myDiscountValue.Purpose == allowedUsage;
			}
			for (int n = 0; n < saleItem.DiscountValues.Count; n++)
				if (ShouldConsider(saleItem.DiscountValues[n], !excludePrepaymentBonus)) {
					// A value is also skipped if it comes from a promotion and promotions are
					// excluded, or if the excluded discount spawned it.
					if( !excludePromotionDiscount || !saleItem.DiscountValues[n].Promotion)
						if( excludeDiscount == null || !excludeDiscount.Spawned(saleItem.DiscountValues[n]))
							discountedAmount += saleItem.DiscountValues[n].Amount;
				}
			return discountedAmount;
		}

		public static bool IsPrintJoinable( this ITransSaleItem a, ITransSaleItem b, BLogic bl) {
			TransArticle articleItem = a as TransArticle;

			// Unit prices are not compared for articles that delegate unit price calculation to
			// the menu; discount item IDs are compared as sets, so order and repeats do not
			// matter.
			return b != null && a.GetType() == b.GetType()
				&& a.Code == b.Code
				&& ((articleItem?.ShouldDelegateUnitPriceCalculationToMenu ?? false) || a.GetUnitPrice(bl) == b.GetUnitPrice(bl))
				&& a.ManualPrice == b.ManualPrice
				&& a.Offered == b.Offered
				&& a.ArticleCausal == b.ArticleCausal
				&& a.Deleted == b.Deleted
				&& a.Discarded == b.Discarded
				&& HaveSameDiscountItemIDs(a.DiscountValues.Select(dv => dv.TransDiscountItemID), b.DiscountValues.Select(dv => dv.TransDiscountItemID))
				&& a.AreSubjectToSamePromotions(b)
				&& a.AreSubjectToSameDiscounts(b);
		}


		public static void JoinForPrint( this ITransSaleItem cumulationItem, BLogic bl, ITransSaleItem otherItem) {
			cumulationItem.SetQuantity(bl, cumulationItem.GetQuantity(bl) + otherItem.GetQuantity(bl));
			// decimal.MinValue marks an unknown original quantity and wins over any sum: MinValue
			// plus 3 gives MinValue, while 2 plus 3 gives 5.
			cumulationItem.OriginalQuantity =
				cumulationItem.OriginalQuantity == decimal.MinValue || otherItem.OriginalQuantity == decimal.MinValue ? decimal.MinValue
				: cumulationItem.OriginalQuantity + otherItem.OriginalQuantity;
			// Each value of the first item is cumulated with its equal in the other item; values
			// present only in the other item are not carried over.
			cumulationItem.PromotionValues
				= AggregateMatchingItemsFromUniqueItemsLists(
					cumulationItem.PromotionValues,
					otherItem.PromotionValues,
					_promotionValuesSourceComparer.Equals,
					(a, b) => a.Cumulate(b)
				);
			cumulationItem.DiscountValues
				= AggregateMatchingItemsFromUniqueItemsLists(
					cumulationItem.DiscountValues,
					otherItem.DiscountValues,
					_discountValuesSourceComparer.Equals,
					(a, b) => a.Cumulate(b));
		}
		
		public static bool AreSubjectToSamePromotions( this ITransSaleItem a, ITransSaleItem b) {
			return AreSetEquals(a.PromotionValues, b.PromotionValues, _promotionValuesSourceComparer);
		}

		public static bool AreSubjectToSameDiscounts( this ITransSaleItem a, ITransSaleItem b) {
			return AreSetEquals(a.DiscountValues, b.DiscountValues, _discountValuesSourceComparer);
		}

		private static List<V> AggregateMatchingItemsFromUniqueItemsLists<V>( List<V> list1, List<V> list2, MatchingDelegate<V> matches, AggregationDelegate<V> aggregate) {
			// When no match is found the aggregate receives null as its second argument.
			return list1.Select(item1 => aggregate(item1, list2.FirstOrDefault(item2 => matches(item1, item2)))).ToList();
		}
		
		private static bool AreSetEquals<T>( List<T> l1, List<T> l2, IEqualityComparer<T> equalityComparer) {
			// Duplicates on either side are ignored, so a list of two equal values and a list of
			// one such value compare as equal.
			return new HashSet<T>(l1, equalityComparer).SetEquals(l2);
		}

		internal static bool HaveSameDiscountItemIDs( IEnumerable<long> ids1, IEnumerable<long> ids2) {
			HashSet<long> set1 = new HashSet<long>(ids1);
			HashSet<long> set2 = new HashSet<long>(ids2);
			return set1.SetEquals(set2);
		}

		static PromotionValuesSourceComparer _promotionValuesSourceComparer = new PromotionValuesSourceComparer();
		static DiscountValuesSourceComparer _discountValuesSourceComparer = new DiscountValuesSourceComparer();
	}
}
