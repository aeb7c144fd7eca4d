/*
 * Splits a transaction's article amounts into per-VAT-rate VatDetail totals, for a setup where
 * VAT-exempted payments or vouchers can cover part of the bill at an exemption VAT rate.
 * ComputeAmounts is the entry point: it filters and sorts the payable articles and sums the exempt
 * payment amount. When the exemption rate is set and that amount is non-zero, it spreads the
 * amount onto articles through ApplyArticleExemption and then builds details through one of two
 * exemption-aware paths. Otherwise it groups taxable amounts by each article's VAT id. The detail
 * builders read per-article exemption state that ApplyVATExentation and RevokeVATExentation set on
 * TransArticle, so the exemption must be applied before they run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Utilities;

namespace QUAVORIX.FrontEnd.BusinessLogic.VATs
{
    internal class ItalyVATSystem : IVATSystem
    {
        internal ItalyVATSystem()
        {
        }

        /// <summary>
        /// Configured mode needs both shop VAT ids to be non-zero and at least one customer-card
        /// payment type flagged as VAT-exempted.
        /// </summary>
        private bool IsConfiguredVatManagement(BLogic bl, Transaction transaction)
        {
            if (bl.DB.Shop.VATExemptionID != 0 && bl.DB.Shop.VoucherInvoiceVatId != 0)
            {
                return bl.DB.GetPayments(DbPayment.PaymentType.CustomerCard).Any(p => p.IsVATExempted);
            }
            return false;
        }

        public virtual List<VatDetail> ComputeAmounts(BLogic bl, Transaction transaction)
        {
            int vatExemptionID = bl.DB.Shop.VATExemptionID;
            VatSuspensionPriority vatExemptionPriority = bl.DB.Shop.VATExemptionPriority;

            bool useConfiguredMode = this.IsConfiguredVatManagement(bl, transaction);

            List<TransArticle> allArticles = transaction.GetTransactionItems<TransArticle>(true);

            // A transaction with no articles at all returns an empty list before any payment is
            // read.
            if (allArticles.Count <= 0)
            {
                return new List<VatDetail>();
            }
            // Only articles that are not deleted or discarded, not excluded from VAT and have a
            // non-zero quantity take part, ordered by the shop's exemption priority. That order
            // decides which articles absorb the exempt amount first.
            IEnumerable<TransArticle> sortedPaidArticles = allArticles
                .Where(x => !x.Deleted && !x.Discarded && !x.GetExcludedFromVAT(bl) && x.GetSafeQuantity(bl) != decimal.Zero)
                .Sort(bl, bl.DB.Shop.VATExemptionPriority);
            decimal exemptedPaymentAmount = ComputeExemptedPaymentAmount(bl, transaction);
            // This gross article total includes service and is used only to check that the
            // articles, less any deposit, match the transaction total.
            decimal articlesAmount = transaction
                .GetTransactionItems<TransArticle>(true)
                .Where(x => !x.IsOfferedOrVoided)
                .Sum(x => x.GetTotalDiscountedPrice(bl) + this.getServiceAmount(x));

            decimal depositAmount = 0;
            var allPayments = transaction.GetPayments(bl).ToList();
            // && binds tighter than ||, so vouchers count only outside configured mode, while a
            // pre-collected prepayment customer card counts in either mode.
            if (!useConfiguredMode && allPayments.Any(p => p.IsVoucher || p.IsDigitalVoucher)
                || (allPayments.Any(p => p.IsCustomerCard)
                    && transaction.Customer != null
                    && transaction.Customer.CardType == DbCustomer.Types.Prepayment
                    && transaction.Customer.IsPreCollected))
            {
                // A missing customer gives a deposit of 0. When articles minus deposit equals the
                // transaction total, the exempt amount is recomputed by PPM instead of being
                // summed from payments.
                depositAmount = transaction.Customer?.GetPrepaymentCash(bl) ?? 0;
                if (articlesAmount - depositAmount == transaction.Total)
                {
                    exemptedPaymentAmount = bl.PPM.CalculatePreCollectedVatPaymentAmount(transaction);
                }
            }
            // Example: with exemption VAT id 7 and a 20.00 voucher, partialExemption is true; with
            // id 0 or no exempt payment, the plain per-rate path is used.
            bool partialExemption = vatExemptionID > 0 && exemptedPaymentAmount != decimal.Zero;

            // The exemption is spread onto articles only when the articles match the total. E.g.
            // articles 100.00, deposit 0 and total 100.00 apply it, but a total of 90.00 does not,
            // and the builders then read whatever exemption state the articles already carry.
            if (partialExemption && articlesAmount - depositAmount == transaction.Total)
            {
                this.ApplyArticleExemption(bl, sortedPaidArticles, exemptedPaymentAmount, vatExemptionPriority,
                    bl.DB.SystemParameters.RoundFactor,
                    (int)bl.DB.SystemParameters.PayRoundingMethod,
                    useConfiguredMode);
            }

            List<VatDetail> details = new List<VatDetail>();

            // Outside configured mode, the whole item tree is walked from the transaction rather
            // than the filtered sortedPaidArticles. In both branches the exemption detail is
            // created first, so it leads the returned list.
            if (partialExemption)
            {
                if (!useConfiguredMode)
                {
                    this.AccountForArticlesVatAmounts(bl, transaction, details);
                }
                else
                {
                    VatDetail exemptedVAT = this.CreateVatDetail(bl, vatExemptionID, transaction);
                    details = this.ComputeVATDetailsWithExemptions(bl, sortedPaidArticles, exemptedVAT);
                }
            }
            else
            {
                details = this.ComputeVATDetails(bl, sortedPaidArticles);
            }
            return details;
        }

        /// <summary>
        /// Revoking first makes the call repeatable, because any exemption from an earlier pass is
        /// cleared before the amount is redistributed.
        /// </summary>
        private void ApplyArticleExemption(BLogic bl, IEnumerable<TransArticle> articles,
            decimal exemptedPaymentAmount, VatSuspensionPriority vatExemptionPriority,
            decimal roundFactor, int roundingMethod, bool useConfiguredMode)
        {
            articles.ToList()
                .ForEach(a => a.RevokeVATExentation(bl));

            decimal paymentAmount = exemptedPaymentAmount;

            // PaymentDefinedVAT spreads the amount over eligible articles in proportion to their
            // gross; other priorities fill the articles one after another in sorted order.
            if (vatExemptionPriority == QUAVORIX.Core.DataClasses.VatSuspensionPriority.PaymentDefinedVAT)
            {
                // The denominator includes ineligible articles too, so the eligible shares alone
                // can fall short of the amount; the last eligible article takes the remainder.
                decimal totalPaymentAmount = articles
                            .Sum(a => a.GetTotalDiscountedPrice(bl) + this.getServiceAmount(a));

                decimal exemptedAmount = 0;
                Dictionary<int, decimal> exemptedVatAmounts = new Dictionary<int, decimal>();
                int articlesCnt = 0;
                int eligibleCnt = articles.Count(x => !this.IsArticleNotValidForExemption(bl, x, useConfiguredMode));
                foreach (TransArticle a in articles)
                {
                    if (!this.IsArticleNotValidForExemption(bl, a, useConfiguredMode))
                    {
                        // Example: 10.00 exempt over a 30.00 total with three eligible 10.00
                        // articles and rounding to 0.01 gives 3.33, then 3.33, then 10.00 - 6.66 =
                        // 3.34 for the last.
                        decimal amount = QUAVORIX.Utilities.Util.Round(paymentAmount / totalPaymentAmount * (a.GetTotalDiscountedPrice(bl) + this.getServiceAmount(a)), roundFactor, (QUAVORIX.Utilities.Util.RoundingMethod)roundingMethod);
                        // maybe rudimental fix for proportional distribution
                        if (articlesCnt == eligibleCnt - 1)
                        {
                            // The remainder is based on what ApplyVATExentation actually applied
                            // to the earlier articles, not on the amounts requested for them.
                            amount = paymentAmount - exemptedAmount;
                        }

                        exemptedAmount += a.ApplyVATExentation(bl, amount);
                        articlesCnt++;
                    }
                }
            }
            else
            {
                foreach (TransArticle a in articles)
                {
                    if (!this.IsArticleNotValidForExemption(bl, a, useConfiguredMode))
                    {
                        decimal amount = a.GetTaxableAmount(bl);
                        //issue 22040
                        if (a.GetForcedVatID() == bl.DB.Shop.VATExemptionID)
                        {
                            //otherwise GetVATTaxPart compute incorrect amount inside ApplyVATExentation
                            a.ForceVatID(0);
                        }
                        // ApplyVATExentation returns the part it applied, which is deducted here.
                        // Articles earlier in priority order are therefore exempted as far as they
                        // can be before later ones receive anything, and once nothing is left the
                        // rest get nothing.
                        paymentAmount -= a.ApplyVATExentation(bl, paymentAmount);
                    }
                }
            }
        }

        /// <summary>
        /// decimal.MinValue marks an unset service amount and counts as 0.
        /// </summary>
        private decimal getServiceAmount(TransArticle art)
        {
            if (art.ServiceAmount == decimal.MinValue)
            {
                return 0;
            }
            return art.ServiceAmount;
        }

        /// <summary>
        /// An article is left out of the exemption when its discounted price is 0 or less, it is
        /// offered, PPM treats it as a VAT collection article, or PPM does not allow exemption for
        /// it with the transaction's customer.
        /// </summary>
        private bool IsArticleNotValidForExemption(BLogic bl, TransArticle article, bool useConfiguredMode)
        {
            return article.GetTotalDiscountedPrice(bl) <= 0
                || article.Offered
                || bl.PPM.IsVatCollectionArticle(article)
                || !bl.PPM.IsVatExemption(article, article.OwnerTransaction.Customer);
        }

        /// <summary>
        /// This method is recursive: it is first called with the transaction and then with each
        /// child, so it reaches articles nested under other items. It appends to details in place
        /// and finds or creates the exemption detail on every call.
        /// </summary>
        private void AccountForArticlesVatAmounts(BLogic bl, TransItem item, List<VatDetail> details)
        {
            int vatExemptionID = bl.DB.Shop.VATExemptionID;
            VatDetail exemptedVAT = null;
            foreach (VatDetail d in details)
            {
                if (d.Data.ID == vatExemptionID)
                {
                    exemptedVAT = d;
                    break;
                }
            }
            if (exemptedVAT == null)
            {
                exemptedVAT = new VatDetail(bl.DB.GetVatByID(vatExemptionID, item.OwnerTransaction != null ? item.OwnerTransaction.BookkeepingDate : bl.BookkeepingDate), bl.CentFactor);
                exemptedVAT.Owner = item.OwnerTransaction;
                details.Add(exemptedVAT);
            }

            for (int i = 0; i < item.SubItemsCount; i++)
            {
                TransItem child = item[i];
                if (child.ItemType == TransItem.ItemTypes.TransArticle)
                {
                    TransArticle a = (TransArticle)child;
                    // continue also skips the recursive call below, so the children of a deleted
                    // or VAT-excluded article are never visited.
                    if (a.Deleted || a.GetExcludedFromVAT(bl))
                    {
                        continue;
                    }
                    bl.PM.OverrideVatValues(a);
                    // An article marked do-not-print adds nothing here, but its children are still
                    // visited.
                    if (!a.GetDoNotPrint(bl))
                    {
                        int vatId = a.GetVatID(bl);
                        {
                            // A fully exempt article is booked under the exemption id, so vat
                            // below resolves to exemptedVAT.
                            if (IsFullExempted(bl, a))
                                vatId = vatExemptionID;
                        }

                        VatDetail vat = null;
                        foreach (VatDetail d in details)
                        {
                            if (d.Data.ID == vatId)
                            {
                                vat = d;
                                break;
                            }
                        }
                        if (vat == null)
                        {
                            vat = new VatDetail(bl.DB.GetVatByID(vatId, a.OwnerTransaction != null ? a.OwnerTransaction.BookkeepingDate : bl.BookkeepingDate), bl.CentFactor);
                            vat.Owner = a.OwnerTransaction;
                            details.Add(vat);
                        }
                        // A fully exempt article puts its whole gross on the exemption rate. A
                        // partly exempt one puts its taxable part on its own rate and the rest of
                        // the gross on the exemption rate, e.g. 12.00 gross with 5.00 taxable adds
                        // 5.00 and 7.00. Any other article adds only its taxable amount.
                        if (this.IsFullExempted(bl, a))
                        {
                            vat.GrossAmount += (a.GetTotalDiscountedPrice(bl) + this.getServiceAmount(a));
                        }
                        else if (a.GetTaxableAmount(bl) > decimal.Zero && vatExemptionID != vatId && IsPartialExempted(bl, a))
                        {
                            vat.GrossAmount += a.GetTaxableAmount(bl);
                            exemptedVAT.GrossAmount += (a.GetTotalDiscountedPrice(bl) + this.getServiceAmount(a) - a.GetTaxableAmount(bl));
                        }
                        else
                        {
                            vat.GrossAmount += a.GetTaxableAmount(bl);
                        }

                    }
                }
                AccountForArticlesVatAmounts(bl, item[i], details);
            }
        }

        /// <summary>
        /// Configured-mode counterpart of AccountForArticlesVatAmounts over the flat sorted list.
        /// Articles inside a menu count even when not printed, and FixedServiceAmount is used here
        /// instead of getServiceAmount.
        /// </summary>
        private List<VatDetail> ComputeVATDetailsWithExemptions(BLogic bl, IEnumerable<TransArticle> articles, VatDetail exemptedVAT)
        {
            List<VatDetail> details = new List<VatDetail> { exemptedVAT };
            foreach (TransArticle a in articles)
            {
                bl.PM.OverrideVatValues(a);
                if (!a.GetDoNotPrint(bl) || a.BelongsToMenu)
                {
                    if (IsFullExempted(bl, a))
                    {
                        exemptedVAT.GrossAmount += (a.GetTotalDiscountedPrice(bl) + a.FixedServiceAmount);
                    }
                    else
                    {
                        VatDetail detail = this.AddOrGet(bl, details, a);
                        if (detail != null)
                        {
                            if (a.GetTaxableAmount(bl) > decimal.Zero && exemptedVAT.Data.ID != detail.Data.ID && IsPartialExempted(bl, a))
                            {
                                detail.GrossAmount += a.GetTaxableAmount(bl);
                                exemptedVAT.GrossAmount += (a.GetTotalDiscountedPrice(bl) + a.FixedServiceAmount - a.GetTaxableAmount(bl));
                            }
                            else
                            {
                                detail.GrossAmount += a.GetTaxableAmount(bl);
                            }
                        }
                    }
                }
            }
            return details;
        }

        /// <summary>
        /// Builds a detail for the article's VAT id and adds it only when the list has no detail
        /// with that id yet. Otherwise the existing detail is returned and the new one is dropped.
        /// </summary>
        private VatDetail AddOrGet(BLogic bl, List<VatDetail> details, TransArticle article)
        {
            VatDetail articleVAT = this.CreateVatDetail(bl, article.GetVatID(bl), article);
            if (articleVAT == null)
            {
                return null;
            }
            VatDetail found = details.FirstOrDefault(x => x.Data.ID == articleVAT.Data.ID);
            if (found == null)
            {
                details.Add(articleVAT);
                return articleVAT;
            }
            return found;
        }

        private List<VatDetail> ComputeVATDetails(BLogic bl, IEnumerable<TransArticle> articles)
        {
            // Creates one detail per distinct VAT id, dated from the first article in each group.
            // A non-printed article outside a menu still gets a detail, which then stays at zero
            // gross.
            List<VatDetail> details = (from x in articles
                    group x by x.GetVatID(bl) into g
                    select this.CreateVatDetail(bl, g.Key, g.First())).ToList();
            foreach (TransArticle a in articles)
            {
                bl.PM.OverrideVatValues(a);
                if (!a.GetDoNotPrint(bl) || a.BelongsToMenu)
                {
                    details.First(x => x.Data.ID == a.GetVatID(bl))
                        .GrossAmount += a.GetTaxableAmount(bl);
                }
            }

            return details;
        }

        /// <summary>
        /// Vouchers count as exempt here in either mode. ComputeNotExemptedPaymentAmount takes
        /// exactly the other payments, so the two sums add up to the payment total.
        /// </summary>
        internal decimal ComputeExemptedPaymentAmount(BLogic bl, Transaction transaction)
        {
            return transaction
                .GetPayments(bl)
                .Where(x => x.IsVATExempted || x.IsVoucher)
                .Sum(x => x.Amount);
        }

        internal decimal ComputeNotExemptedPaymentAmount(BLogic bl, Transaction transaction)
        {
            return transaction
                .GetPayments(bl)
                .Where(x => !x.IsVATExempted && !x.IsVoucher)
                .Sum(x => x.Amount);
        }

        /// <summary>
        /// This is the same test ComputeAmounts uses for partialExemption, but it is based on
        /// payments alone, without the PPM recalculation.
        /// </summary>
        internal virtual bool IsExempted(BLogic bl, Transaction transaction)
        {
            return bl.DB.Shop.VATExemptionID > 0 && this.ComputeExemptedPaymentAmount(bl, transaction) != decimal.Zero;
        }

        internal bool IsPartialExempted(BLogic bl, TransArticle article)
        {
            if (article == null)
            {
                throw new ArgumentNullException("article");
            }
            return article.IsPartialExempted(bl);
        }

        /// <summary>
        /// True when no article fails the check, so an empty sequence returns true; a null element
        /// throws ArgumentNullException.
        /// </summary>
        internal bool IsPartialExempted(BLogic bl, IEnumerable<TransArticle> articles)
        {
            return articles.FirstOrDefault(x => !this.IsPartialExempted(bl, x)) == null;
        }

        internal bool IsFullExempted(BLogic bl, TransArticle article)
        {
            return article.IsFullyVATExempted(bl);
        }

        /// <summary>
        /// Likewise, this returns true for an empty sequence.
        /// </summary>
        internal bool IsFullExempted(BLogic bl, IEnumerable<TransArticle> articles)
        {
            return articles.FirstOrDefault(x => !this.IsFullExempted(bl, x)) == null;
        }

        /// <summary>
        /// The VAT is looked up for the owner transaction's bookkeeping date, falling back to the
        /// date on bl when the item has no owner.
        /// </summary>
        private VatDetail CreateVatDetail(BLogic bl, int vatID, TransItem item)
        {
            return new VatDetail(bl.DB.GetVatByID(vatID, item.OwnerTransaction != null ? item.OwnerTransaction.BookkeepingDate : bl.BookkeepingDate), bl.CentFactor)
            {
                Owner = item.OwnerTransaction
            };
        }

        /// <summary>
        /// A null transaction gives 0, and offered or voided articles are left out. The TransMenu
        /// overload below sums the same way over the menu's articles.
        /// </summary>
        public virtual decimal ComputeArticlesTaxableAmount(BLogic bl, Transaction transaction)
        {
            if (transaction == null)
            {
                return 0;
            }
            return transaction.GetTransactionItems<TransArticle>(true)
                .Where(x => !x.IsOfferedOrVoided)
                .Sum(x => x.GetTaxableAmount(bl));
        }

        public virtual decimal ComputeArticlesTaxableAmount(BLogic bl, TransMenu transMenu)
        {
            if (transMenu == null)
            {
                return 0;
            }
            return transMenu.GetTransactionItems<TransArticle>(true)
                    .Where(x => !x.IsOfferedOrVoided)
                    .Sum(x => x.GetTaxableAmount(bl));
        }
    }
}
