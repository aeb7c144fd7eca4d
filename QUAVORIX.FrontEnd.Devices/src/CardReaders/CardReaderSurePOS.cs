using System;
using QUAVORIX.FrontEnd.Devices.Interfaces;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;
using QUAVORIX.FrontEnd.IO.Ports;
using QUAVORIX.Utilities;
using QUAVORIX.Core.Debug;

namespace QUAVORIX.FrontEnd.Devices.CardReaders
{
    /// <summary>
    /// Card Reader for SurePOS
    /// </summary>
    public class CardReaderSurePOS : ICardReader
    {
        private SerialPort port;
        private PollTimer timer;
        private int index;

        /// <summary>
        /// Constructor, parameters are parsed from app.config
        /// </summary>
        /// <param name="param">Paramater fields in ini format</param>
        public CardReaderSurePOS(IniValue param)
        {
            // Handshaking is off; the reader sends tracks without being asked, and the poll reads
            // them.
            port = new SerialPort(param.ValueOf("Port"), "Card reader SurePOS", SerialPort.Handshaking.None);
            timer = new PollTimer(PollReader, this, port.DeviceName, 1000, 100);
            Trace.Log("{0} created on {1}", port.DeviceName, port.PortParameters);
        }

        ~CardReaderSurePOS()
        {
            Close();
        }

        /// <summary>
        /// Closes the reader
        /// </summary>
        public void Close()
        {
            if (timer != null) timer.Dispose();
            if (port != null) port.Close();
            timer = null;
            port = null;
        }

        /// <summary>
        /// Starts the timer for receiving card reader events
        /// </summary>
        public void Enable()
        {
            timer.Start();
        }

        /// <summary>
        /// Stops the timer for receiving card reader events
        /// </summary>
        public void Disable()
        {
            timer.Stop();
        }

        /// <summary>
        /// Callback, when reader found the first card.
        /// </summary>
        public event CardReaderEvent CardEvent;

        /// <summary>
        /// Prepares ejecting card, if possible. Always succeeds
        /// </summary>
        /// <returns>True if eject is possible</returns>
        public Boolean Eject()
        {
            Byte b;
            // Empties the receive queue so old track data is not reported with the next card.
            do {} while (port.Read(out b));
            return true;
        }

        /// <summary>
        /// Writes a card. Always reports to write error, because card is read only.
        /// </summary>
        /// <param name="info">CardInfo having all informmation to write/display</param>
        public void CardWrite(CardInfo info)
        {
            // Done with a write error: these cards cannot be written, so the caller should not
            // retry.
            info.WriteContinueResult = CardInfo.WriteContinue.MustContinue;
            info.WriteCardResult = CardInfo.WriteResult.GenericWriteError;
        }

        /// <summary>
        /// Polling procedure for the card reader detects card change and executes set commands
        /// </summary>
        /// <param name="state">This</param>
        private void PollReader(Object state)
        {
            if (port.BytesInRxQueue() > 0)
            {
                String s = "";
                Char ch;
                while (port.Read(out ch, 100)) s += ch;
                Trace.Trc("SurePOS: " + s);
                // Each track is a start sentinel, the data and a '?' end; '%', ';' and '+' pick
                // tracks 1, 2 and 3.
                if (s.IndexOf('?') > 0)
                {
                    int i;
                    CardInfo ci = new CardInfo(index, false);
                    do
                    {
                        i = s.IndexOf('?');
                        if (i > 0)
                        {
                            String data = s.Substring(1, i-1);
                            // Error 'E'
                            if (data == "E") return;
                            switch (s[0])
                            {
                                case '%': ci.Tracks[1] = data; break;
                                case ';': ci.Tracks[2] = data; break;
                                case '+': ci.Tracks[3] = data; break;
                                // An unknown start character drops the whole swipe, including
                                // tracks already parsed.
                                default: return;
                            }
                            s = s.Substring(i+1);
                        }
                    } while (i > 0);

                    // Raised once per swipe with every track found; throws if nobody has
                    // subscribed.
                    CardEvent(ci);
                }
            }
        }

        public Int32 Index
        {
            get { return index; }
            set { index = value; }
        }

    }
}
