using System;

namespace QUAVORIX.FrontEnd.BusinessLogic.Plugins
{
    /// <summary>
    /// This event is called when an unhendled exception is not catched
    /// and is up to the plugin list how to report it to the server log system.
    /// </summary>
    public delegate void ExceptionEvent(Exception e, string message, bool showDialog, ref bool processed);
}
