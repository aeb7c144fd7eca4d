using QUAVORIX.FrontEnd.UserInterface.Interfaces;

namespace QUAVORIX.FrontEnd.BusinessLogic.Plugins
{
    /// <summary>
    /// Raised before a message is shown; a handler may suppress it.
    /// </summary>
    public delegate void ShowingMessageEvent(MessageBoxParameters p, ref bool suppressMessage);
}
