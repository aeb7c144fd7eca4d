/*
 * Looks up a pricelevel by ID or code and resolves a pricelevel code to its ID.
 */
using QUAVORIX.Core.DataClasses;

namespace QUAVORIX.FrontEnd.BusinessLogic.Adapters.Repositories
{
    public interface IPricelevelRepository
    {
        DbPricelevel GetByID(int id);

        DbPricelevel GetByCode(string code);

        int ResolveId(string code);
    }
}
