using System.Collections.Generic;

namespace QUAVORIX.FrontEnd.BusinessLogic.VATs
{
    /// <summary>
    /// How a country's VAT is computed on a transaction.
    /// </summary>
    public interface IVATSystem
    {
        /// <summary>
        /// VAT details of the transaction, one per VAT rate.
        /// </summary>
        List<VatDetail> ComputeAmounts(BLogic bl, Transaction transaction);

        /// <summary>
        /// Taxable amount of the transaction's articles.
        /// </summary>
        decimal ComputeArticlesTaxableAmount(BLogic bl, Transaction transaction);

        /// <summary>
        /// Taxable amount of the menu's articles.
        /// </summary>
        decimal ComputeArticlesTaxableAmount(BLogic bl, TransMenu transMenu);
    }
}
