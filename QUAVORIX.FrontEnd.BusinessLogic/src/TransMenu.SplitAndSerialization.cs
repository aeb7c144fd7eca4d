using System;
using System.Collections.Generic;
using System.Linq;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Promotion.Interop;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;

namespace QUAVORIX.FrontEnd.BusinessLogic
{
    public partial class TransMenu
    {
        #region Fractionation / Move

        public decimal GetSplittableQuantity(BLogic bl) => quantity;

        public decimal GetSplittablePrice(BLogic bl) => Math.Abs(GetTotalDiscountedPrice(bl));

        public decimal GetQuantityQuantum(BLogic bl) => decimal.One;

        public decimal GetPriceQuantum(BLogic bl) => 1M / bl.DB.SystemParameters.RoundFactor;

        public Dictionary<int, TransItem> Divide(BLogic bl, int numOfParts) => Fractionate(bl, numOfParts);

        /// <summary>
        /// A menu of several units splits its units; a single menu splits its price, forced on each
        /// copy and spread again over its articles. The first part keeps the IDs.
        /// </summary>
        public Dictionary<int, TransItem> Fractionate(BLogic bl, decimal denominator, decimal numerator = 0)
        {
            Dictionary<int, TransItem> items = new Dictionary<int, TransItem>();
            bool byQuantity = Math.Abs(quantity) >= denominator && quantity == Math.Truncate(quantity);
            decimal quantum = byQuantity ? GetQuantityQuantum(bl) : GetPriceQuantum(bl);
            decimal whole = byQuantity ? Math.Abs(quantity) : Math.Abs(GetTotalPrice(bl));
            decimal sign = byQuantity ? Math.Sign(quantity) : Math.Sign(GetTotalPrice(bl));
            Dictionary<int, decimal> parts = MultiSplitManager.DistributeQuanta(quantum, (int)Util.Round(whole * quantum, 0), denominator, numerator);
            for (int i = 0; i < parts.Count; i++)
            {
                TransMenu part = (TransMenu)GetACopy(bl, true, i != 0, true);
                part.SetCustomField("partial-split-parent-id", ID);
                decimal share = whole == 0 ? 0 : Math.Abs(parts[i]) / whole;
                if (byQuantity)
                {
                    part.SetQuantity(bl, Math.Abs(parts[i]) * sign);
                }
                else
                {
                    foreach (TransArticle article in part.GetTransactionItems<TransArticle>(true))
                    {
                        article.SetTotalPrice(bl.Round(article.GetTotalPrice(bl) * share));
                    }
                }
                foreach (DiscountValue dv in part.discountValues)
                {
                    dv.Amount = bl.Round(dv.Amount * share);
                }
                foreach (PromotionValue pv in part.promotionValues)
                {
                    pv.Amount = pv.Amount.HasValue ? bl.Round(pv.Amount.Value * share) : null;
                }
                items.Add(i, part);
            }
            return items;
        }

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

        #region Sign / copy / deserialization

        public override void ChangeSign(BLogic bl)
        {
            quantity = -quantity;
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

        protected override void InitMembersOf(BLogic bl, object destination, bool getSubItems, bool overwriteIDs, bool copyDependantItems)
        {
            TransMenu dest = destination as TransMenu;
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
            writer.WriteStartElement("trans_menus");
            writer.WriteField("hash_code", GetHashCode());
            writer.WriteField("menu_id", Data.ID);
            writer.WriteInfo("menu_code", Data.Code);
            writer.WriteInfo("menu_description", Data.Description);
            writer.WriteField("qty", GetQuantity(bl));
            writer.WriteField("amount", GetTotalPrice(bl));
            writer.WriteField("discount", Discount);
            writer.WriteField("promotion_discount", GetPromotionDiscount(bl));
            writer.WriteField("vat_id", GetVatID(bl));
            writer.WriteField("vat_percent", GetVatPercent(bl));
            int pricelevelId = GetPricelevelID(bl);
            if (pricelevelId != 0)
            {
                writer.WriteField("pricelevel_id", pricelevelId);
            }
            if (Deleted)
            {
                writer.WriteField("delete_operator_id", DeleteOperatorID);
            }
            bl.PM.SerializeToDbTransItemInElement(writer, this);
            writer.WriteEndElement();
            base.SerializeToDB(bl, writer);
        }

        public override void SerializeToPrinter(BLogic bl, XmlStringWriter writer)
        {
            bool hide = GetHideAmountInPrint(bl);
            writer.WriteStartElement("trans-item");
            writer.WriteAttribute("type", "menu");
            writer.WriteElement("code", Data.Code);
            WriteFieldAndTranslations(writer, Data, Data.Description, "", "description", "description");
            writer.WriteElement("quantity", GetQuantity(bl));
            writer.WriteElement("unit-price", hide ? 0.0m : GetUnitPrice(bl));
            writer.WriteElement("total-price", hide ? 0.0m : GetTotalPrice(bl));
            writer.WriteElement("discount", hide ? 0.0m : Discount);
            writer.WriteElement("promotion-discount", hide ? 0.0m : GetPromotionDiscount(bl));
            writer.WriteElement("total-discounted-price", hide ? 0.0m : GetTotalDiscountedPrice(bl));
            writer.WriteElement("print-details", IsDetailedPrint);
            writer.WriteElement("manual-price", ManualPrice);
            writer.WriteElement("entered", Entered);
            if (articleCausal?.Causal != null)
            {
                writer.WriteElement("causal", articleCausal.Causal.Description);
                writer.WriteElement("offered", Offered);
                writer.WriteElement("discarded", Discarded);
            }
            if (Deleted)
            {
                writer.WriteElement("delete-operator-id", DeleteOperatorID);
            }
            bl.PM.SerializeToPrinterTransItemInElement(writer, this);
            writer.WriteEndElement();
            base.SerializeToPrinter(bl, writer);
        }

        #endregion
    }
}
