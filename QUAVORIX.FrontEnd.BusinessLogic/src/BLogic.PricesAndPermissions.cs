using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Threading;
using System.Linq;

using QUAVORIX.Core.CommonLogic;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Core.Debug;
using QUAVORIX.Core.Configuration;
using QUAVORIX.DbHelper;
using QUAVORIX.FrontEnd.UserInterface;
using QUAVORIX.FrontEnd.UserInterface.Controls;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;
using QUAVORIX.FrontEnd.BusinessLogic.Extensions;


namespace QUAVORIX.FrontEnd.BusinessLogic
{
	// Summary:
	//     Implements the QUAVORIX Business Logic class
	public partial class BLogic : MarshalByRefObject, IDisposable, Adapters.IArticleLogic, Adapters.IBarcodeLogic, Adapters.ITransactionLogic, Adapters.Repositories.IVersionRepository
	{
		#region Private Methods

		private void ProcessPromoForMarkedArticles(Transaction transaction)
		{
			AddPromoForMarkedArticles(transaction);
		}

		private void AddPromoForMarkedArticles(Transaction transaction)
		{
			if (transaction == null)
			{
				QUAVORIX.Core.Debug.Trace.Trc("AddPromoForMarkedArticles error: transaction must be assigned");
				return;
			}

			TransItem selectedItem = transaction.GetSelected();

			if (selectedItem == null || selectedItem.ItemType != TransItem.ItemTypes.TransArticle)
			{
				this.MsgInfo(Translation.Trl.T("No article selected"));
				return;
			}

			TransArticle a = (TransArticle)selectedItem;

			// Each call toggles the mark, so calling twice on the same line restores it before
			// promotions are recalculated.
			a.IsMarkedForPromotion = !a.IsMarkedForPromotion;

			this.PRM.CalculateArticlePromotion(a);

			this.RefreshTransactionItems();
		}

		private void CheckAndResetPermission(int functionCode, int functionParam)
		{
			// Only in NextKey mode does any key other than the listed ones drop granted
			// permissions. Function 7 has its own list of parameters that keep them.
			if (resetPermissionType != ResetPermissionTypes.NextKey)
				return;

			switch (functionCode)
			{
				case 7:
					switch (functionParam)
					{
						case 0:
						case 3:
						case 5:
						case 8:
						case 9:
							break;
						default:
							ResetPermissions();
							break;
					}
					break;

				case 0:
				case 1:
				case 5:
				case 21:
				case 28:
				case 30:
				case 31:
				case 32:
				case 54:
				case 73:
				break;

				default:
					ResetPermissions();
				break;
			}
		}

		private void ResetNegativeQuantity(Transaction transaction)
		{
			QUAVORIX.Core.Debug.Trace.Trc("Negative quantity flag reset");

			// Displays are cleared only when the flag was actually set. The flag is then reset,
			// and the list refreshed, in every case.
			if (transaction != null && transaction.NegativeQuantity)
			{
				this.UpdateDisplays(display => display.Clear());
			}

			if (transaction != null)
				transaction.NegativeQuantity = false;

			this.RefreshTransactionItems();
		}

		public void ProcessPanelClick(SharedData.PanelData panel)
		{
			PM.BeforePanelClick(panel);
		}

