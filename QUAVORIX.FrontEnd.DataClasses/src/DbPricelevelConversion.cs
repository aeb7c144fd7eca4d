/*
 * Maps a row of pricelevel_conversions: for a shop, weekday and start time it maps one price level
 * to another until EndTime, with shop, day, start time and source level forming the unique key.
 */
using System;
using QUAVORIX.DbHelper;

namespace QUAVORIX.FrontEnd.DataClasses
{
  [DbTable("pricelevel_conversions")]
  public class DbPricelevelConversion : LocalDBClassBase
  {
    [DbField("id")]
    public int ID;
    [DbField("shop_id", IsUniqueKeyMember = true)]
    public int ShopID;
    [DbField("day_of_week", IsUniqueKeyMember = true)]
    public Days DayOfWeek;
    [DbField("start_time", IsUniqueKeyMember = true)]
    public int StartTime;
    [DbField("end_time")]
    public int EndTime;
    [DbField("from_pricelevel_id", IsUniqueKeyMember = true)]
    public int FromPricelevelID;
    [DbField("to_pricelevel_id")]
    public int ToPricelevelID;
  }
}
