/*
 * Memoizes per-shop assortment rows and price lookups for articles and menus, so repeated sale
 * checks avoid database queries. Each getter checks its dictionary first; on a miss it queries
 * through the business-logic object's DB and stores the result. Article prices are keyed by
 * article ID plus the current item price level, while menu prices are keyed by menu ID with their
 * level stored separately. The cache itself removes nothing; entries stay until a caller clears a
 * dictionary or calls Clear.
 */
using System;
using System.Collections.Generic;
using QUAVORIX.FrontEnd.BusinessLogic;
using QUAVORIX.Core.DataClasses;

namespace Plugin.Assortments.FrontEnd
{
	public class AssortmentsCache
	{
		public Dictionary<int, DbAssortment[]> ArticleAssortments { get; set; }

		/// <summary>
		/// Key is (article ID, item price level): for example, article 7 at level 3 and article 7
		/// at level 5 are two separate entries.
		/// </summary>
		public Dictionary<Tuple<int, int>, DbPrice[]> ArticlePrices { get; set; }
		/// <summary>
		/// The cache never reads this; the plugin compares it with the system date and empties
		/// ArticlePrices when the day changes.
		/// </summary>
		public DateTime LastArticlePricesUpdate { get; set; }
		public Dictionary<int, DbArticle> Articles { get; set; }

		public Dictionary<int, DbAssortment[]> MenuAssortments { get; set; }

		public Dictionary<int, DbMenuPrice[]> MenuPrices { get; set; }
		public Dictionary<int, DbMenu> Menus { get; set; }

		private readonly BLogic _bl;
		/// <summary>
		/// Holds the price level each MenuPrices entry was loaded at. Clear leaves it intact, but a
		/// leftover value is harmless because a missing MenuPrices entry already forces a reload
		/// that overwrites it.
		/// </summary>
		private readonly Dictionary<int, int> _menuPriceLevels = new Dictionary<int, int>();

		public AssortmentsCache(BLogic bl)
		{
			_bl = bl;
			ArticleAssortments = new Dictionary<int, DbAssortment[]>();
			ArticlePrices = new Dictionary<Tuple<int, int>, DbPrice[]>();
			Articles = new Dictionary<int, DbArticle>();
			MenuAssortments = new Dictionary<int, DbAssortment[]>();
			MenuPrices = new Dictionary<int, DbMenuPrice[]>();
			Menus = new Dictionary<int, DbMenu>();
		}

		public DbAssortment[] GetArticleAssortment(int articleId)
		{
			DbAssortment[] assortments;
			if (!ArticleAssortments.TryGetValue(articleId, out assortments))
			{
				// An empty result is stored too, so an article with no assortment rows is not
				// queried again until this dictionary is cleared.
				assortments = _bl.DB.SelectObjectArray<DbAssortment>(string.Format("SELECT * FROM assortments WHERE article_id = {0} AND shop_id = {1}", articleId, _bl.DB.Shop.ID), int.MaxValue, false);
				ArticleAssortments.Add(articleId, assortments);
			}
			return assortments;
		}

		public DbAssortment[] GetMenuAssortment(int menuId)
		{
			DbAssortment[] assortments;
			if (!MenuAssortments.TryGetValue(menuId, out assortments))
			{
				assortments = _bl.DB.SelectObjectArray<DbAssortment>(string.Format("SELECT * FROM assortments WHERE menu_id = {0} AND shop_id = {1}", menuId, _bl.DB.Shop.ID), int.MaxValue, false);
				MenuAssortments.Add(menuId, assortments);
			}
			return assortments;
		}

		public DbPrice[] GetArticlePrice(DbArticle article)
		{
			// The level is read on every call, so switching the transaction's price level produces
			// a new key and a fresh lookup.
			var key = new Tuple<int, int>(article.ID, _bl.DB.GetItemPricelevel(_bl.CurrentTransaction));

			DbPrice[] prices;
			DbArticle cachedArticle;
			// The article must also be in Articles. If only Articles was cleared, prices are
			// reloaded and returned, but the existing ArticlePrices entry is kept because of the
			// ContainsKey guard.
			if (!ArticlePrices.TryGetValue(key, out prices) ||
				!Articles.TryGetValue(article.ID, out cachedArticle))
			{
				// The shop ID falls back to 0 when no till is set.
				prices = _bl.DB.GetPricesByArticleID(article.ID, _bl.DB.GetItemPricelevel(_bl.CurrentTransaction), _bl.DB.Till != null ? _bl.DB.Till.ShopId : 0, _bl.SystemTime);

				if (!ArticlePrices.ContainsKey(key))
				{
					ArticlePrices.Add(key, prices);
				}
				if (!Articles.ContainsKey(article.ID))
				{
					Articles.Add(article.ID, article);
				}
			}
			return prices;
		}

		public DbMenuPrice[] GetMenuPriceByMenu(DbMenu menu)
		{
			DbMenuPrice[] prices;
			DbMenu cachedMenu;
			int cachedLevel;
			var priceLevel = _bl.DB.GetItemPricelevel(_bl.CurrentTransaction);
			// Menu prices are keyed by menu ID, with the price level they were loaded for kept
			// alongside, so a price level change forces a new lookup.
			if (!MenuPrices.TryGetValue(menu.ID, out prices) ||
				!Menus.TryGetValue(menu.ID, out cachedMenu) ||
				!_menuPriceLevels.TryGetValue(menu.ID, out cachedLevel) || cachedLevel != priceLevel)
			{
				prices = _bl.DB.GetMenuPricesByMenuID(menu.ID, priceLevel, _bl.DB.Till != null ? _bl.DB.Till.ShopId : 0, _bl.SystemTime);

				MenuPrices[menu.ID] = prices;
				_menuPriceLevels[menu.ID] = priceLevel;
				if (!Menus.ContainsKey(menu.ID))
				{
					Menus.Add(menu.ID, menu);
				}
			}
			return prices;
		}

		public void Clear()
		{
			ArticleAssortments.Clear();
			ArticlePrices.Clear();
			Articles.Clear();
			MenuAssortments.Clear();
			MenuPrices.Clear();
			Menus.Clear();
		}
	}
}
