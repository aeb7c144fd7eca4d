using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.BusinessLogic.Adapters.Repositories;
using QUAVORIX.FrontEnd.BusinessLogic.Result;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;

namespace QUAVORIX.FrontEnd.BusinessLogic
{
    public partial class Transaction
    {
        /// <summary>
        /// Sign the offline subsidy tally takes a stored transaction with; a storno carries its own
        /// negative amounts.
        /// </summary>
        public enum RefreshDepth { Minimal = 1 }

        #region Lines, VAT, amounts
        /// <summary>
        /// The sale lines: articles (those of a menu count with their menu), menus and card loads
        /// that are not deleted.
        /// </summary>
        public int GetLinesNumber(BLogic bl)
        {
            return GetTransactionItems(true).Count(i =>
                i is TransArticle a ? !a.Deleted && !a.BelongsToMenu && !a.IsAddition
                : i is TransMenu m ? !m.Deleted
                : i is TransPrepayment);
        }

        public List<VatDetail> CalculateVatAmounts(BLogic bl)
        {
            return bl.MC.VATSystem.ComputeAmounts(bl, this);
        }

        /// <summary>
        /// The amount the customer's subsidy covers.
        /// </summary>
        public decimal SubsidizedAmount
        {
            get { return Subsidy?.Amount ?? decimal.Zero; }
        }

        /// <summary>
        /// The total counts only when every sale line still standing has a valid price.
        /// </summary>
        public bool GetIsTotalValid(BLogic bl)
        {
            return GetTransactionItems(true).OfType<ITransSaleItem>().All(s => s.Deleted || s.GetIsPriceValid(bl));
        }

        public bool Offered
        {
            get { return articleCausal?.Causal != null && articleCausal.Causal.CausalType == DbArticleCausal.Types.Offer; }
        }

        public bool Discarded
        {
            get { return articleCausal?.Causal != null && articleCausal.Causal.CausalType == DbArticleCausal.Types.Discard; }
        }

        /// <summary>
        /// Offered amount of the sale lines (the articles of a menu count with their menu).
        /// </summary>
        public decimal GetOfferedAmount(BLogic bl)
        {
            return GetTransactionItems(true).OfType<ITransSaleItem>().Where(s => !(s is TransArticle a && a.BelongsToMenu)).Sum(s => s.GetOfferedAmount(bl));
        }

        /// <summary>
        /// Articles that food vouchers may not pay; the figure is kept for the voucher check.
        /// </summary>
        public decimal GetNonFoodAmount(BLogic bl)
        {
            nonFoodAmount = GetTransactionItems<TransArticle>(true).Where(a => a.Data != null && a.Data.NotFood && !a.IsOfferedOrVoided).Sum(a => a.GetTotalDiscountedPrice(bl));
            return nonFoodAmount;
        }

        /// <summary>
        /// What food-only vouchers may still pay: the open amount, at most the food part less the
        /// food vouchers already given.
        /// </summary>
        public decimal FoodToPay(BLogic bl)
        {
            decimal foodVouchers = GetTransactionItems<TransPayment>(true).Where(p => p.IsVoucher && p.VoucherData != null && !p.VoucherData.PayNonFoodArticles).Sum(p => p.Amount);
            return Math.Min(AmountToPay(), Math.Max(Total, 0) - GetNonFoodAmount(bl) - foodVouchers);
        }

        public bool ContainsFrozenItem
        {
            get { return GetTransactionItems(true).Any(i => i.IsFrozen()); }
        }

        public IEnumerable<string> SeatNumbers
        {
            get { return GetTransactionItems(true).Select(i => i.SeatNumber).Where(s => !string.IsNullOrEmpty(s)).Distinct(); }
        }

        public bool IsForProductionCenter
        {
            get { return ProductionCenter != null; }
        }
        #endregion

        #region VAT forcing
        /// <summary>
        /// Set by the VAT change that leaves the articles without VAT as they are.
        /// </summary>
        public bool RecalcVATExceptForArticlesWithoutVAT;

