/*
 * Attaches a linked supplement article to every transaction article that has a matching additions
 * row, and keeps each parent and its supplement consistent while the transaction is edited, split,
 * merged, suspended or retrieved. Parent and child roles are stored in one custom field per
 * article. They are cross-linked through each side's DependantItems IDs, plus the owner article
 * and menu hash codes stored on the child. Many operations remove the supplements, run the
 * operation and then rebuild them. Quantity, causal, delete-operator and discount changes on a
 * parent are cascaded to its children, while the same changes made directly on a child are
 * refused. Skip flags stop the plugin's own cascades from re-entering its handlers. Menu prices
 * are recalculated when a menu's fingerprint differs from its stored snapshot. A flag then makes
 * the after-total handler run one more total and promotion pass.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Reflection;
using QUAVORIX.Debug;
using QUAVORIX.DbHelper;
using QUAVORIX.FrontEnd.BusinessLogic;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;
using System.Linq;
using QUAVORIX.FrontEnd.BusinessLogic.Plugins;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.FrontEnd.UserInterface;

namespace Plugin.Additions.FrontEnd
{
    /// <summary>
    /// Registered once through Register, after which everything runs inside plugin-manager event
    /// handlers; the instance fields below carry state between those handlers, so the order in
    /// which events fire matters.
    /// </summary>
    public class Plugin : IPlugin
    {
        /// <summary>
        /// used to track (articleKey-supplementKey) during each transaction
        /// </summary>
        private Dictionary<int, int> _additionsSupplements;
        /// <summary>
        /// Custom field key under which AddArticleSupplement stores a supplement's unit price as it
        /// was at creation, before the supplement is attached to its parent.
        /// </summary>
        private const string FldOriginalUnitPrice = "original-unit-price";
        /// <summary>
        /// When true, OnBeforeCalculateTransTotalOnItem recalculates menu prices even while
        /// BL.InTotalState is set.
        /// </summary>
        protected bool _isInZensaro = false;
        /// <summary>
        /// Set by RecalculateMenuPrice and consumed by PM_OnAfterCalculateTransTotal, which clears
        /// it and then runs one extra total calculation and, if enabled, a promotion calculation.
        /// </summary>
        protected bool _recalculateTotalAndPromos;        

        /// <summary>
        /// Raw split flag; readers should use the SplitInProgress property, which also requires
        /// BL.SM or BL.MSM to be non-null.
        /// </summary>
        internal bool splitInProgress;
        /// <summary>
        /// Name of the transaction custom field read by IsSuspending; while it is true,
        /// AddArticleSupplement creates nothing and the total-calculation hook skips menu
        /// recalculation.
        /// </summary>
        protected const string fldAdditionSuspensionInProgress = "addition-suspension-in-progress";
        /// <summary>
        /// True only inside CascadeDiscountOperationToOwnerAdditions, so the discount copies it
        /// adds to supplements (which raise OnAfterAddItem and reach ManageDiscountAdd) are neither
        /// rejected as discounts on children nor cascaded again.
        /// </summary>
        private bool cascadingDiscountOperationToAdditions = false;


        /// <summary>
        /// Handlers veto an add or delete by setting abortOperation to true; the parent is the main
        /// article and the child is its supplement.
        /// </summary>
        public delegate void BeforeAddDeleteAdditionDelegate(TransArticle parent, TransArticle child, ref bool abortOperation);
        public delegate void AfterAddDeleteAdditionDelegate(TransArticle parent, TransArticle child);

        /// <summary>
        /// Signature of the obsolete hook; CheckAdditionAddArticle passes the cancel flag by ref
        /// and returns whatever handlers leave in it.
        /// </summary>
        public delegate void AfterAdditionAddArticle(TransArticle article, ref bool cancelAddition);

        /// <summary>
        /// Resolved by reflection in Register and invoked by ProcessNegativeArticle between
        /// removing and rebuilding the selected article's supplements.
        /// </summary>
        protected MethodInfo miProcessNegativeArticleKey;
        protected MethodInfo miProcessArticleCausal;
        /// <summary>
        /// Set while the plugin itself creates supplements or pushes quantity or delete-operator
        /// values onto children, so PM_OnBeforeChangeTransItemQuantity and
        /// PM_OnBeforeChangeDeleteOperatorID do not veto or re-cascade those changes.
        /// </summary>
        private bool skipChangeQuantityCheck;
        /// <summary>
        /// Set while the plugin copies a causal onto supplements, so PM_OnBeforeChangeArticleCausal
        /// neither refuses nor recurses on the change made to the child.
        /// </summary>
        private bool skipChangeArticleCausalCheck;
        /// <summary>
        /// Private TransArticle field reached by reflection in PM_OnAfterChangeItemSign to drop an
        /// overridden taxable amount after a child's sign flips.
        /// </summary>
        private FieldInfo fiOverridenTaxableAmount;
        /// <summary>
        /// Re-entrancy guard: RecalculateMenuPrice changes items, which can trigger total
        /// calculation and so call the total hooks again while a menu is being recalculated.
        /// </summary>
        private bool recalculatingMenuTotal;
        /// <summary>
        /// Last fingerprint seen per menu item ID; a menu is recalculated only when it has no entry
        /// yet or when its current fingerprint reports changed articles. Cleared when a transaction
        /// closes.
        /// </summary>
        private readonly Dictionary<long, MenuFingerprint> CheckedMenusSnapshot = new Dictionary<long, MenuFingerprint>();
        /// <summary>
        /// Tells CascadeDiscountOperationToOwnerAdditions whether to copy a discount onto
        /// supplement children or to remove matching copies from them.
        /// </summary>
        private enum DiscountOperation { Add = 1, Remove = 2 }


        /// <summary>
        /// Custom field holding exactly one of the four role values below; because the field is
        /// single-valued, an article carries one role at a time, for example a supplement holds
        /// "supplement-child" and its main article holds "supplement-parent".
        /// </summary>
        private const string DetailsIdentifier = "addition-details";
        private const string AdditionParent = "addition-parent";
        private const string AdditionChild = "addition-child";
        private const string SupplementParent = "supplement-parent";
        private const string SupplementChild = "supplement-child";

        private QUAVORIX.FrontEnd.BusinessLogic.BLogic BL;

        /// <summary>
        /// These names are used in PM_OnAfterPluginsInitialized both to find same-named events on
        /// other plugins and to find this class's private handlers, so OnBeforeSuspendTransaction
        /// and OnAfterResumeTransaction must keep exactly these names.
        /// </summary>
        public const string EvtNameBeforeSuspendTransaction = "OnBeforeSuspendTransaction";
        public const string EvtNameAfterResumeTransaction = "OnAfterResumeTransaction";

        /// <summary>
        /// Hook called before an Addition and its Supplement is added.
        /// By returning true in the "abortOperation" argument the call is aborted and
        /// the addiotion/supplement cannot be added
        /// </summary>
        public event BeforeAddDeleteAdditionDelegate OnBeforeAddAdditionSupplement;
        /// <summary>
        /// Hook called before an Addition and its Supplement is deleted.
        /// By returning true in the "abortOperation" argument the call is aborted and
        /// the addiotion/supplement cannot be deleted
        /// </summary>
        public event BeforeAddDeleteAdditionDelegate OnBeforeDeleteAdditionSupplement;

        /// <summary>
        /// Loaded once from the additions_parameters row with id 0 in PM_OnDataAvailable; its
        /// SupplementsToBottom flag decides where a new supplement is placed.
        /// </summary>
        protected DbAdditionsParameters additionsParameters;


        /// <summary>
        /// Returns true to proceed and false when a subscriber vetoed the add; with no subscribers
        /// it always returns true.
        /// </summary>
        protected bool BeforeAddAdditionSupplement(TransArticle parent, TransArticle child)
        {
            bool abortOperation = false;
            if (OnBeforeAddAdditionSupplement != null)
            {
                // The ref flag travels in an object array so InvokeDelegate can write the
                // handler's value back into slot 2, which is read after the call.
                object[] arguments = new object[] { parent, child, abortOperation };

                BL.PM.InvokeDelegate("OnBeforeAddAdditionSupplement", OnBeforeAddAdditionSupplement, arguments);

                /// Retrieve result arguments
                abortOperation = (bool)arguments[2];
            }

            /// True return value means "pass", not "abort"

            return !abortOperation;
        }

        /// <summary>
        /// Same pattern as BeforeAddAdditionSupplement for deletions: true means proceed, and slot
        /// 2 of the argument array carries the veto back.
        /// </summary>
        protected bool BeforeDeleteAdditionSupplement(TransArticle parent, TransArticle child)
        {
            bool abortOperation = false;
            if (OnBeforeDeleteAdditionSupplement != null)
            {
                object[] arguments = new object[] { parent, child, abortOperation };

                BL.PM.InvokeDelegate("OnBeforeDeleteAdditionSupplement", OnBeforeDeleteAdditionSupplement, arguments);


                /// Retrieve result arguments
                abortOperation = (bool)arguments[2];
            }
            return !abortOperation;
        }


        /// <summary>
        /// Hook called after an Addition and its Supplement is added.
        /// </summary>
        public event AfterAddDeleteAdditionDelegate OnAfterAddAdditionSupplement;

        /// <summary>
        /// Hook called after an Addition and its Supplement is deleted.
        /// </summary>
        public event AfterAddDeleteAdditionDelegate OnAfterDeleteAdditionSupplement;

        /// <summary>
        /// Records the child ItemID under its parent's ItemID before notifying subscribers; if the
        /// parent already has an entry, the first recorded child is kept and the new one is not
        /// stored.
        /// </summary>
        protected void AfterAddAdditionSupplement(TransArticle parent, TransArticle child)
        {
            if (!_additionsSupplements.ContainsKey(parent.ItemID))
            {
                _additionsSupplements[parent.ItemID] = child.ItemID;
            }

            if (OnAfterAddAdditionSupplement != null)
            {
                object[] arguments = new object[] { parent, child };

                BL.PM.InvokeDelegate("OnAfterAddAdditionSupplement", OnAfterAddAdditionSupplement, arguments);
            }
        }

        /// <summary>
        /// Drops the parent's entry whichever child is being deleted, then notifies subscribers.
        /// </summary>
        protected void AfterDeleteAdditionSupplement(TransArticle parent, TransArticle child)
        {
            if (_additionsSupplements.ContainsKey(parent.ItemID))
            {
                _additionsSupplements.Remove(parent.ItemID);
            }

            if (OnAfterDeleteAdditionSupplement != null)
            {
                object[] arguments = new object[] { parent, child };

                BL.PM.InvokeDelegate("OnAfterDeleteAdditionSupplement", OnAfterDeleteAdditionSupplement, arguments);
            }
        }

        [Obsolete("Please use OnBeforeAddAdditionSupplement")]
        public event AfterAdditionAddArticle OnAfterAdditionAddArticle;

        /// <summary>
        /// Starts with cancelAdd set to true and returns it unchanged when no one subscribes.
        /// AddArticleSupplement adds the supplement only when this returns true, so a subscriber
        /// that sets the ref value to false stops the supplement.
        /// </summary>
        internal bool CheckAdditionAddArticle(TransArticle transArt)
        {
            bool cancelAdd = true;
            if (OnAfterAdditionAddArticle != null)
            {
                Trace.Trc("PLUGIN Addition: OnAfterAdditionAddArticle");
                OnAfterAdditionAddArticle(transArt, ref cancelAdd);
            }
            return cancelAdd;
        }

        #region IPlugin Members

        /// <summary>
        /// Stores BL and calls InitPlugin for the data, add-item and total hooks, then subscribes
        /// the remaining events. It replaces BL.Display and BL.UserDisplay with AdditiralvoTor
        /// instances and resolves the members that are reached by reflection.
        /// </summary>
        public void Register(BLogic bl, PluginManager PM)
        {
            BL = bl;

            InitPlugin(bl, PM);

            PM.OnBeforeChangeTransItemQuantity += new BeforeChangeTransItemQuantityEvent(PM_OnBeforeChangeTransItemQuantity);
            PM.OnBeforeChangeDeleteOperatorID += new BeforeChangeDeleteOperatorIDEvent(PM_OnBeforeChangeDeleteOperatorID);
            PM.OnBeforeChangeArticleCausal += new BeforeChangeArticleCausalEvent(PM_OnBeforeChangeArticleCausal);
            PM.OnAfterDeleteItem += new SimpleItemNotificationEvent(PM_OnAfterDeleteItem);
            PM.OnBeforeKeyPress += new KeyPressEvent(PM_OnBeforeKeyPress);

            PM.OnBeforeSuspendTable += new TransactionOperationEvent(PM_OnBeforeSuspendTable);
            PM.OnAfterRetrieveTable += new ModifiableTransactionNotificationEvent(PM_OnAfterRetrieveTable);

            PM.OnBeforeSuspendCustomer += new TransactionOperationEvent(PM_OnBeforeSuspendCustomer);
            PM.OnBeforeLogout += new ConfirmationEvent(PM_OnBeforeLogout);

            PM.OnAfterInitTransaction += new NotificationEvent(PM_OnAfterInitTransaction);
            PM.OnAfterPricelevelChange += new SimpleTransactionNotificationEvent(PM_OnAfterPricelevelChange);
            PM.OnSplitMoveItem += new PluginManager.SplitMoveItem(PM_OnSplitMoveItem);
            PM.OnBeforeSplitTransaction += new PluginManager.NotifySplitSet(PM_OnBeforeSplitTransaction);
            PM.OnAfterSplitTransaction += new PluginManager.NotifySplitSet(PM_OnAfterSplitTransaction);
            PM.OnAfterMultiSplitMoveItems += new PluginManager.NotifyMultiSplitMove(PM_OnAfterMultiSplitMoveItems);
            PM.OnBeforeDeleteItem += new BeforeDeleteItemEvent(PM_OnBeforeDeleteItem);
            PM.OnBeforeMergeTransaction += new PluginManager.MergeTransactionsDelegate(PM_OnBeforeMergeTransaction);

            PM.OnAfterChangeItemSign += new SimpleItemNotificationEvent(PM_OnAfterChangeItemSign);

            PM.OnAfterPluginsInitialized += PM_OnAfterPluginsInitialized;

            PM.OnOverrideListBoxItem += PM_OnOverrideListBoxItem;

            PM.OnBeforeListScroll += new ListScrollEvent(PM_OnBeforeListScroll);
            PM.OnBeforeMultiSplitSelectItem += new PluginManager.NotifyBeforeMultiSplitSelectItem(PM_OnBeforeMultiSplitSelectItem);

            // Set up own displays
            AdditiralvoTor dsp = new AdditiralvoTor(BL, false);
            // The DisplayCallback of the display being replaced is copied onto the new instance
            // before the swap; the same is done for the user display below.
            dsp.DisplayCallback = BL.Display.DisplayCallback;
            BL.Display = dsp;

            AdditiralvoTor userDsp = new AdditiralvoTor(BL, true);
            userDsp.DisplayCallback = BL.UserDisplay.DisplayCallback;
            BL.UserDisplay = userDsp;

            PM.OnSerializeToDbTransItemInElement += new SerializeTransItemEvent(PM_OnSerializeToDbTransItemInElement);

            // GetMethod and GetField return null when no matching member exists, so the later
            // Invoke and SetValue calls depend on these names existing on BLogic and TransArticle.
            miProcessNegativeArticleKey = typeof(BLogic).GetMethod("ProcessNegativeArticleKey", BindingFlags.Instance |
                                                                                                BindingFlags.NonPublic |
                                                                                                BindingFlags.Public);
            miProcessArticleCausal = typeof(BLogic).GetMethod("ProcessArticleCausal", BindingFlags.Instance |
                                                                                                BindingFlags.NonPublic |
                                                                                                BindingFlags.Public);

            fiOverridenTaxableAmount = typeof(TransArticle).GetField("overridenTaxableAmount", BindingFlags.Instance |
                                                                                                BindingFlags.NonPublic |
                                                                                                BindingFlags.Public);
        }

        /// <summary>
        /// Acts only when nothing has handled the scroll yet and the selected item is
        /// Middle-positioned. It marks the scroll as processed when the selection is a child, or
        /// when a child lies within the scroll range among consecutive items with the same
        /// positioning.
        /// </summary>
        private void PM_OnBeforeListScroll(ListBoxScrollDirection direction, ref bool refreshTransaction, ref bool processed)
        {
            if (processed)
            {
                return;
            }

            TransItem selected = BL.CurrentTransaction.GetSelected();

            if (   selected == null
                || selected.Positioning != TransItem.ItemPositioning.Middle)
            {
                return;
            }

            bool skipScroll = false;
            TransArticle selectedArticle = selected as TransArticle;
            if (selectedArticle != null && IsChild(selectedArticle))
            {
                skipScroll = true;  // normally the combination of previous/next scroll action should not stay on a child article
            }
            else
            {
                // A line scroll inspects 1 neighbour and a page scroll inspects 5, in the
                // direction given by scrollIncrement.
                int scrollAmount = 0;
                int scrollIncrement = 0;

                switch (direction)
                {
                    case ListBoxScrollDirection.LineUp:
                        scrollIncrement = -1;
                        scrollAmount = 1;
                        break;
                    case ListBoxScrollDirection.PageUp:
                        scrollIncrement = -1;
                        scrollAmount = 5;   
                        break;
                    case ListBoxScrollDirection.LineDown:
                        scrollIncrement = 1;
                        scrollAmount = 1;
                        break;
                    case ListBoxScrollDirection.PageDown:
                        scrollIncrement = 1;
                        scrollAmount = 5;
                        break;
                }

                TransItem owner = selected.Owner;

                // Finds the selection's index among its owner's sub-items by reference.
                int selectedIndex = -1;
                for (int i = 0; i < owner.SubItemsCount; i++)
                {
                    if (owner[i] == selected)
                    {
                        selectedIndex = i;
                        break;
                    }
                }

                // Example: PageDown from index 3 checks indexes 4 to 8 and stops at the first
                // child found, say at 6; the check also stops counting at the list bounds or at
                // items whose positioning differs from the selection.
                for (int distance = 1; distance <= scrollAmount; distance++)
                {
                    int nextIndex = selectedIndex + (distance * scrollIncrement);

                    if (   0 <= nextIndex
                        && nextIndex < owner.SubItemsCount
                        && owner[nextIndex].Positioning == owner[selectedIndex].Positioning  // process only consecutive items
                        )
                    {
                        TransArticle nextTransArticle = owner[nextIndex] as TransArticle;
                        if (nextTransArticle != null && IsChild(nextTransArticle))
                        {
                            skipScroll = true;
                            break;
                        }
                    }
                }
            }

            // Only processed is changed; refreshTransaction is left as it came in.
            if (skipScroll)
            {
                processed = true;   // this prevents possible further overrides by other plugins
            }
        }

        /// <summary>
        /// Overwrites selectable with true first, so any value left by an earlier handler is
        /// replaced, and then clears it for children, which then move only with their parent.
        /// </summary>
        private void PM_OnBeforeMultiSplitSelectItem(Transaction transaction, TransItem transItem, bool newSelectedValue, ref bool selectable)
        {
            selectable = true;

            // prevent additions and supplements from being individually selectable for spit
            TransArticle transArticle = transItem as TransArticle;
            if (transArticle != null && IsChild(transArticle))
            {
                selectable = false;
            }
        }
        #endregion

        #region Plugin Methods

        /// <summary>
        /// Also called from Register; the hooks added here are the add-item, data, customer,
        /// total-calculation and close events.
        /// </summary>
        public void InitPlugin(BLogic bl, PluginManager PM)
        {
            BL = bl;

            PM.OnDataAvailable += new NotificationEvent(PM_OnDataAvailable);
            PM.OnAfterAddItem += new SimpleItemNotificationEvent(PM_OnAfterAddItem);
            PM.OnAfterCustomerAdded += new AfterCustomerEvent(PM_OnAfterCustomerAdded);

            // for supporting Zensaro
            PM.OnBeforeCalculateTransTotalOnItem += new BeforeCalculateTransTotalOnItemEvent(PM_OnBeforeCalculateTransTotalOnItem);
            PM.OnAfterCalculateTransTotal += new AfterCalculateTransTotalEvent(PM_OnAfterCalculateTransTotal);

            PM.OnAfterCloseTransaction += new SimpleTransactionNotificationEvent(PM_OnAfterCloseTransaction);
        }
       
        /// <summary>
        /// Looks among the dictionary's values, which are the child ItemIDs recorded by
        /// AfterAddAdditionSupplement since the last transaction init; only the first child
        /// recorded per parent is present.
        /// </summary>
        public bool IsAdditionOrSupplement(int articleId)
        {
            return _additionsSupplements.ContainsValue(articleId);
        }

        /// <summary>
        /// True only when the flag is set and BL.SM or BL.MSM is non-null; the setter writes only
        /// the flag.
        /// </summary>
        internal bool SplitInProgress
        {
            get
            {
                if (splitInProgress) /// to preserve code sense
                {
                    if (BL.SM != null || BL.MSM != null)
                    {
                        return true;
                    }
                }

                return false;
            }
            set
            {
                splitInProgress = value;
            }
        }

        /// <summary>
        /// Clears the flag first, then strips and rebuilds supplements in every transaction of the
        /// split set so that each part gets supplements linked to its own articles.
        /// </summary>
        private void PM_OnAfterSplitTransaction(List<Transaction> splitSet, ref bool abortSplitOperation)
        {
            SplitInProgress = false;

            foreach (Transaction transaction in splitSet)
            {
                RemoveArticlesSupplements(transaction.GetItems(QUAVORIX.FrontEnd.BusinessLogic.TransItem.ItemTypes.TransArticle, true));
                CheckArticlesSupplements(transaction.GetItems(QUAVORIX.FrontEnd.BusinessLogic.TransItem.ItemTypes.TransArticle, true));
            }
        }

        /// <summary>
        /// Totals are recalculated on both transactions, then supplements are stripped from both
        /// before either is rebuilt, and the totals are recalculated again on the rebuilt state.
        /// </summary>
        private void PM_OnAfterMultiSplitMoveItems(Transaction sourceTransaction, Transaction destinationTransaction, List<TransItem> itemsToMove, int numerator, int denominator)
        {
            sourceTransaction.CalculateTransTotal();
            destinationTransaction.CalculateTransTotal();

            RemoveArticlesSupplements(sourceTransaction.GetItems(QUAVORIX.FrontEnd.BusinessLogic.TransItem.ItemTypes.TransArticle, true));
            RemoveArticlesSupplements(destinationTransaction.GetItems(QUAVORIX.FrontEnd.BusinessLogic.TransItem.ItemTypes.TransArticle, true));

            CheckArticlesSupplements(sourceTransaction.GetItems(QUAVORIX.FrontEnd.BusinessLogic.TransItem.ItemTypes.TransArticle, true));
            CheckArticlesSupplements(destinationTransaction.GetItems(QUAVORIX.FrontEnd.BusinessLogic.TransItem.ItemTypes.TransArticle, true));

            sourceTransaction.CalculateTransTotal();
            destinationTransaction.CalculateTransTotal();
        }

        /// <summary>
        /// The flag is set before stripping, so the removal and check steps, and
        /// OnOverrideListBoxItem, already see a split in progress.
        /// </summary>
        private void PM_OnBeforeSplitTransaction(List<Transaction> splitSet, ref bool abortSplitOperation)
        {
            SplitInProgress = true;

            foreach (Transaction transaction in splitSet)
            {
                RemoveArticlesSupplements(transaction.GetItems(QUAVORIX.FrontEnd.BusinessLogic.TransItem.ItemTypes.TransArticle, true));
                CheckArticlesSupplements(transaction.GetItems(QUAVORIX.FrontEnd.BusinessLogic.TransItem.ItemTypes.TransArticle, true));
            }
        }


        /// <summary>
        /// During a split, children are drawn but cannot be selected; drawItem is not changed.
        /// </summary>
        private void PM_OnOverrideListBoxItem(List<PosListBoxItem> listItems, TransItem transItem, PosListBoxItem listItem, ref bool drawItem)
        {
            if (SplitInProgress)
            {
                TransArticle transArticle = transItem as TransArticle;
                if (transArticle != null && IsChild(transArticle))
                {
                    listItem.Selectable = false;
                }
            }
        }

        /// <summary>
        /// Convert.ToBoolean of a null object gives false, so a transaction without the field
        /// counts as not suspending.
        /// </summary>
        protected bool IsSuspending(Transaction transaction)
        {
            return transaction != null && Convert.ToBoolean(transaction.GetCustomField(fldAdditionSuspensionInProgress));
        }

        /// <summary>
        /// True strips all supplements from the transaction, and false rebuilds them from the
        /// current additions data.
        /// </summary>
        protected void SetSuspending(Transaction transaction, bool isSuspending)
        {
            if (transaction != null)
            {
                // The flag is written before the rebuild because AddArticleSupplement creates
                // nothing while IsSuspending is true; writing false after CheckArticlesSupplements
                // would leave the transaction without supplements.
                transaction.SetCustomField(fldAdditionSuspensionInProgress, isSuspending);

                if (isSuspending)
                {
                    RemoveArticlesSupplements(transaction.GetItems(QUAVORIX.FrontEnd.BusinessLogic.TransItem.ItemTypes.TransArticle, true));
                }
                else
                {
                    CheckArticlesSupplements(transaction.GetItems(QUAVORIX.FrontEnd.BusinessLogic.TransItem.ItemTypes.TransArticle, true));
                }
            }
        }

        /// <summary>
        /// Supplements are stripped only when no earlier handler has interrupted the suspend.
        /// </summary>
        private void PM_OnBeforeSuspendCustomer(Transaction transaction, ref bool interruptOperation)
        {
            if (!interruptOperation)
            {
                SetSuspending(transaction, true);
            }
        }

        /// <summary>
        /// Bound by reflection to other plugins' OnBeforeSuspendTransaction events; its flag has
        /// the opposite sense to interruptOperation, so stripping happens only when the operation
        /// will be performed.
        /// </summary>
        private void OnBeforeSuspendTransaction(Transaction transaction, ref bool performOperation)
        {
            if (performOperation)
            {
                SetSuspending(transaction, true);
            }
        }

        /// <summary>
        /// Rebuilds supplements on the resumed transaction, then also clears the suspension field
        /// on BL.CurrentTransaction, which may be a different object.
        /// </summary>
        private void OnAfterResumeTransaction(Transaction transaction, string barcode)
        {
            SetSuspending(transaction, false);
            BL.CurrentTransaction.SetCustomField(fldAdditionSuspensionInProgress, false);
        }

        /// <summary>
        /// Rebuilds supplements on the transaction that received the customer, which may have been
        /// stripped by PM_OnBeforeSuspendCustomer.
        /// </summary>
        private void PM_OnAfterCustomerAdded(TransCustomer customer, ref bool removeCustomer)
        {
            SetSuspending(customer.OwnerTransaction, false);
        }

        /// <summary>
        /// Resets the per-transaction parent-to-child map; when the till suspends per operator, the
        /// new current transaction gets its supplements rebuilt.
        /// </summary>
        private void PM_OnAfterInitTransaction()
        {
            /// clear list of additions/supplements
            _additionsSupplements.Clear();

            if (BL.DB.Till.SuspendOperator)
            {
                SetSuspending(BL.CurrentTransaction, false);
            }
        }

        /// <summary>
        /// With per-operator suspension, the current transaction is stored without supplements; the
        /// confirmation flag is not changed.
        /// </summary>
        private void PM_OnBeforeLogout(ref bool confirmation)
        {
            if (BL.DB.Till.SuspendOperator)
            {
                SetSuspending(BL.CurrentTransaction, true);
            }
        }

        /// <summary>
        /// Same rule as PM_OnBeforeSuspendCustomer: strip supplements only when the table suspend
        /// is not interrupted.
        /// </summary>
        private void PM_OnBeforeSuspendTable(Transaction transaction, ref bool interruptOperation)
        {
            if (!interruptOperation)
            {
                SetSuspending(transaction, true);
            }
        }

        /// <summary>
        /// Repairs a retrieved transaction in three passes: dangling dependency links, orphan
        /// articles, and voided children. It then clears the suspension field, which rebuilds
        /// supplements from the current additions data.
        /// </summary>
        private void PM_OnAfterRetrieveTable(ref Transaction transaction)
        {
            Trace.TrcFull("Plugin.Additions: OnAfterRetrieveTable");

            /// SENSITIVE code section
            /// the goal is to remove missing children of supplements/additions
            /// and missing supplements/additions coming from menus

            ArrayList orphanArticles = new ArrayList();
            ArrayList orphanDiscounts = new ArrayList();

            // A dependency ID whose item is missing is dropped from a menu article's list, while a
            // non-menu article that has such a link is removed from the transaction altogether.
            foreach (TransArticle article in transaction.GetItems<TransArticle>())
            {
                for (var dindex = 0; dindex < article.DependantItems.Count; dindex++)
                {
                    if (transaction.GetItem(article.DependantItems[dindex]) == null)
                    {
                        if (article.BelongsToMenu)
                        {
                            orphanDiscounts.Add(article.DependantItems[dindex]);
                        }
                        else
                        {
                            orphanArticles.Add(article);
                            // One dangling link is enough to drop a non-menu article, so the rest
                            // of its list is not scanned.
                            break;
                        }
                    }
                }

                // IDs are removed after the index loop, because removing inside it would shift
                // later entries and skip them.
                foreach (long ele in orphanDiscounts)
                {
                    article.DependantItems.Remove(ele);
                }
            }

            // Articles are removed only after the scan so the transaction is not changed while it
            // is being enumerated.
            foreach (TransArticle transArticle in orphanArticles)
            {
                transaction.RemoveItem(transArticle);
            }

            orphanArticles.Clear();

            // Voided addition or supplement children are collected first and taken out of
            // DeletedSubItems in a separate loop, so the list being enumerated is not changed.
            foreach (TransItem item in transaction.DeletedSubItems)
            {
                if (item.ItemType == TransItem.ItemTypes.TransArticle)
                {
                    if (IsAdditionChild((TransArticle)item) || IsSupplementChild((TransArticle)item))
                    {
                        orphanArticles.Add(item);
                    }
                }
            }

            foreach (TransItem item in orphanArticles)
            {
                transaction.DeletedSubItems.Remove(item);
            }

            // Clearing the suspension field runs CheckArticlesSupplements, so parents left after
            // the cleanup get fresh supplements.
            SetSuspending(transaction, false);
        }


        /// <summary>
        /// Strips supplements from both transactions before the merge; skipStandard is left
        /// unchanged.
        /// </summary>
        private void PM_OnBeforeMergeTransaction(ref Transaction mainTransaction, Transaction otherTransaction, bool applyOtherTransactionPricelevel, ref bool skipStandard)
        {
            RemoveArticlesSupplements(otherTransaction.GetItems(QUAVORIX.FrontEnd.BusinessLogic.TransItem.ItemTypes.TransArticle, true));
            RemoveArticlesSupplements(mainTransaction.GetItems(QUAVORIX.FrontEnd.BusinessLogic.TransItem.ItemTypes.TransArticle, true));
        }

        /// <summary>
        /// Handles void, negative, offer and discard keys only when no earlier handler has
        /// processed the key. For the causal keys, a failed permission check leaves processed
        /// false.
        /// </summary>
        private void PM_OnBeforeKeyPress(KeyData key, ref bool processed)
        {
            Trace.TrcFull("Plugin.Additions: OnBeforeKeyPress");

            if (!processed)
            {
                switch (key.FunctionCode)
                {
                    case KeyData.KeyVoidOnlyLast:
                    case KeyData.KeyVoidArticle:
                        processed = ProcessVoidOperations(key);
                        break;
                    case KeyData.KeyNegativeArticle:
                        processed = ProcessNegativeArticle(key);
                        break;
                    case KeyData.KeyOfferArticle:
                        if (BL.CheckPermission("OfferArticle"))
                        {
                            Trace.Trc("Key: OfferArticle");
                            processed = ProcessArticleCausal(key.FunctionParameter, DbArticleCausal.Types.OffertArticle, false /* applyOnLastArticle */);
                        }
                        break;
                    case KeyData.KeyOfferLastArticle:
                        if (BL.CheckPermission("OfferArticle"))
                        {
                            Trace.Trc("Key: OfferLastArticle");
                            processed = ProcessArticleCausal(key.FunctionParameter, DbArticleCausal.Types.OffertArticle, true /* applyOnLastArticle */);
                        }
                        break;
                    case KeyData.KeyDiscardArticle:
                        if (BL.CheckPermission("DiscardArticle"))
                        {
                            Trace.Trc("Key: DiscardArticle");
                            processed = ProcessArticleCausal(key.FunctionParameter, DbArticleCausal.Types.Discarded, false /* applyOnLastArticle */);
                        }
                        break;
                    case KeyData.KeyDiscardLastArticle:
                        if (BL.CheckPermission("DiscardArticle"))
                        {
                            Trace.Trc("Key: DiscardLastArticle");
                            processed = ProcessArticleCausal(key.FunctionParameter, DbArticleCausal.Types.Discarded, true /* applyOnLastArticle */);
                        }
                        break;
                }
            }
        }


        /// <summary>
        /// Finds the supplement definition for an article's fingerprint, limited to rows whose
        /// application_date is today or earlier; a null date counts as 1900-01-01, so it always
        /// applies.
        /// </summary>
        private DbAddition GetAdditionForArticle(ArticleFingerprint articleFingerprint, DbAddition.AdditionTypes additionType)
        {
            var condition = $"SELECT * FROM additions WHERE article_id = {articleFingerprint.ArticleId} AND addition_type={Convert.ToInt32(additionType)} " +
                            "AND COALESCE(application_date, '1900-01-01') <= " + $"{SqlHelper.TO_DATE(DateTime.Today)}";
            // With no menu (MenuId 0 or less), the menu condition becomes menu_id IS NULL, so the
            // first two statements and the last two coincide.
            var menuCondition = articleFingerprint.MenuId > 0 ? $"menu_id = {articleFingerprint.MenuId}" : "menu_id IS NULL";
            var pricelevelCondition = $"pricelevel_id = {articleFingerprint.PricelevelId}";
            DbAddition dbAddition = null;
            // Tried from most to least specific. Example: an article in menu 7 at price level 2
            // first looks for a row with menu 7 and level 2, then level 2 with no menu, then menu
            // 7 with no level, then a row with neither.
            var statements = new[]
            {                 
                $"{condition} AND {menuCondition} AND {pricelevelCondition}",
                $"{condition} AND {pricelevelCondition} AND menu_id IS NULL",
                 $"{condition} AND {menuCondition} AND pricelevel_id IS NULL",
                $"{condition} AND menu_id IS NULL AND pricelevel_id IS NULL"
            };
            // Stops at the first statement that returns a row.
            for (var i = 0; i < statements.Length && dbAddition == null; i++)
            {
                if (statements[i] != "")
                {
                    dbAddition = BL.DB.SelectObject<DbAddition>(statements[i], false);
                }
            }
            return dbAddition;
        }

        /// <summary>
        /// Entries that are not TransArticle are skipped.
        /// </summary>
        private void CheckArticlesSupplements(ArrayList parentItems)
        {
            foreach (var item in parentItems)
            {
                var transArticle = item as TransArticle;

                if (transArticle != null)
                {
                    CheckArticleSupplements(transArticle);
                }
            }
        }

        /// <summary>
        /// Creates supplements for one article when it has none yet, then copies the discounts
        /// already in place onto the new supplements. During a multi-select move it does nothing.
        /// </summary>
        private void CheckArticleSupplements(TransArticle transArt)
        {
            if (SplitInProgress && BL.SM?.CurrentActionKey == QUAVORIX.FrontEnd.BusinessLogic.SplitManager.SplitKeyType.MULTI_SELECT_ITEMS_TO_MOVE)
            {
                return;
            }


            if (!IsParent(transArt))        // do not double check an article which has already sub-dependencies
            {
                if (   !IsAdditionParent(transArt)      // do not double check an article which has already sub-dependencies
                    && !transArt.Data.IsAddition        // do not check further an article which is an addition of another one
                    )
                {
                    AddArticleSupplement(transArt);     // add an addition and a supplement article, if the current one has any
                }

                if (IsParent(transArt))                 // add/supp check succeeded at adding deps on this article
                {
                    // A new parent takes the article's own discounts; if there are none and the
                    // article sits in a menu item, the discounts of the menu that owns that menu
                    // item are used instead.
                    ArrayList articleDiscounts = transArt.GetItems(TransItem.ItemTypes.TransDiscount, false);

                    if (articleDiscounts == null || articleDiscounts.Count == 0)
                    {
                        TransMenuItem transMenuItem = transArt.Owner as TransMenuItem;
                        if (transMenuItem != null)
                        {
                            // this article is a Basic Form article, orphan of discounts (normally), rather fetch discounts from parent menu
                            articleDiscounts = transMenuItem.Owner.GetItems(TransItem.ItemTypes.TransDiscount, false);
                        }
                    }

                    // Each discount is cascaded separately, so a new supplement receives one copy
                    // per percent or amount discount.
                    if (articleDiscounts != null)
                    {
                        foreach (TransDiscount transDiscount in articleDiscounts)
                        {
                            CascadeDiscountOperationToOwnerAdditions(transDiscount, DiscountOperation.Add);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Discounts added by the cascade itself are ignored. A discount placed directly on a child
        /// is removed with a warning naming the parent, and any other discount is copied onto the
        /// owner's supplement children.
        /// </summary>
        private void ManageDiscountAdd(TransDiscount discount)
        {
            if (!cascadingDiscountOperationToAdditions)
            {
                TransArticle transArticle = discount.Owner as TransArticle;

                if (transArticle != null && IsChild(transArticle))
                {
                    TransArticle parent = GetParent(transArticle);
                    // When the parent cannot be found, the warning shows an empty name.
                    BL.MsgWarning(Trl.T("Cannot apply discounts directly on additions/supplements: please apply discount on main article '{0}'",  parent != null ? parent.GetDescription(BL) : ""), int.MaxValue);
                    discount.Owner.RemoveItem(discount);
                    return;
                }

                CascadeDiscountOperationToOwnerAdditions(discount, DiscountOperation.Add);
            }
        }

        /// <summary>
        /// Refuses to remove a discount directly from a child. When the discount belongs to a
        /// parent article or to a menu, the matching copies are also removed from the supplement
        /// children; failCheck true means cascade.
        /// </summary>
        private void ManageDiscountRemove(TransDiscount transDiscount, ref bool abortOperation)
        {
            if (transDiscount != null)
            {
                TransArticle transArticleOwner = transDiscount.Owner as TransArticle;
                bool failCheck = false;

                if (transArticleOwner != null)
                {
                    if (IsChild(transArticleOwner))
                    {
                        BL.MsgWarning(Trl.T("Cannot remove discounts directly from additions/supplements: please remove discount from menu or main article"), int.MaxValue);
                        abortOperation = true;
                    }
                    else
                    {
                        failCheck = IsParent(transArticleOwner);
                    }
                }
                else
                {
                    // A discount owned by a menu cascades to the supplements of all the menu's
                    // articles.
                    failCheck = transDiscount.Owner != null && transDiscount.Owner.ItemType == TransItem.ItemTypes.TransMenu;
                }

                if (failCheck)
                {
                    CascadeDiscountOperationToOwnerAdditions(transDiscount, DiscountOperation.Remove);
                }
            }
        }

        /// <summary>
        /// Add gives each supplement its own copy of the discount. For each copy it recalculates
        /// the totals, shows the copy on both displays, recalculates promotions and refreshes the
        /// list. Remove deletes every child discount whose Data.ID matches.
        /// </summary>
        private void CascadeDiscountOperationToOwnerAdditions(TransDiscount transDiscount, DiscountOperation operation)
        {
            var discountableAdditions = GetDiscountableAdditions(transDiscount);

            if (discountableAdditions != null)
            {
                try
                {
                    // The flag is reset in finally, so an exception during the cascade cannot
                    // leave ManageDiscountAdd permanently switched off.
                    cascadingDiscountOperationToAdditions = true;

                    if (operation == DiscountOperation.Add)
                    {
                        foreach (TransArticle addition in discountableAdditions)
                        {
                            TransDiscount discountAcopy = (TransDiscount)transDiscount.GetACopy(BL, true, true, true);

                            addition.AddItemNoCheck(BL, discountAcopy);
                            addition.OwnerTransaction.CalculateTransTotal();

                            BL.Display.Discount(discountAcopy);
                            BL.UserDisplay.Discount(discountAcopy);

                            BL.PRM.CalculatePromotions(addition.OwnerTransaction);
                            BL.RefreshTransactionItems();
                        }
                    }
                    else
                    {
                        foreach (TransArticle addition in discountableAdditions)
                        {
                            foreach (TransDiscount existingDiscount in addition.GetItems(TransItem.ItemTypes.TransDiscount, false))
                            {
                                if (existingDiscount.Data.ID == transDiscount.Data.ID)
                                {
                                    existingDiscount.Owner.RemoveItem(existingDiscount);
                                }
                            }
                        }
                    }
                }
                finally
                {
                    cascadingDiscountOperationToAdditions = false;
                }
            }
        }

        /// <summary>
        /// Returns null when the discount or its owner is missing, when the type is neither Percent
        /// nor Amount, or when the owner is neither a TransArticle nor a TransMenu; in those cases
        /// nothing is cascaded.
        /// </summary>
        private ArrayList GetDiscountableAdditions(TransDiscount transDiscount)
        {
            ArrayList discountableAdditions = null;

            if (transDiscount != null && transDiscount.Owner != null)
            {
                if (transDiscount.Data.Type == DbDiscount.DiscountType.Percent || transDiscount.Data.Type == DbDiscount.DiscountType.Amount)
                {
                    /// a discount inserted on an article/supplement must be cascaded also to the additions
                    if (transDiscount.Owner is TransArticle)
                    {
                        discountableAdditions = GetSupplementChildren((TransArticle)transDiscount.Owner);
                    }
                    else if (transDiscount.Owner is TransMenu)
                    {
                        discountableAdditions = GetSupplementChildren((TransMenu)transDiscount.Owner);
                    }
                }
            }

            return discountableAdditions;
        }



        /// <summary>
        /// Creates and attaches at most one supplement per call, only when the transaction is not
        /// suspending and the article's Deleted flag is false. The definition comes from
        /// GetAdditionForArticle.
        /// </summary>
        private void AddArticleSupplement(TransArticle mainArticle)
        {
            if (!IsSuspending(mainArticle.OwnerTransaction) && MayBeParent(mainArticle))
            {
                Transaction transaction = mainArticle.OwnerTransaction;
                if (mainArticle.BelongsToMenu)
                {
                    TransMenu transMenu = mainArticle.OwnerMenu;
                }

                if (transaction != null)
                {
                    var addition = GetAdditionForArticle(new ArticleFingerprint(mainArticle), DbAddition.AdditionTypes.Supplement);
                    if (addition != null)
                    {
                        // Looks among the existing supplement children for one whose article ID is
                        // the definition's linked article ID.
                        var existingSupplement =
                            GetSupplementChildren(mainArticle).OfType<TransArticle>().FirstOrDefault(o => o.Data.ID == addition.LinkedArticleID);

                        /// if the main article is a menu article, clear the existing supplement to make room for another one
                        /// normally, this means to overwrite the addition/supplement defined in the Basic Form article
                        /// the new one will have a more specific match pricelevel - menu
                        if (mainArticle.BelongsToMenu && existingSupplement != null)
                        {
                            transaction.RemoveItem(existingSupplement);
                        }

                        // Both skip flags stay set while the supplement is created and attached,
                        // and they are reset in finally even if creation throws.
                        skipChangeQuantityCheck = true;
                        skipChangeArticleCausalCheck = true;
                        try
                        {
                            // QuantityBuffer is read before CreateTransArticle and written back
                            // afterwards, so whatever quantity was buffered before the supplement
                            // was created is still there afterwards.
                            decimal existingQty = transaction != null ?
                                SafeConvert.ToDecimal(transaction.QuantityBuffer, null) : decimal.MaxValue;

                            // The supplement is created at the price stored in the additions row.
                            TransArticle transArticle = transaction.CreateTransArticle(BL, transaction, addition.LinkedArticleID, addition.Price);

                            if (existingQty != decimal.MaxValue)
                            {
                                transaction.QuantityBuffer = existingQty;
                            }

                            // On failure an error naming the linked ID is shown and no supplement
                            // is attached.
                            if (transArticle == null)
                            {
                                BL.MsgError(Trl.T(
                                    "Unable to create {1} article with ID: {0}", addition.LinkedArticleID, DbAddition.AdditionTypes.Supplement));
                            }
                            else
                            {
                                // The obsolete hook must return true and the newer before-add hook
                                // must not veto; otherwise the created article is not attached.
                                if (CheckAdditionAddArticle(transArticle) && BeforeAddAdditionSupplement(mainArticle, transArticle))
                                {
                                    transArticle.SetCustomField(FldOriginalUnitPrice, transArticle.GetUnitPrice(BL));

                                    // AddItem does not support iditen at another position
                                    AddAsSupplementOf(transArticle, mainArticle);

                                    // When supplements should not go to the bottom, the supplement
                                    // is found by reference scanning from the end, and is then
                                    // scrolled upward one step per iteration. It stops when the
                                    // item just above it returns a non-null result for
                                    // GetItem(mainArticle), or when it reaches index 0.
                                    if (addition.AdditionType == DbAddition.AdditionTypes.Supplement && !additionsParameters.SupplementsToBottom)
                                    {
                                        /// find the supplement just added ... 
                                        /// was not previously >sufficiently< tested from the GetItemID(),
                                        /// because bizzare coding produced float.id between the root and item-menu levels
                                        var supplementIndex = transaction.SubItemsCount - 1;
                                        while (supplementIndex > 0)
                                        {
                                            if (transaction[supplementIndex] == transArticle)
                                                break;
                                            else
                                                supplementIndex--;
                                        }

                                        /// do not allow articles before a child article or a child menu, unless named so
                                        while (supplementIndex > 0 &&
                                            transaction[supplementIndex - 1].GetItem(mainArticle) == null && transaction.SubItemsCount > supplementIndex)
                                        {
                                            transArticle.Selected = true;
                                            transArticle.Scroll(BL, true);
                                            supplementIndex--;
                                        }

                                        // Selection was used only to drive Scroll and is cleared
                                        // afterwards.
                                        transArticle.Selected = false;
                                    }
                                    else
                                    {
                                        // With SupplementsToBottom set, the supplement is not
                                        // moved and is only given Middle positioning.
                                        transArticle.Positioning = TransItem.ItemPositioning.Middle;
                                    }

                                    // Recorded in the per-transaction map and announced only after
                                    // the supplement has been attached and placed.
                                    AfterAddAdditionSupplement(mainArticle, transArticle);

                                    BL.RefreshTransactionItems();
                                }
                            }
                        }
                        finally
                        {
                            skipChangeQuantityCheck = false;
                            skipChangeArticleCausalCheck = false;
                        }
                    }
                }
            }
        }

        private void RemoveMenuSupplements(TransMenu menu)
        {
            RemoveArticlesSupplements(menu.GetItems(QUAVORIX.FrontEnd.BusinessLogic.TransItem.ItemTypes.TransArticle, true));
        }

        /// <summary>
        /// Only the Supplement type is processed. Each parent's children are removed after the
        /// before-delete hook is consulted, and then any child still in the list that is not
        /// deleted is deleted as an orphan. During a multi-select move nothing happens.
        /// </summary>
        private void RemoveArticlesSupplements(ArrayList items)
        {
            if (SplitInProgress && BL.SM?.CurrentActionKey == QUAVORIX.FrontEnd.BusinessLogic.SplitManager.SplitKeyType.MULTI_SELECT_ITEMS_TO_MOVE)
            {
                return;
            }

            var additionTypes = new List<DbAddition.AdditionTypes>();
            additionTypes.Add(DbAddition.AdditionTypes.Supplement);

            foreach (DbAddition.AdditionTypes additionType in additionTypes)
            {
                foreach (TransArticle mainArticle in items)
                {
                    if (IsParent(mainArticle, additionType))
                    {
                        // need to copy the Dependanct-IDs, because child-items can be deleted from parent while iterating through Dependacnt items 
                        List<long> currentDependantIds = new List<long>();
                        foreach (long id in mainArticle.DependantItems)
                        {
                            currentDependantIds.Add(id);
                        }
                        Transaction transaction = mainArticle.OwnerTransaction;
                        int nChildsToDelete = 0;
                        int nChildsDeleted = 0;

                        // A stale ID whose item no longer exists is simply dropped from the
                        // parent's list.
                        foreach (long dependantId in currentDependantIds)
                        {
                            TransItem dependantItem = transaction.GetItem(dependantId);
                            // Delete all childs
                            if (dependantItem == null)
                            {
                                mainArticle.DependantItems.Remove(dependantId);
                                continue;
                            }
                            else if (dependantItem != null && dependantItem.ItemType == TransItem.ItemTypes.TransArticle && IsChild((TransArticle)dependantItem, additionType))
                            {
                                nChildsToDelete++;
                                if (BeforeDeleteAdditionSupplement(mainArticle, (TransArticle)dependantItem))
                                {
                                    // Both link directions are cut before DeleteItem, so handlers
                                    // raised by the deletion no longer see the pair as linked.
                                    dependantItem.DependantItems.Remove(mainArticle.ID);        // remove child->parent ref
                                    mainArticle.DependantItems.Remove(dependantId);             // remove parent->child ref
                                    transaction.DeleteItem(BL, dependantItem, false);
                                    nChildsDeleted += 1;
                                    AfterDeleteAdditionSupplement(mainArticle, (TransArticle)dependantItem);
                                }
                            }
                        }

                        // Delete CustomFields
                        string clfValue = mainArticle.GetCustomField(DetailsIdentifier).ToString();
                        if (additionType == DbAddition.AdditionTypes.Addition && clfValue != AdditionParent ||
                            additionType == DbAddition.AdditionTypes.Supplement && clfValue != SupplementParent)
                        {
                            Trace.Log("Inconsistent supplement/additons custom fields data!");
                        }
                        // The parent marker is removed only when no child deletion was vetoed;
                        // after a veto the parent keeps its role and its remaining links.
                        if (nChildsDeleted == nChildsToDelete)
                        {
                            mainArticle.DeleteCustomField(DetailsIdentifier);
                        }
                    }
                }

                // delete orphan children (in case of OnAfterDeleteItem for parent !)
                foreach (TransArticle childArticle in items)
                {
                    if (!childArticle.Deleted && IsChild(childArticle, additionType))
                    {
                        childArticle.DependantItems.Clear();
                        childArticle.OwnerTransaction.DeleteItem(BL, childArticle, false);
                        Trace.TrcFull("Item " + childArticle.GetHashCode() + " " + childArticle.Data.Code + " " + childArticle.GetDescription(BL) + " has been removed as orphan!");
                    }
                }
            }
        }

        /// <summary>
        /// New articles get their supplements, and new discounts are checked and cascaded; other
        /// item types are ignored.
        /// </summary>
        private void PM_OnAfterAddItem(TransItem item)
        {
            if (item.OwnerTransaction.ProductionCenter != null)
            {
                Trace.TrcFull("Plugin.Additions: OnAfterAddItem skipped");

                // skip plugin for Basic Forms
                return;
            }

            Trace.TrcFull("Plugin.Additions: OnAfterAddItem");

            switch (item.ItemType)
            {
                /// if the added item is an article, add the addition / supplement if any
                case TransItem.ItemTypes.TransArticle:
                    CheckArticleSupplements((TransArticle)item);
                    break;
                case TransItem.ItemTypes.TransDiscount:
                    ManageDiscountAdd((TransDiscount)item);
                    break;
            }
        }

        /// <summary>
        /// A deleted menu loses its articles' supplements, a deleted article loses its links, and a
        /// deleted discount has its copies removed from supplements.
        /// </summary>
        private void PM_OnAfterDeleteItem(TransItem item)
        {
            if (item.OwnerTransaction.ProductionCenter != null)
            {
                Trace.TrcFull("Plugin.Additions: OnAfterDeleteItem skipped");

                // skip plugin for Basic Forms
                return;
            }

            Trace.TrcFull("Plugin.Additions: OnAfterDeleteItem");

            switch (item.ItemType)
            {
                case TransItem.ItemTypes.TransMenu:
                    RemoveArticlesSupplements(item.GetItems(QUAVORIX.FrontEnd.BusinessLogic.TransItem.ItemTypes.TransArticle, true));
                    break;
                /// if article of menu subitem is deleted ... reactivate the whole basic form
                /// so that a new check is made on the next retrieve
                case TransItem.ItemTypes.TransArticle:
                    if (item.DependantItems.Count > 0)
                    {
                        // After this the children still list the deleted article, but it no longer
                        // lists them, so GetParent returns null for those children and
                        // PM_OnBeforeDeleteItem no longer protects them.
                        item.DependantItems.Clear();
                    }
                    TransArticle transArt = (TransArticle)item;
                    if (transArt.BelongsToMenu)
                    {
                        ReactivateOwnerMenuSupplements(transArt);
                    }
                    break;
                case TransItem.ItemTypes.TransDiscount:
                    CascadeDiscountOperationToOwnerAdditions((TransDiscount)item, DiscountOperation.Remove);
                    break;
            }
        }

        /// <summary>
        /// Overwrites abortOperation with false first. A child can then be deleted only when
        /// GetParent finds no parent, so existing children disappear only through their parent;
        /// discount deletions go through ManageDiscountRemove.
        /// </summary>
        private void PM_OnBeforeDeleteItem(TransItem item, ref bool abortOperation)
        {
            if (item.OwnerTransaction.ProductionCenter != null)
            {
                Trace.TrcFull("Plugin.Additions: OnBeforeDeleteItem skipped");

                // skip plugin for Basic Forms
                return;
            }

            Trace.TrcFull("Plugin.Additions: OnBeforeDeleteItem");

            TransArticle transArticle = item as TransArticle;

            abortOperation = false;
            if (transArticle != null && IsChild(transArticle))
            {
                abortOperation = GetParent(transArticle) != null;
            }
            else if (item.ItemType == TransItem.ItemTypes.TransDiscount)
            {
                ManageDiscountRemove((TransDiscount)item, ref abortOperation);
            }
        }

        /// <summary>
        /// Acts only when the owning menu has a manual price. It clears the manual price,
        /// recalculates the unit price and re-checks supplements for the menu's other articles;
        /// articles that are already parents are left as they are by CheckArticleSupplements.
        /// </summary>
        private void ReactivateOwnerMenuSupplements(TransArticle transArt)
        {
            // The caller checks BelongsToMenu first, so a TransMenu owner is expected here.
            TransMenu owner = (TransMenu)transArt.GetOwner(TransItem.ItemTypes.TransMenu);

            if (owner.ManualPrice)
            {
                owner.ManualPrice = false;
                owner.CalculateUnitPrice(BL);

                // check supplements and do not check again transaction item
                foreach (TransArticle art in owner.GetItems(QUAVORIX.FrontEnd.BusinessLogic.TransItem.ItemTypes.TransArticle, true))
                {
                    if (art != transArt)
                    {
                        CheckArticleSupplements(art);
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds the supplements of the given (or all) menu articles and compares the menu price
        /// plus supplements with the regular full price. When the full price is lower on a
        /// non-fixed menu, it strips the supplements and caps the menu price; it then asks for a
        /// total and promotion pass.
        /// </summary>
        private void RecalculateMenuPrice(TransMenu transMenu, List<ArticleFingerprint> recalculationCandidates)
        {
            if (transMenu != null)
            {
                if (transMenu.OwnerTransaction.StornoDetails != null
                    || transMenu.OwnerTransaction.MergeInProgress
                    )
                {
                    // no recalculations or own sub-transactions during merges
                    return;
                }

                // The price is captured as a set price for the current price level before
                // ManualPrice is cleared below, because clearing it changes how CalculateUnitPrice
                // works.
                if (transMenu.ManualPrice && transMenu.Prices.Length == 0)
                {
                    // we are here because: transaction retrieved from table and menu has a set price, now we "need" to examine the articles
                    // save the present price, which we suppose to be the good one. Standard code CalculateUnitPrice would divide the sum anyway with this number.
                    transMenu.MutableSetPrice(BL, transMenu.OwnerTransaction.Pricelevel.ID, transMenu.CalculateUnitPrice(BL));
                }

                /// first of all, update the unit price
                transMenu.ManualPrice = false;
                transMenu.CalculateUnitPrice(BL);

                // With candidates, only the articles matching the changed fingerprints are
                // rebuilt; with null, every article in the menu is rebuilt.
                ArrayList articles = recalculationCandidates != null
                    ? MenuFingerprint.GetMenuArticles(transMenu, recalculationCandidates)
                    : transMenu.GetItems(typeof(TransArticle), true);

                /// then, remove the supplements - the ones with their own general or menu-pricelevel settings
                /// and recreate the supplements, so that their prices can be estimated, to be able to calculate the meal's total
                RemoveArticlesSupplements(articles);
                CheckArticlesSupplements(articles);

                /// then - should the total price be evaluated as the offer price, increasing the unit price if required?
                decimal menuCurrentPrice = transMenu.GetMenuPrice(BL);

                // When GetMenuPrice returns decimal.MaxValue, no sum is built and the value stays
                // at MaxValue, so any finite offer price compares as lower below.
                if (menuCurrentPrice < decimal.MaxValue)
                {
                    /// by default, we want to evaluate supplements
                    menuCurrentPrice = transMenu.GetMenuPrice(BL) * transMenu.GetQuantity(BL);

                    foreach (TransArticle discountOwner in transMenu.GetItems(QUAVORIX.FrontEnd.BusinessLogic.TransItem.ItemTypes.TransArticle, true))
                    {
                        // Fixed-price menus skip this re-check, but their existing supplements are
                        // still summed.
                        if (transMenu.Data.PriceType != DbMenu.Prices.Fixed)
                        {
                            CheckArticleSupplements(discountOwner);
                        }

                        /// even if no addition/supplement exists ... evaluate the QUAVORIX object model, as stated in the previous line
                        if (MayBeParent(discountOwner)
                            && IsSupplementParent(discountOwner)
                            )
                        {
                            /// then, evaluate the supplement price contribution also for those articles which do not have discounting in place
                            foreach (long dependantId in discountOwner.DependantItems)
                            {
                                TransItem dependantItem = transMenu.OwnerTransaction.GetItem(dependantId);

                                if (dependantItem != null && dependantItem.ItemType == TransItem.ItemTypes.TransArticle)
                                {
                                    TransArticle dependantArticle = dependantItem as TransArticle;

                                    if (IsSupplementChild(dependantArticle))
                                    {
                                        menuCurrentPrice += dependantArticle.GetTotalPrice(BL);
                                    }
                                }
                            }
                        }
                    }
                }

                // Continuing the example, a regular full price of 21 is below 23, so on a
                // non-fixed menu the supplements are removed and, without a causal, the unit menu
                // price becomes 21 / 2 = 10.5.
                decimal menuOfferPrice = transMenu.GetRegularArticlesFullPrice(BL);

                /// the "offer" price may be allowed to sum up only additions / supplements prices
                /// when added, or even when compared to the "fixed" price of the menu
                /// in the future we may eventually separate the cases
                if (menuOfferPrice < menuCurrentPrice && transMenu.Data.PriceType != DbMenu.Prices.Fixed)
                {
                    /// purge the supplements.
                    /// created - a second time in some cases - at a further stage (i.e. calc. promotions)
                    RemoveMenuSupplements(transMenu);

                    /// increase the unit price forcefully, only if the cause is not another one
                    /// other plugins. QUAVORIX.
                    if (transMenu.ArticleCausal == null)
                    {
                        transMenu.SetMenuPrice(menuOfferPrice / transMenu.GetQuantity(BL));
                    }
                }

                // Set whenever a recalculation ran, even when the price was not capped, so
                // PM_OnAfterCalculateTransTotal makes one more pass.
                _recalculateTotalAndPromos = true;
            }
        }

        /// <summary>
        /// Supplement lookup depends on the price level, so all articles are stripped and rebuilt
        /// against the new level.
        /// </summary>
        private void PM_OnAfterPricelevelChange(Transaction transaction)
        {
            Trace.TrcFull("Plugin.Additions: OnAfterPricelevelChange");

            if (transaction != null)
            {
                ArrayList articles = transaction.GetItems(QUAVORIX.FrontEnd.BusinessLogic.TransItem.ItemTypes.TransArticle, true);

                RemoveArticlesSupplements(articles);
                CheckArticlesSupplements(articles);
            }
        }

        /// <summary>
        /// Voids the selected item or the last article or menu, with the supplements taken off
        /// before the void and rebuilt after it. For a child article nothing is done, but the key
        /// is still reported as processed, so a child cannot be voided with these keys.
        /// </summary>
        private bool ProcessVoidOperations(KeyData key)
        {
            bool processed = false;
            TransItem itemToUndo = null;

            if (key.FunctionCode == KeyData.KeyVoidArticle || key.FunctionCode == KeyData.KeyVoidOnlyLast)
            {
                itemToUndo = key.FunctionCode == KeyData.KeyVoidArticle
                    ? BL.CurrentTransaction.GetSelected()
                    : BL.GetLastTransArticleOrTransMenu();

                if (itemToUndo != null
                    && (    itemToUndo.ItemType == TransItem.ItemTypes.TransMenu
                         || itemToUndo.ItemType == TransItem.ItemTypes.TransArticle)
                    )
                {
                    TransArticle article = itemToUndo as TransArticle;
                    TransMenu menu = itemToUndo as TransMenu;

                    // For a menu, every article inside it is treated as affected.
                    ArrayList articles = article != null
                        ? new ArrayList { article }
                        : menu.GetItems(typeof(TransArticle), true);

                    // a supplement cannot be voided in this way
                    if (menu == null && IsChild(article))
                    {
                        // we retreat, and let other plugins/TCN process the selection, although with no visible result
                    }
                    else
                    {
                        RemoveArticlesSupplements(articles);

                        switch (key.FunctionCode)
                        {
                            case KeyData.KeyVoidArticle:
                                ProcessVoidArticleKey();
                                break;
                            case KeyData.KeyVoidOnlyLast:
                                ProcessVoidOnlyLastKey();
                                break;
                        }

                        // Rebuilding runs for every affected article, but AddArticleSupplement
                        // proceeds only for articles whose Deleted flag is false.
                        foreach (TransArticle affectedArticle in articles)
                        {
                            CheckArticleSupplements(affectedArticle);
                        }

                        /// do not remove supplements again, since voiding changes structures such as list indexes ... which changes matches
                        bool stub = false;

                        // The delete-operator ID is read after the void, and the same value is
                        // passed as current and new, so the handler copies it onto the rebuilt
                        // children.
                        int newValue = itemToUndo.ItemType == TransItem.ItemTypes.TransArticle ? article.DeleteOperatorID : menu.DeleteOperatorID;
                        PM_OnBeforeChangeDeleteOperatorID(itemToUndo, newValue, newValue, ref stub);


                        BL.RefreshTransactionItems();
                    }

                    processed = true;   // although no visible result
                }
            }

            return processed;
        }

        /// <summary>
        /// Handles the key only when its parameter converts to false, the selection is an article
        /// and permission is granted. Children are left unchanged but the key still counts as
        /// processed; other articles are stripped, negated through the reflected BLogic method and
        /// rebuilt.
        /// </summary>
        protected bool ProcessNegativeArticle(KeyData key)
        {
            bool processed = false;
            TransArticle transArticle = BL.CurrentTransaction.GetSelected() as TransArticle;

            if (   !Convert.ToBoolean(key.FunctionParameter)
                 && transArticle != null
                 && BL.CheckPermission("NegativeArticle")
                )
            {
                if (   !IsAdditionChild(transArticle)
                     && !IsSupplementChild(transArticle)
                    )
                {
                    ArrayList articles = new ArrayList { transArticle };
                    RemoveArticlesSupplements(articles);

                    miProcessNegativeArticleKey.Invoke(BL, new object[] { false });
                    CheckArticleSupplements(transArticle);
                }

                processed = true;
            }

            return processed;
        }


        /// <summary>
        /// Targets the selected article, or the last top-level TransArticle of the current
        /// transaction, so articles inside menus are not found in last-article mode. Children are
        /// left unchanged but counted as processed, and other articles are stripped, given the
        /// causal by reflection and rebuilt.
        /// </summary>
        private bool ProcessArticleCausal(int causalId, DbArticleCausal.Types causalType, bool applyOnLastArticle)
        {
            bool processed = false;
            TransArticle transArticle = null;

            if (!applyOnLastArticle)
            {
                transArticle = BL.CurrentTransaction.GetSelected() as TransArticle;
            }
            else
            {
                // If no top-level item is a TransArticle, the scan ends with null, nothing is done
                // and the key is not processed.
                for (int transItemIndex = BL.CurrentTransaction.SubItemsCount - 1; transItemIndex >= 0; transItemIndex--)
                {
                    transArticle = BL.CurrentTransaction[transItemIndex] as TransArticle;
                    if (transArticle != null)
                    {
                        break;
                    }
                }
            }

            if (transArticle != null)
            {
                if (    !IsAdditionChild(transArticle)
                     && !IsSupplementChild(transArticle)
                    )
                {
                    ArrayList articles = new ArrayList { transArticle };
                    RemoveArticlesSupplements(articles);

                    miProcessArticleCausal.Invoke(BL, new object[] { causalId, causalType, false, applyOnLastArticle });
                    CheckArticleSupplements(transArticle);
                }

                processed = true;
            }

            return processed;
        }

        /// <summary>
        /// Checks permissions in order: VoidArticle, then DeleteChangeItemsOfOtherOp for another
        /// operator's item, then VoidSuspendedItem for suspended items. Any failure returns
        /// silently, except for a missing selection, which shows a warning.
        /// </summary>
        private void ProcessVoidArticleKey()
        {
            if (!BL.CheckPermission("VoidArticle"))
            {
                return;
            }

            TransItem selectedItem = BL.CurrentTransaction.GetSelected();

            if (selectedItem == null)
            {
                BL.MsgWarning(Trl.T("No article selected"), int.MaxValue);
                return;
            }

            if (BL.CurrentOperator != null)
            {
                if (selectedItem.OperatorID != BL.CurrentOperator.ID
                  && !BL.CheckPermission("DeleteChangeItemsOfOtherOp"))
                {
                    return;
                }
            }

            if (selectedItem.Suspended && !BL.CheckPermission("VoidSuspendedItem"))
            {
                return;
            }

            BL.VoidItem(selectedItem, "VoidArticle");
        }

        /// <summary>
        /// Unlike ProcessVoidArticleKey, there is no check for suspended items here.
        /// </summary>
        private void ProcessVoidOnlyLastKey()
        {
            if (BL.CurrentTransaction.SubItemsCount > 0)
            {
                if (!BL.CheckPermission("VoidLastItem"))
                {
                    return;
                }

                TransItem item = BL.GetLastTransArticleOrTransMenu();
                if (item != null)
                {
                    if (BL.CurrentOperator != null)
                    {
                        if (item.OperatorID != BL.CurrentOperator.ID
                          && !BL.CheckPermission("DeleteChangeItemsOfOtherOp"))
                        {
                            return;
                        }
                    }

                    BL.VoidItem(item, "VoidLastItem");
                }
            }
        }

        /// <summary>
        /// Only the Discarded causal is refused on a child; other causals may be set on it
        /// directly. A causal set on a parent, including null, is copied onto each of its children.
        /// </summary>
        private void PM_OnBeforeChangeArticleCausal(TransArticle article, ArticleCausalData causal, ref bool abortOperation)
        {
            Trace.TrcFull("Plugin.Additions: OnBeforeChangeArticleCausal");

            if (skipChangeArticleCausalCheck)
            {
                return;
            }

            if (article != null)
            {
                if (IsChild(article) && causal != null && causal.Causal.CausalType == DbArticleCausal.Types.Discarded)
                {
                    BL.MsgWarning(Trl.T("Addition / supplement cannot be discarded"), int.MaxValue);

                    abortOperation = true;
                    return;
                }

                if (IsParent(article))
                {
                    foreach (long dependantId in article.DependantItems)
                    {
                        TransItem dependantItem = article.OwnerTransaction.GetItem(dependantId);
                        if (dependantItem != null && dependantItem.ItemType == TransItem.ItemTypes.TransArticle)
                        {
                            TransArticle dependantArticle = (TransArticle)dependantItem;

                            if (IsChild(dependantArticle))
                            {
                                // The flag is set per child, so the copied causal is neither
                                // refused nor cascaded again when the child's own change event
                                // fires.
                                skipChangeArticleCausalCheck = true;
                                try
                                {
                                    dependantArticle.SetArticleCausal(BL, causal);
                                }
                                finally
                                {
                                    skipChangeArticleCausalCheck = false;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// A child's quantity may be changed only to its parent's current quantity, and the refusal
        /// is only logged. A parent's new quantity is copied to its children, and their discount
        /// amounts are rescaled to match.
        /// </summary>
        private void PM_OnBeforeChangeTransItemQuantity(TransItem item, decimal newQuantity, ref bool abortOperation)
        {
            if (item.OwnerTransaction.ProductionCenter != null)
            {
                Trace.TrcFull("Plugin.Additions: OnBeforeChangeTransItemQuantity skipped");

                // skip plugin for Basic Forms
                return;
            }

            Trace.TrcFull("Plugin.Additions: OnBeforeChangeTransItemQuantity");

            if (skipChangeQuantityCheck)
            {
                return;
            }

            TransArticle transArticle = item as TransArticle;
            if (transArticle != null && IsChild(transArticle))
            {
                TransArticle parent = GetParent(transArticle);
                // A child without a findable parent cannot change quantity at all.
                if (parent == null || parent.GetQuantity(BL) != newQuantity)
                {
                    Trace.Log(Trl.T("Addition / supplement quantity cannot be changed"));
                    abortOperation = true;
                }
            }
            else if (transArticle != null && IsParent(transArticle))
            {
                foreach (long dependantId in transArticle.DependantItems)
                {
                    TransItem dependantItem = item.OwnerTransaction.GetItem(dependantId);

                    if (dependantItem != null && dependantItem.ItemType == TransItem.ItemTypes.TransArticle)
                    {
                        TransArticle dependantArticle = (TransArticle)dependantItem;

                        if (IsChild(dependantArticle))
                        {
                            skipChangeQuantityCheck = true;
                            try
                            {
                                decimal currentQuantity = dependantArticle.GetQuantity(BL);
                                dependantArticle.SetQuantity(BL, newQuantity);

                                DiscountValue v;

                                for (int k = 0; k < dependantArticle.DiscountValues.Count; k++)
                                {
                                    v = dependantArticle.DiscountValues[k];
                                    v.Quantity = newQuantity;
                                    // Example: a 1.50 discount at quantity 2 changed to quantity 3
                                    // becomes 1.50 / 2 * 3 = 2.25, rounded with BL.CentFactor.
                                    v.Amount = Util.Round(v.Amount / currentQuantity * newQuantity, BL.CentFactor);

                                    // On a storno transaction with a negative new quantity, the
                                    // rescaled amount also changes sign.
                                    if (item.OwnerTransaction.IsStornoTransaction)
                                    {
                                        if (0 > newQuantity)
                                        {
                                            v.Amount = -v.Amount;
                                        }
                                    }
                                }
                            }
                            finally
                            {
                                skipChangeQuantityCheck = false;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// After a sign change, a child's stored total price is flipped explicitly, for example
        /// 2.50 becomes -2.50. If it then reports a taxable amount other than decimal.MinValue,
        /// that amount is recomputed from the new price.
        /// </summary>
        private void PM_OnAfterChangeItemSign(TransItem item)
        {
            TransArticle transArticle = item as TransArticle;
            if (transArticle != null && IsChild(transArticle))
            {
                transArticle.SetTotalPrice(transArticle.GetTotalPrice(BL) * -1);

                if (transArticle.GetTaxableAmount(BL) != decimal.MinValue)
                {
                    /// reset the overriden value, so that the calculated value is used again
                    fiOverridenTaxableAmount.SetValue(transArticle, decimal.MinValue);
                    /// call taxable amount getter, which will reset the calculated value to the new amount
                    transArticle.SetTaxableAmount(transArticle.GetTaxableAmount(BL));
                }
            }
        }

        /// <summary>
        /// Uses skipChangeQuantityCheck as its re-entrancy guard. Voiding a child directly is
        /// refused with a warning, while a parent's new value is copied onto each child.
        /// </summary>
        private void PM_OnBeforeChangeDeleteOperatorID(TransItem item, int currentValue, int newValue, ref bool abortOperation)
        {
            Trace.TrcFull("Plugin.Additions: OnBeforeChangeDeleteOperatorId");

            if (skipChangeQuantityCheck)
            {
                return;
            }

            TransArticle transArticle = item as TransArticle;
            if (transArticle != null)
            {
                if (IsChild(transArticle))
                {
                    BL.MsgWarning(Trl.T("Addition / supplement cannot be voided"), int.MaxValue);
                    abortOperation = true;
                }
                else if (IsParent(transArticle))
                {
                    foreach (long dependantId in transArticle.DependantItems)
                    {
                        TransItem dependantItem = transArticle.OwnerTransaction.GetItem(dependantId);
                        if (dependantItem != null && dependantItem.ItemType == TransItem.ItemTypes.TransArticle)
                        {
                            TransArticle dependantArticle = (TransArticle)dependantItem;

                            if (IsChild(dependantArticle))
                            {
                                skipChangeQuantityCheck = true;
                                try
                                {
                                    dependantArticle.SetDeleteOperatorID(BL, newValue);
                                }
                                finally
                                {
                                    skipChangeQuantityCheck = false;
                                }
                            }
                        }
                    }
                }
            }
            else if (item.ItemType == TransItem.ItemTypes.TransMenu)
            {
                bool stub = false;
                foreach (TransArticle article in item.GetItems(TransItem.ItemTypes.TransArticle, true))
                {
                    PM_OnBeforeChangeDeleteOperatorID(article, currentValue, newValue, ref stub);
                }
            }
        }

        /// <summary>
        /// Recalculates a menu's price when its fingerprint changed, and never changes the totals
        /// passed by ref or the processed flag. It does nothing for basic forms, during promotion
        /// calculation, for suspending transactions, for non-menu items and during a recalculation
        /// already running.
        /// </summary>
        private void PM_OnBeforeCalculateTransTotalOnItem(TransItem item, ref decimal subTotal, ref decimal notPrintedTotal, ref decimal nonFoodAmount, ref bool processed)
        {
            if (item.OwnerTransaction.ProductionCenter != null)
            {
                Trace.TrcFull("Plugin.Additions: OnBeforeCalculateTransTotalOnItem skipped");

                // skip plugin for Basic Forms
                return;
            }

            if (BL.PRM.CalculatePromotionsInProgress)
            {
                Trace.TrcFull("Plugin.Additions: OnBeforeCalculateTransTotalOnItem skipped because Calculate Promotions is in Progress");

                // skip plugin while PRM.CalculatePromotions executes
                return;
            }

            Trace.TrcFull("Plugin.Additions: OnBeforeCalculateTransTotalOnItem");

            if (   !IsSuspending(item.OwnerTransaction)
                && item.ItemType == TransItem.ItemTypes.TransMenu 
                && !recalculatingMenuTotal
                )
            {
                // Menu prices are recalculated only outside the total state, unless _isInZensaro is
                // set.
                if (!BL.InTotalState || _isInZensaro /* this  enables parts of the CalcTotalOnItem codes for Zensaro, during Zensaro.EVT_QRY */)
                {
                    try
                    {
                        MenuFingerprint menuFingerprint = new MenuFingerprint((TransMenu)item);
                        List<ArticleFingerprint> recalculationCandidates = null;

                        // A menu seen for the first time is recalculated with
                        // recalculationCandidates still null, which means every article; later it
                        // is recalculated only when FindChangedArticles reports changes.
                        if (   !this.CheckedMenusSnapshot.ContainsKey(item.ID)
                            || menuFingerprint.FindChangedArticles(this.CheckedMenusSnapshot[item.ID], out recalculationCandidates))
                        {
                            // The snapshot is stored before recalculating, so the nested total
                            // calculations inside the recalculation compare against the new state.
                            this.CheckedMenusSnapshot[item.ID] = menuFingerprint;
                            this.recalculatingMenuTotal = true;
                            RecalculateMenuPrice((TransMenu)item, recalculationCandidates);
                        }
                    }
                    finally
                    {
                        this.recalculatingMenuTotal = false;
                    }
                }
                else if (this.IsSplitInProgress)
                {
                    ArrayList articles = item.GetItems(typeof(TransArticle), true);
                    RemoveArticlesSupplements(articles);
                    CheckArticlesSupplements(articles);
                }
            }
        }

        /// <summary>
        /// Snapshots are keyed by item ID, so they are cleared per transaction to keep a closed
        /// transaction's entries from suppressing recalculation in the next one.
        /// </summary>
        private void PM_OnAfterCloseTransaction(Transaction transaction)
        {
            this.CheckedMenusSnapshot.Clear();
        }

        /// <summary>
        /// Runs only for the current transaction, outside a menu recalculation and while it is not
        /// suspending; it refreshes the item list each time.
        /// </summary>
        private void PM_OnAfterCalculateTransTotal(Transaction transaction, ref decimal subtotal)
        {
            if (BL != null && BL.CurrentTransaction != null && BL.CurrentTransaction == transaction)
            {
                if (!recalculatingMenuTotal && !IsSuspending(transaction))
                {
                    if (_recalculateTotalAndPromos)
                    {
                        // The flag is cleared before the nested CalculateTransTotal, which comes
                        // back into this handler; with the flag already false, that nested call
                        // only refreshes instead of recalculating again.
                        _recalculateTotalAndPromos = false;
                        transaction.CalculateTransTotal();
                        if (transaction.CalculateAllPromotions)
                        {
                            BL.PRM.CalculatePromotions(transaction);
                        }
                    }
                    BL.RefreshTransactionItems();
                }
            }
        }

        #region Split management methods

        /// <summary>
        /// Based on the UI only: true when any visible form implements ISplitForm, whatever the
        /// SplitInProgress flag says.
        /// </summary>
        private bool IsSplitInProgress
        {
            get
            {
                foreach (System.Windows.Forms.Form form in UserInterfaceHelper.VisibleForms)
                {
                    if (form is ISplitForm)
                    {
                        return true;
                    }
                }

                return false;
            }
        }

        /// <summary>
        /// Voided items are left to the standard split. Articles are added together with their
        /// supplements, and menus are added after their supplements are stripped. A selected child
        /// only triggers a warning, and true is returned for every article and menu.
        /// </summary>
        private bool PM_OnSplitMoveItem(TransItem item, ref ArrayList itemsToMove)
        {
            Trace.TrcFull("Plugin.Additions: OnSplitMoveItem");

            bool addToSplit = false;

            if (item.OwnerTransaction.DeletedSubItems.Contains(item))
            {
                /// voided articles spliting is left to QUAVORIX codes
                addToSplit = true;
            }
            else
            {
                TransArticle transArticle = item as TransArticle;

                if (transArticle != null)
                {
                    // An unselected child does not enter this branch; it goes through the else
                    // path, where it has no children to add and is added itself.
                    if (IsChild(transArticle) && transArticle.Selected)
                    {
                        // cannot move additions or supplements to another table
                        TransArticle mainArticle = GetParent(transArticle);

                        // Without a parent the child is only logged and not added, yet addToSplit
                        // still becomes true.
                        if (mainArticle == null)
                        {
                            Trace.Log("Error: could not find addition/supplement parent of item {0}", transArticle.ID);
                        }
                        else
                        {
                            BL.MsgWarning(Trl.T("Warning: supplements/additions cannot be moved directly: article {0}\nwill be automatically moved along with its main article {1}"
                                , transArticle.Data.Code + " - " + transArticle.Data.Description
                                , mainArticle.Data.Code + " - " + mainArticle.Data.Description), int.MaxValue);

                            var spm = (BL.SM);
                            // In multi-select move mode the warning is shown and the method
                            // returns true at once, leaving the move to the split manager.
                            if (spm?.CurrentActionKey == SplitManager.SplitKeyType.MULTI_SELECT_ITEMS_TO_MOVE)
                            {
                                ///functionality imlemented by default, non controlled
                                return true;
                            }
                        }
                    }
                    else
                    {
                        MoveArticlesSupplements(transArticle, ref itemsToMove);
                        itemsToMove.Add(transArticle);
                    }

                    addToSplit = true;
                }

                TransMenu transMenu = item as TransMenu;
                if (transMenu != null)
                {
                    RemoveArticlesSupplements(transMenu.GetItems(QUAVORIX.FrontEnd.BusinessLogic.TransItem.ItemTypes.TransArticle, true));
                    itemsToMove.Add(transMenu);
                    addToSplit = true;
                }
            }

            return addToSplit;
        }

        /// <summary>
        /// Adds a parent's existing supplement children to the move list; any dependant that is
        /// missing or is not a child is logged. During a multi-select move nothing happens.
        /// </summary>
        private void MoveArticlesSupplements(TransArticle transArticle, ref ArrayList itemsToMove)
        {
            if (SplitInProgress && BL.SM?.CurrentActionKey == QUAVORIX.FrontEnd.BusinessLogic.SplitManager.SplitKeyType.MULTI_SELECT_ITEMS_TO_MOVE)
            {
                return;
            }

            if (IsParent(transArticle))
            {
                foreach (long dependantId in transArticle.DependantItems)
                {
                    TransArticle dependantArticle = transArticle.OwnerTransaction.GetItem(dependantId) as TransArticle;
                    if (dependantArticle != null && IsChild(dependantArticle))
                    {
                        itemsToMove.Add(dependantArticle);
                    }
                    else
                    {
                        Trace.Log("Warning: could not find item {0}, depending from item {1}", dependantId, transArticle.ID);
                    }
                }
            }
        }
        #endregion


        internal static bool IsAdditionChild(TransArticle art)
        {
            return IsChild(art, DbAddition.AdditionTypes.Addition);
        }

        internal static bool IsAdditionParent(TransArticle art)
        {
            return IsParent(art, DbAddition.AdditionTypes.Addition);
        }

        internal static bool IsSupplementChild(TransArticle art)
        {
            return IsChild(art, DbAddition.AdditionTypes.Supplement);
        }

        internal static bool IsSupplementParent(TransArticle art)
        {
            return IsParent(art, DbAddition.AdditionTypes.Supplement);
        }

        /// <summary>
        /// Compares the single role field; the Supplement type maps to the supplement parent value
        /// and any other type to the addition parent value. A missing field gives false.
        /// </summary>
        internal static bool IsParent(TransArticle art, DbAddition.AdditionTypes additionType)
        {
            string value = additionType == DbAddition.AdditionTypes.Supplement ? SupplementParent : AdditionParent;
            return art.GetCustomField(DetailsIdentifier) != null && art.GetCustomField(DetailsIdentifier).ToString() == value;
        }

        /// <summary>
        /// Same comparison for the child role values.
        /// </summary>
        internal static bool IsChild(TransArticle art, DbAddition.AdditionTypes additionType)
        {
            string value = additionType == DbAddition.AdditionTypes.Supplement ? SupplementChild : AdditionChild;
            return art.GetCustomField(DetailsIdentifier) != null && art.GetCustomField(DetailsIdentifier).ToString() == value;
        }

        internal static bool IsParent(TransArticle art)
        {
            return IsSupplementParent(art) || IsAdditionParent(art);
        }

        internal static bool IsChild(TransArticle art)
        {
            return IsSupplementChild(art) || IsAdditionChild(art);
        }

        /// <summary>
        /// Returns the first article listed in the child's dependants that also lists the child
        /// back. It returns null when the link is one-sided, for example after PM_OnAfterDeleteItem
        /// cleared a parent's list.
        /// </summary>
        private static TransArticle GetParent(TransArticle taAdditionSuppl)
        {
            TransArticle transArticleParentResult = null;
            if (IsChild(taAdditionSuppl))
            {
                TransArticle transArticleParent = null;
                foreach (long dependantId in taAdditionSuppl.DependantItems)
                {
                    transArticleParent = taAdditionSuppl.OwnerTransaction.GetItem(dependantId) as TransArticle;
                    if (transArticleParent != null)
                    {
                        foreach (long dependant in transArticleParent.DependantItems)
                        {
                            if (dependant == taAdditionSuppl.ID)
                            {
                                transArticleParentResult = transArticleParent;
                                break;
                            }
                        }
                    }
                    if (transArticleParentResult != null)
                    {
                        break;
                    }
                }
            }
            return transArticleParentResult;
        }

        /// <summary>
        /// Walks the menu's TransMenuItem entries and their direct sub-items; non-article entries
        /// become null, for which the article overload returns an empty list.
        /// </summary>
        private static ArrayList GetSupplementChildren(TransMenu transMenu)
        {
            ArrayList supplements = new ArrayList();

            for (int menuItemIndex = 0; menuItemIndex < transMenu.SubItemsCount; menuItemIndex++)
            {
                TransMenuItem tmi = transMenu[menuItemIndex] as TransMenuItem;
                if (tmi != null)
                {
                    for (int articleIndex = 0; articleIndex < tmi.SubItemsCount; articleIndex++)
                    {
                        TransArticle ta = tmi[articleIndex] as TransArticle;

                        supplements.AddRange(GetSupplementChildren(ta));
                    }
                }
            }

            return supplements;
        }

        /// <summary>
        /// Returns only dependants that still exist in the transaction, are articles and pass
        /// IsSupplementOf against this owner; non-supplement parents yield an empty list.
        /// </summary>
        private static ArrayList GetSupplementChildren(TransArticle transArticle)
        {
            ArrayList supplements = new ArrayList();
            if (transArticle != null && IsSupplementParent(transArticle))
            {
                foreach (long dependantId in transArticle.DependantItems)
                {
                    TransItem transItemRelated = transArticle.OwnerTransaction.GetItem(dependantId);

                    if (transItemRelated != null
                        && transItemRelated.ItemType == TransItem.ItemTypes.TransArticle
                        && IsSupplementOf(transItemRelated as TransArticle, transArticle))
                    {
                        supplements.Add(transItemRelated);
                    }
                }
            }

            return supplements;
        }

        /// <summary>
        /// Stores the owner article's hash code, and its menu's hash code when it has one;
        /// PM_OnSerializeToDbTransItemInElement writes both fields out when present.
        /// </summary>
        internal static void IdentifyAsSupplementOf(TransArticle supplementArticle, TransArticle ownerArticle)
        {
            if (supplementArticle != null && ownerArticle != null)
            {
                supplementArticle.SetCustomField("addition_article_hash_code", ownerArticle.GetHashCode());

                TransMenu ownerMenu = ownerArticle.OwnerMenu;
                if (ownerMenu != null)
                {
                    supplementArticle.SetCustomField("addition_menu_hash_code", ownerMenu.GetHashCode());
                }
            }
        }

        /// <summary>
        /// The stored article hash must equal the owner's current hash code; when the owner sits in
        /// a menu, the stored menu hash must match too.
        /// </summary>
        internal static bool IsSupplementOf(TransArticle supplementArticle, TransArticle ownerArticle)
        {
            bool ret = supplementArticle != null && ownerArticle != null;

            if (ret)
            {
                ret = SafeConvert.ToInt32(supplementArticle.GetCustomField("addition_article_hash_code")) == ownerArticle.GetHashCode();

                TransMenu ownerMenu = ownerArticle.OwnerMenu;
                if (ret && ownerMenu != null)
                {
                    ret = SafeConvert.ToInt32(supplementArticle.GetCustomField("addition_menu_hash_code")) == ownerMenu.GetHashCode();
                }
            }

            return ret;
        }

        /// <summary>
        /// Marks and cross-links the pair before AddItem, so handlers raised by the add already see
        /// the article as a supplement child. AddItem runs with promotions inhibited, and the
        /// previous inhibit setting is restored afterwards.
        /// </summary>
        internal void AddAsSupplementOf(TransArticle articleToAdd, TransArticle ownerArticle)
        {
            IdentifyAsSupplementOf(articleToAdd, ownerArticle);

            articleToAdd.DependantItems.Add(ownerArticle.ID);
            articleToAdd.SetCustomField(DetailsIdentifier, SupplementChild);

            ownerArticle.DependantItems.Add(articleToAdd.ID);
            ownerArticle.SetCustomField(DetailsIdentifier, SupplementParent);

            // Counted articles take the parent's quantity; non-counted ones keep their own.
            if (ownerArticle.GetIsCountedArticle(BL))
            {
                articleToAdd.SetQuantity(BL, ownerArticle.GetQuantity(BL));
            }


            articleToAdd.SetArticleCausal(BL, ownerArticle.ArticleCausal);

            Transaction transaction = ownerArticle.OwnerTransaction;

            /// do not think supplements are free - thus cannot be Entered/OverpriceByOpt. nor priced manually
            articleToAdd.Entered = TransItem.EnterMode.Automatic;

            // The previous inhibit value is saved so that the caller's setting is put back rather
            // than forced to false.
            bool oldValue = transaction.InhibitAllPromotions;
            transaction.InhibitAllPromotions = true;
            transaction.AddItem(BL, articleToAdd);
            transaction.InhibitAllPromotions = oldValue;
        }

        private static bool MayBeParent(TransArticle transArticle)
        {
            return !transArticle.Deleted;
        }

        /// <summary>
        /// Adds the total price of each non-excluded supplement of the menu's articles to the given
        /// total; it throws when the item is not a TransMenu. Example: 20 plus supplements of 2 and
        /// 1 gives 23.
        /// </summary>
        public static decimal TransMenuTotalPriceGetWithSupplements(BLogic bl, TransItem transItem, decimal totalPrice)
        {
            decimal total = totalPrice;

            TransMenu transMenu = transItem as TransMenu;

            if (!(transItem is TransMenu))
            {
                throw new Exception(string.Format("Item {0} is not a TransMenu, as expected to be", transItem.ID));
            }

            foreach (TransArticle transArt in GetSupplementChildren(transMenu))
            {
                if (!transArt.Excluded)
                {
                    total += transArt.GetTotalPrice(bl);
                }
            }

            return total;
        }

        /// <summary>
        /// Same as the menu version for one article's own supplements; non-articles throw.
        /// </summary>
        public static decimal TransArticleTotalPriceGetWithSupplements(BLogic bl, TransItem transItem, decimal totalPrice)
        {
            decimal total = totalPrice;

            TransArticle transArticle = transItem as TransArticle;

            if (!(transItem is TransArticle))
            {
                throw new Exception(string.Format("Item {0} is not a TransArticle, as expected to be", transItem.ID));
            }

            foreach (TransArticle transArt in GetSupplementChildren(transArticle))
            {
                if (!transArt.Excluded)
                {
                    total += transArt.GetTotalPrice(bl);
                }
            }

            return total;
        }

        /// <summary>
        /// For weighed articles it builds a weight text, or "Void" when the weight is negative, and
        /// no text for barcode-weighed items. For counted articles it shows the quantity when it is
        /// not 1, the unit of measure, and the unit price including supplements.
        /// </summary>
        public static string GetQuantityDescription(BLogic bl, TransArticle transArticle)
        {
            string quantityDescription = "";
            decimal unitPriceWithSupplements = TransArticleUnitPriceGetWithSupplements(bl, transArticle, transArticle.GetUnitPrice(bl));

            if (!transArticle.GetIsCountedArticle(bl))
            {
                if (transArticle.GetNotCountedQty(bl) < 0)
                {
                    quantityDescription = "Void";   // Unit weight, not counted: NotCountedQty < 0
                }
                else if (transArticle.WeightInput != TransArticle.WeightInputMode.Barcode)
                {
                    if (transArticle.GetIsPriceValid(bl))
                    {
                        quantityDescription = Trl.TC("{0:0.000} kg X {1:N} {2}/kg{3}",
                            transArticle.GetNotCountedQty(bl), transArticle.GetUnitPrice(bl), bl.DB.SystemParameters.SystemCurrency, (transArticle.WeightInput == TransArticle.WeightInputMode.Manual) ? Trl.TC(" Manual input") : "");
                    }
                    else
                    {
                        quantityDescription = Trl.TC("{0:0.000} kg{1}",
                            transArticle.GetNotCountedQty(bl), (transArticle.WeightInput == TransArticle.WeightInputMode.Manual) ? Trl.TC(" Manual input") : "");
                    }
                }
            }
            else
            {
                if (transArticle.GetQuantity(bl) != 1)
                {
                    // Fractional quantities get two decimals, for example 1.5 gives "1.50 ", while
                    // whole ones print as they are.
                    if (Math.Round(transArticle.GetQuantity(bl)) != transArticle.GetQuantity(bl))
                    {
                        quantityDescription += string.Format("{0} ", transArticle.GetQuantity(bl).ToString("0.00", Trl.LocalFormat));
                    }
                    else
                    {
                        quantityDescription += string.Format("{0} ", transArticle.GetQuantity(bl));
                    }
                }

                if (transArticle.UOM != null)
                {
                    quantityDescription += transArticle.UOM.DisplayDescription + " ";
                }

                if (transArticle.GetQuantity(bl) != 1)
                {
                    if (transArticle.GetIsPriceValid(bl))
                    {
                        // Articles in a crossed-price menu show only "X"; otherwise, for example,
                        // quantity 2 at 4.00 with a 0.50 supplement shows "2 ... X 4.50".
                        if (transArticle.BelongsToMenu && transArticle.OwnerMenu.Data.PriceType == DbMenu.Prices.Crossed)
                        {
                            quantityDescription += "X";
                        }
                        else
                        {
                            quantityDescription += Trl.TC("X {0:N}", unitPriceWithSupplements);
                        }
                    }
                }
            }

            return quantityDescription;
        }

        /// <summary>
        /// Adds the unit prices of the non-excluded supplements, without multiplying by quantity,
        /// so a 4.00 article with a 0.50 supplement gives 4.50.
        /// </summary>
        public static decimal TransArticleUnitPriceGetWithSupplements(BLogic bl, TransItem transItem, decimal unitPrice)
        {
            decimal total = unitPrice;

            TransArticle transArticle = transItem as TransArticle;

            if (!(transItem is TransArticle))
            {
                throw new Exception(string.Format("Item {0} is not a TransArticle, as expected to be", transItem.ID));
            }

            foreach (TransArticle transArt in GetSupplementChildren(transArticle))
            {
                if (!transArt.Excluded)
                {
                    total += transArt.GetUnitPrice(bl);
                }
            }

            return total;
        }

        /// <summary>
        /// Produces text only when the menu quantity is not 1. A crossed-price menu without an
        /// overprice correction also shows the per-menu price including supplements, and any other
        /// menu shows the quantity alone.
        /// </summary>
        public static string GetQuantityDescription(BLogic bl, TransMenu transMenu)
        {
            string quantityDescription = "";
            if (transMenu.GetQuantity(bl) != 1)
            {
                decimal unitPriceWithSupplements = TransMenuUnitPriceGetWithSupplements(bl, transMenu, transMenu.GetMenuPrice(bl));
                if (transMenu.Data.PriceType == DbMenu.Prices.Crossed && transMenu.OverpriceCorrection == 0)
                {
                    quantityDescription = Trl.TC("{0} X {1:N}", transMenu.GetQuantity(bl), unitPriceWithSupplements);
                }
                else
                {
                    quantityDescription = Trl.TC("{0} X", transMenu.GetQuantity(bl));
                }
            }

            return quantityDescription;
        }
        /// <summary>
        /// Spreads the supplements' unit price times quantity over the menu quantity. Example:
        /// price 12, quantity 2, supplements 1.00×2 and 0.50×2 give 12 + 3 / 2 = 13.5; a zero
        /// quantity returns the price unchanged.
        /// </summary>
        public static decimal TransMenuUnitPriceGetWithSupplements(BLogic bl, TransItem transItem, decimal unitPrice)
        {
            decimal total = unitPrice;

            TransMenu transMenu = transItem as TransMenu;

            if (transMenu == null)
            {
                throw new Exception(string.Format("Item {0} is not a TransMenu, as expected to be", transItem.ID));
            }

            ArrayList supplements = GetSupplementChildren(transMenu);
            decimal sumTotal = 0;
            foreach (TransArticle transArt in supplements)
            {
                if (!transArt.Excluded)
                {
                    sumTotal += (transArt.GetUnitPrice(bl) * transArt.GetQuantity(bl));
                }
            }

            if (transMenu.GetQuantity(bl) != 0)
            {
                total += sumTotal / transMenu.GetQuantity(bl);
            }

            return total;
        }

        /// <summary>
        /// Writes the stored owner-article and owner-menu hash codes into the serialized item, so
        /// IsSupplementOf links can still be matched after the transaction is read back.
        /// </summary>
        private static void PM_OnSerializeToDbTransItemInElement(XmlStringWriter writer, TransItem item)
        {
            Trace.TrcFull("Plugin.Additions: OnSerializeToDbTransItemInElement");

            if (item.ItemType == TransItem.ItemTypes.TransArticle)
            {
                TransArticle transArticle = item as TransArticle;
                if (transArticle != null)
                {
                    if (transArticle.GetCustomField("addition_article_hash_code") != null)
                    {
                        writer.WriteField("addition_article_hash_code", transArticle.GetCustomField("addition_article_hash_code"));
                    }
                    if (transArticle.GetCustomField("addition_menu_hash_code") != null)
                    {
                        writer.WriteField("addition_menu_hash_code", transArticle.GetCustomField("addition_menu_hash_code"));
                    }
                }
            }
        }

        #endregion

        #region Plugin Events

        /// <summary>
        /// Creates a fresh parent-to-child map each time data becomes available, discarding
        /// previous entries; the additions parameters are loaded only the first time.
        /// </summary>
        protected void PM_OnDataAvailable()
        {
            _additionsSupplements = new Dictionary<int, int>();
            if (additionsParameters == null)
                additionsParameters = BL.DB.SelectObject<DbAdditionsParameters>("SELECT * FROM additions_parameters WHERE id = 0", false);
        }

        /// <summary>
        /// Finds this class's private suspend and resume handlers by name, then subscribes them to
        /// every other active plugin that exposes both same-named events.
        /// </summary>
        private void PM_OnAfterPluginsInitialized()
        {
            MethodInfo miSuspendTransaction = this.GetType().GetMethod(EvtNameBeforeSuspendTransaction, BindingFlags.NonPublic | BindingFlags.Instance);
            MethodInfo miRestoreTransaction = this.GetType().GetMethod(EvtNameAfterResumeTransaction, BindingFlags.NonPublic | BindingFlags.Instance);

            Trace.Assert(miSuspendTransaction != null && miRestoreTransaction != null, "Plugin.Additions: Please check existence of plugin methods OnBeforeSuspendTransaction, OnAfterResumeTransaction");

            foreach (PluginManager.PluginData pluginData in BL.PM.ActivePlugins)
            {
                // A plugin with only one of the two events raises an exception that is caught and
                // logged, so it is skipped; CreateDelegate failures from mismatched signatures are
                // logged the same way.
                if (pluginData.Interface != this)
                {
                    try
                    {
                        EventInfo eiBeforeSuspend = pluginData.Interface.GetType().GetEvent(EvtNameBeforeSuspendTransaction);
                        EventInfo eiAfterResume = pluginData.Interface.GetType().GetEvent(EvtNameAfterResumeTransaction);

                        if (eiBeforeSuspend != null && eiAfterResume != null)
                        {
                            eiBeforeSuspend.AddEventHandler(pluginData.Interface, Delegate.CreateDelegate(eiBeforeSuspend.EventHandlerType, this, miSuspendTransaction));
                            eiAfterResume.AddEventHandler(pluginData.Interface, Delegate.CreateDelegate(eiAfterResume.EventHandlerType, this, miRestoreTransaction));
                        }
                        else if (eiAfterResume != null || eiBeforeSuspend != null)
                        {
                            throw new ApplicationException("Plugin " + pluginData.PluginName + " implements only one of events OnBeforeSuspendTransaction, OnAfterResumeTransaction; this is not compliant with additions plugin - please contact technical support");
                        }
                    }
                    catch (Exception ex)
                    {
                        Trace.LogException(ex, "Plugin.Additions: could not properly register to transaction suspend/restore events of plugin " + pluginData.Interface.GetType(), false);
                    }
                }
            }
        }

        #endregion

    }
}
