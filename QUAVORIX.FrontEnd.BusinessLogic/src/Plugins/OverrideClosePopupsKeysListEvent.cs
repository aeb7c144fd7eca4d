using System.Collections.Generic;
using QUAVORIX.Core.DataClasses;

namespace QUAVORIX.FrontEnd.BusinessLogic.Plugins
{
    /// <summary>
    /// A handler may change the list of keys that close a popup layer.
    /// </summary>
    public delegate void OverrideClosePopupsKeysListEvent(DbPopupLayer popup, ref List<KeyData> listKeys);
}