		public void ProcessListSwipe(TransItem item, SwipeDirection swipeDirection)
		{
			// The swiped line becomes the only selection, so the key sent below acts on it.
			item.OwnerTransaction.ClearSelection(this);
			item.OwnerTransaction.Select(this, item.TillID, item.ItemID);

			switch (item.ItemType)
			{
				case TransItem.ItemTypes.TransArticle:
					// Left swipe sends key 109 for both the void and the unvoid case. Right swipe
					// sends 109 only to unvoid an already deleted line, and key 9 otherwise.
					if (swipeDirection == SwipeDirection.Left)
					{
						if (((TransArticle)item).Deleted)
							QUAVORIX.Core.Debug.Trace.Trc("Unvoid Article");
						else
							QUAVORIX.Core.Debug.Trace.Trc("Void Article");
						this.ProcessKey(new KeyData(109));
						return;
					}
					else if (swipeDirection == SwipeDirection.Right)
					{
						if (((TransArticle)item).Deleted)
						{
							QUAVORIX.Core.Debug.Trace.Trc("Unvoid Article");
							this.ProcessKey(new KeyData(109));
						}
						else
						{
							this.ProcessKey(new KeyData(9));
						}
						return;
					}
					break;

				case TransItem.ItemTypes.TransMenu:
					if (swipeDirection == SwipeDirection.Left)
					{
						if (((TransMenu)item).Deleted)
							QUAVORIX.Core.Debug.Trace.Trc("Unvoid Menu");
						else
							QUAVORIX.Core.Debug.Trace.Trc("Void Menu");
						this.ProcessKey(new KeyData(109));
						return;
					}
					else if (swipeDirection == SwipeDirection.Right)
					{
						if (((TransMenu)item).Deleted)
						{
							QUAVORIX.Core.Debug.Trace.Trc("Unvoid Menu");
							this.ProcessKey(new KeyData(109));
						}
						else
						{
							this.ProcessKey(new KeyData(9));
						}
						return;
					}
					break;

				case TransItem.ItemTypes.TransManualTax:
					if (swipeDirection == SwipeDirection.Left)
					{
						if (((TransManualTax)item).Deleted)
							QUAVORIX.Core.Debug.Trace.Trc("Unvoid Manual Tax");
						else
							QUAVORIX.Core.Debug.Trace.Trc("Void Manual Tax");
						this.ProcessKey(new KeyData(109));
						return;
					}
					else if (swipeDirection == SwipeDirection.Right)
					{
						if (((TransManualTax)item).Deleted)
						{
							QUAVORIX.Core.Debug.Trace.Trc("Unvoid Manual Tax");
							this.ProcessKey(new KeyData(109));
						}
						else
						{
							this.ProcessKey(new KeyData(9));
						}
						return;
					}
					break;
				case TransItem.ItemTypes.TransArticleComment:
					if (swipeDirection == SwipeDirection.Left)
					{
						if (((TransArticleComment)item).Deleted)
							QUAVORIX.Core.Debug.Trace.Trc("Unvoid Article Comment");
						else
							QUAVORIX.Core.Debug.Trace.Trc("Void Article Comment");
						this.ProcessKey(new KeyData(109));
						return;
					}
					else if (swipeDirection == SwipeDirection.Right)
					{
						if (((TransArticleComment)item).Deleted)
						{
							QUAVORIX.Core.Debug.Trace.Trc("Unvoid Article Comment");
							this.ProcessKey(new KeyData(109));
						}
						else
						{
							this.ProcessKey(new KeyData(9));
						}
						return;
					}
					break;

				// For other line types only a left swipe does anything. Right swipes are ignored.
				default:
					if (swipeDirection == SwipeDirection.Left)
					{
						QUAVORIX.Core.Debug.Trace.Trc("Key: Delete item");
						this.ProcessKey(new KeyData(12));
					}
					break;
			}
		}

		#endregion

		#region Public Methods

		// Summary:
		//      Rounds an amount using the round factor specified in SystemParameters
		// Parameters:
		//      amount: the amount to round
		// Returns:
		//      The rounded amount
		public decimal Round(decimal amount)
		{
			return QUAVORIX.Utilities.Util.Round(amount, this.DB.SystemParameters.RoundFactor);
		}

		// Summary:
		//      Get the multiplication factor to convert from stored unit to currency
		//      According to the number of decimal digits set in SystemParameters and the status of the IgnoreOptionalDecimals flag
		// Returns:
		//      Multiplicatin factor
		public decimal CentFactor
		{
			get
			{
				// Example: 2 decimals plus 1 optional decimal gives 10^-3 = 0.001. With
				// IgnoreOptionalDecimal set, only the 2 decimals count, giving 0.01.
				return (decimal)Math.Pow(10, -(this.DB.SystemParameters.NumDecimals + (this.IgnoreOptionalDecimal ? 0 : this.DB.SystemParameters.OptionalDecimals)));
			}
		}

		// Summary:
		//		Rounds an amount using the supplied roundfactor value
		// Parameters:
		//      amount: the amount to round
		//      roundFactor
		// Returns:
		//      The rounded amount
		[Obsolete("Use Util.Round instead")]
		public decimal Round(decimal amount, decimal roundFactor)
		{
			return this.Round(amount, roundFactor, false);
		}

		// Summary:
		//		Rounds an amount using the supplied roundfactor and direction values
		// Parameters:
		//      amount: the amount to round
		//      roundFactor
		//      roundUp: the direction to round
		// Returns:
		//      The rounded amount
		[Obsolete("Use Util.Round instead")]
		public decimal Round(decimal amount, decimal roundFactor, bool roundUp)
		{
			return QUAVORIX.Utilities.Util.Round(amount, roundFactor, roundUp);
		}

		// Summary:
		//      Checks if the current datetime is included in one of the given periods
		// Parameters:
		//      periods: the periods to check
		// Returns:
		//      True if the current datetime is included in one of the given periods
		[Obsolete("Use transaction.IsDayTimeValid instead")]
		public bool IsDayTimeValid(DbDayTimeValidity[] periods)
		{
			foreach (DbDayTimeValidity dayTimeValidity in periods)
			{
				if (this.SystemTime.IsDateTimeInPeriod(dayTimeValidity.DayOfWeek, dayTimeValidity.StartTime, dayTimeValidity.EndTime) == true)
				{
					return true;
				}
			}

			return false;
		}
		
		public bool IsNowInPeriod(Days day, int startTime, int endTime)
		{
			return this.Services.SystemTimeManager.IsNowInPeriod(day, startTime, endTime);
		}

