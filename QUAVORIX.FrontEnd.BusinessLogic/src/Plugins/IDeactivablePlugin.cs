/*
 * Declares what a deactivable plugin exposes: its name, a forced-disable flag and the keys it
 * disables.
 */
using System.Collections.Generic;
using QUAVORIX.Core.DataClasses;

namespace QUAVORIX.FrontEnd.BusinessLogic.Plugins
{
    public interface IDeactivablePlugin
    {
        string DeactivablePluginName { get; }
        bool IsForciblyDisabled { get; }
        IEnumerable<KeyData> DisabledKeys { get; }
    }
}
