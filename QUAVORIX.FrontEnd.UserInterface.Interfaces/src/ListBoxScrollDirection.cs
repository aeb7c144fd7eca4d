namespace QUAVORIX.FrontEnd.UserInterface.Interfaces {
	/// <summary>
	/// Scroll step of a list box
	/// </summary>
	public enum ListBoxScrollDirection {
		LineUp,
		PageUp,
		LineDown,
		PageDown,
		Up = LineUp,
		Down = LineDown
	}
}
