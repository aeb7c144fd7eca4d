using System;
using System.Collections.Specialized;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using QUAVORIX.Debug;
using QUAVORIX.Translation;
using QUAVORIX.FrontEnd.BusinessLogic;
using QUAVORIX.FrontEnd.BusinessLogic.Plugins;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.UserInterface.Controls;

namespace Plugin.ArticleCounter.FrontEnd
{
    public class ArticleCounterPlugin : IPlugin
    {
        #region fields
        public const string NotUpdateArticleCounter = "RESTAURATION_NOT_UPDATE_COUNTER";
        private bool tcpMessageHandlerEventAssigned;
        public ArticleStatusManager ArticlesMgr;
        private BLogic _bl;
        #endregion

        #region Implementation of IPlugin
        public void Register(BLogic BL, PluginManager PM)
        {
            ArticlesMgr = new ArticleStatusManager(BL);
            _bl = BL;
            PM.OnAfterAddItem += PM_OnAfterAddItem;
            PM.OnAfterClearSuspendTable += PM_OnAfterClearSuspendTable;
            PM.OnAfterKeyPaint += PM_OnAfterKeyPaint;
            PM.OnBeforeKeyPress += PM_OnBeforeKeyPress;
            PM.OnBeforeCancelTransaction += PM_OnBeforeCancelTransaction;
            PM.OnBeforeChangeDeleteOperatorID += PM_OnBeforeChangeDeleteOperatorID;
            PM.OnBeforeChangeTransItemQuantity += PM_OnBeforeChangeTransItemQuantity;
            PM.OnBeforeCloseTransaction += PM_OnBeforeCloseTransaction;
            PM.OnBeforeDeleteItem += PM_OnBeforeDeleteItem;
            PM.OnBeforeDeleteModifyTransaction += PM_OnBeforeDeleteModifyTransaction;
            PM.OnBeforeSuspendCustomer += PM_OnBeforeSuspendCustomer;
            PM.OnBeforeSuspendTable += PM_OnBeforeSuspendTable;
            PM.OnDataAvailable += PM_OnDataAvailable;
            PM.OnChangeButtonStatus += OnChangeButtonStatus;
        }
        #endregion
        
        private void OnChangeButtonStatus(object sender, ref bool isEnabled, ref bool isDrawnInvalid)
        {
            if (!(sender is PosButton2)) return;
            var button = (PosButton2) sender;
            // DrawInvalid goes through a local variable because a property cannot be passed by
            // ref.
            var di = button.DrawInvalid;
            ArticlesMgr.GetButtonStatus(button.FunctionCode, button.FunctionParameter, ref di, ref isEnabled);
            button.DrawInvalid = di;
        }

        private void PM_OnBeforeKeyPress(KeyData key, ref bool processed)
        {
            // While counting is enabled the manager decides whether the key was handled; otherwise
            // only the settings key is looked at, so counter mode can still be switched on.
            if (ArticlesMgr != null && ArticlesMgr.Enabled)
            {
                processed = ArticlesMgr.ProcessKeyPresses(key.FunctionCode, key.FunctionParameter);   
            }
            else switch (key.FunctionCode)
            {
                case ArticleStatusManager.CounterModeKey:
                    ArticlesMgr.CheckAndSetCounterMode(key);
                    break;
            }
        }

        private void PM_OnBeforeSuspendTable(Transaction transaction, ref bool interruptOperation)
        {
            // A handler earlier in the chain already cancelled the suspend, so the counters must
            // stay as they are.
            if (interruptOperation) return;
            ArticlesMgr.UpdateArticlesFromTransaction(transaction, ArticleStatusManager.TransactionOperation.SuspendTransaction);
        }

        private void PM_OnBeforeSuspendCustomer(Transaction transaction, ref bool interruptOperation)
        {
            if (interruptOperation) return;
            ArticlesMgr.UpdateArticlesFromTransaction(transaction, ArticleStatusManager.TransactionOperation.SuspendTransaction);
        }

        /// <summary>
        /// Reloads counted articles that will be unloaded
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="abort"></param>
        private void PM_OnBeforeCloseTransaction(Transaction transaction, ref bool abort)
        {
            // The counters are updated once, at the start of closing; the later item deletes
            // during close skip their own updates so nothing is counted twice.
            if (abort) return;
            ArticlesMgr.UpdateArticlesFromTransaction(transaction, ArticleStatusManager.TransactionOperation.SaveTransaction);
        }

