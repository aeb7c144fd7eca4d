/*
 * The handler gets the SuggestedSaleInfo and may set ref processed.
 */
using QUAVORIX.Core.DataClasses;

namespace QUAVORIX.FrontEnd.BusinessLogic.Plugins
{
    public delegate void BeforeSuggestSaleEvent(Core.DataClasses.SuggestedSale.SuggestedSaleInfo saleInfo, ref bool processed);
}
