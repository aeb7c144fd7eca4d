/*
 * Voids and unvoids transaction items, attaches and removes article causals, checks customer age
 * and article weight, and routes transaction deletes and resumes through chains of overloads.
 * InternalVoidArticle checks the operator's permissions and hands the item to InternalVoidItem.
 * InternalVoidItem switches on the item type and toggles its void state through
 * SetDeleteOperatorID, writes journal and audit entries, and updates displays and totals.
 * PM.BeforeVoidItem can stop a void before anything changes, and PM.AfterVoidItem runs only when
 * no error was recorded. The causal methods pass their work to Services.CausalManager, and each
 * delete or resume overload fills in default arguments and forwards to a fuller overload.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Linq;
using QUAVORIX.FrontEnd.LocalDatabase;
using QUAVORIX.FrontEnd.BusinessLogic.Plugins;
using QUAVORIX.FrontEnd.BusinessLogic.Result;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;
using QUAVORIX.Utilities.Win;

using QUAVORIX.Core.DataClasses;
using QUAVORIX.DbHelper;
using QUAVORIX.Core.Configuration;
using QUAVORIX.Core.Debug;
using static QUAVORIX.FrontEnd.BusinessLogic.Extensions.DeleteTypeEnumExtensions;
using QUAVORIX.Core.CommonLogic;
using System.Diagnostics.CodeAnalysis;
using QUAVORIX.FrontEnd.BusinessLogic.Adapters;
using QUAVORIX.FrontEnd.BusinessLogic.Adapters.Repositories;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;
using QUAVORIX.SharedLogic;

namespace QUAVORIX.FrontEnd.BusinessLogic
{
	public partial class BLogic : MarshalByRefObject, IDisposable, IArticleLogic, IBarcodeLogic, ITransactionLogic, IVersionRepository
	{
		#region Non-public methods

		#region Voids

		#region Article and Menu Void

		/// <summary>
		/// Call this method from client to to void an article or menu from the transaction
		/// </summary>
		/// <param name="transaction">The transaction to remove the item from</param>
		/// <param name="quavorixOperator">The operator doing the void</param>
		/// <param name="item">The article to void</param>
		/// <param name="refreshUI">Whether refresh the interface</param>
		/// <returns>true if successful, false otherwise</returns>
		private IResult<bool> InternalVoidArticle(Transaction transaction, DbOperator quavorixOperator, TransItem item, bool refreshUI)
		{
			// Checks run in a fixed order: transaction, operator, the "VoidArticle" permission,
			// and only then the item, so a missing operator is reported before a missing item.
			if (transaction == null) return new ErrorResult<bool>("VoidArticle error: transaction must be assigned", false);
			if (quavorixOperator == null) return new ErrorResult<bool>("VoidArticle error: quavorixOperator must be assigned", false);
			if (!CheckPermission(quavorixOperator, "VoidArticle", false)) return new ErrorResult<bool>(MessageTypes.Error);

			// The error's flag is true only when the transaction passed in is CurrentTransaction.
			if (item == null)
				return new ErrorResult<bool>(Trl.T("No article selected"),
					transaction == CurrentTransaction);

			// Voiding an item that another operator entered also needs the
			// "DeleteChangeItemsOfOtherOp" permission.
			if (quavorixOperator != null && item.OperatorID != quavorixOperator.ID && !CheckPermission(quavorixOperator, "DeleteChangeItemsOfOtherOp", false))
				return new ErrorResult<bool>(MessageTypes.Error);

			if (item.Suspended && !CheckPermission(quavorixOperator, "VoidSuspendedItem", false))
				return new ErrorResult<bool>(MessageTypes.Error);

			// "VoidArticle" is passed on only so its granter can be stored as SupervisorID.
			// askConfirmation is true, so a counted article with a quantity above one gets a
			// quantity prompt.
			return InternalVoidItem(transaction, quavorixOperator, item, "VoidArticle", true, refreshUI);
		}

		/// <summary>
		/// Acts as a toggle. An item that is not deleted is voided, and a deleted one is restored,
		/// usually only if it was deleted in this session. isVoidAll allows subsidy and cover
		/// articles to be voided and removes the customer's subsidy item.
		/// </summary>
		private IResult<bool> InternalVoidItem(Transaction transaction, DbOperator quavorixOperator, TransItem item, string voidPermission, bool askConfirmation, bool refreshUI, bool isVoidAll = false)
		{
			if (transaction == null) return new ErrorResult<bool>("VoidItem error: transaction must be assigned", false);
			// The frozen check runs before the operator check, so a frozen item is refused even
			// when no operator is given.
			if (item.IsFrozen())
			{
				return new ErrorResult<bool>(Trl.T("Cannot void a frozen item"), true);
			}
			if (quavorixOperator == null) return new ErrorResult<bool>("VoidItem error: quavorixOperator must be assigned", false);

			// A plugin veto returns a success result holding false, so callers see no error, and
			// AfterVoidItem is not called.
			var beforeVoidItemResult = PM.BeforeVoidItem(transaction, item);
			if (beforeVoidItemResult.PreventVoid) return new SuccessResult<bool>(false);

			// We want to return error or success only based on the run of the first if,
			// but we also have the inner if that can return successful without running the first if's body
			IResult<bool> returnValue = null;

			if (item.ItemType == TransItem.ItemTypes.TransArticle)
			{
				var article = (TransArticle)item;

				if (article.BelongsToMenu)
				{
					var menu = article.OwnerMenu;
					// A menu split to a fractional quantity is refused. For example, 1.5 rounds to
					// 2, which differs from 1.5, while a whole quantity such as 2 passes.
					if (Math.Round(menu.GetQuantity(this)) != menu.GetQuantity(this))
					{
						return new ErrorResult<bool>(Trl.T("Cannot delete an article from a splitted menu"), refreshUI);
					}
				}

				// Subsidy-entered and cover articles can be voided only as part of a void-all.
				if (item.Entered == TransItem.EnterMode.Subsidy || article.IsCoverArticle)
				{
					if (isVoidAll == false)
					{
						return new ErrorResult<bool>(MessageTypes.Error);
					}
				}

				// A container article nested in another article is never voided on its own; its
				// owning article is voided instead.
				if (article.Data.IsContainer && article.Owner is TransArticle)
				{
					article = article.Owner as TransArticle;
				}

				// An automatic addition is also redirected to its owner. This check runs on the
				// possibly redirected article, and it errors if the owner is not a TransArticle.
				if (article.Data.IsAutomaticAddition)
				{
					article = article.Owner as TransArticle;
					if (article == null)
					{
						return new ErrorResult<bool>(Trl.T("Unable to get addition or container owner"), refreshUI);
					}
				}

				// In a resume mode that denies added items, the error is stored instead of
				// returned. The item's state is left as is, but selection clearing and the UI
				// refresh still run, and the later promotion step and AfterVoidItem are skipped.
				bool denyAddingItems = false;
				if (article.Resumed && transaction.ResumeType.IsDenyAddItems())
				{
					returnValue = new ErrorResult<bool>(Trl.T("The transaction is in '{0}' mode.\nYou cannot add or modify transaction items.", Trl.TrlEnum(transaction.ResumeType)), refreshUI);
					denyAddingItems = true;
				}

				else if (article.Deleted)
				{
					// A deleted article restores only if it was deleted in this session. Otherwise
					// nothing changes here and the method still ends in success.
					if (article.DeletedInThisSession)
					{
						// An article inside a menu cannot be restored while its owner menu is
						// itself voided.
						if (!article.BelongsToMenu || !article.OwnerMenu.Deleted)
						{
							// If the operator declines the allergy warning, the article stays
							// voided.
							if (!CheckDietaryLists(article, Trl.T("WARNING!!!\nThe customer is allergic to the item\n\n{0}-{1}\n\nDo you want to unvoid this item from the transaction?", article.Data.Code, article.Data.Description)))
							{
								return new ErrorResult<bool>(MessageTypes.Error);
							}

							var isAddition = article.Data.IsAddition; //if item is an addition, we don't need to check it's main
							// When the article's menu slot reports no unspecified quantity left,
							// it is treated as already filled, and only additions may be restored.
							// An article whose price level does not comply with the transaction's
							// price level cannot be restored either.
							var isMainArticleNotSelected = article.BelongsToMenu
								? article.OwnerMenuItem.GetUnspecifiedQuantity(this) == 0
								: false;
							if ((!isAddition && isMainArticleNotSelected)
								|| (article.OwnerTransaction != null && article.OwnerTransaction.Pricelevel is not null
									&& !DB.AreCompliantPricelevels(article.GetPricelevelID(this), article.OwnerTransaction.Pricelevel, out _)))
							{
								item.ClearSelection(this);
								RefreshTransactionItems(false);
								return new ErrorResult<bool>(MessageTypes.Error);
							}

							// AuditArticleVoiding reads article.Deleted after the operator ID has
							// been reset, so its label reflects the restored state.
							if (article.Deleted)
							{
								article.SetDeleteOperatorID(this, 0);
								article.SupervisorID = 0;
								LogItemOperationToJournal(item, LogItemOperationType.ResumeVoidItem, quavorixOperator, transaction);
								AuditArticleVoiding(article);
							}

							// Sub-articles have their delete operator cleared together with their
							// parent.
							for (int i = article.SubItemsCount - 1; i >= 0; i--)
							{
								if (article[i] is TransArticle)
									((TransArticle)article[i]).SetDeleteOperatorID(this, 0);
							}

							// Restored items may be subsidized again, so the subsidy flags are
							// recomputed.
							transaction?.Subsidy?.RefreshSubsidizedFlags(this);
						}
					}
				}
				else
				{
					// Holds the part of a partially voided article that stays active, so it can be
					// announced as a new item further down.
					TransArticle newlyAddedArticle = null;

					// A partial void is offered only for counted, non-menu articles whose quantity
					// is above one in absolute value, and only when confirmation is asked.
					if (article.GetIsCountedArticle(this)
							&& Math.Abs(article.GetQuantity(this)) > decimal.One
							&& !article.BelongsToMenu
							&& askConfirmation)
					{
						var maxQuantity = article.GetQuantity(this);

						decimal newQuantity;
						// During a void-all no keypad is shown, and the full quantity is voided.
						if (IsVoidingAllArticles == false)
						{
							var boxParameters = new KeypadParameters(Trl.T("Quantity to void"), 20)
							{
								Decimals = 0,
								DefaultValue = maxQuantity.ToString()
							};
							if (NumericKeypad(boxParameters, out KeypadResult quantity))
							{
								// A quantity already present in the transaction's input context
								// takes precedence over the value typed on the keypad.
								if (transaction.InputContext?.Article.Quantity is not null)
								{
									newQuantity = (decimal)transaction.InputContext.Article.Quantity;
								}
								else
									newQuantity = quantity.DecimalValue;
							}
							else
							{
								// Cancelling the keypad aborts the void.
								return new ErrorResult<bool>(MessageTypes.Error);
							}
						}
						else
						{
							newQuantity = article.GetQuantity(this);
						}

						// protect intended state
						if (Math.Abs(newQuantity) > Math.Abs(article.GetQuantity(this)))
						{
							// An entry larger in magnitude than the line is clamped to the full
							// quantity. For example, typing 8 on a line of 5 voids all 5. Zero
							// aborts.
							newQuantity = article.GetQuantity(this);
						}
						if (newQuantity == decimal.Zero)
						{
							return new ErrorResult<bool>(MessageTypes.Error);
						}

						// should be partially voided
						if (newQuantity != article.GetQuantity(this))
						{
							// create new item with delta quantity which remains in transaction as unvoid
							newlyAddedArticle = (TransArticle)article.GetACopy(this, true, true, true);
							// For example, a line of 5 with 2 to void gets a copy, inserted into
							// the same owner at the original's current index, that keeps 5 - 2 =
							// 3. The original is reduced to 2 and voided. The additions of each
							// part are set to the quantity of their parent.
							article.Owner.InsertItem(this, article.Owner.IndexOf(article), newlyAddedArticle);
							newlyAddedArticle.SetQuantity(this, newlyAddedArticle.GetQuantity(this) - newQuantity);
							foreach (TransArticle additionItem in newlyAddedArticle.GetItems(typeof(TransArticle), true))
							{
								if (additionItem.Data.IsAddition)
								{
									additionItem.SetQuantity(this, newlyAddedArticle.GetQuantity(this));
								}
							}

							// delta quantity is voided
							article.SetQuantity(this, newQuantity);
							foreach (TransArticle additionItem in article.GetItems(typeof(TransArticle), true))
							{
								if (additionItem.Data.IsAddition)
								{
									additionItem.SetQuantity(this, article.GetQuantity(this));
								}
							}

							if (article.Suspended)
							{
								// Suspended items (mareas) are special - One and only one transaction can contain the item with the same ID!!! 
								// so if we have to treat a suspended item and we split it on two - we have to Generate the newlyAddedArticle a new Article Id.

								newlyAddedArticle.GenerateSuspendedCopy();
							}
						}
					}

					// The journal entry uses the item passed in, which may differ from the
					// redirected owner article that is actually voided.
					LogItemOperationToJournal(item, LogItemOperationType.VoidItem, quavorixOperator, transaction);

					//set delete operator ID to current operator ID
					article.SetDeleteOperatorID(this, quavorixOperator.ID);
					// The supervisor is whoever granted voidPermission.
					article.SupervisorID = PermissionGranterID(voidPermission);

					article.Subsidized = false;

					AuditArticleVoiding(article);

					if (refreshUI)
						UpdateDisplays(delegate (PosDisplay Display) { Display.VoidItem(article); });

					// The non-short-circuit & evaluates both flags. The customer's subsidy item is
					// removed only when a subsidy line goes in a void-all.
					if (item.Entered == TransItem.EnterMode.Subsidy & isVoidAll)
					{
						if (transaction.Customer != null)
						{
							transaction.Customer.RemoveItem(transaction.Customer.Subsidy);
						}

					}

					// Discounts attached to the voided article are deleted, and its sub-articles
					// lose their subsidized flag.
					for (int i = article.SubItemsCount - 1; i >= 0; i--)
					{
						if (article[i] is TransDiscount)
							article.DeleteItem(this, article[i], true);
						else if (article[i] is TransArticle)
							((TransArticle)article[i]).Subsidized = false;
					}

					// The active remainder of a split goes through the same hooks and promotion
					// check as a newly added item.
					if (newlyAddedArticle != null)
					{
						PM.AfterAddItem(newlyAddedArticle);
						SupplementsManager.AfterAddItem(newlyAddedArticle);
						PRM.CheckPromotionsToRecalculate(transaction, newlyAddedArticle);
					}
				}

				if (!denyAddingItems)
				{
					// Copies the article's final delete operator to all nested articles: the
					// operator ID on a void, and zero on a restore.
					article.GetTransactionItems<TransArticle>()
						   .ForEach(art => art.SetDeleteOperatorID(this, article.DeleteOperatorID));
					PRM.CheckPromotionsToRecalculate(transaction, article);
				}
			}
			else if (item.ItemType == TransItem.ItemTypes.TransMenu)
			{
				// Menus follow the article rules without partial voids, redirection or
				// allergy-free restore. Their promotion check runs in every case.
				TransMenu menu = (TransMenu)item;
				if (menu.Deleted)
				{
					if (menu.DeletedInThisSession)
					{
						if (!CheckDietaryLists(menu, Trl.T("WARNING!!!\nThe customer is allergic to the item\n\n{0}-{1}\n\nDo you want to unvoid this item from the transaction?", menu.Data.Code, menu.Data.Description)))
						{
							return new ErrorResult<bool>(MessageTypes.Error);
						}

						// A menu whose price level is not compliant with the transaction's price
						// level cannot be restored.
						if (menu.OwnerTransaction != null && menu.OwnerTransaction.Pricelevel is not null
							&& !DB.AreCompliantPricelevels(menu.GetPricelevelID(this), menu.OwnerTransaction.Pricelevel, out _))
						{
							item.ClearSelection(this);
							RefreshTransactionItems(false);
							return new ErrorResult<bool>(MessageTypes.Error);
						}

						LogItemOperationToJournal(item, LogItemOperationType.ResumeVoidItem, quavorixOperator, transaction);
						menu.SetDeleteOperatorID(this, 0);
						menu.SupervisorID = 0;
						transaction?.Subsidy?.RefreshSubsidizedFlags(this);
					}
				}
				else
				{
					LogItemOperationToJournal(item, LogItemOperationType.VoidItem, quavorixOperator, transaction);
					menu.SetDeleteOperatorID(this, quavorixOperator.ID);
					menu.SupervisorID = PermissionGranterID(voidPermission);

					menu.Subsidized = false;

					if (refreshUI)
						UpdateDisplays(d => d.VoidItem(menu));

					for (int i = menu.SubItemsCount - 1; i >= 0; i--)
					{
						if (menu[i] is TransDiscount)
							menu.DeleteItem(this, menu[i], true);
					}
				}

				PRM.CheckPromotionsToRecalculate(transaction, menu);
			}
			else if (item.ItemType == TransItem.ItemTypes.TransManualTax)
			{
				// A manual tax restores whenever it is deleted, with no same-session check and no
				// display update.
				TransManualTax manualTax = (TransManualTax)item;
				if (manualTax.Deleted)
				{
					LogItemOperationToJournal(item, LogItemOperationType.ResumeVoidItem, quavorixOperator, transaction);
					manualTax.SetDeleteOperatorID(this, 0);
				}
				else
				{
					LogItemOperationToJournal(item, LogItemOperationType.VoidItem, quavorixOperator, transaction);
					manualTax.SetDeleteOperatorID(this, quavorixOperator.ID);
					if (refreshUI)
						UpdateDisplays(d => d.VoidItem(manualTax));
				}
			}
			else if (item.ItemType == TransItem.ItemTypes.TransArticleComment)
			{
				// An article comment restores only if it was deleted in this session.
				TransArticleComment artComment = (TransArticleComment)item;
				if (artComment.Deleted)
				{
					if (artComment.DeletedInThisSession)
					{
						LogItemOperationToJournal(item, LogItemOperationType.ResumeVoidItem, quavorixOperator, transaction);
						artComment.SetDeleteOperatorID(this, 0);
					}
				}
				else
				{
					LogItemOperationToJournal(item, LogItemOperationType.VoidItem, quavorixOperator, transaction);
					artComment.SetDeleteOperatorID(this, quavorixOperator.ID);
					if (refreshUI)
						UpdateDisplays(d => d.VoidItem(artComment));
				}
			}

			// Early returns above skip this, so an aborted void leaves the selection in place.
			// Totals and the list are refreshed only when refreshUI is set.
			item.ClearSelection(this);
			if (refreshUI)
			{
				transaction.CalculateTransTotal(this);
				RefreshTransactionItems(true);
			}

			// Only a run that recorded no error reports success and calls AfterVoidItem.
			if (returnValue == null)
			{
				returnValue = new SuccessResult<bool>(true);

				PM.AfterVoidItem(transaction, item);
			}

			return returnValue;
		}

		private void AuditArticleVoiding(TransArticle article)
		{
			// Holds "Voided" or "Unvoided" depending on article.Deleted at call time.
			var unvoid = article.Deleted ? "Voided" : "Unvoided";
			// Logs under the current operator's ID, or 0 if there is none. The activity depends on
			// whether the article was printed.
			this.AuditLogManager.Log(default(long?), article.OwnerTransaction?.TransNum, article.OwnerTransaction?.GetTransDate(this), Core.DataClasses.LogActivityType.FrontEnd,
					article.GetWasPrinted(this) ? LogActivity.VoidPrintedArticle : LogActivity.VoidNeverPrintedArticle,
					 $"{unvoid} {article.GetSafeQuantity(this)} article {article.Code} {article.GetDescription(this)}, total:  {article.GetTotalDiscountedPrice(this)}",
		        CurrentOperator?.ID ?? 0,
					 GetProductVersion());
		}
		#endregion

		/// <summary>
		/// This and the next causal members only forward to Services.CausalManager, passing this
		/// logic instance where the manager takes one.
		/// </summary>
		public bool HasTheSameCausalSet(int causalId, DbArticleCausal.Types causalType, ArticleCausalData articleCausalData)
		{
			return Services.CausalManager.HasTheSameCausalSet(causalId, causalType, articleCausalData);
		}

		public IResult<bool> RemoveTransactionItemCausal(Transaction transaction, TransArticle article, int causalId, DbArticleCausal.Types causalType)
		{
			return Services.CausalManager.RemoveArticleCausal(this, transaction, article, causalId, causalType);
		}

		public IResult<bool> SetTransactionItemCausal(Transaction transaction, TransItem item, DbArticleCausal causal)
		{
			// Only the causal's ID and type are passed on, with the last flag fixed to false.
			return Services.CausalManager.SetArticleCausal(this, transaction, item, causal.ID, causal.CausalType, false);
		}

		public IResult<bool> RemoveTransactionCausal(Transaction transaction, int causalId, DbArticleCausal.Types causalType)
		{
			return Services.CausalManager.RemoveTransactionCausal(this, transaction, causalId, causalType);
		}

		public IResult<bool> SetTransactionCausal(Transaction transaction, int causalId, DbArticleCausal.Types causalType)
		{
			return Services.CausalManager.SetTransactionCausal(this, transaction, causalId, causalType);
		}

		#endregion Voids

		#region Loads/Unloads

		#region Article and Menu load/unload

		/// <summary>
		/// Routes to the whole-transaction or single-article path and hands the result to
		/// ResultManager.Manage instead of returning it.
		/// </summary>
		internal void ProcessArticleCausal(Transaction transaction, int causalID, DbArticleCausal.Types causalType, bool wholeTransaction, bool applyOnLastArticle)
		{
			IResult<bool> result = new SuccessResult<bool>(true);

			if (!wholeTransaction)
			{
				result = ProcessCausalOnArticle(transaction, causalID, causalType, applyOnLastArticle);
			}
			else
			{
				result = ProcessCausalOnTransaction(transaction, causalID, causalType);
			}

			ResultManager.Manage(result);
		}
		internal IResult<bool> ProcessCausalOnArticle(Transaction transaction, int causalID, DbArticleCausal.Types causalType, bool applyOnLastArticle)
		{
			IResult<bool> result = new SuccessResult<bool>(true);

			TransItem item = null;
			if (applyOnLastArticle == false)
			{
				// Without applyOnLastArticle the currently selected item is used.
				item = transaction.GetSelected();
			}
			else
			{
				// Scans backwards for the last article or menu. If none exists, item ends as the
				// first sub-item whatever its type, or null when there are no sub-items.
				for (int i = transaction.SubItemsCount - 1; i >= 0; i--)
				{
					item = transaction[i];
					if (item is TransArticle || item is TransMenu)
					{
						break;
					}
				}
			}

			result = Services.CausalManager.SetArticleCausal(this, transaction, item, causalID, causalType, applyOnLastArticle);

			if (!result.IsSuccessful)
			{
				// A failure is rewrapped as a warning carrying the same message.
				result = new ErrorResult<bool>(result.ResultMessage, MessageTypes.Warning, true);
			}

			item?.ClearSelection(this);

			RefreshTransactionItems(false);

			return result;
		}

		/// <summary>
		/// Acts as a toggle. When the transaction already has a causal, it is removed whatever
		/// causalID is passed. Otherwise the causal is looked up and applied, and a failed lookup
		/// returns success with nothing changed.
		/// </summary>
		internal IResult<bool> ProcessCausalOnTransaction(Transaction transaction, int causalID, DbArticleCausal.Types causalType)
		{
			var result = new SuccessResult<bool>(true);

			// The permission is fetched up front but only used to record the granter when a causal
			// is applied.
			var permissionCausal = Services.CausalManager.GetCausalPermission(causalType, true);
			// All promotions are flagged for recalculation before either branch runs.
			transaction.SetCalculateAllPromotions(this, true);

			DbArticleCausal causal;
			if (transaction.ArticleCausal != null)
			{
				causal = null;
			}
			else
				causal = Services.CausalManager.GetArticleCausal(this, causalID, causalType).ResultObject;

			if (causal == null)
			{
				if (transaction.ArticleCausal == null)
					return result;

				causal = transaction.ArticleCausal.Causal;
				var message = transaction.ArticleCausal.Causal.CausalType == DbArticleCausal.Types.Offer
					? Trl.TS("offer canceled")
					: Trl.TS("discard canceled");

				transaction.SetArticleCausal(this, null);
				transaction.SupervisorID = 0;
				var totalBeforeRecalculate = transaction.Total;
				// This flag is always true here, so the journal shows the total after
				// recalculation. For example, a total that goes from 0 back to 12.50 is journaled
				// as 12.50.
				var transactionActuallyUpdated = true;

				UserDisplay.ArticleCausal(causal, transactionActuallyUpdated, true);

				PRM.CheckPromotionsToRecalculate(transaction);

				transaction.CalculateTransTotal(this);
				if (transactionActuallyUpdated)
				{
					totalBeforeRecalculate = transaction.Total;
				}
				JM.JournalTime(this, Trl.TS("Transaction {0}. Total amount: {1:N}", message, totalBeforeRecalculate));
				RefreshTransactionItems(false);
			}
			else
			{
				var totalBeforeRecalculate = transaction.Total;
				// The causal is recorded with the current operator, and the supervisor is the
				// granter of the causal permission.
				transaction.SetArticleCausal(this, new ArticleCausalData(causal, CurrentOperator.ID));
				transaction.SupervisorID = PermissionGranterID(permissionCausal);
				for (int i = 0; i < transaction.SubItemsCount; i++)
				{
					var item = transaction[i];
					if (item.ItemType == TransItem.ItemTypes.TransArticle || item.ItemType == TransItem.ItemTypes.TransMenu)
					{
						// Existing discounts on each top-level article and menu are deleted when a
						// transaction-wide causal is applied.
						for (int j = item.SubItemsCount - 1; j >= 0; j--)
						{
							if (item[j].ItemType == TransItem.ItemTypes.TransDiscount)
								item.DeleteItem(this, item[j], true);
						}
					}
				}

				var message = causal.CausalType == DbArticleCausal.Types.Offer ? Trl.TS("offered") : Trl.TS("discarded");
				// This flag is always false, so the journal keeps the total read before the causal
				// was set.
				var transactionActuallyUpdated = false;
				UserDisplay.ArticleCausal(causal, transactionActuallyUpdated, true);

				PRM.CheckPromotionsToRecalculate(transaction);
				transaction.CalculateTransTotal(this);

				// The update message will contain the total without the promotions - transaction.Total
				if (transactionActuallyUpdated)
				{
					totalBeforeRecalculate = transaction.Total;
				}
				JM.JournalTime(this, Trl.TS("Transaction {0}. Total amount: {1:N}", message, totalBeforeRecalculate));
				RefreshTransactionItems(false);
			}
			return result;
		}

		/// <summary>
		/// Maps the two flags to a journal operation type, for example resume with offered gives
		/// ResumeOfferItem, and logs it against the item's own transaction.
		/// </summary>
		public void LogOperationToJournal(TransItem item, bool offered, bool resume = false)
		{
			LogItemOperationType type;
			if (resume)
			{
				if (offered)
					type = LogItemOperationType.ResumeOfferItem;
				else
					type = LogItemOperationType.ResumeDiscardItem;
			}
			else
			{
				if (offered)
					type = LogItemOperationType.OfferItem;
				else
					type = LogItemOperationType.DiscardItem;
			}

			LogItemOperationToJournal(item, type, item.OwnerTransaction);
		}

		#endregion

		#endregion

		#region Other Methods

		/// <summary>
		/// Check dietary lists before voiding and unvoiding an item.
		/// </summary>
		/// <param name="item"></param>
		/// <param name="code"></param>
		/// <param name="description"></param>
		/// <returns></returns>
		public bool CheckDietaryLists(TransItem item, string code, string description)
		{
			// Builds the "reactivate" warning from the given code and description and asks through
			// the title-based overload.
			string title = Trl.T("WARNING!!!\nThe customer is allergic to the item\n\n{0}-{1}\n\nDo you want to reactivate this item from the transaction?", code, description);
			return CheckDietaryLists(item, title);
		}

		#endregion

		public IResult<bool> SetTransactionComment(Transaction transaction)
		{
			return ProcessTransCommentKey(transaction);
		}

		#region Public Methods

		/// <summary>
		/// Wrapper that copies the updated ages from the result back into the ref arguments.
		/// </summary>
		internal bool IsCustomerAgeValid(DbArticle article, ref int currentCustomerAge, ref int maxCheckAge, DateTime customerBirthDate)
		{
			var result = this.IsCustomerAgeValid(article, customerBirthDate, currentCustomerAge, maxCheckAge);
			currentCustomerAge = result.CurrentCustomerAge;
			maxCheckAge = result.MaxCheckAge;
			return result.AgeIsValid;
		}

		internal QUAVORIX.FrontEnd.BusinessLogic.Managers.CustomerAgeManager.AgeValidityResult IsCustomerAgeValid(DbArticle dbArticle, DateTime customerBirthDate, int currentCustomerAge, int maxCheckAge)
		{
			// Gathers the four group IDs and the subsidy group, ignoring zeros and groups without
			// an age rule.
			var allGroups = new List<int>() { dbArticle.GroupAID, dbArticle.GroupBID, dbArticle.GroupCID, dbArticle.GroupDID, dbArticle.SubsidyGroupID };
			var groupsAge = allGroups.Where(groupId => groupId != 0 && GroupsToCheckAge.ContainsKey(groupId)).ToList();
			if (groupsAge.Any())
			{
				// The highest matching group ID decides the minimum age, not the highest age. For
				// example, with groups 3 and 7 both configured, group 7's age applies.
				var minimumAge = GroupsToCheckAge[groupsAge.Max()];
				return Services.CustomerAgeManager.Check(this, customerBirthDate, currentCustomerAge, maxCheckAge, minimumAge);
			}
			// With no age-checked group, the article is valid and the ages pass through unchanged.
			return new QUAVORIX.FrontEnd.BusinessLogic.Managers.CustomerAgeManager.AgeValidityResult(currentCustomerAge, maxCheckAge, true);
		}

		internal IResult<TransArticle> ManageArticleWeight(DbArticle article, bool interactive, decimal tare, TransArticle art, bool barcodeTare, Transaction transaction)
		{
			// Overwrites the tare on the DbArticle passed in.
			article.Tare = tare;

			var beforeGetArticleWeightArgs = PM.BeforeGetArticleWeight(art);
			decimal unitMeasureXchange = art.GetMeasureUnit(this).InputFactor;
			// The tare is converted by the unit's input factor. For example, a tare of 100 with a
			// factor of 1000 gives 0.1.
			WeightInfo weightInfo = new WeightInfo(tare / unitMeasureXchange, art.GetUnitPrice(this));
			weightInfo.BarcodeTare = barcodeTare;
			weightInfo.ArticleDescription = article.Description;

			if (beforeGetArticleWeightArgs.KeypadResult == null)
			{
				// Ensures ManageWeight always receives a KeypadResult instance.
				beforeGetArticleWeightArgs.KeypadResult = new UserInterface.Interfaces.KeypadResult();
			}
			var manageWeightResult = Services.WeightManager.ManageWeight(this, article, interactive, beforeGetArticleWeightArgs.WeightSet, beforeGetArticleWeightArgs.AbortOperation, weightInfo, art, beforeGetArticleWeightArgs.KeypadResult, tare, unitMeasureXchange, transaction);

			if (manageWeightResult.IsSuccessful == false)
			{
				return manageWeightResult;
			}
			art = manageWeightResult.ResultObject;
			// art now refers to the result's object, so zeroing its quantity is visible to the
			// caller, even though the result is still returned as successful.
			if (CheckMaxLineAmount(art) == false)
			{
				art.SetNotCountedQty(this, 0);
			}
			return manageWeightResult;
		}

		#region Deletes/Resumes

		/// <summary>
		/// Each overload fills defaults: shopCode null, forceSingleShop false, interactive true.
		/// </summary>
		public bool DeleteOrResumeTransaction(TransactionResumeData.DeleteTypes deleteType, int transNum, DateTime transDate, int foundSplitNum, int tillID)
		{
			return this.DeleteOrResumeTransaction(deleteType, transNum, transDate, foundSplitNum, tillID, null);
		}

		public bool DeleteOrResumeTransaction(TransactionResumeData.DeleteTypes deleteType, int transNum, DateTime transDate, int foundSplitNum, int tillID, string shopCode)
			=> this.DeleteOrResumeTransaction(deleteType, transNum, transDate, foundSplitNum, tillID, shopCode, false);

		public bool DeleteOrResumeTransaction(TransactionResumeData.DeleteTypes deleteType, int transNum, DateTime transDate, int foundSplitNum, int tillID, string shopCode, bool forceSingleShop)
			=> this.DeleteOrResumeTransaction(deleteType, true, transNum, transDate, foundSplitNum, tillID, shopCode, forceSingleShop);

		public bool DeleteOrResumeTransaction(TransactionResumeData.DeleteTypes deleteType, bool interactive, int transNum, DateTime transDate, int foundSplitNum, int tillID, string shopCode)
			=> this.DeleteOrResumeTransaction(deleteType, interactive, transNum, transDate, foundSplitNum, tillID, shopCode, false);

		public bool DeleteOrResumeTransaction(TransactionResumeData.DeleteTypes deleteType, bool interactive, int transNum, DateTime transDate, int foundSplitNum, int tillID, string shopCode, bool forceSingleShop)
		{
			// CurrentTransaction is passed by ref, so the manager can replace the current
			// transaction. The search date is MinValue, the delete stamp uses the current operator
			// and SystemTime, and the request is never external.
			return DeleteResumeTransaction.DeleteResumeManager.DeleteOrResumeTransaction(
				bl: this,
				destTransaction: ref this.CurrentTransaction,
				searchSolarDate: DateTime.MinValue,
				transNum: transNum,
				deleteOperatorId: CurrentOperator.ID,
				deleteTimeStamp: SystemTime,
				transDate: transDate,
				deleteType: deleteType,
				interactive: interactive,
				externalRequest: false,
				foundSplitNum: foundSplitNum,
				tillId: tillID,
				shopCode: shopCode,
				forceSingleShop: forceSingleShop);
		}

		/// <summary>
		/// Forwards with DateTime.MinValue as the transaction date.
		/// </summary>
		[Obsolete("This method is obsolete, use the overload with transDate.")]
		public bool DeleteOrResumeTransaction(TransactionResumeData.DeleteTypes deleteType, int transNum, int foundSplitNum, int tillID)
		{
			return this.DeleteOrResumeTransaction(deleteType, transNum, DateTime.MinValue, foundSplitNum, tillID);
		}

		/// <summary>
		/// These overloads default the search date to MinValue, the split number to 0 and the till
		/// to this till's ID.
		/// </summary>
		public Transaction DeleteTransaction(int transNum, int deleteOperatorId, DateTime deleteTimeStamp, DateTime transDate, TransactionResumeData.DeleteTypes deleteType, bool interactive)
		{
			return this.DeleteTransaction(DateTime.MinValue, transNum, deleteOperatorId, deleteTimeStamp, transDate, deleteType, interactive, false, 0, this.DB.Till.ID);
		}

		internal Transaction DeleteTransaction(int transNum, int deleteOperatorId, DateTime deleteTimeStamp, DateTime transDate, bool externalRequest)
		{
			// An external-request delete is always a non-interactive StornoTransaction.
			return this.DeleteTransaction(DateTime.MinValue, transNum, deleteOperatorId, deleteTimeStamp, transDate, TransactionResumeData.DeleteTypes.StornoTransaction, false, externalRequest, 0, this.DB.Till.ID);
		}
		public Transaction DeleteTransaction(DateTime searchSolarDate, int transNum, int deleteOperatorId, DateTime deleteTimeStamp, TransactionResumeData.DeleteTypes deleteType, bool interactive)
		{
			return this.DeleteTransaction(searchSolarDate, transNum, deleteOperatorId, deleteTimeStamp, DateTime.MinValue, deleteType, interactive, false, 0, this.DB.Till.ID);
		}

		public Transaction DeleteTransaction(DateTime searchSolarDate, int transNum, int deleteOperatorId, DateTime deleteTimeStamp, DateTime transDate, TransactionResumeData.DeleteTypes deleteType, bool interactive, bool externalRequest, int splitNum, int tillID)
			=> this.DeleteTransaction(searchSolarDate, transNum, deleteOperatorId, deleteTimeStamp, transDate, deleteType, interactive, externalRequest, splitNum, tillID, false);

		/// <summary>
		/// Ends the chain by adding a null shop code.
		/// </summary>
		public Transaction DeleteTransaction(DateTime searchSolarDate, int transNum, int deleteOperatorId, DateTime deleteTimeStamp, DateTime transDate, TransactionResumeData.DeleteTypes deleteType, bool interactive, bool externalRequest, int splitNum, int tillID, bool forceSingleShop)
			=> this.DeleteTransaction(searchSolarDate, transNum, deleteOperatorId, deleteTimeStamp, transDate, deleteType, interactive, externalRequest, splitNum, tillID, null, forceSingleShop);

		#endregion

		#endregion
	}
	#endregion
}
