/*
 * Adds menus to the transaction and edits menus already in it: adding, re-specifying items,
 * swapping a menu article, breaking a menu back into articles and cloning. AddMenu runs a fixed
 * chain of checks, builds a TransMenu, and picks its price from the first source that applies:
 * explicit menu price, barcode price, typed price buffer, then refreshed prices. It then adds one
 * menu, or one copy per unit of quantity, and passes each through the after-add hook and promotion
 * calculation. Both PropagatePricelevel overloads push a forced or saved price level onto a new
 * item and refuse it when it does not comply with the transaction's level. The selection-based
 * operations end, on their normal path, by recalculating the total and raising
 * RefreshTransactionItems.
 */
using System;
using System.Collections.Generic;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Core.Debug;
using QUAVORIX.FrontEnd.BusinessLogic.Extensions;
using QUAVORIX.FrontEnd.BusinessLogic.Managers.SystemTimeManager;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.Promotion.Interop;
using QUAVORIX.Translation;

namespace QUAVORIX.FrontEnd.BusinessLogic
{
	public partial class Transaction : TransItem, ITransaction, IItem
	{
		#region Menus
		//------------------------------------------------------------------------------
		TransMenu AddMenu(BLogic bl, DbMenu menuData, BarcodeInfo barcodeInfo, DbMenuPrice menuPrice, bool interactive)
		{
			// The sign flag is saved here and restored in the finally block. The value set from
			// the quantity buffer therefore lasts only while this menu is being built, and every
			// early return restores it.
			bool tmpVar = PersistentNegativeQuantity;
			try
			{
				// Every rejection below returns null without adding anything. Interactive calls
				// show a dialog, while non-interactive calls only trace the same message.
				if (RecalcOriginalVATIndex != 0 && menuData.PriceType != DbMenu.Prices.Calculated)
				{
					string message = Trl.T("Only menu with price calculated from the articles prices are allowed\n"
										   + "when the VAT recalculation is active. Operation aborted");

					if (interactive)
					{
						bl.MsgWarning(message);
					}
					else
					{
						Trace.Trc(message);
					}

					return null;
				}

				if (bl.DB.Till.ForceTableUsage && Table == null)
				{
					string m = "";
					// A running macro is also told to abort, and ".\nMacro aborted." is appended
					// to the message.
					if (bl.MacroRunning)
					{
						m = Trl.T(".\nMacro aborted.");
						bl.AbortMacro = true;
					}

					string message = Trl.T("You must specify a table before entering the menu") + m;

					if (interactive)
					{
						bl.MsgError(message);
					}
					else
					{
						Trace.Trc(message);
					}

					return null;
				}

				// Cleared once the table check passes, so it stays cleared even if a later check
				// rejects the menu.
				NextArticleUOM = null;

				// BeforeAddMenu may set these through ref. The first waives the day and time
				// validity check, and the second waives both the ValidFrom and the ValidTo check.
				bool allowSubstituteInactiveMenu = false;
				bool ignoreValidFromValidTo = false;

				if (!bl.MC.IsMenuAllowed(bl, menuData))
				{
					return null;
				}

				// Either hook returning false rejects the menu silently; any message is left to
				// the hook.
				if (!bl.PM.BeforeAddMenu(menuData, barcodeInfo,
										 ref allowSubstituteInactiveMenu,
										 ref ignoreValidFromValidTo, this))
				{
					return null;
				}

				if ((!allowSubstituteInactiveMenu) &&
					(!IsDayTimeValid(bl.DB.GetMenuValidities(menuData.ID, false),
									 bl.SystemTime)))
				{
					string message = Trl.T("Menu {0}-{1}\ncannot be sold now!", menuData.Code, menuData.Description);

					if (interactive)
					{
						bl.MsgWarning(message);
					}
					else
					{
						Trace.Trc(message);
					}

					return null;
				}

				// ValidFrom and ValidTo can both be waived through ignoreValidFromValidTo.
				if ((!ignoreValidFromValidTo) && (menuData.ValidFrom > bl.BookkeepingDate))
				{
					string message = Trl.T("This menu will be valid starting from {0:d}!", menuData.ValidFrom);

					if (interactive)
					{
						bl.MsgError(message);
					}
					else
					{
						Trace.Trc(message);
					}

					return null;
				}

				if ((!ignoreValidFromValidTo) && (menuData.ValidTo < bl.BookkeepingDate))
				{
					string message = Trl.T("This menu could be sold until {0:d}!", menuData.ValidTo);

					if (interactive)
					{
						bl.MsgError(message);
					}
					else
					{
						Trace.Trc(message);
					}

					return null;
				}

				// to automatically generate guests number in kitchen info
				ProcessAutomaticGuestsNum(bl);

				// The quantity's sign drives PersistentNegativeQuantity. For example, a buffer of
				// -3 sets it to true until the finally block restores the saved value.
				decimal quantity = GetQuantityBuffer(bl, true);
				PersistentNegativeQuantity = Math.Sign(quantity) == -1;

				// Menus listed as subject to an offer promotion must be sold with quantity 1 or
				// -1. A quantity of 2 is refused here, while -1 passes.
				if ((Math.Abs(quantity) != 1) && (bl != null) && (bl.PRM != null) && (bl.PRM.MenusSubjectToOfferPromotion.Contains(menuData.ID)))
				{
					string message = Trl.T("It is not possible to sell this menu with quantity\ndifferent from one as it can be offered by a promotion");

					if (interactive)
					{
						bl.MsgWarning(message);
					}
					else
					{
						Trace.Trc(message);
					}

					return null;
				}

				decimal quantityEffective;

				// In multiple-item mode each menu carries only the sign of the quantity, and
				// copies are added later. For example, -3 gives each menu quantity -1, and three
				// menus are added in total.
				if (bl.DB.Till.MultipleItemQuantityMode)
				{
					quantityEffective = Math.Sign(quantity);
				}
				else
				{
					quantityEffective = quantity;
				}

				TransMenu menu = new TransMenu(bl.DB.Counters.GetNextTransItemID(),
											   bl.DB.Till.ID, bl.CurrentOperator,
											   bl.DB.Till.ID, bl, this, menuData, quantityEffective);
				if (menu.SubItemsCount == 0)
				{
					string message = Trl.T("It is not possible to add a Menu without articles.");

					if (interactive)
					{
						bl.MsgError(message);
					}
					else
					{
						Trace.Trc(message);
					}

					return null;
				}

				// The age check runs only for positive quantities, so a negative-quantity menu
				// skips it.
				if (menu.GetQuantity(bl) > 0 && !menu.InspectMenuForCheckAge(bl, this))
				{
					string message = Trl.T("It is not possible to add a Menu because customer age.");

					if (interactive)
					{
						bl.MsgError(message);
					}
					else
					{
						Trace.Trc(message);
					}

					return null;
				}

				foreach (TransMenuItem mItem in menu.GetTransactionItems<TransMenuItem>())
				{
					// if IncompleteMenuArticleID is configured and the menu item is incomplete, jump the check
					if (mItem.Data.ArticleID != 0 && bl.DB.GetArticleByID(mItem.Data.ArticleID) == null)
					{
						// A missing article is tolerated only when IncompleteMenuArticleID is
						// configured; otherwise the whole menu is refused.
						if (bl.DB.SystemParameters.IncompleteMenuArticleID == 0)
						{
							string message = Trl.T("It is not possible to add the Menu.\nThere is an invalid article.");
							// The message is passed together with !interactive rather than
							// branching, and the log line adds the ID of the article that was not
							// found.
							bl.MsgError(message, !interactive);
							Trace.Log($"{message}The invalid article ID is {mItem.Data.ArticleID}");

							return null;
						}
					}
				}

				//------------------------------------------------------------------
				decimal buffer;
				// The buffered price is read here but used only if there is no explicit menu price
				// and no barcode price.
				bool usedPriceBuffer = GetPriceBuffer(out buffer);

				if (NewArticlesForcedVATIndex != 0) { menu.ForcedVATIndex = NewArticlesForcedVATIndex; }

				// A false result means the forced or saved price level does not comply with the
				// transaction's level; the menu has not been added yet.
				if (!PropagatePricelevel(bl, menu))
				{
					return null;
				}

				if (menuPrice != null)
				{
					Trace.Trc("Using explicit menu price: {0}", menuPrice);
					menu.MutableSetPrice(bl, menuPrice.PricelevelID, menuPrice.Price);
				}
				else
				{

					if ((barcodeInfo != null) && (barcodeInfo.IncludesPrice))
					{
						try
						{
							// A barcode that carries a price overrides the buffer and the price
							// levels. Any failure while parsing it refuses the menu.
							menu.SetMenuPrice(barcodeInfo.GetPrice());
						}
						catch (Exception ex)
						{
							Trace.LogException(ex, string.Format("Error while retrieving price from barcode {0}. Start character: {1}", barcodeInfo.Barcode, barcodeInfo.PriceStartCharacter));
							string message = Trl.T("Error while retrieving price from barcode\n{0}", barcodeInfo.Barcode);

							if (interactive)
							{
								bl.MsgError(message);
							}
							else
							{
								Trace.Trc(message);
							}

							return null;
						}
					}
					else if (usedPriceBuffer)
					{
						menu.SetMenuPrice(buffer);
					}
					else if (menu.Prices == null)
					{
						// The price level is the menu's own level if nonzero, else the
						// transaction's, else the database default, else 0, converted at the
						// biased current time. For example, menu level 0 and transaction level 5
						// give ConvertPricelevel(now, 5).
						int pricelevelId = bl.ConvertPricelevel(SystemTimeManager.BiasedDateTimeNow, menu.Data.PricelevelID != 0 ? menu.Data.PricelevelID : Pricelevel?.ID ?? bl.DB.DefaultPricelevel?.ID ?? 0);

						// Prices can be null if there's no recipe (the menu is empty, possibly because of IncompleteMenuArticleID)
						if (menu.RefreshPrices(bl, pricelevelId, bl.DB.Shop.ID, true) && !menu.ManualPrice)
						{
							try
							{
								// A failure to find a unit price is only logged, and the menu is
								// refused.
								bl.InitializeUnitPrice(menu, interactive);
							}
							catch (Exception ex)
							{
								Trace.LogException(ex, "No price for menu " + menu.Code + " " + menu.GetDescription(bl));
								return null;
							}
						}
					}
				}

				// if I need to be asked for the price
				if ((menu.Data.PriceType != DbMenu.Prices.Calculated) &&
					(menu.Data.PromptPrice && interactive && menu.GetIsPriceValid(bl) && !menu.ManualPrice))
				{
					// The barcode reader is disabled while the price is typed and re-enabled in
					// finally. This also happens when the input is cancelled and the method
					// returns null.
					try
					{
						bl.CoordinEvent(BLogic.BLogicEvents.BarcodeReaderCommand, BarcodeReaderCommand.Disable, null);
						string priceUnit = Trl.T("{0}\nUnit price", menu.Data.Description);
						decimal price;
						if (!bl.AmountInput(priceUnit, out price, menu.GetMenuPrice(bl), false))
							return null;
						menu.SetMenuPrice(price);
					}
					finally
					{
						bl.CoordinEvent(BLogic.BLogicEvents.BarcodeReaderCommand, BarcodeReaderCommand.Enable, null);
					}
				}
				// In price-inquiry mode the menu's price is shown and written to the activity log,
				// and the status moves to Shown. Either way the method returns null, so the menu
				// is never added.
				if (bl.ShowArticlePrice == BLogic.ShowArticlePriceStatus.ToShow)
				{
					if (menu.GetIsPriceValid(bl))
					{
						bl.ShowArticlePrice = BLogic.ShowArticlePriceStatus.Shown;
						bl.UpdateDisplays(display => display.ArticlePrice(menu));

						DbActivityLog logItem = new DbActivityLog(bl.DB.Till.ID, bl.CurrentOperator);
						logItem.SetDataMenuPriceInformation(menu.Data.ID, menu.GetTotalPrice(bl));
						bl.DB.InsertActivityLog(GUID, logItem);
					}
					else
					{
						string message = Trl.T("Price cannot be shown because pricelevel is not defined.");

						if (interactive)
						{
							bl.MsgWarning(message);
						}
						else
						{
							Trace.Trc(message);
						}
					}

					return null;
				}

				if (Subsidy != null)
				{
					Subsidy.SetMenuSubsidizedFlagAndValue(bl, menu);
				}

				foreach (TransArticle iaa in menu.GetItems(TransItem.ItemTypes.TransArticle, true))
				{
					// An addition article placed directly under a menu item, rather than under
					// another article, refuses the menu. DeleteItem is called on the menu before
					// returning.
					if (iaa.Data.IsAddition && iaa.Owner.ItemType != TransItem.ItemTypes.TransArticle)
					{
						string message = Trl.T("The menu contains addition articles.\nOperation aborted, please\nfix the menu");

						if (interactive)
						{
							bl.MsgError(message);
						}
						else
						{
							Trace.Trc(message);
						}

						DeleteItem(bl, menu, false);
						return null;
					}
				}

				//------------------------------------------------
				// Check dietary categories
				if (interactive)
				{
					// Dietary checks run only for interactive calls. When the shop disables
					// buttons for flagged menus the operator can only be warned; otherwise they
					// may confirm the menu.
					bool haveDietaryAttributes;
					bool haveAllergyAttributes;
					bl.DB.CheckCurrentCategories(typeof(DbMenu), menu.Data.ID,
												 out haveDietaryAttributes,
												 out haveAllergyAttributes,
												 DietaryAttributesToFilter);

					if (haveDietaryAttributes)
					{
						string message = Trl.T("WARNING!!!\nThe customer is allergic to menu:\n\n{0}-{1}\n",
											   menu.Data.Code,
											   menu.GetDescription(bl));

						if (bl.DB.Shop.DietaryDisableButtons)
						{
							bl.MsgWarning(message);
							return null;
						}

						message += Trl.T("\nDo you still want to add the menu to the transaction ?");

						if (!bl.MsgQuestion(message))
							return null;
					}
				}

				//-----------------------------------------------------------------
				List<TransMenu> addMenuList = new List<TransMenu> { menu };

				// add as many menus as the quantity
				if (bl.DB.Till.MultipleItemQuantityMode && (Math.Abs(quantity) != 1))
				{
					// The loop starts at 1 because the first menu is already in the list. A
					// quantity of 3 adds two copies made with GetACopy, for three menus in total.
					for (int i = 1; i < Math.Abs(quantity); i++)
					{
						TransMenu newMenu = (TransMenu)menu.GetACopy(bl, true, true, true);
						addMenuList.Add(newMenu);
					}
				}

				foreach (TransMenu newMenu in addMenuList)
				{
					AddItem(bl, newMenu);

					// Interactive adds update the display and save the mouse position before the
					// later items are specified. Non-interactive adds call SpecifyLaterItems with
					// true as its first argument.
					if (interactive)
					{
						bl.UpdateDisplays(display => display.Menu(newMenu));
						bl.CoordinEvent(BLogic.BLogicEvents.SaveMousePosition, null);
						newMenu.SpecifyLaterItems(bl, false, true, interactive);
					}
					else
					{
						newMenu.SpecifyLaterItems(bl, true, true, interactive);
					}
				}

				// After this loop menu holds the last copy accepted by AfterAddMenu, or null if
				// every copy was refused and deleted. That null is what is returned and stored in
				// LastArticleEntered.
				menu = null;
				foreach (TransMenu newMenu in addMenuList)
				{
					if (!bl.PM.AfterAddMenu(newMenu))
					{
						DeleteItem(bl, newMenu, false);
					}
					else
					{
						menu = newMenu;
					}
				}

				// Ok
				CalculateTransTotal(bl);

				if (menu != null)
				{
					// calculateAllPromotions chooses between recalculating every promotion of the
					// transaction and only the promotions of each menu just added.
					if (calculateAllPromotions)
					{
						bl.PRM.CalculatePromotions(this);
					}
					else
					{
						foreach (TransMenu newMenu in addMenuList)
						{
							bl.PRM.CalculateMenuPromotion(newMenu);
						}
					}

					if (interactive)
					{
						bl.UpdateDisplays(display => display.Menu(menu));
					}
				}

				LastArticleEntered = menu;

				return menu;
			}
			finally
			{
				// Runs on every exit, including early returns and exceptions, so interactive
				// callers always get the item list refreshed.
				if (interactive)
				{
					bl.CoordinEvent(BLogic.BLogicEvents.RefreshTransactionItems);
				}

				PersistentNegativeQuantity = tmpVar;
			}
		}

