/*
 * The handler may adjust ref transactionGrossTotal, given the promotion and the transaction.
 */
using QUAVORIX.Core.DataClasses;

namespace QUAVORIX.FrontEnd.BusinessLogic.Plugins
{
    public delegate void CalculatePromoTransactionGrossAmountEvent(DbPromotion promo, Transaction transaction, ref decimal transactionGrossTotal);
}
