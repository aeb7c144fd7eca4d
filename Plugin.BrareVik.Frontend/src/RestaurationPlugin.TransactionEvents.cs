/*
 * Handles the restaurant plugin's transaction events. Counted-comment stock is kept in step
 * through the article status manager on quantity changes, voids, deletes, suspends, closes and
 * cancels, and an operation is aborted when a counter would drop below zero. Article features are
 * priced through an adjustment sub-article that is removed and rebuilt when a feature comment is
 * added, voided or deleted. A modal popup loop collects guest-number articles until their
 * quantities reach the guest count. Articles listed as animations for the bookkeeping date are
 * flagged for database and printer XML, and TCP messages addressed to the plugin are routed to
 * their handlers.
 */
using Plugin.ArticleCounter.FrontEnd;
using System;
using System.Collections.Generic;
using System.Linq;
using QUAVORIX.DbHelper;
using QUAVORIX.Utilities;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.BusinessLogic.Plugins;
using QUAVORIX.FrontEnd.BusinessLogic;
using QUAVORIX.Debug;
using QUAVORIX.FrontEnd.SharedClasses;
using System.Collections;
using System.Windows.Forms;
using System.Xml;
using System.Collections.Specialized;
using QUAVORIX.Messaging;
using QUAVORIX.FrontEnd;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using System.Data;
using QUAVORIX.FrontEnd.Devices;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Collections.Concurrent;
using QUAVORIX.Translation;

namespace Plugin.BrareVik.Frontend
{
    public partial class RestaurationPlugin : IPlugin
    {
        #region Popup Number Guests