		public bool IsSelfOrderingPluginLoaded()
		{
			bool check = false;

			foreach (Plugins.PluginManager.PluginData ipdPlugin in this.PM.ActivePlugins)
			{
				if (ipdPlugin.Interface is Plugins.ISelfOrderingFrontEndPlugin)
					check = true;
			}

			return check;
		}

		public Result.IResult<bool> CheckUnitPriceInitialization(TransArticle transArticle, decimal manualPrice, bool interactive, bool canSetMissingPrices = true)
		{
			var context = new Managers.PriceManager.ManualPriceContext
			{
				BLogic = this,
				TransArticle = transArticle,
				CanSetMissingPrices = canSetMissingPrices,
				Interactive = interactive,
				ManualPrice = manualPrice
			};

			return this.Services.PriceManager.SetManualPrice(context);
		}

		/// <summary>
		/// The default manualPrice equals decimal.MinValue, which serves as the "no manual price"
		/// marker compared below.
		/// </summary>
		public bool CheckUnitPriceInitialization(TransMenu transMenu, decimal manualPrice = -79228162514264337593543950335m, bool interactive = true, bool canSetMissingPrices = true)
		{
			// CalculateUnitPrice returning decimal.MaxValue means the menu has no price yet, so
			// here true means "still needs a price".
			bool unitPriceInitializated = transMenu.CalculateUnitPrice(this) == decimal.MaxValue;
			decimal price = decimal.MinValue; // Default not in use value if price buffer is not used

			if (canSetMissingPrices && unitPriceInitializated)
			{
				// Manual Price
				if (manualPrice != decimal.MinValue)
				{
					transMenu.SetMenuPrice(manualPrice);
					unitPriceInitializated = false;
				}
				// Price Buffer: Use price entered in price dialog which was shown when menu was dropped
				else if (transMenu?.OwnerTransaction?.GetPriceBuffer(out price) == true)
				{
					transMenu.SetMenuPrice(price);
					unitPriceInitializated = false;
				}
			}

			if (interactive && unitPriceInitializated && canSetMissingPrices && transMenu.MayModifyArticlePrices)
			{
				// The operator is prompted only when the menu has no price list at all.
				if (transMenu.Prices == null || transMenu.Prices.Length == 0)
				{
					try
					{
						// The barcode reader is disabled while the amount dialog is open. The
						// finally block re-enables it even if the dialog throws.
						this.CoordinEvent(BLogicEvents.BarcodeReaderCommand, BarcodeReaderCommand.Disable);

						if (this.AmountInput(Translation.Trl.T("Enter price\n{0}", transMenu.GetDescription(this)), out price))
						{
							transMenu.SetMenuPrice(price);
							unitPriceInitializated = false;
						}
					}
					finally
					{
						this.CoordinEvent(BLogicEvents.BarcodeReaderCommand, BarcodeReaderCommand.Enable);
					}
				}
			}

			return !unitPriceInitializated;
		}

		public void InitializeUnitPrice(TransItem item, bool interactive = true, bool canSetMissingPrices = true, decimal manualPrice = -79228162514264337593543950335m)
		{
			// Interactive callers get repeated chances, for example after cancelling the price
			// prompt. Non-interactive callers fail on the first attempt.
			int maxtimesToTry = interactive ? 100 : 1;
			int timesTried = 1;
			bool unitPriceCalculated = false;
			bool retry;

			do
			{
				switch (item)
				{
					case TransArticle transArticle:
						unitPriceCalculated = this.CheckUnitPriceInitialization(transArticle, manualPrice, interactive, canSetMissingPrices).IsSuccessful;
						break;
					case TransMenu transMenu:
						unitPriceCalculated = this.CheckUnitPriceInitialization(transMenu, manualPrice, interactive, canSetMissingPrices);
						break;
					default:
						QUAVORIX.Core.Debug.Trace.Log("No price to initialize on " + item.GetDescription(this));
						unitPriceCalculated = true;
						break;
				}

				// The post-increment counts the attempt just made. With maxtimesToTry 1
				// (non-interactive) there is exactly one attempt. Interactive mode allows up to
				// 100 attempts with 100 ms between them, roughly 10 s in all, before the exception
				// below.
				retry = !unitPriceCalculated && timesTried++ < maxtimesToTry;
				if (retry)
					Thread.Sleep(100);
			} while (retry);

			if (!unitPriceCalculated)
			{
				throw new ApplicationException("Could not initialize unit price of " + item.GetDescription(this));
			}
		}

		public bool CheckSelfOrderingTill()
		{
			bool check = false;

			foreach (Plugins.PluginManager.PluginData ipdPlugin in this.PM.ActivePlugins)
			{
				if (ipdPlugin.Interface is Plugins.ISelfOrderingFrontEndPlugin)
					check = true;
			}

			return check;
		}

