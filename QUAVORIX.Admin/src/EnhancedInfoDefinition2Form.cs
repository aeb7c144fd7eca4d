using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using QUAVORIX.Admin.Components;
using QUAVORIX.Admin.Extensions;
using QUAVORIX.FrontEnd.UserInterface.Controls;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.SharedData.DbData;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;

namespace QUAVORIX.Admin
{
    /// <summary>
    /// Definition of an information panel of an enhanced keyboard: its function (with the info
    /// text it shows for the info text function), fixed text, border, title and body appearance,
    /// image and skin use. SetPanelParameters loads a panel record; after OK the Get methods give
    /// the values to store (colours as 0xRRGGBB).
    /// </summary>
    public class EnhancedInfoDefinition2Form : XtraForm
    {
        private ImageComboBoxEdit cbFunction, cbParameter, cbBorderStyle, cbTitlePosition, cbImagePosition, cbBitmap;
        private MemoEdit meText;
        private TextEdit edTitleText;
        private ColorPickEdit cpeTitleBack, cpeTitleFore, cpeBodyBack, cpeBodyFore, cpeBorder;
        private FontEdit edTitleFont, edBodyFont;
        private SpinEdit edTitleFontSize, edBodyFontSize;
        private CheckEdit chkTitleBold, chkTitleItalic, chkBodyBold, chkBodyItalic, chkApplySkin;
        private SimpleButton btnOK, btnCancel;
        private int top = 8;

        public EnhancedInfoDefinition2Form()
        {
            cbFunction = AddRow(Trl.T("Function"), new ImageComboBoxEdit());
            foreach (InfoPanelFunctions function in Enum.GetValues(typeof(InfoPanelFunctions)))
                cbFunction.Properties.Items.Add(new ImageComboBoxItem(Trl.TrlEnum(function), (int)function, -1));
            cbFunction.EditValueChanged += (s, e) => FillParameters();
            cbParameter = AddRow(Trl.T("Information text"), new ImageComboBoxEdit());
            meText = AddRow(Trl.T("Text"), new MemoEdit(), 60);
            cbBorderStyle = AddRow(Trl.T("Border"), EnumCombo(typeof(PosInfoPanel.PanelBorderStyles)));
            cpeBorder = AddRow(Trl.T("Border color"), new ColorPickEdit());
            cbTitlePosition = AddRow(Trl.T("Title position"), EnumCombo(typeof(InfoPanelTitlePositions)));
            edTitleText = AddRow(Trl.T("Title"), new TextEdit());
            cpeTitleFore = AddRow(Trl.T("Title text color"), new ColorPickEdit());
            cpeTitleBack = AddRow(Trl.T("Title background color"), new ColorPickEdit());
            edTitleFont = AddRow(Trl.T("Title font"), new FontEdit());
            edTitleFontSize = AddRow(Trl.T("Title font size"), new SpinEdit());
            chkTitleBold = AddRow("", new CheckEdit { Text = Trl.T("Title bold") });
            chkTitleItalic = AddRow("", new CheckEdit { Text = Trl.T("Title italic") });
            cpeBodyFore = AddRow(Trl.T("Text color"), new ColorPickEdit());
            cpeBodyBack = AddRow(Trl.T("Background color"), new ColorPickEdit());
            edBodyFont = AddRow(Trl.T("Font"), new FontEdit());
            edBodyFontSize = AddRow(Trl.T("Font size"), new SpinEdit());
            chkBodyBold = AddRow("", new CheckEdit { Text = Trl.T("Bold") });
            chkBodyItalic = AddRow("", new CheckEdit { Text = Trl.T("Italic") });
            cbBitmap = AddRow(Trl.T("Image"), new ImageComboBoxEdit());
            cbImagePosition = AddRow(Trl.T("Image position"), EnumCombo(typeof(InfoPanelImagePositions)));
            chkApplySkin = AddRow("", new CheckEdit { Text = Trl.T("Apply skin") });
            btnOK = new SimpleButton { Text = Trl.T("OK"), DialogResult = DialogResult.OK, Location = new Point(216, top + 8), Size = new Size(88, 30) };
            btnCancel = new SimpleButton { Text = Trl.T("Cancel"), DialogResult = DialogResult.Cancel, Location = new Point(312, top + 8), Size = new Size(88, 30) };
            Controls.Add(btnOK);
            Controls.Add(btnCancel);
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            ClientSize = new Size(408, top + 46);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = Trl.T("Information panel");
            foreach (ColorPickEdit cpe in new[] { cpeTitleBack, cpeTitleFore, cpeBodyBack, cpeBodyFore, cpeBorder })
                cpe.SetRecentColors(Admin.CustomColors);
        }

