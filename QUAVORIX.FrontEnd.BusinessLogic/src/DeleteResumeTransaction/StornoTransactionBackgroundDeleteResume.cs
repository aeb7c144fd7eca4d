
/*
 * Delete-resume handler that only passes two delete types, StornoTransactionBackground and
 * ChangePayment, to the shared base class.
 */
namespace QUAVORIX.FrontEnd.BusinessLogic.DeleteResumeTransaction{
    internal class StornoTransactionBackgroundDeleteResume : DeleteResumeBase
    {
        public StornoTransactionBackgroundDeleteResume(BLogic bl) : base(bl, TransactionResumeData.DeleteTypes.StornoTransactionBackground, TransactionResumeData.DeleteTypes.ChangePayment){}
    }
}
