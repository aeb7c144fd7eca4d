using System;
using System.Data;
using System.Drawing;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using QUAVORIX.Core.Debug;
using QUAVORIX.DbHelper;
using QUAVORIX.FrontEnd.BusinessLogic;
using QUAVORIX.FrontEnd.BusinessLogic.Plugins;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;
using QUAVORIX.FrontEnd.SharedClasses;
using QUAVORIX.FrontEnd.UserInterface.Controls;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.Promotion.Interop;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;
using QUAVORIX.Core.DataClasses;



namespace Plugin.PointsManagement.FrontEnd
{
	public partial class PointsManagementPlugin : IPlugin, ILicensedFrontEndPlugin, IDeactivablePlugin
	{
		#region Fields

		/// <summary>
		/// Set while OnBeforeEstimatePromotion runs so that a nested call returns at once instead
		/// of looping.
		/// </summary>
		private bool executingOnBeforeEstimatePromotionAction = false;
		// flag to avoid infinite loop in OnBeforeEstimatePromotion (FG-197)

		// Type of custom field to set to transaction or to transaction items.
		public const string pointsBalanceCampaignField = "points_balance_"; // value;
		public const string remainingDiscountPromoIDField = "remaining_discount_promo_"; // TransPromotionID

		// Type of custom field to set to transaction or to transaction items.
		const string pointsReservedPointsCampaignField = "points_reserved_"; // value

		// Actions codes 
		const int actionAssignAmountPoints = 50;		// transaction
		const int actionAssignArticlePoints = 51;		// transactionitem
		const int actionGiveDiscount = 53;				// transaction
		const int actionDeductPoints = 54;				// transaction
		const int actionGiveAmountFromPoints = 55;		// transaction

		const string assignedPoints = "assigned_points";				// TransPromotion custom field value

		// Custom field to associate physical campaigns to virtual campaigns in discounts
		const string pointsAmountDivisor = "points_base_amount";			// TransPromotionID
		
		
		// Custom field to associate points acquired to physical campaigns
		// points-amount: ammount to give in points (x1000)
		const string amountPointsGainedField = "amount-points-gained";
		// points-article: ammount to assign for using article (x1000)
		const string articlePointsGainedField = "article-points-gained";

		// custom field to mark articles as prizes
		public const string IsPrizeArticle = "is-article-price";

		// custom field to to total points used in the transaction, in a promotion and in an item
		public const string UsedPointsField = "points-used";

		// discharged points in a previous operation
		public const string PreviousPrizeQuantity = "points-prev-prize-qty";

		// to pass the discout amount along from the minimum purchase action to the discount action
		const string pointDiscountOriginalAmount = "point-discount-original-amount";	// TransPromotionAmount custom field value (decimal)

		// to know which promotions to remove from the transaction when a discount is replaced with a lower one
		const string pointUsePromoIDField = "point-use-discount"; // dbPromotionID
		const string unusedPointDiscountField= "unused-point-discount";	// bool

		// to pass the remaining value of the discount (used for total puchases less than the original amount) from action 3x to 53
		const string remainingDiscountAndPointsAmount = "remaining-discount-and-points-amount";	// transaction
		const string remainingDiscountAmount = "remaining-discount-amount";	// transaction


		/// <summary>
		/// Campaign ID on an item; standard campaigns leave it unset, so it reads as 0.
		/// </summary>
		public const string CampaignIDField = "point_campaign_id";
		public const string CampaignDescField = "campaign-description";

		/// <summary>
		/// Present only on items collected from a reservation; it marks them both for the
		/// collection update and for exclusion from the used-points sum.
		/// </summary>
		const string reservationIDField = "point-prize-reserv-id";

		// Fields
		BLogic BL;
		PluginManager _pm;

		bool pointCustomersTablePresent;
		bool pointBalancesTablePresent;

