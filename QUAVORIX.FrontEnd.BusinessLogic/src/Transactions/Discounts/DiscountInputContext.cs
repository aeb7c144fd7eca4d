/*
 * Holds an optional manual discount value. Dispose clears it to null, so later input starts
 * without one.
 */
using System;
using QUAVORIX.FrontEnd.BusinessLogic.Adapters.InputContexts;

namespace QUAVORIX.FrontEnd.BusinessLogic.Transactions.Discounts
{
    public class DiscountInputContext : InputContextBase, IDisposable
    {
        public decimal? ManualValue { get; set; }

        public void Dispose()
        {
            ManualValue = null;
        }
    }
}
