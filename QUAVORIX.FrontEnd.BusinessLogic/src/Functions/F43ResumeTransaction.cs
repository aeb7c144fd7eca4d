/*
 * Resume-transaction function on key code 43, gated by the ResumeTransaction permission. It runs
 * the F4xBase flow with a resume handler and, after each resume, removes the payment rounding item
 * from the destination transaction.
 */
using QUAVORIX.FrontEnd.BusinessLogic.DeleteResumeTransaction;
using static QUAVORIX.FrontEnd.LocalDatabase.LocalDB;

namespace QUAVORIX.FrontEnd.BusinessLogic.Functions
{
    internal class F43ResumeTransaction : F4xBase
    {
        internal F43ResumeTransaction(BLogic bl, int functionParameter) : base(bl, 43, functionParameter, new ResumeTransactionDeleteResume(bl))
        {
            if (_deleteResumeObj != null)
                _deleteResumeObj.OnAfterResumeTransaction += DeletePaymentRoundItemInResumedTransaction;
        }

        protected override string _functionTillPermission => "ResumeTransaction";

        protected override string _messageGetTransaction
            => QUAVORIX.Translation.Trl.T("Enter number of\ntransaction to modify.");

        private void DeletePaymentRoundItemInResumedTransaction(Transaction transaction, ref Transaction destTransaction)
        {
            // A null destination is skipped.
            destTransaction?.DeletePaymentRoundItem(_bl);
        }
    }
}
