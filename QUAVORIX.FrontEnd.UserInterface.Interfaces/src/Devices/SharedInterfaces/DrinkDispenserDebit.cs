using System;

namespace QUAVORIX.FrontEnd.Devices.SharedInterfaces
{
	/// <summary>
	/// DTO for debit to the drink dispenser
	/// </summary>
	public class DrinkDispenserDebit
	{
		/// <summary>
		/// Dispenser article code
		/// </summary>
		public int DrinkDispenserArticleCode;
		/// <summary>
		/// The quantity to dispense (or credit)
		/// </summary>
		public decimal Quantity = 1;
		/// <summary>
		/// Operator code
		/// </summary>
		public int OperatorCode;
		/// <summary>
		/// Table code
		/// </summary>
		public int TableCode;
		/// <summary>
		/// Timestamp of the operation
		/// </summary>
		public DateTime Timestamp;
		/// <summary>
		/// Bill Number
		/// </summary>
		public int BillNum = 1;
		/// <summary>
		/// ID of the operator
		/// </summary>
		public int OperatorID;
		/// <summary>
		/// ID of the table
		/// </summary>
		public int TableID;
		/// <summary>
		/// The article code
		/// </summary>
		public string ArticleCode;
		/// <summary>
		/// The dispensers to serve (Can also be a list with only one item)
		/// </summary>
		[NonSerialized]
		public int[] DrinkDispenserCodes;
		/// <summary>
		/// Indicates if the drink dispenser is offline
		/// </summary>
		[NonSerialized]
		public bool Offline;
	}
}
