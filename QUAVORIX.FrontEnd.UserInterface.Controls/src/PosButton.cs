/*
 * Draws a point-of-sale button whose look comes from the static Style that every instance shares:
 * default Windows painting, a bevel of concentric lines, or a nine-slice image tinted to
 * BackColor. OnResize rebuilds the control's Region so the square, rounded, drop or image-traced
 * outline clips both painting and hit-testing. For owner-drawn styles OnPaint paints the border or
 * image, then DrawTextImage positions the image and caption through GetItemsRectangles. The
 * pressed look follows IsPushed, which merges the DrawPushed property with the mouse state kept by
 * the mouse handlers. Tinted bitmaps are kept in a static list keyed by colour, and buttons with
 * the same colour share them.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;


namespace QUAVORIX.FrontEnd.UserInterface.Controls
{
	/// <summary>
	/// Style and CornerRadius are static, so a change affects every button; Style is also read in
	/// the constructor, so buttons created earlier keep the control styles chosen there.
	/// </summary>
	public class PosButton : PosButtonBase, IMoveableControl, IPosButton
	{
		#region Instanzvariabeln
		public static PosButtonStyle Style = PosButtonStyle.HighSquare;

		public static int CornerRadius = 18;

		/// <summary>
		/// Backing field for DrawPushed; it is separate from the mouse-driven pushed flag, and
		/// IsPushed combines the two.
		/// </summary>
		private bool _drawPushed;
		/// <summary>
		/// Index of the key on the POS-Desk
		/// </summary>
		public int Num;
		/// <summary>
		/// Expandable on Y-Axis
		/// </summary>
		public bool ExpY;
		public bool ExpX;

		private ImgPosition imagePosition = ImgPosition.Center;

		public ImgPosition ImagePosition
		{
			get { return imagePosition; }
			set { imagePosition = value; }
		}

		/// <summary>
		/// Clearing buttonBitmap makes the next PaintButtonBitmap fetch the bitmap tinted for the
		/// new colour; assigning the current colour does nothing.
		/// </summary>
		public override System.Drawing.Color BackColor
		{
			get { return base.BackColor; }
			set
			{
				if (base.BackColor != value)
				{
					buttonBitmap = null;
					base.BackColor = value;
					Invalidate();
				}
			}
		}

		public override string Text
		{
			get { return base.Text; }
			set
			{
				if (value != base.Text)
				{
					base.Text = value;
					Invalidate();
				}
			}
		}

		#endregion

		/// <summary>
		/// Shows the button pressed without a mouse press; OnDrawPushedChanged listeners run before
		/// the repaint is queued, and assigning the current value raises nothing.
		/// </summary>
		public override bool DrawPushed
		{
			get { return _drawPushed; }
			set
			{
				if (value != _drawPushed)
				{
					_drawPushed = value;
					DrawPushedChanged(this);
					Invalidate();
				}
			}
		}

		/// <summary>
		/// Hides Control.Enabled so the gray hatch is repainted on change; setting Enabled through
		/// a Control or ButtonBase reference bypasses this wrapper and its Invalidate.
		/// </summary>
		public new bool Enabled
		{
			get { return base.Enabled; }
			set
			{
				if (base.Enabled != value)
				{
					base.Enabled = value;
					Invalidate();
				}
			}
		}

		#region Instanz-Konstruktor
		/// <summary>
		/// The button never takes focus or a tab stop; for owner-drawn styles background and
		/// content are both painted during WM_PAINT by OnPaint.
		/// </summary>
		public PosButton()
		{
			TabStop = false;
			SetStyle(ControlStyles.Selectable, false);


			if (Style != PosButtonStyle.Windows)
			{
				SetStyle(ControlStyles.AllPaintingInWmPaint, true);
				SetStyle(ControlStyles.UserPaint, true);
				SetStyle(ControlStyles.Opaque, false);
			}
		}

		#endregion

		#region Region Set-Funktionen

		/// <summary>
		/// Builds the outline for the current Style and size and installs it as Region, so parts
		/// outside the shape are neither painted nor clickable; rerun whenever the size changes.
		/// </summary>
		private void CalculateClippingPath()
		{
			GraphicsPath Path = new GraphicsPath();

			Rectangle Rec = ClientRectangle;
			Rectangle InnerRec = Rec;
			// InnerRec lies CornerRadius - 2 pixels inside the client area (16 with the default
			// 18); only the drop shape uses it, to end straight edges where the rounded corners
			// take over.
			InnerRec.Inflate(-CornerRadius + 2, -CornerRadius + 2);
			int Diameter = CornerRadius * 2;

			switch (Style)
			{
				case PosButtonStyle.Windows:
				case PosButtonStyle.FlatSquare:
				case PosButtonStyle.HighSquare:
					Path.AddRectangle(ClientRectangle);
					break;
				case PosButtonStyle.FlatRound:
				case PosButtonStyle.HighRound:
					// Four 90° arcs run clockwise from the top-left; GraphicsPath joins
					// consecutive arcs with straight segments, which become the four sides.
					Path.AddArc(Rec.Left, Rec.Top, Diameter, Diameter, 180, 90);
					Path.AddArc(Rec.Right - Diameter, Rec.Top, Diameter, Diameter, 270, 90);
					Path.AddArc(Rec.Right - Diameter, Rec.Bottom - Diameter, Diameter, Diameter, 0, 90);
					Path.AddArc(Rec.Left, Rec.Bottom - Diameter, Diameter, Diameter, 90, 90);
					break;
				case PosButtonStyle.FlatDrop:
				case PosButtonStyle.HighDrop:
					// Top-left and bottom-right corners stay square while top-right and
					// bottom-left are rounded.
					Path.AddLine(Rec.Left, InnerRec.Bottom, Rec.Left, Rec.Top);
					Path.AddArc(Rec.Right - Diameter, Rec.Top, Diameter, Diameter, 270, 90);
					Path.AddLine(Rec.Right, Rec.Bottom, InnerRec.Left, Rec.Bottom);
					Path.AddArc(Rec.Left, Rec.Bottom - Diameter, Diameter, Diameter, 90, 90);
					break;
				case PosButtonStyle.Bitmap:
					{

						// The outline is traced from the tinted bitmap's pixels in the corner
						// slices only; AddLine joins each point to the previous one, so the
						// straight sides between corners appear as the segments connecting the
						// traced corners.
						Bitmap bitmap = GetBitmap(BackColor);
						int actX = 0;
						int actY = topLeftCorner.Bottom;
						Color col;
						// left border
						int x = 0;
						// Walks the top-left corner upward from its bottom row; x only grows,
						// moving right past pixels whose ARGB value is zero, so each point is the
						// first non-transparent pixel of its row.
						for (int i = topLeftCorner.Bottom - 1; i >= 0; i--)
						{
							while ((col = bitmap.GetPixel(x, i)).ToArgb() == 0)
								x++;
							Path.AddLine(actX, actY, x, i);
							actX = x; actY = i;
						}
						// top border
						int toX = topRightCorner.Left;
						// Walks the top-right corner downward, moving right while pixels are
						// non-zero, and shifts bitmap x by Width - bitmap.Width so the corner
						// lands at the control's right edge.
						for (int j = 0; j < topRightCorner.Bottom; j++)
						{
							while (toX < bitmap.Width && (col = bitmap.GetPixel(toX, j)).ToArgb() != 0)
								toX++;
							Path.AddLine(actX, actY, Width - bitmap.Width + toX, j);
							actX = Width - bitmap.Width + toX; actY = j;
						}
						// right border
						for (int i = bottomRightCorner.Right - 1, j = bottomRightCorner.Top; j < bottomRightCorner.Bottom; j++)
						{
							// Walks the bottom-right corner downward, moving left over zero
							// pixels; x and y are shifted so the corner sits at the control's
							// bottom-right.
							while ((col = bitmap.GetPixel(i, j)).ToArgb() == 0)
								i--;
							Path.AddLine(actX, actY, Width - bitmap.Width + i + 1, Height - bitmap.Height + j);
							actX = Width - bitmap.Width + i + 1; actY = Height - bitmap.Height + j;
						}
						// bottom border
						for (int i = bottomLeftCorner.Right - 1, j = bottomLeftCorner.Bottom - 1; j >= bottomLeftCorner.Top; j--)
						{
							// Walks the bottom-left corner upward, moving left while pixels are
							// non-zero; i + 1 is the leftmost opaque column found, with y shifted
							// to the control's bottom.
							while (i >= 0 && (col = bitmap.GetPixel(i, j)).ToArgb() != 0)
								i--;
							Path.AddLine(actX, actY, i + 1, Height - bitmap.Height + j);
							actX = i + 1; actY = Height - bitmap.Height + j;
						}
						break;
					}
			}

			// The Region copies the path's shape, so the path can be disposed right after; the
			// open figure is filled as if closed.
			Region = new Region(Path);
			Path.Dispose();
		}

		#endregion

		#region PaintRoutine

		/// <summary>
		/// The Region depends on the size, so it is rebuilt before the base raises Resize; Windows
		/// style keeps the default rectangular region.
		/// </summary>
		protected override void OnResize(EventArgs e)
		{
			if (Style != PosButtonStyle.Windows)
				CalculateClippingPath();
			base.OnResize(e);
		}

		/// <summary>
		/// Exactly one background routine runs per paint: default painting for Windows, a red-cross
		/// placeholder when DrawInvalid is set, the image for Bitmap, otherwise the bevel.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			if (Style == PosButtonStyle.Windows)
				base.OnPaint(e);
			else if (DrawInvalid)
			{
				// The invalid look replaces the style's background with a light fill and two red
				// diagonals but still draws the caption.
				e.Graphics.Clear(Color.WhiteSmoke);
				using (Pen redPen = new Pen(Color.Red, 2))
				{
					e.Graphics.DrawLine(redPen, 0, 0, Width, Height);
					e.Graphics.DrawLine(redPen, Width, 0, 0, Height);
				}
				DrawTextImage(e.Graphics, IsPushed);
			}
			else if (Style == PosButtonStyle.Bitmap)
			{
				PaintButtonBitmap(e.Graphics, IsPushed);
				DrawTextImage(e.Graphics, IsPushed);
			}
			else
			{
				PaintBorders(e.Graphics, IsPushed);
				DrawTextImage(e.Graphics, IsPushed);
			}

			// AfterPaint listeners draw on top of whatever the chosen branch painted, for every
			// style.
			DoAfterPaint(this, e);
		}

		#endregion

		#region Konvertieren Bitmaps

		/// <summary>
		/// Pairs a tinted bitmap with the colour it was requested for, so GetBitmap can find it by
		/// colour.
		/// </summary>
		class CacheBitmap
		{
			public Bitmap Bmp;
			public Color ReferenceColor = Color.Transparent;

			public CacheBitmap(Bitmap bmp, Color referenceColor)
			{
				Bmp = bmp;
				ReferenceColor = referenceColor;
			}
		}

		/// <summary>
		/// Gains one entry per distinct ARGB colour requested and is never cleared; the cached
		/// bitmaps are shared by every button with that colour.
		/// </summary>
		private static readonly ArrayList cachedBitmaps = new ArrayList();
		private static readonly string BitmapButtonName = "BitmapButton4.png";

		/// <summary>
		/// Nine slices of the source image (four corners, four borders, centre), computed once by
		/// the static constructor and shared by all instances.
		/// </summary>
		private static Rectangle topLeftCorner;
		private static Rectangle topRightCorner;
		private static Rectangle bottomRightCorner;
		private static Rectangle bottomLeftCorner;
		private static Rectangle topBorder;
		private static Rectangle rightBorder;
		private static Rectangle bottomBorder;
		private static Rectangle leftBorder;
		private static Rectangle centerArea;

		private Bitmap buttonBitmap;

		/// <summary>
		/// Loads the image once to learn its size and cuts it with 15×15 corners.
		/// </summary>
		static PosButton()
		{
			Bitmap bitmap = ControlHelper.GetBitmap(BitmapButtonName);
			SetRectangles(new Size(15, 15), new Size(15, 15), bitmap.Size);
		}

		/// <summary>
		/// For a 40×40 image and 15×15 corners, centerArea would be (15,15,10,10), topRightCorner
		/// (25,0,15,15), bottomRightCorner (25,25,15,15) and rightBorder (25,15,15,10).
		/// </summary>
		private static void SetRectangles(Size topLeftSize, Size bottomRightSize, Size bitmapSize)
		{
			centerArea = new Rectangle(topLeftSize.Width, topLeftSize.Height, bitmapSize.Width - topLeftSize.Width - bottomRightSize.Width, bitmapSize.Height - topLeftSize.Height - bottomRightSize.Height);

			topLeftCorner = new Rectangle(0, 0, topLeftSize.Width, topLeftSize.Height);
			topRightCorner = new Rectangle(centerArea.Right, 0, bottomRightSize.Width, topLeftSize.Height);
			bottomRightCorner = new Rectangle(centerArea.Right, centerArea.Bottom, bottomRightSize.Width, bottomRightSize.Height);
			bottomLeftCorner = new Rectangle(0, centerArea.Bottom, topLeftSize.Width, bottomRightSize.Height);

			topBorder = new Rectangle(centerArea.Left, 0, centerArea.Width, topLeftSize.Height);
			rightBorder = new Rectangle(centerArea.Right, centerArea.Top, bottomRightSize.Width, centerArea.Height);
			bottomBorder = new Rectangle(centerArea.Left, centerArea.Bottom, centerArea.Width, bottomRightSize.Height);
			leftBorder = new Rectangle(0, topLeftSize.Height, topLeftSize.Width, centerArea.Height);
		}

		/// <summary>
		/// Recolours the bitmap in place so its reference pixel becomes newColor and every other
		/// visible pixel keeps its brightness relative to that reference.
		/// </summary>
		static private void ConvertColor(Bitmap bitmap, Color referenceColor, Color newColor)
		{
			// aufhellen, falls Farbe zu dunkel
			float bReference = referenceColor.GetBrightness();
			// A target darker than a third of the reference brightness is lifted; with reference
			// brightness 0.6, dif = Convert.ToInt32(0.6 * 255 / 5) = 31 is added to each channel.
			if (newColor.GetBrightness() < bReference / 3)
			{
				int dif = Convert.ToInt32(bReference * 255 / 5);
				newColor = Color.FromArgb(newColor.A, newColor.R + dif, newColor.G + dif, newColor.B + dif);
			}
				// abdunkeln, falls Farbe zu hell
			else if (newColor.GetBrightness() > bReference * 1.1)
			{
				// A target more than 10% brighter than the reference is lowered by a fifth of the
				// reference's distance from full brightness.
				int dif = Convert.ToInt32((255 - bReference * 255) / 5);
				newColor = Color.FromArgb(newColor.A, newColor.R - dif, newColor.G - dif, newColor.B - dif);
			}

			for (int x = 0; x < bitmap.Width; x++)
			{
				for (int y = 0; y < bitmap.Height; y++)
				{
					Color current = bitmap.GetPixel(x, y);
					// Fully transparent pixels, such as the background made transparent in
					// GetBitmap, are left untouched.
					if (current.A == 0)
						continue;

					float curBrightness = current.GetBrightness();

					// Each channel scales by the pixel's brightness over the reference brightness,
					// so a pixel as bright as the reference gets exactly newColor, darker pixels
					// get less and lighter pixels more.
					int r = (int)(newColor.R * curBrightness / bReference);
					int g = (int)(newColor.G * curBrightness / bReference);
					int b = (int)(newColor.B * curBrightness / bReference);

					// Overflow is spread over the other channels: r = 300 gives err = 22, adding
					// 22 to g and b and setting r to 255.
					if (r > 255)
					{
						int err = (r - 255) / 2;
						g += err;
						b += err;
						r = 255;
					}
					if (g > 255)
					{
						int err = (g - 255) / 2;
						r += err;
						b += err;
						g = 255;
					}
					if (b > 255)
					{
						int err = (b - 255) / 2;
						r += err;
						g += err;
						b = 255;
					}

					// Spreading can push an already handled channel past 255 again, so all three
					// are clamped at the end.
					if (r > 255) r = 255;
					if (g > 255) g = 255;
					if (b > 255) b = 255;

					// Every visible pixel gets newColor's alpha, replacing its own alpha value.
					bitmap.SetPixel(x, y, Color.FromArgb(newColor.A, r, g, b));
				}
			}
		}

		/// <summary>
		/// Returns the cached tint for this ARGB colour, or builds it from a fresh copy of the
		/// image: corner colour made transparent, centre pixel taken as reference, then recoloured.
		/// </summary>
		private static Bitmap GetBitmap(Color color)
		{
			foreach (CacheBitmap cb in cachedBitmaps)
			{
				if (cb.ReferenceColor.ToArgb() == color.ToArgb())
					return cb.Bmp;
			}

			Bitmap bitmap = ControlHelper.GetBitmap(BitmapButtonName);
			// The colour at (0,0) is treated as background; every pixel of that colour becomes
			// transparent and is later skipped by ConvertColor and the outline trace.
			bitmap.MakeTransparent(bitmap.GetPixel(0, 0));
			Color referenceColor = bitmap.GetPixel(bitmap.Width / 2, bitmap.Height / 2);
			ConvertColor(bitmap, referenceColor, color);
			// The entry is keyed by the requested colour, not the adjusted one ConvertColor may
			// compute, so later lookups for the same BackColor hit the cache.
			var cacheBitmap = new CacheBitmap(bitmap, color);
			cachedBitmaps.Add(cacheBitmap);

			return bitmap;
		}
		#endregion

		#region Button-Image Zeichnen

		/// <summary>
		/// Nine-slice drawing: corners at their native size at each control corner, borders
		/// stretched along the edges and the centre stretched to fill the rest, so any button size
		/// keeps crisp corners.
		/// </summary>
		private void PaintButtonBitmap(Graphics g, bool pushed)
		{
			// Fetched lazily and kept per button until BackColor changes.
			if (buttonBitmap == null)
				buttonBitmap = GetBitmap(BackColor);
			Bitmap bitmap = buttonBitmap;

			// links oben
			g.DrawImage(bitmap, 0, 0, topLeftCorner, GraphicsUnit.Pixel);
			// rechts oben
			g.DrawImage(bitmap, Width - topRightCorner.Width, 0, topRightCorner, GraphicsUnit.Pixel);
			// rechts unten
			g.DrawImage(bitmap, Width - bottomRightCorner.Width, Height - bottomRightCorner.Height, bottomRightCorner, GraphicsUnit.Pixel);
			// links unten
			g.DrawImage(bitmap, 0, Height - bottomRightCorner.Height, bottomLeftCorner, GraphicsUnit.Pixel);

			// The area between the corners in control coordinates; the border slices and centre
			// are stretched to its width and height.
			Rectangle InnerRec = new Rectangle(topLeftCorner.Width, topLeftCorner.Height, Width - topLeftCorner.Width - bottomRightCorner.Width, Height - topLeftCorner.Height - bottomRightCorner.Height);

			// top
			g.DrawImage(bitmap, new Rectangle(InnerRec.Left, 0, InnerRec.Width, topLeftCorner.Height), topBorder, GraphicsUnit.Pixel);
			// right
			g.DrawImage(bitmap, new Rectangle(InnerRec.Right, InnerRec.Top, bottomRightCorner.Width, InnerRec.Height), rightBorder, GraphicsUnit.Pixel);
			// bottom
			g.DrawImage(bitmap, new Rectangle(InnerRec.Left, InnerRec.Bottom, InnerRec.Width, bottomRightCorner.Height), bottomBorder, GraphicsUnit.Pixel);
			// left
			g.DrawImage(bitmap, new Rectangle(0, InnerRec.Top, topLeftCorner.Width, InnerRec.Height), leftBorder, GraphicsUnit.Pixel);
			// center
			g.DrawImage(bitmap, InnerRec, centerArea, GraphicsUnit.Pixel);
		}
		#endregion

		#region Button-Rand Zeichnen

		/// <summary>
		/// Linear blend between two channel values: percent 100 gives color1, 0 gives color2;
		/// color1 255, color2 100, percent 40 gives 100 + 155 * 40 / 100 = 162.
		/// </summary>
		private int FindShade(int color1, int color2, int percent)
		{
			return color2 + ((color1 - color2) * percent) / 100;
		}

		/// <summary>
		/// Mixes percent of colorFrom into colorTo, taking alpha from colorTo and halving it when
		/// colorTo is not fully opaque.
		/// </summary>
		private Color ConvertColor(Color colorFrom, Color colorTo, int percent)
		{
			var alpha = colorTo.A;
			if (alpha < 255)
			{
				alpha /= 2;
			}

			return Color.FromArgb(alpha, FindShade(colorFrom.R, colorTo.R, percent),
					FindShade(colorFrom.G, colorTo.G, percent),
					FindShade(colorFrom.B, colorTo.B, percent));
		}

		/// <summary>
		/// Draws the bevel as concentric outlines from the edge inward, each one less tinted toward
		/// the highlight and shadow colours than the one before, so the edge fades into BackColor.
		/// </summary>
		private void PaintBorders(Graphics g, bool pushed)
		{
			Rectangle rec = ClientRectangle;
			Rectangle InnerRec = rec;
			// InnerRec marks where straight edges meet the corner arcs; it stays fixed while rec
			// shrinks per step.
			InnerRec.Inflate(-CornerRadius, -CornerRadius);
			InnerRec.Width++;
			InnerRec.Height++;

			// Farbstufen
			int[] Stufen;
			Color Light;
			Color Dark;
			// Pressed swaps the colours, black on the top-left and white on the bottom-right, so
			// the button looks sunken.
			if (pushed)
			{
				switch (Style)
				{
					case PosButtonStyle.FlatSquare:
					case PosButtonStyle.FlatRound:
					case PosButtonStyle.FlatDrop:
						// Flat styles use two steps and high styles five or six, giving a thinner
						// or deeper bevel.
						Stufen = new[] { 50, 0 };
						break;
					default:
						Stufen = new[] { 80, 60, 30, 10, 0 };
						break;
				}
				Light = Color.FromArgb(0, 0, 0);
				Dark = Color.FromArgb(255, 255, 255);
			}
			else
			{
				switch (Style)
				{
					case PosButtonStyle.FlatSquare:
					case PosButtonStyle.FlatRound:
					case PosButtonStyle.FlatDrop:
						Stufen = new[] { 50, 10 };
						break;
					default:
						Stufen = new[] { 80, 65, 40, 30, 20, 10 };
						break;
				}
				Light = Color.FromArgb(255, 255, 255);
				Dark = Color.FromArgb(96, 96, 96);
			}

			// Abrundungsdurchmesser
			int Diameter = CornerRadius * 2;

			for (int i = 0; i < Stufen.Length; i++)
			{
				// Farben
				int percent = Stufen[i];
				// Every step but the last uses a 2-pixel pen; since rec shrinks only one pixel per
				// step, neighbouring lines overlap.
				int LineBold = i < Stufen.Length - 1 ? 2 : 1;
				// With BackColor (0,0,200) and percent 80, the light pen is (204,204,244): red and
				// green 0 + 255 * 80 / 100, blue 200 + 55 * 80 / 100.
				Pen LightPen = new Pen(ConvertColor(Light, BackColor, percent), LineBold);
				Pen DarkPen = new Pen(ConvertColor(Dark, BackColor, percent), LineBold);

				// Zeichnen
				switch (Style)
				{
					case PosButtonStyle.FlatSquare:
					case PosButtonStyle.HighSquare:
						g.DrawLine(LightPen, rec.Left, rec.Bottom, rec.Left, rec.Top);
						g.DrawLine(LightPen, rec.Left, rec.Top, rec.Right, rec.Top);
						g.DrawLine(DarkPen, rec.Right, rec.Top, rec.Right, rec.Bottom);
						g.DrawLine(DarkPen, rec.Right, rec.Bottom, rec.Left, rec.Bottom);
						break;
					case PosButtonStyle.FlatRound:
					case PosButtonStyle.HighRound:
						{
							// The top-right and bottom-left arcs are split at 45°, so highlight
							// and shadow meet at the middle of those corners.
							g.DrawLine(LightPen, rec.Left, InnerRec.Bottom, rec.Left, InnerRec.Top);
							g.DrawArc(LightPen, rec.Left, rec.Top, Diameter, Diameter, 180, 90);
							g.DrawLine(LightPen, InnerRec.Left, rec.Top, InnerRec.Right, rec.Top);
							g.DrawArc(LightPen, rec.Right - Diameter, rec.Top, Diameter, Diameter, 270, 45);
							g.DrawArc(DarkPen, rec.Right - Diameter, rec.Top, Diameter, Diameter, 315, 45);
							g.DrawLine(DarkPen, rec.Right, InnerRec.Top, rec.Right, InnerRec.Bottom);
							g.DrawArc(DarkPen, rec.Right - Diameter, rec.Bottom - Diameter, Diameter, Diameter, 0, 90);
							g.DrawLine(DarkPen, InnerRec.Right, rec.Bottom, InnerRec.Left, rec.Bottom);
							g.DrawArc(DarkPen, rec.Left, rec.Bottom - Diameter, Diameter, Diameter, 90, 45);
							g.DrawArc(LightPen, rec.Left, rec.Bottom - Diameter, Diameter, Diameter, 135, 45);
							break;
						}
					case PosButtonStyle.FlatDrop:
					case PosButtonStyle.HighDrop:
						g.DrawLine(LightPen, rec.Left, InnerRec.Bottom, rec.Left, rec.Top);
						g.DrawLine(LightPen, rec.Left, rec.Top, InnerRec.Right, rec.Top);
						g.DrawArc(LightPen, rec.Right - Diameter, rec.Top, Diameter, Diameter, 270, 45);
						g.DrawArc(DarkPen, rec.Right - Diameter, rec.Top, Diameter, Diameter, 315, 45);
						g.DrawLine(DarkPen, rec.Right, InnerRec.Top, rec.Right, rec.Bottom);
						g.DrawLine(DarkPen, rec.Right, rec.Bottom, InnerRec.Left, rec.Bottom);
						g.DrawArc(DarkPen, rec.Left, rec.Bottom - Diameter, Diameter, Diameter, 90, 45);
						g.DrawArc(LightPen, rec.Left, rec.Bottom - Diameter, Diameter, Diameter, 135, 45);
						break;
				}

				LightPen.Dispose();
				DarkPen.Dispose();

				// Nächste, innere Ebene mit tiefer Farbe
				rec.Inflate(-1, -1);
				// The outline moves one pixel inward on each side, so the diameter drops by 2 to
				// keep the arcs concentric.
				Diameter -= 2;
			}
		}
		#endregion

		/// <summary>
		/// True only between a mouse press on this button and the matching release or leave.
		/// </summary>
		private bool pushed;

		/// <summary>
		/// Pressed when set through DrawPushed or held down by the mouse; the paint routines read
		/// this rather than either flag alone.
		/// </summary>
		public bool IsPushed
		{
			get { return DrawPushed || pushed; }
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);

			pushed = true;
			Invalidate();
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			pushed = false;
			Invalidate();

			base.OnMouseUp(e);
		}

		/// <summary>
		/// Clears the press when the pointer leaves but does not call Invalidate, so the pressed
		/// look remains until the next repaint.
		/// </summary>
		protected override void OnMouseLeave(EventArgs e)
		{
			pushed = false;

			base.OnMouseLeave(e);
		}

		#region Button-Text, Image, ... Zeichnen

		/// <summary>
		/// Every output colour channel receives the same weighted sum of input red, green and blue,
		/// with alpha passed through, so a disabled image is drawn in gray.
		/// </summary>
		private readonly ColorMatrix cm = new ColorMatrix
		{
			Matrix00 = 0.3f,
			Matrix01 = 0.3f,
			Matrix02 = 0.3f,
			Matrix03 = 0,
			Matrix04 = 0,
			Matrix10 = .59f,
			Matrix11 = .59f,
			Matrix12 = .59f,
			Matrix13 = 0,
			Matrix14 = 0,
			Matrix20 = .11f,
			Matrix21 = .11f,
			Matrix22 = .11f,
			Matrix23 = 0,
			Matrix24 = 0,
			Matrix30 = 0,
			Matrix31 = 0,
			Matrix32 = 0,
			Matrix33 = 1,
			Matrix34 = 0,
			Matrix40 = 0,
			Matrix41 = 0,
			Matrix42 = 0,
			Matrix43 = 0,
			Matrix44 = 1
		};

		/// <summary>
		/// Computes where the image and caption go inside the client area inset by 3 pixels; images
		/// are shrunk with their aspect ratio kept, and text rectangles are sized from the measured
		/// caption.
		/// </summary>
		private void GetItemsRectangles(Graphics g, bool pushed, out Rectangle imageRect, out Rectangle textRect, out Font font)
		{
			Rectangle Rec = ClientRectangle;
			Rec.Inflate(-3, -3);

			Size SizeImage;
			if (Image != null)
				SizeImage = Image.Size;
			else
				SizeImage = new Size();

			if (imagePosition == ImgPosition.CenterResized)
			{
				// Inflating the size forces the following shrink steps to fit the image to the
				// available area: a 32×16 image in a 94×54 area becomes 32000×16000, then 94×47.
				SizeImage.Width *= 1000;
				SizeImage.Height *= 1000;
			}

			// Width is fitted first and height second, so an image larger than the area keeps its
			// aspect ratio; smaller images stay unscaled except for CenterResized.
			if (SizeImage.Width > Rec.Width)
			{
				SizeImage.Height = SizeImage.Height * Rec.Width / SizeImage.Width;
				SizeImage.Width = Rec.Width;
			}
			if (SizeImage.Height > Rec.Height)
			{
				SizeImage.Width = SizeImage.Width * Rec.Height / SizeImage.Height;
				SizeImage.Height = Rec.Height;
			}


			font = Font;
			// Measured with the control's font, which is also handed back for drawing.
			Size SizeStr = g.MeasureString(Text, font).ToSize();

			imageRect = Rec;
			textRect = Rec;

			switch (imagePosition)
			{
				// Image and caption are stacked and centred as one block, the caption directly
				// below the image and as wide as the area.
				case ImgPosition.Top:
					imageRect = new Rectangle(
						Rec.Left + (Rec.Width - SizeImage.Width) / 2, //links abzüglich halben restlichem leerem Platz
						Rec.Top + ((Rec.Height - SizeImage.Height - SizeStr.Height) / 2), //top abzüglich halben leerem Platz und Text
						SizeImage.Width,  //volle Bildbreite
						SizeImage.Height); //volle Bildhöhe
					textRect = new Rectangle(
						Rec.Left, //abfüllende Schriftbreite links
						imageRect.Bottom, //top platzierung knapp unter Bildformat
						Rec.Width, //abfüllende Schriftbreite
						SizeStr.Height); //volle Schrifthöhe
					break;

				// Image and caption sit side by side and are centred horizontally as one block,
				// the caption right after the image and as tall as the area.
				case ImgPosition.Left:
					imageRect = new Rectangle(
						Rec.Left + ((Rec.Width - SizeImage.Width - SizeStr.Width) / 2), //left platzierung abzüglich halbem restlichem leerem Platz inkl. Text
						Rec.Top + ((Rec.Height - SizeImage.Height) / 2), //top platzierung abzüglich halbem leerem Platz
						SizeImage.Width, //volle Bildbreite
						SizeImage.Height); //volle Bildhöhe
					textRect = new Rectangle(
						imageRect.Right, //right platzierung knapp hinter Bildformat
						Rec.Top, //abfüllende Schrifthöhe oben
						SizeStr.Width, //volle Schriftbreite
						Rec.Height); //abfüllende Schrifthöhe
					break;

				// Mirror of Top: the image is placed from the bottom and the caption directly
				// above it.
				case ImgPosition.Bottom:
					imageRect = new Rectangle(
						Rec.Left + (Rec.Width - SizeImage.Width) / 2, //right platzierung abzüglich halbem restlichem leerem Platz
						Rec.Bottom - SizeImage.Height - ((Rec.Height - SizeImage.Height - SizeStr.Height) / 2),
						SizeImage.Width,  //volle Bildbreite
						SizeImage.Height); //volle Bildhöhe
					textRect = new Rectangle(
						Rec.Left, //abfüllende Schriftbreite links
						imageRect.Top - SizeStr.Height, //bottom platzierung knapp vor Bildformat
						Rec.Width, //abfüllende Schriftbreite rechts
						SizeStr.Height); //volle Schrifthöhe
					break;

				// Mirror of Left: the image is placed from the right and the caption directly
				// before it.
				case ImgPosition.Right:
					imageRect = new Rectangle(
						Rec.Right - SizeImage.Width - ((Rec.Width - SizeImage.Width - SizeStr.Width) / 2), //right platzierung abzüglich halbem restlichem leerem Platz
						Rec.Top + ((Rec.Height - SizeImage.Height) / 2), //top platzierung abzüglich halbem leerem Platz
						SizeImage.Width, //volle Bildbreite
						SizeImage.Height); //volle Bildhöhe
					textRect = new Rectangle(
						imageRect.Left - SizeStr.Width, //Text links platzieren knapp vor dem Bildformat
						Rec.Top, //abfüllende Höhe oben
						SizeStr.Width, //volle Schriftbreite
						Rec.Height); //abfüllende Schrifthöhe
					break;

				// Centre layouts centre the image only; textRect stays the whole inset area, so
				// the caption is drawn centred over the image.
				default:
					imageRect = new Rectangle(
						Rec.Left + ((Rec.Width - SizeImage.Width) / 2), //links abzüglich halbem freiem Platz
						Rec.Top + ((Rec.Height - SizeImage.Height) / 2),//top abzüglich halbem freiem Platz
						SizeImage.Width, //volle Bildbreite
						SizeImage.Height); //volle Bildhöhe
					break;
			}

			if (pushed)
			{
				// Pressed content moves 2 pixels right and down to match the sunken bevel.
				textRect.Offset(2, 2);
				imageRect.Offset(2, 2);
			}
		}

		/// <summary>
		/// Draws the image (gray when disabled), the centred caption, and for a disabled button a
		/// hatch across the whole control.
		/// </summary>
		private void DrawTextImage(Graphics g, bool drawPushed)
		{
			Rectangle SizeImage;
			Rectangle SizeText;

			Font font;
			GetItemsRectangles(g, drawPushed, out SizeImage, out SizeText, out font);

			// Image-Zeichnen
			if (Image != null)
			{
				if (Enabled)
					g.DrawImage(Image, SizeImage);
				else
				{
					// A disabled button draws its image through the gray matrix cm, scaling the
					// whole source image into the computed rectangle.
					var Att = new ImageAttributes();
					Att.SetColorMatrix(cm);
					g.DrawImage(Image, SizeImage,
							0, 0, Image.Width, Image.Height,
							GraphicsUnit.Pixel, Att);
					Att.Dispose();
				}
			}


			// Text zeichnen
			Brush brush = new SolidBrush(ForeColor);
			var format = new StringFormat()
			{
				Alignment = StringAlignment.Center,
				LineAlignment = StringAlignment.Center
			};
			// Centring both ways means the caption sits in the middle of its rectangle whichever
			// layout produced it.
			g.DrawString(Text, font, brush, SizeText, format);
			brush.Dispose();
			format.Dispose();

			// Disabled-Hatch
			if (!Enabled)
			{
				// The hatch covers the whole control, image and text included, after everything
				// else is drawn.
				brush = new HatchBrush(HatchStyle.Percent30, Color.FromArgb(196, 32, 0, 0), Color.Transparent);
				g.FillRectangle(brush, 0, 0, Width, Height);
				brush.Dispose();
			}
		}
		#endregion

		private bool _drawInvalid;
		/// <summary>
		/// Hidden from the property grid; nothing here reads it.
		/// </summary>
		[Browsable(false)]
		public object ObjectLink;

		/// <summary>
		/// Set to show the placeholder look with the red cross; assigning the current value causes
		/// no repaint.
		/// </summary>
		public override bool DrawInvalid
		{
			get { return _drawInvalid; }
			set
			{
				if (_drawInvalid != value)
				{
					_drawInvalid = value;
					Invalidate();
				}
			}
		}

		/// <summary>
		/// Goes through PosButtonBase.Visible, so the stored visibility is updated along with the
		/// real one.
		/// </summary>
		public void SetVisible(bool visible)
		{
			Visible = visible;
		}
	}
}
