/*
 * Carries out item-level work on a transaction: creating and closing it, changing quantity, price
 * and price level through manager services, deleting single lines, removing the customer, and
 * voiding one item or every article. Public bool and void wrappers pass the IResult of an internal
 * method through ResultManager.Manage, while the IResult overloads hand the raw result back to the
 * caller. Deletion first runs checks that return early, then a branch per item type either leaves
 * the item set, so it is deleted, or sets it to null, often recording a reason in blocking. Any
 * item still set is logged to the journal, removed, and the promotions and totals are
 * recalculated. Void-all sets IsVoidingAllArticles, resets promotions, voids menus and then
 * standalone articles, and closes the transaction only when no undeleted menu or article remains.
 */
using System;
using System.Linq;
using System.Security.Cryptography;
using Autofac;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Core.Debug;
using QUAVORIX.Core.Configuration;
using QUAVORIX.FrontEnd.BusinessLogic.Extensions;
using QUAVORIX.FrontEnd.BusinessLogic.Persistence;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.Promotion.Interop;

namespace QUAVORIX.FrontEnd.BusinessLogic
{
	///<summary>
	///Main Class for Transaction Logic
	///</summary>
	public partial class BLogic : MarshalByRefObject, IDisposable, Adapters.IArticleLogic, Adapters.IBarcodeLogic, Adapters.ITransactionLogic, Adapters.Repositories.IVersionRepository
	{
		/// <summary>
		/// Numbers the new transaction with the next transaction item counter, passes the till ID
		/// in both till positions along with the current operator, and copies this logic's
		/// bookkeeping date onto it.
		/// </summary>
		public Transaction CreateTransaction()
		{
			return new Transaction(
				DB.Counters.GetNextTransItemID(),
				DB.Till.ID,
				CurrentOperator,
				DB.Till.ID,
				this
			)
			{
				BookkeepingDate = BookkeepingDate
			};
		}

		/// <summary>
		/// Forwards to the three-argument overload with the fixed flags true and false.
		/// </summary>
		public bool CloseTransaction(Transaction transaction)
		{
			return CloseTransaction(transaction, true, false);
		}

		/// <summary>
		/// Asks the manager whether the quantity may change, gets the new quantity, then applies
		/// it; on refusal the check result itself is returned, so the caller sees its message.
		/// </summary>
		public Result.IResult<bool> ChangeQuantityItem(Transaction transaction, TransItem item)
		{
			Managers.ChangeQuantityManager.CanChangeQuantityResult canChangeQuantity = Services.ChangeQuantityManager.CanChangeQuantity(this, transaction, item);
			if (!canChangeQuantity.CanChangeQuantity)
			{
				return canChangeQuantity;
			}

			Managers.ChangeQuantityManager.QuantityResult quantity = Services.ChangeQuantityManager.GetQuantity(this, transaction, item);
			// Only the check step knows whether the item is weight-managed, so the flag is copied
			// onto the quantity before ChangeQuantity reads it.
			quantity.IsWeightManaged = canChangeQuantity.IsWeightManaged;

			return Services.ChangeQuantityManager.ChangeQuantity(this, transaction, item, quantity);
		}

		/// <summary>
		/// Uses the same check-then-apply order, but the check result is merged into the outcome so
		/// its content travels with the change result.
		/// </summary>
		public Result.IResult<bool> IncrementDecrementQuantityItem(Transaction transaction, TransItem item, bool isIncrement)
		{
			Managers.ChangeQuantityManager.CanChangeQuantityResult canChangeQuantity = Services.ChangeQuantityManager.CanIncrementDecrementQuantity(this, transaction, item);
			if (!canChangeQuantity.CanChangeQuantity)
			{
				return canChangeQuantity;
			}

			return Services.ChangeQuantityManager.IncrementDecrementQuantity(this, transaction, item, isIncrement).Merge(canChangeQuantity);
		}

		public Result.IResult<bool> ChangePriceItem(Transaction transaction, TransItem item)
		{
			return Services.PriceManager.ChangePrice(this, transaction, item);
		}

		/// <summary>
		/// Works on CurrentTransaction; ResultManager.Manage handles the result and the bool
		/// returned is its ResultObject.
		/// </summary>
		public bool DeleteTransactionItem(TransItem item, bool checkMacroRunning)
		{
			Result.IResult<bool> result = InternalDeleteTransactionItem(CurrentTransaction, item, checkMacroRunning);
			return Services.ResultManager.Manage(result).ResultObject;
		}

		/// <summary>
		/// Targets an explicit transaction and never checks whether a macro is running.
		/// </summary>
		private bool DeleteTransactionItem(TransItem item, Transaction transaction)
		{
			Result.IResult<bool> result = InternalDeleteTransactionItem(transaction, item, false);
			return Services.ResultManager.Manage(result).ResultObject;
		}

