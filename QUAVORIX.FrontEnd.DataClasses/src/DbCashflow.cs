/*
 * Maps one row of the cashflows table for a shop and a bookkeeping period, through its DbField
 * attributes, and adds values derived from those fields. The type is kept as an int column and
 * exposed as the CashflowTypes enum. Its one-letter code feeds UniqueId, and UniqueId feeds the
 * string that DbCashflowSignature signs. The VAT lines, extra cashflows and signature are plain
 * fields with no DbField attribute, so other code fills them. TotalVATAmount and the signature
 * data read the VAT lines directly.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using QUAVORIX.Debug;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Translation;
using System.Globalization;

namespace QUAVORIX.FrontEnd.DataClasses
{
	[DbTable("cashflows")]
	public class DbCashflow : LocalDBClassBase
	{

		public const string TblName = "cashflows";

		public const string FldNameId = "id";
		[DbField("id")]
		public int Id;

		public const string FldNameShopId = "shop_id";
		[DbField("shop_id")]
		public int ShopId;

		public const string FldNameCashflowType = "cashflow_type";
		/// <summary>
		/// Holds the raw column value. CashflowType casts any int through unchanged, even one
		/// outside the enum, and CashflowTypeChar then maps such a value to N/A.
		/// </summary>
		[DbField("cashflow_type")]
		private int valueOfCashflowType;
		public CashflowTypes CashflowType
		{
			get { return (CashflowTypes)valueOfCashflowType; }
			set { valueOfCashflowType = (int)value; }
		}

		public const string FldNameCashflowDate = "cashflow_date";
		[DbField("cashflow_date")]
		public DateTime CreationDate;

		public const string FldNameStartBookkeeping = "start_bookkeeping";
		[DbField("start_bookkeeping")]
		public DateTime StartBookkeeping;

		public const string FldNameEndBookkeeping = "end_bookkeeping";
		[DbField("end_bookkeeping")]
		public DateTime EndBookkeeping;

		public const string FldNameCashflowNumber = "cashflow_num";
		[DbField("cashflow_num")]
		public int Num;

		public const string FldNameGrossAmount = "gross_amount";
		[DbField("gross_amount")]
		public decimal GrossAmount;

		public const string FldNameTotalGrossAmount = "total_gross_amount";
		[DbField("total_gross_amount")]
		public decimal TotalGrossAmount;

		public const string FldNameGrossAmountExcludingReversals = "gross_amount_no_revs";
		[DbField("gross_amount_no_revs")]
		public decimal GrossAmountExcludingReversals;

		public const string FldNameTotalGrossAmountExcludingReversals = "total_gross_amount_no_revs";
		[DbField("total_gross_amount_no_revs")]
		public decimal TotalGrossAmountExcludingReversals;

		[DbField("gross_amount_abs")]
		public decimal GrossAmountAbsolute;

		[DbField("total_gross_amount_abs")]
		public decimal TotalGrossAmountAbsolute;

		public const string FldNameExerciseCashflowId = "exercise_cashflow_id";
		[DbField("exercise_cashflow_id", Nullable = true)]
		public int ExerciseCashflowId;

		/// <summary>
		/// Summed again on each read from the VATAmount of every entry in CashFlowVATDetails, e.g.
		/// lines of 2.00 and 0.55 give 2.55. A null list gives 0, and VAT lines held under
		/// ExtraCashflows are not counted.
		/// </summary>
		public decimal TotalVATAmount
		{
			get
			{
				decimal totalVAT = 0;

				if (CashFlowVATDetails != null)
				{
					foreach (var vatdetail in CashFlowVATDetails)
					{
						totalVAT += vatdetail.VATAmount;
					}
				}
				return totalVAT;
			}
		}

		/// <summary>
		/// NotAvailable is the first member and so 0, which means a new object or a zero column
		/// reads as NotAvailable.
		/// </summary>
		public enum CashflowTypes
		{
			[Trl_T("Not available")]
			NotAvailable,
			[Trl_T("Daily")]
			Daily,
			[Trl_T("Weekly")]
			Weekly,
			[Trl_T("Monthly")]
			Monthly,
			[Trl_T("Yearly")]
			Yearly
		}

		public string CashflowTypeChar
		{
			get 
			{
				// The default label shares the NotAvailable case, so any int with no named member
				// also returns N/A, e.g. a stored 3 gives Monthly and "M". This letter is part of
				// UniqueId and therefore of the signed data.
				switch (CashflowType)
				{
					case CashflowTypes.Daily:
						return "J";
					case CashflowTypes.Weekly:
						return "H";
					case CashflowTypes.Monthly:
						return "M";
					case CashflowTypes.Yearly:
						return "A";
					default:
					case CashflowTypes.NotAvailable:
						return "N/A";

				}
			}
		}

		/// <summary>
		/// Set by DbCashflowSignature.Sign, which replaces any earlier value.
		/// </summary>
		public DbCashflowSignature CashFlowSignature;

		public List<DbCashflowExtra> ExtraCashflows;

		/// <summary>
		/// Read by TotalVATAmount and by DbCashflowSignature.GenerateDataToSign; when it is null,
		/// the string handed to the signing delegate is empty.
		/// </summary>
		public List<DbCashflowVAT> CashFlowVATDetails;

		/// <summary>
		/// The invariant "d" format gives month/day/year, and "G" adds the time to it.
		/// </summary>
		public string ToString()
		{
			return "Shop id = " + ShopId +
				" Type: " + CashflowType +
				" Num: " + Num +
				" Start bookkeeping: " + StartBookkeeping.ToString("d",CultureInfo.InvariantCulture) +
				" End bookkeeping: " + EndBookkeeping.ToString("d",CultureInfo.InvariantCulture) +
				" Gross Amount: " + GrossAmount +
				" Total gross Amount: " + TotalGrossAmount +
				" Creation date = " + CreationDate.ToString("G", CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// Example: shop 5, daily closing 12, 1 to 2 Jan 2020 gives
		/// "5_J_12_20200101000000_20200102000000". The dates use the invariant culture's calendar.
		/// This string goes into the signed data, so changing its format changes every signature.
		/// </summary>
		public string UniqueId
		{
			get
			{
				return ShopId + "_" + CashflowTypeChar + "_" + Num
				+ "_" + StartBookkeeping.ToString("yyyyMMddHHmmss", CultureInfo.InvariantCulture)
				+ "_" + EndBookkeeping.ToString("yyyyMMddHHmmss", CultureInfo.InvariantCulture);
			}
		}
	}

}
