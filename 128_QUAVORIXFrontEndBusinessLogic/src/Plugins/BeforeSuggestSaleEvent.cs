using QUAVORIX.Core.DataClasses;

namespace QUAVORIX.FrontEnd.BusinessLogic.Plugins
{
    /// <summary>
    /// Setting processed to true skips the standard suggestion.
    /// </summary>
    public delegate void BeforeSuggestSaleEvent(SuggestedSale.SuggestedSaleInfo saleInfo, ref bool processed);
}
