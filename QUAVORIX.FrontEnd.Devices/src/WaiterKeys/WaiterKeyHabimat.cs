/*
 * Reads waiter keys from a Habimat reader on a serial port, polled by a PollTimer that Enable
 * starts and Disable stops. Each tick reads one line ending in '\n', keeping only characters above
 * space, and reports it only if the terminator arrived. A line of exactly "OUT" clears keyNumber,
 * and a 19-character line ending in "OUT" sets it from characters 2 to 13. KeyEvent fires for
 * every complete line with the current keyNumber, including lines that match neither pattern.
 */
using QUAVORIX.Core.Debug;
using QUAVORIX.FrontEnd.Devices.Interfaces;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;
using QUAVORIX.FrontEnd.IO.Ports;
using QUAVORIX.Utilities;


namespace QUAVORIX.FrontEnd.Devices.WaiterKeys;

// ---------------------------------------------------------------------------------------------
// Waiter key reader Habimat implementaion
// ---------------------------------------------------------------------------------------------
public class WaiterKeyHabimat : IWaiterKeyReader
{
    private SerialPort port;
    private PollTimer timer;

    public event WaiterKeyReaderEvent KeyEvent;
    public event WaiterKeyDequeueEvent KeyDequeueEvent;
    private string keyNumber;

    public string KeyNumber => keyNumber;

    // ---------------------------------------------------------------------------------------------
    // Constructors
    // ---------------------------------------------------------------------------------------------
    public WaiterKeyHabimat(IniValue param)
    {
        port = new SerialPort(param.ValueOf("Port", null), "Waiter key Habimat",
            SerialPort.Handshaking.None);
        keyNumber = "";
        timer = new PollTimer(PollReader, this, port.DeviceName, 10, 100);
        Trace.Log("{0} created on {1}", port.DeviceName, port.PortParameters);
    }

    ~WaiterKeyHabimat()
    {
        Close();
    }

    public void Close()
    {
        timer?.Dispose();
        port?.Close();

        timer = null;
        port = null;
    }

    public void Enable()
    {
        timer.Start();
    }

    public void Disable()
    {
        timer.Stop();
    }

    private void PollReader(object state)
    {
        // Invoked without a null check, so a handler must be subscribed before Enable.
        if (KeyDequeueEvent())
            return;

        var data = "";
        // The tick ends at once if this first read fails.
        if (!port.Read(out char cb)) return;
        do
        {
            // Control characters and spaces, including CR and LF, are never stored in data.
            if (cb > 0x20)
                data += cb.ToString();
        } while (port.Read(out cb, 200) && cb != '\n');

        Trace.Trc("HABIMAT:'{0}'", data);
        // A line cut off by a 200 ms read timeout is discarded without an event.
        if (cb != '\n') return;

        if (data == "OUT")
        {
            Trace.Log("Waiter key removed");
            keyNumber = "";
        }
        else if (data.Length == 19 && data.EndsWith("OUT"))
        {
            // Takes the 12 characters after the first two, leaving the last five, which include
            // "OUT", unused.
            keyNumber = data.Substring(2, 12);
            Trace.Log("Waiter key {0} inserted", keyNumber);
        }

        // An unrecognised complete line also raises the event, repeating the current key.
        KeyEvent(new WaiterKeyInfo(keyNumber));
    }
}
