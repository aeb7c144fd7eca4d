/*
 * Declares a barcode reader that raises BarcodeEvent with barcode data and can be enabled,
 * disabled, closed, sent commands and fed key presses by scancode.
 */
using QUAVORIX.Utilities;

namespace QUAVORIX.FrontEnd.Devices.Interfaces
{
    using SharedInterfaces;

    public delegate void BarcodeReaderEvent(BarcodeInfo barcode);

    public interface IBarcodeReader
    {
        event BarcodeReaderEvent BarcodeEvent;

        void Enable();

        void Disable();

        void Close();

        bool Command(BarcodeReaderCommand command);

        bool ManageKey(bool down, int scancode);
    }
}
