using System.Collections.Generic;
using QUAVORIX.Promotion.Interop;

namespace QUAVORIX.FrontEnd.BusinessLogic.Plugins
{
    /// <summary>
    /// A handler may filter the promotions valid for the transaction.
    /// </summary>
    public delegate void PromoCheckWhoAndWhenEvent(Transaction transaction, bool singleItemOnly, bool suggestedSale, List<TmpPromotion> validPromotions);
}
