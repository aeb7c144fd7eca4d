/*
 * Reads a customer's point campaign state and prizes, and answers the getPointCampaigns command.
 * Campaign information is built from the customer's custom fields: remaining discounts keyed by
 * promotion, plus reserved points and point balances keyed by campaign. These are merged into one
 * dictionary by campaign id and joined with the campaign definitions. Prizes come from the central
 * database and are filtered by the points each campaign holds. ProcessGetPointCampaign checks its
 * dates and the connection, then runs one balance query and one transaction query per campaign
 * through an IPointsDataAccess.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data;
using System.Linq;

using QUAVORIX.Core.DataClasses;
using QUAVORIX.DbHelper;
using QUAVORIX.FrontEnd.BusinessLogic;
using QUAVORIX.FrontEnd.BusinessLogic.Plugins;
using QUAVORIX.Translation;

using Plugin.PointsManagement.SharedClasses;

namespace Plugin.PointsManagement.FrontEnd
{
  /// <summary>
  /// External part for implementation the Points campaign support
  /// </summary>
  public partial class PointsManagementPlugin: IPlugin, ILicensedFrontEndPlugin, IDeactivablePlugin
  {
	public delegate int GetPointCampaignEvent(DbCustomer data, int campaignID, ref bool processed, Transaction transaction = null);
	
	public delegate int GetPointSumEvent(DbCustomer data, ref bool processed, Transaction transaction = null);
	
	/// <summary>
	/// Returns an empty list for a null customer. Card balances are selected before the custom
	/// fields are read. The remaining-discount step runs first and creates the dictionary that the
	/// two points steps then fill.
	/// </summary>
	private List<CampaignInformation> CampaignsByCustomer(DbCustomer customer)
	{
		if (customer == null) 
		{
			return new List<CampaignInformation>();
		}
		
		SelectCardBalances(customer.CardNum, null, customer, null);
		
		Dictionary<string, CampaignData> campaignData = ExtractRemainingDiscountFromCustomer(customer, new Dictionary<string, CampaignData>());
		campaignData = ExtractReservedPointsFromCustomer(customer, campaignData);
		campaignData = ExtractPointsBalanceFromCustomer(customer, campaignData);
		
		
		// Campaign ids with no campaign definition are dropped, and a key that is not a number
		// makes int.Parse throw.
		return campaignData
			.Select(CampaignInformationFrom)
			.Where(data => data != null)
			.ToList();
		
	}
	
	private static Dictionary<string, CampaignData> ExtractPointsBalanceFromCustomer(DbCustomer customer, Dictionary<string, CampaignData> campaignsData)
	{
		return customer.OtherFields
			.GetCampaignValueInCustomField<int>(campaignsData, pointsBalanceCampaignField, (d, v) => {d.PointsBalance = v; return d;});
	}
	
	private static Dictionary<string, CampaignData> ExtractReservedPointsFromCustomer(DbCustomer customer, Dictionary<string, CampaignData> campaignsData)
	{
		return customer.OtherFields
			.GetCampaignValueInCustomField<int>(campaignsData, pointsReservedPointsCampaignField, (d, v) => {d.ReservedPoints = v; return d;});
	}
	
	/// <summary>
	/// Custom field suffixes here are promotion ids, which map to a campaign through the
	/// promotion's POINT_CAMPAIGN_ID. Several promotions can therefore feed one campaign, and their
	/// discounts add up: 5.00 and 2.50 from promotions of campaign 7 give 7.50. Unknown promotion
	/// ids are skipped. The points fields overwrite their values, but these accumulate.
	/// </summary>
	private Dictionary<string, CampaignData> ExtractRemainingDiscountFromCustomer(DbCustomer customer, Dictionary<string, CampaignData> campaignsData)
	{
		customer.OtherFields
			.Where(field => field.Name.StartsWith(remainingDiscountPromoIDField, StringComparison.InvariantCultureIgnoreCase))
			.Select(field => new {PromotionId = field.Name.Substring(remainingDiscountPromoIDField.Length), Value = Convert.ToDecimal(field.Value)})
			.ToList()
			.ForEach(data => {
			         	
			         	// SingleOrDefault throws if more than one promotion has the id, and
			         	// int.Parse throws on a non-numeric suffix.
			         	var promotion = BL.PRM.Promotions.SingleOrDefault(p => p.ID == int.Parse(data.PromotionId));
			         	if (promotion == null)
			         	{
			         		return;
			         	}
			         	
			         	var campaignId = Convert.ToString(promotion["POINT_CAMPAIGN_ID"]);
			         	if (!campaignsData.ContainsKey(campaignId))
			         	{
			         		campaignsData.Add(campaignId, new CampaignData{RemainingDiscount = data.Value});
			         		return;
			         	}
			         	
			         	var found = campaignsData[campaignId];
			         	found.RemainingDiscount = found.RemainingDiscount + data.Value;
			         	// Writing the entry back stores the sum whether CampaignData is a class or
			         	// a struct.
			         	campaignsData[campaignId] = found;
			         	
			         });
		return campaignsData;
	}	
	
	private CampaignInformation CampaignInformationFrom(KeyValuePair<string, CampaignData> entry)
	{
		var campaign = GetCampaign(int.Parse(entry.Key));
		if (campaign == null)
		{
			return null;
		}
		
		return new CampaignInformation()
		{
			Id = campaign.ID,
			Description = campaign.Description,
			Points = entry.Value.PointsBalance,
			ReservedPoints = entry.Value.ReservedPoints,
			RemainingDiscount = entry.Value.RemainingDiscount,
			PointAcquisitionFrom = campaign.PointAcquisitionFrom,
			PointAcquisitionTo = campaign.PointAcquisitionTo,
			PointUsageFrom = campaign.PointUsageFrom,
			PointUsageTo = campaign.PointUsageTo,
			PointValidityDays = campaign.PointValidityDays
		};
	}
	
		
	/// <summary>
	/// Keeps a prize only when its campaign's point balance covers its price; reserved points are
	/// not subtracted. With 150 points, prizes costing 100 and 150 stay and a prize costing 200 is
	/// dropped. A campaign listed twice yields its prizes twice.
	/// </summary>
	public List<CampaignPrize> GetAvailablePrizes(IEnumerable<CampaignInformation> validCampaigns)
	{
		var campaignsList = validCampaigns.ToList();
		var prizes = GetAllPrizes(campaignsList.Select(c => c.Id)).ToList();
		
		return campaignsList
			.Join(prizes, c => c.Id, p => p.CampaignId, (info, prize) => new {info, prize})
			.Where(r => r.info.Points >= r.prize.PointsPrice)
			.Select(r => r.prize)
			.ToList();
	}
		
	public IEnumerable<CampaignPrize> GetAllPrizes(IEnumerable<int> campaignIds)
	{
		
		var idList = campaignIds.ToList();
		// An empty id list returns early, because it would otherwise produce an empty IN ()
		// clause.
		if (!idList.Any())
		{
			return Enumerable.Empty<CampaignPrize>();
		}
		
		// The rows are read at once, but their conversion to CampaignPrize waits until the result
		// is enumerated.
		return BL.DB.CentralDbSelectDataTable(GetPrizesQuery(idList)).Rows
			.OfType<DataRow>()
			.Select(CampaignPrize.FromDataRow);
	}

	private static string GetPrizesQuery(IEnumerable<int> campaignIds)
	{
		// Ids 3 and 7 give "... IN (3,7)".
		return "SELECT id, point_campaign_id, article_id, points_price, price FROM point_campaign_prizes WHERE point_campaign_id IN (" + String.Join(",", campaignIds.Select(i => i.ToString())) + ")";
	}
	
	/// <summary>
	/// Pairs one balance row from the campaign query with the transaction rows found for that
	/// campaign. The rows keep the query's newest-first order.
	/// </summary>
	public class CampaignAndTransactions 
	{
		public DataRow CampaignRow;
		public List<DataRow> transactionRows;

		public CampaignAndTransactions(DataRow campaignRow)
		{
			CampaignRow = campaignRow;
			transactionRows = new List<DataRow>();
		} 
	}
	
	public enum GetPointCampaignStatus
	{
		/// <summary>
		/// No error
		/// </summary>
		Ok,
		/// <summary>
		/// Missing expected from/to date fields
		/// </summary>
		ErrorMissingDateField,
		/// <summary>
		/// Error using SQL command to retrieve information
		/// </summary>
		ErrorRetrieveData,
		/// <summary>
		/// Error because POS is offline
		/// </summary>
		ErrorOffline
	}
	
	/// <summary>
	/// A simple mockup of POS data access.
	/// </summary>
	public interface IPointsDataAccess
	{
		/// <summary>
		/// Executes the sql command and returns the result as a data table
		/// </summary>
		/// <param name="sql">SQL command to execute</param>
		/// <param name="errorMessage">error message if any</param>
		/// <returns>data table query result</returns>
		DataTable SelectDataTable(string sql, out string errorMessage);
		
		/// <summary>
		/// Checked before any query runs; when it is false, ProcessGetPointCampaign stops with
		/// ErrorOffline.
		/// </summary>
		bool IsOnline {get;}
	}
	
	public enum PointPromotionTypes
	{
		NoPoints,
		AssignPoints,
		GiveDiscount,
		DeductPoints,
		GiveDiscountFromPoints
	}
	
	/// <summary>
	/// Executes the operations needed by the getPointCampaigns command
	/// </summary>
	/// <param name="customerId">the customer id</param>
	/// <param name="fromDate">Date from which to find points validity</param>
	/// <param name="toDate">Date until which to find points validity</param>
	/// <param name="dbAccess">object for executing sql commands on the main database</param>
	/// <param name="campaignInfos">out parameter containing a list of campaign plus transactions rows</param>
	/// <param name="errParam">error parameter name (date from or to) if any</param>
	/// <returns>GetPointCampaignStatus to determine if any error occured</returns>
	public static GetPointCampaignStatus ProcessGetPointCampaign(int customerId, DateTime fromDate, DateTime toDate, IPointsDataAccess dbAccess, out List<CampaignAndTransactions> campaignInfos, out string errParam)
	{
		// errParam carries a field name for date errors, the command name when offline, and the
		// data access error text when a query fails. campaignInfos is never null, and after a
		// failed transaction query it holds the campaigns read so far.
		errParam = null;
		campaignInfos = new List<CampaignAndTransactions>();
		
		// DateTime.MinValue and DateTime.MaxValue stand for missing dates, so an unset from or to
		// date is reported before the connection is checked.
		if (fromDate <= DateTime.MinValue)
		{
			errParam = "datefrom"; return GetPointCampaignStatus.ErrorMissingDateField;
		}
		if (toDate >= DateTime.MaxValue)
		{
			errParam = "dateto"; return GetPointCampaignStatus.ErrorMissingDateField;
		}
		if (!dbAccess.IsOnline)
		{
			errParam = "getPointCampaigns";
			return GetPointCampaignStatus.ErrorOffline;
		}
		
		// Sums points gained minus points spent per campaign. Only entries that are not completely
		// used, not deleted and not expired as of today count, for customers marked valid or with
		// no validity set.
		var sql =
			string.Format(
				"SELECT pc.id, pc.code, pc.description, tp.points_card_num, " +
				"SUM(tp.points_gained-tp.points_spent) AS points_balance, " +
				"c.last_transaction_date " +
				"FROM trans_point_campaigns tp " +
				"JOIN point_campaigns pc ON (tp.point_campaign_id = pc.id) " +
				"LEFT JOIN customers c ON c.card_num = tp.points_card_num " +
				"WHERE tp.completely_used = 0 " +
				"AND tp.points_expiration_date >= TRUNCDATE(GETDATE()) " +
				"AND tp.trans_deleted IS NULL " +
				"AND (c.is_valid = 1 OR c.is_valid IS NULL) " +
				"AND c.id={0} " +
				"GROUP BY pc.id, pc.code, pc.description, tp.points_card_num, c.last_transaction_date ",
				customerId
			);
			
		var dtPointAcquisition = dbAccess.SelectDataTable(sql, out errParam);
		if (!String.IsNullOrEmpty(errParam))
		{
			return GetPointCampaignStatus.ErrorRetrieveData;
		}
		
		// Iterate over point campaigns
		foreach (DataRow campaignRow in dtPointAcquisition.Rows)
		{ 
			var campaignInfo = new CampaignAndTransactions(campaignRow);
			campaignInfos.Add(campaignInfo);
			
			// Fetches this campaign's transactions booked between the two dates whose points
			// expire on or after the end date, newest first. Unlike the balance query, it includes
			// completely used entries.
			sql =
				string.Format(
					"SELECT t.id, s.code, s.description, t.trans_date, t.trans_num, t.total_amount, " +
					"tp.POINT_CAMPAIGN_ID, tp.POINTS_BALANCE, tp.POINTS_EXPIRATION_DATE, " +
					"tp.POINTS_GAINED, tp.POINTS_SPENT, tp.COMPLETELY_USED, " +
					"tp.POINTS_USED, tp.REMAINING_DISCOUNT, " +
					"tp.points_gained-tp.points_spent AS trans_points " +
					"FROM transactions t " +
					"JOIN trans_point_campaigns tp ON (tp.transaction_id = t.id) " +
					"JOIN point_campaigns pc ON (tp.point_campaign_id = pc.id) " +
					"JOIN shops s ON (s.id = t.shop_id) " +
					"LEFT JOIN customers c ON c.card_num = tp.points_card_num " +
					"WHERE tp.points_expiration_date >= TRUNCDATE({3}) " +
					"AND tp.trans_deleted IS NULL " +
					"AND c.id={0} " +
					"AND pc.id = {1} " +
					"AND t.bookkeeping_date >= {2} " +
					"AND t.bookkeeping_date <= {3} " +
					"ORDER BY trans_date DESC ",
					customerId,
					campaignRow["id"],
					SqlHelper.TO_DATE(fromDate, false),
					SqlHelper.TO_DATE(toDate, false)
				);
				
			// A failure here is reported the same way as for the balance query, with the error
			// message left in errParam.
			var dtPointTransactions = dbAccess.SelectDataTable(sql, out errParam);
			if (!String.IsNullOrEmpty(errParam))
			{
				return GetPointCampaignStatus.ErrorRetrieveData;
			}
			// A null table with no error message adds no transactions, so the campaign keeps an
			// empty list.
			if (dtPointTransactions != null)
			{
				// Iterate over point campaign transactions
				foreach (DataRow transactionRow in dtPointTransactions.Rows)
				{
					campaignInfo.transactionRows.Add(transactionRow);
				}
			}
		}
		
		return GetPointCampaignStatus.Ok;
	}
  } 
}
