using QUAVORIX.Promotion.Interop;

namespace QUAVORIX.FrontEnd.BusinessLogic.Plugins
{
    /// <summary>
    /// A handler may let an item excluded from promotions take part in one.
    /// </summary>
    public delegate void PromotionAllowExcludedItemEvent(TransItem item, TmpPromotion promo, ref bool allowed);
}
