/*
 * Lists currencies, looks one up by ID or code, and resolves a currency code to its ID.
 */
using System.Collections.Generic;

using QUAVORIX.Core.DataClasses;

namespace QUAVORIX.FrontEnd.BusinessLogic.Adapters.Repositories
{
    public interface ICurrencyRepository
    {
        IEnumerable<DbCurrency> GetAll();

        DbCurrency GetByID(int id);

        DbCurrency GetByCode(string code);

        int ResolveId(string code);
    }
}
