using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using QUAVORIX.Admin.Components;
using QUAVORIX.Admin.Extensions;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.UserInterface.Controls;
using QUAVORIX.SharedData.DbData;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;

namespace QUAVORIX.Admin
{
    /// <summary>
    /// The look of a key (a key_properties record): colours, font, fill, corners, shadow, borders,
    /// image size, position and transparency, text area and skin use. InitializeForm loads a
    /// record (none: the defaults); after OK the Get methods give the values to store (colours as
    /// 0xRRGGBB).
    /// </summary>
    public class KeyPropertiesForm : XtraForm
    {
        private ColorPickEdit cpeFore, cpeBack, cpeBorder;
        private FontEdit edFont;
        private SpinEdit edFontSize, edCornerRadius, edBorderWidth, edTextArea, edTransparency;
        private CheckEdit chkBold, chkItalic, chkTopLeft, chkTopRight, chkBottomLeft, chkBottomRight, chkShadow, chkBorders, chkLeft, chkTop, chkRight, chkBottom, chkSkin;
        private ImageComboBoxEdit cbFillMode, cbSizeMode, cbImagePosition;
        private int top = 8;

        public KeyPropertiesForm()
        {
            cpeFore = AddRow(Trl.T("Text color"), new ColorPickEdit());
            cpeBack = AddRow(Trl.T("Background color"), new ColorPickEdit());
            edFont = AddRow(Trl.T("Font"), new FontEdit());
            edFontSize = AddRow(Trl.T("Font size"), new SpinEdit());
            chkBold = AddRow("", new CheckEdit { Text = Trl.T("Bold") });
            chkItalic = AddRow("", new CheckEdit { Text = Trl.T("Italic") });
            cbFillMode = AddRow(Trl.T("Fill mode"), EnumCombo(typeof(PosButton2.FillModes)));
            chkTopLeft = AddRow("", new CheckEdit { Text = Trl.T("Top left corner rounded") });
            chkTopRight = AddRow("", new CheckEdit { Text = Trl.T("Top right corner rounded") });
            chkBottomLeft = AddRow("", new CheckEdit { Text = Trl.T("Bottom left corner rounded") });
            chkBottomRight = AddRow("", new CheckEdit { Text = Trl.T("Bottom right corner rounded") });
            edCornerRadius = AddRow(Trl.T("Corner radius"), new SpinEdit());
            chkShadow = AddRow("", new CheckEdit { Text = Trl.T("Draw shadow") });
            chkBorders = AddRow("", new CheckEdit { Text = Trl.T("Draw borders") });
            edBorderWidth = AddRow(Trl.T("Border width"), new SpinEdit());
            cpeBorder = AddRow(Trl.T("Border color"), new ColorPickEdit());
            chkLeft = AddRow("", new CheckEdit { Text = Trl.T("Left border") });
            chkTop = AddRow("", new CheckEdit { Text = Trl.T("Top border") });
            chkRight = AddRow("", new CheckEdit { Text = Trl.T("Right border") });
            chkBottom = AddRow("", new CheckEdit { Text = Trl.T("Bottom border") });
            cbSizeMode = AddRow(Trl.T("Image size"), EnumCombo(typeof(SizeMode)));
            cbImagePosition = AddRow(Trl.T("Image position"), EnumCombo(typeof(ImgPosition)));
            edTransparency = AddRow(Trl.T("Image transparency"), new SpinEdit());
            edTextArea = AddRow(Trl.T("Text area %"), new SpinEdit());
            chkSkin = AddRow("", new CheckEdit { Text = Trl.T("Apply skin") });
            var btnOK = new SimpleButton { Text = Trl.T("OK"), DialogResult = DialogResult.OK, Location = new Point(216, top + 8), Size = new Size(88, 30) };
            var btnCancel = new SimpleButton { Text = Trl.T("Cancel"), DialogResult = DialogResult.Cancel, Location = new Point(312, top + 8), Size = new Size(88, 30) };
            Controls.Add(btnOK);
            Controls.Add(btnCancel);
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            ClientSize = new Size(408, top + 46);
            AutoScroll = true;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = Trl.T("Key properties");
            foreach (ColorPickEdit cpe in new[] { cpeFore, cpeBack, cpeBorder })
                cpe.SetRecentColors(Admin.CustomColors);
        }

        private T AddRow<T>(string caption, T editor) where T : BaseEdit
        {
            if (caption.Length > 0)
                Controls.Add(new QUAVORIXLabelControl { Text = caption, Location = new Point(8, top + 2), Size = new Size(140, 18) });
            editor.Location = new Point(156, top);
            editor.Size = new Size(244, 20);
            Controls.Add(editor);
            top += 26;
            return editor;
        }

        private static ImageComboBoxEdit EnumCombo(Type enumType)
        {
            var combo = new ImageComboBoxEdit();
            foreach (object value in Enum.GetValues(enumType))
                combo.Properties.Items.Add(new ImageComboBoxItem(Trl.TrlEnum((Enum)value), (int)value, -1));
            return combo;
        }

