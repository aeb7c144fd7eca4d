/*
 * Reads waiter keys from an ADS reader on a serial port, polled by a PollTimer that Enable starts
 * and Disable stops. On each tick PollReader skips the read when the dequeue handler returns true,
 * and otherwise reads an ESC-led 14-character frame. A frame ending in twelve zeros means no key,
 * and the key counts as removed only after more than three such frames in a row. Other frames are
 * reordered into keyNumber, and KeyEvent fires when that differs from lastKeyRead. Repeated
 * missing frames make it send a carriage return to the reader.
 */
using QUAVORIX.Core.Debug;
using QUAVORIX.FrontEnd.Devices.Interfaces;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;
using QUAVORIX.FrontEnd.IO.Ports;
using QUAVORIX.Utilities;

namespace QUAVORIX.FrontEnd.Devices.WaiterKeys;

// ---------------------------------------------------------------------------------------------
// Waiter key reader ADS implementaion
// ---------------------------------------------------------------------------------------------
public class WaiterKeyADS : IWaiterKeyReader
{
    private SerialPort port;
    private PollTimer timer;

    private string keyNumber;
    /// <summary>
    /// Last reported key, used so KeyEvent fires once per insertion rather than on every poll.
    /// </summary>
    private string lastKeyRead = "";
    /// <summary>
    /// noAnswerCount counts polls with no complete frame; noKeyCount counts consecutive all-zero
    /// frames.
    /// </summary>
    private int noAnswerCount, noKeyCount;
    public event WaiterKeyReaderEvent KeyEvent;
    public event WaiterKeyDequeueEvent KeyDequeueEvent;

    public string KeyNumber => keyNumber;

    // ---------------------------------------------------------------------------------------------
    // Constructors
    // ---------------------------------------------------------------------------------------------
    public WaiterKeyADS(IniValue param)
    {
        port = new SerialPort(param.ValueOf("Port", null), "Waiter key ADS",
            SerialPort.Handshaking.None);
        keyNumber = "";
        timer = new PollTimer(PollReader, this, port.DeviceName, 10, 100);
        Trace.Log("{0} created on {1}", port.DeviceName, port.PortParameters);
    }

    ~WaiterKeyADS()
    {
        // Close tolerates repeated calls because it nulls both fields and uses null-conditional
        // calls.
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
        // After Close the timer field is null, so Enable or Disable then throws
        // NullReferenceException.
        timer.Start();
    }

    public void Disable()
    {
        timer.Stop();
    }

    /// <summary>
    /// Succeeds only when an ESC arrives within msTimeout and is followed by 14 characters, each
    /// read with a 100 ms limit. On failure number holds whatever partial text was read.
    /// </summary>
    private bool ReadKeyNumber(out string number, int msTimeout)
    {
        int len;

        number = "";

        if (port.WaitFor(out char b, msTimeout, '\u001B'))
        {
            for (len = 0; len < 14; len++)
                if (port.Read(out b, 100))
                    number += b.ToString();
                else
                    break;
        }
        else
        {
            len = 0;
        }

        return len == 14;
    }

    private void PollReader(object state)
    {
        // The handler is invoked without a null check, so it must be subscribed before Enable. A
        // true result skips the whole tick.
        if (KeyDequeueEvent())
            return;

        if (ReadKeyNumber(out var number, 0))
        {
            if (number.EndsWith("000000000000"))
            {
                // The fourth consecutive empty frame reports removal; earlier ones only send 0xD
                // to the reader.
                if (++noKeyCount > 3)
                {
                    if (keyNumber != "")
                    {
                        Trace.Log("Waiter key removed");
                        noKeyCount = 0;
                        keyNumber = "";
                        KeyEvent(new WaiterKeyInfo(keyNumber));
                        lastKeyRead = "";
                    }
                }
                else
                {
                    port.Send(0xD);
                }
            }
            else
            {
                var bcd = "";
                // Drops characters 0 and 1 and reverses the order of the six remaining character
                // pairs. For example, "xx112233445566" becomes "665544332211", upper-cased.
                for (var i = 12; i > 0; i -= 2)
                    bcd += number.Substring(i, 2).ToUpper();
                noKeyCount = 0;
                keyNumber = bcd;
                if (lastKeyRead != keyNumber)
                {
                    Trace.Log("Waiter key {0} inserted", keyNumber);
                    KeyEvent(new WaiterKeyInfo(keyNumber));
                }

                lastKeyRead = keyNumber;
            }
        }
        else
        {
            // The eleventh consecutive failed poll sends 13 (carriage return) and restarts the
            // count.
            if (++noAnswerCount > 10)
            {
                noAnswerCount = 0;
                port.Send(13);
            }
        }
    }
}
