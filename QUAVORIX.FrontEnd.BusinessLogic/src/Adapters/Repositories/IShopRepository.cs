/*
 * Exposes the current shop and looks up a shop by its code.
 */
using QUAVORIX.Core.DataClasses;

namespace QUAVORIX.FrontEnd.BusinessLogic.Adapters.Repositories
{
    public interface IShopRepository
    {
        DbShop Current { get; }

        DbShop GetByCode(string code);
    }
}
