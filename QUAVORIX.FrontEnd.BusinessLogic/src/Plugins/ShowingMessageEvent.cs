using QUAVORIX.FrontEnd.UserInterface.Interfaces;

namespace QUAVORIX.FrontEnd.BusinessLogic.Plugins
{
    /// <summary>
    /// Raised before a message is shown; a handler may suppress it. The return value is the answer
    /// given in the message box's place.
    /// </summary>
    public delegate bool ShowingMessageEvent(MessageBoxParameters p, ref bool suppressMessage);
}
