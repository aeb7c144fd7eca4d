/*
 * Partial-storno function on key code 46. With parameter 0 (ManualManagement) it runs the normal
 * resume and then removes items marked deleted. With parameter 1 (StornoAllRemaining) it also
 * negates the quantities of all remaining articles and menus.
 */
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Core.Debug;
using QUAVORIX.FrontEnd.BusinessLogic.DeleteResumeTransaction;
using static QUAVORIX.FrontEnd.LocalDatabase.LocalDB;
using QUAVORIX.Translation;
using System;
using System.Collections.Generic;

namespace QUAVORIX.FrontEnd.BusinessLogic.Functions
{
    internal class F46StornoPartialTransaction : F4xBase
    {
        internal F46StornoPartialTransaction(BLogic bl, int functionParameter) : base(bl, 46, functionParameter, new StornoPartialTransactionDeleteResume(bl))
        {
        }
        protected override string _functionTillPermission => "StornoPartialTransaction";

        protected override string _messageGetTransaction
            => Trl.T("Enter number of\ntransaction to reverse.");

        #region returnables

        protected override bool DeleteOrResume(ref Transaction destTransaction, Transaction transactionToVoid)
        {
            // When the destination already has data and the parameter is 1, the resume step is
            // skipped and the negation is applied to that transaction directly.
            if (destTransaction.HasDataDefined && _functionParameter == (int)F46StornoParameters.StornoAllRemaining)
            {
                ProcessFullPartialStorno(ref destTransaction);
                return true;
            }

            if (!base.DeleteOrResume(ref destTransaction, transactionToVoid))
                return false;
            
            // Deleted items are collected first and removed afterwards, so the item lists are not
            // changed while being enumerated; removed items go into the deleted items list.
            var forRemoveArts = new List<TransItem>();

            foreach (var art in destTransaction.GetTransactionItems<TransArticle>(false))
            {
                if (art.Deleted)
                    forRemoveArts.Add(art);
            }
            foreach (var menu in destTransaction.GetTransactionItems<TransMenu>())
            {
                if (menu.Deleted)
                    forRemoveArts.Add(menu);
            }

            foreach (var item in forRemoveArts) destTransaction.DeleteItem(_bl, item, insertInDeletedItems: true);

            if (forRemoveArts.Count > 0)
                RefreshTransactionItems(destTransaction);

            if (_functionParameter == (int)F46StornoParameters.StornoAllRemaining)
                ProcessFullPartialStorno(ref destTransaction);

            return true;
        }

        /// <summary>
        /// Not-returnable articles and those with original quantity 0 stay unchanged. Counted
        /// articles get the negated original quantity (3 becomes -3); other articles get minus its
        /// absolute value (2.5 and -2.5 both give -2.5), and their container sub-articles get -1.
        /// </summary>
        private void StornoArticle(TransArticle article)
        {
            if (article.Data.NotReturnable)
                return;

            if (!article.GetIsCountedArticle(_bl))
            {
                if (article.OriginalQuantity != 0M)
                {
                    article.SetNotCountedQty(_bl, -Math.Abs(article.OriginalQuantity));

                    foreach (TransArticle art in article.GetItems(typeof(TransArticle), true))
                    {
                        if (art.Data.IsContainer)
                            art.SetQuantity(_bl, -1.0M);
                    }
                }
            }
            else
            {
                if (article.OriginalQuantity != 0M)
                    article.SetQuantity(_bl, -article.OriginalQuantity);
            }
        }

        private void ProcessFullPartialStorno(ref Transaction transaction)
        {
            if (transaction != null && transaction.HasDataDefined)
            {
                // Top-level articles only; the sub-articles of each one are reversed in the inner
                // loop.
                foreach (TransArticle art in transaction.GetItems(TransItem.ItemTypes.TransArticle, false))
                {
                    StornoArticle(art);

                    foreach (TransArticle artSub in art.GetTransactionItems<TransArticle>())
                    {
                        StornoArticle(artSub);
                    }
                }

                foreach (TransMenu menu in transaction.GetTransactionItems<TransMenu>())
                {
                    foreach (TransArticle art in menu.Articles)
                    {
                        art.SetQuantity(_bl, -art.OriginalQuantity);
                    }

                    // Example: original 3 and current quantity 1 leave OriginalQuantity 2; the
                    // menu quantity becomes -2 and OriginalQuantity is then reset to 0. Menu
                    // articles instead take their own negated original quantity.
                    menu.OriginalQuantity -= menu.GetQuantity(_bl);

                    menu.SetQuantity(_bl, -menu.OriginalQuantity);

                    menu.OriginalQuantity = 0;
                }
                transaction.CalculateTransTotal(_bl);

                // Refreshes the view unconditionally, unlike the base helper that checks for the
                // current transaction.
                _bl.RefreshTransactionItems(false);
            }
        }
        #endregion
        public enum F46StornoParameters
        {
            ManualManagement,
            StornoAllRemaining,
        }
    }
}