        private T AddRow<T>(string caption, T editor, int height = 20) where T : BaseEdit
        {
            if (caption.Length > 0)
                Controls.Add(new QUAVORIXLabelControl { Text = caption, Location = new Point(8, top + 2), Size = new Size(140, 18) });
            editor.Location = new Point(156, top);
            editor.Size = new Size(244, height);
            Controls.Add(editor);
            top += height + 6;
            return editor;
        }

        private static ImageComboBoxEdit EnumCombo(Type enumType)
        {
            var combo = new ImageComboBoxEdit();
            foreach (object value in Enum.GetValues(enumType))
                combo.Properties.Items.Add(new ImageComboBoxItem(Trl.TrlEnum((Enum)value), (int)value, -1));
            return combo;
        }

        public void InitializeForm(KeyboardConfig configurator)
        {
            cbBitmap.Properties.Items.Clear();
            cbBitmap.Properties.Items.Add(new ImageComboBoxItem(Trl.T("None"), DBNull.Value, -1));
            foreach (DbDataRecord bitmap in KeyboardConfig.Bitmaps.GetRecords())
                cbBitmap.Properties.Items.Add(new ImageComboBoxItem(SafeConvert.ToString(bitmap["description"]), bitmap.ID, -1));
        }

        /// <summary>The info texts (or the distribution sets, for the distribution files function) to choose from when the function shows one; none otherwise.</summary>
        private void FillParameters()
        {
            object current = cbParameter.EditValue;
            cbParameter.Properties.Items.Clear();
            bool infoText = GetFunction() == (int)InfoPanelFunctions.InfoText;
            cbParameter.Enabled = infoText || GetFunction() == (int)InfoPanelFunctions.DistributionFiles;
            if (!cbParameter.Enabled)
            {
                cbParameter.EditValue = DBNull.Value;
                return;
            }
            DbDataTable texts = Globals.SelectTable(infoText ? "SELECT id, code, description FROM info_texts ORDER BY code" : "SELECT id, code, description FROM distribution_sets ORDER BY code");
            if (texts != null)
                foreach (DbDataRecord text in texts)
                    cbParameter.Properties.Items.Add(new ImageComboBoxItem(SafeConvert.ToString(text["code"]) + " - " + SafeConvert.ToString(text["description"]), text.ID, -1));
            cbParameter.EditValue = current;
        }

        public void SetPanelParameters(DbDataRecord record, DbDataRecord skinRecord, int languageID, Size panelSize, bool readOnlyPanel)
        {
            cbFunction.EditValue = SafeConvert.ToInt32(record["function_num"]);
            FillParameters();
            cbParameter.EditValue = record["data_id"] == DBNull.Value ? DBNull.Value : SafeConvert.ToInt32(record["data_id"]);
            meText.Text = SafeConvert.ToString(record["text"]);
            cbBorderStyle.EditValue = SafeConvert.ToInt32(record["border_style"]);
            cbTitlePosition.EditValue = SafeConvert.ToInt32(record["title_position"]);
            edTitleText.Text = SafeConvert.ToString(record["title_text"]);
            cpeTitleFore.Color = ColorOf(record["title_fg_color"], Color.Black);
            cpeTitleBack.Color = ColorOf(record["title_bg_color"], Color.Transparent);
            SetFont(edTitleFont, edTitleFontSize, chkTitleBold, chkTitleItalic, record["title_font_name"], record["title_font_size"], record["title_font_attributes"]);
            cpeBodyFore.Color = ColorOf(record["fg_color"], Color.Black);
            cpeBodyBack.Color = ColorOf(record["bg_color"], Color.White);
            cpeBorder.Color = ColorOf(record["border_color"], Color.Black);
            SetFont(edBodyFont, edBodyFontSize, chkBodyBold, chkBodyItalic, record["font_name"], record["font_size"], record["font_attributes"]);
            cbBitmap.EditValue = record["bitmap_id"] == DBNull.Value ? DBNull.Value : SafeConvert.ToInt32(record["bitmap_id"]);
            cbImagePosition.EditValue = SafeConvert.ToInt32(record["bitmap_position"]);
            chkApplySkin.Visible = skinRecord != null;
            chkApplySkin.Checked = record.FieldPresent("apply_skin") && SafeConvert.ToBoolean(record["apply_skin"]);
            foreach (Control control in Controls)
                if (control is BaseEdit edit)
                    edit.Properties.ReadOnly = readOnlyPanel;
            btnOK.Enabled = !readOnlyPanel;
        }

