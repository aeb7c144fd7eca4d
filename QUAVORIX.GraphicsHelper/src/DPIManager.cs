using System.Drawing;
using System.Windows.Forms;

namespace QUAVORIX.GraphicsHelper
{
    /// <summary>
    /// Screen resolution of the machine the program runs on. Layouts are stored in pixels for 96
    /// DPI; with ApplyDPI set, fonts are created so that text keeps its pixel size at any DPI.
    /// </summary>
    public static class DPIManager
    {
        private static float dpiX;
        private static float dpiY;

        /// <summary>
        /// Whether fonts are corrected for the screen resolution (the till's ini ApplyDPI, default
        /// yes; the Admin turns it off).
        /// </summary>
        public static bool ApplyDPI = true;

        public static float CurrentDPIX
        {
            get { ReadDPI(); return dpiX; }
        }

        public static float CurrentDPIY
        {
            get { ReadDPI(); return dpiY; }
        }

        /// <summary>
        /// Bounds of the primary screen.
        /// </summary>
        public static Rectangle ScreenBounds
        {
            get { return Screen.PrimaryScreen.Bounds; }
        }

        /// <summary>
        /// Factor that turns a size meant for 96 DPI into the one for this screen: 1 when ApplyDPI
        /// is off.
        /// </summary>
        internal static float FontScale
        {
            get { return ApplyDPI ? 96f / CurrentDPIY : 1f; }
        }

        private static void ReadDPI()
        {
            if (dpiX > 0)
            {
                return;
            }
            using (Graphics g = Graphics.FromHwnd(System.IntPtr.Zero))
            {
                dpiX = g.DpiX > 0 ? g.DpiX : 96f;
                dpiY = g.DpiY > 0 ? g.DpiY : 96f;
            }
        }
    }
}
