using System.Drawing;
using System.Windows.Forms;

namespace QUAVORIX.Admin
{
	/// <summary>
	/// The start window without border that shows the Admin logo; Splasher sizes it to the picture.
	/// </summary>
	public class SplashForm : Form
	{
		public PictureBox pictureBox;

		public SplashForm()
		{
			this.pictureBox = new PictureBox { Location = new Point(0, 0), SizeMode = PictureBoxSizeMode.AutoSize };
			this.Controls.Add(this.pictureBox);
			this.FormBorderStyle = FormBorderStyle.None;
			this.ShowInTaskbar = false;
			this.TopMost = true;
			this.Text = "QUAVORIX Admin";
		}
	}
}
