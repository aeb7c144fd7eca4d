/*
 * Maps a row of shop_plevel_conversions mapping one price level to another for a shop, with no
 * time window and no field marked as unique key.
 */
using QUAVORIX.DbHelper;

namespace QUAVORIX.FrontEnd.DataClasses
{
  [DbTable("shop_plevel_conversions")]
  public class DbShopPricelevelConversion : LocalDBClassBase
  {
    [DbField("id")]
    public int ID;
    [DbField("shop_id")]
    public int ShopID;
    [DbField("from_pricelevel_id")]
    public int FromPricelevelID;
    [DbField("to_pricelevel_id")]
    public int ToPricelevelID;
  }
}
