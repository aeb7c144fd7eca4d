using QUAVORIX.Core.DataClasses;
using QUAVORIX.Promotion.Interop;

namespace QUAVORIX.FrontEnd.BusinessLogic.Plugins
{
    /// <summary>
    /// A handler may change how an item is distributed on a promotion group.
    /// </summary>
    public delegate void PromotionDistributeItemEvent(TransItem item, TransItem itemCompare, TmpPromoItem promoItem, TmpPromoItem promoItemCompare, PromotionItemGroup group, ref decimal itemFactor, ref int itemIndex, ref bool found);
}
