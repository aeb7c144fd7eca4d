/*
 * Decides whether an article or menu may be added to a sale based on the shop's assortment rows
 * and prices, and adds a search key whose multi-match list shows only permitted articles. Register
 * subscribes the key-press, data-available and delta-update handlers, then calls InitPlugin, which
 * creates the shared AssortmentsCache and hooks the before-add events. The before-add handlers run
 * NotOnAssortment with warnings on and set the discard flag when it returns true. A chosen search
 * result is replayed through BL.ProcessKey, so it passes the same before-add check. Table-update
 * and data-available events clear the matching cache dictionaries.
 */
using System.Collections.Generic;
using System.Drawing;
using QUAVORIX.DbHelper;
using QUAVORIX.Utilities;
using QUAVORIX.FrontEnd.BusinessLogic;
using QUAVORIX.FrontEnd.BusinessLogic.Plugins;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.Translation;
using static QUAVORIX.FrontEnd.BusinessLogic.BLogic;

namespace Plugin.Assortments.FrontEnd
{
	public class AssortmentsPlugin : IPlugin
	{
		private BLogic BL;
		private AssortmentsCache _cache;

		public void Register(BLogic BL, PluginManager PM)
		{
			PM.OnBeforeKeyPress += new KeyPressEvent(PM_OnBeforeKeyPress);
			PM.OnDataAvailable += PM_OnDataAvailable;
			PM.OnAfterDeltaDbUpdate += PM_OnAfterDeltaDbUpdate;
			InitPlugin(BL, PM);
		}

		/// <summary>
		/// Clears only the dictionaries tied to the updated table names; a "prices" update drops
		/// both article and menu prices.
		/// </summary>
		private void PM_OnAfterDeltaDbUpdate(List<string> updatedTables)
		{
			if (updatedTables.Contains("prices"))
			{
				_cache.ArticlePrices.Clear();
				_cache.MenuPrices.Clear();
			}

			if (updatedTables.Contains("articles"))
			{
				_cache.ArticleAssortments.Clear();
				_cache.Articles.Clear();
			}

			if (updatedTables.Contains("menus"))
			{
				_cache.MenuAssortments.Clear();
				_cache.Menus.Clear();
			}
		}

		/// <summary>
		/// Drops every cached dictionary whenever new data is reported.
		/// </summary>
		void PM_OnDataAvailable()
		{
			_cache.Clear();
		}

		/// <summary>
		/// Sets BL and _cache, which every handler dereferences; Register calls this after
		/// subscribing its three handlers.
		/// </summary>
		public void InitPlugin(BLogic BL, PluginManager PM)
		{
			this.BL = BL;
			_cache = new AssortmentsCache(BL);
			PM.OnBeforeAddArticle += PM_OnBeforeAddArticle;
			PM.OnBeforeAddMenu += PM_OnBeforeAddMenu;
		}

		/// <summary>
		/// Warnings are on because this is an interactive add; a true result makes the caller
		/// discard the article.
		/// </summary>
		void PM_OnBeforeAddArticle(DbArticle article, TransItem.EnterMode enterMode, BarcodeInfo info, ref bool discardArticle)
		{
			if (NotOnAssortment(article, true))
			{
				discardArticle = true;
			}
		}

		void PM_OnBeforeAddMenu(DbMenu menu, BarcodeInfo info, ref bool skipValidityCheck, ref bool skipValidFromToCheck, ref bool discardMenu, Transaction currentTransaction)
		{
			if (NotOnAssortment(menu, true))
			{
				discardMenu = true;
			}
		}

		/// <summary>
		/// Function code 47 is consumed here. Its first parameter selects price display (1 shows
		/// prices) and its second the search type; processed is set to true.
		/// </summary>
		void PM_OnBeforeKeyPress(KeyData key, ref bool processed)
		{
			if (key.FunctionCode == 47)
			{
				ProcessFindArticleKeyAssortments(key.FunctionParameter, key.SecondaryFunctionParameter);
				processed = true;
			}
		}

