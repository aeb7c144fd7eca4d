using System;
using System.Collections.Generic;
using System.Linq;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Promotion.Interop;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;

namespace QUAVORIX.FrontEnd.BusinessLogic
{
    public partial class TransArticle
    {
        /// <summary>
        /// How the weight of a not-counted article was entered.
        /// </summary>
        public enum WeightInputMode { Manual, Scale, Barcode, BarcodeWeight, BarcodePrice, Tare }

        public WeightInputMode WeightInput;

        decimal notCountedQty;
        decimal forcedWeightFactor;

        #region Quantity

        public decimal OriginalQuantity
        {
            get { return originalQuantity; }
            set { originalQuantity = value; }
        }

        public DbMeasureUnit GetMeasureUnit(BLogic bl) => Data == null ? null : bl.DB.GetMeasureUnitByID(Data.MeasureUnitID);

        /// <summary>
        /// Articles without a measure unit, or with a Count one, are sold by pieces; the others
        /// (weight, capacity, length ...) carry their amount in the not-counted quantity.
        /// </summary>
        public bool GetIsCountedArticle(BLogic bl)
        {
            DbMeasureUnit mu = bl == null ? null : GetMeasureUnit(bl);
            return mu == null || mu.Type == DbMeasureUnit.MeasureUnitTypes.Count;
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
            // Counted additions follow the quantity of their main article.
            foreach (TransArticle sub in GetTransactionItems<TransArticle>(false))
            {
                if (bl != null && sub.GetIsCountedArticle(bl) && old != 0)
                {
                    sub.SetQuantity(bl, sub.GetQuantity(bl) * value / old);
                }
            }
        }

        public decimal GetNotCountedQty(BLogic bl) => notCountedQty;

        public void SetNotCountedQty(BLogic bl, decimal value)
        {
            notCountedQty = value;
        }

        public decimal GetForcedWeightFactor(BLogic bl) => forcedWeightFactor;

        public void SetForcedWeightFactor(BLogic bl, decimal value)
        {
            forcedWeightFactor = value;
        }

        /// <summary>
        /// The amount actually sold: pieces for counted articles, the weight (or other measure)
        /// for the others.
        /// </summary>
        public decimal GetSafeQuantity(BLogic bl) => GetIsCountedArticle(bl) ? quantity : notCountedQty;

        /// <summary>
        /// Pieces for counted articles; a weighed line counts as one unit with the sign of its
        /// quantity.
        /// </summary>
        public decimal GetQuantityOfUnits(BLogic bl) => GetIsCountedArticle(bl) ? quantity : Math.Sign(quantity == 0 ? notCountedQty : quantity);

        public override string GetQuantityDescription(BLogic bl)
        {
            string s = GetQuantityDescriptionNoUnitPrice(bl);
            if (!GetIsCountedArticle(bl) || GetQuantity(bl) != 1)
            {
                s += string.Format(" x {0}", GetUnitPrice(bl).ToString(Trl.LocalFormat));
            }
            return s.Trim();
        }

        public string GetQuantityDescriptionNoUnitPrice(BLogic bl)
        {
            if (!GetIsCountedArticle(bl))
            {
                DbMeasureUnit mu = GetMeasureUnit(bl);
                string unit = UOM != null ? UOM.DisplayDescription ?? UOM.Description : mu?.ShortDescription;
                decimal amount = notCountedQty * (quantity < 0 && notCountedQty > 0 ? -1 : 1);
                return string.Format("{0} {1}", amount.ToString("N" + (mu?.NumberOfDecimals ?? 3), Trl.LocalFormat), unit ?? "").Trim();
            }
            if (GetQuantity(bl) == 1)
            {
                return "";
            }
            return string.Format("{0}", GetQuantity(bl).ToString("0.###", Trl.LocalFormat));
        }

        public override string GetDescription(BLogic bl)
        {
            if (Data == null)
            {
                return "";
            }
            string description = Data.Description;
            if (UOM != null && GetIsCountedArticle(bl))
            {
                description += " " + (UOM.DisplayDescription ?? UOM.Description);
            }
            return description;
        }

        public override string GetAmountDescription(BLogic bl) => GetTotalDiscountedPrice(bl).ToString(Trl.LocalFormat);

        #endregion

        #region Pricelevel

