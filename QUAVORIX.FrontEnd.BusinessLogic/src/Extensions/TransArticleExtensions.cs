/*
 * List helpers over transaction articles: filtering the articles that need no printing, taking an
 * article's sub-items that are not additions, and joining one formatted string per article.
 */
using System.Linq;
using System.Collections.Generic;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.LocalDatabase;
using QUAVORIX.Core.Debug;
using QUAVORIX.FrontEnd.BusinessLogic.Extensions;

namespace QUAVORIX.FrontEnd.BusinessLogic.Extensions
{
	public static class TransArticleExtensions
	{
		public static List<TransArticle> GetNotPrintableArticles(this List<TransArticle> articles)
		{
			// An article is kept if it is excluded and its causal is not sent to a production
			// center, or if it is already marked Ready.
			return articles.Cast<TransArticle>().Where(article =>
				(article.Excluded && !article.ArticleCausal.Causal.SendToProductionCenter) ||
				(article.PreparationStatus == ArticlePreparationStatuses.Ready)
				).ToList();
		}

		public static List<TransArticle> GetArticleNotAdditionSubItems(this TransArticle article)
		{
			return article.GetTransactionItems<TransArticle>(true, null).Cast<TransArticle>().Where(subItem =>
			   !subItem.Data.IsAddition
			).ToList();
		}

		/// <summary>
		/// Appends one formatted line per article, e.g. for journal entries listing the articles.
		/// </summary>
		public static System.Text.StringBuilder FillStringBuilder(this IEnumerable<TransArticle> articles, System.Func<TransArticle, string> format)
		{
			var builder = new System.Text.StringBuilder();
			foreach (TransArticle article in articles)
			{
				// No separator is added, so format must supply any line break; empty input gives
				// an empty builder.
				builder.Append(format(article));
			}
			return builder;
		}
	}
}
