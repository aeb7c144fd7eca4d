using QUAVORIX.FrontEnd.LocalDatabase;

namespace QUAVORIX.FrontEnd.BusinessLogic.Plugins
{
    /// <summary>
    /// A handler may change the local counters resynchronised without the server.
    /// </summary>
    public delegate void ResyncCountersOfflineEvent(ref LocalCounters counters);
}
