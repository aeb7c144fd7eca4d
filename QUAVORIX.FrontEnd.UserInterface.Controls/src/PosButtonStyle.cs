/*
 * Lists the painting styles PosButton chooses between through its static Style.
 */
namespace QUAVORIX.FrontEnd.UserInterface.Controls
{
	public enum PosButtonStyle
	{
		Windows,
		Bitmap,
		FlatSquare,
		FlatRound,
		FlatDrop,
		HighSquare,
		HighRound,
		HighDrop
	}
}
