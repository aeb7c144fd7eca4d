/*
 * Maps a row of region_taxes linking a region id to a VAT id.
 */
using QUAVORIX.DbHelper;

namespace QUAVORIX.FrontEnd.DataClasses
{
  [DbTable("region_taxes")]
  public class DbRegionTaxes : LocalDBClassBase
  {
    [DbField("id")]
    public int Id;
    [DbField("region_id")]
    public int RegionId;
    [DbField("vat_id")]
    public int VatId;
  }
}