		/// <summary>
		/// validAcquisitionCampaigns + validUseCampaigns for faster access
		/// </summary>
		DbPointCampaign[]	validAcquisitionCampaigns;
		DbPointCampaign[]	validUseCampaigns;

		Color givePointsPromotionColor = Color.White;
		Font givePointsPromotionFont = new Font("Arial", 25f, FontStyle.Regular);

		Color usePointsPromotionColor = Color.Black;
		Font usePointsPromotionFont = new Font("Arial", 25f, FontStyle.Regular);

		const string pointsSpecifiedPointsCampaignField = "points_specified_"; // value

		string selectCustomerSQL;

		/// <summary>
		/// Tracks whether a background customer query is running, when it started, and whether it
		/// was aborted.
		/// </summary>
		bool backgroundCustomerQueryActive;
		DateTime backgroundCustomerQueryActiveStartTimestamp;
		bool backgroudCustomerQueryAborted;


		#endregion

		#region private methods
		private void ManagePrizeArticle(int prizeCampaignId)
		{
			// Check necessary data
			TransCustomer customer;
			if (!CheckCustomer(out customer)) return;

			DbPointCampaign campaign;
			if (!CheckCampaign(prizeCampaignId, out campaign)) return;

			// At this point we have a valid transaction with the correct customer
			// Now search for available prizes
			int prizeID;
			DbArticle dbArticle;
			DbPrice price;
			int pointsPrice;
			if (!ChooseAvailablePrize(prizeCampaignId, customer, campaign, out prizeID, out dbArticle, out price, out pointsPrice)) return;

			// At this point we have campaign, prize and article: we add the article to the transaction 
			if (AddArticlePrizeToTransaction(BL.CurrentTransaction, dbArticle, price, pointsPrice, campaign.ID, campaign.Description) != null)
			{
				BL.CurrentTransaction.CalculateTransTotal(BL);
				BL.RefreshTransactionItems();
			}
		}

		public TransArticle AddArticlePrizeToTransaction(Transaction transaction, DbArticle dbArticle, DbPrice price, int pointsPrice, int campaignId, string campaignDescription)
		{
			// add article to the transaction
			TransArticle transArticle = transaction.AddArticle(BL, dbArticle, new[] { price }, null, TransItem.EnterMode.Manually);
			// When AddArticle returns null, no custom fields are set and null is returned, so
			// callers skip recalculating totals.
			if (transArticle == null) return null;
			// custom fields
			transArticle.SetUnitPrice(price.Price);
			transArticle.SetCustomField(UsedPointsField, pointsPrice);
			transArticle.SetCustomField(IsPrizeArticle, true);
			// Starts at 1 so later logic can compare it with the item's current quantity.
			transArticle.SetCustomField(PreviousPrizeQuantity, 1);
			transArticle.SetCustomField(CampaignIDField, campaignId);
			transArticle.SetCustomField(CampaignDescField, campaignDescription);

			return transArticle;
		}

		private void ReservePrizeArticle	()
		{
			// The function is not available when offline
			if (!BL.DBM.Online)
			{
				BL.MsgError(Trl.T("Function not available: till is offline."));
				return;
			}

			// Check if there is not a sales transition with product
			if (BL.CurrentTransaction != null && BL.CurrentTransaction.GetHasSaleItemsDefined(BL))
			{
				BL.MsgError(Trl.T("Cannot reserve prize article with an ongoing sale transaction."));
				return;
			}

			// Check customer
			TransCustomer customer;
			if (!CheckCustomer(out customer)) return;

			// Check campaign
			DbPointCampaign campaign;
			// Campaign ID 0 means the operator chooses the campaign when there is more than one.
			if (!CheckCampaign(0, out campaign)) return;

			// At this point we have a valid transaction with the correct customer
			// Now search for available prizes
			int prizeID;
			DbArticle dbArticle;
			DbPrice price;
			int pointsPrice;
			if (!ChooseAvailablePrize(0, customer, campaign, out prizeID, out dbArticle, out price, out pointsPrice)) return;

			// Create the reservetion and save it on both the online and local databases
			int reservationID = BL.DB.CentralDbGetNextVal("point_prize_reservations");
			string sql = string.Format("INSERT INTO point_prize_reservations (id, card_num, point_campaign_prize_id, reservation_date) VALUES ({0}, {1}, {2}, {3})",
				reservationID, 
				SqlHelper.Quote(customer.Data.CardNum), 
				prizeID, 
				SqlHelper.TO_DATE(DateTime.Now, false));

			// The same statement is run on the central database, the local database and the
			// message queue, so every copy has the same reservation row.
			BL.DB.CentralDbExecuteNonQuery(sql);

			BL.DB.ExecuteNonQuery(sql);
			// Send the update on the queue
			BL.MSP.ExecuteSqlStatements(new string[] { sql });

			// Print the reservation
			this.PrintPrizeReservation(campaign, dbArticle, price, pointsPrice);

			// Cance,l the transaction
			BL.CancelTransaction(false, false);
		}

