/*
 * Maps one popup_layers row: a popup identified by a unique code, with closing, modality, type,
 * position, full-screen, title and aspect-ratio settings. A null position is stored as -1, and the
 * aspect ratio defaults to 4:3.
 */
using System;

namespace QUAVORIX.FrontEnd.DataClasses
{    
    [DbTable("popup_layers")]
    public class DbPopupLayer : LocalDBClassBase
    {
        [DbField("id")]
        public Int32 ID;
        [DbField("code", IsUniqueKeyMember = true)]
        public Int32 Code;
        [DbField("description")]
        public String Description;
        [DbField("visibility_criteria_id")]
        public Int32 VisibilityCriteriaID;
        [DbField("auto_closing")]
        public Boolean AutoClose;
        [DbField("modal_window")]
        public Boolean ModalWindow;
        [DbField("popup_type")]
        public Types PopupType;
        [DbField("pos_x", Nullable = true, NullValue = -1)]
        public Int32 PosX;
        [DbField("pos_y", Nullable = true, NullValue = -1)]
        public Int32 PosY;
        [DbField("full_screen")]
        public Boolean FullScreen;
        [DbField("show_title")]
        public Boolean ShowTitle;
        [DbField("aspect_ratio")]
        public AspectRatios AspectRatio = AspectRatios.Ratio4to3;

        /// <summary>
        /// The values are not consecutive (1, 4, 8, 10), so code must not treat them as a dense
        /// range.
        /// </summary>
        public enum Types
        {
            TouchScreen = 1,
            PocketPC = 4,
            EnhancedTouchScreen = 8,
            EnhancedPocketPC = 10
        }
    }
}