		/// <summary>
		/// Returns the result unmanaged, so the caller decides how its message is shown.
		/// </summary>
		public Result.IResult<bool> DeleteTransactionItem(Transaction transaction, TransItem item)
		{
			return InternalDeleteTransactionItem(transaction, item, false);
		}

		/// <summary>
		/// Core delete logic. After the early checks, each type branch signals refusal by setting
		/// item to null, sometimes with a reason in blocking. The common code at the end deletes
		/// any item still set and otherwise returns blocking or a generic error.
		/// </summary>
		private Result.IResult<bool> InternalDeleteTransactionItem(Transaction transaction, TransItem item, bool checkMacroRunning)
		{
			// tests on deleting of item
			Result.IResult<bool> blocking = null;
			// Customer, payment, subsidy and causal lines are exempt from the divide-into and
			// pre-print locks; every other item type is checked.
			if (item.ItemType != TransItem.ItemTypes.TransCustomer && item.ItemType != TransItem.ItemTypes.TransPayment && item.ItemType != TransItem.ItemTypes.TransSubsidy && item.ItemType != TransItem.ItemTypes.TransTransCausal)
			{
				if (MSM != null && MSM.DivideIntoInProgress)
				{
					blocking = new Result.ErrorResult<bool>(QUAVORIX.Translation.Trl.T("You cannot delete this item if 'Divide into' in progress."), true);
				}
				else if (transaction.PreprintCount > 0 && !CheckPermission("ModifyPreprintTransaction", true))
				{
					// When a pre-print exists and ModifyPreprintTransaction is not granted, an
					// item never pre-printed itself can still be deleted unless
					// LockPreprintedTransactions is granted. For example, transaction
					// PreprintCount 1, item PreprintCount 0, lock not granted: no block.
					if (item.PreprintCount != 0 || CheckPermission("LockPreprintedTransactions", true))
					{
						blocking = new Result.ErrorResult<bool>(QUAVORIX.Translation.Trl.T("You cannot delete this item after a pre-print has been performed"), true);
					}
				}
			}
			// Only these first blocks deselect the item and refresh the list before returning.
			if (blocking != null && !blocking.IsSuccessful)
			{
				item.Selected = false;
				RefreshTransactionItems(false);
				return blocking;
			}
			// Resumed lines cannot be deleted when the resume type denies adding items. Customer,
			// subsidy and causal lines are exempt, but here payments are not.
			if (item.Resumed && item.ItemType != TransItem.ItemTypes.TransCustomer && item.ItemType != TransItem.ItemTypes.TransSubsidy && item.ItemType != TransItem.ItemTypes.TransTransCausal
				&& transaction.ResumeType.IsDenyAddItems())
			{
				return new Result.ErrorResult<bool>(QUAVORIX.Translation.Trl.T("You cannot deleted a resumed transaction item"), true);
			}

			// A menu with a fractional quantity counts as split. For example, an owner quantity of
			// 1.5 rounds to 2, which differs from 1.5, so deleting one of its articles is refused.
			if(item.ItemType == TransItem.ItemTypes.TransArticle && item is TransArticle voidingArticle && voidingArticle.BelongsToMenu
				  && Math.Round(voidingArticle.OwnerMenu.GetQuantity(this)) != voidingArticle.OwnerMenu.GetQuantity(this))
			{
				return new Result.ErrorResult<bool>(QUAVORIX.Translation.Trl.T("Cannot delete an article from a splitted menu"), true);
			}

			// Frozen items are refused before any type branch is reached.
			if (item.IsFrozen())
			{
				item = null;
				return new Result.ErrorResult<bool>(QUAVORIX.Translation.Trl.T("Cannot delete a frozen item"), true);
			}
			else if (item is TransArticle || item is TransMenu)
			{
				// Without DeleteItem the item is dropped with no message of its own, so the
				// generic error at the end is returned.
				if (!CheckPermission("DeleteItem"))
				{
					item = null;
				}
				else
				{
					// Suspended content is checked only when the operator lacks
					// DeleteSuspendedItem; with that permission, suspended articles and menus
					// pass.
					if (!CheckPermission("DeleteSuspendedItem", true))
					{
						if (item.Suspended && item.ItemType == TransItem.ItemTypes.TransArticle)
						{
							item = null;
							Trace.Trc("Permission denied. Function={0}", "DeleteSuspendedItem");
							blocking = new Result.ErrorResult<bool>(QUAVORIX.Translation.Trl.T("You are not allowed to delete a suspended article"), true);
						}
						else if (item.ItemType == TransItem.ItemTypes.TransMenu)
						{
							// test if a suspended item is into the menu
							foreach (TransMenuItem menuItem in ((TransMenu)item)
								.GetTransactionItems<TransMenuItem>(true, null))
							{
								// Scans every article in every menu item; the first suspended one
								// nulls item and breaks the inner loop.
								foreach (TransArticle menuArticle in menuItem
									.GetTransactionItems<TransArticle>(true, null))
								{
									if (menuArticle.Suspended)
									{
										item = null;
										break;
									}
								}

								// Carries the inner break out of the outer loop.
								if (item == null)
								{
									break;
								}
							}

							// Item entered this branch non-null, so null here can only come from
							// the scan above.
							if (item == null)
							{
								Trace.Trc("Permission denied. Function={0}", "DeleteSuspendedItem");
								blocking =
								new Result.ErrorResult<bool>(QUAVORIX.Translation.Trl.T("You are not allowed to delete a menu containing suspended articles"), true);
							}
						}
					}
					if (item != null)
					{
						// Lines entered from a drink dispenser, as part of a set or as a subsidy,
						// and cover articles cannot be deleted on their own. No message is set, so
						// the generic error is returned.
						if (item.Entered == TransItem.EnterMode.DrinkDispenser || item.Entered == TransItem.EnterMode.PartOfSet || item.Entered == TransItem.EnterMode.Subsidy || (item is TransArticle a && a.IsCoverArticle))
						{ //Supplement/Remark
							item = null;
						}
						else
						{
							// Deleting another operator's line needs DeleteChangeItemsOfOtherOp;
							// when no operator is logged in, this check is skipped.
							if (CurrentOperator != null && item.OperatorID != CurrentOperator.ID && !CheckPermission("DeleteChangeItemsOfOtherOp"))
							{
								item = null;
							}
						}
					}
					if (item != null)
					{
						// Displays are told of the void here, before the common code below removes
						// the item.
						UpdateDisplays(delegate (PosDisplay display) { display.VoidItem(item); });
					}
				}
			}
			else if (item is TransSubsidy)
			{
				// In a running macro called with checkMacroRunning, the subsidy is removed without
				// asking; otherwise the operator must confirm, and a refusal drops the item.
				if (checkMacroRunning && MacroRunning)
				{
					UpdateDisplays(delegate (PosDisplay display) { display.SubsidyRemoved(); });
				}
				else if (MsgQuestion(QUAVORIX.Translation.Trl.T("Do you want to remove the subsidy?")))
				{
					UpdateDisplays(delegate (PosDisplay display) { display.SubsidyRemoved(); });
				}
				else
				{
					item = null;
				}
			}
			else if (item is TransPrepayment)
			{
				// A payment inside the prepayment whose card authorization was not manual blocks
				// removal, reported as Info.
				foreach (var itemDeeper in item.GetTransactionItems<TransPayment>(true)) //into the prepayment
				{
					if (itemDeeper.CreditCardAuthorization != null && !itemDeeper.CreditCardAuthorization.ManualAuthorization)
					{
						blocking = new Result.ErrorResult<bool>(QUAVORIX.Translation.Trl.T("It is not possible to remove a credit card prepayment already authorized"), messageType: Result.MessageTypes.Info, true);
						item = null;
						break;
					}
				}
			}
			else if (item is TransCustomer)
			{
				// Customer removal runs its own checks and confirmations. A false result is
				// returned as it is, while success lets the customer line continue to the common
				// deletion below.
				Result.IResult<bool> resultDeleteTransactionCustomer = InternalDeleteTransactionCustomer(transaction, item as TransCustomer, checkMacroRunning);

				if (!resultDeleteTransactionCustomer.ResultObject)
				{
					return resultDeleteTransactionCustomer;
				}
			}
			else if (item is TransTable)
			{
				// When the till forces table usage, the table line can never be removed.
				if (DB.Till.ForceTableUsage)
				{
					blocking = new Result.ErrorResult<bool>(QUAVORIX.Translation.Trl.T("It is not possible to remove the table because it is\nnecessary to have one assigned to the transaction!"), true);
					item = null;
				}
				else
				{
					bool remove = true;
					// Confirmation is skipped only when called with checkMacroRunning while a
					// macro runs.
					if (!checkMacroRunning || !MacroRunning)
					{
						remove = MsgQuestion(QUAVORIX.Translation.Trl.T("Do you want to remove the table?"));
					}

					if (remove)
					{
						string guid = "";
						// The suspension GUID comes from the table data when persistence is not
						// loaded, and from the transaction otherwise. A blank GUID means there is
						// no suspension to cancel, and only the table line is deleted.
						if (!PersistenceManager.IsLoaded())
						{
							guid = transaction.Table.Data.GUID;
						}
						else
						{
							guid = transaction.GetPersistenceGuid();
						}
						if (!string.IsNullOrWhiteSpace(guid))
						{
							// it is a transaction we can cancel
							if (CheckPermission(CurrentOperator.ID, "CancelSuspended"))
							{
								// remove persistence informations
								transaction.RemovePersistenceMarkers();

								// test if I can cancel the transaction on the table
								bool removeIt = true;
								// CheckDeleteSuspendedTable can set reopen; in the macro path
								// reopen stays false, so the suspension is cleared without asking.
								bool reopen = false;
								if (!checkMacroRunning || !MacroRunning)
								{
									removeIt = CheckDeleteSuspendedTable(true, out reopen);
								}
								else
								{
									Trace.Trc("DeleteTransactionItem called from Macro, automatically cancel transaction suspended on table");
								}

								// The suspended table is cleared only when removal was confirmed
								// and not turned into a reopen, and other parts are then notified
								// that suspended tables changed.
								if (removeIt && !reopen)
								{
									// Void of all lines (not already deleted) and message oper logs
									DBM.Suspensions.ClearSuspendTable(transaction.Table.Data, false,"DeleteTransaction1");
									CoordinEvent(BLogicEvents.SuspendedTablesChanged, true);
								}
							}
							else
							{
								// transaction locked but may still be deleted if there are no sales items (key transaction is deleted in DeleteTransactionItem())
								blocking = new Result.ErrorResult<bool>(true, QUAVORIX.Translation.Trl.T("The transaction suspended on the table was not deleted\nbecause you don't have the permission."), messageType: Result.MessageTypes.Warning, true);
								// Without CancelSuspended the suspension is still cleared when
								// this till created it and the transaction has no sale items. Item
								// stays set, so the table line is deleted in the common code
								// either way.
								if (transaction.Table.Data.CreationTillID == DB.Till.ID && !transaction.GetHasSaleItemsDefined(this))
								{
									DBM.Suspensions.ClearSuspendTable(transaction.Table.Data, false,"DeleteTransaction2");
									Trace.Trc("The operator has no grants for deleting the transaction but we delete it anyway because there are no sales item defined");
								}
							}
						}
					}
					else
					{
						item = null;
					}
				}
			}
			else if (item is TransCourseCaller)
			{
				// A course caller can be deleted until it has been suspended.
				if (item.Suspended)
				{
					blocking = new Result.ErrorResult<bool>(QUAVORIX.Translation.Trl.T("Cannot delete a course caller that has already been suspended"), messageType: Result.MessageTypes.Info, true);
					item = null;
				}
			}
			else if (item is TransPromotion || item.Owner is TransPromotion)
			{
				// Both promotion lines and any line owned by a promotion are refused.
				blocking = new Result.ErrorResult<bool>(QUAVORIX.Translation.Trl.T("Cannot delete a promotion element"), messageType: Result.MessageTypes.Info, true);
				item = null;
			}
			else if (item is TransPayment payment)
			{
				// Payments authorized immediately are deleted through the credit card manager, and
				// item is nulled so the common path does not delete them again. With blocking
				// unset, the generic error result is returned.
				if (payment.Data.AuthorizationImmediate && payment.CreditCardAuthorization != null)
				{
					CCM.DeleteCreditCardAuthorizedImmediate(transaction, (TransPayment)item);
					item = null;
				}
				else if (payment.CreditCardAuthorization != null && !payment.CreditCardAuthorization.ManualAuthorization)
				{
					// Other card payments with a non-manual authorization are refused as Info;
					// manual authorizations and uncarded payments fall through to deletion.
					blocking = new Result.ErrorResult<bool>(QUAVORIX.Translation.Trl.T("Cannot delete a credit card payment already authorized"), messageType: Result.MessageTypes.Info, true);
					item = null;
				}
			}

			if (item != null)
			{
				// The journal entry is written before the item is removed from the transaction.
				LogItemOperationToJournal(item, LogItemOperationType.DeleteItem, transaction);

				transaction.DeleteItem(this, item, true);

				string str = "";
				// Builds a trace line for articles, menus, discounts and manual promotions;
				// subsidy and payment lines instead trigger side effects and leave the message
				// empty.
				switch (item.ItemType)
				{
					case TransItem.ItemTypes.TransArticle:
						{
							TransArticle transArticle = (TransArticle)item;
							str = $"{transArticle.GetSafeQuantity(this)} x Article : {transArticle.Data.Code}-{transArticle.Data.Description}, Total price = {transArticle.GetTotalPrice(this)} was deleted.";
							break;
						}
					case TransItem.ItemTypes.TransMenu:
						{
							TransMenu transMenu = (TransMenu)item;
							str = $"{transMenu.GetQuantity(this)} x Menu : {transMenu.Data.Code}-{transMenu.Data.Description}, Total price = {transMenu.GetTotalPrice(this)} was deleted.";
							break;
						}
					case TransItem.ItemTypes.TransDiscount:
						{
							TransDiscount transDiscount = (TransDiscount)item;
							str = $"Discount : {transDiscount.Data.Code}-{transDiscount.Data.Description}, Total discount = {transDiscount.TotalDiscount} was deleted.";
							break;
						}
					case TransItem.ItemTypes.TransManualPromotion:
						{
							TransManualPromotion transManProm = (TransManualPromotion)item;
							str = $"Manual promotion : {transManProm.Data.Code}-{transManProm.Data.Description} was deleted.";
							// Passes true with the barcode that activated the removed manual
							// promotion to the whitelist status update.
							ChangeStatusOfVariableBarcodeCouponsInWhitelist(transManProm.ActivationVariableBarcode, true);
							break;
						}
					case TransItem.ItemTypes.TransSubsidy:
						// Requires the transaction to have a customer whenever a subsidy line is
						// deleted.
						transaction.Customer.Data.Subsidies.Clear();
						break;
					case TransItem.ItemTypes.TransPayment:
						// Refreshes the payment display with the amount still to pay after the
						// payment is gone.
						UpdateDisplays(delegate (PosDisplay display) { display.PaymentAndToPay(null, transaction.AmountToPay()); });
						break;
				}

				if (!string.IsNullOrEmpty(str))
				{
					Trace.Trc(str);
				}

				// The order matters. Promotions needing recalculation are marked, the voucher
				// difference is checked and the total recalculated, and only then are promotions
				// recalculated and the list refreshed.
				PRM.CheckPromotionsToRecalculate(transaction, false);
				transaction.CheckVoucherDifference(this, false);
				transaction.CalculateTransTotal(this);
				PRM.CalculatePromotions(transaction);
				RefreshTransactionItems(false);

				return new Result.SuccessResult<bool>(true);
			}
			
			if (blocking == null)
			{
				// A refusal without a specific reason becomes a plain Error result.
				blocking = new Result.ErrorResult<bool>(messageType: Result.MessageTypes.Error);
			}

			return blocking;
		}