		private void CollectPrizeArticle	()
		{
			// The function is not available when offline
			if (!BL.DBM.Online)
			{
				BL.MsgError(Trl.T("Function not available: till is offline."));
				return;
			}

			// Check customer
			TransCustomer customer;
			if (!CheckCustomer(out customer)) return;

			// Check campaign
			DbPointCampaign campaign;
			if (!CheckCampaign(0, out campaign)) return;

			// Retrieve the list of avaiable prize reservations for the customer and campaign
			StringCollection currentTransactionReservation	= new StringCollection();
			foreach (TransArticle trArt in BL.CurrentTransaction.GetTransactionItems<TransArticle>())
			{
				// Items carrying a reservation ID come from an earlier collect in this same
				// transaction.
				object o = trArt.GetCustomField(PointsManagementPlugin.reservationIDField);
				if (o	!= null) currentTransactionReservation.Add(o.ToString());
			}

			// Reservations already on items of the current transaction are excluded with NOT IN,
			// so the same reservation cannot be selected twice in one sale.
			string sql	= string.Format (
				"SELECT pr.id, a.code, COALESCE(la1.description, la2.description, a.description) AS description, cp.points_price, cp.price, pr.reservation_date " +
				"FROM point_prize_reservations pr INNER JOIN point_campaign_prizes cp ON pr.point_campaign_prize_id = cp.id INNER JOIN articles a ON a.id = cp.article_id " +
				"LEFT JOIN lan_articles la1 ON (la1.parent_id = a.id AND la1.language_id = {3} AND la1.field_name = 'DESCRIPTION') " +
				"LEFT JOIN lan_articles la2 ON (la2.parent_id = a.id AND la2.language_id = {3} AND la2.field_name = 'SHORT_DESCRIPTION') " +
				"WHERE pr.collection_date IS NULL AND pr.card_num =  {0} AND point_campaign_id = {1} {2} ",
				SqlHelper.Quote(customer.Data.CardNum), campaign.ID, SqlHelper.GetIdListSqlFilter("pr.id", currentTransactionReservation).Replace("IN", "NOT IN"), Trl.OperatorLanguageID);

			// Reservations are read from the central database only, which is why the function
			// requires the till to be online.
			DataTable availableReservations	= BL.DB.CentralDbSelectDataTable(sql);

			if (availableReservations.Rows.Count == 0) 
			{
				BL.MsgError(Trl.T("No reservation found"));
				return;
			}

			// At this point we have a valid transaction with the correct customer
			// Now select the reservation
			int reservationID;
			DbArticle dbArticle;
			DbPrice price = new DbPrice();
			int pointsPrice;

			// price.Price is a field of the DbPrice object, so it can be filled directly as an out
			// argument.
			if (!SelectReservation(availableReservations, out reservationID, out dbArticle, out price.Price, out pointsPrice)) return;

			// Add the element to the transaction
			TransArticle trArticle = BL.CurrentTransaction.AddArticle(BL, dbArticle, new[] { price }, null, TransItem.EnterMode.Manually);
			if (trArticle != null)
			{
				// custom fields
				trArticle.SetCustomField(PointsManagementPlugin.UsedPointsField, pointsPrice);
				trArticle.SetCustomField(PointsManagementPlugin.CampaignIDField, campaign.ID);
				trArticle.SetCustomField(PointsManagementPlugin.CampaignDescField, campaign.Description);
				trArticle.SetCustomField(PointsManagementPlugin.reservationIDField, reservationID);

				// Checked after the item is added, so a negative result means the balance cannot
				// cover this reservation together with what is already in the sale; the item is
				// then removed before totals are recalculated.
				if ((this.GetAvailablePoints(customer, campaign)) < 0)
				{
					BL.MsgError(Trl.T("Points balance is not enough to collect reserved prize"));
					BL.CurrentTransaction.RemoveItem(trArticle);
				}

				BL.CurrentTransaction.CalculateTransTotal(BL);
				BL.RefreshTransactionItems();
			}
		}

