using System.Drawing;

namespace QUAVORIX.Admin
{
	/// <summary>
	/// The edges of a rectangle as TablePolygon walks them (Right and Bottom as in Rectangle).
	/// </summary>
	public class WorkRectangle
	{
		public int Left;
		public int Top;
		public int Right;
		public int Bottom;

		public WorkRectangle(Rectangle rect)
		{
			Left = rect.Left;
			Top = rect.Top;
			Right = rect.Right;
			Bottom = rect.Bottom;
		}
	}
}
