/*
 * Declares a printer with Print and PrintSyncronous calls, enabled, ready and near-paper-end
 * state, bitmap storage, and a PrinterUnavailable event for callers to subscribe to.
 */
using System;

namespace QUAVORIX.FrontEnd.Devices.Interfaces
{
    public delegate void JournalCallback(string line, bool showTime);

    /// <summary>
    /// PrintEvent hands back a reply through the out answer parameter alongside its bool result.
    /// </summary>
    public delegate bool PrintEvent(string job, string printerIni, string address, out string answer);

    public interface IPrinter
    {
        void Print(string data);

        void PrintSyncronous(string data);

        bool IsEnabled
        { get; }

        void Enable();

        void Close();

        bool NearPaperEnd
        { get; }

        bool IsReady
        { get; }

        bool StoreBitmaps(System.Drawing.Bitmap[] bitmaps);
        
        event EventHandler PrinterUnavailable;
    }
}
