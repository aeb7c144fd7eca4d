namespace QUAVORIX.FrontEnd.Devices.SharedInterfaces
{
	/// <summary>
	/// DTO for the result of the operation performed on the token dispenser
	/// </summary>
	public class TokenDispenserResult
	{
		/// <summary>
		/// Indicates if the operations terminated with success
		/// </summary>
		public bool Ok;
		/// <summary>
		/// Error Message
		/// </summary>
		public string ErrorMessage;
	}
}
