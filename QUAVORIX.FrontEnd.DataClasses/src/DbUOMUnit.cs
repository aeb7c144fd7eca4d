/*
 * Maps a row of uom_units: a unit within a group, unique by group and factor, with its display
 * text, default flag and formula.
 */
using QUAVORIX.DbHelper;

namespace QUAVORIX.FrontEnd.DataClasses
{
  [DbTable("uom_units")]
  public class DbUOMUnit : LocalDBClassBase
  {
    [DbField("id")]
    public int ID;
    [DbField("description")]
    public string Description;
    [DbField("uom_group_id", IsUniqueKeyMember = true)]
    public int UnitGroupID;
    [DbField("factor", IsUniqueKeyMember = true)]
    public decimal Factor;
    [DbField("display_description")]
    public string DisplayDescription;
    [DbField("is_default")]
    public bool IsDefault;
    [DbField("formula")]
    public string Formula;
  }
}
