/*
 * Paints a text field onto the control's graphics, showing Text or masking every character with
 * PasswordChar, then passes the frame buffer to the owner.
 */
using System.Drawing;

namespace QUAVORIX.FrontEnd.Terminal
{
	public class RemoteTextEdit : RemoteControl
	{
		public Font Font;
		public StringFormat Format;
		public int MaxLength;
		public char PasswordChar;
		public bool Selected;

		public RemoteTextEdit()
			: base()
		{
			BackColor = Color.White;
			ForeColor = Color.Black;
			Format = new StringFormat();
			PasswordChar = '\0';
			Text = "";
		}

		public override void Paint()
		{
			Graphics g = G;

			if (g == null) return;

			// The shortened text is written back into Text, so it is cut for good at the next
			// paint; a MaxLength of 0 or less turns the limit off.
			if (MaxLength > 0 && Text.Length > MaxLength) Text = Text.Substring(0, MaxLength);
			FillBackground();

			System.Drawing.SolidBrush sb = new System.Drawing.SolidBrush(ForeColor);

			System.Drawing.RectangleF rectf = new RectangleF(2, 2, Bounds.Width - 4, Bounds.Height - 4);

			if (Selected)
			{
				g.FillRectangle(Brushes.LightGray, rectf);
			}

			// A NUL PasswordChar, the constructor's default, draws the text as is.
			if (PasswordChar == '\0')
			{
				g.DrawString(Text, Font, sb, rectf, Format);
			}
			else
			{
				string str = new string(PasswordChar, Text.Length);
				g.DrawString(str, Font, sb, rectf, Format);
			}
			sb.Dispose();
			g.Dispose();

			Owner.PaintControl(Bounds.Location, FrameBuffer);
		}
	}
}
