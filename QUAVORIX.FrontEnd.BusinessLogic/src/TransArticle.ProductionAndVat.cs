using System;
using System.Collections.Generic;
using System.Linq;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;

namespace QUAVORIX.FrontEnd.BusinessLogic
{
    public partial class TransArticle
    {
        /// <summary>
        /// Production (kitchen) print state of the line.
        /// </summary>
        public enum PrintedStatuses { NeverAnalyzed, Analyzed, Printed, NeverPrinted, Never, Waiting }

        /// <summary>
        /// Role of the line in an automatic supplement: the main article, the supplement hanging on
        /// it, or neither.
        /// </summary>
        public enum SupplementInherintanceTypes { None, Parent, Child }

        public enum EnterModeReturnValue { Ok, Error, Cancelled }

        #region Production / printing

        public PrintedStatuses printedStatus;

        public PrintedStatuses PrintedStatus => printedStatus;

        /// <summary>
        /// Sets the print state of the line and of its sub-articles.
        /// </summary>
        public void SetPrintedStatus(BLogic bl, PrintedStatuses value)
        {
            printedStatus = value;
            foreach (TransArticle sub in GetTransactionItems<TransArticle>(false))
            {
                sub.SetPrintedStatus(bl, value);
            }
        }

        public bool GetWasPrinted(BLogic bl) => printedStatus == PrintedStatuses.Analyzed || printedStatus == PrintedStatuses.Printed;

        public bool GetDoNotPrint(BLogic bl) => Data != null && Data.DoNotPrint;

        public ArticlePreparationStatuses PreparationStatus;
        public bool PrintedByProductionCenter;
        public bool PrintedAgainOnProdCenter;
        public bool IsNotification;
        public bool ModifiedInThisSession;
        public bool AddedFromPopupLayer;
        public int KeyPlaceholderID;
        public string DrinkDispenserCreditNum;
        public string RawScaleInfo;
        public decimal ScalePrice;
        public PriceModificationCausalData PriceModificationCausal;

        public List<DbProductionCenter> ProductionCenters => Data?.ProductionCenters ?? new List<DbProductionCenter>();

        public DbArticlePopuplayer[] PopupLayers = new DbArticlePopuplayer[0];

        #endregion

        #region Course

        /// <summary>
        /// Orders articles by the order of their course; articles without a course come first.
        /// </summary>
        public class CourseComparer : IComparer<TransArticle>
        {
            public int Compare(TransArticle x, TransArticle y) => (x?.Course?.CourseOrder ?? 0).CompareTo(y?.Course?.CourseOrder ?? 0);
        }

        public DbCourse PreviousCourse;

        public DateTime CalledTimestamp => GetCourseCaller()?.CreationTimestamp ?? DateTime.MinValue;

        /// <summary>
        /// The old course is kept when asked, so a production center can tell the move.
        /// </summary>
        public void SetCourse(DbCourse course, bool keepPrevious = false)
        {
            if (keepPrevious && Course != null && (course == null || course.ID != Course.ID))
            {
                PreviousCourse = Course;
            }
            Course = course;
        }

        /// <summary>
        /// The caller line of the article's course in its transaction, if that course was called.
        /// </summary>
        public TransCourseCaller GetCourseCaller(BLogic bl = null)
        {
            if (Course == null || OwnerTransaction == null)
            {
                return null;
            }
            return OwnerTransaction.GetTransactionItems<TransCourseCaller>(true).FirstOrDefault(c => c.Data != null && c.Data.ID == Course.ID);
        }

        public bool GetCourseCalled(BLogic bl) => GetCourseCaller(bl) != null;

        #endregion

        #region Additions / supplements / comments

        public List<TransArticle> GetAdditions() => GetTransactionItems<TransArticle>(false).Where(a => a.IsAddition).ToList();

        public SupplementInherintanceTypes SupplementInheritance;
        public int SupplementArticleHashCode;
        public int SupplementMenuHashCode;

        public bool IsSupplement => SupplementInheritance == SupplementInherintanceTypes.Child;

        public bool HasSupplements => SupplementInheritance == SupplementInherintanceTypes.Parent && GetSupplements().Count > 0;