        /// <summary>
        /// Drops every VAT forcing of the transaction and of its articles and menus.
        /// </summary>
        public void ResetVat()
        {
            forceVATIndex = 0;
            forceVATID = 0;
            recalcOriginalVATIndex = 0;
            newArticlesForcedVATIndex = 0;
            newArticlesForcedVATID = 0;
            newArticlesRecalcOriginalVATIndex = 0;
            RecalcVATExceptForArticlesWithoutVAT = false;
            foreach (TransMenu menu in GetTransactionItems<TransMenu>(true))
            {
                menu.ForcedVATID = 0;
            }
            foreach (TransArticle article in GetTransactionItems<TransArticle>(true))
            {
                article.ResetVat();
            }
        }
        #endregion

        #region Price level
        /// <summary>
        /// A level fits when the lines with a forced level of their own may stand on it.
        /// </summary>
        public bool IsCompliantPricelevel(BLogic bl, DbPricelevel newPricelevel, out string errMessage)
        {
            errMessage = "";
            if (newPricelevel == null)
            {
                return true;
            }
            foreach (ITransSaleItem item in GetTransactionItems(true).OfType<ITransSaleItem>())
            {
                if (!item.Deleted && item.ForcedPricelevelID != 0 && !bl.DB.AreCompliantPricelevels(newPricelevel.ID, item.ForcedPricelevelID, out errMessage))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Takes the new level; lines without a price on it are deleted and named in the message.
        /// </summary>
        internal IResult<bool> InternalSetPricelevelRemovingNotCompliantItems(BLogic bl, DbPricelevel newPricelevel)
        {
            var removed = new List<string>();
            foreach (TransItem item in GetTransactionItems(true).Where(i => i is ITransSaleItem && !(i is TransArticle a && a.BelongsToMenu)).ToList())
            {
                var saleItem = (ITransSaleItem)item;
                if (!saleItem.Deleted && !saleItem.IsCompliantPricelevel(bl, newPricelevel, out string err))
                {
                    removed.Add(string.IsNullOrEmpty(err) ? saleItem.GetDescription(bl) : err);
                    DeleteItem(bl, item, true);
                }
            }
            SetPricelevel(bl, newPricelevel);
            foreach (ITransSaleItem saleItem in GetTransactionItems(true).OfType<ITransSaleItem>())
            {
                saleItem.RefreshPrices(bl, true);
            }
            CalculateTransTotal(bl);
            return removed.Count == 0
                ? new SuccessResult<bool>(true)
                : new SuccessResult<bool>(true, Trl.T("Items removed because not compliant with the new pricelevel:\n{0}", string.Join("\n", removed)));
        }

        public bool SetPriceLevelRemovingNotCompliantItems(BLogic bl, DbPricelevel newPricelevel)
        {
            return bl.Services.ResultManager.Manage(InternalSetPricelevelRemovingNotCompliantItems(bl, newPricelevel)).IsSuccessful;
        }
        #endregion

        #region Fiscal numbers
        public int FiscalClosingNum
        {
            get { return valueOfFiscalClosingNum; }
            set { valueOfFiscalClosingNum = value; }
        }

        public bool GetInvoiceIsDirect(BLogic bl)
        {
            return valueOfInvoiceIsDirect ?? false;
        }

        /// <summary>
        /// The fiscal printer's number of the bill; no answer from the printer is a failure.
        /// </summary>
        public bool SetFiscalBillNum(FiscalDocumentId id)
        {
            if (id == null || id.DocumentNumber < 0)
            {
                return false;
            }
            FiscalBillNum = id.DocumentNumber;
            FiscalClosingNum = id.FiscalClosingNumber;
            return true;
        }

        public bool SetInvoiceNum(BLogic bl, FiscalDocumentId id)
        {
            if (id == null || id.DocumentNumber < 0)
            {
                return false;
            }
            InvoiceNum = id.DocumentNumber;
            InvoiceDate = DateTime.Now;
            FiscalClosingNum = id.FiscalClosingNumber;
            return true;
        }

        /// <summary>
        /// The return of a fiscal bill names the original: closing number, bill number, date and
        /// delete type, joined by the separator.
        /// </summary>
        public void AutomaticallySetFiscalReturnComponents(BLogic bl, Transaction original, TransactionResumeData.DeleteTypes deleteType)
        {
            if (original == null || original.FiscalBillNum <= 0)
            {
                ValueOfAutoAssignFiscalReturnID = false;
                return;
            }
            FiscalReturnID = string.Join(fiscalReturnSeparator, original.FiscalClosingNum, original.FiscalBillNum,
                original.GetTransDate(bl).ToString("yyyyMMddHHmmss", CultureInfo.InvariantCulture), (int)deleteType);
            ValueOfAutoAssignFiscalReturnID = true;
        }

        private string GetFiscalReturnComponent(int index)
        {
            string[] parts = FiscalReturnID?.Split(new[] { fiscalReturnSeparator }, StringSplitOptions.None);
            return parts != null && parts.Length == fiscalReturnNumComponents ? parts[index] : null;
        }

        public int FiscalReturnClosingNumber
        {
            get { return int.TryParse(GetFiscalReturnComponent(0), out int n) ? n : 0; }
        }

        public int FiscalReturnTransactionNumber
        {
            get { return int.TryParse(GetFiscalReturnComponent(1), out int n) ? n : 0; }
        }

        public DateTime FiscalReturnTransactionDate
        {
            get { return DateTime.TryParseExact(GetFiscalReturnComponent(2), "yyyyMMddHHmmss", CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime d) ? d : DateTime.MinValue; }
        }

        public TransactionResumeData.DeleteTypes FiscalReturnDeleteType
        {
            get { return int.TryParse(GetFiscalReturnComponent(3), out int n) ? (TransactionResumeData.DeleteTypes)n : TransactionResumeData.DeleteTypes.None; }
        }

        internal void ClearDocumentNumbers()
        {
            TransNum = 0;
            _NF525DocumentNumber = null;
        }
        #endregion

        #region NF525
        /// <summary>
        /// Card loads without sale articles or menus are treasury movements; all else is a sale.
        /// </summary>
        public NF525TransactionType NF525DocumentType
        {
            get
            {
                bool sale = GetTransactionItems(true).Any(i => i is TransArticle || i is TransMenu);
                return !sale && GetTransactionItems<TransPrepayment>(true).Count > 0 ? NF525TransactionType.TreasuryMovement : NF525TransactionType.SaleTicket;
            }
        }

        public string GetOperationType(BLogic bl)
        {
            return NF525DocumentType == NF525TransactionType.TreasuryMovement ? "TREASURY" : "SALE";
        }

        public DateTime BeginningTimestamp
        {
            get { return CreationTimestamp; }
        }

        /// <summary>
        /// French header fields: the NF525 document number and type, the operation type and the
        /// print number of the document (preprints count apart, a reprint counts its own kind).
        /// </summary>
        private void SerializedToPrinterFRFields(BLogic bl, XmlStringWriter writer, bool isPreprint, BLogic.ReprintTransDocType? reprintDocType)
        {
            writer.WriteElement("fr-document-number", NF525DocumentNumber);
            writer.WriteElement("fr-document-type", NF525DocumentType.ToCharString());
            writer.WriteElement("operation-type", GetOperationType(bl));
            writer.WriteElement("print-number", isPreprint ? PreprintCount
                : reprintDocType.HasValue ? GetPrintCounter(bl, new PrintDocTypeHelper().GetPrintDocType(reprintDocType.Value, this))
                : GetOverallPrintCount(bl));
        }
        #endregion

        #region Storage
        /// <summary>
        /// Date folder and file name of the stored transaction, e.g. "2024-05-03\Trn 20240503141530 #12.xml";
        /// the database copy is "TrnDb", training ones "Training"/"TrainingDb", the base of a
        /// divide-into carries "-0" after the number.
        /// </summary>
        public string StorageFileName(BLogic bl, bool database, bool training, bool divideIntoBaseTransaction = false)
        {
            string prefix = (training ? "Training" : "Trn") + (database ? "Db" : "");
            string number = TransNum.ToString(CultureInfo.InvariantCulture) + (divideIntoBaseTransaction ? "-0" : "");
            return string.Format("{0}{1}{2} {3} #{4}.xml", BookkeepingDate.ToString("yyyy-MM-dd"), Path.DirectorySeparatorChar,
                prefix, GetTransDate(bl).ToString("yyyyMMddHHmmss", CultureInfo.InvariantCulture), number);
        }

        /// <summary>
        /// The transaction XML for the trace, card numbers masked but for their last four digits.
        /// </summary>
        public string FilterTransactionXML(BLogic bl, string xml)
        {
            if (string.IsNullOrEmpty(xml))
            {
                return xml;
            }
            return Regex.Replace(xml, @"(<(?:additional-)?card-num>)([^<]*?)(.{0,4})(</)",
                m => m.Groups[1].Value + new string('*', m.Groups[2].Value.Length) + m.Groups[3].Value + m.Groups[4].Value);
        }

        /// <summary>
        /// Reloads the lines' data texts in the current languages.
        /// </summary>
        public void RefreshItemsMultilanguage(BLogic bl)
        {
            foreach (TransItem item in GetTransactionItems(true))
            {
                if (item.GetType().GetField("Data")?.GetValue(item) is LocalDBClassBase data)
                {
                    bl.DB.CheckItemMultiLanguage(data);
                }
            }
        }
        #endregion

        #region Cover charge
        [NonSerialized]
        private int coverChargeSuspensions;

        /// <summary>
        /// Holds the cover charge calculation back until the matching resume (calls nest).
        /// </summary>
        public void SuspendCoverChargeCalculation()
        {
            coverChargeSuspensions++;
        }

        public void ResumeCoverChargeCalculation()
        {
            if (coverChargeSuspensions > 0)
            {
                coverChargeSuspensions--;
            }
        }
        #endregion

        #region Taxes added to the prices
        /// <summary>
        /// Each article that pays VAT goes under its tax with its discounted price.
        /// </summary>
        private TransactionTaxesList DistributeArticlesInTaxes(BLogic bl)
        {
            var list = new TransactionTaxesList();
            foreach (TransArticle article in GetTransactionItems<TransArticle>(true))
            {
                if (article.IsOfferedOrVoided || article.GetExcludedFromVAT(bl) || article.GetSafeQuantity(bl) == 0)
                {
                    continue;
                }
                DbVat tax = bl.DB.GetVatByID(article.GetVatID(bl), BookkeepingDate, this);
                if (tax != null)
                {
                    list.Add(tax, article, article.GetTotalDiscountedPrice(bl), article.Subsidized ? article.SubsidizedAmount : decimal.Zero);
                }
            }
            return list;
        }

        /// <summary>
        /// The tax overrides, by priority, move the articles they name from one tax to another (or
        /// out of any tax): only on their price level and customer company, only from a minimum
        /// quantity of such articles, only for articles whose unit price stays within the maximum.
        /// </summary>
        private void ApplyTaxOverrides(BLogic bl, TransactionTaxesList list)
        {
            foreach (DbTaxOverride taxOverride in (bl.DB.TaxOverrides ?? new DbTaxOverride[0]).OrderBy(o => o.OverridePriority))
            {
                if ((taxOverride.OverridePricelevelID != 0 && taxOverride.OverridePricelevelID != (Pricelevel?.ID ?? 0))
                    || (taxOverride.OverrideCompanyID != 0 && taxOverride.OverrideCompanyID != (Customer?.Data?.CompanyID ?? 0)))
                {
                    continue;
                }
                TransactionTaxesList.TaxEntry from = list.Find(taxOverride.FromTaxID);
                if (from == null)
                {
                    continue;
                }
                List<TransArticle> articles = from.Articles.Keys.Where(a => taxOverride.IsArticleOverridden(a.Data, out _)
                    && (!taxOverride.MaxAmount.HasValue || taxOverride.MaxAmount.Value == 0 || a.GetUnitPrice(bl) <= taxOverride.MaxAmount.Value)).ToList();
                if (articles.Count == 0 || (taxOverride.MinQuantity.GetValueOrDefault() > 0 && articles.Sum(a => a.GetSafeQuantity(bl)) < taxOverride.MinQuantity.Value))
                {
                    continue;
                }
                DbVat to = taxOverride.ToTaxID == 0 ? null : bl.DB.GetVatByID(taxOverride.ToTaxID, BookkeepingDate, this);
                foreach (TransArticle article in articles)
                {
                    decimal amount = from.Articles[article];
                    decimal subsidized = article.Subsidized ? article.SubsidizedAmount : decimal.Zero;
                    list.Remove(from, article, subsidized);
                    if (to != null)
                    {
                        list.Add(to, article, amount, subsidized);
                    }
                }
            }
        }

        /// <summary>
        /// One tax line per tax. The transaction-wide amount (service, payment differences) is
        /// spread over the taxes in proportion to their articles. The scanning figures add the
        /// exact taxes, the manual ones the taxes rounded one by one; the Sub figures are the
        /// taxes of the subsidized parts.
        /// </summary>
        private List<TaxDetail> GenerateArticleTaxDetails(BLogic bl, TransactionTaxesList list, decimal transactionAmount,
            out decimal scanningTax, out decimal manualTax, out decimal scanningTaxSub, out decimal manualTaxSub)
        {
            scanningTax = manualTax = scanningTaxSub = manualTaxSub = 0;
            var details = new List<TaxDetail>();
            decimal articlesAmount = list.ArticlesAmount;
            foreach (TransactionTaxesList.TaxEntry entry in list.Taxes)
            {
                decimal taxable = entry.TaxableAmount + (articlesAmount == 0 ? 0 : transactionAmount * entry.TaxableAmount / articlesAmount);
                decimal tax = taxable * entry.Tax.Percent / 100;
                decimal taxSub = entry.SubsidizedAmount * entry.Tax.Percent / 100;
                scanningTax += tax;
                manualTax += Util.Round(tax, bl.DB.SystemParameters.RoundFactor);
                scanningTaxSub += taxSub;
                manualTaxSub += Util.Round(taxSub, bl.DB.SystemParameters.RoundFactor);
                details.Add(new TaxDetail(entry.Tax) { ArticleTax = true, TaxableAmount = bl.Round(taxable), Owner = this });
            }
            return details;
        }

        /// <summary>
        /// One tax line per manual tax still standing; gives their total.
        /// </summary>
        private decimal GenerateManualTaxesDetails(BLogic bl, List<TaxDetail> details)
        {
            decimal total = 0;
            foreach (TransManualTax manualTax in GetTransactionItems<TransManualTax>(true).Where(t => !t.Deleted))
            {
                decimal amount = manualTax.GetTotalPrice(bl);
                details.Add(new TaxDetail(manualTax.Data) { TaxAmount = amount, TaxQuantity = manualTax.Quantity, Owner = this });
                total += amount;
            }
            return total;
        }
        #endregion

        #region Payments and discounts
        public IResult<TransPayment> AddCurrencyPayment(BLogic bl, string currencyCode, decimal paymentAmount)
        {
            DbCurrency currency = ((ICurrencyRepository)bl.DB).GetByCode(currencyCode);
            if (currency == null)
            {
                return new ErrorResult<TransPayment>(Trl.T("Currency with code '{0}' not found", currencyCode), true);
            }
            return InternalAddPayment(bl, currency.PaymentID, currency, paymentAmount, DbPayment.PaymentType.Currency);
        }

        private IResult<DbDiscount> GetDiscount(BLogic bl, int discountId)
        {
            DbDiscount discount = bl.DB.GetDiscountByID(discountId);
            return discount == null
                ? new ErrorResult<DbDiscount>(Trl.T("Discount id={0} not found!", discountId), true)
                : new SuccessResult<DbDiscount>(discount);
        }
        #endregion
    }
}
