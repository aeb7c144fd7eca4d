/*
 * Lists identifiers for skin icons used by message boxes, list scrolling, keys and connection
 * states.
 */
namespace QUAVORIX.FrontEnd.UserInterface.Interfaces {
	public enum SkinIconIdentifiers {

		/// <summary>
		/// Numbering starts at 1 and later members follow on in order, so MessageBoxWarning is 2.
		/// </summary>
		MessageBoxError = 1,
		MessageBoxWarning,
		MessageBoxQuestion,
		MessageBoxInfo,

		ListboxPageUp,
		ListboxUp,
		ListboxPageDown,
		ListboxDown,

		Backspace,
		Enter,
		Esc,
		Close,
		Preview,
		Printer,

		ShiftUp,
		Smile,
		Left,
		Right,
		RightAll,
		Fractionate,
		Divide,
		CloseProgram,
		NotOwner,

		Online,
		Offline,
		DBOffline,
		P2POffline,
		Refresh1,
		Refresh2,
	}
}
