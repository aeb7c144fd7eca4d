/*
 * Enumerations used by the consumer data classes for cart item kinds, loyalty-card point actions
 * and promotion scope. Each value carries a Description attribute with readable text.
 */
using System.ComponentModel;
using QUAVORIX.Utilities;

namespace Plugin.Obrolix.Consumer.DataClasses
{
  public enum CartItemType
  {
    [Description("Simple product")] SimpleProduct,
    [Description("Bundle, Menu product")] BundleProduct,
    [Description("Product of type Addition, not sold individually")] OptionProduct,
    [Description("Shipping/handling charges")] ShippingCost

  }

  public enum CardPointsAction
  {
    /// <summary>
    /// NotDefined is the first member and so has value 0, which means an unset field of this enum
    /// reads as NotDefined.
    /// </summary>
    [Description("Not Defined")] NotDefined,
    [Description("Added points")] Add,
    [Description("Removed points")] Remove
  }

  public enum PromoAppliedTo
  {
    [Description("Not defined")] NotDefined,
    [Description("The promotion has been applied to a specific ROW of the cart")] Row,
    [Description("The promotion has been applied to the TOTAL ORDER")] Order
  }
}
