/*
 * Turns frames from a serial waiter-key reader into key insertion and removal events on each timer
 * tick. PollReader returns at once while the dequeue handler returns true; otherwise it drains all
 * STX...ETX frames through GetFrame and works only on the last one. The result is compared with
 * keyNumber, the only state kept between polls. An all-zero frame means no key, and a new non-zero
 * key is reported in two steps across polls. Enable and Disable start and stop the timer; Close
 * disposes timer and port and clears both fields, and the null checks let the finalizer call it
 * again.
 */
using QUAVORIX.Core.Debug;
using QUAVORIX.FrontEnd.Devices.Interfaces;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;
using QUAVORIX.FrontEnd.IO.Ports;
using QUAVORIX.Utilities;


namespace QUAVORIX.FrontEnd.Devices.WaiterKeys;

// ---------------------------------------------------------------------------------------------
// Waiter key reader Addimat implementaion
// ---------------------------------------------------------------------------------------------
public class WaiterKeyAddimat : IWaiterKeyReader
{
    private SerialPort port;
    private PollTimer timer;

    /// <summary>
    /// Key currently reported, or empty for none; only PollReader changes it, and only when it also
    /// raises KeyEvent.
    /// </summary>
    private string keyNumber;
    public event WaiterKeyReaderEvent KeyEvent;
    public event WaiterKeyDequeueEvent KeyDequeueEvent;

    public string KeyNumber => keyNumber;

    // ---------------------------------------------------------------------------------------------
    // Constructors
    // ---------------------------------------------------------------------------------------------
    public WaiterKeyAddimat(IniValue param)
    {
        port = new SerialPort(param.ValueOf("Port", null), "Waiter key Addimat",
            SerialPort.Handshaking.None);
        keyNumber = "";
        timer = new PollTimer(PollReader, this, port.DeviceName, 10, 100);
        Trace.Log("{0} created on {1}", port.DeviceName, port.PortParameters);
    }

    ~WaiterKeyAddimat()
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

    /// <summary>
    /// Returns false when no STX is waiting, or when the frame holds nothing but ETX.
    /// </summary>
    private bool GetFrame(out string data)
    {
        data = "";
        // The STX wait is given a zero timeout, so a poll with no frame waiting goes straight to
        // the return.
        if (port.WaitFor(out char b, 0, '\u0002'))
            do
            {
                if (port.Read(out b, 100))
                {
                    // ETX (3) both ends the loop and is left out of the data.
                    if (b != 3)
                        data += b.ToString();
                }
                else
                {
                    // A timeout drops what was gathered so far and ends the frame.
                    data = "";
                    break;
                }
            } while (b != 3);
        return data.Length > 0;
    }

    private void PollReader(object state)
    {
        if (KeyDequeueEvent())
            return;
        // Stays empty when no frame with content was read, so the checks below are skipped.
        var data = "";

        // Drains every queued frame and keeps only the last, so stale readings do not raise
        // events.
        while (GetFrame(out var lastData))
        {
            data = lastData;
        }

        if (data != "")
        {
            Trace.TrcFull("ADDIMAT:'{0}'", data);

            // A frame such as "0000" counts as no key; removal is reported only if a key was held,
            // so repeated zero frames raise one event.
            if (!validateLastNumber(data))
            {
                if (keyNumber != "")
                {
                    Trace.Log("Waiter key removed");
                    keyNumber = "";
                    KeyEvent(new WaiterKeyInfo(keyNumber));
                }
            }
            else if (data != keyNumber)
            {
                // E.g. with "1234" held and "5678" read, this poll reports removal and clears
                // keyNumber; insertion of "5678" is reported only if a later poll reads that frame
                // again.
                if (keyNumber != "")
                {
                    Trace.Log("Waiter key removed (force remove on key inserted procedure)");
                    keyNumber = "";
                    KeyEvent(new WaiterKeyInfo(keyNumber));
                }
                else
                {
                    keyNumber = data;
                    Trace.Log("Waiter key {0} inserted", keyNumber);
                    KeyEvent(new WaiterKeyInfo(keyNumber));
                }
            }
        }
    }

    /// <summary>
    /// Returns true at the first character that is not '0'; an empty string gives false.
    /// </summary>
    private bool validateLastNumber(string lastNumber)
    {
        for (var i = 0; i < lastNumber.Length; i++)
        {
            if (lastNumber[i].ToString() != "0")
                return true;
        }

        return false;
    }
}
