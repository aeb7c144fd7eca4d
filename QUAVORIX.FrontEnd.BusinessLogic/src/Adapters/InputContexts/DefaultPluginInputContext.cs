/*
 * Holds one plugin's identifier and its JSON context. Disposing it only sets both references to
 * null.
 */
using System;
using Newtonsoft.Json.Linq;

namespace QUAVORIX.FrontEnd.BusinessLogic.Adapters.InputContexts
{
    public class DefaultPluginInputContext : IPluginInputContext, IDisposable
    {
        public string PluginIdentifier { get; set; }

        public JObject Context { get; set; }

        public void Dispose()
        {
            this.PluginIdentifier = null;
            this.Context = null;
        }
    }
}
