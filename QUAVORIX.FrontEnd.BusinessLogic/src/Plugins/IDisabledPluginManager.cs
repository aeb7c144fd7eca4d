/*
 * Declares disabled-plugin checks by plugin name, by plugin object or per function, with one
 * overload also reporting firstCheck through out.
 */
namespace QUAVORIX.FrontEnd.BusinessLogic.Plugins
{
    public interface IDisabledPluginManager
    {
        bool IsPluginDisabled(string pluginName, out bool firstCheck);
        
        bool IsPluginDisabled(string pluginName);
        
        bool IsPluginDisabled(object pluginClass);
        
        bool IsPluginFunctionDisabled(string pluginName, string functionName);
    }
}
