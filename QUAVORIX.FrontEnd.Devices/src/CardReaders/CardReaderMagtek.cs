/*
 * Reads magnetic stripe tracks from a serial reader that sends them on its own, and never writes
 * cards. A PollTimer calls PollReader, which reads one '\r'-terminated string when bytes are
 * waiting, splits it into tracks by start sentinel and '?' end mark, and raises CardEvent with the
 * tracks filled in. Eject only drains the receive queue.
 */
using System;
using QUAVORIX.Utilities;
using QUAVORIX.Core.Debug;
using QUAVORIX.FrontEnd.Devices.Interfaces;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;

namespace QUAVORIX.FrontEnd.Devices.CardReaders
{
    public class CardReaderMagtek : ICardReader
    {
        private QUAVORIX.FrontEnd.IO.Ports.SerialPort port;
        private PollTimer timer;
        private int index;

        public event CardReaderEvent CardEvent;
        public int Index { get { return index; } set { index = value; } }

        public CardReaderMagtek(IniValue param)
        {
            port = new QUAVORIX.FrontEnd.IO.Ports.SerialPort(param.ValueOf("Port", null), "Card reader Magtek", QUAVORIX.FrontEnd.IO.Ports.SerialPort.Handshaking.None);
            timer = new PollTimer(new System.Threading.TimerCallback(PollReader), this, port.DeviceName, 1000, 100);

            Trace.Log("{0} created on {1}", port.DeviceName, port.PortParameters);
        }

        ~CardReaderMagtek()
        {
            this.Close();
        }

        public void Close()
        {
            if (timer != null)
            {
                timer.Dispose();
            }
            if (port != null)
            {
                port.Close();
            }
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

        public bool Eject()
        {
            byte dummy;
            // Reads and discards bytes until port.Read reports none, so leftover track data is not
            // parsed later.
            do { } while (port.Read(out dummy));
            return true;
        }

        /// <summary>
        /// Writing is always refused, and callers are told not to retry.
        /// </summary>
        public void CardWrite(CardInfo info)
        {
            info.WriteContinueResult = CardInfo.WriteContinue.Abort;
            info.WriteCardResult = CardInfo.WriteResult.DoNotWriteAgain;
        }

        void PollReader(object state)
        {
            string buffer;

            if ((port.BytesInRxQueue() > 0) && port.Read(out buffer, 100, '\r'))
            {
                Trace.Trc("Magtek: " + buffer);
                int p = buffer.IndexOf('?');
                // p > 0 requires at least a sentinel before the first '?'.
                if (p > 0)
                {
                    CardInfo info = new CardInfo(index, false);

                    // Example: "%B12^X?;34=5?" sets Tracks[1] to "B12^X" and Tracks[2] to "34=5",
                    // leaves an empty string, and the loop ends.
                    do
                    {
                        p = buffer.IndexOf('?');
                        if (p > 0)
                        {
                            string data = buffer.Substring(1, p - 1);
                            // A track reported as "E" drops the whole read, and no event is
                            // raised.
                            if (data == "E")
                            {
                                // error in read
                                return;
                            }
                            switch (buffer[0])
                            {
                                case '%':
                                    info.Tracks[1] = data;
                                    break;
                                case ';':
                                    info.Tracks[2] = data;
                                    break;
                                case '+':
                                    info.Tracks[3] = data;
                                    break;
                                default:
                                    // An unknown sentinel also drops the read without an event.
                                    return;
                            }
                            buffer = buffer.Substring(p + 1);
                        }
                    }
                    while (p > 0);

                    this.CardEvent?.Invoke(info);
                }
            }
        }
    }
}