		private bool CheckCustomer (out TransCustomer customer)
		{
			customer = null;

			// Ensure a transaction exists
			if (BL.CurrentTransaction == null)
			{	
				return false;
			}

			// Retrieve the customer from the transaction
			customer = BL.CurrentTransaction.Customer;
			if (customer == null)
			{	
				BL.MsgError(Trl.T("Function not available: read the point card first."));
				return false;
			}

			return true;
		}

		private bool CheckCampaign (int prizeCampaignId, out DbPointCampaign campaign)
		{
			campaign = null;
			if (this.validUseCampaigns.Length == 0)
			{	
				BL.MsgError(Trl.T("Function not available: there is no valid campaign at this moment."));
				return false;
			}

			// With only one valid campaign it is always used, whatever ID was passed.
			if (this.validUseCampaigns.Length == 1)
			{
				campaign = this.validUseCampaigns[0];
			}
			else if (prizeCampaignId != 0)
			{
				foreach (DbPointCampaign c in this.validUseCampaigns)
				{
					if (c.ID == prizeCampaignId)
					{
						campaign = c;
						return true;
					}	
				}
				// With several campaigns, an ID that matches none of them fails silently, with no
				// message.
				return false;
			}
			else
			{
				// Choose the campaign
				ChoiceGridParameters choiceGridParameters = new ChoiceGridParameters(Trl.T("Choose the campaign"), true, false);
				foreach (DbPointCampaign c in this.validUseCampaigns)
				{
					choiceGridParameters.AddItem(c.Description, c);
				}
				// FG-135
				campaign = (DbPointCampaign)BL.ChoiceGrid(choiceGridParameters);
				if (campaign == null) return false;
			}

			return true;
		}

		/// <summary>
		/// Available points = campaign balance minus points reserved for this customer minus points
		/// used by non-reserved prize items of the same campaign already in the transaction.
		/// Example: balance 500, reserved 120, one prize item of 80 leaves 300. The result can be
		/// negative.
		/// </summary>
		private int GetAvailablePoints(TransCustomer customer, DbPointCampaign campaign)
		{
			int pointsAvailable;
			// Get the points balance of the customer
			int pointsBalance = GetPointCampaign(customer.Data, campaign.ID, customer.OwnerTransaction);
			// Get the points reserved to customer
			pointsAvailable = SafeConvert.ToInt32(BL.CurrentTransaction.Customer.Data[pointsReservedPointsCampaignField + campaign.ID]);
			// Check if there are points used in the transaction
			pointsBalance -= pointsAvailable;

			// Reserved prizes being collected are skipped here because their points were already
			// counted through the reserved-points value above, so they would otherwise be deducted
			// twice.
			foreach (TransArticle trArt in BL.CurrentTransaction.GetItems(typeof(TransArticle), false))
			{
				// For standard campaigns, the transitem has no campaign field
				if ((SafeConvert.ToInt32(trArt.GetCustomField(CampaignIDField)) == campaign.ID) && (trArt.GetCustomField(PointsManagementPlugin.reservationIDField) == null))
				{
					pointsBalance -= SafeConvert.ToInt32(trArt.GetCustomField(UsedPointsField));
				}
			}
			return pointsBalance;
		}

