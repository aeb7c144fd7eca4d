/*
 * Resolves a discount code to its numeric ID.
 */
using QUAVORIX.Core.DataClasses;

namespace QUAVORIX.FrontEnd.BusinessLogic.Adapters.Repositories
{
    public interface IDiscountRepository
    {
        int ResolveId(string code);
    }
}
