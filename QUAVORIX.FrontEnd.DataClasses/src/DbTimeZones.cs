/*
 * Record for a time zone in time_zones, keyed uniquely by Code, with a description and a decimal
 * offset.
 */
namespace QUAVORIX.FrontEnd.DataClasses
{
    using System;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;
    using System.Xml.Serialization;
    using QUAVORIX.Core.DataClasses;

    [DbTable("time_zones")]
    public class DbTimeZone : LocalDBClassBase
    {
        [DbField("ID")]
        public int ID;
        [DbField("code", IsUniqueKeyMember = true)]
        public int Code;
        [DbField("description")]
        public string Description;
        /// <summary>
        /// Decimal, so offsets that are not whole numbers fit.
        /// </summary>
        [DbField("time_zone_offset")]
        public decimal Offset;
    }
}
