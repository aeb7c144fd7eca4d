/*
 * DepositPayment is a TransPayment subtype that adds no behaviour of its own; its constructor
 * hands every argument to the base, so only its type sets a deposit payment apart.
 */
namespace Plugin.OrderAndDelivery.SharedClasses
{
    using QUAVORIX.Core.DataClasses;
    using QUAVORIX.FrontEnd.BusinessLogic;

    public class DepositPayment : TransPayment
    {
        public DepositPayment()
        {
        }
        public DepositPayment(int itemID, int tillID, DbOperator dbOperator, int creationTillID, Transaction transaction, DbPayment paymentData)
            :
            base(itemID, tillID, dbOperator, creationTillID, transaction, paymentData)
        { }
    }
}
