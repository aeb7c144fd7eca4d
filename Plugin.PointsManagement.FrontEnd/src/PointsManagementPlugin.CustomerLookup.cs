/*
 * Handles the points plugin's front-end hooks for key presses and customer lookup. Total and
 * payment keys wait a bounded time for a running background card-balance query, plugin keys are
 * routed to prize and transfer actions, and deleting a customer also removes the prize articles.
 * Lookup reads the local point tables when offline or when the till uses a local card database;
 * otherwise it asks the server. After a customer is added while a transaction is open, the server
 * query runs on a background task, and its result is applied on the main thread through a
 * coordination event. That task and the key handler share the active flag, its start timestamp and
 * the aborted flag, while PM_OnDataAvailable loads the campaign lists and table-presence flags
 * that the lookup methods branch on.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Core.Debug;
using QUAVORIX.DbHelper;
using QUAVORIX.FrontEnd.BusinessLogic;
using QUAVORIX.FrontEnd.BusinessLogic.Managers;
using QUAVORIX.FrontEnd.BusinessLogic.Plugins;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;
using QUAVORIX.FrontEnd.SharedClasses;
using QUAVORIX.FrontEnd.UserInterface.Controls;
using QUAVORIX.Promotion.Interop;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;

namespace Plugin.PointsManagement.FrontEnd
{
	public partial class PointsManagementPlugin : IPlugin, ILicensedFrontEndPlugin, IDeactivablePlugin
	{
		/// <summary>
		/// Runs before the till handles a key and reports through processed whether the plugin
		/// consumed it.
		/// </summary>
		private void PM_OnBeforeKeyPress(KeyData key, ref bool processed)
		{
			switch (key.FunctionCode)
			{
				case KeyEvents.K_TOTAL: //TOTAL KEY
				case KeyEvents.K_PAY: //payment functions
				case KeyEvents.K_CASH: //payment functions
					Trace.Trc($@"Plugin: PM_OnBeforeKeyPress (key {key.FunctionCode}) in Plugin.PointsManagement.FrontEnd START. backgroundCustomerQueryActive flag: {this.backgroundCustomerQueryActive}");
					// A background balance query started in PM_OnAfterCustomerAdded is still
					// running, so total and payment are held until it finishes, but never longer
					// than 3000 ms counted from the query start.
					if (this.backgroundCustomerQueryActive)
					{
						var queryTimeMS = DateTime.Now - this.backgroundCustomerQueryActiveStartTimestamp;
						// Example: the query started 1200 ms ago, so a warning is shown and the
						// loop waits up to the remaining 1800 ms. If 3500 ms had passed, nothing
						// waits and the query is marked aborted at once.
						if (queryTimeMS.TotalMilliseconds < 3000)
						{
							BL.WarningError(Trl.T("Please wait"));
							try
							{
								// The loop polls every 10 ms and stops when the background task
								// clears the active flag in its finally block or when the window
								// ends.
								while (queryTimeMS.TotalMilliseconds < 3000 && this.backgroundCustomerQueryActive)
								{
									Thread.Sleep(10);
									queryTimeMS = DateTime.Now - this.backgroundCustomerQueryActiveStartTimestamp;
								}

								// The query outlived the window, so the aborted flag makes
								// SelectCustomerAsync return null instead of applying its result.
								if (this.backgroundCustomerQueryActive)
								{
									this.backgroudCustomerQueryAborted = true;
								}
							}
							finally
							{
								// Closing in finally keeps the warning from staying open if the
								// wait throws.
								BL.WarningClose(false);
							}
						}
						else
						{
							this.backgroudCustomerQueryAborted = true;
						}
					}
					Trace.Trc($@"Plugin: PM_OnBeforeKeyPress (key {key.FunctionCode}) in Plugin.PointsManagement.FrontEnd END. backgroundCustomerQueryActive flag: {this.backgroundCustomerQueryActive}");

					// Total forces all promotions to be recalculated first. If nothing is left to
					// pay, for example a 0 total, the key's function code is switched to payment.
					if (key.FunctionCode == KeyEvents.K_TOTAL)
					{
						BL.CurrentTransaction.SetCalculateAllPromotions(BL, true);
						BL.CurrentTransaction.CalculateTransTotal(BL);
						if (BL.CurrentTransaction.AmountToPay() == 0)
						{
							key.FunctionCode = KeyEvents.K_PAY;
						}
					}
					break;
				// These keys can delete the customer item, so any prize articles tied to that
				// customer are handled first.
				case KeyEvents.K_ITEMTYPE_CUST:
				case KeyEvents.K_PLU_SELECTION:
					processed = DeletePrizeArticlesWhenCustomerIsDeleted(key);
					break;
				case KeyEvents.uiK_MANAGE_PRIZE_ARTICLE:
					processed = true;
					ManagePrizeArticle(key.FunctionParameter);
					break;
				case KeyEvents.uiK_TRANSFER_POINTS:
					processed = true;
					TransferCardTransactions(key.FunctionParameter);
					break;
				case KeyEvents.uiK_REDEEM_PRIZE_ARTICLE:
					processed = true;
					ReservePrizeArticle();
					break;
				case KeyEvents.uiK_COLLECT_PRIZE_ARTICLE:
					processed = true;
					CollectPrizeArticle();
					break;
				case KeyEvents.uiK_TRANSFER_CARD_AND_POINTS:
					processed = true;
					TransferCardAndPoints(key.FunctionParameter, key.SecondaryFunctionParameter);
					break;
				// Unlike the other plugin keys, processed is left unchanged here.
				case KeyEvents.uiK_POINTS_CHANGE_CARD:
					ChangeCardNumber(key.FunctionParameter);
					break;
			}
		}

		/// <summary>
		/// Returns true if processed, false if not
		/// </summary>
		bool DeletePrizeArticlesWhenCustomerIsDeleted(KeyData key)
		{
			if (BL.CurrentTransaction == null) return false;

			QUAVORIX.FrontEnd.BusinessLogic.TransItem item = null;
			// The customer item-type key only counts with parameter 1 and targets the first
			// customer item, while PLU selection targets the selected item. Any other case leaves
			// item null and returns false.
			if (key.FunctionCode == KeyEvents.K_ITEMTYPE_CUST && key.FunctionParameter == 1)
			{
				item = BL.CurrentTransaction.GetFirstItemOf(TransItem.ItemTypes.TransCustomer);
			}
			else if (key.FunctionCode == KeyEvents.K_PLU_SELECTION)
			{
				item = BL.CurrentTransaction.GetSelected();
			}

			// Only a customer item goes on; anything else falls back to default key handling.
			if (item == null || !(item is QUAVORIX.FrontEnd.BusinessLogic.TransCustomer)) return false;

			// Prize articles are the articles whose IsPrizeArticle custom field is true; a null or
			// false field excludes them.
			var allPrizes = BL.CurrentTransaction.GetItems(typeof(QUAVORIX.FrontEnd.BusinessLogic.TransArticle), false).Cast<QUAVORIX.FrontEnd.BusinessLogic.TransArticle>().Where(a => (bool?)a.GetCustomField(IsPrizeArticle) == true).ToList();
			if (allPrizes.Count == 0) return false;

			var articlesWithInsufficentPermissions = CheckPermissionsAndGetArticlesToDelete(allPrizes);

			var msg = new StringBuilder(Trl.T("The following articles will be deleted:"));
			// The customer is deleted only when every prize is in the returned list, and the &&
			// short-circuit skips the deletion otherwise. Example: with three prizes and two
			// returned, Except leaves one, so the customer stays and the restriction message is
			// shown.
			if (allPrizes.Except(articlesWithInsufficentPermissions).Count() == 0 && BL.DeleteTransactionItem(item, false))
			{
				msg.Append(allPrizes.Aggregate(new StringBuilder(), (msge, art) =>
				{
					msge.Append(Environment.NewLine + art.GetDescription(BL));
					return msge;
				}).ToString());

				BL.MsgInfo(msg.ToString());
				// Each article in the returned list is deleted only after the customer delete has
				// succeeded.
				articlesWithInsufficentPermissions.ForEach(art => BL.DeleteTransactionItem(art, true));
				return true;
			}
			else
			{
				BL.MsgInfo(Trl.T("The customer and prize articles cannot be deleted due to permission restrictions"));
			}
			// True is returned for a refused deletion too, so once prizes exist the key is
			// consumed either way.
			return true;
		}

		/// <summary>
		/// Builds one PointData per campaign by summing gained, used and discount figures over
		/// every item that carries a non-zero campaign ID.
		/// </summary>
		public List<PointData> GetTransactionPoints(Transaction transaction)
		{
			List<PointData> ret = new List<PointData>();
			TransCustomer customer = transaction.Customer;
			foreach (TransItem item in transaction.GetItems(typeof(TransItem), true))
			{
				// Only promotions and articles can belong to a campaign; other items keep 0 and
				// are skipped.
				int campaignID = 0;
				if (item.ItemType == TransItem.ItemTypes.TransPromotion
				|| item.ItemType == TransItem.ItemTypes.TransArticle)
					campaignID = SafeConvert.ToInt32(item.GetCustomField(CampaignIDField));

				if (campaignID != 0)
				{
					int amountPointsGained = SafeConvert.ToInt32(item.GetCustomField(amountPointsGainedField));
					int articlePointsGained = SafeConvert.ToInt32(item.GetCustomField(articlePointsGainedField));
					int usedPoints = SafeConvert.ToInt32(item.GetCustomField(UsedPointsField));
					decimal discountApplied = 0m;
					decimal unusedPointDiscount = 0;
					TransPromotion promo = item as TransPromotion;
					if (promo != null)
					{
						// The presence of this field marks a promotion that paid a points
						// discount, so its amount counts as discountApplied.
						object tmp = item.GetCustomField(unusedPointDiscountField);
						if (tmp != null)
						{
							unusedPointDiscount = SafeConvert.ToDecimal(tmp);
							discountApplied = promo.Amount;
							// For these delete types the points that were used are not counted.
							if (transaction.DeleteType == TransactionResumeData.DeleteTypes.CancelChangeCustomer ||
							    transaction.DeleteType == TransactionResumeData.DeleteTypes.CancelReceiptCopy ||
							    transaction.DeleteType == TransactionResumeData.DeleteTypes.DeleteSuspendedTransaction)
							{
								usedPoints = 0;
							}
						}

						// The customer field name is the remaining-discount prefix followed by the
						// promotion ID; with no customer the value is 0.
						decimal removingDiscountUse = customer == null ? 0m : SafeConvert.ToDecimal(customer.Data[remainingDiscountPromoIDField + promo.Data.ID]);
						if (removingDiscountUse != 0 && transaction.DeleteType != TransactionResumeData.DeleteTypes.CancelChangeCustomer &&
						    transaction.DeleteType != TransactionResumeData.DeleteTypes.CancelReceiptCopy &&
						    transaction.DeleteType != TransactionResumeData.DeleteTypes.DeleteSuspendedTransaction)
						{
							// Example: a stored remaining use of 5 and an unused discount of 2
							// give 2 - 5 = -3.
							unusedPointDiscount = -removingDiscountUse + unusedPointDiscount;
						}
					}

					bool found = false;
					// Items of a campaign already in the list are added onto its entry, so each
					// campaign appears once.
					for (int i = 0; i < ret.Count; i++)
					{
						PointData d = ret[i];
						if (d.Campaign.ID == campaignID)
						{
							d.AmountPoints += amountPointsGained;
							d.ArticlePoints += articlePointsGained;
							d.UsedPoints += usedPoints;
							d.DiscountApplied += discountApplied;
							if (unusedPointDiscount != 0 && promo != null)
							{
								d.UnusedDiscount += unusedPointDiscount;
								// When several promotions of one campaign carry an unused
								// discount, the last one's ID is kept.
								d.UnusedDiscountPromoID = promo.Data.ID;
							}

							found = true;
							break;
						}
					}

					if (!found)
					{
						PointData d = new PointData();
						// A campaign ID that GetCampaign cannot resolve adds no entry, so its
						// figures are dropped.
						d.Campaign = GetCampaign(campaignID);
						if (d.Campaign != null)
						{
							d.AmountPoints = amountPointsGained;
							d.ArticlePoints = articlePointsGained;
							d.UsedPoints = usedPoints;
							d.DiscountApplied = discountApplied;
							if (unusedPointDiscount != 0 && promo != null)
							{
								d.UnusedDiscount = unusedPointDiscount;
								d.UnusedDiscountPromoID = promo.Data.ID;
							}

							ret.Add(d);
						}
					}
				}
			}

			return ret;
		}

		/// <summary>
		/// Reads the font row for the item code and this till's template and converts it into a
		/// Font and Color.
		/// </summary>
		private void GetFont(int itemCode, out Font font, out Color color)
		{
			string sqlSelect =
				string.Format("SELECT * FROM template_item_fonts WHERE item_code={0} AND till_template_id={1}", itemCode,
					BL.DB.Till.TillTemplateID);
			DbItemFont f = BL.DB.SelectObject<DbItemFont>(sqlSelect);
			bool noFont = f == null;
			if (noFont)
			{
				// With no stored row, only name and size are set; attributes and color keep the
				// DbItemFont defaults.
				f = new DbItemFont();
				f.FontName = "Arial"; //Cannot use sans-serif because legacy XML templates don't load (default font family name is hardcoded)
				f.FontSize = 9;
			}

			DbItemFont fnt = f;
			AttributeHelper.GetFont(fnt.FontName.ToString(), fnt.FontSize, fnt.FontAttributes, fnt.FontColor, out font,
				out color);
		}

		/// <summary>
		/// Reloads the campaigns that are valid on the bookkeeping date and caches which point
		/// tables exist.
		/// </summary>
		protected void PM_OnDataAvailable()
		{
			if (BL.DB.TableExists("point_campaigns"))
			{
				// Newest acquisition start first, and on equal starts the earlier end first; the
				// usage query below orders the same way.
				string sql = string.Format(
					"SELECT * FROM point_campaigns WHERE {0} BETWEEN point_acquisition_from AND point_acquisition_to ORDER BY point_acquisition_from DESC, point_acquisition_to",
					SqlHelper.TO_DATE(BL.BookkeepingDate));
				validAcquisitionCampaigns = BL.DB.SelectObjectArray<DbPointCampaign>(sql);
				sql = string.Format(
					"SELECT * FROM point_campaigns WHERE {0} BETWEEN point_usage_from AND point_usage_to ORDER BY point_usage_from DESC, point_usage_to",
					SqlHelper.TO_DATE(BL.BookkeepingDate));
				validUseCampaigns = BL.DB.SelectObjectArray<DbPointCampaign>(sql);
			}
			else
			{
				// Without the campaign table, both lists become empty arrays rather than staying
				// null.
				validUseCampaigns = new DbPointCampaign[] { };
				validAcquisitionCampaigns = new DbPointCampaign[] { };
			}

			pointCustomersTablePresent = BL.DB.TableExists("point_customers");
			pointBalancesTablePresent = BL.DB.TableExists("point_balances");
			// The give-points and use-points promotion fonts come from the rows for item codes 85
			// and 86.
			GetFont(85, out givePointsPromotionFont, out givePointsPromotionColor);
			GetFont(86, out usePointsPromotionFont, out usePointsPromotionColor);
			selectCustomerSQL = null;
		}

		private void PM_OnBeforeSearchCustomerByCardNum(string cardNum, bool balanceOnCard, ref bool processed,
			out DbCustomer customer, out byte[] suspendedTransaction, out int suspensionShopID)
		{
			// All out values start empty so that every path, including "not found", assigns them.
			suspensionShopID = 0;
			suspendedTransaction = null;
			customer = null;
			// In offline shops we get all necessary datas from the local database
			if (!BL.DBM.Online || BL.DB.Till.LocalDbCard)
			{
				// A match in point_customers becomes a loyalty customer with a default
				// description. Without that table, the general customers table is used and the row
				// is taken as stored.
				if (pointCustomersTablePresent)
				{
					//read from the datebase
					DbCustomer dbCustomer =
						BL.DB.SelectObject<DbCustomer>(
							"SELECT * FROM point_customers WHERE card_num=" + SqlHelper.Quote(cardNum));

					if (dbCustomer != null)
					{
						//Initialize customer object
						customer = dbCustomer;
						customer.Type = DbCustomer.Types.LOYAL;
						customer.IsValid = true;

						if (string.IsNullOrEmpty(customer.Description))
						{
							customer.Description = Trl.T("Point Card");
						}

						processed = true;
					}
				}
				else
				{
					customer = BL.DB.SelectObject<DbCustomer>("SELECT * FROM customers WHERE card_num=" + SqlHelper.Quote(cardNum));
					if (customer != null)
					{
						processed = true;
					}
				}

				//Read points from database
				if (customer != null)
				{
					// Balances and reservations are loaded for a customer from either table.
					SelectLocalPoints(customer);
				}
			}
			else if (BL.DBM.Online)
			{
				// The server returns the customer with balances and, when present, a suspended
				// transaction and its shop; null leaves processed unchanged.
				var res = SelectCardBalances(cardNum, null, null, out suspendedTransaction, out suspensionShopID, null);
				if (res != null)
				{
					customer = res;
					processed = true;
				}
			}

			if (customer != null)
			{
				// Subsidies are attached to any found customer, whatever its source.
				customer.Subsidies = CustomerSubsidies.Get(BL, BL.DB.LocalDBAccess, customer);
			}
		}

		private void PM_OnCustomerNotFound(string cardNumber, CardInfo info, ref DbCustomer customer, ref bool processed)
		{
			// Without the point_customers table, both customer and processed stay as they came in.
			if (this.pointCustomersTablePresent == false)
			{
				return;
			}

			//Search again directly
			var dbCustomer =
				this.BL.DB.SelectObject<DbCustomer>("SELECT * FROM point_customers WHERE card_num=" + SqlHelper.Quote(cardNumber));
			if (dbCustomer == null)
			{
				// The second query resolves an additional card to the main customer row through
				// customer_additional_cards.
				dbCustomer =
					BL.DB.SelectObject<DbCustomer>(
						$"SELECT * FROM point_customers WHERE id = (SELECT customer_id from customer_additional_cards WHERE card_num = {SqlHelper.Quote(cardNumber)})");
			}

			if (dbCustomer != null)
			{
				dbCustomer.Type = DbCustomer.Types.LOYAL;
				dbCustomer.IsValid = true;

				if (String.IsNullOrEmpty(dbCustomer.Description))
				{
					dbCustomer.Description = Trl.T("Point card");
				}

				// Only the customer reference is replaced; processed is not touched.
				customer = dbCustomer;
			}
		}

		private void PM_OnAfterCustomerAdded(TransCustomer customer, ref bool removeCustomer)
		{
			//If points tables are present, read data from the them
			if (this.pointBalancesTablePresent)
			{
				// read local points infos
				// in the other case the server has already loaded everything
				this.SelectLocalPoints(customer.Data);
				// if we add point balance fields to the customer reload transaction items to allow a recalculation
				// of promotions with balance field values; promoted articles with a campaign_id field get also points
				BL.RefreshTransactionItems(false);

				// refresh display
				BL.Display.Customer(customer);
				BL.UserDisplay.Customer(customer);
			}


			var transaction = customer.OwnerTransaction; // At this point, we still have to query the transaction instead of passing it by a parameter
			// This is because we send a cardNumber and the BL is searching a possible transaction to work with. The transaction instance could be wrong!

			// if we have a connection to the server, read the balances from them
			if (BL.DBM.Online)
			{
				// With no current transaction, the server query runs synchronously and replaces
				// customer.Data directly.
				if (BL.CurrentTransaction == null)
				{
					customer.Data = SelectCardBalances(customer.Data.CardNum, customer.Data.Wildcard, customer.Data, null);
				}
				else
				{
					// The flag and timestamp are set before the task starts, so
					// PM_OnBeforeKeyPress sees a running query straight away.
					this.backgroundCustomerQueryActive = true;
					this.backgroundCustomerQueryActiveStartTimestamp = DateTime.Now;
					TransCustomer returnedCustomer = null;
					// Do the server query in the background, because we can't do it with the BLDBM communiaction routine in foreground
					// because some UI forms are shown (e.g. "Read Card" after cardNumber is sent to the DB to recognize a possible
					// coupon which was scanned with the "Read Card" form in the foreground)
					Task.Factory.StartNew(() =>
					{
						// Returns null when the server finds nothing, the transaction no longer
						// has a customer, or the key handler aborted the query.
						returnedCustomer = this.SelectCustomerAsync(new object[] { customer.Data.CardNum, customer.Data.Wildcard, customer.Data, transaction });

						// Refresh once the transaction and UI in the main thread
						// Call the routine via BLogic CoordinEvent to communicate between the threads
						if (returnedCustomer != null)
						{
							// The parameter order of the delegate must match the object array:
							// customer first, then transaction.
							BL.CoordinEvent(BLogic.BLogicEvents.DiagClosed, new Action<TransCustomer, Transaction>(this.RefreshTransaction),
									new object[] { returnedCustomer, transaction });
						}
					});
				}
			}

			if (customer != null)
			{
				if (SafeConvert.ToBoolean(customer.GetCustomField("from_suspension")))
				{
					// The customer was added because they were found in the suspended transaction
					// No recalculation of the promotions is needed
					customer.SetCustomField("from_suspension", false); // reset the value before the next adding of a yet unknown customer will come
					return;
				}

				if (transaction != null)
				{
					// Each manual promotion is checked again against the new customer's points;
					// one that fails is removed, and the items are refreshed after each removal.
					foreach (var manPromo in transaction.GetTransactionItems<TransManualPromotion>(true))
					{
						if (!ManageDiscountFromSpecifiedPoints(manPromo, customer))
						{
							//Can't use it : remove it :
							transaction.RemoveItem(manPromo);
							BL.RefreshTransactionItems(false);
						}
					}
				}
			}
		}

		private void SelectLocalPoints(DbCustomer data)
		{
			if (!this.pointBalancesTablePresent)
			{
				return;
			}

			// Each balance row becomes a customer field named by the balance prefix plus the
			// campaign ID, and rows for unknown campaigns are ignored. Example: campaign 7 with
			// balance 120 sets that field for 7 to 120, and the field is marked not to be saved.
			DataRowCollection rows = (BL.DB.ExecuteDataTable("SELECT point_campaign_id, i_points_balance FROM point_balances WHERE points_card_num=" +
			                                                 SqlHelper.Quote(data.CardNum))).Rows;
			foreach (DataRow row in rows)
			{
				DbPointCampaign campaign = GetCampaign(Convert.ToInt32(row[0]));
				if (campaign != null)
				{
					data[pointsBalanceCampaignField + campaign.ID] = SafeConvert.ToInt32(row[1]);
					////Do not save these read values to DB
					data.GetOtherFieldByname(pointsBalanceCampaignField + campaign.ID).DoSaveOnDb = false;
				}
			}

			// Adds up the point prices of the prizes reserved on this card for each campaign,
			// stored the same way and also not saved.
			string sql =
				$@"SELECT point_campaign_id, SUM(p.points_price) reserved_points FROM point_prize_reservations INNER JOIN point_campaign_prizes p ON point_campaign_prize_id = p.id WHERE card_num = {SqlHelper.Quote(data.CardNum)} GROUP BY point_campaign_id ";
			DataRowCollection resRows = (BL.DB.ExecuteDataTable(sql)).Rows;
			foreach (DataRow row in resRows)
			{
				DbPointCampaign campaign = GetCampaign(Convert.ToInt32(row[0]));
				if (campaign != null)
				{
					data[pointsReservedPointsCampaignField + campaign.ID] = SafeConvert.ToInt32(row[1]);
					data.GetOtherFieldByname(pointsReservedPointsCampaignField + campaign.ID).DoSaveOnDb = false;
				}
			}
		}

		private TransCustomer SelectCustomerAsync(object state)
		{
			try
			{
				Trace.Trc(
					$@"Plugin: SelectCustomerAsync in Plugin.PointsManagement.FrontEnd START. backgroundCustomerQueryActive flag: {this.backgroundCustomerQueryActive}. ThreadID: {Thread.CurrentThread.ManagedThreadId}");

				var param = (object[])state;
				var cardNum = (string)param[0];
				var wildCard = (string)param[1];
				var dbCustomer = (DbCustomer)param[2];
				var transaction = (Transaction)param[3];

				// Cleared at the start of each query, so only an abort set during this run
				// discards the result.
				this.backgroudCustomerQueryAborted = false;

				var result = this.SelectCardBalances(cardNum, wildCard, dbCustomer);

				if (result == null || transaction?.Customer == null || this.backgroudCustomerQueryAborted)
				{
					return null;
				}
				else
				{
					// We should not use anny Transaction object operations outside of the main thread, because then they will operate on a wrong
					//  TillForm pointer and can throw ThreadAccess exceptions. So we call ProcessSelectCustomer only at this point. OOBackground
					//  operations can only process data. The Transaction object operations are processed in the main thread in RefreshTransaction
					return this.ProcessSelectCustomer(new object[] { result, transaction });
				}
			}
			catch (Exception e)
			{
				// After an exception the method falls through and returns null, so no refresh is
				// scheduled.
				Trace.LogException(e); // Exceptions in a thread not join'ed are not noticed by the main thread
			}
			finally
			{
				// Cleared on every exit so the key handler's wait loop ends.
				this.backgroundCustomerQueryActive = false;
				Trace.Trc(
					$@"Plugin: SelectCustomerAsync in Plugin.PointsManagement.FrontEnd END. backgroundCustomerQueryActive flag: {this.backgroundCustomerQueryActive}. ThreadID: {Thread.CurrentThread.ManagedThreadId}");
			}

			return null;
		}

		/// <summary>
		/// Reached through CoordinEvent. Promotions are recalculated only when the transaction asks
		/// for it, then the items and both customer displays are refreshed.
		/// </summary>
		private void RefreshTransaction(TransCustomer customer, Transaction currentTransaction)
		{
			if (currentTransaction.CalculateAllPromotions)
			{
				BL.PRM.CalculatePromotions(currentTransaction);
			}

			BL.RefreshTransactionItems(false);
			BL.Display.Customer(customer);
			BL.UserDisplay.Customer(customer);
		}

		private TransCustomer ProcessSelectCustomer(object state)
		{
			Trace.Trc(
				$@"Plugin: ProcessSelectCustomer in Plugin.PointsManagement.FrontEnd START. backgroundCustomerQueryActive flag: {this.backgroundCustomerQueryActive}. ThreadID: {Thread.CurrentThread.ManagedThreadId}");

			var param = (object[])state;
			var result = (DbCustomer)param[0];
			TransCustomer currentCustomer = ((Transaction)param[1]).Customer;

			// The result must fit for the customerposition after transaction changes until the card query
			if (currentCustomer.Data.CardNum == result.CardNum)
			{
				// The server result replaces Data as a whole, so an existing recharge VAT is
				// carried over first.
				if(currentCustomer.Data.PrepayRechargeVat != null){
					result.PrepayRechargeVat = currentCustomer.Data.PrepayRechargeVat;
				}

				currentCustomer.Data = result;

				if (currentCustomer.Info != null)
				{
					// Card info overrides the server data. Balances are taken only when the card
					// holds them, price level and company only fill zero values, and validity is
					// narrowed to the later start and the earlier expiration.
					if (currentCustomer.Info.BalanceOnCard)
					{
						currentCustomer.Data.PrepayBalanceCash = currentCustomer.Info.CashBalance;
						currentCustomer.Data.PrepayBalanceVoucher = currentCustomer.Info.VoucherBalance;
						currentCustomer.Data.PrepayBalanceBonus = currentCustomer.Info.BonusBalance;
					}

					if (currentCustomer.Data.PrepayPricelevelID == 0)
					{
						currentCustomer.Data.PrepayPricelevelID = currentCustomer.Info.PricelevelID;
					}

					if (currentCustomer.Data.CompanyID == 0)
					{
						currentCustomer.Data.CompanyID = currentCustomer.Info.CompanyID;
					}

					if (currentCustomer.Info.ValidFrom > currentCustomer.Data.ValidFrom)
					{
						currentCustomer.Data.ValidFrom = currentCustomer.Info.ValidFrom;
					}

					if (currentCustomer.Info.Expiration < currentCustomer.Data.ValidTo)
					{
						currentCustomer.Data.ValidTo = currentCustomer.Info.Expiration;
					}
				}
			}
			else
			{
				// The card number changed during the query, so the result is discarded and null
				// means no refresh.
				currentCustomer = null;
			}

			Trace.Trc(
				$@"Plugin: ProcessSelectCustomer in Plugin.PointsManagement.FrontEnd END. backgroundCustomerQueryActive flag: {this.backgroundCustomerQueryActive}. ThreadID: {Thread.CurrentThread.ManagedThreadId}");

			return currentCustomer;
		}

		private DbCustomer SelectCardBalances(string cardNum, string wildcard, DbCustomer customer,
			Transaction transaction = null)
		{
			// Overload that throws away the suspended-transaction bytes and the shop ID from the
			// full lookup.
			byte[] _;
			int x;
			return this.SelectCardBalances(cardNum, wildcard, customer, out _, out x, transaction);
		}
	}
}
