using System;
using System.Drawing;
using System.Windows.Forms;

namespace PasswordMeter
{
	/// <summary>
	/// A bar showing how strong a password is: the password policy's score fills it, red while weak,
	/// orange, then green from a score of 30 on.
	/// </summary>
	public class PasswordStrengthControl : Control
	{
		private const int FullScore = 40;
		private int score;

		public PasswordStrengthControl()
		{
			this.SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
		}

		public BorderStyle BorderStyle { get; set; }

		/// <summary>
		/// Shows the score of the password; an empty password shows an empty bar.
		/// </summary>
		public void SetPassword(string password, int strength)
		{
			this.score = string.IsNullOrEmpty(password) ? 0 : strength;
			this.Invalidate();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			int width = (int)(this.Width * Math.Min(this.score, FullScore) / (double)FullScore);
			Color color = this.score < 15 ? Color.Red : this.score < 30 ? Color.Orange : Color.Green;
			using (var brush = new SolidBrush(color))
				e.Graphics.FillRectangle(brush, 0, 0, width, this.Height);
			if (this.BorderStyle != BorderStyle.None)
				ControlPaint.DrawBorder(e.Graphics, this.ClientRectangle, Color.Gray, ButtonBorderStyle.Solid);
		}
	}
}