		//------------------------------------------------------------------------------
		public bool PropagatePricelevel(BLogic bl, TransMenu menu)
		{
			// A null menu returns true. Otherwise the level comes from the till's forced level
			// converted at the menu's creation time. Failing that, when the till saves item
			// levels, it is the transaction's level ID as it stands.
			bool ret = menu == null;
			if (ret) { return ret; }

			int lvl = bl.DB.Till.ForcePricelevelID.HasValue ?
					  bl.ConvertPricelevel(menu.CreationTimestamp, bl.DB.Till.ForcePricelevelID.GetValueOrDefault()) :
					  (bl.DB.Till.SaveItemPricelevel && Pricelevel != null ? Pricelevel.ID : 0);
			// For automatically generated menus, the first article with a forced level overrides
			// the level chosen above.
			if (menu.GeneratedAutomatically)
			{
				// check if an article of the menu has an explicit pricelevel, use that
				foreach (TransArticle article in menu.GetTransactionItems<TransArticle>())
				{
					if (article.ForcedPricelevelID > 0)
					{
						lvl = article.ForcedPricelevelID;
						break;
					}
				}
			}
			// A level of 0 means nothing to propagate, and the menu is accepted unchanged.
			ret = lvl == 0;
			if (lvl != 0)
			{
				// The level is accepted when there is no owner transaction, when that transaction
				// has no level, or when the two levels are compliant. Only an existing level
				// produces the error message on refusal.
				ret = menu.OwnerTransaction == null || menu.OwnerTransaction.Pricelevel == null
					  || bl.DB.AreCompliantPricelevels(menu.OwnerTransaction.Pricelevel.ID, lvl, out _);
				if (ret)
					menu.SetForcedPricelevelID(bl, lvl);
				else
				{
					var item = bl.DB.GetPricelevelByID(lvl);
					if (item != null)
						bl.MsgError(string.Format(itemAndTransactionPricelevelsNotCompliant,
												  item.Code + " " + item.Description,
												  menu.OwnerTransaction.Pricelevel.Code + " " + menu.OwnerTransaction.Pricelevel.Description));
				}
			}
			return ret;
		}
		//------------------------------------------------------------------------------