		/// <summary>
		/// Works on CurrentTransaction and returns the managed ResultObject.
		/// </summary>
		public bool DeleteTransactionCustomer(TransCustomer customerToRemove, bool checkMacroRunning)
		{
			Result.IResult<bool> result = InternalDeleteTransactionCustomer(CurrentTransaction, customerToRemove, checkMacroRunning);
			return Services.ResultManager.Manage(result).ResultObject;
		}

		/// <summary>
		/// Checks in order: authorized card payments, processed prepayments, confirmation, then any
		/// suspension. A null customer leaves removeIt false and yields the generic error.
		/// </summary>
		private Result.IResult<bool> InternalDeleteTransactionCustomer(Transaction transaction, TransCustomer customerToRemove, bool checkMacroRunning)
		{
			bool removeIt = customerToRemove != null;
			Result.IResult<bool> result;
			if (removeIt) // customer group ticket calling
			{
				// A payment anywhere under the customer whose card authorization was not manual
				// blocks removal.
				foreach (var item in customerToRemove.GetTransactionItems<TransPayment>(true))
				{
					if (item.CreditCardAuthorization != null && !item.CreditCardAuthorization.ManualAuthorization)
					{
						return new Result.ErrorResult<bool>(QUAVORIX.Translation.Trl.T("It is not possible to remove the customer because it has\na credit card prepayment already authorized"), messageType: Result.MessageTypes.Info, true);
					}
				}
			}

			if (removeIt && customerToRemove != null) // customer card already charged
			{
				// Any prepayment under the customer that has already been processed blocks
				// removal.
				if (customerToRemove.GetTransactionItems<TransPrepayment>(true).Any(tp => tp.HasBeenProcessed))
				{
					return new Result.ErrorResult<bool>(QUAVORIX.Translation.Trl.T("It is not possible to remove the customer\nbecause customer card already charged!"), messageType: Result.MessageTypes.Info, true);
				}
			}

			if (removeIt) // ask confirmation
			{
				// Confirmation is skipped only when called with checkMacroRunning while a macro
				// runs.
				if (!checkMacroRunning || !MacroRunning)
				{
					removeIt = MsgQuestion(QUAVORIX.Translation.Trl.T("Do you want to remove the customer?"));
				}
			}

			result = null;
			if (removeIt)
			{
				// A set SuspendedCardNum means the transaction is held in suspension and must be
				// cancelled or kept before the customer goes.
				if (transaction.SuspendedCardNum != null)
				{
					// a transaction is suspended on table or on customer, ask it we can delete the transaction
					if (CheckPermission(CurrentOperator.ID, "CancelSuspended"))
					{
						// the operator is authorized to cancel a suspended transaction, but ask him first
						bool cancel = true;
						// In the macro path cancel stays true, so the suspension is cleared
						// automatically.
						if (!checkMacroRunning || !MacroRunning)
						{
							cancel = MsgQuestion(QUAVORIX.Translation.Trl.T("Do you want to cancel the transaction suspended on customer?"));
						}
						else
						{
							Trace.Trc("DeleteTransactionItem called from Macro, automatically cancel transaction suspended on customer");
						}

						if (cancel)
						{
							DBM.Suspensions.ClearSuspendedCustomer(transaction, false);
						}
						else
						{
							// Declining to cancel the suspension aborts the whole customer
							// removal.
							return new Result.ErrorResult<bool>(messageType: Result.MessageTypes.Error);
						}
					}
					else
					{
						// transaction locked but may still be deleted if there are no sales items (key transaction is deleted in DeleteTransactionItem())
						result = new Result.ErrorResult<bool>(true, QUAVORIX.Translation.Trl.T("The transaction suspended on customer was not deleted\nbecause you don't have the permission."), messageType: Result.MessageTypes.Warning, true);
					}
				}

				// If RemoveCustomer fails, a generic error is returned; on success the
				// missing-permission warning set above is replaced by success.
				if (!transaction.RemoveCustomer(this, true))
				{
					return new Result.ErrorResult<bool>(messageType: Result.MessageTypes.Error);
				}

				SetCustomerLanguage("", transaction);
				// Displays are notified only after the customer is actually removed.
				UpdateDisplays(delegate (PosDisplay display) { display.CustomerRemoved(); });
				result = new Result.SuccessResult<bool>(true);
			}

			if (result == null)
			{
				result = new Result.ErrorResult<bool>(messageType: Result.MessageTypes.Error);
			}

			return result;
		}

