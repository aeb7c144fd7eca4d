/*
 * Looks up an article by code, with a visibility ID defaulting to 0, maps a barcode to an article
 * code, and searches articles by description with an optional barcode match.
 */
using System.Collections.Generic;

using QUAVORIX.Core.DataClasses;

namespace QUAVORIX.FrontEnd.BusinessLogic.Adapters.Repositories
{
    public interface IArticleRepository
    {
        DbArticle GetByCode(string code, int visibilityID = 0);

        string GetCodeByBarcode(string barcode);

        IEnumerable<DbArticle> GetArticlesByDescription(string description, StringMatchingMode searchType, bool includeBarcode);
    }
}
