/*
 * Maps a row of the taxfree_lists table to public fields through DbTable and DbField attributes,
 * with Code marked as the unique key member.
 */
using QUAVORIX.Core.DataClasses;

namespace QUAVORIX.FrontEnd.DataClasses
{
  [DbTable("taxfree_lists")]
  public class DbTaxfreeList : LocalDBClassBase
  {
    [DbField("id")]
    public int ID;
    [DbField("code", IsUniqueKeyMember = true)]
    public int Code;
    [DbField("description")]
    public string Description;
    [DbField("trigger_qty")]
    public int TriggerQty;
    [DbField("vat_id", Nullable = true, NullValue = 0)]
    public int VatId;
  }
}