        /// <summary>
        /// Runs a modal popup repeatedly until the quantities of the chosen guest-number articles
        /// add up to the transaction's guest count. Guest articles left from an earlier run are
        /// removed first, so the count always starts again from zero.
        /// </summary>
        private void SetupGuestNumArticles(int popupID)
        {
            // Guest articles added during this run, so that picking the same article twice raises
            // its quantity instead of adding a second line.
            List<TransArticle> popupArticles = new List<TransArticle>();
            //Remove all articles with the RestFRGuestNumArticle flag
            foreach (TransArticle transArticle in this._bl.CurrentTransaction.GetItems<TransArticle>())
            {
                if (transArticle.GetCustomField("RestFRGuestNumArticle") != null)
                {
                    this._bl.CurrentTransaction.RemoveItem(transArticle);
                }
            }

            // The till's multiple-item quantity mode is saved here, switched off for the loop and
            // restored in the finally block even when the loop exits by return or exception.
            bool multipleItemQuantityMode = this._bl.DB.Till.MultipleItemQuantityMode;
            try
            {
                this._bl.DB.Till.MultipleItemQuantityMode = false;
                int guestsAwated = 0;
                // Each pass shows the popup once. Passes that reject a choice, hit an exception or
                // process another key leave guestsAwated unchanged, so the popup simply appears
                // again.
                while (guestsAwated < this._bl.CurrentTransaction.GuestsNum)
                {
                    try
                    {
                        var popupLayer = this._bl.DB.GetPopupLayerByID(popupID);
                        if (popupLayer == null)
                        {
                            Trace.Log("Popup ID {0} not found", popupID);
                            // The finally block still restores the till mode, but the closing
                            // RefreshTransactionItems after it is skipped on this path.
                            return;
                        }

                        this._bl.RefreshTransactionItems();
                        var popupParams = new PopupLayerParameters(popupLayer.ID);
                        popupParams.Modal = true;
                        // The popup shows only keys matching the filters built from function codes
                        // 2, 9 and 1; only code 2 is treated below as an article pick.
                        popupParams.ShownKeys = new[] { new PopupLayerKeyFilter(2), new PopupLayerKeyFilter(9), new PopupLayerKeyFilter(1) };

                        var key = this._bl.CoordinEvent(BLogic.BLogicEvents.SHOW_POPUP_LAYER, popupParams) as KeyData;
                        if (key.FunctionCode == 2)
                        {
                            // For a code 2 key, the function parameter holds the database ID of
                            // the article to add.
                            var articleID = key.FunctionParameter;

                            TransArticle retItem = null;
                            foreach (TransArticle rem in popupArticles)
                            {
                                if (rem.Data.ID == articleID)
                                {
                                    retItem = rem;
                                    break;
                                }
                            }

                            // Rejects a pick whose buffered quantity would overshoot the guest
                            // count. Example: 4 guests, 3 already assigned, buffer 2 gives 5 > 4,
                            // so the message reports 2 articles with 1 remaining, the buffer is
                            // cleared and the popup is shown again.
                            if (this._bl.CurrentTransaction.GetQuantityBuffer(this._bl, false) + guestsAwated > this._bl.CurrentTransaction.GuestsNum)
                            {
                                this._bl.MsgInfo(Trl.T("It is not possible to add {0} article to the transaction, there is {1} remaining article to specify.",
                                     this._bl.CurrentTransaction.GetQuantityBuffer(this._bl, false), this._bl.CurrentTransaction.GuestsNum - guestsAwated), Int32.MaxValue);

                                this._bl.ClearStatusVariables(this._bl.CurrentTransaction);
                                continue;
                            }
                            // First pick of this article: it is added as a manual, fixed-quantity
                            // line and tagged so the next run of this method can find and remove
                            // it.
                            if (retItem == null)
                            {
                                retItem = this._bl.CurrentTransaction.AddArticle(this._bl, this._bl.DB.GetArticleCodeByID(articleID), null, TransItem.EnterMode.Manually);
                                retItem.Positioning = TransItem.ItemPositioning.Middle;
                                retItem.Entered = TransItem.EnterMode.Manually;
                                retItem.QuantityNotChangeable = true;

                                // Weighed articles cannot stand for a number of guests, so the
                                // line just added is removed and the pick does not count.
                                if (retItem.GetIsCountedArticle(_bl) == false)
                                {
                                    this._bl.MsgInfo(Trl.T("It is not possible to use a weight article associated with the guest number."), Int32.MaxValue);
                                    this._bl.CurrentTransaction.RemoveItem(retItem);
                                    this._bl.ClearStatusVariables(this._bl.CurrentTransaction);
                                    continue;
                                }
                                popupArticles.Add(retItem);
                                // The tally grows by the new line's own quantity, which is cast to
                                // int.
                                guestsAwated += (int)retItem.GetQuantity(_bl);
                                retItem.SetCustomField("RestFRGuestNumArticle", true);
                            }
                            else
                            {
                                // A repeated pick adds the current quantity buffer to the existing
                                // line and to the tally, rather than creating another line.
                                retItem.SetQuantity(_bl, retItem.GetQuantity(_bl) + this._bl.CurrentTransaction.GetQuantityBuffer(this._bl, false));
                                guestsAwated += (int)this._bl.CurrentTransaction.GetQuantityBuffer(this._bl, false);
                            }
                        }
                        else
                        {
                            // Any other key is processed as a normal key press, and the popup is
                            // then shown again.
                            this._bl.ProcessKey(key);
                        }
                    }
                    catch (Exception ex)
                    {
                        // Exceptions are logged and the loop keeps running, so a failing pass only
                        // costs one popup display.
                        Trace.LogException(ex);
                    }
                }
            }
            finally
            {
                this._bl.DB.Till.MultipleItemQuantityMode = multipleItemQuantityMode;
                this._bl.ClearStatusVariables(this._bl.CurrentTransaction);
            }
            this._bl.RefreshTransactionItems();
        }

        #endregion

        #region Events Handler

        /// <summary>
        /// Before a cancel goes ahead, the counters are updated as voided. If they cannot be, the
        /// cancel is stopped. A suspended transaction also gets the Deleted operation, whose result
        /// is not checked.
        /// </summary>
        private void PM_OnBeforeCancelTransaction(ref bool abortCancel)
        {
            if (!abortCancel)
            {
                if (!_articlesMgr.UpdateCommentsFromTransaction(_bl.CurrentTransaction, ArticleStatusManager.TransactionOperation.Voided))
                {
                    // Quantity would go below 0
                    abortCancel = true;
                    return;
                }
                if (_bl.CurrentTransaction.Suspended)
                {
                    _articlesMgr.UpdateCommentsFromTransaction(_bl.CurrentTransaction, ArticleStatusManager.TransactionOperation.Deleted);
                }
            }
        }


