using System.Collections.Generic;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;

namespace QUAVORIX.FrontEnd.BusinessLogic.Plugins
{
    /// <summary>
    /// A handler may change how a transaction item is shown in the sale list, or hide it.
    /// </summary>
    public delegate void OverrideListBoxItemEvent(List<PosListBoxItem> listItems, TransItem transItem, PosListBoxItem listItem, ref bool drawItem);
}
