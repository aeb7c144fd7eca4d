using QUAVORIX.Promotion.Interop;

namespace QUAVORIX.FrontEnd.BusinessLogic.Plugins
{
    /// <summary>
    /// Raised when the action of one promotion is joined into the action of another.
    /// </summary>
    public delegate void JoiningPromotionActionsEvent(TmpPromotion source, TmpPromotion destination, TmpPromotionAction sourceAction, TmpPromotionAction destinationAction);
}
