using QUAVORIX.Core.DataClasses;

namespace Plugin.PointsManagement.FrontEnd
{
  /// <summary>
  /// Function codes of the keys the plug-in reacts to: the till's own keys (KeyData) and the plug-in's
  /// keys as the Admin side defines them (PointManagement.PM_OnKeyboardDefined).
  /// </summary>
  public static class KeyEvents
  {
    public const int K_TOTAL = KeyData.KeyTotal;
    public const int K_PAY = KeyData.KeyPayment;
    public const int K_CASH = KeyData.KeyCurrency;
    public const int K_ITEMTYPE_CUST = KeyData.KeyRemoveItemType;
    public const int K_PLU_SELECTION = KeyData.KeyDelete;

    public const int uiK_MANAGE_PRIZE_ARTICLE = 715;
    public const int uiK_TRANSFER_POINTS = 716;
    public const int uiK_REDEEM_PRIZE_ARTICLE = 717;
    public const int uiK_COLLECT_PRIZE_ARTICLE = 718;
    public const int uiK_TRANSFER_CARD_AND_POINTS = 719;
    public const int uiK_POINTS_CHANGE_CARD = 2141;
  }
}
