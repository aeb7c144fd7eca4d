using System.Threading;
using QUAVORIX.FrontEnd.Devices.Interfaces;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;
using QUAVORIX.Core.Debug;
using QUAVORIX.Utilities;
using QUAVORIX.FrontEnd.IO.Ports;

namespace QUAVORIX.FrontEnd.Devices.CardReaders;

/// <summary>
/// Read-only proximity reader on a serial port; each card arrives as text starting with 'N'.
/// </summary>
public class CardReaderNedap : ICardReader
{
    private SerialPort port;
    private PollTimer timer;
    private int index;

    public event CardReaderEvent CardEvent;

    public int Index
    {
        get
        {
            return index;
        }
        set
        {
            index = value;
        }
    }

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="param">Port parameters, e.g. Port=COM2</param>
    public CardReaderNedap(IniValue param)
	{
        port = new SerialPort(param.ValueOf("Port", null), "Card reader Nedap", SerialPort.Handshaking.None);
        timer = new PollTimer(new TimerCallback(PollReader), this, "Card reader Nedap", 1000, 200);

        Trace.Log("{0} created on {1}", port.DeviceName, port.PortParameters);
	}

    /// <summary>
    /// Destructor
    /// </summary>
    ~CardReaderNedap()
    {
        Close();
    }

    /// <summary>
    /// Release all resources, stop polling
    /// </summary>
    public void Close()
    {
        // Null-conditional calls and the reset to null let Close run again from the finalizer
        // without failing.
        timer?.Dispose();

        port?.Close();

        timer = null;
        port = null;
    }

    /// <summary>
    /// Enable polling
    /// </summary>
    public void Enable()
    {
        timer.Start();
    }

    /// <summary>
    /// Disable polling
    /// </summary>
    public void Disable()
    {
        timer.Stop();
    }

    /// <summary>
    /// Eject the card
    /// </summary>
    /// <returns>True if ok, false if card still present</returns>
    public bool Eject()
    {
        return true;
    }

    public void CardWrite(CardInfo info)
    {
        // Writing is never possible on this reader.
        info.WriteContinueResult = CardInfo.WriteContinue.Abort;
        info.WriteCardResult = CardInfo.WriteResult.ReadOnly;
    }

    /// <summary>
    /// Reader Polling
    /// </summary>
    private void PollReader(object state)
    {
        // A message is 'N' followed by the card data up to a carriage return, read within 100 ms;
        // other leading characters are dropped one per poll.
        if (port.Read(out char ch) && ch == 'N' &&
            port.Read(out string data, 100, '\r'))
        {
            // The trailing character is read and discarded so it is not taken as the start of the
            // next message.
            port.Read(out ch, 100);		// digit after the card
            CardInfo info = new CardInfo(Index, false);
            info.Tracks[0] = "NEDAP" + data;
            CardEvent(info);
        }
    }
}
