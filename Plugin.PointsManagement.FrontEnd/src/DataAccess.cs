/*
 * Maps point campaign rows and their transaction rows into plain objects for the kiosk front end,
 * and wraps a data access object so that SQL selects return a table or an error message instead of
 * throwing. PointCampaign builds itself from one campaign row and creates one
 * PointCampaignTransaction per transaction row to fill its Transactions list. Both row
 * constructors first assert that the expected columns exist, log when the column count differs,
 * and then read each value through SafeConvert.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using static Plugin.PointsManagement.FrontEnd.PointsManagementPlugin;
using QUAVORIX.Core.Debug;
using QUAVORIX.Utilities;
using QUAVORIX.DbHelper;

namespace Plugin.PointsManagement.FrontEnd
{
	public static class PointsKioskExtensions
	{
		/// <summary>
		/// Only checks that the column is present and returns nothing, so callers use it as a guard
		/// before reading the row.
		/// </summary>
		public static void ColumnExists(this DataRow row, string columnName)
		{
			Trace.Assert(row.Table.Columns.Contains(columnName.ToUpper()), "Missing expected column: " + columnName);
		}
	}

	public class KioskPointsDataAccess : IPointsDataAccess
	{
		private IDataAccess _dataAccess = null;

		public KioskPointsDataAccess(IDataAccess myDataAccess)
		{
			_dataAccess = myDataAccess;
		}

		public bool IsOnline
		{
			get
			{
				// Reports offline when no data access object was given or when its connection is
				// not open.
				return _dataAccess != null && _dataAccess.IsOpenConnection();
			}
		}

		/// <summary>
		/// Returns null both when no data access object is set and when the query throws. Only the
		/// second case sets errorMessage, so a null result with a null message means there was no
		/// data access at all.
		/// </summary>
		public DataTable SelectDataTable(string sql, out string errorMessage)
		{
			errorMessage = null;
			DataTable result = null;

			try
			{
				if (_dataAccess != null)
				{
					result = _dataAccess.SelectDataTable(sql);
				}
			}
			catch (Exception ex)
			{
				errorMessage = ex.Message;
			}

			return result;
		}
	}

	public class PointCampaign
	{
		public int Id;
		public string Code;
		public string Description;
		public string FidelityCardNumber;
		public decimal PointsBalance;

		public DateTime CustomerLastTransactionDate;

		public List<PointCampaignTransaction> Transactions;

		/// <summary>
		/// Chains to the parameterless constructor first so that Transactions exists before
		/// AddRange. A null campaignRow leaves every field at its default and also ignores
		/// transactionsRow.
		/// </summary>
		public PointCampaign(DataRow campaignRow, IEnumerable<DataRow> transactionsRow)
			: this()
		{
			if (campaignRow != null)
			{
				campaignRow.ColumnExists("id");
				campaignRow.ColumnExists("code");
				campaignRow.ColumnExists("description");
				campaignRow.ColumnExists("points_card_num");
				campaignRow.ColumnExists("points_balance");
				campaignRow.ColumnExists("last_transaction_date");

				// Six is the number of columns asserted above. Extra columns only cause a log
				// entry and do not stop the values from being read.
				if (campaignRow.Table.Columns.Count != 6)
				{
					Trace.Log("DataRow format for point campaign has been changed");
				}

				Id = SafeConvert.ToInt32(campaignRow["id"]);
				Code = SafeConvert.ToString(campaignRow["code"]);
				Description = SafeConvert.ToString(campaignRow["description"]);
				FidelityCardNumber = SafeConvert.ToString(campaignRow["points_card_num"]);
				PointsBalance = SafeConvert.ToDecimal(campaignRow["points_balance"], null);
				// DateTime.MinValue is passed as the fallback, so a missing date shows up as that
				// value rather than null.
				CustomerLastTransactionDate = SafeConvert.ToDate(campaignRow["last_transaction_date"], DateTime.MinValue, null);
				if (transactionsRow != null)
				{
					// Adds one transaction per row, in the order the rows are enumerated. A null
					// row inside the sequence yields a transaction with default fields.
					Transactions.AddRange(transactionsRow.Select((DataRow row) =>
					{
						return new PointCampaignTransaction(row);
					}));

				}
			}
		}

		/// <summary>
		/// Passes the wrapper's campaign row and transaction rows through to the row-based
		/// constructor.
		/// </summary>
		public PointCampaign(CampaignAndTransactions campaignAndTransactions)
		: this(campaignAndTransactions.CampaignRow, campaignAndTransactions.transactionRows)
		{

		}

		public PointCampaign()
		{
			Transactions = new List<PointCampaignTransaction>();
		}
	}

	public class PointCampaignTransaction
	{
		public int Id;
		public string ShopCode;
		public string ShopDescription;
		public DateTime TransactionDate;
		public int TransactionNumber;
		public decimal TotalAmount;
		public int PointCampaignId;
		public int CampaignPointsBalance;
		public DateTime PointsExpirationDate;
		public int PointsGained;
		public int PointsSpent;
		public int PointsBalance;
		public bool CompletelyUsed;
		public int PointsUsed;
		public decimal RemainingDiscount;

		public PointCampaignTransaction(DataRow row)
		{
			if (row != null)
			{
				row.ColumnExists("id");
				row.ColumnExists("code");
				row.ColumnExists("description");
				row.ColumnExists("trans_date");
				row.ColumnExists("trans_num");
				row.ColumnExists("total_amount");
				row.ColumnExists("POINT_CAMPAIGN_ID");
				row.ColumnExists("POINTS_BALANCE");
				row.ColumnExists("POINTS_EXPIRATION_DATE");
				row.ColumnExists("POINTS_GAINED");
				row.ColumnExists("POINTS_SPENT");
				row.ColumnExists("COMPLETELY_USED");
				row.ColumnExists("POINTS_USED");
				row.ColumnExists("REMAINING_DISCOUNT");
				row.ColumnExists("trans_points");

				// Fifteen matches the columns asserted above, so an extra column only produces a
				// log entry.
				if (row.Table.Columns.Count != 15)
				{
					Trace.Log("DataRow format for point campaign transaction has been changed");
				}

				Id = SafeConvert.ToInt32(row["id"]);
				ShopCode = SafeConvert.ToString(row["code"]);
				ShopDescription = SafeConvert.ToString(row["description"]);
				TransactionDate = SafeConvert.ToDate(row["trans_date"], DateTime.MinValue, null);
				TransactionNumber = SafeConvert.ToInt32(row["trans_num"]);
				TotalAmount = SafeConvert.ToDecimal(row["total_amount"], null);
				PointCampaignId = SafeConvert.ToInt32(row["point_campaign_id"]);
				// The campaign-wide balance comes from points_balance, while PointsBalance below
				// is read from trans_points.
				CampaignPointsBalance = SafeConvert.ToInt32(row["points_balance"]);
				PointsExpirationDate = SafeConvert.ToDate(row["points_expiration_date"], DateTime.MinValue, null);
				PointsGained = SafeConvert.ToInt32(row["points_gained"]);
				PointsSpent = SafeConvert.ToInt32(row["points_spent"]);
				CompletelyUsed = SafeConvert.ToBoolean(row["completely_used"]);
				PointsUsed = SafeConvert.ToInt32(row["points_used"]);
				RemainingDiscount = SafeConvert.ToDecimal(row["remaining_discount"], null);
				PointsBalance = SafeConvert.ToInt32(row["trans_points"]);
			}
		}

		/// <summary>
		/// Leaves all fields at their defaults for callers that fill them in by hand.
		/// </summary>
		public PointCampaignTransaction()
		{
		}
	}
}