        /// <summary>
        /// The supplement lines hanging on this article, found in its transaction by hash code.
        /// </summary>
        public List<TransArticle> GetSupplements()
        {
            Transaction transaction = OwnerTransaction;
            if (transaction == null)
            {
                return new List<TransArticle>();
            }
            int hash = GetHashCode();
            return transaction.GetTransactionItems<TransArticle>(true).Where(a => a.IsSupplement && a.SupplementArticleHashCode == hash && a != this).ToList();
        }

        public void AddComment(BLogic bl, DbArticleComment comment) => AddArticleComment(bl, comment);

        /// <summary>
        /// An addition whose article links its unit of measure to its owner takes the owner's unit.
        /// </summary>
        public void AssignToAdditionUOMByOwner(DbUOMUnit uom, TransArticle addition)
        {
            TransArticle owner = addition?.OwnerArticle;
            if (addition?.Data == null || !addition.Data.LlinkUomToOwner)
            {
                return;
            }
            DbUOMUnit ownerUom = uom ?? owner?.UOM;
            if (ownerUom != null)
            {
                addition.UOM = ownerUom;
            }
        }

        /// <summary>
        /// Checks the article against the customer's dietary filters of the transaction. Item1 is
        /// false when the article must not be added.
        /// </summary>
        public Tuple<bool, string> CheckAllergensUsed(BLogic bl, TransArticle article, Transaction transaction, bool isAddition, bool askOperator, bool interactive)
        {
            if (article?.Data == null || transaction == null || transaction.DietaryAttributesToFilter.Count == 0)
            {
                return Tuple.Create(true, "");
            }
            bl.DB.CheckCurrentCategories(typeof(DbArticle), article.Data.ID, out bool foundAllergen, out bool foundProperty, transaction.DietaryAttributesToFilter);
            if (!foundAllergen)
            {
                return Tuple.Create(true, "");
            }
            string message = Trl.T("WARNING!!!\nThe customer is allergic to the article:\n\n") + $"{article.Data.Code}-{article.GetDescription(bl)}\n";
            if (bl.DB.Shop.DietaryDisableButtons || !interactive)
            {
                if (interactive)
                {
                    bl.MsgWarning(message);
                }
                return Tuple.Create(false, message);
            }
            if (askOperator)
            {
                return Tuple.Create(bl.MsgQuestion(message + Trl.T("\nDo you still want to add it?")), message);
            }
            bl.MsgWarning(message);
            return Tuple.Create(true, message);
        }

        #endregion

        #region Prices (manual / menu)

        public void SetUnitPrice(decimal price)
        {
            manualUnitPrice = price;
            forcedTotalPrice = null;
        }

        /// <summary>
        /// Undoes a manual price change, going back to the price the line had before.
        /// </summary>
        public void ClearPriceOverride(decimal oldPrice)
        {
            manualUnitPrice = null;
            if (oldPrice != CalculateUnitPrice(null, true))
            {
                manualUnitPrice = oldPrice;
            }
        }

        public bool HasMenuPrice => menuPrice != 0;

        public int GetUsedPricelevelID(BLogic bl) => FindPrice(GetPricelevelID(bl))?.PricelevelID ?? GetPricelevelID(bl);

        public decimal GetTotalPriceWithSubitems(BLogic bl) => GetTotalPrice(bl) + GetTransactionItems<TransArticle>(true).Where(a => !a.Deleted && !a.Excluded).Sum(a => a.GetTotalPrice(bl));

        public decimal GetTotalDiscountedPriceWithSubitems(BLogic bl) => GetTotalDiscountedPrice(bl) + GetTransactionItems<TransArticle>(true).Where(a => !a.Deleted && !a.Excluded).Sum(a => a.GetTotalDiscountedPrice(bl));

        /// <summary>
        /// Discounts on the line except those spawned by the given discount.
        /// </summary>
        public decimal GetDiscountExcept(TransDiscount excluded, bool includingDiscountDependant = true)
        {
            decimal result = this.GetDiscountedAmountExcept(excluded);
            if (!includingDiscountDependant && excluded != null)
            {
                result -= discountValues.Where(dv => excluded.DependantItems.Contains(dv.TransDiscountItemID)).Sum(dv => dv.Amount);
            }
            return result;
        }

        public bool IsOfferedOrVoided => Offered || Discarded || Deleted;

        #endregion

        #region Quantity helpers

        /// <summary>
        /// Quantity that a partial void may still take back; -0.0001 marks "not set".
        /// </summary>
        public decimal RevertableQuantity => ValueOfRevertableQuantity;

