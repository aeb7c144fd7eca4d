/*
 * Maps a row of manual_taxes, unique by code, holding a description and an amount, with -1
 * standing for a null amount.
 */
using QUAVORIX.DbHelper;

namespace QUAVORIX.FrontEnd.DataClasses
{
  [DbTable("manual_taxes")]
  public class DbManualTax : LocalDBClassBase
  {
    [DbField("id")]
    public int ID;
    [DbField("code", IsUniqueKeyMember = true)]
    public int Code;
    [DbField("description")]
    public string Description;
    [DbField("amount", Nullable = false, NullValue = -1)]
    public decimal Amount;
  }
}