		/// <summary>
		/// Applies to the selected item of the current transaction; the result is managed and
		/// nothing is returned.
		/// </summary>
		public void SetNewPricelevel(int pricelevelId, bool showConfirmationMessage, bool skipConversion)
		{
			Result.IResult<bool> result = ChangePricelevel(CurrentTransaction, CurrentTransaction.GetSelected(), pricelevelId, skipConversion, showConfirmationMessage);

			Services.ResultManager.Manage(result);
		}

		/// <summary>
		/// Passes no item, with skipConversion set to true.
		/// </summary>
		public bool ChangePricelevel(DbPricelevel newPricelevel, bool showConfirmationMessage)
		{
			Result.IResult<bool> result = ChangePricelevel(CurrentTransaction, null, newPricelevel, true, showConfirmationMessage);

			return Services.ResultManager.Manage(result).ResultObject;
		}

		/// <summary>
		/// Passes skipConversion as true and returns the managed ResultObject.
		/// </summary>
		public bool ChangePricelevel(TransItem selectedItem, DbPricelevel newPricelevel, bool showConfirmationMessage)
		{
			Result.IResult<bool> result = ChangePricelevel(CurrentTransaction, selectedItem, newPricelevel, true, showConfirmationMessage);

			return Services.ResultManager.Manage(result).ResultObject;
		}

