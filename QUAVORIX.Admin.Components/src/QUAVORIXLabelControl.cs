using System.ComponentModel;
using System.Drawing;
using DevExpress.Utils;
using DevExpress.XtraEditors;

namespace QUAVORIX.Admin.Components
{
    /// <summary>
    /// The label of the Admin forms: a LabelControl whose TextAlign sets the appearance's
    /// horizontal and vertical text alignment, so it can be used like a WinForms label.
    /// </summary>
    public class QUAVORIXLabelControl : LabelControl
    {
        private ContentAlignment textAlign = ContentAlignment.TopLeft;

        [Category("QUAVORIX Admin"), DefaultValue(ContentAlignment.TopLeft)]
        public ContentAlignment TextAlign
        {
            get { return textAlign; }
            set
            {
                textAlign = value;
                int v = (int)value;
                Appearance.TextOptions.HAlignment = (v & 0x111) != 0 ? HorzAlignment.Near : (v & 0x222) != 0 ? HorzAlignment.Center : HorzAlignment.Far;
                Appearance.TextOptions.VAlignment = v <= 0x4 ? VertAlignment.Top : v <= 0x40 ? VertAlignment.Center : VertAlignment.Bottom;
                Appearance.Options.UseTextOptions = true;
                Invalidate();
            }
        }

        /// <summary>
        /// Text too long for the label ends with an ellipsis.
        /// </summary>
        [Category("QUAVORIX Admin"), DefaultValue(false)]
        public bool AutoEllipsis
        {
            get { return Appearance.TextOptions.Trimming == Trimming.EllipsisCharacter; }
            set { Appearance.TextOptions.Trimming = value ? Trimming.EllipsisCharacter : Trimming.Default; }
        }
    }
}
