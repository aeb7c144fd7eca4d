namespace QUAVORIX.FrontEnd.UserInterface.Interfaces {
	/// <summary>
	/// Horizontal Alignment of Text
	/// </summary>
	public enum TextHorizontalAlign {
		Left,
		Center,
		Right
	}
}
