namespace QUAVORIX.FrontEnd.DataClasses
{
    using System;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;
    using System.Xml.Serialization;
    using QUAVORIX.DbHelper;

    /// <summary>
    /// Time zone; Code is the unique key used to match rows.
    /// </summary>
    [DbTable("time_zones")]
    public class DbTimeZone : LocalDBClassBase
    {
        [DbField("ID")]
        public int ID;
        [DbField("code", IsUniqueKeyMember = true)]
        public int Code;
        [DbField("description")]
        public string Description;
        [DbField("time_zone_offset")]
        public decimal Offset;
    }

    /// <summary>
    /// Daylight saving offset for a zone between two dates. Both dates start at DateTime.MinValue.
    /// </summary>
    [DbTable("time_zone_dst")]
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
