/*
 * Stores the loaded plugin set that the disabled-plugin checks read through Data.
 */
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.BusinessLogic.Adapters.Repositories;

namespace QUAVORIX.FrontEnd.BusinessLogic.Repositories
{
    public class PluginSetRepository : IPluginSetRepository, IBaseRepository<DbPluginSet>
    {
        public DbPluginSet Data { get; set; }
    }
}
