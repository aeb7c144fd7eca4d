using System;
using System.Collections.Generic;
using System.Linq;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Promotion.Interop;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;

namespace QUAVORIX.FrontEnd.BusinessLogic
{
    /// <summary>
    /// A set meal on a transaction line. Its slots (TransMenuItem) are its sub-items and hold the
    /// chosen articles; the menu price is spread over them.
    /// </summary>
    public partial class TransMenu : TransItem, IMenu, ITransSaleItem, IMovable, ISplittable
    {
        public DbMenu Data;

        #region IMenu

        DbMenu IMenu.Data => Data;
        decimal IMenu.GetQuantity(object source) => GetQuantity((BLogic)source);
        decimal IMenu.GetMenuPrice(object source) => GetMenuPrice((BLogic)source);
        int? IMenu.ConceptStoreID => ConceptStoreId;
        DbMenuPrice[] IMenu.Prices => Prices;
        int IMenu.GetPricelevelID(object source) => GetPricelevelID((BLogic)source);
        List<PromotionValue> IMenu.PromotionValues => PromotionValues;
        List<DiscountValue> IMenu.DiscountValues => DiscountValues;
        decimal IMenu.GetTotalDiscountedPrice(object source) => GetTotalDiscountedPrice((BLogic)source);
        decimal IMenu.GetTotalPrice(object source) => GetTotalPrice((BLogic)source);
        void IMenu.SetArticleCausal(object source, ArticleCausalData value) => SetArticleCausal((BLogic)source, value);
        bool IMenu.GetFullySpecified(object source) => GetFullySpecified((BLogic)source);
        decimal IMenu.GetPromotionDiscount(object source) => GetPromotionDiscount((BLogic)source);
        DbMenu.DeconstructionMenuBlockType IMenu.DeconstructionMenuBlockType => Data.BlockMenuDeconstructionType;

        #endregion

        #region Fields

        DbMenuPrice[] prices;
        decimal quantity = decimal.One;
        decimal originalQuantity = decimal.MinValue;
        decimal? manualPrice;
        decimal? forcedTotalPrice;
        int forcedPricelevelID;
        int forcedVATIndex;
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
        public int? ConceptStoreId;
        public bool GeneratedAutomatically { get; set; }
        [NonSerialized]
        TmpPromosAmountContainer tmpPromosAmount;

        #endregion

        #region Constructors

        public TransMenu()
            : base()
        {
            ItemType = ItemTypes.TransMenu;
        }

        /// <summary>
        /// Builds the menu with one slot per menu item of its definition.
        /// </summary>
        public TransMenu(int itemID, int tillID, DbOperator dbOperator, int creationTillID, BLogic bl, TransItem owner, DbMenu data, decimal quantity = 1)
            : this()
        {
            Init(itemID, tillID, dbOperator, creationTillID);
            Owner = owner;
            Data = data;
            this.quantity = quantity;
            if (data != null)
            {
                discountSupplementBehaviour = (DiscountsSupplementsBehaviour)(int)data.CanApplyDiscountOrSupplement;
                excludedFromPromotions = data.ExcludeFromPromotions;
            }
            if (bl != null && data != null)
            {
                ConceptStoreId = bl.DB.Till?.ConceptStoreId;
                Transaction transaction = owner?.OwnerTransaction;
                prices = transaction != null
                    ? bl.DB.GetMenuPricesByMenuID(transaction, data.ID, transaction.BookkeepingDate)
                    : bl.DB.GetMenuPricesByMenuID(data.ID, bl.DB.Till.DefaultPricelevelID, bl.DB.Till.ShopId, bl.BookkeepingDate);
                foreach (DbMenuItem menuItem in bl.DB.GetMenuItems(data.ID) ?? new DbMenuItem[0])
                {
                    TransMenuItem slot = new TransMenuItem(bl.DB.Counters.GetNextTransItemID(), bl.DB.Till.ID, dbOperator, creationTillID, this, menuItem);
                    slot.SecondaryPositioning = menuItem.OrderNum;
                    AddItemNoCheck(bl, slot);
                }
            }
        }

