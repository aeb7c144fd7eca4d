using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace QUAVORIX.FrontEnd.UserInterface.Controls
{
    /// <summary>
    /// Image data behind the getters. The original pictures are not at hand: every image is a
    /// blank (transparent) placeholder of the size its control expects.
    /// </summary>
    public static partial class PosControlResources
    {
        static PosControlResources()
        {
            byte[] small = Blank(16);
            byte[] button = Blank(32);
            PageDN = PageUP = LineDN = LineUP = Close = Printer = SelectAll = button;
            CollapsedTree = ExpandedTree = NotOwner = Smile = OK = small;
            OK_big = Preview = Backspace = ShiftUp = Esc = Enter = button;
            SmallDown = SmallUp = small;
            ListboxStatus_Loading1 = ListboxStatus_Loading2 = ListboxStatus_Offline = ListboxStatus_DBOffline = button;
            ListboxStatus_P2POffline = ListboxStatus_OK = NavigateLeft = NavigateRight = button;
            Device_DbConnection = Device_Drawer = Device_EFT = Device_FiscalPrinter = Device_P2P = Device_Plugin = Device_Printer = button;
        }

        /// <summary>
        /// PNG bytes of a transparent square of the given side.
        /// </summary>
        private static byte[] Blank(int side)
        {
            using (Bitmap bitmap = new Bitmap(side, side, PixelFormat.Format32bppArgb))
            using (MemoryStream stream = new MemoryStream())
            {
                bitmap.Save(stream, ImageFormat.Png);
                return stream.ToArray();
            }
        }
    }
}
