/*
 * Exposes a settable Text so that label controls can be used through this interface.
 */
namespace QUAVORIX.FrontEnd.UserInterface.Interfaces {
	public interface ILabel {
		string Text { get; set; }
	}
}
