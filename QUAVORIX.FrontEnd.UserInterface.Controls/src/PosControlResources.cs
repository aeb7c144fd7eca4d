/*
 * Holds a fixed set of encoded images as static byte arrays and hands each one out as a GDI+
 * Bitmap through a matching public getter. Every getter passes its own array to one private
 * helper, which wraps the bytes in a MemoryStream and decodes them. No Bitmap is cached, so each
 * call yields an independent object. The arrays are static readonly, so they can only be assigned
 * in a static initializer or static constructor of this partial class. They must hold data GDI+
 * can decode before any getter is called.
 */
using System.Drawing;
using System.IO;

namespace QUAVORIX.FrontEnd.UserInterface.Controls
{
    public static partial class PosControlResources
    {
        /// <summary>
        /// Each array is read only by its own getter. The readonly modifier fixes which array a
        /// field refers to, but not the bytes inside it, so changing an element would change every
        /// Bitmap decoded from it afterwards.
        /// </summary>
        private static readonly byte[] PageDN;
        private static readonly byte[] PageUP;
        private static readonly byte[] LineDN;
        private static readonly byte[] LineUP;
        private static readonly byte[] Close;
        private static readonly byte[] Printer;
        private static readonly byte[] SelectAll;
        private static readonly byte[] CollapsedTree;
        private static readonly byte[] ExpandedTree;
        private static readonly byte[] NotOwner;
        private static readonly byte[] OK;
        private static readonly byte[] OK_big;
        private static readonly byte[] Smile;
        private static readonly byte[] Preview;
        private static readonly byte[] Backspace;
        private static readonly byte[] ShiftUp;
        private static readonly byte[] SmallDown;
        private static readonly byte[] SmallUp;
        private static readonly byte[] Esc;
        private static readonly byte[] Enter;
        private static readonly byte[] ListboxStatus_Loading1;
        private static readonly byte[] ListboxStatus_Loading2;
        private static readonly byte[] ListboxStatus_Offline;
        private static readonly byte[] ListboxStatus_DBOffline;
        private static readonly byte[] ListboxStatus_P2POffline;
        private static readonly byte[] ListboxStatus_OK;
        private static readonly byte[] NavigateLeft;
        private static readonly byte[] NavigateRight;
        private static readonly byte[] Device_DbConnection;
        private static readonly byte[] Device_Drawer;
        private static readonly byte[] Device_EFT;
        private static readonly byte[] Device_FiscalPrinter;
        private static readonly byte[] Device_P2P;
        private static readonly byte[] Device_Plugin;
        private static readonly byte[] Device_Printer;

        #region Bild einlesen
        /// <summary>
        /// Decodes imageData into a new Bitmap. A null array makes the MemoryStream constructor
        /// throw ArgumentNullException, and bytes that are not a recognised image format make the
        /// Bitmap constructor throw ArgumentException.
        /// </summary>
        private static Bitmap GetBitmap(byte[] imageData)
        {
            // The stream is not disposed here because GDI+ may keep reading from the source stream
            // for as long as the Bitmap exists. Disposing it at this point could make later
            // drawing or saving of the image fail.
            return new Bitmap(new MemoryStream(imageData));
        }
        #endregion

        #region Returnroutinen
        /// <summary>
        /// Returns a fresh Bitmap on every call, so the caller owns it and should dispose it when
        /// done. Calling this repeatedly without disposing the results keeps one GDI+ image alive
        /// per call.
        /// </summary>
        public static Bitmap GetPageDN()
        {
            return GetBitmap(PageDN);
        }

        public static Bitmap GetPageUP()
        {
            return GetBitmap(PageUP);
        }
        
        public static Bitmap GetLineDN()
        {
            return GetBitmap(LineDN);
        }

        public static Bitmap GetLineUP()
        {
            return GetBitmap(LineUP);
        }

        public static Bitmap GetClose()
        {
            return GetBitmap(Close);
        }

        public static Bitmap GetPrinter()
        {
            return GetBitmap(Printer);
        }

        public static Bitmap GetPreview()
        {
            return GetBitmap(Preview);
        }

        public static Bitmap GetSelectAll()
        {
            return GetBitmap(SelectAll);
        }

        public static Bitmap GetCollapsedTree()
        {
            return GetBitmap(CollapsedTree);
        }

        public static Bitmap GetExpandedTree()
        {
            return GetBitmap(ExpandedTree);
        }

        public static Bitmap GetNotOwner()
        {
            return GetBitmap(NotOwner);
        }

        public static Bitmap GetOK()
        {
            return GetBitmap(OK);
        }

        /// <summary>
        /// Decodes a separate array from GetOK, so the large and normal images differ only in their
        /// stored data and no scaling happens in code.
        /// </summary>
        public static Bitmap GetOK_big()
        {
            return GetBitmap(OK_big);
        }

        public static Bitmap GetSmile()
        {
            return GetBitmap(Smile);
        }
        
        public static Bitmap GetBackspace()
        {
            return GetBitmap(Backspace);
        }
        
        public static Bitmap GetShiftUp()
        {
            return GetBitmap(ShiftUp);
        }

        public static Bitmap GetSmallDown()
        {
            return GetBitmap(SmallDown);
        }

        public static Bitmap GetSmallUp()
        {
            return GetBitmap(SmallUp);
        }
        
        public static Bitmap GetEsc()
        {
            return GetBitmap(Esc);
        }

        public static Bitmap GetEnter()
        {
            return GetBitmap(Enter);
        }

        /// <summary>
        /// The two loading images come from two separate arrays, and each call decodes anew.
        /// Alternating between them by calling these getters therefore creates a new Bitmap on
        /// every switch, not a reuse of an earlier one.
        /// </summary>
        public static Bitmap GetListboxStatus_Loading1()
        {
            return GetBitmap(ListboxStatus_Loading1);
        }

        public static Bitmap GetListboxStatus_Loading2()
        {
            return GetBitmap(ListboxStatus_Loading2);
        }

        public static Bitmap GetListboxStatus_Offline()
        {
            return GetBitmap(ListboxStatus_Offline);
        }

        public static Bitmap GetListboxStatus_DBOffline()
        {
            return GetBitmap(ListboxStatus_DBOffline);
        }

        public static Bitmap GetListboxStatus_P2POffline()
        {
            return GetBitmap(ListboxStatus_P2POffline);
        }

        public static Bitmap GetListboxStatus_OK()
        {
            return GetBitmap(ListboxStatus_OK);
        }        
        
        public static Bitmap GetNavigateLeft()
        {
            return GetBitmap(NavigateLeft);
        }
        
        public static Bitmap GetNavigateRight()
        {
            return GetBitmap(NavigateRight);
        }

        public static Bitmap GetDevice_DbConnection()
        {
            return GetBitmap(Device_DbConnection);
        }

        public static Bitmap GetDevice_Drawer()
        {
            return GetBitmap(Device_Drawer);
        }

        public static Bitmap GetDevice_EFT()
        {
            return GetBitmap(Device_EFT);
        }

        public static Bitmap GetDevice_FiscalPrinter()
        {
            return GetBitmap(Device_FiscalPrinter);
        }

        public static Bitmap GetDevice_P2P()
        {
            return GetBitmap(Device_P2P);
        }

        public static Bitmap GetDevice_Plugin()
        {
            return GetBitmap(Device_Plugin);
        }

        /// <summary>
        /// Like every other getter, this adds no checks of its own, so any failure for a null or
        /// undecodable array surfaces from GetBitmap.
        /// </summary>
        public static Bitmap GetDevice_Printer()
        {
            return GetBitmap(Device_Printer);
        }
        #endregion
    }
}
