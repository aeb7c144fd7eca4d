/*
 * The handler gets the CardInfo and may set ref processed.
 */
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;

namespace QUAVORIX.FrontEnd.BusinessLogic.Plugins
{
    public delegate void CardReadEvent(CardInfo info, ref bool processed);
}
