/*
 * Snapshots a TransMenu's articles as ArticleData values so two snapshots of a menu can be
 * compared for added or changed articles. The comparison relies on the struct's default
 * field-by-field equality through LINQ Except and Union. GetMenuArticles maps snapshot Ids back to
 * the live TransArticle objects.
 */
using System.Collections.Generic;
using System.Linq;
using QUAVORIX.Core.DataClasses;

namespace QUAVORIX.FrontEnd.BusinessLogic.Managers.SupplementsManager.Data
{
	internal struct MenuData
	{
		public int Id; // This is the ID of the Menu
		public int PricelevelId;
		private List<ArticleData> _articlesData;

		public List<ArticleData> Articles => _articlesData;

		// This is the ID of the TransactionMenu
		private long _transactionMenuId;
		public long TransMenuId => _transactionMenuId;


		public MenuData(TransMenu transMenu)
		{
			_articlesData = new List<ArticleData>();
			if (transMenu != null)
			{
				_transactionMenuId = transMenu.ID;
				Id = transMenu.Data.ID;
				PricelevelId = transMenu.Data.PricelevelID;

				// Supplements and deleted articles are left out, so they never show up as
				// differences.
				foreach (TransArticle ta in transMenu.GetItems(TransItem.ItemTypes.TransArticle, true).OfType<TransArticle>()
					.Where(ta => !ta.IsSupplement && !ta.Deleted))
				{
					_articlesData.Add(new ArticleData(ta));
				}
			}
			else
			{
				_transactionMenuId = 0;
				Id = 0;
				PricelevelId = 0;
			}
		}

		public static List<TransArticle> GetMenuArticles(TransMenu transMenu, List<ArticleData> articlesData)
		{
			List<TransArticle> articles = new List<TransArticle>();
			if (transMenu != null && articlesData != null)
			{
				// The inner join on TransArticle ID keeps the menu's item order and drops snapshot
				// entries no longer in the menu.
				foreach (TransArticle o in transMenu.GetItems(TransItem.ItemTypes.TransArticle, true).OfType<TransArticle>().ToList()
					 .Join(articlesData.Select(a => a.Id), o => o.ID, id => id, (o, id) => o).ToList())
				{
					articles.Add(o);
				}
			}
			return articles;
		}

		public bool FindChangedArticles(MenuData menuData, out List<ArticleData> candidates)
		{
			// A different transaction menu or menu makes every article of this snapshot a
			// candidate.
			if (_transactionMenuId != menuData._transactionMenuId || Id != menuData.Id)
			{
				candidates = new List<ArticleData>(_articlesData);
			}
			else
			{
				// Otherwise the candidates are articles found in only one of the two snapshots.
				// For example, an article whose price level changed appears in both its old and
				// new form.
				candidates = GetNewArticlesData(menuData).Union(menuData._articlesData.Except(_articlesData)).ToList();
			}
			return candidates.Any();
		}

		public List<ArticleData> GetNewArticlesData(TransMenu knownMenu)
		{
			return GetNewArticlesData(new MenuData(knownMenu));
		}

		public List<ArticleData> GetNewArticlesData(MenuData knownMenuData)
		{
			return _articlesData.Except(knownMenuData._articlesData).ToList();
		}

		public override string ToString()
		{
			return $"ID: {_transactionMenuId} Menu: {Id} Articles: {_articlesData.Count}";
		}


	}
}
