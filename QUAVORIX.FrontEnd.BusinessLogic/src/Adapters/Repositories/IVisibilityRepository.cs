/*
 * Looks up a visibility criterium by code and resolves a code to its ID.
 */
using QUAVORIX.Core.DataClasses;

namespace QUAVORIX.FrontEnd.BusinessLogic.Adapters.Repositories
{
    public interface IVisibilityRepository
    {
        DbVisibilityCriterium GetByCode(string code);

        int ResolveId(string code);
    }
}
