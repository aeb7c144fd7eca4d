using System.Drawing;

namespace QUAVORIX.Admin
{
	/// <summary>
	/// Place of a hall image: AbsoluteRect in hall coordinates (what is stored), Rect the same
	/// rectangle in panel coordinates, i.e. shifted back by the scroll offset CX/CY last set.
	/// </summary>
	public class ImageRectangle
	{
		private Rectangle absoluteRect;
		private int cx;
		private int cy;

		public ImageRectangle(Rectangle rect)
		{
			absoluteRect = rect;
		}

		public Rectangle AbsoluteRect
		{
			get { return absoluteRect; }
		}

		public Rectangle Rect
		{
			get { return new Rectangle(absoluteRect.X - cx, absoluteRect.Y - cy, absoluteRect.Width, absoluteRect.Height); }
		}

		public WorkRectangle WorkRect
		{
			get { return new WorkRectangle(Rect); }
		}

		public void SetCXCY(int cx, int cy)
		{
			this.cx = cx;
			this.cy = cy;
		}

		/// <summary>
		/// Moves the rectangle to the given top left point in hall coordinates; its size stays.
		/// </summary>
		public void SetTopLeftPoint(int x, int y)
		{
			absoluteRect.Location = new Point(x, y);
		}
	}
}
