/*
 * Describes a restaurant hall from restaurant_halls: code, description, price level, table colors
 * by state, a not-served timeout, floor icon and bitmap settings, and automatic cleaning of empty
 * tables. Two fields marked IsTemporary carry the floor bitmap and its transparency. The nullable
 * IDs use NullValue 0, so an absent value and 0 look the same here.
 */
using System;
using System.Linq;
using QUAVORIX.Serialization.XMLs;

namespace QUAVORIX.Core.DataClasses
{
    [DbTable("restaurant_halls")]
    [SerializationMap("DbHall-61d6bc88-a2fe-489f-ace3-241bee39e636")]
    [SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbHall")]
    public class DbHall : LocalDBClassBase
    {
        [DbField("id")]
        public int ID;

        /// <summary>
        /// Marked IsUniqueKeyMember; it is an int here, while DbGroup's code is a string.
        /// </summary>
        [DbField("code", IsUniqueKeyMember = true)]
        public int Code;

        [DbField("description")]
        public string Description;

        [DbField("visibility_criteria_id")]
        public int VisibilitaCriteriaID;

        [DbField("pricelevel_id", NullValue = 0, Nullable = true)]
        public int PricelevelID;

        [DbField("show_freetable_borders")]
        public bool ShowFreetableBorders;

        [DbField("fill_occupied_table")]
        public bool FillOccupiedTable;

        [DbField("freetable_color")]
        public int FreeTableColor;

        [DbField("occuptable_color")]
        public int OccupiedTableColor;

        [DbField("othertable_color")]
        public int OtherTableColor;

        [DbField("lockedtable_color")]
        public int LockedTableColor;

        [DbField("notserved_color")]
        public int NotServedTableColor;

        [DbField("notserved_timeout")]
        public int NotServedTableTimeout;

        [DbField("confirm_table_closing")]
        public bool ConfirmTableClosing;

        [DbField("floor_icon_id", NullValue = 0, Nullable = true)]
        public int FloorIconID;

        [DbField("floor_bitmap_id", NullValue = 0, Nullable = true)]
        public int FloorBitmapID;

        [DbField("floor_bitmap_zoom")]
        public int FloorBitmapZoom;

        // This field is actually retrieved not from restaurant_halls,
        // but from the restaurant_hall_maps table
        [DbField("bitmap_file", Nullable = true, IsTemporary = true)]
        public byte[] FloorBitmapFile;

        /// <summary>
        /// Declared as bool?, so a missing value stays null instead of collapsing to false.
        /// </summary>
        [DbField("transparent", Nullable = true, IsTemporary = true)]
        public bool? FloorBitmapTransparent;

        [DbField("show_monitor_messages")]
        public bool ShowMonitorMessages;

        // Hour of day, when automatic table cleaning should occur.
        [DbField("clean_empty_tables_hour", NullValue = 0, Nullable = false)]
        public int CleanEmptyTablesHour;

        [DbField("clean_empty_tables")]
        public bool CleanEmptyTables;

        /// <summary>
        /// NullValue 0 and Nullable false repeat the defaults DbFieldAttribute's constructor
        /// already sets, as on CleanEmptyTablesHour.
        /// </summary>
        [DbField("tab_num_font_size", NullValue = 0, Nullable = false)]
        public int TableNumberFontSize;
    }
}
