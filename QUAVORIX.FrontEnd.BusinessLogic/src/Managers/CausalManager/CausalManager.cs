/*
 * Validates and applies offer and discard causals on transaction items and on whole transactions.
 * Each public Set/Remove method runs its matching Can... check first and returns that error
 * unchanged when it fails. Article and menu changes go through ApplyArticleCausal, which resolves
 * the causal by ID or through an operator choice grid, and then through ApplyArticleCausalOnItem,
 * which may split a counted article by quantity, sets or clears the causal, and updates the
 * journal, display, promotions and transaction total. Transaction-level changes are passed to
 * BLogic.ProcessCausalOnTransaction.
 */
using System;
using QUAVORIX.Translation;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.FrontEnd.BusinessLogic.Result;
using QUAVORIX.FrontEnd.BusinessLogic.Extensions;
using QUAVORIX.Core.Debug;
using QUAVORIX.Promotion.Interop;
using QUAVORIX.Utilities;

namespace QUAVORIX.FrontEnd.BusinessLogic.Managers.CausalManager
{
	public class CausalManager : ICausalManager
	{
		/// <summary>
		/// The checks run in this order: article-level permission for the causal type, item is an
		/// article or menu, item is not frozen, and no article inside a menu whose price type is
		/// Percent. The first check that fails returns its error.
		/// </summary>
		public IResult<bool> CanSetArticleCausal(BLogic bl, TransItem item, int causalId, DbArticleCausal.Types causalType, bool applyOnLastArticle)
		{
			var requiredPermission = GetCausalPermission(causalType, false);
			if (!bl.CheckPermission(requiredPermission))
			{
				return new ErrorResult<bool>(Trl.T("You are not allowed to execute this function"), true);
			}
			if (!(item is TransArticle || item is TransMenu))
			{
				return new ErrorResult<bool>(Trl.T("No article selected"), true);
			}
			if (item.IsFrozen())
			{
				return new ErrorResult<bool>((causalType == DbArticleCausal.Types.Discard) ? Trl.T("Cannot discard a frozen item") : Trl.T("Cannot offer a frozen item"), true);
			}
			{
				var article = item as TransArticle;
				if (article != null && article.BelongsToMenu && article.OwnerMenu?.Data?.PriceType == DbMenu.Prices.Percent)
				{
					return new ErrorResult<bool>(Trl.T("Can't offer an article belonging to a menu with fixed price"), true);
				}
			}
			if (item.IsFrozen())
			{
				return new ErrorResult<bool>((causalType == DbArticleCausal.Types.Discard) ? Trl.T("Cannot discard a frozen article") : Trl.T("Cannot offer a frozen article"), true);
			}

			return new SuccessResult<bool>(true);
		}

		public bool HasTheSameCausalSet(int causalId, DbArticleCausal.Types causalType, ArticleCausalData articleCausalData)
		{
			// Null causal data gives false; otherwise both the causal type and the causal ID must
			// match.
			var isSameCausalType = articleCausalData != null && articleCausalData.Causal.CausalType == causalType;
			if (!isSameCausalType)
			{
				return false;
			}

			return articleCausalData?.Causal?.ID == causalId;
		}

		public IResult<bool> SetArticleCausal(BLogic bl, Transaction transaction, TransItem item, int causalId, DbArticleCausal.Types causalType, bool applyOnLastArticle = false)
		{
			var canSetArticleCausal = CanSetArticleCausal(bl, item, causalId, causalType, applyOnLastArticle);
			if (!canSetArticleCausal.IsSuccessful)
			{
				return canSetArticleCausal;
			}

			// This step is reached only after every check in CanSetArticleCausal has passed.
			return ApplyArticleCausal(bl, item, causalId, causalType);
		}

