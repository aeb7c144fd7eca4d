namespace QUAVORIX.FrontEnd.UserInterface.Interfaces {
	/// <summary>
	/// For HHLayouter dragndrop layouter experience
	/// </summary>
	public interface IMoveableControl {
		/// <summary>
		/// Set while a dragged control sits in a place it cannot go.
		/// </summary>
		bool DrawInvalid { get; set; }
		void SetVisible(bool visible);
	}
}
