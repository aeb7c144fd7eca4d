/*
 * Prints an invoice for a transaction picked from a list that the country logic filters. The
 * country logic builds an ITransactionFilter, its storno delegate narrows the candidates, and
 * PrintInvoice is called with false. The function needs the ReprintTransaction permission and
 * passes function number 32 to the base.
 */
using System;
using System.Runtime.InteropServices;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.BusinessLogic.MultiCountry;
using QUAVORIX.FrontEnd.LocalDatabase;
using static QUAVORIX.FrontEnd.LocalDatabase.LocalDB;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.Translation;

namespace QUAVORIX.FrontEnd.BusinessLogic.Functions
{
    internal class F32PrintInvoiceByTransNum : F3xBase
    {
        #region Constructor

        internal F32PrintInvoiceByTransNum(BLogic bl, int templateId) : base(bl, 32, templateId) { }

        #endregion Constructor

        #region Override Members

        protected override string _functionTillPermission
        {
            get
            {
                return "ReprintTransaction";
            }
        }

        /// <summary>
        /// Selects transactions through the storno filter and prints them as non-storno. Neither
        /// out value is used, so nothing is audited here.
        /// </summary>
        protected override bool ExecuteFunction(ref Transaction transaction)
        {
            ITransactionFilter filter = _bl.MC.BuildTransactionFilter(_bl);
            // The method group binds FilterDelegateAsStorno to this filter instance, so the
            // delegate and the filter passed beside it refer to the same object.
            Func<TransactionListElement, bool> filterMethod = filter.FilterDelegateAsStorno;

            return PrintInvoice(false, filter, filterMethod, _functionParameter, out _, out _);
        }

        protected override bool _logFunction { get { return true; } }

        #endregion Override Members
    }
}
