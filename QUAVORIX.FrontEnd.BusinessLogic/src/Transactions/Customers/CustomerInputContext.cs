/*
 * A customer input context with no state of its own, so Dispose has nothing to clear.
 */
using QUAVORIX.FrontEnd.BusinessLogic.Adapters.InputContexts;
using System;

namespace QUAVORIX.FrontEnd.BusinessLogic.Transactions.Customers
{
    public class CustomerInputContext : InputContextBase, IDisposable
    {
        public void Dispose()
        {
        }
    }
}
