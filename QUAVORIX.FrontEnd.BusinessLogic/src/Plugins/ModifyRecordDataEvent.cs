using QUAVORIX.Core.DataClasses;

namespace QUAVORIX.FrontEnd.BusinessLogic.Plugins
{
    /// <summary>
    /// A handler may change a record read from the local database.
    /// </summary>
    public delegate void ModifyRecordDataEvent(LocalDBClassBase record);
}
