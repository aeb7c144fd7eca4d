using System;
using System.Runtime.InteropServices;

namespace QUAVORIX.FrontEnd.DeviceManager.MettlerVCO
{
    /// <summary>
    /// Calls into the device library of the Mettler VCO point of sale (vco.dll, installed with the
    /// machine): its receipt printer on LPT1, cash drawer, customer display and scale.
    /// </summary>
    public static class Vco
    {
        private const string Library = "vco.dll";

        /// <summary>1 when the drawer is open.</summary>
        [DllImport(Library)]
        public static extern int GetCashDrawer();

        [DllImport(Library)]
        public static extern int OpenCashDrawer();

        /// <summary>Handle of the printer port, IntPtr.Zero when it cannot be opened.</summary>
        [DllImport(Library)]
        public static extern IntPtr UC_Lpt1Open();

        [DllImport(Library)]
        public static extern void UC_Lpt1Close(IntPtr handle);

        /// <summary>Bit 0 communication error, bit 1 paper out, bit 2 fault, bit 3 busy.</summary>
        [DllImport(Library)]
        public static extern int UC_Lpt1GetState(IntPtr handle);

        [DllImport(Library)]
        public static extern bool UC_Lpt1Write(IntPtr handle, byte[] data, int length);

        [DllImport(Library)]
        public static extern bool UC_Lpt1Read(IntPtr handle, byte[] data, ref int length);

        /// <summary>Writes one line (1 or 2) of the customer display.</summary>
        [DllImport(Library, CharSet = CharSet.Ansi)]
        public static extern int UC_DisplayWrite(int line, string text);

        /// <summary>
        /// Reads the scale: the weight in grams and its state (0 stable, 1 in motion, other values
        /// errors). Returns 0 when the scale answered.
        /// </summary>
        [DllImport(Library)]
        public static extern int UC_ScaleRead(out int grams, out int state);
    }
}
