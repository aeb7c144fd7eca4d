using System.Drawing;
using System.Windows.Forms;

namespace QUAVORIX.Admin
{
	/// <summary>
	/// A palette box of the hall designer: shows a small picture of an element, keeps the
	/// full-size bitmap in BaseImage and, while Highlighted, draws a frame around itself.
	/// </summary>
	public class TablePictureBox : PictureBox
	{
		public Image BaseImage;
		public bool IsWallPattern;
		public bool IsFloorPattern;
		public bool Highlighted;

		protected override void OnPaint(PaintEventArgs pe)
		{
			base.OnPaint(pe);
			if(Highlighted)
			{
				using(Pen pen = new Pen(SystemColors.Highlight, 3))
					pe.Graphics.DrawRectangle(pen, 1, 1, ClientSize.Width - 3, ClientSize.Height - 3);
			}
		}
	}
}
