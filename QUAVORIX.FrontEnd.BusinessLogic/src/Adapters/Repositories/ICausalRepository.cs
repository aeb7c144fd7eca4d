/*
 * Looks up article causals by ID, or by code together with causal type, and lists causals for a
 * type that may be null.
 */
using System.Collections.Generic;

using QUAVORIX.Core.DataClasses;

namespace QUAVORIX.FrontEnd.BusinessLogic.Adapters.Repositories
{
    public interface ICausalRepository
    {
        DbArticleCausal GetArticleCausalByID(int articleCausalID);

        DbArticleCausal GetArticleCausalByCode(int articleCausalCode, DbArticleCausal.Types causalType);

        IEnumerable<DbArticleCausal> GetArticleCausals(DbArticleCausal.Types? type);
    }
}
