namespace QUAVORIX.FrontEnd.Devices.SharedInterfaces
{
	/// <summary>
	/// DTO for ticket printer status
	/// </summary>
	public class TicketPrinterStatus
	{
		/// <summary>
		/// Printer not ready
		/// </summary>
		public bool NotReady;
		/// <summary>
		/// Timeout
		/// </summary>
		public bool Timeout;
		/// <summary>
		/// Paper Out
		/// </summary>
		public bool PaperOut;
		/// <summary>
		/// Pause
		/// </summary>
		public bool Pause;
		/// <summary>
		/// HeadUp
		/// </summary>
		public bool HeadUp;
		/// <summary>
		/// Printing
		/// </summary>
		public bool Printing;
		/// <summary>
		/// Remaining Tickets
		/// </summary>
		public int RemaningTickets;
		/// <summary>
		/// Label present
		/// </summary>
		public bool LabelPresent;
		/// <summary>
		/// Indicates if the printer is operative
		/// </summary>
		public bool OK
		{
			get
			{
				// Printing and RemaningTickets do not affect readiness. A printer that is busy
				// printing still reports OK when no fault flag is set.
				return !this.PaperOut && !this.Pause && !this.HeadUp && !this.Timeout && !this.NotReady && !this.LabelPresent;
			}
		}
	}
}