		public Result.IResult<bool> ChangePricelevel(Transaction transaction, TransItem item, int pricelevelID, bool skipConversion, bool askConfirmation)
		{
			// skipConversion is used both for this lookup and for the change itself; an unknown ID
			// returns an error naming that ID.
			DbPricelevel pricelevel = DB.GetPricelevelByID(pricelevelID, skipConversion);
			if (pricelevel == null)
			{
				return new Result.ErrorResult<bool>(QUAVORIX.Translation.Trl.T("Cannot find pricelevel with ID {0}", pricelevelID), true);
			}

			return ChangePricelevel(transaction, item, pricelevel, skipConversion, askConfirmation);
		}

		public Result.IResult<bool> ChangePricelevel(Transaction transaction, TransItem item, DbPricelevel pricelevel, bool skipConversion, bool askConfirmation)
		{
			return Services.PricelevelManager.ChangePriceLevel(this, transaction, item, pricelevel, skipConversion, askConfirmation);
		}

		/// <summary>
		/// Backed by a field that VoidAllArticlesAndClose sets for the length of its run.
		/// </summary>
		public bool IsVoidingAllArticles
		{
			get
			{
				return valueOfIsVoidingAllArticles;
			}
			set
			{
				valueOfIsVoidingAllArticles = value;
			}
		}

