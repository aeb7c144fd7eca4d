namespace QUAVORIX.Admin
{
	/// <summary>
	/// What an info text of the older till keyboards shows (stored in function_num); CopyConfigConverter
	/// creates the function keys, day total, customer and barcode scanner texts when it converts a till.
	/// </summary>
	public enum InfoTextFunctions
	{
		FunctionFonctions,
		DayTotal,
		Customer,
		BarcodeScannerState
	}
}