        /// <summary>
        /// Shows the values of the record, or the defaults of a new key look when there is none.
        /// </summary>
        public void InitializeForm(DbDataRecord keyProperties)
        {
            object Field(string name) => keyProperties != null && keyProperties.FieldPresent(name) ? keyProperties[name] : DBNull.Value;
            cpeFore.Color = ColorOf(Field("fg_color"), Color.Black);
            cpeBack.Color = ColorOf(Field("bg_color"), Color.LightGray);
            cpeBorder.Color = ColorOf(Field("border_color"), Color.DimGray);
            edFont.EditValue = Field("font_name") == DBNull.Value ? "Tahoma" : SafeConvert.ToString(Field("font_name"));
            edFontSize.Value = Field("font_size") == DBNull.Value ? 10 : SafeConvert.ToDecimal(Field("font_size"));
            FontStyle style = (FontStyle)SafeConvert.ToInt32(Field("font_attributes"));
            chkBold.Checked = (style & FontStyle.Bold) != 0;
            chkItalic.Checked = (style & FontStyle.Italic) != 0;
            cbFillMode.EditValue = SafeConvert.ToInt32(Field("fill_mode"));
            chkTopLeft.Checked = SafeConvert.ToBoolean(Field("corner_topleft"));
            chkTopRight.Checked = SafeConvert.ToBoolean(Field("corner_topright"));
            chkBottomLeft.Checked = SafeConvert.ToBoolean(Field("corner_bottomleft"));
            chkBottomRight.Checked = SafeConvert.ToBoolean(Field("corner_bottomright"));
            edCornerRadius.Value = SafeConvert.ToDecimal(Field("corner_radius"));
            chkShadow.Checked = SafeConvert.ToBoolean(Field("draw_shadow"));
            chkBorders.Checked = Field("draw_borders") == DBNull.Value || SafeConvert.ToBoolean(Field("draw_borders"));
            edBorderWidth.Value = Field("border_width") == DBNull.Value ? 1 : SafeConvert.ToDecimal(Field("border_width"));
            chkLeft.Checked = Field("left_border") == DBNull.Value || SafeConvert.ToBoolean(Field("left_border"));
            chkTop.Checked = Field("top_border") == DBNull.Value || SafeConvert.ToBoolean(Field("top_border"));
            chkRight.Checked = Field("right_border") == DBNull.Value || SafeConvert.ToBoolean(Field("right_border"));
            chkBottom.Checked = Field("bottom_border") == DBNull.Value || SafeConvert.ToBoolean(Field("bottom_border"));
            cbSizeMode.EditValue = Field("bitmap_sizemode") == DBNull.Value ? (int)SizeMode.Fit : SafeConvert.ToInt32(Field("bitmap_sizemode"));
            cbImagePosition.EditValue = SafeConvert.ToInt32(Field("bitmap_position"));
            edTransparency.Value = Field("bitmap_transparency") == DBNull.Value ? 1 : SafeConvert.ToDecimal(Field("bitmap_transparency"));
            edTextArea.Value = SafeConvert.ToDecimal(Field("text_area"));
            chkSkin.Checked = SafeConvert.ToBoolean(Field("apply_skin"));
        }

        private static Color ColorOf(object value, Color fallback)
        {
            return value == null || value == DBNull.Value ? fallback : ColorsHelper.GetColor(value);
        }

        private static int RGB(ColorPickEdit cpe)
        {
            return cpe.Color.ToArgb() & 0xFFFFFF;
        }

        public int GetForeColor() => RGB(cpeFore);
        public int GetBackColor() => RGB(cpeBack);
        public int GetBorderColor() => RGB(cpeBorder);
        public string FontName => SafeConvert.ToString(edFont.EditValue);
        public int FontSize => (int)edFontSize.Value;
        public FontStyle GetFontStyle() => (chkBold.Checked ? FontStyle.Bold : FontStyle.Regular) | (chkItalic.Checked ? FontStyle.Italic : FontStyle.Regular);
        public PosButton2.FillModes GetFillMode() => (PosButton2.FillModes)SafeConvert.ToInt32(cbFillMode.EditValue);
        public bool GetCornerRoundedTopLeft() => chkTopLeft.Checked;
        public bool GetCornerRoundedTopRight() => chkTopRight.Checked;
        public bool GetCornerRoundedBottomLeft() => chkBottomLeft.Checked;
        public bool GetCornerRoundedBottomRight() => chkBottomRight.Checked;
        public int GetCornerRadius() => (int)edCornerRadius.Value;
        public bool GetDrawShadow() => chkShadow.Checked;
        public bool GetDrawBorders() => chkBorders.Checked;
        public int GetBorderWidth() => (int)edBorderWidth.Value;
        public bool GetSkinApplied() => chkSkin.Checked;
        public bool GetLeftBorder() => chkLeft.Checked;
        public bool GetTopBorder() => chkTop.Checked;
        public bool GetRightBorder() => chkRight.Checked;
        public bool GetBottomBorder() => chkBottom.Checked;
        public SizeMode GetImageSizeMode() => (SizeMode)SafeConvert.ToInt32(cbSizeMode.EditValue);
        public ImgPosition GetImagePosition() => (ImgPosition)SafeConvert.ToInt32(cbImagePosition.EditValue);
        public float GetBitmapTransparency() => (float)edTransparency.Value;
        public int GetTextArea() => (int)edTextArea.Value;
    }
}