		/// <summary>
		/// Refuses only supplements; a null or non-article item passes.
		/// </summary>
		private bool CanVoidTransArticle(TransArticle transArticle)
		{
			if (transArticle?.IsSupplement == true)
				return false;
			return true;
		}

		/// <summary>
		/// Asks for confirmation and refreshes the UI.
		/// </summary>
		public void VoidItem(TransItem item, string voidPermission)
		{
			VoidItem(CurrentTransaction, CurrentOperator, item, voidPermission, true, true);
		}

		public void VoidItem(TransItem item, string voidPermission, bool askConfirmation, bool refreshUI = true)
		{
			VoidItem(CurrentTransaction, CurrentOperator, item, voidPermission, askConfirmation, refreshUI);
		}

		public void VoidArticle(Transaction transaction, TransItem item, DbOperator quavorixOperator, bool refreshUI)
		{
			// Returns silently, with no message, when VoidArticle is not granted or the item is a
			// supplement.
			if (!CheckPermission("VoidArticle") || !CanVoidTransArticle(item as TransArticle))
				return;

			// to prevent that the void of supplements causes CalculateAllPromotions to run multiple times
			SupplementsManager.RemoveArticlesSupplementsOnVoidingItem(item);

			// The supplements are set aside before this void and reactivated after it, so the void
			// sits between those two calls.
			Result.IResult<bool> result = InternalVoidArticle(transaction, quavorixOperator, item, refreshUI);
			ResultManager.Manage(result);

			// ISU-1575: allow to set the supplements as highlighted again on UI
			SupplementsManager.ReactivateSupplementsOnVoidedItem(item);
		}