        public decimal ValueOfRevertableQuantity = -0.0001m;

        public bool PartiallySplitted;

        public bool GetIsIntegerQuantity(BLogic bl) => GetSafeQuantity(bl) == decimal.Truncate(GetSafeQuantity(bl));

        public void SetQuantityOfUnits(BLogic bl, decimal value)
        {
            if (GetIsCountedArticle(bl))
            {
                SetQuantity(bl, value);
            }
            else
            {
                quantity = Math.Sign(value);
                if (value == 0)
                {
                    notCountedQty = 0;
                }
            }
        }

        /// <summary>
        /// Replaces the article's measure unit (e.g. to sell a weighed article by pieces).
        /// </summary>
        public void SetMeasureUnit(DbMeasureUnit measureUnit)
        {
            if (Data == null || measureUnit == null)
            {
                return;
            }
            Data = (DbArticle)Data.GetACopy();
            Data.MeasureUnitID = measureUnit.ID;
        }

        public string ShortDescription => Data?.ShortDescription ?? "";

        #endregion

        #region VAT exemption / service

        decimal taxableAmount = decimal.MinValue;
        decimal? originalVatPercent;

        public decimal OriginalVatPercent
        {
            get { return originalVatPercent ?? decimal.Zero; }
            set { originalVatPercent = value; }
        }

        public bool VATRecalculated => recalcOriginalVATIndex != 0 || forcedVatID != 0;

        public int GetForcedVatID() => forcedVatID;

        public void ResetVat()
        {
            forcedVatID = 0;
            recalcOriginalVATIndex = 0;
        }

        /// <summary>
        /// Lines that make no turnover stand outside the VAT.
        /// </summary>
        public bool GetExcludedFromVAT(BLogic bl) => Data != null && (Data.Type == DbArticle.ArticleTypes.NoDrawerNoTurnover || Data.Type == DbArticle.ArticleTypes.DrawerNoTurnover);

        /// <summary>
        /// The amount still subject to VAT; unset (MinValue or -1) means the whole line.
        /// </summary>
        public decimal GetTaxableAmount(BLogic bl)
        {
            if (taxableAmount == decimal.MinValue || taxableAmount == -1)
            {
                taxableAmount = GetTotalDiscountedPrice(bl) + (ServiceAmount == decimal.MinValue ? 0 : ServiceAmount);
            }
            return taxableAmount;
        }

        public void SetTaxableAmount(decimal value)
        {
            taxableAmount = value;
        }

        /// <summary>
        /// Moves up to amount of the line out of its VAT into the exemption; returns what it took.
        /// </summary>
        public decimal ApplyVATExentation(BLogic bl, decimal amount)
        {
            decimal taxable = GetTaxableAmount(bl);
            decimal absorbed = Math.Sign(taxable) * Math.Min(Math.Abs(taxable), Math.Abs(amount));
            taxableAmount = taxable - absorbed;
            return absorbed;
        }

        public void RevokeVATExentation(BLogic bl)
        {
            taxableAmount = decimal.MinValue;
        }

        public bool IsFullyVATExempted(BLogic bl) => GetTaxableAmount(bl) == 0 && GetTotalDiscountedPrice(bl) != 0;

        public bool IsPartialExempted(BLogic bl)
        {
            decimal taxable = GetTaxableAmount(bl);
            decimal total = GetTotalDiscountedPrice(bl) + (ServiceAmount == decimal.MinValue ? 0 : ServiceAmount);
            return taxable != 0 && taxable != total;
        }

        /// <summary>
        /// Service charge of the line; MinValue while not calculated.
        /// </summary>
        public decimal ServiceAmount = decimal.MinValue;

        public bool ForcedServiceAmount;

        public decimal FixedServiceAmount => ServiceAmount == decimal.MinValue ? 0 : ServiceAmount;

        public bool ExcludedFromService => Data != null && Data.ExcludedFromService;

        /// <summary>
        /// The service rate of the line's price level; -1 when the level has none.
        /// </summary>
        public decimal GetServicePercent(BLogic bl)
        {
            if (ExcludedFromService || bl.DB.Shop == null || bl.DB.Shop.ServiceType == DbShop.ServiceTypes.NoService)
            {
                return decimal.Zero;
            }
            return GetPricelevel(bl)?.ServicePercent ?? -1;
        }

        #endregion
    }
}
