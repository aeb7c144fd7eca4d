namespace QUAVORIX.FrontEnd.UserInterface.Interfaces {
	/// <summary>
	/// This interface has been introduce for the reason to have different behavior for different controled during the Journeys (OrdersList, SpecialDishes,....)
	/// where the content can be copied from one layout to another.
	/// Specifically for Touch version when user clicks of the green handle rectangle to move the whole group or when user clicks of the each item under the group.
	/// During the click user needs to recognize the app is in the copying mode so user can change the umbrella like platform.
	/// </summary>
	public interface ICopyAndPasteControl {
		/// <summary>
		/// Drawn while copy mode is on, so the user can tell the control is being copied.
		/// </summary>
		bool DrawFocusRectangle { get; set; }
	}
}
