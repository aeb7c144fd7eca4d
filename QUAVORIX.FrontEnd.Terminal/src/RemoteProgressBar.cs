/*
 * Draws a progress bar: a one-pixel frame in ForeColor, a filled bar whose width grows with Value
 * between Minimum and Maximum, and BackColor over the rest, then hands the frame buffer to the
 * owner.
 */
using System.Drawing;

namespace QUAVORIX.FrontEnd.Terminal
{
	public class RemoteProgressBar : RemoteControl
	{
		public int Minimum = 1;
		public int Maximum = 100;

		private int value = 1;
		public int Value
		{
			get
			{
				return value;
			}
			set
			{
				this.value = value;
				// Repaints only once a frame buffer exists, so setting Value before that just
				// stores it.
				if (FrameBuffer != null) Refresh();
			}
		}

		public RemoteProgressBar()
			: base()
		{
		}

		public override void Paint()
		{
			if (VisibleInForm)
			{
				Graphics g = G;
				Rectangle framerect = new Rectangle(0, 0, Width - 1, Height - 1); ;
				using (Pen framePen = new Pen(ForeColor))
					g.DrawRectangle(framePen, framerect);
				// Minimum counts as the first step: with Width 200, Minimum 1, Maximum 100 and
				// Value 50, the bar is 200*50/100 = 100 pixels wide.
				int progelemwidth = (Bounds.Width * (Value - Minimum + 1)) / (Maximum - Minimum + 1);
				Rectangle drawrect = new Rectangle(1, 1, progelemwidth, Bounds.Height - 2);
				using (SolidBrush foreBrush = new SolidBrush(ForeColor))
					g.FillRectangle(foreBrush, drawrect);
				// When Value equals Maximum the bar spans the full width, so no background strip
				// is cleared.
				if (progelemwidth <= Bounds.Width - 2)
				{
					Rectangle cleanrect = new Rectangle(progelemwidth + 1, 1, Bounds.Width - progelemwidth - 2, Bounds.Height - 2);
					using (SolidBrush backBrush = new SolidBrush(BackColor))
						g.FillRectangle(backBrush, cleanrect);
				}
				g.Dispose();
				Owner.PaintControl(Bounds.Location, FrameBuffer);
			}
		}
	}
}
