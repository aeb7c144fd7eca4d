/*
 * Computes per-VAT-rate gross totals for a transaction, with handling for VAT-exempted payments.
 * ComputeAmounts filters and orders the articles. When exemption is allowed and some payment is
 * flagged exempted, it may first spread that payment over the articles. It then builds details
 * that start with an exemption entry; otherwise it groups articles by VAT ID. AddOrGet keeps one
 * VatDetail per VAT ID. CreateVatDetail looks up the VAT by bookkeeping date and, for storno
 * transactions, substitutes the item's own percent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Utilities;
using RoundingMethod = QUAVORIX.Utilities.Util.RoundingMethod;
using VatSuspensionPriority = QUAVORIX.Core.DataClasses.VatSuspensionPriority;

namespace QUAVORIX.FrontEnd.BusinessLogic.VATs
{
	class DefaultVATSystem : IVATSystem
	{
		internal DefaultVATSystem() { }
		public virtual List<VatDetail> ComputeAmounts(BLogic bl,  Transaction transaction) 
		{
			// A zero ID turns off all exemption handling below.
			int vatExemptedId = bl.MC.IsVATExemptionAllowed() ? bl.DB.Shop.VATExemptionID : 0;
			VatSuspensionPriority vatExemptionPriority = bl.DB.Shop.VATExemptionPriority;

			List<TransArticle> articlesList = transaction.GetTransactionItems<TransArticle>(true);
			// No articles at all yields an empty list.
			if (articlesList.Count <= 0)
				return new List<VatDetail>();
            // The sort order decides which articles absorb the exempted payment first when the
            // priority isn't Proportional.
            TransArticle[] articles = articlesList
                .Where(x => !x.IsOfferedOrVoided && x.GetExcludedFromVAT(bl) == false && x.GetSafeQuantity(bl) != 0)
                .Sort(bl, vatExemptionPriority)
                .ToArray();

			decimal exemptedPaymentAmount = ComputeExemptedPaymentAmount(bl, transaction);
			bool isExempted = vatExemptedId > 0 && exemptedPaymentAmount != 0;
			// Taxable amounts are redistributed only when the filtered articles' taxable sum
			// equals the transaction total; otherwise the existing taxable amounts are used as
			// they stand.
			if (isExempted && articles.Sum(x => x.GetTaxableAmount(bl)) == transaction.Total)
			{
				ApplyArticleExemption(bl,
					articles,
					exemptedPaymentAmount,
					vatExemptionPriority,
					bl.DB.SystemParameters.RoundFactor,
					(int) bl.DB.SystemParameters.PayRoundingMethod);
			}

			// The exemption detail is still built when no redistribution took place.
			if (isExempted)
			{
				VatDetail exemptedVAT = CreateVatDetail(bl, vatExemptedId, transaction);
				return ComputeVATDetailsWithExemptions(bl, articles, exemptedVAT);
			}
			return ComputeVATDetails(bl, articles);
		}

		private void ApplyArticleExemption(
			BLogic bl,
			IEnumerable<TransArticle> articles,
			decimal exemptedPaymentAmount,
			VatSuspensionPriority vatExemptionPriority,
			decimal roundFactor, int roundingMethod)
        {
			articles.ToList().ForEach(a => a.SetTaxableAmount(decimal.MinValue));
			decimal payAmt = exemptedPaymentAmount;
			if (vatExemptionPriority == VatSuspensionPriority.Proportional)
			{
				// The proportional share base is each article's discounted price plus its service
				// amount.
				decimal artTotal = articles.Sum(a => a.GetTotalDiscountedPrice(bl) + getServiceAmount(a));
				decimal barrierExempted = 0;
				int count = 0;
				foreach (TransArticle article in articles)
				{
					// Example with a round factor of 0.01: payAmt 10 and artTotal 30 give the
					// first article of price 10 a share of 3.33.
					decimal toExempt = Util.Round(
						payAmt / artTotal *
						(article.GetTotalDiscountedPrice(bl) + getServiceAmount(article)),
						roundFactor,(RoundingMethod)roundingMethod);

					// The last article takes whatever remains, so the shares add up to payAmt; in
					// the example above it gets 10 − 3.33 = 6.67.
					if (count == articles.Count() - 1)
						toExempt = payAmt - barrierExempted;

					// What ApplyVATExentation reports is added, not toExempt, so the remainder
					// reflects amounts that were actually applied.
					barrierExempted += article.ApplyVATExentation(bl, toExempt);
					count++;
				}
			}
			else
			{
				foreach (TransArticle article in articles)
				{
					if (article.GetTotalDiscountedPrice(bl) <= 0)
						continue;

					article.GetTaxableAmount(bl);
					//if vat is forced,but is the same as vat exemption set it back to unforced
					if (article.GetForcedVatID() == bl.DB.Shop.VATExemptionID)
						article.ForceVatID(0);
					// In sorted order, each article with a positive price takes as much of the
					// remaining payment as ApplyVATExentation reports.
					payAmt -= article.ApplyVATExentation(bl, payAmt);
				}
			}

			// A menu whose every article is now fully exempted is forced to the exemption VAT ID.
			foreach (TransMenu menu in articles
				.Where(x => x.OwnerMenu != null)
				.GroupBy(x => x.OwnerMenu.ID)
				.Select(x => new { Menu = x.First().OwnerMenu, FullExempted = x.FirstOrDefault(a => !IsFullExempted(bl, a)) == null })
				.Where(x => x.FullExempted)
				.Select(x => x.Menu))
			{
				menu.ForcedVATID = bl.DB.Shop.VATExemptionID;
			}
		}

		private decimal getServiceAmount(TransArticle art)
		{
			// A ServiceAmount of decimal.MinValue counts as zero in the proportional shares.
			if (art.ServiceAmount == decimal.MinValue)
				return 0.0m;
			return art.ServiceAmount;
		}

		/// <summary>
		/// The exemption detail is first in the list, so AddOrGet returns it for articles whose VAT
		/// ID equals the exemption ID. Example for a partial split: price 12, fixed service 0 and
		/// taxable 8 put 8 on the article's rate and 4 on the exemption.
		/// </summary>
		private List<VatDetail> ComputeVATDetailsWithExemptions(BLogic bl, TransArticle[] articles, VatDetail exemptedVAT)
		{
			List<VatDetail> details = new List<VatDetail> { exemptedVAT };
			foreach (TransArticle article in articles)
			{
				// VAT values are overridden before any of them are read for this article.
				bl.PM.OverrideVatValues(article);

				// Articles that aren't printed are left out unless they belong to a menu.
				if (article.GetDoNotPrint(bl) && !article.BelongsToMenu)
					continue;

				bool isExempted = IsFullExempted(bl, article);
				if (isExempted)
				{
					exemptedVAT.GrossAmount += article.GetTotalDiscountedPrice(bl) + article.FixedServiceAmount;
					continue;
				}

				VatDetail detail = AddOrGet(bl, details, article);
				if (detail != null)
				{
					// When the article's VAT is the exemption VAT itself, detail is exemptedVAT
					// and only the taxable amount is added.
					if (article.GetTaxableAmount(bl) > 0 && exemptedVAT.Data.ID != detail.Data.ID && IsPartialExempted(
						bl,article))
					{
						detail.GrossAmount += article.GetTaxableAmount(bl);
						exemptedVAT.GrossAmount +=
							article.GetTotalDiscountedPrice(bl) + article.FixedServiceAmount -
							article.GetTaxableAmount(bl);
					}
					else detail.GrossAmount += article.GetTaxableAmount(bl);
				}
			}
			return details;
		}

		private List<VatDetail> ComputeVATDetails(BLogic bl, TransArticle[] articles)
		{
			List<VatDetail> details = new List<VatDetail>();
			foreach (TransArticle article in articles)
			{
				bl.PM.OverrideVatValues(article);

				if (article.GetDoNotPrint(bl) && !article.BelongsToMenu)
					continue;

				VatDetail detail = AddOrGet(bl, details, article);
				if (detail != null) detail.GrossAmount += article.GetTaxableAmount(bl);
			}
			return details;
		}

		/// <summary>
		/// Matches on VAT ID only, so the first article for an ID fixes that detail's data,
		/// including a storno percent override.
		/// </summary>
		private VatDetail AddOrGet(BLogic bl, List<VatDetail> details, TransArticle article)
		{
			VatDetail articleVAT = CreateVatDetail(bl, article.GetVatID(bl), article);
			if (articleVAT == null)
				return null;

			VatDetail detail = details.FirstOrDefault(x => x.Data.ID == articleVAT.Data.ID);
			if (detail == null)
			{
				details.Add(articleVAT);
				return articleVAT;
			}
			return detail;
		}

		internal decimal ComputeExemptedPaymentAmount(BLogic bl, Transaction transaction)
		{
			return transaction
				.GetPayments(bl)
				.Where(x => x.IsVATExempted)
				.Sum(x => x.Amount);
		}

		internal decimal ComputeNotExemptedPaymentAmount(BLogic bl, Transaction transaction)
		{
			return transaction
				.GetPayments(bl)
				.Where(x => !x.IsVATExempted)
				.Sum(x => x.Amount);
		}

		/// <summary>
		/// Applies the same test that ComputeAmounts uses to choose the exemption path.
		/// </summary>
		internal virtual bool IsExempted(BLogic bl, Transaction transaction)
		{
			int vatExemptedId = bl.MC.IsVATExemptionAllowed() ? bl.DB.Shop.VATExemptionID : 0;
			return vatExemptedId > 0 && ComputeExemptedPaymentAmount(bl, transaction) != 0;
		}

		internal bool IsPartialExempted(BLogic bl, TransArticle article)
		{
			if (article == null) throw new ArgumentNullException("article");
			return article.IsPartialExempted(bl);
		}

		internal bool IsPartialExempted(BLogic bl, 
			IEnumerable<TransArticle> articles)
		{
			// True when every article is partially exempted, and also for an empty sequence.
			return articles.FirstOrDefault(x => !IsPartialExempted(bl, x)) == null;
		}

		internal bool IsFullExempted(BLogic bl, TransArticle article)
		{
			return article.IsFullyVATExempted(bl);
		}

		internal bool IsFullExempted(BLogic bl, 
			IEnumerable<TransArticle> articles)
		{
			// True when every article is fully exempted, and also for an empty sequence.
			return articles.FirstOrDefault(x => !IsFullExempted(bl, x)) == null;
		}

		protected VatDetail CreateVatDetail(BLogic bl, int vatID, TransItem item)
        {
            // The VAT is looked up at the owner transaction's bookkeeping date, or at bl's date
            // when the item has no owner.
            VatDetail vatDetailForCreate = new VatDetail(bl.DB.GetVatByID(vatID, item.OwnerTransaction?.BookkeepingDate ?? bl.BookkeepingDate, item.OwnerTransaction), bl.CentFactor);
            vatDetailForCreate.Owner = item.OwnerTransaction;
            // In a storno transaction whose article percent differs from the current VAT, a copy
            // keeps the ID and code but takes the article's percent; a percent of 10 gives the
            // description "10%". Fields not copied keep their defaults.
            if (item is TransArticle article && item.OwnerTransaction != null && item.OwnerTransaction.IsStornoTransaction
                && article.GetVatPercent(bl) != vatDetailForCreate.Data.Percent)
            {
                DbVat vatForAssign = new DbVat()
                {
                    ID = vatDetailForCreate.Data.ID,
                    Code = vatDetailForCreate.Data.Code,
                    VisibilityCriteriaId = vatDetailForCreate.Data.VisibilityCriteriaId,
                    Notes = vatDetailForCreate.Data.Notes,
                    Percent = article.GetVatPercent(bl),
                    Description = article.GetVatPercent(bl) + "%"
                };
                vatDetailForCreate.Data = vatForAssign;
            }

            // The same substitution for menus, using the menu's own percent.
            if (item is TransMenu menu && item.OwnerTransaction != null && item.OwnerTransaction.IsStornoTransaction
                               && menu.GetVatPercent(bl) != vatDetailForCreate.Data.Percent)
            {
                DbVat vatForAssign = new DbVat()
                {
                    ID = vatDetailForCreate.Data.ID,
                    Code = vatDetailForCreate.Data.Code,
                    VisibilityCriteriaId = vatDetailForCreate.Data.VisibilityCriteriaId,
                    Notes = vatDetailForCreate.Data.Notes,
                    Percent = menu.GetVatPercent(bl),
                    Description = menu.GetVatPercent(bl) + "%"
                };
                vatDetailForCreate.Data = vatForAssign;
            }

            return vatDetailForCreate;
        }

		/// <summary>
		/// Unlike ComputeAmounts, this sum doesn't drop articles excluded from VAT or articles with
		/// zero quantity.
		/// </summary>
		public virtual decimal ComputeArticlesTaxableAmount(BLogic bl, Transaction transaction)
		{
			if (transaction == null) return 0;
			return transaction
			.GetTransactionItems<TransArticle>(true)
			.Where(x => !x.IsOfferedOrVoided)
			.Sum(x => x.GetTaxableAmount(bl));
		}

		public virtual decimal ComputeArticlesTaxableAmount(BLogic bl, TransMenu transMenu)
		{
			if (transMenu == null) return 0;
			return transMenu
			.GetTransactionItems<TransArticle>(true)
			.Where(x => !x.IsOfferedOrVoided)
			.Sum(x => x.GetTaxableAmount(bl));
		}
	}

	static class VATExtensions
	{
		/// <summary>
		/// LeastAmount sorts by ascending percent, then price; HighestAmount sorts both descending;
		/// any other priority, Proportional included, keeps the input order.
		/// </summary>
		internal static IEnumerable<TransArticle> Sort(this IEnumerable<TransArticle> articles, BLogic bl, VatSuspensionPriority priority)
		{
			if (priority == VatSuspensionPriority.LeastAmount)
				return articles
					.OrderBy(x => x.GetVatPercent(bl))
					.ThenBy(x => x.GetTotalDiscountedPrice(bl));

			if (priority == VatSuspensionPriority.HighestAmount)
				return articles
					.OrderByDescending(x => x.GetVatPercent(bl))
					.ThenByDescending(x => x.GetTotalDiscountedPrice(bl));

			return articles;
		}
	}
}