		private bool ChooseAvailablePrize(int prizeCampaignId, TransCustomer customer, DbPointCampaign campaign, out int prizeID, out DbArticle dbArticle, out DbPrice price, out int pointsPrice)
		{
			prizeID = 0;
			dbArticle = null; 
			price = new DbPrice();
			pointsPrice = 0;

			int pointsBalance = GetAvailablePoints(customer, campaign);

			// Does any article have a price equal or lower than pointsBalance? No? There are no prizes for this account
			string sql = "SELECT COUNT(*) FROM point_campaign_prizes WHERE point_campaign_id=" + campaign.ID + " AND points_price <=" + pointsBalance;
			int result = Convert.ToInt32(BL.DB.ExecuteScalar(sql));
			if (result == 0)
			{
				BL.MsgError(Trl.T("There is no prize available for only {0} points.", pointsBalance));
				return false;
			}

			// Get the article code
			KeypadResult keypadResult = null;
			KeypadParameters keypadParameters = new KeypadParameters(Trl.T("Enter the article description or read a barcode"), 40);
			keypadParameters.CloseEventObjectTypes.AddType(typeof(BarcodeInfo));
			// A nonzero prizeCampaignId skips the keypad, so keypadResult stays null and the
			// search below runs with an empty text, matching every affordable prize of the
			// campaign.
			if ((prizeCampaignId == 0) && (!BL.AlphaKeypad(keypadParameters, out keypadResult))) return false;

			DataTable articles;
			if (keypadResult != null && keypadResult.ObjectValue is BarcodeInfo)
			{
				BarcodeInfo barcodeInfo = (BarcodeInfo) keypadResult.ObjectValue;
				bool new_quantity;
				string code = BL.DB.GetArticleMenuCodeByBarcode(barcodeInfo, out new_quantity);

				// Select detail of the article with the inserted code
				dbArticle = BL.SelectArticleByCode(code);
				if (dbArticle == null)
				{
					BL.MsgError(Trl.T("Barcode not found"));
					return  false;
				}
				
				// Select the prize using the barcode
				sql = string.Format(
					"SELECT cp.id, a.code, COALESCE(la1.description, la2.description, a.description) AS description, cp.points_price, cp.price " +
					"FROM point_campaign_prizes cp JOIN articles a ON a.id = cp.article_id " +
					"LEFT JOIN lan_articles la1 ON (la1.parent_id = a.id AND la1.language_id = {2} AND la1.field_name = 'DESCRIPTION') " +
					"LEFT JOIN lan_articles la2 ON (la2.parent_id = a.id AND la2.language_id = {2} AND la2.field_name = 'SHORT_DESCRIPTION') " +
					"WHERE point_campaign_id={0} AND a.code={1} ORDER BY cp.points_price ASC",
					campaign.ID, SqlHelper.Quote(dbArticle.Code), Trl.OperatorLanguageID);
				articles = BL.DB.ExecuteDataTable(sql);
				if (articles.Rows.Count == 0)
				{
					BL.MsgError(Trl.T("The article {0}-{1} is not a prize", dbArticle.Code, dbArticle.Description));
					return false;
				}

				// Remove elements where the prize is not availeble because there are not enough points
				for (int count = (articles.Rows.Count - 1); count >= 0; count--)
				{
					// pointsPrice keeps the value of the last row checked; since rows are ordered
					// by points_price ascending, when every row is removed it holds the lowest
					// price, which the message below shows as the minimum needed.
					pointsPrice = Convert.ToInt32(articles.Rows[count]["points_price"]);
					if (pointsPrice > pointsBalance)
					{
						articles.Rows.RemoveAt(count);
					}
				}
				// If no record is available, let the operator know that the prize is not available
				if (articles.Rows.Count == 0)
				{
					BL.MsgError(Trl.T("The article {0}-{1} requires at least {2} points", dbArticle.Code, dbArticle.Description, pointsPrice));
					return false;
				}

				// Single the single item available
				if (articles.Rows.Count == 1)
				{
					prizeID = Convert.ToInt32(articles.Rows[0]["id"]);
					pointsPrice = Convert.ToInt32(articles.Rows[0]["points_price"]);
					price.Price = Convert.ToDecimal(articles.Rows[0]["price"]);
				}
				else
				{
					// Select the prize from the list
					if (!SelectPrize(articles, out prizeID, out dbArticle, out price.Price, out pointsPrice)) return false;
				}
			}
			else
			{
				// Manual input of the article according part of the code or of the description
				string articleInfo = (keypadResult == null ? "" : keypadResult.StringValue);
				// An empty search is rejected only when the operator was asked to type something;
				// with a preset campaign the empty text is intended.
				if ((prizeCampaignId == 0) && (articleInfo.Trim() == "")) return false;

				sql = string.Format(
					"SELECT cp.id, a.code, COALESCE(la1.description, la2.description, a.description) AS description, cp.points_price, cp.price " +
					"FROM point_campaign_prizes cp JOIN articles a ON a.id = cp.article_id " +
					"LEFT JOIN lan_articles la1 ON (la1.parent_id = a.id AND la1.language_id = {3} AND la1.field_name = 'DESCRIPTION') " +
					"LEFT JOIN lan_articles la2 ON (la2.parent_id = a.id AND la2.language_id = {3} AND la2.field_name = 'SHORT_DESCRIPTION') " +
					"WHERE point_campaign_id={0} AND points_price<={1} AND (UPPER(COALESCE(la1.description, a.description)) LIKE {2} OR UPPER(COALESCE(la2.description, a.short_description)) LIKE {2} OR UPPER(a.code)={4}) " +
					"ORDER BY UPPER(COALESCE(la1.description, a.description))",
					campaign.ID, pointsBalance, SqlHelper.Quote("%" + articleInfo.ToUpper() + "%"), Trl.OperatorLanguageID, SqlHelper.Quote(articleInfo.ToUpper()));
				articles = BL.DB.ExecuteDataTable(sql);
				if (articles.Rows.Count == 0)
				{
					BL.MsgError(Trl.T("No article found"));
					return false;
				}

				// Select the prize from the list
				if (!SelectPrize(articles, out prizeID, out dbArticle, out price.Price, out pointsPrice)) return false;
			}

			return true;
		}

