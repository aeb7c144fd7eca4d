/*
 * The handler signature receives the TransManualPromotion and returns nothing.
 */
namespace QUAVORIX.FrontEnd.BusinessLogic.Plugins
{
    public delegate void AfterAddManualPromotionEvent(TransManualPromotion transProm);
}
