using System;
using System.Collections.Generic;
using QUAVORIX.Core.DataClasses;

namespace Plugin.InteractiveQSR.SharedClasses.PluginExtensions
{
    /// <summary>
    /// Admin side of the interactive QSR plug-in as other Admin plug-ins reach it: raised while a monitor
    /// configuration is set up, with the till type and the list of order footer fields to offer, which
    /// the handlers may extend.
    /// </summary>
    public interface IPluginIQSRAdmin
    {
        event Action<DbTill.Types, IList<string>> OnMonitorConfigurationInitialize;
    }
}
