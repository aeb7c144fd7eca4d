/*
 * Record scheduling a till template, and optionally one of its layers, on a till for a weekday
 * time window within a date range.
 */
using System;
using System.Xml.Serialization;
using QUAVORIX.Serialization.XMLs;

namespace QUAVORIX.Core.DataClasses
{
	[DbTableAttribute("till_template_scheduling")]
	[SerializationMap("DbTillTemplateScheduling-07b34b1f-2ac1-44c7-892a-05fa11bf3a60")]
	[SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbTillTemplateScheduling")]
	public class DbTillTemplateScheduling : LocalDBClassBase
	{
		[DbField("id")]
		public int ID;
		[DbField("till_id")]
		public int TillID;
		[DbField("day_of_week")]
		public Days DayOfWeek;
		/// <summary>
		/// StartTime and EndTime are plain Int32 values, and this class does not set their unit.
		/// </summary>
		[DbField("start_time")]
		public Int32 StartTime;
		[DbField("end_time")]
		public Int32 EndTime;
		[DbField("till_template_id")]
		public int TillTemplateID;
		/// <summary>
		/// Declared int?, so a row with no layer can hold null directly instead of a sentinel
		/// value.
		/// </summary>
		[DbField("till_layer_num")]
		public int? TillLayerNum;
		/// <summary>
		/// FromDate defaults to DateTime.MinValue and ToDate to DateTime.MaxValue, so an unset
		/// range is unbounded at both ends.
		/// </summary>
		[DbField("valid_from")]
		public DateTime FromDate = DateTime.MinValue;
		[DbField("valid_to")]
		public DateTime ToDate = DateTime.MaxValue;
	}
}
