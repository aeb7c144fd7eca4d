/*
 * Plain data holders with public fields and no behaviour: one suggested sale carries an operator
 * message, a promotion and items, each item a quantity and unit with its references.
 */
using System.Collections.Generic;
using QUAVORIX.Core.DataClasses;


namespace QUAVORIX.FrontEnd.BusinessLogic
{
    public class SuggestedSaleInfo
    {
        /// <summary>
        /// Starts as an empty list, so callers can add items without a null check.
        /// </summary>
        public List<SuggestedSaleInfoItem> Items = new List<SuggestedSaleInfoItem>();
        public string OperatorMessage;
        public DbPromotion Promotion;
    }

    public class SuggestedSaleInfoItem
    {
        public decimal ItemQty;
        public DbUOMUnit UOMUnit;
        public DbArticle Article;
        public DbGroup DBGroup;
        public DbMenu Menu;
        public DbPromoItemsComplexFilter PromoItemsComplexFilter;
    }
}