        /// <summary>
        /// Used by plug-ins that fill the slots themselves; the ID is given when the menu is added
        /// to the transaction.
        /// </summary>
        public TransMenu(Transaction owner, DbMenu data, decimal quantity)
            : this(0, 0, null, 0, null, owner, data, quantity)
        {
        }

        public TransMenu(Transaction owner, DbMenu data)
            : this(owner, data, decimal.One)
        {
        }

        #endregion

        #region Code / Description / State

        public string Code => Data?.Code ?? "";

        public override string GetDescription(BLogic bl) => Data?.Description ?? "";

        public override string GetQuantityDescription(BLogic bl)
        {
            string s = GetQuantityDescriptionNoUnitPrice(bl);
            if (quantity != 1)
            {
                s += string.Format(" x {0}", GetUnitPrice(bl).ToString(Trl.LocalFormat));
            }
            return s.Trim();
        }

        public string GetQuantityDescriptionNoUnitPrice(BLogic bl) => quantity == 1 ? "" : quantity.ToString("0.###", Trl.LocalFormat);

        public override string GetAmountDescription(BLogic bl) => GetTotalDiscountedPrice(bl).ToString(Trl.LocalFormat);

        public decimal OriginalQuantity
        {
            get { return originalQuantity; }
            set { originalQuantity = value; }
        }

        public decimal GetQuantity(BLogic bl) => quantity;

        public void SetQuantity(BLogic bl, decimal value)
        {
            if (value == quantity)
            {
                return;
            }
            if (bl != null && bl.PM.BeforeChangeTransItemQuantity(this, value))
            {
                return;
            }
            decimal old = quantity;
            quantity = value;
            // Counted articles of the slots follow the menu's quantity proportionally.
            if (bl != null && old != 0)
            {
                foreach (TransMenuItem slot in GetTransactionItems<TransMenuItem>(false))
                {
                    foreach (TransArticle article in slot.GetTransactionItems<TransArticle>(false))
                    {
                        if (article.GetIsCountedArticle(bl))
                        {
                            article.SetQuantity(bl, article.GetQuantity(bl) * value / old);
                        }
                    }
                }
            }
        }

        public bool GetFullySpecified(BLogic bl) => Deleted || GetTransactionItems<TransMenuItem>(false).All(slot => slot.GetFullySpecified(bl));

        /// <summary>
        /// The menu prints its articles one by one only when its definition asks for it.
        /// </summary>
        public bool IsDetailedPrint => Data != null && Data.PrintDetails;

        public bool Deleted => deleted;

        public int DeleteOperatorID => deleteOperatorID;

        public bool DeletedInThisSession => deletedInThisSession;

        public void SetDeleteOperatorID(BLogic bl, int value)
        {
            deleteOperatorID = value;
            deleted = value != 0;
            deletedInThisSession = deleted;
            foreach (TransArticle article in GetTransactionItems<TransArticle>(true))
            {
                article.SetDeleteOperatorID(bl, value);
            }
        }

        public ArticleCausalData ArticleCausal => articleCausal;

        public void SetArticleCausal(BLogic bl, ArticleCausalData value)
        {
            articleCausal = value;
            foreach (TransArticle article in GetTransactionItems<TransArticle>(true))
            {
                article.SetArticleCausal(bl, value);
            }
        }

        public bool Offered => articleCausal?.Causal != null && articleCausal.Causal.CausalType == DbArticleCausal.Types.Offer;

        public bool Discarded => articleCausal?.Causal != null && articleCausal.Causal.CausalType == DbArticleCausal.Types.Discard;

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

        #region Pricelevel / Prices

        public int ForcedPricelevelID => forcedPricelevelID;

        public void SetForcedPricelevelID(BLogic bl, int value)
        {
            forcedPricelevelID = value;
            foreach (TransArticle article in GetTransactionItems<TransArticle>(true))
            {
                article.RefreshPrices(bl, true);
            }
        }

