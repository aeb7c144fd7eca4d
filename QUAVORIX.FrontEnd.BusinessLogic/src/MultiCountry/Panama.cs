/*
 * Gives the Panamanian country settings to the business logic by overriding AMultiCountry: country
 * code PA, a translated name, and three protected checks that each return true whatever their
 * arguments, so negative transactions, returns through the fiscal printer and a first article with
 * positive quantity and negative amount are all accepted.
 */
using QUAVORIX.Core.DataClasses;
using Trl = QUAVORIX.Translation.Trl;
using QUAVORIX.FrontEnd.BusinessLogic.VATs;
using QUAVORIX.FrontEnd.BusinessLogic.Transactions;
using QUAVORIX.FrontEnd.SharedClasses;

namespace QUAVORIX.FrontEnd.BusinessLogic.MultiCountry
{
    public class Panama : AMultiCountry
    {
        #region Public methods
        internal Panama(IVATSystem vatSystem)
            : base(vatSystem)
        {
        }

        protected override bool IsAllowedValidNegativeTransaction(BLogic bl, bool onlyNegativeArticlesInTransaction)
        {
            return true;
        }

        /// <summary>
        /// Returning true reports the fiscal printer as able to handle returns without consulting
        /// bl.
        /// </summary>
        protected override bool IsCapableFiscalPrinterToHandleReturns(BLogic bl)
        {
            return true;
        }

        protected override bool IsAllowedFirstArticleWithPositiveQuanityAndNegativeAmount(BLogic bl, Transaction transaction)
        {
            // Panama fiscal printers can handle negative transaction BUT EDS return code handling and the DM-50F returns bogus answer
            return true;
        }

        public override DbSystemParameters.CountryCodes Code
        {
            get { return DbSystemParameters.CountryCodes.PA; }
        }

        public override string Name
        {
            get { return Trl.T("Panama"); }
        }
        #endregion // Public methods
    }
}
