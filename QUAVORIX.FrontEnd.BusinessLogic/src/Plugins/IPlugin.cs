/*
 * Declares plugin registration, given the BLogic and PluginManager instances.
 */
namespace QUAVORIX.FrontEnd.BusinessLogic.Plugins
{
    public interface IPlugin
    {
        void Register(BLogic BL, PluginManager PM);
    }
}
