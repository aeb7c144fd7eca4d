/*
 * Maps one row of export_single_cashflow: a shop, an export date, a processing state, and a file
 * name with its data.
 */
using System;
using QUAVORIX.DbHelper;
using QUAVORIX.FrontEnd.DataClasses.Interfaces;

namespace QUAVORIX.FrontEnd.DataClasses
{
	[DbTable("export_single_cashflow")]
	public class DbExportSingleCashflow : LocalDBClassBase
	{
		/// <summary>
		/// Pending is 0, so a new object starts as Pending.
		/// </summary>
		public enum ExportStates
		{
			Pending,
			Processing,
			Processed
		}

		[DbField("ID")]
		public int ID;

		[DbField("shop_id")]
		public int ShopID;

		[DbField("export_date")]
		public DateTime ExportDate;

		[DbField("exported")]
		public ExportStates Exported;

		[DbField("file_name")]
		public string FileName;

		[DbField("data_file")]
		public string DataFile;
	}
}