		public void RemoveSelfOrderingPlugins(bool silentMode)
		{
			// Self-ordering tills keep their plugins. On any other till type every self-ordering
			// plugin is removed.
			if (this.DB.Till.TillType == DbTill.Types.SelfOrdering)
				return;

			// Plugins are collected first and removed afterwards, so ActivePlugins is not modified
			// while it is being enumerated.
			List<Plugins.ISelfOrderingFrontEndPlugin> plugins = new List<Plugins.ISelfOrderingFrontEndPlugin>();

			foreach (Plugins.PluginManager.PluginData ipdPlugin in this.PM.ActivePlugins)
			{
				if (ipdPlugin.Interface is Plugins.ISelfOrderingFrontEndPlugin)
					plugins.Add((Plugins.ISelfOrderingFrontEndPlugin)ipdPlugin.Interface);
			}

			if (plugins.Count > 0)
			{
				foreach (Plugins.ISelfOrderingFrontEndPlugin p in plugins)
				{
					this.PM.RemovePlugin(p);
				}

				if (!silentMode)
					this.MsgWarning(Translation.Trl.T("The till type is not SelfOrdering. Self Ordering plugin has been disabled."));
			}
		}

		public bool CheckMaxLineAmount(TransItem item)
		{
			TransArticle article = item as TransArticle;
			TransMenu menu = item as TransMenu;
			
			if (article != null)
			{
				// Only manual, set, drink-dispenser and tip lines are checked. All other entry
				// modes pass without any quantity or amount check.
				if(article.Entered != TransItem.EnterMode.Manually && 
					article.Entered != TransItem.EnterMode.PartOfSet && 
					article.Entered != TransItem.EnterMode.DrinkDispenser &&
					article.Entered != TransItem.EnterMode.Tip)
				{
					//Item isn't manually entered. Don't perform additional checks
					return true;
				}

				// The quantity-against-measure-unit check is skipped when ShowArticlePrice is
				// ToShow. The total price checks below still run.
				if (this.ShowArticlePrice != ShowArticlePriceStatus.ToShow)
				{
					if (!article.GetIsCountedArticle(this))
					{
						// Weighed article: the entered quantity is scaled by the unit's input
						// factor and the tare is added before comparing with the unit's maximum.
						// For example, a quantity of 1.2 with input factor 1000 and tare 50 gives
						// 1250, which is compared against MaxValue.
						if (article.GetNotCountedQty(this) * article.GetMeasureUnit(this).InputFactor + article.Data.Tare > article.GetMeasureUnit(this).MaxValue)
						{
							this.MsgError(Translation.Trl.T("Article {1} {0} is too high!", article.GetNotCountedQty(this) * article.GetMeasureUnit(this).InputFactor + article.Data.Tare, Translation.Trl.TrlEnum(article.GetMeasureUnit(this).Type).ToLower()));
							return false;
						}
					}
					else
					{
						if(article.GetQuantity(this) * article.GetMeasureUnit(this).InputFactor  > article.GetMeasureUnit(this).MaxValue)
						{
							this.MsgError(Translation.Trl.T("Article {1} {0} is too high!", article.GetQuantity(this) * article.GetMeasureUnit(this).InputFactor, Translation.Trl.TrlEnum(article.GetMeasureUnit(this).Type).ToLower()));
							return false;
						}
					}
				}
									
				decimal totalPrice = article.GetTotalPrice(this);							

				// This fixed cap is a hard stop with no option to continue. Totals below it but
				// above the till's MaxLineAmount only ask the operator, and the answer decides the
				// result.
				if (Math.Abs(totalPrice) > 100000000)
				{
					this.MsgError(Translation.Trl.T("Article total price {0:N} is too high!", totalPrice));
					return false;
				}
				else if (Math.Abs(totalPrice) > this.DB.Till.MaxLineAmount)
				{
					return this.MsgQuestion(Translation.Trl.T("Article total price {0:N} is too high!\nDo you want to continue anyway?", totalPrice));					
				}
			}
			else if (menu != null)
			{
				if (menu.GetQuantity(this) > 10000000)
				{
					this.MsgError(Translation.Trl.T("Menu quantity {0} is too high!", menu.GetQuantity(this)));
					return false;
				}

				// GetTotalPrice on a menu can throw OverflowException. Here that is treated as a
				// menu with no price yet: it is logged, and the line passes.
				try
				{
					decimal totalPrice = menu.GetTotalPrice(this);

					if (Math.Abs(totalPrice) > 100000000)
					{
						this.MsgError(Translation.Trl.T("Menu total price {0:N} is too high!", totalPrice));
						return false;
					}
					else if (Math.Abs(totalPrice) > this.DB.Till.MaxLineAmount)
					{
						return this.MsgQuestion(Translation.Trl.T("Menu total price {0:N} is too high!\nDo you want to continue anyway?", totalPrice));
					}
				}
				catch (OverflowException)
				{
					QUAVORIX.Core.Debug.Trace.Log("CheckMaxLineAmount: Price not defined for menu '" + menu.GetDescription(this) + "': Skipping price check");
				}
			}

			return true;
		}