		/// <summary>
		/// A null code means the user cancelled or nothing was chosen, so no key is sent.
		/// </summary>
		private void ProcessFindArticleKeyAssortments(int showArticlePrice, int searchType)
		{
			string articleCode = SearchArticleByDescription(Trl.T("Article description or code"), showArticlePrice, searchType);

			if (articleCode != null)
			{
				// The chosen code is replayed as a KeyData built with 2, so the normal add flow
				// runs, including the before-add assortment check.
				KeyData kd = new KeyData(2);
				kd.ArticleCode = articleCode;
				BL.ProcessKey(kd);
			}
		}

		/// <summary>
		/// The keypad returns either typed text or a scanned BarcodeInfo object. A scan is resolved
		/// directly to an article or menu code, while typed text goes through the choice list.
		/// </summary>
		public string SearchArticleByDescription(string message, int showArticlePrice, int searchType)
		{
			string code = null;

			KeypadParameters kp = new KeypadParameters(message, 40);
			kp.CloseEventObjectTypes.AddType(typeof(BarcodeInfo));
			KeypadResult kr;

			if (BL.AlphaKeypad(kp, out kr))
			{
				BarcodeInfo barcodeInfo = kr.ObjectValue as BarcodeInfo;

				if (barcodeInfo != null)
				{
					bool isCanceled;
					code = BL.DB.GetArticleMenuCodeByBarcode(barcodeInfo, out isCanceled);
				}
				else
				{
					string description = kr.StringValue;

					code = ShowArticleChoiceListAndGetArticleCode(description, searchType, showArticlePrice);
				}

				// AbortMacro is set only when the keypad returned true; if the keypad is
				// cancelled, it is left unchanged and null is returned.
				BL.AbortMacro = (code == null);
			}
			return code;
		}

