/*
 * Represents one customer subsidy applied to a transaction. It works out how much of the
 * transaction the subsidy covers, adds the meal, fixed-share, balance, discount and settlement
 * items that express it, and spreads the final amount over the subsidized articles and menus.
 * GetData loads the subsidy definition lazily from the owner customer's subsidy manager and caches
 * it in _data. A normal pass runs AddSubsidyArticles, then RefreshSubsidizedFlags, then
 * CalculateTransTotal, which sets the amount and the current lunch value, then
 * CheckSubsidyAmounts, which checks those values and creates or removes the settlement item. Items
 * it creates carry this object's hash code in a custom field, so each subsidy finds only its own
 * items again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Core.Debug;
using QUAVORIX.FrontEnd.BusinessLogic.Managers.Subsidies;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.Promotion.Interop;
using QUAVORIX.SharedData;
using QUAVORIX.Serialization.XMLs;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;

using DebugHandlerClass = QUAVORIX.Core.Debug.Trace;

namespace QUAVORIX.FrontEnd.BusinessLogic
{
	[FieldNameConversionMapping("Data", "_data")]
	public class TransSubsidy : TransItem, ISubsidy
	{
		/// <summary>
		/// Result of CheckSubsidyAmounts: OK when every check passes and settlement succeeds, Abort
		/// when the transaction must not go on as it is or settlement fails, and CancelSubsidy when
		/// the subsidy should be dropped and the sale continued.
		/// </summary>
		public enum CheckSubsidyResult
		{
			OK = 0,
			Abort = 1,
			CancelSubsidy = 2
		}

		/// <summary>
		/// Subsidized amount. CalculateTransTotal and ForceSubsidyAmount write it, and settlement,
		/// distribution and serialization read it through Amount.
		/// </summary>
		private decimal amount;

		/// <summary>
		/// Hash code of the automatic discount this subsidy created. IsMarkedAsSubsidyDiscount
		/// requires it to match, and OnDeleteItem resets it to zero when it deletes the subsidy's
		/// articles.
		/// </summary>
		private int discountHashCode = 0;

		/// <summary>
		/// Number of passages the subsidy is applied for. It multiplies the per-passage amount, the
		/// lunch value limits and the fixed share, and it becomes negative after ChangeSign.
		/// </summary>
		public int NumPassages;

		/// <summary>
		/// Passages and amount already used in the current scaling period.
		/// RefreshSubsidyScalingPeriodValues fills them, and the scaled getters add them to the
		/// current values.
		/// </summary>
		internal int scalingPeriodPassagesDone = 0;

		internal decimal scalingPeriodAmountUsed = 0;

		/// <summary>
		/// Passages and amount already used in the current check period. GetCheckedPassages and
		/// GetCheckedAmount add them to the current values.
		/// </summary>
		internal int checkPeriodPassagesDone = 0;

		internal decimal checkPeriodAmountUsed = 0;

		/// <summary>
		/// Lunch value last computed by SetSubsidyValue. CheckSubsidyAmounts and SerializeToDB
		/// compare it with the limits, so a calculation must run before them.
		/// </summary>
		private decimal currentLunchValue = 0;

		internal DbSubsidy _data = null;

		/// <summary>
		/// Last unused balance the operator agreed to leave unused. CheckUnusedAmount only compares
		/// it when the balance is positive, so this negative start value never matches and the
		/// first check always reaches the question unless warnings are off.
		/// </summary>
		private decimal _lastCheckedDifference = new decimal(-0.1);

		private const String CustomFieldBalanceArticle = "SUBSIDY_BALANCE_ARTICLE";

		/// <summary>
		/// Function code of popup keys that select an article. GetArticleIDFromPopup shows only
		/// these keys and returns their parameter as the article ID.
		/// </summary>
		private const int ArticleKeyCode = 2;

		/// <summary>
		/// Position given to settlement items and to the automatic discount. GetSettlementItem
		/// relies on it to stop its backward scan early.
		/// </summary>
		protected const ItemPositioning SettlementPositioning = ItemPositioning.BottomBottom;

		protected const string CustomFieldSubsidySettlement = "SUBSIDY_SETTLEMENT";

		protected const string CustomFieldSubsidyAutomaticDiscount = "SUBSIDY_AUTOMATIC_DISCOUNT";

		/// <summary>
		/// Owner is cast to TransCustomer. A null owner gives null, and an owner of another item
		/// type makes the cast throw.
		/// </summary>
		public TransCustomer OwnerCustomer { get { return (TransCustomer)Owner; } }


		#region Public properties && methods
		/// <summary>
		/// Loads the subsidy definition on first use from the owner's best subsidy and caches it.
		/// Later calls keep returning that same object even if the best subsidy changes, until
		/// SetData replaces it.
		/// </summary>
		public DbSubsidy GetData(BLogic bl)
		{
			if (_data == null)
			{
				_data = GetOwnerSubsidies(bl).BestSubsidy;
			}
			return _data;
		}

		/// <summary>Sets the subsidy this item applies, in place of the owner's best one.</summary>
		public void SetData(DbSubsidy data)
		{
			_data = data;
		}

		/// <summary>
		/// Uses the manager attached to the owner customer. It falls back to one built from the
		/// local database when there is no owner or the owner returns none.
		/// </summary>
		public ISubsidyManagement GetOwnerSubsidies(BLogic bl)
		{
			return OwnerCustomer?.GetSubsidies(bl) ?? Managers.CustomerSubsidies.Get(bl, bl.DB.LocalDBAccess, OwnerCustomer);
		}

		/// <summary>
		/// Builds the passages, an " x ", the formatted amount with a trailing " - ", and the
		/// description; 2 passages at 5 give "2 x 5.00 - " followed by the description. The amount
		/// part is left out while the amount still holds decimal.MinValue, which this class uses to
		/// mean an amount not yet set.
		/// </summary>
		public override string GetDescription(BLogic bl)
		{
			String subsidyAmountString = "";
			if (GetData(bl).Amount != decimal.MinValue)
				subsidyAmountString = GetData(bl).Amount.ToString(Trl.CurrencyFormatString, Trl.LocalFormat) + " - ";
			return String.Format(
				"{0} x {1}{2}",
				NumPassages,
				subsidyAmountString,
				GetData(bl).Description
			);
		}

		public decimal Amount
		{
			get
			{
				return amount;
			}
		}

		public int DiscountHashCode
		{
			get
			{
				return discountHashCode;
			}
		}

		/// <summary>
		/// For scalable types, returns the passages counted against the scaling period: this
		/// transaction's passages plus those already used, so 2 + 3 gives 5. Other types give zero.
		/// </summary>
		public int GetScaledPassages(BLogic bl)
		{
			if (GetData(bl).Type == DbSubsidy.Types.SubsidyScalablePassages || GetData(bl).Type == DbSubsidy.Types.SubsidyScalablePassagesPeriod)
			{
				return NumPassages + scalingPeriodPassagesDone;
			}
			else
			{
				return 0;
			}
		}

		/// <summary>
		/// Same rule for amounts: the current Amount plus the amount already used in the scaling
		/// period, and zero for types that are not scalable.
		/// </summary>
		public decimal GetScaledAmount(BLogic bl)
		{
			if (GetData(bl).Type == DbSubsidy.Types.SubsidyScalablePassages || GetData(bl).Type == DbSubsidy.Types.SubsidyScalablePassagesPeriod)
			{
				return Amount + scalingPeriodAmountUsed;
			}
			else
			{
				return decimal.Zero;
			}
		}

		/// <summary>
		/// Passages still allowed in the scaling period. Unlimited subsidies return int.MaxValue,
		/// which SerializeToDB uses to leave the field out. With a maximum of 10 and 5 scaled
		/// passages the result is 5; with 12 scaled passages Math.Max makes it 0.
		/// </summary>
		public int GetScalablePassages(BLogic bl)
		{
			var result = 0;
			if (GetData(bl).Type == DbSubsidy.Types.SubsidyScalablePassages || GetData(bl).Type == DbSubsidy.Types.SubsidyScalablePassagesPeriod)
			{
				if (!GetData(bl).ArePassagesLimited)
				{
					result = int.MaxValue;
				}
				else
				{
					result = Math.Max(GetData(bl).MaxPassagesNumber - GetScaledPassages(bl), 0);
					// The result can only exceed the maximum when the scaled passages are
					// negative, as after ChangeSign negates NumPassages; it is then clamped to the
					// maximum.
					if (result > GetData(bl).MaxPassagesNumber)
					{
						Trace.Log($"Scalable passages cannot be more than maximun passages number: forcing from {result} to {GetData(bl).MaxPassagesNumber}");
						result = GetData(bl).MaxPassagesNumber;
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Amount still available in the scaling period, never below zero. A MaxAmount of 50 with
		/// 35 scaled leaves 15; types that are not scalable give 0.
		/// </summary>
		public decimal GetScalableAmount(BLogic bl)
		{
			if (GetData(bl).Type != DbSubsidy.Types.SubsidyScalablePassages && GetData(bl).Type != DbSubsidy.Types.SubsidyScalablePassagesPeriod)
				return 0;
			return Math.Max(GetData(bl).MaxAmount - GetScaledAmount(bl), 0);
		}

		/// <summary>
		/// Delegates to the manager and passes the scaling-period passages already used.
		/// </summary>
		public int GetRemainingPassages(BLogic bl)
		{
			return GetOwnerSubsidies(bl).GetRemainingPassages(GetData(bl), scalingPeriodPassagesDone);
		}

		/// <summary>
		/// The manager first loads the period usage for the owner's card. The plugin manager then
		/// gets both values by reference and may adjust them, so the order of the two calls
		/// matters.
		/// </summary>
		public void RefreshSubsidyScalingPeriodValues(BLogic bl)
		{
			if (OwnerCustomer != null)
			{
                GetOwnerSubsidies(bl).GetSubsidyScalingPeriodValues(OwnerCustomer.Data.CardNum, GetData(bl), out scalingPeriodPassagesDone, out scalingPeriodAmountUsed);
			}
			if (_data != null)
			{
				bl.PM.GetScalingPeriod(_data, OwnerCustomer.Data, ref scalingPeriodPassagesDone, ref scalingPeriodAmountUsed);
			}
			else
				DebugHandlerClass.Log("Should not try to refresh passages when BestSubsidy is not set!");
		}

		/// <summary>
		/// The manager checks the new count and writes it straight into NumPassages by reference.
		/// Its message is discarded and only the success flag is returned.
		/// </summary>
		public bool UpdateNumPassages(BLogic bl, int numPassages, TransItem item, bool doPassagesCheck)
		{
			string unused;
			return GetOwnerSubsidies(bl).SetNumPassages(GetData(bl), ref NumPassages, numPassages, scalingPeriodPassagesDone, item, doPassagesCheck, out unused);
		}

		/// <summary>
		/// Check-period counterpart of GetScaledPassages: current passages plus passages already
		/// used in the check period, and zero for types that are not scalable.
		/// </summary>
		public int GetCheckedPassages(BLogic bl)
		{
			if (GetData(bl).Type != DbSubsidy.Types.SubsidyScalablePassages && GetData(bl).Type != DbSubsidy.Types.SubsidyScalablePassagesPeriod)
				return 0;
			return NumPassages + checkPeriodPassagesDone;
		}

		/// <summary>
		/// Check-period counterpart of GetScaledAmount: the current Amount plus the amount already
		/// used in the check period.
		/// </summary>
		public decimal GetCheckedAmount(BLogic bl)
		{
			if (GetData(bl).Type != DbSubsidy.Types.SubsidyScalablePassages && GetData(bl).Type != DbSubsidy.Types.SubsidyScalablePassagesPeriod)
				return decimal.Zero;
			return Amount + checkPeriodAmountUsed;
		}

		/// <summary>
		/// Amount still available in the check period. A CheckAmount of zero means no limit and
		/// yields decimal.MaxValue; otherwise the remainder is floored at zero, so 100 - 70 gives
		/// 30.
		/// </summary>
		public decimal GetCheckableAmount(BLogic bl)
		{
			if (GetData(bl).Type != DbSubsidy.Types.SubsidyScalablePassages && GetData(bl).Type != DbSubsidy.Types.SubsidyScalablePassagesPeriod)
				return decimal.Zero;
			if (GetData(bl).CheckAmount == decimal.Zero)
				return decimal.MaxValue;
			return Math.Max(GetData(bl).CheckAmount - GetCheckedAmount(bl), decimal.Zero);
		}
		#endregion
		
		#region Constructors
		/// <summary>
		/// The parameterless constructor only sets the item type. The other constructor also
		/// initializes the item and attaches the owner customer that GetOwnerSubsidies and
		/// OnDeleteItem depend on.
		/// </summary>
		public TransSubsidy()
			: base()
		{
			ItemType = ItemTypes.TransSubsidy;
		}

		public TransSubsidy(int itemID, int tillID, DbOperator dbOperator, int creationTillID, TransCustomer ownerCustomer)
			: this()
		{
			Init(itemID, tillID, dbOperator, creationTillID);
			this.Owner = ownerCustomer;
		}
		#endregion

		#region TransItem overrides
		/// <summary>
		/// Reverses the subsidy before the base class reverses the rest. It negates the amount,
		/// copies the negated amount into the subsidy definition so later descriptions and meal
		/// prices use it, and negates the passages.
		/// </summary>
		public override void ChangeSign(BLogic bl)
		{
			ForceSubsidyAmount(-Amount);
			GetData(bl).Amount = Amount;

			NumPassages = -NumPassages;

			base.ChangeSign(bl);
		}

		/// <summary>
		/// Opens a modal popup that shows only article keys and opens it again until an article key
		/// is pressed. Closing the popup gives a null result and returns 0, which
		/// AddSubsidyArticles treats as a failed choice.
		/// </summary>
		private int GetArticleIDFromPopup(BLogic bl, int popupID)
		{
			var param = new PopupLayerParameters(popupID)
			{
				Modal = true,
				ShownKeys = new[] { new PopupLayerKeyFilter(ArticleKeyCode, PopupLayerKeyFilter.KeyRelevance.IncludeNeutral) }
			};

			KeyData kd;
			do
			{
				kd = (KeyData)bl.CoordinEvent(BLogic.BLogicEvents.OpenPopupLayer, param, null);
				if (kd == null)
					return 0;
			} while (kd.FunctionCode != ArticleKeyCode);
			return kd.FunctionParameter;
		}

		/// <summary>
		/// Undoes what the subsidy set up. If the subsidy forced a price level, the customer's own
		/// level for its card type is restored. Every discount, article and payment entered by a
		/// subsidy is then deleted, and every other article, sub-article and menu loses its
		/// subsidized flag. Promotions are recalculated before the base deletion runs.
		/// </summary>
		protected override void OnDeleteItem(BLogic bl, bool insertInDeletedItems)
		{
			if (GetData(bl).PricelevelID != 0)
			{
				switch (OwnerCustomer.CardType)
				{
					case DbCustomer.Types.Credit:
						if (OwnerCustomer.Data.CreditPricelevelID != 0)
						{
							this.OwnerTransaction.SetPricelevel(bl, bl.DB.GetPricelevelByID(OwnerCustomer.Data.CreditPricelevelID));
						}
						break;
					case DbCustomer.Types.Identification:
						if (OwnerCustomer.Data.IdentificationPricelevelID != 0)
						{
							this.OwnerTransaction.SetPricelevel(bl, bl.DB.GetPricelevelByID(OwnerCustomer.Data.IdentificationPricelevelID));
						}
						break;
					default:
						if (OwnerCustomer.Data.PrepayPricelevelID != 0)
						{
							this.OwnerTransaction.SetPricelevel(bl, bl.DB.GetPricelevelByID(OwnerCustomer.Data.PrepayPricelevelID));
						}
						break;
				}
				// Falls back to the default price level both when the customer has no level for
				// its card type and when the level now set is still the subsidy's own.
				if (OwnerTransaction.Pricelevel == null || OwnerTransaction.Pricelevel.ID == GetData(bl).PricelevelID)
				{
					OwnerTransaction.SetPricelevel(bl, bl.DB.DefaultPricelevel);
				}
			}

			// The index only advances when nothing was deleted, because a deletion shifts the
			// following items down by one.
			for (int i = 0; i < OwnerTransaction.SubItemsCount;)
			{
				TransItem transItem = OwnerTransaction[i];
				var deleted = false;
				if (transItem is TransDiscount transDiscount)
				{
					if (transDiscount.Entered == EnterMode.Subsidy)
					{
						OwnerTransaction.DeleteItem(bl, transDiscount, insertInDeletedItems);
						deleted = true; // Don't increment i because positions have changed, use the same index again
					}
				}
				else if (transItem is TransArticle transArticle)
				{
					if (transArticle.Entered == EnterMode.Subsidy)
					{
						OwnerTransaction.DeleteItem(bl, transArticle, insertInDeletedItems);
						discountHashCode = 0; // when a subsidy is deleted all values are reset
						deleted = true; // Don't increment i because positions have changed, use the same index again
					}
					else
					{
						transArticle.Subsidized = false;
						if (transArticle.SubItemsCount > 0)
							for (int t = 0; t < transArticle.SubItemsCount; t++)
								if (transArticle[t] is TransArticle ta)
									ta.Subsidized = false;
					}
				}
				else if (transItem is TransMenu transMenu)
				{
					transMenu.Subsidized = false;
				}
				else if (transItem is TransPayment transPayment)
				{
					if (transPayment.Entered == EnterMode.Subsidy)
					{
						OwnerTransaction.DeleteItem(bl, transPayment, insertInDeletedItems);
						deleted = true; // Don't increment i because positions have changed, use the same index again
					}
				}
				if (!deleted)
				{
					i++;
				}
			}

			bl.PRM.CalculatePromotions(OwnerTransaction);
			base.OnDeleteItem(bl, insertInDeletedItems);
		}
		#endregion

		/// <summary>
		/// Looks among a container's direct children for an article entered by a subsidy with the
		/// given ID. A null container or an ID of 0 returns null, so an article that is not
		/// configured counts as absent.
		/// </summary>
		private static TransArticle GetSubsidySystemArticle(TransItem itemContainer, int articleId)
		{
			if (itemContainer == null || articleId == 0)
				return null;

			for (int i = 0; i < itemContainer.SubItemsCount; i++)
			{
				if (itemContainer[i] is TransArticle && itemContainer[i].Entered == TransItem.EnterMode.Subsidy)
				{
					TransArticle article = (TransArticle)itemContainer[i];
					if (article.Data.ID == articleId)
					{
						return article;
					}
				}
			}

			return null;
		}

		internal TransArticle GetMealArticle(BLogic bl, TransItem itemContainer)
		{
			return GetSubsidySystemArticle(itemContainer, GetData(bl).MealArticleID);
		}

		internal TransArticle GetFixedShareArticle(BLogic bl, TransItem itemContainer)
		{
			return GetSubsidySystemArticle(itemContainer, GetData(bl).FixedShareArticleID);
		}

        [Obsolete("From version 7.2")]
		public bool ApplySubsidy(BLogic bl, TransCustomer customer, int numPassages, decimal cardAmountUsed, bool allowPromptAmount)
		{
			return GetOwnerSubsidies(bl).ApplySubsidy(this, numPassages, cardAmountUsed, allowPromptAmount);
		}

		/// <summary>
		/// Adds the meal and fixed-share articles as children of this subsidy, each only when it is
		/// not already there, so repeated calls add no duplicates. Meal articles are added only for
		/// SubsidyPassages. The method shows an error and returns false if an article cannot be
		/// chosen or created.
		/// </summary>
		public bool AddSubsidyArticles(BLogic bl)
		{
			OwnerTransaction.ProcessAutomaticGuestsNum(bl);

			// Meal article
			if (GetMealArticle(bl, this) == null)
			{
				switch (GetData(bl).Type)
				{
					case DbSubsidy.Types.SubsidyPassages:
						// A meal popup replaces the configured meal article with the operator's
						// choice, and that choice is stored in the subsidy definition.
						if (GetData(bl).MealPopupID != 0)
						{
							GetData(bl).MealArticleID = GetArticleIDFromPopup(bl, GetData(bl).MealPopupID);
							if (GetData(bl).MealArticleID == 0)
							{
								bl.MsgError(Trl.T("Subsidy meal article could not be chosen, subsidy cannot be applied"), int.MaxValue);
								return false;
							}
						}
						if (GetData(bl).MealArticleID != 0)
						{
							TransArticle ta;
							// When the subsidy amount is set, the meal article is priced at it.
							// Otherwise the article keeps its own price, which then becomes the
							// subsidy amount, so a 6.50 meal sets Amount to 6.50.
							if (GetData(bl).Amount > decimal.MinValue)
							{
								ta = OwnerTransaction.CreateTransArticle(bl, this, GetData(bl).MealArticleID, GetData(bl).Amount);
							}
							else
							{
								ta = OwnerTransaction.CreateTransArticle(bl, this, GetData(bl).MealArticleID);
								if (ta != null)
									GetData(bl).Amount = ta.GetUnitPrice(bl);
							}
							if (ta == null)
							{
								bl.MsgError(Trl.T("Article with ID={0} not found", GetData(bl).MealArticleID), int.MaxValue);
								return false;
							}
							// The quantity follows the passages. The Subsidized flag marks the
							// article as the meal part for GetFixShareAndMealAmounts.
							ta.SetQuantity(bl, NumPassages);
							ta.Subsidized = true;
							ta.Entered = EnterMode.Subsidy;
							AddItem(bl, ta);
						}
						else if (GetData(bl).Amount == decimal.MinValue)
							GetData(bl).Amount = 0;
						break;
					case DbSubsidy.Types.SubsidyPassagesTotalPrice:
						// This type has no meal article, so an unset amount becomes zero and later
						// calculations see zero instead of decimal.MinValue.
						if (GetData(bl).Amount == decimal.MinValue)
							GetData(bl).Amount = 0;
						break;
					default:
						break;
				}
			}

			// FixedShare article
			if (GetFixedShareArticle(bl, this) == null)
			{
				if (GetData(bl).FixedSharePopupID != 0)
				{
					GetData(bl).FixedShareArticleID = GetArticleIDFromPopup(bl, GetData(bl).FixedSharePopupID);
					if (GetData(bl).FixedShareArticleID == 0)
					{
						bl.MsgError(Trl.T("Subsidy fixed share article could not be chosen, subsidy cannot be applied"), int.MaxValue);
						return false;
					}
				}
				if (GetData(bl).FixedShareArticleID != 0)
				{
					TransArticle article;
					// A positive FixedShareAmount sets the fixed-share article's price; otherwise
					// the article keeps its own price.
					if (GetData(bl).FixedShareAmount > decimal.Zero)
					{
						article = OwnerTransaction.CreateTransArticle(bl, this, GetData(bl).FixedShareArticleID, GetData(bl).FixedShareAmount);
					}
					else
					{
						article = OwnerTransaction.CreateTransArticle(bl, this, GetData(bl).FixedShareArticleID);
					}
					if (article == null)
					{
						bl.MsgError(Trl.T("Subsidy fixed share article could not be chosen, subsidy cannot be applied"), int.MaxValue);
						return false;
					}
					article.SetQuantity(bl, NumPassages);
					// Left unsubsidized so that GetFixShareAndMealAmounts counts it as fixed
					// share, not as meal.
					article.Subsidized = false;
					article.Entered = EnterMode.Subsidy;
					AddItem(bl, article);
				}
			}
			return true;
		}

		/// <summary>
		/// Sums this subsidy's own child articles and skips deleted and excluded ones. Subsidized
		/// children, the meal, go to mealAmount; the rest, the fixed share, go to fixedShareAmount.
		/// </summary>
		private void GetFixShareAndMealAmounts(BLogic bl, out decimal fixedShareAmount, out decimal mealAmount)
		{
			fixedShareAmount = 0;
			mealAmount = 0;
			for (int i = 0; i < SubItemsCount; i++)
			{
				TransArticle transArticle = (TransArticle)this[i];
				if (transArticle != null)
				{
					if (!transArticle.Deleted && !transArticle.Excluded)
					{
						if (transArticle.Subsidized)
						{
							mealAmount += transArticle.GetTotalPrice(bl); ;
						}
						else
						{
							fixedShareAmount += transArticle.GetTotalPrice(bl);
						}
					}
				}
			}
		}

		/// <summary>
		/// Recomputes the subsidized flag and any lunch value override for every top-level article,
		/// each of its sub-articles and every menu of the transaction. Without a transaction it
		/// does nothing.
		/// </summary>
		public void RefreshSubsidizedFlags(BLogic bl)
		{
			var currTransaction = OwnerTransaction;
			if (currTransaction == null)
				return;
			for (int i = 0; i < currTransaction.SubItemsCount; i++)
			{
				switch (currTransaction[i].ItemType)
				{
					case TransItem.ItemTypes.TransArticle:
						var transArticle = (TransArticle)currTransaction[i];
						SetArticleSubsidizedFlagAndValue(bl, transArticle);
						if (transArticle.SubItemsCount > 0)
							for (int t = 0; t < transArticle.SubItemsCount; t++)
								if (transArticle[t] is TransArticle ta)
									SetArticleSubsidizedFlagAndValue(bl, ta);
						break;
					case TransItem.ItemTypes.TransMenu:
						var transMenu = (TransMenu)currTransaction[i];
						SetMenuSubsidizedFlagAndValue(bl, transMenu);
						break;
					default:
						break;
				}
			}
		}

		/// <summary>
		/// Decides whether an article counts for the subsidy; a plugin may decide instead. With
		/// subsidy groups configured, meaning more than one group or a single group other than -1,
		/// only live articles of a listed group qualify. Because &amp;&amp; binds tighter than ||,
		/// a cover article always qualifies. A SubsidyPassages subsidy with a meal article
		/// subsidizes no other article. Otherwise every live article or cover article qualifies,
		/// and this subsidy's balance article is always subsidized.
		/// </summary>
		public virtual bool SetArticleSubsidizedFlagAndValue(BLogic bl, TransArticle article)
		{
			if (bl.PM.SetCustomSubsidizedValue(article))
			{ // applied plugin logic
				Trace.Log("Custom subsidy logic applied by plugins");
			}
			else
			{
				// check if the subsidy belongs to an category(SubsidyGroup)
				if (GetData(bl).SubsidyGroups != null && GetData(bl).SubsidyGroups.Length > 0 && (GetData(bl).SubsidyGroups.Length > 1 || GetData(bl).SubsidyGroups[0].SubsidyGroupID != -1))
				{
					article.Subsidized = false;
					for (int i = 0; i < GetData(bl).SubsidyGroups.Length; i++)
					{
						if (article.Data.SubsidyGroupID == GetData(bl).SubsidyGroups[i].SubsidyGroupID && !article.Deleted && !article.Excluded || article.IsCoverArticle)
						{
							article.Subsidized = true;
							break;
						}
					}
				}
				else if (GetData(bl).Type == DbSubsidy.Types.SubsidyPassages && GetData(bl).MealArticleID != 0)
				{
					article.Subsidized = false;
				}
				else
				{
					article.Subsidized = (!article.Deleted && !article.Excluded) || article.IsCoverArticle;
				}
				article.Subsidized |= object.ReferenceEquals(article, BalanceArticle);

				// An override whose article ID matches replaces the article's lunch value. The
				// first match wins, and an ID of 0 never matches.
				if (GetData(bl).LunchValuesOverride != null)
				{
					foreach (DbSubsidyArticleLunchvalue lunchValue in GetData(bl).LunchValuesOverride)
					{
						if (lunchValue.ArticleID != 0 && lunchValue.ArticleID == article.Data.ID)
						{
							article.Data.LunchValue = lunchValue.LunchValue;
							break;
						}
					}
				}
			}
			return article.Subsidized;
		}

		/// <summary>
		/// Makes the same decision for menus, but a menu entered automatically never qualifies and
		/// there is no cover or balance case. When a plugin decides, the lunch value override is
		/// skipped as well.
		/// </summary>
		public virtual bool SetMenuSubsidizedFlagAndValue(BLogic bl, TransMenu menu)
		{
			if (bl.PM.SetCustomSubsidizedValue(menu))
			{ // applied plugin logic
				Trace.Log("Custom subsidy logic applied by plugins");
			}
			// check if the subsidy belongs to an category(SubsidyGroup)
			else
			{
				if (GetData(bl).SubsidyGroups != null && GetData(bl).SubsidyGroups.Length > 0 && (GetData(bl).SubsidyGroups.Length > 1 || GetData(bl).SubsidyGroups[0].SubsidyGroupID != -1))
				{
					menu.Subsidized = false;
					for (int i = 0; i < GetData(bl).SubsidyGroups.Length; i++)
					{
						if (menu.Data.SubsidyGroupID == GetData(bl).SubsidyGroups[i].SubsidyGroupID && !menu.Deleted && !menu.Excluded && menu.Entered != TransItem.EnterMode.Automatic)
						{
							menu.Subsidized = true;
							break;
						}
					}
				}
				else if (GetData(bl).Type == DbSubsidy.Types.SubsidyPassages && GetData(bl).MealArticleID != 0)
				{
					menu.Subsidized = false;
				}
				else
				{
					menu.Subsidized = !menu.Deleted && !menu.Excluded && !(menu.Entered == EnterMode.Automatic);
				}

				if (GetData(bl).LunchValuesOverride != null)
				{
					foreach (DbSubsidyArticleLunchvalue lunchValue in GetData(bl).LunchValuesOverride)
					{
						if (lunchValue.MenuID != 0 && lunchValue.MenuID == menu.Data.ID)
						{
							menu.Data.LunchValue = lunchValue.LunchValue;
							break;
						}
					}
				}
			}
			return menu.Subsidized;
		}
		#region Subsidy Setting

		/// <summary>
		/// Turns the subsidizable total into the subsidy value. subsidizedTotal comes in as meal
		/// plus subsidizable items and leaves as the amount the subsidy covers. transactionSubtotal
		/// grows by any balance, and maxSubsidyValue receives the cap for the applied type. Nothing
		/// is granted unless the lunch value lies between LunchValueFrom and LunchValueTo, each
		/// times the passages.
		/// </summary>
		private void SetSubsidyValue(BLogic bl, decimal subsidizedItems, decimal lunchValue, ref decimal transactionSubtotal, ref decimal subsidizedTotal, out decimal? maxSubsidyValue)
		{
			maxSubsidyValue = null;
			decimal transactionPaymentTotal = subsidizedTotal;
			decimal subsidyMaximumAmount = 0;
			// The cap is the per-passage amount times the passages, except for scalable types,
			// whose amount is already a total; 5 per passage with 2 passages gives 10. An unset
			// amount leaves the cap at 0.
			if (GetData(bl).Amount != decimal.MinValue)
			{
				if (GetData(bl).Type != DbSubsidy.Types.SubsidyScalablePassages && GetData(bl).Type != DbSubsidy.Types.SubsidyScalablePassagesPeriod)
					subsidyMaximumAmount = GetData(bl).Amount * NumPassages;
				else
					subsidyMaximumAmount = GetData(bl).Amount;
			}

			decimal minimumThreshold = 0;
			// Works out the fixed share the customer pays. With a threshold of 2 and a type other
			// than SubsidyPassages, subsidizable items of 1.50 withhold the whole subsidized
			// total. With a subsidized total of 8 and items below 10, 2 is withheld.
			if (GetMinimumThreshold(bl) > 0)
			{
				if (subsidizedItems < GetMinimumThreshold(bl) && GetData(bl).Type != DbSubsidy.Types.SubsidyPassages)
					minimumThreshold = subsidizedTotal;
				else if (subsidizedTotal >= GetMinimumThreshold(bl) && subsidizedItems < subsidizedTotal + GetMinimumThreshold(bl))
					minimumThreshold = GetMinimumThreshold(bl);
			}

			this.currentLunchValue = lunchValue;
			bool thresholdOK = false;
			decimal balance = 0;
			if (lunchValue >= GetData(bl).LunchValueFrom * NumPassages)
			{
				// A LunchValueTo of decimal.MaxValue means there is no upper limit.
				if (GetData(bl).LunchValueTo >= decimal.MaxValue || lunchValue <= GetData(bl).LunchValueTo * NumPassages)
				{
					thresholdOK = true;

					if (bl.PM.BeforeCalculateSubsidyAmount(this, subsidizedItems, ref subsidizedTotal, ref balance))
					{ // applied plugin logic
						Trace.Log("Custom subsidy logic applied by plugins");
					}
					else
					{
						switch (GetData(bl).Type)
						{
							// Scalable types cap the total at the maximum only when the total
							// minus the withheld share exceeds it; 25 - 0 is above 20, so the
							// total becomes 20.
							case DbSubsidy.Types.SubsidyScalablePassages:
							case DbSubsidy.Types.SubsidyScalablePassagesPeriod: // total value
								{
									maxSubsidyValue = subsidyMaximumAmount;
									if (subsidizedTotal - minimumThreshold > subsidyMaximumAmount)
									{
										subsidizedTotal = subsidyMaximumAmount;
									}
									break;
								}
							case DbSubsidy.Types.SubsidyPassagesTotalPrice://both if SubsidyBalanceArticleID specified and not specified
								{
									maxSubsidyValue = subsidyMaximumAmount;
									// Without a balance article, the total is clamped to between
									// minus and plus the cap. With one, the unused part of the cap
									// becomes the balance and the total becomes the cap, less the
									// withheld share when there is one. With a cap of 10, a total
									// of 7 and no threshold, the balance is 3 and the total 10.
									if (GetData(bl).SubsidyBalanceArticleID == 0)
									{
										if (subsidizedTotal < -subsidyMaximumAmount)
											subsidizedTotal = -subsidyMaximumAmount;
										else if (subsidizedTotal > subsidyMaximumAmount)
											subsidizedTotal = subsidyMaximumAmount;
									}
									else
									{
										if (subsidizedTotal < subsidyMaximumAmount)
											balance = subsidyMaximumAmount - subsidizedTotal;

										if (minimumThreshold == 0)
											subsidizedTotal = subsidyMaximumAmount;
										else if (subsidizedTotal < subsidyMaximumAmount)
											subsidizedTotal = subsidyMaximumAmount - minimumThreshold;
										else if (subsidizedTotal > subsidyMaximumAmount + minimumThreshold)
											subsidizedTotal = subsidyMaximumAmount;
									}
									break;
								}
							case DbSubsidy.Types.SubsidyPassages:
								{
									// Passage subsidies grant the full cap less the withheld
									// share. The gap to what was used, such as 10 - 8 = 2, goes to
									// the balance article and can be negative.
									maxSubsidyValue = subsidyMaximumAmount;
									balance = subsidyMaximumAmount - subsidizedTotal;

									subsidizedTotal = subsidyMaximumAmount - minimumThreshold;
								}
								break;
							default:
								break;
						}
					}
				}
			}
			if (!thresholdOK)
			{
				subsidizedTotal = 0;
			}
			decimal alreadyAppliedItemsTotal = 0;

			// Searching if there is a balance article in the Transaction
			TransArticle myArticle = BalanceArticle;

			// Keeps the total of the last payment-difference article found; that total is added to
			// the subsidized total at the end.
			for (int n = 0; n < OwnerTransaction.SubItemsCount; n++)
				if (OwnerTransaction[n] is TransArticle sTa && sTa.Entered == TransItem.EnterMode.PaymentDifference)
				{
					alreadyAppliedItemsTotal = sTa.GetTotalPrice(bl);
				}

			// A zero balance removes this subsidy's balance article. Otherwise the article is
			// created or its unit price updated.
			if (balance == 0)
			{
				if (myArticle != null)
				{
					OwnerTransaction.DeleteItem(bl, myArticle, true);
				}
			}
			else
			{
				// create/update article for balance
				if (myArticle == null)
				{
					myArticle = OwnerTransaction.CreateTransArticle(bl, OwnerTransaction, GetData(bl).SubsidyBalanceArticleID, balance);
					if (myArticle == null)
					{
						balance = 0;
					}
					else
					{
						// Keeps only the sign of the new article's quantity, so 3 becomes 1 and -2
						// becomes -1.
						if (myArticle.GetQuantity(bl) != 0)
							myArticle.SetQuantity(bl, myArticle.GetQuantity(bl) / Math.Abs(myArticle.GetQuantity(bl)));

						// The balance article is tagged before it is added, so that BalanceArticle
						// can find it afterwards.
						MarkAsBalanceArticle(myArticle);
						if (bl.DB.DefaultCountedMeasureUnit != null)
							myArticle.SetMeasureUnit(bl.DB.DefaultCountedMeasureUnit);
						OwnerTransaction.AddItem(bl, myArticle);
					}
				}
				else
				{
					myArticle.SetUnitPrice(balance);
				}

				//Adaptt the Description
				if (myArticle != null)
				{
					// A negative balance is labelled as a difference and a positive one as a
					// supplement. The label is then cut to 40 characters.
					if (balance < 0)
					{
						myArticle.Data.Description = Trl.TC("Diff. {0}", GetData(bl).Description);
					}
					else
					{
						myArticle.Data.Description = Trl.TC("Suppl. {0}", GetData(bl).Description);
					}
					if (myArticle.Data.Description.Length > 40)
					{
						myArticle.Data.Description = myArticle.Data.Description.Substring(0, 40);
					}
				}

				// The balance goes into the subtotal the caller passed in, so the transaction
				// total includes it.
				transactionSubtotal += balance;
			}

			// If no branch changed the total, the withheld share is still taken off here.
			if (minimumThreshold != 0 && subsidizedTotal == transactionPaymentTotal)
			{
				subsidizedTotal -= minimumThreshold;
			}
			//Subsidized at maxium the Remainder Value >0;
			if (subsidizedTotal >= Math.Abs(alreadyAppliedItemsTotal))
				subsidizedTotal += alreadyAppliedItemsTotal;
		}

		/// <summary>
		/// Tags an article as this subsidy's balance line: placed last, subsidized, entered by a
		/// subsidy, and carrying this object's hash code in a custom field.
		/// </summary>
		private void MarkAsBalanceArticle(TransArticle myArticle)
		{
			if (myArticle != null)
			{
				myArticle.Positioning = ItemPositioning.BottomBottom;
				myArticle.Subsidized = true;
				myArticle.Data.CanApplyDiscountOrSupplement = QUAVORIX.Core.DataClasses.DiscountsSupplementsBehaviour.NotApply; //"never apply additional discounts or charges" must not be set! otherwise endless loop
				myArticle.Entered = EnterMode.Subsidy;
				myArticle.SetCustomField(CustomFieldBalanceArticle, this.GetHashCode());
			}
		}

		/// <summary>
		/// An article matches only if it has every tag MarkAsBalanceArticle sets and this object's
		/// hash code, so another subsidy's balance article in the same transaction is ignored.
		/// </summary>
		private bool IsMarkedAsBalanceArticle(TransArticle myArticle)
		{
			return myArticle != null
				&& myArticle.Positioning == ItemPositioning.BottomBottom
				&& myArticle.Data.CanApplyDiscountOrSupplement == QUAVORIX.Core.DataClasses.DiscountsSupplementsBehaviour.NotApply
				&& myArticle.Entered == EnterMode.Subsidy
				&& this.GetHashCode() == SafeConvert.ToInt32(myArticle.GetCustomField(CustomFieldBalanceArticle));
		}

		/// <summary>
		/// Searched again on every read, so it reflects deletions and may be null.
		/// </summary>
		public TransArticle BalanceArticle
		{
			get
			{
				return OwnerTransaction.GetTransactionItems<TransArticle>().FirstOrDefault(article => IsMarkedAsBalanceArticle(article));
			}
		}

		public TransDiscount AutomaticDiscount
		{
			get
			{
				return OwnerTransaction.GetTransactionItems<TransDiscount>().FirstOrDefault(discount => IsMarkedAsSubsidyDiscount(discount));
			}
		}

		/// <summary>
		/// Adds the configured automatic discount once the lunch value of subsidized items not
		/// entered by a subsidy reaches LunchValueFrom, and removes it otherwise. Without a
		/// discount ID or a transaction nothing happens. Here the limit is not multiplied by the
		/// passages, and articles use their safe quantity.
		/// </summary>
		public void AddAutomaticDiscount(BLogic bl)
		{
			if (GetData(bl).DiscountID == 0) return;

			decimal transactionLunchValue = 0;

			var trans = OwnerTransaction;
			if (trans == null)
				return;
			for (int i = 0; i < trans.SubItemsCount; i++)
			{
				TransItem.ItemTypes trItm = trans[i].ItemType;
				switch (trItm)
				{
					case TransItem.ItemTypes.TransArticle:
						TransArticle ta = (TransArticle)trans[i];
						if (!ta.Deleted && !ta.Excluded && ta.Subsidized && ta.Entered != TransItem.EnterMode.Subsidy)
						{
							transactionLunchValue += ta.Data.LunchValue * ta.GetSafeQuantity(bl);
						}
						break;
					case TransItem.ItemTypes.TransMenu:
						TransMenu tm = (TransMenu)trans[i];
						if (!tm.Deleted && !tm.Excluded && tm.Subsidized && tm.Entered != TransItem.EnterMode.Subsidy)
						{
							transactionLunchValue += tm.Data.LunchValue * tm.GetQuantity(bl);
						}
						break;
					default:
						break;
				}
			}

			if (transactionLunchValue < GetData(bl).LunchValueFrom)
			{
				trans.DeleteItem(bl, AutomaticDiscount, true);
				return;
			}

			// Only one automatic discount is created; an existing one, found through its tags, is
			// kept as it is.
			if (AutomaticDiscount == null)
			{
				TransDiscount discount = trans.CreateTransDiscount(bl, GetData(bl).DiscountID);
				if (discount != null)
				{
					MarkAsSubsidyDiscount(discount);
					trans.AddItem(bl, discount);
				}
			}
		}

		/// <summary>
		/// Sums the subsidizable amount of every live top-level article not entered by a subsidy,
		/// with its subsidized sub-articles, and of every subsidized menu. Each amount is scaled by
		/// its subsidy group percentage, and the sum is rounded. lunchValue collects lunch values:
		/// counted articles and menus multiply by quantity, other articles count once.
		/// </summary>
		protected virtual decimal CalculateSubsidizedTotal(BLogic bl, out decimal lunchValue)
		{
			decimal subsidizedItems = 0;
			lunchValue = 0;
			var transaction = OwnerTransaction;
			for (int i = 0; i < transaction.SubItemsCount; i++)
			{
				decimal subsidizedValue = decimal.Zero;
				switch (transaction[i].ItemType)
				{
					case TransItem.ItemTypes.TransArticle:
						TransArticle ta = (TransArticle)transaction[i];
						if (!ta.Deleted && !ta.Excluded && ta.Entered != TransItem.EnterMode.Subsidy)
						{
							if (ta.Subsidized)
							{
								subsidizedValue = ta.GetSubsidizableAmount(bl);
								if (!ta.GetIsCountedArticle(bl))
								{
									lunchValue += ta.Data.LunchValue;
								}
								else
								{
									lunchValue += ta.Data.LunchValue * ta.GetQuantity(bl);
								}
							}
							if (ta.SubItemsCount > 0)
							{
								for (int j = 0; j < ta.SubItemsCount; j++)
								{
									if (ta[j] is TransArticle x)
									{
										if (!x.Deleted && !x.Excluded && x.Subsidized && x.Entered != TransItem.EnterMode.Subsidy)
										{
											subsidizedValue += x.GetSubsidizableAmount(bl);
											if (!x.GetIsCountedArticle(bl))
											{
												lunchValue += x.Data.LunchValue;
											}
											else
											{
												lunchValue += x.Data.LunchValue * x.GetQuantity(bl);
											}
										}
									}
								}
							}
							// The percentage of the article's own group wins and ends the search.
							// A group -1 supplies a fallback used when no group matches, and with
							// no groups the percentage is 100. A subsidized value of 8 at 50
							// percent gives 4.
							decimal subsidyPercent = 100;
							if (GetData(bl).SubsidyGroups != null)
								foreach (DbSubsidyGroup subsGroup in GetData(bl).SubsidyGroups)
								{
									if (subsGroup.SubsidyGroupID == -1)
									{
										subsidyPercent = subsGroup.SubsidizedPercent;
									}
									else if (subsGroup.SubsidyGroupID == ta.Data.SubsidyGroupID)
									{
										subsidyPercent = subsGroup.SubsidizedPercent;
										break;
									}
								}
							// Sub-articles are scaled with the top article's percentage, because
							// the group lookup uses only the top article.
							subsidizedValue = subsidizedValue * subsidyPercent / 100;
						}
						break;
					case TransItem.ItemTypes.TransMenu:
						TransMenu tm = (TransMenu)transaction[i];
						if (!tm.Deleted)
						{
							if (!tm.Deleted && !tm.Excluded && tm.Entered != TransItem.EnterMode.Subsidy && tm.Subsidized)
							{
								subsidizedValue = tm.GetSubsidizableAmount(bl);
								lunchValue += tm.Data.LunchValue * tm.GetQuantity(bl);
							}
							decimal subsidyPercent = 100;
							if (GetData(bl).SubsidyGroups != null)
								foreach (DbSubsidyGroup subsGroup in GetData(bl).SubsidyGroups)
								{
									if (subsGroup.SubsidyGroupID == -1)
									{
										subsidyPercent = subsGroup.SubsidizedPercent;
									}
									else if (subsGroup.SubsidyGroupID == tm.Data.SubsidyGroupID)
									{
										subsidyPercent = subsGroup.SubsidizedPercent;
										break;
									}
								}
							subsidizedValue = subsidizedValue * subsidyPercent / 100;
						}
						break;
					default:
						break;
				}
				subsidizedItems += subsidizedValue;
			}
			return bl.Round(subsidizedItems);
		}

		/// <summary>
		/// Computes this subsidy's amount for the transaction and adds its meal and fixed-share
		/// articles, plus any balance, to the caller's subtotal. Subsidy taxes are then added to
		/// the amount: in full when the subsidy covers every subsidizable item, in proportion
		/// otherwise, and never above the cap.
		/// </summary>
		public void CalculateTransTotal(BLogic bl, ref decimal subtotal)
		{
			decimal lunchValue;
			decimal subsidizedItems = CalculateSubsidizedTotal(bl, out lunchValue);
			decimal fixedShareAmount;
			decimal mealAmount;
			GetFixShareAndMealAmounts(bl, out fixedShareAmount, out mealAmount);
			subtotal += fixedShareAmount + mealAmount;
			decimal subsidizedTotal = mealAmount + subsidizedItems;
			SetSubsidyValue(bl, subsidizedItems, lunchValue, ref subtotal, ref subsidizedTotal, out decimal? maxSubsidyValue);
			amount = subsidizedTotal;

			// taxes
			if (OwnerTransaction.TaxTotalSubisidies != null)
			{
				if (subsidizedItems <= subsidizedTotal) //if the subsidizedItems is lower than the Calculated SubsidyAmount OR the SubsidyAmount has not been used in full
				{
					amount = maxSubsidyValue == null ? amount + (decimal)OwnerTransaction.TaxTotalSubisidies : Math.Min((decimal)maxSubsidyValue, amount + (decimal)OwnerTransaction.TaxTotalSubisidies);
				}
				else //calculate taxtotal Proportionally to the amount
				{
					// Taxes of 2 with a subsidized total of 10 out of 20 subsidizable items add 2
					// x 0.5 = 1.
					decimal TaxTotal = QUAVORIX.Utilities.Util.Round((decimal)OwnerTransaction.TaxTotalSubisidies * (subsidizedTotal / subsidizedItems), bl.DB.SystemParameters.RoundFactor);
					amount = maxSubsidyValue == null ? amount + TaxTotal : Math.Min((decimal)maxSubsidyValue, amount + TaxTotal);
				}
			}
		}

		/// <summary>
		/// Sets the amount directly; the next CalculateTransTotal replaces it.
		/// </summary>
		public void ForceSubsidyAmount(decimal forcedAmount)
		{
			amount = forcedAmount;
		}

		/// <summary>
		/// Checks the calculated subsidy in a fixed order. A lunch value above the maximum aborts.
		/// A lunch value below the minimum, or subsidizable items below the fixed share, asks
		/// whether to cancel the subsidy, and cancels without asking when warnings are off. Finally
		/// an unused balance is confirmed and the settlement item created.
		/// </summary>
		public CheckSubsidyResult CheckSubsidyAmounts(BLogic bl)
		{
			if (GetData(bl).LunchValueTo < decimal.MaxValue && this.currentLunchValue > GetData(bl).LunchValueTo * NumPassages)
			{
				if (!GetData(bl).NoWarningMessages)
				{
					bl.MsgError(Trl.T("Articles lunch value exceeded.\nCurrent is {0:N}, maximum is {1:N}", this.currentLunchValue, GetData(bl).LunchValueTo * NumPassages), int.MaxValue);
				}
				return CheckSubsidyResult.Abort;
			}
			else if (this.currentLunchValue < GetData(bl).LunchValueFrom * NumPassages)
			{
				if (GetData(bl).NoWarningMessages || bl.MsgQuestion(Trl.T("Articles lunch value not reached.\nCurrent is {0:N}, minimum is {1:N}\nDo you want to cancel the subsidy and continue?", this.currentLunchValue, GetData(bl).LunchValueFrom * NumPassages), int.MaxValue))
				{
					return CheckSubsidyResult.CancelSubsidy;
				}
				else
				{
					return CheckSubsidyResult.Abort;
				}
			}
			else if (GetMinimumThreshold(bl) != decimal.Zero && GetData(bl).Type != DbSubsidy.Types.SubsidyPassages)
			{
				decimal lunchValue;
				decimal subsidizableArticles = CalculateSubsidizedTotal(bl, out lunchValue);
				if (subsidizableArticles < GetMinimumThreshold(bl))
				{
					if (GetData(bl).NoWarningMessages || bl.MsgQuestion(Trl.T("Minimum subsidy value not reached.\nCurrent is {0:N}, minimum is {1:N}\nDo you want to cancel the subsidy and continue?", subsidizableArticles, GetMinimumThreshold(bl)), int.MaxValue))
					{
						return CheckSubsidyResult.CancelSubsidy;
					}
					else
					{
						return CheckSubsidyResult.Abort;
					}
				}
			}

			// Settle runs only after the unused amount is accepted, because || stops at the first
			// failure; either failure aborts.
			if ((!CheckUnusedAmount(bl)) || (!Settle(bl)))
			{
				return CheckSubsidyResult.Abort;
			}
			return CheckSubsidyResult.OK;
		}

		/// <summary>
		/// A positive balance article total means part of the subsidy is unused. The operator must
		/// confirm it, with the fixed share added to the value shown, unless the same value was
		/// already confirmed or warnings are off. A confirmed value is remembered; a balance of 3
		/// with a threshold of 2 asks about 5.
		/// </summary>
		private bool CheckUnusedAmount(BLogic bl)
		{
			decimal unusedBalance = BalanceArticle?.GetTotalPrice(bl) ?? decimal.Zero;
			bool result = unusedBalance <= decimal.Zero;
			if (!result)
			{
				if (GetMinimumThreshold(bl) != decimal.Zero)
				{
					unusedBalance += GetMinimumThreshold(bl);
				}
				result = _lastCheckedDifference == unusedBalance
					|| GetData(bl).NoWarningMessages
					|| bl.MsgQuestion(Trl.T("An unused subisidized amount of {0:N}\nis still available.\nDo you want to continue anyway?", unusedBalance),
							int.MaxValue);
				if (result)
				{
					_lastCheckedDifference = unusedBalance;
				}
			}
			return result;
		}

		/// <summary>
		/// The fixed share becomes a threshold only when no fixed-share article is configured or
		/// chosen by popup. A share of 2.50 with 2 passages gives 5; otherwise the result is 0.
		/// </summary>
		private decimal GetMinimumThreshold(BLogic bl)
		{
			if (GetData(bl) == null)
			{
				return decimal.Zero;
			}
			else
			{
				if (GetData(bl).FixedShareArticleID == 0 && GetData(bl).FixedSharePopupID == 0)
				{
					return GetData(bl).FixedShareAmount * NumPassages;
				}
				else
				{
					return decimal.Zero;
				}
			}
		}

		/// <summary>
		/// Creates or updates the settlement item for a nonzero amount and removes it for a zero
		/// amount. A plugin is then told about the resulting item, which may be null. The method
		/// fails only when an item was needed but none exists afterwards, as when the payment type
		/// is wrong.
		/// </summary>
		private bool Settle(BLogic bl)
		{
			var settlementItemRequired = this.Amount != decimal.Zero;
			if (settlementItemRequired)
			{
				UpdateSettlement(bl);
			}
			else
			{
				if (GetSettlementItem(bl) != null)
				{
					OwnerTransaction.DeleteItem(bl, GetSettlementItem(bl), true);
					bl.RefreshTransactionItems();
				}
			}

			bl.PM.AfterAddModifySubsidyPayment(GetSettlementItem(bl));

			return !settlementItemRequired || GetSettlementItem(bl) != null;
		}

		/// <summary>
		/// Scans from the end and stops at the first item placed before the settlement position, so
		/// only trailing items are examined. Returns this subsidy's item of the settlement type, or
		/// null.
		/// </summary>
		public TransItem GetSettlementItem(BLogic bl)
		{
			var verifyItem = (TransItem)null;
			for (var index = OwnerTransaction.SubItemsCount - 1; index >= 0; index--)
			{
				var item = OwnerTransaction[index];
				if (item.Positioning < SettlementPositioning)
					break;

				if (item.ItemType == GetSettlementType(bl)
					&& IsMarkedAsSubsidySettlement(item))
				{
					verifyItem = item;
					break;
				}
			}

			return verifyItem;
		}

		/// <summary>
		/// A discount settles the subsidy only when a settle discount is set and no payment is;
		/// otherwise a payment is used.
		/// </summary>
		protected TransItem.ItemTypes GetSettlementType(BLogic bl)
		{
			return GetData(bl).SettleDiscountId > 0 && GetData(bl).PaymentID <= 0 ? TransItem.ItemTypes.TransDiscount
				: TransItem.ItemTypes.TransPayment;
		}

		private TransItem UpdateSettlement(BLogic bl)
		{
			switch (GetSettlementType(bl))
			{
				case TransItem.ItemTypes.TransPayment:
					SettleWithPayment(bl);
					break;
				case TransItem.ItemTypes.TransDiscount:
					SettleWithDiscount(bl);
					break;
				default:
					throw new ApplicationException(String.Format("Subsidy settlement of type {0} not managed", GetSettlementType(bl)));
			}

			return GetSettlementItem(bl);
		}

		/// <summary>
		/// An existing payment is set to the transaction's subsidized amount. A new payment is
		/// added with that amount and tagged, and is removed again with an error if its payment
		/// type is not Subsidy.
		/// </summary>
		private TransPayment SettleWithPayment(BLogic bl)
		{
			var payment = GetSettlementItem(bl) as TransPayment;
			if (payment == null)
			{
				payment = OwnerTransaction.AddPayment(bl, GetData(bl).PaymentID, this.OwnerTransaction.SubsidizedAmount);
				if (payment != null)
				{
					MarkAsSubsidySettlement(payment);
					if (payment.Data.Type != DbPayment.PaymentType.Subsidy)
					{
						bl.MsgError(Trl.T("Subsidy payment type must be 'Subsidy'"), int.MaxValue);
						this.OwnerTransaction.DeleteItem(bl, payment, true);
					}
				}
			}
			else
			{
				payment.Amount = this.OwnerTransaction.SubsidizedAmount;
			}
			return payment;
		}

		/// <summary>
		/// Rather than updating in place, deletes the old settlement discount and builds a new one
		/// whose value is overridden by the transaction's subsidized amount. That amount is also
		/// forced as a negative unit discount, and the transaction total is recalculated
		/// afterwards.
		/// </summary>
		private TransDiscount SettleWithDiscount(BLogic bl)
		{
			var discount = GetSettlementItem(bl) as TransDiscount;
			if (discount != null)
			{
				OwnerTransaction.DeleteItem(bl, discount, true);
			}

			var data = bl.DB.DbCache.GetItemById<DbDiscount>(GetData(bl).SettleDiscountId);
			// A settle discount that is not found or not created adds no item; Settle then
			// reports failure.
			discount = data == null ? null : OwnerTransaction.CreateTransDiscount(
				bl: bl,
				data: data,
				articles: null,
				fromPromotions: false,
				manualDiscount: null,
				overriddenDiscountValues: new[]
				{
				new DbDiscountValue()
				{
						Discount = this.OwnerTransaction.SubsidizedAmount,
						Threshold = 999999999,
				}
				});
			if (discount == null)
			{
				return null;
			}
			this.ConfigureAsSubsidySettlement(discount);
			discount.ForcedUnitDiscount = -this.OwnerTransaction.SubsidizedAmount;
			OwnerTransaction.AddItem(bl, discount);
			OwnerTransaction.CalculateTransTotal(bl);
			return discount;
		}

		/// <summary>
		/// Forces the discount to be an amount discount on the whole transaction before tagging it
		/// as this subsidy's settlement.
		/// </summary>
		private void ConfigureAsSubsidySettlement(TransDiscount discount)
		{
			if (discount != null)
			{
				discount.Data.AppliedOn = DbDiscount.ApplicationType.Transaction;
				discount.Data.WithSubsidiesAppliedOn = DbDiscount.SubsidizedType.NotSubsidized;
				discount.Data.Type = DbDiscount.DiscountType.AmountDiscount;
				MarkAsSubsidySettlement(discount);
			}
		}

		/// <summary>
		/// Settlement tags are the subsidy entry mode, the settlement position and this object's
		/// hash code in a custom field.
		/// </summary>
		private void MarkAsSubsidySettlement(TransItem settlementItem)
		{
			if (settlementItem != null)
			{
				settlementItem.Entered = TransItem.EnterMode.Subsidy;
				settlementItem.Positioning = SettlementPositioning;
				settlementItem.SetCustomField(CustomFieldSubsidySettlement, this.GetHashCode());
			}
		}

		/// <summary>
		/// Adds the hash code check to the general test, so only this subsidy's settlement matches.
		/// </summary>
		private bool IsMarkedAsSubsidySettlement(TransItem settlementItem)
		{
			return IsMarkedAsAnySubsidySettlement(settlementItem)
				&& this.GetHashCode() == SafeConvert.ToInt32(settlementItem.GetCustomField(CustomFieldSubsidySettlement));
		}

		/// <summary>
		/// True for a settlement item of any subsidy; it checks only that the custom field exists,
		/// not its value.
		/// </summary>
		public static bool IsMarkedAsAnySubsidySettlement(TransItem settlementItem)
		{
			return settlementItem != null
				&& settlementItem.Entered == TransItem.EnterMode.Subsidy
				&& settlementItem.Positioning == SettlementPositioning
				&& settlementItem.GetCustomFieldNames().Contains(CustomFieldSubsidySettlement);
		}

		/// <summary>
		/// Besides tagging the discount, records the discount's own hash code.
		/// IsMarkedAsSubsidyDiscount then needs both this subsidy's hash in the field and that
		/// exact discount.
		/// </summary>
		private void MarkAsSubsidyDiscount(TransDiscount discountItem)
		{
			if (discountItem != null)
			{
				discountItem.Positioning = SettlementPositioning;
				discountItem.Entered = TransItem.EnterMode.Subsidy;
				discountItem.SetCustomField(CustomFieldSubsidyAutomaticDiscount, this.GetHashCode());
				discountHashCode = discountItem.GetHashCode();
			}
		}

		private bool IsMarkedAsSubsidyDiscount(TransDiscount discountItem)
		{
			return discountItem != null
				&& discountItem.Positioning == SettlementPositioning
				&& discountItem.Entered == TransItem.EnterMode.Subsidy
				&& this.GetHashCode() == SafeConvert.ToInt32(discountItem.GetCustomField(CustomFieldSubsidyAutomaticDiscount))
				&& discountHashCode == discountItem.GetHashCode();
		}

		/// <summary>
		/// Collects every live subsidized article and menu of the transaction and shares the
		/// current Amount among them in proportion to their discounted prices.
		/// </summary>
		public void DistributeSubsidy(BLogic bl)
		{
			var subsidizableItems = new List<TransItem>();
			foreach (TransItem item in OwnerTransaction.GetTransactionItems<TransItem>())
			{
				if (item is TransArticle)
				{
					if (ShouldSubsidizeArticle((TransArticle)item))
					{
						subsidizableItems.Add(item);
					}
				}
				else if (item is TransMenu)
				{
					var menu = (TransMenu)item;
					if (!menu.Deleted && !menu.Excluded && menu.Subsidized)
					{
						subsidizableItems.Add(item);
					}
				}
			}

			DistributeSubsidy(bl, subsidizableItems, this.Amount);
		}

		private static bool ShouldSubsidizeArticle(TransArticle article)
		{
			// When the article belongs to a menu, only the menu subsidized value must be taken into account
			return !article.Deleted
				&& !article.Excluded
				&& article.Subsidized
				&& (!article.BelongsToMenu || !article.OwnerMenu.Subsidized);
		}

		/// <summary>
		/// Shares subsidyAmount over the items. An item priced at zero or below gets its own price
		/// as its subsidized amount, and that price is taken off the pool, so a -2 item raises 10
		/// to 12. Positive items get a rounded share: 12 over items priced 6 and 4 gives 7.20 and
		/// 4.80. A menu's share is passed on recursively to its articles.
		/// </summary>
		private void DistributeSubsidy(BLogic bl, List<TransItem> items, decimal subsidyAmount)
		{
			decimal totalitem = 0;
			foreach (TransItem item in items)
			{
				if (item is TransArticle)
				{
					TransArticle article = (TransArticle)item;
					if (article.GetTotalDiscountedPrice(bl) > 0)
					{
						totalitem += article.GetTotalDiscountedPrice(bl);
					}
					else
					{
						subsidyAmount -= article.GetTotalDiscountedPrice(bl);
						article.SubsidizedAmount = article.GetTotalDiscountedPrice(bl);
					}
				}
				else if (item is TransMenu)
				{
					TransMenu menu = (TransMenu)item;
					if (menu.GetTotalDiscountedPrice(bl) > 0)
					{
						totalitem += menu.GetTotalDiscountedPrice(bl);
					}
					else
					{
						subsidyAmount -= menu.GetTotalDiscountedPrice(bl);
						menu.SubsidizedAmount = menu.GetTotalDiscountedPrice(bl);
					}
				}
			}
			if (totalitem == 0)
			{
				return;
			}

			decimal subsidizedValue = 0;
			if (totalitem != 0)
			{
				subsidizedValue = subsidyAmount;
			}
			//iterate on items
			foreach (TransItem item in items)
			{
				switch (item.ItemType)
				{
					case TransItem.ItemTypes.TransArticle:
						{
							TransArticle article = (TransArticle)item;
							if (article.GetTotalDiscountedPrice(bl) > 0)
							{
								// Each share is pool x price / positive total, rounded with the
								// cent factor; subsidizedValue tracks what is left over.
								article.SubsidizedAmount = Util.Round(subsidyAmount * article.GetTotalDiscountedPrice(bl) / totalitem, bl.CentFactor);
								subsidizedValue -= article.SubsidizedAmount;
							}
							break;
						}
					case TransItem.ItemTypes.TransMenu:
						{
							TransMenu menu = (TransMenu)item;
							if (menu.GetTotalDiscountedPrice(bl) > 0)
							{
								menu.SubsidizedAmount = Util.Round(subsidyAmount * menu.GetTotalDiscountedPrice(bl) / totalitem, bl.CentFactor);
								subsidizedValue -= menu.SubsidizedAmount;
							}

							//Get el items into a list
							List<TransItem> menuItems = new List<TransItem>();
							foreach (TransArticle article in menu.GetTransactionItems<TransArticle>())
							{
								menuItems.Add(article);
							}
							DistributeSubsidy(bl, menuItems, menu.SubsidizedAmount);
							break;
						}
				}
			}

			// Suppose we have 10$ subsidy and 2 items each for 5$.
			// Due to rounding the subsidized value for each item will be 4.99$
			// So we'll have to add the 0.02$ to one of the items.
			if (items.Count > 0 && subsidizedValue != 0)
			{
				// Any rounding remainder goes to the last positive item. For a menu it also goes
				// to the menu's last positive article, so the menu's articles still add up to the
				// menu's amount.
				for (int i = items.Count - 1; i >= 0; i--)
				{

					if (items[i] is TransArticle)
					{
						TransArticle article = (TransArticle)items[i];
						if (article.GetTotalDiscountedPrice(bl) > 0)
						{
							article.SubsidizedAmount += subsidizedValue;
							break;
						}
					}
					else if (items[i] is TransMenu)
					{
						TransMenu menu = (TransMenu)items[i];
						if (menu.GetTotalDiscountedPrice(bl) > 0)
						{
							menu.SubsidizedAmount += subsidizedValue;
							for (int j = menu.SubItemsCount - 1; j >= 0; j--)
							{

								if (menu[j] is TransArticle)
								{
									TransArticle article = (TransArticle)menu[j];
									if (article.GetTotalDiscountedPrice(bl) > 0)
									{
										article.SubsidizedAmount += subsidizedValue;
										break;
									}
								}
							}
							break;
						}
					}
				}
			}
		}

		/// <summary>
		/// After the base class restores the item, the subsidy definition is passed to the
		/// database's multi-language check.
		/// </summary>
		protected override void AfterDeserialization(BLogic bl, TransItem owner, bool makeSuspendedCopy)
		{
			base.AfterDeserialization(bl, owner, makeSuspendedCopy);
			bl.DB.CheckItemMultiLanguage(GetData(bl));
		}

		/// <summary>
		/// The subsidy element is written only when the lunch value is within range or the
		/// transaction is a storno child; the base item is serialized either way. scalable_passages
		/// is left out when passages are unlimited.
		/// </summary>
		public override void SerializeToDB(BLogic bl, XmlStringWriter writer)
		{
			bool validThresholdAmount = this.currentLunchValue >= GetData(bl).LunchValueFrom * NumPassages
				&& (GetData(bl).LunchValueTo >= decimal.MaxValue || this.currentLunchValue <= GetData(bl).LunchValueTo * NumPassages);
			if (!validThresholdAmount && this.OwnerTransaction.StornoDetails != null &&
				this.OwnerTransaction.StornoDetails.StornoType == StornoDetail.TransactionStornoType.StornoChild)
			{
				validThresholdAmount = true;
			}
			if (validThresholdAmount)
			{
				decimal fixedShareAmount;
				decimal mealAmount;
				GetFixShareAndMealAmounts(bl, out fixedShareAmount, out mealAmount);

				writer.WriteStartElement("trans_subsidies");
				writer.WriteField("hash_code", this.GetHashCode());
				writer.WriteField("subsidy_id", GetData(bl).ID);
				writer.WriteInfo("code", GetData(bl).Code);
				writer.WriteInfo("description", GetData(bl).Description);
				writer.WriteField("num_subsidies", NumPassages);
				writer.WriteField("subsidy_amount", Amount);
				writer.WriteField("fixed_share", fixedShareAmount);
				writer.WriteField("discount_hash_code", discountHashCode);
				writer.WriteField("scaled_amount", GetScaledAmount(bl));
				writer.WriteField("scaled_passages", GetScaledPassages(bl));
				writer.WriteField("scalable_amount", GetScalableAmount(bl));
				if (GetScalablePassages(bl) != int.MaxValue)
				{
					writer.WriteField("scalable_passages", GetScalablePassages(bl));
				}

				bl.PM.SerializeToDbTransItemInElement(writer, this);
				writer.WriteEndElement();
			}
			base.SerializeToDB(bl, writer);
		}

		/// <summary>
		/// Writes the printer element with the definition, passages, amount, fixed share and
		/// discount hash. Period details follow for the scaling period and then the check period,
		/// and the base item comes last.
		/// </summary>
		public override void SerializeToPrinter(BLogic bl, XmlStringWriter writer)
		{
			decimal fixedShareAmount;
			decimal mealAmount;
			GetFixShareAndMealAmounts(bl, out fixedShareAmount, out mealAmount);

			writer.WriteStartElement("subsidy");
			writer.WriteElement("code", GetData(bl).Code);
			WriteFieldAndTranslations(writer, GetData(bl), GetData(bl).Description, "", "description", "description");
			writer.WriteElement("type", GetData(bl).Type);
			writer.WriteElement("passages", NumPassages);
			writer.WriteElement("amount", Amount);
			writer.WriteElement("fixed-share", fixedShareAmount);
			writer.WriteElement("discount-hash-code", discountHashCode);
			SerializeToPrinterSubsidyPeriodDetails(bl, writer, true);
			SerializeToPrinterSubsidyPeriodDetails(bl, writer, false);
			bl.PM.SerializeToPrinterTransItemInElement(writer, this);
			writer.WriteEndElement();

			base.SerializeToPrinter(bl, writer);
		}

		/// <summary>
		/// Only scalable types get period details. Lifetime periods carry no dates, hidden amounts
		/// print as 0, and available passages appear only for the scaling period when passages are
		/// limited.
		/// </summary>
		private void SerializeToPrinterSubsidyPeriodDetails(BLogic bl, XmlStringWriter writer, bool scaling)
		{
			if (writer != null)
			{
				if (GetData(bl).Type == DbSubsidy.Types.SubsidyScalablePassages || GetData(bl).Type == DbSubsidy.Types.SubsidyScalablePassagesPeriod)
				{
					writer.WriteStartElement(scaling ? "scaling-period" : "check-period");
					writer.WriteAttribute("length", (int)(scaling ? GetData(bl).ScaledPeriod : GetData(bl).CheckPeriod));
					writer.WriteAttribute("length-text", scaling ? GetData(bl).ScaledPeriod : GetData(bl).CheckPeriod);
					if ((scaling ? GetData(bl).ScaledPeriod : GetData(bl).CheckPeriod) != DbSubsidy.ScalingPeriod.Lifetime)
					{
						writer.WriteAttribute("startDate", (scaling ? GetScalingPeriodStart(bl) : GetCheckPeriodStart(bl)).ToString("d", Trl.LocalFormat));
						writer.WriteAttribute("endDate", (scaling ? GetScalingPeriodEnd(bl) : GetCheckPeriodEnd(bl)).ToString("d", Trl.LocalFormat));
					}
					writer.WriteStartElement("consumed");
					writer.WriteElement("passages", scaling ? GetScaledPassages(bl) : GetCheckedPassages(bl));
					writer.WriteElement("amount", GetHideAmountInPrint(bl) ? 0 : (scaling ? GetScaledAmount(bl) : GetCheckedAmount(bl)));
					writer.WriteEndElement();
					writer.WriteStartElement("available");
					if (scaling && GetData(bl).ArePassagesLimited)
					{
						writer.WriteElement("passages", GetScalablePassages(bl));
					}
					writer.WriteElement("amount", GetHideAmountInPrint(bl) ? 0 : (scaling ? GetScalableAmount(bl) : GetCheckableAmount(bl)));
					writer.WriteEndElement();
					writer.WriteEndElement();
				}
			}
		}

		/// <summary>
		/// Period boundaries are derived from the transaction's bookkeeping date, or from the
		/// business logic's date when there is no transaction.
		/// </summary>
		public DateTime GetActivationBookkeepingDate(BLogic bl)
		{
			return (OwnerTransaction == null) ? bl.BookkeepingDate : OwnerTransaction.BookkeepingDate;
		}

		public DateTime GetScalingPeriodStart(BLogic bl)
		{
			return GetData(bl).ScalingPeriodStart(GetActivationBookkeepingDate(bl));
		}

		public DateTime GetScalingPeriodEnd(BLogic bl)
		{
			return GetData(bl).ScalingPeriodEnd(GetActivationBookkeepingDate(bl));
		}

		public DateTime GetCheckPeriodStart(BLogic bl)
		{
			return GetData(bl).CheckPeriodStart(GetActivationBookkeepingDate(bl));
		}

		public DateTime GetCheckPeriodEnd(BLogic bl)
		{
			return GetData(bl).CheckPeriodEnd(GetActivationBookkeepingDate(bl));
		}

		/// <summary>
		/// The explicit interface members expect the source to be the BLogic instance and cast it.
		/// </summary>
		bool ISubsidy.SetMenuSubsidizedFlagAndValue(object source, IMenu menu)
			=> SetMenuSubsidizedFlagAndValue((BLogic)source, (TransMenu)menu);

		int ISubsidy.GetSubsidyId(object source) => GetData((BLogic)source).ID;

		#endregion

	}
}
