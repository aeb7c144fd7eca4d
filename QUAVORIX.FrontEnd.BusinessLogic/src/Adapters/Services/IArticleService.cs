/*
 * Searches article descriptions by text, with a matching mode and optional barcode match, and
 * lists article causals, with each result wrapped in an IResult.
 */
using System.Collections.Generic;

using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.BusinessLogic.Result;

namespace QUAVORIX.FrontEnd.BusinessLogic.Adapters.Services
{
    public interface IArticleService
    {
        IResult<IEnumerable<DbArticleDescriptions>> SearchArticlesByDescription(string description, StringMatchingMode searchType, bool includeBarcode);

        IResult<IEnumerable<DbArticleCausal>> GetArticleCausals(DbArticleCausal.Types? type);
    }
}
