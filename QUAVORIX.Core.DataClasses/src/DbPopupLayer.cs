/*
 * Maps one row of popup_layers onto public fields that the DbTable and DbField attributes bind to
 * columns, with code as the unique key. The nested Types enum lists the stored popup_type values.
 * AspectRatio starts at Ratio4to3, so a new instance keeps that ratio until a loaded row replaces
 * it.
 */
using System;
using QUAVORIX.Serialization.XMLs;

namespace QUAVORIX.Core.DataClasses
{
    [DbTable("popup_layers")]
    [SerializationMap("DbPopupLayer-94ff677a-9117-46dd-965a-7ddfd4b839ce")]
    [SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbPopupLayer")]
    public class DbPopupLayer : LocalDBClassBase
    {
        [DbField("id")]
        public int ID;

        [DbField("code", IsUniqueKeyMember = true)]
        public int Code;

        [DbField("description")]
        public string Description;

        [DbField("visibility_criteria_id")]
        public int VisibilityCriteriaID;

        [DbField("auto_closing")]
        public bool AutoClose;

        [DbField("close_by_item_type")]
        public bool CloseByItemType;

        [DbField("modal_window")]
        public bool ModalWindow;

        [DbField("popup_type")]
        public Types PopupType;

        /// <summary>
        /// Both coordinates are declared nullable with -1 as the null value, so -1 here marks a
        /// position the column leaves empty.
        /// </summary>
        [DbField("pos_x", Nullable = true, NullValue = -1)]
        public int PosX;

        [DbField("pos_y", Nullable = true, NullValue = -1)]
        public int PosY;

        [DbField("full_screen")]
        public bool FullScreen;

        [DbField("show_title")]
        public bool ShowTitle;

        [DbField("aspect_ratio")]
        public AspectRatios AspectRatio = AspectRatios.Ratio4to3;

        /// <summary>
        /// Types has no Flags attribute and its codes are 1, 4, 8 and 10, which are not
        /// consecutive. Since 0 names no member, a default-constructed instance holds a PopupType
        /// outside the list.
        /// </summary>
        [SerializationMap("DbPopupLayer+Types-4664f070-c216-4cf9-9e19-5f26c472137e")]
        [SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbPopupLayer+Types")]
        public enum Types : int
        {
            TouchScreen = 0x1,
            PocketPC = 0x4,
            EnhancedTouchScreen = 0x8,
            EnhancedPocketPC = 0xa
        }
    }
}
