using System.Windows.Forms;

namespace QUAVORIX.FrontEnd.BusinessLogic.Plugins
{
    /// <summary>
    /// Raised when the table map form has been created.
    /// </summary>
    public delegate void TablesFormCreatedEvent(Form tablesForm);
}
