/*
 * Asks for a transaction number and reprints that bill, under the "ReprintTransaction" till
 * permission and with _logFunction reporting true. ExecuteFunction hands off to ReprintBill.
 * ReprintBill lets the country object (_bl.MC) prompt for the number, signature number, date and
 * template, then passes those values to BLogic.ReprintBill. A PrintDuplicate audit entry is
 * written only when the reprint succeeds.
 */
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.BusinessLogic.MultiCountry;
using static QUAVORIX.FrontEnd.LocalDatabase.LocalDB;
using QUAVORIX.Translation;

namespace QUAVORIX.FrontEnd.BusinessLogic.Functions
{
    internal class F30PrintBillByTransNum : F3xBase
    {
        #region Constructor

        internal F30PrintBillByTransNum(BLogic bl, int templateId) : base(bl, 30, templateId) { }

        #endregion Constructor

        #region Override Members

        protected override string _functionTillPermission
        {
            get
            {
                return "ReprintTransaction";
            }
        }

        protected override bool ExecuteFunction(ref Transaction transaction)
        {
            return ReprintBill();
        }

        protected override bool _logFunction { get { return true; } }

        #endregion Override Members

        private bool ReprintBill()
        {
            var caption = Trl.T("Enter transaction number");
            var templateId = 0;
            bool alsoSignature = false;
            int transNum, signatureTransNum;
            System.DateTime transDate;
            string errMess;

            // The prompt fills transNum, signatureTransNum, transDate and errMess, and it may
            // change templateId and alsoSignature. If it returns false, nothing is printed and the
            // function returns false.
            if (_bl.MC.RequestTransNumToReprint(_bl, caption, out transNum, out signatureTransNum, out transDate, out errMess,
                                             ref templateId, ref alsoSignature, _functionParameter))
            {

                // The negated alsoSignature is passed as the sixth argument. The errMess text from
                // the prompt is forwarded unchanged.
                bool res = _bl.ReprintBill(transNum, signatureTransNum, _functionParameter, templateId, transDate, !alsoSignature, errMess);

                if (res)
                {
                    // The audit entry is written only on success. If CurrentOperator is null, the
                    // entry is logged with a null operator ID.
                    _bl.AuditLogManager.Log(null, transNum, System.DateTime.Now, LogActivityType.FrontEnd, LogActivity.PrintDuplicate,
                        "Printed bill by transaction number (F30)", _bl.CurrentOperator?.ID, _bl.GetProductVersion());
                }

                return res;
            }

            return false;
        }
    }
}
