using System.Drawing;

namespace QUAVORIX.FrontEnd.BusinessLogic.Plugins
{
    /// <summary>
    /// A handler may change the text, font, colour and selectability of an item in the sale list.
    /// </summary>
    public delegate void OverrideListBoxParametersEvent(TransItem transItem, ref bool drawItem, ref string description, ref string amount, ref Font font, ref Color foreColor, ref bool selectable);
}
