/*
 * Reprints a receipt for a transaction the operator picks by number. ReprintReceipt() prompts
 * through RequestTransNum, and only when that succeeds does the overload choose a receipt template
 * and call ReprintTransaction with the Receipt document type. A PrintDuplicate audit entry is
 * written only when that reprint returns true. The function needs the ReprintTransaction
 * permission and passes function number 31 to the base.
 */
using System.Runtime.InteropServices;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.BusinessLogic.VATs;
using static QUAVORIX.FrontEnd.LocalDatabase.LocalDB;
using QUAVORIX.Translation;

namespace QUAVORIX.FrontEnd.BusinessLogic.Functions
{
    internal class F31PrintReceiptByTransNum : F3xBase
    {
        #region Constructor

        internal F31PrintReceiptByTransNum(BLogic bl, int templateId) : base(bl, 31, templateId) { }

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
        /// The transaction passed in is not used; the reprint works only from the number the
        /// operator enters.
        /// </summary>
        protected override bool ExecuteFunction(ref Transaction transaction)
        {
            return ReprintReceipt();
        }

        protected override bool _logFunction { get { return true; } }

        #endregion Override Members

        private bool ReprintReceipt()
        {
            var caption = Trl.T("Enter transaction number");
            var templateId = 0;
            int transNum;
            int splitNum;
            System.DateTime transDate;

            // The short-circuit means the reprint runs only if a number was entered.
            bool res = _bl.RequestTransNum(caption, false, false, false, true, out transNum, out splitNum, out transDate, ref templateId, false, true, false, out bool _, out string _, printTemplateId: _functionParameter)
                && ReprintReceipt(transNum, splitNum, transDate);

            return res;
        }

        private bool ReprintReceipt(int transNum, int splitNum, System.DateTime transDate)
        {
            // A function parameter of 0 falls back to the till's receipt template.
            int receiptTemplateId = _functionParameter;
            if (_functionParameter == 0)
            {
                receiptTemplateId = _bl.DB.Till.ReceiptTemplateID;
            }

            // If the id does not resolve, ReceiptTemplate.xslt is used.
            var receiptTemplate = _bl.DB.GetTemplateByIDOrFile(receiptTemplateId, "ReceiptTemplate.xslt");
            // The resolved id and the template object are passed together. transDate comes
            // straight from the prompt, and 0 fills the argument after the document type.
            bool res = _bl.ReprintTransaction(transNum, splitNum, receiptTemplateId, receiptTemplate, BLogic.ReprintTransDocType.Receipt, 0, transDate);

            // A failed reprint returns false and writes no audit entry.
            if (res)
            {
                _bl.AuditLogManager.Log(null, transNum, System.DateTime.Now, LogActivityType.FrontEnd, LogActivity.PrintDuplicate,
                    "Receipt printed by transaction number (F31)", _bl.CurrentOperator?.ID, _bl.GetProductVersion());
            }

            return res;
        }
    }
}
