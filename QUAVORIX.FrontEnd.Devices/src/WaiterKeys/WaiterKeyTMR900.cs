/*
 * Polls a serial waiter-key reader and raises KeyEvent for each complete STX...ETX frame.
 * PollReader reads at most one frame per tick through GetFrame; an empty frame means the key was
 * removed, and any other text becomes the key number unchanged. Close disposes the timer and port
 * and clears the fields; the finalizer also calls it, which the null checks allow.
 */
using QUAVORIX.Core.Debug;
using QUAVORIX.FrontEnd.Devices.Interfaces;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;
using QUAVORIX.FrontEnd.IO.Ports;
using QUAVORIX.Utilities;

namespace QUAVORIX.FrontEnd.Devices.WaiterKeys;

// ---------------------------------------------------------------------------------------------
// Waiter key reader TMR implementaion
// ---------------------------------------------------------------------------------------------
public class WaiterKeyTMR900 : IWaiterKeyReader
{
    private SerialPort port;
    private PollTimer timer;

    /// <summary>
    /// Last key number read, or empty after a removal frame; sent with every KeyEvent.
    /// </summary>
    private string keyNumber;

    public event WaiterKeyReaderEvent KeyEvent;
    public event WaiterKeyDequeueEvent KeyDequeueEvent;

    public string KeyNumber => keyNumber;

    // ---------------------------------------------------------------------------------------------
    // Constructors
    // ---------------------------------------------------------------------------------------------
    public WaiterKeyTMR900(IniValue param)
    {
        port = new SerialPort(param.ValueOf("Port", null), "Waiter key TMR900",
            SerialPort.Handshaking.None);
        keyNumber = "";
        timer = new PollTimer(PollReader, this, port.DeviceName, 10, 100);
        Trace.Log("{0} created on {1}", port.DeviceName, port.PortParameters);
    }

    ~WaiterKeyTMR900()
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

    private bool GetFrame(out string data)
    {
        // A null result means no STX was waiting or the frame was cut short, so an empty frame
        // can be told apart from no frame.
        data = null;
        if (port.WaitFor(out char b, 0, '\u0002'))
        {
            data = "";
            do
            {
                // A timeout drops the partial frame; otherwise the loop runs until ETX arrives.
                if (!port.Read(out b, 100))
                {
                    data = null;
                    break;
                }
                if (b != 3)
                    data += b.ToString();
            } while (b != 3);
        }

        return data != null;
    }

    private void PollReader(object state)
    {
        if (KeyDequeueEvent())
            return;
        // Later frames already buffered are left for the following ticks, one per poll.
        if (!GetFrame(out var data)) return;
        Trace.TrcFull("TMR900:'{0}'", data);

        // STX followed at once by ETX yields "" here, which is read as removal.
        if (data == "")
        {
            Trace.Log("Waiter key removed");
            keyNumber = "";
        }
        else
        {
            keyNumber = data;
            Trace.Log("Waiter key {0} inserted", keyNumber);
        }

        // Raised for every frame, even when it repeats the key already held, unlike the Addimat
        // and WMF readers.
        KeyEvent(new WaiterKeyInfo(keyNumber));
    }
}
