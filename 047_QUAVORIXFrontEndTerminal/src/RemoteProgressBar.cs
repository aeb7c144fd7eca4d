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
				g.DrawRectangle(new Pen(new SolidBrush(ForeColor)), framerect);
				int progelemwidth = (Bounds.Width * Value) / (Maximum - Minimum + 1);
				Rectangle drawrect = new Rectangle(1, 1, progelemwidth, Bounds.Height - 2);
				g.FillRectangle(new SolidBrush(ForeColor), drawrect);
				if (progelemwidth <= Bounds.Width - 2)
				{
					Rectangle cleanrect = new Rectangle(progelemwidth + 1, 1, Bounds.Width - progelemwidth - 2, Bounds.Height - 2);
					g.FillRectangle(new SolidBrush(BackColor), cleanrect);
				}
				Owner.PaintControl(Bounds.Location, FrameBuffer);
			}
		}
	}
}
