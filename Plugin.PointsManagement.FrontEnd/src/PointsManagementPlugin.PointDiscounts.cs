/*
 * Tracks customer points and point-funded discounts in a transaction. Point totals are summed from
 * the customer's per-campaign extra fields, unless a static event handler supplies them. When a
 * promotion is copied into the transaction, PM_OnCopyTransPromotionValues records gained and used
 * points and the uncut discount amount. It also adds the promotion ID to a comma-separated list on
 * the transaction, which PM_OnAfterCalculateTransTotal reads to cut each discount so the subtotal
 * stays at or above zero and to share the cut amount over the linked articles and menus. Register
 * must run first: it calls InitPlugin, which stores BL and the plugin manager before any handler
 * is subscribed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QUAVORIX.FrontEnd.BusinessLogic;
using QUAVORIX.FrontEnd.BusinessLogic.Plugins;
using QUAVORIX.FrontEnd.UserInterface.Controls;
using QUAVORIX.FrontEnd.UserInterface;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;
using QUAVORIX.Core.Debug;
using QUAVORIX.Promotion.Interop;

#pragma warning disable 619

namespace Plugin.PointsManagement.FrontEnd
{
	public partial class PointsManagementPlugin : IPlugin, ILicensedFrontEndPlugin, IDeactivablePlugin
	{
		#region Definitions

		public string DeactivablePluginName => "points";

		#endregion

		#region Plugin events

		/// <summary>
		/// Hooks that let another component supply point totals; a handler sets processed to true
		/// to make its value the final result.
		/// </summary>
		public static event GetPointSumEvent OnGetPointSumEvent;
		public static event GetPointCampaignEvent OnGetPointCampaignEvent;

		public event Action<int, int> OnBeforeTransferCardAndPointsEvent;

		public event Action<bool> OnAfterTransferCardAndPointsEvent;

		/// <summary>
		/// Computes the point sums for a customer
		/// </summary>
		public static int GetPointSum(DbCustomer data, Transaction transaction = null)
		{
			int ret = 0;
			if (OnGetPointSumEvent != null)
			{
				bool processed = false;
				// With several subscribers, Invoke returns the last handler's value. If processed
				// stays false, that value is kept as the starting sum and the field balances are
				// added to it.
				ret = OnGetPointSumEvent.Invoke(data, ref processed, transaction);
				if (processed)
					return ret;
			}

			// Each campaign balance lives in its own extra field named with the prefix followed by
			// the campaign ID, so prefix+"3" = 120 and prefix+"7" = 30 give 150. The name match
			// ignores case.
			for (int i = 0; i < data.OtherFields.Count; i++)
			{
				NonStandardField field = data.OtherFields[i];
				if (field.Name.StartsWith(pointsBalanceCampaignField, StringComparison.OrdinalIgnoreCase))
				{
					ret += Convert.ToInt32(field.Value);
				}
			}
			return ret;
		}

		/// <summary>
		/// Unlike GetPointSum, an unprocessed handler result is discarded here and only the single
		/// field for this campaign is read; campaign 7 reads prefix+"7".
		/// </summary>
		public int GetPointCampaign(DbCustomer data, int campaignID, Transaction transaction)
		{
			int ret;
			if (OnGetPointCampaignEvent != null)
			{
				bool processed = false;
				ret = OnGetPointCampaignEvent.Invoke(data, campaignID, ref processed, transaction);
				if (processed)
					return ret;
			}

			ret = SafeConvert.ToInt32(data[pointsBalanceCampaignField + campaignID.ToString()]);
			return ret;
		}

		/// <summary>
		/// Same prefix summing as GetPointSum, over the remaining-discount fields, in decimal and
		/// with no event override.
		/// </summary>
		public static decimal GetDiscountSum(DbCustomer data)
		{
			decimal ret = 0;
			for (int i = 0; i < data.OtherFields.Count; i++)
			{
				NonStandardField field = data.OtherFields[i];
				if (field.Name.StartsWith(remainingDiscountPromoIDField, StringComparison.OrdinalIgnoreCase))
				{
					ret += Convert.ToDecimal(field.Value);
				}
			}
			return ret;
		}

		#endregion

		#region Data helpers

		/// <summary>
		/// A promotion with campaign ID 0 falls back to the first valid use campaign. Otherwise the
		/// ID must match exactly, and null is returned when nothing matches or the list is empty.
		/// </summary>
		private DbPointCampaign GetUseCampaign(DbPromotion promo)
		{
			int campaignId = SafeConvert.ToInt32(promo[CampaignIDField]);
			if (campaignId == 0 && validUseCampaigns.Length > 0) return validUseCampaigns[0];
			for (int i = 0; i < validUseCampaigns.Length; i++)
			{
				if (validUseCampaigns[i].ID == campaignId)
					return validUseCampaigns[i];
			}
			return null;
		}

		/// <summary>
		/// Same lookup as GetUseCampaign, over the acquisition campaigns.
		/// </summary>
		private DbPointCampaign GetAcquisitionCampaign(DbPromotion promo)
		{
			int campaignId = SafeConvert.ToInt32(promo[CampaignIDField]);
			if (campaignId == 0 && validAcquisitionCampaigns.Length > 0) return validAcquisitionCampaigns[0];
			for (int i = 0; i < validAcquisitionCampaigns.Length; i++)
			{
				if (validAcquisitionCampaigns[i].ID == campaignId)
					return validAcquisitionCampaigns[i];
			}
			return null;
		}

		/// <summary>
		/// Acquisition campaigns are searched before use campaigns, so an ID present in both lists
		/// resolves to the acquisition entry.
		/// </summary>
		private DbPointCampaign GetCampaign(int campaignID)
		{
			for (int i = 0; i < validAcquisitionCampaigns.Length; i++)
			{
				if (validAcquisitionCampaigns[i].ID == campaignID)
					return validAcquisitionCampaigns[i];
			}
			for (int i = 0; i < validUseCampaigns.Length; i++)
			{
				if (validUseCampaigns[i].ID == campaignID)
					return validUseCampaigns[i];
			}
			return null;
		}

		#endregion

		#region Event handlers

		/// <summary>
		/// Walks every action of the copied promotion and adds up gained article points, gained
		/// amount points and used points. It sets the amount of point-funded discounts and writes
		/// the totals onto the transaction promotion.
		/// </summary>
		private void PM_OnCopyTransPromotionValues(TransPromotion transPromo, TmpPromotion promo)
		{
			int additionalArticlePoints = 0;
			decimal additionalAmountPoints = 0;
			int totalPointsUsed = 0;
			decimal totalPointsRemainingAmount = 0;
			DbPointCampaign campaign = null;

			Transaction trans = transPromo.OwnerTransaction;

			foreach (TmpPromotionAction act in promo.Actions)
			{
				switch (act.Action.Action)
				{
					case DbPromotionAction.ActivationActions.GiveArticlePoints:
						if (act.PluginValues.ContainsKey(articlePointsGainedField))
						{
							additionalArticlePoints += Convert.ToInt32(act.PluginValues[articlePointsGainedField]);
						}
						// Each points action overwrites campaign, so the last matching action
						// decides which campaign is stored below.
						campaign = GetAcquisitionCampaign(promo.Promotion);
						break;
					case DbPromotionAction.ActivationActions.GiveAmountPoints:
						if (act.PluginValues.ContainsKey(amountPointsGainedField))
						{
							additionalAmountPoints += Convert.ToInt32(act.PluginValues[amountPointsGainedField]);
						}
						campaign = GetAcquisitionCampaign(promo.Promotion);
						break;
					case DbPromotionAction.ActivationActions.GiveAmountDiscountInPoints:
					case DbPromotionAction.ActivationActions.GiveAmountFromPoints:
					// Handled like the two named discount actions; it differs only in the
					// proportional amount formula further down.
					case (DbPromotionAction.ActivationActions)actionGiveAmountFromPoints:
						campaign = GetUseCampaign(promo.Promotion);
						if (act.PluginValues.ContainsKey(UsedPointsField))
						{
							int pointsUsed = Convert.ToInt32(act.PluginValues[UsedPointsField]);
							// With no points spent, the amount already estimated on the action is
							// used as it is.
							if (pointsUsed == 0)
								transPromo.Amount = act.PluginAmount;
							else
							{
								if (act.PluginValues.ContainsKey(remainingDiscountAndPointsAmount)) // signal for partial promotion
								{
									// A partial promotion takes its amount from the stored
									// remaining value and keeps both remaining values on the
									// transaction promotion.
									transPromo.Amount = SafeConvert.ToDecimal(act.PluginValues[remainingDiscountAndPointsAmount], null);
									transPromo.SetCustomField(remainingDiscountAndPointsAmount, transPromo.Amount);
									transPromo.SetCustomField(remainingDiscountAmount, SafeConvert.ToDecimal(act.PluginValues[remainingDiscountAmount], null));
								}
								else if (act.Action.Action == (DbPromotionAction.ActivationActions)actionGiveAmountFromPoints)
								{
									// Proportional value: PromotedAmount 10 per 100 assigned
									// points with 250 points used gives -(10 * 2.5) = -25, rounded
									// by the system round factor.
									transPromo.Amount = -Util.Round(act.Action.PromotedAmount * (pointsUsed / SafeConvert.ToDecimal(act.Action[assignedPoints], null)), BL.DB.SystemParameters.RoundFactor);
								}
								else
								{
									// Integer division counts only whole point blocks: 250 used
									// with 100 assigned gives 2 blocks, so -20, and the leftover
									// 50 points add nothing.
									int times = pointsUsed / SafeConvert.ToInt32(act.Action[assignedPoints]);
									transPromo.Amount = -act.Action.PromotedAmount * times;
								}

								totalPointsUsed += pointsUsed;
							}
						}
						// transPromo is the same object for every action, so each discount action
						// adds the amount it currently holds.
						totalPointsRemainingAmount += transPromo.Amount;
						// The uncut amount is kept so the total calculation can always restart
						// from it before cutting again.
						transPromo.SetCustomField(pointDiscountOriginalAmount, transPromo.Amount);
						// IDs are appended to a comma-separated list on the transaction, one entry
						// for each discount action handled.
						string usePromoField = (string)trans.GetCustomField(pointUsePromoIDField);
						if (usePromoField == null)
						{
							usePromoField = transPromo.ID.ToString();
						}
						else
						{
							usePromoField = usePromoField + "," + transPromo.ID.ToString();
						}
						trans.SetCustomField(pointUsePromoIDField, usePromoField);
						break;
				}
			}

			// When a campaign was found, store that campaign 
			if (campaign != null)
			{
				// Nothing is written when no points action matched. The unused-discount field is
				// set to 0 only when the summed discount amount is nonzero.
				transPromo.SetCustomField(CampaignIDField, campaign.ID);
				transPromo.SetCustomField(articlePointsGainedField, additionalArticlePoints);
				transPromo.SetCustomField(amountPointsGainedField, Convert.ToInt32(additionalAmountPoints));
				transPromo.SetCustomField(UsedPointsField, totalPointsUsed);
				if (totalPointsRemainingAmount != 0)
				{
					transPromo.SetCustomField(unusedPointDiscountField, 0);
				}
			}
		}

		/// <summary>
		/// Runs after each total calculation. It restores every listed point discount to its
		/// original amount and cuts it just enough to keep the subtotal at or above zero. Storno
		/// transactions and transactions without listed discounts are left as they are.
		/// </summary>
		private void PM_OnAfterCalculateTransTotal(Transaction transaction, ref decimal subtotal)
		{
			string promoIDs = (string)transaction.GetCustomField(pointUsePromoIDField);
			if (promoIDs == null)
				return;

			if (transaction.StornoDetails != null)
				return;

			// we have a candidate for discount adjustment
			string[] promos = promoIDs.Split(',');
			foreach (string promoID in promos)
			{
				// long.Parse throws on a malformed list entry; IDs whose item is no longer in the
				// transaction are skipped.
				TransPromotion discount = (TransPromotion)transaction.GetItem(long.Parse(promoID));
				if (discount == null)
					continue;
				decimal originalAmount = SafeConvert.ToDecimal(discount.GetCustomField(pointDiscountOriginalAmount), null);
				// Swaps the current, possibly cut, amount for the original one. With items worth
				// 10, an original discount of -12 and a current one of -10, the subtotal goes from
				// 0 to 0 - (-10) + (-12) = -2.
				subtotal = subtotal - discount.Amount + originalAmount;
				if (subtotal < 0)
				{
					// Continuing the example, the amount becomes -12 - (-2) = -10 and the
					// difference is 2. The subtotal returns to 0 and 2 is stored as the unused
					// discount. The amount is never allowed to turn positive.
					discount.Amount = originalAmount - subtotal;
					if (discount.Amount > 0) discount.Amount = 0;
					decimal difference = discount.Amount - originalAmount;
					subtotal += difference;
					if (difference == 0)
						discount.SetCustomField(unusedPointDiscountField, null);
					else
						discount.SetCustomField(unusedPointDiscountField, difference);
				}
				else
				{
					discount.Amount = originalAmount;
					// Back to the uncut value set when the promotion was copied: no unused discount.
					if (discount.GetCustomField(unusedPointDiscountField) != null)
						discount.SetCustomField(unusedPointDiscountField, 0);
				}

				// Every article and menu linked to this discount has its share set to 0 first, so
				// GetTotalDiscountedPrice measures its price without this discount; the absolute
				// prices become the weights for splitting.
				List<TransArticle> alteredArticles = new List<TransArticle>();
				List<TransMenu> alteredMenus = new List<TransMenu>();
				decimal totalItemDiffs = 0;
				decimal toSpan = discount.Amount;
				foreach (TransArticle article in transaction.GetItems(TransItem.ItemTypes.TransArticle, true))
				{
					foreach (PromotionValue pv in article.PromotionValues)
					{
						if (pv.TransPromotionItemID == discount.ID)
						{
							alteredArticles.Add(article);
							pv.Amount = 0;
							totalItemDiffs += Math.Abs(article.GetTotalDiscountedPrice(BL));
							break;
						}
					}
				}
				foreach (TransMenu menu in transaction.GetItems(TransItem.ItemTypes.TransMenu, true))
				{
					foreach (PromotionValue pv in menu.PromotionValues)
					{
						if (pv.TransPromotionItemID == discount.ID)
						{
							alteredMenus.Add(menu);
							pv.Amount = 0;
							totalItemDiffs += Math.Abs(menu.GetTotalDiscountedPrice(BL));
							break;
						}
					}
				}

				//split the difference amongst the items
				foreach (TransArticle article in alteredArticles)
				{
					// Each item gets the remaining amount times its weight divided by the
					// remaining total weight, rounded to 0.01. Both pools then shrink, so the last
					// item takes what is left and the shares add up to the discount. A total
					// weight of zero gives a share of 0. For example, -10 over weights 6 and 4
					// gives -6 and then -4.
					decimal itemdifference = Math.Abs(article.GetTotalDiscountedPrice(BL));
					decimal tospandifference = 0;
					if (totalItemDiffs != 0)
						tospandifference = Util.Round((toSpan * itemdifference) / totalItemDiffs, 0.01m);
					totalItemDiffs -= itemdifference;
					toSpan -= tospandifference;
					// Adjust points value
					foreach (PromotionValue pv in article.PromotionValues)
					{
						if (pv.TransPromotionItemID == discount.ID)
						{
							pv.Amount = tospandifference;
							break;
						}
					}
				}
				// Menus continue from the pools the articles left, so the remainder lands on the
				// last menu when there are any.
				foreach (TransMenu menu in alteredMenus)
				{
					decimal itemdifference = Math.Abs(menu.GetTotalDiscountedPrice(BL));
					decimal tospandifference = 0;
					if (totalItemDiffs != 0)
						tospandifference = Util.Round((toSpan * itemdifference) / totalItemDiffs, 0.01m);
					totalItemDiffs -= itemdifference;
					toSpan -= tospandifference;
					// Adjust points value
					foreach (PromotionValue pv in menu.PromotionValues)
					{
						if (pv.TransPromotionItemID == discount.ID)
						{
							pv.Amount = tospandifference;
							break;
						}
					}
				}
			}
		}

		#region Manual points Discount logic for plugin SharedClasses' transpromotions

		/// <summary>
		/// Computes the points gained from the promoted amount.
		/// </summary>
		private int ComputeAmountPoints(TmpPromotion promo, TmpPromotionAction action, bool pricelevelIsTaxExcluded)
		{
			decimal taxableSum = 0;

			decimal cummPreviousAmount = 0m;

			foreach (TmpPromoItem promoItem in promo.PromotedItems)
			{
				// An action item group of 0 means every promoted item counts.
				if ((action.Action.PromotionItemGroupID == 0) || (promoItem.ItemGroupID == action.Action.PromotionItemGroupID))
				{
					// The base amount is each item's discounted amount plus the amounts of all
					// earlier promotions on it.
					cummPreviousAmount += promoItem.DiscountedAmount + promoItem.AllPreviousPromosAmount;
					if (promoItem.IsArticle)
					{
						TransArticle ta = (TransArticle)promoItem.GetArticle();
						// Tax is estimated only for articles with a known taxable amount and a VAT
						// ID, rounded to 0.01 per article.
						if (ta.GetTaxableAmount(BL) != decimal.MinValue && ta.GetVatID(BL) != 0)
							taxableSum += Util.Round((ta.GetTaxableAmount(BL) * ta.GetVatPercent(BL)) / 100, 0.01m);
					}
				}
			}

			// Determines if taxes should be included and adds the tax value to sum
			if (SafeConvert.ToBoolean(promo.Promotion["points_include_taxes"], false) & pricelevelIsTaxExcluded)
			{
				// Tax is added only when the promotion includes taxes and the price level excludes
				// them; both operands of & are always evaluated.
				cummPreviousAmount += taxableSum;
			}

			int originalPoints = SafeConvert.ToInt32(action.Action[assignedPoints]);
			decimal dividingAmount = SafeConvert.ToDecimal(action.Action[pointsAmountDivisor], null);

			int points = 0;
			if (dividingAmount != 0)
			{
				// Points are given for each whole divisor block: 57.80 with a divisor of 10 and 5
				// assigned points gives truncate(5.78) * 5 = 25. A divisor of 0 gives no points.
				points = Convert.ToInt32(Math.Truncate(cummPreviousAmount / dividingAmount) * originalPoints);
			}

			// The action amount is 0.01 per point, so 25 points give 0.25.
			action.PluginAmount = points * 0.01m;
			action.PluginValues[amountPointsGainedField] = points;
			return points;
		}

		#endregion

		#endregion

		#region Utility

		/// <summary>
		/// InitPlugin runs first, then the UI and quantity handlers are added. Both displays are
		/// wrapped in CustomPosDisplay (false for Display, true for UserDisplay), each keeping the
		/// callback of the display it replaces.
		/// </summary>
		public void Register(BLogic BL, PluginManager PM)
		{
			InitPlugin(BL, PM);

			PM.OnBeforeKeyPress += PM_OnBeforeKeyPress;
			PM.OnOverrideListBoxItem += PM_OnOverrideListBoxItem;
			PM.OnAfterDeleteModifyTransaction += PM_OnAfterDeleteModifyTransaction;
			PM.OnAfterResumeTransaction += PM_OnAfterResumeTransaction;
			PM.OnAfterRetrieveTable += PM_OnAfterRetrieveTable;
			PM.OnBeforeDeleteModifyTransaction += PM_OnBeforeDeleteModifyTransaction;
			PM.OnPluginInfoPanelRefresh += PM_OnPluginInfoPanelRefresh;


			PM.OnBeforeChangeTransItemQuantity += PM_OnBeforeChangeTransItemQuantity;
			PM.OnAfterManualChangeItemQuantityOrPrice += PM_OnAfterManualChangeItemQuantityOrPrice;
			PM.OnBeforeDeleteItem += PM_OnBeforeDeleteItem;

			CustomPosDisplay customDisplay = new CustomPosDisplay(BL, false);
			customDisplay.DisplayCallback = BL.Display.DisplayCallback;
			BL.Display = customDisplay;

			customDisplay = new CustomPosDisplay(BL, true);
			customDisplay.DisplayCallback = BL.UserDisplay.DisplayCallback;
			BL.UserDisplay = customDisplay;

			HowManyPointsToConvert = AskHowManyPointsToConvertToUser;
		}

		#endregion

		#region Quantity changes

		private void PM_OnBeforeChangeTransItemQuantity(TransItem item, decimal newQuantity, ref bool abortOperation)
		{
			// Checked only for articles of non-storno transactions with a customer. Decreases,
			// zero and unchanged quantities pass without a check.
			if (item.OwnerTransaction.Customer != null && item is TransArticle && !item.OwnerTransaction.IsStornoTransaction)
			{
				TransArticle article = item as TransArticle;
				if (newQuantity <= 0 || newQuantity < article.GetSafeQuantity(BL))
					return;

				// An article without a used-points value was not paid with points, so it can
				// change freely.
				int? usedPoints = SafeConvert.ToNullableInt32(item.GetCustomField(UsedPointsField));
				if (!usedPoints.HasValue)
					return;

				int campaignID = SafeConvert.ToInt32(item.GetCustomField(CampaignIDField));
				DbPointCampaign campaign;
				// When CheckCampaign fails, the change is allowed rather than blocked.
				if (!CheckCampaign(campaignID, out campaign))
					return;

				int availablePoints = GetAvailablePoints(item.OwnerTransaction.Customer, campaign);
				// Points per unit times the added units. For example, 30 points over 3 units going
				// to 5 units needs 10 * 2 = 20 points. The result is truncated to whole
				// points.
				int neededPoints = (int)(usedPoints.Value / article.GetSafeQuantity(BL) * (newQuantity - article.GetSafeQuantity(BL)));
				if (availablePoints < neededPoints)
				{
					// Setting abortOperation stops the change, and the error is shown with
					// int.MaxValue as its second argument.
					abortOperation = true;
					BL.MsgError(Trl.T("Not enough points"), int.MaxValue);
				}
			}
		}

		/// <summary>
		/// Rescales the points spent on a prize article to its new quantity: 30 points at 3 units
		/// becomes 50 at 5 units, and 2 units give 20 because the integer division truncates. The
		/// new quantity is then stored as the base for the next change.
		/// </summary>
		private void PM_OnAfterManualChangeItemQuantityOrPrice(TransItem item)
		{
			if (item is TransArticle)
			{
				TransArticle article = item as TransArticle;
				int? usedPoints = SafeConvert.ToNullableInt32(item.GetCustomField(UsedPointsField));
				int? previousQuantity = SafeConvert.ToNullableInt32(item.GetCustomField(PreviousPrizeQuantity));
				if (usedPoints.HasValue && previousQuantity > 0)
				{
					// The cast drops any fractional part of the quantity.
					int quantity = (int)article.GetSafeQuantity(BL);
					usedPoints = (quantity * usedPoints) / previousQuantity;
					item.SetCustomField(UsedPointsField, usedPoints);
					item.SetCustomField(PreviousPrizeQuantity, (int)article.GetSafeQuantity(BL));
					BL.RefreshTransactionItems(false);
				}
			}
		}

		#endregion

		#region Plugin-panels

		private void PM_OnPluginInfoPanelRefresh(object o)
		{
			List<QUAVORIX.FrontEnd.UserInterface.InterfaceInformation> infoList = o as List<QUAVORIX.FrontEnd.UserInterface.InterfaceInformation>;

			if (infoList == null)
				return;

			if (BL.CurrentTransaction == null)
				return;

			// The three entries are added before the customer check, so they are shown even with
			// no customer. In that case the points and detail entries are given empty text and the
			// campaign entry gets nothing.
			QUAVORIX.FrontEnd.UserInterface.InterfaceInformation pointsInfo = new QUAVORIX.FrontEnd.UserInterface.InterfaceInformation(QUAVORIX.FrontEnd.UserInterface.InformationIdentifiers.Plugin);
			pointsInfo.PluginIdentifier = 150;
			infoList.Add(pointsInfo);

			QUAVORIX.FrontEnd.UserInterface.InterfaceInformation campaignPointsInfo = new QUAVORIX.FrontEnd.UserInterface.InterfaceInformation(QUAVORIX.FrontEnd.UserInterface.InformationIdentifiers.Plugin);
			campaignPointsInfo.PluginIdentifier = 151;
			infoList.Add(campaignPointsInfo);

			QUAVORIX.FrontEnd.UserInterface.InterfaceInformation detailedCampaignInfo = new QUAVORIX.FrontEnd.UserInterface.InterfaceInformation(QUAVORIX.FrontEnd.UserInterface.InformationIdentifiers.Plugin);
			detailedCampaignInfo.PluginIdentifier = 152;
			infoList.Add(detailedCampaignInfo);

			TransCustomer tcust = BL.CurrentTransaction.Customer;
			if (tcust == null)
			{
				pointsInfo.AddInformation("");
				detailedCampaignInfo.AddInformation("");
				return;
			}

			// Do points for global card
			int globalPoints = GetPointSum(tcust.Data, BL.CurrentTransaction);
			pointsInfo.AddInformation((Trl.T("Points: {0}", globalPoints).Trim()));

			string tempString = Trl.T("{0} {1}", tcust.Data.CardNum, tcust.Data.Description);
			if (tcust.CardType == DbCustomer.Types.Credit && !tcust.Data.IsWildcard)
			{
				// Credit balance is shown only for credit cards that are not wildcards; prepaid
				// cards show their prepaid balance.
				tempString += "\n" + Trl.T("Balance: {0}", tcust.Data.CreditBalance.ToString("N"));
			}
			else if (tcust.CardType == DbCustomer.Types.Prepaid)
			{
				tempString += "\n" + Trl.T("Balance: {0}", tcust.Data.PrepayBalance.ToString("N"));
			}
			tempString += "\n" + Trl.T("Points: {0}", globalPoints);
			detailedCampaignInfo.AddInformation(tempString);

			tempString = "";
			for (int i = 0; i < tcust.Data.OtherFields.Count; i++)
			{
				NonStandardField field = tcust.Data.OtherFields[i];
				if (field.Name.StartsWith(pointsBalanceCampaignField, StringComparison.OrdinalIgnoreCase))
				{
					// The campaign ID is the part of the field name after the prefix. Fields whose
					// campaign is not in either valid list are left out.
					int campaignID = SafeConvert.ToInt32(field.Name.Substring(pointsBalanceCampaignField.Length));
					DbPointCampaign dbc = GetCampaign(campaignID);
					if (dbc != null)
					{
						tempString += dbc.Description + ": " + SafeConvert.ToInt32(field.Value).ToString() + "\n";
					}
				}
			}
			campaignPointsInfo.AddInformation(tempString);
		}
		#endregion

		/// <summary>
		/// BL and the plugin manager are stored before any subscription, so every handler can use
		/// them once events start firing.
		/// </summary>
		protected void InitPlugin(BLogic BL, PluginManager PM)
		{
			this.BL = BL;
			this._pm = PM;

			PM.OnDataAvailable += PM_OnDataAvailable;
			PM.OnLoadPromotions += PM_OnLoadPromotions;
			PM.OnBeforeSearchCustomerByCardNum += PM_OnBeforeSearchCustomerByCardNum;

			PM.OnCustomerNotFound += PM_OnCustomerNotFound;
			PM.OnAfterCustomerAdded += PM_OnAfterCustomerAdded;
			PM.OnPromoCheckWhoAndWhen += PM_OnPromoCheckWhoAndWhen;
			PM.OnPromotionAllowExcludedItemEvent += PM_OnPromotionAllowExcludedItemEvent;
			PM.OnPromotionAllowItemEvent += PM_OnPromotionAllowItemEvent;
			PM.OnSortPromotions += PM_OnSortPromotions;
			PM.OnBeforeComputingPromotionPermutations += PM_OnBeforeComputingPromotionPermutations;
			PM.OnBeforeEstimatePromotionAction += PM_OnBeforeEstimatePromotionAction;
			PM.OnJoiningPromotionActions += PM_OnJoiningPromotionActions;
			PM.OnCopyTransPromotionValues += PM_OnCopyTransPromotionValues;

			PM.OnAfterCalculateTransTotal += PM_OnAfterCalculateTransTotal;

			PM.OnAfterChangeItemSign += PM_OnAfterChangeItemSign;
			PM.OnAfterAddItem += PM_OnAfterAddItem;
			PM.OnSerializeToPrinterTransItemOutOfElement += PM_OnSerializeToPrinterTransItemOutOfElement;
			PM.OnSerializeToPrinterTransItemInElement += PM_OnSerializeToPrinterTransItemInElement;
			PM.OnSerializeToDbTransItemOutOfElement += PM_OnSerializeToDbTransItemOutOfElement;
			PM.OnSerializeToDbTransItemInElement += PM_OnSerializeToDbTransItemInElement;

			PM.OnAllowCloseTransaction += PM_OnAllowCloseTransaction;
			PM.OnAfterCloseTransaction += PM_OnAfterCloseTransaction;
		}

		private void PM_OnAllowCloseTransaction(Transaction transaction, ref bool proceed)
		{
			// An earlier veto is respected and not overridden.
			if (!proceed)
				return;

			// The transaction cannot be closed while points are still being queried
			if (backgroundCustomerQueryActive)
			{
				BL.MessageBox(new MessageBoxParameters
				{
					Message = Trl.T("Points computation is still in process.\nPlease try to close the transaction in a while."),
					Icon = default(MessageBoxParameters.Icons)
				});
				proceed = false;
			}
		}

	}
}