		private bool SelectPrize(DataTable articles, out int prizeID, out DbArticle dbArticle, out decimal price, out int pointsPrice)
		{
			// Show the window with the select required
			ChoiceListParameters choiceListParameters = new ChoiceListParameters(Trl.T("Choose the article"), true);
			choiceListParameters.CellLines = new List<ChoiceListLine>();
			choiceListParameters.ListFont = new Font("Arial", 15);
			// A value of 200 is passed as a percentage to make the list window taller than the
			// default.
			choiceListParameters.HeightPercent = 200;

			// Add the header
			ChoiceListLine lineHeader = new ChoiceListLine(null, false);
			lineHeader.AddCell(25, Trl.T("Code"), ContentAlignment.TopCenter);
			lineHeader.AddCell(45, Trl.T("Description"), ContentAlignment.TopCenter);
			lineHeader.AddCell(15, Trl.T("Points"), ContentAlignment.TopCenter);
			lineHeader.AddCell(15, Trl.T("Price"),  ContentAlignment.TopCenter);
			choiceListParameters.CellLines.Add(lineHeader);

			foreach (DataRow article in articles.Rows)
			{
				ChoiceListLine line = new ChoiceListLine(article, true);
				{
					line.AddCell(25, article["code"].ToString(), ContentAlignment.TopLeft);
					line.AddCell(45, article["description"].ToString(), ContentAlignment.TopLeft);
					line.AddCell(15, article["points_price"].ToString(), ContentAlignment.TopRight);
					line.AddCell(15, Convert.ToDecimal(article["price"]).ToString("N", Trl.LocalFormat), ContentAlignment.TopRight);
				}
				choiceListParameters.CellLines.Add(line);
			}

			DataRow selectedPrize = (DataRow) BL.ChoiceList(choiceListParameters);
			if (selectedPrize == null)
			{
				prizeID = 0;
				dbArticle = null;
				price = default(decimal);
				pointsPrice = 0;
				return false;
			}
			prizeID = Convert.ToInt32(selectedPrize["id"]); 
			dbArticle = BL.SelectArticleByCode(selectedPrize["code"].ToString()); 
			price = Convert.ToDecimal(selectedPrize["price"]); 
			pointsPrice  = Convert.ToInt32(selectedPrize["points_price"]);
			return true;
		}