        public int GetPricelevelID(BLogic bl)
        {
            if (Data != null && Data.PricelevelID != 0)
            {
                return bl.ConvertPricelevel(QUAVORIX.FrontEnd.BusinessLogic.Managers.SystemTimeManager.SystemTimeManager.BiasedDateTimeNow, Data.PricelevelID);
            }
            if (forcedPricelevelID != 0)
            {
                return forcedPricelevelID;
            }
            return OwnerTransaction?.Pricelevel?.ID ?? 0;
        }

        public DbPricelevel GetPricelevel(BLogic bl)
        {
            int id = GetPricelevelID(bl);
            return id == 0 ? OwnerTransaction?.Pricelevel : bl.DB.GetPricelevelByID(id);
        }

        public bool IsCompliantPricelevel(BLogic bl, DbPricelevel newPricelevel, out string errMessage)
        {
            errMessage = "";
            if (newPricelevel == null || ManualPrice || Data == null || !Data.MayApplyMenuPriceToArticles)
            {
                return true;
            }
            if (prices == null || !prices.Any(p => p.PricelevelID == newPricelevel.ID))
            {
                errMessage = Trl.T("Menu {0} has no price on price level {1}", GetDescription(bl), newPricelevel.Description);
                return false;
            }
            return true;
        }

        public DbMenuPrice[] Prices
        {
            get { return prices; }
            set { prices = value; }
        }

        bool manualPriceActive;

        /// <summary>
        /// Switching it off lets the menu price be recalculated while the manual price is kept for
        /// switching it on again.
        /// </summary>
        public bool ManualPrice
        {
            get { return manualPriceActive && manualPrice.HasValue; }
            set { manualPriceActive = value; }
        }

        public void SetManualPrice(BLogic bl, decimal unitPrice)
        {
            manualPrice = unitPrice;
            manualPriceActive = true;
            forcedTotalPrice = null;
            DistributeMenuPrice(bl);
        }

        public void MutableSetPrice(BLogic bl, int pricelevelId, decimal price)
        {
            DbMenuPrice existing = prices?.FirstOrDefault(p => p.PricelevelID == pricelevelId);
            if (existing != null)
            {
                existing.Price = price;
                return;
            }
            DbMenuPrice added = new DbMenuPrice { MenuID = Data.ID, PricelevelID = pricelevelId, Price = price };
            prices = (prices ?? new DbMenuPrice[0]).Concat(new[] { added }).ToArray();
        }

        public void MutableDropPrice(int pricelevelId)
        {
            if (prices != null)
            {
                prices = prices.Where(p => p.PricelevelID != pricelevelId).ToArray();
            }
        }

        public bool RefreshPrices(BLogic bl, bool forceRefresh) => RefreshPrices(bl, GetPricelevelID(bl), bl.DB.Till.ShopId, forceRefresh);

        public bool RefreshPrices(BLogic bl, int pricelevelId, int shopId, bool forceRefresh)
        {
            if (Data == null || (!forceRefresh && prices != null && prices.Length > 0))
            {
                return false;
            }
            prices = bl.DB.GetMenuPricesByMenuID(Data.ID, pricelevelId, shopId, OwnerTransaction?.BookkeepingDate ?? bl.BookkeepingDate);
            foreach (TransArticle article in GetTransactionItems<TransArticle>(true))
            {
                article.RefreshPrices(bl, forceRefresh);
            }
            DistributeMenuPrice(bl);
            return true;
        }

        /// <summary>
        /// The menu's own price on its level, if it has one.
        /// </summary>
        DbMenuPrice FindPrice(BLogic bl)
        {
            int pricelevelId = GetPricelevelID(bl);
            return prices?.FirstOrDefault(p => p.PricelevelID == pricelevelId);
        }

        public bool GetIsPriceValid(BLogic bl) => ManualPrice || forcedTotalPrice.HasValue || !Data.MayApplyMenuPriceToArticles || FindPrice(bl) != null
            || GetTransactionItems<TransArticle>(true).All(a => a.Deleted || a.GetIsPriceValid(bl));

