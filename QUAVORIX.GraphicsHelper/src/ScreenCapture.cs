using System;
using System.Runtime.InteropServices;
using System.Drawing;

namespace QUAVORIX.GraphicsHelper
{
    /// <summary>
    /// Copies screen pixels through GDI; each handle is released in reverse order of creation.
    /// </summary>
    public class ScreenCapture
    {
        public Image CaptureScreen()
        {
            // Captures the whole primary desktop window.
            return CaptureWindow(Win32.GetDesktopWindow());
        }
        // Mono's DrawToBitmap draws a control without its children: each shown child is drawn
        // over its parent, the bottom one first.
        private static void DrawWindow(System.Windows.Forms.Control control, Bitmap image, Point location)
        {
            control.DrawToBitmap(image, new Rectangle(location, control.Size));
            for (int i = control.Controls.Count - 1; i >= 0; i--)
                if (control.Controls[i].Visible)
                    DrawWindow(control.Controls[i], image, new Point(location.X + control.Controls[i].Left, location.Y + control.Controls[i].Top));
        }
        // The window being drawn into a capture.
        [ThreadStatic] static System.Windows.Forms.Control drawing;
        public static Image CaptureWindow(IntPtr handle)
        {
            // Mono has no user32 window DCs: the window draws itself into the image (a copy of the
            // screen held what was still shown over it, a dialog just closed, a part off the screen).
            if (Environment.OSVersion.Platform != PlatformID.Win32NT)
            {
                var window = System.Windows.Forms.Control.FromHandle(handle);
                // Asked again by the window's own Paint handler, which the drawing below raises:
                // the image being drawn is the capture, so this nested call gives none.
                if (window == drawing)
                    return null;
                var image = new Bitmap(Math.Max(1, window.Width), Math.Max(1, window.Height));
                drawing = window;
                try { DrawWindow(window, image, Point.Empty); }
                finally { drawing = null; }
                return image;
            }
            // GetWindowDC includes the non-client area, so the size comes from GetWindowRect
            // rather than the client rectangle.
            var hdcSrc = Win32.GetWindowDC(handle);
            Win32.RECT windowRect = new Win32.RECT();
            windowRect = new Win32.RECT();
            Win32.GetWindowRect(handle, ref windowRect);
            int width = windowRect.right - windowRect.left;
            int height = windowRect.bottom - windowRect.top;
            var hdcDest = Win32.CreateCompatibleDC(hdcSrc);
            var hBitmap = Win32.CreateCompatibleBitmap(hdcSrc, width, height);
            var hOld = Win32.SelectObject(hdcDest, hBitmap);
            Win32.BitBlt(hdcDest, 0, 0, width, height, hdcSrc, 0, 0, Win32.SRCCOPY);
            // The original bitmap must be selected back before DeleteDC, otherwise the DC would
            // still own hBitmap when it is deleted.
            Win32.SelectObject(hdcDest, hOld);
            Win32.DeleteDC(hdcDest);
            Win32.ReleaseDC(handle, hdcSrc);
            // FromHbitmap copies the pixels into a managed image, which is why the GDI bitmap can
            // be deleted right after.
            var img = System.Drawing.Image.FromHbitmap(hBitmap);
            Win32.DeleteObject(hBitmap);
            return img;
        }

        static class Win32
        {
            [DllImport("gdi32.dll", EntryPoint = "BitBlt")]
            public static extern bool BitBlt(IntPtr hObject, int nXDest, int nYDest, int nWidth, int nHeight, IntPtr hObjectSource, int nXSrc, int nYSrc, int dwRop);
            [DllImport("gdi32.dll", EntryPoint = "CreateCompatibleBitmap")]
            public static extern IntPtr CreateCompatibleBitmap(IntPtr hDC, int nWidth, int nHeight);
            [DllImport("gdi32.dll", EntryPoint = "CreateCompatibleDC")]
            public static extern IntPtr CreateCompatibleDC(IntPtr hDC);
            [DllImport("gdi32.dll", EntryPoint = "DeleteDC")]
            public static extern bool DeleteDC(IntPtr hDC);
            [DllImport("gdi32.dll", EntryPoint = "DeleteObject")]
            public static extern bool DeleteObject(IntPtr hObject);
            [DllImport("gdi32.dll", EntryPoint = "SelectObject")]
            public static extern IntPtr SelectObject(IntPtr hDC, IntPtr hObject);
            [DllImport("user32.dll", EntryPoint = "GetWindowDC")]
            public static extern IntPtr GetWindowDC(IntPtr hWnd);
            [DllImport("user32.dll", EntryPoint = "ReleaseDC")]
            public static extern IntPtr ReleaseDC(IntPtr hWnd, IntPtr hDC);
            [DllImport("user32.dll", EntryPoint = "GetDesktopWindow")]
            public static extern IntPtr GetDesktopWindow();
            [DllImport("user32.dll", EntryPoint = "GetWindowRect")]
            public static extern bool GetWindowRect(IntPtr hWnd, ref RECT rect);
            public struct RECT
            {
                public int left;
                public int top;
                public int right;
                public int bottom;
                public int width { get { return right - left; } }
                public int height { get { return bottom - top; } }
            }
            public const Int32 SRCCOPY = 0x00CC0020;
        }
    }
}