		public int ConvertPricelevel(DateTime dayTime, int pricelevelFromID)
		{
			if (this.DB.PricelevelConversions != null)
				foreach (DbPricelevelConversion pricelevelConversion in this.DB.PricelevelConversions)
				{
					// The first conversion that matches the level, the shop and the period wins.
					// Later matching rows are ignored.
					if (pricelevelFromID == pricelevelConversion.FromPricelevelID
						&& this.DB.Shop.ID == pricelevelConversion.ShopID
						&& dayTime.IsDateTimeInPeriod(pricelevelConversion.DayOfWeek,
									pricelevelConversion.StartTime, pricelevelConversion.EndTime))
					{
						// A plugin returning true keeps the original pricelevel and cancels the
						// conversion.
						if (PM.BeforePriceLevelConversion(pricelevelConversion))
						{
							return pricelevelFromID;
						}
						else
						{
							return pricelevelConversion.ToPricelevelID;
						}
					}
				}

			return pricelevelFromID;
		}

		public decimal CalculatePricelevelFormula(int pricelevelID, decimal price, bool applyRounding = true)
		{
			for (int i = 0; i < this.DB.Pricelevels.Length; i++)
			{
				if (this.DB.Pricelevels[i].ID == pricelevelID)
				{
					// Apply price level formula (if present)
					if (this.DB.Pricelevels[i].CalculatedPricePercent != 0)
					{
						// Percent is applied as a markup or markdown. For example, price 5.00 at
						// 10 gives 5.00 * 110 / 100 = 5.50, and -20 gives 4.00.
						price = price * ((100 + this.DB.Pricelevels[i].CalculatedPricePercent) / 100);
					}
					break;
				}				
			}

			// Rounding runs even when no pricelevel matched, so an unknown ID still returns the
			// price rounded with the system round factor.
			if (applyRounding)
			{
				price = this.Round(price);
			}

			return price;
		}

		/// <summary>
		/// Indicates if operators can issue payments to close transactions and whether responsibility mode is set to no till allowed for this operator
		/// </summary>
		/// <param name="operatorToCheck">Operator to check permissions</param>
		/// <param name="traceError">Show error in trace if an error occurs</param>
		/// <param name="showError">Show a friendly error to operator if an error occurs</param>
		/// <returns></returns>
		public bool CanManagePaymentsAndCloseTransactions( DbOperator operatorToCheck, bool traceError = false, bool showError = false )
		{
			if (this.CheckTillIsOrderTakingOnly(traceError, showError))
			{
				return false;
			}

			// skipMessages is the inverse of showError, so a denied permission shows the message
			// only when showError is set.
			return CheckPermission(operatorToCheck, "PayTransaction", !showError);
		}

		/// <summary>
		/// Indicates if current operator can issue payments to close transactions and whether responsibility mode is set to no till allowed for this operator
		/// </summary>
		/// <param name="traceError">Show error in trace if an error occurs</param>
		/// <param name="showError">Show a friendly error to operator if an error occurs</param>
		/// <returns></returns>
		public bool CanManagePaymentsAndCloseTransactions( bool traceError = false, bool showError = false )
		{
			if (this.CheckTillIsOrderTakingOnly(traceError, showError))
			{
				return false;
			}

			return CheckPermission("PayTransaction", !showError);
		}

		/// <summary>
		/// Indicates if a till is configured for take-order-only scenario
		/// </summary>
		/// <param name="traceError">Show error in trace if an error occurs</param>
		/// <param name="showError">Show a friendly error to operator if an error occurs</param>
		/// <returns>True if an error occurrs, False otherwise</returns>
		public bool CheckTillIsOrderTakingOnly(bool traceError = false, bool showError = false)
		{
			// A missing till record counts as not order-taking-only.
			if (this.DB.Till?.IsOrderTakingOnly ?? false)
			{
				if (traceError)
				{
					QUAVORIX.Core.Debug.Trace.Trc("Function not executed. Till is set to take order only.");
				}

				if (showError)
				{
					this.MsgError(Translation.Trl.T("You can not execute this function. Till is set to take order only."));
				}

				return true;
			}

			return false;
		}

		public void ClearPermissionOverrides()
		{
			this.permissionOverrides.Clear();
		}

		/// <summary>
		/// Duplicates are appended, not replaced. The lookup returns the first match, so a later
		/// override for the same operator and function has no effect until
		/// ClearPermissionOverrides.
		/// </summary>
		public void AddPermissionOverride(int operatorID, string functionCode, bool grant)
		{
			// PermissionOverride is assigned field by field without new, which the language
			// permits only for a struct.
			PermissionOverride po;
			po.OperatorID = operatorID;
			po.FunctionCode = functionCode;
			po.Permitted = grant;

			this.permissionOverrides.Add(po);
		}