		/// <summary>
		/// Uses the current operator and refreshes the UI, but skips the permission and supplement
		/// checks done in VoidArticle; the result is returned unmanaged.
		/// </summary>
		public Result.IResult<bool> VoidTransactionArticle(Transaction transaction, TransArticle article)
		{
			return InternalVoidArticle(transaction, CurrentOperator, article, true);
		}

		/// <summary>
		/// Runs non-interactively, returns the result unmanaged, and leaves IsVoidingAllArticles
		/// unchanged.
		/// </summary>
		public Result.IResult<bool> VoidAllTransactionArticles(Transaction transaction)
		{
			return InternalVoidAllArticlesAndClose(transaction, CurrentOperator, false);
		}


		/// <summary>
		/// The finally block clears IsVoidingAllArticles even if the void throws.
		/// </summary>
		public bool VoidAllArticlesAndClose(Transaction transaction, DbOperator quavorixOperator, bool interactive)
		{
			try
			{
				IsVoidingAllArticles = true;
				Result.IResult<bool> result = InternalVoidAllArticlesAndClose(transaction, quavorixOperator, interactive);
				return ResultManager.Manage(result).ResultObject;
			}
			finally
			{
				IsVoidingAllArticles = false;
			}
		}

		public bool VoidAllArticles(Transaction transaction, DbOperator quavorixOperator, bool refreshUI = true)
		{
			Result.IResult<bool> result = InternalVoidAllArticles(transaction, quavorixOperator, refreshUI);
			return ResultManager.Manage(result).ResultObject;
		}

		/// <summary>
		/// isVoidAll is set to true only by the void-all loops below.
		/// </summary>
		public void VoidItem(Transaction transaction, DbOperator quavorixOperator, TransItem item, string voidPermission, bool askConfirmation, bool refreshUI = true, bool isVoidAll = false)
		{
			Result.IResult<bool> result = InternalVoidItem(transaction, quavorixOperator, item, voidPermission, askConfirmation, refreshUI, isVoidAll);
			ResultManager.Manage(result);
		}

		private Result.IResult<bool> InternalVoidAllArticlesAndClose(Transaction transaction, DbOperator quavorixOperator, bool interactive)
		{
			Result.IResult<bool> result;
			bool completelyVoid = false;
			// The original promotion setting is saved so the finally block can restore it when the
			// transaction is not closed.
			bool oldCalculateAllPromo = transaction.CalculateAllPromotions;

			try
			{
				if (!CheckPermission("VoidArticle"))
				{
					return new Result.ErrorResult<bool>(messageType: Result.MessageTypes.Error);
				}

				Trace.Trc("Voids all transaction items");
				// If the operator declines, a running macro is aborted and an error is returned.
				if (interactive && !MsgQuestion(QUAVORIX.Translation.Trl.T("Do you really want to cancel the transaction?")))
				{
					if (MacroRunning)
					{
						AbortMacro = true;
					}

					return new Result.ErrorResult<bool>($"Void all transaction items cancelled", false);
				}

				transaction.ResetPromotions(this, DbMenu.DeconstructionContext.NotSpecified); // the void must not be affected by previously deconstructed menus
				result = InternalVoidAllArticles(transaction, quavorixOperator);
				// The total is recalculated after the voids and before the lines are checked.
				transaction.CalculateTransTotal(this);

				RefreshTransactionItems(false);

				// If all articles are void and if an operator is currently connected, close transaction
				completelyVoid = true;
				// completelyVoid stays true only if every menu and every article is deleted. Each
				// loop marks lines selected as it goes and stops at the first undeleted one, so a
				// transaction with no menus or articles also counts as void.
				foreach (TransMenu item in transaction.GetTransactionItems<TransMenu>(true))
				{
					item.Selected = true;
					if (!item.Deleted)
					{
						completelyVoid = false;
						break;
					}
				}

				if (completelyVoid)
				{
					foreach (TransArticle item in transaction.GetTransactionItems<TransArticle>(true))
					{
						item.Selected = true;
						if (!item.Deleted)
						{
							completelyVoid = false;
							break;
						}
					}
				}

				// The transaction is closed only when everything is void and an operator is given;
				// otherwise a warning is merged into the result.
				if (completelyVoid && quavorixOperator != null)
				{
					ProcessResetPayments(transaction);
					CloseTransaction(transaction);
				}
				else
				{
					string msg = QUAVORIX.Translation.Trl.T("Not all articles in the transaction are void. The transaction is not closed.");
					result = result.Merge(new Result.ErrorResult<bool>(true, msg, messageType: Result.MessageTypes.Warning, interactive));
				}

				if (!CloseApplicationInProgress)
				{
					// The display is updated unless the application is closing.
					UpdateDisplays(delegate (PosDisplay Display) { Display.DisplayCenter(QUAVORIX.Translation.Trl.T("Void all")); });
				}
			}
			finally
			{
				// restore the all promotions as set by calling tender
				if (!completelyVoid && quavorixOperator != null)
				{
					// The saved promotion setting is restored only when the transaction stayed
					// open.
					transaction.SetCalculateAllPromotions(this, oldCalculateAllPromo);
				}
			}

			return result;
		}

