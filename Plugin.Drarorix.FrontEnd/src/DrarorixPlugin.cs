/*
 * Implements IPlugin with a Register method whose body is empty, so registering adds nothing.
 */
using QUAVORIX.FrontEnd.BusinessLogic;
using QUAVORIX.FrontEnd.BusinessLogic.Plugins;

namespace Plugin.Drarorix.FrontEnd
{
    public class DrarorixPlugin : IPlugin
    {
        public void Register(BLogic BL, PluginManager PM)
        {
        }
    }
}
