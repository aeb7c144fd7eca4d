/*
 * Attaches supplement articles to the articles and menus of a transaction and keeps them in step
 * with their parent. A parent and its supplement are linked by holding each other's ID in
 * DependantItems, and most lookups here require the link in both directions. Quantity, causal,
 * delete-operator and discount changes on a parent are copied to its supplements. Most
 * transaction-wide operations (split, suspension, price level change, causal, negative article)
 * run in the same order: remove the supplements, do the operation, add them again, recalculate
 * totals. Several instance flags are set inside try/finally while the class changes items itself,
 * so the hooks those changes trigger return early instead of reprocessing them. A per-transaction
 * cache of menu snapshots limits menu price recalculation to articles added since the last pass,
 * and the static helpers fold supplement prices into the totals and quantity text shown for
 * articles and menus.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Core.Debug;
using QUAVORIX.DbHelper;
using QUAVORIX.FrontEnd.BusinessLogic.Abstract.Contracts.Managers.SupplementsManager;
using QUAVORIX.FrontEnd.BusinessLogic.Extensions;
using QUAVORIX.FrontEnd.BusinessLogic.Managers.SupplementsManager.Data;
using QUAVORIX.FrontEnd.UserInterface;
using QUAVORIX.Promotion.Interop;
using QUAVORIX.Translation;
using static QUAVORIX.Core.DataClasses.DbDiscount;
using static QUAVORIX.Core.DataClasses.DbMenu;
using static QUAVORIX.FrontEnd.BusinessLogic.Managers.SupplementsManager.Data.Enums.DiscountOperation;
using static QUAVORIX.FrontEnd.BusinessLogic.Managers.SupplementsManager.Data.Enums;
using static QUAVORIX.FrontEnd.BusinessLogic.TransArticle;
using static QUAVORIX.FrontEnd.BusinessLogic.TransItem;
using static QUAVORIX.FrontEnd.UserInterface.Interfaces.ListBoxScrollDirection;
using static QUAVORIX.FrontEnd.UserInterface.UserInterfaceHelper;
using static QUAVORIX.Translation.Trl;
using static QUAVORIX.Utilities.SafeConvert;
using static QUAVORIX.Utilities.Util;
using static QUAVORIX.FrontEnd.BusinessLogic.Managers.SupplementsManager.Data.MenuData;

namespace QUAVORIX.FrontEnd.BusinessLogic.Managers.SupplementsManager
{
    public class SupplementsManager : ISupplementsManager
    {
        #region Private constants

        /// <summary>
        /// Custom-field key under which TryAddSupplementToTransaction stores a new supplement's
        /// unit price at the moment it is linked to its parent.
        /// </summary>
        private const string _fldOriginalUnitPrice = "original-unit-price";
        #endregion

        #region Private properties

        private readonly BLogic _bl;
        /// <summary>
        /// Reentrancy flag set while this class changes supplement quantities or delete operator
        /// IDs, or adds a supplement. While it is set, BeforeChangeTransItemQuantity and
        /// BeforeChangeDeleteOperatorID return at once, so changes the class makes itself are not
        /// handled a second time.
        /// </summary>
        private bool _isQuantityUpdatingInProgress;
        /// <summary>
        /// Set only for the duration of RecalculateMenuPrice. CanRecalculateTransactionMenu rejects
        /// any call made while it is set, so adding or removing supplements during a recalculation
        /// cannot start a nested one.
        /// </summary>
        private bool _isBeingRecalculatedMenuTotal;
        private readonly bool _isForcedMenuTotalRecalculationInProgress;
        /// <summary>
        /// Set while causals are copied to supplements and while a supplement is being added.
        /// AlignSupplementsCausalToParentArticle returns early while it is set, so causal changes
        /// made by this class are not aligned again.
        /// </summary>
        private bool _isCausalChangingInProgress;
        /// <summary>
        /// Menu snapshot cache: transaction GUID maps to menu ID, which maps to the MenuData
        /// captured after the last recalculation of that menu. Only the outer map is concurrent.
        /// Entries are dropped by CleanTransactionMenusCache.
        /// </summary>
        private readonly ConcurrentDictionary<string, Dictionary<long, MenuData>> _transactionsMenusData = new ConcurrentDictionary<string, Dictionary<long, MenuData>>();
        /// <summary>
        /// Reflection handle to TransArticle's overridenTaxableAmount field. It is looked up once
        /// in the constructor and written by RecalculatePricesSign.
        /// </summary>
        private System.Reflection.FieldInfo _fieldInfoOverridenTaxableAmount;
        private MethodInfo _methodInfoProcessArticleCausal;
        /// <summary>
        /// Set while discount copies are added to or removed from supplements. ManageDiscountAdd
        /// ignores the add events these copies raise, so a copy is neither rejected as a discount
        /// placed directly on a supplement nor cascaded again.
        /// </summary>
        private bool _cascadingDiscountOperationToSupplements;

        #endregion

        #region Contstructors

        /// <summary>
        /// A null businessLogic throws ArgumentNullException before any reflection lookup is made.
        /// </summary>
        public SupplementsManager(BLogic businessLogic)
        {
            _bl = businessLogic ?? throw new ArgumentNullException(nameof(businessLogic));
            _methodInfoProcessArticleCausal = typeof(BLogic).GetMethod("ProcessArticleCausal", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public);
            _fieldInfoOverridenTaxableAmount = typeof(TransArticle).GetField("overridenTaxableAmount", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public);
        }

        #endregion

        #region Causal methods

        internal void AlignSupplementsCausalToParentArticle(TransArticle transArticle, ArticleCausalData causal)
        {
            Trace.TrcFull("SupplementManager : BeforeChangeArticleCausal");

            // A null article is ignored. So is a call made while this class is already changing
            // causals, or one that CanBeAlignSupplement rejects, which also shows its warning.
            if (transArticle == null || _isCausalChangingInProgress || !CanBeAlignSupplement(transArticle, causal))
                return;

            if (transArticle.HasSupplements)
                AlignSupplementCausalsToParentArticle(transArticle, causal);
        }

        /// <summary>
        /// A discard causal may not be put on a supplement: the user is warned and false is
        /// returned. Every other case returns true, including a null causal and any causal on a
        /// non-supplement.
        /// </summary>
        internal bool CanBeAlignSupplement(TransArticle transArticle, ArticleCausalData causal)
        {
            if (transArticle.IsSupplement && causal != null && causal.Causal.CausalType == DbArticleCausal.Types.Discard)
            {
                _bl.MsgWarning(T("Supplement cannot be discarded"));
                return false;
            }

            return true;
        }
        private void AlignSupplementCausalsToParentArticle(TransArticle transArticle, ArticleCausalData causal)
        {
            if (transArticle == null)
                throw new ArgumentNullException(nameof(transArticle));

            try
            {
                // The flag is cleared in finally, so an exception from SetArticleCausal on one
                // supplement does not leave later causal changes blocked.
                _isCausalChangingInProgress = true;
                transArticle.GetSupplements().ForEach(supplement => supplement.SetArticleCausal(_bl, causal));
            }
            finally
            {
                _isCausalChangingInProgress = false;
            }
        }


        #endregion

        #region Quantity Methods
        /// <summary>
        /// Returns true only for a supplement without supplements of its own whose parent's current
        /// quantity equals changedQuantity. Every other path returns false. For a parent article,
        /// the supplements are set to the new quantity first and their discount amounts are
        /// rescaled.
        /// </summary>
        internal bool BeforeChangeTransItemQuantity(TransArticle transArticle, decimal changedQuantity)
        {
            Trace.TrcFull("SupplementManager : BeforeChangeTransItemQuantity");

            if (transArticle == null)
                throw new ArgumentNullException(nameof(transArticle));

            // The SetQuantity calls made on supplements by
            // UpdateSupplementsQuantityAndAmountAligningToParentArticle arrive here with the flag
            // set and stop at this point.
            if (_isQuantityUpdatingInProgress)
                return false;

            // Production-center transactions are left untouched. The result is false, the same as
            // for a non-supplement.
            if (transArticle.OwnerTransaction.IsForProductionCenter)
            {
                Trace.TrcFull("SupplementManager - BeforeChangeTransItemQuantity skipped because transaction is a production center one");
                return false;
            }

            // Example: supplement and parent both at quantity 2. A changedQuantity of 2 logs the
            // message and returns true; a changedQuantity of 3 returns false. A supplement with no
            // parent found returns false.
            if (transArticle.IsSupplement && !IsAllowedToChangeQuantity(transArticle))
            {
                var isArticleQualityNotChanged = false;
                if (IsArticleQuantityNotChanged(GetParent(transArticle), changedQuantity))
                {
                    Trace.Log(T("Supplement quantity cannot be changed"));
                    isArticleQualityNotChanged = true;
                }
                return isArticleQualityNotChanged;
            }

            //Set article quantity and amount
            if (IsAllowedToChangeQuantity(transArticle))
                UpdateSupplementsQuantityAndAmountAligningToParentArticle(transArticle, changedQuantity);

            return false;
        }

        private bool IsArticleQuantityNotChanged(TransArticle transArticle, decimal changedQuantity)
        {
            return transArticle != null && transArticle.GetQuantity(_bl) == changedQuantity;
        }

        /// <summary>
        /// The flag keeps the supplements' own quantity-change hooks from aligning anything again.
        /// It is cleared in finally even if one supplement fails.
        /// </summary>
        private void UpdateSupplementsQuantityAndAmountAligningToParentArticle(TransArticle parentArticle, decimal changedQuantity)
        {
            _isQuantityUpdatingInProgress = true;

            try
            {
                parentArticle.GetSupplements().ForEach(supplement => UpdateSupplementQuantityAndAmount(supplement, changedQuantity));
            }
            finally
            {
                _isQuantityUpdatingInProgress = false;
            }
        }

        /// <summary>
        /// Each discount keeps its per-unit amount. With an amount of 3.00 at quantity 2 and a new
        /// quantity of 5, the result is 1.50 × 5 = 7.50, rounded by CentFactor. The per-unit value
        /// is divided by the quantity held before the change. A zero
        /// quantity would make the division throw.
        /// </summary>
        private void UpdateSupplementQuantityAndAmount(TransArticle supplement, decimal changedQuantity)
        {
            var previousQuantity = supplement.GetQuantity(_bl);
            supplement.SetQuantity(_bl, changedQuantity);
            supplement.DiscountValues.ForEach(discountValue =>
            {
                var unitDiscountValue = discountValue.Amount / previousQuantity;
                discountValue.Quantity = changedQuantity;
                discountValue.Amount = Round(unitDiscountValue * changedQuantity, _bl.CentFactor);
            });
        }

        #endregion

        #region Price Methods
        /// <summary>
        /// Only supplements are changed, and each call flips the sign of the total price, so two
        /// calls restore the original sign.
        /// </summary>
        internal void RecalculatePricesSign(TransArticle transArticle)
        {
            Trace.TrcFull("SupplementManager : RecalculatePricesSign");

            if (transArticle == null)
                return;
            if (transArticle.IsSupplement)
            {
                transArticle.SetTotalPrice(transArticle.GetTotalPrice(_bl) * -1);
                // When an overriding taxable amount is present, the override field is reset
                // through reflection to decimal.MinValue, the same value the check compares
                // against. The amount that GetTaxableAmount then computes without the override is
                // stored with SetTaxableAmount.
                if (transArticle.GetTaxableAmount(_bl) != decimal.MinValue)
                {
                    _fieldInfoOverridenTaxableAmount.SetValue(transArticle, decimal.MinValue);
                    transArticle.SetTaxableAmount(transArticle.GetTaxableAmount(_bl));
                }
            }
        }

        #endregion

        #region Delete operator methods

        /// <summary>
        /// Voiding rules: a supplement cannot take a delete operator ID of its own, so the user is
        /// warned and nothing is propagated. A parent passes newValue to each of its supplements. A
        /// menu applies these rules to each of its articles. Any other item type is left alone.
        /// </summary>
        internal void BeforeChangeDeleteOperatorID(TransItem transItem, int currentValue, int newValue)
        {
            Trace.TrcFull("SupplementManager : BeforeChangeDeleteOperatorId");

            if (transItem == null)
                throw new ArgumentNullException(nameof(transItem));

            // If setting a supplement's delete operator ID raises this hook again, the flag makes
            // it return here rather than reach the supplement warning.
            if (_isQuantityUpdatingInProgress)
                return;

            var transArticle = transItem as TransArticle;

            if (transArticle != null)
            {
                if (transArticle.IsSupplement)
                {
                    _bl.MsgWarning(T("Supplement cannot be voided"));
                    return;
                }
                if (transArticle.HasSupplements)
                {
                    _isQuantityUpdatingInProgress = true;
                    try
                    {
                        transArticle.GetSupplements().ForEach(supplement => supplement.SetDeleteOperatorID(_bl, newValue));
                    }
                    finally
                    {
                        _isQuantityUpdatingInProgress = false;
                    }
                }
            }
            else if (transItem.ItemType == ItemTypes.TransMenu)
            {
                // Recursion runs on each menu article with the same currentValue and newValue, so
                // any parents inside the menu propagate to their supplements.
                foreach (var menuArticle in transItem.GetTransactionItems<TransArticle>(true))
                {
                    BeforeChangeDeleteOperatorID(menuArticle, currentValue, newValue);
                }
            }
        }

        #endregion

        #region Recalculate menu total

        /// <summary>
        /// Flow: the guards run first. With a split form visible, only the supplements are rebuilt.
        /// Otherwise the articles to recalculate are chosen, the price is recalculated if there are
        /// any, and a fresh snapshot of the menu is cached for the next call.
        /// </summary>
        internal void RecalculateTransactionMenus(TransMenu menu, bool forcedRecalculation = false)
        {
            if (!CanRecalculateTransactionMenu(menu))
                return;

            //If split is ongoing then we merely want to refresh the screen without touching the total
            if (_isSplitInProgressOnScreen)
            {
                RefreshSupplementsArticlesOfMenu(menu);
                return;
            }

            if (!CanRecalculateMenuPrice(menu))
                return;

            try
            {
                var remenuData = new MenuData(menu);
                // isMenuInCache only says that the transaction has a cache entry. Whether this
                // menu is in it is checked separately with ContainsKey.
                bool isMenuInCache =
                    _transactionsMenusData.TryGetValue(menu.OwnerTransaction.GUID, out var transactionMenusData);
                var articlesRecalculationCandidates =
                    isMenuInCache && transactionMenusData.ContainsKey(menu.ID)
                        ? remenuData.GetNewArticlesData(transactionMenusData[menu.ID])
                        : remenuData.Articles;
                // When the snapshot shows no new articles, the price is not recalculated, but the
                // snapshot below is still refreshed.
                if (articlesRecalculationCandidates.Any())
                {
                    _isBeingRecalculatedMenuTotal = true;
                    RecalculateMenuPrice(menu, articlesRecalculationCandidates);
                }

                // The first recalculation in a transaction creates its inner map.
                if (!isMenuInCache)
                    _transactionsMenusData[menu.OwnerTransaction.GUID] = new Dictionary<long, MenuData>();

                // The snapshot is built again after recalculation rather than reusing remenuData,
                // so it records the menu with the supplements just added.
                _transactionsMenusData[menu.OwnerTransaction.GUID][remenuData.TransMenuId] = new MenuData(menu);
            }
            finally
            {
                // Cleared whether or not a recalculation ran and whether or not it threw.
                _isBeingRecalculatedMenuTotal = false;
            }
        }

        /// <summary>
        /// Drops and re-adds supplements for every article in the menu without touching the menu
        /// total, as is needed during an on-screen split.
        /// </summary>
        private void RefreshSupplementsArticlesOfMenu(TransMenu menu)
        {
            var articles = menu.GetTransactionItems<TransArticle>(true);
            RemoveSupplementArticles(articles);
            TryAddArticleSupplementsToParentArticles(articles);
        }

        /// <summary>
        /// Checks run in order: missing owner transaction; production center, reprint or pre-print
        /// signatures; promotions being calculated; suspension or a recalculation already running.
        /// ForceMenuRecalculation can then set the ref flag to true, which bypasses only the final
        /// total-state check.
        /// </summary>
        private bool CanRecalculateTransactionMenu(TransMenu menu)
        {
            if (menu.OwnerTransaction == null)
            {
                Trace.TrcFull("SupplementManager: RecalculateTransactionMenus - item.OwnerTransaction is null");
                return false;
            }

            if (IsProductionCenterTransaction(menu) || IsReprinting(menu) || HasPrePrintSignatures(menu))
            {
                Trace.TrcFull("SupplementManager: RecalculateTransactionMenus skipped");
                return false;
            }

            if (_bl.PRM.CalculatePromotionsInProgress)
            {
                Trace.TrcFull("SupplementManager: RecalculateTransactionMenus skipped because Calculate Promotions is in Progress");
                return false;
            }

            if (IsSuspending(menu.OwnerTransaction) || _isBeingRecalculatedMenuTotal)
            {
                Trace.TrcFull("SupplementManager: RecalculateTransactionMenus skipped because OwnerTransaction_IsSuspending or isBeingRecalculatedMenuTotal");
                return false;
            }

            var forcedRecalculation = false;
            _bl.PM.ForceMenuRecalculation(ref forcedRecalculation);

            if (forcedRecalculation)
                return true;

            // In total state, recalculation is refused unless a split form is visible.
            if (_bl.InTotalState && !_isSplitInProgressOnScreen)
            {
                Trace.TrcFull("SupplementManager: RecalculateTransactionMenus skipped because _businessLogic.InTotalState = {0}, forceMenuRacalculation = {1}, _isSplitInProgressOnScreen = {2}", _bl.InTotalState, forcedRecalculation, _isSplitInProgressOnScreen);
                return false;
            }
            return true;
        }

        private bool IsProductionCenterTransaction(TransItem item)
        {
            return item.OwnerTransaction.ProductionCenter != null;
        }

        private bool IsReprinting(TransItem item)
        {
            // A print count of 1 still allows recalculation; a count of 2 or more counts as a
            // reprint and blocks it.
            return item.OwnerTransaction.GetOverallPrintCount(_bl) > 1;
        }

        private bool HasPrePrintSignatures(TransItem item)
        {
            return item.OwnerTransaction.PrePrintSignatures != null;
        }

        #endregion Recalculate menu total

        #region Suspension

        protected bool IsSuspending(Transaction transaction)
        {
            return transaction.IsSupplementSuspensionInProgress;
        }

        /// <summary>
        /// The flag is written before the supplements are removed or re-added. While it is true,
        /// TryAddSupplementToTransaction refuses every article, so a suspended transaction gets no
        /// new supplements until it is set back to false. A null transaction is ignored.
        /// </summary>
        internal void SetSuspending(Transaction transaction, bool isSuspending)
        {
            if (transaction == null)
                return;

            // Example: setting true removes all supplements and keeps new ones out; setting false
            // re-attaches supplements to every eligible article. Either way the transaction total
            // is then recalculated.
            transaction.IsSupplementSuspensionInProgress = isSuspending;

            if (isSuspending)
                RemoveSupplementArticles(transaction.GetTransactionItems<TransArticle>(true));
            else
                TryAddArticleSupplementsToParentArticles(transaction.GetTransactionItems<TransArticle>(true));

            transaction.CalculateTransTotal(_bl);
        }

        /// <summary>
        /// Resuming re-attaches the supplements through SetSuspending(false), and the flag is
        /// cleared again afterwards.
        /// </summary>
        internal void AfterResumeTransaction(Transaction transaction)
        {
            SetSuspending(transaction, false);
            transaction.IsSupplementSuspensionInProgress = false;
        }

        /// <summary>
        /// A null customer does nothing. Otherwise adding a customer ends suspension on its
        /// transaction and re-attaches its supplements.
        /// </summary>
        internal void SetSuspendingAfterCustomerAdded(TransCustomer customer)
        {
            if (customer != null)
                SetSuspending(customer.OwnerTransaction, false);
        }

        internal void SetSuspendingAfterInitTransaction(Transaction transaction)
        {
            if (_bl.DB.Till.SuspendOperator)
                SetSuspending(transaction, false);
        }

        internal void SetSuspendingOnLogout(Transaction transaction)
        {
            if (_bl.DB.Till != null && _bl.DB.Till.SuspendOperator)
                SetSuspending(transaction, true);
        }

        /// <summary>
        /// When interruptOperation is true nothing happens. Otherwise all supplements are removed
        /// and the transaction stays suspended, so none come back until SetSuspending(false).
        /// </summary>
        internal void DiscardAllSupplements(Transaction transaction, bool interruptOperation)
        {
            if (!interruptOperation)
                SetSuspending(transaction, true);
        }

        #endregion Suspension

        #region Other

        /// <summary>
        /// Used on a table transaction after it is retrieved: dangling links are dropped,
        /// supplements in DeletedSubItems are discarded, and supplements are attached again from
        /// scratch.
        /// </summary>
        internal void CleanTableTransaction(ref Transaction transaction)
        {
            Trace.TrcFull("OnAfterRetrieveTable");

            // Each entry pairs an article with one ID in its DependantItems that the transaction
            // no longer holds, so an article with two dangling IDs yields two entries.
            var dependantItemIdTransArticleDtos = GetDependantItemIdTransArticleNotContainedInTransaction(transaction);

            foreach (var dependantItemIdTransArticleDto in dependantItemIdTransArticleDtos)
            {
                // A menu article keeps its place and only loses the dangling ID.
                if (dependantItemIdTransArticleDto.TransArticle.BelongsToMenu)
                {
                    dependantItemIdTransArticleDto.TransArticle.DependantItems.Remove(dependantItemIdTransArticleDto.DependantItemId);
                    continue;
                }

                // An article outside a menu with a dangling link is removed from the transaction,
                // and the loop ends after the first such removal.
                transaction.RemoveItem(dependantItemIdTransArticleDto.TransArticle);
                break;
            }

            // Supplements still sitting in DeletedSubItems are discarded so they are not carried
            // along with the transaction.
            var deletedSubItemsTransArticles = GetDeletedSubItemsChildrenOfTypeTransArticle(transaction);

            foreach (var transArticle in deletedSubItemsTransArticles)
            {
                transaction.DeletedSubItems.Remove(transArticle);
            }

            SetSuspending(transaction, false);
        }

        /// <summary>
        /// Collected into a list first, so the loop in CleanTableTransaction can change
        /// DependantItems and the transaction without changing the sequence it iterates.
        /// </summary>
        private List<DependantItemIdTransArticleDto> GetDependantItemIdTransArticleNotContainedInTransaction(Transaction transaction)
        {
            return transaction
                .GetTransactionItems<TransArticle>(true)
                .SelectMany(a => a.DependantItems
                    .Where(i => !IsItemContainedInTransaction(transaction, i))
                    .Select(di =>
                        new DependantItemIdTransArticleDto
                        { TransArticle = a, DependantItemId = di })).ToList();
        }

        /// <summary>
        /// Only supplement articles from DeletedSubItems are selected; deleted regular articles
        /// stay there.
        /// </summary>
        private List<TransArticle> GetDeletedSubItemsChildrenOfTypeTransArticle(Transaction transaction)
        {
            return transaction
                .DeletedSubItems
                .OfType<TransArticle>()
                .Where(i => i.ItemType == ItemTypes.TransArticle && i.IsSupplement)
                .ToList();
        }

        private bool IsItemContainedInTransaction(Transaction transaction, long itemId)
        {
            return transaction.GetItem(itemId) != null;
        }

        /// <summary>
        /// Supplements are only removed from each resulting transaction here; re-adding them is
        /// left to later calls such as AfterSplitOperationMoveItems or SetSuspending.
        /// </summary>
        internal void AfterSplitTransaction(List<Transaction> splitTransactions)
        {
            foreach (var transaction in splitTransactions)
                RemoveSupplementArticles(transaction.GetTransactionItems<TransArticle>(true));
        }

        /// <summary>
        /// Both transactions lose their supplements before either gains new ones. A supplement
        /// whose parent moved to the other transaction cannot be found from that parent, so it is
        /// removed by the orphan pass of RemoveSupplementArticles. Totals are recalculated last,
        /// once the links are rebuilt.
        /// </summary>
        internal void AfterSplitOperationMoveItems(ref Transaction sourceTransaction, Transaction destinationTransaction)
        {
            RemoveSupplementArticles(sourceTransaction.GetTransactionItems<TransArticle>(true));
            RemoveSupplementArticles(destinationTransaction.GetTransactionItems<TransArticle>(true));
            TryAddArticleSupplementsToParentArticles(sourceTransaction.GetTransactionItems<TransArticle>(true));
            TryAddArticleSupplementsToParentArticles(destinationTransaction.GetTransactionItems<TransArticle>(true));
            sourceTransaction.CalculateTransTotal(_bl);
            destinationTransaction.CalculateTransTotal(_bl);
        }

        /// <summary>
        /// Before a split, each transaction's supplements are rebuilt in place, so every supplement
        /// sits next to a parent in the same transaction.
        /// </summary>
        internal void BeforeSplitTransaction(List<Transaction> splitSet)
        {
            foreach (var transaction in splitSet)
            {
                RemoveSupplementArticles(transaction.GetTransactionItems<TransArticle>(true));
                TryAddArticleSupplementsToParentArticles(transaction.GetTransactionItems<TransArticle>(true));
            }
        }

        /// <summary>
        /// Returns true for an item already in DeletedSubItems (nothing is moved) and for a menu,
        /// which loses its supplements and is queued in itemsToMove whole. Any other item returns
        /// false so that the caller moves it.
        /// </summary>
        public bool SplitMoveSupplements(TransItem item, ref System.Collections.ArrayList itemsToMove)
        {
            Trace.TrcFull("SupplementManager : SplitMoveSupplements");

            var handled = false;
            if (item.OwnerTransaction.DeletedSubItems.Contains(item))
                handled = true;
            else if (item is TransMenu transMenu)
            {
                RemoveSupplementArticles(transMenu.GetTransactionItems<TransArticle>(true));
                itemsToMove.Add(transMenu);
                handled = true;
            }
            return handled;
        }

        /// <summary>
        /// Blocks scrolling onto or off a supplement among Bottom-positioned items. Returning true
        /// marks the scroll as handled, which blocks it. An incoming processed value of true is
        /// passed straight back.
        /// </summary>
        public bool BeforeListScroll(Transaction transaction, QUAVORIX.FrontEnd.UserInterface.Interfaces.ListBoxScrollDirection direction, bool processed)
        {
            if (processed)
                return true;

            var selectedTransItem = transaction.GetSelected();

            //No need to make assumptions on non-Bottom positioned items
            if (selectedTransItem == null || selectedTransItem.Positioning != ItemPositioning.Bottom)
                return false;

            var cancelMove = false;

            //If currently selected item is a supplement, cancel move
            if (selectedTransItem is TransArticle selectedArticle && selectedArticle.IsSupplement)
                cancelMove = true;
            else
            {
                // Up and Down look one position ahead and PageUp and PageDown five, in the
                // direction of travel. Any other direction leaves both factors at 0, so the scan
                // below does not run and the move is allowed.
                var upDownFactor = 0;
                var directionFactor = 0;
                switch (direction)
                {
                    case Up:
                        directionFactor = -1;
                        upDownFactor = 1;
                        break;
                    case PageUp:
                        directionFactor = -1;
                        upDownFactor = 5;
                        break;
                    case Down:
                        directionFactor = 1;
                        upDownFactor = 1;
                        break;
                    case PageDown:
                        directionFactor = 1;
                        upDownFactor = 5;
                        break;
                }
                // The selected item's index is found by a linear scan of its owner's sub-items.
                var selectedItemOwner = selectedTransItem.Owner;
                var selectedItemIndex = -1;
                for (int i = 0; i < selectedItemOwner.SubItemsCount; i++)
                {
                    if (selectedItemOwner[i] == selectedTransItem)
                    {
                        selectedItemIndex = i;
                        break;
                    }
                }
                // Example: selected at index 4 with PageUp checks indexes 3, 2, 1 and 0, and -1 is
                // skipped as out of range. Neighbours with a different positioning are skipped
                // without ending the scan, and the first supplement found cancels the move.
                for (int i = 1; i <= upDownFactor; i++)
                {
                    var newItemIndex = selectedItemIndex + i * directionFactor;
                    //Possible new index on bounds
                    if (newItemIndex >= 0 &&
                        newItemIndex < selectedItemOwner.SubItemsCount &&
                        //Only if same Positioning of current element
                        selectedItemOwner[newItemIndex].Positioning == selectedItemOwner[selectedItemIndex].Positioning)
                    {
                        //If in new index -x+/-i ,where x+/-i is the new incremented index,
                        //there is a TransArticle.IsSupplement = true -> item is supplement
                        if (selectedItemOwner[newItemIndex] is TransArticle item &&
                            item.IsSupplement)
                        {
                            cancelMove = true;
                            break;
                        }
                    }
                }
            }

            if (cancelMove)
                processed = true;

            return processed;
        }

        /// <summary>
        /// Every item is selectable in multi-split except a supplement article.
        /// </summary>
        public bool BeforeMultiSplitIsSelectableItem(Transaction transaction, TransItem transItem)
        {
            return !(transItem is TransArticle targetArticleItem) || !targetArticleItem.IsSupplement;
        }

        public void RemoveSupplementArticles(ref Transaction mainTransaction, Transaction otherTransaction)
        {
            RemoveSupplementArticles(otherTransaction.GetTransactionItems<TransArticle>(true));
            RemoveSupplementArticles(mainTransaction.GetTransactionItems<TransArticle>(true));
        }

        public void AddArticleSupplementsToParentArticles(ref Transaction destinationTransaction)
        {
            TryAddArticleSupplementsToParentArticles(destinationTransaction.GetTransactionItems<TransArticle>(true));
        }

        /// <summary>
        /// Production-center transactions are skipped. A deleted menu loses its articles'
        /// supplements. A deleted article loses its dependant links and either triggers a menu
        /// supplement rebuild or is marked as having no supplement relation. A deleted discount has
        /// its copies removed from the owner's supplements.
        /// </summary>
        public void AfterDeleteItem(TransItem item)
        {
            if (item.OwnerTransaction?.ProductionCenter != null)
            {
                Trace.TrcFull("AfterDeleteItem skipped");
                return;
            }

            switch (item.ItemType)
            {
                case ItemTypes.TransMenu:
                    RemoveSupplementArticles(item.GetTransactionItems<TransArticle>(true));
                    break;
                case ItemTypes.TransArticle:
                    // Clearing the deleted article's own links keeps its supplements from being
                    // found through it.
                    if (item.DependantItems.Count > 0)
                    {
                        item.DependantItems.Clear();
                    }
                    var transArticle = (TransArticle)item;
                    // An article inside a menu may change the menu price, so the other menu
                    // articles get their supplements re-checked.
                    if (transArticle.BelongsToMenu)
                    {
                        ReactivateOwnerMenuSupplements(transArticle);
                        break;
                    }

                    if (transArticle.HasSupplements)
                    {
                        transArticle.SupplementInheritance = SupplementInherintanceTypes.None;
                    }
                    break;
                case ItemTypes.TransDiscount:
                    CascadeDiscountOperationToOwnerSupplements((TransDiscount)item, Remove);
                    break;
            }
        }

        /// <summary>
        /// An added article gets a supplement if one is defined for it. An added discount is
        /// checked and cascaded by ManageDiscountAdd.
        /// </summary>
        public void AfterAddItem(TransItem item)
        {
            if (item.OwnerTransaction.ProductionCenter != null)
            {
                Trace.TrcFull("Supplement Manager: AfterAddItem skipped");
                return;
            }

            switch (item.ItemType)
            {
                case ItemTypes.TransArticle:
                    TryAddArticleSupplements((TransArticle)item);
                    break;
                case ItemTypes.TransDiscount:
                    ManageDiscountAdd((TransDiscount)item);
                    break;
            }
        }

        /// <summary>
        /// Deletion rules: anything in a production-center transaction may be deleted. A supplement
        /// may be deleted only when no parent links to it, that is when it is orphaned. A discount
        /// goes through CanRemoveDiscount, which rejects one sitting on a supplement. Every other
        /// item may be deleted.
        /// </summary>
        public bool CanDeleteItem(TransItem item, bool isProductionCenterTransaction)
        {
            if (isProductionCenterTransaction)
                return true;

            // The cast holds because IsTransItemSupplementChild has already matched a
            // TransArticle.
            if (IsTransItemSupplementChild(item))
                return GetParent((TransArticle)item) == null;

            return item.ItemType != ItemTypes.TransDiscount ||
                CanRemoveDiscount((TransDiscount)item, isProductionCenterTransaction);
        }

        private bool IsTransItemSupplementChild(TransItem transItem)
        {
            return transItem is TransArticle transArticle && transArticle.IsSupplement;
        }

        /// <summary>
        /// Supplements are rebuilt because the supplement query filters by price level, so the rows
        /// that apply can change. A null transaction is ignored.
        /// </summary>
        public void AfterPricelevelChange(Transaction transaction)
        {
            Trace.TrcFull("SupplementManager: OnAfterPricelevelChange");

            if (transaction != null)
            {
                var articles = transaction.GetTransactionItems<TransArticle>(true);
                RemoveSupplementArticles(articles);
                TryAddArticleSupplementsToParentArticles(articles);
            }
        }

        /// <summary>
        /// Removes the menu snapshots kept for the transaction, so the next recalculation of its
        /// menus treats every article as new.
        /// </summary>
        public void CleanTransactionMenusCache(Transaction transaction)
        {
            _transactionsMenusData.TryRemove(transaction.GUID, out _);
        }

        public void SetSupplementChildItemNotSelectable(TransItem transItem, QUAVORIX.FrontEnd.UserInterface.Interfaces.PosListBoxItem listItem)
        {
            if (transItem is TransArticle transArticle && transArticle.IsSupplement)
                listItem.Selectable = false;
        }

        /// <summary>
        /// The screen is refreshed only for the current transaction and not while it is suspended.
        /// </summary>
        public void RefreshTransactionItems(Transaction transaction)
        {
            if (_bl.IsCurrentTransaction(transaction) && !_isForcedMenuTotalRecalculationInProgress && !IsSuspending(transaction))
                _bl.RefreshTransactionItems(true);
        }

        #endregion Other

        #region SQL Methods

        private bool CanHaveSupplements(TransMenu transMenu)
        {
            if (transMenu != null)
            {
                var menuData = new MenuData(transMenu);
                var retrieveObjectsQuery = BuildQuery(menuData, true);
                return _bl.DB.ExecuteScalar(retrieveObjectsQuery).ToInt32() > 0;
            }

            return false;
        }

        /// <summary>
        /// Runs the count form of the article query and returns true when at least one supplement
        /// row matches the article's menu and article ID and today's date. Price level is not part
        /// of the count. A null article returns false without running the query.
        /// </summary>
        private bool CanHaveSupplements(TransArticle transArticle)
        {
            if (transArticle != null)
            {
                var articleData = new ArticleData(transArticle);
                var retrieveObjectsQuery = BuildQuery(articleData, true);
                return _bl.DB.ExecuteScalar(retrieveObjectsQuery).ToInt32() > 0;
            }

            return false;
        }

        /// <summary>
        /// The count form returns a single numRows value. The full form returns the supplement
        /// columns plus idRank, which puts rows whose pricelevel_id equals the given one first
        /// (rank 1), and numDays, the length of the validity span.
        /// </summary>
        private string BuildQueryHeader(bool isCount, int pricelevelId)
        {
            var isCountHeader = "COUNT(1) as numRows";
            var isDynamicHeader = $"supplements.*, CASE WHEN pricelevel_id = {pricelevelId} THEN 1 ELSE CASE WHEN pricelevel_id = null THEN 2 ELSE 999 END END as idRank, CAST(supplements.valid_to - supplements.valid_from as int) as numDays";

            return $"SELECT {(isCount ? isCountHeader : isDynamicHeader)}";
        }

        /// <summary>
        /// Full form: the rows are also limited to the article's price level or a NULL price level,
        /// wrapped in a subquery and ordered by idRank and then by the shorter validity span.
        /// Example: two matching rows at the article's level valid for 10 and 30 days come back
        /// with the 10-day row first.
        /// </summary>
        private string BuildQuery(ArticleData articleData, bool isCount)
        {
            var header = BuildQueryHeader(isCount, articleData.PricelevelId);
            var menuId = articleData.MenuId;
            var additional = $"AND supplements.article_id={articleData.ArticleId} {(isCount ? string.Empty : $"AND (supplements.pricelevel_id={articleData.PricelevelId} OR supplements.pricelevel_id IS NULL)")}";
            var selectStatement = !isCount ? "SELECT * FROM (" : string.Empty;
            var terminatingStatement = !isCount ? ") CTE1 ORDER BY CTE1.idRank ASC, numDays ASC" : string.Empty;

            return selectStatement + GetSqlBaseStatement(header, menuId, additional) + terminatingStatement;
        }

        /// <summary>
        /// Menu variant: the full form requires the exact price level and has no NULL fallback and
        /// no article filter.
        /// </summary>
        private string BuildQuery(MenuData menuData, bool isCount)
        {
            var header = BuildQueryHeader(isCount, menuData.PricelevelId);
            var menuId = menuData.Id;
            var selectStatement = !isCount ? "SELECT * FROM (" : string.Empty;
            var terminatingStatement = !isCount ? ") CTE1 ORDER BY CTE1.idRank ASC, CTE1.numDays ASC" : string.Empty;
            var additionalCondition = isCount ? string.Empty : $" AND supplements.pricelevel_id={menuData.PricelevelId}";

            return selectStatement + GetSqlBaseStatement(header, menuId, additionalCondition) + terminatingStatement;
        }

        /// <summary>
        /// A NULL valid_from or valid_to is replaced with today's date, so a missing bound leaves
        /// that side open. Example: valid_from NULL and valid_to yesterday excludes the row;
        /// valid_to NULL and valid_from today includes it. The date comes from _bl.SystemTime.Date.
        /// </summary>
        private string GetSqlBaseStatement(string headerSql, int menuId, string additionalCondition = "")
        {
            var date = SqlHelper.TO_DATE(_bl.SystemTime.Date);

            return $@"{headerSql}
                FROM supplements
                WHERE menu_id = {menuId}
                  AND COALESCE(supplements.valid_to, {date}) >= {date}
                  AND COALESCE(supplements.valid_from, {date}) <= {date}
                  {additionalCondition}";
        }

        /// <summary>
        /// The query already fixes the article and menu, so the first two keys are equal on every
        /// row. The higher PricelevelId wins, then the earlier PriorityDate. LINQ OrderBy is
        /// stable, so remaining ties keep the SQL order. Returns null when no row matches.
        /// </summary>
        private DbSupplement GetSupplementForArticle(ArticleData articleData)
        {
            var retrieveObjectsQuery = BuildQuery(articleData, false);

            return _bl.DB
                .SelectObjectArray<DbSupplement>(retrieveObjectsQuery)
                .OrderBy(x => x.ArticleId)
                .ThenBy(x => x.MenuId)
                .ThenByDescending(x => x.PricelevelId)
                .ThenBy(x => x.PriorityDate)
                .FirstOrDefault();
        }

        #endregion SQL Methods

        #region Propagation methods

        /// <summary>
        /// Discounts added by the cascade itself are ignored. A discount placed directly on a
        /// supplement is removed again with a warning naming the parent, or an empty name when no
        /// parent is found. Any other discount is copied to the owner's supplements.
        /// </summary>
        private void ManageDiscountAdd(TransDiscount discount)
        {
            if (!_cascadingDiscountOperationToSupplements)
            {
                if (discount.Owner is TransArticle transArticle && transArticle.IsSupplement)
                {
                    var parentTransArticle = GetParent(transArticle);
                    _bl.MsgWarning(T("Cannot apply discounts directly on supplements: please apply discount on main article '{0}'", parentTransArticle != null ? parentTransArticle.GetDescription(_bl) : string.Empty));
                    discount.Owner.RemoveItem(discount);
                    return;
                }

                CascadeDiscountOperationToOwnerSupplements(discount, Add);
            }
        }

        /// <summary>
        /// Returns false for production-center transactions. CanDeleteItem returns true for those
        /// before it calls this method.
        /// </summary>
        private bool CanRemoveDiscount(TransDiscount transDiscount, bool isProductionCenterTransaction)
        {
            if (isProductionCenterTransaction)
                return false;

            if (transDiscount.Owner is TransArticle transArticle && transArticle.IsSupplement)
            {
                _bl.MsgWarning(T("Cannot remove discounts directly from supplements: please remove discount from menu or main article"));
                return false;
            }

            return true;
        }

        /// <summary>
        /// Removal cascades only when the discount sits on an article with supplements or on a
        /// menu. A discount on a supplement is stopped with a warning, and non-discount items are
        /// ignored.
        /// </summary>
        public void CascadeRemoveOperationToOwnerSupplements(TransItem transItem, bool isProductionCenterTransaction)
        {
            var discount = transItem as TransDiscount;
            if (discount == null || !CanRemoveDiscount(discount, isProductionCenterTransaction)) return;
            var hasSupplement = (discount.Owner as TransArticle)?.HasSupplements ?? false;
            var isMenuDiscount = discount.Owner?.ItemType == ItemTypes.TransMenu;
            if (hasSupplement || isMenuDiscount)
                CascadeDiscountOperationToOwnerSupplements(discount, Remove);
        }

        #endregion

        #region Calculate totals

        /// <summary>
        /// Throws when the item is not a menu. Otherwise the total price of every non-excluded
        /// supplement of the menu's articles is added to totalPrice.
        /// </summary>
        public static decimal TransMenuTotalPriceGetWithSupplements(BLogic bl, TransItem transItem, decimal totalPrice)
        {
            var transMenu = ConvertOrThrowTransItemToTransMenu(transItem);
            return TransItemTotalPriceGetWithSupplements(bl, GetSupplementChildren(transMenu), totalPrice);
        }

        private static TransMenu ConvertOrThrowTransItemToTransMenu(TransItem transItem)
        {
            return transItem as TransMenu ?? throw new Exception($"Item {transItem.ID} is not a TransMenu, as expected to be");
        }

        public static decimal TransArticleTotalPriceGetWithSupplements(BLogic bl, TransItem transItem, decimal totalPrice)
        {
            return TransArticleCalculatePriceWithSupplements(bl, transItem, totalPrice);
        }

        /// <summary>
        /// Excluded supplements add nothing. Example: totalPrice 12.00 with supplements at 1.50,
        /// 0.50 and an excluded 2.00 gives 14.00. The caller's totalPrice argument is not changed.
        /// </summary>
        private static decimal TransItemTotalPriceGetWithSupplements(BLogic bl, List<TransArticle> transArticles, decimal totalPrice)
        {
            //Init priceWithSupplements as totalPrice to avoid totalPrice modifications
            var priceWithSupplements = totalPrice;
            var supplements = transArticles.Where(s => !s.Excluded).ToList();
            foreach (var supplement in supplements)
            {
                priceWithSupplements += supplement.GetTotalPrice(bl);
            }

            return priceWithSupplements;
        }

        /// <summary>
        /// Throws a plain Exception when the item is not an article.
        /// </summary>
        private static decimal TransArticleCalculatePriceWithSupplements(BLogic bl, TransItem transItem, decimal price)
        {
            var transArt = transItem as TransArticle ?? throw new Exception($"Item {transItem.ID} is not a TransArticle, as expected to be");
            return TransItemTotalPriceGetWithSupplements(bl, GetSupplementChildren(transArt), price);
        }

        #endregion Calculate totals Supplements

        #region Quantity Description formatting

        /// <summary>
        /// Counted articles: a quantity of 1 is omitted, fractional quantities get two decimals and
        /// whole ones are shown as they are, then the UOM follows. Example: quantity 3, unit 4.00
        /// and supplements totalling 1.50 give a unit price of 4.50, so the text reads "3 X 4.50"
        /// in the current number format.
        /// </summary>
        public static string GetQuantityDescription(BLogic bl, TransArticle transArticle)
        {
            var strQuantity = string.Empty;
            var unitPriceWithSupplements = TransArticleUnitPriceGetWithSupplements(bl, transArticle, transArticle.GetUnitPrice(bl));

            // Not-counted articles: a negative quantity shows the void text and barcode weight
            // input shows nothing. Other weights show three decimals in kg, followed by the plain
            // unit price per kg when the price is valid. That weighed unit price leaves out
            // supplements.
            if (!transArticle.GetIsCountedArticle(bl))
            {
                if (transArticle.GetNotCountedQty(bl) < 0)
                    strQuantity = TC("Void");
                else
                {
                    if (transArticle.WeightInput != WeightInputMode.Barcode)
                    {
                        string weightUnit = TC("kg");
                        if (transArticle.GetIsPriceValid(bl))
                            strQuantity = string.Format("{0:0.000} {1} X {2:N} \n                            {3}/{4}{5}", transArticle.GetNotCountedQty(bl), weightUnit, transArticle.GetUnitPrice(bl), bl.DB.SystemParameters.SystemCurrency, weightUnit, transArticle.WeightInput == WeightInputMode.Manual ? TC(" Manual input") : string.Empty);
                        else
                            strQuantity = string.Format("{0:0.000} {1}{2}", transArticle.GetNotCountedQty(bl), weightUnit, transArticle.WeightInput == WeightInputMode.Manual ? TC(" Manual input") : string.Empty);
                    }
                }
            }
            else
            {
                if (transArticle.GetQuantity(bl) != 1)
                {
                    if (Math.Round(transArticle.GetQuantity(bl)) != transArticle.GetQuantity(bl))
                        strQuantity = strQuantity + transArticle.GetQuantity(bl).ToString("0.00", Trl.LocalFormat) + " ";
                    else
                        strQuantity += $"{transArticle.GetQuantity(bl)} ";
                }

                if (transArticle.UOM != null)
                    strQuantity = strQuantity + transArticle.UOM.DisplayDescription + " ";

                // Menu articles whose prices the menu may modify show a bare "X" with no price.
                if (transArticle.GetQuantity(bl) != 1 && transArticle.GetIsPriceValid(bl))
                {
                    if (transArticle.BelongsToMenu && transArticle.OwnerMenu.MayModifyArticlePrices)
                        strQuantity += "X";
                    else
                        strQuantity += TC("X {0:N}", unitPriceWithSupplements);
                }
            }
            return strQuantity;
        }

        /// <summary>
        /// Spreads the supplement total over the article's quantity. Example: unit 4.00,
        /// supplements 1.50, quantity 3 gives 4.50. A zero quantity adds the whole supplement total
        /// instead of dividing.
        /// </summary>
        public static decimal TransArticleUnitPriceGetWithSupplements(BLogic bl, TransItem transItem, decimal unitPrice)
        {
            var supplementsTotalPrice = TransArticleCalculatePriceWithSupplements(bl, transItem, 0);
            var quantity = ((TransArticle)transItem).GetQuantity(bl);
            return quantity != 0 ? unitPrice + supplementsTotalPrice / quantity : unitPrice + supplementsTotalPrice;
        }

        /// <summary>
        /// Empty for a quantity of 1. A per-piece menu without overprice correction shows "quantity
        /// X unit price with supplements"; any other menu shows only "quantity X".
        /// </summary>
        public static string GetQuantityDescription(BLogic bl, TransMenu transMenu)
        {
            string strQuantity = string.Empty;
            if (transMenu.GetQuantity(bl) != 1)
            {
                decimal unitPriceWithSupplements = TransMenuUnitPriceGetWithSupplements(bl, transMenu, transMenu.GetMenuPrice(bl));
                if (transMenu.Data.PriceType == Prices.PricePerPiece && transMenu.OverpriceCorrection == 0)
                    strQuantity = string.Format("{0} X {1:N}", transMenu.GetQuantity(bl), unitPriceWithSupplements);
                else
                    strQuantity = string.Format("{0} X", transMenu.GetQuantity(bl));
            }
            return strQuantity;
        }

        /// <summary>
        /// Supplement cost is taken as unit price times quantity for each non-excluded supplement.
        /// Example: menu unit 10.00 at quantity 2 with supplements 0.50×2 and 1.00×2 gives 3.00, so
        /// the result is 10.00 + 1.50 = 11.50.
        /// </summary>
        public static decimal TransMenuUnitPriceGetWithSupplements(BLogic bl, TransItem transItem, decimal unitPrice)
        {
            var priceWithSupplements = unitPrice;

            var transMenu = ConvertOrThrowTransItemToTransMenu(transItem);
            var supplements = GetSupplementChildren(transMenu).Where(s => !s.Excluded).ToList();

            decimal supplementTotalPrice = 0;
            foreach (var supplement in supplements)
            {
                supplementTotalPrice += supplement.GetUnitPrice(bl) * supplement.GetQuantity(bl);
            }

            // A zero menu quantity returns unitPrice unchanged.
            if (transMenu.GetQuantity(bl) != 0)
            {
                priceWithSupplements += supplementTotalPrice / transMenu.GetQuantity(bl);
            }

            return priceWithSupplements;
        }
        #endregion Quantity Description formatting Supplements

        #region Private part - Relations

        /// <summary>
        /// Creates the supplement article at the price stored on the supplement row. Returns null
        /// when the transaction cannot create it.
        /// </summary>
        private TransArticle CreateTransArticle(Transaction transaction, TransArticle parentArticle, DbSupplement supplement)
        {
            var supplementArticle = transaction.CreateTransArticle(_bl, transaction, supplement.SupplementID, supplement.Price);

            if (supplementArticle == null)
                return null;

            // The supplement takes the parent's forced price level.
            supplementArticle.SetForcedPricelevelID(_bl, parentArticle.ForcedPricelevelID);
            return supplementArticle;
        }

        /// <summary>
        /// Looks up the supplement row for the article and, when it exists, creates the supplement,
        /// links it both ways, adds it to the transaction, copies the parent's causal and positions
        /// it. Returns the article's HasSupplements afterwards, so the caller learns whether a link
        /// now exists.
        /// </summary>
        private bool TryAddSupplementToTransaction(TransArticle mainArticle, Transaction transaction)
        {
            if (mainArticle == null || transaction == null)
                return false;

            // Refused while the transaction is suspended, for a deleted article, and when the
            // count query finds no matching row.
            if (IsSuspending(mainArticle.OwnerTransaction) || !MayBeParent(mainArticle) || !CanHaveSupplements(mainArticle))
                return false;

            TransMenu transMenuParent = mainArticle.BelongsToMenu ? mainArticle.OwnerMenu : null;

            var articleData = new ArticleData(mainArticle);
            var supplement = GetSupplementForArticle(articleData);

            if (supplement != null)
            {
                _isQuantityUpdatingInProgress = true;
                _isCausalChangingInProgress = true;

                try
                {
                    //Save original quantity buffer
                    decimal qty = transaction.GetQuantityBuffer(_bl, true, null, true);
                    // The quantity buffer is read before CreateTransArticle and written back after
                    // it, so the buffered quantity survives creating the supplement. Example:
                    // buffer 6 with MacroQuantity 2 writes back 3. decimal.MaxValue, 1 and -1 are
                    // not written back.
                    if (transaction.MacroQuantity != 0)
                        qty = qty / transaction.MacroQuantity;

                    // A creation failure below returns false through finally, which clears both
                    // flags.
                    var transArticlesupplementArticleItem = CreateTransArticle(transaction, mainArticle, supplement);

                    if (qty != decimal.MaxValue && Math.Abs(qty) != 1)
                        transaction.QuantityBuffer = qty;

                    if (transArticlesupplementArticleItem == null)
                    {
                        _bl.MsgError(T("Unable to create supplement article"));
                        Trace.Trc("$Unable to create supplement article with ID: {0}", supplement.SupplementID);
                        return false;
                    }

                    // The link is built only when BeforeAddSupplement returns true. Otherwise
                    // nothing is added, and the return value reflects the unchanged parent.
                    if (_bl.PM.BeforeAddSupplement(mainArticle, transArticlesupplementArticleItem))
                    {
                        // The two sides are linked: the supplement holds the parent's ID and is
                        // marked Child, and the parent holds the supplement's ID and is marked
                        // Parent.
                        transArticlesupplementArticleItem.DependantItems.Add(mainArticle.ID);
                        transArticlesupplementArticleItem.SupplementInheritance = SupplementInherintanceTypes.Child;
                        // Hash codes of the parent article and its menu are stored on the
                        // supplement and written out by SerializeSupplementAdditionalFields.
                        transArticlesupplementArticleItem.SetCustomField(_fldOriginalUnitPrice, transArticlesupplementArticleItem.GetUnitPrice(_bl));
                        transArticlesupplementArticleItem.SupplementArticleHashCode = mainArticle.GetHashCode();
                        if (transMenuParent != null)
                            transArticlesupplementArticleItem.SupplementMenuHashCode = transMenuParent.GetHashCode();

                        mainArticle.DependantItems.Add(transArticlesupplementArticleItem.ID);
                        mainArticle.SupplementInheritance = SupplementInherintanceTypes.Parent;

                        // The supplement follows the parent's quantity only for counted parents;
                        // for weighed parents it keeps the quantity it was created with.
                        if (mainArticle.GetIsCountedArticle(_bl))
                        {
                            transArticlesupplementArticleItem.SetQuantity(_bl, mainArticle.GetQuantity(_bl));
                        }

                        transArticlesupplementArticleItem.Entered = EnterMode.Manually;

                        // Promotions are switched off while the supplement is added and its causal
                        // is set, then the previous setting is restored.
                        var tempInhibitAllPromotions = transaction.InhibitAllPromotions;
                        transaction.InhibitAllPromotions = true;
                        transaction.AddItem(_bl, transArticlesupplementArticleItem);

                        transArticlesupplementArticleItem.SetArticleCausal(_bl, mainArticle.ArticleCausal);

                        transaction.InhibitAllPromotions = tempInhibitAllPromotions;

                        // When supplements are not placed at the bottom, the supplement is moved
                        // up after its parent. The first loop walks back from the last sub-item to
                        // the new supplement's index.
                        if (!_isAddedToTransactionBottom)
                        {
                            var index = transaction.SubItemsCount - 1;

                            // from selected menu searching the current article
                            for (; index > 0 && transaction[index] != transArticlesupplementArticleItem; index--)
                            {
                                continue;
                            }

                            // steeping up 
                            for (; index > 0 && transaction[index - 1].GetItem(mainArticle) == null && transaction.SubItemsCount > index; index--)
                            {
                                // Each pass selects the supplement and calls Scroll(_bl, true) on
                                // it. There is one pass per position between it and the nearest
                                // item above for which GetItem(mainArticle) returns something. The
                                // supplement is deselected afterwards.
                                transArticlesupplementArticleItem.Selected = true;
                                transArticlesupplementArticleItem.Scroll(_bl, true);
                            }
                            transArticlesupplementArticleItem.Selected = false;
                        }
                        else
                        {
                            // In bottom mode the supplement is only tagged Bottom, and
                            // BeforeListScroll then guards scrolling around it.
                            transArticlesupplementArticleItem.Positioning = ItemPositioning.Bottom;
                        }
                        _bl.PM.AfterAddSupplement(mainArticle, transArticlesupplementArticleItem);
                        _bl.RefreshTransactionItems(true);
                    }
                }
                finally
                {
                    // Both flags are cleared on every exit from the try block, including the early
                    // return after a creation failure.
                    _isQuantityUpdatingInProgress = false;
                    _isCausalChangingInProgress = false;
                }
            }
            return mainArticle.HasSupplements;
        }

        /// <summary>
        /// Evaluated on each read: a split counts as on screen while any visible form implements
        /// ISplitForm.
        /// </summary>
        private bool _isSplitInProgressOnScreen => VisibleForms.OfType<ISplitForm>().Any();

        /// <summary>
        /// Read from the system parameters on each access, so changing the parameter affects the
        /// next supplement added.
        /// </summary>
        private bool _isAddedToTransactionBottom => _bl.DB.SystemParameters.SupplementsToBottom;

        /// <summary>
        /// Writes the parent and menu hash codes only for supplement articles; other items get no
        /// extra fields.
        /// </summary>
        internal static void SerializeSupplementAdditionalFields(XmlStringWriter writer, TransItem item)
        {
            if (item.ItemType == ItemTypes.TransArticle && item is TransArticle art && art.IsSupplement)
            {
                writer.WriteField("supplement_article_hash_code", art.SupplementArticleHashCode);
                writer.WriteField("supplement_menu_hash_code", art.SupplementMenuHashCode);
            }
        }
        #endregion Private part - relation

        #region Private part - Remove Relations

        /// <summary>
        /// Acts only on a manual-price menu. ManualPrice is turned off, the unit price is
        /// recalculated, supplements are re-checked for every other article in the menu, and the
        /// original mode is restored.
        /// </summary>
        private void ReactivateOwnerMenuSupplements(TransArticle transArt)
        {
            var transMenu = (TransMenu)transArt.GetOwner(ItemTypes.TransMenu);
            var manualMode = transMenu.ManualPrice;

            if (transMenu.ManualPrice)
            {
                transMenu.ManualPrice = false;
                transMenu.CalculateUnitPrice(_bl);
                var article = transMenu.GetTransactionItems<TransArticle>(true).Where(m => m != transArt).ToList();
                foreach (var articleItem in article)
                {
                    TryAddArticleSupplements(articleItem);
                }
            }

            transMenu.ManualPrice = manualMode;
        }

        /// <summary>
        /// Returns null for a null article or one that is not a supplement.
        /// </summary>
        private static TransArticle GetParent(TransArticle supplementArticle)
        {
            TransArticle parentTransArticle = null;

            if (supplementArticle == null || !supplementArticle.IsSupplement)
            {
                return parentTransArticle;
            }

            parentTransArticle = GetParentArticleInTransactionBySupplementArticle(supplementArticle);
            return parentTransArticle;
        }

        /// <summary>
        /// The parent is the first transaction article whose ID is in the supplement's
        /// DependantItems and whose own DependantItems contains the supplement's ID. A one-sided
        /// link does not count.
        /// </summary>
        private static TransArticle GetParentArticleInTransactionBySupplementArticle(TransArticle supplementArticle)
        {
            return supplementArticle
                .DependantItems
                .Join(
                    supplementArticle.OwnerTransaction.GetTransactionItems<TransArticle>(true),
                    mainItemId => mainItemId,
                    transactionArticle => transactionArticle.ID,
                    (mainItemId, transactionArticle) => new { mainItemId, transactionArticle })
                .Where(a => a.transactionArticle.DependantItems.Any(di => di == supplementArticle.ID))
                .Select(a => a.transactionArticle).FirstOrDefault();
        }

        /// <summary>
        /// Flattens the supplements of every article in the menu's Articles.
        /// </summary>
        private static List<TransArticle> GetSupplementChildren(TransMenu transMenu)
        {
            return transMenu.Articles.SelectMany(a => a.GetSupplements()).ToList();
        }

        /// <summary>
        /// Only supplements linked in both directions are returned. The result is an empty list for
        /// a null article or one without supplements.
        /// </summary>
        private static List<TransArticle> GetSupplementChildren(TransArticle transArticle)
        {
            List<TransArticle> supplementArticles = new List<TransArticle>();
            if (transArticle != null && transArticle.HasSupplements)
            {
                foreach (var supplementTransArticle in GetItemAmongItsDependantItems(transArticle.DependantItems, transArticle))
                {
                    if (transArticle.DependantItems.Contains(supplementTransArticle.ID) && supplementTransArticle.DependantItems.Contains(transArticle.ID))
                    {
                        supplementArticles.Add(supplementTransArticle);
                    }
                }
            }
            return supplementArticles;
        }

        private static List<TransArticle> GetItemAmongItsDependantItems(List<long> dependantItems, TransArticle transArticle)
        {
            return dependantItems.Select(di => transArticle.OwnerTransaction.GetItem(di)).OfType<TransArticle>().Where(d => d.IsSupplement).ToList();
        }

        /// <summary>
        /// A deleted article is never made a parent, and RecalculateMenuPrice skips its
        /// supplements.
        /// </summary>
        private static bool MayBeParent(TransArticle transArticle)
        {
            return !transArticle.Deleted;
        }

        /// <summary>
        /// Only a parent article counts as allowed to change quantity; a null article gives false.
        /// </summary>
        private bool IsAllowedToChangeQuantity(TransArticle transArticle)
        {
            return transArticle?.HasSupplements ?? false;
        }

        /// <summary>
        /// First pass: each supplement of each parent is unlinked both ways and deleted, but only
        /// where BeforeDeleteSupplement allows it. Second pass: any supplement in the input list
        /// that the first pass did not delete and that is not yet Deleted is treated as an orphan,
        /// unlinked and deleted.
        /// </summary>
        public void RemoveSupplementArticles(List<TransArticle> transArticles)
        {
            var deletedArticles = new List<TransArticle>();
            foreach (var transArticle in transArticles.Where(a => a.HasSupplements))
            {
                var workingTransaction = transArticle.OwnerTransaction;
                var supplementsCounter = 0;
                var supplementsDeleted = 0;
                foreach (var supplement in transArticle.DependantItems
                    .Select(x => workingTransaction.GetItem(x))
                    .OfType<TransArticle>()
                    .Where(t => t.ItemType == ItemTypes.TransArticle && t.IsSupplement)
                    .ToList())
                {
                    supplementsCounter++;

                    // The deletion hook may refuse, and then the supplement keeps its links.
                    if (_bl.PM.BeforeDeleteSupplement(transArticle, supplement))
                    {
                        supplement.DependantItems.Remove(transArticle.ID);
                        transArticle.DependantItems.Remove(supplement.ID);
                        workingTransaction.DeleteItem(_bl, supplement, false);
                        deletedArticles.Add(supplement);
                        supplementsDeleted++;

                        _bl.PM.AfterDeleteSupplement(transArticle, supplement);
                    }
                }
                // The parent drops its Parent mark only when every supplement found was deleted.
                // Example: 3 supplements with one refused gives counts of 3 and 2, so the mark
                // stays.
                if (supplementsDeleted == supplementsCounter)
                {
                    transArticle.SupplementInheritance = SupplementInherintanceTypes.None;
                }

            }

            // Catches supplements whose parent could not reach them, for example after being moved
            // to another transaction.
            foreach (var remainedDependantItem in transArticles.Except(deletedArticles).Where(a => !a.Deleted && a.IsSupplement))
            {
                remainedDependantItem.DependantItems.Clear();
                remainedDependantItem.OwnerTransaction.DeleteItem(_bl, remainedDependantItem, false);
                Trace.TrcFull($"Item {remainedDependantItem.GetHashCode()} {remainedDependantItem.Data.Code} {remainedDependantItem.GetDescription(_bl)} has been removed as orphan!");
            }
        }

        #endregion

        #region Private part - update relations

        /// <summary>
        /// Every article is attempted; the result is true if any of them gained a supplement.
        /// </summary>
        private bool TryAddArticleSupplementsToParentArticles(List<TransArticle> parentArticles)
        {
            var supplementsAdded = false;

            foreach (var transArticle in parentArticles)
            {
                // |= evaluates its right side every time, so one success does not skip the
                // remaining articles.
                supplementsAdded |= TryAddArticleSupplements(transArticle);
            }

            return supplementsAdded;
        }

        /// <summary>
        /// After a supplement is added, the parent's discounts are copied to it. A parent without
        /// discounts inside a menu item uses the discounts of that menu item's owner.
        /// </summary>
        private bool TryAddArticleSupplements(TransArticle transArticle)
        {
            var supplementsAdded = CanAddSupplementToArticle(transArticle) && TryAddSupplementToTransaction(transArticle, transArticle.OwnerTransaction);
            if (supplementsAdded)
            {
                // A newly linked parent had no supplements before, so every supplement child now
                // found is new and gets the copies.
                var discounts = transArticle.GetTransactionItems<TransDiscount>(true);
                if (discounts.Count == 0)
                {
                    if (transArticle.Owner is TransMenuItem owner)
                        discounts = owner.Owner.GetTransactionItems<TransDiscount>(true);
                }

                if (discounts != null)
                    foreach (var discount in discounts)
                    {
                        CascadeDiscountOperationToOwnerSupplements(discount, Add);
                    }
            }
            return supplementsAdded;
        }

        /// <summary>
        /// Allowed only for an article without supplements that is not an addition, belongs to a
        /// transaction, and is either not resumed or resumed with a type that allows adding items.
        /// </summary>
        private bool CanAddSupplementToArticle(TransArticle transArticle)
        {
            return !HasSupplementsOrAdditions(transArticle) && transArticle.OwnerTransaction != null && (!transArticle.OwnerTransaction.IsResumed || transArticle.OwnerTransaction.ResumeType.IsAllowAddItems());
        }

        private bool HasSupplementsOrAdditions(TransArticle transArticle)
        {
            return transArticle.HasSupplements || transArticle.Data.IsAddition;
        }

        /// <summary>
        /// Nothing happens when no discountable supplements are found. The flag is cleared in
        /// finally so ManageDiscountAdd resumes normal checks even after a failure.
        /// </summary>
        private void CascadeDiscountOperationToOwnerSupplements(TransDiscount transDiscount, DiscountOperation discountOperation)
        {
            var supplementsToDiscount = GetDiscountableSupplements(transDiscount);
            if (supplementsToDiscount != null)
            {
                try
                {
                    _cascadingDiscountOperationToSupplements = true;
                    if (discountOperation == Add)
                        CascadeAddOperationToOwnerSupplements(supplementsToDiscount, transDiscount);
                    else
                        CascadeRemoveOperationToOwnerSupplements(supplementsToDiscount, transDiscount);
                }
                finally
                {
                    _cascadingDiscountOperationToSupplements = false;
                }
            }
        }

        /// <summary>
        /// Copies are found by the same discount Data.ID, so every discount of that definition on
        /// each supplement is removed.
        /// </summary>
        private void CascadeRemoveOperationToOwnerSupplements(List<TransArticle> supplementsToDiscount, TransDiscount transDiscount)
        {
            foreach (var supplementDiscounts in supplementsToDiscount.SelectMany(s => s.GetTransactionItems<TransDiscount>(true))
                .Where(x => x.Data.ID == transDiscount.Data.ID))
            {
                supplementDiscounts.Owner.RemoveItem(supplementDiscounts);
            }
        }

        /// <summary>
        /// Each supplement gets its own copy. After each copy the total, displays, promotions and
        /// item list are recalculated, so the cost grows with the number of supplements.
        /// </summary>
        private void CascadeAddOperationToOwnerSupplements(List<TransArticle> supplementsToDiscount, TransDiscount transDiscount)
        {
            foreach (var supplement in supplementsToDiscount)
            {
                var supplementDiscount = (TransDiscount)transDiscount.GetACopy(_bl, true, true, true);
                supplement.AddItemNoCheck(_bl, supplementDiscount);
                supplement.OwnerTransaction.CalculateTransTotal(_bl);
                _bl.UpdateDisplays(display => display.Discount(supplementDiscount));
                _bl.PRM.CalculatePromotions(supplement.OwnerTransaction);
                _bl.RefreshTransactionItems(true);
            }
        }

        /// <summary>
        /// Only amount and percent discounts cascade; other types and ownerless discounts give an
        /// empty list. An owner that is neither article nor menu gives null, which the caller
        /// skips.
        /// </summary>
        private List<TransArticle> GetDiscountableSupplements(TransDiscount transDiscount)
        {
            List<TransArticle> supplementArticles = new List<TransArticle>();
            if (transDiscount != null && transDiscount.Owner != null)
            {
                if (transDiscount.Data.Type == DiscountType.AmountDiscount ||
                    transDiscount.Data.Type == DiscountType.PercentDiscount)
                {
                    supplementArticles = transDiscount.Owner is TransArticle ? GetSupplementChildren((TransArticle)transDiscount.Owner)
                        : (transDiscount.Owner is TransMenu ? GetSupplementChildren((TransMenu)transDiscount.Owner) : null);
                }
            }
            return supplementArticles;
        }
        #endregion Private part - Update relations



        #region Recalculate menu total Supplements

        /// <summary>
        /// Recalculation is blocked for storno transactions, during a merge or a multisplit, and
        /// for menus that are not fully specified.
        /// </summary>
        private bool CanRecalculateMenuPrice(TransMenu transMenu)
        {
            return transMenu.OwnerTransaction.StornoDetails == null && !transMenu.OwnerTransaction.MergeInProgress && !_bl.IsMultisplitInProgress && transMenu.GetFullySpecified(_bl);
        }

        /// <summary>
        /// Rebuilds supplements for the candidate articles, or for all menu articles when
        /// candidates is null, and totals the menu with its supplements. For a manual-price menu
        /// whose regular articles cost less than that total, the menu price is set to the regular
        /// article total per unit.
        /// </summary>
        private void RecalculateMenuPrice(TransMenu transMenu, List<ArticleData> recalculationCandidates)
        {
            if (transMenu == null)
                return;

            if (!CanRecalculateMenuPrice(transMenu))
                return;

            var manualMode = transMenu.ManualPrice;
            // A manual-price menu with no stored prices first gets its computed unit price stored
            // for the transaction's price level, so that a price exists once manual mode is turned
            // off below.
            if (transMenu.ManualPrice)
            {
                if (transMenu.Prices == null || transMenu.Prices.Length == 0)
                    transMenu.MutableSetPrice(_bl, transMenu.OwnerTransaction.Pricelevel.ID, transMenu.CalculateUnitPrice(_bl));
            }
            // Manual mode is turned off so the unit price is computed from the menu data; the
            // saved mode is restored at the end.
            transMenu.ManualPrice = false;
            transMenu.CalculateUnitPrice(_bl);

            // Candidates come from the snapshot difference in RecalculateTransactionMenus, so only
            // newly added articles have their supplements rebuilt.
            var transArticles = recalculationCandidates != null
                ? MenuData.GetMenuArticles(transMenu, recalculationCandidates)
                : transMenu.GetTransactionItems<TransArticle>(true);

            RemoveSupplementArticles(transArticles);
            var supplementsAdded = TryAddArticleSupplementsToParentArticles(transArticles);
            decimal menuPrice = transMenu.GetMenuPrice(_bl);

            // When GetMenuPrice returns decimal.MaxValue the summation is skipped, and that value
            // is what the later comparison uses.
            if (menuPrice < decimal.MaxValue)
            {
                menuPrice = transMenu.GetMenuPrice(_bl) * transMenu.GetQuantity(_bl);
                foreach (TransArticle transArticle in transMenu.GetTransactionItems<TransArticle>(true))
                {
                    if (transMenu.Data.PriceType != Prices.PricePerMeasure)
                        supplementsAdded = supplementsAdded || TryAddArticleSupplements(transArticle);
                    // Example: menu price 10.00 at quantity 2 gives 20.00, and a supplement at
                    // 1.50 brings it to 21.50. Supplements of deleted parents add nothing.
                    if (MayBeParent(transArticle) && transArticle.HasSupplements)
                    {
                        foreach (var supplementTransArticle in transArticle.DependantItems.Select(di => transMenu.OwnerTransaction.GetItem(di)).OfType<TransArticle>())
                        {
                            if (supplementTransArticle.IsSupplement)
                            {
                                menuPrice += supplementTransArticle.GetTotalPrice(_bl);
                            }
                        }
                    }
                }
            }

            // Example: with manual mode on and regular articles totalling 18.00 against 21.50, the
            // menu price becomes 18.00 / 2 = 9.00. The division needs a nonzero quantity.
            var regularArticlesTotalPrice = transMenu.GetRegularArticlesFullPrice(_bl);
            // This condition reads the saved manual mode, because ManualPrice was forced to false
            // above.
            if (regularArticlesTotalPrice < menuPrice && transMenu.Data.PriceType != Prices.PricePerMeasure && transMenu.ArticleCausal == null && manualMode)
            {
                transMenu.SetMenuPrice(regularArticlesTotalPrice / transMenu.GetQuantity(_bl));
            }

            // The transaction total is recalculated only when a supplement was actually added.
            if (supplementsAdded)
            {
                transMenu.OwnerTransaction.CalculateTransTotal(_bl);
            }
            // Restored even when the menu's manual mode was off, which leaves ManualPrice false.
            transMenu.ManualPrice = manualMode;
        }

        #endregion Recalculate menu total Supplements

        #region Causal method

        /// <summary>
        /// Process the causal for the selected menu without supplements
        /// </summary>
        /// <param name="transaction">The transaction</param>
        /// <param name="causalId">The causal id</param>
        /// <param name="causalType">The causal type</param>
        /// <param name="applyOnLastArticle">If true, process the causal for the menu containing the last article</param>
        /// <returns>True if the causal has been processed</returns>
        internal bool ProcessArticleCausal(Transaction transaction, int causalId, DbArticleCausal.Types causalType, bool applyOnLastArticle)
        {
            Trace.TrcFull("Supplement Manager: ProcessArticleCausal");
            var causalProcessed = false;
            TransMenu menu = null;

            // The target is the selected menu, or the last menu in the transaction when
            // applyOnLastArticle is true. Anything else leaves menu null and nothing is processed.
            if (!applyOnLastArticle)
                menu = transaction.GetSelected() as TransMenu;
            else
            {
                if (transaction.GetTransactionItems<TransMenu>(true).Count > 0)
                    menu = transaction.GetTransactionItems<TransMenu>(true).Last();
            }

            var transArticles = menu?.GetTransactionItems<TransArticle>(true);

            // Supplements are removed before the causal is processed and added back afterwards, so
            // the causal is applied to the menu articles alone and the supplements are rebuilt to
            // match.
            if (transArticles != null && transArticles.Any())
            {
                RemoveSupplementArticles(transArticles);

                _bl.ProcessArticleCausal(transaction, causalId, causalType, false, false);

                TryAddArticleSupplementsToParentArticles(transArticles);

                transaction.CalculateTransTotal(_bl);

                causalProcessed = true;
            }

            Trace.TrcFull("Supplement Manager: ProcessArticleCausal => " + (causalProcessed ? string.Empty : "NOT") + " processed");

            return causalProcessed;
        }
        #endregion

        #region VoidAction
        /// <summary>
        /// Voiding a menu removes its articles' supplements; other item types are left unchanged.
        /// </summary>
        internal void RemoveArticlesSupplementsOnVoidingItem(TransItem transItem)
        {
            if (transItem is TransMenu menu)
            {
                var transArticles = menu.GetTransactionItems<TransArticle>(true);
                if (transArticles.Any())
                {
                    RemoveSupplementArticles(transArticles);
                }
            }
        }

        /// <summary>
        /// The delete-operator sync runs if any article got supplements. The sync passes the
        /// menu's current value as both the old
        /// and the new value.
        /// </summary>
        internal void ReactivateSupplementsOnVoidedItem(TransItem transItem)
        {
            var isSupplementProcessed = false;

            if (transItem is TransMenu menu)
            {
                var transArticles = menu.GetTransactionItems<TransArticle>(true);
                if (transArticles.Any())
                {
                    // |= keeps trying every article after the first success.
                    foreach (var transArticle in transArticles)
                    {
                        isSupplementProcessed |= TryAddArticleSupplements(transArticle);
                    }

                    // Without any new supplement, neither the delete-operator sync nor the refresh
                    // runs.
                    if (isSupplementProcessed)
                    {
                        var deleteOperatorId = menu.DeleteOperatorID;
                        BeforeChangeDeleteOperatorID(transItem, deleteOperatorId, deleteOperatorId);
                        _bl.RefreshTransactionItems(true);
                    }
                }
            }
        }
        #endregion

        #region NegativeArticle
        /// <summary>
        /// Runs only when a menu is selected. Supplements are removed, the negative article key is
        /// processed, and the supplements are added back. Returns false when no menu is selected or
        /// there are no articles.
        /// </summary>
        internal bool ProcessNegativeArticle(Transaction transaction, bool persistent)
        {
            var isNegativeArticleProcessed = false;
            var selectedMenu = transaction.GetSelected() as TransMenu;

            if (selectedMenu != null)
            {
                // A selected menu with no articles falls back to every article in the transaction.
                var transArticles = selectedMenu != null && selectedMenu.GetTransactionItems<TransArticle>(true).Any()
                    ? selectedMenu?.GetTransactionItems<TransArticle>(true)
                    : transaction.GetTransactionItems<TransArticle>(true).ToList();

                if (transArticles.Any())
                {
                    RemoveSupplementArticles(transArticles);

                    _bl.ProcessNegativeArticleKey(false);

                    TryAddArticleSupplementsToParentArticles(transArticles);

                    isNegativeArticleProcessed = true;
                }
            }

            return isNegativeArticleProcessed;
        }
        #endregion
    }
}
