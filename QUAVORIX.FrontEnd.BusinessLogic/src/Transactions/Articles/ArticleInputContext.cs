/*
 * Holds the quantity, uncounted quantity and price for article input. Dispose resets all three to
 * null, so the context starts over empty.
 */
using QUAVORIX.FrontEnd.BusinessLogic.Adapters.InputContexts;
using System;

namespace QUAVORIX.FrontEnd.BusinessLogic.Transactions.Articles
{
    public class ArticleInputContext : InputContextBase, System.IDisposable
    {
        public int? Quantity { get; set; }

        public decimal? NotCountedQty { get; set; }

        public decimal? Price { get; set; }

        public void Dispose()
        {
            Quantity = null;
            NotCountedQty = null;
            Price = null;
        }
    }
}
