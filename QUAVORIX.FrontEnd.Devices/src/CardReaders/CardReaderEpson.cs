using System;
using System.Windows.Forms;
using QUAVORIX.FrontEnd.Devices.Interfaces;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;

using QUAVORIX.Core.Debug;
using QUAVORIX.Utilities;

namespace QUAVORIX.FrontEnd.Devices.CardReaders
{
    // This class implements the EPSON MSR card reader device
    public class CardReaderEpson : ICardReader, IMessageFilter
    {
        private int       index;

        // Track container
        private string[]  tracks;

        // Track constants
        private const char track2Start = '}';
        private const char endMessage = '<';

        // Control of shift
        private const int shiftLeft = 42;
        private const int shiftRight = 54;

        // Actual track
        private int activeTrack = 0;

        // Flag for recognizing a data input
        private bool processing = false;

        private bool shiftState = false;

        // Time of last keypress
        private DateTime lastKeyTimestamp;

        public event CardReaderEvent CardEvent;

        public int Index
        {
            set { index = value; }
            get { return index; }
        }

        // Constructor
        public CardReaderEpson(IniValue param)
        {
            Application.AddMessageFilter(this);

            tracks = new string[4];

            Trace.Log("Epson MSR reader created on keyboard port");
        }

        public void Close()
        {
            // Paranoid actions here. Trust the garbage collector!
            Application.RemoveMessageFilter(this);
        }

        // Enable reader
        public void Enable()
        {
            // nothing to do. TCP controls via message filter
        }

        // Disable reader
        public void Disable()
        {
            // nothing to do. TCP controls via message filter
        }

        // With this card reader can't use eject function
        public bool Eject()
        {
            return true;
        }

        // Write data on magnetic card
        public void CardWrite(CardInfo info)
        {
            info.WriteContinueResult = CardInfo.WriteContinue.Choose;
            info.WriteCardResult = CardInfo.WriteResult.DoNotWriteAgain;
        }

        // Used for keyboard filtering
        public bool PreFilterMessage(ref Message m)
        {
            bool retValue = false;
            if (m.Msg == NativeClasses.WM_KEYDOWN)
            {
                // A gap of more than 3 seconds between keydowns drops any partial swipe and the
                // shift state.
                TimeSpan t = DateTime.Now - lastKeyTimestamp;
                if (t.TotalMilliseconds > 3000)
                {
                    shiftState = false;
                    activeTrack = 0;
                    processing = false;
                    tracks[1] = "";
                    tracks[2] = "";
                    tracks[3] = "";
                }
                lastKeyTimestamp = DateTime.Now;

                KeyboardKey key = new KeyboardKey(ref m);

                // We detect a change in the the shift state
                if (key.Scancode == shiftLeft || key.Scancode == shiftRight)
                {
                    shiftState = true;
                }
                else
                {
                    // If key pressed is a valid key
                    char c = key.ScancodeToChar(shiftState);
                    if (c != 0)
                    {
                        if (activeTrack == 0)
                        {
                            // Check of start of track two
                            if (c == track2Start)
                            {
                                activeTrack = 2;
                                tracks[2] = "";
                                processing = true;
                            }
                        }
                        else
                        {
                            if (c == endMessage)
                            {
                                // Check of end of data transmission
                                if (tracks[2] != "")
                                {
                                    activeTrack = 0;
                                    CardInfo info = new CardInfo(index, false);
                                    info.Tracks[2] = tracks[2];
                                    // This throws if no handler has subscribed to CardEvent.
                                    CardEvent(info);
                                }                                
                            }
                            else
                            {
                                tracks[activeTrack] += c.ToString();
                            }
                        }
                    }
                }

                // Returning true stops the key from reaching the application, so card data does
                // not leak into focused controls while a swipe is in progress.
                retValue = this.processing;
            }
            else if (m.Msg == NativeClasses.WM_KEYUP)
            {
                KeyboardKey key = new KeyboardKey(ref m);
                if (key.Scancode == shiftLeft || key.Scancode == shiftRight)
                {
                    shiftState = false;
                }
                else
                {
                    // If data transmission is ended for sure
                    if (key.ScancodeToChar(shiftState) == endMessage)
                    {
                        // Keys stay swallowed until the keyup of the end marker, so its keyup is
                        // filtered as well.
                        processing = false;
                    }
                }

                retValue = this.processing;
            }
            return retValue;
        }
    }
}
