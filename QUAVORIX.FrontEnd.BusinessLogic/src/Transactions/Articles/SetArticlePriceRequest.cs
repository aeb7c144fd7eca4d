/*
 * Carries an optional new article price, with no validation declared on it.
 */
using QUAVORIX.FrontEnd.BusinessLogic.Adapters;

namespace QUAVORIX.FrontEnd.BusinessLogic.Transactions.Articles
{
    public class SetArticlePriceRequest : RequestBase
    {
        public decimal? Price { get; set; }
    }
}
