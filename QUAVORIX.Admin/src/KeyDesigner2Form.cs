/*
 * Edits one keyboard key, or the key look of a skin, through ribbon items, editors and a sample
 * button. The caller reads the result back through the getter methods after the dialog closes with
 * OK. InitializeForm must run first: it stores the configurator and creates the scheduling helper
 * that SetButtonParameters and the handlers use. While a record is being shown, the loading flag
 * stops change handlers from reacting. The key's parameter is edited in one of two ways. One is a
 * fixed list, shown in cbCurrentParameter and lbParameters. The other is a combo filled by SQL,
 * made on first use and then cached in searchCombos. Either way, an optional parameter 2 can sit
 * beside it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraCharts;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Utils;
using DevExpress.XtraTreeList;

using QUAVORIX.Admin.Components;
using QUAVORIX.Compression;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.DbHelper;
using QUAVORIX.FrontEnd.Server;
using QUAVORIX.FrontEnd.UserInterface.Controls;
using QUAVORIX.GraphicsHelper;
using QUAVORIX.Serialization;
using QUAVORIX.SharedData;
using QUAVORIX.SharedData.DbData;
using QUAVORIX.SharedLogic;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;
using QUAVORIX.Utilities.Win;

namespace QUAVORIX.Admin
{
    public partial class KeyDesigner2Form : XtraForm
    {
        #region Data containers

        /// <summary>
        /// Container for a KeyType item to add/remove from the keydesigner listboxes
        /// </summary>
        private class KeyListBoxItem
        {
            /// <summary>
            /// The key
            /// </summary>
            public readonly KeyType Function;

            /// <summary>
            /// Create a new instance of this class with the given KeyType
            /// </summary>
            /// <param name="key">The KeyType</param>
            public KeyListBoxItem(KeyType key)
            {
                Function = key;
            }

            /// <summary>
            /// Return the description of the function item for display in the keydesigner select lists
            /// </summary>
            /// <returns>The description</returns>
            public override string ToString()
            {
                return Function.FunctionDescription;
            }
        }

        /// <summary>
        /// Container for a CodeDescription item to add/remove fromt he ParameterList in the keydesigner
        /// </summary>
        private class ParameterListBoxItem
        {
            /// <summary>
            /// The parameter
            /// </summary>
            public readonly CodeDescription Parameter;

            /// <summary>
            /// Create a new instance of this class with the given CodeDescription
            /// </summary>
            /// <param name="param">The parameter</param>
            public ParameterListBoxItem(CodeDescription param)
            {
                Parameter = param;
            }

            /// <summary>
            /// Return the description of the parameter for display in the keydesigner listbox
            /// </summary>
            /// <returns>The description</returns>
            public override string ToString()
            {
                return Parameter.Description;
            }
        }
        #endregion

        private IContainer components;
        private KeyboardConfig configurator;
        /// <summary>
        /// The key type of the function currently selected, set by FunctionChanged. It is null when
        /// no key type has that function number, and the parameter handlers guard it with
        /// null-conditional access.
        /// </summary>
        private KeyType currentKeyData;
        /// <summary>SQL-filled parameter combos made for the functions shown so far, reused per SQL.</summary>
        private readonly List<IDbControl> searchCombos = new List<IDbControl>();
        /// <summary>
        /// Null when the keyboard has no skin and always null while a skin look is edited, so
        /// ApplySkin then clears any skin data from the sample.
        /// </summary>
        private DbDataRecord skinRecord;
        /// <summary>
        /// DBNull.Value means the key has no bitmap. Otherwise this is compared by its Int32 value
        /// with the Value of the gallery items.
        /// </summary>
        private object bitmapID = DBNull.Value;
        /// <summary>
        /// Set from the caller's readOnly flag. It cancels edits of parameter 2 and keeps the font
        /// editors from opening.
        /// </summary>
        private bool readOnlyKey;
        /// <summary>
        /// True while SetButtonParameters or SetSkinButtonParameters fill the editors, and inside
        /// CheckGalleryItem. Handlers test it so they don't rerun FunctionChanged, ApplySkin or
        /// SelectBitmap in the middle of a load.
        /// </summary>
        private bool loading;

        /// <summary>
        /// Null until InitializeForm has run, which is why FormClosing checks it before use.
        /// </summary>
        internal KeySchedulingHelper SchedulingHelper { get; private set; }
        internal KeyboardConfig Configurator => configurator;

        public KeyDesigner2Form()
        {
            InitializeComponent();
        }

        /// <summary>Font of the key text.</summary>
        public string FontName => string.IsNullOrEmpty(SafeConvert.ToString(biFont.EditValue)) ? "Arial" : SafeConvert.ToString(biFont.EditValue);

        /// <summary>
        /// Clamped to at least 1, so a stored size of 0 or below still builds a usable font.
        /// </summary>
        public int FontSize => Math.Max(1, SafeConvert.ToInt32(biFontSize.EditValue));

        /// <summary>
        /// Fills the function lists from the configurator's key types and both image galleries
        /// from its bitmaps.
        /// </summary>
        public void InitializeForm(KeyboardConfig configurator)
        {
            // Kept for the later calls and handlers, which read key parameters, table names and
            // bitmaps through it.
            this.configurator = configurator;
            lbFunctionCategories.Items.Clear();
            foreach (FunctionCategoryListItem category in configurator.KeyParameters.Categories)
                lbFunctionCategories.Items.Add(category);
            cbCurrentFunction.Properties.Items.Clear();
            // Each item's value is the function number, so the combo's EditValue is what
            // GetFunction returns and FunctionChanged looks up.
            foreach (KeyType key in configurator.KeyParameters)
                cbCurrentFunction.Properties.Items.Add(new ImageComboBoxItem(key.FunctionDescription, key.FunctionNum, -1));
            riFontSize.Items.Clear();
            // Fixed size choices for the drop-down. A record may still bring a size that is not in
            // this list.
            foreach (int size in new[] { 6, 7, 8, 9, 10, 11, 12, 14, 16, 18, 20, 22, 24, 26, 28, 36, 48, 72 })
                riFontSize.Items.Add(size);
            // The ribbon gallery and the drop-down gallery get the same items, each with its
            // bitmap ID as Value. CheckGalleryItem and Gallery_ItemCheckedChanged compare that
            // Value with bitmapID.
            foreach (BaseGallery gallery in new BaseGallery[] { rgbiImages.Gallery, gddImages.Gallery })
            {
                gallery.Groups[0].Items.Clear();
                foreach (DbDataRecord bitmap in KeyboardConfig.Bitmaps)
                    gallery.Groups[0].Items.Add(new GalleryItem { Caption = SafeConvert.ToString(bitmap["DESCRIPTION"]), Image = bitmap["IMAGE"] as Image, Value = bitmap.ID });
            }
            // Created only after the configurator is stored, because the helper is given this
            // form.
            SchedulingHelper = new KeySchedulingHelper(this);
            Globals.TranslateForm(this);
        }

        /// <summary>
        /// Shows a key record: function and parameters first (they set a default text), then the
        /// key text in the given language, its look and its schedulings. The skin record, when
        /// the keyboard has one, may be applied to the key.
        /// </summary>
        public void SetButtonParameters(DbDataRecord record, DbDataRecord skinRecord, int languageID, Size buttonSize, bool readOnly)
        {
            // Blocks the function, parameter-2, skin and gallery handlers while the record is
            // copied in. FunctionChanged is therefore called explicitly below.
            loading = true;
            this.skinRecord = skinRecord;
            readOnlyKey = readOnly;
            tgKeyData.Visibility = lcgKeyText.Visibility = LayoutVisibility.Always;
            cbCurrentFunction.EditValue = SafeConvert.ToInt32(record["function_num"]);
            // Must come before SetParameter and before the key text. It rebuilds the parameter
            // editors and may overwrite meKeyText with a default text.
            FunctionChanged();
            // Goes into whichever editor FunctionChanged just enabled. Selecting a list parameter
            // also rewrites the key text, so the stored text is set only afterwards.
            SetParameter(record["data_id"]);
            // The stored parameter 2 is applied only when the function or its parameter enabled
            // that combo. Otherwise it is dropped.
            if (cbParameter2.Enabled)
                cbParameter2.DbValue = record["secondary_data_id"];
            string text = SafeConvert.ToString(record["key_text"]);
            // Translations are looked up only when the record carries child tables and the
            // configurator names a translations table. In every other case the record's own
            // key_text is used.
            DbDataTable translations = record.TablesCount > 0 && configurator.TranslationsTableName != null ? record.GetTable(configurator.TranslationsTableName) : null;
            DbDataRecord translation = translations?.GetRecordByFieldValue("language_id", languageID);
            meKeyText.Text = translation != null ? SafeConvert.ToString(translation["key_text"]) : text;
            // A null access level shows as an empty box, which GetAccessLevel turns back into
            // DBNull.
            edAccessLevel.EditValue = record["access_level"] == DBNull.Value ? "" : record["access_level"].ToString();
            btnSampleEnhanced.Size = buttonSize;
            cpeForeground.Color = ColorsHelper.GetColor(record["fg_color"]);
            cpeBackground.Color = ColorsHelper.GetColor(record["bg_color"]);
            cpeBorder.Color = ColorsHelper.GetColor(record["border_color"]);
            SetFont(SafeConvert.ToString(record["font_name"]), SafeConvert.ToInt32(record["font_size"]), (FontStyle)SafeConvert.ToInt32(record["font_attributes"]));
            // The corner, border and shadow flags go through Convert.ToBoolean, while a null
            // border width falls back to 1.
            SetLook(SafeConvert.ToInt32(record["fill_mode"]), Convert.ToBoolean(record["corner_topleft"]), Convert.ToBoolean(record["corner_topright"]),
                Convert.ToBoolean(record["corner_bottomleft"]), Convert.ToBoolean(record["corner_bottomright"]), SafeConvert.ToInt32(record["corner_radius"]),
                Convert.ToBoolean(record["draw_borders"]), record["border_width"] == DBNull.Value ? 1 : SafeConvert.ToInt32(record["border_width"]), Convert.ToBoolean(record["draw_shadow"]));
            biBorderLeft.Down = Convert.ToBoolean(record["left_border"]);
            biBorderTop.Down = Convert.ToBoolean(record["top_border"]);
            biBorderRight.Down = Convert.ToBoolean(record["right_border"]);
            biBorderBottom.Down = Convert.ToBoolean(record["bottom_border"]);
            // Runs only after all four single-border toggles have their stored state.
            UpdateSingleBordersState();
            btnSampleEnhanced.ImagePosition = (ImgPosition)SafeConvert.ToInt32(record["bitmap_position"]);
            btnSampleEnhanced.ImageSizeMode = (SizeMode)SafeConvert.ToInt32(record["bitmap_sizemode"]);
            // The record stores transparency as a fraction and the editor shows a percent. For
            // example, 0.35 shows as 35, and null counts as 1, so it shows as 100.
            biOpacity.EditValue = (int)Math.Round((record["bitmap_transparency"] == DBNull.Value ? 1f : Convert.ToSingle(record["bitmap_transparency"])) * 100);
            // A null text area falls back to 35.
            biTextSpace.EditValue = record["text_area"] == DBNull.Value ? 35 : SafeConvert.ToInt32(record["text_area"]);
            // Also checks the matching gallery items and refreshes the image-related ribbon items.
            SelectBitmap(record["bitmap_id"]);
            biApplySkin.Visibility = skinRecord != null ? BarItemVisibility.Always : BarItemVisibility.Never;
            // The toggle starts down only when a skin exists and the record has an apply_skin
            // field that is true.
            biApplySkin.Down = skinRecord != null && record.FieldPresent("apply_skin") && SafeConvert.ToBoolean(record["apply_skin"]);
            // Called directly because biApplySkin_DownChanged ignores the change made above while
            // loading.
            ApplySkin();
            // The scheduling group is shown, and filled from the record, only when the
            // configurator names a scheduling table.
            bool scheduling = !string.IsNullOrEmpty(configurator.SchedulingTableName);
            lcgScheduling.Visibility = scheduling ? LayoutVisibility.Always : LayoutVisibility.Never;
            if (scheduling)
                SchedulingHelper.SetButtonScheduling(record, languageID);
            // A read-only key can be viewed but not saved, and the inherited marker is shown in
            // its place.
            biSave.Enabled = !readOnly;
            bsiInherited.Visibility = readOnly ? BarItemVisibility.Always : BarItemVisibility.Never;
            // Cleared before UpdateControls so that later user changes are handled normally.
            loading = false;
            UpdateControls();
        }

        /// <summary>
        /// Shows the key look of a skin (no function, text or schedulings): the sample key takes
        /// the given size, text and font size.
        /// </summary>
        public void SetSkinButtonParameters(DbDataRecord record, Size buttonSize, string text, float fontSize)
        {
            // Skin editing has no function, text, translations or schedulings. Those groups are
            // hidden and the key is always editable.
            loading = true;
            skinRecord = null;
            readOnlyKey = false;
            tgKeyData.Visibility = lcgKeyText.Visibility = LayoutVisibility.Never;
            biApplySkin.Visibility = BarItemVisibility.Never;
            btnSampleEnhanced.Size = buttonSize;
            btnSampleEnhanced.Text = text;
            // Colors the skin record has no saved value for fall back to the system control
            // colors.
            cpeForeground.Color = ColorsHelper.GetSavedOrDefault(record["key_fg_color"], SystemColors.ControlText);
            cpeBackground.Color = ColorsHelper.GetSavedOrDefault(record["key_bg_color"], SystemColors.Control);
            cpeBorder.Color = ColorsHelper.GetSavedOrDefault(record["key_border_color"], SystemColors.ControlText);
            // The font size comes from the caller rather than the record, and the style is always
            // regular.
            SetFont(SafeConvert.ToString(record["key_font_name"]), (int)fontSize, FontStyle.Regular);
            // When a column is null the defaults are used: linear fill, all four corners rounded,
            // radius 20, borders drawn with width 1, and no shadow.
            SetLook(record["key_fill_mode"] == DBNull.Value ? (int)PosButton2.FillModes.Linear : SafeConvert.ToInt32(record["key_fill_mode"]),
                SafeConvert.ToNullableBoolean(record["key_corner_topleft"]) ?? true, SafeConvert.ToNullableBoolean(record["key_corner_topright"]) ?? true,
                SafeConvert.ToNullableBoolean(record["key_corner_bottomleft"]) ?? true, SafeConvert.ToNullableBoolean(record["key_corner_bottomright"]) ?? true,
                SafeConvert.ToNullableInt32(record["key_corner_radius"]) ?? 20, SafeConvert.ToNullableBoolean(record["key_draw_borders"]) ?? true,
                SafeConvert.ToNullableInt32(record["key_border_width"]) ?? 1, SafeConvert.ToNullableBoolean(record["key_draw_shadow"]) ?? false);
            // A skin look carries no bitmap, so the sample and both galleries are cleared.
            SelectBitmap(DBNull.Value);
            biSave.Enabled = true;
            loading = false;
            UpdateControls();
        }

        private void SetFont(string name, int size, FontStyle style)
        {
            // Uses the same Arial fallback and minimum size of 1 as FontName and FontSize.
            biFont.EditValue = string.IsNullOrEmpty(name) ? "Arial" : name;
            biFontSize.EditValue = Math.Max(1, size);
            biBold.Down = (style & FontStyle.Bold) != 0;
            biItalic.Down = (style & FontStyle.Italic) != 0;
            biUnderlined.Down = (style & FontStyle.Underline) != 0;
            // Called at the end so the sample gets the combined name, size and style even if the
            // editor events did not fire.
            UpdateFont();
        }

        /// <summary>Sets fill mode, corners, borders and shadow on the sample and on the ribbon.</summary>
        private void SetLook(int fillMode, bool topLeft, bool topRight, bool bottomLeft, bool bottomRight, int radius, bool drawBorders, int borderWidth, bool shadow)
        {
            // Sets both the sample and the ribbon toggles, so the two agree after a load.
            PosButton2.FillModes mode = (PosButton2.FillModes)fillMode;
            btnSampleEnhanced.ButtonFillMode = mode;
            biDesignFlat.Down = mode == PosButton2.FillModes.Flat;
            biDesignImage.Down = mode == PosButton2.FillModes.ImageOnly;
            // Any mode other than Flat and ImageOnly counts as rounded, that is Solid, Linear,
            // LinearAqua and Radial.
            biDesignRounded.Down = !biDesignFlat.Down && !biDesignImage.Down;
            // For flat and image-only keys none of the four fill toggles is down, and
            // RoundedFillMode then falls back to Radial.
            biFillSolid.Down = mode == PosButton2.FillModes.Solid;
            biFillLinear.Down = mode == PosButton2.FillModes.Linear;
            biFillAqua.Down = mode == PosButton2.FillModes.LinearAqua;
            biFillRadial.Down = mode == PosButton2.FillModes.Radial;
            btnSampleEnhanced.CornerRoundedTopLeft = biCornerTopLeft.Down = topLeft;
            btnSampleEnhanced.CornerRoundedTopRight = biCornerTopRight.Down = topRight;
            btnSampleEnhanced.CornerRoundedBottomLeft = biCornerBottomLeft.Down = bottomLeft;
            btnSampleEnhanced.CornerRoundedBottomRight = biCornerBottomRight.Down = bottomRight;
            biCornerRadius.EditValue = radius;
            btnSampleEnhanced.RadiusPercent = radius;
            biBorderWidth.EditValue = borderWidth;
            btnSampleEnhanced.BorderWidth = borderWidth;
            // The all-borders toggle follows drawBorders, and the no-borders toggle is set to the
            // opposite below.
            btnSampleEnhanced.DrawBorders = biAllBorders.Down = drawBorders;
            SetSingleBordersDownState(drawBorders);
            UpdateSingleBordersState();
            biNoBorders.Down = !drawBorders;
            btnSampleEnhanced.DrawShadow = biDrawShadow.Down = shadow;
        }

        public string GetButtonText() => meKeyText.Text;
        public int GetFunction() => SafeConvert.ToInt32(cbCurrentFunction.EditValue);
        /// <summary>
        /// Returns DBNull whenever parameter 2 is disabled or has no value, so a parameter 2 that
        /// no longer applies is not saved.
        /// </summary>
        public object GetParameter2() => cbParameter2.Enabled ? cbParameter2.DbValue ?? DBNull.Value : DBNull.Value;
        /// <summary>
        /// Empty or blank text is saved as DBNull. Anything else is converted to an integer.
        /// </summary>
        public object GetAccessLevel() => string.IsNullOrWhiteSpace(edAccessLevel.Text) ? DBNull.Value : edAccessLevel.Text.ToInt32();
        /// <summary>
        /// Masks to the low 24 bits to drop alpha. For example, opaque red 0xFFFF0000 becomes
        /// 0xFF0000, the form ColorsHelper reads back on load.
        /// </summary>
        public int GetForeColor() => cpeForeground.Color.ToArgb() & 0xFFFFFF;
        public int GetBackColor() => cpeBackground.Color.ToArgb() & 0xFFFFFF;
        public int GetBorderColor() => cpeBorder.Color.ToArgb() & 0xFFFFFF;
        /// <summary>
        /// Combines the three toggle states into FontStyle flags. UpdateFont uses the same value
        /// for the sample font.
        /// </summary>
        public int GetFontStyle() => (int)((biBold.Down ? FontStyle.Bold : 0) | (biItalic.Down ? FontStyle.Italic : 0) | (biUnderlined.Down ? FontStyle.Underline : 0));
        public object GetBitmapID() => bitmapID;
        public ImgPosition GetImagePosition() => btnSampleEnhanced.ImagePosition;
        public SizeMode GetImageSizeMode() => btnSampleEnhanced.ImageSizeMode;
        public bool GetCornerRoundedTopLeft() => btnSampleEnhanced.CornerRoundedTopLeft;
        public bool GetCornerRoundedTopRight() => btnSampleEnhanced.CornerRoundedTopRight;
        public bool GetCornerRoundedBottomLeft() => btnSampleEnhanced.CornerRoundedBottomLeft;
        public bool GetCornerRoundedBottomRight() => btnSampleEnhanced.CornerRoundedBottomRight;
        public int GetCornerRadius() => btnSampleEnhanced.RadiusPercent;
        public bool GetDrawAllBorders() => btnSampleEnhanced.DrawBorders;
        public bool GetLeftBorder() => btnSampleEnhanced.DrawLeftBorder;
        public bool GetTopBorder() => btnSampleEnhanced.DrawTopBorder;
        public bool GetRightBorder() => btnSampleEnhanced.DrawRightBorder;
        public bool GetBottomBorder() => btnSampleEnhanced.DrawBottomBorder;
        public int GetBorderWidth() => btnSampleEnhanced.BorderWidth;
        public bool GetDrawShadow() => btnSampleEnhanced.DrawShadow;
        /// <summary>
        /// A fraction from 0 to 1, since biOpacity's percent is divided by 100.
        /// </summary>
        public float GetBitmapTransparency() => btnSampleEnhanced.ImageTransparency;
        public float GetTextArea() => btnSampleEnhanced.TextAreaPercent;
        public PosButton2.FillModes GetFillMode() => btnSampleEnhanced.ButtonFillMode;
        public bool GetSkinApplied() => biApplySkin.Down;

        /// <summary>The parameter of the list, else the one of the SQL-filled combo shown, else none.</summary>
        public object GetParameter()
        {
            // The list editor comes first. Otherwise the value is taken from the SQL combo that is
            // enabled. At most one is enabled, because FunctionChanged disables them all and
            // ShowSearchCombo enables just one.
            if (cbCurrentParameter.Enabled)
                return cbCurrentParameter.EditValue ?? DBNull.Value;
            IDbControl combo = searchCombos.Find(c => c.Control.Enabled);
            return combo?.DbValue ?? DBNull.Value;
        }

        /// <summary>What the key does, as shown on keys drawn without graphics: function and parameter.</summary>
        public string GetFunctionText()
        {
            // Uses the same editor priority as GetParameter, but takes the displayed text.
            string parameter = cbCurrentParameter.Enabled ? cbCurrentParameter.Text : searchCombos.Find(c => c.Control.Enabled)?.Control.Text;
            // For example, function "Article" with parameter "Cola" gives "Article: Cola". With no
            // parameter text, only the function text is returned.
            return string.IsNullOrEmpty(parameter) ? cbCurrentFunction.Text : cbCurrentFunction.Text + ": " + parameter;
        }

        /// <summary>Drops the SQL-filled combos, so they are made again with fresh data.</summary>
        public void InvalidateSearchCombos()
        {
            // The next ShowSearchCombo builds and fills a new combo for that SQL. Until
            // FunctionChanged shows one again, GetParameter finds no SQL combo.
            foreach (IDbControl combo in searchCombos)
                combo.Control.Dispose();
            searchCombos.Clear();
        }

        /// <summary>
        /// Enables the ribbon items that apply to the current look (fill modes for rounded keys,
        /// image settings when there is an image, radius with a rounded corner) and redraws.
        /// </summary>
        private void UpdateControls()
        {
            // Fill modes and shadow can be chosen only for rounded keys.
            bool rounded = biDesignRounded.Down;
            foreach (BarItem item in new BarItem[] { biFillSolid, biFillLinear, biFillAqua, biFillRadial, biDrawShadow })
                item.Enabled = rounded;
            // The image position, size mode, opacity, text space and clear items depend on the
            // sample having an image.
            bool image = btnSampleEnhanced.Image != null;
            foreach (BarItem item in new BarItem[] { biImageLeft, biImageTop, biImageCenter, biImageBottom, biImageRight, bsiStretchImage, biFitImage, biStretchImage, biCropImage, biOpacity, biTextSpace, biClearImage })
                item.Enabled = image;
            biFitImage.Down = btnSampleEnhanced.ImageSizeMode == SizeMode.Fit;
            biStretchImage.Down = btnSampleEnhanced.ImageSizeMode == SizeMode.Stretch;
            biCropImage.Down = btnSampleEnhanced.ImageSizeMode == SizeMode.Crop;
            // The radius can be edited only while at least one corner is rounded.
            biCornerRadius.Enabled = biCornerTopLeft.Down || biCornerTopRight.Down || biCornerBottomLeft.Down || biCornerBottomRight.Down;
            biBorderWidth.Enabled = !biNoBorders.Down;
            // Import is offered when there is an image to drop, or when the function takes a list
            // parameter.
            biImportImage.Enabled = image || cbCurrentParameter.Enabled;
            btnSampleEnhanced.SetInvalidate();
        }

        #region Function and parameters

        private void lbCategories_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Both the category list and the search box replace the whole function list.
            if (lbFunctionCategories.SelectedItem is FunctionCategoryListItem category)
                FillFunctionList(category.Keys);
        }

        private void edFunctionSearch_TextChanged(object sender, EventArgs e)
        {
            FillFunctionList(configurator.KeyParameters.GetKeysByFilter(edFunctionSearch.Text));
        }

        private void FillFunctionList(List<KeyType> keys)
        {
            lbFunctions.Items.Clear();
            foreach (KeyType key in keys)
                lbFunctions.Items.Add(new KeyListBoxItem(key));
        }

        private void lbFunctions_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Only sets the combo's value. FunctionChanged runs from the combo's own selection
            // handler.
            if (lbFunctions.SelectedItem is KeyListBoxItem item)
                cbCurrentFunction.EditValue = item.Function.FunctionNum;
        }

        private void cbCurrentFunction_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Skipped while loading, because SetButtonParameters calls FunctionChanged itself in
            // the order it needs.
            if (!loading)
                FunctionChanged();
        }

        /// <summary>
        /// Enables the parameter editors the function needs: its fixed list (list box and combo),
        /// a combo filled by its SQL, and parameter 2 from a list given with an SQL. A function
        /// without parameters above 1 gets its name as key text.
        /// </summary>
        private void FunctionChanged()
        {
            int function = GetFunction();
            // Null when no key type has this number. Then neither the list case nor the SQL case
            // applies, and no parameter editor is enabled.
            currentKeyData = configurator.KeyParameters.Find(k => k.FunctionNum == function);
            // Every cached SQL combo is hidden and disabled. Only the one for this function is
            // shown again by ShowSearchCombo.
            foreach (IDbControl combo in searchCombos)
                combo.Control.Visible = combo.Control.Enabled = false;
            cbCurrentParameter.Properties.Items.Clear();
            lbParameters.Items.Clear();
            cbParameter2.Enabled = false;
            bool sql = !string.IsNullOrEmpty(currentKeyData?.ComboFillSql);
            // An SQL wins over a list. A function with both uses the SQL combo for its parameter
            // and the list for parameter 2.
            bool list = currentKeyData?.Items != null && !sql;
            // Hidden when an SQL combo takes its place, because that combo is laid over it with
            // the same bounds.
            cbCurrentParameter.Visible = !sql;
            cbCurrentParameter.Enabled = lbParameters.Enabled = edParameterSearch.Enabled = list;
            if (list)
            {
                foreach (CodeDescription cd in currentKeyData.Items)
                    cbCurrentParameter.Properties.Items.Add(new ImageComboBoxItem(cd.Description, cd.ID, -1));
                FillParameterList(currentKeyData.Items);
                // Selecting the first item runs cbCurrentParameter_SelectedIndexChanged, which
                // sets the key text and parameter 2.
                if (currentKeyData.Items.Count > 0)
                    cbCurrentParameter.SelectedIndex = 0;
            }
            else if (currentKeyData?.Items != null)
            {
                // Cleared so that parameter 2 shows the list rather than a previous SQL.
                cbParameter2.ComboFillSql = null;
                FillParameter2(currentKeyData.Items);
            }
            if (sql)
                ShowSearchCombo(currentKeyData);
            else if (!list)
                meKeyText.Text = function > 1 ? Cut(cbCurrentFunction.Text) : "";
            UpdateControls();
        }

        private void ShowSearchCombo(KeyType key)
        {
            // The cache is keyed by SQL text. ComboFillSql holds a single element, so joining it
            // gives back the original SQL.
            IDbControl combo = searchCombos.Find(c => string.Join("", ((IDbComboBox)c).ComboFillSql) == key.ComboFillSql);
            if (combo == null)
            {
                // An SQL that selects more than two fields gets a search combo. One with two
                // fields or fewer gets a plain combo.
                if (new SqlParser(key.ComboFillSql).Fields.Count > 2)
                {
                    // The combo accepts no value only when the key type gives a NullDescription
                    // for it.
                    DbSearchComboBox search = new DbSearchComboBox { ComboFillSql = new[] { key.ComboFillSql }, NullDescription = key.NullDescription, Nullable = key.NullDescription != null };
                    search.Properties.Buttons.Clear();
                    search.Properties.Buttons.Add(new EditorButton(ButtonPredefines.Close));
                    combo = search;
                }
                else
                    combo = new DbComboBox { ComboFillSql = new[] { key.ComboFillSql }, NullDescription = key.NullDescription, Nullable = key.NullDescription != null };
                ((IDbComboBox)combo).FillComboBox();
                ((BaseEdit)combo.Control).EditValueChanged += SearchCombo_EditValueChanged;
                // Takes the place of cbCurrentParameter, with the same bounds and tab order, and
                // is brought in front of it.
                combo.Control.Bounds = cbCurrentParameter.Bounds;
                combo.Control.TabIndex = cbCurrentParameter.TabIndex;
                cbCurrentParameter.Parent.Controls.Add(combo.Control);
                combo.Control.BringToFront();
                searchCombos.Add(combo);
            }
            combo.Control.Visible = combo.Control.Enabled = true;
            // The first entry is selected each time the combo is shown, which sets the key text.
            // SetParameter can then put a stored value over it.
            if (combo is DbSearchComboBox searchCombo)
                searchCombo.SelectRecord(0);
            else
                ((DbComboBox)combo).SelectedIndex = 0;
        }

        private void SearchCombo_EditValueChanged(object sender, EventArgs e)
        {
            // A plain combo gives its text. A search combo gives the description from
            // GetCodeDescription instead. A null description becomes empty key text.
            string description = ((Control)sender).Text;
            if (sender is DbSearchComboBox search)
                search.GetCodeDescription(out string _, out description);
            meKeyText.Text = Cut(description ?? "");
        }

        /// <summary>Puts the stored parameter into whichever editor the function shows.</summary>
        private void SetParameter(object value)
        {
            // DBNull clears the list combo. Any other value is converted to Int32 to match the
            // item values.
            if (cbCurrentParameter.Enabled)
                cbCurrentParameter.EditValue = value == DBNull.Value ? null : value.ToInt32();
            else
            {
                // With no enabled editor the value is dropped, as for a function without
                // parameters.
                IDbControl combo = searchCombos.Find(c => c.Control.Enabled);
                if (combo != null)
                    combo.DbValue = value;
            }
        }

        private void FillParameterList(List<CodeDescription> parameters)
        {
            lbParameters.Items.Clear();
            foreach (CodeDescription cd in parameters)
                lbParameters.Items.Add(new ParameterListBoxItem(cd));
        }

        private void FillParameter2(List<CodeDescription> parameters)
        {
            cbParameter2.Properties.Items.Clear();
            foreach (CodeDescription cd in parameters)
                cbParameter2.Properties.Items.Add(new ImageComboBoxItem(cd.Description, cd.ID, -1));
            // Enabled and set to its first entry when there is one.
            cbParameter2.Enabled = true;
            if (parameters.Count > 0)
                cbParameter2.SelectedIndex = 0;
        }

        private void edParameterSearch_TextChanged(object sender, EventArgs e)
        {
            // Filters only the list box. The combo keeps every item of the function.
            if (currentKeyData?.Items != null)
                FillParameterList(currentKeyData.Items.GetListByFilter(edParameterSearch.Text));
        }

        private void lbParameters_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (lbParameters.SelectedItem is ParameterListBoxItem item)
                cbCurrentParameter.EditValue = item.Parameter.ID;
        }

        /// <summary>
        /// The chosen parameter becomes the key text; its own SQL or list, when it has one, fills
        /// parameter 2.
        /// </summary>
        private void cbCurrentParameter_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Rewrites the key text on every change, including during SetButtonParameters. That is
            // why the stored key text is applied only after SetParameter.
            meKeyText.Text = Cut(cbCurrentParameter.Text);
            // Disabled first and enabled again only when the chosen item brings its own source for
            // parameter 2.
            cbParameter2.Enabled = false;
            CodeDescription cd = currentKeyData?.Items?.Find(c => Equals(c.ID, cbCurrentParameter.EditValue));
            if (cd?.Combo2FillSQL != null)
            {
                cbParameter2.Properties.Items.Clear();
                // The item's SQL wins over its list. The null entry is offered only when a
                // NullDescription is given.
                cbParameter2.ComboFillSql = new[] { cd.Combo2FillSQL };
                cbParameter2.NullDescription = cd.NullDescription;
                cbParameter2.Nullable = !string.IsNullOrEmpty(cd.NullDescription);
                cbParameter2.FillComboBox();
                cbParameter2.Enabled = true;
                if (cbParameter2.Properties.Items.Count > 0)
                    cbParameter2.SelectedIndex = 0;
            }
            else if (cd?.Combo2List != null)
            {
                cbParameter2.ComboFillSql = null;
                FillParameter2(cd.Combo2List);
            }
        }

        /// <summary>The parameters of a key that cannot be modified stay as they are.</summary>
        private void cbParameter2_EditValueChanging(object sender, ChangingEventArgs e)
        {
            // Cancelled only outside loading, so SetButtonParameters can still show the stored
            // parameter 2 of a read-only key.
            e.Cancel = readOnlyKey && !loading;
        }

        /// <summary>
        /// Cuts to the editor's maximum length. For example, with MaxLength 10, "Mineral water"
        /// becomes "Mineral wa".
        /// </summary>
        private string Cut(string text) => text.Substring(0, Math.Min(text.Length, meKeyText.Properties.MaxLength));

        private void meKeyText_EditValueChanged(object sender, EventArgs e)
        {
            btnSampleEnhanced.Text = meKeyText.Text;
            btnSampleEnhanced.SetInvalidate();
        }

        #endregion

        #region Look

        /// <summary>
        /// Only the sample's mode is set here. UpdateControls then enables the items that fit the
        /// new mode.
        /// </summary>
        private void SetFillMode(PosButton2.FillModes mode)
        {
            btnSampleEnhanced.ButtonFillMode = mode;
            UpdateControls();
        }

        /// <summary>
        /// Reads the fill toggles when switching back to the rounded design, and falls back to
        /// Radial when none is down.
        /// </summary>
        private PosButton2.FillModes RoundedFillMode => biFillSolid.Down ? PosButton2.FillModes.Solid : biFillLinear.Down ? PosButton2.FillModes.Linear
            : biFillAqua.Down ? PosButton2.FillModes.LinearAqua : PosButton2.FillModes.Radial;

        private void biFillSolid_ItemClick(object sender, ItemClickEventArgs e) => SetFillMode(PosButton2.FillModes.Solid);
        private void biFillLinear_ItemClick(object sender, ItemClickEventArgs e) => SetFillMode(PosButton2.FillModes.Linear);
        private void biFillAqua_ItemClick(object sender, ItemClickEventArgs e) => SetFillMode(PosButton2.FillModes.LinearAqua);
        private void biFillRadial_ItemClick(object sender, ItemClickEventArgs e) => SetFillMode(PosButton2.FillModes.Radial);
        private void biDesignRounded_ItemClick(object sender, ItemClickEventArgs e) => SetFillMode(RoundedFillMode);
        private void biDesignFlat_ItemClick(object sender, ItemClickEventArgs e) => SetFillMode(PosButton2.FillModes.Flat);
        private void biDesignImage_ItemClick(object sender, ItemClickEventArgs e) => SetFillMode(PosButton2.FillModes.ImageOnly);

        /// <summary>
        /// Each corner toggle drives its corner on the sample, and UpdateControls re-checks whether
        /// the radius can be edited.
        /// </summary>
        private void biCornerTopLeft_ItemClick(object sender, ItemClickEventArgs e) { btnSampleEnhanced.CornerRoundedTopLeft = biCornerTopLeft.Down; UpdateControls(); }
        private void biCornerTopRight_ItemClick(object sender, ItemClickEventArgs e) { btnSampleEnhanced.CornerRoundedTopRight = biCornerTopRight.Down; UpdateControls(); }
        private void biCornerBottomLeft_ItemClick(object sender, ItemClickEventArgs e) { btnSampleEnhanced.CornerRoundedBottomLeft = biCornerBottomLeft.Down; UpdateControls(); }
        private void biCornerBottomRight_ItemClick(object sender, ItemClickEventArgs e) { btnSampleEnhanced.CornerRoundedBottomRight = biCornerBottomRight.Down; UpdateControls(); }

        private void tbCornerRadius_EditValueChanged(object sender, EventArgs e)
        {
            btnSampleEnhanced.RadiusPercent = SafeConvert.ToInt32(biCornerRadius.EditValue);
            btnSampleEnhanced.SetInvalidate();
        }

        /// <summary>The ribbon editors pass their value on to their bar item at once.</summary>
        private void riCornerRadius_EditValueChanged(object sender, EventArgs e)
        {
            if (sender is BaseEdit edit)
                biCornerRadius.EditValue = edit.EditValue;
        }

        private void biBorderWidth_EditValueChanged(object sender, EventArgs e)
        {
            // The width reaches the sample only while borders are drawn. The editor value is still
            // kept.
            if (!biNoBorders.Down)
                btnSampleEnhanced.BorderWidth = SafeConvert.ToInt32(biBorderWidth.EditValue);
            btnSampleEnhanced.SetInvalidate();
        }

        private void riBorderWidth_EditValueChanged(object sender, EventArgs e)
        {
            if (sender is BaseEdit edit)
                biBorderWidth.EditValue = edit.EditValue;
        }

        private void biDrawShadow_ItemClick(object sender, ItemClickEventArgs e)
        {
            btnSampleEnhanced.DrawShadow = biDrawShadow.Down;
            btnSampleEnhanced.SetInvalidate();
        }

        private void UpdateFont()
        {
            // Rebuilt from the font editors and the style toggles after any change to one of them.
            btnSampleEnhanced.Font = FontEx.Create(FontName, FontSize, (FontStyle)GetFontStyle());
            btnSampleEnhanced.SetInvalidate();
        }

        private void FontStyle_DownChanged(object sender, ItemClickEventArgs e) => UpdateFont();
        private void biFont_EditValueChanged(object sender, EventArgs e) => UpdateFont();
        private void biFontSize_EditValueChanged(object sender, EventArgs e) => UpdateFont();

        /// <summary>The font of a key that cannot be modified is not edited.</summary>
        private void biFont_ShowingEditor(object sender, ItemCancelEventArgs e) => e.Cancel = readOnlyKey;
        /// <summary>
        /// Same rule as the font name.
        /// </summary>
        private void biFontSize_ShowingEditor(object sender, ItemCancelEventArgs e) => e.Cancel = readOnlyKey;

        private void riFontSize_EditValueChanged(object sender, EventArgs e)
        {
            if (sender is BaseEdit edit)
                biFontSize.EditValue = edit.EditValue;
        }

        private void biApplySkin_DownChanged(object sender, ItemClickEventArgs e)
        {
            // Skipped while loading, because SetButtonParameters applies the skin itself after
            // setting the toggle.
            if (!loading)
                ApplySkin();
        }

        /// <summary>The sample shows the skin's key look while the key applies the skin.</summary>
        private void ApplySkin()
        {
            // Skin data is assigned only while the toggle is down and a skin record exists.
            // Otherwise the sample's skin data is cleared.
            if (biApplySkin.Down && skinRecord != null)
                btnSampleEnhanced.AssignSkinData(skinRecord);
            else
                btnSampleEnhanced.ClearSkinData();
            btnSampleEnhanced.DisplaySkinCheckbox = biApplySkin.Down && skinRecord != null;
        }

        #endregion

        #region Image

        private void rgbiImages_Gallery_InitDropDownGallery(object sender, InplaceGalleryEventArgs e)
        {
            // The drop-down copy of the gallery gets its check marks when it opens, so it shows
            // the current bitmap.
            CheckGalleryItem(e.PopupGallery);
        }

        private void Gallery_ItemCheckedChanged(object sender, GalleryItemEventArgs e)
        {
            // Check changes made by CheckGalleryItem run with loading set and are ignored here.
            if (loading)
                return;
            // Checking an item selects its bitmap. Unchecking clears the bitmap only if the item
            // was the current one. Unchecks of other items are ignored.
            if (e.Item.Checked)
                SelectBitmap(e.Item.Value);
            else if (bitmapID != DBNull.Value && SafeConvert.ToInt32(e.Item.Value) == SafeConvert.ToInt32(bitmapID))
                SelectBitmap(DBNull.Value);
        }

        private void CheckGalleryItem(BaseGallery gallery)
        {
            // Restores the previous value instead of clearing it, so a call during
            // SetButtonParameters leaves loading set.
            bool wasLoading = loading;
            loading = true;
            foreach (GalleryItem item in gallery.GetAllItems())
                item.Checked = bitmapID != DBNull.Value && SafeConvert.ToInt32(item.Value) == SafeConvert.ToInt32(bitmapID);
            loading = wasLoading;
        }

        /// <summary>Shows the bitmap with the id (none for DBNull) on the sample and checks it in the galleries.</summary>
        private void SelectBitmap(object id)
        {
            // Null is treated like DBNull, that is no bitmap.
            bitmapID = id ?? DBNull.Value;
            DbDataRecord bitmap = bitmapID == DBNull.Value ? null : KeyboardConfig.Bitmaps.GetRecordByID(SafeConvert.ToInt32(bitmapID));
            // The sample gets its own copy of the stored bitmap. A missing record, or an image
            // that is not a Bitmap, gives no image.
            btnSampleEnhanced.Image = bitmap?["IMAGE"] is Bitmap image ? new Bitmap(image) : null;
            // Both galleries are updated so each shows the same selection.
            CheckGalleryItem(rgbiImages.Gallery);
            CheckGalleryItem(gddImages.Gallery);
            UpdateControls();
        }

        private void SetImagePosition(ImgPosition position)
        {
            btnSampleEnhanced.ImagePosition = position;
            UpdateControls();
        }

        private void biImageLeft_ItemClick(object sender, ItemClickEventArgs e) => SetImagePosition(ImgPosition.Left);
        private void biImageTop_ItemClick(object sender, ItemClickEventArgs e) => SetImagePosition(ImgPosition.Top);
        private void biImageCenter_ItemClick(object sender, ItemClickEventArgs e) => SetImagePosition(ImgPosition.Center);
        private void biImageBottom_ItemClick(object sender, ItemClickEventArgs e) => SetImagePosition(ImgPosition.Bottom);
        private void biImageRight_ItemClick(object sender, ItemClickEventArgs e) => SetImagePosition(ImgPosition.Right);

        private void bsiStretchImage_CheckedChanged(object sender, ItemClickEventArgs e)
        {
            // Only checking sets CenterResized. Unchecking leaves the position as it is until
            // another position is chosen.
            if (bsiStretchImage.Checked)
                SetImagePosition(ImgPosition.CenterResized);
        }

        private void biOpacity_EditValueChanged(object sender, EventArgs e)
        {
            // Percent to fraction. For example, 35 becomes 0.35, the value GetBitmapTransparency
            // returns.
            btnSampleEnhanced.ImageTransparency = SafeConvert.ToInt32(biOpacity.EditValue) / 100f;
            btnSampleEnhanced.SetInvalidate();
        }

        private void riOpacity_EditValueChanged(object sender, EventArgs e)
        {
            if (sender is BaseEdit edit)
                biOpacity.EditValue = edit.EditValue;
        }

        private void biClearImage_ItemClick(object sender, ItemClickEventArgs e) => SelectBitmap(DBNull.Value);

        /// <summary>
        /// A key without its own bitmap shows the image of its article or menu on the till, so
        /// taking the item image drops the key's bitmap.
        /// </summary>
        private void biImportImage_ItemClick(object sender, ItemClickEventArgs e) => SelectBitmap(DBNull.Value);

        #endregion

        #region Form

        private void KeyDesigner2Form_Load(object sender, EventArgs e)
        {
            tgKeyData.SelectedTabPageIndex = 0;
            UpdateControls();
        }

        /// <summary>Saving is refused while two schedulings share a date.</summary>
        private void KeyDesigner2Form_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only an OK result is checked. Cancel closes the form without checking the
            // schedulings.
            if (DialogResult == DialogResult.OK && SchedulingHelper != null && !SchedulingHelper.CheckSchedulings())
                e.Cancel = true;
        }

        private void btnScheduling_Click(object sender, EventArgs e)
        {
            SchedulingHelper.CreateSchedulingGroup();
        }

        private void biSave_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Setting DialogResult closes the modal form, which runs the scheduling check in
            // FormClosing.
            DialogResult = DialogResult.OK;
        }

        private void biClose_ItemClick(object sender, ItemClickEventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        private void biHelp_ItemClick(object sender, ItemClickEventArgs e)
        {
            Globals.ShowHelp(this, this);
        }

        #endregion
    }
}
