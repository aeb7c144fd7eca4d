/*
 * Declares a card reader that reports cards through CardEvent, has an integer Index, can write
 * card data, and can be enabled, disabled, closed or ejected.
 */
using System;
using QUAVORIX.Utilities;

namespace QUAVORIX.FrontEnd.Devices.Interfaces
{
    using SharedInterfaces;

    public delegate void CardReaderEvent(CardInfo cardInfo);

    public interface ICardReader
    {
        event CardReaderEvent CardEvent;

        void Enable();

        void Disable();

        void Close();

        bool Eject();

        int Index
        { get; set; }

        void CardWrite(CardInfo info);
    }
}
