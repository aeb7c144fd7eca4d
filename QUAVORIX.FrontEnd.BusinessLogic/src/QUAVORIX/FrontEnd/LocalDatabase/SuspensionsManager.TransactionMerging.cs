/*
 * Merges two copies of the same sale or table, typically the one on screen and one read back from
 * suspension, into one transaction, and answers queries about open and joined tables and about the
 * customer on a remote till. The public MergeTransactions overloads end in one worker. It orders
 * the pair by creation time, merges the customer, table, production-center orders, header fields
 * and item tree into the earlier-created transaction, and hands that back through the ref
 * parameter. Plugin hooks run before and after; the after hook can restore a snapshot taken at the
 * start. MergeInProgress is set on both transactions for the whole merge and cleared in a finally
 * block.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Core.Debug;
using QUAVORIX.FrontEnd.BusinessLogic;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.Messaging;

namespace QUAVORIX.FrontEnd.LocalDatabase
{
    public partial class SuspensionsManager
    {
        /// <summary>
        /// Copies header fields from whichever transaction has the later ModificationTimestamp into
        /// the other one; on equal timestamps trans2 counts as newer. Rules differ by field: the
        /// date only moves forward, IDs and the print-choice code are copied only when non-zero,
        /// counters and VAT indexes take the larger value, Training, CannotCancel and
        /// DishToBeServed can only become true, strings are copied only when non-empty, signature
        /// lists are appended, and the rest is taken from the newer side unconditionally. The
        /// target is the earlier-modified transaction, which is not always the earlier-created one
        /// that MergeTransactions keeps.
        /// </summary>
        private static void MergeTransactionHeaders(BLogic bl, Transaction trans1, Transaction trans2, bool keepSuspendedPricelevel)
        {
            Transaction newerTransaction;
            Transaction olderTransaction;
            if (trans1.ModificationTimestamp > trans2.ModificationTimestamp)
            {
                newerTransaction = trans1;
                olderTransaction = trans2;
            }
            else
            {
                newerTransaction = trans2;
                olderTransaction = trans1;
            }
            // The bookkeeping date travels with the transaction date, so both move together and
            // only when the newer date is later.
            if (newerTransaction.GetTransDate(bl) > olderTransaction.GetTransDate(bl))
            {
                olderTransaction.SetTransDate(newerTransaction.GetTransDate(bl));
                olderTransaction.BookkeepingDate = newerTransaction.BookkeepingDate;
            }
            if (newerTransaction.CashierID != 0)
            {
                olderTransaction.CashierID = newerTransaction.CashierID;
            }
            if (newerTransaction.SupervisorID != 0)
            {
                olderTransaction.SupervisorID = newerTransaction.SupervisorID;
            }
            if (newerTransaction.ResumedTransactionTillID != 0)
            {
                olderTransaction.ResumedTransactionTillID = newerTransaction.ResumedTransactionTillID;
            }
            // Numbering fields keep the higher value, so a number assigned on either copy
            // survives; for example TransNum 0 against 57 gives 57.
            if (newerTransaction.TransNum > olderTransaction.TransNum)
            {
                olderTransaction.TransNum = newerTransaction.TransNum;
            }
            newerTransaction?.MergePrintCounters(bl, olderTransaction);
            // Preprint data is taken over as one block, count, operator, date and signatures, only
            // when the newer side has printed more times.
            if (newerTransaction.PreprintCount > olderTransaction.PreprintCount)
            {
                olderTransaction.SetPreprintCount(bl, newerTransaction.PreprintCount);
                olderTransaction.LastPreprintOperatorID = newerTransaction.LastPreprintOperatorID;
                olderTransaction.LastPreprintDate = newerTransaction.LastPreprintDate;
                if (newerTransaction.PrePrintSignatures != null)
                {
                    if (olderTransaction.PrePrintSignatures == null)
                    {
                        olderTransaction.PrePrintSignatures = new List<PrePrintData>();
                    }
                    olderTransaction.PrePrintSignatures.AddRange(newerTransaction.PrePrintSignatures);
                }
            }
            if (newerTransaction.RePrintSignatures != null)
            {
                if (olderTransaction.RePrintSignatures == null)
                {
                    olderTransaction.RePrintSignatures = new List<RePrintData>();
                }
                olderTransaction.RePrintSignatures.AddRange(newerTransaction.RePrintSignatures);
            }
            // Signature and total-signature fields are always overwritten, even with null or empty
            // values, so the chain matches the newer copy's state.
            olderTransaction.Signature = newerTransaction.Signature;
            olderTransaction.PreviousSignature = newerTransaction.PreviousSignature;
            olderTransaction.SignatureTransNum = newerTransaction.SignatureTransNum;
            olderTransaction.TransSignedString = newerTransaction.TransSignedString;
            if (newerTransaction.ExpNoteSignatures != null)
            {
                if (olderTransaction.ExpNoteSignatures == null)
                {
                    olderTransaction.ExpNoteSignatures = new List<ExpNoteData>();
                }
                olderTransaction.ExpNoteSignatures.AddRange(newerTransaction.ExpNoteSignatures);
            }
            if (newerTransaction.PrintImage != null)
            {
                olderTransaction.PrintImage = newerTransaction.PrintImage;
            }
            olderTransaction.TotalSignature = newerTransaction.TotalSignature;
            olderTransaction.PreviousTotalSignature = newerTransaction.PreviousTotalSignature;
            olderTransaction.TotalSignedString = newerTransaction.TotalSignedString;
            olderTransaction.IsDrinkDispenserTransaction = newerTransaction.IsDrinkDispenserTransaction;
            if (newerTransaction.ManualPrintoutSelected != 0)
            {
                olderTransaction.ManualPrintoutSelected = newerTransaction.ManualPrintoutSelected;
            }
            if (newerTransaction.DishToBeServed && !olderTransaction.DishToBeServed)
            {
                olderTransaction.DishToBeServed = true;
            }
            if (newerTransaction.FiscalBillNum > olderTransaction.FiscalBillNum)
            {
                olderTransaction.FiscalBillNum = newerTransaction.FiscalBillNum;
            }
            if (newerTransaction.ReceiptNum > olderTransaction.ReceiptNum)
            {
                olderTransaction.ReceiptNum = newerTransaction.ReceiptNum;
            }
            if (newerTransaction.InvoiceNum > olderTransaction.InvoiceNum)
            {
                olderTransaction.InvoiceNum = newerTransaction.InvoiceNum;
            }
            if (newerTransaction.DestinationSplitNum > olderTransaction.DestinationSplitNum)
            {
                olderTransaction.DestinationSplitNum = newerTransaction.DestinationSplitNum;
            }
            if (newerTransaction.Training)
            {
                olderTransaction.Training = true;
            }
            if (newerTransaction.Comment != "")
            {
                olderTransaction.Comment = newerTransaction.Comment;
            }
            if (newerTransaction.ForceVATIndex > olderTransaction.ForceVATIndex)
            {
                olderTransaction.ForceVATIndex = newerTransaction.ForceVATIndex;
            }
            if (newerTransaction.NewArticlesForcedVATIndex > olderTransaction.NewArticlesForcedVATIndex)
            {
                olderTransaction.NewArticlesForcedVATIndex = newerTransaction.NewArticlesForcedVATIndex;
            }
            if (newerTransaction.RecalcOriginalVATIndex > olderTransaction.RecalcOriginalVATIndex)
            {
                olderTransaction.RecalcOriginalVATIndex = newerTransaction.RecalcOriginalVATIndex;
            }
            if (newerTransaction.ForcedVATID > olderTransaction.ForcedVATID)
            {
                olderTransaction.ForcedVATID = newerTransaction.ForcedVATID;
            }
            if (newerTransaction.NewArticlesRecalcOriginalVATIndex > olderTransaction.NewArticlesRecalcOriginalVATIndex)
            {
                olderTransaction.NewArticlesRecalcOriginalVATIndex = newerTransaction.NewArticlesRecalcOriginalVATIndex;
            }
            if (newerTransaction.NewArticlesForcedVATID > olderTransaction.NewArticlesForcedVATID)
            {
                olderTransaction.NewArticlesForcedVATID = newerTransaction.NewArticlesForcedVATID;
            }
            if (newerTransaction.FiscalVATCode != "")
            {
                olderTransaction.FiscalVATCode = newerTransaction.FiscalVATCode;
            }
            if (newerTransaction.CannotCancel)
            {
                olderTransaction.CannotCancel = true;
            }
            // A missing price level counts as ID 0, so a price level present on one side only
            // still counts as a change. For example, older ID 3 and newer null give 3 != 0, and
            // the older transaction is set to null unless keepSuspendedPricelevel is true.
            int olderId = ((olderTransaction.Pricelevel == null) ? 0 : olderTransaction.Pricelevel.ID);
            int newerId = ((newerTransaction.Pricelevel == null) ? 0 : newerTransaction.Pricelevel.ID);
            // A newly forced price level also triggers the update when the IDs match;
            // keepSuspendedPricelevel blocks both cases.
            if (olderId != newerId || (newerTransaction.IsPricelevelForced && !olderTransaction.IsPricelevelForced))
            {
                if (!keepSuspendedPricelevel)
                {
                    olderTransaction.SetPricelevel(bl, newerTransaction.Pricelevel);
                }
            }
            // The article causal is compared through its inner Causal.ID, with a missing causal
            // counting as 0.
            olderId = ((olderTransaction.ArticleCausal == null) ? 0 : olderTransaction.ArticleCausal.Causal.ID);
            newerId = ((newerTransaction.ArticleCausal == null) ? 0 : newerTransaction.ArticleCausal.Causal.ID);
            if (olderId != newerId)
            {
                olderTransaction.SetArticleCausal(bl, newerTransaction.ArticleCausal);
            }
            // The guest count goes through SetGuestsNum, and only when it differs, rather than
            // being assigned directly.
            if (newerTransaction.GuestsNum != olderTransaction.GuestsNum)
            {
                olderTransaction.SetGuestsNum(bl, newerTransaction.GuestsNum);
            }
            olderTransaction.CurrentCourse = newerTransaction.CurrentCourse;
            olderTransaction.DinamicCourseEnabled = newerTransaction.DinamicCourseEnabled;
            if (newerTransaction.DietaryAttributesToFilter != olderTransaction.DietaryAttributesToFilter)
            {
                olderTransaction.DietaryAttributesToFilter = newerTransaction.DietaryAttributesToFilter;
            }
            olderTransaction.DietaryFiltersSetManually = newerTransaction.DietaryFiltersSetManually;
            if (!object.Equals(newerTransaction.SoftwareVersion, olderTransaction.SoftwareVersion))
            {
                olderTransaction.SoftwareVersion = newerTransaction.SoftwareVersion;
            }
            olderTransaction.ProgressiveAmount = newerTransaction.ProgressiveAmount;
            if (!object.Equals(newerTransaction.FiscalInfoPacked, olderTransaction.FiscalInfoPacked))
            {
                olderTransaction.FiscalInfoPacked = newerTransaction.FiscalInfoPacked;
            }
        }

        /// <summary>
        /// Deserializes the suspended bytes, merges them with originalTransaction and returns the
        /// result; the caller's own reference is not updated, so use the return value.
        /// </summary>
        public Transaction MergeTransactions(Transaction originalTransaction, byte[] suspendedTransaction, bool keepSuspendedPricelevel)
        {
            Transaction transaction = originalTransaction;
            MergeTransactions(ref transaction, RetrieveTransaction(suspendedTransaction), keepSuspendedPricelevel);
            return transaction;
        }

        /// <summary>
        /// Byte-array form of the merge that deserializes the suspended data and writes the merged
        /// transaction back into current.
        /// </summary>
        public void MergeTransactions(ref Transaction current, byte[] suspendedTransaction, bool keepSuspendedPricelevel)
        {
            MergeTransactions(ref current, RetrieveTransaction(suspendedTransaction), keepSuspendedPricelevel);
        }

        /// <summary>
        /// Same as the overload above with keepSuspendedPricelevel false, so the customer-driven
        /// price level follows the newer-created transaction.
        /// </summary>
        public void MergeTransactions(ref Transaction current, byte[] suspendedTransaction)
        {
            MergeTransactions(ref current, RetrieveTransaction(suspendedTransaction), false);
        }

        /// <summary>
        /// Keeps the header price-level rule at false, so MergeTransactionHeaders may change the
        /// price level.
        /// </summary>
        public void MergeTransactions(ref Transaction current, Transaction suspended, bool keepCustomerSuspendedPricelevel)
        {
            MergeTransactions(ref current, suspended, keepCustomerSuspendedPricelevel, false);
        }

        /// <summary>
        /// Merges suspended into current. The earlier-created transaction receives the merge and is
        /// written back to current on success. keepCustomerSuspendedPricelevel controls the price
        /// level set while merging customers; keepHeaderSuspendendPriveLevel is passed to
        /// MergeTransactionHeaders.
        /// </summary>
        public void MergeTransactions(ref Transaction current, Transaction suspended, bool keepCustomerSuspendedPricelevel, bool keepHeaderSuspendendPriveLevel)
        {
            Transaction transaction;
            Transaction transaction2;
            // Set by the BeforeMergeTransaction plugin hook; when true, the merge is skipped and
            // current keeps whatever the hook left in it.
            bool message = false;
            BL.PM.BeforeMergeTransaction(ref current, suspended, keepCustomerSuspendedPricelevel, ref message);
            if (message)
            {
                return;
            }
            // Supplement articles are removed before the snapshot, so an aborted merge restores
            // current without them.
            BL.SupplementsManager.RemoveSupplementArticles(ref current, suspended);
            // Snapshot of current used only when AfterMergeTransaction asks to abort; it is taken
            // before any field of the pair is touched.
            var transactionCopyForPlugins = (Transaction)current.GetACopy(BL, true, false, true);
            if (suspended == null)
            {
                Trace.Trc("MergeTransactions. suspended parameter is null, exiting with no operation");
                return;
            }
            // A training and a non-training transaction are never combined. The non-training one
            // is kept: current becomes suspended when only current is in training, and stays
            // unchanged when only suspended is in training.
            if (current.Training != suspended.Training)
            {
                if (!suspended.Training)
                {
                    current = suspended;
                }
                Trace.Trc("Unable to do a merge transaction if one transaction is made in training mode and the other one is not in training mode");
                Trace.Trc("Training mode transaction will be discarded");
                return;
            }
            StringBuilder stringBuilder = new StringBuilder();
            // From here on, transaction is the earlier-created one, which receives the merge, and
            // transaction2 is the later one. Equal timestamps put suspended in the receiving role,
            // the same as when suspended is older.
            if (suspended.CreationTimestamp == current.CreationTimestamp)
            {
                transaction = suspended;
                transaction2 = current;
            }
            else if (suspended.CreationTimestamp < current.CreationTimestamp)
            {
                transaction = suspended;
                transaction2 = current;
            }
            else
            {
                transaction = current;
                transaction2 = suspended;
            }
            // The suspended price level is read before any customer or header step below changes
            // either transaction, for use when keepCustomerSuspendedPricelevel is set.
            DbPricelevel pricelevel = suspended.Pricelevel;
            try
            {
                // Both flags are cleared in the finally block, even if a step throws.
                transaction.MergeInProgress = true;
                transaction2.MergeInProgress = true;
                // A copy of the receiving side's customer is kept only when it carries a subsidy,
                // because that customer may be removed just below. The copy is passed later to
                // ActivateFromRetrievedTransaction.
                TransCustomer transCustomer = ((transaction.Customer?.Subsidy != null) ? ((TransCustomer)transaction.Customer.GetACopy(BL, true, true, true)) : null);
                if (transaction2.Customer != null)
                {
                    if (transaction.Customer != null)
                    {
                        // Customers are reconciled only when both carry the same card number;
                        // different cards skip this block.
                        if (transaction2.Customer.Data.CardNum == transaction.Customer.Data.CardNum)
                        {
                            // Balances come from the customer record created later, so the
                            // receiving side's balances overwrite the other side's only when its
                            // customer is newer.
                            if (transaction.Customer.CreationTimestamp > transaction2.Customer.CreationTimestamp)
                            {
                                transaction2.Customer.Data.PrepayBalanceCash = transaction.Customer.Data.PrepayBalanceCash;
                                transaction2.Customer.Data.PrepayBalanceVoucher = transaction.Customer.Data.PrepayBalanceVoucher;
                                transaction2.Customer.Data.PrepayBalanceBonus = transaction.Customer.Data.PrepayBalanceBonus;
                                transaction2.Customer.Data.CreditBalance = transaction.Customer.Data.CreditBalance;
                            }
                            // Prepayments held by the receiving side's customer that the other
                            // customer lacks are added to the other customer, so removing the
                            // receiving side's customer next does not lose them.
                            for (int i = 0; i < transaction.Customer.SubItemsCount; i++)
                            {
                                if (transaction.Customer[i] is TransPrepayment && transaction2.Customer.GetItem(transaction.Customer[i]) == null)
                                {
                                    transaction2.Customer.AddItem(BL, transaction.Customer[i]);
                                }
                            }
                            // Card type and cost center follow the more recently modified
                            // customer; equal timestamps leave both as they are.
                            if (transaction2.Customer.ModificationTimestamp > transaction.Customer.ModificationTimestamp)
                            {
                                transaction.Customer.CardType = transaction2.Customer.CardType;
                                transaction.Customer.CostCenter = transaction2.Customer.CostCenter;
                            }
                            else if (transaction2.Customer.ModificationTimestamp < transaction.Customer.ModificationTimestamp)
                            {
                                transaction2.Customer.CardType = transaction.Customer.CardType;
                                transaction2.Customer.CostCenter = transaction.Customer.CostCenter;
                            }
                        }
                        // Whenever both sides have a customer, the receiving side's customer is
                        // removed, whether or not the card numbers matched.
                        transaction.RemoveCustomer(BL, false, false, false);
                    }
                    // Runs whenever the later-created side has a customer, including when the
                    // receiving side had none.
                    if (keepCustomerSuspendedPricelevel)
                    {
                        transaction.SetPricelevel(BL, pricelevel);
                    }
                    else
                    {
                        transaction.SetPricelevel(BL, transaction2.Pricelevel);
                    }
                }
                else if (transaction2.Customer == null && transaction.Customer != null && transaction2.WasDeleted(transaction.Customer))
                {
                    transaction.RemoveCustomer(BL, false, false, false);
                }
                // Table data is merged only when both transactions are on a table.
                if (transaction.Table != null && transaction2.Table != null)
                {
                    // Extra operator IDs and table group IDs are merged as a union without
                    // duplicates; for example [4, 7] and [7, 9] give [4, 7, 9].
                    for (int j = 0; j < transaction2.Table.Data.AdditionalOperatorIDs.Count; j++)
                    {
                        int item = transaction2.Table.Data.AdditionalOperatorIDs[j];
                        if (!transaction.Table.Data.AdditionalOperatorIDs.Contains(item))
                        {
                            transaction.Table.Data.AdditionalOperatorIDs.Add(item);
                        }
                    }
                    for (int k = 0; k < transaction2.Table.Data.AdditionalTableGroupIDs.Count; k++)
                    {
                        int item2 = transaction2.Table.Data.AdditionalTableGroupIDs[k];
                        if (transaction.Table.Data.AdditionalTableGroupIDs.IndexOf(item2) < 0)
                        {
                            transaction.Table.Data.AdditionalTableGroupIDs.Add(item2);
                        }
                    }
                    // ConfirmClosing is worked out before Data may be replaced by the other side's
                    // object just below, and is written back afterwards, so a closing confirmation
                    // on either side is not lost.
                    bool confirmClosing = false;
                    if (transaction2.Table.Data.ConfirmClosing || transaction.Table.Data.ConfirmClosing)
                    {
                        confirmClosing = true;
                    }
                    // The whole table Data object from the later side replaces the receiving
                    // side's when its last operation is newer; the operator and group lists merged
                    // above are lost in that case.
                    if (transaction2.Table.Data.LastOperationTimestamp > transaction.Table.Data.LastOperationTimestamp)
                    {
                        transaction.Table.Data = transaction2.Table.Data;
                    }
                    // Different creation timestamps or table codes only produce trace warnings;
                    // the merge goes on.
                    if (transaction2.Table.CreationTimestamp != transaction.Table.CreationTimestamp)
                    {
                        Trace.Trc("WARNING. The older TransTable.CreationTimestamp {0} and the newer {1} are different.", transaction.Table.CreationTimestamp, transaction2.Table.CreationTimestamp);
                        if (transaction2.Table.Table.Code != null && transaction.Table.Table.Code != null && transaction2.Table.Table.Code != transaction.Table.Table.Code)
                        {
                            Trace.Trc("WARNING. Suspensions.MergeTransactions: older TransTable.Table.Code: {0} different than newer TransTable.Table.Code:{1}.", transaction.Table.Table.Code, transaction2.Table.Table.Code);
                            Trace.Trc(Environment.StackTrace);
                        }
                    }
                    TransTableReservation transTableReservation = transaction2.Table.GetFirstItemOf<TransTableReservation>();
                    TransTableReservation firstItemOf = transaction.Table.GetFirstItemOf<TransTableReservation>();
                    if (transTableReservation != null && firstItemOf != null && transTableReservation.CreationTimestamp != firstItemOf.CreationTimestamp)
                    {
                        Trace.Trc("WARNING. The older TransTableReservation.CreationTimestamp {0} and the newer {1} are different.", firstItemOf.CreationTimestamp, transTableReservation.CreationTimestamp);
                    }
                    // Table operator and both guest counts always follow the later-created
                    // transaction.
                    transaction.TableOperatorID = transaction2.TableOperatorID;
                    transaction.Table.Data.ConfirmClosing = confirmClosing;
                    if (transaction2.Table.Data.GuestsNum != transaction.Table.Data.GuestsNum)
                    {
                        transaction.Table.Data.GuestsNum = transaction2.Table.Data.GuestsNum;
                    }
                    if (transaction2.GuestsNum != transaction.GuestsNum)
                    {
                        transaction.GuestsNum = transaction2.GuestsNum;
                    }
                }
                // Orders are matched with Equals. A matched order becomes printed if either copy
                // was printed; unmatched orders from the later side are appended.
                foreach (ProductionCenterOrder productionCenterOrder in transaction2.ProductionCenterOrders)
                {
                    bool orderFound = false;
                    foreach (ProductionCenterOrder productionCenterOrder2 in transaction.ProductionCenterOrders)
                    {
                        if (productionCenterOrder2.Equals(productionCenterOrder))
                        {
                            if (productionCenterOrder.Printed)
                            {
                                productionCenterOrder2.Printed = true;
                            }
                            orderFound = true;
                            break;
                        }
                    }
                    if (!orderFound)
                    {
                        transaction.ProductionCenterOrders.Add(productionCenterOrder);
                    }
                }
                // Notified orders follow the same match-or-append rule as the orders above.
                foreach (ProductionCenterOrder notifiedProductionCenterOrder in transaction2.NotifiedProductionCenterOrders)
                {
                    bool notifiedOrderFound = false;
                    foreach (ProductionCenterOrder notifiedProductionCenterOrder2 in transaction.NotifiedProductionCenterOrders)
                    {
                        if (notifiedProductionCenterOrder2.Equals(notifiedProductionCenterOrder))
                        {
                            if (notifiedProductionCenterOrder.Printed)
                            {
                                notifiedProductionCenterOrder2.Printed = true;
                            }
                            notifiedOrderFound = true;
                            break;
                        }
                    }
                    if (!notifiedOrderFound)
                    {
                        transaction.NotifiedProductionCenterOrders.Add(notifiedProductionCenterOrder);
                    }
                }
                // Both order lists are sorted again, since appended orders land at the end.
                transaction.ProductionCenterOrders.Sort();
                transaction.NotifiedProductionCenterOrders.Sort();
                MergeTransactionHeaders(BL, transaction, transaction2, keepHeaderSuspendendPriveLevel);
                transaction.SetModified(transaction2);
                // When both sides hold a cover article, the BeforeMergingCoverCharges hook returns
                // false, and the two covers have different IDs, only the cover created later is
                // kept. For example, if the later side's cover is newer, the receiving side's
                // cover is removed.
                if (ServiceManager.IsCoverArticlePresent(transaction) && ServiceManager.IsCoverArticlePresent(transaction2) && !BL.PM.BeforeMergingCoverCharges(transaction, transaction2))
                {
                    TransArticle coverArticle = ServiceManager.GetCoverArticle(transaction);
                    TransArticle coverArticle2 = ServiceManager.GetCoverArticle(transaction2);
                    if (coverArticle2.ID != coverArticle.ID)
                    {
                        if (coverArticle2.CreationTimestamp > coverArticle.CreationTimestamp)
                        {
                            ServiceManager.RemoveCoverArticle(BL, transaction);
                        }
                        else
                        {
                            ServiceManager.RemoveCoverArticle(BL, transaction2);
                        }
                    }
                }
                // Cover charge calculation is paused during the item merge and resumed right after
                // it.
                transaction.SuspendCoverChargeCalculation();
                MergeItems(stringBuilder, transaction, transaction2);
                transaction.ResumeCoverChargeCalculation();
                // The later side's deleted-item records are merged in after the items themselves.
                transaction.MergeDeletedSubItems(transaction2);
                // Item order is copied from the later side only when it was modified at least as
                // recently.
                if (transaction2.ModificationTimestamp >= transaction.ModificationTimestamp)
                {
                    transaction.OrderSubItemsFromSource(transaction2);
                }
                transaction2.Subsidy?.GetOwnerSubsidies(BL).ActivateFromRetrievedTransaction(transaction2.Subsidy, transCustomer);
                // A differing non-zero TransNum on the later side is only logged; the header merge
                // has already applied its keep-higher rule.
                if (transaction2.TransNum != 0 && transaction.TransNum != transaction2.TransNum)
                {
                    stringBuilder.AppendFormat("TransNum {0} should be reused but it's discarded\n", transaction2.TransNum);
                }
                // Repeats the preprint rule on the receiving transaction. When the header merge
                // wrote into the other transaction, this makes sure the returned one gets the
                // higher count too.
                if (transaction2.PreprintCount > transaction.PreprintCount)
                {
                    transaction.SetPreprintCount(BL, transaction2.PreprintCount);
                    transaction.LastPreprintOperatorID = transaction2.LastPreprintOperatorID;
                    transaction.LastPreprintDate = transaction2.LastPreprintDate;
                    if (transaction2.PrePrintSignatures != null)
                    {
                        if (transaction.PrePrintSignatures == null)
                        {
                            transaction.PrePrintSignatures = new List<PrePrintData>();
                        }
                        transaction.PrePrintSignatures.AddRange(transaction2.PrePrintSignatures);
                    }
                }
                if (transaction2.RePrintSignatures != null)
                {
                    if (transaction.RePrintSignatures == null)
                    {
                        transaction.RePrintSignatures = new List<RePrintData>();
                    }
                    // Only signatures not already present are added, so entries that
                    // MergeTransactionHeaders already appended to this transaction are not
                    // doubled.
                    transaction.RePrintSignatures.AddRange(transaction2.RePrintSignatures.Where(s => !transaction.RePrintSignatures.Contains(s)).ToList());
                }
                // Duplicate course callers can appear once the two item trees are combined, so
                // they are removed here.
                PurgeDuplicatedCourseCallers(transaction);
                if (stringBuilder.Length > 0)
                {
                    Trace.Trc("Merge transaction: {0}", stringBuilder);
                }
            }
            finally
            {
                transaction2.MergeInProgress = false;
                transaction.MergeInProgress = false;
            }

            bool abortMerge = false;
            // The plugin can replace transaction or abort. On abort, current goes back to the
            // snapshot taken before the merge, but the changes already made to suspended stay.
            BL.PM.AfterMergeTransaction(ref transaction, transaction2, ref abortMerge);
            if (abortMerge)
            {
                current = transactionCopyForPlugins;
                return;
            }
            // If the later side was suspended and the merged result is not, a suspended copy is
            // created so that state carries over.
            if (transaction2.Suspended && !transaction.Suspended)
            {
                transaction.GenerateSuspendedCopy();
            }
            current = transaction;
        }

        /// <summary>
        /// Keeps the first course caller for each CourseOrder and deletes later ones, in GetItems
        /// order. Callers without Data are never deleted or counted; they are only traced, with a
        /// stack trace at Full trace level.
        /// </summary>
        private void PurgeDuplicatedCourseCallers(Transaction trans)
        {
            // Holds the CourseOrder values seen so far; ArrayList.IndexOf compares with Equals, so
            // boxed values match by value.
            ArrayList arrayList = new ArrayList();
            foreach (TransItem item in trans.GetItems(typeof(TransCourseCaller), true))
            {
                TransCourseCaller transCourseCaller = (TransCourseCaller)item;
                if (transCourseCaller.Data == null)
                {
                    if (Trace.Configuration.Level == Trace.TraceLevel.Full)
                    {
                        string p;
                        try
                        {
                            p = Environment.StackTrace;
                        }
                        catch (Exception)
                        {
                            p = "Unable to retrieve the StackTrace";
                        }
                        Trace.TrcFull("Trans course caller without Data:\n {0}", p);
                    }
                }
                else if (arrayList.IndexOf(transCourseCaller.Data.CourseOrder) < 0)
                {
                    arrayList.Add(transCourseCaller.Data.CourseOrder);
                }
                else
                {
                    trans.DeleteItem(BL, item, true);
                }
            }
        }

        /// <summary>
        /// Recursively merges the sub-items of newer into older. It deletes what newer recorded as
        /// deleted, copies custom fields, adds items older lacks, reconciles the matching pairs and
        /// then recurses into each pair. It logs each change to log.
        /// </summary>
        private void MergeItems(StringBuilder log, TransItem older, TransItem newer)
        {
            int i = 0;
            // After each successful delete the scan starts again at index 0, because deleting can
            // shift the remaining sub-items. A failed delete moves on, so the loop always ends.
            while (i < older.SubItemsCount)
            {
                TransItem transItem = older[i];
                if (newer.WasDeleted(transItem) && older.DeleteItem(BL, transItem, true))
                {
                    log.AppendFormat(null, "Item {0}, ID {1}, {2} deleted from older transaction\n", transItem.GetType().Name, transItem.ID, transItem.GetDescription(BL));
                    i = 0;
                }
                else
                {
                    i++;
                }
            }
            foreach (string customFieldName in newer.GetCustomFieldNames())
            {
                // Every custom field except ORIGINAL-INDEX is copied from newer, overwriting
                // older's value of the same name.
                if (!(customFieldName == "ORIGINAL-INDEX"))
                {
                    older.SetCustomField(customFieldName, newer.GetCustomField(customFieldName));
                }
            }
            for (i = 0; i < newer.SubItemsCount; i++)
            {
                TransItem newerItem = newer[i];
                TransItem item = older.GetItem(newerItem);
                if (item == null)
                {
                    // An item older lacks is added only if older has not recorded it as deleted,
                    // so a deletion on the older side is not undone.
                    if (!older.WasDeleted(newerItem))
                    {
                        log.AppendFormat(null, "Item {0}, ID {1}, {2} added to older transaction\n", newerItem.GetType().Name, newerItem.ID, newerItem.GetDescription(BL));
                        // The guest count is read from the newer item's owner before AddItem. It
                        // is applied to older only for a table item and only when it is above -1.
                        int guestsNum = newerItem.OwnerTransaction.GuestsNum;
                        older.AddItem(BL, newerItem);
                        Transaction transaction = older as Transaction;
                        if (transaction != null && newerItem is TransTable && guestsNum > -1)
                        {
                            transaction.GuestsNum = guestsNum;
                        }
                    }
                    continue;
                }
                MergeItemSpecialStatuses(log, item, newerItem);
                // A non-zero CreatorMacroVirtualID on the newer item wins when the older is zero
                // or different. A non-zero older value is copied to the newer item when the newer
                // is zero. Both zero leaves both unchanged.
                if ((newerItem.CreatorMacroVirtualID != 0 && item.CreatorMacroVirtualID == 0) || (item.CreatorMacroVirtualID != 0 && newerItem.CreatorMacroVirtualID != 0 && item.CreatorMacroVirtualID != newerItem.CreatorMacroVirtualID))
                {
                    item.CreatorMacroVirtualID = newerItem.CreatorMacroVirtualID;
                }
                else if (item.CreatorMacroVirtualID != 0 && newerItem.CreatorMacroVirtualID == 0)
                {
                    newerItem.CreatorMacroVirtualID = item.CreatorMacroVirtualID;
                }
                // The more recently modified item replaces its match in the other tree; equal
                // timestamps replace nothing.
                if (item.ModificationTimestamp > newerItem.ModificationTimestamp)
                {
                    newer.ReplaceItem(BL, item, "newer", log);
                }
                else if (item.ModificationTimestamp < newerItem.ModificationTimestamp)
                {
                    older.ReplaceItem(BL, newerItem, "older", log);
                }
                // Recursion runs on the matched pair found above, so nested sub-items are merged
                // level by level.
                MergeItems(log, item, newerItem);
            }
        }

        /// <summary>
        /// For a pair of articles with different preparation statuses, both get the same result:
        /// Started if either is Started, otherwise Presented if either is Presented, otherwise
        /// NotSet. For example, Presented against Started gives Started, and two other differing
        /// statuses give NotSet.
        /// </summary>
        private void MergeItemSpecialStatuses(StringBuilder log, TransItem olderItem, TransItem newerItem)
        {
            if (olderItem.ItemType == TransItem.ItemTypes.TransArticle && newerItem.ItemType == TransItem.ItemTypes.TransArticle)
            {
                TransArticle transArticle = (TransArticle)olderItem;
                TransArticle transArticle2 = (TransArticle)newerItem;
                if (transArticle.PreparationStatus != transArticle2.PreparationStatus)
                {
                    ArticlePreparationStatuses articlePreparationStatuses = ArticlePreparationStatuses.NotSet;
                    if (transArticle.PreparationStatus == ArticlePreparationStatuses.Presented || transArticle2.PreparationStatus == ArticlePreparationStatuses.Presented)
                    {
                        articlePreparationStatuses = ArticlePreparationStatuses.Presented;
                    }
                    if (transArticle.PreparationStatus == ArticlePreparationStatuses.Started || transArticle2.PreparationStatus == ArticlePreparationStatuses.Started)
                    {
                        articlePreparationStatuses = ArticlePreparationStatuses.Started;
                    }
                    transArticle.PreparationStatus = articlePreparationStatuses;
                    transArticle2.PreparationStatus = articlePreparationStatuses;
                    log.AppendFormat(null, "Item {0}, ID {1}, {2} preparation status forced to {3} in both transactions\n", new object[4]
                    {
                    newerItem.GetType().Name,
                    newerItem.ID,
                    newerItem.GetDescription(BL),
                    articlePreparationStatuses
                    });
                }
            }
        }

        /// <summary>
        /// Lists suspended tables not flagged ConfirmClosing. When OperatorID resolves to an
        /// operator, only tables that CanOperatorWorkOnTable allows are listed; an unknown operator
        /// gets every table. On a read failure or exception it shows an error and returns null, so
        /// callers must tell null apart from an empty array.
        /// </summary>
        public DbSuspendedTable[] GetOpenTables(int OperatorID)
        {
            ArrayList arrayList = new ArrayList();
            DbOperator operatorByID = BL.DB.GetOperatorByID(OperatorID);
            try
            {
                if (!BL.DBM.Suspensions.GetSuspendedTables(true, out var suspendedTables))
                {
                    BL.MsgError(Translation.Trl.T("Problems retrieving local tables. Operation aborted. Please, try again"), int.MaxValue);
                    return null;
                }
                DbSuspendedTable[] array = suspendedTables;
                foreach (DbSuspendedTable dbSuspendedTable in array)
                {
                    if (!dbSuspendedTable.ConfirmClosing)
                    {
                        if (operatorByID != null)
                        {
                            if (CanOperatorWorkOnTable(dbSuspendedTable.TableID, operatorByID, dbSuspendedTable, false))
                            {
                                arrayList.Add(dbSuspendedTable);
                            }
                        }
                        else
                        {
                            arrayList.Add(dbSuspendedTable);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                BL.MsgError(string.Format(Translation.Trl.T("Unexpected error retrieving local tables: {0}"), ex.Message), int.MaxValue);
                return null;
            }
            return (DbSuspendedTable[])arrayList.ToArray(typeof(DbSuspendedTable));
        }

        /// <summary>
        /// Created empty on first access, so callers never get null.
        /// </summary>
        public virtual List<TableJoin> JoinedTablesList
        {
            get
            {
                if (joinedTablesList == null)
                {
                    joinedTablesList = new List<TableJoin>();
                }
                return joinedTablesList;
            }
        }

        /// <summary>
        /// Reads the list from the instance reached through BL.DBM.Suspensions rather than from
        /// this instance's property.
        /// </summary>
        public List<TableJoin> GetJoinedTablesList()
        {
            return BL.DBM.Suspensions.JoinedTablesList;
        }

        /// <summary>
        /// Returns the master table of the first join whose joined IDs contain tableID, or null
        /// when it is in no join.
        /// </summary>
        public DbTable GetMasterTable(int tableID)
        {
            foreach (TableJoin joinedTables in JoinedTablesList)
            {
                if (Array.IndexOf(joinedTables.JoinedTableIDs, tableID) >= 0)
                {
                    return DB.GetTableByID(joinedTables.MasterTableID);
                }
            }
            return null;
        }

        /// <summary>
        /// True only when tableID is the master of a join; a table that is only a joined member
        /// gives false.
        /// </summary>
        public bool HasTablesJoined(int tableID)
        {
            foreach (TableJoin joinedTables in JoinedTablesList)
            {
                if (joinedTables.MasterTableID == tableID)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Sends a synchronous message holding an empty current-su-customer element to the till at
        /// destinationIPAddress, with 5000 as the timeout argument, and reads the reply as XML.
        /// Each child element present is parsed into CustomerOnTill, and a missing element leaves
        /// that field at its default. An empty reply gives null. Any exception, including malformed
        /// XML or non-numeric text, is logged and gives null.
        /// </summary>
        private CustomerOnTill RequestCustomerOnRemoteTill(string destinationIPAddress)
        {
            XmlStringWriter xmlStringWriter = new XmlStringWriter();
            xmlStringWriter.WriteStartElement("current-su-customer");
            xmlStringWriter.WriteEndElement();

            try
            {
                BL.MSP.SendCustomSynchronousMessage(xmlStringWriter.ToString(), destinationIPAddress, 5000, out string value);

                if (string.IsNullOrWhiteSpace(value))
                {
                    return null;
                }
                XmlDocument xmlDocument = new XmlDocument();
                xmlDocument.LoadXml(value);
                XmlNode documentElement = xmlDocument.DocumentElement;

                CustomerOnTill customerOnTill = new CustomerOnTill();
                if (documentElement.SelectSingleNode("customer-id") != null)
                {
                    customerOnTill.CustomerId = Convert.ToInt32(documentElement.SelectSingleNode("customer-id").InnerText);
                }

                if (documentElement.SelectSingleNode("till-id") != null)
                {
                    customerOnTill.TillId = Convert.ToInt32(documentElement.SelectSingleNode("till-id").InnerText);
                }

                if (documentElement.SelectSingleNode("operator-id") != null)
                {
                    customerOnTill.OperatorId = Convert.ToInt32(documentElement.SelectSingleNode("operator-id").InnerText);
                }

                if (documentElement.SelectSingleNode("suspended") != null)
                {
                    customerOnTill.suspended = Convert.ToBoolean(documentElement.SelectSingleNode("suspended").InnerText);
                }

                return customerOnTill;
            }
            catch (Exception value2)
            {
                QUAVORIX.Core.Debug.Trace.LogException(value2);
            }
            return null;
        }
    }
}
