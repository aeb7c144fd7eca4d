/*
 * Adds a tip to a same-day credit-card transaction by reusing the change-payments-with-tip flow of
 * its base class, with a storno background delete/resume helper. CanContinueWithTransaction
 * rejects training mode, a missing tip article, deleted or non-today transactions, transactions
 * without a "CC" credit-card payment, transactions already tipped, and any the PM hook vetoes.
 * CalculateTransTotal then copies every payment of the original into the destination transaction.
 * It adds the tip as an extra payment on the first credit-card payment ID it finds.
 */
using System;
using System.Linq;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Translation;

using QUAVORIX.FrontEnd.BusinessLogic.DeleteResumeTransaction;
using static QUAVORIX.FrontEnd.LocalDatabase.LocalDB;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;


namespace QUAVORIX.FrontEnd.BusinessLogic.Functions
{
    internal class F73AddTipToCreditCard : F45ChangePaymentsAddTip
    {
        /// <summary>
        /// functionParameter serves as the tip article ID. The helper shows credit-card data in its
        /// confirm message, and _requestEftCard is cleared.
        /// </summary>
        internal F73AddTipToCreditCard(BLogic bl, int functionParameter) : base(bl, functionParameter, new StornoTransactionBackgroundDeleteResume(bl))
        {
            _deleteResumeObj.ShowCreditCardDataInConfirmMessage = true;
            _requestEftCard = false;
        }

        protected override string _messageGetTransaction { get { return Trl.T("Enter transaction number"); } }

        protected override bool CanContinueWithTransaction(Transaction transactionToVoid)
        {
            if (_bl.Training)
            {
                _bl.MsgWarning(Trl.T("Tip on credit card cannot be performed in training mode"), Int32.MaxValue);
                return false;
            }
            // The function parameter is looked up as an article ID; a null code means the tip
            // article does not exist.
            if (_bl.DB.GetArticleCodeByID(_functionParameter) == null)
            {
                _bl.MsgError(Trl.T("The TIP article was not found!\n"), Int32.MaxValue);
                return false;
            }
            if (transactionToVoid.Deleted == true)
            {
                _bl.MsgError(Trl.T("Tip cannot be added to a deleted transaction"), Int32.MaxValue);
                return false;
            }
            // Compares bookkeeping dates, not wall-clock dates.
            if (transactionToVoid.BookkeepingDate != _bl.BookkeepingDate)
            {
                _bl.MsgError(Trl.T("Tip can be added only to transactions made today."), Int32.MaxValue);
                return false;
            }
            if (!TransactionHasCreditCardPayment(transactionToVoid))
            {
                _bl.MsgError(Trl.T("Credit card payment not present in this transaction."), Int32.MaxValue);
                return false;
            }
            if (TransactionHasTip(transactionToVoid))
            {
                _bl.MsgError(Trl.T("Tip already added to this transaction."), Int32.MaxValue);
                return false;
            }
            // A true result from the PM hook blocks the tip, and false lets it proceed.
            if (_bl.PM.BeforeTipOnCreditCard(transactionToVoid))
            {
                return false;
            }
            return true;
        }            

        /// <summary>
        /// A transaction counts as tipped when any credit-card payment has a TipRefund
        /// authorization or a positive TipAmount. It also counts as tipped when any transaction
        /// article was entered in Tip mode.
        /// </summary>
        private bool TransactionHasTip(Transaction transaction)
        {
            if (transaction.GetPayments(_bl, DbPayment.PaymentType.CreditCard).Any(payment => 
                                            payment.CreditCardAuthorization?.Type == CreditCardAuthorization.AuthorizationType.TipRefund || payment.CreditCardAuthorization?.TipAmount > 0))
            {
                return true;
            }
            return transaction.GetTransactionItems<TransArticle>(true).Any(t => t.Entered == TransItem.EnterMode.Tip);
        }


        private bool TransactionHasCreditCardPayment(Transaction transaction)
        {
            // Both conditions must hold on the same payment: card type "CC" and a CreditCard
            // authorization. A null authorization fails both comparisons.
            return transaction.GetPayments(_bl, DbPayment.PaymentType.CreditCard).Any(payment => 
                                             payment.CreditCardAuthorization?.CardType == "CC" && payment.CreditCardAuthorization?.Type == CreditCardAuthorization.AuthorizationType.CreditCard);
        }

        protected override void CalculateTransTotal(Transaction transaction, Transaction destTransaction, decimal tipAmount)
        {
            var creditCardId = 0;
            foreach (TransPayment transPay in transaction.GetPayments(_bl))
            {
                destTransaction.AddItem(_bl, transPay.GetACopy(_bl));
                // Only the first credit-card payment's Data.ID is kept. Later card payments are
                // still copied but are not used for the tip.
                if (creditCardId == 0 && transPay.IsCreditCard)
                    creditCardId = transPay.Data.ID;
            }

            // Without a card payment, the copied payments stay in destTransaction, the total is
            // not recalculated and no tip payment is added.
            if (creditCardId == 0)
            {
                _bl.MsgError(Trl.T("Unable to add a Tip on the credit card."), Int32.MaxValue);
                return;
            }

            // Totals are recalculated from the copied payments before the tip payment is appended,
            // so the tip amount is not part of that recalculation.
            destTransaction.CalculateTransTotal(_bl);
            destTransaction.AddPayment(_bl, creditCardId, tipAmount);
        }
    }
}