		private bool SelectReservation(DataTable articles, out int reservationID, out DbArticle dbArticle, out decimal price, out int pointsPrice)
		{
			// Show the window with the select required
			ChoiceListParameters choiceListParameters = new ChoiceListParameters(Trl.T("Choose the reserved prize"), true);
			choiceListParameters.CellLines = new List<ChoiceListLine>();
			choiceListParameters.ListFont = new Font("Arial", 15);
			choiceListParameters.HeightPercent = 200;

			// Add the header
			ChoiceListLine lineHeader = new ChoiceListLine(null, false);
			lineHeader.AddCell(20, Trl.T("Code"), ContentAlignment.TopCenter);
			lineHeader.AddCell(35, Trl.T("Description"), ContentAlignment.TopCenter);
			lineHeader.AddCell(15, Trl.T("Points"), ContentAlignment.TopCenter);
			lineHeader.AddCell(15, Trl.T("Price"),  ContentAlignment.TopCenter);
			lineHeader.AddCell(15, Trl.T("Reservation date"),  ContentAlignment.TopCenter);
			choiceListParameters.CellLines.Add(lineHeader);

			foreach (DataRow article in articles.Rows)
			{
				ChoiceListLine line = new ChoiceListLine(article, true);
				{
					line.AddCell(20, article["code"].ToString(), ContentAlignment.TopLeft);
					line.AddCell(35, article["description"].ToString(), ContentAlignment.TopLeft);
					line.AddCell(15, article["points_price"].ToString(), ContentAlignment.TopRight);
					line.AddCell(15, Convert.ToDecimal(article["price"]).ToString("N", Trl.LocalFormat), ContentAlignment.TopRight);
					line.AddCell(15, Convert.ToDateTime(article["reservation_date"]).ToString("dd/MM/yy", Trl.LocalFormat), ContentAlignment.TopRight);
				}
				choiceListParameters.CellLines.Add(line);
			}

			DataRow selectedPrize = (DataRow) BL.ChoiceList(choiceListParameters);
			if (selectedPrize == null)
			{
				reservationID = 0;
				dbArticle = null;
				price = default(decimal);
				pointsPrice = 0;
				return false;
			}
			reservationID = Convert.ToInt32(selectedPrize["id"]); 
			dbArticle = BL.SelectArticleByCode(selectedPrize["code"].ToString()); 
			price = Convert.ToDecimal(selectedPrize["price"]); 
			pointsPrice  = Convert.ToInt32(selectedPrize["points_price"]);
			return true;
		}

