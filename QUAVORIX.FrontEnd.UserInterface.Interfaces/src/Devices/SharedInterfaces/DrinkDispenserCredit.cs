namespace QUAVORIX.FrontEnd.Devices.SharedInterfaces
{
	/// <summary>
	/// DTO for Credit to the drink dispenser
	/// </summary>
	public class DrinkDispenserCredit {
		/// <summary>
		/// Dispenser code
		/// </summary>
		public int DrinkDispenserCode;
		/// <summary>
		/// Credited Quantity
		/// </summary>
		public int Quantity;
		/// <summary>
		/// Dispenser article code
		/// </summary>
		public int DrinkDispenserArticleCode;
		/// <summary>
		/// Article Code
		/// </summary>
		public string ArticleCode;
		/// <summary>
		/// Operator code
		/// </summary>
		public int OperatorCode;
		/// <summary>
		/// Error Message
		/// </summary>
		public string ErrorMessage;
		/// <summary>
		/// Record#
		/// </summary>
		public string RecordNum;
	}
}
