/*
 * Maps a row of prepayment_vat_conversion pairing a start date with a VAT percent to convert from
 * and one to convert to.
 */
using System;
using QUAVORIX.DbHelper;

namespace QUAVORIX.FrontEnd.DataClasses
{
  [DbTable("prepayment_vat_conversion")]
  public class DbPrepaymentVatConversion : LocalDBClassBase
  {
    [DbField("from_date")]
    public DateTime FromDate;
    [DbField("from_vat_percent")]
    public decimal FromVatPercent;
    [DbField("to_vat_percent")]
    public decimal ToVatPercent;
  }
}
