using QUAVORIX.Core.DataClasses;
using QUAVORIX.Promotion.Interop;

namespace QUAVORIX.FrontEnd.BusinessLogic.Plugins
{
    /// <summary>
    /// A handler may decide whether a simple promotion action applies to an item.
    /// </summary>
    public delegate void PromoCheckSimpleActionEvent(DbPromotionSimpleAction psa, TmpPromoItem item, ref bool valid);
}
