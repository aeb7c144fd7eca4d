using QUAVORIX.Promotion.Interop;

namespace QUAVORIX.FrontEnd.BusinessLogic.Plugins
{
    /// <summary>
    /// A handler may allow or refuse an item for a promotion.
    /// </summary>
    public delegate void PromotionAllowItemEvent(TransItem item, TmpPromotion promo, ref bool allowed);
}
