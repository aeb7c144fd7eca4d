/*
 * Reprints the bill of the last transaction number held in the local counters, without prompting,
 * and writes a PrintDuplicate audit entry when the print succeeds. The function needs the
 * ReprintTransaction permission and passes function number 37 to the base.
 */
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.BusinessLogic.VATs;
using static QUAVORIX.FrontEnd.LocalDatabase.LocalDB;
using QUAVORIX.Translation;

namespace QUAVORIX.FrontEnd.BusinessLogic.Functions
{
    internal class F37ReprintLastBill : F3xBase
    {
        #region Constructor

        internal F37ReprintLastBill(BLogic bl, int templateId) : base(bl, 37, templateId) { }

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
            // Always reprints the counter's last transaction number with split 0, without the
            // transaction signature.
            return ReprintBill(_bl.DB.Counters.LastTransNum, 0, alsoTransSign: false);
        }

        protected override bool _logFunction { get { return true; } }

        #endregion Override Members

        /// <summary>
        /// _functionParameter fills the third argument of BLogic.ReprintBill, the same slot F30
        /// uses for it. Null is passed where F30 passes the prompt's error message.
        /// </summary>
        private bool ReprintBill(int transNum, int splitNum, bool alsoTransSign)
        {
            // The till id is passed as the template argument, and MinValue is passed as "no date
            // filter".
            bool res = _bl.ReprintBill(transNum, splitNum, _functionParameter, _bl.DB.Till.ID, System.DateTime.MinValue, alsoTransSign, null);

            // When the reprint fails, nothing is logged and false goes back to the caller.
            if (res)
            {
                _bl.AuditLogManager.Log(null, transNum, System.DateTime.Now, LogActivityType.FrontEnd, LogActivity.PrintDuplicate,
                "Last bill reprinted (F37)", _bl.CurrentOperator?.ID, _bl.GetProductVersion());
            }

            return res;
        }
    }
}
