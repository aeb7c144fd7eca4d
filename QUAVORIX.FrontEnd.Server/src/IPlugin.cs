/*
 * Contract for plugins that register with database access and the plugin manager.
 */
namespace QUAVORIX.FrontEnd.Server
{
    public interface IPlugin
    {
        void Register(DbAccess dba, FrontEndPluginManager PM);
    }
}
