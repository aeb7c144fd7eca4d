using System;
using QUAVORIX.Serialization.XMLs;

namespace QUAVORIX.Core.DataClasses
{
    /// <summary>
    /// Record of menu_gen_validities, unique on MenuID, so each menu holds one generation validity
    /// row.
    /// </summary>
    [DbTable("menu_gen_validities")]
    [SerializationMap("DbMenuGenValidity-648372db-8031-4d85-be9e-39736fa817de")]
    [SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbMenuGenValidity")]
    public class DbMenuGenValidity : LocalDBClassBase
    {
        /// <summary>
        /// Database ID
        /// </summary>
        [DbField("id")]
        public int ID;
        /// <summary>
        /// Menu ID
        /// </summary>
        [DbField("menu_id", IsUniqueKeyMember = true)]
        public int MenuID;
        /// <summary>
        /// Enum = (Mon, Tue, Wed, Thu, Fri, Sat, Sun, Global)
        /// </summary>
        [DbField("day_of_week")]
        public Days DayOfWeek;
        /// <summary>
        /// Time from which the automatic generated menu is valid. –1 if start is not defined
        /// </summary>
        [DbField("start_time", Nullable = true, NullValue = -1)]
        public int StartTime;
        /// <summary>
        /// Time to which the automatic generated menu is valid.
        /// </summary>
        [DbField("end_time")]
        public int EndTime;
    }
}