        /// <summary>
        /// Loads the information panel look of a skin record (fonts, colours, border) for the
        /// sample panel: only what the skin stores can be changed; the sample's title, text and
        /// font sizes are shown as they are.
        /// </summary>
        public void SetSkinPanelParameters(DbDataRecord skinRecord, Size panelSize, string title, string[] infoText, float titleFontSize, float bodyFontSize)
        {
            edTitleText.Text = title;
            meText.Text = string.Join(Environment.NewLine, infoText ?? new string[0]);
            cbBorderStyle.EditValue = SafeConvert.ToInt32(skinRecord["info_border_style"]);
            cpeTitleFore.Color = ColorOf(skinRecord["info_title_fg_color"], Color.Black);
            cpeTitleBack.Color = ColorOf(skinRecord["info_title_bg_color"], Color.Transparent);
            cpeBodyFore.Color = ColorOf(skinRecord["info_cont_fg_color"], Color.Black);
            cpeBodyBack.Color = ColorOf(skinRecord["info_cont_bg_color"], Color.White);
            cpeBorder.Color = ColorOf(skinRecord["info_cont_border_color"], Color.Black);
            SetFont(edTitleFont, edTitleFontSize, chkTitleBold, chkTitleItalic, skinRecord["info_title_font_name"], titleFontSize, 0);
            SetFont(edBodyFont, edBodyFontSize, chkBodyBold, chkBodyItalic, skinRecord["info_cont_font_name"], bodyFontSize, 0);
            foreach (BaseEdit edit in new BaseEdit[] { cbFunction, cbParameter, meText, edTitleText, cbTitlePosition, edTitleFontSize, edBodyFontSize, chkTitleBold, chkTitleItalic, chkBodyBold, chkBodyItalic, cbBitmap, cbImagePosition })
                edit.Enabled = false;
            chkApplySkin.Visible = false;
        }

        private static Color ColorOf(object value, Color fallback)
        {
            return value == null || value == DBNull.Value ? fallback : ColorsHelper.GetColor(value);
        }

        private static void SetFont(FontEdit name, SpinEdit size, CheckEdit bold, CheckEdit italic, object fontName, object fontSize, object attributes)
        {
            name.EditValue = fontName == DBNull.Value || fontName == null ? "Tahoma" : fontName.ToString();
            size.Value = fontSize == DBNull.Value || fontSize == null ? 10 : Convert.ToDecimal(fontSize);
            FontStyle style = (FontStyle)SafeConvert.ToInt32(attributes);
            bold.Checked = (style & FontStyle.Bold) != 0;
            italic.Checked = (style & FontStyle.Italic) != 0;
        }

        private static int RGB(ColorPickEdit cpe)
        {
            return cpe.Color.ToArgb() & 0xFFFFFF;
        }

        private static int Style(CheckEdit bold, CheckEdit italic)
        {
            return (int)((bold.Checked ? FontStyle.Bold : FontStyle.Regular) | (italic.Checked ? FontStyle.Italic : FontStyle.Regular));
        }

        public int GetFunction() => SafeConvert.ToInt32(cbFunction.EditValue);
        public object GetParameter() => cbParameter.EditValue == null || !cbParameter.Enabled ? DBNull.Value : cbParameter.EditValue;
        public string GetText() => meText.Text;
        public int GetBorderStyle() => SafeConvert.ToInt32(cbBorderStyle.EditValue);
        public int GetTitlePosition() => SafeConvert.ToInt32(cbTitlePosition.EditValue);
        public string GetTitleText() => edTitleText.Text;
        public int GetTitleBackColor() => RGB(cpeTitleBack);
        public int GetTitleForeColor() => RGB(cpeTitleFore);
        public string GetTitleFontName() => SafeConvert.ToString(edTitleFont.EditValue);
        public float GetTitleFontSize() => (float)edTitleFontSize.Value;
        public int GetTitleFontStyle() => Style(chkTitleBold, chkTitleItalic);
        public int GetBodyForeColor() => RGB(cpeBodyFore);
        public int GetBodyBackColor() => RGB(cpeBodyBack);
        public int GetBorderColor() => RGB(cpeBorder);
        public string GetBodyFontName() => SafeConvert.ToString(edBodyFont.EditValue);
        public float GetBodyFontSize() => (float)edBodyFontSize.Value;
        public int GetBodyFontStyle() => Style(chkBodyBold, chkBodyItalic);
        public object GetBitmapID() => cbBitmap.EditValue ?? DBNull.Value;
        public int GetImagePosition() => SafeConvert.ToInt32(cbImagePosition.EditValue);
        public bool GetSkinApplied() => chkApplySkin.Checked;

        /// <summary>
        /// What the panel shows, for the designer: the function's name, with the chosen info text
        /// for the info text function.
        /// </summary>
        public string GetFunctionText()
        {
            string text = Trl.TrlEnum((InfoPanelFunctions)GetFunction());
            if (cbParameter.Enabled && cbParameter.SelectedItem is ImageComboBoxItem item)
                text += ": " + item.Description;
            return text;
        }
    }
}
