using QUAVORIX.FrontEnd.Server;

namespace QUAVORIX.FrontEnd.BusinessLogic.Plugins
{
    /// <summary>
    /// A handler may change the counters read back from the server.
    /// </summary>
    public delegate void ResyncCountersOnlineEvent(ref LocalCountersData countersData);
}
