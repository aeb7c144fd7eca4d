using QUAVORIX.Core.DataClasses;

namespace QUAVORIX.FrontEnd.BusinessLogic.Plugins
{
    /// <summary>
    /// Raised when a promotion is not activated; a handler may change the message or suppress it.
    /// </summary>
    public delegate void PromoNotActivatedEvent(DbPromotion promotionData, int numInstances, int unusedVouchers, string untranslatedMessage, ref string translatedMessage, ref bool skipMessage);
}