        public int ForcedPricelevelID => forcedPricelevelID;

        public void SetForcedPricelevelID(BLogic bl, int value)
        {
            if (forcedPricelevelID == value)
            {
                return;
            }
            forcedPricelevelID = value;
            if (bl != null && !ManualPrice)
            {
                RefreshPrices(bl, true);
            }
        }

        /// <summary>
        /// The item's own level if forced, else the menu's, else the transaction's.
        /// </summary>
        public int GetPricelevelID(BLogic bl)
        {
            if (forcedPricelevelID != 0)
            {
                return forcedPricelevelID;
            }
            TransMenu menu = OwnerMenu;
            if (menu != null && menu.ForcedPricelevelID != 0)
            {
                return menu.ForcedPricelevelID;
            }
            return OwnerTransaction?.Pricelevel?.ID ?? 0;
        }

        public DbPricelevel GetPricelevel(BLogic bl)
        {
            int id = GetPricelevelID(bl);
            return id == 0 ? OwnerTransaction?.Pricelevel : bl.DB.GetPricelevelByID(id);
        }

        /// <summary>
        /// A new level fits only if the article has a price on it.
        /// </summary>
        public bool IsCompliantPricelevel(BLogic bl, DbPricelevel newPricelevel, out string errMessage)
        {
            errMessage = "";
            if (newPricelevel == null || ManualPrice || forcedPricelevelID != 0 || Data == null)
            {
                return true;
            }
            DbPrice[] levelPrices = bl.DB.GetPricesByArticleID(Data.ID, newPricelevel.ID, bl.DB.Till.ShopId);
            if (levelPrices == null || levelPrices.Length == 0)
            {
                errMessage = Trl.T("Article {0} has no price on price level {1}", GetDescription(bl), newPricelevel.Description);
                return false;
            }
            return true;
        }

        #endregion

        #region Price

        DbPrice FindPrice(int pricelevelId)
        {
            if (prices == null)
            {
                return null;
            }
            int uomId = UOM?.ID ?? 0;
            return prices.FirstOrDefault(p => p.PricelevelID == pricelevelId && p.UomUnitID == uomId)
                ?? prices.FirstOrDefault(p => p.PricelevelID == pricelevelId && p.UomUnitID == 0)
                ?? (pricelevelId == 0 ? prices.FirstOrDefault() : null);
        }

        public bool GetIsPriceValid(BLogic bl) => ManualPrice || barcodePrice != 0 || forcedTotalPrice.HasValue || ShouldDelegateUnitPriceCalculationToMenu || FindPrice(GetPricelevelID(bl)) != null;

        /// <summary>
        /// The list price of one unit on the item's level, converted to its unit of measure.
        /// </summary>
        public decimal CalculateUnitPrice(BLogic bl) => CalculateUnitPrice(bl, false);

        public decimal CalculateUnitPrice(BLogic bl, bool ignoreManualPrice)
        {
            if (!ignoreManualPrice && manualUnitPrice.HasValue)
            {
                return manualUnitPrice.Value;
            }
            if (!ignoreManualPrice && barcodePrice != 0)
            {
                return barcodePrice;
            }
            DbPrice price = FindPrice(GetPricelevelID(bl));
            if (price == null)
            {
                return decimal.Zero;
            }
            if (UOM != null && price.UomUnitID == 0 && UOM.Factor != 0)
            {
                return Util.Round(price.Price * UOM.Factor, bl.CentFactor);
            }
            return price.Price;
        }

        /// <summary>
        /// True when the article's price comes from its menu (menu price spread on its lines).
        /// </summary>
        public bool ShouldDelegateUnitPriceCalculationToMenu
        {
            get
            {
                TransMenu menu = OwnerMenu;
                return menu != null && !IsAddition && menu.Data != null && menu.Data.MayApplyMenuPriceToArticles;
            }
        }

        public decimal GetUnitPrice(BLogic bl) => ShouldDelegateUnitPriceCalculationToMenu ? menuPrice : CalculateUnitPrice(bl);

        public decimal GetMenuPrice(BLogic bl) => menuPrice;

        public void SetMenuPrice(decimal value)
        {
            menuPrice = value;
        }

