/*
 * Extends the plugin host with hook points for promotions, table and popup screens, transaction
 * merging, cover charges, production centers, drawer counts, device reads and subsidies. Each hook
 * is a public event paired with a wrapper method that the rest of the program calls at the
 * matching point in its flow. A wrapper packs its arguments into an object array and passes it,
 * with a trace label and the event, to InvokeDelegate. Wrappers that hand a result back read the
 * array slots again after the call and convert them with SafeConvert, so a value a handler wrote
 * into a slot becomes the caller's ref, out or return value. Most wrappers check for subscribers
 * first and keep their default when there are none; some call InvokeDelegate directly.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Core.Debug;
using QUAVORIX.FrontEnd.BusinessLogic.Managers.Subsidies;
using QUAVORIX.FrontEnd.BusinessLogic.Plugins.Events;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;
using QUAVORIX.FrontEnd.SharedClasses;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.Promotion.Interop;
using QUAVORIX.Utilities;

namespace QUAVORIX.FrontEnd.BusinessLogic.Plugins
{
    /// <summary>
    /// Provides an interface where the plugin can register itself
    /// in order to operate it's extensions
    /// </summary>
    public partial class PluginManager
    {
        /// <summary>
        /// Lets plugins rewrite the message shown when a promotion does not activate, or suppress
        /// it. The caller's translatedMessage and skipMessage go in as slots 4 and 5 and are read
        /// back from there, so with no subscriber both keep the values the caller passed.
        /// </summary>
        internal void PromoNotActivated(DbPromotion promotionData, int numInstances, int unusedVouchers, string untranslatedMessage, ref string translatedMessage, ref bool skipMessage)
        {
            if (OnPromoNotActivated != null)
            {
                var parameters = new object[] { promotionData, numInstances, unusedVouchers, untranslatedMessage, translatedMessage, skipMessage };
                // The trace label reads promotionData.ID, so promotionData must not be null
                // whenever a handler is attached.
                InvokeDelegate(string.Format("OnPromoNotActivated (promotion {0}, numInstances: {1}, unusedVouchers: {2}, untranslatedMessage: {3}, translatedMessage: {4}, skipMessage{5})", promotionData.ID, numInstances, unusedVouchers, untranslatedMessage, translatedMessage, skipMessage), OnPromoNotActivated, parameters);
                // The slot order in the array above is the contract with the handler: index 4 is
                // the message and index 5 the skip flag.
                translatedMessage = SafeConvert.ToString(parameters[4]);
                skipMessage = SafeConvert.ToBoolean(parameters[5]);
                // Only a suppressed message is traced, so the trace shows when a plugin hid the
                // message.
                if (skipMessage)
                    Trace.TrcFull("PLUGINS: OnPromoNotActivated set skipMessage to true");
            }
        }

        /// <summary>
        /// Decides whether a simple promotion action covers a transaction item. Article items are
        /// checked against the article data and every other item is checked as a menu. A null item
        /// returns false.
        /// </summary>
        private bool SimpleActionContainsArticleOrMenu(DbPromotionSimpleAction psa, TmpPromoItem item, DbPromoItemsComplexFilter[] itemComplexFilters)
        {
            bool result = false;
            if (item == null)
            {
                return result;
            }

            if (item.IsArticle)
            {
                // A match is the exact article ID or, when GroupLetter is 1 to 4, the article's
                // group A, B, C or D respectively. For example, with GroupLetter 2 and GroupID 15,
                // an article whose GroupBID is 15 matches. Any other GroupLetter can only match by
                // ID.
                result = psa.ArticleID == item.GetArticle().Data.ID || (psa.GroupLetter == 1 && psa.GroupID == item.GetArticle().Data.GroupAID) || (psa.GroupLetter == 2 && psa.GroupID == item.GetArticle().Data.GroupBID) || (psa.GroupLetter == 3 && psa.GroupID == item.GetArticle().Data.GroupCID) || (psa.GroupLetter == 4 && psa.GroupID == item.GetArticle().Data.GroupDID);
                // With no group set and a complex filter index above zero, the filter check
                // replaces the ID and group result entirely, so a matching ID does not count in
                // that case.
                if (psa.GroupID == 0 && psa.ItemComplexFilterIndexID > 0)
                {
                    result = item.GetArticle().Data.CheckComplexFilters(psa.ItemComplexFilterIndexID, itemComplexFilters);
                }
                return result;
            }

            // Menus use the same rule as articles, with MenuID in place of ArticleID and the
            // menu's own group IDs.
            result = psa.MenuID == item.GetMenu().Data.ID || (psa.GroupLetter == 1 && psa.GroupID == item.GetMenu().Data.GroupAID) || (psa.GroupLetter == 2 && psa.GroupID == item.GetMenu().Data.GroupBID) || (psa.GroupLetter == 3 && psa.GroupID == item.GetMenu().Data.GroupCID) || (psa.GroupLetter == 4 && psa.GroupID == item.GetMenu().Data.GroupDID);
            if (psa.GroupID == 0 && psa.ItemComplexFilterIndexID > 0)
            {
                result = item.GetMenu().Data.CheckComplexFilters(psa.ItemComplexFilterIndexID, itemComplexFilters);
            }
            return result;
        }

        public event CalculatePromoTransactionGrossAmountEvent OnCalculatePromoTransactionGrossAmount;

        /// <summary>
        /// Lets plugins replace the gross total used for a promotion. Slot 2 holds the caller's
        /// total and is converted back with ToDecimal, so the total is unchanged when no handler is
        /// attached.
        /// </summary>
        internal void CalculatePromoTransactionGrossAmount(DbPromotion promo, Transaction transaction, ref decimal transactionGrossTotal)
        {
            if (OnCalculatePromoTransactionGrossAmount != null)
            {
                object[] parameters = new object[] { promo, transaction, transactionGrossTotal };
                this.InvokeDelegate("OnCalculatePromoTransactionGrossAmount", OnCalculatePromoTransactionGrossAmount, parameters);
                transactionGrossTotal = parameters[2].ToDecimal();
            }
        }

        public event ModifyDiscountedArticlesOrMenusEvent OnModifyDiscountedArticlesOrMenus;

        /// <summary>
        /// Lets plugins replace the list of items a discount applies to. The list is read back with
        /// an "as" cast, so a slot holding anything other than a List&lt;TransItem&gt; sets items
        /// to null.
        /// </summary>
        internal void ModifyDiscountedArticlesOrMenus(TransDiscount discount, ref List<TransItem> items)
        {
            if (OnModifyDiscountedArticlesOrMenus != null)
            {
                object[] parameters = new object[] { discount, items };
                InvokeDelegate("OnModifyDiscountedArticlesOrMenus", OnModifyDiscountedArticlesOrMenus, parameters);
                items = parameters[1] as List<TransItem>;
            }
        }

        /// <summary>
        /// OnPromotionAllowItemEvent
        /// </summary>
        public event PromotionAllowItemEvent OnPromotionAllowItemEvent;

        /// <summary>
        /// The caller's own decision goes in as slot 2 and a handler can overturn it. With no
        /// subscriber, the incoming allowed value is returned unchanged.
        /// </summary>
        internal bool PromotionAllowItem(TransItem item, TmpPromotion promo, bool allowed)
        {
            if (this.OnPromotionAllowItemEvent != null)
            {
                object[] parameters = new object[] { item, promo, allowed };
                this.InvokeDelegate("OnPromotionAllowItemEvent", true, this.OnPromotionAllowItemEvent, parameters);
                allowed = SafeConvert.ToBoolean(parameters[2]);
            }
            return allowed;
        }

        /// <summary>
        /// OnPromotionAllowExcludedItemEvent
        /// </summary>
        public event PromotionAllowExcludedItemEvent OnPromotionAllowExcludedItemEvent;

        /// <summary>
        /// Unlike PromotionAllowItem, this starts from false. An excluded item is accepted only
        /// when a handler sets slot 2 to true, and it stays rejected when nobody subscribes.
        /// </summary>
        internal bool PromotionAllowExcludedItem(TransItem item, TmpPromotion promo)
        {
            bool valid = false;
            if (this.OnPromotionAllowExcludedItemEvent != null)
            {
                object[] parameters = new object[] { item, promo, false };
                this.InvokeDelegate("OnPromotionAllowExcludedItemEvent", true, this.OnPromotionAllowExcludedItemEvent, parameters);
                valid = SafeConvert.ToBoolean(parameters[2]);
            }
            return valid;
        }

        /// <summary>
        /// OnPromotionDistributeItemEvent
        /// </summary>
        public event PromotionDistributeItemEvent OnPromotionDistributeItemEvent;

        /// <summary>
        /// PromotionDistributeItem
        /// </summary>
        /// <param name="item">TransItem</param>
        /// <param name="promoItem">TmpPromoItem</param>
        /// <param name="group">PromotionItemGroup</param>
        /// <param name="itemFactor">ref decimal</param>
        /// <param name="itemIndex">ref int</param>
        /// <param name="found">ref bool</param>
        internal void PromotionDistributeItem(TransItem item, TransItem itemCompare, TmpPromoItem promoItem, TmpPromoItem promoItemCompare, PromotionItemGroup group, ref decimal itemFactor, ref int itemIndex, ref bool found)
        {
            // Hands plugins the current item and a comparison item, with their promo items and
            // group, so they can decide how the item is distributed. itemFactor, itemIndex and
            // found travel in slots 5, 6 and 7 and are read back, so with no subscriber they keep
            // the caller's values.
            if (this.OnPromotionDistributeItemEvent != null)
            {
                object[] parameters = new object[] { item, itemCompare, promoItem, promoItemCompare, group, itemFactor, itemIndex, found };
                this.InvokeDelegate("OnPromotionDistributeItemEvent", true, this.OnPromotionDistributeItemEvent, parameters);
                itemFactor = SafeConvert.ToDecimal(parameters[5]);
                itemIndex = SafeConvert.ToInt32(parameters[6]);
                found = SafeConvert.ToBoolean(parameters[7]);
            }
        }

        /// <summary>
        /// OnAfterPromotionsDistributeItemsEvent
        /// </summary>
        public event AfterPromotionsDistributeItemsEvent OnAfterPromotionsDistributeItemsEvent;

        /// <summary>
        /// AfterPromotionsDistributeItems
        /// </summary>
        /// <param name="validPromotions">List<TmpPromotion></param>
        /// <param name="items">List<TransItem></param>
        /// <returns>bool</returns>
        internal bool AfterPromotionsDistributeItems(List<TmpPromotion> validPromotions, List<TransItem> items)
        {
            // There is no subscriber check here. The return value is whatever InvokeDelegate
            // returns for the call, converted to bool by SafeConvert.
            return SafeConvert.ToBoolean(InvokeDelegate("OnAfterPromotionsDistributeItemsEvent",
                OnAfterPromotionsDistributeItemsEvent,
                new object[] { validPromotions, items }));
        }

        #region OnBeforeJoinPromotion

        /// <summary>
        /// OnBeforeJoinPromotion
        /// </summary>
        public event BeforeJoinPromotionEvent OnBeforeJoinPromotion;

        /// <summary>
        /// Asks plugins whether checkPromotion should be left out of the join with the other valid
        /// promotions. skipJoin goes in as slot 2 and is read back from there.
        /// </summary>
        internal void BeforeJoinPromotion(List<TmpPromotion> validPromotions, TmpPromotion checkPromotion, ref bool skipJoin)
        {
            if (OnBeforeJoinPromotion != null)
            {
                object[] parameters = new object[] { validPromotions, checkPromotion, skipJoin };
                // The label formats checkPromotion through its string form rather than an ID.
                this.InvokeDelegate(string.Format("OnBeforeJoinPromotion (promotion {0})", checkPromotion), OnBeforeJoinPromotion, parameters);
                skipJoin = SafeConvert.ToBoolean(parameters[2]);
                if (skipJoin)
                {
                    Trace.TrcFull("PLUGIN: OnBeforeJoinPromotion set join to false");
                }
            }
        }

        #endregion OnBeforeJoinPromotion

        #region OnBeforeAnalyzeClosePopupKeys

        /// <summary>
        /// OnBeforeAnalyzeClosePopupKeys
        /// </summary>
        public event OverrideClosePopupsKeysListEvent OnBeforeAnalyzeClosePopupKeys;

        /// <summary>
        /// Allow to custom the PopupKey's list used during the closing sequence of a popup
        /// </summary>
        /// <param name="popup">DbPopupLayer</param>
        /// <param name="listKeys">ref List<KeyData></param>
        public void BeforeAnalyzeClosePopupKeys(DbPopupLayer popup, ref List<KeyData> listKeys)
        {
            // Lets plugins replace the key list used when a popup closes. Slot 1 is read back with
            // a direct cast, so a handler must leave a List<KeyData> or null there. Any other type
            // throws InvalidCastException in the caller.
            if (OnBeforeAnalyzeClosePopupKeys != null)
            {
                var parameters = new object[] { popup, listKeys };
                this.InvokeDelegate("OnBeforeAnalyzeClosePopupKeys", OnBeforeAnalyzeClosePopupKeys, parameters);
                listKeys = (List<KeyData>)parameters[1];
            }
        }

        #endregion OnBeforeAnalyzeClosePopupKeys

        /// <summary>
        /// OnJoiningPromotionActions
        /// </summary>
        public event JoiningPromotionActionsEvent OnJoiningPromotionActions;

        /// <summary>
        /// JoiningPromotionActions
        /// </summary>
        /// <param name="source">TmpPromotion</param>
        /// <param name="destination">TmpPromotion</param>
        /// <param name="sourceAction">TmpPromotionAction</param>
        /// <param name="destinationAction">TmpPromotionAction</param>
        internal void JoiningPromotionActions(TmpPromotion source, TmpPromotion destination, TmpPromotionAction sourceAction, TmpPromotionAction destinationAction)
        {
            // There is no subscriber check and nothing is read back. Plugins can only act on the
            // four promotion and action objects themselves.
            object[] parameters = new object[] { source, destination, sourceAction, destinationAction };
            this.InvokeDelegate("OnJoiningPromotionActions", OnJoiningPromotionActions, parameters);
        }

        public event AddLogoFormButtonEvent OnAddLogoFormButton;

        /// <summary>
        /// AddLogoFormButton
        /// </summary>
        /// <param name="buttons">out KeyData[]</param>
        public void AddLogoFormButton(out KeyData[] buttons)
        {
            // buttons is null unless a handler attaches and fills the single slot with a KeyData
            // array. A value of any other type also leaves it null through the "as" cast.
            buttons = null;
            if (OnAddLogoFormButton != null)
            {
                // The one-element array exists only as the handler's output slot and starts out
                // holding null.
                object[] parameters = new object[1];
                InvokeDelegate("OnAddLogoFormButton", OnAddLogoFormButton, parameters);
                buttons = parameters[0] as KeyData[];
            }
        }

        public event CustomizePanelEvent OnCustomizeLogoPanel;

        /// <summary>
        /// CustomizeLogoPanel
        /// </summary>
        /// <param name="sender">object</param>
        public void CustomizeLogoPanel(object sender)
        {
            if (OnCustomizeLogoPanel != null)
            {
                // The sender travels as the sole element of the parameter array.
                InvokeDelegate("OnCustomizeLogoPanel", OnCustomizeLogoPanel, new[] { sender });
            }
        }

        /// <summary>
        /// OnCustomiseTablePanel
        /// </summary>
        public event CustomizePanelEvent OnCustomiseTablePanel;

        /// <summary>
        /// OnOverrideTablePanelVisibility
        /// </summary>
        public event CustomizePanelEvent OnOverrideTablePanelVisibility;

        /// <summary>
        /// CustomiseTablePanel
        /// </summary>
        /// <param name="sender">object</param>
        public void CustomiseTablePanel(object sender)
        {
            // Unlike CustomizeLogoPanel, this is not guarded by a subscriber check. It passes true
            // as the second argument to the InvokeDelegate overload that takes it.
            InvokeDelegate("OnCustomiseTablePanel",
                true,
                OnCustomiseTablePanel,
                new[] { sender });
        }

        /// <summary>
        /// OverrideTablePanelVisibility
        /// </summary>
        /// <param name="sender">object</param>
        public void OverrideTablePanelVisibility(object sender)
        {
            // Uses the same panel delegate type as CustomiseTablePanel but a separate event, so
            // plugins subscribe to visibility and layout changes independently.
            InvokeDelegate("OnOverrideTablePanelVisibility",
                OnOverrideTablePanelVisibility,
                new[] { sender });
        }

        public event TablesFormTableClickEvent OnTablesFormTableClick;

        /// <param name="sender">object</param>
        /// <param name="skipStandardOperation">out bool</param>
        /// <param name="forceFormClosing">out bool</param>
        public void TablesFormTableClick(object sender, out bool skipStandardOperation, out bool forceFormClosing)
        {
            // Both out flags start false, so the standard click handling runs and the form stays
            // open unless a handler says otherwise through slots 1 and 2.
            skipStandardOperation = false;
            forceFormClosing = false;
            if (OnTablesFormTableClick != null)
            {
                // Slots 1 and 2 start as null and are filled by the handler; SafeConvert turns
                // them into the two flags.
                object[] parameters = new object[] { sender, null, null };
                InvokeDelegate("OnTablesFormTableClick", OnTablesFormTableClick, parameters);
                skipStandardOperation = SafeConvert.ToBoolean(parameters[1]);
                forceFormClosing = SafeConvert.ToBoolean(parameters[2]);
            }
        }

        public event TablesFormCreatedEvent OnTablesFormCreated;

        /// <param name="tablesForm">Form</param>
        public void TablesFormCreated(System.Windows.Forms.Form tablesForm)
        {
            // Gives plugins the newly created tables form. It is sent without a subscriber check
            // and nothing is read back.
            InvokeDelegate("OnTablesFormCreated", OnTablesFormCreated, new object[] { tablesForm });
        }

        /// <summary>
        /// OnRefreshTableStructureEvent
        /// </summary>
        public event RefreshTableStructureEvent OnRefreshTableStructure;

        /// <summary>
        /// Event take place when the schema of the table will refresh.
        /// </summary>
        /// <param name="tableStructure">TableDisplayDataContainer</param>
        public void RefreshTableStructure(TableDisplayDataContainer tableStructure)
        {
            // The label reads tableStructure.TableData.ID before InvokeDelegate is reached and
            // with no subscriber check. Both tableStructure and its TableData must therefore be
            // non-null even when no plugin listens.
            InvokeDelegate(string.Format("OnRefreshTableStructure (table ID: {0})", tableStructure.TableData.ID), OnRefreshTableStructure, new object[] { tableStructure });
        }

        #region OnSetCustomSuspendedTableData

        /// <summary>
        /// OnSetCustomSuspendedTableDataEvent
        /// </summary>
        public event SetCustomSuspendedTableDataEvent OnSetCustomSuspendedTableData;

        /// <summary>
        /// Use in the MapAndReadDumpFile method.
        /// </summary>
        /// <param name="suspendedData">DbSuspendedTable</param>
        /// <param name="suspensionFileName">string</param>
        public void SetCustomSuspendedTableData(DbSuspendedTable suspendedData, string suspensionFileName)
        {
            // The suspension file is parsed only when a handler is attached, so the file read
            // costs nothing otherwise. A missing file or malformed XML makes Load throw to the
            // caller.
            if (OnSetCustomSuspendedTableData != null)
            {
                var xmlDocument = new XmlDocument();
                // With no resolver, the document does not fetch external DTDs or entities while
                // the file loads.
                xmlDocument.XmlResolver = null;
                xmlDocument.Load(suspensionFileName);
                var parameters = new object[] { suspendedData, xmlDocument };
                // Handlers get the parsed document and the suspended-table record together.
                // Nothing is read back, so any change has to be made on suspendedData itself.
                this.InvokeDelegate("OnSetCustomSuspendedTableData", true, OnSetCustomSuspendedTableData, parameters);
            }
        }

        #endregion OnSetCustomSuspendedTableData

        #region OnConcatenateTrans

        #region Refresh-Merge
        /// <summary>
        /// OnBeforeRefreshCoverChargeEvent
        /// </summary>
        public event BeforeRefreshCoverChargeEvent OnBeforeRefreshCoverCharge;

        /// <summary>
        /// OnBeforeMergingCoverCharges
        /// </summary>
        public event BeforeMergingCoverChargesEvent OnBeforeMergingCoverCharges;

        /// <summary>
        /// BeforeRefreshCoverCharge
        /// </summary>
        /// <param name="transaction">Transaction</param>
        /// <param name="subTotal">ref decimal</param>
        /// <returns>bool</returns>
        internal bool BeforeRefreshCoverCharge(Transaction transaction, ref decimal subTotal)
        {
            // Runs before cover charges are recalculated. A handler can change the subtotal
            // through slot 1 and ask the caller to skip the operation through slot 2. The skip
            // flag starts false, so with no subscriber the standard refresh runs with the caller's
            // subtotal.
            bool skipOperationFromTransactionType = false;
            if (OnBeforeRefreshCoverCharge != null)
            {
                var parameters = new object[] { transaction, subTotal, false };
                InvokeDelegate("OnBeforeRefreshCoverCharge", OnBeforeRefreshCoverCharge, parameters);
                subTotal = parameters[1].ToDecimal();
                skipOperationFromTransactionType = SafeConvert.ToBoolean(parameters[2]);
            }
            return skipOperationFromTransactionType;
        }

        /// <summary>
        /// BeforeMergingCoverCharges
        /// </summary>
        /// <param name="older">Transaction</param>
        /// <param name="newer">Transaction</param>
        /// <returns>bool</returns>
        internal bool BeforeMergingCoverCharges(Transaction older, Transaction newer)
        {
            // Returns true only when a handler sets slot 2. The older and newer transactions are
            // passed for inspection and are not read back.
            bool skipOperationFromTransactionType = false;
            if (OnBeforeMergingCoverCharges != null)
            {
                object[] parameters = new object[] { older, newer, false };
                this.InvokeDelegate("OnBeforeMergingCoverCharges", OnBeforeMergingCoverCharges, parameters);
                skipOperationFromTransactionType = SafeConvert.ToBoolean(parameters[2]);
            }
            return skipOperationFromTransactionType;
        }
        #endregion
        #region Merge
        public delegate void MergeTransactionsDelegate(ref Transaction mainTransaction, Transaction otherTransaction, bool applyOtherTransactionPricelevel, ref bool skipStandard);

        public event MergeTransactionsDelegate OnBeforeMergeTransaction;

        /// <summary>
        /// Lets plugins take over or replace the merge of otherTransaction into mainTransaction.
        /// Slot 0 is read back with an "as" cast, so a handler that puts a non-Transaction there
        /// leaves mainTransaction null. Slot 3 sets skipStandard. applyOtherTransactionPricelevel
        /// is passed in only.
        /// </summary>
        public void BeforeMergeTransaction(ref Transaction mainTransaction, Transaction otherTransaction, bool applyOtherTransactionPricelevel, ref bool skipStandard)
        {
            if (OnBeforeMergeTransaction != null)
            {
                var parameters = new object[] { mainTransaction, otherTransaction, applyOtherTransactionPricelevel, skipStandard };
                InvokeDelegate("OnBeforeMergeTransaction", OnBeforeMergeTransaction, parameters);
                mainTransaction = parameters[0] as Transaction;
                skipStandard = SafeConvert.ToBoolean(parameters[3]);
            }
        }
        public delegate void AfterMergeTransactionsDelegate(ref Transaction destinationTransaction, Transaction sourceTransaction, ref bool abortMergeOperation);

        public event AfterMergeTransactionsDelegate OnAfterMergeTransaction;

        /// <summary>
        /// Runs after a merge. A handler may swap the destination transaction through slot 0 or
        /// abort through slot 2.
        /// </summary>
        internal void AfterMergeTransaction(ref Transaction destinationTransaction, Transaction sourceTransaction, ref bool abortMergeOperation)
        {
            if (OnAfterMergeTransaction != null)
            {
                var parameters = new object[] { destinationTransaction, sourceTransaction, abortMergeOperation };
                InvokeDelegate("OnAfterMergeTransaction", OnAfterMergeTransaction, parameters);
                destinationTransaction = parameters[0] as Transaction;
                // This uses a direct unboxing cast rather than SafeConvert, so slot 2 must still
                // hold a bool. If a handler leaves null or another type there, the cast throws.
                abortMergeOperation = (bool)parameters[2];
            }
        }
        #endregion
        #endregion

        #region OnBeforeRemoveCoverArticle

        /// <summary>
        /// OnBeforeRemoveCoverArticle
        /// </summary>
        public event TransactionOperationEvent OnBeforeRemoveCoverArticle;

        /// <summary>
        /// BeforeRemoveCoverArticle
        /// </summary>
        /// <param name="transaction">Transaction</param>
        /// <returns>bool</returns>
        internal bool BeforeRemoveCoverArticle(Transaction transaction)
        {
            // Returns true when a handler sets slot 1, which tells the caller to skip removing the
            // cover article. The default is false.
            bool skipOperationFromTransactionType = false;
            if (OnBeforeRemoveCoverArticle != null)
            {
                object[] parameters = new object[] { transaction, false };
                InvokeDelegate("OnBeforeRemoveCoverArticle", OnBeforeRemoveCoverArticle, parameters);
                skipOperationFromTransactionType = SafeConvert.ToBoolean(parameters[1]);
            }
            return skipOperationFromTransactionType;
        }

        #endregion OnBeforeRemoveCoverArticle

        #region OnBeforeProductionCenterManage

        /// <summary>
        /// OnBeforeProductionCenterManage
        /// </summary>
        public event SimpleTransactionNotificationEvent OnBeforeProductionCenterManage;

        /// <summary>
        /// BeforeProductionCenterManage
        /// </summary>
        /// <param name="transaction">Transaction</param>
        internal void BeforeProductionCenterManage(Transaction transaction)
        {
            // A plain notification with no subscriber check and no read-back. Plugins act on the
            // transaction object directly.
            InvokeDelegate("OnBeforeProductionCenterManage", OnBeforeProductionCenterManage, new object[] { transaction });
        }

        #endregion OnBeforeProductionCenterManage

        #region OnBeforeProductionCenterDispatchArticle

        /// <summary>
        /// OnBeforeProductionCenterDispatchArticle
        /// </summary>
        public event BeforeProductionCenterDispatchArticleEvent OnBeforeProductionCenterDispatchArticle;

        /// <summary>
        /// BeforeProductionCenterDispatchArticle
        /// </summary>
        /// <param name="article">TransArticle</param>
        /// <param name="prodCenter">DbProductionCenter</param>
        /// <param name="isNotification">bool</param>
        /// <returns>bool</returns>
        internal bool BeforeProductionCenterDispatchArticle(TransArticle article, DbProductionCenter prodCenter, bool isNotification)
        {
            // This default is true, so an article is dispatched unless a handler clears slot 3.
            // With no subscriber it is always dispatched.
            bool valid = true;
            if (OnBeforeProductionCenterDispatchArticle != null)
            {
                object[] parameters = new object[] { article, prodCenter, isNotification, true };
                this.InvokeDelegate("OnBeforeProductionCenterDispatchArticle", OnBeforeProductionCenterDispatchArticle, parameters);
                valid = SafeConvert.ToBoolean(parameters[3]);
            }
            return valid;
        }

        #endregion OnBeforeProductionCenterDispatchArticle

        #region OnBeforeProductionCenterPrint

        /// <summary>
        /// OnBeforeProductionCenterPrint
        /// </summary>
        public event BeforeProductionCenterPrintEvent OnBeforeProductionCenterPrint;

        /// <summary>
        /// BeforeProductionCenterPrint
        /// </summary>
        /// <param name="productionCenterLists">ProductionCentersManager.ProductionCenterLists</param>
        internal bool BeforeProductionCenterPrint(ProductionCentersManager.ProductionCenterLists productionCenterLists)
        {
            // The handler's flag in slot 1 means "skip printing", and the method returns its
            // negation. A handler that sets true makes the result false, and with no subscriber
            // the result is true, which means print.
            bool skipOperationFromProductionCente = false;
            if (OnBeforeProductionCenterPrint != null)
            {
                object[] parameters = new object[] { productionCenterLists, false };
                InvokeDelegate("OnBeforeProductionCenterPrint", OnBeforeProductionCenterPrint, parameters);
                skipOperationFromProductionCente = SafeConvert.ToBoolean(parameters[1]);
            }
            return !skipOperationFromProductionCente;
        }

        #endregion OnBeforeProductionCenterPrint

        /// <summary>
        /// OnBeforeRestoreDumpedTransactionEvent
        /// </summary>
        public event TransactionOperationEvent OnBeforeRestoreDumpedTransaction;

        /// <summary>
        /// BeforeRestoreDumpedTransaction
        /// </summary>
        /// <param name="transaction">Transaction</param>
        /// <param name="abortOperation">ref bool</param>
        public void BeforeRestoreDumpedTransaction(Transaction transaction, ref bool abortOperation)
        {
            // abortOperation goes in as slot 1 and is read back only when a handler is attached;
            // otherwise the caller's value stands.
            if (OnBeforeRestoreDumpedTransaction != null)
            {
                object[] parameters = new object[] { transaction, abortOperation };
                InvokeDelegate("OnBeforeRestoreDumpedTransaction", OnBeforeRestoreDumpedTransaction, parameters);
                abortOperation = SafeConvert.ToBoolean(parameters[1]);
            }
        }

        /// <summary>
        /// OnAfterRequestGuestNumberEvent
        /// </summary>
        public event SimpleTransactionNotificationEvent OnAfterRequestGuestNumber;

        /// <summary>
        /// AfterRequestGuestNumber
        /// </summary>
        /// <param name="transaction">Transaction</param>
        internal void AfterRequestGuestNumber(Transaction transaction)
        {
            // Notifies plugins once a guest number has been requested for the transaction. Nothing
            // is read back.
            InvokeDelegate("OnAfterRequestGuestNumber", OnAfterRequestGuestNumber, new object[] { transaction });
        }

        /// <summary>
        /// OnCustomizeDrawerCountParameters
        /// </summary>
        public event CustomiseDrawerCountParametersEvent OnCustomizeDrawerCountParameters;

        /// <summary>
        /// CustomizeDrawerCountParameters
        /// </summary>
        /// <param name="shift">DbShift</param>
        /// <param name="param">DrawerContentsParameters</param>
        internal void CustomizeDrawerCountParameters(DbShift shift, DrawerContentsParameters param)
        {
            // Plugins adjust the drawer-count parameters by changing the param object. The trace
            // label spells the event name differently from the event itself.
            InvokeDelegate("OnCustomizeDrawerCountsParameters", OnCustomizeDrawerCountParameters, new object[] { shift, param });
        }

        /// <summary>
        /// OnCustomizeWithdrawalDrawerCountParameter
        /// </summary>
        public event CustomizeWithdrawalDrawerCountParameterEvent OnCustomizeWithdrawalDrawerCountParameter;

        /// <summary>
        /// CustomizeWithdrawalDrawerCountParameter
        /// </summary>
        /// <param name="isWithdrawal">bool</param>
        /// <param name="withdrawal">DbWithdrawal</param>
        /// <param name="param">DrawerContentsParameters</param>
        internal void CustomizeWithdrawalDrawerCountParameter(bool isWithdrawal, DbWithdrawal withdrawal, DrawerContentsParameters param)
        {
            // Carries the withdrawal flag and record alongside the shared parameter object. As
            // with the drawer-count hook, only changes made inside param reach the caller.
            InvokeDelegate("OnCustomizeWithdrawalDrawerCountParameter", OnCustomizeWithdrawalDrawerCountParameter, new object[] { isWithdrawal, withdrawal, param });
        }

        public event CustomizeDrawerCountReportEvent OnCustomizeDrawerCountReport;
        /// <summary>
        /// Lets plugins replace both the report XML and its template. Slots 1 and 2 are converted
        /// back with SafeConvert.ToString; with no subscriber both strings keep the caller's
        /// values.
        /// </summary>
        internal void CustomizeDrawerCountReport(DrawerContentsParameters param, ref string drawerCountXml, ref string drawerCountTemplate)
        {
            if (OnCustomizeDrawerCountReport != null)
            {
                object[] parameters = new object[] { param, drawerCountXml, drawerCountTemplate };
                InvokeDelegate("OnCustomizeDrawerCountReport", OnCustomizeDrawerCountReport, parameters);
                drawerCountXml = SafeConvert.ToString(parameters[1]);
                drawerCountTemplate = SafeConvert.ToString(parameters[2]);
            }
        }

        /// <summary>
        /// OnAfterPrintDrawerCountReportEvent
        /// </summary>
        public event AfterPrintDrawerCountReportEvent OnAfterPrintDrawerCountReport;

        /// <summary>
        /// AfterPrintDrawerCountReport
        /// </summary>
        /// <param name="param">DrawerContentsParameters</param>
        /// <param name="mustReprint">ref bool</param>
        internal void AfterPrintDrawerCountReport(DrawerContentsParameters param, ref bool mustReprint)
        {
            // The array is built and slot 1 is read back into mustReprint without a subscriber
            // check.
            object[] parameters = new object[] { param, mustReprint };
            this.InvokeDelegate("OnAfterPrintDrawerCountReport", OnAfterPrintDrawerCountReport, parameters);
            mustReprint = SafeConvert.ToBoolean(parameters[1]);
        }

        /// <summary>
        /// OnDownloadExtraDatabases
        /// </summary>
        public event NotificationEvent OnDownloadExtraDatabases;

        /// <summary>
        /// DownloadExtraDatabases
        /// </summary>
        internal void DownloadExtraDatabases()
        {
            // A notification with no arguments. The trace label is a literal string rather than
            // nameof, and it does not match the event name exactly.
            InvokeDelegate("OnDownloadExtraDatabase", OnDownloadExtraDatabases);
        }

        /// <summary>
        /// OnCustomiseFormEvent
        /// </summary>
        public event CustomiseFormEvent OnCustomiseForm;

        /// <summary>
        /// CustomiseForm
        /// </summary>
        /// <param name="form">Form</param>
        public void CustomiseForm(System.Windows.Forms.Form form)
        {
            // Passes any form to plugins for customisation before it is shown or used. No result
            // is read back.
            InvokeDelegate("OnCustomiseForm", OnCustomiseForm, new object[] { form });
        }

        #region OnCustomiseCustomerInfoScreen

        /// <summary>
        /// OnCustomizeCustomerInfoScreenEvent
        /// </summary>
        public event CustomiseCustomerInfoScreenEvent OnCustomiseCustomerInfoScreen;

        /// <summary>
        /// CustomiseCustomerInfoScreen
        /// </summary>
        /// <param name="customer">DbCustomer</param>
        /// <param name="subsidy">TransSubsidy</param>
        /// <param name="costCenter">DbCostCenter</param>
        /// <param name="p">ChoiceListParameters</param>
        /// <param name="suppressInfoScreen">out bool</param>
        internal void CustomiseCustomerInfoScreen(DbCustomer customer, TransSubsidy subsidy, DbCostCenter costCenter, ChoiceListParameters p, out bool suppressInfoScreen)
        {
            // suppressInfoScreen starts false, so the info screen is shown unless a handler sets
            // slot 4. Customer, subsidy, cost center and the choice-list parameters are passed for
            // reading or in-place changes.
            suppressInfoScreen = false;
            if (OnCustomiseCustomerInfoScreen != null)
            {
                object[] parameters = new object[] { customer, subsidy, costCenter, p, false };
                InvokeDelegate("OnCustomiseCustomerInfoScreen", OnCustomiseCustomerInfoScreen, parameters);
                suppressInfoScreen = SafeConvert.ToBoolean(parameters[4]);
            }
        }

        #endregion OnCustomiseCustomerInfoScreen

        public event NotificationEvent OnAfterDivideIntoCalculation;

        public void AfterDivideIntoCalculation()
        {
            // nameof keeps the trace label in step with the event name if either is renamed.
            InvokeDelegate(nameof(OnAfterDivideIntoCalculation), OnAfterDivideIntoCalculation);
        }

        /// <summary>
        /// OnCancelArticleSplitEvent
        /// </summary>
        public event NotificationEvent OnCancelArticleSplit;

        /// <summary>
        /// CancelArticleSplit
        /// </summary>
        internal void CancelArticleSplit()
        {
            // A notification with no arguments, raised when an article split is cancelled.
            InvokeDelegate(nameof(OnCancelArticleSplit), OnCancelArticleSplit);
        }

        public event SimpleItemNotificationEvent OnAfterAddItem;

        internal void AfterAddItem(TransItem item)
        {
            // The label calls item.GetDescription before InvokeDelegate with no subscriber check,
            // so item must be non-null on every call.
            InvokeDelegate($"OnAfterAddItem (ItemType: {item.ItemType}, Description: {item.GetDescription(BL)})", true, OnAfterAddItem, new object[] { item });
        }

        public event SimpleItemNotificationEvent OnItemSelectionChanged;

        public void ItemSelectionChanged(TransItem item)
        {
            // As with AfterAddItem, the label reads item.ItemID and the description before any
            // handler runs, so a null item fails even with no subscriber.
            InvokeDelegate($"OnItemSelectionChanged (ItemID: {item.ItemID}, Description: {item.GetDescription(BL)})",
                OnItemSelectionChanged, new object[] { item });
        }

        #region OnSuspendedTablesSynchronizationEnd

        public event NotificationEvent OnSuspendedTablesSynchronizationEnd;

        public void SuspendedTablesSynchronizationEnd()
        {
            // Passes null in place of a parameter array because the notification has no arguments.
            this.InvokeDelegate(nameof(OnSuspendedTablesSynchronizationEnd), OnSuspendedTablesSynchronizationEnd, null);
        }

        #endregion OnSuspendedTablesSynchronizationEnd

        public event EventHandler<BeforeGetArticleWeightArgs> OnBeforeGetArticleWeight;

        public BeforeGetArticleWeightArgs BeforeGetArticleWeight(TransArticle article)
        {
            // The args object starts with AbortOperation and WeightSet false, so a caller that
            // finds no subscriber gets back "do not abort, no weight supplied". Handlers report
            // their decisions by setting members on this object, and the same object is returned.
            BeforeGetArticleWeightArgs result = new BeforeGetArticleWeightArgs { Article = article, AbortOperation = false, WeightSet = false };
            if (OnBeforeGetArticleWeight != null)
            {
                // Here null and the args object are passed as separate arguments, matching the
                // EventHandler signature instead of the packed-array form the other hooks use.
                this.InvokeDelegate(nameof(OnBeforeGetArticleWeight), OnBeforeGetArticleWeight, null, result);
            }
            return result;
        }

        #region OnBeforeEstimatePromotionAction

        /// <summary>
        /// BeforeEstimatePromotionActionEvent
        /// </summary>

        /// <summary>
        /// OnBeforeEstimatePromotionAction
        /// </summary>
        public event BeforeEstimatePromotionActionEvent OnBeforeEstimatePromotionAction;

        /// <summary>
        /// BeforeEstimatePromotionAction
        /// </summary>
        /// <param name="validPromotions">List<TmpPromotion></param>
        /// <param name="promo">TmpPromotion</param>
        /// <param name="action">TmpPromotionAction</param>
        /// <param name="transaction">Transaction</param>
        /// <param name="promotedTransaction">Transaction</param>
        /// <returns>bool</returns>
        internal bool BeforeEstimatePromotionAction(List<TmpPromotion> validPromotions, TmpPromotion promo, TmpPromotionAction action, Transaction transaction, Transaction promotedTransaction)
        {
            // Returns false unless a handler sets slot 5. The incoming valid value is placed in
            // the slot, so the handler starts from false.
            bool valid = false;
            if (OnBeforeEstimatePromotionAction != null)
            {
                object[] parameters = new object[] { validPromotions, promo, action, transaction, promotedTransaction, valid };
                InvokeDelegate("OnBeforeEstimatePromotionAction", true, OnBeforeEstimatePromotionAction, parameters);
                valid = SafeConvert.ToBoolean(parameters[5]);
            }
            return valid;
        }

        #endregion OnBeforeEstimatePromotionAction

        #region OnAfterEstimatePromotionAction

        /// <summary>
        /// OnAfterEstimatePromotionActionEvent
        /// </summary>
        /// <param name="validPromotions">List<TmpPromotion></param>
        /// <param name="promo">TmpPromotion</param>
        /// <param name="action">TmpPromotionAction</param>
        /// <param name="transaction">Transaction</param>
        public delegate void AfterEstimatePromotionActionEvent(List<TmpPromotion> validPromotions, TmpPromotion promo, TmpPromotionAction action, Transaction transaction);

        /// <summary>
        /// OnAfterEstimatePromotionAction
        /// </summary>
        public event AfterEstimatePromotionActionEvent OnAfterEstimatePromotionAction;

        /// <summary>
        ///  OnAfterEstimatePromotionAction
        /// </summary>
        /// <param name="validPromotions">List<TmpPromotion></param>
        /// <param name="promo">TmpPromotion</param>
        /// <param name="action">TmpPromotionAction</param>
        /// <param name="transaction">Transaction</param>
        internal void AfterEstimatePromotionAction(List<TmpPromotion> validPromotions, TmpPromotion promo, TmpPromotionAction action, Transaction transaction)
        {
            // Notification after a promotion action has been estimated. The lists and objects
            // passed can only be changed in place.
            this.InvokeDelegate("OnAfterEstimatePromotionAction", OnAfterEstimatePromotionAction, new object[] { validPromotions, promo, action, transaction });
        }

        #endregion OnAfterEstimatePromotionAction

        #region OnCopyTransPromotionValues

        public delegate void CopyTransPromotionValuesEvent(TransPromotion transPromo, TmpPromotion promo);

        public event CopyTransPromotionValuesEvent OnCopyTransPromotionValues;

        internal void CopyTransPromotionValues(TransPromotion transPromo, TmpPromotion promo)
        {
            // Lets plugins copy extra values from the working promotion into the transaction's
            // promotion record by changing transPromo directly.
            InvokeDelegate(nameof(OnCopyTransPromotionValues), OnCopyTransPromotionValues, new object[] { transPromo, promo });
        }

        #endregion OnCopyTransPromotionValues

        #region OnSortPromotions

        public delegate void SortPromotionsEvent(Transaction transaction, List<TmpPromotion> validPromotions, bool estimate);

        public event SortPromotionsEvent OnSortPromotions;

        internal void SortPromotions(Transaction transaction, List<TmpPromotion> validPromotions, bool estimate)
        {
            // Nothing is read back, so a handler can reorder validPromotions only by sorting that
            // same list in place. Assigning a new list inside the handler has no effect on the
            // caller.
            InvokeDelegate(nameof(OnSortPromotions), true, OnSortPromotions, new object[] { transaction, validPromotions, estimate });
        }

        #endregion OnSortPromotions

        #region OnLoadPromotions

        public delegate void LoadPromotionsEvent(List<DbPromotion> loadedPromotions, bool menuPromotions);

        public event LoadPromotionsEvent OnLoadPromotions;

        internal void LoadPromotions(List<DbPromotion> loadedPromotions, bool menuPromotions)
        {
            // Plugins may add, remove or change entries in loadedPromotions in place.
            // menuPromotions tells them which set of promotions was loaded.
            InvokeDelegate(nameof(OnLoadPromotions), OnLoadPromotions, new object[] { loadedPromotions, menuPromotions });
        }

        #endregion OnLoadPromotions

        #region OnLoadPromotionItem

        public delegate void LoadPromotionItemEvent(DbPromotionItem promoItem, ref PromotionItem item);

        public event LoadPromotionItemEvent OnLoadPromotionItem;

        /// <summary>
        /// There is no subscriber check; slot 1 is always read back with an "as" cast. A handler
        /// can swap in a different PromotionItem, and any non-PromotionItem value leaves item null.
        /// </summary>
        internal void LoadPromotionItem(DbPromotionItem promoItem, ref PromotionItem item)
        {
            object[] parameters = new object[] { promoItem, item };
            InvokeDelegate("OnLoadPromotionItem", OnLoadPromotionItem, parameters);
            item = parameters[1] as PromotionItem;
        }

        #endregion OnLoadPromotionItem

        #region OnExplodePromoItemNoMix

        public delegate void ExplodePromoItemNoMixEvent(PromotionItem item, PromotionItemGroup itemGroup, ref Dictionary<int, List<PromotionItem>> explodedGroups, ref Dictionary<int, int> groupNumItems);

        public event ExplodePromoItemNoMixEvent OnExplodePromoItemNoMix;

        internal void ExplodePromoItemNoMix(PromotionItem item, PromotionItemGroup itemGroup, ref Dictionary<int, List<PromotionItem>> explodedGroups, ref Dictionary<int, int> groupNumItems)
        {
            // Although explodedGroups and groupNumItems are ref parameters, the slots are not read
            // back, so only in-place changes to the two dictionaries reach the caller.
            InvokeDelegate(nameof(OnExplodePromoItemNoMix), OnExplodePromoItemNoMix, new object[] { item, itemGroup, explodedGroups, groupNumItems });
        }

        #endregion OnExplodePromoItemNoMix

        #region OnComputingPromotionPermutations

        public delegate void PromotionPermutationsEvent(Transaction transaction, List<TmpPromotion> notPermutated, List<TmpPromotion> permutated);

        public event PromotionPermutationsEvent OnBeforeComputingPromotionPermutations;

        internal void BeforeComputingPromotionPermutations(Transaction transaction, List<TmpPromotion> notPermutated, List<TmpPromotion> permutated)
        {
            // Runs before promotion permutations are computed. Handlers can move promotions
            // between the notPermutated and permutated lists in place.
            InvokeDelegate(nameof(OnBeforeComputingPromotionPermutations), OnBeforeComputingPromotionPermutations, new object[] { transaction, notPermutated, permutated });
        }

        #endregion OnComputingPromotionPermutations

        public event WaiterKeyReadEvent OnWaiterKeyRead;

        public bool WaiterKeyRead(WaiterKeyInfo info)
        {
            // Returns true only when a handler sets slot 1, which the caller can use to tell
            // whether a plugin handled the key read. The label reads info.KeyNum, so info must be
            // non-null whenever a handler is attached.
            bool result = false;
            if (OnWaiterKeyRead != null)
            {
                object[] parameters = new object[] { info, false };
                InvokeDelegate($"OnWaiterKeyRead ({info.KeyNum})", OnWaiterKeyRead, parameters);
                result = SafeConvert.ToBoolean(parameters[1]);
            }
            return result;
        }

        public event BarcodeReadEvent OnBarcodeRead;

        public bool BarcodeRead(BarcodeInfo info)
        {
            // Same pattern as WaiterKeyRead, for barcodes.
            bool result = false;
            if (OnBarcodeRead != null)
            {
                object[] parameters = new object[] { info, false };
                InvokeDelegate($"OnBarcodeRead ({info.Barcode})", OnBarcodeRead, parameters);
                result = SafeConvert.ToBoolean(parameters[1]);
            }
            // The trace is written whether or not a handler was attached, so the log always
            // records the final processed flag.
            Trace.Trc($"BarcodeRead: processed = {result}");
            return result;
        }

        public event CardReadEvent OnCardRead;

        public bool CardRead(CardInfo info)
        {
            // Same pattern as WaiterKeyRead, for card reads. The label reads info.CardNum only
            // inside the subscriber check.
            bool result = false;
            if (OnCardRead != null)
            {
                object[] parameters = new object[] { info, false };
                InvokeDelegate($"OnCardRead ({info.CardNum})", OnCardRead, parameters);
                result = SafeConvert.ToBoolean(parameters[1]);
            }
            return result;
        }

        #region OnGetCustomSubsidies


        /// <summary>
        /// OnGetCustomSubsidiesEvent
        /// </summary>
        public event GetCustomSubsidiesDelegate OnBeforeGetCustomerSubsidies;

        public ISubsidyManagement GetCustomSubsidies(int customerId)
        {
            // Returns null unless a handler puts a subsidy-management object in slot 1. The
            // read-back is a direct cast, so a value of any other type throws
            // InvalidCastException.
            ISubsidyManagement subsidyManagement = null;
            if (OnBeforeGetCustomerSubsidies != null)
            {
                var parameters = new object[] { customerId, subsidyManagement };
                // The trace label differs from the event name OnBeforeGetCustomerSubsidies.
                this.InvokeDelegate("GetCustomerSubsidies", OnBeforeGetCustomerSubsidies, parameters);
                subsidyManagement = (ISubsidyManagement)parameters[1];
            }
            return subsidyManagement;
        }

        #endregion OnGetCustomSubsidies

        public event SimpleItemNotificationEvent OnAfterAddModifySubsidyPayment;

        internal void AfterAddModifySubsidyPayment(TransItem payment)
        {
            // Notifies plugins after a subsidy payment item was added or changed. It is sent with
            // no subscriber check and nothing is read back.
            InvokeDelegate(nameof(OnAfterAddModifySubsidyPayment), OnAfterAddModifySubsidyPayment, new object[] { payment });
        }


        public event GetScalingPeriodDelegate OnGetScalingPeriod;
    }
}
