/*
 * Extends DbPromotion with a read-only IsForWebOrder property that returns the GETIsForWebOrder
 * extension's result, and gives the column-name constant is_for_web_order.
 */
using Plugin.CALRAFEN.App.SharedClasses.Extensions;
using QUAVORIX.Core.DataClasses;

namespace Plugin.CALRAFEN.App.SharedClasses.DbObjects
{
    public class DbPromotionEx : DbPromotion
    {
        public bool IsForWebOrder
        {
            get { return this.GETIsForWebOrder(); }
        }
    }

    public class DbPromotionFields
    {
        public const string IS_FOR_WEB_ORDER = "is_for_web_order";
    }
}