		public IResult<bool> CanRemoveArticleCausal(BLogic bl, TransArticle article, int causalId, DbArticleCausal.Types causalType)
		{
			// The checks run in this order: article present, permission, existing causal on the
			// article, article not frozen.
			if (article == null)
			{
				return new ErrorResult<bool>(Trl.T("No selected article is found."), MessageTypes.Error, true);
			}

			var requiredPermission = GetCausalPermission(causalType, false);
			if (!bl.CheckPermission(requiredPermission))
			{
				return new ErrorResult<bool>(Trl.T("You are not allowed to execute this function"), true);
			}

			if (article.ArticleCausal == null)
			{
				return new ErrorResult<bool>(Trl.T("The article does not contain any causal."), MessageTypes.Error, true);
			}

			if (article.IsFrozen())
			{
				return new ErrorResult<bool>(Trl.T("Cannot remove causal on frozen article!"), true);
			}

			return new SuccessResult<bool>(true);
		}

		public IResult<bool> RemoveArticleCausal(BLogic bl, Transaction transaction, TransArticle article, int causalId, DbArticleCausal.Types causalType)
		{
			var canRemoveArticleCausal = CanRemoveArticleCausal(bl, article, causalId, causalType);

			if (!canRemoveArticleCausal.IsSuccessful)
			{
				return canRemoveArticleCausal;
			}

			// Supplements are notified with false as the last argument before the article changes.
			// The same ApplyArticleCausal then clears the causal, because an excluded article
			// whose causal matches causalId, or any excluded article when causalId is 0, gets null
			// causal data in ApplyArticleCausalOnItem.
			bl.SupplementsManager.ProcessArticleCausal(transaction, causalId, causalType, false);
			return ApplyArticleCausal(bl, article, causalId, causalType);
		}

		public IResult<bool> SetTransactionCausal(BLogic bl, Transaction transaction, int causalId, DbArticleCausal.Types causalType)
		{
			var canSetTransactionCausal = CanSetTransactionCausal(bl, transaction, causalId, causalType);
			if (!canSetTransactionCausal.IsSuccessful)
			{
				return canSetTransactionCausal;
			}

			// Setting and removing a transaction causal both end in the same
			// ProcessCausalOnTransaction call with the same arguments.
			return bl.ProcessCausalOnTransaction(transaction, causalId, causalType);
		}

		public IResult<bool> CanSetTransactionCausal(BLogic bl, Transaction transaction, int causalId, DbArticleCausal.Types causalType)
		{
			if (transaction == null)
			{
				return new ErrorResult<bool>(Trl.T("The transaction is found"), MessageTypes.Error, true);
			}

			var requiredPermission = GetCausalPermission(causalType, true);
			if (!bl.CheckPermission(requiredPermission))
			{
				return new ErrorResult<bool>(Trl.T("You are not allowed to execute this function"), true);
			}

			// Unlike article causals, ID 0 is refused here instead of opening the choice grid.
			if (causalId == 0)
			{
				return new ErrorResult<bool>(Trl.T("The selected causal is not valid."), MessageTypes.Error, true);
			}

			return new SuccessResult<bool>(true);
		}

		public IResult<bool> CanRemoveTransactionCausal(BLogic bl, Transaction transaction, DbArticleCausal.Types causalType)
		{
			if (transaction == null)
			{
				return new ErrorResult<bool>(Trl.T("The transaction is found"), MessageTypes.Error, true);
			}

			var requiredPermission = GetCausalPermission(causalType, true);
			if (!bl.CheckPermission(requiredPermission))
			{
				return new ErrorResult<bool>(Trl.T("You are not allowed to execute this function"), true);
			}

			if (transaction.ArticleCausal == null)
			{
				return new ErrorResult<bool>(Trl.T("The transaction does not contain any causal."), MessageTypes.Error, true);
			}

			return new SuccessResult<bool>(true);
		}

		public IResult<bool> RemoveTransactionCausal(BLogic bl, Transaction transaction, int causalId, DbArticleCausal.Types causalType)
		{
			var canRemoveTransactionCausal = CanRemoveTransactionCausal(bl, transaction, causalType);

			if (!canRemoveTransactionCausal.IsSuccessful)
			{
				return canRemoveTransactionCausal;
			}

			return bl.ProcessCausalOnTransaction(transaction, causalId, causalType);
		}

