/*
 * Keeps a tree of controls, each drawing into its own FrameBuffer bitmap sized to its Bounds, with
 * positions relative to Owner and children listed in RemoteControls. Paint fills the background,
 * copying the owner's pixels when BackColor is transparent, and then paints the visible children.
 * Refresh runs Paint on the terminal thread and, when the pixels changed, sends the buffer to
 * TerminalManager at the control's absolute origin. CheckMouse routes a point down the tree,
 * converting it to local coordinates at each level.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;
using System.Threading;
using System.Windows.Forms;
using QUAVORIX.Debug;

namespace QUAVORIX.FrontEnd.Terminal
{
	#region RemoteControl
	public class RemoteControl
	{
		private delegate void SimpleMethodDelegate();
		/// <summary>
		/// Retries Graphics.FromImage every 10 ms while it throws and rethrows after 102 failed
		/// attempts, about one second of waiting. Each call returns a new Graphics that the caller
		/// must dispose.
		/// </summary>
		protected Graphics G
		{
			get
			{
				int count = 0;
				while (true)
				{
					try
					{
						return Graphics.FromImage(FrameBuffer);
					}
					catch
					{
						if (count > 100)
						{
							throw;
						}
						Thread.Sleep(10);
					}
					count++;
				}
			}
		}
		/// <summary>
		/// 16-bit frame buffers, except under Mono, whose GDI+ cannot draw into them.
		/// </summary>
		internal static readonly PixelFormat bitmapPixelFormat = Type.GetType("Mono.Runtime") == null ? PixelFormat.Format16bppRgb565 : PixelFormat.Format32bppRgb;
		public Bitmap FrameBuffer;
		/// <summary>
		/// Assigning allocates a buffer of at least 1 by 1 pixel, so a zero size still gives a
		/// drawable bitmap. It then disposes the old buffer and calls OnResize, so overrides can
		/// already draw into the new one. ClientRectangle keeps the unclamped size.
		/// </summary>
		public Rectangle Bounds
		{
			get { return bounds; }
			set
			{
				bounds = value;
				Bitmap oldFrameBuffer = FrameBuffer;
				FrameBuffer = new Bitmap(Math.Max(bounds.Width, 1), Math.Max(bounds.Height, 1), bitmapPixelFormat);
				if (oldFrameBuffer != null)
				{
					oldFrameBuffer.Dispose();
				}
				rect = new Rectangle(0, 0, bounds.Width, bounds.Height);
				OnResize();
			}
		}
		public Rectangle ClientRectangle
		{
			get { return rect; }
		}
		/// <summary>
		/// Scales from a 240 by 320 grid to the terminal size, so with a 480 by 640 terminal, (10,
		/// 20, 30, 40) becomes (20, 40, 60, 80).
		/// </summary>
		public Rectangle ScaledRectangle(int x, int y, int width, int heigth)
		{
			float factorX = TerminalManager.Width / 240f;
			float factorY = TerminalManager.Height / 320f;
			return new Rectangle(Convert.ToInt32(x * factorX), Convert.ToInt32(y * factorY), Convert.ToInt32((width) * factorX), Convert.ToInt32((heigth) * factorY));
		}
		public float FontFactor { get { return TerminalManager.FontFactor; } }
		public int Width
		{
			get
			{
				return bounds.Width;
			}
			set
			{
				if (Bounds.Width != value)
				{
					Bounds = new Rectangle(Bounds.Left, Bounds.Top, value, Bounds.Height);
				}
			}
		}
		public int Height
		{
			get
			{
				return bounds.Height;
			}
			set
			{
				if (Bounds.Height != value)
				{
					Bounds = new Rectangle(Bounds.Left, Bounds.Top, Bounds.Width, value);
				}
			}
		}
		/// <summary>
		/// Only moves the control: bounds is edited directly, so no new buffer, OnResize or refresh
		/// follows.
		/// </summary>
		public int Left
		{
			get
			{
				return bounds.Left;
			}
			set
			{
				bounds.X = value;
			}
		}
		public int Top
		{
			get
			{
				return bounds.Top;
			}
			set
			{
				bounds.Y = value;
			}
		}
		public int Bottom
		{
			get
			{
				return bounds.Top + bounds.Height;
			}
		}
		public int Right
		{
			get
			{
				return bounds.Left + bounds.Width;
			}
		}
		protected virtual void OnResize() { }

		/// <summary>
		/// Adds each owner's location up the chain, so a control at (5, 5) in a panel at (10, 20)
		/// on a form at (0, 30) gives (15, 55).
		/// </summary>
		public Point AbsoluteOrigin
		{
			get
			{
				Point point = Bounds.Location;
				for (RemoteControl parent = Owner; parent != null; parent = parent.Owner)
				{
					point.Offset(parent.Bounds.Location);
				}
				return point;
			}
		}
		public virtual Color BackColor
		{
			get
			{
				return backColor;
			}
			set
			{
				backColor = value;
			}
		}
		public virtual Color ForeColor
		{
			get
			{
				return foreColor;
			}
			set
			{
				foreColor = value;
			}
		}
		public int BorderWidth
		{
			get
			{
				switch (BorderStyle)
				{
					case BorderStyles.BorderThin:
						return 1;
					case BorderStyles.Border3D:
						return 2;
					case BorderStyles.BorderThick:
						return 3;
					case BorderStyles.None:
					default:
						return 0;
				}
			}
		}
		private Rectangle bounds;
		private Rectangle rect;
		public BorderStyles BorderStyle = BorderStyles.None;
		private Color backColor = Color.Transparent;
		private Color foreColor = Color.Black;
		public List<RemoteControl> RemoteControls;
		public RemoteControl Owner;
		public event MouseEventHandler MouseDown;
		public event EventHandler Click;
		public string Name { get; set; }

		internal RemoteForm OwnerForm
		{
			get
			{
				RemoteControl obj = this;
				do
				{
					if (obj is RemoteForm)
					{
						return (RemoteForm)obj;
					}
					obj = obj.Owner;
				} while (obj != null);
				return null;
			}
		}
		private string text;
		public string Text
		{
			get
			{
				return text;
			}
			set
			{
				if (value == null)
				{
					value = "";
				}
				if (text == null)
				{
					text = "";
				}
				// While the current text contains '#', even an equal value repaints, and
				// forceRefresh makes Refresh send the buffer without comparing it.
				if (text.Contains("#"))
				{
					forceRefresh = true;
				}
				if (text != value || forceRefresh)
				{
					text = value;
					Refresh();
				}
			}
		}
		private bool forceRefresh = false;
		private bool visible;
		/// <summary>
		/// Repaints the owner only on a real change and only when there is an owner.
		/// </summary>
		public virtual bool Visible
		{
			get
			{
				return visible;
			}
			set
			{
				bool oldVisible = visible;
				visible = value;
				if (visible != oldVisible && Owner != null)
				{
					Owner.Refresh();
				}
			}
		}
		/// <summary>
		/// True only if every control up to the first RemoteForm is visible and has a non-zero
		/// size; a chain that ends without a form gives false.
		/// </summary>
		public bool VisibleInForm
		{
			get
			{
				RemoteControl obj = this;
				while (obj.Visible && obj.Bounds.Width > 0 && obj.Bounds.Height > 0)
				{
					if (obj is RemoteForm)
					{
						return obj.Visible;
					}
					obj = obj.Owner;
					if (obj == null)
					{
						break;
					}
				}
				return false;
			}
		}
		public bool Enabled;
		public RemoteControl()
		{
			RemoteControls = new List<RemoteControl>();
			Visible = true;
			Enabled = true;
		}

		/// <summary>
		/// A transparent control copies the owner's pixels under its Bounds, so the owner must be
		/// painted first; otherwise BackColor fills the buffer. Fill errors are logged, and the
		/// border is still drawn.
		/// </summary>
		protected void FillBackground()
		{
			using (Graphics g = G)
			{
				if (g == null) return;
				try
				{
					if (BackColor == Color.Transparent && Owner != null)
					{
						g.DrawImage(Owner.FrameBuffer, ClientRectangle, Bounds, GraphicsUnit.Pixel);
					}
					else
					{
						using (SolidBrush backBrush = new SolidBrush(BackColor))
						{
							g.FillRectangle(backBrush, ClientRectangle);
						}
					}
				}
				catch (Exception ex)
				{
					Trace.LogException(ex, "Exception cought", false);
				}
				switch (BorderStyle)
				{
					case BorderStyles.BorderThin:
					{
						using (Pen pen = new Pen(ForeColor))
						{
							g.DrawRectangle(pen, new Rectangle(0, 0, Bounds.Width - 1, Bounds.Height - 1));
						}
						break;
					}
					case BorderStyles.BorderThick:
					{
						using (Pen pen = new Pen(ForeColor, 3))
						{
							g.DrawRectangle(pen, new Rectangle(0, 0, Bounds.Width - 1, Bounds.Height - 1));
						}
						break;
					}
					case BorderStyles.Border3D:
					{
						using (Pen lightOuter = new Pen(Color.FromArgb(80, 80, 80)))
						using (Pen lightInner = new Pen(Color.FromArgb(130, 130, 130)))
						using (Pen darkInner = new Pen(Color.FromArgb(190, 190, 190)))
						using (Pen darkOuter = new Pen(Color.FromArgb(240, 240, 240)))
						{
							// Draws two one-pixel rings, with darker grays on the left and top
							// edges and lighter ones on the right and bottom.
							g.DrawLine(lightInner, 0, Height - 1, 0, 0);
							g.DrawLine(lightOuter, 1, Height - 2, 1, 1);
							g.DrawLine(lightInner, 0, 0, Width - 1, 0);
							g.DrawLine(lightOuter, 1, 1, Width - 2, 1);
							g.DrawLine(darkOuter, Width - 1, 0, Width - 1, Height - 1);
							g.DrawLine(darkInner, Width - 2, 1, Width - 2, Height - 2);
							g.DrawLine(darkOuter, Width - 1, Height - 1, 0, Height - 1);
							g.DrawLine(darkInner, Width - 2, Height - 2, 1, Height - 2);
						}
						break;
					}
				}
			}
		}
		/// <summary>
		/// x and y are in the owner's coordinates, and a hidden or disabled control returns false
		/// without asking its children. Inside the bounds, the point is made local and offered to
		/// children from last to first, the reverse of Paint order. If no child claims it, this
		/// control raises MouseDown or Click. True means the point was consumed.
		/// </summary>
		public bool CheckMouse(int x, int y, bool down)
		{
			if (!Visible || !Enabled)
			{
				return false;
			}
			if (Bounds.Contains(x, y))
			{
				x-= bounds.X;
				y-= bounds.Y;
				for (int i = RemoteControls.Count - 1; i >= 0; i--)
				{
					if (RemoteControls[i].CheckMouse(x, y, down))
					{
						return true;
					}
				}
				if (down)
				{
					OnMouseDown(x, y);
				}
				else
				{
					OnMouseUp(x, y);
				}
				return true;
			}
			return false;
		}
		protected virtual void OnMouseDown(int x, int y)
		{
			if (MouseDown != null)
			{
				MouseDown(this, new MouseEventArgs(MouseButtons.Left, 1, x, y, 0));
			}
		}
		/// <summary>
		/// Any release inside the control raises Click, wherever the press began.
		/// </summary>
		protected virtual void OnMouseUp(int x, int y)
		{
			if (Click != null)
			{
				Click(this, new EventArgs());
			}
		}

		/// <summary>
		/// Off the terminal thread, the call re-runs itself through TerminalManager.Invoke.
		/// Controls whose type name does not end in "Form" snapshot the buffer, repaint, and skip
		/// sending when the pixels are unchanged and forceRefresh is clear. Forms always repaint
		/// and send.
		/// </summary>
		public virtual void Refresh()
		{
			if (VisibleInForm)
			{
				if (TerminalManager.InvokeRequired)
				{
					TerminalManager.Invoke(new SimpleMethodDelegate(Refresh), null);
					return;
				}
				if (!GetType().Name.EndsWith("Form"))
				{
					Bitmap bmpBefore;
					try
					{
						bmpBefore = new Bitmap(FrameBuffer);
					}
					catch
					{
						bmpBefore = new Bitmap(Width, Height, bitmapPixelFormat);
					}
					try
					{
						Paint();
						if (!forceRefresh && CompareBitmaps(bmpBefore, FrameBuffer)) return;
					}
					finally
					{
						bmpBefore.Dispose();
					}
				}
				else
				{
					Paint();
				}
				Point location = AbsoluteOrigin;
				TerminalManager.RefreshClient(location.X, location.Y, FrameBuffer, OwnerForm);
			}
			else if (FrameBuffer != null)
			{
				FrameBuffer.SetPixel(0, 0, Color.FromArgb(33, 66, 99));
			}

			forceRefresh = false;
		}
		/// <summary>
		/// Compares the SHA-256 hashes of the ImageConverter byte encodings of both bitmaps. Any
		/// exception counts as different, so Refresh then sends the buffer.
		/// </summary>
		private bool CompareBitmaps(Bitmap bmp1, Bitmap bmp2)
		{
			try
			{
				ImageConverter converter = new ImageConverter();
				byte[] bmp1Bytes = (byte[])converter.ConvertTo(bmp1, typeof(byte[]));
				byte[] bmp2Bytes = (byte[])converter.ConvertTo(bmp2, typeof(byte[]));
				if (bmp1Bytes.Length != bmp1Bytes.Length)
					return false;

				SHA256Managed sha1 = new SHA256Managed();
				byte[] bmp1Hash = sha1.ComputeHash(bmp1Bytes);
				byte[] bmp2Hash = sha1.ComputeHash(bmp2Bytes);
				if (bmp1Hash.Length != bmp2Hash.Length)
					return false;

				for (int i = 0; i < bmp1Hash.Length; i++)
					if (bmp1Hash[i] != bmp2Hash[i])
						return false;

				return true;
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// Each child paints its own FrameBuffer; RemoteImage, for one, copies its pixels into the
		/// owner's buffer through PaintControl.
		/// </summary>
		public virtual void Paint()
		{
			FillBackground();
			for (int i = 0; i < RemoteControls.Count; i++)
			{
				if (RemoteControls[i].Visible)
				{
					RemoteControls[i].Paint();
				}
			}
		}
		/// <summary>
		/// There is no duplicate check, so a control added twice is painted and hit-tested twice.
		/// </summary>
		public void AddControl(RemoteControl control)
		{
			control.Owner = this;
			RemoteControls.Add(control);
		}
		public void RemoveControl(RemoteControl control)
		{
			RemoteControls.Remove(control);
		}
		/// <summary>
		/// Tries the unscaled blit up to 10 times, pausing 100 ms after each logged failure, and
		/// then gives up without throwing.
		/// </summary>
		internal void PaintControl(Point location, Bitmap bmp)
		{
			for (int i = 0; i < 10; i++)
			{
				try
				{
					using (Graphics g = G)
					{
						g.DrawImageUnscaled(bmp, location);
					}
				}
				catch (Exception ex)
				{
					Trace.LogException(ex, false);
					Thread.Sleep(100);
					continue;
				}
				break;
			}
		}
		/// <summary>
		/// The resource name is the assembly's simple name, a dot and bitmapName, so assembly A and
		/// "img.bmp" give "A.img.bmp". Returns null when no such resource exists.
		/// </summary>
		protected Bitmap GetTerminalBitmap(string bitmapName, Assembly assembly)
		{
			if (assembly == null)
			{
				assembly = Assembly.GetExecutingAssembly();
			}
			string completeName = assembly.GetName().Name + "." + bitmapName;
			Stream inStream = assembly.GetManifestResourceStream(completeName);
			if (inStream != null)
			{
				Bitmap bmp = new Bitmap(inStream);
				bmp.MakeTransparent();
				return bmp;
			}
			return null;
		}

		protected Icon GetTerminalIcon(string bitmapName, Assembly assembly)
		{
			if (assembly == null)
			{
				assembly = Assembly.GetExecutingAssembly();
			}
			string completeName = assembly.GetName().Name + "." + bitmapName;
			Stream inStream = assembly.GetManifestResourceStream(completeName);
			if (inStream != null)
			{
				return new Icon(inStream);
			}
			return null;
		}

		/// <summary>
		/// Only direct RemoteButton children are re-enabled; deeper descendants keep their state.
		/// </summary>
		protected void Clean()
		{
			Enabled = true;
			foreach (RemoteControl c in RemoteControls)
			{
				RemoteButton b = c as RemoteButton;
				if (b != null)
				{
					b.Enabled = true;
				}
			}
		}
	}
	#endregion RemoteControl
}
