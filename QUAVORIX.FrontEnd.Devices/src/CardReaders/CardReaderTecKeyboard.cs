/*
 * Reads a keyboard-wedge card reader by intercepting key-down messages for the whole application.
 * Characters are buffered until Enter, then raised as a non-chip CardInfo with the text in track
 * 0. A pause longer than one second discards a partial buffer. No device needs polling, so Enable
 * and Disable do nothing, Eject always returns true and writes are refused.
 */
using System;
using System.Windows.Forms;
using QUAVORIX.Core.Debug;
using QUAVORIX.Utilities;
using QUAVORIX.FrontEnd.Devices.Interfaces;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;

namespace QUAVORIX.FrontEnd.Devices.CardReaders
{
	public class CardReaderTecKeyboard : ICardReader, IMessageFilter
    {
		private long lastKeyTimestamp;
		private string cardBuffer = "";
        private int index = 0;

		public event CardReaderEvent CardEvent;

        public int Index
        {
            get { return index; }
            set { index = value; }
        }

        public CardReaderTecKeyboard(IniValue param)
		{
			// Registration lasts until Close removes the filter.
			Application.AddMessageFilter(this); // aggiunge il messaggio filter alla applicazione

			lastKeyTimestamp = DateTime.Now.Ticks;
            Trace.Log("TecKeyboardReader created");
		}

		~CardReaderTecKeyboard()
		{
			Close();
		}

		public void Close()
		{
			Application.RemoveMessageFilter(this);
		}

		public void Enable()
		{
		}

		public void Disable()
		{
		}

		public bool Eject()
		{
			return true;
		}

        public void CardWrite(CardInfo info)
        {
            info.WriteContinueResult = CardInfo.WriteContinue.Abort;
            info.WriteCardResult = CardInfo.WriteResult.DoNotWriteAgain;
        }

        /// <summary>
        /// Returns true for every key-down and system-key-down message, so the application never
        /// receives them while the filter is registered, including keys that yield no character.
        /// </summary>
        public bool PreFilterMessage(ref Message m)
		{
			bool res = false;
			if (m.Msg == Win32Defs.WM_KEYDOWN || m.Msg == Win32Defs.WM_SYSKEYDOWN)
			{
				KeyboardKey key = new KeyboardKey(ref m);
				char ch = key.MessageChar;
				if (ch > 0)
				{
					if (DateTime.Now.Ticks - lastKeyTimestamp > 10000000) // reset the buffer if no characters are read in the last 1 second
					{
						cardBuffer = ""; 
					}
					lastKeyTimestamp = DateTime.Now.Ticks;

					if (ch == 13)  // ENTER key: card information is completely received 
					{
						// Enter with an empty buffer raises nothing.
						if (cardBuffer != "")
						{
                            CardInfo info = new CardInfo(Index, false);
                            info.Tracks[0] = cardBuffer;
							cardBuffer = "";
							CardEvent(info);
						}
					}
					else if (ch >= 32)  // valid character received
					{
						Trace.Trc("TEC: Char={0}, code={1} -- Char{2}, code={3}, ", key.MessageChar, (int)key.MessageChar, key.ConvertedChar, (int)key.ConvertedChar);
						// MessageChar decides whether the key is printable, but ConvertedChar is
						// what gets buffered.
						cardBuffer += key.ConvertedChar;
					}
				}
				res = true;
			}

			return res;
		}
	}
}
