/*
 * Change-payments function on key code 45 that can add or correct a tip while the transaction is
 * resumed. The function parameter is the tip article ID. After the resume, the handler shows the
 * destination total and existing tip, reads an amount, asks for confirmation and adds or replaces
 * tip articles. It then recalculates through the overridable CalculateTransTotal.
 */
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Core.Debug;
using QUAVORIX.FrontEnd.BusinessLogic.DeleteResumeTransaction;
using static QUAVORIX.FrontEnd.LocalDatabase.LocalDB;
using QUAVORIX.Translation;
using System;
using System.Linq;

namespace QUAVORIX.FrontEnd.BusinessLogic.Functions
{
    internal class F45ChangePaymentsAddTip : F4xBase
    {
        internal F45ChangePaymentsAddTip(BLogic bl, int functionParameter, DeleteResumeBase deleteResumeBase) : base(bl, 45, functionParameter, deleteResumeBase)
        {
            if (_deleteResumeObj != null)
                _deleteResumeObj.OnAfterResumeTransaction += AddTipOnAfterResumeTransaction;
        }

        /// <summary>
        /// Supplies the change-payments handler; the other constructor lets a caller pass its own.
        /// </summary>
        internal F45ChangePaymentsAddTip(BLogic bl, int functionParameter) : this(bl, functionParameter, new ChangePaymentsDeleteResume(bl))
        {
        }
        
        protected override string _functionTillPermission => "ChangePayments";

        protected override string _messageGetTransaction
            => Trl.T("Enter number of\ntransaction to modify.");


        private void AddTipOnAfterResumeTransaction(Transaction transaction, ref Transaction destTransaction)
        {            
            int articleId = _functionParameter;

            // Parameter 0 means no tip article is set, so the resume completes without a prompt.
            if (articleId == 0)
                return;

            decimal tip;
            bool isTipEntered = false;

            // Recalculated first so the prompt shows the current total.
            destTransaction.SetCalculateAllPromotions(_bl, true);
            destTransaction.CalculateTransTotal(_bl);

            // The existing tip is summed from the source transaction's tip-mode articles, not the
            // destination's.
            decimal tipSum = transaction.GetTransactionItems<TransArticle>().Where(a=>a.Entered == TransItem.EnterMode.Tip).Select(a => a.CalculateItemTotal(_bl)).Sum();

            // The loop repeats until tip plus existing tip is above zero; a cancelled input ends
            // the loop without a tip being entered.
            do {
                string currTipMessage = Trl.T("Enter tip amount.\nTransaction amount: {0}{1}", destTransaction.Total, (tipSum == 0M) ? "" : Trl.T("\nCurrent tip: {0}", tipSum));
                if (_bl.AmountInput(currTipMessage, out tip))
                {
                    // Example with a current tip of 5: entering -7 gives -2, shows a message and
                    // asks again; -2 gives 3 and ends the loop; -5 gives 0, which is accepted but
                    // still asks again because the loop needs a sum above zero.
                    if (tipSum + tip < decimal.Zero)
                    {
                        _bl.MsgInfo(Trl.T("Total tip cannot be less than zero"));
                    }
                    else
                    {
                        isTipEntered = true;
                    }
                }
                else
                {
                    break;
                }
            } while (tipSum + tip <= Decimal.Zero);

            if (isTipEntered && (tip != decimal.Zero) && (_bl.MsgQuestion(Trl.T("The amount of the tip is {0:N}.\nDo you want to continue?", tip))))
            {
                // A positive amount adds one more tip article worth the entered amount and keeps
                // the existing ones.
                if (tip > decimal.Zero)
                {
                    TransArticle itmT = destTransaction.CreateTransArticle(_bl, destTransaction, articleId, tip);

                    if (itmT != null)
                    {
                        itmT.Entered = TransItem.EnterMode.Tip;

                        destTransaction.AddItem(_bl, itmT);

                        CalculateTransTotal(transaction, destTransaction, tip);
                    }
                    else
                    {
                        _bl.MsgError(Trl.T("Article with ID = {0} not found.", articleId));
                    }
                }
                else
                {
                    // A negative amount replaces all tip articles with one worth the new total;
                    // with a current tip of 5 and -2 entered, the old articles are removed and one
                    // of 3 is added.
                    TransArticle itmT = destTransaction.CreateTransArticle(_bl, destTransaction, articleId, tipSum + tip);
                    
                    if (itmT != null)
                    {
                        itmT.Entered = TransItem.EnterMode.Tip;

                        destTransaction.RemoveTransItemType(_bl, TransItem.ItemTypes.TransArticle, TransItem.EnterMode.Tip);

                        destTransaction.AddItem(_bl, itmT);

                        CalculateTransTotal(transaction, destTransaction, tipSum + tip);
                    }
                    else
                    {
                        _bl.MsgError(Trl.T("Article with ID = {0} not found.", articleId));
                    }
                }
            }
        }

        /// <summary>
        /// Override point for totals after a tip; the base ignores the source transaction and the
        /// amount and only recalculates the destination.
        /// </summary>
        protected virtual void CalculateTransTotal(Transaction transaction, Transaction destTransaction, decimal tipAmount)
        {
            destTransaction.CalculateTransTotal(_bl);
        }
    }
}
