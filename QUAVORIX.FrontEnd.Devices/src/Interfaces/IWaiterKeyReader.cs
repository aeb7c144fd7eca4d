/*
 * Declares a waiter key reader that exposes a key number, raises KeyEvent with key data and a
 * bool-returning KeyDequeueEvent, and can be enabled, disabled or closed.
 */
namespace QUAVORIX.FrontEnd.Devices.Interfaces
{
    using SharedInterfaces;

    public delegate void WaiterKeyReaderEvent(WaiterKeyInfo keyInfo);
    
    public delegate bool WaiterKeyDequeueEvent();

    public interface IWaiterKeyReader
    {
        string KeyNumber
        { get; }

        event WaiterKeyReaderEvent KeyEvent;

        event WaiterKeyDequeueEvent KeyDequeueEvent;

        void Enable();

        void Disable();

        void Close();
    }
}