		public bool PropagatePricelevel(BLogic bl, TransArticle article)
		{
			bool ret = article == null;
			if (ret) { return ret; }

			// Unlike the menu overload, the transaction's saved level is also converted at the
			// article's creation time, and no sub-article can override it.
			int lvl = bl.DB.Till.ForcePricelevelID.HasValue ?
					  bl.ConvertPricelevel(article.CreationTimestamp, bl.DB.Till.ForcePricelevelID.GetValueOrDefault()) :
					  (bl.DB.Till.SaveItemPricelevel && Pricelevel != null ? bl.ConvertPricelevel(article.CreationTimestamp, Pricelevel.ID) : 0);
			ret = lvl == 0;
			if (lvl != 0)
			{
				ret = article.OwnerTransaction == null || article.OwnerTransaction.Pricelevel == null
					  || bl.DB.AreCompliantPricelevels(article.OwnerTransaction.Pricelevel.ID, lvl, out _);
				if (ret)
				{
					article.SetForcedPricelevelID(bl, lvl);
				}
				else
				{
					var item = bl.DB.GetPricelevelByID(lvl);
					if (item != null)
						bl.MsgError(string.Format(itemAndTransactionPricelevelsNotCompliant,
												  item.Code + " " + item.Description,
												  article.OwnerTransaction.Pricelevel.Code + " " + article.OwnerTransaction.Pricelevel.Description));
				}
			}
			return ret;
		}
		//------------------------------------------------------------------------------
		public void SpecifyMenuLaterItems(BLogic bl, bool requestOptionalItems)
		{
			bl.CoordinEvent(BLogic.BLogicEvents.SaveMousePosition, null);

			bl.ClearStatusVariables(this, false);

			TransMenu menu;
			// With no selection, menus are tried in order and the first non-deleted, non-discarded
			// menu whose SpecifyLaterItems returns true ends the loop.
			TransItem selected = GetSelected();
			if (selected == null)
			{
				for (int i = 0; i < SubItemsCount; i++)
				{
					selected = this[i];
					if (selected.ItemType != ItemTypes.TransMenu)
						continue;

					menu = (TransMenu)this[i];
					if (!menu.Deleted && !menu.Discarded)
					{
						if (menu.SpecifyLaterItems(bl, false, requestOptionalItems, true))
							break;
					}
				}
			}
			else if (selected.ItemType == ItemTypes.TransMenu)
			{
				ClearSelection(bl);
				menu = (TransMenu)selected;

				menu.SpecifyLaterItems(bl, false, requestOptionalItems, true);
			}
			else
			{
				bl.MsgError(Trl.T("The selected item is not a menu"));
			}

			CalculateTransTotal(bl);
			bl.CoordinEvent(BLogic.BLogicEvents.RefreshTransactionItems);
		}
		//------------------------------------------------------------------------------
		public void ReplaceMenuSelectedItem(BLogic bl)
		{
			// The selected item must be an article inside a menu and not frozen.
			if (!bl.CheckPermission("SwapArticleMenu"))
			{
				return;
			}

			bl.ClearStatusVariables(this, false);

			TransArticle article = GetSelected() as TransArticle;
			if (article != null && article.OwnerMenu != null)
			{
				if (article.IsFrozen())
				{
					bl.MsgError(Trl.T("Cannot replace a menu article that is frozen"));
					return;
				}

				TransMenu menu = article.OwnerMenu;
				TransMenuItem mItem = article.OwnerMenuItem;
				TransArticle assArticle = article.Owner as TransArticle;
				if (mItem != null)
				{
					// The menu item's position is taken before the article is removed, so that the
					// same menu item can be reselected afterwards.
					int idx = menu.IndexOf(mItem);

					ClearSelection(bl);

					// Countries other than 250 delete the article from the menu directly; 250
					// voids it through the BLogic instead.
					if ((int)bl.DB.SystemParameters.Country != 250)
					{
						menu.DeleteItem(bl, article, true);
					}
					else
					{
						// Fiscalized at BLogic
						bl.VoidItem(article, "VoidArticle");
					}

					menu[idx].Selected = true;

					// case '{article = article' not secondary or main: call 'SpecifyLaterItem'
					// case 'not (article = article)' main: call 'ProcessSecondaryItems' for (assArticle = secondaty)
					//																			and (assArticle = main)
					// case 'not (article = article)' and not main: call 'ProcessSecondaryItems' for updated of
					//																			 depends on that (assArticle = secondaty)
					if (assArticle == null || article.DependantItems.Contains(assArticle.ID))
					{
						// IncompleteMenuArticleID
						if (bl.DB.SystemParameters.IncompleteMenuArticleID != 0 && mItem.Data.ArticleID == bl.DB.SystemParameters.IncompleteMenuArticleID)
						{
							// get prev article
							DbMenuItem[] menuItems = bl.DB.GetMenuItems(menu.Data.ID);
							// The stored menu items are searched from the last one back to the
							// matching ID. The configured article ID is put back in place of the
							// incomplete-article placeholder before the item is specified again.
							for (int i = menuItems.Length - 1; i >= 0; i--)
							{
								if (mItem.Data.ID == menuItems[i].ID)
								{
									mItem.Data.ArticleID = menuItems[i].ArticleID;
									break;
								}
							}
						}

						mItem.SpecifyLaterItems(bl, false, true, false);
					}
					else if (!assArticle.Data.IsAddition)
					{
						mItem.ProcessSecondaryItems(bl, assArticle, true);
					}

					bl.UpdateDisplays(display => display.Menu(menu));

					CalculateTransTotal(bl);
					bl.CoordinEvent(BLogic.BLogicEvents.RefreshTransactionItems);
				}
			}
			else
			{
				bl.MsgError(Trl.T("Please, select a menu article"));
			}
		}
		//------------------------------------------------------------------------------
		public void DeconstructMenu(BLogic bl)
		{
			TransItem selected = GetSelected();
			if (selected == null)
			{
				bl.MsgError(Trl.T("You must select a menu before using this function"));
				return;
			}

			if (selected is TransMenu)
			{
				ClearSelection(bl);
				// Subsidy flags are refreshed only after a menu was actually deconstructed.
				DeconstructMenu(bl, (TransMenu)selected, DbMenu.DeconstructionContext.ManuallyInvoked);
				// update the selections
				Subsidy?.RefreshSubsidizedFlags(bl);
			}
			else
			{
				bl.MsgError(Trl.T("The selected item is not a menu"));
				return;
			}

			if (calculateAllPromotions)
			{
				bl.PRM.CalculatePromotions(this);
			}

			CalculateTransTotal(bl);
			bl.CoordinEvent(BLogic.BLogicEvents.RefreshTransactionItems);
		}
		//------------------------------------------------------------------------------
		public void DeconstructMenu(BLogic bl, TransMenu menu, DbMenu.DeconstructionContext context = DbMenu.DeconstructionContext.FunctionKeys)
		{
			if (menu == null)
				return;

			// Menus that cannot be deconstructed in this context return quietly. The warning
			// appears only for a manual request on a menu that was not generated automatically.
			if (!menu.CanDeconstruct(context, menu.Data.BlockMenuDeconstructionType))
			{
				if (!menu.GeneratedAutomatically && (context == DbMenu.DeconstructionContext.ManuallyInvoked))
				{
					bl.MsgWarning(Trl.T("This menu can not be deconstructed."), 300);
				}

				return;
			}

			if (menu.IsFrozen())
			{
				bl.MsgError(Trl.T("This menu can not be deconstructed because is frozen"));
				return;
			}

			// The menu's index is found by ID. If no sub-item matches, idx stays 0 and the
			// articles are inserted at the top.
			int idx = 0;
			for (int i = 0; i < SubItemsCount; i++)
			{
				if (this[i].ID == menu.ID)
				{
					idx = i;
					break;
				}
			}

			// remove menu, add the articles in the same position
			foreach (TransArticle article in menu.Deconstruct(bl))
			{
				// Articles are inserted one after another at the menu's old position. idx advances
				// only for kept articles, so survivors keep their order. Automatically generated
				// menus skip the AfterAddArticle hook.
				InsertItem(bl, idx, article);

				if (!menu.GeneratedAutomatically && !bl.PM.AfterAddArticle(article, null))
				{
					DeleteItem(bl, article, false);
				}
				else
				{
					LastArticleEntered = article;
					idx++;
				}
			}
		}
		//------------------------------------------------------------------------------
		public void CloneMenu(BLogic bl)
		{
			// Menu && not null
			TransMenu menu = GetSelected() as TransMenu;

			// Without a selected menu the selection is cleared and the list refreshed before
			// returning.
			if (menu == null)
			{
				bl.MsgError(Trl.T("You must select a menu before using this function."));
				ClearSelection(bl);
				bl.CoordinEvent(BLogic.BLogicEvents.RefreshTransactionItems);
				return;
			}

			if (!bl.CheckPermission("CloneMenu"))
			{
				return;
			}

			
			if (menu.IsFrozen())
			{
				bl.MsgError(Trl.T("This menu cannot be cloned because is frozen"));
				return;
			}
			else if (menu.QuantityNotChangeable)
			{
				return;
			}
			else if (menu.GetQuantity(bl) > 1 &&
					 !bl.MsgQuestion(Trl.T("WARNING!!!!\nThe original menu has quantity greater then one.\nAll menus generated will have the same quantity.\nDo you want to continue?")))
			{
				return;
			}
			else if (ResumeType.IsDenyAddItems())
			{
				bl.MsgError(Trl.T("You cannot clone a menu in '{0}' mode.", Trl.TrlEnum(ResumeType)));
				return;
			}

			KeypadParameters kpParameters =
				new KeypadParameters(Trl.T("Num. Clones"));
			KeypadResult kpResult =
				new KeypadResult();

			// The keypad default is the sign of the original quantity. For example, 2 gives "1"
			// and -2 gives "-1".
			kpParameters.DefaultValue = Math.Sign(Convert.ToInt32(menu.GetQuantity(bl))).ToString();

			if (!bl.NumericKeypad(kpParameters, out kpResult))
			{
				kpResult = new KeypadResult();
				bl.UpdateDisplays(display => display.Clear());
				return;
			}

			// Convert.ToInt32 rounds the typed decimal to the nearest integer, with halves going
			// to the even one. For example, 2.5 becomes 2 and 3.5 becomes 4.
			int num = Convert.ToInt32(kpResult.DecimalValue);
			//-------------------------------------------------------------
			if (num == 0)
			{
				return;
			}

			List<TransMenu> addMenuList = new List<TransMenu>();
			// A negative count still builds |num| clones. Each clone has the original's quantity,
			// and its articles are copied menu item by menu item through fillTransMenuItem.
			for (int i = 0; i < Math.Abs(num); i++)
			{
				TransMenu newMenu = new TransMenu(bl.DB.Counters.GetNextTransItemID(),
												  bl.DB.Till.ID,
												  bl.CurrentOperator,
												  bl.DB.Till.ID,
												  bl,
												  this,
												  menu.Data,
												  menu.GetQuantity(bl));
				if (newMenu != null)
				{
					for (int menuItemIdx = 0; menuItemIdx < menu.SubItemsCount; menuItemIdx++)
					{
						TransMenuItem newMenuItem = (TransMenuItem)newMenu[menuItemIdx];
						TransMenuItem menuItem = (TransMenuItem)menu[menuItemIdx];

						foreach (TransItem menuArticle in menuItem.GetItems(typeof(TransItem), false))
						{
							TransArticle newMenuArticle = null;
							TransArticleComment newMenuComment = null;
							fillTransMenuItem(bl, menuArticle, ref newMenuItem, out newMenuArticle, out newMenuComment);
							if (newMenuArticle == null)
								continue;

							newMenuArticle.SetTaxableAmount(decimal.MinValue);
						}
					}
				}

				newMenu.GeneratedAutomatically = menu.GeneratedAutomatically;

				addMenuList.Add(newMenu);
			}

			foreach (TransMenu newMenu in addMenuList)
			{
				// Every clone goes through the same allow, before-add and after-add checks as a
				// new menu. A refusal only skips that clone.
				if (bl.MC.IsMenuAllowed(bl, newMenu.Data) == false)
				{
					num -= Math.Sign(num);
					continue;
				}

				bool allowSubstituteInactiveMenu = false;
				bool ignoreValidFromValidTo = false;
				if (bl.PM.BeforeAddMenu(newMenu.Data, null, ref allowSubstituteInactiveMenu,
										ref ignoreValidFromValidTo, this) == false)
				{
					num -= Math.Sign(num);
					continue;
				}

				AddItem(bl, newMenu);
				//---------------------------------------------
				if (bl.PM.AfterAddMenu(newMenu) == false)
				{
					DeleteItem(bl, newMenu, false);
					// num moves one toward zero for every clone that is refused or skipped, so
					// the journal count matches the copies added, for a negative count too.
					num -= Math.Sign(num);
				}
				else
				{
					// temporary workaround: we have to recalculate promotions here to check for recalculation
					// on menu items and we do not know if the newly added menu was a deconstructable menu
					bl.PRM.CalculateMenuPromotion((TransMenu)GetLastItemOf(ItemTypes.TransMenu));
					// Promotions are computed for the last menu item currently in the transaction,
					// which is the clone just added.
					bl.PRM.CheckPromotionsToRecalculate(this, (TransMenu)GetLastItemOf(ItemTypes.TransMenu));
					bl.UpdateDisplays(display => display.Menu(newMenu));
				}
			}

			// The journal records num after the decrements, which is the number of clones actually
			// kept.
			bl.JM.JournalTime(bl, Trl.TS("Cloned menu {0} {1} quentity {2} in others {3} copies.",
										 menu.Data.Code,
										 menu.Data.Description,
										 menu.GetQuantity(bl), num));
			//-------------------------------------------------------------
			if (Subsidy != null)
			{
				Subsidy.RefreshSubsidizedFlags(bl);
			}

			// The full promotion pass runs once after all clones are in, on top of the per-clone
			// menu calculation above.
			if (calculateAllPromotions)
			{
				bl.PRM.CalculatePromotions(this);
			}

			CalculateTransTotal(bl);
			bl.CoordinEvent(BLogic.BLogicEvents.RefreshTransactionItems);
		}

		#endregion
	}
}
