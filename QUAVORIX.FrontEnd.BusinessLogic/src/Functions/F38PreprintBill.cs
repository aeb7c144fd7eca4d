/*
 * Function 38 preprints the given transaction under the "PreprintTransaction" till permission.
 * ExecuteFunction passes the transaction and true to the base PreprintTransaction and returns its
 * result, and _logFunction is false.
 */
namespace QUAVORIX.FrontEnd.BusinessLogic.Functions
{
    internal class F38PreprintBill : F3xBase
    {
        #region Constructor

        internal F38PreprintBill(BLogic bl, int templateId) : base(bl, 38, templateId) { }

        #endregion Constructor

        #region Override Members

        protected override string _functionTillPermission
        {
            get
            {
                return "PreprintTransaction";
            }
        }

        protected override bool ExecuteFunction(ref Transaction transaction)
        {
            return PreprintTransaction(transaction, true);
        }

        protected override bool _logFunction { get { return false; } }

        #endregion Override Members
    }
}
