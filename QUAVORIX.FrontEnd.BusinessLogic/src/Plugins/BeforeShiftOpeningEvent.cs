using QUAVORIX.Core.DataClasses;

namespace QUAVORIX.FrontEnd.BusinessLogic.Plugins
{
    /// <summary>
    /// Event launched before shift open deferred by external request
    /// </summary>
    /// <param name="shift">shift</param>
    public delegate void BeforeShiftOpeningEvent(DbShift shift, bool externalRequest, ref bool abortOpening);
}
