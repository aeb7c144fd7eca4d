using System;

namespace QUAVORIX.Core.DataClasses.SuggestedSale
{
  /// <summary>
  /// A group inside <see cref="SuggestedSaleInfo"/> from which items can be chosen to complete
  /// the promotion.
  /// </summary>
  public class SuggestedSaleInfoItemGroup
  {
    /// <summary>
    /// Quantity still to be taken from the group.
    /// </summary>
    public Decimal ItemQty;

    /// <summary>
    /// The group that has to be suggested.
    /// </summary>
    public DbGroup DBGroup;
  }
}
