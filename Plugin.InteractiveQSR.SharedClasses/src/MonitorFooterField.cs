/*
 * Footer field as shown on the monitor: name, caption, value, position, type, enabled state, and
 * optional WPF background and font colors.
 */
using System.Windows.Media;

using QUAVORIX.Core.DataClasses;
using QUAVORIX.Utilities;
using QUAVORIX.Core.Debug;

namespace Plugin.InteractiveQSR.SharedClasses
{
    public class MonitorFooterField
    {
        public string FieldName { get; set; }
        public string FieldDisplayText { get; set; }
        public string FieldValue { get; set; }
        public int FieldOrder { get; set; }

        public Color FieldBackgroundColor { get; set; }
        public bool IsFieldBackgroundColorValid
        {
            get
            {
                // default(Color) has all channels at zero, so an explicitly set transparent black
                // also counts as not set.
                return FieldBackgroundColor != default(Color);
            }
        }

        public Color FieldFontColor { get; set; }
        public bool IsFieldFontColorValid
        {
            get
            {
                // Uses the same zero-color rule as the background to decide whether a font color
                // was given.
                return FieldFontColor != default(Color);
            }
        }

        public CustomOrderFieldType FieldType { get; set; }

        public bool IsEnabled { get; set; }
    }
}