        public decimal GetTotalPrice(BLogic bl)
        {
            if (forcedTotalPrice.HasValue)
            {
                return forcedTotalPrice.Value;
            }
            decimal unitPrice = GetUnitPrice(bl);
            if (!GetIsCountedArticle(bl))
            {
                decimal amount = bl.Round(unitPrice * notCountedQty);
                return quantity < 0 && amount > 0 ? -amount : amount;
            }
            return bl.Round(unitPrice * quantity);
        }

        public void SetTotalPrice(decimal value)
        {
            forcedTotalPrice = value;
        }

        public decimal GetTotalDiscountedPrice(BLogic bl) => GetTotalPrice(bl) + Discount + GetPromotionDiscount(bl);

        public decimal GetOfferedAmount(BLogic bl) => Offered ? GetTotalPrice(bl) : decimal.Zero;

        /// <summary>
        /// A manual price replaces the list price per unit.
        /// </summary>
        public void SetManualPrice(BLogic bl, decimal unitPrice)
        {
            manualUnitPrice = unitPrice;
            forcedTotalPrice = null;
        }

        public void ClearManualPrice()
        {
            manualUnitPrice = null;
        }

        /// <summary>
        /// A barcode price: with a quantity it is the unit price; without, it is the amount of a
        /// price barcode, from which the weight (or the quantity) is derived.
        /// </summary>
        public void SetBarcodePrice(BLogic bl, decimal price, decimal quantity)
        {
            barcodePrice = price;
        }

        public void SetBarcodePrice(BLogic bl, decimal amount)
        {
            WeightInput = WeightInputMode.BarcodePrice;
            decimal unitPrice = CalculateUnitPrice(bl, true);
            if (unitPrice == 0)
            {
                barcodePrice = amount;
                return;
            }
            if (GetIsCountedArticle(bl))
            {
                SetQuantity(bl, Util.Round(amount / unitPrice, 1M));
                barcodePrice = quantity == 0 ? unitPrice : amount / quantity;
            }
            else
            {
                notCountedQty = Util.Round(amount / unitPrice, 0.001M);
                forcedTotalPrice = amount;
            }
        }

        public void MutableSetPrice(BLogic bl, int pricelevelId, decimal price)
        {
            DbPrice existing = prices?.FirstOrDefault(p => p.PricelevelID == pricelevelId);
            if (existing != null)
            {
                existing.Price = price;
                return;
            }
            DbPrice added = new DbPrice { ArticleID = Data.ID, Price = price, PricelevelID = pricelevelId, UomUnitID = UOM?.ID ?? 0 };
            prices = (prices ?? new DbPrice[0]).Concat(new[] { added }).ToArray();
        }

        public void MutableDropPrice(int pricelevelId)
        {
            if (prices != null)
            {
                prices = prices.Where(p => p.PricelevelID != pricelevelId).ToArray();
            }
        }

        public bool RefreshPrices(BLogic bl, bool forceRefresh) => RefreshPrices(bl, bl.DB.GetItemPricelevel(this), bl.DB.Till.ShopId, forceRefresh);

        /// <summary>
        /// Reloads the list prices; without forceRefresh, prices already set are kept.
        /// </summary>
        public bool RefreshPrices(BLogic bl, int pricelevelId, int shopId, bool forceRefresh)
        {
            if (Data == null || (!forceRefresh && prices != null && prices.Length > 0))
            {
                return false;
            }
            DateTime date = OwnerTransaction?.BookkeepingDate ?? bl.BookkeepingDate;
            prices = bl.DB.GetPricesByArticleID(Data.ID, pricelevelId, shopId, date);
            foreach (TransArticle sub in GetTransactionItems<TransArticle>(false))
            {
                sub.RefreshPrices(bl, pricelevelId, shopId, forceRefresh);
            }
            return true;
        }

        #endregion

        #region VAT

        public int ForcedVATIndex
        {
            get { return forcedVATIndex; }
            set { forcedVATIndex = value; }
        }

        public int RecalcOriginalVATIndex
        {
            get { return recalcOriginalVATIndex; }
            set { recalcOriginalVATIndex = value; }
        }

        public void ForceVatID(int vatId)
        {
            forcedVatID = vatId;
        }

