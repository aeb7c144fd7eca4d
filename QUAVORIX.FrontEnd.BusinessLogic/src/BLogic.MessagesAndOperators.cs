/*
 * Part of the till's business logic: merging transactions and their sub-items, issuing transaction
 * timestamps, enforcing reprint and pre-print limits, inter-till messages, picking operators, a
 * menu VAT check for Poland, key enable/disable mode and swapping articles or menus. Print limits
 * come from GetMaxOccurrences, which reads the operator's or supervisor's permission profile.
 * Messages arrive as XML in ProcessReceiveMessage and are stored through DB. ProcessReadMessage
 * shows them, and MarkMessageRead deletes them and broadcasts the deletion, while
 * ProcessDeleteMessage handles deletions received from elsewhere. Each of these, and the
 * CheckMessagesTick timer callback, refreshes the blinking message key through CoordinEvent.
 * ProcessSwapItem checks the selection and calls SwapItem, which reports each failure as a
 * SwapException whose IsSevere flag decides whether the caller keeps going.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Remoting.Lifetime;
using System.Threading;
using System.Xml;
using Autofac;
using QUAVORIX.Core.Configuration;
using QUAVORIX.Core.CommonLogic;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Core.Debug;
using QUAVORIX.FrontEnd.BusinessLogic.Adapters;
using QUAVORIX.FrontEnd.BusinessLogic.Managers.BarcodeManager;
using QUAVORIX.FrontEnd.BusinessLogic.Managers.DatabaseManager;
using QUAVORIX.FrontEnd.BusinessLogic.Managers.DisableElementsManager;
using QUAVORIX.FrontEnd.BusinessLogic.Managers.SwapManager;
using QUAVORIX.FrontEnd.BusinessLogic.Plugins;
using QUAVORIX.FrontEnd.BusinessLogic.Plugins.Events;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;
using QUAVORIX.FrontEnd.LocalDatabase;
using QUAVORIX.FrontEnd.SharedClasses;
using QUAVORIX.FrontEnd.UserInterface;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.GraphicsHelper;
using QUAVORIX.Persist.Base;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;
using System.Drawing;
using QUAVORIX.FrontEnd.BusinessLogic.Adapters.Repositories;
using QUAVORIX.Serialization.XMLs;
using System.Drawing.Printing;
using System.Windows.Forms;
using QUAVORIX.Promotion;
using QUAVORIX.Serialization;
using QUAVORIX.Utilities.Win;
using QUAVORIX.Promotion.Interop;

namespace QUAVORIX.FrontEnd.BusinessLogic
{
    public partial class BLogic : MarshalByRefObject, IDisposable, IArticleLogic, IBarcodeLogic, ITransactionLogic, IVersionRepository
    {
        #region Methods

        /// <summary>
        /// Moves the sub-items of checkArticle into sumArticle. When joinComments is true, only
        /// sub-items whose Data.ID matches an existing non-addition sub-article or comment of
        /// sumArticle are merged, by adding quantities; unmatched ones stay in checkArticle. When
        /// it is false, every non-addition sub-item is appended as it is. Each merged item's ID is
        /// mapped to its surviving ID in idSubstitutions.
        /// </summary>
        private void MergeSubItems(TransArticle sumArticle, TransArticle checkArticle, SortedList<long, long> idSubstitutions, bool joinComments)
        {
            // Additions of checkArticle are excluded from both the merge and the append.
            List<TransItem> subItemsToIgnore = checkArticle.GetAdditions().ToList<TransItem>();
            // The item array is built here, so items removed from checkArticle later are still in
            // this sequence.
            var subItemsToKeep = (checkArticle.GetItems(typeof(TransItem)).ToArray(typeof(TransItem)) as TransItem[]).Where(subitem => !subItemsToIgnore.Contains(subitem));

            if (subItemsToKeep.Any())
            {
                if (joinComments)
                {
                    for (int i = 0; i < sumArticle.SubItemsCount; i++)
                    {
                        if (sumArticle[i].ItemType == TransItem.ItemTypes.TransArticle)
                        {
                            TransArticle subArt = (TransArticle)sumArticle[i];

                            if (subArt.Data.IsAddition == false)
                            {
                                // Candidates are sub-articles of checkArticle with the same
                                // Data.ID as this sub-article of sumArticle.
                                IEnumerable<TransItem> articlesFound = subItemsToKeep.Where(item => item.ItemType == TransItem.ItemTypes.TransArticle && ((TransArticle)item).Data.ID == subArt.Data.ID);

                                foreach (TransArticle articleFound in articlesFound)
                                {
                                    // The price is read before the quantity changes so the merged
                                    // total can be checked against the sum of both totals.
                                    decimal itemPreviousPrice = subArt.GetTotalPrice(this);
                                    // Only a successful quantity set leads to a merge; if
                                    // SafeQuantitySet refuses, the next candidate is tried.
                                    if (joinComments && SafeQuantitySet(subArt, subArt.GetQuantity(this) + articleFound.GetQuantity(this)))
                                    {
                                        // Keeps the price as the plain sum. For example, 2 items
                                        // totalling 10 plus 1 item totalling 5 gives quantity 3,
                                        // and if recalculation does not yield 15 the total is
                                        // forced to 15.
                                        if (subArt.GetTotalPrice(this) != itemPreviousPrice + articleFound.GetTotalPrice(this))
                                        {
                                            subArt.SetTotalPrice(itemPreviousPrice + articleFound.GetTotalPrice(this));
                                        }
                                        JoinArticlesDiscountsPromotionValues(subArt, articleFound);
                                        // Recurses so that nested sub-items of the matched article
                                        // are merged into subArt in the same way.
                                        MergeSubItems(subArt, articleFound, idSubstitutions, joinComments);
                                        idSubstitutions[articleFound.ID] = subArt.ID;
                                        checkArticle.RemoveItem(articleFound);
                                        // At most one candidate is merged into each sub-article of
                                        // sumArticle.
                                        break;
                                    }
                                }
                            }
                        }
                        else if (sumArticle[i].ItemType == TransItem.ItemTypes.TransArticleComment)
                        {
                            TransArticleComment subComm = (TransArticleComment)sumArticle[i];

                            foreach (TransArticleComment subItem in subItemsToKeep.Where(subItem => subItem.ItemType == TransItem.ItemTypes.TransArticleComment && ((TransArticleComment)subItem).Data.ID == subComm.Data.ID))
                            {
                                // Comments merge by quantity only; they carry no price or discount
                                // values to join.
                                if (joinComments && SafeQuantitySet(subComm, subComm.Quantity + subItem.Quantity))
                                {
                                    idSubstitutions[subItem.ID] = subComm.ID;
                                    checkArticle.RemoveItem(subItem);
                                    break;
                                }
                            }
                        }
                    }
                }
                else
                {
                    // Add remaining items as they are
                    foreach (TransItem remainingItem in subItemsToKeep)
                    {
                        sumArticle.AddItem(this, remainingItem);
                    }
                }
            }
        }

        internal DateTime GetTransactionTimestamp()
        {
            // Returns timestamps that keep increasing within one terminal. If the last value is
            // behind the clock, or 10 or more seconds ahead of it (for example after the clock was
            // set back), it is reset to SystemTime. Otherwise it is bumped by one second. So two
            // calls in the same second return T+1s and then T+2s.
            if (lastTransactionTimestamp < SystemTime || ((lastTransactionTimestamp - SystemTime).TotalSeconds >= 10))
            {
                lastTransactionTimestamp = SystemTime;
            }
            else
            {
                lastTransactionTimestamp = lastTransactionTimestamp.AddSeconds(1);
            }
            return lastTransactionTimestamp;
        }

        /// <summary>
        /// Merges a serialized suspended transaction into CurrentTransaction and then recalculates
        /// promotions and refreshes the displayed items.
        /// </summary>
        internal void MergeTransaction(string transactionData, bool keepSuspendedPricelevel)
        {
            // Calls from a background thread are re-posted through CoordinEvent and this call
            // returns at once, so the merge and UI refresh run on the main thread.
            if (Thread.CurrentThread.IsBackground)
            {
                // Force execution in context of main thread
                CoordinEvent(BLogicEvents.InvokeMethod, new MergeTransactionDelegate(MergeTransaction), new object[] { transactionData, keepSuspendedPricelevel });
                return;
            }

            Transaction otherTrans = QUAVORIX.Serialization.XMLs.Serializator.DeserializeString<Transaction>(transactionData);
            // A transaction whose training flag differs from the current transaction's is not
            // merged, so training and real data are kept apart.
            if (otherTrans != null && otherTrans.Training != CurrentTransaction.Training)
            {
                Trace.Trc("The remote suspended operator transaction is ignored, because suspended in training mode.");
                return;
            }
            else if (otherTrans != null)
            {
                otherTrans.AfterDeserialization(this, false);
            }

            // CurrentTransaction is passed by ref because the merge may replace the instance.
            // otherTrans is passed even when deserialization returned null.
            DBM.Suspensions.MergeTransactions(ref CurrentTransaction, otherTrans, true);
            PRM.CalculatePromotions(CurrentTransaction);
            RefreshTransactionItems(false);
        }

        /// <summary>
        /// Returns false and warns when another reprint would exceed the allowed count. A null
        /// limit, a null transaction or checkPrintCount false all allow the reprint.
        /// </summary>
        private bool CheckMaxReprint(Transaction transaction, bool checkPrintCount)
        {
            int? maxPrint = GetMaxOccurrences("ReprintTransaction");
            if (transaction != null)
            {
                // This override applies only when a transaction is given, and it replaces any
                // profile limit, including an unlimited one.
                if ((int)DB.SystemParameters.Country == 752) //Sweden
                    maxPrint = 1;
                int currentPrintCount = 0;
                int printCount = transaction.GetOverallPrintCount(this);
                if (printCount > 0)
                    currentPrintCount = printCount - 1;

                if ((checkPrintCount) && (maxPrint != null) &&
                    ((currentPrintCount >= maxPrint)))
                {
                    MsgWarning(Translation.Trl.T("You don't have the permission to re-print anymore this bill."), int.MaxValue);
                    return false;
                }
            }
            return true;
        }

        private void ProcessPreviousLayerKey()
        {
            // An empty history leaves the layer as it is.
            if (layerHistory.Count == 0)
            {
                return;
            }
            int layer = layerHistory.Pop();
            // A stored layer of 0 returns to the total view rather than to a numbered layer.
            if (layer != 0)
            {
                ProcessLayerKey(layer, false);
            }
            else
            {
                ProcessTotalKey();
            }
        }

        /// <summary>
        /// Returns false and warns when the transaction's pre-print count has reached the limit. A
        /// null or zero limit means unlimited here. A template whose IncrementPrintcount is false
        /// is never limited. The transaction must not be null.
        /// </summary>
        internal bool CheckMaxPreprint(bool printOnBill, int templateID, Transaction transaction)
        {
            bool templateIncreases = true;
            int? maxPreprints = GetMaxOccurrences("PreprintTransaction");
            // Template 0 means the till's default bill or receipt template, chosen by printOnBill.
            if (templateID == 0)
            {
                if (printOnBill)
                    templateID = DB.Till.BillTemplateID;
                else
                    templateID = DB.Till.ReceiptTemplateID;
            }
            DbPrintoutTemplate receiptTemplate = DB.GetPrintoutTemplateByID(templateID);
            // If the template is not found, templateIncreases stays true and the limit applies.
            if (receiptTemplate != null)
                templateIncreases = receiptTemplate.IncrementPrintcount;
            int prePrintCount = Convert.ToInt32(transaction.PreprintCount);
            // For example, a limit of 2 with PreprintCount 2 is refused, while PreprintCount 1 is
            // allowed.
            if (templateIncreases && maxPreprints != null && maxPreprints != 0 && prePrintCount >= maxPreprints)
            {
                MsgWarning(Translation.Trl.T("You don't have the permission to pre-print anymore this bill."), int.MaxValue);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Tells how many times the current operator is allowed to perform that action
        /// </summary>

        public int? GetMaxOccurrences(string functionCode)
        {
            // Without a logged-in operator there is no limit (null).
            if (CurrentOperator == null)
            {
                return null;
            }
            int currentProfileID = CurrentOperator.PermissionProfileID;
            // When a supervisor has lent permissions, the supervisor's profile replaces the
            // operator's.
            if (permissionsSupervisor != null)
            {
                currentProfileID = permissionsSupervisor.PermissionProfileID;
            }
            int? supervisorMaxOccurences = DB.GetPermissionOccurrencesByProfileFunction(currentProfileID, functionCode);
            // When permissions are merged, the more generous of the two limits wins: supervisor 2
            // and operator 5 give 5. If the operator's profile has no limit (null) the result
            // becomes null, meaning unlimited. A null supervisor limit stays null.
            if (mergeOperatorPermissions && permissionsSupervisor != null)
            {
                if (supervisorMaxOccurences != null)
                {
                    int? operatorMaxOccurences = DB.GetPermissionOccurrencesByProfileFunction(CurrentOperator.PermissionProfileID, functionCode);
                    if (operatorMaxOccurences != null)
                    {
                        supervisorMaxOccurences = Math.Max(supervisorMaxOccurences.Value, operatorMaxOccurences.Value);
                    }
                    else
                    {
                        supervisorMaxOccurences = null;
                    }
                }
            }
            return supervisorMaxOccurences;
        }

        public void CheckToBePreparedTables(DbSuspendedTable[] suspendedTables)
        {
            // Does nothing while the message timer has not been created.
            if (checkMessagesTimer == null) return;
            bool toBeBlinked = false;
            foreach (DbSuspendedTable tbl in suspendedTables)
            {
                // The table open in the current transaction is ignored. Only other suspended
                // tables with a dish to be served make the key blink.
                if (CurrentTransaction == null || CurrentTransaction.Table == null || CurrentTransaction.Table.Data.TableID != tbl.TableID)
                {
                    if (tbl.DishToBeServed)
                    {
                        toBeBlinked = true;
                        break;
                    }
                }
            }
            // Always sends the blink state, so the key also stops blinking when no table
            // qualifies.
            InterfaceInformation info = new InterfaceInformation(InformationIdentifiers.ui_generic_info);
            info.AddInformation("ButtonBlink", toBeBlinked ? 1 : 0);
            info.AddInformation("ButtonFunction", 76);
            CoordinEvent(BLogicEvents.MakeKeyBlink, info, null);
        }

        /// <summary>
        /// Stores each message addressed to this terminal and then updates the message key's blink
        /// state. The document root must contain recipients/recipient elements (with a type
        /// attribute and id and hash-code children) plus datetime and message-text elements; a
        /// missing node throws here.
        /// </summary>
        public void ProcessReceiveMessage(XmlDocument doc)
        {
            XmlNode root = doc.DocumentElement;
            foreach (XmlNode recipientNode in root.SelectSingleNode("recipients").SelectNodes("recipient"))
            {
                // Because && binds tighter than ||, every operator recipient is stored whatever
                // its id, while a till recipient is stored only when its id equals this till's ID.
                if ((recipientNode.Attributes["type"].Value == "operator")
                    || (recipientNode.Attributes["type"].Value == "till")
                        && (recipientNode.SelectSingleNode("id").InnerText == DB.Till.ID.ToString()))
                {
                    // Till messages are saved with operator 0, which ProcessReadMessage later
                    // shows as "Till".
                    int op = 0;
                    if (recipientNode.Attributes["type"].Value == "operator")
                        op = SafeConvert.ToInt32(recipientNode.SelectSingleNode("id").InnerText);

                    DateTime timestamp = SerializationHelper.StringToDate(root.SelectSingleNode("datetime").InnerText);
                    string hashCode = recipientNode.SelectSingleNode("hash-code").InnerText;
                    string messageText = root.SelectSingleNode("message-text").InnerText;

                    DB.SaveMessage(op, timestamp, hashCode, messageText);
                }
            }

            InterfaceInformation info = new InterfaceInformation(InformationIdentifiers.ui_generic_info);
            // The key blinks while GetMessages returns a non-null set.
            info.AddInformation("ButtonBlink", (DB.GetMessages() == null) ? 0 : 1);
            info.AddInformation("ButtonFunction", 78);
            CoordinEvent(BLogicEvents.MakeKeyBlink, info, null);
        }

        /// <summary>
        /// Lets the user pick a stored message, shows its text, and on confirmation marks it read.
        /// The check timer is stopped for the whole dialog and restarted at 30-second intervals in
        /// the finally block, so ticks cannot refresh the key while a message is open. Exceptions
        /// are logged, not rethrown.
        /// </summary>
        private void ProcessReadMessage()
        {
            if (checkMessagesTimer != null)
            {
                checkMessagesTimer.Change(Timeout.Infinite, Timeout.Infinite);
            }

            try
            {
                Dictionary<string, string> messages = DB.GetMessages();
                if (messages == null)
                {
                    MsgInfo(Translation.Trl.T("There's no messages to be read at the current time."), int.MaxValue);
                    return;
                }

                string hashCode = null;
                DateTime localDateTime;
                string operatorCode = string.Empty;
                int operatorID;
                // With several messages the user chooses one; with exactly one it is taken
                // directly.
                if (messages.Count > 1)
                {
                    var list = new UserInterface.Interfaces.ChoiceListParameters("Messages", false, nameof(ProcessReadMessage));
                    foreach (string keyHashCode in messages.Keys)
                    {
                        // Message keys start with a 14-character yyyyMMddHHmmss timestamp. After
                        // one separator character, the operator ID runs from index 15 up to the
                        // next "-".
                        localDateTime = XmlConvert.ToDateTime(keyHashCode.Substring(0, 14), "yyyyMMddHHmmss");
                        operatorID = SafeConvert.ToInt32(keyHashCode.Substring(15, keyHashCode.IndexOf("-", 15) - 15));
                        // An operator ID above 0 is shown by operator code; 0 is shown as the
                        // till.
                        if (operatorID > 0)
                            operatorCode = DB.GetOperatorByID(operatorID).Code.ToString();
                        list.AddItem(string.Format("To: {0} - {1}", (operatorID > 0) ? operatorCode : Trl.T("Till"), localDateTime.ToString("dd.MM.yyyy HH:mm:ss")), keyHashCode);
                    }
                    object retObj = ChoiceList.Invoke(list);
                    hashCode = (string)retObj;
                    // A cancelled choice (null) ends without reading anything.
                    if (retObj == null)
                        return;
                }
                else if (messages.Count == 1)
                {
                    foreach (string keyHashCode in messages.Keys)
                    {
                        hashCode = keyHashCode;
                    }
                }

                // Get message
                string keyString;
                messages.TryGetValue(hashCode, out keyString);
                localDateTime = XmlConvert.ToDateTime(hashCode.Substring(0, 14), "yyyyMMddHHmmss");
                operatorID = SafeConvert.ToInt32(hashCode.Substring(15, hashCode.IndexOf("-", 15) - 15));
                if (operatorID > 0)
                    operatorCode = DB.GetOperatorByID(operatorID).Code.ToString();

                var readMessageDlg = new UserInterface.Interfaces.ConfirmPreparationParameters(string.Format("To: {0} - {1}", (operatorID > 0) ? operatorCode : Trl.T("Till"), localDateTime.ToString("dd.MM.yyyy HH:mm:ss")));

                readMessageDlg.CellLines = new List<ChoiceListLine>();
                ChoiceListLine messageLine = new ChoiceListLine(null, false);
                messageLine.AddCell(100, keyString, ContentAlignment.TopLeft, ChoiceListLineCellGrid.None);
                readMessageDlg.CellLines.Add(messageLine);

                // The dialog is built first, but an empty message text returns without showing it;
                // the finally block still restarts the timer.
                if (string.IsNullOrEmpty(keyString))
                {
                    return;
                }

                if (ConfirmPreparation.Invoke(readMessageDlg))
                {
                    // Takes the part of the key from the "-" after the operator ID, included, up
                    // to the first "." after index 15. That part is passed on as the hash code to
                    // delete and broadcast.
                    string sendingTillPosition = hashCode.Substring(hashCode.IndexOf("-", 15), hashCode.IndexOf(".", 15) - hashCode.IndexOf("-", 15));

                    MarkMessageRead(sendingTillPosition);

                    InterfaceInformation info = new InterfaceInformation(InformationIdentifiers.ui_generic_info);
                    info.AddInformation("ButtonBlink", (DB.GetMessages() == null) ? 0 : 1);
                    info.AddInformation("ButtonFunction", 78);
                    CoordinEvent(BLogicEvents.MakeKeyBlink, info, null);
                }
            }
            catch (Exception ex)
            {
                Trace.LogException(ex);
            }
            finally
            {
                if (checkMessagesTimer != null)
                {
                    checkMessagesTimer.Change(30000, 30000);
                }
            }
        }

        public void ProcessDeleteMessage(XmlDocument doc)
        {
            // The element name "hash-code" must match what the sender writes in
            // MarkMessageRead.
            XmlNode root = doc.DocumentElement.SelectSingleNode("hash-code");
            // Deletes the local copy named by the received hash code and then refreshes the blink
            // state.
            DB.DeleteMessage(root.InnerText);
            // Update Message Indicator
            InterfaceInformation info = new InterfaceInformation(InformationIdentifiers.ui_generic_info);
            info.AddInformation("ButtonBlink", (DB.GetMessages() == null) ? 0 : 1);
            info.AddInformation("ButtonFunction", 78);
            CoordinEvent(BLogicEvents.MakeKeyBlink, info, null);
        }

        /// <summary>
        /// Deletes the message locally, then broadcasts a message element with delete set to true,
        /// the current time and the hash code, so other terminals can remove their copies.
        /// </summary>
        private void MarkMessageRead(string hashCode)
        {
            DB.DeleteMessage(hashCode);
            // Send MessageTo: Message read
            XmlStringWriter doc = new XmlStringWriter();
            doc.WriteStartElement("message");
            doc.WriteAttribute("delete", true);
            doc.WriteElement("datetime", SerializationHelper.DateToString(DateTime.Now));
            doc.WriteElement("hash-code", hashCode);
            doc.WriteEndElement();
            MSP.SendBroadcast(doc.ToString());
        }

        /// <summary>
        /// Periodic timer callback that refreshes the message key's blink state.
        /// </summary>
        private void CheckMessagesTick(object state)
        {
            try
            {
                // Waits at most one second for the lock. If an earlier tick is still running, this
                // tick is skipped instead of queuing.
                if (Monitor.TryEnter(lockCheckMessagesTick, 1000))
                {
                    try
                    {
                        InterfaceInformation info = new InterfaceInformation(InformationIdentifiers.ui_generic_info);
                        info.AddInformation("ButtonBlink", (DB.GetMessages() == null) ? 0 : 1);
                        info.AddInformation("ButtonFunction", 78);
                        CoordinEvent(BLogicEvents.MakeKeyBlink, info, null);
                    }
                    finally
                    {
                        Monitor.Exit(lockCheckMessagesTick);
                    }
                }
            }
            catch (Exception ex)
            {
                Trace.LogException(ex);
            }
        }

        /// <summary>
        /// True only for an active operator with at least one open shift in the list; a null
        /// operator or list gives false.
        /// </summary>
        public bool OperatorHasAnOpenShift(DbOperator oper, DbShift[] shifts)
        {
            bool _hasAnOpenShift = false;
            if (oper != null && shifts != null)
            {
                if (oper.IsActive)
                {
                    foreach (DbShift s in shifts)
                    {
                        if (s.OperatorID == oper.ID && s.Open)
                            _hasAnOpenShift = true;
                    }
                }
            }
            return _hasAnOpenShift;
        }

        /// <summary>
        /// Single-selection wrapper over ChooseOperatorsFromList. It returns false when nothing was
        /// chosen or when the first result is null, for example a card number with no matching
        /// operator.
        /// </summary>
        public bool ChooseOperatorFromList(string title, DbOperator[] operators, out DbOperator selectedOperator)
        {
            selectedOperator = null;
            DbOperator[] _selectedOperators;
            bool _ret = ChooseOperatorsFromList(title, operators, false, out _selectedOperators);
            if (_ret && _selectedOperators != null && _selectedOperators.Length > 0)
            {
                selectedOperator = _selectedOperators[0];
            }
            return selectedOperator != null;
        }

        /// <summary>
        /// Shows a list of the other active operators and returns the chosen ones. The dialog can
        /// also be closed by a waiter key, a card or a barcode, which pick an operator by card
        /// number. A match that exists but is inactive gives no result. The operators array must
        /// not be null.
        /// </summary>
        public bool ChooseOperatorsFromList(string title, DbOperator[] operators, bool multiSelect, out DbOperator[] selectedOperators)
        {
            ChoiceListParameters list = new ChoiceListParameters(title, !multiSelect, nameof(ChooseOperatorsFromList));
            list.MultiSelect = multiSelect;
            list.HeightPercent = 200;
            selectedOperators = null;
            if (operators.Length == 0)
            {
                MsgWarning(Trl.T("No operators defined for this till"), int.MaxValue);
                return false;
            }
            // If either shift type closes by till operator or at end of day, only operators with
            // an open shift are listed.
            bool isPrimaryShiftIndependent = DB.Shop.PrimaryShiftType == DbShift.ClosingType.ByTillOperator ||
                    DB.Shop.PrimaryShiftType == DbShift.ClosingType.EndOfDay
                    || DB.Shop.SecondaryShiftType == DbShift.ClosingType.ByTillOperator
                    || DB.Shop.SecondaryShiftType == DbShift.ClosingType.EndOfDay;

            DbShift[] shifts = new DbShift[] { };
            DbShift secondaryShift = null;
            // Order-taking-only tills load no shifts. With shift-dependent listing this leaves the
            // list empty, so the "No operators available" message follows.
            if (!CheckTillIsOrderTakingOnly(true, true))
                DB.GetShifts(out shifts, out secondaryShift);

            foreach (DbOperator op in operators)
            {
                // The current operator is never offered, so CurrentOperator must be set.
                if (op.ID != CurrentOperator.ID)
                {
                    if (isPrimaryShiftIndependent && OperatorHasAnOpenShift(op, shifts) == false) continue;

                    if (op.IsActive)
                        list.AddItem(string.Format("{0} {1}", op.Code, op.Description), op);
                }
            }
            list.CloseEventObjectTypes.AddType(typeof(WaiterKeyInfo));
            list.CloseEventObjectTypes.AddType(typeof(CardInfo));
            list.CloseEventObjectTypes.AddType(typeof(BarcodeInfo));

            if (list.Lines.Count == 0)
            {
                MsgInfo(Trl.T("No operators available for the operation."), int.MaxValue);
                return false;
            }
            ChoiceListResult ret;
            // A waiter-key event with an empty key number reopens the list. A real key asks the
            // user to remove it and, for key-login operators, to reinsert the current operator's
            // key before continuing.
            while (true)
            {
                if (!ChoiceListWithObjectResult(list, out ret))
                {
                    return false;
                }

                if (ret.ObjectValue is WaiterKeyInfo)
                {
                    if (!string.IsNullOrEmpty(((WaiterKeyInfo)ret.ObjectValue).KeyNum))
                    {
                        CoordinEvent(BLogicEvents.RemoveWaiterKey, Trl.T("Please remove your key"), null);
                        if (CurrentOperator.LoginWithKey)
                        {
                            CoordinEvent(BLogicEvents.ReinsertWaiterKey, new ReinsertWaiterKeyParameters(CurrentOperator.CardNum, Trl.T("Please insert key\n{0}", CurrentOperator.CardNum)), null);
                        }
                        break;
                    }
                    continue;

                }
                break;
            }
            if (ret.ObjectValue is WaiterKeyInfo)
            {
                WaiterKeyInfo ki = ((WaiterKeyInfo)ret.ObjectValue);
                if (!string.IsNullOrEmpty(ki.KeyNum))
                {
                    selectedOperators = new DbOperator[1];
                    selectedOperators[0] = DB.GetOperatorByCardNum(ki.KeyNum);
                    if (selectedOperators[0] != null && !selectedOperators[0].IsActive)
                    {
                        selectedOperators = null;
                    }
                }
            }
            else if (ret.ObjectValue is CardInfo)
            {
                CardInfo ci = ((CardInfo)ret.ObjectValue);
                // A card counts only after DecodeBadge accepts it.
                if (DecodeBadge(ci))
                {
                    selectedOperators = new DbOperator[1];
                    selectedOperators[0] = DB.GetOperatorByCardNum(ci.CardNum);
                    if (selectedOperators[0] != null && !selectedOperators[0].IsActive)
                    {
                        selectedOperators = null;
                    }
                }
            }
            else if (ret.ObjectValue is BarcodeInfo)
            {
                BarcodeInfo bi = ((BarcodeInfo)ret.ObjectValue);
                if (!string.IsNullOrEmpty(bi.Barcode))
                {
                    selectedOperators = new DbOperator[1];
                    selectedOperators[0] = DB.GetOperatorByCardNum(bi.Barcode);
                    if (selectedOperators[0] != null && !selectedOperators[0].IsActive)
                    {
                        selectedOperators = null;
                    }
                }
            }
            else if (ret.SelectedObject != null && ret.SelectedObject is DbOperator)
            {
                selectedOperators = new DbOperator[1];
                selectedOperators[0] = ret.SelectedObject as DbOperator;
            }
            else if (ret.SelectedObject != null && ((object[])ret.SelectedObject).Length > 0)
            {
                var operatorsArray = (object[])ret.SelectedObject;
                selectedOperators = new DbOperator[operatorsArray.Length];
                for (int i = 0; i < operatorsArray.Length; i++)
                {
                    selectedOperators[i] = operatorsArray[i] as DbOperator;
                }
            }
            return selectedOperators != null && selectedOperators.Length > 0;
        }

        /// <summary> method for poland compliance on all menus </summary>
        /// <returns>true if compliant</returns>
        public bool IsPolandCompliantMenu(DbMenu menu)
        {
            bool isConform = true;
            //if country is poland
            if ((int)DB.SystemParameters.Country == 616 && menu.MayApplyMenuPriceToArticles)
            {
                //cannot price a menu with 0 tax percentage
                if (menu.VatID == 0)
                {
                    MsgWarning(Trl.T("Menus without VAT are not allowed in Poland:\n please use QUAVORIX Admin module to insert a VAT value for the current menu"), int.MaxValue);
                    isConform = false;
                }
            }
            return isConform;
        }

        /// <summary>
        /// Switches the key enable/disable mode only with the EnableDisableKeys permission and when
        /// no transaction has data.
        /// </summary>
        private void ProcessEnableDisableKeys(KeyData keyData, Transaction transaction)
        {
            if (!CheckPermission("EnableDisableKeys"))
            {
                return;
            }
            if (transaction != null && transaction.HasDataDefined)
            {
                MsgInfo(Trl.T("Unable to use this function with an outstanding transaction."), int.MaxValue);
                return;
            }
            DEM.SetEnableDisableKeysMode(keyData);
        }

        /// <summary>
        /// Asks for a one-time password until a non-blank value is entered; cancelling the keypad
        /// returns without generating keys.
        /// </summary>
        private void ProcessKeyGenerateTillKeys()
        {
            string resultStr = null;
            do
            {
                KeypadParameters dialogParams = new KeypadParameters(Trl.T("Please insert One Time Password to proceed"), 8);
                KeypadResult result;
                if (!AlphaKeypad(dialogParams, out result))
                {
                    return;
                }
                resultStr = result.StringValue;
            } while (string.IsNullOrWhiteSpace(resultStr));
            GenerateAndSavePublicKey(resultStr, true);
        }

        /// <summary>
        /// keyParameter 1 swaps the selected article, 2 the selected menu, and any other value
        /// swaps every menu and article in the transaction. Only value 3 may run without a
        /// selection. Frozen selections are refused, and items are refreshed only when no swap
        /// failed severely.
        /// </summary>
        private void ProcessSwapItem(int keyParameter, Transaction transaction)
        {
            if (!CheckPermission("SwapArticleMenu"))
            {
                return;
            }
            TransItem selected = transaction.GetSelected();
            if (keyParameter != 3 && selected == null)
            {
                MsgError(Trl.T("Please select an article or a menu"), int.MaxValue);
                return;
            }
            if (selected != null && selected.IsFrozen())
            {
                MsgError(Trl.T("Is not possible to use swap item on a frozen item"), int.MaxValue);
                return;
            }
            var swapType = Managers.SwapManager.SwapType.Transaction;
            if (keyParameter == 1)
            {
                swapType = Managers.SwapManager.SwapType.Article;
                if (selected.ItemType != TransItem.ItemTypes.TransArticle)
                {
                    TraceFunctionNotValid(keyParameter, selected.ItemType);
                    MsgError(Trl.T("Function not valid for the selected item !"), int.MaxValue);
                    return;
                }
            }
            else if (keyParameter == 2)
            {
                swapType = Managers.SwapManager.SwapType.Menu;
                if (selected.ItemType != TransItem.ItemTypes.TransMenu)
                {
                    TraceFunctionNotValid(keyParameter, selected.ItemType);
                    MsgError(Trl.T("Function not valid for the selected item !"), int.MaxValue);
                    return;
                }
            }
            bool result = true;
            if (swapType == Managers.SwapManager.SwapType.Transaction)
            {
                // In whole-transaction mode all menus are swapped before all articles. A
                // non-severe failure, such as an article without a swap set, shows its message and
                // moves on to the next item. A severe failure is logged and stops the loop.
                selected = transaction;
                var menus = new List<TransItem>();
                menus.AddRange(transaction.GetTransactionItems<TransMenu>());
                menus.AddRange(transaction.GetTransactionItems<TransArticle>());
                foreach (TransItem item in menus)
                {
                    try
                    {
                        SwapItem(item);
                    }
                    catch (Managers.SwapManager.SwapException ex)
                    {
                        if (!ex.IsSevere)
                            MsgError(ex.Message, int.MaxValue);
                        else
                        {
                            Trace.LogException(ex);
                            result = false;
                            break;
                        }
                    }
                }
            }
            else
            {
                try
                {
                    SwapItem(selected);
                }
                catch (Managers.SwapManager.SwapException ex)
                {
                    // For a single item every failure is logged and suppresses the refresh. Only
                    // non-severe failures with text are shown to the user.
                    Trace.LogException(ex);
                    if(!ex.IsSevere && !string.IsNullOrEmpty(ex.Message))
                        MsgError(ex.Message, int.MaxValue);
                    result = false;
                }
            }
            if (result)
            {
                RefreshSwappedItems(selected, transaction);
            }
        }

        /// <summary>
        /// Swaps one article or menu, signalling each failure by a SwapException. A missing item or
        /// an article without a swapping set is non-severe. A plugin veto or no suitable swap item
        /// is severe. A failed validity check is non-severe.
        /// </summary>
        public void SwapItem(TransItem tswapItem, IEnumerable<int> swappingSubset = null)
        {
            if (tswapItem == null)
            {
                throw new Managers.SwapManager.SwapException(Trl.T("Item Swap: No swap item"), false);
            }
            if (tswapItem is TransArticle transArticle)
            {
                if (transArticle == null || transArticle.Data.SwappingSet().Count() == 0)
                {
                    throw new Managers.SwapManager.SwapException(Trl.T("Item Swap: no swap articles found for the current article"), false);
                }
            }
            int totalCount = 0;

            // Plugins see the item first and may replace the swapping subset or prevent the swap.
            var swapArgs = PM.BeforeSwapItem(tswapItem, swappingSubset);
            swappingSubset = swapArgs.SwappingSubset;

            if (!swapArgs.PreventSwap)
            {
                // The count from HandleMultipleSwaps is passed to SwapArticle or SwapMenu as the
                // number of swaps.
                totalCount = HandleMultipleSwaps(tswapItem, swappingSubset);
            }
            else
            {
                throw new Managers.SwapManager.SwapException(Trl.T("Item Swap: swap prevented by plugin"), true);
            }
            if (totalCount == 0)
            {
                throw new Managers.SwapManager.SwapException(Trl.T("Item Swap: no suitable swap item found"), true);
            }
            if (tswapItem is TransMenu transMenu)
            {
                // A menu's swapping set is reloaded after counting and before the validity check.
                ReloadSwappingSet(transMenu);
            }
            if (!Managers.SwapManager.SwapManager.IsValidForSwap(this, tswapItem))
            {
                throw new Managers.SwapManager.SwapException(Trl.T("Item {0} not valid for swapping! Function not executed.", tswapItem.GetDescription(this)), false);
            }
            if (tswapItem is TransArticle)
            {
                Managers.SwapManager.SwapManager.SwapArticle(this, (TransArticle)tswapItem, totalCount, null);
                return;
            }
            else if (tswapItem is TransMenu)
            {
                Managers.SwapManager.SwapManager.SwapMenu(this, (TransMenu)tswapItem, totalCount);
            }
        }

        /// <summary>
        /// Logs the key parameter and item type when a swap key does not fit the selected item.
        /// </summary>
        private void TraceFunctionNotValid(int keyParameter, TransItem.ItemTypes itemType)
        {
            Trace.Log($"Function not valid for the selected item - keyParameter:{keyParameter}, item:{itemType}");
        }

        #endregion Methods
    }
}
