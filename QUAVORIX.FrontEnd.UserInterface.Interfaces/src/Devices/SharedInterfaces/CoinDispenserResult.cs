namespace QUAVORIX.FrontEnd.Devices.SharedInterfaces
{
	/// <summary>
	/// DTO for the result of the operation performed on the coin dispenser
	/// </summary>
	public class CoinDispenserResult
	{
		/// <summary>
		/// Indicates if the operations terminated with success
		/// </summary>
		public bool Ok;
		/// <summary>
		/// Error Message
		/// </summary>
		public string ErrorMessage;
		/// <summary>
		/// Amount effectively dispensed
		/// </summary>
		public decimal DispensedAmount;
	}
}
