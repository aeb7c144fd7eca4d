/*
 * Maps one row of the cashflow_extras table, linked to a parent row by CashflowId and carrying its
 * own bookkeeping period and gross amounts. Its VAT lines are a plain field without a DbField
 * attribute, and DbCashflow.TotalVATAmount does not include them.
 */
using System;
using System.Collections.Generic;
using QUAVORIX.Core.DataClasses;

namespace QUAVORIX.FrontEnd.DataClasses
{
	[DbTable("cashflow_extras")]
	public class DbCashflowExtra : LocalDBClassBase
	{
		public const string TblName = "cashflow_extras";

		public const string FldNameId = "id";
		[DbField("id")]
		public int Id;

		public const string FldNameCashFlowId = "cashflow_id";
		[DbField("cashflow_id")]
		public int CashflowId;

		public const string FldNameStartBookkeeping = "start_bookkeeping";
		[DbField("start_bookkeeping")]
		public DateTime StartBookkeeping;

		public const string FldNameEndBookkeeping = "end_bookkeeping";
		[DbField("end_bookkeeping")]
		public DateTime EndBookkeeping;

		public const string FldNameGrossAmount = "gross_amount";
		[DbField("gross_amount")]
		public decimal GrossAmount;

		public const string FldNameGrossAmountExcludingReversals = "gross_amount_no_revs";
		[DbField("gross_amount_no_revs")]
		public decimal GrossAmountExcludingReversals;

		public List<DbCashflowVAT> CashFlowVATDetails;
	}
}
