using QUAVORIX.Core.DataClasses;

namespace QUAVORIX.FrontEnd.BusinessLogic.Adapters.Repositories
{
    /// <summary>
    /// The plug-in set of the till, with its plug-ins, as read from the local database.
    /// </summary>
    public interface IPluginSetRepository
    {
        DbPluginSet Data { get; set; }
    }
}
