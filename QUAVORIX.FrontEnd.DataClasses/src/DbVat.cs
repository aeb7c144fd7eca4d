/*
 * Maps a row of vats and can take a VAT modification in place.
 */
using QUAVORIX.DbHelper;
using QUAVORIX.Utilities;

namespace QUAVORIX.FrontEnd.DataClasses
{
  [DbTable("vats")]
  public class DbVat : LocalDBClassBase
  {
    [DbField("id")]
    public int ID;
    [DbField("code", IsUniqueKeyMember = true)]
    public int Code;
    [DbField("description")]
    public string Description;
    [DbField("notes")]
    public string Notes;
    [DbField("vat_percent", Nullable = false, NullValue = -1)]
    public decimal Percent;
    [DbField("tax_rebate_percent")]
    public decimal TaxRebatePercent;
    [DbField("tax_rebate_threshold")]
    public decimal TaxRebateThreshold;

    /// <summary>
    /// Acts only when the modification's method is ModifyVAT: a non-empty new description and a
    /// present new percent each replace the current value independently, and true is returned. Any
    /// other method or a null modification changes nothing and returns false.
    /// </summary>
    public bool Apply(VATModificationBase.IVATModification myModification)
    {
      bool _Result = false;
      if (myModification != null && VATModificationBase.GetModificationMethod(myModification) == VATModificationBase.Method.ModifyVAT)
      {
        if (!string.IsNullOrEmpty(myModification.NewVATDescription))
        {
          this.Description = myModification.NewVATDescription;
        }
        if (myModification.NewVATPercent.HasValue)
        {
          this.Percent = myModification.NewVATPercent.Value;
        }
        _Result = true;
      }
      return _Result;
    }
  }
}