		/// <summary>
		/// Returns the code of a single match without an assortment check. Otherwise it returns the
		/// user's pick from a list of distinct, assortment-permitted articles. It returns null when
		/// the user picks nothing.
		/// </summary>
		public string ShowArticleChoiceListAndGetArticleCode(string description, int searchType, int showArticlePrice)
		{
			string code = null;
			try
			{
				BL.WarningInformation(Trl.T("Please wait"));
				DbArticle[] articles = BL.DB.GetArticlesByDescription(description, searchType);
				// Zero matches show this warning and then still fall through to the list branch
				// below.
				if (articles.Length == 0)
				{
					BL.MsgWarning(Trl.T("No article found"), int.MaxValue);
				}

				if (articles.Length == 1)
				{
					code = articles[0].Code;
				}
				else
				{
					//find pricelevel id
					int pricelevelId = 0;
					// Uses the transaction's price level first, then the shop default, otherwise
					// 0; this ID is used only to price the rows when showArticlePrice is 1.
					if (BL.CurrentTransaction.Pricelevel != null)
						pricelevelId = BL.CurrentTransaction.Pricelevel.ID;
					else if (BL.DB.DefaultPricelevel != null)
						pricelevelId = BL.DB.DefaultPricelevel.ID;

					try
					{
						// The scanner is stopped while the list is open; the finally block
						// restarts it even if building or showing the list throws.
						BL.CoordinEvent(BLogicEvents.SelectBarcodeScanner, BarcodeReaderCommand.Stop);
						ChoiceListParameters clp = new ChoiceListParameters(Trl.T("Choose article"), true);
						clp.HeightPercent = 200;
						ChoiceListLine ref_cl;
						// Widths of the code, description and price cells, shared by the header
						// and every row.
						var columnSize = new List<int>() { 20, 50, 30 };

						if (showArticlePrice == 1)//include the article prices
						{
							clp.CellLines = new List<ChoiceListLine>();
							clp.ListFont = new Font("Arial", 11, FontStyle.Regular);
							clp.CloseOnClick = true;
							clp.Printable = true;
							clp.PrintCaption = true;
							// The header line holds no article object.
							ref_cl = new ChoiceListLine(null, false);/* Header: */
							ref_cl.AddCell(columnSize[0], Trl.T("Code"), ContentAlignment.TopLeft, ChoiceListLineCellGrid.BottomAndRight);
							ref_cl.AddCell(columnSize[1], Trl.T("Description"), ContentAlignment.TopLeft, ChoiceListLineCellGrid.BottomAndRight);
							ref_cl.AddCell(columnSize[2], Trl.T("Price"), ContentAlignment.TopRight, ChoiceListLineCellGrid.BottomAndRight);
							clp.CellLines.Add(ref_cl);
						}

						string previousCode = "";

						for (int i = 0; i < articles.Length; i++)
						{
							// Because the check is i > 50, indexes 0 to 50 are processed, so at
							// most 51 results are examined, including ones filtered out, before
							// the warning and the break.
							if (i > 50)
							{
								BL.MsgWarning(Trl.T("To many articles found with this search keyword, the result might not be complete, search with a different string to get a correct result."), int.MaxValue);
								break;
							}

							// Only a repeat of the immediately preceding code is skipped, so
							// duplicates are dropped only when they are adjacent in the result.
							// The assortment check runs without warnings.
							if (articles[i].Code != previousCode && NotOnArticleAssortment(articles[i], false) == false)
							{
								//prevent duplicate articles
								previousCode = articles[i].Code;

								if (showArticlePrice == 1)
								{
									// A temporary TransArticle on the current transaction prices
									// the row at the chosen level; for articles with a UOM group,
									// the group's default unit is set first so the unit price
									// matches that unit.
									var item = new TransArticle(BL.CurrentTransaction, articles[i], null);

									item.SetForcedPricelevelID(BL, pricelevelId);
									if (articles[i].UOMGroupID != 0)
									{
										string sql = string.Format("SELECT * FROM uom_units WHERE is_default=1 and uom_group_id={0}",
																					articles[i].UOMGroupID);

										item.UOM = BL.DB.SelectObject<DbUOMUnit>(sql, false);
									}
									// decimal.MaxValue marks an invalid price and is shown as an
									// empty price cell.
									var dec = item.GetIsPriceValid(BL) ? item.CalculateUnitPrice(BL) : decimal.MaxValue;
									ChoiceListLine cl = new ChoiceListLine(articles[i], true);
									cl.AddCell(columnSize[0], articles[i].Code, ContentAlignment.TopLeft, ChoiceListLineCellGrid.Right);
									cl.AddCell(columnSize[1], articles[i].Description, ContentAlignment.TopLeft, ChoiceListLineCellGrid.Right);
									if (dec == decimal.MaxValue)
									{
										cl.AddCell(columnSize[2], "", ContentAlignment.TopRight, ChoiceListLineCellGrid.Right);
									}
									else
									{
										cl.AddCell(columnSize[2], dec.ToString(Trl.CurrencyFormatString, Trl.LocalFormat), ContentAlignment.TopRight, ChoiceListLineCellGrid.Right);
									}

									clp.CellLines.Add(cl);
								}
								else
								{
									// For example, code A12 and description Cola give A12, seven
									// padding spaces, a separator space, then Cola.
									description = string.Format("{0,-10} {1}", articles[i].Code, articles[i].Description);
									clp.AddItem(description, articles[i].Code);
								}
							}
						}
						if (articles.Length == 0)
						{
							BL.MsgWarning(Trl.T("No article found"), int.MaxValue);
						}

						if (showArticlePrice == 1)
						{
							BL.WarningClose();
							// In price mode each line carries its DbArticle, so the result is cast
							// back and its code taken; a null result gives a null code. In text
							// mode the item value is the code string itself.
							DbArticle article = (DbArticle)BL.ChoiceList(clp);
							code = article?.Code;
						}
						else
						{
							BL.WarningClose();
							code = (string)BL.ChoiceList(clp);
						}
					}
					finally
					{
						BL.CoordinEvent(BLogicEvents.SelectBarcodeScanner, BarcodeReaderCommand.Start);
					}
				}
			}
			finally
			{
				// Closes the "Please wait" warning on every path, including the single-match
				// return.
				BL.WarningClose();
			}
			return code;
		}

