/*
 * Declares a price modification causal from price_modification_causals, with a numeric priority.
 * The Priority enum gives named levels from -200 to 200 in steps of 100.
 */
using QUAVORIX.Translation;

namespace QUAVORIX.FrontEnd.DataClasses
{
  [DbTable("price_modification_causals")]
  public class DbPriceModificatioinCausal:LocalDBClassBase
  {
    [DbField("id")]
    public int ID;
    [DbField("code", IsUniqueKeyMember = true)]
    public string Code;
    [DbField("description")]
    public string Description;
    /// <summary>
    /// Stored as a decimal, so values between the named Priority levels can also be held. Medium is
    /// 0, the same as the NullValue.
    /// </summary>
    [DbField("priority", Nullable = true, NullValue = 0)]
    public decimal ModificationPriority;

    public enum Priority
    {
      [Trl_T("Very low priority")]
      VeryLow = -200,
      [Trl_T("Low priority")]
      Low = -100,
      [Trl_T("Medium priority")]
      Medium = 0,
      [Trl_T("High priority")]
      High = 100,
      [Trl_T("Very high priority")]
      VeryHigh = 200
    }
  }
}