        private void PM_OnBeforeDeleteModifyTransaction(Transaction transaction,
            TransactionResumeData.DeleteTypes deleteType, bool interactive, ref bool abortOperation)
        {
            // Only edit/modify deletes are counted here; full transaction deletes and revenue
            // moves return early so they never touch the counters.
            if (abortOperation ||deleteType==TransactionResumeData.DeleteTypes.DeleteTransactionWithFullFeedback 
                                       || deleteType==TransactionResumeData.DeleteTypes.DeleteTransactionWithoutFeedback 
                                       || deleteType==TransactionResumeData.DeleteTypes.DeleteTransactionWithPartialFeedback
                                       || deleteType==TransactionResumeData.DeleteTypes.MoveRevenueToMainDays
                                       ) return;
            // A false result means some counted article would drop below zero, so the
            // delete-modify is refused and the user is told why.
            if (ArticlesMgr.UpdateArticlesFromTransaction(transaction, ArticleStatusManager.TransactionOperation.DeleteTransaction)) return;

            _bl.MsgInfo(Trl.T("A counted article will have its quantity go below 0. Unable to continue with the operation"), int.MaxValue);
            abortOperation = true;
        }

        private void PM_OnAfterClearSuspendTable(DbSuspendedTable table, bool notification)
        {
            // A transaction with no bookkeeping date counts as not booked yet, so its suspended
            // items are treated as still open and are put back into the counters.
            if (_bl.CurrentTransaction != null && _bl.CurrentTransaction.BookkeepingDate == DateTime.MinValue)
            {
                ArticlesMgr.UpdateArticlesFromTransaction(_bl.CurrentTransaction, ArticleStatusManager.TransactionOperation.DeleteSuspended);
            }
        }

        private void PM_OnBeforeCancelTransaction(ref bool abortCancel)
        {
            if (!abortCancel)
            {
                // The counters are updated first; if any would go negative the cancel is stopped
                // before the suspended state is restored.
                if (!ArticlesMgr.UpdateArticlesFromTransaction(_bl.CurrentTransaction, ArticleStatusManager.TransactionOperation.DeleteTransaction))
                {
                    abortCancel = true;
                    return;
                }
                // A suspended transaction also gets its suspended quantities restored, in addition
                // to the plain delete.
                if (_bl.CurrentTransaction.Suspended)
                {
                    ArticlesMgr.UpdateArticlesFromTransaction(_bl.CurrentTransaction, ArticleStatusManager.TransactionOperation.RestoreSuspended);
                }
            }
        }

        private void PM_OnAfterKeyPaint(object sender, EventArgs e)
        {
            var pbtn = sender as PosButton2;

            // Be sure sender is an art id button with a valid art id
            if (pbtn == null) return;
            // Only article buttons carry an article ID in FunctionParameter; other function codes
            // use the parameter for something else.
            if (pbtn.FunctionCode != KeyData.KeyArticle) return;
            var artID = pbtn.FunctionParameter;
            if (!ArticlesMgr.IsArticleCounted(artID)) return;

            // Painting needs a Graphics object, which only PaintEventArgs provides.
            var pe = e as PaintEventArgs;
            if (pe == null) return;

            var size = new Size(pbtn.Width, pbtn.Height);
            ArticlesMgr.PaintQuantityOnArticleButton(pe.Graphics, size, artID);
        }

        private void PM_OnBeforeChangeTransItemQuantity(TransItem item, decimal newQuantity, ref bool abortOperation)
        {
            /*
           When the quantity of a transaction item changes, we have to update
           the stock of all counted articles. If the quantity becomes smaller than 0
           we have to abort the operation.
            */

            if (abortOperation) return;

            // Item is of the correct type?
            var transArticle = item as TransArticle;
            if (transArticle == null) return;

            // Item quantity param is valid?
            int quantityDiff;
            // A false result means the item is not a counted article, or the new quantity cannot
            // be converted; either way nothing is changed.
            if (!ArticlesMgr.GetCountedQuantity(transArticle, newQuantity, out quantityDiff)) return;

            // Modify quantity of counted article
            if (ArticlesMgr.ReloadUnloadCounterArticle(transArticle.Data.ID, quantityDiff)) return;

            _bl.MsgInfo(Trl.T("A counted article will have its quantity go below 0. Unable to continue with the operation"), int.MaxValue);
            abortOperation = true;
        }

        private void PM_OnBeforeChangeDeleteOperatorID(TransItem item, int currentValue, int newValue, ref bool abortOperation)
        {
            if (abortOperation) return;

            // Item is of the correct type and belonging to current transaction
            var transArticle = item as TransArticle;
            // Items of other transactions, for example suspended tables being handled in the
            // background, must not move the live counters.
            if (transArticle == null || transArticle.OwnerTransaction != _bl.CurrentTransaction) return;
            var artId = transArticle.Data.ID;
            var qty = (int)transArticle.GetSafeQuantity(_bl);
            // Qty will be subtracted from counter anyway (see it as a return)
            if (transArticle.Deleted) qty = -qty;

            // Modify quantity of counted article
            if (ArticlesMgr.ReloadUnloadCounterArticle(artId, qty)) return;

            // If feedback fails here we just stop transaction item delete, we do not delete the article
            _bl.MsgInfo(Trl.T("A counted article will have its quantity go below 0. Unable to continue with the operation"),
                int.MaxValue);
            abortOperation = true;
        }

