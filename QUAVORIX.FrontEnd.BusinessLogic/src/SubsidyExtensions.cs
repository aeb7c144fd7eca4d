/*
 * Computes a sale item's discounted total minus its subsidy and contract discounts; for example, a
 * discounted price of 10.00 with a 2.00 subsidy and a 1.00 contract discount gives 7.00, while
 * discounts with other purposes stay in the total.
 */
using QUAVORIX.Core.DataClasses;

namespace QUAVORIX.FrontEnd.BusinessLogic
{
    public static class SubsidyExtensions
    {
        public static decimal GetTotalDiscountedSubsidizableAmount(this ITransSaleItem saleItem, BLogic bl)
        {
            decimal totalAmount = saleItem.GetTotalDiscountedPrice(bl);

            for (int i = 0; i < saleItem.DiscountValues.Count; i++)
            {
                if (saleItem.DiscountValues[i].Purpose == DiscountValue.UsageContext.Subsidy ||
                    saleItem.DiscountValues[i].Purpose == DiscountValue.UsageContext.Contract)
                {
                    totalAmount -= saleItem.DiscountValues[i].Amount;
                }
            }

            return totalAmount;
        }
    }
};
