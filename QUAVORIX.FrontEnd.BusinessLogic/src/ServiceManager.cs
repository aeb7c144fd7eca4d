/*
 * Works out service charges and the cover charge for a transaction from its tree of items. For
 * reports, articles that are neither deleted nor excluded are grouped by service and VAT percent,
 * and those groups are then merged by service percent alone. RefreshServiceSupplements rebuilds
 * the supplement items that carry service as separate lines, links each qualifying article to the
 * supplement with its percent, and sums their recalculated amounts. The cover-charge methods find,
 * create or remove the first article flagged IsCoverArticle and price it at one unit per guest
 * plus the discounts and promotions under it, feeding the result into the caller's subtotal.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Core.Debug;

namespace QUAVORIX.FrontEnd.BusinessLogic
{

    public class ServiceManager
    {
        /// <summary>
        /// Walks the item tree depth first and adds each qualifying article's discounted price to
        /// the ServiceDetail in details with the same service and VAT percent, creating that entry
        /// the first time the pair is seen; details is shared across the whole recursion and ends
        /// with one entry per distinct percent pair.
        /// </summary>
        private static void CalculateServiceDetails(BLogic bl, TransItem item, ArrayList details)
        {
            for (int i=0;i<item.SubItemsCount;i++)
            {
                TransItem subitem=item[i];
                if(subitem.ItemType==TransItem.ItemTypes.TransArticle)
                {
                    TransArticle ta=subitem as TransArticle;
                    // A deleted or excluded article is skipped together with all of its sub-items,
                    // because the recursion at the end of the loop body is never reached for it.
                    if(ta.Deleted || ta.ExcludedFromService || ta.Excluded) continue;
                    decimal servicePercent=ta.GetServicePercent(bl);
                    // A service percent of -1 adds nothing for the article itself; only its
                    // sub-items are visited, and the continue keeps them from being visited a
                    // second time by the recursion below.
                    if(servicePercent==-1)
                    {
                        ServiceManager.CalculateServiceDetails(bl,item[i],details);
                        continue;
                    }
                    decimal vatPercent=ta.GetVatPercent(bl);
                    // An unknown VAT percent (-1) is grouped as 0 percent.
                    if(vatPercent==-1) vatPercent=0;
                    ServiceDetail matchingDetail=null;
                    // Linear search for an existing group: an article at 10 percent service and 22
                    // percent VAT joins an earlier 10/22 entry, while a 10/10 article starts a new
                    // entry.
                    foreach(ServiceDetail detail in details)
                    {
                        if(detail.ServicePercent==servicePercent && detail.VatPercent==vatPercent)
                        {
                            matchingDetail=detail;
                            break;
                        }
                    }
                    if(matchingDetail==null)
                    {
                        matchingDetail=new ServiceDetail(bl,servicePercent,vatPercent);
                        details.Add(matchingDetail);
                    }
                    matchingDetail.GrossAmount+=ta.GetTotalDiscountedPrice(bl);
                }
                // Sub-items are visited for every item type, so articles nested under non-article
                // items are still reached.
                ServiceManager.CalculateServiceDetails(bl,item[i],details);
            }
        }

        /// <summary>
        /// Returns one ServiceReportDetail per distinct service percent, each accumulating the
        /// amounts of every VAT group sharing that percent; groups 10/22 and 10/10 both feed the
        /// single 10 percent entry. A transaction with no qualifying articles gives an empty array.
        /// </summary>
        public static ServiceReportDetail[] CalculateServiceReportDetails(BLogic BL, Transaction transaction)
        {
            ArrayList details=new ArrayList();
            CalculateServiceDetails(BL,transaction,details);
            ArrayList reportDetails=new ArrayList();
            foreach(ServiceDetail detail in details)
            {
                ServiceReportDetail reportDetail=null;
                foreach(ServiceReportDetail existingReportDetail in reportDetails)
                {
                    if(existingReportDetail.ServicePercent==detail.ServicePercent)
                    {
                        reportDetail=existingReportDetail;
                        break;
                    }
                }
                if(reportDetail==null)
                {
                    reportDetail=new ServiceReportDetail(BL);
                    reportDetail.ServicePercent=detail.ServicePercent;
                    reportDetails.Add(reportDetail);
                }
                reportDetail.AddAmounts(detail.AmountIncludingService,detail.ServiceAmount);
            }

            // ArrayList.Sort uses the default comparer, so the order comes from
            // ServiceReportDetail's own comparison and the type has to implement IComparable.
            reportDetails.Sort();
            return (ServiceReportDetail[])reportDetails.ToArray(typeof(ServiceReportDetail));
        }

        /// <summary>
        /// Returns 0 without touching the transaction unless the shop exists and uses one of the
        /// two supplement service types; otherwise it rebuilds the supplements and returns the sum
        /// of their service amounts.
        /// </summary>
        public static decimal RefreshServiceSupplements(BLogic bl, Transaction transaction)
        {
            if (bl.DB?.Shop == null || (bl.DB.Shop.ServiceType != DbShop.ServiceTypes.SupplementArticle && bl.DB.Shop.ServiceType != DbShop.ServiceTypes.SupplementArticleFlatPercentX))
                return 0;

            // Every existing supplement starts as a removal candidate and loses its article links,
            // which sets those articles' ServiceAmount to -1; a supplement leaves this list once
            // an article with its percent is linked to it again.
            ArrayList removeServices=new ArrayList();
            foreach(TransServiceSupplement serviceSupplement in transaction.GetItems(TransItem.ItemTypes.TransServiceSupplement, true))
            {
                removeServices.Add(serviceSupplement);
                serviceSupplement.ClearArticleList();
            }
            foreach(TransArticle article in transaction.GetItems(TransItem.ItemTypes.TransArticle, true))
            {
                // Articles with a zero, negative or unknown (-1) service percent get no
                // supplement.
                if(article.GetServicePercent(bl)<=0) continue;
                if(article.Deleted || article.ExcludedFromService || article.Excluded) continue;
                bool present=false;
                // Example: with supplements at 10 and 15 percent and articles at 10 and 12
                // percent, the 10 percent supplement is reused, a 12 percent one is created below
                // and the 15 percent one is deleted afterwards.
                foreach(TransServiceSupplement serviceSupplement in transaction.GetItems(TransItem.ItemTypes.TransServiceSupplement, false))
                {
                    if(serviceSupplement.ServicePercent==article.GetServicePercent(bl))
                    {
                        serviceSupplement.AddArticleID(article.ID);
                        removeServices.Remove(serviceSupplement);
                        present=true;
                        break;
                    }
                }
                // The new supplement gets a fresh item ID from the counters, takes the shop's
                // service type and is placed at the bottom as an automatic line.
                if(!present)
                {
                    TransServiceSupplement serviceSupplement=new TransServiceSupplement(
                        bl.DB.Counters.GetNextTransItemID(),
                        bl.DB.Till.ID,
                        bl.CurrentOperator,
                        bl.DB.Till.ID,
                        transaction,
                        article.GetServicePercent(bl),
                        bl.DB.Shop.ServiceType
                    );
                    serviceSupplement.AddArticleID(article.ID);
                    serviceSupplement.Positioning=TransItem.ItemPositioning.Bottom;
                    serviceSupplement.Entered=TransItem.EnterMode.Automatic;
                    transaction.AddItem(bl,serviceSupplement);
                }
            }
            // Only supplements that no qualifying article matched are deleted here.
            foreach(TransServiceSupplement serviceSupplement in removeServices)
            {
                transaction.DeleteItem(bl, serviceSupplement, false);
            }

            // Amounts are recalculated only after all links are rebuilt, since each supplement
            // spreads its amount over exactly the articles linked to it.
            decimal totalService=0;
            foreach(TransServiceSupplement serviceSupplement in transaction.GetItems (TransItem.ItemTypes.TransServiceSupplement, false))
            {
                serviceSupplement.RecalculateAmount(bl);
                totalService+=serviceSupplement.ServiceAmount;
            }

            return totalService;
        }

        public static bool IsCoverArticlePresent(Transaction transaction)
        {
            return GetCoverArticle(transaction) != null;
        }

        /// <summary>
        /// Returns the first cover-flagged article found, or null; IsCoverArticlePresent is built
        /// on this.
        /// </summary>
        public static TransArticle GetCoverArticle(Transaction transaction)
        {
            foreach (TransArticle article in transaction.GetTransactionItems<TransArticle>(true))
            {
                if (article.IsCoverArticle)
                {
                    return article;
                }
            }

            return null;
        }

        /// <summary>
        /// Deletes and returns the first cover-flagged article, or returns null when there is none
        /// or when the BeforeRemoveCoverArticle hook returns true to take over. With a null bl the
        /// hook is skipped.
        /// </summary>
        public static TransArticle RemoveCoverArticle(BLogic bl, Transaction transaction)
        {
            if (bl != null)
            {
                try
                {
                    // A NullReferenceException raised by this call is swallowed and removal goes
                    // on as if the hook had declined.
                    if (bl.PM.BeforeRemoveCoverArticle(transaction))
                    {
                        return null;
                    }
                }
                catch (NullReferenceException)
                {
                }
            }

            TransArticle transArticle = null;
            foreach (TransArticle article in transaction.GetItems(TransItem.ItemTypes.TransArticle, true))
            {
                if (article.IsCoverArticle)
                {
                    transArticle = article;
                    break;
                }
            }

            if (transArticle != null)
            {
                transaction.DeleteItem(bl, transArticle, true);
            }

            return transArticle;
        }

        /// <summary>
        /// Reuses an existing cover article; otherwise builds one from the shop's CoverArticleID
        /// and adds it only if it was created, is not an addition article and is a counted article,
        /// each failure being logged and giving null without adding anything.
        /// </summary>
        private static TransArticle GetOrCreateCoverArticle(BLogic bl, Transaction transaction)
        {
            TransArticle transArticle = null;
            foreach (TransArticle article in transaction.GetItems(TransItem.ItemTypes.TransArticle, true))
            {
                if (article.IsCoverArticle)
                {
                    transArticle = article;
                    break;
                }
            }

            if (transArticle != null)
            {
                return transArticle;
            }

            transArticle = transaction.CreateTransArticle(bl, transaction, bl.DB.Shop.CoverArticleID);
            if (transArticle == null)
            {
                Trace.Log("Unable to create cover article with ID: {0}", bl.DB.Shop.CoverArticleID);
                return null;
            }

            if (transArticle.Data.IsAddition)
            {
                Trace.Log("Cover article is an addition article, cannot add cover");
                return null;
            }

            if (!transArticle.GetIsCountedArticle(bl))
            {
                Trace.Log("Cover article is not a counted article, cannot add cover");
                return null;
            }

            // The new cover gets the default counted measure unit, the cover flag and bottom,
            // automatic placement, and any subsidy flag and value are applied before AddItem.
            transArticle.SetMeasureUnit(bl.DB.DefaultCountedMeasureUnit);
            transArticle.IsCoverArticle = true;
            transArticle.Positioning = TransItem.ItemPositioning.Bottom;
            transArticle.Entered = TransItem.EnterMode.Automatic;
            if (transaction.Subsidy != null)
            {
                transaction.Subsidy.SetArticleSubsidizedFlagAndValue(bl, transArticle);
            }
            transaction.AddItem(bl, transArticle);
            return transArticle;
        }

        /// <summary>
        /// Keeps the cover article in step with the guest count and adds its charge to subTotal
        /// only when the cover article does not allow discounts. When the BeforeRefreshCoverCharge
        /// hook returns true nothing else happens, and only the hook may have changed subTotal.
        /// </summary>
        public static void RefreshCoverCharge(BLogic bl, Transaction transaction, ref decimal subTotal)
        {
            if (!ShouldRefreshCoverCharge(bl, transaction))
            {
                return;
            }

            if (bl.PM.BeforeRefreshCoverCharge(transaction, ref subTotal))
            {
                return;
            }
            List<TransArticle> articles = transaction.GetTransactionItems<TransArticle>(true);
            // The cover is removed when there are no guests, no articles, or the cover is the only
            // article; GuestsNum 0 with two other articles still removes it.
            if (transaction.GuestsNum <= 0
                || !articles.Any()
                || (articles.Count == 1 && articles.FirstOrDefault().IsCoverArticle))
            {
                RemoveCoverArticle(bl, transaction);
                return;
            }

            TransArticle coverArticle = GetOrCreateCoverArticle(bl, transaction);
            // GetOrCreateCoverArticle can return null, in which case the charge is zero and
            // subTotal is left unchanged.
            decimal coverChargeValue = InternalCalculateCoverCharge(bl, transaction, coverArticle);

            if (coverArticle != null && !coverArticle.Data.DiscountsAllowed)
            {
                subTotal += coverChargeValue;
            }
        }

        /// <summary>
        /// False for a null transaction, a missing shop or a CoverArticleID of 0, and when the
        /// transaction inhibits cover charges.
        /// </summary>
        public static bool ShouldRefreshCoverCharge(BLogic bl, Transaction transaction)
        {
            if (transaction == null)
            {
                return false;
            }

            if ((bl.DB.Shop?.CoverArticleID ?? 0) == 0)
            {
                return false;
            }

            if (transaction.InhibitCoverCharge)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Computes the charge on the result of GetACopy instead of on the cover article held by
        /// the transaction; with no cover article the result is zero.
        /// </summary>
        public static decimal CalculateCoverCharge(BLogic bl, Transaction transaction)
        {
            TransArticle cover = GetCoverArticle(transaction);
            cover = cover?.GetACopy(bl, true) as TransArticle;

            return InternalCalculateCoverCharge(bl, transaction, cover);
        }

        /// <summary>
        /// Returns zero for a missing, offered, discarded or deleted cover and for storno
        /// transactions; otherwise the cover's total price plus the totals of the discounts and
        /// promotions among its items.
        /// </summary>
        private static decimal InternalCalculateCoverCharge(BLogic bl, Transaction transaction, TransArticle cover)
        {
            if (cover == null
                || cover.Offered
                || cover.Discarded
                || cover.Deleted
                || transaction.IsStornoTransaction)
            {
                return decimal.Zero;
            }

            // The quantity is set before discounts and promotions are summed, so those totals
            // reflect the current guest count.
            cover.SetQuantity(bl, transaction.GuestsNum);

            decimal totalAmount = 0;
            //Note: this code tries to recalculate also discounts and promotion linked to the cover
            foreach (TransItem item in cover.GetTransactionItems<TransItem>(true))
            {
                // Discounts are recalculated against the new quantity before their total is taken,
                // while promotion amounts are used as stored.
                TransDiscount discount = item as TransDiscount;
                if (discount != null)
                {
                    discount.CalculateDiscount(bl, true);
                    totalAmount += discount.TotalDiscount;
                }
                else
                {
                    TransPromotion promotion = item as TransPromotion;
                    if (promotion != null)
                    {
                        totalAmount += promotion.Amount;
                    }
                }
            }

            // With 4 guests at 2.50 each, GetTotalPrice adds 10.00.
            totalAmount += cover.GetTotalPrice(bl);

            return totalAmount;
        }
    }
}
