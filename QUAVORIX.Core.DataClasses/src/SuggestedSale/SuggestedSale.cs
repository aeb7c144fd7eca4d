/*
 * Plain data holders: one suggestion with its message, promotion, candidate items and groups and
 * two quantity limits, and one choice of an article or menu with the quantity selected.
 */
using System.Collections.Generic;

namespace QUAVORIX.Core.DataClasses.SuggestedSale
{
  public class SuggestedSaleInfo
  {
    public string OperatorMessage;
    public DbPromotion Promotion;
    public List<SuggestedSaleInfoItem> Items = new List<SuggestedSaleInfoItem>();
    public List<SuggestedSaleInfoItemGroup> ItemGroups = new List<SuggestedSaleInfoItemGroup>();
    public int MissingQuantity;
    public int MaximumQuantity;
  }

  public class SuggestedSaleChoosedItem
  {
    public DbArticle Article;
    public DbMenu Menu;
    public int SelectedQty;
  }
}