		private OverrideResult CheckPermissionOverride(int operatorID, string functionCode)
		{
			for (int p = 0; p < this.permissionOverrides.Count; p++)
			{
				PermissionOverride po = this.permissionOverrides[p];

				if (po.OperatorID == operatorID && po.FunctionCode == functionCode)
				{
					return po.Permitted ? OverrideResult.Permitted : OverrideResult.Negated;
				}
			}

			return OverrideResult.NotSet;
		}

		/// <summary>
		/// Indicates whether current operator is allowed to execute a function
		/// </summary>
		/// <param name="functionCode">Function code to check permission</param>
		/// <returns>True if current operator is has permissions to execute function, False otherwise</returns>
		public bool CheckPermission(string functionCode)
		{
			return this.CheckPermission(functionCode, false);
		}

		/// <summary>
		/// Indicates whether current operator is allowed to execute a function
		/// </summary>
		/// <param name="functionCode">Function code to check permission</param>
		/// <param name="skipMessages">Indicates whether messages must be shown</param>
		/// <returns>True if current operator is has permissions to execute function, False otherwise</returns>
		public bool CheckPermission(string functionCode, bool skipMessages)
		{
			return this.CheckPermission(this.CurrentOperator, functionCode, skipMessages);
		}

		/// <summary>
		/// Indicates whether the given operator is allowed to execute a function
		/// </summary>
		/// <param name="quavorixOperator">Operator to check</param>
		/// <param name="functionCode">Function code to check permission</param>
		/// <param name="skipMessages">Indicates whether messages must be shown</param>
		/// <returns>True if the operator is has permissions to execute function, False otherwise</returns>
		public bool CheckPermission(DbOperator quavorixOperator, string functionCode, bool skipMessages)
		{
			// A null operator is always allowed.
			if (quavorixOperator == null)
				return true;

			// An explicit override for this operator and function decides before any profile is
			// consulted.
			OverrideResult overrideResult = this.CheckPermissionOverride(quavorixOperator.ID, functionCode);
			if (overrideResult != OverrideResult.NotSet)
			{
				return overrideResult == OverrideResult.Permitted;
			}

			// While a supervisor is set, the supervisor's profile replaces the operator's own
			// profile, whichever operator is passed in.
			var permissionID = quavorixOperator.PermissionProfileID;
			if (this.permissionsSupervisor != null)
				permissionID = this.permissionsSupervisor.PermissionProfileID;

			if (this.DB.GetPermissionByProfileFunction(permissionID, functionCode))
				return true;

			// Only when merging is enabled does the operator's own profile count as a fallback to
			// the supervisor's.
			if (this.mergeOperatorPermissions && this.permissionsSupervisor != null && this.DB.GetPermissionByProfileFunction(quavorixOperator.PermissionProfileID, functionCode))
				return true;

			if (!skipMessages)
			{
				QUAVORIX.Core.Debug.Trace.Trc("Permission denied. Function={0}", functionCode);
				this.MsgError(Translation.Trl.T("You are not allowed to execute this function"));
			}
			return false;
		}

		/// <summary>
		/// Indicates if an operator has enough permissions to execute a function
		/// </summary>
		/// <param name="operatorID">ID of the operator to check</param>
		/// <param name="functionCode">Function code to check permission</param>
		/// <returns>True if the operator with given ID is allowed to execute function, False otherwise</returns>
		public bool CheckPermission(int operatorID, string functionCode)
		{
			DbOperator quavorixOperator = this.DB.GetOperatorByID(operatorID);
			return CheckPermission(quavorixOperator, functionCode);
		}

		/// <summary>
		/// Indicates whether the given operator is allowed to execute a function
		/// </summary>
		/// <param name="operatorDb">Operator to check</param>
		/// <param name="functionCode">Function code to check permission</param>
		/// <returns>True if the operator is has permissions to execute function, False otherwise</returns>
		public bool CheckPermission(DbOperator operatorDb, string functionCode)
		{
			if (operatorDb != null)
			{
				OverrideResult overrideResult = this.CheckPermissionOverride(operatorDb.ID, functionCode);
				if (overrideResult != OverrideResult.NotSet)
				{
					return overrideResult == OverrideResult.Permitted;
				}

				// Unlike the overload above, this one rejects inactive operators. Overrides are
				// still checked before that, so they apply even to inactive operators.
				if (!operatorDb.IsActive)
					return false;

				int permissionID = operatorDb.PermissionProfileID;
				// The supervisor's profile is used here only for the current operator. Other
				// operators are checked against their own profile.
				if (this.CurrentOperator != null && operatorDb.ID == this.CurrentOperator.ID && this.permissionsSupervisor != null)
				{
					permissionID = this.permissionsSupervisor.PermissionProfileID;
				}

				return DB.GetPermissionByProfileFunction(permissionID, functionCode);
			}

			return true;
		}

