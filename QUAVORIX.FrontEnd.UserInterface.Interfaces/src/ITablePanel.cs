namespace QUAVORIX.FrontEnd.UserInterface.Interfaces {
	/// <summary>
	/// Control members required by HallDesktopLayout and TabletLayout for
	/// presenting tables and halls
	/// </summary>
	public interface ITablePanel {
		/// <summary>
		/// display Table info
		/// </summary>
		object TableData { get; set; }
		/// <summary>
		/// display Hall info
		/// </summary>
		object HallData { get; set; }
		/// <summary>
		/// Which textType values are accepted is up to the implementation; the result tells whether
		/// the text was taken.
		/// </summary>
		bool UpdateText(int textType, string textToDisplay); 
		/// <summary>
		/// towel icon status
		/// </summary>
		bool PreprintDone { get; set; }
		/// <summary>
		/// executed icon status
		/// </summary>
		bool ClosingToBeConfirmed { get; set; }
		/// <summary>
		/// Set while a course is waiting to be served.
		/// </summary>
		bool CourseToServe { get; set; }
		/// <summary>
		/// Set while a print job for the table is still pending.
		/// </summary>
		bool HasPendingPrintjob { get; set; }

	}
}
