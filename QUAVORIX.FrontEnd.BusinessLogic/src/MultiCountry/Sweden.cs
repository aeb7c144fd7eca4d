/*
 * Swedish rules cover journaling of table bill moves, fiscal checks on a transaction, and refusal
 * of split meal and some delete/resume types. RegisterIntoJournalTableBillMoves formats the
 * destination table's articles before and after a move. It then writes one journal entry built
 * from the source and destination transactions held by bl.MSM. CheckFiscalRequirements rejects
 * more than four VAT amounts, and it rejects a mix of positive and negative articles.
 */
using System.Collections.Generic;
using System.Linq;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Core.Debug;
using QUAVORIX.FrontEnd.BusinessLogic.Extensions;
using QUAVORIX.FrontEnd.BusinessLogic.VATs;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;

namespace QUAVORIX.FrontEnd.BusinessLogic.MultiCountry
{
    public class Sweden : AMultiCountry
    {
        internal Sweden(IVATSystem vatSystem) : base(vatSystem) { }

        #region Override Members

        public override DbSystemParameters.CountryCodes Code { get { return DbSystemParameters.CountryCodes.SE; } }
        public override string Name { get { return Trl.T("Sweden"); } }

        public override void RegisterIntoJournalTableBillMoves(BLogic bl, IEnumerable<TransArticle> destinationTableItemsBeforeMove, IEnumerable<TransArticle> destinationTableItemsAfterMove)
        {
            // Each article becomes a line with its description, code and quantity. Counted
            // articles use GetQuantity and others use GetNotCountedQty. An empty sequence becomes
            // a single NONE line.
            string stringTransArticlesBeforeTheMove = destinationTableItemsBeforeMove.Count() > 0 ? destinationTableItemsBeforeMove.FillStringBuilder((art) =>
            {
                return Trl.TS("\n {0} (code:{1}, quantity:{2})", art.GetDescription(bl), art.Data.Code, art.GetIsCountedArticle(bl) ? art.GetQuantity(bl) : art.GetNotCountedQty(bl));
            }).ToString() : Trl.TS("\n\tNONE");
            string stringTransArticlesAfterTheMove = destinationTableItemsAfterMove.Count() > 0 ? destinationTableItemsAfterMove.FillStringBuilder((art) =>
            {
                return Trl.TS("\n {0} (code:{1}, quantity:{2})", art.GetDescription(bl), art.Data.Code, art.GetIsCountedArticle(bl) ? art.GetQuantity(bl) : art.GetNotCountedQty(bl));
            }).ToString() : Trl.TS("\n\tNONE");
            // The source table, hall and bill number come from MSM.SourceTransaction, and the
            // destination table from MSM.DestinationTransaction, so both must be set before this
            // call. CurrentOperator is dereferenced directly, and an operator missing from the
            // database yields an empty name.
            bl.JM.JournalTime(bl, Trl.TS("Move bill has been performed from table {0}, hall code {1}, bill num {2} to table {3} by the operator {4}\n" +
                                                " List of items suspended on destination table BEFORE the operation:{5}\n List of items suspended on destination table AFTER the operation:{6}",
                                                bl.MSM.SourceTransaction.Table.Table.Code, bl.MSM.SourceTransaction.Table.Hall.Code, bl.MSM.SourceTransaction.Table.Data.BillNum,
                                                bl.MSM.DestinationTransaction.Table.Table.Code, bl.DB.GetOperatorByID(bl.CurrentOperator.ID)?.Description ?? string.Empty, stringTransArticlesBeforeTheMove, stringTransArticlesAfterTheMove));
        }

        public override bool CheckFiscalRequirements(BLogic bl, Transaction transaction)
        {
            // Counts the entries returned by CalculateVatAmounts: up to four different VATs pass,
            // and a fifth fails.
            if(transaction.CalculateVatAmounts(bl).Count > 4)
            {
                bl.MsgError(Trl.T("The transaction has items with too many different VATs\nand cannot be stored in the fiscal memory"), int.MaxValue);
                return false;
            }

            bool bystronaPlus = false;
            bool bystronaMinus = false;
            foreach (TransArticle item in transaction.GetItems(TransItem.ItemTypes.TransArticle, true))
            {
                // Deleted articles and articles with an ArticleCausal are ignored in the sign
                // check.
                if (!item.Deleted && item.ArticleCausal == null)
                {
                    // A quantity of zero counts as positive.
                    if (item.GetSafeQuantity(bl) < 0)
                    {
                        bystronaMinus = true;
                    }
                    else
                    {
                        bystronaPlus = true;
                    }
                }

            }

            // Example: one article with quantity 2 and another with -1 fails. All positive or all
            // negative passes, and so does a transaction with no qualifying articles.
            if (bystronaMinus == true && bystronaPlus == true)
            {
                bl.MsgError(Trl.T("The transaction must contain only positive or negative items"), int.MaxValue);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Every read writes a trace message and returns false.
        /// </summary>
        public override bool IsAllowedFunctionSplitMeal { get { Trace.Trc("Function not permitted on the country SE"); return false; } }

        public override bool IsTransactionResumeDataAllowed(TransactionResumeData.DeleteTypes deleteType)
        {
            // Change payment and the three storno delete types are refused; every other delete
            // type is allowed.
            switch (deleteType)
            {
                case TransactionResumeData.DeleteTypes.ChangePayment:
                case TransactionResumeData.DeleteTypes.StornoTransaction:
                case TransactionResumeData.DeleteTypes.StornoTransactionChangePayment:
                case TransactionResumeData.DeleteTypes.StornoPartialTransaction:
                    return false;
                default:
                    return true;
            }
        }

        #endregion Override Members
    }
}