		/// <summary>
		/// Checks its arguments, writes audit entries, voids undeleted menus and then standalone
		/// articles, and finally resets payments and the guest count.
		/// </summary>
		private Result.IResult<bool> InternalVoidAllArticles(Transaction transaction, DbOperator quavorixOperator, bool refreshUI = true)
		{
			if (transaction == null)
			{
				return new Result.ErrorResult<bool>("VoidAllArticles error: transaction must be assigned");
			}

			if (quavorixOperator == null)
			{
				return new Result.ErrorResult<bool>("VoidAllArticles error: quavorixOperator must be assigned");
			}

			// The audit message reads the total of the transaction passed in.
			string message = $"Transaction total: {transaction.Total}";
			// The audit entry records the current operator's ID, not that of the operator passed
			// in.
			AuditLogManager.Log(null, null, null, LogActivityType.FrontEnd, LogActivity.VoidAllTransactionItems, message, CurrentOperator?.ID, GetProductVersion());

			// A pre-printed transaction gets a second audit entry with its number and last
			// pre-print date.
			if (transaction.PreprintCount > 0)
			{
				AuditLogManager.Log(null, transaction.TransNum, transaction.LastPreprintDate, LogActivityType.FrontEnd, LogActivity.VoidPreprintedTransaction, message, CurrentOperator?.ID, GetProductVersion());
			}

			// void items deriving from total voiding
			foreach (TransMenu item in transaction.GetTransactionItems<TransMenu>(true))
			{
				// A permission failure returns at once, and lines voided earlier in the loop stay
				// voided.
				if (!item.Deleted)
				{
					if (quavorixOperator != null && item.OperatorID != quavorixOperator.ID && !CheckPermission("DeleteChangeItemsOfOtherOp"))
					{
						return new Result.ErrorResult<bool>(messageType: Result.MessageTypes.Error);
					}

					if (item.Suspended && !CheckPermission("VoidSuspendedItem"))
					{
						return new Result.ErrorResult<bool>(messageType: Result.MessageTypes.Error);
					}

					// Voids without confirmation and marks the call as part of void-all.
					VoidItem(transaction, quavorixOperator, item, "VoidArticle", false, refreshUI, true);
				}
			}

			// Void all articles except those belonging to menu
			foreach (TransArticle item in transaction.GetTransactionItems<TransArticle>(true))
			{
				// Selection follows deleted state, so only undeleted articles end up selected.
				item.Selected = !item.Deleted;
				// Menu articles are skipped here because their menu was voided in the loop above.
				if (!item.BelongsToMenu)
				{
					// Container articles are voided only when they sit directly on the
					// transaction.
					if (!item.Data.IsContainer || item.Owner.ItemType == TransItem.ItemTypes.Transaction) //CYD Don't void components
					{
						// Additions and lines already deleted are skipped.
						if (!item.Data.IsAddition && !item.Deleted)
						{
							if (quavorixOperator != null && item.OperatorID != quavorixOperator.ID && !CheckPermission("DeleteChangeItemsOfOtherOp"))
							{
								return new Result.ErrorResult<bool>(messageType: Result.MessageTypes.Error);
							}

							if (item.Suspended && !CheckPermission("VoidSuspendedItem"))
							{
								return new Result.ErrorResult<bool>(messageType: Result.MessageTypes.Error);
							}

							VoidItem(transaction, quavorixOperator, item, "VoidArticle", false, refreshUI, true);
						}
					}
				}
			}

			// Payments are reset and the guest count set to -1 after all lines are voided.
			ProcessResetPayments(transaction);
			transaction.SetGuestsNum(this, -1);
			return new Result.SuccessResult<bool>(true);
		}

	}
}
