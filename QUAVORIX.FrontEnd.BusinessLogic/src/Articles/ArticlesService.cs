/*
 * Provides article lookups wrapped in results. Description searches go to the article repository,
 * and the article logic expands each hit into its extended descriptions. Causal lookups go to the
 * causal repository and are copied into a new list. Both methods turn a null repository answer
 * into an empty list and always return a SuccessResult.
 */
using System.Collections.Generic;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.BusinessLogic.Adapters;
using QUAVORIX.FrontEnd.BusinessLogic.Adapters.Repositories;
using QUAVORIX.FrontEnd.BusinessLogic.Adapters.Services;
using QUAVORIX.FrontEnd.BusinessLogic.Result;
using QUAVORIX.FrontEnd.BusinessLogic.Transactions;
using QUAVORIX.FrontEnd.BusinessLogic.Transactions.Articles;
using QUAVORIX.Translation;

namespace QUAVORIX.FrontEnd.BusinessLogic.Articles
{
    public class ArticlesService : IArticleService
    {
        private readonly IArticleLogic _logic;
        private readonly IArticleRepository _articleRepository;
        private readonly ICausalRepository _causalRepository;

        public ArticlesService(IArticleLogic logic, IArticleRepository articleRepository, ICausalRepository causalRepository)
        {
            _logic = logic;
            _articleRepository = articleRepository;
            _causalRepository = causalRepository;
        }

        /// <summary>
        /// The description, search mode and includeBarcode flag are passed to the repository
        /// unchanged, so matching rules are decided there.
        /// </summary>
        public IResult<IEnumerable<DbArticleDescriptions>> SearchArticlesByDescription(string description, StringMatchingMode searchType, bool includeBarcode)
        {
            var dbArticles = _articleRepository.GetArticlesByDescription(description, searchType, includeBarcode);

            var articles = new List<DbArticleDescriptions>();

            if (dbArticles != null)
            {
                foreach (var dbArticle in dbArticles)
                {
                    // There is one logic call per repository hit, in repository order. An empty or
                    // null answer gives an empty list, not an error.
                    articles.Add(_logic.GetArticleExtendedDescriptions(dbArticle, null, true));
                }
            }

            return new SuccessResult<IEnumerable<DbArticleDescriptions>>(articles);
        }

        /// <summary>
        /// A null type is passed straight to the repository, and GetArticleCausals decides what it
        /// selects.
        /// </summary>
        public IResult<IEnumerable<DbArticleCausal>> GetArticleCausals(DbArticleCausal.Types? type)
        {
            var dbArticleCausals = _causalRepository.GetArticleCausals(type);

            var causals = new List<DbArticleCausal>();

            if (dbArticleCausals != null)
            {
                foreach (var dbArticleCausal in dbArticleCausals)
                {
                    // The causals are copied into a List, so the returned list does not run the
                    // repository sequence again when it is enumerated.
                    causals.Add(dbArticleCausal);
                }
            }

            return new SuccessResult<IEnumerable<DbArticleCausal>>(causals);
        }
    }
}
