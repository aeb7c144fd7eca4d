using System.Collections.Generic;

namespace QUAVORIX.FrontEnd.BusinessLogic.Plugins
{
    /// <summary>
    /// A handler may change the list of items a discount applies to.
    /// </summary>
    public delegate void ModifyDiscountedArticlesOrMenusEvent(TransDiscount discount, ref List<TransItem> items);
}
