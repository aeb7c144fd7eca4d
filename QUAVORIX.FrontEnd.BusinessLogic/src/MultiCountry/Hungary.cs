/*
 * Supplies the Hungarian country settings for the business logic by overriding AMultiCountry: the
 * country code HU, a translated display name, and three protected checks that each return true
 * unconditionally, so negative transactions, returns on the fiscal printer and a first article
 * with positive quantity but negative amount are all accepted whatever arguments are passed.
 */
using QUAVORIX.Core.DataClasses;
using Trace = QUAVORIX.Core.Debug.Trace;
using Trl = QUAVORIX.Translation.Trl;
using QUAVORIX.FrontEnd.BusinessLogic.VATs;
using QUAVORIX.FrontEnd.LocalDatabase;
using static QUAVORIX.FrontEnd.LocalDatabase.LocalDB;
using QUAVORIX.FrontEnd.BusinessLogic.Transactions;
using QUAVORIX.FrontEnd.SharedClasses;
using QUAVORIX.SharedData;

namespace QUAVORIX.FrontEnd.BusinessLogic.MultiCountry
{
    public class Hungary : AMultiCountry
    {
        internal Hungary(IVATSystem vatSystem)
            : base(vatSystem)
        {
        }

        #region Properties

        public override DbSystemParameters.CountryCodes Code
        {
            get { return DbSystemParameters.CountryCodes.HU; }
        }

        public override string Name
        {
            get { return Trl.T("Hungary"); }
        }
        #endregion // Properties

        #region Private methods
        /// <summary>
        /// Both parameters are ignored; the answer is true whether or not the transaction holds
        /// only negative articles.
        /// </summary>
        protected override bool IsAllowedValidNegativeTransaction(BLogic bl, bool onlyNegativeArticlesInTransaction)
        {
            return true;
        }

        protected override bool IsCapableFiscalPrinterToHandleReturns(BLogic bl)
        {
            return true;
        }

        protected override bool IsAllowedFirstArticleWithPositiveQuanityAndNegativeAmount(BLogic bl, Transaction transaction)
        {
            // Hungarian fiscal printers can handle negative transaction BUT EDS return code handling and the DM-50F returns bogus answer
            return true;
        }
        #endregion // Private methods
    }
}
