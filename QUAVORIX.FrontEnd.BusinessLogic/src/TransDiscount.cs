/*
 * Represents a discount or supplement line in a sales transaction. It picks the articles and menus
 * it applies to, computes its value from a threshold table or from a manually entered value, and
 * spreads that value over the affected items as per-item discount values. CalculateDiscount drives
 * the work: GetDiscountedArticlesOrMenus selects the targets, GetDiscountableAmount sums their
 * base, CalculateDiscountAmount applies the thresholds through PartialDiscount, and
 * DistributeDiscount writes each item's share through SetDiscountedAmount. Each share is a
 * DiscountValue keyed by this item's ID and its owning promotion's ID, which Spawned uses to find
 * it again on the next recalculation. AppliedThresholds is rebuilt on every calculation and
 * printed by SerializeToPrinter, while the remaining members adapt the class to the item
 * interfaces and handle sign reversal, splitting and moving between transactions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Core.Debug;
using QUAVORIX.FrontEnd.BusinessLogic.Managers.InputManager;
using QUAVORIX.FrontEnd.BusinessLogic.Managers.InputManager.Parameters;
using QUAVORIX.FrontEnd.BusinessLogic.Managers.InputManager.Results;
using QUAVORIX.FrontEnd.BusinessLogic.Result;
using QUAVORIX.Promotion.Interop;
using QUAVORIX.SharedLogic;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;

using DiscountType = QUAVORIX.Core.DataClasses.DbDiscount.DiscountType;
using UsageContext = QUAVORIX.Core.DataClasses.DiscountValue.UsageContext;
using ThresholdType = QUAVORIX.Core.DataClasses.DbDiscount.ThresholdTypes;
using InputResult = QUAVORIX.FrontEnd.BusinessLogic.Managers.InputManager.Results.InputResult<decimal>;

namespace QUAVORIX.FrontEnd.BusinessLogic
{
    public class TransDiscount : TransItem, IDiscount, IItem, IMovable, ISplittable
    {
        #region IItem Members

        /// <summary>
        /// The explicit IItem and IDiscount members forward to the class's own members. Those
        /// taking an object source cast it to BLogic, so passing any other type throws
        /// InvalidCastException.
        /// </summary>
        long IItem.ID => ID;

        string IItem.GetDescription(object source) => GetDescription((BLogic)source);

        int IItem.ItemType => (int)ItemType;

        int IItem.Entered
        {
            get => (int)Entered;
            // The integer is cast back to EnterMode and goes through the overridden Entered
            // setter, so the promotion stamping done there also applies to interface callers.
            set => Entered = (EnterMode)value;
        }

        int IItem.Positioning => (int)Positioning;

        IItem IItem.Owner
        {
            get => Owner;
            // Casting to TransItem throws when an interface caller supplies an IItem that is not a
            // TransItem.
            set => Owner = (TransItem)value;
        }

        string IItem.SeatNumber
        {
            get => SeatNumber;
            set => SeatNumber = value;
        }

        ITransaction IItem.OwnerTransaction => OwnerTransaction;

        int IItem.SubItemsCount => SubItemsCount;

        string IItem.GetQuantityDescription(object source) => GetQuantityDescription((BLogic)source);

        #endregion

        #region IDiscount

        DbDiscount IDiscount.Data => Data;

        decimal IDiscount.TotalDiscount => TotalDiscount;

        decimal IDiscount.MaxDiscount { get => MaxDiscount; set => MaxDiscount = value; }

        decimal IDiscount.UnitDiscount { get => UnitDiscount; set => UnitDiscount = value; }

        decimal? IDiscount.ForcedDiscountableAmount { get => ForcedDiscountableAmount; set => ForcedDiscountableAmount = value; }
        decimal? IDiscount.ForcedDiscountableQuantity { get => ForcedDiscountableQuantity; set => ForcedDiscountableQuantity = value; }

        decimal IDiscount.Quantity => Quantity;

        void IDiscount.SetQuantity(object bl, decimal value) => SetQuantity((BLogic)bl, value);

        decimal? IDiscount.ForcedUnitDiscount { get => ForcedUnitDiscount; set => ForcedUnitDiscount = value; }

        DiscountedItem[] IDiscount.DiscountedItems => DiscountedItems;

        List<IItem> IItem.GetItems() => GetTransactionItems<TransItem>().Cast<IItem>().ToList();

        List<IArticle> IItem.GetArticles(bool recursive) => GetItems(ItemTypes.TransArticle, recursive).Cast<IArticle>().ToList();

        List<IArticleComment> IItem.GetArticleComments(bool recursive) => GetItems(ItemTypes.TransArticleComment, recursive).Cast<IArticleComment>().ToList();

        List<IPromotion> IItem.GetPromotions(bool recursive) => GetItems(ItemTypes.TransPromotion, recursive).Cast<IPromotion>().ToList();

        List<IMenu> IItem.GetMenus(bool recursive) => GetItems(ItemTypes.TransMenu, recursive).Cast<IMenu>().ToList();

        List<IMenuItem> IItem.GetMenuItems(bool recursive) => GetItems(ItemTypes.TransMenuItem, recursive).Cast<IMenuItem>().ToList();

        /// <summary>
        /// Item arguments are cast to TransItem in all of these forwarders, so only TransItem
        /// instances can be passed through the interface.
        /// </summary>
        int IItem.GetIndexOf(IItem item) => IndexOf((TransItem)item);

        bool IItem.DeleteItem(object source, IItem item, bool insertInDeletedItems) => DeleteItem((BLogic)source, (TransItem)item, insertInDeletedItems);

        bool IItem.DeleteItemAt(object source, int index, bool insertInDeletedItems) => DeleteItemAt((BLogic)source, index, insertInDeletedItems);

        void IItem.RemoveItem(IItem item) => RemoveItem((TransItem)item);

        void IItem.InsertItem(object source, int index, IItem item) => InsertItem((BLogic)source, index, (TransItem)item);
        IItem IItem.GetItemAt(int index) => this[index];

        /// <summary>
        /// The as cast yields null when the item found is not an IDiscount.
        /// </summary>
        IDiscount IItem.GetDiscount(long id) => GetItem(id) as IDiscount;

        void IItem.AddItem(object source, IItem item) => AddItem((BLogic)source, (TransItem)item);

        IItem IItem.GetACopy(object source, bool getSubItems) => GetACopy((BLogic)source, getSubItems);

        IItem IItem.GetACopy(object source, bool getSubItems, bool overwriteIDs, bool copyDependantItems) => GetACopy((BLogic)source, getSubItems, overwriteIDs, copyDependantItems);

        void IItem.AddItemNoCheck(object source, IItem item) => AddItemNoCheck((BLogic)source, (TransItem)item);

        decimal IDiscount.CalculateDiscountAmount(
            object source,
            decimal discountableAmount,
            decimal discountableQuantity,
            Func<decimal, decimal> round)
            => CalculateDiscountAmount((BLogic)source, discountableAmount, discountableQuantity, round);

        List<IItem> IDiscount.GetCurrentDiscountedArticles() => GetCurrentDiscountedArticles().Cast<IItem>().ToList();

        #endregion

        public decimal Quantity => quantity;

        /// <summary>
        /// The promotion manager's BeforeChangeTransItemQuantity hook is consulted only when the
        /// value actually changes. A true result vetoes the change and leaves the old quantity in
        /// place.
        /// </summary>
        public void SetQuantity(BLogic bl, decimal value)
        {
            if (value != quantity)
            {
                if (bl.PM.BeforeChangeTransItemQuantity(this, value))
                    return;

                quantity = value;
            }

        }

        /// <summary>
        /// Holds the last raw value computed by PartialDiscount: for amount discounts the
        /// configured amount before any capping, and for the other types the computed signed
        /// discount.
        /// </summary>
        public decimal MaximalDiscountAmount => maximalDiscountAmount;

        /// <summary>
        /// A nonzero value overrides the transaction's price level when PricelevelID picks
        /// threshold rows. Zero means no override.
        /// </summary>
        public int ForcedPricelevelID
        {
            get { return forcedPricevelID; }
            set { forcedPricevelID = value; }
        }

        /// <summary>
        /// True when the owner is a promotion. It reads Owner directly, so Owner must be set. It
        /// drives OwnerPromotionId, the net-amount handling of shares, the discount-allowed
        /// exemption in DistributeDiscount and the promotion_id field on save.
        /// </summary>
        bool PromotionDiscount => Owner.ItemType == ItemTypes.TransPromotion;


        public override EnterMode Entered
        {
            get { return base.Entered; }
            set
            {
                // Switching into Promotion mode from any other mode stamps the owner's ID onto
                // every discount value of the articles and menus currently discounted, not only
                // onto this discount's values. Setting Promotion again while already in it does
                // nothing extra, and a null article list is treated as empty.
                if (value == EnterMode.Promotion
                    && Entered != EnterMode.Promotion)
                {
                    // Add OwnerPromotionId to all discounted item's discountvalues
                    foreach (TransItem i in GetCurrentDiscountedArticles() ?? new List<TransItem>())
                        if (i.ItemType == ItemTypes.TransArticle)
                            foreach (DiscountValue dv in ((TransArticle)i).DiscountValues)
                                dv.TransPromotionItemID = Owner.ID;
                        else if (i.ItemType == ItemTypes.TransMenu)
                            foreach (DiscountValue dv in ((TransMenu)i).DiscountValues)
                                dv.TransPromotionItemID = Owner.ID;
                }
                // The base value is written after the stamping, so the check above still sees the
                // previous mode.
                base.Entered = value;
            }
        }

        public decimal MaxDiscount
        {
            get { return maxDiscount; }
            set { maxDiscount = value; }
        }

        /// <summary>
        /// Resolves the price level used to pick threshold rows. The forced level comes first, then
        /// the transaction's price level, else 0, which GetValueIndexes also uses as its fallback
        /// row set.
        /// </summary>
        public int PricelevelID
        {
            get
            {
                if (ForcedPricelevelID != 0)
                    return ForcedPricelevelID;

                // A transaction with no price level gives 0, the same value used for the fallback
                // rows.
                if (OwnerTransaction.Pricelevel == null)
                    return 0;

                return OwnerTransaction.Pricelevel.ID;
            }
        }

        /// <summary>
        /// Validity is delegated entirely to the owning transaction's total check.
        /// </summary>
        public bool GetIsDiscountValid(BLogic bl)
        {
            return OwnerTransaction.GetIsTotalValid(bl);
        }

        /// <summary>
        /// Discounts carry negative unit values and supplements positive ones (see
        /// PartialDiscount). With quantity 2 and a unit of -1.50 this gives -3.00.
        /// </summary>
        public decimal TotalDiscount => Quantity * UnitDiscount;

        public override string GetDescription(BLogic bl)
        {
            // Only variable percentage types append the manually entered rate, for example a
            // description followed by " 10%". Variable amount types and all fixed discounts show
            // the plain description.
            if (Data.IsVariable)
            {
                if (Data.Type == DiscountType.PercentDiscount || Data.Type == DiscountType.PercentSupplement)
                    return Data.Description + " " + ManualDiscount + "%";
            }

            return Data.Description;
        }

        public override string GetQuantityDescription(BLogic bl)
        {
            // Returns an empty string for quantity 1 and the quantity followed by one space
            // otherwise, so quantity 2 gives "2 ".
            string s = "";

            if (Quantity != 1)
                s += string.Format("{0} ", Quantity);

            return s;
        }

        protected override void InitMembersOf(BLogic bl, object destination, bool getSubItems, bool overwriteIDs, bool copyDependantItems)
        {
            TransDiscount destArticle = destination as TransDiscount;
            Trace.Assert(destArticle != null, "Destination object must be a valid TransArticle");

            if (destArticle != null)
            {
                // The threshold records are copied one by one with AppliedThresholdItem.GetACopy,
                // so the destination can clear and refill its list without touching this
                // instance's records.
                destArticle.AppliedThresholds = new List<AppliedThresholdItem>();
                foreach (AppliedThresholdItem item in AppliedThresholds)
                {
                    destArticle.AppliedThresholds.Add(item.GetACopy());
                }
            }

            if (DiscountedItems != null)
            {
                DiscountedItem[] discountedItems = new DiscountedItem[DiscountedItems.Length];
                for (int i = 0; i < DiscountedItems.Length; i++)
                    discountedItems[i] = new DiscountedItem(DiscountedItems[i].ItemID, DiscountedItems[i].DiscountedQuantity, DiscountedItems[i].DiscountableAmount);
                DiscountedItems = discountedItems;
            }
        }

        /// <summary>
        /// Remaps the item IDs stored in DiscountedItems through the substitution table and leaves
        /// IDs without an entry unchanged. With an empty table neither the base class nor this
        /// class changes anything.
        /// </summary>
        public override void SubstituteDependantItemIds(SortedList<long, long> idSubstitutions)
        {
            if (idSubstitutions.Count > 0)
            {
                base.SubstituteDependantItemIds(idSubstitutions);
                if (DiscountedItems != null)
                {
                    foreach (DiscountedItem item in DiscountedItems)
                    {
                        if (idSubstitutions.ContainsKey(item.ItemID))
                        {
                            item.ItemID = idSubstitutions[item.ItemID];
                        }
                    }
                }
            }
        }

        /// <summary>
        /// When false, PartialDiscount and CalculateDiscountAmount clamp amount and percent
        /// discounts so they never exceed the discountable base.
        /// </summary>
        public bool AllowNegativeAmountDiscount
        {
            get { return allowNegativeAmountDiscount; }
            set { allowNegativeAmountDiscount = value; }
        }


        /// <summary>
        /// Per-step breakdown of the last calculation. CalculateDiscount clears it and
        /// CalculateDiscountAmount fills it; it is printed as the thresholds element and copied by
        /// InitMembersOf.
        /// </summary>
        public List<AppliedThresholdItem> AppliedThresholds = new List<AppliedThresholdItem>();
        /// <summary>
        /// Upper bound on the absolute total, enforced in CalculateDiscount. The default
        /// decimal.MaxValue leaves the total uncapped.
        /// </summary>
        private decimal maxDiscount = decimal.MaxValue;

        /// <summary>
        /// Sets only the item type. The remaining fields keep their defaults, and discounts stays
        /// null unless the private constructor runs.
        /// </summary>
        public TransDiscount()
            : base()
        {
            ItemType = ItemTypes.TransDiscount;
        }

        /// <summary>
        /// Block of member data filled in by the constructor
        /// </summary>
#pragma warning disable IDE0044 // Aggiungi modificatore di sola lettura
        public DiscountedItem[] DiscountedItems;
        /// <summary>
        /// When ForcedDiscountableAmount is set, it replaces the computed base in
        /// CalculateDiscount. ForcedDiscountableQuantity then supplies the quantity and defaults to
        /// 1 when null.
        /// </summary>
        public decimal? ForcedDiscountableAmount;
        public decimal? ForcedDiscountableQuantity;
        /// <summary>
        /// Discount definition: type, application mode, threshold mode and the flags that steer
        /// every selection and calculation step.
        /// </summary>
        public DbDiscount Data;
        decimal quantity;
        decimal maximalDiscountAmount;
        /// <summary>
        /// UnitDiscount is the signed per-unit result and is written at the end of
        /// CalculateDiscount. When ForcedUnitDiscount is set, it replaces the whole threshold
        /// calculation, which is how split and merged copies keep fixed amounts.
        /// </summary>
        public decimal UnitDiscount;
        public decimal? ForcedUnitDiscount;
        /// <summary>
        /// Rate or amount typed by the operator for variable discounts. PartialDiscount uses it in
        /// place of the threshold table.
        /// </summary>
        public decimal ManualDiscount;
        int forcedPricevelID = 0;
        /// <summary>
        /// Threshold rows, each with a price level, a threshold and a discount value.
        /// GetValueIndexes picks the rows for one price level.
        /// </summary>
        readonly DbDiscountValue[] discounts;
        bool allowNegativeAmountDiscount;
        /// <summary>
        /// Supervisor who approved the discount at creation, or 0. SerializeToDB prefers it to the
        /// supervisor current at save time.
        /// </summary>
        private readonly int approvingSupervisorId;
#pragma warning restore IDE0044 // Aggiungi modificatore di sola lettura

        /// <summary>
        /// Owner and Data are assigned before the positioning checks that read them. SetQuantity
        /// goes through the promotion manager hook because the initial quantity of 0 differs from
        /// 1; if the hook vetoes, the quantity stays 0.
        /// </summary>
        private TransDiscount(int itemID, int tillID, DbOperator dbOperator, int creationTillID, BLogic bl, TransItem owner, DbDiscount data, DbDiscountValue[] discounts)
             : this()
        {
            Init(itemID, tillID, dbOperator, creationTillID);

            // The supervisor is captured now, so a later change of the current supervisor does not
            // alter who is recorded for this discount.
            approvingSupervisorId = bl.PermissionsSupervisor?.ID ?? 0;

            Owner = owner;
            Data = data;
            this.discounts = discounts;
            SetQuantity(bl, 1);

            if (data.AppliedOn == DbDiscount.ApplicationType.Transaction)
            {
                // Transaction-level discounts sit at the bottom, or at the very bottom when they
                // apply after promotions.
                Positioning = data.ApplyAfterPromotions ? ItemPositioning.BottomBottom : ItemPositioning.Bottom;
            }

            if (Owner.ItemType == ItemTypes.TransMenu) // FIX issues with order/sorting of discounts calculation for menu discounts
            {
                // A menu owner takes precedence over the transaction placement above and puts the
                // discount at the top.
                Positioning = ItemPositioning.Top;
            }

            // Set last. Going to Manually never triggers the promotion stamping in the Entered
            // setter.
            Entered = EnterMode.Manually;
        }


        /// <summary>
        /// Builds a discount with a fresh item ID, the current till and the current operator. For
        /// variable discounts the value comes from manualDiscount when given. Otherwise the
        /// operator is prompted until the entry is within the allowed maximum. A failed or aborted
        /// entry, or a too large non-interactive entry, yields an error result merged with the
        /// input's messages.
        /// </summary>
        public static IResult<TransDiscount> CreateTransDiscount(BLogic bl,
                                                        TransItem owner,
                                                        DbDiscount data,
                                                        DbDiscountValue[] discounts,
                                                        decimal? manualDiscount = null)
        {
            TransDiscount discount = new TransDiscount(
                bl.DB.Counters.GetNextTransItemID(), bl.DB.Till.ID, bl.CurrentOperator,
                bl.DB.Till.ID, bl, owner, data, discounts);

            if (data.IsVariable)
            {
                if (manualDiscount != null)
                {
                    // A supplied manual value is taken as is; it is not checked against the
                    // threshold maximum.
                    discount.ManualDiscount = (decimal)manualDiscount;
                }
                else
                {

                    // The maximum is computed once, for one guest, before any input is read.
                    // GetMaxManualDiscount returns 0 when no threshold row lies above the current
                    // discountable amount.
                    decimal maxManualDiscount = discount.GetMaxManualDiscount(bl, 1);

                    InputResult manInput = null;

                    do
                    {
                        // The prompt is pre-filled with any manual value already held in the
                        // transaction's input context. A missing context gives null, which
                        // ReadManualDiscountInput turns into 0.
                        decimal? value = discount.OwnerTransaction?.InputContext?.Discount.ManualValue;

                        manInput = ReadManualDiscountInput(data.Type, bl.Services.InputManager, bl.Services.AmountManager, value);

                        // A failed or aborted read ends creation at once, and the discount object
                        // built above is not returned.
                        if (!manInput.IsSuccessful || manInput.Aborted)
                            return new ErrorResult<TransDiscount>(MessageTypes.Error).Merge(manInput.CopyAs<TransDiscount>());

                        // An entry above the maximum is reported. Interactive input shows the
                        // message and the loop asks again; non-interactive input cannot be
                        // corrected and ends with an error.
                        if (manInput.ResultValue > maxManualDiscount)
                        {
                            manInput.MessageType = MessageTypes.Error;
                            manInput.ResultMessage = Trl.T("Discount amount value greater than allowed discount");

                            if (manInput.IsInteractive)
                                bl.Services.ResultManager.Manage<object>(manInput);
                            else
                                return new ErrorResult<TransDiscount>(MessageTypes.Error).Merge(manInput.CopyAs<TransDiscount>());
                        }

                    } while (manInput.ResultValue > maxManualDiscount);

                    // Reached only once the entry is within the maximum, so the stored value never
                    // exceeds it.
                    discount.ManualDiscount = manInput.ResultValue;
                }
            }

            return new QUAVORIX.FrontEnd.BusinessLogic.Result.SuccessResult<TransDiscount>(discount);
        }

        /// <summary>
        /// Percent types are read as plain decimals and amount types through the amount manager.
        /// Any other discount type returns an error result without prompting.
        /// </summary>
        static InputResult ReadManualDiscountInput(DiscountType discountType, IInputManager inputManager, IAmountManager amountManager, decimal? value)
        {
            var input = new InputAmountParameters()
            {
                Value = value ?? 0
            };

            switch (discountType)
            {
                case DiscountType.PercentDiscount:

                    input.Message = Trl.T("Discount percent");

                    return inputManager.ReadDecimal(input);

                case DiscountType.PercentSupplement:

                    input.Message = Trl.T("Supplement percent");

                    return inputManager.ReadDecimal(input);

                case DiscountType.AmountDiscount:

                    input.Message = Trl.T("Discount value");

                    return amountManager.ReadAmount(input);

                case DiscountType.AmountSupplement:

                    input.Message = Trl.T("Supplement value");

                    return amountManager.ReadAmount(input);

                default:
                    return new InputResult(MessageTypes.Error);
            }
        }

        /// <summary>
        /// Negates the unit discount and each explicit discounted quantity, then lets the base
        /// class reverse its own state. Null quantities stay null; in GetArticleDiscountableAmount
        /// they mean the article's full quantity.
        /// </summary>
        public override void ChangeSign(BLogic bl)
        {
            UnitDiscount = -UnitDiscount;

            if (DiscountedItems != null)
            {
                foreach (DiscountedItem dd in DiscountedItems)
                {
                    dd.DiscountedQuantity = (dd.DiscountedQuantity == null) ? null : -dd.DiscountedQuantity;
                }
            }

            base.ChangeSign(bl);
        }

        /// <summary>
        /// Works like ChangeSign, but also negates the forced discountable amount and quantity.
        /// Lifted negation keeps a null value null.
        /// </summary>
        public override void PrepareForPartialStorno(BLogic bl)
        {
            UnitDiscount = -UnitDiscount;
            ForcedDiscountableAmount = -ForcedDiscountableAmount;
            ForcedDiscountableQuantity = -ForcedDiscountableQuantity;

            if (DiscountedItems != null)
            {
                foreach (DiscountedItem dd in DiscountedItems)
                {
                    dd.DiscountedQuantity = (dd.DiscountedQuantity == null) ? null : -dd.DiscountedQuantity;
                }
            }

            base.PrepareForPartialStorno(bl);
        }

        public void AddComment(BLogic bl, DbArticleComment comment)
        {
            // The text is prompted only when the comment has none. The entered text is written
            // into the passed comment object itself.
            if (comment.Description == null)
            {
                // A cancelled prompt or an empty entry adds nothing.
                if (!bl.StringInput(Trl.T("Enter discount comment"), out comment.Description))
                    return;
                if (comment.Description == "")
                    return;
            }

            // The comment becomes a child item of this discount with quantity 1 and its own fresh
            // item ID.
            AddItem(bl, new TransArticleComment(
                bl.DB.Counters.GetNextTransItemID(), bl.DB.Till.ID, bl.CurrentOperator,
                bl.DB.Till.ID, this, comment, 1));
        }

        /// <summary>
        /// Collects additions and containers nested at any depth under an article that may receive
        /// this discount. The subsidy check uses the parent article's flag, and a NonDiscounted
        /// discount only takes additions that carry no discount yet.
        /// </summary>
        private void AddAdditionArticles(List<TransItem> list, TransArticle article)
        {
            if (article.SubItemsCount == 0)
                return;
            foreach (TransArticle ta in article.GetItems(ItemTypes.TransArticle, true))
            {
                if (ta.Data.DiscountsAllowed && !ta.Deleted && !ta.Excluded
                    && (ta.Data.IsAddition || ta.Data.IsContainer)
                    && Data.DiscountSubsidized(article.Subsidized)
                    && (Data.AppliedOn != DbDiscount.ApplicationType.NonDiscounted || ta.Discount == 0))
                    list.Add(ta);
            }
        }

        [Obsolete("Use GetCurrentDiscountedArticlesInternal")]
        public List<TransItem> GetCurrentDiscountedArticles()
        {
            return GetCurrentlyDiscountedArticles();
        }

        /// <summary>
        /// Resolves the IDs in DiscountedItems against the transaction and keeps only articles and
        /// menus without an ArticleCausal. It returns null, not an empty list, when DiscountedItems
        /// is null. IDs that no longer resolve are skipped.
        /// </summary>
        public List<TransItem> GetCurrentlyDiscountedArticles(BLogic bl = null)
        {
            if (DiscountedItems == null)
                return null;
            List<TransItem> result = new List<TransItem>();

            for (int i = 0; i < DiscountedItems.Length; i++)
            {
                var item = OwnerTransaction.GetItem(DiscountedItems[i].ItemID);
                if (item != null)
                {
                    // This check runs only when bl is supplied, so zero-priced articles are
                    // dropped only for callers that pass it.
                    if (item is TransArticle && bl != null && ((TransArticle)item).GetTotalPrice(bl) == 0)
                        continue;

                    if (item.ItemType == ItemTypes.TransArticle)
                    {
                        if (((TransArticle)item).ArticleCausal == null)
                            result.Add(item);
                    }
                    else if (item.ItemType == ItemTypes.TransMenu)
                    {
                        if (((TransMenu)item).ArticleCausal == null)
                            result.Add(item);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Picks the items this discount applies to. An explicit DiscountedItems list wins and is
        /// returned as resolved, skipping the promotion filter and the promotion manager hook
        /// below. Otherwise the choice follows Data.AppliedOn: the owner alone for LastArticle, or
        /// every eligible article and menu placed before this discount inside the owner.
        /// </summary>
        public List<TransItem> GetDiscountedArticlesOrMenus(BLogic bl)
        {
            if (DiscountedItems != null && DiscountedItems.Length > 0)
            {
                return GetCurrentlyDiscountedArticles(bl);
            }

            List<TransItem> list = new List<TransItem>();
            if (Data.AppliedOn == DbDiscount.ApplicationType.LastArticle)
            {
                if (Owner is TransArticle)
                {
                    TransArticle ta = (TransArticle)Owner;

                    // For a gross-amount discount under a usage restriction, all existing discount
                    // values of the owner article are cleared before it is selected.
                    if (Data.UseGrossAmount &&
                        Data.UsageRestriction != DbDiscount.UsageRestrictions.None)
                        ta.DiscountValues.Clear();

                    // The owner is added only if the subsidy rule allows it. Its additions are
                    // still offered to AddAdditionArticles either way.
                    if (Data.DiscountSubsidized(ta.Subsidized))
                        list.Add(Owner);
                    // If it has dangling additions we have to discount them too
                    AddAdditionArticles(list, ta);
                }
                else if (Owner is TransMenu)
                {
                    TransMenu tm = (TransMenu)Owner;

                    // The same clearing rule applies to a menu owner. Its articles are not looked
                    // at here.
                    if (Data.UseGrossAmount &&
                        Data.UsageRestriction != DbDiscount.UsageRestrictions.None)
                        tm.DiscountValues.Clear();

                    if (Data.DiscountSubsidized(tm.Subsidized))
                        list.Add(Owner);
                }

            }
            else
            {
                // Scans the owner's children in order and stops at this discount, so only items
                // placed before it are discounted and items added after it are ignored.
                TransItem item = Owner;
                for (int i = 0; i < item.SubItemsCount; i++)
                {
                    if (item[i].ID == ID)
                        break;
                    if (item[i] is TransArticle)
                    {
                        AddArticleToDiscountedList(bl, (TransArticle)item[i], list);
                        // If it has dangling additions we have to discount them too
                        foreach (TransArticle subArticle in item[i].GetItems(ItemTypes.TransArticle, false))
                        {
                            // Direct sub-articles that are neither additions nor containers are
                            // checked as articles of their own; additions and containers are
                            // gathered by AddArticleToDiscountedList.
                            if (!subArticle.Data.IsAddition && !subArticle.Data.IsContainer)
                                AddArticleToDiscountedList(bl, subArticle, list);
                        }
                    }
                    else if (item[i] is TransMenu)
                    {
                        TransMenu tm = (TransMenu)item[i];
                        // A menu qualifies if its flags allow this kind of discount or supplement,
                        // or if this is a bonus discount, and if it is neither deleted nor
                        // excluded and passes the subsidy rule.
                        if (((Data.IsSupplement && tm.Data.SupplementsAllowed) ||
                            (Data.IsDiscount && tm.Data.DiscountsAllowed) ||
                            Entered == EnterMode.DiscountBonus)
                            && !tm.Deleted && !tm.Excluded
                            && Data.DiscountSubsidized(tm.Subsidized))
                        {
                            // Only the first discount value that belongs to a non-supplement
                            // discount decides. If that value is ours, it is remembered for
                            // removal; if it belongs to another discount, the menu counts as
                            // already discounted.
                            bool alreadyDiscounted = false;
                            DiscountValue ourDiscountValue = null;

                            //Search through our discount values if it is already discounted
                            foreach (DiscountValue dv in tm.DiscountValues)
                            {
                                //Find discount item
                                var transItemDiscount = (TransDiscount)OwnerTransaction.GetItem(dv.TransDiscountItemID);

                                if (transItemDiscount != null && !transItemDiscount.Data.IsSupplement) //Check if it is not suplement
                                {
                                    if (transItemDiscount == this)
                                    {
                                        ourDiscountValue = dv; //This is our DV
                                        break;
                                    }
                                    else
                                    {
                                        alreadyDiscounted = true; // Its not our DV and its not a supplement, so it has been discounted
                                        break;
                                    }
                                }
                            }

                            // A NonDiscounted discount skips a menu already discounted by another
                            // discount, unless this is an allowed supplement or a bonus. Every
                            // other application mode takes the menu regardless.
                            if (Data.AppliedOn != DbDiscount.ApplicationType.NonDiscounted ||
                                !alreadyDiscounted ||
                                ((Data.IsSupplement && tm.Data.SupplementsAllowed) || Entered == EnterMode.DiscountBonus))
                            {
                                list.Add(tm);
                                // Our old value on the menu is removed, and so are all discount
                                // values of the menu's articles, not only ours, so the base is
                                // measured without the previous result of this discount.
                                if (ourDiscountValue != null)
                                {
                                    tm.DiscountValues.Remove(ourDiscountValue);
                                    foreach (TransArticle ta in tm.Articles)
                                        ta.DiscountValues.Clear();
                                }
                            }
                        }
                    }
                }
            }
            // A discount owned directly by the transaction also covers eligible subsidy articles
            // and their additions.
            if (Owner is Transaction)
            {
                TransSubsidy subsidy = OwnerTransaction.Subsidy;
                if (subsidy != null)
                {
                    foreach (TransArticle ta in subsidy.GetItems(typeof(TransArticle), false))
                    {
                        if (ta.Data.DiscountsAllowed
                            && !ta.Deleted && !ta.Excluded
                            && Data.DiscountSubsidized(ta.Subsidized)
                            && (Data.AppliedOn != DbDiscount.ApplicationType.NonDiscounted || ta.Discount == 0))
                            list.Add(ta);
                        // If it has dangling additions we have to discount them too
                        AddAdditionArticles(list, ta);
                    }
                }
            }
            // When the discount is limited to non-promoted items, items carrying any promotion
            // discount or promotion value are dropped. Iterating backwards keeps RemoveAt from
            // shifting items not yet visited.
            if (Data.ApplyAfterPromotions && Data.NonPromotedItemsOnly)
            {
                for (int i = list.Count - 1; i >= 0; i--)
                {
                    if (list[i].ItemType == ItemTypes.TransArticle)
                    {
                        TransArticle ta = (TransArticle)list[i];
                        if (ta.GetPromotionDiscount(bl) != 0 || (ta.PromotionValues != null && ta.PromotionValues.Count > 0))
                            list.RemoveAt(i);
                    }
                    else if (list[i].ItemType == ItemTypes.TransMenu)
                    {
                        TransMenu tm = (TransMenu)list[i];
                        if (tm.GetPromotionDiscount(bl) != 0 || (tm.PromotionValues != null && tm.PromotionValues.Count > 0))
                            list.RemoveAt(i);
                    }
                }
            }
            // The promotion manager gets the final say and may edit or replace the list through
            // the reference.
            bl.PM.ModifyDiscountedArticlesOrMenus(this, ref list);

            return list;
        }

        /// <summary>
        /// Adds an article when it is neither deleted nor excluded and may take this discount by
        /// its flags, by bonus mode, or because it is the subsidy balance or a subsidized article
        /// while this discount is the subsidy's settlement item. It must also be discountable for
        /// the customer and allowed by the subsidy rule. Its additions are collected afterwards
        /// even when the article itself is rejected.
        /// </summary>
        private void AddArticleToDiscountedList(BLogic bl, TransArticle article, List<TransItem> items)
        {
            if (article != null && !article.Deleted && !article.Excluded &&
                ((Data.IsSupplement && article.Data.SupplementsAllowed) ||
                (Data.IsDiscount && article.Data.DiscountsAllowed) ||
                Entered == EnterMode.DiscountBonus ||
                (this == OwnerTransaction?.Subsidy?.GetSettlementItem(bl) && article == OwnerTransaction?.Subsidy?.BalanceArticle) ||
                (this == OwnerTransaction?.Subsidy?.GetSettlementItem(bl) && article.Subsidized)) &&
                bl.PPM.IsItemDiscountable(article, article.OwnerTransaction.Customer, Entered == EnterMode.DiscountBonus) &&
                Data.DiscountSubsidized(article.Subsidized))
            {
                // The same first-matching-value decision as for menus marks the article as
                // discounted by us or by another discount.
                bool alreadyDiscounted = false;
                DiscountValue ourDiscountValue = null;

                //Search through our discount values if it is already discounted
                foreach (DiscountValue dv in article.DiscountValues)
                {
                    //Find discount item
                    var transItemDiscount = (TransDiscount)OwnerTransaction.GetItem(dv.TransDiscountItemID);

                    if (transItemDiscount != null && !transItemDiscount.Data.IsSupplement) //Check if it is not suplement
                    {
                        if (transItemDiscount == this)
                        {
                            ourDiscountValue = dv; //This is our DV
                            break;
                        }
                        else
                        {
                            alreadyDiscounted = true; // Its not our DV and its not a supplement, so it has been discounted
                            break;
                        }
                    }
                }

                if (Data.AppliedOn != DbDiscount.ApplicationType.NonDiscounted ||
                    !alreadyDiscounted ||
                    ((Data.IsSupplement && article.Data.SupplementsAllowed) || Entered == EnterMode.DiscountBonus))
                {
                    // Unlike the menu path, only our own value is removed here; the article's
                    // other discount values stay.
                    items.Add(article);
                    if (ourDiscountValue != null) //Remove our discount value (we wont see it in GetDiscountableAmount)
                        article.DiscountValues.Remove(ourDiscountValue);
                }

            }
            AddAdditionArticles(items, article);
        }

        /// <summary>
        /// Splits discountAmount over the items in proportion to each item's discountable amount.
        /// After each item both remaining totals shrink by that item's figures, so later items
        /// share what is left and rounding errors do not pile up. For example, -10 over items of 20
        /// and 30: the first gets -10 / 50 * 20 = -4, leaving -6 over 30, so the second gets -6.
        /// Any residue left after the loop goes to the last item.
        /// </summary>
        public void DistributeDiscount(BLogic bl, bool menuArticles, List<TransItem> items, decimal discountAmount, decimal discountableAmount)
        {
            foreach (TransItem item in items)
            {
                ITransSaleItem si = (item as ITransSaleItem);

                // Quantities are read for each article or menu before the amounts are computed;
                // the returned values are not used here.
                if (item is TransArticle transArticle)
                    transArticle.GetSafeQuantity(bl);
                else if (item is TransMenu transMenu)
                    transMenu.GetQuantity(bl);

                decimal itemDiscountableAmount = 0;
                decimal itemDiscountAmount = 0;

                if (si != null
                    && !si.Excluded
                    && !si.Deleted)
                {
                    // items.IndexOf gives the position used to look up DiscountedItems, so both
                    // lists are expected in the same order. A duplicated item always maps to its
                    // first position.
                    GetDiscountableAmountIgnoringThisDiscount(bl, items, items.IndexOf(item), menuArticles, out itemDiscountableAmount, out var itemDiscountableQuantity);

                    // Articles that refuse discounts (unless the owner is a promotion) and menus
                    // that refuse discounts get nothing. Their base is removed, so the remaining
                    // items share the whole amount.
                    if ((!PromotionDiscount && si is TransArticle &&
                            !((TransArticle)si).Data.DiscountsAllowed) || (si is TransMenu && !((TransMenu)si).Data.DiscountsAllowed))
                    {
                        discountableAmount -= itemDiscountableAmount;
                        continue;
                    }

                    // With a forced base, the remaining total is raised to at least this item's
                    // magnitude and keeps its sign, so one item's share ratio never exceeds 1.
                    if (ForcedDiscountableAmount != null)
                        discountableAmount = Math.Sign(discountableAmount) * Math.Max(Math.Abs(discountableAmount), Math.Abs(itemDiscountableAmount));

                    // A zero remaining base or a zero item base leaves the share at 0 rather than
                    // dividing by zero.
                    if (discountableAmount != 0 && itemDiscountableAmount != 0)
                        itemDiscountAmount = Util.Round(discountAmount / discountableAmount * itemDiscountableAmount, bl.CentFactor);

                    decimal newItemDiscountAmount = itemDiscountAmount;

                    // Sums the item's other discounts. Articles exclude this discount and pass
                    // includingDiscountDependant false, menus exclude this discount, and any other
                    // sale item uses its full discount.
                    decimal previousDiscount = si is TransArticle
                        ? ((TransArticle)si).GetDiscountExcept(this, includingDiscountDependant: false)
                        : si is TransMenu
                            ? ((TransMenu)si).GetDiscountExcept(this)
                            : si.Discount;

                    // If the share would push the item's total across zero, it is cut so the item
                    // ends at exactly zero. si.Discount still contains this discount's previous
                    // value, so that value is added back: a price of 5, our old value of -2 and a
                    // share of -7 give -(5 - 2) + (-2) = -5.
                    if ((si.GetTotalPrice(bl) > 0
                        && si.GetTotalPrice(bl) + previousDiscount + itemDiscountAmount < 0)
                            || (si.GetTotalPrice(bl) < 0
                            && si.GetTotalPrice(bl) + previousDiscount + itemDiscountAmount > 0))
                    {
                        newItemDiscountAmount = -(si.GetTotalPrice(bl) + si.Discount);

                        //Correct value if its a spawned discountvalue
                        DiscountValue spawnedDV = si.DiscountValues.FirstOrDefault(x => Spawned(x));

                        if (spawnedDV != null)
                        {
                            newItemDiscountAmount += spawnedDV.Amount;
                        }
                    }

                    // Writes the share, capped or not, into this discount's value on the item and
                    // creates that value if needed.
                    SetDiscountedAmount(bl, newItemDiscountAmount, itemDiscountableQuantity, si.DiscountValues);

                    // A menu's share is spread further over all its articles at any depth.
                    // menuArticles is true there, so DiscountedItems quantities are not applied to
                    // them.
                    if (si is TransMenu transMenu2) // FIX TR4090
                    {
                        List<TransItem> tal = transMenu2.GetItems(ItemTypes.TransArticle, true).OfType<TransItem>().ToList();

                        DistributeDiscount(bl, true, tal, newItemDiscountAmount, itemDiscountableAmount);
                    }
                }
                // The uncapped share and the item's full base are subtracted, so a cut made above
                // does not pass the difference on to later items.
                discountableAmount -= itemDiscountableAmount;
                discountAmount -= itemDiscountAmount;
            }

            // Whatever is left goes to this discount's value on the last item. If that item has no
            // such value, the residue is not booked anywhere.
            if (items.Count > 0 && discountAmount != 0) // rest of division
            {
                if (items[items.Count - 1] is TransArticle)
                {
                    foreach (DiscountValue value in ((TransArticle)items[items.Count - 1]).DiscountValues)
                    {
                        if (value.TransDiscountItemID == ID)
                        {
                            value.Amount += discountAmount;
                            return;
                        }
                    }
                }
                else
                {
                    TransMenu tm = (TransMenu)items[items.Count - 1];
                    foreach (DiscountValue value in tm.DiscountValues)
                    {
                        if (value.TransDiscountItemID == ID)
                        {
                            value.Amount += discountAmount;
                            foreach (TransArticle ta in tm.GetTransactionItems<TransArticle>())
                            {
                                // For a menu, the residue is also shared among its articles in
                                // proportion to their total price against the menu's regular full
                                // price. A zero full price is replaced by 1 to avoid division by
                                // zero.
                                decimal totalMenuAmount = tm.GetRegularArticlesFullPrice(bl) != 0M ? tm.GetRegularArticlesFullPrice(bl) : 1M;
                                decimal articleShare = Util.Round(discountAmount * ta.GetTotalPrice(bl) / totalMenuAmount, bl.CentFactor);

                                foreach (DiscountValue discountValue in ta.DiscountValues)
                                {
                                    if (discountValue.TransDiscountItemID == ID)
                                    {
                                        discountValue.Amount += articleShare;
                                        break;
                                    }
                                }
                            }
                            return;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Applies the specified discount amount on the specified discountValues.
        /// Takes the spawning distinctions into account.
        /// </summary>
        /// <param name="bl"></param>
        /// <param name="discount"></param>
        /// <param name="qty"></param>
        /// <param name="discountValues"></param>
        public void SetDiscountedAmount(BLogic bl, decimal discount, decimal qty, List<DiscountValue> discountValues)
        {
            //Search for our discountvalue and update its values
            bool found = false;
            // Only the first value recognised by Spawned is updated; values of other discounts on
            // the item are left alone.
            foreach (DiscountValue discountValue in discountValues)
            {
                if (Spawned(discountValue))
                {
                    Trace.Trc("Found existing discount value:\n updating discount amount {0} to {1}, and quantity {2} to {3}", discountValue.Amount, discount, discountValue.Quantity, qty);
                    found = true;
                    discountValue.Amount = discount;
                    discountValue.Quantity = qty;

                    break;
                }
            }

            //If not found, generate new discountvalue for our discount
            if (!found)
            {
                // A new value records its usage context: bonus mode is checked first, then subsidy
                // settlement, else ordinary item use.
                UsageContext ctx = UsageContext.Item;
                if (Entered == EnterMode.DiscountBonus)
                    ctx = UsageContext.DiscountBonus;
                else if (OwnerTransaction?.Subsidy?.GetSettlementItem(bl) == this)
                    ctx = UsageContext.Subsidy;

                // The new value carries this item's ID and OwnerPromotionId, so Spawned recognises
                // it on the next pass.
                DiscountValue dv = new DiscountValue(
                    ID,
                    discount,
                    qty,
                    OwnerPromotionId,
                    ctx,
                    Data.AppliedOn,
                    Data.ApplyAfterPromotions);

                discountValues.Add(dv);
            }
        }

        /// <summary>
        /// A value is ours when it carries this item's ID and the same promotion ID. For discounts
        /// not owned by a promotion that promotion ID is 0.
        /// </summary>
        public bool Spawned(DiscountValue discountValue)
        {
            return discountValue != null &&
                discountValue.TransDiscountItemID == ID &&
                discountValue.TransPromotionItemID == OwnerPromotionId;
        }

        public long OwnerPromotionId => PromotionDiscount ? Owner.ID : 0L;

        /// <summary>
        /// Main recalculation: selects the targets, finds the base, computes the signed unit
        /// discount, optionally distributes it to the items and stores UnitDiscount last.
        /// </summary>
        public void CalculateDiscount(BLogic bl, bool distributeOnArticles, decimal? subitemtotalLimit = null)
        {
            // Cleared first because CalculateDiscountAmount appends records on every call.
            AppliedThresholds.Clear();
            List<TransItem> list = GetDiscountedArticlesOrMenus(bl);
            // A bonus discount with no targets falls back to every article and menu of the owner.
            if (list.Count == 0 && Entered == EnterMode.DiscountBonus)
                list = GetAllArticles();
            decimal alreadyDiscounted = new decimal();
            decimal qty;
            decimal discountableAmount;

            // A forced base skips GetDiscountableAmount, so alreadyDiscounted stays 0 and the
            // gross-amount correction in CalculateDiscountAmount has nothing to add.
            if (ForcedDiscountableAmount != null)
            {
                discountableAmount = ForcedDiscountableAmount.Value;
                qty = ForcedDiscountableQuantity == null ? 1 : ForcedDiscountableQuantity.Value;
            }
            else
                discountableAmount = GetDiscountableAmount(bl, list, out qty, out alreadyDiscounted);

            decimal unitDiscount;
            if (ForcedUnitDiscount == null)
            {
                // A voucher discount takes its base and quantity from the voucher payment that
                // revalues with this definition and depends on this item, when such a payment
                // exists.
                if (Entered == EnterMode.VoucherDiscount)
                {
                    TransPayment vp = OwnerTransaction.GetPayments(bl).FirstOrDefault(
                        i => i.IsVoucher &&
                        i.VoucherData?.RevaluationDiscountID == Data.ID &&
                        i.DependantItems.Contains(ID));
                    if (vp != null)
                    {
                        discountableAmount = vp.Amount;
                        qty = vp.VoucherQuantity;
                    }
                }

                // The total is divided by Quantity to get a unit value, so Quantity must be
                // nonzero here or the decimal division throws DivideByZeroException.
                unitDiscount = CalculateDiscountAmount(bl, discountableAmount, qty, bl.Round, alreadyDiscounted) / Quantity;

                // The unit value is rounded before the cap check. For example, a cap of 50 with
                // quantity 3 and a unit of -20 exceeds it (60); 50 / 3 rounded down to a 0.01 step
                // gives 16.66, so the unit becomes -16.66 and the total -49.98.
                unitDiscount = bl.Round(unitDiscount);

                // The total is capped at maxDiscount, which defaults to decimal.MaxValue. The unit
                // share is rounded down, so the total stays within the cap.
                if (Math.Abs(unitDiscount * Quantity) > maxDiscount)
                    unitDiscount = Util.Round(maxDiscount / Math.Abs(Quantity), bl.DB.SystemParameters.RoundFactor, Util.RoundingMethod.Down) * Math.Sign(unitDiscount);

                // For discounts only, a subitem limit smaller in magnitude than the unit value
                // replaces it outright, with the limit's own sign.
                if (Data.IsDiscount && subitemtotalLimit != null && Math.Abs((decimal)subitemtotalLimit) < Math.Abs(unitDiscount))
                {
                    unitDiscount = (decimal) subitemtotalLimit;
                }
            }
            else
                unitDiscount = (decimal)ForcedUnitDiscount;

            // The signed total, unit times Quantity, is spread over the same list used for the
            // base. UnitDiscount is set only after the distribution.
            if (distributeOnArticles)
                DistributeDiscount(bl, false, list, unitDiscount * Quantity, discountableAmount);

            UnitDiscount = unitDiscount;
        }

        /// <summary>
        /// Adds the article's quantity to qty and returns its discountable base. Articles with an
        /// ArticleCausal contribute nothing, not even quantity.
        /// </summary>
        private decimal GetArticleDiscountableAmount(BLogic bl, bool menuArticle, TransArticle article, int index, ref decimal qty)
        {
            if (article.ArticleCausal != null)
                return 0;

            decimal itemDiscountableAmount;
            decimal ? discountedQuantity = null;

            // An explicit discounted quantity is looked up at the same index in DiscountedItems,
            // but not for menu articles.
            if (DiscountedItems != null && DiscountedItems.Length > 0 && !menuArticle)
                discountedQuantity = DiscountedItems[index].DiscountedQuantity;

            if (discountedQuantity != null)
            {
                qty += (decimal)discountedQuantity;
                // With an explicit quantity, counted articles are valued at unit price times that
                // quantity, for example a unit price of 4 and quantity 2 give 8. Other articles
                // keep their full total.
                if (!article.GetIsCountedArticle(bl))
                    itemDiscountableAmount = article.GetTotalPrice(bl);
                else
                    itemDiscountableAmount = article.GetUnitPrice(bl) * ((decimal)discountedQuantity);
            }
            else
            {
                qty += article.GetSafeQuantity(bl);
                itemDiscountableAmount = article.GetTotalPrice(bl);
            }

            // The base finally passes through bl.MC.RecalcDiscountableAmount, which may adjust it
            // for this definition.
            itemDiscountableAmount = bl.MC.RecalcDiscountableAmount(bl, Data, article, itemDiscountableAmount);

            return itemDiscountableAmount;
        }

        /// <summary>
        /// Gets the discountable amount for given item
        /// If the item will be discounted again (to override previous discount) - do not count total amount of its discountable items
        /// </summary>
        /// <param name="bl"></param>
        /// <param name="items"></param>
        /// <param name="i"></param>
        /// <param name="menuArticles"></param>
        /// <param name="discountableAmountOfItem"></param>
        /// <param name="discountableQty"></param>
        private void GetDiscountableAmountIgnoringThisDiscount(BLogic bl, List<TransItem> items, int i, bool menuArticles, out decimal discountableAmountOfItem, out decimal discountableQty)
        {
            var ta = items[i] as TransArticle;
            var tm = items[i] as TransMenu;
            var si = items[i] as ITransSaleItem;

            discountableAmountOfItem = 0;
            discountableQty = 0;

            if (ta != null)
            {
                discountableAmountOfItem = GetArticleDiscountableAmount(bl, menuArticles, ta, i, ref discountableQty);
            }
            else if (tm != null)
            {
                // A menu contributes its whole total and quantity; DiscountedItems quantities are
                // not applied to it.
                discountableAmountOfItem = tm.GetTotalPrice(bl);
                discountableQty = tm.GetQuantity(bl);
            }

            // For net-amount discounts, the item's promotion discount and its discount amounts
            // other than this one's are added, so a price of 10 with a -2 discount from elsewhere
            // gives a base of 8.
            if (!Data.UseGrossAmount && si != null)
            {
                discountableAmountOfItem += si.GetPromotionDiscount(bl) + si.GetDiscountedAmountExcept(this, true, !Data.ApplyAfterPromotions && !PromotionDiscount);
            }

            // For a promotion discount, a nonzero amount and quantity from DiscountedItems
            // override everything computed above.
            if (PromotionDiscount)
            {
                var promotionDiscountableAmount = GetDiscountableAmountByPromotionDiscount(bl, items[i], out var promotionDiscountableQty);
                if (promotionDiscountableAmount != 0
                    && promotionDiscountableQty != 0)
                {
                    discountableAmountOfItem = promotionDiscountableAmount;
                    discountableQty = promotionDiscountableQty;
                }
            }
        }

        /// <summary>
        /// Checks the DiscountedItems collection and based on the item Id, gets its discountableAmount and quantity
        /// Also in case a promotion was applied on a menu, and they used a discount "applied on Last position" - since in those cases we need to verify
        /// the item discounted was a TransArticle. We need to check if that item is part of something that was already discounted and recalculate the discount
        /// </summary>
        /// <param name="bl"></param>
        /// <param name="item"></param>
        /// <param name="discountableQty"></param>
        /// <returns>returns the amount of the item discountable by the promotion value on the discount</returns>
        public decimal GetDiscountableAmountByPromotionDiscount(BLogic bl, TransItem item, out decimal discountableQty)
        {
            decimal discountableAmount = 0;
            discountableQty = 0;

            if (DiscountedItems != null)
            {
                foreach (var discountedItem in DiscountedItems)
                {
                    // The amount and quantity are taken before the ID check, so a match returns
                    // the values of the matching entry.
                    discountableAmount = discountedItem.DiscountableAmount;
                    discountableQty = discountedItem.DiscountedQuantity ?? 0;

                    if (discountedItem.ItemID == item.ID)
                        break;

                    //is Promo which discounted menu, and is configured to apply only last article, in this case TransArticle is selected (not menu itself)
                    if (item is TransArticle transArticle
                        && transArticle.BelongsToMenu
                        && transArticle.OwnerMenu.ID == discountedItem.ItemID)
                    {
                        // An article inside a discounted menu gets the menu's recorded base scaled
                        // by its share of the menu total: a menu of 20, an article of 5 and a
                        // recorded 16 give 16 * 5 / 20 = 4, with the article's own quantity. A
                        // zero menu total gives a proportion of 1.
                        decimal discountableProportion = transArticle.OwnerMenu.GetTotalPrice(bl) != 0
                            ? transArticle.GetTotalPrice(bl) / transArticle.OwnerMenu.GetTotalPrice(bl)
                            : 1;

                        discountableAmount *= discountableProportion;
                        discountableQty = transArticle.GetSafeQuantity(bl);
                        break;
                    }

                }
            }

            return discountableAmount;
        }

        /// <summary>
        /// Sums the base and quantity over the items. alreadyDiscounted returns the earlier
        /// discounts left out of a gross base.
        /// </summary>
        public decimal GetDiscountableAmount(BLogic bl, List<TransItem> items, out decimal qty, out decimal alreadyDiscounted)
        {
            return GetDiscountableAmount(bl, false, items, out qty, out alreadyDiscounted);
        }

        [Obsolete("This will be removed, since parameter withoutBonus is to be discountinued")]
        public decimal GetDiscountableAmount(BLogic bl, bool withoutBonus, List<TransItem> items, out decimal qty, out decimal alreadyDiscounted)
        {
            alreadyDiscounted = new decimal();
            decimal discountableAmount = new decimal();
            qty = 0;
            for (int i = 0; i < items.Count; i++)
            {
                TransArticle ta = items[i] as TransArticle;
                if (ta != null)
                {
                    discountableAmount += GetArticleDiscountableAmount(bl, false, ta, i, ref qty);

                    // Net mode folds each article's existing discount, and after promotions also
                    // its promotion discount, into the base: a price of 10 with a -2 discount
                    // gives 8. Gross mode keeps 10 and reports -2 in alreadyDiscounted instead.
                    if (!Data.UseGrossAmount)
                    {
                        discountableAmount += ta.Discount; //IMPORTANT FIX: for ADVANCED PROMO DISC TR4090 

                        if (Data.ApplyAfterPromotions)
                            discountableAmount += ta.GetPromotionDiscount(bl);

                        //Exclude discounts from bonus voucher
                        if (withoutBonus)
                            foreach (var v in ta.DiscountValues)
                                if (v.Purpose == UsageContext.DiscountBonus)
                                    discountableAmount -= v.Amount;
                    }
                    else
                    {
                        alreadyDiscounted += ta.Discount + //IMPORTANT FIX: for ADVANCED PROMO DISC TR4090
                            (Data.ApplyAfterPromotions ? ta.GetPromotionDiscount(bl) : 0);
                    }
                }
                else
                {
                    TransMenu tm = items[i] as TransMenu;
                    if (tm != null)
                    {
                        // A menu's quantity is counted even when it is deleted, offered or
                        // discarded, but its price and discount are added only for menus that are
                        // none of these.
                        qty += tm.GetQuantity(bl);
                        if (!tm.Deleted && !tm.Offered && !tm.Discarded)
                        {
                            discountableAmount += tm.GetTotalPrice(bl);

                            if (!Data.UseGrossAmount)
                            {
                                discountableAmount += tm.Discount; //IMPORTANT FIX: for ADVANCED PROMO DISC TR4090
                            }
                            else
                            {
                                alreadyDiscounted += tm.Discount; //IMPORTANT FIX: for ADVANCED PROMO DISC TR4090
                            }
                        }
                    }
                }
            }
            return discountableAmount;
        }

        /// <summary>
        /// Finds the first and last row for the price level. The defaults -1 and -2 make a loop
        /// from start to end run zero times when nothing matches. Every row between the first and
        /// last match is treated as belonging to the level.
        /// </summary>
        private void GetValueIndexes(int pricelevelID, out int startIndex, out int endIndex)
        {
            startIndex = -1;
            endIndex = -2;
            for (int i = 0; i < discounts.Length; i++)
            {
                if (discounts[i].PricelevelID == pricelevelID)
                {
                    if (startIndex < 0)
                        startIndex = i;
                    endIndex = i;
                }
            }
        }

        private void GetValueIndexes(out int startIndex, out int endIndex)
        {
            GetValueIndexes(PricelevelID, out startIndex, out endIndex);

            // When the current price level has no rows, the rows of level 0 are used.
            if (startIndex < 0)
                GetValueIndexes(0, out startIndex, out endIndex);
        }

        /// <summary>
        /// Turns a base and a rate or amount into a signed value: negative for discounts, positive
        /// for supplements. A base of 50 at 10 gives -5 for a percent discount and +5 for a percent
        /// supplement.
        /// </summary>
        private decimal PartialDiscount(decimal amount, decimal discount)
        {
            decimal itemDiscount = new decimal();
            switch (Data.Type)
            {
                case DiscountType.PercentDiscount:
                    itemDiscount = -amount * (discount / 100M);
                    break;
                case DiscountType.PercentSupplement:
                    itemDiscount = amount * (discount / 100M);
                    break;
                case DiscountType.AmountDiscount:
                    maximalDiscountAmount = discount;

                    // An amount discount larger than the base is cut to the base unless negative
                    // totals are allowed: a base of 3 and a discount of 5 give -3.
                    if (amount < discount && !AllowNegativeAmountDiscount)
                        discount = amount;

                    itemDiscount = -discount;
                    break;

                case DiscountType.AmountSupplement:
                    //only add the discount, if it is not an ticket <0 
                    itemDiscount = amount > 0 ? discount : 0;
                    break;
            }
            // For amount discounts maximalDiscountAmount keeps the configured amount set above;
            // for the other types it takes the computed value.
            if (Data.Type != DiscountType.AmountDiscount)
                maximalDiscountAmount = itemDiscount;
            return itemDiscount;
        }

        /// <summary>
        /// Computes the signed, rounded discount for a base and quantity. The work is done on
        /// magnitudes and the base's sign is restored at the end, so a negative base yields a value
        /// of the opposite sign. Every threshold step is recorded in AppliedThresholds.
        /// </summary>
        public decimal CalculateDiscountAmount(BLogic bl, decimal discountableAmount, decimal discountableQuantity, Func<decimal, decimal> round, decimal alreadyDiscountedAmount = 0)
        {
            // A zero base counts as positive.
            int sign = (discountableAmount >= 0) ? 1 : -1;
            discountableAmount = Math.Abs(discountableAmount);
            discountableQuantity = Math.Abs(discountableQuantity);

            decimal currentDiscount;
            int subsidyFactor = 1;
            // For subsidy discounts whose customer subsidy has several passages and uses this
            // definition, every threshold is multiplied by the passage count.
            if (Entered == EnterMode.Subsidy)
            {
                TransCustomer tsCustomer = OwnerTransaction.Customer;
                if (tsCustomer != null && tsCustomer.Subsidy != null)
                {
                    if (tsCustomer.Subsidy.NumPassages > 1 && tsCustomer.Subsidy.GetData(bl).DiscountID == Data.ID)
                        subsidyFactor = OwnerTransaction.Customer.Subsidy.NumPassages;
                }
            }
            if (Data.IsVariable)
            {
                // Variable discounts ignore the threshold table and apply the manual value once to
                // the whole base.
                currentDiscount = PartialDiscount(discountableAmount, ManualDiscount);
                AppliedThresholds.Add(new AppliedThresholdItem
                (
                    Data,
                    discountableAmount,
                    ManualDiscount,
                    (currentDiscount * sign),
                    null
                ));
            }
            else
            {
                GetValueIndexes(out int valueIndexStart, out int valueIndexEnd);
                // Last-threshold mode applies one row to the whole base: the first row whose
                // threshold is not exceeded. With rows of 100 at 5% and 200 at 10%, a base of 150
                // passes 100, stops at 200 and gets 10%, which is -15. A base above 200 gets
                // nothing.
                if (Data.UseLastThreshold && valueIndexStart >= 0)
                {
                    int j = valueIndexStart;
                    while (j <= valueIndexEnd && (Data.ThresholdType == ThresholdType.Amount ? discountableAmount > discounts[j].Threshold * subsidyFactor : discountableQuantity > discounts[j].Threshold * subsidyFactor))
                        j++;
                    if (j > valueIndexEnd)
                        currentDiscount = 0;
                    else
                    {
                        decimal appliedDiscount = discounts[j].Discount;

                        // Per-unit amounts in quantity mode scale with the quantity: 2 off per
                        // piece on 3 pieces gives 6.
                        if (Data.ThresholdType == ThresholdType.Quantity)
                            if (Data.Type == DiscountType.AmountDiscount || Data.Type == DiscountType.AmountSupplement)
                                appliedDiscount *= Math.Abs(discountableQuantity);

                        currentDiscount = PartialDiscount(discountableAmount, appliedDiscount);

                        AppliedThresholds.Add(
                            new AppliedThresholdItem(Data, discountableAmount, appliedDiscount, currentDiscount * sign, discountableQuantity));
                    }
                }
                else if (valueIndexStart >= 0)
                {
                    // Tiered amount mode discounts each slice between consecutive thresholds at
                    // its own rate. With rows of 100 at 5% and 200 at 10%, a base of 150 gives 100
                    // at 5% (-5) plus 50 at 10% (-5), a total of -10. The loop also ends after the
                    // last row, so any part above the top threshold gets no discount.
                    if (Data.ThresholdType == ThresholdType.Amount)
                    {
                        currentDiscount = 0;
                        decimal previousThreshold = 0;
                        decimal value = 0;
                        do
                        {
                            value = discounts[valueIndexStart].Threshold * subsidyFactor;

                            decimal amount;
                            if (discountableAmount > value)
                                amount = value - previousThreshold;
                            else
                                amount = discountableAmount - previousThreshold;

                            decimal discount = PartialDiscount(amount, discounts[valueIndexStart].Discount);
                            AppliedThresholds.Add(new AppliedThresholdItem(Data, amount, discounts[valueIndexStart].Discount, discount * sign, null));

                            currentDiscount += discount;

                            previousThreshold = value;

                            valueIndexStart++;
                            if (valueIndexStart > valueIndexEnd)
                                break;
                        } while (discountableAmount > value);
                    }
                    else
                    {
                        currentDiscount = 0;
                        decimal previousThreshold = 0;
                        decimal value = 0;
                        // Tiered quantity mode slices the quantity and values each slice at the
                        // average unit amount; a zero quantity gives a unit amount of 0. With
                        // quantity 5, a base of 50 and rows of 3 at 10% and 10 at 20%, 3 units
                        // (30) give -3 and 2 units (20) give -4, a total of -7.
                        decimal currentArticleUnityAmount = discountableQuantity == 0 ? 0 : discountableAmount / discountableQuantity;

                        do
                        {
                            value = discounts[valueIndexStart].Threshold * subsidyFactor;

                            decimal quantity;

                            if (discountableQuantity > value)
                                quantity = value - previousThreshold;
                            else
                                quantity = discountableQuantity - previousThreshold;

                            //The total amount thats to be discounted is correct. Is still has to be calculated for the next Thresholds

                            decimal sliceAmount = quantity * currentArticleUnityAmount;

                            decimal discountValue = discounts[valueIndexStart].Discount;

                            // The same per-unit scaling as in last-threshold mode, applied to the
                            // slice quantity only.
                            if (Data.ThresholdType == ThresholdType.Quantity)
                                if (Data.Type == DiscountType.AmountDiscount || Data.Type == DiscountType.AmountSupplement)
                                    discountValue *= Math.Abs(quantity);

                            decimal discount = PartialDiscount(sliceAmount, discountValue);

                            AppliedThresholds.Add(
                                new AppliedThresholdItem(Data, sliceAmount, discountValue, discount * sign, quantity));

                            currentDiscount += discount;
                            previousThreshold = value;
                            valueIndexStart++;
                            if (valueIndexStart > valueIndexEnd)
                                break;
                        } while (discountableQuantity > value);
                    }
                }
                else
                    currentDiscount = 0;
            }

            // Unless negative results are allowed, discounts are clamped so the base plus the
            // discount stays at zero or above. In gross mode the earlier discounts are first
            // subtracted from the base when they would push the total negative: a base of 10,
            // earlier discounts of -4 and a discount of -8 give a base of 6 and a discount of -6.
            if (Data.Type == DiscountType.AmountDiscount || Data.Type == DiscountType.PercentDiscount)
            {
                if (!AllowNegativeAmountDiscount)
                {
                    if (Data.UseGrossAmount)
                    {
                        if (discountableAmount + alreadyDiscountedAmount + currentDiscount < 0)
                            discountableAmount += alreadyDiscountedAmount;
                    }
                    if (discountableAmount + currentDiscount < 0)
                        currentDiscount = -discountableAmount;
                }
            }

            // The records hold unrounded signed values. The rounding difference is added to the
            // last record, so the records add up exactly to the returned amount.
            decimal sumAppliedDiscounts = 0;
            foreach (var ati in AppliedThresholds)
                sumAppliedDiscounts += ati.DiscountAmount;

            // round is the caller's rounding function; CalculateDiscount passes bl.Round.
            decimal remainder = round(currentDiscount) * sign - sumAppliedDiscounts;

            if (remainder != 0 && AppliedThresholds.Count > 0)
                AppliedThresholds[AppliedThresholds.Count - 1].DiscountAmount += remainder;

            return round(currentDiscount) * sign;

        }

        /// <summary>
        /// Returns the discount value of the first row for the current price level whose threshold
        /// times the guest count lies above the current discountable amount, or 0 when none does.
        /// The gross-mode alreadyDiscounted output is not used.
        /// </summary>
        private decimal GetMaxManualDiscount(BLogic bl, int guests)
        {
            decimal qty;
            decimal wholePackageAmount;

            List<TransItem> list = GetDiscountedArticlesOrMenus(bl);
            decimal discountableAmount = GetDiscountableAmount(bl, list, out qty, out wholePackageAmount);
            GetValueIndexes(out int valueIndexStart, out int valueIndexEnd);
            for (int i = valueIndexStart; i <= valueIndexEnd; i++)
            {
                if (discountableAmount < (discounts[i].Threshold * guests))
                    return (discounts[i].Discount);
            }
            return 0;
        }


        /// <summary>
        /// Collects every article not inside a menu plus every menu, at any depth under the owner.
        /// It serves as the fallback list for bonus discounts.
        /// </summary>
        private List<TransItem> GetAllArticles()
        {
            List<TransItem> list = new List<TransItem>();
            foreach (TransArticle ta in Owner.GetItems(ItemTypes.TransArticle, true))
                if (!ta.BelongsToMenu)
                    list.Add(ta);
            foreach (TransMenu tm in Owner.GetItems(ItemTypes.TransMenu, true))
                list.Add(tm);
            return list;
        }

        protected override void AfterDeserialization(BLogic bl, TransItem owner, bool makeSuspendedCopy)
        {
            // The base restore runs first; then the database checks the multilanguage texts of
            // Data.
            base.AfterDeserialization(bl, owner, makeSuspendedCopy);
            bl.DB.CheckItemMultiLanguage(Data);
        }

        /// <summary>
        /// Writes one trans_discounts element with the definition, quantity, signed total,
        /// operator, timestamp, supervisor and, for promotion discounts, the promotion definition's
        /// ID. The promotion manager may add fields before the element closes, and the base class
        /// writes after it.
        /// </summary>
        public override void SerializeToDB(BLogic bl, XmlStringWriter writer)
        {
            writer.WriteStartElement("trans_discounts");

            writer.WriteField("hash_code", GetHashCode());
            writer.WriteField("discount_id", Data.ID);
            writer.WriteInfo("discount_code", Data.Code);
            writer.WriteInfo("discount_description", Data.Description);
            writer.WriteField("quantity", Quantity);
            writer.WriteField("amount", TotalDiscount);

            if (OperatorID != 0)
                writer.WriteField("operator_id", OperatorID);

            writer.WriteField("discount_timestamp", CreationTimestamp);

            // The supervisor captured at creation wins. Otherwise the supervisor current at save
            // time is used, and 0 means the field is left out.
            var approvingSupervisor = approvingSupervisorId != 0
                ? approvingSupervisorId
                : (bl.PermissionsSupervisor is null
                    ? 0
                    : bl.PermissionsSupervisor.ID);

            if (approvingSupervisor != 0)
                writer.WriteField("supervisor_id", approvingSupervisor);

            if (PromotionDiscount)
            {
                // The cast is safe only because PromotionDiscount has just confirmed the owner is
                // a promotion.
                TransPromotion tp = (TransPromotion)Owner;
                writer.WriteField("promotion_id", tp.Data.ID);
            }

            bl.PM.SerializeToDbTransItemInElement(writer, this);

            writer.WriteEndElement();
            base.SerializeToDB(bl, writer);
        }

        public override void SerializeToPrinter(BLogic bl, XmlStringWriter writer)
        {
            // Printer output writes amounts as 0 when GetHideAmountInPrint is true. The rate and
            // quantity of each threshold are always printed.
            writer.WriteStartElement("trans-item");
            writer.WriteAttribute("type", "discount");

            writer.WriteElement("code", Data.Code);
            WriteFieldAndTranslations(writer, Data, Data.Description, "", "description", "description");

            writer.WriteElement("total-price", GetHideAmountInPrint(bl) ? 0.0m : TotalDiscount);
            writer.WriteElement("entered", Entered);
            writer.WriteElement("discount-timestamp", CreationTimestamp.ToString("G", Trl.LocalFormat));

            writer.WriteStartElement("applied-on");
            writer.WriteAttribute("numeric-value", (int)Data.AppliedOn);
            string appliedOn;
            // Known application modes get a translated label, and any other mode has its enum name
            // passed through translation. The numeric value is always written as an attribute.
            switch (Data.AppliedOn)
            {
                case DbDiscount.ApplicationType.WholeTransaction:
                    appliedOn = Trl.T("All previous articles");
                    break;

                case DbDiscount.ApplicationType.LastArticle:
                    appliedOn = Trl.T("Last article");
                    break;

                case DbDiscount.ApplicationType.NonDiscounted:
                    appliedOn = Trl.T("Non discounted");
                    break;

                case DbDiscount.ApplicationType.Transaction:
                    appliedOn = Trl.T("Whole transaction");
                    break;

                default:
                    appliedOn = Trl.T(Data.AppliedOn.ToString());
                    break;
            }
            writer.WriteString(appliedOn);
            writer.WriteEndElement();

            if (AppliedThresholds != null && AppliedThresholds.Count > 0)
            {
                writer.WriteStartElement("thresholds");
                foreach (AppliedThresholdItem item in AppliedThresholds)
                {
                    writer.WriteStartElement("threshold");
                    writer.WriteElement("discount-type", Data.Type == DiscountType.PercentDiscount || Data.Type == DiscountType.PercentSupplement ? "percent" : "amount");
                    writer.WriteElement("amount-discounted", GetHideAmountInPrint(bl) ? 0.0m : item.AmountDiscounted);
                    writer.WriteElement("discount-percent", item.DiscountPercent);
                    writer.WriteElement("discount-amount", GetHideAmountInPrint(bl) ? 0.0m : item.DiscountAmount);
                    writer.WriteElement("article-quantity", item.ArticleQuantity);
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
            }

            bl.PM.SerializeToPrinterTransItemInElement(writer, this);

            writer.WriteEndElement();
            base.SerializeToPrinter(bl, writer);
        }

        #region Fractionation

        /// <summary>
        /// Quantity is split in steps of 1 / CentFactor, and the price, which is the absolute
        /// total, in steps of 1 / RoundFactor.
        /// </summary>
        public decimal GetSplittableQuantity(BLogic bl) => Quantity;

        public decimal GetQuantityQuantum(BLogic bl) => 1M / bl.CentFactor;

        public decimal GetSplittablePrice(BLogic bl) => Math.Abs(TotalDiscount);

        public decimal GetPriceQuantum(BLogic bl) => 1M / bl.DB.SystemParameters.RoundFactor;

        public Dictionary<int, TransItem> Divide(BLogic bl, int numOfParts) => Fractionate(bl, numOfParts);

        /// <summary>
        /// Promotion discounts are never split and yield an empty dictionary. Percent discounts
        /// applied to previous articles, to non-discounted items or to the last article are copied
        /// whole, each copy recalculating on its own items. Amount discounts are cut into fixed
        /// amounts, and any other combination yields an empty dictionary.
        /// </summary>
        public Dictionary<int, TransItem> Fractionate(BLogic bl, decimal denominator, decimal numerator = 0)
        {
            Dictionary<int, TransItem> items = new Dictionary<int, TransItem>();

            if (Entered != EnterMode.Promotion)
            {
                if ((Data.Type == DiscountType.PercentDiscount || Data.Type == DiscountType.PercentSupplement)
                    && (Data.AppliedOn == DbDiscount.ApplicationType.WholeTransaction
                    || Data.AppliedOn == DbDiscount.ApplicationType.NonDiscounted
                    || Data.AppliedOn == DbDiscount.ApplicationType.LastArticle))
                {
                    // One copy is made per part, or two copies for a partial split where a
                    // numerator is given.
                    items = CreateDiscountCopies(bl, numerator == 0 ? denominator : 2);
                }
                else if ((Data.Type == DiscountType.AmountDiscount || Data.Type == DiscountType.AmountSupplement))
                {
                    items = FractionateDiscounts(bl, denominator, numerator);
                }
            }

            return items;
        }

        private Dictionary<int, TransItem> CreateDiscountCopies(BLogic bl, decimal numOfCopies)
        {
            Dictionary<int, TransItem> items = new Dictionary<int, TransItem>();

            for (int i = 0; i < numOfCopies; i++)
            {
                // The first copy keeps the original IDs and later copies get new ones. Every copy
                // is tagged with this item's ID as partial-split-parent-id. A fractional count is
                // rounded up by the loop, so 2.5 gives three copies.
                TransItem item = GetACopy(bl, true, overwriteIDs: i != 0, true);
                item.SetCustomField("partial-split-parent-id", ID);

                if (item is TransDiscount transDiscount)
                    items.Add(i, transDiscount);
            }

            return items;
        }

        private Dictionary<int, TransItem> FractionateDiscounts(BLogic bl, decimal denominator, decimal numerator)
        {
            Dictionary<int, TransItem> items = new Dictionary<int, TransItem>();

            int quantum = (int)Util.Round((GetSplittablePrice(bl) * GetPriceQuantum(bl)), 0);
            Dictionary<int, decimal> quantaPerCopy = MultiSplitManager.DistributeQuanta(GetPriceQuantum(bl), quantum, denominator, numerator);

            // One copy is made per entry returned by MultiSplitManager.DistributeQuanta; the first
            // copy keeps the original IDs.
            for (int i = 0; i < quantaPerCopy.Count; i++)
            {
                TransItem item = GetACopy(bl, true, overwriteIDs: i != 0, true);
                item.SetCustomField("partial-split-parent-id", ID);

                if (item is TransDiscount transDiscount)
                {
                    // Each copy's amount is fixed through ForcedUnitDiscount with the original
                    // sign, so CalculateDiscount keeps that amount instead of recomputing
                    // thresholds.
                    transDiscount.ForcedUnitDiscount = Math.Abs(quantaPerCopy[i]) * Math.Sign(UnitDiscount);

                    items.Add(i, transDiscount);
                }
            }

            return items;
        }

        #endregion

        #region Move

        /// <summary>
        /// Only amount discounts not owned by a promotion can move; the others return false and
        /// leave both transactions untouched. The discount is first deleted from the source. It is
        /// then either merged into a matching discount in the destination or added there as an
        /// item.
        /// </summary>
        public bool Move(BLogic bl, Transaction sourceTransaction, Transaction destinationTransaction, bool moveWholeItem = false)
        {
            if (Entered != EnterMode.Promotion
                && (Data.Type == DiscountType.AmountDiscount || Data.Type == DiscountType.AmountSupplement))
            {
                sourceTransaction.DeleteItem(bl, this);
                foreach (TransDiscount transDisc in destinationTransaction.GetItems(typeof(TransDiscount), false))
                {
                    if (DiscountCanBeMerged(transDisc, this))
                    {
                        // The merged forced amount is the sum of both magnitudes with this
                        // discount's sign, so 5 and 3 give -8 for a discount. A missing forced
                        // value falls back to the total.
                        transDisc.ForcedUnitDiscount = (Math.Abs(ForcedUnitDiscount ?? TotalDiscount) + Math.Abs(transDisc.ForcedUnitDiscount ?? transDisc.TotalDiscount)) * Math.Sign(UnitDiscount);
                        return true;
                    }
                }
                destinationTransaction.AddItem(bl, this);

                return true;
            }
            return false;
        }

        /// <summary>
        /// Merging requires the same definition ID, the same type and the same item ID.
        /// </summary>
        private bool DiscountCanBeMerged(TransDiscount discount1, TransDiscount discount2)
        {
            return
                discount1.Data.ID == discount2.Data.ID &&
                discount1.Data.Type == discount2.Data.Type &&
                discount1.ID == discount2.ID;
        }

        #endregion

        /// <summary>
        /// One step of a threshold calculation as printed: the base slice, the rate, the signed
        /// amount and, in quantity modes, the slice quantity.
        /// </summary>
        public class AppliedThresholdItem
        {
            public decimal AmountDiscounted;
            public decimal? DiscountPercent;
            public decimal DiscountAmount;
            public decimal? ArticleQuantity;

            public AppliedThresholdItem(DbDiscount discountData, decimal amountDiscounted, decimal discountPercent, decimal discountAmount, decimal? articleQuantity)
            {
                AmountDiscounted = amountDiscounted;

                // The rate is kept only for percent types; amount types store null and print only
                // the amount.
                if (discountData.Type == DiscountType.PercentDiscount || discountData.Type == DiscountType.PercentSupplement)
                    DiscountPercent = discountPercent;
                else
                    DiscountPercent = null;

                DiscountAmount = discountAmount;
                ArticleQuantity = articleQuantity;
            }

            public AppliedThresholdItem()
            { }

            /// <summary>
            /// All fields are value types or nullable value types, so the shallow clone shares
            /// nothing with the original.
            /// </summary>
            public AppliedThresholdItem GetACopy() => (AppliedThresholdItem)MemberwiseClone();
        }
    }
}