		/// <summary>
		/// Maps causal type and scope to a permission name. Discard gives DiscardArticle or
		/// DiscardTransaction, and every other type gives OfferArticle or OfferTransaction.
		/// </summary>
		public string GetCausalPermission(DbArticleCausal.Types causalType, bool wholeTransaction)
		{
			var requiredPermission = "OfferArticle";
			if (causalType == DbArticleCausal.Types.Discard)
			{
				requiredPermission = "DiscardArticle";
				if (wholeTransaction)
				{
					requiredPermission = "DiscardTransaction";
				}
			}
			else if (wholeTransaction)
			{
				requiredPermission = "OfferTransaction";
			}

			return requiredPermission;
		}

		private IResult<bool> ApplyArticleCausal(BLogic bl, TransItem item, int causalID, DbArticleCausal.Types causalType)
		{
			var result = (IResult<bool>)new SuccessResult<bool>(true);
			var requiredPermission = GetCausalPermission(causalType, false);

			DbArticleCausal causal;
			// Causal ID 0 on an already excluded article or menu means "remove its causal", so
			// causal stays null and no grid is shown. In every other case the causal is looked up
			// or chosen.
			if ((causalID == 0) && (item.ItemType == TransItem.ItemTypes.TransArticle) && ((TransArticle)item).Excluded)
			{
				causal = null;
			}
			else if ((causalID == 0) && (item.ItemType == TransItem.ItemTypes.TransMenu) && ((TransMenu)item).Excluded)
			{
				causal = null;
			}
			else
			{
				var getArticleCausalResult = GetArticleCausal(bl, causalID, causalType);
				// When no causal object is resolved, for example because the grid was cancelled or
				// nothing was picked, the method returns the initial success result and changes
				// nothing.
				if (getArticleCausalResult.ResultObject == null)
				{
					return result;
				}

				causal = getArticleCausalResult.ResultObject;
			}

			var article = item as TransArticle;

			// An already discarded article in a menu whose owner menu item has no unspecified
			// quantity left is only deselected and the item list refreshed. No causal is applied.
			if (article != null && article.BelongsToMenu && article.Discarded && article.OwnerMenuItem.GetUnspecifiedQuantity(bl) == 0)
			{
				item.ClearSelection(bl);
				bl.RefreshTransactionItems(false);
				return result;
			}

			result = ApplyArticleCausalOnItem(bl, item, causal, requiredPermission, bl.CurrentTransaction);
			return result;
		}

		public IResult<DbArticleCausal> GetArticleCausal(BLogic bl, int causalID, DbArticleCausal.Types causalType)
		{
			DbArticleCausal causal;
			// ID 0 asks the operator through the choice grid and may return success with no
			// causal. Any other ID is read from the local database, and a missing record becomes
			// an error.
			if (causalID == 0)
			{
				causal = GetArticleCausalFromGrid(bl, causalType).ResultObject;
			}
			else
			{
                causal = bl.DB.GetArticleCausalByID(causalID);
                if (causal == null)
				{
					return new ErrorResult<DbArticleCausal>(Trl.T("Cannot find article causal with ID: {0}", causalID), MessageTypes.Error, true);
				}
			}

			return new SuccessResult<DbArticleCausal>(causal);
		}

