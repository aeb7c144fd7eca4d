/*
 * Preprints the transaction passed in by handing it to PreprintTransaction with false. It needs
 * the PreprintTransaction permission and passes function number 39 to the base. Unlike the reprint
 * functions, it acts on the given transaction and writes no audit entry here.
 */
namespace QUAVORIX.FrontEnd.BusinessLogic.Functions
{
    internal class F39PreprintSlip : F3xBase
    {
        #region Constructor

        internal F39PreprintSlip(BLogic bl, int templateId) : base(bl, 39, templateId) { }

        #endregion Constructor

        #region Override Members

        protected override string _functionTillPermission
        {
            get
            {
                return "PreprintTransaction";
            }
        }

        /// <summary>
        /// Preprint that passes false, unlike F38PreprintBill, which passes true.
        /// </summary>
        protected override bool ExecuteFunction(ref Transaction transaction)
        {
            return PreprintTransaction(transaction, false);
        }
        protected override bool _logFunction { get { return false; } }

        #endregion Override Members
    }
}
