using System.Collections.Generic;
using QUAVORIX.Promotion.Interop;

namespace QUAVORIX.FrontEnd.BusinessLogic.Plugins
{
    /// <summary>
    /// Event provides the list of applicable preconditioned promotions and the current one under checking.
    /// This event is fired just before calling external preconditioned promotions __join__ callback. Please
    /// be sure that standard callback is not skipped only if you are able to write full working implementation
    /// </summary>
    /// <param name="validPromotions">
    /// List of available and valid preconditioned promotions
    /// </param>
    /// <param name="checkPromotion">
    /// Promotion currently under checking
    /// </param>
    /// <param name="skipJoin">
    /// Let the system know if callback should be skipped
    /// </param>
    public delegate void BeforeJoinPromotionEvent(List<TmpPromotion> validPromotions, TmpPromotion checkPromotion, ref bool skipJoin);
}
