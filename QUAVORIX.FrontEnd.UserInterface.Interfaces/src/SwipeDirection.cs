/*
 * Names the two horizontal swipe directions; Right is the default value 0.
 */
namespace QUAVORIX.FrontEnd.UserInterface.Interfaces {
	public enum SwipeDirection {
		Right,
		Left
	}
}
