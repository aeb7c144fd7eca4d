/*
 * Maps a local point campaign row onto fields and computes when points earned in that campaign
 * expire. PointData holds per-campaign point and discount totals.
 */
using System;
using QUAVORIX.Core.DataClasses;

namespace Plugin.PointsManagement.FrontEnd
{
  public class DbPointCampaign : LocalDBClassBase
  {
    [DbField("id")]
    public int ID;

    [DbField("code")]
    public string Code;

    [DbField("description")]
    public string Description;

    [DbField("point_acquisition_from")]
    public DateTime PointAcquisitionFrom;

    [DbField("point_acquisition_to")]
    public DateTime PointAcquisitionTo;

    [DbField("point_usage_from")]
    public DateTime PointUsageFrom;

    [DbField("point_usage_to")]
    public DateTime PointUsageTo;

    [DbField("point_validity_days", Nullable = true, NullValue = 99999)]
    public int PointValidityDays;

    [DbField("printout_notes")]
    public string PrintoutNotes;

    /// <summary>
    /// Adds the validity days to the bookkeeping date but never goes past the end of the usage
    /// period. Thirty days from day 0 give day 30, unless PointUsageTo is day 20, in which case day
    /// 20 is returned.
    /// </summary>
    public DateTime PointsExpirationDate(DateTime bookkeepingDate)
    {
      DateTime result = bookkeepingDate.AddDays(PointValidityDays);

      if (result > PointUsageTo)
        result = PointUsageTo;

      return result;
    }
  }

  public class PointData
  {
    public DbPointCampaign Campaign;
    public int AmountPoints;
    public int ArticlePoints;
    public int UsedPoints;
    public decimal DiscountApplied;
    public decimal UnusedDiscount;
    public int UnusedDiscountPromoID;
  }

}