		private IResult<DbArticleCausal> GetArticleCausalFromGrid(BLogic bl, DbArticleCausal.Types causalType)
		{
			var dialogTitle = causalType == DbArticleCausal.Types.Discard ? Trl.T("Discard causal") : Trl.T("Offer causal");
			// The third argument is true only while the current macro is in the
			// RunningAndCanBeInterrupted state.
			var parameters = new ChoiceGridParameters(dialogTitle, true, bl.CurrentMacroState == BLogic.MacroState.RunningAndCanBeInterrupted);
            var causals = bl.DB.GetArticleCausals(causalType);
            if (causals.Length != 0)
			{
				for (int i = 0; i < causals.Length; i++)
				{
					parameters.AddItem(causals[i].Description, causals[i]);
				}

				var result = bl.ChoiceGrid(parameters);
				// A -1 result aborts the running macro and returns success without a causal, which
				// ApplyArticleCausal treats as nothing to do.
				if (SafeConvert.ToInt32(result) == -1)
				{
					bl.AbortMacro = true;
					return new SuccessResult<DbArticleCausal>();
				}

				// The exact-type comparison accepts DbArticleCausal itself but not a derived type.
				// Any other selection returns success with no causal.
				if (result != null && result.GetType() == typeof(DbArticleCausal))
				{
					return new SuccessResult<DbArticleCausal>((DbArticleCausal)result);
				}

				return new SuccessResult<DbArticleCausal>();
			}

			// This is reached when the database has no causals of this type; the message reuses
			// the lowercased dialog title.
			return new ErrorResult<DbArticleCausal>(Trl.T("No {0} defined", dialogTitle.ToLower()), MessageTypes.Error, true);
		}

