/*
 * Declares a POS keyboard that reports integer key codes through KeyboardEvent and can be enabled,
 * disabled or closed.
 */
using QUAVORIX.Utilities;

namespace QUAVORIX.FrontEnd.Devices.Interfaces
{
    public delegate void PosKeyboardEvent(int keyCode);

    public interface IPosKeyboard
    {
        event PosKeyboardEvent KeyboardEvent;

        void Enable();

        void Disable();

        void Close();
    }
}