        private void PM_OnBeforeDeleteItem(TransItem item, ref bool abortOperation)
        {
            /*
             * We should update counters only when the change (so the transaction item delete) occurs by normal program flow.
             * If this function is executed by closing transaction (at the end) we have to skip it because
             * the article quantity has been reduced (at the beginning) by the PM_OnBeforeCloseTransaction (even if used articles are different).
             */
            if (abortOperation || _bl.ClosingTransaction ||
                (item.OwnerTransaction != null && item.OwnerTransaction.Closed) // Caso del guest cancel
                ) return;

            // Item is of the correct type and belonging to current transaction
            var transArticle = item as TransArticle;
            if (transArticle == null || transArticle.OwnerTransaction != _bl.CurrentTransaction) return;

            // _DELETE command after item is closed, it was processed by the command processor
            object skipCounter = transArticle.GetCustomField(NotUpdateArticleCounter);
            if (skipCounter != null && (bool) skipCounter) return;

            var artId = transArticle.Data.ID;
            var qty = (int)transArticle.GetSafeQuantity(_bl);
            // Qty will be subtracted from counter anyway (see it as a return!)
            if (transArticle.Deleted) qty = -qty;

            // Modify quantity of counted article
            if (ArticlesMgr.ReloadUnloadCounterArticle(artId, qty)) return;

            // If feedback fails here we just stop transaction item delete, we do not delete the article
            _bl.MsgInfo(Trl.T("A counted article will have its quantity go below 0. Unable to continue with the operation"),
                int.MaxValue);
            abortOperation = true;
        }

        private void PM_OnAfterAddItem(TransItem item)
        {
            /*
             * We have to check if some article has to be unloaded after add
             * We should not skip if transaction is closing (TransArticleProxy) because
             * proxy articles generate the dialpad (and the subsequent refund) 
             * so we have to delete them to avoid to load the counter second time.
             */

            // Adding a transaction article
            if (item.ItemType != TransItem.ItemTypes.TransArticle) return;
            var transArticle = item as TransArticle;

            // Is item belonging to current transaction?
            if (transArticle.OwnerTransaction != _bl.CurrentTransaction) return;

            // We have to update only non suspended articles differents to PAYED/ACCONTO
            if (transArticle.Suspended || transArticle.GetSafeQuantity(_bl) < 0) return;

            // Modify quantity placed of counted article
            var artID = transArticle.Data.ID;
            var qty = (int)transArticle.GetSafeQuantity(_bl);
            // The sign is negated because adding an article consumes stock, e.g. 2 pieces reduce
            // the count by 2.
            if (ArticlesMgr.ReloadUnloadCounterArticle(artID, -(qty))) return;

            // An article has maxQuantity less than purchased quantity
            _bl.MsgInfo(Trl.T("A counted article will have its quantity go below 0. Unable to continue with the operation.\nCheck the quantity of articles sold."), int.MaxValue);
            item.OwnerTransaction.RemoveItem(item);
        }

        private void PM_OnDataAvailable()
        {
            // The flag makes sure the message handler is attached only once, even when data
            // becomes available more than once, so each remote update is not applied twice.
            if (_bl.MSP != null && !tcpMessageHandlerEventAssigned)
            {
                _bl.MSP.UnknownTcpMessageHandler += MSP_UnknownTcpMessageHandler;
                tcpMessageHandlerEventAssigned = true;
            }

            Trace.Trc("ArticleCounterPlugin: loading articles counter BEGIN");
            // Counts are reloaded from file every time data becomes available.
            ArticlesMgr.LoadCountedArticlesFromFile();
            Trace.Trc("ArticleCounterPlugin: loading articles counter END");
        }

        /// <summary>
        /// Process messages from an other POS
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="messageParts"></param>
        private void MSP_UnknownTcpMessageHandler(XmlDocument doc, StringCollection messageParts)
        {
            try
            {
                var root = doc.DocumentElement;
                // Other TCP messages reach this handler too, so anything without this root name is
                // ignored.
                if (root == null || root.Name != "restauration-plugin") return;

                // Only the first child is read; any further children are ignored.
                var node = root.FirstChild;
                if (node == null) return;
                switch (node.Name)
                {
                    case "articles-counters-situation":
                        ArticlesMgr.ProcessCounterArticlesKeysSituationMsg(node);
                        break;
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged and swallowed so that a malformed remote message cannot
                // break the message loop.
                Trace.LogException(ex);
            }
        }
    }
}