		private IResult<bool> ApplyArticleCausalOnItem(BLogic bl, TransItem item, DbArticleCausal causal, string requiredPermission, Transaction transaction)
		{
			var result = (IResult<bool>)new SuccessResult<bool>(true);
			if (item == null)
			{
				return new ErrorResult<bool>(MessageTypes.Error);
			}

			if (item.ItemType == TransItem.ItemTypes.TransArticle)
			{
				var article = (TransArticle)item;
				// A causal aimed at an automatic addition or a container is moved to its owning
				// article. If that owner is not an article, the operation fails.
				if (article.Data.IsAutomaticAddition || article.Data.IsContainer)
				{
					article = article.Owner as TransArticle;
					if (article == null)
					{
						return new ErrorResult<bool>(Trl.T("Unable to get addition or container owner"), MessageTypes.Error, true);
					}
				}

				// An article inside an offered or discarded menu cannot get its own causal, and
				// the warning says which of the two applies.
				if (article.BelongsToMenu && article.OwnerMenu.Excluded)
				{
					return new ErrorResult<bool>(
						article.OwnerMenu.Offered
							? Trl.T("Cannot perform operations on an article belonging to an offered menu")
							: Trl.T("Cannot perform operations on an article belonging to a discarded menu"),
						MessageTypes.Warning, true);
				}
				// Only manually entered or drink-dispenser articles qualify. The message chooses
				// offer or discard from the new causal, or from the current one when removing
				// (causal null).
				if (article.Entered != TransItem.EnterMode.Manually && article.Entered != TransItem.EnterMode.DrinkDispenser)
				{
					return new ErrorResult<bool>(((causal ?? article.ArticleCausal.Causal).CausalType == DbArticleCausal.Types.Offer) ? Trl.T("Only articles manually entered can be offered") : Trl.T("Only articles manually entered can be discarded"), MessageTypes.Error, true);
				}

				bool articleWasUpdated = false;
				ArticleCausalData causalData = null;
				// A resumed article cannot be changed when the transaction's resume type denies
				// adding items.
				if (article.Resumed && transaction.ResumeType.IsDenyAddItems())
				{
					articleWasUpdated = true;
					return new ErrorResult<bool>(Trl.T("The transaction is in '{0}' mode.\nYou cannot add or modify transaction items.", Trl.TrlEnum(transaction.ResumeType)),
						MessageTypes.Error, true);
				}

				TransArticle cloneArticle = null;
				// A counted article outside a menu, with a quantity whose magnitude is above one,
				// can be split. The operator enters how many to offer or discard, and the default
				// is the whole quantity.
				if (article.GetIsCountedArticle(bl) && Math.Abs(article.GetQuantity(bl)) > 1 && !article.BelongsToMenu)
				{
					var questionValue = article.GetQuantity(bl);
					var parms = new KeypadParameters(((causal ?? article.ArticleCausal.Causal).CausalType == DbArticleCausal.Types.Offer) ? Trl.T("Quantity to offer") : Trl.T("Quantity to discard"), 20)
					{
						Decimals = 0,
						DefaultValue = questionValue.ToString()
					};

					if (bl.NumericKeypad(parms, out KeypadResult res))
					{
						questionValue = res.DecimalValue;
					}
					else
					{
						return new ErrorResult<bool>(MessageTypes.Error);
					}

					// An entry larger than the article quantity is clamped to it; e.g. 7 on a
					// quantity of 5 becomes 5, and no split happens.
					if (Math.Abs(questionValue) > Math.Abs(article.GetQuantity(bl)))
					{
						questionValue = article.GetQuantity(bl);
					}

					if (questionValue == 0)
					{
						return new ErrorResult<bool>(MessageTypes.Error);
					}

					// Partial split example: with quantity 5 and entry 2, a copy holding the
					// remaining 3 is inserted at the article's index. The original keeps 2 and
					// receives the causal, and each addition sub-article on both is set to its
					// parent's new quantity.
					if (questionValue != article.GetQuantity(bl))
					{
						cloneArticle = (TransArticle)article.GetACopy(bl, true, true);
						transaction.InsertItem(bl, transaction.IndexOf(article), cloneArticle);
						cloneArticle.SetQuantity(bl, cloneArticle.GetQuantity(bl) - questionValue);

						foreach (TransArticle subArt in cloneArticle.GetItems(typeof(TransArticle), true))
						{
							if (subArt.Data.IsAddition)
							{
								subArt.SetQuantity(bl, cloneArticle.GetQuantity(bl));
							}
						}

						article.SetQuantity(bl, questionValue);
						foreach (TransArticle subArt in article.GetItems(typeof(TransArticle), true))
						{
							if (subArt.Data.IsAddition)
							{
								subArt.SetQuantity(bl, article.GetQuantity(bl));
							}
						}

						cloneArticle.GenerateSuspendedCopy();
					}
				}

				if (article.Excluded)
				{
					// Same causal again, or no new causal, on an excluded article clears the
					// causal (causalData is still null). The journal and display record the
					// removal first, and the dietary-list check must pass.
					if (causal == null || article.ArticleCausal.Causal.ID == causal.ID)
					{
						bl.LogOperationToJournal(article, article.Offered, true);
						bl.UserDisplay.ArticleCausal(article.ArticleCausal.Causal, true, false);

						if (causalData == null)
						{
							if (!bl.CheckDietaryLists(article, article.Data.Code, article.Data.Description))
							{
								return new ErrorResult<bool>(MessageTypes.Error);
							}
						}

						article.SetArticleCausal(bl, causalData);

						article.SupervisorID = bl.PermissionGranterID(requiredPermission);
						// articleWasUpdated marks that the article does not hold exactly the
						// causal data passed in. When it is set, the menu deconstruction and
						// promotion check further down are skipped.
						if (article.ArticleCausal != causalData)
						{
							articleWasUpdated = true;
						}
					}
					else
					{
						// A different causal replaces the current one and is recorded with the
						// current operator ID, or 0 when no operator is set. The journal and
						// display are written only when the article stored the new data.
						if (causal == null)
						{
							return new ErrorResult<bool>(MessageTypes.Error);
						}

						var causalOperatorID = bl.CurrentOperator != null ? bl.CurrentOperator.ID : 0;
						causalData = new ArticleCausalData(causal, causalOperatorID);
						article.SetArticleCausal(bl, causalData);
						article.SupervisorID = bl.PermissionGranterID(requiredPermission);
						if (article.ArticleCausal != causalData)
						{
							articleWasUpdated = true;
						}
						else
						{
							bl.LogOperationToJournal(article, article.Offered, false);
							bl.UserDisplay.ArticleCausal(article.ArticleCausal.Causal, false, false);
						}
					}
				}
				else
				{
					if (causal == null)
					{
						return new ErrorResult<bool>(MessageTypes.Error);
					}

					var operatorID = bl.CurrentOperator != null ? bl.CurrentOperator.ID : 0;
					causalData = new ArticleCausalData(causal, operatorID);
					article.SetArticleCausal(bl, causalData);
					article.SupervisorID = bl.PermissionGranterID(requiredPermission);
					if (article.ArticleCausal != causalData)
					{
						articleWasUpdated = true;
					}
					else
					{
						bl.LogOperationToJournal(article, article.Offered, false);
						bl.UserDisplay.ArticleCausal(article.ArticleCausal.Causal, false, false);
					}
				}

				// The split-off copy is passed to the promotion and supplements managers only
				// after the original's causal is set.
				if (cloneArticle != null)
				{
					bl.PM.AfterAddItem(cloneArticle);
					bl.SupplementsManager.AfterAddItem(cloneArticle);
				}

				if (!articleWasUpdated)
				{
					// An automatically generated owner menu is taken apart after the change, and
					// then promotions touching the article are rechecked.
					var ownerMenu = article.OwnerMenu;
					if (ownerMenu != null && ownerMenu.GeneratedAutomatically)
					{
						transaction.DeconstructMenu(bl, ownerMenu, DbMenu.DeconstructionContext.ArticleAdded);
					}
					bl.PRM.CheckPromotionsToRecalculate(transaction, article);
				}
			}
			else if (item.ItemType == TransItem.ItemTypes.TransMenu)
			{
				var menu = (TransMenu)item;
				bool menuPromotionsToBeRecalculated = false;
				ArticleCausalData causalData = null;
				// For a resumed menu in a deny-add transaction the error is shown but not
				// returned. Promotion recalculation is skipped, and the method still recalculates
				// the total and returns success.
				if (menu.Resumed && transaction.ResumeType.IsDenyAddItems())
				{
					bl.MsgError(Trl.T("The transaction is in '{0}' mode.\nYou cannot add or modify transaction items.", Trl.TrlEnum(transaction.ResumeType)));
					menuPromotionsToBeRecalculated = true;
				}
				else
				{
					if (menu.Excluded)
					{
						// Menus follow the article rules: the same or a null causal clears it, a
						// different causal replaces it, and a menu without a causal gets the new
						// one. The journal and display are written in each of these branches.
						if (causal == null || menu.ArticleCausal.Causal.ID == causal.ID)
						{
							bl.LogOperationToJournal(menu, menu.Offered, true);
							bl.UserDisplay.ArticleCausal(menu.ArticleCausal.Causal, true, false);

							if (causalData == null)
							{
								if (!bl.CheckDietaryLists(menu, menu.Data.Code, menu.Data.Description))
								{
									return new ErrorResult<bool>(MessageTypes.Error);
								}
							}

							menu.SetArticleCausal(bl, causalData);
							menu.SupervisorID = bl.PermissionGranterID(requiredPermission);
						}
						else
						{
							if (causal == null)
							{
								return new ErrorResult<bool>(MessageTypes.Error);
							}

							var idOperatorCausale = bl.CurrentOperator != null ? bl.CurrentOperator.ID : 0;
							causalData = new ArticleCausalData(causal, idOperatorCausale);
							menu.SetArticleCausal(bl, causalData);
							menu.SupervisorID = bl.PermissionGranterID(requiredPermission);

							bl.LogOperationToJournal(menu, menu.Offered, false);					
							bl.UserDisplay.ArticleCausal(menu.ArticleCausal.Causal, false, false);
						}
					}
					else
					{
						if (causal == null)
						{
							return new ErrorResult<bool>(MessageTypes.Error);
						}

						var operatorID = bl.CurrentOperator != null ? bl.CurrentOperator.ID : 0;
						causalData = new ArticleCausalData(causal, operatorID);
						menu.SetArticleCausal(bl, causalData);
						menu.SupervisorID = bl.PermissionGranterID(requiredPermission);

						bl.LogOperationToJournal(menu, menu.Offered, false);
						bl.UserDisplay.ArticleCausal(menu.ArticleCausal.Causal, false, false);
					}
				}

				if (!menuPromotionsToBeRecalculated)
				{
					bl.PRM.CheckPromotionsToRecalculate(transaction, menu);
				}
			}

			// The total is recalculated for every item type that reaches here, including types
			// other than article and menu, for which nothing else changes.
			transaction.CalculateTransTotal(bl);
			return result;
		}
	}
}
