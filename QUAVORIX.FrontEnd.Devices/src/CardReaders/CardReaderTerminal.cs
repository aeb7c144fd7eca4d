/*
 * Fills the card reader interface without a device: it reads nothing, writes nothing, and always
 * allows eject.
 */
using QUAVORIX.FrontEnd.Devices.Interfaces;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;

using QUAVORIX.Utilities;
using QUAVORIX.Core.Configuration;
using QUAVORIX.Core.DataClasses;

namespace QUAVORIX.FrontEnd.Devices.CardReaders
{
    public class CardReaderTerminal : ICardReader
    {
        private int index;

        public int Index
        {
            get { return index; }
            set { index = value; }
        }

        public event CardReaderEvent CardEvent;

        public void Enable()
        {
            // This throws when no handler is attached to CardEvent.
            CardEvent.ToString();
        }

        public void Disable() { }
        public void Close() { }
        public bool Eject()
        {
            // Always true, since no card is ever held.
            return true;
        }

        public void CardWrite(CardInfo info)
        {
        }
    }
}
