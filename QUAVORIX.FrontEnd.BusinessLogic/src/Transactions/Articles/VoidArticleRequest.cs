/*
 * Carries an optional quantity to void, with no validation declared on it.
 */
using QUAVORIX.FrontEnd.BusinessLogic.Adapters;

namespace QUAVORIX.FrontEnd.BusinessLogic.Transactions.Articles
{
    public class VoidArticleRequest : RequestBase
    {
        public int? Quantity { get; set; }
    }
}
