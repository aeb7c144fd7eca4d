/*
 * This is an event-style signature with a sender and BeforePrintPhysicallyArgs.
 */
using QUAVORIX.FrontEnd.BusinessLogic.Plugins.Events;

namespace QUAVORIX.FrontEnd.BusinessLogic.Plugins
{
    public delegate void BeforePrintPhysicallyEvent(object sender, BeforePrintPhysicallyArgs args);
}
