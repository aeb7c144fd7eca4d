/*
 * Maps a row of prepayment_vat_conversion, pairing a start date with a source VAT percent and a
 * target VAT percent; it declares no id field and no unique key member.
 */
using System;
using QUAVORIX.Serialization.XMLs;

namespace QUAVORIX.Core.DataClasses
{
    [DbTable("prepayment_vat_conversion")]
    [SerializationMap("DbPrepaymentVatConversion-989fba91-d2f8-4b1b-a0ac-fddb38df4a55")]
    [SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbPrepaymentVatConversion")]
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
