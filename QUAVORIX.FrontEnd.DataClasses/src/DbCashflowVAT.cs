/*
 * Maps one VAT line of the cashflow_vats table: a rate, a tax mode kept as an int, and net, VAT
 * and gross amounts. Lines can be added together with Cumulate or duplicated with the copy
 * constructor.
 */
using System;
using QUAVORIX.Debug;
using QUAVORIX.Core.DataClasses;
using System.Data.SqlClient;

namespace QUAVORIX.FrontEnd.DataClasses
{
	[DbTable("cashflow_vats")]
	public class DbCashflowVAT : LocalDBClassBase
	{
		public const string TblName = "cashflow_vats";

		public const string FldNameId = "id";
		[DbField("id")]
		public int Id;

		public const string FldNameCashflowId = "cashflow_id";
		[DbField("cashflow_id",Nullable= true)]
		public int CashflowId;

		public const string FldNameCashflowExtraId = "cashflow_extra_id";
		[DbField("cashflow_extra_id", Nullable = true)]
		public int CashflowExtraId;

		public const string FldNameTaxMode = "tax_mode";
		[DbField("tax_mode")]
		protected int valueOfTaxMode;
		public DbPricelevel.TaxingMode TaxMode
		{
			get { return (DbPricelevel.TaxingMode)valueOfTaxMode; }
			set { valueOfTaxMode = (int)value; }
		}

		public const string FldNameVATPercent = "vat_percent";
		[DbField("vat_percent")]
		public decimal VATPercent;

		public const string FldNameGrossAmount = "gross_amount";
		[DbField("gross_amount")]
		public decimal GrossAmount;

		public const string FldNameVATAmount = "vat_amount";
		[DbField("vat_amount")]
		public decimal VATAmount;

		public const string FldNameNetAmount = "net_amount";
		[DbField("net_amount")]
		public decimal NetAmount;

		/// <summary>
		/// Adds only the three amounts, so the result keeps this line's rate, tax mode and links
		/// even if the other line's differ, e.g. gross 10.00 plus 5.50 gives 15.50. A null argument
		/// changes nothing.
		/// </summary>
		public void Cumulate(DbCashflowVAT other)
		{
			if (other != null)
			{
				NetAmount += other.NetAmount;
				VATAmount += other.VATAmount;
				GrossAmount += other.GrossAmount;
			}
		}

		public DbCashflowVAT()
		{
		}

		/// <summary>
		/// Copies every mapped field except Id, which keeps its default 0; a null argument leaves
		/// all fields at their defaults.
		/// </summary>
		public DbCashflowVAT(DbCashflowVAT other)
		{
			if (other != null)
			{
				CashflowId = other.CashflowId;
				CashflowExtraId = other.CashflowExtraId;
				GrossAmount = other.GrossAmount;
				NetAmount = other.NetAmount;
				VATAmount = other.VATAmount;
				VATPercent = other.VATPercent;
				TaxMode = other.TaxMode;
			}
		}
	}
}
