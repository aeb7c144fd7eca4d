using System.Windows.Forms;
using QUAVORIX.Core.Debug;

namespace QUAVORIX.Core.Resources
{
    /// <summary>
    /// Tells the person at the program a message; in a program without a window (a service) the
    /// message only goes to the trace.
    /// </summary>
    public static class PosPopup
    {
        public static void Popup(string message)
        {
            Trace.Trc(message);
            if (System.Environment.UserInteractive && Application.OpenForms.Count > 0)
            {
                MessageBox.Show(Application.OpenForms[0], message);
            }
        }
    }
}
