/*
 * The handler receives the WinForms Form as its only argument.
 */
using System.Windows.Forms;

namespace QUAVORIX.FrontEnd.BusinessLogic.Plugins
{
    public delegate void CustomiseFormEvent(Form form);
}
