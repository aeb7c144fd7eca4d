/*
 * Polls a WMF SES waiter key reader on a serial port through a PollTimer that Enable starts and
 * Disable stops. On each tick it sends 0x13, waits up to 1000 ms for byte 2, then collects
 * characters until byte 3, allowing 500 ms per character. A reply without the closing byte 3 is
 * discarded. A valid reply's first six characters are parsed as hex into a decimal key. KeyEvent
 * fires when that key changes, and an invalid or empty reply while a key is held reports removal.
 */
using System.Globalization;
using QUAVORIX.Core.Debug;
using QUAVORIX.FrontEnd.Devices.Interfaces;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;
using QUAVORIX.FrontEnd.IO.Ports;
using QUAVORIX.Utilities;

namespace QUAVORIX.FrontEnd.Devices.WaiterKeys;

// ---------------------------------------------------------------------------------------------
// Waiter key reader WMF implementaion
// ---------------------------------------------------------------------------------------------
public class WaiterKeyWMFSes : IWaiterKeyReader
{
    private SerialPort port;
    private PollTimer timer;

    private string keyNumber;

    public event WaiterKeyReaderEvent KeyEvent;
    public event WaiterKeyDequeueEvent KeyDequeueEvent;

    public string KeyNumber => keyNumber;

    // ---------------------------------------------------------------------------------------------
    // Constructors
    // ---------------------------------------------------------------------------------------------
    public WaiterKeyWMFSes(IniValue param)
    {
        port = new SerialPort(param.ValueOf("Port", null), "Waiter key WMF SES",
            SerialPort.Handshaking.None);
        keyNumber = "";
        timer = new PollTimer(PollReader, this, port.DeviceName, 10, 100);
        Trace.Log("{0} created on {1}", port.DeviceName, port.PortParameters);
    }

    ~WaiterKeyWMFSes()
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
        // Invoked without a null check; a true result skips the request for this tick.
        if (KeyDequeueEvent())
            return;

        port.Send(0X13);

        // The WaitFor result is ignored, so reading continues even if byte 2 never arrived.
        port.WaitFor(out byte _, 1000, 2);
        var data = "";
        char b;
        while (port.Read(out b, 500))
        {
            if (b == 3) break;
            data += b.ToString();
        }

        // If the loop ended on a failed read rather than byte 3, the partial reply is treated as
        // empty and so as no key.
        if (b != 3)
            data = "";
        if (IsValid(data))
        {
            // Only the first six characters of the reply are used.
            data = data.Length > 6 ? data.Substring(0, 6) : data;
            // For example, "000A1F" parses to 0xA1F = 2591, giving key "2591". A character that is
            // not a hex digit makes int.Parse throw FormatException.
            var value = int.Parse(data, NumberStyles.AllowHexSpecifier);
            data = value.ToString();
            // Leading zeros vanish in the decimal form, so "000A1F" and "A1F" give the same key.
            if (data != keyNumber)
            {
                keyNumber = data;
                Trace.Log("Waiter key {0} inserted", keyNumber);
                KeyEvent(new WaiterKeyInfo(keyNumber));
            }
        }
        else if (keyNumber != "")
        {
            Trace.Log("Waiter key removed");
            keyNumber = "";

            KeyEvent(new WaiterKeyInfo(keyNumber));
        }
    }

    /// <summary>
    /// True when any character is not '0'. An empty string gives false, so a missing reply counts
    /// as no key.
    /// </summary>
    private bool IsValid(string keyNum)
    {
        for (var i = 0; i < keyNum.Length; i++)
        {
            if (keyNum[i] != '0')
                return true;
        }

        return false;
    }
}
