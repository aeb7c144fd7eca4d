/*
 * Polls a serial-port card reader and turns the track lines it sends into card events. A PollTimer
 * calls PollReader, which checks for waiting bytes, sorts each line into CardInfo.Tracks by its
 * first character and raises CardEvent with the filled CardInfo. Writing is not supported, and
 * Eject only drains the receive queue. Close disposes the timer and closes the port, then nulls
 * both fields, so Enable, Disable and Eject must be called before it.
 */
using System;
using QUAVORIX.Core.Debug;
using QUAVORIX.FrontEnd.Devices.Interfaces;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;
using QUAVORIX.FrontEnd.IO.Ports;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;

namespace QUAVORIX.FrontEnd.Devices.CardReaders
{
    public class CardReaderKDE : ICardReader
    {
        private SerialPort port;
        private PollTimer timer;

        public event CardReaderEvent CardEvent;

        public CardReaderKDE(IniValue param)
        {
            port = new SerialPort(param.ValueOf("Port", null) , "Card reader KDE", SerialPort.Handshaking.None);
            // The timer passes this instance as its callback state, which PollReader does not use.
            timer = new PollTimer(new System.Threading.TimerCallback(this.PollReader), this, port.DeviceName, 1000, 100);
            Trace.Log("{0} created on {1}", port.DeviceName, port.PortParameters);
        }

        ~CardReaderKDE()
        {
            Close();
        }

        /// <summary>
        /// Close also runs from the finalizer; the null checks and nulling make a second call do
        /// nothing.
        /// </summary>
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

        /// <summary>
        /// Bytes are read and discarded until Read returns false, so leftover track data is not
        /// parsed by the next poll; the result is always true.
        /// </summary>
        public bool Eject()
        {
            Byte c;
            while (port.Read(out c));
            return true;
        }

        int index;
        public int Index { get => index; set => index = value; }

        public void CardWrite(CardInfo info)
        {
            // This reader cannot write; every write reports an error and the caller goes on
            // without a reread.
            info.WriteContinueResult = CardInfo.WriteContinue.MustContinue;
            info.WriteCardResult = CardInfo.WriteResult.GenericWriteError;
        }

        private void PollReader(object state)
        {
            string str;
            CardInfo info;
            // trackNo holds the number of the last track read, so the loop ends once track 3
            // arrives even if it comes first. Example: "%ABC" then "^XYZ" stops after two lines
            // with Tracks[1] and Tracks[3] set.
            int trackNo = 0;
            int noBytesRead = 0;

            // With an empty receive queue the poll returns at once and raises no event.
            if (port.BytesInRxQueue() > 0)
            {
                info = new CardInfo(index, false);
                // Reads up to three CR-terminated lines, 600 per read. The first character marks
                // the track: '%' track 1, '?' track 2, '^' track 3.
                while (trackNo < 3 && port.Read(out str, 600, new char[] { '\r' }))
                {
                    Trace.Trc("KDE: "+str);
                    if (str.Length > 0)
                    {
                        char type = str[0];
                        str = str.Substring(1, str.Length - 1).Trim();
                        switch (type)
                        {
                            case '%':
                                info.Tracks[1] = str;
                                trackNo = 1;
                                noBytesRead += str.Length;
                                break;
                            case '?':
                                info.Tracks[2] = str;
                                trackNo = 2;
                                noBytesRead += str.Length;
                                break;
                            case '^':
                                info.Tracks[3] = str;
                                trackNo = 3;
                                noBytesRead += str.Length;
                                break;
                            default:
                                // An unknown track prefix drops the whole read without raising an
                                // event, even if earlier tracks were read.
                                return;
                        }
                        str = "";
                    }
                }
                // The event is raised only if at least one track had content after its prefix was
                // removed.
                if (noBytesRead > 0)
                {
                    CardEvent(info);
                }
            }
        }
    }
}
