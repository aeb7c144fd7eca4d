namespace QUAVORIX.FrontEnd.UserInterface.Interfaces {
	/// <summary>
	/// Set text sort direction of button text
	/// </summary>
	public enum SortDirection {
		/// <summary>
		/// Asc is 0 and is the default.
		/// </summary>
		Asc,
		Desc
	}
}
