using System.Drawing;

namespace QUAVORIX.FrontEnd.UserInterface.Interfaces {
	/// <summary>
	/// Screen-size settings, one set for desktop and one for handheld.
	/// </summary>
	public interface IVisualProperties {
		/// <summary>
		/// Width of scrollbar drawn on a custom POS List
		/// </summary>
		float ScrollbarWidth { get; }
		/// <summary>
		/// Size of the numeric keypad.
		/// </summary>
		SizeF NumericPadSize { get; }
		SizeF ConfirmCustomerAgeSize { get; }
	}
}
