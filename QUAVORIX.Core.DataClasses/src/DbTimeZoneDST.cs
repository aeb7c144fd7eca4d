/*
 * Record for one daylight-saving offset of a time zone, valid between two dates; both ends start
 * at DateTime.MinValue until a value is assigned.
 */
using System;
using QUAVORIX.Serialization.XMLs;

namespace QUAVORIX.Core.DataClasses
{
	[DbTableAttribute("time_zone_dst")]
	[SerializationMap("DbTimeZoneDST-3c391d0f-53cb-4151-aad9-58e979b97c0a")]
	[SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbTimeZoneDST")]
	public class DbTimeZoneDST : LocalDBClassBase
	{
		[DbField("id")]
		public int ID;
		[DbField("time_zone_id")]
		public int TimeZoneID;
		[DbField("dst_offset")]
		public decimal Offset;
		[DbField("valid_from")]
		public DateTime ValidFrom = DateTime.MinValue;
		[DbField("valid_to")]
		public DateTime ValidTo = DateTime.MinValue;
	}
}
