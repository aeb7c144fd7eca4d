using System;

namespace QUAVORIX.FrontEnd.BusinessLogic.Adapters.InputContexts
{
    /// <summary>
    /// Data a plug-in attaches to an input context or request; disposed with its owner.
    /// </summary>
    public interface IPluginInputContext : IDisposable
    {
        string PluginIdentifier { get; set; }
    }
}