        /// <summary>
        /// A forced VAT wins; otherwise the article's VAT for the forced index, or for the
        /// transaction's VAT index.
        /// </summary>
        public int GetVatID(BLogic bl)
        {
            if (forcedVatID != 0)
            {
                return forcedVatID;
            }
            if (Data == null)
            {
                return 0;
            }
            int index = forcedVATIndex != 0 ? forcedVATIndex : (OwnerTransaction?.VatIndex ?? 1);
            int vat = Data.GetVAT(index);
            return vat != 0 ? vat : Data.Vat1ID;
        }

        public int VatID => forcedVatID != 0 ? forcedVatID : Data?.Vat1ID ?? 0;

        public decimal GetVatPercent(BLogic bl)
        {
            DbVat vat = bl.DB.GetVatByID(GetVatID(bl), OwnerTransaction?.BookkeepingDate ?? bl.BookkeepingDate, OwnerTransaction);
            return vat?.Percent ?? decimal.Zero;
        }

        #endregion

        #region UOM / comments

        /// <summary>
        /// Takes the pending unit of measure when it belongs to the article's group and returns
        /// null; otherwise the pending unit is handed back (or refused with a message).
        /// </summary>
        public DbUOMUnit AssignUOM(BLogic bl, DbUOMUnit nextArticleUOM, bool inBackGround)
        {
            if (nextArticleUOM == null)
            {
                if (UOM == null && Data != null && Data.UOMGroupID != 0)
                {
                    UOM = bl.DB.GetUOMsByGroupID(Data.UOMGroupID)?.FirstOrDefault(u => u.IsDefault);
                }
                return null;
            }
            if (Data == null || Data.UOMGroupID != nextArticleUOM.UnitGroupID)
            {
                if (!inBackGround)
                {
                    bl.MsgWarning(Trl.T("The unit of measure {0} cannot be used for article {1}", nextArticleUOM.Description, GetDescription(bl)));
                }
                return nextArticleUOM;
            }
            UOM = nextArticleUOM;
            return null;
        }

        public void AddArticleComment(BLogic bl, DbArticleComment comment)
        {
            TransArticleComment tc = new TransArticleComment(bl.DB.Counters.GetNextTransItemID(), bl.DB.Till.ID, bl.CurrentOperator, bl.DB.Till.ID, this, comment);
            AddItem(bl, tc);
        }

        #endregion

        #region Sign / storno

        public override void ChangeSign(BLogic bl)
        {
            quantity = -quantity;
            if (!GetIsCountedArticle(bl) && quantity == 0)
            {
                notCountedQty = -notCountedQty;
            }
            if (forcedTotalPrice.HasValue)
            {
                forcedTotalPrice = -forcedTotalPrice.Value;
            }
            foreach (DiscountValue dv in discountValues)
            {
                dv.Amount = -dv.Amount;
                dv.Quantity = -dv.Quantity;
            }
            foreach (PromotionValue pv in promotionValues)
            {
                pv.Amount = -pv.Amount;
                pv.Quantity = -pv.Quantity;
            }
            base.ChangeSign(bl);
        }

        #endregion

        #region Copy / deserialization

        protected override void InitMembersOf(BLogic bl, object destination, bool getSubItems, bool overwriteIDs, bool copyDependantItems)
        {
            TransArticle dest = destination as TransArticle;
            if (dest == null)
            {
                return;
            }
            dest.discountValues = discountValues.Select(dv => dv.GetACopy()).ToList();
            dest.promotionValues = promotionValues.Select(pv => pv.GetACopy()).ToList();
            dest.articleCausal = articleCausal?.GetACopy();
            dest.prices = prices?.ToArray();
        }

        public override void SubstituteDependantItemIds(SortedList<long, long> idSubstitutions)
        {
            base.SubstituteDependantItemIds(idSubstitutions);
            foreach (DiscountValue dv in discountValues)
            {
                if (idSubstitutions.ContainsKey(dv.TransDiscountItemID))
                {
                    dv.TransDiscountItemID = idSubstitutions[dv.TransDiscountItemID];
                }
                if (idSubstitutions.ContainsKey(dv.TransPromotionItemID))
                {
                    dv.TransPromotionItemID = idSubstitutions[dv.TransPromotionItemID];
                }
            }
        }

        protected override void AfterDeserialization(BLogic bl, TransItem owner, bool makeSuspendedCopy)
        {
            if (discountValues == null) discountValues = new List<DiscountValue>();
            if (promotionValues == null) promotionValues = new List<PromotionValue>();
            base.AfterDeserialization(bl, owner, makeSuspendedCopy);
            bl.DB.CheckItemMultiLanguage(Data);
        }

