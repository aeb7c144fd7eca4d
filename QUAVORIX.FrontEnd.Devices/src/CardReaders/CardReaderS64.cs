/*
 * Turns swipes from a reader that types like a keyboard into card events. The constructor
 * registers the instance as a message filter, so PreFilterMessage sees each key message before the
 * focused control does, until Close removes it. Key-downs are turned into characters and sorted
 * into tracks 1 to 3 by their start sentinels. The key-up of Enter then reports the collected
 * tracks through CardEvent. Timing, shift state and track text live in fields that carry over from
 * one message to the next, and the reader cannot eject or write, so those calls return at once.
 */
using System;
using QUAVORIX.Core.Debug;
using QUAVORIX.FrontEnd.Devices.Interfaces;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;
using QUAVORIX.Utilities;
using QUAVORIX.Utilities.Win.Native.User32;
using Message=System.Windows.Forms.Message;


namespace QUAVORIX.FrontEnd.Devices.CardReaders
{
    /// <summary>
    /// Keyboard-wedge stripe reader: catches keystrokes app-wide, collects the track data, and
    /// holds back those keys from the focused control.
    /// </summary>
    public class CardReaderS64 : ICardReader, System.Windows.Forms.IMessageFilter
    {
        public CardReaderS64(IniValue param)
        {
            // Application.AddMessageFilter attaches the filter to the calling thread's message
            // loop, so the reader must be built on the thread that pumps UI messages.
            System.Windows.Forms.Application.AddMessageFilter(this);
            // Slots 1 to 3 hold tracks 1 to 3, and slot 0 is unused. The strings start null and
            // become empty on the first key-down, because its gap from the default
            // lastKeyTimestamp is far over 3 s.
            tracks=new string[4];
            Trace.Log(@"S64 MSR reader created on keyboard port");
        }

        public void Close()
        {
            // Once removed, no key messages reach PreFilterMessage, so no further CardEvent is
            // raised and no keys are held back.
            System.Windows.Forms.Application.RemoveMessageFilter(this);
        }

        /// <summary>
        /// Capture does not depend on Enable or Disable; only the constructor and Close switch it
        /// on and off.
        /// </summary>
        public void Enable()
        {
        }

        public void Disable()
        {
        }

        /// <summary>
        /// Nothing is held in the reader, so ejecting always reports success.
        /// </summary>
        public bool Eject()
        {
            return true;
        }

        public void CardWrite(CardInfo info)
        {
            // A stripe cannot be written here, so every write is reported as a generic error and
            // the transaction is aborted.
            info.WriteContinueResult = CardInfo.WriteContinue.Abort;
            info.WriteCardResult = CardInfo.WriteResult.GenericWriteError;
        }

        public int Index
        {
            get { return index; }
            set { index = value; }
        }

        private int index;

        private readonly string[] tracks;

        public event CardReaderEvent CardEvent;

        private const char track1Start = '%';
        private const char track2Start = ';';
        private const char track3Start = '+';

        private const char endSentinel = '?';
        private const char endMessage = '\r';

        /// <summary>
        /// Scancodes compared against key.Scancode. Shift state is tracked by hand because
        /// ScancodeToChar needs it to pick the shifted character.
        /// </summary>
        private const int shiftLeft = 0x2A;
        private const int shiftRight = 0x36;

        /// <summary>
        /// activeTrack is 0 while no track is open, otherwise the number of the track being
        /// collected. captureKeys stays true from the first start sentinel until Enter, including
        /// gaps between tracks.
        /// </summary>
        private int activeTrack;
        private bool captureKeys;

        bool shiftDown;
        private DateTime lastKeyTimestamp;

        #region IMessageFilter Members

        public bool PreFilterMessage(ref Message m)
        {
            bool swallow = false;

            switch (m.Msg)
            {
                
                case (int)WindowsMessageType.WM_KEYDOWN:
                    
                    // clear key strokes if there is a too long pause 
                    TimeSpan t = DateTime.Now - lastKeyTimestamp;
                    // More than 3 s between keys ends any partial swipe, so stray typing never
                    // joins a later card.
                    if (t.TotalMilliseconds > 3000)
                    {
                        shiftDown = false;
                        // Clearing captureKeys here also restores normal typing if a swipe never
                        // ended with Enter.
                        captureKeys = false;
                        activeTrack = 0;
                        tracks[1] = "";
                        tracks[2] = "";
                        tracks[3] = "";

                    }
                    lastKeyTimestamp = DateTime.Now;

                    KeyboardKey key = new KeyboardKey(ref m);
                    if (key.Scancode == shiftLeft || key.Scancode == shiftRight)
                    {
                        shiftDown = true;
                    }
                    else
                    {
                        // A zero result means the key maps to no character; such keys only refresh
                        // the timestamp and the swallow decision.
                        char c = key.ScancodeToChar(shiftDown);
                        if (c != 0)
                        {
                            // Outside a track only a start sentinel counts; other keys are
                            // ignored.
                            if (activeTrack == 0)
                            {
                                switch (c)
                                {
                                    case track1Start:
                                        activeTrack = 1;
                                        tracks[activeTrack] = "";
                                        captureKeys = true;
                                        break;
                                    case track2Start:
                                        activeTrack = 2;
                                        tracks[activeTrack] = "";
                                        captureKeys = true;
                                        break;
                                    case track3Start:
                                        activeTrack = 3;
                                        tracks[activeTrack] = "";
                                        captureKeys = true;
                                        break;
                                }
                            }
                            else if (c == endSentinel)
                            {
                                activeTrack = 0;
                            }
                            else
                            {
                                // Characters go into the open track until the '?' end sentinel.
                                tracks[activeTrack] += c;
                            }
                        }
                    }

                    // From the first start sentinel on, keys are held back until the Enter that
                    // ends the swipe.
                    swallow = captureKeys;

                    break;
                case (int) WindowsMessageType.WM_KEYUP:
                    // swallow is taken before the Enter handling clears captureKeys, so the key-up
                    // of Enter itself is still held back.
                    swallow = captureKeys;
                    KeyboardKey keyUp = new KeyboardKey(ref m);

                    if (keyUp.Scancode == shiftLeft || keyUp.Scancode == shiftRight)
                    {
                        shiftDown = false;
                    }
                    else
                    {
                        // Enter's key-up ends the swipe; the stored tracks are cleared once
                        // they have been reported.
                        if (keyUp.MessageChar == endMessage)
                        {

                            // If every track is empty, Enter came without a swipe: no event is
                            // raised, but capture still ends.
                            if (tracks[1] != @"" || tracks[2] != @"" || tracks[3]!=@"")
                            {
                                // MSR reader
                                CardInfo info = new CardInfo(index, false);
                                if (tracks[1] !=@"")
                                {
                                    info.Tracks[1] = tracks[1];
                                }
                                if (tracks[2] !=@"")
                                {
                                    info.Tracks[2] = tracks[2];
                                }
                                if (tracks[3] !=@"")
                                {
                                    info.Tracks[3] = tracks[3];
                                }
                                CardEvent(info);
                                // Assigning new empty strings readies the fields for the next
                                // swipe, and the strings already handed to info stay as they were.
                                tracks[1] = "";
                                tracks[2] = "";
                                tracks[3] = "";
                            }

                                captureKeys = false;
                        }
                    }

                    break;
                case (int) WindowsMessageType.WM_CHAR:
                    // Character messages are held back as well, so swipe data never appears in a
                    // text field.
                    swallow = captureKeys;
                    break;
            }
            // Returning true stops the message from being dispatched, so the focused control never
            // receives it.
            return swallow;
        }
        #endregion
    }
}
