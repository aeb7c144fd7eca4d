/*
 * Carries an optional new menu price, with no validation declared on it.
 */
using QUAVORIX.FrontEnd.BusinessLogic.Adapters;

namespace QUAVORIX.FrontEnd.BusinessLogic.Transactions.Menus
{
    public class SetMenuPriceRequest : RequestBase
    {
        public decimal? Price { get; set; }
    }
}
