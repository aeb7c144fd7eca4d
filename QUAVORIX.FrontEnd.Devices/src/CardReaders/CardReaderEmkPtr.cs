using System;
using System.Threading;

using QUAVORIX.FrontEnd.IO.Ports;
using QUAVORIX.FrontEnd.Devices.Interfaces;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;

using QUAVORIX.Core.Debug;
using QUAVORIX.Utilities;


namespace QUAVORIX.FrontEnd.Devices.CardReaders
{
    // This class implements the EMK PTR card reader reader
    public class CardReaderEmkPtr : ICardReader
    {
        // Protocol control characters
        private const byte NUL = 0x00;
        private const byte STX = 0x02;
        private const byte EOT = 0x03;
        private const byte ACK = 0x06;
        private const byte NAK = 0x15;

        // Frame sent by the device when the card is removed
        private const string CARDREMOVED = "\u001B";

        // Serial port to communicate with the device
        private SerialPort port = null;
        // Timer for polling the device
        private PollTimer timer;
        // Device channel identification
        private int index;

        // The device presents itself one time to the software but then it could be re-initialized by an unexpected
        // event. This because some cards are not accepted by a position, and then are ejected, and we have the
        // impression that the device is reinitializing. This bool is set as soon as the device is correctly initialized
        private bool initialized;
        // Determines if card is present
        private bool cardPresent;

        // Store the first time when device receives an eject command. Useful for calculating a timeout
        private DateTime firstEjectRequest;
        // Determines the amount of seconds that will allow the card to be ejected. Before ejecting a card remains fixed
        // on the support. After timeout the card is ejected also if not removed. Used when implementing uneject function
        private int forceEjectTimeout = 0;

        public event CardReaderEvent CardEvent;

        public int Index
        {
            set { index = value; }
            get { return index; }
        }

        // Constructor
        public CardReaderEmkPtr(IniValue param)
        {
            //Read and Open Serial Port COMx
            port = new SerialPort(param.ValueOf("Port"), "Card reader EmkPtr",
                                                    SerialPort.Handshaking.None);

            // A missing EjectTimeout defaults to 0, which turns off forced eject.
            forceEjectTimeout = Convert.ToInt32(param.ValueOf("EjectTimeout", "0"));

            // Create polling timer
            timer = new PollTimer(new TimerCallback(PollReader),
                                             this, port.DeviceName, 1000, 100);

            Trace.Log("{0} created on {1}", port.DeviceName, port.PortParameters);
            initialized = false;
        }

        // Class destructor
        ~CardReaderEmkPtr()
        {
            Close();
        }

        // Dispose resources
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

        // Enable reading from card reader
        public void Enable()
        {
            timer.Start();
        }

        // Stop reading from card reader
        public void Disable()
        {
            timer.Stop();
        }

        // Eject the card
        public bool Eject()
        {
            // If no force eject is needed, we return immediately
            if (forceEjectTimeout == 0)
            {
                // With no forced-eject timeout, eject succeeds only once the reader has reported
                // the card removed.
                return (!cardPresent);
            }

            // If force eject is needed, we calculate how much time elapsed
            if (cardPresent)
            {
                // If this is the first time the eject is invoked, we set the current time for counting seconds
                if (firstEjectRequest == DateTime.MinValue)
                {
                    firstEjectRequest = DateTime.Now;
                }

                // If we are still not expired we return false
                if ((DateTime.Now - firstEjectRequest).TotalSeconds > forceEjectTimeout)
                {
                    cardPresent = false;
                }

                return (false);
            }
            // If card is not present set firstEjectRequest to the minimum value and return true.
            else
            {
                firstEjectRequest = DateTime.MinValue;
                return (true);
            }
        }

        // Write data on magnetic card
        public void CardWrite(CardInfo info)
        {
            info.WriteContinueResult = CardInfo.WriteContinue.Choose;
            info.WriteCardResult = CardInfo.WriteResult.DoNotWriteAgain;
        }

