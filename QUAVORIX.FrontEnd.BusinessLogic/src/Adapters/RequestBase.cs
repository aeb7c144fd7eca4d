/*
 * Base for requests that carry plugin input contexts keyed by string; the dictionary starts empty
 * rather than null.
 */
using System.Collections.Generic;
using QUAVORIX.FrontEnd.BusinessLogic.Adapters.InputContexts;

namespace QUAVORIX.FrontEnd.BusinessLogic.Adapters
{
    public class RequestBase
    {
        public Dictionary<string, IPluginInputContext> PluginData { get; set; } = new Dictionary<string, IPluginInputContext>();
    }
}
