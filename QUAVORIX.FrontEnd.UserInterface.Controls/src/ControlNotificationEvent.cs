/*
 * Declares a callback type that receives the Control raising a notification.
 */
using System.Windows.Forms;

namespace QUAVORIX.FrontEnd.UserInterface.Controls
{
    public delegate void ControlNotificationEvent(Control sender);
}
