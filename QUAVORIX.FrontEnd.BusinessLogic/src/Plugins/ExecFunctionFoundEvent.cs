using System.Data;

namespace QUAVORIX.FrontEnd.BusinessLogic.Plugins
{
    /// <summary>
    /// This event is called on the fetch of ParseCmd cycle, if
    /// a function item is found, just before that the framework
    /// attempts to execute it using reflection.
    /// </summary>
    public delegate void ExecFunctionFoundEvent(DataRow execFunctionRow, ref bool skipExecution);
}
