using System.Xml;
using QUAVORIX.Core.DataClasses;

namespace QUAVORIX.FrontEnd.BusinessLogic.Plugins
{
    /// <summary>
    /// A handler may read its own data of a suspended table from the suspension file.
    /// </summary>
    public delegate void SetCustomSuspendedTableDataEvent(DbSuspendedTable suspendedData, XmlDocument suspensionDocument);
}