		/// <summary>
		/// Items that are neither DbArticle nor DbMenu are not blocked.
		/// </summary>
		private bool NotOnAssortment(LocalDBClassBase item, bool showWarnings)
		{
			bool retVal = false;

			if (item is DbArticle)
				retVal = NotOnArticleAssortment(item as DbArticle, showWarnings);

			else if (item is DbMenu)
				retVal = NotOnMenuAssortment(item as DbMenu, showWarnings);

			return retVal;
		}

		/// <summary>
		/// True means the article is blocked. With no assortments table it is blocked, with null
		/// rows it is allowed, and with an empty array it is blocked. Otherwise the currently valid
		/// rows are tried in order until one decides, and if none decides the article is blocked.
		/// </summary>
		private bool NotOnArticleAssortment(DbArticle article, bool showWarnings)
		{
			// IF assortment table exists...
			if (BL.DB.TableExists("assortments"))
			{
				var assortments = _cache.GetArticleAssortment(article.ID);
				if (assortments != null && assortments.Length == 0)
				{
					if (showWarnings)
						BL.MsgWarning(Trl.T("This article is not on the shop assortment."), int.MaxValue);

					return true;
				}

				if (assortments == null)
					return false;

				bool useChainPl = SafeConvert.ToBoolean(BL.DB.SystemParameters["ast_use_pl_chain"]);

				// A DateTo of DateTime.MinValue is read as open-ended and overwritten with
				// MaxValue on the cached row itself, so later calls see MaxValue.
				foreach (DbAssortment ast in assortments)
				{
					// IF date interval is open ended...
					if (ast.DateTo == System.DateTime.MinValue)
						ast.DateTo = System.DateTime.MaxValue;

					// IF it's still valid...
					if (BL.SystemTime >= ast.DateFrom && BL.SystemTime <= ast.DateTo && ast.IsValid)
					{
						// Articles with a prompted price pass without any price check.
						if (article.PromptPrice)
							return false;

						// IF we don't have prices cached or the date has changed...
						if (_cache.LastArticlePricesUpdate != BL.SystemTime.Date)
						{
							// Whenever the stored date differs from today's, all cached article
							// prices are dropped. The first call after creation always differs,
							// since the stored value starts at DateTime.MinValue.
							_cache.LastArticlePricesUpdate = BL.SystemTime.Date;
							_cache.ArticlePrices.Clear();
						}

						DbPrice[] prices = _cache.GetArticlePrice(article);

						// A null price array only triggers a warning; the loop moves on to the
						// next row.
						if (prices == null)
						{
							if (showWarnings)
								BL.MsgWarning(Trl.T("The selected article is on the assortment but no prices return by the server."), int.MaxValue);
						}
						else
						{
							bool priceOnPricelevel = false;
							// This uses GetPricelevel, while the cache key uses GetItemPricelevel.
							int? currentPricelevelID = BL.DB.GetPricelevel(BL.CurrentTransaction)?.ID;
							foreach (DbPrice price in prices)
							{
								if (price.PricelevelID == currentPricelevelID)
									priceOnPricelevel = true;
							}

							// IF no prices returned or the returned prices don't match the current pricelevel...
							if (prices.Length == 0 || !priceOnPricelevel)
							{
								// With ast_use_pl_chain on, any price at all, even one on another
								// level, allows the sale.
								if (useChainPl && prices.Length != 0)
									return false;

								if (showWarnings)
									BL.MsgWarning(Trl.T("The selected article is on the assortment but no price is present for the current till pricelevel."), int.MaxValue);

								return true;
							}

							// An is_default row allows the sale outright. Otherwise, with warnings
							// on and both shop flags set, the user's yes allows the sale; with
							// ast_notdefault_sale_enabled alone the sale is allowed; with neither
							// flag the loop moves on.
							bool? isDefault = SafeConvert.ToNullableBoolean(ast["is_default"]);
							bool iAstDefaultEnabled = SafeConvert.ToBoolean(BL.DB.Shop["ast_notdefault_sale_enabled"]);
							bool iAstShowMsg = SafeConvert.ToBoolean(BL.DB.Shop["ast_show_msg"]);

							if (isDefault.HasValue && isDefault.Value)
								return false;

							if (showWarnings && iAstDefaultEnabled && iAstShowMsg)
								return !BL.MsgQuestion(Trl.T("Selected Article does not belong to your default assortment.\nDo you want to sell it anyway?"), int.MaxValue);

							if (iAstDefaultEnabled)
								return false;
						}
					}
				}

				// Reached when no valid row reached a decision.
				if (showWarnings)
					BL.MsgWarning(Trl.T("The selected article is on the assortment but is not valid."), int.MaxValue);
				return true;
			}

			// Without an assortments table, every article is blocked.
			return true;
		}

