/*
 * Declares the plugin's record classes, whose fields map to database columns through DbField
 * attributes and, on most of them, to tables through DbTable. A second display record carries its
 * logout and idle distribution set ids and an idle timeout. Parameter, scheduling and item font
 * records point back to a display through SecondDisplayID.
 */
using System;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.UserInterface;

namespace Plugin.SecondDisplayEnhanced.FrontEnd
{
    [DbTable("second_displays")]
    public class DbSecondDisplay : LocalDBClassBase
    {
        [DbField("ID")]
        public int ID;

        [DbField("code")]
        public int Code;

        [DbField("description")]
        public string Description;

        /// <summary>
        /// DisplayForm creates a logout panel only when this is non-zero; zero removes any existing
        /// one.
        /// </summary>
        [DbField("logout_distrset_id")]
        public int LogoutDistributionSetID;

        [DbField("idle_distrset_id")]
        public int IdleDistributionSetID;

        /// <summary>
        /// The idle panel is set up only when this is above zero and IdleDistributionSetID is
        /// non-zero.
        /// </summary>
        [DbField("idle_timeout")]
        public int IdleTimeout;
    }

    [DbTable("secdisp_parameters")]
    public class DbSecondDisplayParameter : DbGenericLayerParameter
    {
        [DbField("id")]
        public int ID;

        [DbField("second_display_id")]
        public int SecondDisplayID;
    }

    [DbTable("second_display_scheduling")]
    public class DbSecondDisplayScheduling : LocalDBClassBase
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
        [DbField("second_display_id")]
        public int SecondDisplayID;
        /// <summary>
        /// The defaults DateTime.MinValue and DateTime.MaxValue give a new record the widest date
        /// range the type allows.
        /// </summary>
        [DbField("valid_from")]
        public DateTime FromDate = DateTime.MinValue;
        [DbField("valid_to")]
        public DateTime ToDate = DateTime.MaxValue;
    }

    public class DbSecondDisplayItemFont : DbItemFont
    {
        [DbField("second_display_id")]
        public int SecondDisplayID;

        [DbField("hide_line")]
        public bool HideLine;
    }
}
