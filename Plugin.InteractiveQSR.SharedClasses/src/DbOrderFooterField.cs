/*
 * Per-till setting row for one order footer field: the field it shows, the caption, the position,
 * and whether it is enabled.
 */
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Utilities;

namespace Plugin.InteractiveQSR.SharedClasses
{
    public class DbOrderFooterField : LocalDBClassBase
    {
        [DbField("till_id")]
        public int TillID;

        [DbField("field_order")]
        public int Order;

        [DbField("field_name")]
        public string FieldName;

        [DbField("field_display_text")]
        public string FieldDisplayText;

        [DbField("is_enabled")]
        public bool IsEnabled;
    }
}
