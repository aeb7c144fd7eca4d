/*
 * Lists credit cards, optionally only manual ones, looks one up by ID or code, and resolves a code
 * to its ID.
 */
using System.Collections.Generic;

using QUAVORIX.Core.DataClasses;

namespace QUAVORIX.FrontEnd.BusinessLogic.Adapters.Repositories
{
    public interface ICreditCardRepository
    {
        IEnumerable<DbCreditCard> GetAll(bool onlyManual);

        DbCreditCard GetByID(int id);

        DbCreditCard GetByCode(string code);

        int ResolveId(string code);
    }
}
