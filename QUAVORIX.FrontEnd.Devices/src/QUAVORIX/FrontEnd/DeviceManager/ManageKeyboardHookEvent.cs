using System.Windows.Forms;

namespace QUAVORIX.FrontEnd.DeviceManager
{
    /// <summary>
    /// Represents a delegate for managing keyboard hook events.
    /// </summary>
    /// <param name="messageRaised">The message raised by the keyboard hook.</param>
    /// <returns>true if the event is handled; otherwise, false.</returns>
    public delegate bool ManageKeyboardHookEvent(Message messageRaised);
}
