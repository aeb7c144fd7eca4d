/*
 * Reads and writes a TransDiscount's promotion code, kept in the OBROLIX_PROMOTION_CODE custom
 * field. TransactionExtensions treats any discount with a non-empty code as a promotion discount
 * when it filters, clears and persists discounts.
 */
using QUAVORIX.FrontEnd.BusinessLogic;
using QUAVORIX.Utilities;

namespace Plugin.Obrolix.FrontEnd
{
    internal static class TransDiscountExtensions
    {
        private static string _customFieldPromotionCode = "OBROLIX_PROMOTION_CODE";

        internal static string ObrolixPromotionCode(this TransDiscount transDiscount)
        {
            return SafeConvert.ToString(transDiscount.GetCustomField(_customFieldPromotionCode));
        }

        internal static void ObrolixPromotionCode(this TransDiscount transDiscount, string promoValue)
        {
            transDiscount.SetCustomField(_customFieldPromotionCode, promoValue);
        }
    }
}
