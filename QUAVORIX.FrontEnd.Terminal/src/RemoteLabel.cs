/*
 * Paints a label into its frame buffer: background, then an optional icon at the left edge, then
 * the text laid out by Format, and hands the buffer to the owner at the label's location.
 */
using System.Drawing;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;

namespace QUAVORIX.FrontEnd.Terminal
{
	public class RemoteLabel : RemoteControl, ILabel
	{
        public Font Font;
		public StringFormat Format;
        public Icon Icon;

        public RemoteLabel()
		{
			BackColor = Color.Transparent;
            Format = new StringFormat();
		}

		public override void Paint()
		{
			// Skips painting, and the hand-off to the owner, while the label is not visible in its
			// form.
			if (!VisibleInForm) return;
			FillBackground();
			int borderWidth = BorderWidth;
			int captionIconWidth = 0;
			Graphics label = G;
			if (Icon != null)
			{
				int captionIconX = borderWidth;
				int captionIconY;
				// Near places the icon one border width from the top, Center centres it
				// vertically, and Far places it one border width above the bottom.
				switch (Format.LineAlignment)
				{
					case StringAlignment.Near:
						captionIconY = captionIconX;
						break;
					case StringAlignment.Center:
						captionIconY = (Height - Icon.Height) / 2;
						break;
					default:
						captionIconY = Height - captionIconX - Icon.Height;
						break;
				}
				label.DrawIcon(Icon, captionIconX, captionIconY);
					captionIconWidth = Icon.Width;
			}
			SolidBrush b = new SolidBrush(ForeColor);
			// The text rectangle starts after the icon and ends at the right edge.
			RectangleF rect = new RectangleF(captionIconWidth, 0, Bounds.Width - captionIconWidth, Bounds.Height);
            label.DrawString(Text, Font, b, rect, Format);
			// The brush and the Graphics are disposed after each paint.
			b.Dispose();
			label.Dispose();
			Owner.PaintControl(Bounds.Location, FrameBuffer);
		}
	}
}
