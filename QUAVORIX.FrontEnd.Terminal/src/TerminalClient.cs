/*
 * Shows a local copy of the screen: Setup creates a white backing bitmap of the control's size,
 * RefreshRegion copies partial images into it and invalidates that area, and OnPaint draws the
 * bitmap. Mouse presses and releases go out through MouseEvent.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using System.Drawing;
using QUAVORIX.Debug;

namespace QUAVORIX.FrontEnd.Terminal
{
	public class TerminalClient : Control
	{
		Bitmap bmp;
		Graphics g;

		public MouseEvent MouseEvent;

		public void Setup()
		{
			bmp = new Bitmap(Width, Height, RemoteControl.bitmapPixelFormat);
			g = Graphics.FromImage(bmp);
			g.FillRectangle(Brushes.White, 0, 0, bmp.Width, bmp.Height);
		}

		/// <summary>
		/// Setup must have run first. Drawing is tried up to five times, 5 ms apart, and the area
		/// is invalidated even when every try fails.
		/// </summary>
		public void RefreshRegion(int x, int y, Bitmap image)
		{
			int numTries = 0;
			while (numTries < 5)
			{
				try
				{
					g.DrawImageUnscaled(image, x, y);
					break;
				}
				catch (Exception)
				{
					Trace.Trc("%%%%%%%%%%%%% EXCEPTION Refresh " + numTries);
					++numTries;
					Thread.Sleep(5);
				}
			}
			Invalidate(new Rectangle(x, y, image.Width, image.Height));
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			if (bmp != null) e.Graphics.DrawImageUnscaled(bmp, 0, 0);
		}

		private int lastMouseX;
		private int lastMouseY;

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			lastMouseX = e.X;
			lastMouseY = e.Y;
			MouseEvent(e.X, e.Y, true);
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			// Reports the release at the position of the last press, not where the mouse was
			// released. MouseEvent must be assigned before any mouse input arrives.
			MouseEvent(this.lastMouseX, this.lastMouseY, false);
		}
	}
}