		private void UpdatePrizeReservations(Transaction transaction)
		{
			if (transaction == null) return;

			// All prizes in the transaction items have a reservation ID
			foreach (TransArticle trArticle in transaction.GetTransactionItems<TransArticle>())
			{
				object oReservationId = trArticle.GetCustomField(PointsManagementPlugin.reservationIDField);
				if (oReservationId != null)
				{
					// The custom field is set from an int in CollectPrizeArticle, so the direct
					// cast relies on it staying an int.
					int reservationID = (int) oReservationId;

					// Save on both central and local database 
					string sql = string.Format("UPDATE point_prize_reservations SET collection_date = {0} WHERE id  = {1} ", SqlHelper.TO_DATE(DateTime.Now, false), reservationID);
					BL.DB.CentralDbExecuteNonQuery(sql);

					BL.DB.ExecuteNonQuery(sql);
					// Send the update on the queue
					BL.MSP.ExecuteSqlStatements(new string[] { sql });
				}
			}

		}

		private void PrintPrizeReservation(DbPointCampaign campaign, DbArticle dbArticle, DbPrice price, int pointsPrice)
		{
			// Without a till there is no template or shop data to print with, so nothing is
			// printed and the reserved-points total below is not updated either.
			if (BL.DB.Till == null)
			{
				return;
			}

			// Prepare the data to be printed
			XmlStringWriter writer = new XmlStringWriter();
			writer.WriteStartElement("points");

			writer.AddShopTillInfo(BL.DB, BL.DB.Till.ID);
			writer.AddOperatorInfo(BL.DB, BL.CurrentOperator == null ? 0 : BL.CurrentOperator.ID, "cashier");

			BL.CurrentTransaction.Customer.SerializeToPrinter(BL, writer);

			writer.WriteStartElement("prize-reservation");

			writer.WriteElement("reservation-date", DateTime.Now.ToString ("d", Trl.LocalFormat));
			writer.WriteElement("reservation-time", DateTime.Now.ToString ("t", Trl.LocalFormat));
			writer.WriteElement("campaign-code", campaign.Code);
			writer.WriteElement("campaign-desc", campaign.Description);

			writer.WriteElement("prize-code", dbArticle.Code);
			writer.WriteElement("prize-desc", dbArticle.Description);
			writer.WriteElement("reserved-points", pointsPrice);
			writer.WriteElement("prize-price", price.Price);
			
			writer.WriteEndElement();
			int pointsReserved = SafeConvert.ToInt32(BL.CurrentTransaction.Customer.Data[pointsReservedPointsCampaignField + campaign.ID]);
			// The reserved points are added to the customer's in-memory reserved total, so a later
			// availability check in the same session sees them; DoSaveOnDb is set to false so this
			// running total is not written back with the customer record.
			BL.CurrentTransaction.Customer.Data[pointsReservedPointsCampaignField + campaign.ID] = pointsReserved + pointsPrice;
			BL.CurrentTransaction.Customer.Data.GetOtherFieldByname(pointsReservedPointsCampaignField + campaign.ID).DoSaveOnDb = false;

			// Creo il doc per la stampa
			this.PM_OnSerializeToPrinterTransItemOutOfElement(writer, BL.CurrentTransaction);
			writer.WriteEndElement(); // close points element

			string s = writer.ToString ();
			Trace.Trc (s);

			string file = BL.DB.GetTemplateByIDOrFile(BL.DB.Till.JobTemplateID, "JobTemplate.xslt");
			// With no job template, the reserved-points total above has already been updated even
			// though nothing is printed.
			if (file.Trim() == "")
			{
				return;
			}

			try
			{
				string strResult = BL.TransformXmlData(s, file);
				BL.PrintBill(strResult);
			}
			catch (Exception ex)
			{
				Trace.LogException(ex);
			}
		}

		public PointPromotionTypes GetPromotionType(DbPromotion promotion)
		{
			return IsPointPromotion(promotion);
		}

		/// <summary>
		/// The single-argument form throws away the out flag from the full overload.
		/// </summary>
		PointPromotionTypes IsPointPromotion(DbPromotion promo)
		{
			bool dummy;
			return IsPointPromotion(promo, out dummy); 
		}

		#endregion
	}

}
