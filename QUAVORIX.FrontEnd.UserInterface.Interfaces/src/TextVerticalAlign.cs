namespace QUAVORIX.FrontEnd.UserInterface.Interfaces {
	/// <summary>
	/// Vertical Alignment of Text
	/// </summary>
	public enum TextVerticalAlign {
		Top,
		Center,
		Bottom
	}
}
