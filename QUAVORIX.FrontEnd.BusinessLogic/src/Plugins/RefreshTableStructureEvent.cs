using QUAVORIX.FrontEnd.SharedClasses;

namespace QUAVORIX.FrontEnd.BusinessLogic.Plugins
{
    /// <summary>
    /// A handler may change what a table shows on the table map.
    /// </summary>
    public delegate void RefreshTableStructureEvent(TableDisplayDataContainer tableStructure);
}
