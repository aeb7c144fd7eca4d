using System;
using System.Collections.Generic;
using System.Linq;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Promotion.Interop;
using QUAVORIX.Utilities;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;

namespace QUAVORIX.FrontEnd.BusinessLogic
{
    /// <summary>
    /// One sold article on a transaction line. Its additions and comments are its sub-items; inside
    /// a menu the owner is the TransMenuItem slot.
    /// </summary>
    public partial class TransArticle : TransItem, IArticle, ITransSaleItem, IMovable, ISplittable
    {
        public DbArticle Data;

        #region IArticle

        DbArticle IArticle.Data => Data;
        decimal IArticle.GetTotalPrice(object source) => GetTotalPrice((BLogic)source);
        decimal IArticle.GetTotalDiscountedPrice(object source) => GetTotalDiscountedPrice((BLogic)source);
        decimal IArticle.GetSafeQuantity(object source) => GetSafeQuantity((BLogic)source);
        decimal IArticle.GetUnitPrice(object source) => GetUnitPrice((BLogic)source);
        int? IArticle.ConceptStoreID => ConceptStoreId;
        bool IArticle.ExcludedFromPromotions => ExcludedFromPromotions;
        DbPrice[] IArticle.Prices => Prices;
        IMenuItem IArticle.OwnerMenuItem => OwnerMenuItem;
        int IArticle.GetPricelevelID(object source) => GetPricelevelID((BLogic)source);
        List<PromotionValue> IArticle.PromotionValues => PromotionValues;
        List<DiscountValue> IArticle.DiscountValues => DiscountValues;
        DbUOMUnit IArticle.UOM => UOM;
        decimal IArticle.GetNotCountedQty(object source) => GetNotCountedQty((BLogic)source);
        bool IArticle.GetIsCountedArticle(object source) => GetIsCountedArticle((BLogic)source);
        decimal IArticle.GetQuantity(object source) => GetQuantity((BLogic)source);
        void IArticle.SetQuantity(object source, decimal value) => SetQuantity((BLogic)source, value);
        void IArticle.SetArticleCausal(object source, ArticleCausalData value) => SetArticleCausal((BLogic)source, value);
        decimal IArticle.GetPromotionDiscount(object source) => GetPromotionDiscount((BLogic)source);
        void IArticle.AddArticleComment(object sender, DbArticleComment comment) => AddArticleComment((BLogic)sender, comment);
        DbUOMUnit IArticle.AssignUOM(object sender, DbUOMUnit nextArticleUOM, bool inBackGround) => AssignUOM((BLogic)sender, nextArticleUOM, inBackGround);

        #endregion

        #region Fields

        DbPrice[] prices;
        decimal quantity = decimal.One;
        decimal originalQuantity = decimal.MinValue;
        decimal menuPrice;
        decimal? manualUnitPrice;
        /// <summary>
        /// Unit price read from a barcode; 0 when none.
        /// </summary>
        public decimal barcodePrice;
        decimal? forcedTotalPrice;
        int forcedPricelevelID;
        int forcedVATIndex;
        int forcedVatID;
        int recalcOriginalVATIndex;
        DiscountsSupplementsBehaviour discountSupplementBehaviour;
        List<DiscountValue> discountValues = new List<DiscountValue>();
        List<PromotionValue> promotionValues = new List<PromotionValue>();
        ArticleCausalData articleCausal;
        bool deleted;
        int deleteOperatorID;
        [NonSerialized]
        bool deletedInThisSession;
        bool excludedFromPromotions;
        int supervisorID;
        bool subsidized;
        decimal subsidizedAmount;
        public DbUOMUnit UOM;
        public DbCourse Course;
        public int? ConceptStoreId;
        public bool IsCoverArticle { get; set; }
        public bool GeneratedByMenuDeconstruction { get; set; }
        [NonSerialized]
        TmpPromosAmountContainer tmpPromosAmount;
        [NonSerialized]
        public BarcodeInfo Barcode;

        #endregion

        #region Constructors

        public TransArticle()
            : base()
        {
            ItemType = ItemTypes.TransArticle;
        }

        public TransArticle(int itemID, int tillID, DbOperator dbOperator, int creationTillID, BLogic bl, TransItem owner, DbArticle data, DbPrice[] prices)
            : this()
        {
            Init(itemID, tillID, dbOperator, creationTillID);
            Owner = owner;
            Data = data;
            this.prices = prices;
            if (data != null)
            {
                discountSupplementBehaviour = (DiscountsSupplementsBehaviour)(int)data.CanApplyDiscountOrSupplement;
                excludedFromPromotions = data.ExcludeFromPromotions;
                if (bl != null && data.CourseID > 0)
                {
                    Course = bl.DB.GetCourseByID(data.CourseID);
                }
            }
            ConceptStoreId = bl?.DB?.Till?.ConceptStoreId;
            // Additions are listed right after their main article.
            if (data != null && data.IsAddition)
            {
                Positioning = ItemPositioning.Middle;
            }
        }

