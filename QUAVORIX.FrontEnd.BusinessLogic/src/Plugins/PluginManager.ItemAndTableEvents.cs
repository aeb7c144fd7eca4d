/*
 * Exposes the hook events that plugins subscribe to around items, tables, transactions, reports,
 * drawer counts, credit cards and promotions. Most events are paired with a raising method that
 * the rest of the business logic calls at the matching point. That method passes a label string,
 * the event and its arguments to InvokeDelegate. Where handlers must answer, the method packs the
 * arguments into an object array, invokes, then reads chosen slots back with SafeConvert or a cast
 * into ref/out parameters or its return value. Without a subscriber these methods skip the array
 * and return a fixed default whose polarity differs from method to method.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Core.Debug;
using QUAVORIX.DbHelper;
using QUAVORIX.FrontEnd.BusinessLogic.Plugins.Events;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;
using QUAVORIX.FrontEnd.LocalDatabase;
using QUAVORIX.FrontEnd.Server;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.Promotion.Interop;
using QUAVORIX.Utilities;

namespace QUAVORIX.FrontEnd.BusinessLogic.Plugins
{
    public partial class PluginManager
    {
        #region User interface

        public event Action<int?, int?, object> OnAfterControlCreated;

        public void AfterControlCreated(int? layerNum, int? popupLayerID, object control)
        {
            InvokeDelegate(nameof(OnAfterControlCreated), true, OnAfterControlCreated, layerNum, popupLayerID, control);
        }

        #endregion

        #region ConfigurationManager
        public event Action OnBeforeLoadUIConfiguration;

        public void BeforeLoadUIConfiguration()
        {
            InvokeDelegate(nameof(OnBeforeLoadUIConfiguration), true, OnBeforeLoadUIConfiguration);
        }
        #endregion

        #region Events

        public event AfterKeyPressEvent OnAfterKeyPress;

        internal void AfterKeyPress(KeyData key)
        {
            InvokeDelegate(nameof(OnAfterKeyPress), OnAfterKeyPress, key);
        }

        public event ChangeButtonStatusEvent OnChangeButtonStatus;

        /// <summary>
        /// The two ref flags go into slots 1 and 2, handlers may overwrite those slots, and the
        /// slots are copied back. With no subscriber both flags keep the caller's values. Example:
        /// isEnabled true goes in, a handler stores false in slot 1, and the caller ends with
        /// isEnabled false.
        /// </summary>
        public void ChangeButtonStatus(object button, ref bool isEnabled, ref bool isDrawnInvalid)
        {
            if (OnChangeButtonStatus != null)
            {
                object[] outArgs = { button, isEnabled, isDrawnInvalid };

                InvokeDelegate(nameof(OnChangeButtonStatus), true, OnChangeButtonStatus, outArgs);

                isEnabled = SafeConvert.ToBoolean(outArgs[1]);
                isDrawnInvalid = SafeConvert.ToBoolean(outArgs[2]);
            }
        }

        public event NotificationEvent OnShutdown;

        internal void Shutdown()
        {
            InvokeDelegate(nameof(OnShutdown), OnShutdown);
        }

        public event BeforeChangeDeleteOperatorIDEvent OnBeforeChangeDeleteOperatorID;

        /// <summary>
        /// Returns true to let the change go ahead and false when a handler stores true in the
        /// cancel slot (index 3).
        /// </summary>
        internal bool BeforeChangeDeleteOperatorID(TransItem item, int currentValue, int newValue)
        {
            bool cancelAction = false;

            // An unchanged value returns true at once without raising the event, so handlers only
            // see real changes: 5 to 7 is raised, 5 to 5 is not.
            if (currentValue == newValue)
                return !cancelAction;

            if (OnBeforeChangeDeleteOperatorID != null)
            {
                object[] outArgs = { item, currentValue, newValue, cancelAction };

                InvokeDelegate(nameof(OnBeforeChangeDeleteOperatorID), OnBeforeChangeDeleteOperatorID, outArgs);

                cancelAction = SafeConvert.ToBoolean(outArgs[3]);
            }

            return !cancelAction;
        }

        public event BeforeChangeArticleCausalEvent OnBeforeChangeArticleCausal;

        /// <summary>
        /// Slot 2 starts false and the method returns its negation. No subscriber, or a handler
        /// that leaves the slot alone, gives true; a handler writing true gives false.
        /// </summary>
        internal bool BeforeChangeArticleCausal(TransArticle article, ArticleCausalData causal)
        {
            bool result = false;

            if (OnBeforeChangeArticleCausal != null)
            {
                object[] outArgs = { article, causal, result };

                InvokeDelegate(nameof(OnBeforeChangeArticleCausal), OnBeforeChangeArticleCausal, outArgs);

                result = SafeConvert.ToBoolean(outArgs[2]);
            }
            return !result;
        }

        public event AfterAssignKeyplaceholderArticleEvent OnAfterAssignKeyplaceholderArticle;

        /// <summary>
        /// Notification only: the one-slot array is built but nothing is read back. The label here
        /// is a literal string rather than nameof of the event.
        /// </summary>
        internal void AfterAssignKeyplaceholderArticle(DbKeyBase key)
        {
            if (OnAfterAssignKeyplaceholderArticle != null)
            {
                object[] outArgs = { key };

                InvokeDelegate("AfterAssignKeyplaceholderArticle", OnAfterAssignKeyplaceholderArticle, outArgs);
            }
        }

        public event BeforeDeleteModifyTransactionEvent OnBeforeDeleteModifyTransaction;

        /// <summary>
        /// Returns true unless a handler sets slot 3. The delete type is also written into the
        /// label, so each type produces a distinct label.
        /// </summary>
        internal bool BeforeDeleteModifyTransaction(Transaction transaction, TransactionResumeData.DeleteTypes deleteType, bool interactive)
        {
            bool cancelAction = false;

            if (OnBeforeDeleteModifyTransaction != null)
            {
                object[] outArgs = { transaction, deleteType, interactive, cancelAction };
                InvokeDelegate($"OnBeforeDeleteModifyTransaction (deleteType {deleteType})", OnBeforeDeleteModifyTransaction, outArgs);

                cancelAction = SafeConvert.ToBoolean(outArgs[3]);
            }

            return !cancelAction;
        }

        public event BeforeDeleteModifyTransactionEvent OnAllowingDeleteSplit;

        /// <summary>
        /// Same contract and delegate type as BeforeDeleteModifyTransaction. transaction is only
        /// dereferenced when a subscriber exists, because both the copy and the SplitNum label are
        /// built inside the check.
        /// </summary>
        internal bool IsAllowedToDeleteSplit(Transaction transaction, TransactionResumeData.DeleteTypes deleteType, bool interactive)
        {
            bool cancelAction = false;

            if (OnAllowingDeleteSplit != null)
            {
                // Handlers receive the object returned by transaction.GetACopy(BL, true, false),
                // not the transaction the caller passed in.
                object[] outArgs = { transaction.GetACopy(BL, true, false), deleteType, interactive, cancelAction };
                InvokeDelegate($"OnAllowingDeleteSplit (deleteType {deleteType}, split-num {transaction.SplitNum})", OnAllowingDeleteSplit, outArgs);

                cancelAction = SafeConvert.ToBoolean(outArgs[3]);
            }

            return !cancelAction;
        }

        public event BeforeDeleteItemEvent OnBeforeDeleteItem;

        /// <summary>
        /// Returns true unless a handler sets the cancel flag in slot 1.
        /// </summary>
        internal bool BeforeDeleteItem(TransItem item)
        {
            bool cancelAction = false;

            if (OnBeforeDeleteItem != null)
            {
                object[] outArgs = { item, cancelAction };
                // The label calls item.GetDescription(BL), so that description is computed on each
                // raise that has a subscriber.
                InvokeDelegate($"OnBeforeDeleteItem (ItemID: {item.ItemID}, Description: {item.GetDescription(BL)})", OnBeforeDeleteItem, outArgs);

                cancelAction = SafeConvert.ToBoolean(outArgs[1]);
            }

            return !cancelAction;
        }

        /// <summary>
        /// Returns the negation of slot 2. With no subscriber the result is true.
        /// </summary>
        internal bool BeforeDeleteSupplement(TransArticle parent, TransArticle child)
        {
            bool result = false;

            if (OnBeforeDeleteSupplement != null)
            {
                object[] outArgs = { parent, child, result };

                InvokeDelegate(nameof(OnBeforeDeleteSupplement), OnBeforeDeleteSupplement, outArgs);

                // Unlike the sibling methods, this reads the slot with an unboxing cast instead of
                // SafeConvert. Slot 2 must therefore still hold a boxed bool after the handlers
                // run; null or any other type throws here.
                result = (bool)outArgs[2];
            }
            return !result;
        }

        public event BeforeAddDeleteSupplementEvent OnBeforeDeleteSupplement;

        public event BeforeReprintTransaction OnBeforeReprintTransaction;

        /// <summary>
        /// Slot 2 is seeded with a literal false and the method returns its negation. No subscriber
        /// gives true.
        /// </summary>
        internal bool BeforeReprintTransaction(Transaction transaction, BLogic.ReprintTransDocType docType)
        {
            bool cancelAction = false;

            if (OnBeforeReprintTransaction != null)
            {
                object[] outArgs = { transaction, docType, false };

                InvokeDelegate(nameof(OnBeforeReprintTransaction), OnBeforeReprintTransaction, outArgs);

                cancelAction = SafeConvert.ToBoolean(outArgs[2]);
            }

            return !cancelAction;
        }

        public event SimpleItemNotificationEvent OnAfterDeleteItem;

        internal void AfterDeleteItem(TransItem item)
        {
            // The label is built before InvokeDelegate runs, whether or not anyone is subscribed.
            // item must therefore be non-null, and GetDescription runs on every call.
            InvokeDelegate($"OnAfterDeleteItem (ItemID: {item.ItemID}, Description: {item.GetDescription(BL)})", OnAfterDeleteItem, item);
        }

        /// <summary>
        /// Notification only: parent and child are passed in a two-slot array and nothing is read
        /// back.
        /// </summary>
        internal void AfterAddSupplement(TransArticle parent, TransArticle child)
        {
            if (OnAfterAddSupplement != null)
            {
                object[] outArgs = { parent, child };

                InvokeDelegate(nameof(OnAfterAddSupplement), OnAfterAddSupplement, outArgs);
            }
        }
        public event AfterAddDeleteSupplementDelegate OnAfterAddSupplement;

        /// <summary>
        /// The removal counterpart of AfterAddSupplement, using the same two-slot array and reading
        /// nothing back.
        /// </summary>
        internal void AfterDeleteSupplement(TransArticle parent, TransArticle child)
        {
            if (OnAfterDeleteSupplement != null)
            {
                object[] outArgs = { parent, child };

                InvokeDelegate(nameof(OnAfterDeleteSupplement), OnAfterDeleteSupplement, outArgs);
            }
        }

        public event AfterAddDeleteSupplementDelegate OnAfterDeleteSupplement;

        public event SimpleItemNotificationEvent OnAfterChangeItemSign;

        internal void AfterChangeItemSign(TransItem item)
        {
            InvokeDelegate(nameof(OnAfterChangeItemSign), OnAfterChangeItemSign, item);
        }

        public event WriteCardEvent OnWriteCard;

        /// <summary>
        /// The flag is returned as is rather than negated. The result is false when nobody
        /// subscribes or no handler sets slot 1, and true only when a handler stores true. Being
        /// protected internal virtual, a subclass can replace the whole raise.
        /// </summary>
        protected internal virtual bool WriteCard(TransCustomer customer)
        {
            bool result = false;
            if (OnWriteCard != null)
            {
                object[] outArgs = { customer, result };

                InvokeDelegate($"OnWriteCard (customer: {customer.GetDescription(BL)})", OnWriteCard, outArgs);

                result = SafeConvert.ToBoolean(outArgs[1]);
            }
            return result;
        }

        public event CheckArticlesComparableEvent OnCheckArticlesComparable;

        /// <summary>
        /// Defaults to true, so without a subscriber the two articles count as comparable; a
        /// handler vetoes by writing false to slot 4. When subscribed, the label reads Data.Code of
        /// both articles, so both need Data.
        /// </summary>
        internal bool CheckArticlesComparable(TransArticle art1, TransArticle art2, bool screenJoin, bool productionCenterJoin)
        {
            bool result = true;

            if (OnCheckArticlesComparable != null)
            {
                object[] outArgs = { art1, art2, screenJoin, productionCenterJoin, result };

                InvokeDelegate($"OnCheckArticlesComparable (article cod. 1: {art1.Data.Code}, article cod. 2: {art2.Data.Code}, screen: {screenJoin}, prod.center: {productionCenterJoin})", OnCheckArticlesComparable, outArgs);

                result = SafeConvert.ToBoolean(outArgs[4]);
            }
            return result;
        }

        public event ResyncCountersOnlineEvent OnResyncCountersOnline;

        /// <summary>
        /// Handlers may replace the counters object in slot 0, and the result is written back
        /// through the ref. The as-cast stores null if the slot ends up null or holds another type.
        /// Without a subscriber countersData is left untouched.
        /// </summary>
        internal void ResyncCountersOnline(ref LocalCountersData countersData)
        {
            if (OnResyncCountersOnline != null)
            {
                object[] outArgs = { countersData };

                InvokeDelegate(nameof(OnResyncCountersOnline), OnResyncCountersOnline, outArgs);

                countersData = outArgs[0] as LocalCountersData;
            }
        }

        public event ResyncCountersOfflineEvent OnResyncCountersOffline;

        /// <summary>
        /// Same replace-through-slot-0 scheme as ResyncCountersOnline, but for a LocalCounters
        /// instance.
        /// </summary>
        internal void ResyncCountersOffline(ref LocalCounters counters)
        {
            if (OnResyncCountersOffline != null)
            {
                object[] outArgs = { counters };

                InvokeDelegate(nameof(OnResyncCountersOffline), OnResyncCountersOffline, outArgs);

                counters = outArgs[0] as LocalCounters;
            }
        }

        public event GetLocalCounterNumberEvent OnGetLocalCounterNumber;

        /// <summary>
        /// Returns true only when a handler changed the number, and writes slot 1 back into
        /// currentValue whenever there is a subscriber. Example: 42 goes in and a handler writes
        /// 43, so currentValue becomes 43 and the result is true; if the handler leaves 42, the
        /// result is false.
        /// </summary>
        internal bool GetLocalCounterNumber(System.Xml.XmlNode elementNode, ref int currentValue)
        {
            var result = false;

            if (OnGetLocalCounterNumber != null)
            {
                // The original value is kept because currentValue is overwritten from slot 1
                // before the comparison.
                var originalValue = currentValue;
                object[] outArgs = { elementNode, currentValue };

                InvokeDelegate($"GetLocalCounterNumber (Node name: {elementNode.Name}, original number {currentValue})", OnGetLocalCounterNumber, outArgs);

                currentValue = SafeConvert.ToInt32(outArgs[1]);

                if (currentValue != originalValue)
                    result = true;
            }
            return result;
        }
        [Obsolete("Obsolete, use the OnOverrideListBoxItem event instead")]
        public event OverrideListBoxParametersEvent OnOverrideListBoxParameters;

        /// <summary>
        /// Six ref values make a round trip through slots 1 to 6, with the TransItem in slot 0.
        /// Without a subscriber none of them change.
        /// </summary>
        public void OverrideListBoxParameters(TransItem transItem, ref bool drawItem, ref string description, ref string amount, ref Font font, ref Color foreColor, ref bool selectable)
        {
            if (OnOverrideListBoxParameters != null)
            {
                object[] outArgs = { transItem, drawItem, description, amount, font, foreColor, selectable };

                InvokeDelegate(nameof(OnOverrideListBoxParameters), true, OnOverrideListBoxParameters, outArgs);

                drawItem = SafeConvert.ToBoolean(outArgs[1]);
                description = SafeConvert.ToString(outArgs[2]);
                amount = SafeConvert.ToString(outArgs[3]);
                // font uses an as-cast, so a non-Font slot yields null. foreColor uses an unboxing
                // cast, so slot 5 must still hold a Color.
                font = outArgs[4] as Font;
                foreColor = (Color)outArgs[5];
                selectable = SafeConvert.ToBoolean(outArgs[6]);
            }
        }

        public event OverrideListBoxItemEvent OnOverrideListBoxItem;

        /// <summary>
        /// Only drawItem (slot 3) is read back. The List is a reference type, so handlers that add,
        /// remove or reorder entries act on the caller's own list instance.
        /// </summary>
        public void OverrideListBoxItem(List<PosListBoxItem> listItems, TransItem transItem, PosListBoxItem listItem, ref bool drawItem)
        {
            if (OnOverrideListBoxItem != null)
            {
                object[] outArgs = { listItems, transItem, listItem, drawItem };

                InvokeDelegate(nameof(OnOverrideListBoxItem), true, OnOverrideListBoxItem, outArgs);

                drawItem = SafeConvert.ToBoolean(outArgs[3]);
            }
        }

        public event BeforeFillReportDataSetEvent OnBeforeFillReportDataSet;

        internal void BeforeFillReportDataSet(ReportInputParameters reportParameters, bool training)
        {
            InvokeDelegate(nameof(OnBeforeFillReportDataSet), OnBeforeFillReportDataSet, reportParameters, training);
        }

        public event BeforeInitializeDrawerContentAmountEvent OnBeforeInitializeDrawerContentAmount;

        internal void BeforeInitializeDrawerContentAmount(ReportInputParameters reportParameters)
        {
            InvokeDelegate(nameof(OnBeforeInitializeDrawerContentAmount), OnBeforeInitializeDrawerContentAmount, reportParameters);
        }

        public event UpdateDrawerCountReportEvent OnUpdateDrawerCountReport;

        /// <summary>
        /// The values go to InvokeDelegate as separate arguments rather than through an array, so
        /// nothing is read back. Only changes that handlers make inside passed objects such as the
        /// DataSet are visible to the caller.
        /// </summary>
        internal void UpdateDrawerCountReport(DataSet dataset, DateTime fromDate, DateTime toDate, int tillID, int operatorID, bool useLocalDB)
        {
            InvokeDelegate(nameof(OnUpdateDrawerCountReport), OnUpdateDrawerCountReport, dataset, fromDate, toDate, tillID, operatorID, useLocalDB);
        }

        public event UpdateReportDatasetEvent OnUpdateReportDataset;

        internal void UpdateReportDataset(DataSet dataset, ReportInputParameters reportParameters, GenericDbCommand cmd)
        {
            // reportParameters is dereferenced for the label on every call, so it must be non-null
            // even when nobody is subscribed.
            InvokeDelegate($"OnUpdateReportDataset (useLocalDB={reportParameters.UseLocalDB}, Purpose = {reportParameters.Purpose})", OnUpdateReportDataset, dataset, reportParameters, cmd);
        }

        public event SerializeReportTablesEvent OnSerializeReportTables;

        internal void SerializeReportTables(XmlStringWriter writer, DataSet dataset, ReportInputParameters reportParameters)
        {
            InvokeDelegate(nameof(OnSerializeReportTables), OnSerializeReportTables, writer, dataset, reportParameters);
        }

        public event ExecFunctionFoundEvent OnExecFunctionFound;

        /// <summary>
        /// Slot 1 is a skip flag and the method returns its negation, so true means the function
        /// should run. The label indexes the FUNCTION_CODE column, so the row must have that column
        /// or the DataRow indexer throws.
        /// </summary>
        internal bool ExecFunctionFound(DataRow execFunctionRow)
        {
            bool result = false;

            if (OnExecFunctionFound != null)
            {
                object[] outArgs = { execFunctionRow, false };

                InvokeDelegate($"OnExecFunctionFound (Function code: {execFunctionRow["FUNCTION_CODE"]})", OnExecFunctionFound, outArgs);

                result = SafeConvert.ToBoolean(outArgs[1]);

                // The chosen skip value is traced after each raise that has a subscriber.
                Trace.Trc("PLUGIN: OnExecFunctionFound. Skip execution set to {0}", result.ToString());
            }

            return !result;
        }

        public event ConfirmationEvent OnRefreshConfiguration;

        /// <summary>
        /// Uses a one-slot array for the handler's answer and returns false when nobody subscribes.
        /// </summary>
        public bool RefreshConfiguration()
        {
            bool result = false;
            if (OnRefreshConfiguration != null)
            {
                object[] outArgs = { result };
                InvokeDelegate(nameof(OnRefreshConfiguration), OnRefreshConfiguration, outArgs);
                result = SafeConvert.ToBoolean(outArgs[0]);
            }
            return result;
        }

        public event ConfirmationEvent OnSuspendedTablesChanged;

        /// <summary>
        /// Same one-slot scheme as RefreshConfiguration; without a subscriber the result is false.
        /// </summary>
        public bool SuspendedTablesChanged()
        {
            bool result = false;

            if (OnSuspendedTablesChanged != null)
            {
                object[] outArgs = { result };
                InvokeDelegate(nameof(OnSuspendedTablesChanged), OnSuspendedTablesChanged, outArgs);
                result = SafeConvert.ToBoolean(outArgs[0]);
            }

            return result;
        }

        public event ExtendedNotificationEvent OnDownloadBarVisible;

        public void DownloadBarVisibleChange(bool visible)
        {
            InvokeDelegate(nameof(OnDownloadBarVisible), OnDownloadBarVisible, visible);
        }

        public event NotificationEvent OnAfterInitTransaction;

        public virtual void AfterInitTransaction()
        {
            InvokeDelegate(nameof(OnAfterInitTransaction), OnAfterInitTransaction);
        }

        public event NotificationEvent OnAfterPluginsInitialized;

        public void AfterPluginsInitialized()
        {
            InvokeDelegate(nameof(AfterPluginsInitialized), OnAfterPluginsInitialized);
        }

        public event AfterAddManualPromotionEvent OnAfterAddManualPromotion;

        internal void AfterAddManualPromotion(TransManualPromotion transPromotion)
        {
            InvokeDelegate(nameof(OnAfterAddManualPromotion), OnAfterAddManualPromotion, transPromotion);
        }

        public event BeforeShiftOpeningEvent OnBeforeShiftOpening;

        /// <summary>
        /// Returns the negation of slot 2, so the opening proceeds unless a handler stores true.
        /// </summary>
        internal bool BeforeShiftOpening(DbShift shift, bool externalRequest)
        {
            bool result = false;

            if (OnBeforeShiftOpening != null)
            {
                object[] outArgs = { shift, externalRequest, result };

                InvokeDelegate(nameof(OnBeforeShiftOpening), OnBeforeShiftOpening, outArgs);

                result = SafeConvert.ToBoolean(outArgs[2]);
            }
            return !result;
        }

        public event BeforeOperatorLoginEvent OnBeforeOperatorLogin;

        /// <summary>
        /// Seeded true and returned as is, so the login goes ahead unless a handler writes false to
        /// slot 1. With no subscriber the outcome matches the negated hooks above, but the slot's
        /// meaning is reversed.
        /// </summary>
        internal bool BeforeOperatorLogin(DbOperator op)
        {
            bool result = true;

            if (OnBeforeOperatorLogin != null)
            {
                object[] outArgs = { op, result };

                InvokeDelegate(nameof(OnBeforeOperatorLogin), OnBeforeOperatorLogin, outArgs);

                result = SafeConvert.ToBoolean(outArgs[1]);
            }
            return result;
        }

        public event BeforeChangePricelevel OnBeforePricelevelChange;

        /// <summary>
        /// Slot 2 is returned without negation, so no subscriber gives false. This is the opposite
        /// polarity to negated hooks such as BeforeChangeArticleCausal.
        /// </summary>
        internal bool BeforePricelevelChange(Transaction transaction, DbPricelevel newPricelevel)
        {
            bool result = false;

            if (OnBeforePricelevelChange != null)
            {
                object[] outArgs = { transaction, newPricelevel, result };
                InvokeDelegate(nameof(BeforePricelevelChange), OnBeforePricelevelChange, outArgs);

                result = SafeConvert.ToBoolean(outArgs[2]);
            }
            return result;
        }

        public event BeforeChangePricelevelOnItem OnBeforePricelevelChangeOnItem;

        /// <summary>
        /// Same non-negated slot-2 scheme as BeforePricelevelChange, applied to a single item.
        /// </summary>
        internal bool BeforePricelevelChangeOnItem(TransItem transItem, DbPricelevel newPricelevel)
        {
            bool result = false;

            if (OnBeforePricelevelChangeOnItem != null)
            {
                object[] outArgs = { transItem, newPricelevel, result };
                InvokeDelegate(nameof(BeforePricelevelChangeOnItem), OnBeforePricelevelChangeOnItem, outArgs);

                result = SafeConvert.ToBoolean(outArgs[2]);
            }
            return result;
        }

        public event BeforeChangeArticlePrice OnBeforeChangeArticlePrice;

        /// <summary>
        /// Returns slot 2 as is, with false when nobody subscribes; prices is passed as an array
        /// that handlers see by reference.
        /// </summary>
        internal bool BeforeChangeArticlePrice(DbArticle article, DbPrice[] prices)
        {
            bool result = false;

            if (OnBeforeChangeArticlePrice != null)
            {
                object[] outArgs = { article, prices, result };
                InvokeDelegate(nameof(BeforeChangeArticlePrice), OnBeforeChangeArticlePrice, outArgs);

                result = SafeConvert.ToBoolean(outArgs[2]);
            }
            return result;
        }

        public event TransactionOperationEvent OnBeforeSuspendTable;

        /// <summary>
        /// Returns the handler flag in slot 1 without negation; false when unsubscribed.
        /// </summary>
        internal bool BeforeSuspendTable(Transaction trans)
        {
            bool result = false;

            if (OnBeforeSuspendTable != null)
            {
                object[] outArgs = { trans, false };

                InvokeDelegate(nameof(OnBeforeSuspendTable), OnBeforeSuspendTable, outArgs);

                result = SafeConvert.ToBoolean(outArgs[1]);
            }
            return result;
        }

        public event TransactionOperationEvent OnBeforeSuspendCustomer;

        /// <summary>
        /// Same non-negated slot-1 scheme as BeforeSuspendTable.
        /// </summary>
        internal bool BeforeSuspendCustomer(Transaction trans)
        {
            bool result = false;

            if (OnBeforeSuspendCustomer != null)
            {
                object[] outArgs = { trans, false };

                InvokeDelegate(nameof(OnBeforeSuspendCustomer), OnBeforeSuspendCustomer, outArgs);

                result = SafeConvert.ToBoolean(outArgs[1]);
            }
            return result;
        }

        public event ModifiableTransactionNotificationEvent OnAfterRetrieveTable;

        /// <summary>
        /// A handler may swap the transaction in slot 0, and it is written back through the ref.
        /// The as-cast leaves trans null if the slot no longer holds a Transaction.
        /// </summary>
        internal void AfterRetrieveTable(ref Transaction trans)
        {
            if (OnAfterRetrieveTable != null)
            {
                object[] outArgs = { trans };

                InvokeDelegate(nameof(OnAfterRetrieveTable), OnAfterRetrieveTable, outArgs);

                trans = outArgs[0] as Transaction;
            }
        }

        public event SuspendTransactionEvent OnAfterSuspendTable;

        internal void AfterSuspendTable(Transaction trans, bool notification)
        {
            InvokeDelegate(nameof(OnAfterSuspendTable), true, OnAfterSuspendTable, trans, notification);
        }

        public event SimpleTransactionNotificationEvent OnAfterResumeTransaction;

        /// <summary>
        /// Same slot-0 replacement scheme as AfterRetrieveTable, for resumed transactions.
        /// </summary>
        internal void AfterResumeTransaction(ref Transaction trans)
        {
            if (OnAfterResumeTransaction != null)
            {
                object[] outArgs = { trans };

                InvokeDelegate(nameof(OnAfterResumeTransaction), OnAfterResumeTransaction, outArgs);

                trans = outArgs[0] as Transaction;
            }
        }
        
        public event DeltaDbUpdateEvent OnAfterDeltaDbUpdate;

        [Obsolete("Use AfterDeltaDbUpdate with IEnumerable<DeltaDbTableUpdated> parameter")]
        internal void AfterDeltaDbUpdate(List<string> changedTables)
        {
            // The list is passed directly, so handlers work on the caller's own List<string>.
            InvokeDelegate(nameof(OnAfterDeltaDbUpdate), OnAfterDeltaDbUpdate, changedTables);
        }
        
        public event EventHandler<AfterDeltaDbDetailedUpdateArgs> OnAfterDeltaDbDetailedUpdateEvent;

        /// <summary>
        /// Throws on a null list before anything else happens. It wraps the list in one args
        /// object, raises the event and returns that same instance. Whatever handlers set on it is
        /// therefore visible to the caller, and without a subscriber the caller still gets args
        /// wrapping its list.
        /// </summary>
        internal AfterDeltaDbDetailedUpdateArgs AfterDeltaDbUpdate(List<Managers.DatabaseManager.Dtos.DeltaDbTableChanged> changedTables)
        {
            if (changedTables == null)
                throw new ArgumentNullException(nameof(changedTables));
            
            var args = new AfterDeltaDbDetailedUpdateArgs { ChangedTableDetails = changedTables };

            if (OnAfterDeltaDbDetailedUpdateEvent != null)
            {
                // The sender is passed as null, so handlers get their data only from args.
                InvokeDelegate(nameof(OnAfterDeltaDbDetailedUpdateEvent), OnAfterDeltaDbDetailedUpdateEvent, null, args);
            }
            return args;
        }

        public event SuspendTableEvent OnAfterClearSuspendTable;

        internal void AfterClearSuspendTable(DbSuspendedTable table, bool notification)
        {
            InvokeDelegate(nameof(OnAfterClearSuspendTable), OnAfterClearSuspendTable, table, notification);
        }

        public event TransactionOperationEvent OnBeforeTipOnCreditCard;

        /// <summary>
        /// Returns the handler flag in slot 1 without negation; false when unsubscribed.
        /// </summary>
        internal bool BeforeTipOnCreditCard(Transaction trans)
        {
            bool result = false;

            if (OnBeforeTipOnCreditCard != null)
            {
                object[] outArgs = { trans, false };

                InvokeDelegate(nameof(OnBeforeTipOnCreditCard), OnBeforeTipOnCreditCard, outArgs);

                result = SafeConvert.ToBoolean(outArgs[1]);
            }

            return result;
        }

        public event BeforeChoosingCreditCardEvent OnBeforeChoosingCreditCard;

        /// <summary>
        /// Returns true only when a handler sets slot 3. Only then is terminalIndex taken from slot
        /// 2. Example: a handler writes 2 and true, so the method returns true with terminalIndex
        /// 2. If it writes 2 but leaves slot 3 false, the result is false and terminalIndex stays
        /// -1.
        /// </summary>
        internal bool BeforeChoosingCreditCard(Transaction transaction, IEnumerable<string> terminals, out int terminalIndex)
        {
            bool result = false;

            // An out parameter must be assigned on every path, so -1 is set before the subscriber
            // check; it is also the value seeded into slot 2.
            terminalIndex = -1;

            if (OnBeforeChoosingCreditCard != null)
            {
                object[] outArgs = { transaction, terminals, -1, false };

                InvokeDelegate(nameof(OnBeforeChoosingCreditCard), OnBeforeChoosingCreditCard, outArgs);

                result = SafeConvert.ToBoolean(outArgs[3]);
                if (result)
                {
                    terminalIndex = SafeConvert.ToInt32(outArgs[2]);
                }
            }
            return result;
        }

        public event BeforeCreditCardOperationWithPaymentEvent OnBeforeCreditCardOperationWithPayment;

        public void BeforeCreditCardOperationWithPayment(CreditCardAuthorization authorizationData, bool isVoid, TransPayment payment)
        {
            InvokeDelegate(nameof(OnBeforeCreditCardOperationWithPayment), OnBeforeCreditCardOperationWithPayment, authorizationData, isVoid, payment);
        }

        public event AfterCreditCardOperationWithPaymentEvent OnAfterCreditCardOperationWithPayment;

        public void AfterCreditCardOperationWithPayment(CreditCardAuthorization authorizationData, CreditCardAuthorization.AuthorizationResult authorizationResult, bool isVoid, TransPayment payment)
        {
            InvokeDelegate(nameof(OnAfterCreditCardOperationWithPayment), OnAfterCreditCardOperationWithPayment, authorizationData, authorizationResult, isVoid, payment);
        }

        [Obsolete("Use OnAfterCreditCardOperationWithPayment instead")]
        public event AfterCreditCardOperationEvent OnAfterCreditCardOperation;

        /// <summary>
        /// This obsolete raiser fires only OnAfterCreditCardOperation and never the WithPayment
        /// event, so each subscriber is reached only through its own raiser.
        /// </summary>
        [Obsolete("Use AfterCreditCardOperationWithPayment instead")]
        public void AfterCreditCardOperation(CreditCardAuthorization authorizationData, CreditCardAuthorization.AuthorizationResult authorizationResult, bool isVoid)
        {
            InvokeDelegate(nameof(OnAfterCreditCardOperation), OnAfterCreditCardOperation, authorizationData, authorizationResult, isVoid);
        }

        public event BeforeWriteDrawerCountEvent OnBeforeWriteDrawerCount;

        /// <summary>
        /// The two ref flags travel through slots 4 and 5 and are copied back. Without a subscriber
        /// cancelWrite and showAgain keep the caller's values.
        /// </summary>
        public void BeforeWriteDrawerCount(BLogic.DrawerCountType countType, DbShift shift, DbOperator userCredentials, System.Xml.XmlDocument doc, ref bool cancelWrite, ref bool showAgain)
        {
            if (OnBeforeWriteDrawerCount != null)
            {
                object[] outArgs = { countType, shift, userCredentials, doc, cancelWrite, showAgain };

                InvokeDelegate(nameof(OnBeforeWriteDrawerCount), OnBeforeWriteDrawerCount, outArgs);

                cancelWrite = SafeConvert.ToBoolean(outArgs[4]);
                showAgain = SafeConvert.ToBoolean(outArgs[5]);
            }
        }

        public event BeforeSaveDrawerCount OnBeforeSaveDrawerCount;

        /// <summary>
        /// Returns slot 4 as is, with false by default. The save argument in slot 3 is passed to
        /// handlers but not read back.
        /// </summary>
        internal bool BeforeSaveDrawerCount(BLogic.DrawerCountType countType, DbShift shift, DbOperator userCredentials, bool save)
        {
            bool result = false;
            if (OnBeforeSaveDrawerCount != null)
            {
                object[] outArgs = { countType, shift, userCredentials, save, result };

                InvokeDelegate(nameof(OnBeforeSaveDrawerCount), OnBeforeSaveDrawerCount, outArgs);

                result = SafeConvert.ToBoolean(outArgs[4]);
            }
            return result;
        }

        public event BeforeChangeTransItemQuantityEvent OnBeforeChangeTransItemQuantity;

        /// <summary>
        /// Returns slot 2 without negation, so no subscriber gives false.
        /// </summary>
        internal bool BeforeChangeTransItemQuantity(TransItem item, decimal newQuantity)
        {
            bool result = false;

            if (OnBeforeChangeTransItemQuantity != null)
            {
                object[] outArgs = { item, newQuantity, false };

                InvokeDelegate(nameof(OnBeforeChangeTransItemQuantity), true, OnBeforeChangeTransItemQuantity, outArgs);

                result = SafeConvert.ToBoolean(outArgs[2]);
            }

            return result;
        }

        public event BeforeCheckPermissionEvent OnBeforeCheckPermission;

        /// <summary>
        /// Returns slot 1 without negation; false when nobody subscribes.
        /// </summary>
        internal bool BeforeCheckPermission(KeyData key)
        {
            bool result = false;

            if (OnBeforeCheckPermission != null)
            {
                object[] outArgs = { key, false };

                InvokeDelegate(nameof(OnBeforeCheckPermission), OnBeforeCheckPermission, outArgs);

                result = SafeConvert.ToBoolean(outArgs[1]);
            }

            return result;
        }

        public event PromoCheckWhoAndWhenEvent OnPromoCheckWhoAndWhen;

        /// <summary>
        /// Nothing is returned. validPromotions is a List, so any filtering that handlers do
        /// happens on the caller's instance.
        /// </summary>
        internal void PromoCheckWhoAndWhen(Transaction transaction, bool singleItemOnly, bool suggestedSale, List<TmpPromotion> validPromotions)
        {
            InvokeDelegate(nameof(OnPromoCheckWhoAndWhen), OnPromoCheckWhoAndWhen, transaction, singleItemOnly, suggestedSale, validPromotions);
        }

        public event PromoCheckSimpleActionEvent OnPromoCheckSimpleAction;

        /// <summary>
        /// Without a subscriber the answer comes from SimpleActionContainsArticleOrMenu, using the
        /// item complex filters from BL.DB. With a subscriber the handler's slot 2 replaces that
        /// check entirely, and the answer is false if no handler sets it.
        /// </summary>
        internal bool PromoCheckSimpleAction(DbPromotionSimpleAction psa, TmpPromoItem item)
        {
            if (OnPromoCheckSimpleAction == null)
                return SimpleActionContainsArticleOrMenu(psa, item, BL.DB.ComplexFilterHelper.ItemComplexFilters);
            else
            {
                object[] outArgs = { psa, item, false };

                InvokeDelegate(nameof(OnPromoCheckSimpleAction), OnPromoCheckSimpleAction, outArgs);

                return SafeConvert.ToBoolean(outArgs[2]);
            }
        }

        public event PromoNotActivatedEvent OnPromoNotActivated;
        #endregion
    }
}
