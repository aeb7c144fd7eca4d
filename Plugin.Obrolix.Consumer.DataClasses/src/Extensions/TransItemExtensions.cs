/*
 * Extension methods that round transaction quantities. A counted article is passed to Util.Round
 * with step 0.01, any other article with 0.001, and a menu always with 0.01.
 */
using QUAVORIX.FrontEnd.BusinessLogic;
using QUAVORIX.Utilities;

namespace Plugin.Obrolix.Consumer.DataClasses.Extensions
{
  internal static class TransItemExtensions
  {
    internal static decimal InternalGetQuantity(this TransArticle article, BLogic bLogic)
    {
      decimal d = 0.01M;
      if (!article.GetIsCountedArticle(bLogic))
        d = 0.001M;
      return QUAVORIX.Utilities.Util.Round(article.GetQuantityOfUnits(bLogic), d);
    }

    internal static decimal InternalGetQuantity(this TransMenu menu, BLogic bLogic)
    {
      return Util.Round(menu.GetQuantity(bLogic), 0.01M);
    }
  }
}