		/// <summary>
		/// Gets the ID of the operator who gave permission to the current operator on a hierarchical responsibility mode
		/// </summary>
		/// <param name="functionCode"></param>
		/// <returns></returns>
		public int PermissionGranterID(string functionCode)
		{
			// Returns the supervisor's ID only when the supervisor's profile grants the function
			// and the current operator's profile does not. Otherwise it returns 0, meaning no
			// granter.
			if (this.permissionsSupervisor == null || this.CurrentOperator == null)
				return 0;

			if (!this.DB.GetPermissionByProfileFunction(this.permissionsSupervisor.PermissionProfileID, functionCode))
				return 0;

			if (this.DB.GetPermissionByProfileFunction(this.CurrentOperator.PermissionProfileID, functionCode))
				return 0;

			return this.permissionsSupervisor.ID;
		}

		public bool DecodeBadge(CardInfo info)
		{
			DbBadgeDecode badgeDecode = null;
			bool cardOk;
			bool processCard = true;

			Trace.Log("Decoding card:");
			for (int i = 0; i < info.Tracks.Length; i++)
			{
				if (info.Tracks[i] != null)
				{
					Trace.Log("Track {0}, Len={1} '{2}'", i, info.Tracks[i].Length, info.Tracks[i]);
				}
			}
			if (info.BalanceOnCard)
			{
				Trace.Log("Card ID:          '{0}'", info.CardID);
				Trace.Log("Cash balance:     {0:N}", info.CashBalance);
				if (info.MaxCashBalance < decimal.MaxValue)
					Trace.Log("Max cash balance: {0:N}", info.MaxCashBalance);
				if (info.MinCashBalance > decimal.MinValue)
					Trace.Log("Min cash balance: {0:N}", info.MinCashBalance);
				if (info.VoucherBalance != 0)
					Trace.Log("Voucher balance:  {0:N}", info.VoucherBalance);
				if (info.MaxVoucherBalance < decimal.MaxValue)
					Trace.Log("Max voucher balance: {0:N}", info.MaxVoucherBalance);
				if (info.BonusBalance != 0)
					Trace.Log("Bonus balance:    {0:N}", info.BonusBalance);
				if (info.MaxBonusBalance < decimal.MaxValue)
					Trace.Log("Max bonus balance:{0:N}", info.MaxBonusBalance);
			}
			if (info.CardPricelevelCode != Int32.MinValue)
			{
				Trace.Log("Pricelevel code:  {0}", info.CardPricelevelCode);
			}
			if (info.DeleteOperationNum > 0)
			{
				Trace.Log("Delete operation number: {0}", info.DeleteOperationNum);
			}
			else if (info.OperationNum > 0)
			{
				Trace.Log("Operation number: {0}", info.OperationNum);
			}
			if (info.ValidFrom > DateTime.MinValue)
			{
				Trace.Log("Valid from: {0}", info.ValidFrom);
			}
			if (info.Expiration < DateTime.MaxValue)
			{
				Trace.Log("Expiration: {0}", info.Expiration);
			}
			foreach (string customFieldName in info.CustomFieldNames)
			{
				Trace.Log("{0}: {1}", customFieldName, info[customFieldName]);
			}

			// A plugin gets the first chance to decode the card. If it accepts, the built-in track
			// decoding, the pricelevel conversion and the invalid-format dialog are all skipped.
			cardOk = this.PM.CustomDecodeBadge(info);

			if (!cardOk)
			{	
				for (int i = 0; i < info.Tracks.Length && !cardOk; i++)
				{
					string trackStr = info.Tracks[i];
					if (trackStr != null)
					{
						for (int j = 0; j < this.DB.BadgeDecodes.Length; j++)
						{
							// If Substring fails because a start or length runs past the track,
							// the exception is logged and the next decode definition is tried. It
							// is never treated as a match.
							try
							{
								string singleTrack = trackStr;
								badgeDecode = this.DB.BadgeDecodes[j];

								// A UseTrack of 0 accepts any track. Any other value must equal
								// the zero-based track index i.
								if (badgeDecode.UseTrack != 0 && badgeDecode.UseTrack != i)
								{
									continue;
								}
								if (badgeDecode.BarcodeCard != info.IsBarcode)
								{
									continue;
								}
								if (badgeDecode.TrackLength != singleTrack.Length)
								{
									continue;
								}
								// Check if 1° Identification is valid
								if (badgeDecode.Id1Start > 0 && singleTrack.Substring(badgeDecode.Id1Start - 1, badgeDecode.Id1String.Length) != badgeDecode.Id1String)
								{
									continue;
								}
								// Check if 2° Identification is valid
								if (badgeDecode.Id2Start > 0 && singleTrack.Substring(badgeDecode.Id2Start - 1, badgeDecode.Id2String.Length) != badgeDecode.Id2String)
								{
									continue;
								}
								// Check if 3° Identification is valid
								if (badgeDecode.Id3Start > 0 && singleTrack.Substring(badgeDecode.Id3Start - 1, badgeDecode.Id3String.Length) != badgeDecode.Id3String)
								{
									continue;
								}

								// The card number is rebuilt from scratch for each matching
								// definition. Segments that are disabled or out of range are
								// skipped silently, so CardNum can end up empty even when cardOk
								// is true.
								info.CardNum = "";

								// Get the first segment of the card number
								if (badgeDecode.Segment1Start > 0 && badgeDecode.Segment1Length > 0 && ((badgeDecode.Segment1Start - 1 + badgeDecode.Segment1Length) <= singleTrack.Length))
								{
									info.CardNum += singleTrack.Substring(badgeDecode.Segment1Start - 1, badgeDecode.Segment1Length);
								}
								// Get the second segment of the card number
								if (badgeDecode.Segment2Start > 0 && badgeDecode.Segment2Length > 0 && ((badgeDecode.Segment2Start - 1 + badgeDecode.Segment2Length) <= singleTrack.Length))
								{
									info.CardNum += singleTrack.Substring(badgeDecode.Segment2Start - 1, badgeDecode.Segment2Length);
								}
								// Get the third segment of the card number
								if (badgeDecode.Segment3Start > 0 && badgeDecode.Segment3Length > 0 && ((badgeDecode.Segment3Start - 1 + badgeDecode.Segment3Length) <= singleTrack.Length))
								{
									info.CardNum += singleTrack.Substring(badgeDecode.Segment3Start - 1, badgeDecode.Segment3Length);
								}

								Trace.Log("Card decoded using {0}-{1}", badgeDecode.Code, badgeDecode.Description);
								Trace.Log("Card number: '{0}'", info.CardNum);

								cardOk = true;
							}
							catch (Exception e)
							{
								Trace.LogException(e);
								continue;
							}
							// Reached only after a successful match. It stops scanning
							// definitions, and the outer loop's !cardOk condition stops scanning
							// tracks, so the first track and definition that match win.
							break;
						}
					}
				}

				// badgeDecode here is the definition that matched, because cardOk inside this
				// block can only be set by the loop above.
				if (cardOk && info.CardPricelevelCode != Int32.MinValue)
				{
					bool found = false;
					foreach (DbCardPricelevelConversion conv in this.DB.CardPricelevelConversions)
					{
						if (conv.CardPricelevelCode == info.CardPricelevelCode.ToString()
							&& conv.BadgeDecodeID == badgeDecode.ID)
						{
							info.PricelevelID = conv.PricelevelID;
							info.CompanyID = conv.CompanyID;
							found = true;
							break;
						}
					}
					// With no card-specific conversion, the code read from the card is used as a
					// pricelevel code. An unknown code rejects and ejects the card, even though
					// the track itself decoded.
					if (!found)
					{
						DbPricelevel pricelevel = this.DB.GetPricelevelByCode(info.CardPricelevelCode.ToString());
						if (pricelevel == null)
						{
							this.MsgError(Translation.Trl.T("The pricelevel code {0} read from the card is not valid!", info.CardPricelevelCode));
							processCard = false;
							this.EjectCard();
						}
						else
						{
							info.PricelevelID = pricelevel.ID;
						}
					}
				}

				// Barcode reads fail silently. Only magnetic or track cards get the dialog with a
				// Details option.
				if (!cardOk && !info.IsBarcode)
				{
					MessageBoxParameters mb = new MessageBoxParameters(Translation.Trl.T("Invalid card format"),
										MessageBoxParameters.Icons.Warning);
					mb.ButtonsText.Clear();
					mb.ButtonsText.Add(Translation.Trl.T("OK"));
					mb.ButtonsText.Add(Translation.Trl.T("Details"));
					object ress = this.MessageBox(mb);
					// Index 1 is the second button added above, "Details".
					if (ress is int && (int)ress == 1)
					{
						string message = "Track data:\n";
						for (int i = 0; i < info.Tracks.Length; i++)
						{
							if (info.Tracks[i] != null)
							{
								message += Translation.Trl.T("Track {0}, Len={1} '{2}'\n", i, info.Tracks[i].Length, info.Tracks[i]);
							}
						}
						this.MsgInfo(message);
					}
				}
			}

			// A card can decode correctly and still return false when its pricelevel code was
			// rejected.
			return cardOk && processCard;
		}

		public void CardRemoved()
		{
			this.PM.CardRemoved();
		}

		public void EjectCard()
		{
			this.EjectCard(null, false, true);
		}

		public void EjectCard(TransCustomer customer, bool showBalance = false, bool showMessage = true)
		{
			this.EjectCard(customer, showBalance, showMessage, false);
		}
		#endregion
	}
}
