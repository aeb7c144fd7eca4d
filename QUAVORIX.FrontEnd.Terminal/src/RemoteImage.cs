/*
 * Paints its background, stretches Image over the client area when it is set, and copies the
 * result into the owner's buffer at its location.
 */
using System.Drawing;

namespace QUAVORIX.FrontEnd.Terminal
{
	public class RemoteImage : RemoteControl
	{
		public RemoteImage() : base()
		{
			BackColor = Color.Transparent;
		}

		public Bitmap Image;
		public override void Paint()
		{
			if (Visible)
			{
				FillBackground();
				if (Image != null)
				{
					using (Graphics g = G)
						g.DrawImage(Image, ClientRectangle);
				}
				Owner.PaintControl(Bounds.Location, FrameBuffer);
			}
		}
	}
}