		/// <summary>
		/// Follows the same decision sequence as NotOnArticleAssortment, except that open-priced
		/// menus also pass and there is no daily price reset; menu prices are reloaded instead when
		/// the price level changes.
		/// </summary>
		private bool NotOnMenuAssortment(DbMenu menu, bool showWarnings)
		{
			// IF assortment table exists...
			if (BL.DB.TableExists("assortments"))
			{
				var assortments = _cache.GetMenuAssortment(menu.ID);
				if (assortments != null && assortments.Length == 0)
				{
					if (showWarnings)
						BL.MsgWarning(Trl.T("This menu is not on the shop assortment."), int.MaxValue);

					return true;
				}

				if (assortments == null)
					return false;

				bool useChainPl = SafeConvert.ToBoolean(BL.DB.SystemParameters["ast_use_pl_chain"]);

				foreach (DbAssortment ast in assortments)
				{
					// IF date interval is open ended...
					if (ast.DateTo == System.DateTime.MinValue)
						ast.DateTo = System.DateTime.MaxValue;

					// IF it's still valid...
					if (BL.SystemTime >= ast.DateFrom && BL.SystemTime <= ast.DateTo && ast.IsValid)
					{
						if (menu.PromptPrice)
							return false;

						if (menu.PriceType == DbMenu.Prices.Open)
							return false;

						// Cached per menu together with the price level it was loaded at.
						DbMenuPrice[] prices = _cache.GetMenuPriceByMenu(menu);

						if (prices == null)
						{
							if (showWarnings)
								BL.MsgWarning(Trl.T("The selected menu is on the assortment but no prices return by the server."), int.MaxValue);
						}
						else
						{
							bool priceOnPricelevel = false;
							int? currentPricelevelID = BL.DB.GetPricelevel(BL.CurrentTransaction)?.ID;
							foreach (DbMenuPrice price in prices)
							{
								if (price.PricelevelID == currentPricelevelID)
									priceOnPricelevel = true;
							}

							// IF no prices returned or the returned prices don't match the current pricelevel...
							if (prices.Length == 0 || !priceOnPricelevel)
							{
								if (useChainPl && prices.Length != 0)
									return false;

								if (showWarnings)
									BL.MsgWarning(Trl.T("The selected menu is on the assortment but no price is present for the current till pricelevel."), int.MaxValue);

								return true;
							}

							bool? isDefault = SafeConvert.ToNullableBoolean(ast["is_default"]);
							bool iAstDefaultEnabled = SafeConvert.ToBoolean(BL.DB.Shop["ast_notdefault_sale_enabled"]);
							bool iAstShowMsg = SafeConvert.ToBoolean(BL.DB.Shop["ast_show_msg"]);

							if (isDefault.HasValue && isDefault.Value)
								return false;

							if (showWarnings && iAstDefaultEnabled && iAstShowMsg)
								return !BL.MsgQuestion(Trl.T("Selected Menu does not belong to your default assortment.\nDo you want to sell it anyway?"), int.MaxValue);

							if (iAstDefaultEnabled)
								return false;
						}
					}
				}

				if (showWarnings)
					BL.MsgWarning(Trl.T("The selected menu is on the assortment but is not valid."), int.MaxValue);

				return true;
			}

			return true;
		}
	}
}