        // Receiver of the next frame. If Frame start is detected then
        // receives complete frame up to the frame end and check the crc.
        // This device is a bit strange because it needs a pause at the beginning
        // (and then gets a ACK from the device) and 100ms later it receives the frame
        private bool GetFrame(out string frame, int timeout)
        {
            byte b;
            bool eotFound = false;

            frame = "";

            // Receives one character at a time until receving STX
            while (true)
            {
                if (port.Read(out b, timeout))
                {
                    if (b == STX)
                    {
                        break;
                    }
                    else
                    {
                        Trace.Trc("EMK: Unexpected byte 0x{0:X2} received", b);
                        if (b == EOT)
                        {
                            eotFound = true;
                        }

                        continue;
                    }
                }
                else
                {
                    // An EOT with no STX before the timeout means the reader wants a NAK before it
                    // will send again.
                    if (eotFound)
                    {
                        // Reader wants to be detected with NAK
                        port.Send(NAK);
                        Trace.Trc("EMK<-NAK");
                        // The reader is expected to echo the NAK; the result of this wait is
                        // ignored and the call still returns false.
                        port.WaitFor(out b, 100, NAK);
                    }

                    return false;
                }
            }

            // The checksum starts at 0x80 and folds in the STX byte, then every byte up to and
            // including EOT; a valid frame leaves it at zero.
            byte checkSum = 0x80;
            checkSum ^= b;

            // Receives all characters between STX and EOT
            while (true)
            {
                if (!port.Read(out b, timeout))
                {
                    return false;
                }
                // Only 7-bit bytes other than EOT go into the frame text, but every byte still
                // counts toward the checksum.
                if ((b < 0x80) && (b != EOT))
                {
                    frame = frame + ((char)b).ToString();
                }
                checkSum ^= b;

                // Check if transmission is ended
                if (b == EOT)
                {
                    break;
                }
            }

            // Checksum is ok => send ACK else Reset
            if (checkSum == 0)
            {
                port.Send(ACK);
                // The frame counts as received only if the reader echoes the ACK within 100 ms.
                if (port.WaitFor(out b, 100, ACK))
                {
                    Trace.Trc("EMK->'{0}'", frame);
                    return true;
                }
                else
                {
                    Trace.Trc("EMK->Timeout waiting for ACK");
                    return false;
                }
            }
            else
            {
                port.Send(NAK);
                Trace.Trc("EMK<-'{0}'+NAK", frame);
                return (false);
            }
        }

        // This function is executed by the timer and controls the activity with the device.
        private void PollReader(object state)
        {
            string cardString;

            // If device is not initialized prepare the device
            if (!initialized)
            {
                // Initialization does not use Tx/Rx buffers
                Trace.Trc("EMK: Initialization");
                // The NUL followed by 0x55 asks the reader to identify itself; any valid frame
                // within 500 ms marks it as initialized.
                port.Send(NUL);
                port.Send(0x55);
                if (GetFrame(out cardString, 500))
                {
                    initialized = true;
                }
            }

            // Reads a card 
            if (GetFrame(out cardString, 0))
            {
                // A frame holding only ESC means the card has been removed; the event is raised
                // with null info.
                if (cardString == CARDREMOVED)
                {
                    Trace.Log("EMK: Card removed");
                    cardPresent = false;
                    firstEjectRequest = DateTime.MinValue;
                    // Invoke throws if no handler has subscribed to CardEvent.
                    CardEvent.Invoke(null);
                }
                else if (cardString.StartsWith("PRS12"))
                {
                    // Track 1 is ignored
                }
                else
                {
                    // Any other frame that is not track 1 is taken as track 2 data.
                    CardInfo info = new CardInfo(index, true);
                    info.Tracks[2] = cardString;
                    Trace.Log("EMK: Card {0} read", cardString);
                    cardPresent = true;
                    firstEjectRequest = DateTime.MinValue;
                    CardEvent.Invoke(info);
                }
            }
        }

    }
}