        #endregion

        #region Serialization

        public override void SerializeToDB(BLogic bl, XmlStringWriter writer)
        {
            writer.WriteStartElement("trans_articles");
            writer.WriteField("hash_code", GetHashCode());
            if (Owner is TransArticle)
            {
                writer.WriteField("owner_hash_code", Owner.GetHashCode());
            }
            writer.WriteField("article_id", Data.ID);
            writer.WriteInfo("article_code", Data.Code);
            writer.WriteInfo("article_description", Data.Description);
            writer.WriteField("qty_weight", GetSafeQuantity(bl));
            writer.WriteField("price", GetTotalPrice(bl));
            writer.WriteField("discount", Discount);
            writer.WriteField("promotion_discount", GetPromotionDiscount(bl));
            writer.WriteField("vat_id", GetVatID(bl));
            writer.WriteField("vat_percent", GetVatPercent(bl));
            int pricelevelId = GetPricelevelID(bl);
            if (pricelevelId != 0)
            {
                writer.WriteField("pricelevel_id", pricelevelId);
            }
            if (UOM != null)
            {
                writer.WriteField("uom_id", UOM.ID);
            }
            if (OwnerMenu != null)
            {
                writer.WriteField("menu_id", OwnerMenu.Data.ID);
            }
            if (articleCausal?.Causal != null)
            {
                writer.WriteField("causal_id", articleCausal.Causal.ID);
                writer.WriteField("causal_operator_id", articleCausal.OperatorID);
            }
            if (Deleted)
            {
                writer.WriteField("delete_operator_id", DeleteOperatorID);
            }
            if (Data.ReferencePrice.HasValue)
            {
                writer.WriteField("reference_price", Data.ReferencePrice.Value);
            }
            bl.PM.SerializeToDbTransItemInElement(writer, this);
            writer.WriteEndElement();
            base.SerializeToDB(bl, writer);
        }

        public override void SerializeToPrinter(BLogic bl, XmlStringWriter writer)
        {
            bool hide = GetHideAmountInPrint(bl);
            writer.WriteStartElement("trans-item");
            writer.WriteAttribute("type", IsAddition ? "addition" : "article");
            writer.WriteElement("code", Data.Code);
            WriteFieldAndTranslations(writer, Data, Data.Description, "", "description", "description");
            writer.WriteElement("quantity", GetQuantity(bl));
            writer.WriteElement("quantity-description", GetQuantityDescriptionNoUnitPrice(bl));
            writer.WriteElement("is-counted", GetIsCountedArticle(bl));
            if (!GetIsCountedArticle(bl))
            {
                writer.WriteElement("weight", GetNotCountedQty(bl));
            }
            writer.WriteElement("unit-price", hide ? 0.0m : GetUnitPrice(bl));
            writer.WriteElement("total-price", hide ? 0.0m : GetTotalPrice(bl));
            writer.WriteElement("discount", hide ? 0.0m : Discount);
            writer.WriteElement("promotion-discount", hide ? 0.0m : GetPromotionDiscount(bl));
            writer.WriteElement("total-discounted-price", hide ? 0.0m : GetTotalDiscountedPrice(bl));
            writer.WriteElement("vat-percent", GetVatPercent(bl));
            writer.WriteElement("manual-price", ManualPrice);
            writer.WriteElement("entered", Entered);
            if (UOM != null)
            {
                writer.WriteElement("uom", UOM.DisplayDescription ?? UOM.Description);
            }
            if (Course != null)
            {
                writer.WriteElement("course", Course.IndicatorText);
            }
            if (articleCausal?.Causal != null)
            {
                writer.WriteElement("causal", articleCausal.Causal.Description);
                writer.WriteElement("offered", Offered);
                writer.WriteElement("discarded", Discarded);
            }
            if (Deleted)
            {
                writer.WriteElement("delete-operator-id", DeleteOperatorID);
                if (DeletedInThisSession && Suspended)
                {
                    writer.WriteElement("deleted-in-session", true);
                }
            }
            bl.PM.SerializeToPrinterTransItemInElement(writer, this);
            writer.WriteEndElement();
            base.SerializeToPrinter(bl, writer);
        }

        #endregion
    }
}