        /// <summary>
        /// Used by plug-ins that build an article outside the current counters; the ID is given
        /// when the article is added to its owner.
        /// </summary>
        public TransArticle(TransItem owner, DbArticle data, DbPrice[] prices)
            : this(0, 0, null, 0, null, owner, data, prices)
        {
        }

        #endregion

        #region Code / Description

        public string Code => Data?.Code ?? "";

        #endregion

        #region Prices

        public DbPrice[] Prices
        {
            get { return prices; }
            set { prices = value; }
        }

        public bool ManualPrice => manualUnitPrice.HasValue;

        public decimal ManualUnitPrice => manualUnitPrice ?? decimal.Zero;

        #endregion

        #region Owner

        public TransMenuItem OwnerMenuItem => GetOwner(ItemTypes.TransMenuItem) as TransMenuItem;

        public TransMenu OwnerMenu => GetOwner(ItemTypes.TransMenu) as TransMenu;

        public bool BelongsToMenu => OwnerMenu != null;

        /// <summary>
        /// The article this one hangs under, for additions; null for a main article.
        /// </summary>
        public TransArticle OwnerArticle => Owner as TransArticle;

        public bool IsAddition => Data != null && Data.IsAddition;

        /// <summary>
        /// Set by the operator to ask promotions for this line.
        /// </summary>
        public bool IsMarkedForPromotion { get; set; }

        /// <summary>
        /// True when a promotion (the time-bound offers of happy or rush hours) has priced this line.
        /// </summary>
        public bool HappyHour => promotionValues != null && promotionValues.Any(pv => pv.Amount.GetValueOrDefault() != 0 || pv.FreeQuantity != 0);

        #endregion

        #region Deleted / Causal / Excluded

        public bool Deleted => deleted;

        public int DeleteOperatorID => deleteOperatorID;

        public bool DeletedInThisSession
        {
            get { return deletedInThisSession; }
            set { deletedInThisSession = value; }
        }

        public void SetDeleteOperatorID(BLogic bl, int value)
        {
            deleteOperatorID = value;
            deleted = value != 0;
            deletedInThisSession = deleted;
            foreach (TransArticle sub in GetTransactionItems<TransArticle>(false))
            {
                sub.SetDeleteOperatorID(bl, value);
            }
        }

        public ArticleCausalData ArticleCausal => articleCausal;

        public void SetArticleCausal(BLogic bl, ArticleCausalData value)
        {
            articleCausal = value;
            // Additions follow the causal of their main article.
            foreach (TransArticle sub in GetTransactionItems<TransArticle>(false))
            {
                sub.SetArticleCausal(bl, value);
            }
        }

        public bool Offered => articleCausal?.Causal != null && articleCausal.Causal.CausalType == DbArticleCausal.Types.Offer;

        public bool Discarded => articleCausal?.Causal != null && articleCausal.Causal.CausalType == DbArticleCausal.Types.Discard;

        /// <summary>
        /// An offered or discarded article is left out of the amount to pay.
        /// </summary>
        public bool Excluded => articleCausal != null;

        public bool ExcludedFromPromotions
        {
            get { return excludedFromPromotions; }
            set { excludedFromPromotions = value; }
        }

        public int SupervisorID
        {
            get { return supervisorID; }
            set { supervisorID = value; }
        }

        public bool HasCompatibleConceptStore(int? conceptStoreId) => !ConceptStoreId.HasValue || !conceptStoreId.HasValue || ConceptStoreId == conceptStoreId;

        #endregion

        #region Subsidy

        public bool Subsidized
        {
            get { return subsidized; }
            set { subsidized = value; }
        }

        public decimal SubsidizedAmount
        {
            get { return subsidizedAmount; }
            set { subsidizedAmount = value; }
        }

        public decimal GetSubsidizableAmount(BLogic bl) => Excluded || Deleted ? decimal.Zero : this.GetTotalDiscountedSubsidizableAmount(bl);

        #endregion

        #region Promotions / Discounts

        public TmpPromosAmountContainer TmpPromosAmount
        {
            get { return tmpPromosAmount; }
            set { tmpPromosAmount = value; }
        }