        /// <summary>
        /// The price of one menu: manual, else the menu price on its level (menu-priced menus),
        /// else the sum of its articles.
        /// </summary>
        public decimal CalculateUnitPrice(BLogic bl)
        {
            if (ManualPrice)
            {
                return manualPrice.Value;
            }
            DbMenuPrice price = FindPrice(bl);
            if (Data != null && Data.MayApplyMenuPriceToArticles && price != null)
            {
                return price.Price;
            }
            return quantity == 0 ? decimal.Zero : ArticlesFullPrice(bl) / quantity;
        }

        decimal ArticlesFullPrice(BLogic bl)
        {
            decimal total = decimal.Zero;
            foreach (TransMenuItem slot in GetTransactionItems<TransMenuItem>(false))
            {
                total += slot.GetRegularArticlesFullPrice(bl) + slot.GetAdditionsContainersFullPrice(bl);
            }
            return total;
        }

        public decimal GetUnitPrice(BLogic bl) => CalculateUnitPrice(bl);

        /// <summary>
        /// The menu's own price (without additions) for the whole quantity.
        /// </summary>
        public decimal GetMenuPrice(BLogic bl)
        {
            if (forcedTotalPrice.HasValue)
            {
                return forcedTotalPrice.Value;
            }
            return bl.Round(CalculateUnitPrice(bl) * quantity);
        }

        public void SetMenuPrice(decimal value)
        {
            forcedTotalPrice = value;
        }

        /// <summary>
        /// The articles carry the amounts; the menu total is the sum of its article lines.
        /// </summary>
        public decimal GetTotalPrice(BLogic bl)
        {
            decimal total = decimal.Zero;
            foreach (TransArticle article in GetTransactionItems<TransArticle>(true))
            {
                if (!article.Deleted)
                {
                    total += article.GetTotalPrice(bl);
                }
            }
            return total;
        }

        public void SetTotalPrice(decimal value)
        {
            forcedTotalPrice = value;
        }

        public decimal GetTotalDiscountedPrice(BLogic bl) => GetTotalPrice(bl) + Discount + GetPromotionDiscount(bl);

        public decimal GetOfferedAmount(BLogic bl) => Offered ? GetTotalPrice(bl) : decimal.Zero;

        /// <summary>
        /// Spreads the menu price over the articles of the slots in proportion to their list
        /// prices (menu-priced menus only). Additions keep their own price.
        /// </summary>
        public void DistributeMenuPrice(BLogic bl)
        {
            if (Data == null || !Data.MayApplyMenuPriceToArticles)
            {
                return;
            }
            decimal menuPrice = GetMenuPrice(bl);
            decimal calculated = decimal.Zero;
            List<TransMenuItem> slots = GetTransactionItems<TransMenuItem>(false);
            foreach (TransMenuItem slot in slots)
            {
                calculated += slot.GetRegularArticlesFullPrice(bl);
            }
            foreach (TransMenuItem slot in slots)
            {
                slot.DistributeAmount(bl, ref menuPrice, ref calculated);
            }
        }

        #endregion

        #region VAT

        public int ForcedVATIndex
        {
            get { return forcedVATIndex; }
            set
            {
                forcedVATIndex = value;
                foreach (TransArticle article in GetTransactionItems<TransArticle>(true))
                {
                    article.ForcedVATIndex = value;
                }
            }
        }

        public int GetVatID(BLogic bl) => Data?.VatID ?? 0;

        public decimal GetVatPercent(BLogic bl)
        {
            DbVat vat = bl.DB.GetVatByID(GetVatID(bl), OwnerTransaction?.BookkeepingDate ?? bl.BookkeepingDate, OwnerTransaction);
            return vat?.Percent ?? decimal.Zero;
        }

        #endregion

        #region Discounts / Promotions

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

        public decimal Discount => this.GetDiscountedAmountExcept();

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
    }
}
