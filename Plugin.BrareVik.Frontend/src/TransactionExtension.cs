using QUAVORIX.FrontEnd.BusinessLogic;

namespace Plugin.BrareVik.Frontend
{
    /// <summary>
    /// Provides extension for Transaction (e.g. definining whether the tax is included in the item's price)
    /// </summary>
    public static class TransactionExtension
    {
        /// <summary>
        /// Prices count as tax-included only when no separate tax total is set and no tax exemption
        /// code is present.
        /// </summary>
        public static bool Taxes_included(this Transaction t)
        {
            return (!t.TaxTotal.HasValue && string.IsNullOrEmpty(t.TaxExemptCode));
        }
    }
}
