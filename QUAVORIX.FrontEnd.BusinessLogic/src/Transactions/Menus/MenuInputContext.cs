/*
 * Holds an optional menu price. Dispose clears it to null, so later input starts without one.
 */
using QUAVORIX.FrontEnd.BusinessLogic.Adapters.InputContexts;
using System;

namespace QUAVORIX.FrontEnd.BusinessLogic.Transactions.Menus
{
    public class MenuInputContext : InputContextBase, IDisposable
    {
        public decimal? Price { get; set; }

        public void Dispose()
        {
            Price = null;
        }
    }
}
