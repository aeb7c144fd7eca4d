using System.Collections.Generic;
using QUAVORIX.Promotion.Interop;

namespace QUAVORIX.FrontEnd.BusinessLogic.Plugins
{
    /// <summary>
    /// Event provides the list of current available discounts and the list of articles and menus added
    /// to transaction. This event is fired just before calling standard products -> valid discount items
    /// distribution. Please be sure that standard distribution is not skipped only if you are able to
    /// write full working implementation
    /// </summary>
    /// <remarks>
    /// NOTE: Potential pitfall
    /// If typewise promotion and distribution per promoscale cannot be done in any case, do not mix articles
    /// belonging to different promotion groups or has been distributed previously to different promotions candidates.
    /// 
    /// I also recommend to update validity number of already distributed articles with standard distribution table
    /// </remarks>
    /// <param name="validPromotions">
    /// List of available and valid discount promotions in hand
    /// </param>
    /// <param name="items">
    /// List of available items (articles or menus) typically added to the transaction
    /// </param>
    /// <returns>
    /// Let the system know if standard distribution should be skipped
    /// </returns>
    public delegate bool AfterPromotionsDistributeItemsEvent(List<TmpPromotion> validPromotions, List<TransItem> items);
}
