/*
 * Loads a loyalty customer's point balances, discount balances and prize reservations from the
 * central database, and then keeps those values current through the transaction lifecycle.
 * SelectCardBalances fills per-campaign custom fields on a DbCustomer; the list-box, printer and
 * database serializers read those fields, together with GetTransactionPoints, to show, print and
 * persist balances. After a transaction closes, is deleted or is modified, UpdateLocalDB applies
 * each point change to the local point_balances table and to the in-memory fields.
 * UpdateBalanceOnLocalDB overwrites those local rows with values already held on a customer.
 * Resuming a transaction re-reads the customer in the background and then refreshes the
 * transaction through a UI action.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.DbHelper;
using System.Data;
using QUAVORIX.FrontEnd.BusinessLogic;
using QUAVORIX.FrontEnd.BusinessLogic.Plugins;
using QUAVORIX.Core.Debug;
using System.Globalization;
using QUAVORIX.Utilities;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.Translation;
using System.Threading.Tasks;

namespace Plugin.PointsManagement.FrontEnd
{
    public partial class PointsManagementPlugin : IPlugin, ILicensedFrontEndPlugin, IDeactivablePlugin
    {
        //****************************************************************************************
        //****************************************************************************************
        //****************************************************************************************

        /// <summary>
        /// Selects the customer and their point and discount balances.
        /// </summary>
        /// <param name="cardNum">The card number of the customer to select.</param>
        /// <param name="wildcard">The wildcard value of the customer to select. The <paramref name="cardNum"/> is tested as well.</param>
        /// <param name="customer">If specified customer the point balance is read back in that customer's object instead of creating a new one. The object state (<see cref="DbState"/>) is preserved.</param>
        /// <param name="suspendedTransaction">Output: The suspended transaction of the customer, or null if none or error.</param>
        /// <param name="suspensionShopID">Output: The shop of the suspended transaction.</param>
        private DbCustomer SelectCardBalances(string cardNum, string wildcard, DbCustomer customer, out byte[] suspendedTransaction, out int suspensionShopID, Transaction transaction = null)
        {
            // Both outputs are set before any early return, so an offline or failed call still
            // yields a null transaction and the local shop ID.
            suspendedTransaction = null;
            suspensionShopID = BL.DB.Shop.ID;

            DataTable dtCustomer, dtPointBalances, dtPointPrizeReservations;
            DbCustomer ret;

            // The customer SELECT template is built once and cached in selectCustomerSQL, and this
            // happens even when offline. Its {0} and {1} placeholders are filled at each call with
            // the quoted wildcard and card number, and the visibility filter read here is not
            // re-read on later calls.
            if (this.selectCustomerSQL == null)
            {
                // An empty or null filter adds no visibility clause, so every customer row
                // matching either card number is returned.
                string strVisChksQry = Convert.ToString(BL.DB.ExecuteScalar("SELECT filter FROM ad_visibility_filter"));
                if (!string.IsNullOrEmpty(strVisChksQry))
                    strVisChksQry = "AND visibility_criteria_id IN (" + strVisChksQry + ") ";

                selectCustomerSQL =
                    "SELECT * FROM customers WHERE " +
                    "(card_num={0} OR card_num={1})" + strVisChksQry;
            }

            // When the central database is offline, no balances are available and the method
            // returns null. Callers such as GetPointBalanceForStornoTransaction then fall back to
            // local data.
            if (!BL.DBM.Online)
                return null;

            try
            {
                // Only unexpired and undeleted rows count. Because rows are grouped by campaign
                // and by discount promotion, one campaign can yield several rows, one per
                // remaining_discount_promo_id.
                string pointsQuery =
                    "SELECT " +
                        "point_campaign_id," +
                        "remaining_discount_promo_id," +
                        "SUM(points_gained-points_spent) AS points_balance, " +
                        "SUM(remaining_discount) AS remaining_discount " +
                    "FROM trans_point_campaigns WHERE " +
                    "points_card_num=" + SqlHelper.Quote(cardNum) + "AND points_expiration_date >= TRUNCDATE(GETDATE()) AND trans_deleted IS NULL " +
                    "GROUP BY point_campaign_id, remaining_discount_promo_id";

                // A null wildcard is quoted as an empty string, so the first OR branch then
                // matches only a card_num equal to that quoted empty value.
                string customerQuery = string.Format(selectCustomerSQL, SqlHelper.Quote(wildcard ?? ""), SqlHelper.Quote(cardNum));

                // Only reservations not yet collected are summed, which gives at most one row per
                // campaign.
                string pointsReservedQuery = $"SELECT point_campaign_id, SUM(p.points_price) reserved_points " +
                                             $"FROM point_prize_reservations INNER JOIN point_campaign_prizes p ON p.id = point_prize_reservations.point_campaign_prize_id " +
                                             $"WHERE card_num = {SqlHelper.Quote(cardNum)} AND collection_date IS NULL GROUP BY point_campaign_id ";

                // The three queries are sent in one call, and each result table is looked up by
                // the key it was paired with.
                DataSet ds = BL.DB.CentralDbSelectDataSet(new List<KeyValuePair<string, string>> { new KeyValuePair<string, string>("trans_point_campaigns", pointsQuery), new KeyValuePair<string, string>("customers", customerQuery), new KeyValuePair<string, string>("point_prize_reservations", pointsReservedQuery) });
                dtPointBalances = ds.Tables["trans_point_campaigns"];
                dtCustomer = ds.Tables["customers"];
                dtPointPrizeReservations = ds.Tables["point_prize_reservations"];
            }
            catch
            {
                // Any exception, not only a connection error, ends here with null, and the outputs
                // keep the values set at the top.
                return null; //(some kind of connection error in the above DB query)
            }

            ret = null;
            // A passed-in customer object is reused as it stands, even if the customer query
            // returned no rows.
            if (customer != null)
                ret = customer;
            else
                foreach (DataRow dr in dtCustomer.Rows)
                {
                    // select only the wildardized version iff it exists
                    if (ret == null || !dr["card_num"].ToString().Contains("?"))
                        ret = LocalDBClassBase.ConvertDataRow<DbCustomer>(dr);
                }

            // clear all point fields
            if (ret != null)
            {
                // Every existing balance, discount and reservation field is reset, so campaigns
                // missing from the new result do not keep stale values. The match is
                // case-sensitive against the upper-cased prefix, so only names that contain it in
                // upper case are cleared.
                foreach (NonStandardField nsf in ret.OtherFields)
                {
                    if (nsf.Name.IndexOf(pointsBalanceCampaignField.ToUpper()) >= 0)
                        nsf.Value = null;
                    if (nsf.Name.IndexOf(remainingDiscountPromoIDField.ToUpper()) >= 0)
                        nsf.Value = null;
                    if (nsf.Name.IndexOf(pointsReservedPointsCampaignField.ToUpper()) >= 0)
                        nsf.Value = null;
                }
            }

            if (ret == null)
                return null;

            // Each balance row adds to the customer's fields. A campaign spread over several
            // promotion rows is therefore accumulated rather than overwritten, for example 30
            // points from one row and 20 from another.
            foreach (DataRow dr in dtPointBalances.Rows)
            {
                // A row whose campaign is not returned by GetCampaign is skipped for points, but
                // its remaining discount is still added below.
                DbPointCampaign campaign = GetCampaign(SafeConvert.ToInt32(dr[CampaignIDField]));
                int pointsBalance = SafeConvert.ToInt32(dr["points_balance"]);
                decimal remainingDiscount = SafeConvert.ToDecimal(dr["remaining_discount"], null);
                int remainingDiscountPromoID = SafeConvert.ToInt32(dr["remaining_discount_promo_id"]);

                if (campaign != null)
                {
                    // The new value is the balance GetPointCampaign reports plus this row's sum.
                    // The fields were cleared above, so the total is built only from the rows of
                    // this query.
                    int oldPointsBalance = GetPointCampaign(ret, campaign.ID, transaction);
                    ret[pointsBalanceCampaignField + campaign.ID.ToString()] = oldPointsBalance + pointsBalance;
                    ret.GetOtherFieldByname(pointsBalanceCampaignField + campaign.ID.ToString()).DoSaveOnDb = false; // prevent overwriting on local DB, since we set it manually below

                    // The reserved total is set from the campaign's reservation row, so several
                    // balance rows of one campaign do not add it again.
                    var campaignReservations = dtPointPrizeReservations.Select($"point_campaign_id={campaign.ID}");
                    if (campaignReservations.Length > 0)
                    {
                        // Only the first match is read, because the reservation query groups by
                        // campaign.
                        var reservedPoints = SafeConvert.ToInt32(campaignReservations[0]["reserved_points"]);
                        ret[pointsReservedPointsCampaignField + campaign.ID.ToString()] = reservedPoints;
                        ret.GetOtherFieldByname(pointsReservedPointsCampaignField + campaign.ID.ToString()).DoSaveOnDb = false; // prevent overwriting on local DB, since we set it manually below
                    }
                }

                // A discount is kept only when it belongs to a promotion and is positive.
                // Discounts of one promotion across several campaigns are summed into one field
                // per promotion ID.
                if (remainingDiscountPromoID != 0 && remainingDiscount > 0)
                {
                    decimal oldDiscountBalance = SafeConvert.ToDecimal(ret[remainingDiscountPromoIDField + remainingDiscountPromoID.ToString()], null);
                    ret[remainingDiscountPromoIDField + remainingDiscountPromoID.ToString()] = oldDiscountBalance + remainingDiscount;
                    ret.GetOtherFieldByname(remainingDiscountPromoIDField + remainingDiscountPromoID.ToString()).DoSaveOnDb = false; // prevent overwriting on local DB, since we set it manually below
                }
            }

            if (wildcard != null)
            {
                // Wildcard is set before CardNum; the existing comment gives the reason. This
                // happens only when the caller supplied a wildcard.
                ret.Wildcard = wildcard; // it's done in two lines so that the DbObjectState is preserved, so we don't need to update the local database
                ret.CardNum = cardNum;
            }

            // suspensionShopID enters by ref holding the local shop ID, so it stays at that value
            // unless the call changes it.
            suspendedTransaction = BL.DB.GetCustomerSuspendedTransaction(ret.CardNum, ref suspensionShopID);
            return ret;
        }

        //****************************************************************************************
        //****************************************************************************************
        //****************************************************************************************


        private void PM_OnAfterRetrieveTable(ref Transaction transaction)
        {
            // Marking the customer as coming from a suspension and replaying the customer-added
            // handler reapplies the points logic to the restored customer. The ref flag it returns
            // is discarded.
            TransCustomer customer = transaction.Customer;
            if (customer != null)
            {
                customer.SetCustomField("from_suspension", true);
                bool dummy = false;
                PM_OnAfterCustomerAdded(customer, ref dummy);
            }
        }

        private void PM_OnOverrideListBoxItem(List<PosListBoxItem> listBox, TransItem transItem, PosListBoxItem listItem, ref bool drawItem)
        {
            // Each kind of item is annotated differently: customer lines get balances, promotion
            // lines get gained or used points, and article lines get used points.
            switch (transItem.ItemType)
            {
                case TransItem.ItemTypes.TransCustomer: //Welcome message
                    // With no usable campaign, nothing is added to the welcome line.
                    if (validUseCampaigns.Length == 0)
                        break;
                    TransCustomer transCustomer = (TransCustomer)transItem;
                    string text = "";
                    // With a single campaign, the balance is shown even when it is zero. With
                    // several campaigns, only the non-zero ones are listed, one per line with the
                    // campaign description.
                    if (validUseCampaigns.Length == 1)
                    {
                        int points = GetPointCampaign(transCustomer.Data, validUseCampaigns[0].ID, transCustomer.OwnerTransaction);
                        text = QUAVORIX.Translation.Trl.T("Points: {0}", points);
                        // A reservation suffix appears only when the reserved-points field holds a
                        // value. For example, 120 points with 30 reserved reads "Points: 120
                        // (reserved 30)".
                        int? reservedPoints = SafeConvert.ToNullableInt32(transCustomer.Data[pointsReservedPointsCampaignField + validUseCampaigns[0].ID.ToString()]);
                        if (reservedPoints.HasValue)
                        {
                            text += QUAVORIX.Translation.Trl.T(" (reserved {0})", reservedPoints);
                        }
                    }
                    else
                        foreach (DbPointCampaign campaign in validUseCampaigns)
                        {
                            int points = GetPointCampaign(transCustomer.Data, campaign.ID, transCustomer.OwnerTransaction);
                            if (points != 0)
                            {
                                if (text != "")
                                    text += "\n";
                                text += QUAVORIX.Translation.Trl.T("{0} points: {1}", campaign.Description, points);
                                int? reservedPoints = SafeConvert.ToNullableInt32(transCustomer.Data[pointsReservedPointsCampaignField + campaign.ID.ToString()]);
                                if (reservedPoints.HasValue)
                                {
                                    text += QUAVORIX.Translation.Trl.T(" (reserved {0})", reservedPoints);
                                }
                            }
                        }
                    // The total remaining discount joins the points text with ", " when there is
                    // one campaign, or on a new line when there are several. For example, it
                    // becomes "Points: 120, Discount: 5.00", with the number formatted for the
                    // current culture.
                    decimal discountSum = GetDiscountSum(transCustomer.Data);
                    if (discountSum != 0)
                    {
                        if (text != "")
                            text += validUseCampaigns.Length == 1 ? ", " : "\n";
                        text += QUAVORIX.Translation.Trl.T("Discount: {0:N}", discountSum);
                    }
                    if (text != "")
                        listItem.Description = listItem.Description + "\n" + text;
                    break;
                case TransItem.ItemTypes.TransPromotion: //Promotion list item
                    TransPromotion transPromotion = (TransPromotion)transItem;
                    int amountPoints = SafeConvert.ToInt32(transPromotion.GetCustomField(amountPointsGainedField));
                    int articlePoints = SafeConvert.ToInt32(transPromotion.GetCustomField(articlePointsGainedField));
                    // Convert.ToInt32 turns a missing (null) field into 0, so promotions without
                    // used points skip the block below.
                    int usedPoints = Convert.ToInt32(transPromotion.GetCustomField(UsedPointsField));

                    // Gained points take precedence. A promotion that gives points shows their
                    // total as its amount in the gain colour and font, and the used-points
                    // annotation is skipped.
                    if (amountPoints + articlePoints != 0)
                    {
                        listItem.Amount = (amountPoints + articlePoints).ToString(CultureInfo.InvariantCulture);
                        listItem.ForeColor = this.givePointsPromotionColor;
                        listItem.Font = this.givePointsPromotionFont;
                        break;
                    }

                    if (usedPoints != 0)
                    {
                        decimal unusedDiscount = SafeConvert.ToDecimal(transPromotion.GetCustomField(unusedPointDiscountField), null);
                        decimal remainingDiscountUsed = SafeConvert.ToDecimal(transPromotion.GetCustomField(remainingDiscountAmount), null);
                        // The four combinations of unused point discount and remaining discount
                        // used each choose their own description text. Zero amounts are left out
                        // of the text.
                        if (remainingDiscountUsed == 0)
                        {
                            if (unusedDiscount == 0)
                                listItem.Description += QUAVORIX.Translation.Trl.T("\nUsed points: {0}", usedPoints);
                            else
                                listItem.Description += QUAVORIX.Translation.Trl.T("\nUsed points: {0}\nUnused discount: {1:N}", usedPoints, unusedDiscount);
                        }
                        else if (unusedDiscount == 0)
                        {
                            listItem.Description += QUAVORIX.Translation.Trl.T("\nUsed points: {0}\nUsing remaining discount: {1:N}", usedPoints, remainingDiscountUsed);
                        }
                        else
                        {
                            listItem.Description += QUAVORIX.Translation.Trl.T("\nUsed points: {0}\nUnused discount: {1:N}\nUsing remaining discount: {2:N}", usedPoints, unusedDiscount, remainingDiscountUsed);
                        }
                        listItem.ForeColor = this.usePointsPromotionColor;
                        listItem.Font = this.usePointsPromotionFont;
                    }
                    break;
                case TransItem.ItemTypes.TransArticle:
                    // Any article carrying the used-points field is annotated, including one whose
                    // value is 0.
                    object pointsUsedObj = transItem.GetCustomField(UsedPointsField);
                    if (pointsUsedObj != null)
                    {
                        listItem.Description += QUAVORIX.Translation.Trl.T("\nUsed points: {0}", pointsUsedObj);
                    }
                    break;
                default:
                    break;
            }
        }

        private void PM_OnSerializeToDbTransItemOutOfElement(XmlStringWriter writer, TransItem item)
        {
            // Only the transaction element gets the extra rows, and only when a customer is
            // attached: one trans_point_campaigns row for each campaign that GetTransactionPoints
            // returns.
            if (item.ItemType == TransItem.ItemTypes.Transaction)
            {
                Transaction transaction = (Transaction)item;
                TransCustomer customer = transaction.Customer;
                // An operator ID of 0 means no operator, and null is written as the operator code.
                string operatorCode = transaction.OperatorID == 0 ? null : BL.DB.GetOperatorByID(transaction.OperatorID).Code;
                if (customer != null)
                {
                    var pointsArray = this.GetTransactionPoints(transaction);
                    foreach (PointData pointData in pointsArray)
                    {
                        writer.WriteStartElement("trans_point_campaigns");
                        writer.WriteField(CampaignIDField, pointData.Campaign.ID);
                        writer.WriteField("points_card_num", customer.Data.CardNum, (int?)null);
                        writer.WriteField("shop_code", BL.DB.Shop.Code, (int?)null);
                        writer.WriteField("till_code", BL.DB.Till.Code, (int?)null);
                        writer.WriteField("operator_code", operatorCode, (int?)null);
                        writer.WriteField("trans_date", transaction.GetTransDate(BL));


                        writer.WriteField("points_expiration_date", pointData.Campaign.PointsExpirationDate(BL.BookkeepingDate));
                        // Gained points combine article and amount points. points_spent is always
                        // written as 0, and the used points go into their own column.
                        writer.WriteField("points_gained", pointData.ArticlePoints + pointData.AmountPoints);
                        writer.WriteField("points_spent", 0);
                        writer.WriteField("points_used", pointData.UsedPoints, 0);

                        int balance;
                        // A storno transaction re-reads the current balance from the database
                        // instead of trusting the balance held on the customer.
                        if (transaction.IsStornoTransaction)
                        {
                            balance = GetPointBalanceForStornoTransaction(transaction, customer, pointData);
                        }
                        else
                        {
                            balance = GetPointCampaign(customer.Data, pointData.Campaign.ID, transaction);
                        }
                        // The stored balance is the balance after this transaction. For example, a
                        // balance of 100 with 15 points gained and 40 used is written as 75.
                        balance += pointData.ArticlePoints + pointData.AmountPoints - pointData.UsedPoints;
                        writer.WriteField("points_balance", balance);
                        // Remaining discount columns are written only when there is both an unused
                        // amount and a promotion it belongs to, matching the rows that
                        // SelectCardBalances later sums.
                        if (pointData.UnusedDiscount != 0 && pointData.UnusedDiscountPromoID != 0)
                        {
                            writer.WriteField("remaining_discount", pointData.UnusedDiscount);
                            writer.WriteField("remaining_discount_promo_id", pointData.UnusedDiscountPromoID);
                        }

                        writer.WriteEndElement();

                        // Used points are deducted by a database procedure, with one execute
                        // element per server dialect. :TransactionID and :DeleteFlag are left as
                        // named parameters, and the campaign, quoted card number and points are
                        // embedded in the text.
                        if (pointData.UsedPoints != 0)
                        {
                            writer.WriteStartElement("execute");
                            writer.WriteAttribute("server", "oracle");
                            writer.WriteString($"BEGIN deduct_used_points(:TransactionID, :DeleteFlag, {pointData.Campaign.ID}, {SqlHelper.Quote(customer.Data.CardNum)}, {pointData.UsedPoints}); END;");
                            writer.WriteEndElement();

                            writer.WriteStartElement("execute");
                            writer.WriteAttribute("server", "postgres");
                            writer.WriteString($"SELECT deduct_used_points(:TransactionID, :DeleteFlag, {pointData.Campaign.ID}, {SqlHelper.Quote(customer.Data.CardNum)}, {pointData.UsedPoints});");
                            writer.WriteEndElement();

                            writer.WriteStartElement("execute");
                            writer.WriteAttribute("server", "sqlserver");
                            writer.WriteString($"EXEC deduct_used_points :TransactionID, :DeleteFlag, {pointData.Campaign.ID}, {SqlHelper.Quote(customer.Data.CardNum)}, {pointData.UsedPoints}");
                            writer.WriteEndElement();
                        }
                    }
                }
            }
        }

        private int GetPointBalanceForStornoTransaction(Transaction transaction, TransCustomer customer, PointData points)
        {
            // A fresh central lookup is tried with no wildcard and no customer object, and both
            // outputs are discarded.
            DbCustomer dbCustomer = SelectCardBalances(customer.Data.CardNum, null, null, out _, out _);
            // If the central lookup fails, SelectLocalPoints is run on the transaction's own
            // customer data, and that object is then used for the balance.
            if (dbCustomer == null)
                SelectLocalPoints(customer.Data);
            if (dbCustomer == null)
                dbCustomer = customer.Data;

            return GetPointCampaign(dbCustomer, points.Campaign.ID, transaction);
        }

        private void PM_OnSerializeToPrinterTransItemOutOfElement(XmlStringWriter writer, TransItem item)
        {
            if (item.ItemType == TransItem.ItemTypes.Transaction)
            {
                Transaction transaction = (Transaction)item;
                TransCustomer customer = transaction.Customer;

                // Printouts get no point-campaign block without a customer.
                if (customer == null)
                    return;

                List<PointData> pointsList = GetTransactionPoints(transaction);

                // When fewer campaigns were touched than there are acquisition campaigns, each
                // usable campaign not already listed and with a positive balance is added as an
                // empty PointData. Its current balance is then still printed, with zero changes.
                if (validAcquisitionCampaigns != null && pointsList.Count < validAcquisitionCampaigns.Length)
                {
                    foreach (DbPointCampaign campaign in validUseCampaigns) {
                        if (pointsList.Exists(pointData => { return pointData.Campaign.ID == campaign.ID; }))
                        {
                            continue;
                        }

                        var dbPointCampaignPoints = GetPointCampaign(customer.Data, campaign.ID, transaction);
                        if (dbPointCampaignPoints <= 0)
                        {
                            continue; // no point for the client
                        }

                        PointData pointData = new PointData();
                        pointData.Campaign = campaign;
                        pointsList.Add(pointData);
                    }
                }

                foreach (PointData points in pointsList)
                {
                    int oldBalance = GetPointCampaign(customer.Data, points.Campaign.ID, transaction);
                    // Reserved points printed are the stored reservation total minus the points
                    // used by articles in this transaction that claim a reservation. The cast
                    // requires such articles to hold a boxed int in the used-points field.
                    int pointsReserved = SafeConvert.ToInt32(customer.Data[pointsReservedPointsCampaignField + points.Campaign.ID.ToString()]);
                    foreach (TransArticle article in transaction.GetTransactionItems<TransArticle>(true, null))
                    {
                        object reservationClaim = article.GetCustomField(reservationIDField);
                        if (reservationClaim != null)
                        {
                            int reservationUsedPoints = (int)article.GetCustomField(UsedPointsField);
                            pointsReserved -= reservationUsedPoints;
                        }
                    }

                    writer.WriteStartElement("point-campaign");
                    writer.WriteElement("code", points.Campaign.Code);
                    writer.WriteElement("description", points.Campaign.Description);
                    writer.WriteElement("points-acquisition-from", points.Campaign.PointAcquisitionFrom.ToString("d", Trl.LocalFormat));
                    writer.WriteElement("points-acquisition-to", points.Campaign.PointAcquisitionTo.ToString("d", Trl.LocalFormat));
                    writer.WriteElement("points-usage-from", points.Campaign.PointUsageFrom.ToString("d", Trl.LocalFormat));
                    writer.WriteElement("points-usage-to", points.Campaign.PointUsageTo.ToString("d", Trl.LocalFormat));
                    writer.WriteElement("points-expiration", points.Campaign.PointsExpirationDate(BL.BookkeepingDate).ToString("d", Trl.LocalFormat));

                    if (!string.IsNullOrEmpty(points.Campaign.PrintoutNotes))
                    {
                        writer.WriteStartElement("notes");
                        // Notes are printed one element per line after removing carriage returns.
                        // An empty line is written as a single space, so that each note line still
                        // yields a non-empty element.
                        foreach (string note in points.Campaign.PrintoutNotes.Replace("\r", "").Split('\n'))
                            if (note == "")
                                writer.WriteElement("line", " ");
                            else
                                writer.WriteElement("line", note);
                        writer.WriteEndElement();
                    }
                    // A deleted transaction (DeleteCashierID not zero) negates the gained and used
                    // points. For example, an old balance of 100 with 10 gained and 30 used prints
                    // a new balance of 100 - (10 - 30) = 120. The current balance and the
                    // discounts are not negated.
                    int sign = (transaction.DeleteCashierID != 0 ? -1 : 1);
                    writer.WriteElement("current-point-balance", oldBalance);
                    writer.WriteElement("amount-points-gained", sign * points.AmountPoints);
                    writer.WriteElement("article-points-gained", sign * points.ArticlePoints);
                    writer.WriteElement("points-used", sign * points.UsedPoints);
                    writer.WriteElement("discount-applied", points.DiscountApplied);
                    writer.WriteElement("unused-discount", points.UnusedDiscount);
                    // The total remaining discount comes from the customer's promotion fields, as
                    // loaded by SelectCardBalances, not from this transaction.
                    writer.WriteElement("total-remaning-discount", GetDiscountSum(customer.Data));
                    writer.WriteElement("new-point-balance", oldBalance + sign * (points.ArticlePoints + points.AmountPoints - points.UsedPoints));
                    writer.WriteElement("reserved-points", pointsReserved);
                    writer.WriteEndElement();
                }
            }
        }

        private void PM_OnSerializeToDbTransItemInElement(XmlStringWriter writer, TransItem item)
        {
            // Per-item point values go into the item's own database element: used points for
            // articles, and gained and used points for promotions. Both also get the campaign ID.
            switch (item.ItemType)
            {
                case TransItem.ItemTypes.TransArticle: // Points for articles
                    writer.WriteField(CampaignIDField, SafeConvert.ToInt32(item.GetCustomField(CampaignIDField)), 0);
                    writer.WriteField("used_points", SafeConvert.ToInt32(item.GetCustomField(UsedPointsField)), 0);
                    break;
                case TransItem.ItemTypes.TransPromotion: // Points for promotions
                    writer.WriteField(CampaignIDField, SafeConvert.ToInt32(item.GetCustomField(CampaignIDField)), 0);
                    writer.WriteField("amount_points", SafeConvert.ToInt32(item.GetCustomField(amountPointsGainedField)), 0);
                    writer.WriteField("article_points", SafeConvert.ToInt32(item.GetCustomField(articlePointsGainedField)), 0);
                    writer.WriteField("used_points", SafeConvert.ToInt32(item.GetCustomField(UsedPointsField)), 0);
                    break;
                default:
                    break; // Do nothing
            }
        }

        private void PM_OnSerializeToPrinterTransItemInElement(XmlStringWriter writer, TransItem item)
        {
            // The printer element mirrors the database fields under hyphenated names, without the
            // campaign ID.
            switch (item.ItemType)
            {
                case TransItem.ItemTypes.TransArticle: // Points for articles
                    writer.WriteElement("used-points", SafeConvert.ToInt32(item.GetCustomField(UsedPointsField)), 0);
                    break;
                case TransItem.ItemTypes.TransPromotion: // Points for promotions
                    writer.WriteElement("amount-points", SafeConvert.ToInt32(item.GetCustomField(amountPointsGainedField)), 0);
                    writer.WriteElement("article-points", SafeConvert.ToInt32(item.GetCustomField(articlePointsGainedField)), 0);
                    writer.WriteElement("used-points", SafeConvert.ToInt32(item.GetCustomField(UsedPointsField)), 0);
                    break;
                default:
                    break; // Do nothing
            }
        }

        private void PM_OnAfterCloseTransaction(Transaction transaction)
        {
            // The local balances are updated first and the prize reservations afterwards, both
            // after the transaction has closed.
            UpdateLocalDB(transaction);
            UpdatePrizeReservations(transaction);
        }

        /// <summary>
        /// After a deletion or modification of a transaction, updates the point balances on the local database.
        /// </summary>
        private void PM_OnAfterDeleteModifyTransaction(Transaction transaction, TransactionResumeData.DeleteTypes deleteType, bool interactive)
        {
            // Deletions of the Closed type do not touch the local balances here.
            if (deleteType != TransactionResumeData.DeleteTypes.Closed)
                UpdateLocalDB(transaction);
        }

        private void PM_OnAfterResumeTransaction(Transaction transaction)
        {
            TransCustomer customer;
            try
            {
                customer = transaction.Customer;
                // The refresh runs only when online and only for a transaction with a customer;
                // any exception is logged and the resume itself carries on.
                if (BL.DBM.Online && customer != null)
                {
                    // The flag and start time mark a background customer query as running.
                    this.backgroundCustomerQueryActive = true;
                    this.backgroundCustomerQueryActiveStartTimestamp = DateTime.Now;
                    TransCustomer returnedCustomer = null;
                    // The customer's card number, wildcard, data object and transaction are passed
                    // as one object array.
                    Task task = Task.Factory.StartNew(() => { returnedCustomer = this.SelectCustomerAsync(new object[] { customer.Data.CardNum, customer.Data.Wildcard, customer.Data, transaction }); });
                    int timeout = 20000;
                    // The wait blocks this thread for at most 20 seconds. On timeout,
                    // returnedCustomer is still null when the refresh is dispatched, and the task
                    // keeps running in the background.
                    if (!task.Wait(timeout))
                    {
                        Trace.Trc($"PointsManagement SelectCustomerAsync timeout of {timeout} elapsed");
                    }
                    // The refresh goes through the UI action event, so RefreshTransaction receives
                    // the returned customer (possibly null) and the transaction.
                    BL.CoordinEvent(BLogic.BLogicEvents.OnExecuteUIAction, new Action<TransCustomer, Transaction>(this.RefreshTransaction), new object[] { returnedCustomer, transaction });
                }
            }
            catch (Exception ex)
            {
                Trace.LogException(ex);
            }
        }

        void UpdateLocalDB(Transaction transaction)
        {
            // Without the local point_balances table, nothing is recorded.
            if (!pointBalancesTablePresent)
                return;

            TransCustomer tc = transaction.Customer;
            if (tc == null)
                return; // no customer data

            // Every statement run locally is also collected and passed to
            // BL.MSP.ExecuteSqlStatements at the end, so the same changes are replayed there.
            List<string> updateStatements = new List<string>();

            List<PointData> pointDataList = GetTransactionPoints(transaction);
            foreach (PointData i in pointDataList)
            {
                // The change is gained minus used points. For example, 10 gained and 25 used gives
                // -15; if the transaction was deleted, the sign flips to +15. The unused discount
                // on the PointData object is negated as well.
                int balanceChange = i.ArticlePoints + i.AmountPoints - i.UsedPoints;
                if (transaction.DeleteCashierID != 0) // means it was deleted
                {
                    balanceChange *= -1;
                    i.UnusedDiscount *= -1;
                }
                string cardNumQuote = SqlHelper.Quote(tc.Data.CardNum);

                try
                {
                    string updateSql;
                    // The SQLite-style INSERT OR IGNORE makes sure a zero row exists for this card
                    // and campaign, so that the relative UPDATE that follows has a row to change.
                    updateSql = $"INSERT OR IGNORE INTO point_balances(points_card_num, point_campaign_id, i_points_balance) VALUES ({cardNumQuote},{i.Campaign.ID},0)";
                    BL.DB.ExecuteNonQuery(updateSql);
                    updateStatements.Add(updateSql);

                    updateSql = $"UPDATE point_balances SET i_points_balance=i_points_balance+{balanceChange} WHERE points_card_num={cardNumQuote} AND point_campaign_id={i.Campaign.ID}";
                    BL.DB.ExecuteNonQuery(updateSql);
                    updateStatements.Add(updateSql);

                    // The in-memory balance moves by the same amount as the local row, so later
                    // displays and printouts match without reloading.
                    tc.Data[pointsBalanceCampaignField + i.Campaign.ID.ToString()] = GetPointCampaign(tc.Data, i.Campaign.ID, transaction) + balanceChange;
                    tc.Data.GetOtherFieldByname(pointsBalanceCampaignField + i.Campaign.ID.ToString()).DoSaveOnDb = false; // prevent overwriting on local DB, since we set it manually above
                }
                catch (Exception ex)
                {
                    // A failure is logged and the remaining campaigns are still processed.
                    // Statements already collected for this campaign are still sent at the end.
                    Trace.LogException(ex);
                }
            }

            BL.MSP.ExecuteSqlStatements(updateStatements.ToArray());
        }

        /// <summary>
        /// Update the balance on local database. The row SHOULD already exists (it will be created after each succesfull transaction)
        /// </summary>
        void UpdateBalanceOnLocalDB(DbCustomer customer)
        {
            List<string> updateStatements = new List<string>();

            // A customer with no balance fields has every local balance row for the card set to 0.
            if (!customer.OtherFields.Any(i => i.Name.StartsWith(pointsBalanceCampaignField, StringComparison.OrdinalIgnoreCase)))
            {
                string strUpdQry = "UPDATE point_balances SET i_points_balance = 0 WHERE points_card_num = " + SqlHelper.Quote(customer.CardNum); // fix for client with no campaigns. Reset their amount
                BL.DB.ExecuteNonQuery(strUpdQry);
                updateStatements.Add(strUpdQry);
            }

            foreach (NonStandardField nsf in customer.OtherFields)
            {
                if (nsf.Name.StartsWith(pointsBalanceCampaignField, StringComparison.OrdinalIgnoreCase))
                {
                    // The campaign ID is what remains of the field name after removing the prefix,
                    // compared in lower case. For example, the prefix followed by "12" gives
                    // campaign 12.
                    int pointCampaignID = SafeConvert.ToInt32(nsf.Name.ToLower().Replace(pointsBalanceCampaignField.ToLower(), string.Empty));
                    string strInsQry = $"INSERT OR IGNORE INTO point_balances(points_card_num, point_campaign_id, i_points_balance) VALUES ({SqlHelper.Quote(customer.CardNum)}, {pointCampaignID}, 0)";
                    BL.DB.ExecuteNonQuery(strInsQry);
                    updateStatements.Add(strInsQry);

                    // Unlike UpdateLocalDB, this sets the balance to the field's value rather than
                    // adding to it. The value is written into the SQL as its text.
                    string strUpdQry = $"UPDATE point_balances SET i_points_balance = {nsf.Value} WHERE points_card_num = {SqlHelper.Quote(customer.CardNum)} AND point_campaign_id = {pointCampaignID}";
                    BL.DB.ExecuteNonQuery(strUpdQry);
                    updateStatements.Add(strUpdQry);
                }
            }

            // The collected statements are passed to BL.MSP.ExecuteSqlStatements in the same order
            // they were run locally.
            BL.MSP.ExecuteSqlStatements(updateStatements.ToArray());
        }
    }
}
