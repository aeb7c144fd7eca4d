/*
 * Record assigning a till template to a till for one day of the week, between a start time and an
 * end time, within a validity window.
 */
namespace QUAVORIX.FrontEnd.DataClasses
{
    using System;
    using System.CodeDom.Compiler;
    using System.Runtime.CompilerServices;
    using System.Xml.Serialization;
    using QUAVORIX.DbHelper;

    [DbTable("till_template_scheduling")]
    public class DbTillTemplateScheduling : LocalDBClassBase
    {
        [DbField("id")]
        public int ID;
        [DbField("till_id")]
        public int TillID;
        [DbField("day_of_week")]
        public Days DayOfWeek;
        [DbField("start_time")]
        public int StartTime;
        [DbField("end_time")]
        public int EndTime;
        [DbField("till_template_id")]
        public int TillTemplateID;
        /// <summary>
        /// MinValue to MaxValue leaves the window fully open when the dates are not set.
        /// </summary>
        [DbField("valid_from")]
        public DateTime FromDate = DateTime.MinValue;
        [DbField("valid_to")]
        public DateTime ToDate = DateTime.MaxValue;
    }
}