        public List<PromotionValue> PromotionValues
        {
            get { return promotionValues; }
            set { promotionValues = value ?? new List<PromotionValue>(); }
        }

        public List<DiscountValue> DiscountValues
        {
            get { return discountValues; }
            set { discountValues = value ?? new List<DiscountValue>(); }
        }

        public DiscountsSupplementsBehaviour DiscountSupplementBehaviour
        {
            get { return discountSupplementBehaviour; }
            set { discountSupplementBehaviour = value; }
        }

        public bool DiscountsAllowed => Data != null && Data.DiscountsAllowed && !Excluded;

        /// <summary>
        /// All discounts on the line, bonus prepayment included.
        /// </summary>
        public decimal Discount => GetDiscount(true);

        public decimal GetDiscount(bool includeBonusPrepayment) => this.GetDiscountedAmountExcept(null, !includeBonusPrepayment);

        public decimal GetPromotionDiscount(BLogic bl) => promotionValues.Sum(pv => pv.Amount ?? decimal.Zero);

        public void ClearDiscountValues(bool onlyPromotions, bool keepFirstLevelPromotions = false)
        {
            if (!onlyPromotions)
            {
                discountValues.Clear();
                promotionValues.Clear();
                return;
            }
            discountValues.RemoveAll(dv => dv.Promotion && !(keepFirstLevelPromotions && !dv.ApplyAfterPromotions));
            if (!keepFirstLevelPromotions)
            {
                promotionValues.Clear();
            }
        }

        #endregion

        #region Fractionation / Move

        public decimal GetSplittableQuantity(BLogic bl) => GetIsCountedArticle(bl) ? GetQuantity(bl) : decimal.One;

        public decimal GetSplittablePrice(BLogic bl) => Math.Abs(GetTotalDiscountedPrice(bl));

        public decimal GetQuantityQuantum(BLogic bl) => GetIsCountedArticle(bl) ? decimal.One : decimal.One / bl.CentFactor;

        public decimal GetPriceQuantum(BLogic bl) => 1M / bl.DB.SystemParameters.RoundFactor;

        public Dictionary<int, TransItem> Divide(BLogic bl, int numOfParts) => Fractionate(bl, numOfParts);

        /// <summary>
        /// Counted articles with at least one piece per part split their quantity; the others keep
        /// their quantity and split their price. The first part keeps the IDs.
        /// </summary>
        public Dictionary<int, TransItem> Fractionate(BLogic bl, decimal denominator, decimal numerator = 0)
        {
            Dictionary<int, TransItem> items = new Dictionary<int, TransItem>();
            bool byQuantity = GetIsCountedArticle(bl) && Math.Abs(quantity) >= denominator;
            decimal quantum = byQuantity ? GetQuantityQuantum(bl) : GetPriceQuantum(bl);
            decimal whole = byQuantity ? Math.Abs(quantity) : GetSplittablePrice(bl);
            decimal sign = byQuantity ? Math.Sign(quantity) : Math.Sign(GetTotalDiscountedPrice(bl));
            Dictionary<int, decimal> parts = MultiSplitManager.DistributeQuanta(quantum, (int)Util.Round(whole * quantum, 0), denominator, numerator);
            decimal fullPrice = GetTotalPrice(bl);
            for (int i = 0; i < parts.Count; i++)
            {
                TransArticle part = (TransArticle)GetACopy(bl, true, i != 0, true);
                part.SetCustomField("partial-split-parent-id", ID);
                decimal share = whole == 0 ? 0 : Math.Abs(parts[i]) / whole;
                if (byQuantity)
                {
                    part.quantity = Math.Abs(parts[i]) * sign;
                }
                else
                {
                    part.forcedTotalPrice = bl.Round(fullPrice * share);
                }
                foreach (DiscountValue dv in part.discountValues)
                {
                    dv.Amount = bl.Round(dv.Amount * share);
                    dv.Quantity = dv.Quantity * share;
                }
                foreach (PromotionValue pv in part.promotionValues)
                {
                    pv.Amount = pv.Amount.HasValue ? bl.Round(pv.Amount.Value * share) : null;
                }
                items.Add(i, part);
            }
            return items;
        }

        /// <summary>
        /// Only lines standing directly on the transaction move; additions and menu articles move
        /// with their owner.
        /// </summary>
        public bool Move(BLogic bl, Transaction sourceTransaction, Transaction destinationTransaction, bool moveWholeItem = false)
        {
            if (!(Owner is Transaction) || Deleted)
            {
                return false;
            }
            sourceTransaction.DeleteItem(bl, this, false);
            destinationTransaction.AddItem(bl, this);
            return true;
        }

        #endregion
    }
}
