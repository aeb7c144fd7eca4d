/*
 * Maps a row of uom_groups holding a code and a description.
 */
using QUAVORIX.DbHelper;

namespace QUAVORIX.FrontEnd.DataClasses
{
  [DbTable("uom_groups")]
  public class DbUOMGroup : LocalDBClassBase
  {
    [DbField("id")]
    public int ID;
    [DbField("code")]
    public int Code;
    [DbField("description")]
    public string Description;
  }
}
