using System;

using QUAVORIX.Serialization.XMLs;
using QUAVORIX.Translation;

namespace QUAVORIX.Core.DataClasses.SuggestedSale
{
  /// <summary>
  /// Contains information about an item inside <see cref="SuggestedSaleInfo"/>
  /// </summary>
  public class SuggestedSaleInfoItem
  {

    /// <summary>
    /// Quantity of the article that has to be suggested.
    /// </summary>
    public Decimal ItemQty;

    /// <summary>
    /// Uom linked to the <see cref="DbArticle"/> that has to be suggested.
    /// </summary>
    public DbUOMUnit UOMUnit;

    /// <summary>
    /// Article that has to be suggested
    /// </summary>
    public DbArticle Article;

    /// <summary>
    /// Group ref of the artcle that has to be suggested
    /// </summary>
    public DbGroup DBGroup;

    /// <summary>
    /// Menu ref of the article that has to be suggested.
    /// </summary>
    public DbMenu Menu;

    /// <summary>
    /// Linked Promo ref to the article.
    /// </summary>
    public DbPromoItemsComplexFilter PromoItemsComplexFilter;


  }

}