        /// <summary>
        /// Stops a quantity change that would push a counted comment's stock below zero. Article
        /// and comment lines each work out a quantity difference and apply it to the comment
        /// counters.
        /// </summary>
        private void PM_OnBeforeChangeTransItemQuantity(TransItem item, decimal newQuantity, ref bool abortOperation)
        {
            if (this._articlesMgr.IsItemToConsider(item))
            {
                int quantity;
                if (item is TransArticle)
                {
                    var articleToRem = item as TransArticle;
                    // GetCountedQuantity works out the counter difference for the article's new
                    // quantity. When it returns false, or the difference is 0, the counters are
                    // left alone.
                    if (this._articlesMgr.GetCountedQuantity(articleToRem, newQuantity, out quantity))
                    {
                        foreach (TransArticleComment transItemFeature in articleToRem.GetItems<TransArticleComment>())
                        {
                            // The difference is applied to each comment of the article in turn. A
                            // zero difference skips the counter call entirely.
                            if (quantity != 0 && this._articlesMgr.ReloadUnloadCounterComment(transItemFeature.Data.ID, quantity) == false)
                            {
                                // Prévention, la quantité descendra sous 0
                                this._bl.MsgInfo(Trl.T("A counted comment will have its quantity go below 0. Unable to continue with the operation"), Int32.MaxValue);
                                abortOperation = true;
                                // Rollback: walks the comments again from the start and applies
                                // -quantity to each one already changed, stopping at the one that
                                // failed. Example: with comments C1, C2, C3 where C3 fails, only
                                // C1 and C2 are reverted.
                                foreach (TransArticleComment undoFeature in articleToRem.GetItems<TransArticleComment>())
                                {
                                    if (undoFeature == transItemFeature)
                                    {
                                        break;
                                    }
                                    this._articlesMgr.ReloadUnloadCounterComment(undoFeature.Data.ID, -quantity);
                                }
                                break;
                            }
                        }
                    }
                }
                else if (item is TransArticleComment)
                {
                    var comment = item as TransArticleComment;
                    // Only comments belonging to the current transaction move the counters.
                    if (comment != null && comment.OwnerTransaction == this._bl.CurrentTransaction)
                    {
                        var commentID = comment.Data.ID;
                        // The counter receives the current quantity minus the new one. Example:
                        // going from 3 to 1 passes 2, going from 1 to 3 passes -2.
                        quantity = comment.Quantity;
                        quantity -= (int)newQuantity;
                        if (quantity != 0 && this._articlesMgr.ReloadUnloadCounterComment(commentID, quantity) == false)
                        {
                            // Prévention, la quantité descendra sous 0
                            this._bl.MsgInfo(Trl.T("A counted comment will have its quantity go below 0. Unable to continue with the operation"), Int32.MaxValue);
                            abortOperation = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds a main article's feature adjustment. The first sub-article is taken to be the
        /// adjustment line and is always removed. Unless forceZeroAmount is set, a new one is added
        /// from the recalculated feature amount. With forceZeroAmount the adjustment simply
        /// disappears.
        /// </summary>
        public void AdjustArticleFeatures(TransArticle mainArticle, TransArticleComment transArticleComment,
            bool removeCurrentFeature, bool addCurrentFeature, bool forceZeroAmount)
        {
            //Remove adjustement article
            ArrayList adjustementsArticle = mainArticle.GetItems<TransArticle>();
            // Only the first sub-article is removed; any others stay attached.
            if (adjustementsArticle.Count > 0)
            {
                mainArticle.RemoveItem(adjustementsArticle[0] as TransArticle);
            }

            if (forceZeroAmount == false)
            {
                //Recuperate datas from DB
                var dr_AdjustingArticle = this._bl.DB.ExecuteDataTable(
                    string.Format("SELECT * FROM articles_featureslists WHERE shop_id = {0} AND article_id = {1}", this._bl.DB.Shop.ID, mainArticle.Data.ID));
                var adjustementArticle = this._bl.DB.SelectObject<DbArticle>(
                    string.Format("SELECT * FROM articles WHERE id = {0}", SafeConvert.ToInt32(dr_AdjustingArticle.Rows[0]["adjustement_article_id"])), false);

                //New Features of the article object
                var articleFeatures = new ArticleFeatures();
                // Starts from the features currently on the article, then applies the pending add
                // or remove so the amount reflects the state after the change.
                articleFeatures.retrieveFromArticle(mainArticle);

                //Manage added feature
                if (addCurrentFeature)
                {
                    articleFeatures.add(transArticleComment);
                }

                //Manage removed feature
                if (removeCurrentFeature)
                {
                    articleFeatures.remove(transArticleComment);
                }

                //recalculate amount
                articleFeatures.AccountingMode = (AdjustementAccountingMode)SafeConvert.ToInt32(dr_AdjustingArticle.Rows[0]["accounting_mode"]);
                articleFeatures.recalculateFeatureAmount();

                // The new adjustment line gets the recalculated amount and the number of added
                // features.
                AddArticleFeaturesAdjustement(mainArticle, adjustementArticle, articleFeatures.FeaturesAmount, articleFeatures.AddFeatures.Count);
            }
        }

        /// <summary>
        /// Runs before an item's delete-operator ID changes. A non-zero new value voids the item
        /// and zero restores it. The handler updates feature adjustments and comment counters, and
        /// marks voided articles that had already been through print analysis.
        /// </summary>
        private void PM_OnBeforeChangeDeleteOperatorID(TransItem item, int currentValue, int newValue, ref bool abortOperation)
        {
            if (abortOperation)
            {
                return;
            }

            //Adjustement article management for main article
            var transArticle = item as TransArticle;
            // Voiding a main article forces its adjustment to zero, and restoring it recalculates
            // the adjustment from its features.
            if (transArticle != null && HasArticleFeatures(item) && this._permissionManager.CheckPermission(109, "VoidArticle", true))
            {
                if (newValue > 0)
                {
                    AdjustArticleFeatures(item as TransArticle, null, false, false, true);
                }
                else
                {
                    AdjustArticleFeatures(item as TransArticle, null, false, false, false);
                }
            }

            //Adjustement amount management for feature
            if (item is TransArticleComment && IsArticleFeature(item) && this._permissionManager.CheckPermission(109, "VoidArticle", true))
            {
                // A feature's void is reflected only while its owner article is not itself voided,
                // since a voided owner already has a zero adjustment. Voiding removes the feature
                // from the amount and restoring adds it back.
                if ((item.Owner as TransArticle).DeleteOperatorID <= 0)
                {
                    AdjustArticleFeatures(item.Owner as TransArticle, item as TransArticleComment, newValue > 0, newValue == 0, false);
                }
            }

            // Voided?
            if (item is TransArticleComment && item.OwnerTransaction == this._bl.CurrentTransaction)
            {
                var commentID = (item as TransArticleComment).Data.ID;
                var quantity = (item as TransArticleComment).Quantity;
                // The comment's quantity goes to the counter as is, or negated when the comment is
                // flagged Deleted.
                if ((item as TransArticleComment).Deleted)
                {
                    quantity = -quantity;
                }
                if (this._articlesMgr.ReloadUnloadCounterComment(commentID, quantity) == false)
                {
                    // Prévention, la quantité descendra sous 0
                    this._bl.MsgInfo(Trl.T("A counted comment will have its quantity go below 0. Unable to continue with the operation"), Int32.MaxValue);
                    abortOperation = true;
                }
            }

            // Check to be sure the article is not already printed and voided
            if (!abortOperation && transArticle != null && currentValue == 0 && newValue != 0 && transArticle.PrintedStatus != TransArticle.PrintedStatuses.NeverAnalyzed)
            {
                transArticle.SetCustomField(fldNameDeletedAfterProductionCenterNotification, true);
            }
        }


        /// <summary>
        /// Before an item is deleted, counters for comments are updated and feature adjustments
        /// rebuilt. Nothing is done when the operation is already aborted, while the transaction is
        /// closing, or when the owner transaction is closed.
        /// </summary>
        private void PM_OnBeforeDeleteItem(TransItem item, ref bool abortOperation)
        {
            if (abortOperation || _bl.ClosingTransaction || item.OwnerTransaction != null && item.OwnerTransaction.Closed)
                return;

            // UPDATE the counter only when this is necessary, actually not when the transaction has already been closed
            if (item is TransArticleComment && IsArticleFeature(item) && this._permissionManager.CheckPermission(12, "DeleteItem", true))
            {
                // Nothing to do
                var transArticle = item.Owner as TransArticle;
                bool deleteOperatorNotEmpty = transArticle.DeleteOperatorID > 0;
            }

            if (item is TransArticleComment)
            {
                // A comment carrying this custom field set to true leaves the counters untouched.
                // The early return also skips the feature adjustment below.
                object _customField = item.GetCustomField("RESTAURATION_NOT_UPDATE_COUNTER");

                if (_customField != null && (bool)_customField != false)
                {
                    // no update
                    return;
                }

                var commentID = (item as TransArticleComment).Data.ID;
                var quantity = (item as TransArticleComment).Quantity;
                // As in the void handler, the quantity is negated when the comment is flagged
                // Deleted.
                if ((item as TransArticleComment).Deleted)
                {
                    quantity = -quantity;
                }
                if (this._articlesMgr.ReloadUnloadCounterComment(commentID, quantity) == false)
                {
                    // Prévention, la quantité descendra sous 0
                    this._bl.MsgInfo(Trl.T("A counted comment will have its quantity go below 0. Unable to continue with the operation"), Int32.MaxValue);
                    abortOperation = true;
                }
            }

            // Deleting a feature takes it out of the amount only when the comment was not already
            // voided, because a void already removed it. If the owner article is voided, the
            // adjustment is forced to zero.
            if (item is TransArticleComment && IsArticleFeature(item) && this._permissionManager.CheckPermission(12, "DeleteItem", true))
            {
                var transArticle = item.Owner as TransArticle;
                bool deleteOperatorNotEmpty = transArticle.DeleteOperatorID > 0;
                bool forceZeroAmount = deleteOperatorNotEmpty;
                AdjustArticleFeatures(item.Owner as TransArticle, item as TransArticleComment, (item as TransArticleComment).DeleteOperatorID == 0, false, forceZeroAmount);
            }
        }


        /// <summary>
        /// A menu article that fails the weight check is taken out of its menu item and the menu's
        /// articles popup is shown again. Any other article, including one that fails outside a
        /// menu, goes on to animation flagging.
        /// </summary>
        private void PM_OnAfterAddArticle(TransArticle transArt, BarcodeInfo info, ref bool removeArticle)
        {
            // We don't try to show the popup for menus
            if (!ValidateMenuItemWeight(transArt))
            {
                var owner = transArt.Owner as TransMenuItem;
                if (owner != null)
                {
                    owner.RemoveItem(transArt);
                    bool bl = false;
                    owner.ProcessPopup(_bl, owner.Data.PopupID, ref bl, TransMenuItem.PopupContentsType.OnlyArticles, false, 0, false);
                    return;
                }
            }
            
            // Tag animation if this articles' id appear in animations table for the given time.
            this.FlagAnimation(transArt);
        }

        /// <summary>
        /// Reloads the set of article IDs whose animation period includes the bookkeeping date,
        /// with both bounds inclusive. If the table does not exist, the set is left empty.
        /// </summary>
        private void RefreshAnimationsList()
        {
            // called on startup - relies on BookkeepingDate being properly set. Also called on bookkeeping day change.
            var animations = this._bl.DB.TableExists("rest_fr_animations")
                ? this._bl.DB.ExecuteDataTable(string.Format("SELECT DISTINCT article_id FROM rest_fr_animations WHERE valid_from <= {0} AND valid_to >= {0}",
                    SqlHelper.TO_DATE(this._bl.BookkeepingDate)))
                : null;
            // Cleared before refilling, so IDs from an earlier bookkeeping day do not carry over.
            this.animationsArticlesIds.Clear();
            if (animations != null)
            {
                foreach (DataRow r in animations.Rows)
                {
                    this.animationsArticlesIds.Add(SafeConvert.ToInt32(r[0]));
                }
            }
        }

        private bool IsAnimation(TransArticle transArticle)
        {
            // Only articles outside a menu count as animations, and only when their ID is in the
            // list loaded by RefreshAnimationsList.
            return transArticle != null && transArticle.OwnerMenu == null && this.animationsArticlesIds.Contains(transArticle.Data.ID);
        }

        private void FlagAnimation(TransArticle transArticle)
        {
            if (this.IsAnimation(transArticle))
            {
                transArticle.SetCustomField("fr_is_animation", true);
            }
        }

        /// <summary>
        /// Writes the animation flag as a field in the database XML. Nothing is written when the
        /// flag is absent or false.
        /// </summary>
        private void SerializeAnimationToDb(XmlStringWriter writer, TransArticle transArticle)
        {
            if (transArticle != null && SafeConvert.ToBoolean(transArticle.GetCustomField("fr_is_animation")))
            {
                writer.WriteField("fr_is_animation", true);
            }
        }

        /// <summary>
        /// Same test as the database serializer, but the flag is written as an XML element for the
        /// printer output.
        /// </summary>
        private void SerializeAnimationToPrinter(XmlStringWriter writer, TransArticle transArticle)
        {
            if (transArticle != null && SafeConvert.ToBoolean(transArticle.GetCustomField("fr_is_animation")))
            {
                writer.WriteElement("fr_is_animation", true);
            }
        }

        private void PM_OnAfterClearSuspendTable(DbSuspendedTable table, bool notification)
        {
            //Suspend table can be activated even when transaction is not closed.
            if (this._bl.CurrentTransaction != null && this._bl.CurrentTransaction.BookkeepingDate == DateTime.MinValue)
            {
                this._articlesMgr.UpdateCommentsFromTransaction(this._bl.CurrentTransaction, ArticleStatusManager.TransactionOperation.Cancelled);
            }
        }

        private void PM_OnBeforeDeleteModifyTransaction(Transaction transaction, TransactionResumeData.DeleteTypes deleteType, bool interactive, ref bool abortOperation)
        {
            // Counters are updated as voided for every delete type except the four listed. If the
            // update fails, the operation is aborted, but the storno handling below still runs.
            if (deleteType != TransactionResumeData.DeleteTypes.CloseOneArticleGroup
                && deleteType != TransactionResumeData.DeleteTypes.PartialClosing
                && deleteType != TransactionResumeData.DeleteTypes.MinimumReceiverTransactionRelease
                && deleteType != TransactionResumeData.DeleteTypes.ProductionCenterForceDelete
                && !this._articlesMgr.UpdateCommentsFromTransaction(transaction, ArticleStatusManager.TransactionOperation.Voided))
            {
                // Prévention, la quantité descendra sous 0
                this._bl.MsgInfo(Trl.T("A counted comment will have its quantity go below 0. Unable to continue with the operation"), Int32.MaxValue);
                abortOperation = true;
            }

            if (transaction != null && deleteType == TransactionResumeData.DeleteTypes.Storno)
            {
                //Storno Transaction
                string stornoComment = null;
                // After function code 2001 the storno comment is preset, so the mandatory-comment
                // prompt below is not shown.
                if (this._lastFunctionCode == 2001)
                {
                    stornoComment = Trl.T("Réouverture table");
                }

                if (this._mandatoryTransactionComment)
                {
                    // The prompt is shown when no comment is set yet; an empty or cancelled entry
                    // aborts the storno.
                    if (string.IsNullOrEmpty(stornoComment))
                    {
                        // Asks for a comment of at most 40 characters. An empty answer is treated
                        // the same as no answer.
                        this._bl.StringInput(Trl.T("Mandatory transaction comment"), out stornoComment, "", 40);
                    }
                    if (string.IsNullOrEmpty(stornoComment))
                    {
                        abortOperation = true;
                        _bl.MessageBox(new MessageBoxParameters(Trl.T("You cannot storno this transaction without a mandatory comment"), MessageBoxParameters.Icons.Warning));
                        return;
                    }
                }

                if (!String.IsNullOrEmpty(stornoComment))
                {
                    // The storno comment is stored on the transaction being deleted in this custom
                    // field.
                    transaction.SetCustomField("LINKED_TRANSACTION_COMMENT_TEXT", stornoComment);
                }
            }
        }

        /// <summary>
        /// Closing is aborted when an original operator is set and ManagerCanPayTransaction returns
        /// false. Counters are updated as closed only when the close goes ahead.
        /// </summary>
        private void PM_OnBeforeCloseTransaction(Transaction transaction, 
            ref bool abort)
        {
            if (this.originalOperator != null && !this.ManagerCanPayTransaction())
            {
                abort = true;
            }

            //to move to AfterCloseTransaction if needed - the article counter needs the transaction stored in database to update its values.
            if (!abort)
            {
                this._articlesMgr.UpdateCommentsFromTransaction(transaction, ArticleStatusManager.TransactionOperation.Closed);
            }
        }

        /// <summary>
        /// Counters are updated as suspended unless another handler has already interrupted the
        /// suspend.
        /// </summary>
        void PM_OnBeforeSuspendCustomer(Transaction transaction, 
            ref bool interruptOperation)
        {
            if (!interruptOperation)
            {
                this._articlesMgr.UpdateCommentsFromTransaction(transaction, ArticleStatusManager.TransactionOperation.Suspended);
            }
        }

        /// <summary>
        /// Before a table is suspended, this updates the counters, stores each article's print
        /// status and optionally offers to relabel course-less articles as "No course".
        /// </summary>
        private void PM_OnBeforeSuspendTable(Transaction transaction, ref bool interruptOperation)
        {
            if (interruptOperation)
            {
                return;
            }

            this._articlesMgr.UpdateCommentsFromTransaction(transaction, ArticleStatusManager.TransactionOperation.Suspended);

            foreach (TransArticle transItem in transaction.GetItems<TransArticle>())
            {
                // Each article's current print status is saved as an int in a custom field when
                // the table is suspended.
                transItem.SetCustomField("rest-fr-original-printstatus", (int)transItem.PrintedStatus);
            }

            #region Manage the "aucun plat" implicit
            if (Parameters != null && Parameters.AskToChangeNoCourse)
            {
                //check articles 
                ArrayList tItems = transaction.GetItems<TransArticle>();
                if (tItems != null)
                {
                    // Only articles outside menus are considered, ordered by course order so the
                    // first one has the lowest order.
                    var trArticles = tItems.Cast<TransArticle>().Where((x) => x.OwnerMenuItem == null).OrderBy((x) => x.Course.CourseOrder);

                    //check none of them had a valid "course" attached to them
                    if (!trArticles.Any((x) => x.Course.CourseOrder > 0))
                    {
                        var firstTransArticle = trArticles.FirstOrDefault();

                        //ask user-request to change it to another course
                        if (firstTransArticle != null && _bl.MsgQuestion(Trl.T("Change the {0} in {1} ?", firstTransArticle.Course.IndicatorText, Trl.TS("No course")), Int32.MaxValue))
                        {
                            // ToList takes a snapshot before the courses are replaced. Only
                            // articles with course order exactly 0 get a new "No course" course,
                            // and the order stays 0.
                            foreach (TransArticle ta in trArticles.Where((x) => x.Course.CourseOrder == 0).ToList())
                            {
                                if (ta != null)
                                {
                                    DbCourse course = new DbCourse();
                                    course.CourseOrder = 0;
                                    course.IndicatorText = Trl.TS("No course");

                                    ta.Course = course;
                                }
                            }
                        }

                    }
                }
            }
            #endregion
        }

        #endregion

        #region TCP Over power-ip

        /// <summary>
        /// Handles TCP messages whose root element is "restauration-plugin". Only its first child
        /// is read, and that child's name selects the handler.
        /// </summary>
        private void MSP_UnknownTcpMessageHandler(XmlDocument doc, StringCollection messageParts)
        {
            //TCPIP message  sent from the counter plugin
            try
            {
                XmlNode dataNode = doc.DocumentElement;
                if (dataNode != null && dataNode.Name == "restauration-plugin")
                {
                    XmlNode subNode = dataNode.FirstChild;
                    if (subNode != null)
                    {
                        switch (subNode.Name)
                        {
                            case "broken-articles-keys-situation":
                                _articlesMgr.ProcessBrokenArticlesKeysSituationMsg(subNode);
                                break;
                            case "comments-counters-situation":
                                _articlesMgr.ProcessCounterCommentsKeysSituationMsg(subNode);
                                break;
                            case "check-pending-data":
                                // Pending data is checked only while the database is online.
                                // Otherwise the message is dropped.
                                if (this._bl.DB.Online)
                                {
                                    CheckPendingData();
                                }
                                break;
                            case "shared-printer-activation":
                                ProcessSharedPrinterActivation(subNode);
                                break;
                            case "production-center-activation":
                                ProcessProductionCenterActivation(subNode);
                                break;
                            default:
                                // An unrecognised sub-message is logged and ignored.
                                Trace.Log("Unknown P2P message received.");
                                break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception from parsing or from a handler is logged and not rethrown.
                Trace.LogException(ex);
            }
        }

        #endregion
    }
}
