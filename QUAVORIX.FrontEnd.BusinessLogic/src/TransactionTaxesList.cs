using System.Collections.Generic;
using System.Linq;
using QUAVORIX.Core.DataClasses;

namespace QUAVORIX.FrontEnd.BusinessLogic
{
    /// <summary>
    /// The articles of a transaction grouped by the tax they pay (countries that add taxes to the
    /// prices): for each tax its articles, its taxable amount and the part of it a subsidy pays.
    /// </summary>
    public class TransactionTaxesList
    {
        public class TaxEntry
        {
            public DbVat Tax;
            public readonly Dictionary<TransArticle, decimal> Articles = new Dictionary<TransArticle, decimal>();
            public decimal TaxableAmount;
            public decimal SubsidizedAmount;
        }

        public readonly List<TaxEntry> Taxes = new List<TaxEntry>();

        public TaxEntry Find(int taxID) => Taxes.FirstOrDefault(t => t.Tax.ID == taxID);

        /// <summary>
        /// Puts the article with its taxable amount (and its subsidized part) under the tax.
        /// </summary>
        public void Add(DbVat tax, TransArticle article, decimal amount, decimal subsidized)
        {
            TaxEntry entry = Find(tax.ID);
            if (entry == null)
            {
                entry = new TaxEntry { Tax = tax };
                Taxes.Add(entry);
            }
            entry.Articles[article] = amount;
            entry.TaxableAmount += amount;
            entry.SubsidizedAmount += subsidized;
        }

        /// <summary>
        /// Takes the article out of the tax; a tax left without articles goes.
        /// </summary>
        public void Remove(TaxEntry entry, TransArticle article, decimal subsidized)
        {
            if (!entry.Articles.TryGetValue(article, out decimal amount))
            {
                return;
            }
            entry.Articles.Remove(article);
            entry.TaxableAmount -= amount;
            entry.SubsidizedAmount -= subsidized;
            if (entry.Articles.Count == 0)
            {
                Taxes.Remove(entry);
            }
        }

        /// <summary>
        /// The taxable amount of all articles, each counted once.
        /// </summary>
        public decimal ArticlesAmount => Taxes.Sum(t => t.TaxableAmount);
    }
}
