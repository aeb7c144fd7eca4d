/*
 * Bundles the input contexts used while building a transaction: one each for articles, menus,
 * payments, discounts and customers, all created with the context, plus a free comment and the
 * plugin contexts from InputContextBase.
 */
using System;
using QUAVORIX.FrontEnd.BusinessLogic.Adapters.InputContexts;

namespace QUAVORIX.FrontEnd.BusinessLogic.Transactions
{
    public class TransactionInputContext : InputContextBase, IDisposable
    {
        public string Comment { get; set; }

        public Articles.ArticleInputContext Article { get; set; } = new Articles.ArticleInputContext();

        public Menus.MenuInputContext Menu { get; set; } = new Menus.MenuInputContext();

        public Payments.PaymentInputContext Payment { get; set; } = new Payments.PaymentInputContext();

        public Discounts.DiscountInputContext Discount { get; set; } = new Discounts.DiscountInputContext();

        public Customers.CustomerInputContext Customer { get; set; } = new Customers.CustomerInputContext();


        /// <summary>
        /// Disposes each sub-context in a fixed order, then every plugin context; the setters are
        /// public, so a property set to null makes this throw, and any throw skips the disposals
        /// after it.
        /// </summary>
        public void Dispose()
        {
            this.Article.Dispose();
            this.Menu.Dispose();
            this.Payment.Dispose();
            this.Discount.Dispose();
            this.Customer.Dispose();

            foreach (var pluginContext in this.PluginContexts)
            {
                pluginContext.Dispose();
            }
        }
    }
}
