/*
 * Edits one keyboard key in a dialog. InitializeForm fills the function lists and the image grid
 * from a keyboard configuration. SetButtonParameters shows a stored key, and the Get methods
 * return the edited values. Choosing a function rebuilds the parameter editors: either a fixed
 * list in a combo and list box, or a combo filled by the function's SQL, which is made once per
 * SQL text and kept in searchCombos. An optional second parameter can come from a list or an SQL.
 * The loading flag mutes the change handlers while a record is applied, so stored values are not
 * replaced by defaults, and every look setting redraws the sample button at once.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using DevExpress.XtraEditors;

using QUAVORIX.Core;
using QUAVORIX.DbUpdate;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;

using DevExpress.XtraEditors.DXErrorProvider;
using System.Drawing.Imaging;
using System.Drawing.Text;
using DevExpress.XtraTab;
using System.Net.NetworkInformation;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.Controls;
using QUAVORIX.Admin.Components;
using QUAVORIX.DbHelper;
using QUAVORIX.FrontEnd.UserInterface.Controls;
using QUAVORIX.GraphicsHelper;
using QUAVORIX.SharedData.DbData;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;

namespace QUAVORIX.Admin
{
    public partial class KeyDesignerForm : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Wraps a key type so the function list box shows its description and
        /// lbFunctions_SelectedIndexChanged can read its function number back.
        /// </summary>
        private class KeyListBoxItem
        {
            public readonly KeyType Function;
            public KeyListBoxItem( KeyType key )
            {
                Function = key;
            }
            public override string ToString()
            {
                return Function.FunctionDescription;
            }
        }
        /// <summary>
        /// Wraps a parameter so the list box shows its description and
        /// lbParameters_SelectedIndexChanged can read its ID back.
        /// </summary>
        private class ParameterListBoxItem
        {
            public readonly CodeDescription Parameter;
            public ParameterListBoxItem( CodeDescription param )
            {
                Parameter = param;
            }
            public override string ToString()
            {
                return Parameter.Description;
            }
        }

        private IContainer components;
        /// <summary>
        /// Null until InitializeForm runs; SetButtonParameters and FunctionChanged use ?. on it so
        /// the designer still opens without a keyboard.
        /// </summary>
        private KeyboardConfig configurator;
        /// <summary>
        /// Key type of the function now chosen, found by function number in FunctionChanged; null
        /// when no key type has that number, and the parameter handlers then do nothing.
        /// </summary>
        private KeyType currentKeyData;
        /// <summary>SQL-filled parameter combos made for the functions shown so far, reused per SQL.</summary>
        private readonly List<IDbControl> searchCombos = new List<IDbControl>();
        /// <summary>
        /// Maps each font check box to the font name it stands for; SetFontName checks the matching
        /// box and event_ChangeFont reads the name of the box checked.
        /// </summary>
        private Dictionary<CheckEdit, string> fontChecks;
        /// <summary>
        /// Set only from the stored record, a font check box or the other-font dialog; GetFontName
        /// returns it as is.
        /// </summary>
        private string fontName = "Arial";
        /// <summary>
        /// DBNull means the key has no bitmap; it is set only through SelectBitmap.
        /// </summary>
        private object bitmapID = DBNull.Value;
        private ImgPosition imagePosition = ImgPosition.Center;
        /// <summary>
        /// Size of one key cell, never smaller than the sample's minimum size; UpdateSampleSize
        /// doubles it for expanded directions.
        /// </summary>
        private Size sampleSize;
        /// <summary>
        /// True while SetButtonParameters applies a record or SetFontName sets the check boxes, so
        /// handlers do not rerun FunctionChanged, replace the key text or take the font from a box.
        /// </summary>
        private bool loading;

        internal KeySchedulingHelper SchedulingHelper { get; private set; }
        internal KeyboardConfig Configurator => configurator;

        public KeyDesignerForm()
        {
            InitializeComponent();
            // Built after InitializeComponent, because the check boxes exist only from then on.
            fontChecks = new Dictionary<CheckEdit, string> { { chkArial, "Arial" }, { chkArialBlack, "Arial Black" }, { chkArialNarrow, "Arial Narrow" },
                { chkTahoma, "Tahoma" }, { chkTimesNewRoman, "Times New Roman" }, { chkLucidaConsole, "Lucida Console" }, { chkCourierNew, "Courier New" } };
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                components?.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Fills the function lists from the configurator's key types and the image list from its
        /// bitmaps (first row "No bitmap").
        /// </summary>
        public void InitializeForm(KeyboardConfig configurator)
        {
            // Stored first, because FunctionChanged and the search handler read it later.
            this.configurator = configurator;
            lbFunctionCategories.Items.Clear();
            foreach (FunctionCategoryListItem category in configurator.KeyParameters.Categories)
                lbFunctionCategories.Items.Add(category);
            cbCurrentFunction.Properties.Items.Clear();
            foreach (KeyType key in configurator.KeyParameters)
                cbCurrentFunction.Properties.Items.Add(new ImageComboBoxItem(key.FunctionDescription, key.FunctionNum, -1));
            // The table has one object column holding whole records; ImageRow reads column 0 back,
            // and the draw and row-height handlers paint from it.
            DataTable images = new DataTable();
            images.Columns.Add("record", typeof(object));
            // The leading row has a DBNull ID, so clicking it calls SelectBitmap with DBNull and
            // removes the image from the sample.
            DbDataRecord none = new DbDataRecord("bitmaps");
            none["ID"] = DBNull.Value;
            none["DESCRIPTION"] = Trl.T("No bitmap");
            none["IMAGE"] = null;
            images.Rows.Add(none);
            foreach (DbDataRecord bitmap in KeyboardConfig.Bitmaps)
                images.Rows.Add(bitmap);
            grdImages.DataSource = images;
            // The scheduling page appears only with a configurator, and the configurator is set
            // only here, so the helper exists whenever SetButtonParameters uses it.
            SchedulingHelper = new KeySchedulingHelper(this);
            Globals.TranslateForm(this);
        }

        /// <summary>
        /// Same as the overload below, with the key's cell size passed as a Size.
        /// </summary>
        public void SetButtonParameters(DbDataRecord record, int languageID, Size size, bool readOnly)
        {
            SetButtonParameters(record, languageID, size.Width, size.Height, readOnly);
        }

        /// <summary>
        /// Shows a key record: function and parameters first (they set a default text), then the
        /// key text in the given language, the look when the keyboard keeps one, and the
        /// schedulings. A read-only key cannot be saved.
        /// </summary>
        public void SetButtonParameters(DbDataRecord record, int languageID, int width, int height, bool readOnly)
        {
            // Mutes cbFunctions_SelectedIndexChanged, since FunctionChanged is called directly
            // below, and keeps cbParameter2_SelectedIndexChanged from writing the key text.
            loading = true;
            cbCurrentFunction.EditValue = SafeConvert.ToInt32(record["function_num"]);
            // Must come before SetParameter, which needs the right editor enabled, and before the
            // key text is set, because FunctionChanged writes a default text that would otherwise
            // replace the stored one.
            FunctionChanged();
            SetParameter(record["data_id"]);
            // Parameter 2 is visible only when the function, or the parameter just set, supplied a
            // list or an SQL for it; otherwise the stored secondary value is ignored.
            if (cbParameter2.Visible)
                cbParameter2.DbValue = record["secondary_data_id"];
            string text = SafeConvert.ToString(record["key_text"]);
            // Translations are a child table named by the configuration; with no child tables or
            // no name configured it stays null and the base key_text is used.
            DbDataTable translations = record.TablesCount > 0 && configurator?.TranslationsTableName != null ? record.GetTable(configurator.TranslationsTableName) : null;
            // A language with no translation row gives null here, so the base text is shown.
            DbDataRecord translation = translations?.GetRecordByFieldValue("language_id", languageID);
            edButtonText.Text = translation != null ? SafeConvert.ToString(translation["key_text"]) : text;
            // DBNull is shown as empty text; GetAccessLevel turns empty or whitespace text back
            // into DBNull.
            edAccessLevel.EditValue = record["access_level"] == DBNull.Value ? "" : record["access_level"].ToString();
            // Example: a stored cell of 30×20 with a minimum of 60×40 gives a 60×40 sample.
            sampleSize = new Size(Math.Max(width, btnSample.MinimumSize.Width), Math.Max(height, btnSample.MinimumSize.Height));
            // A designer opened without a keyboard (InitializeForm not called) shows the function only.
            bool graphics = configurator?.SetGraphicalAttributes ?? false;
            tabDesign.PageVisible = graphics;
            if (graphics)
            {
                cpeForegroundColor.Color = ColorsHelper.GetColor(record["fg_color"]);
                cpeBackgroundColor.Color = ColorsHelper.GetColor(record["bg_color"]);
                // Uses black when the field is missing or DBNull.
                btnSample.BorderColor = record.FieldPresent("border_color") && record["border_color"] != DBNull.Value ? ColorsHelper.GetColor(record["border_color"]) : Color.Black;
                // The stored value holds FontStyle flags; for example, 3 is Bold plus Italic, so
                // those two boxes are checked and Underline is not.
                FontStyle style = (FontStyle)SafeConvert.ToInt32(record["font_attributes"]);
                chkBold.Checked = (style & FontStyle.Bold) != 0;
                chkItalic.Checked = (style & FontStyle.Italic) != 0;
                chkUnderline.Checked = (style & FontStyle.Underline) != 0;
                edFontSize.Text = SafeConvert.ToInt32(record["font_size"]).ToString();
                SetFontName(SafeConvert.ToString(record["font_name"]));
                chkExpandX.Checked = SafeConvert.ToInt32(record["expanded_x"]) != 0;
                chkExpandY.Checked = SafeConvert.ToInt32(record["expanded_y"]) != 0;
                // Set before SelectBitmap, which applies imagePosition to the sample.
                imagePosition = (ImgPosition)SafeConvert.ToInt32(record["bitmap_position"]);
                SelectBitmap(record["bitmap_id"]);
            }
            else
                btnSample.Font = new Font("Arial Narrow", 9f);
            // Runs after the expand boxes are set, because the sample size depends on them.
            UpdateSampleSize();
            bool scheduling = !string.IsNullOrEmpty(configurator?.SchedulingTableName);
            tabScheduling.PageVisible = scheduling;
            if (scheduling)
                SchedulingHelper.SetButtonScheduling(record, languageID);
            // A read-only (inherited) key can be viewed but neither save button works, and the
            // label explains why.
            btnSave.Enabled = btnSaveAll.Enabled = !readOnly;
            lblInheritedKey.Visible = readOnly;
            // The dialog always opens on the function page, whichever page was shown last.
            tcContainer.SelectedTabPage = tabFunction;
            loading = false;
        }

        public string GetButtonText() => edButtonText.Text;
        public int GetFunction() => SafeConvert.ToInt32(cbCurrentFunction.EditValue);
        /// <summary>
        /// Returns DBNull while parameter 2 is hidden, so a value left from an earlier function is
        /// never returned.
        /// </summary>
        public object GetParameter2() => cbParameter2.Visible ? cbParameter2.DbValue ?? DBNull.Value : DBNull.Value;
        public object GetAccessLevel() => string.IsNullOrWhiteSpace(edAccessLevel.Text) ? DBNull.Value : edAccessLevel.Text.ToInt32();
        /// <summary>
        /// The mask keeps red, green and blue and drops alpha; for example, opaque red 0xFFFF0000
        /// becomes 0xFF0000. The two getters below do the same.
        /// </summary>
        public int GetForeColor() => cpeForegroundColor.Color.ToArgb() & 0xFFFFFF;
        public int GetBackColor() => cpeBackgroundColor.Color.ToArgb() & 0xFFFFFF;
        public int GetBorderColor() => btnSample.BorderColor.ToArgb() & 0xFFFFFF;
        public string GetFontName() => fontName;
        /// <summary>
        /// A size below 1 is returned as 1.
        /// </summary>
        public int GetFontSize() => Math.Max(1, SafeConvert.ToInt32(edFontSize.Text));
        /// <summary>
        /// Packs the three boxes back into the FontStyle flags read from font_attributes, so Bold
        /// and Underline give 5.
        /// </summary>
        public int GetFontStyle() => (int)((chkBold.Checked ? FontStyle.Bold : 0) | (chkItalic.Checked ? FontStyle.Italic : 0) | (chkUnderline.Checked ? FontStyle.Underline : 0));
        public int GetExpandedX() => chkExpandX.Checked ? 1 : 0;
        public int GetExpandedY() => chkExpandY.Checked ? 1 : 0;
        public object GetBitmapID() => bitmapID;
        public ImgPosition GetImagePosition() => imagePosition;

        /// <summary>The parameter of the list, else the one of the SQL-filled combo shown, else none.</summary>
        public object GetParameter()
        {
            // cbCurrentParameter is enabled only for fixed-list functions; otherwise
            // FunctionChanged has disabled every search combo and ShowSearchCombo re-enabled at
            // most one.
            if (cbCurrentParameter.Enabled)
                return cbCurrentParameter.EditValue ?? DBNull.Value;
            IDbControl combo = searchCombos.Find(c => c.Control.Enabled);
            return combo?.DbValue ?? DBNull.Value;
        }

        /// <summary>What the key does, as shown on keys drawn without graphics: function and parameter.</summary>
        public string GetFunctionText()
        {
            // Picks the parameter editor in the same order as GetParameter; for example, function
            // text F with parameter P gives "F: P", and no parameter gives "F".
            string parameter = cbCurrentParameter.Enabled ? cbCurrentParameter.Text : searchCombos.Find(c => c.Control.Enabled)?.Control.Text;
            return string.IsNullOrEmpty(parameter) ? cbCurrentFunction.Text : cbCurrentFunction.Text + ": " + parameter;
        }

        /// <summary>Drops the SQL-filled combos, so they are made again with fresh data.</summary>
        public void InvalidateSearchCombos()
        {
            // Disposing each control also takes it off the form; the next ShowSearchCombo builds
            // and fills a new one for its SQL.
            foreach (IDbControl combo in searchCombos)
                combo.Control.Dispose();
            searchCombos.Clear();
        }

        #region Function and parameters

        private void lbCategories_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A category shows only its own keys and replaces any search result in the list.
            if (lbFunctionCategories.SelectedItem is FunctionCategoryListItem category)
                FillFunctionList(category.Keys);
        }

        private void edSearch_TextChanged(object sender, EventArgs e)
        {
            // Filters all key types by the search text, independent of the chosen category.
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
            // Only sets the combo's value; the combo's own change handler then runs
            // FunctionChanged.
            if (lbFunctions.SelectedItem is KeyListBoxItem item)
                cbCurrentFunction.EditValue = item.Function.FunctionNum;
        }

        private void cbFunctions_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Muted while loading, because SetButtonParameters calls FunctionChanged itself.
            if (!loading)
                FunctionChanged();
        }

        /// <summary>
        /// Shows the parameter editors the function needs: its fixed list (list box and combo), a
        /// combo filled by its SQL, and parameter 2 from a list given with an SQL. A function
        /// without parameters above 1 gets its name as key text.
        /// </summary>
        private void FunctionChanged()
        {
            int function = GetFunction();
            currentKeyData = configurator?.KeyParameters.Find(k => k.FunctionNum == function);
            // Every cached search combo is hidden and disabled; ShowSearchCombo reshows the one
            // this function needs.
            foreach (IDbControl combo in searchCombos)
                combo.Control.Visible = combo.Control.Enabled = false;
            cbCurrentParameter.Properties.Items.Clear();
            lbParameters.Items.Clear();
            cbParameter2.Visible = lblParameter2.Visible = false;
            // A fixed list applies only when the function has items and no SQL; a function with
            // both gets the SQL combo for its parameter and the items for parameter 2.
            bool list = currentKeyData?.Items != null && string.IsNullOrEmpty(currentKeyData.ComboFillSql);
            cbCurrentParameter.Visible = cbCurrentParameter.Enabled = lbParameters.Enabled = edParameterSearch.Enabled = list;
            if (list)
            {
                foreach (CodeDescription cd in currentKeyData.Items)
                    cbCurrentParameter.Properties.Items.Add(new ImageComboBoxItem(cd.Description, cd.ID, -1));
                FillParameterList(currentKeyData.Items);
                // Preselects the first entry so a list function never starts without a parameter.
                if (currentKeyData.Items.Count > 0)
                    cbCurrentParameter.SelectedIndex = 0;
            }
            else if (currentKeyData?.Items != null)
            {
                // Clears any SQL left by an earlier parameter, so parameter 2 shows these items.
                cbParameter2.ComboFillSql = null;
                FillParameter2(currentKeyData.Items);
            }
            if (!string.IsNullOrEmpty(currentKeyData?.ComboFillSql))
                ShowSearchCombo(currentKeyData);
            else if (!list)
                edButtonText.Text = function > 1 ? Cut(cbCurrentFunction.Text) : "";
        }

        private void ShowSearchCombo(KeyType key)
        {
            // The cache is keyed by SQL text; ComboFillSql is an array, so its parts are joined
            // before comparing.
            IDbControl combo = searchCombos.Find(c => string.Join("", ((IDbComboBox)c).ComboFillSql) == key.ComboFillSql);
            if (combo == null)
            {
                // An SQL with more than two fields gets a search combo with a close button;
                // otherwise a plain combo is used.
                if (new SqlParser(key.ComboFillSql).Fields.Count > 2)
                {
                    // Nullable only when a null description is given, which then names the empty
                    // choice.
                    DbSearchComboBox search = new DbSearchComboBox { ComboFillSql = new[] { key.ComboFillSql }, NullDescription = key.NullDescription, Nullable = key.NullDescription != null };
                    search.Properties.Buttons.Clear();
                    search.Properties.Buttons.Add(new EditorButton(ButtonPredefines.Close));
                    combo = search;
                }
                else
                    combo = new DbComboBox { ComboFillSql = new[] { key.ComboFillSql }, NullDescription = key.NullDescription, Nullable = key.NullDescription != null };
                ((IDbComboBox)combo).FillComboBox();
                ((BaseEdit)combo.Control).EditValueChanged += SearchCombo_EditValueChanged;
                // Same bounds, tab index and parent as cbCurrentParameter, so the combo takes its
                // place on the form.
                combo.Control.Bounds = cbCurrentParameter.Bounds;
                combo.Control.TabIndex = cbCurrentParameter.TabIndex;
                cbCurrentParameter.Parent.Controls.Add(combo.Control);
                searchCombos.Add(combo);
            }
            // Shown, enabled and set to the first row each time the function is chosen.
            combo.Control.Visible = combo.Control.Enabled = true;
            if (combo is DbSearchComboBox searchCombo)
                searchCombo.SelectRecord(0);
            else
                ((DbComboBox)combo).SelectedIndex = 0;
        }

        private void SearchCombo_EditValueChanged(object sender, EventArgs e)
        {
            // A search combo's control text is replaced by the description of its selected record.
            string description = ((Control)sender).Text;
            if (sender is DbSearchComboBox search)
                search.GetCodeDescription(out string _, out description);
            edButtonText.Text = Cut(description ?? "");
        }

        /// <summary>Puts the stored parameter into whichever editor the function shows.</summary>
        private void SetParameter(object value)
        {
            // Depends on FunctionChanged having run for the record's function, so the enabled
            // editor is the one matching the stored value.
            if (cbCurrentParameter.Enabled)
                cbCurrentParameter.EditValue = value == DBNull.Value ? null : value.ToInt32();
            else
            {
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
            cbParameter2.Visible = lblParameter2.Visible = true;
            if (parameters.Count > 0)
                cbParameter2.SelectedIndex = 0;
        }

        private void edParameterSearch_TextChanged(object sender, EventArgs e)
        {
            // Only the list box is filtered; the combo keeps every item.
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
            edButtonText.Text = Cut(cbCurrentParameter.Text);
            cbParameter2.Visible = lblParameter2.Visible = false;
            // Looks up the chosen item by its ID to find its own parameter 2 source.
            CodeDescription cd = currentKeyData?.Items?.Find(c => Equals(c.ID, cbCurrentParameter.EditValue));
            // The item's SQL wins over its list; an item with neither leaves parameter 2 hidden.
            if (cd?.Combo2FillSQL != null)
            {
                cbParameter2.Properties.Items.Clear();
                cbParameter2.ComboFillSql = new[] { cd.Combo2FillSQL };
                cbParameter2.NullDescription = cd.NullDescription;
                // Nullable only for a non-empty null description, unlike the search combos, which
                // accept an empty one.
                cbParameter2.Nullable = !string.IsNullOrEmpty(cd.NullDescription);
                cbParameter2.FillComboBox();
                cbParameter2.Visible = lblParameter2.Visible = true;
                if (cbParameter2.Properties.Items.Count > 0)
                    cbParameter2.SelectedIndex = 0;
            }
            else if (cd?.Combo2List != null)
            {
                cbParameter2.ComboFillSql = null;
                FillParameter2(cd.Combo2List);
            }
        }

        /// <summary>A key still without text takes the text of its second parameter.</summary>
        private void cbParameter2_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Never replaces existing text, and is muted while a record loads so the stored text
            // stays.
            if (!loading && edButtonText.Text.Length == 0)
                edButtonText.Text = Cut(cbParameter2.Text);
        }

        /// <summary>
        /// Example: with MaxLength 10, "Cappuccino large" becomes "Cappuccino"; shorter text is
        /// unchanged.
        /// </summary>
        private string Cut(string text) => text.Substring(0, Math.Min(text.Length, edButtonText.Properties.MaxLength));

        #endregion

        #region Look

        private void edButtonText_EditValueChanged(object sender, EventArgs e)
        {
            btnSample.Text = edButtonText.Text;
        }

        private void CpeForegroundColor_ColorChanged(object sender, EventArgs e)
        {
            btnSample.ForeColor = cpeForegroundColor.Color;
        }

        private void CpeBackgroundColor_ColorChanged(object sender, EventArgs e)
        {
            btnSample.BackColor = cpeBackgroundColor.Color;
        }

        private void chkExpandX_CheckedChanged(object sender, EventArgs e) => UpdateSampleSize();

        private void chkExpandY_CheckedChanged(object sender, EventArgs e) => UpdateSampleSize();

        /// <summary>An expanded key takes two grid cells in that direction.</summary>
        private void UpdateSampleSize()
        {
            // Example: a 60×40 cell with X expanded gives a 120×40 sample.
            btnSample.Size = new Size(sampleSize.Width * (chkExpandX.Checked ? 2 : 1), sampleSize.Height * (chkExpandY.Checked ? 2 : 1));
            // Centers the sample in the preview group, or pins it to the left edge when it is
            // wider.
            btnSample.Left = Math.Max(0, (grpKeyPreview.Width - btnSample.Width) / 2);
        }

        private void SetFontName(string name)
        {
            fontName = string.IsNullOrEmpty(name) ? "Arial" : name;
            // The old value is restored afterwards, so a call made during SetButtonParameters
            // leaves loading on.
            bool wasLoading = loading;
            loading = true;
            // Compared without regard to case; a name matching no box, such as one from the
            // other-font dialog, leaves all boxes unchecked.
            foreach (KeyValuePair<CheckEdit, string> check in fontChecks)
                check.Key.Checked = string.Equals(check.Value, fontName, StringComparison.OrdinalIgnoreCase);
            loading = wasLoading;
            UpdateFont();
        }

        private void UpdateFont()
        {
            // The sample font is always rebuilt from the current name, size and style together.
            btnSample.Font = FontEx.Create(fontName, GetFontSize(), (FontStyle)GetFontStyle());
            lblCurrentFontName.Text = Trl.T("Current font:") + " " + fontName;
        }

        /// <summary>A font check box sets the font name; bold, italic and underline the style.</summary>
        private void event_ChangeFont(object sender, EventArgs e)
        {
            // Muted while a record loads and while SetFontName checks the boxes.
            if (loading)
                return;
            // Unchecking a box keeps the name; Bold, Italic and Underline are not in fontChecks,
            // so they only restyle the font.
            if (sender is CheckEdit check && check.Checked && fontChecks.TryGetValue(check, out string name))
                fontName = name;
            UpdateFont();
        }

        private void btnOtherFont_Click(object sender, EventArgs e)
        {
            // Only the chosen font's name is taken; size and style stay with their own editors.
            using (FontSelectionForm form = new FontSelectionForm(new FontSelectionForm.FontSettings { Font = btnSample.Font, Color = cpeForegroundColor.Color }, Admin.CustomColors))
                if (form.ShowDialog(this) == DialogResult.OK)
                    SetFontName(form.Settings.Font.Name);
        }

        private void edFontSize_TextChanged(object sender, EventArgs e)
        {
            int size = GetFontSize();
            // The slider is clamped to its range; for example, 200 with a maximum of 72 sets the
            // slider to 72.
            if (size != tbFontSize.Value)
                tbFontSize.Value = Math.Min(tbFontSize.Maximum, Math.Max(tbFontSize.Minimum, size));
            UpdateFont();
        }

        private void tbFontSize_ValueChanged(object sender, EventArgs e)
        {
            // Each side compares before writing, so a change passed between the text and the
            // slider settles instead of looping.
            if (GetFontSize() != tbFontSize.Value)
                edFontSize.Text = tbFontSize.Value.ToString();
        }

        private void chkFillMode_CheckedChanged(object sender, EventArgs e)
        {
            // Radial wins over aqua, aqua over image-only, and linear is used when none is
            // checked.
            btnSample.ButtonFillMode = chkRadial.Checked ? PosButton2.FillModes.Radial : chkAqua.Checked ? PosButton2.FillModes.LinearAqua
                : chkImageOnly.Checked ? PosButton2.FillModes.ImageOnly : PosButton2.FillModes.Linear;
        }

        private void chkDrawShadow_CheckedChanged(object sender, EventArgs e)
        {
            btnSample.DrawShadow = chkDrawShadow.Checked;
        }

        private void chkDrawBorders_CheckedChanged(object sender, EventArgs e)
        {
            btnSample.DrawBorders = chkDrawBorders.Checked;
        }

        private void tbCornerRadius_ValueChanged(object sender, EventArgs e)
        {
            btnSample.RadiusPercent = tbCornerRadius.Value;
            lblCornerRadiusValue.Text = tbCornerRadius.Value + "%";
        }

        /// <summary>
        /// Each corner button toggles that corner's rounding on the sample and looks pushed while
        /// the corner is square.
        /// </summary>
        private void btnCornerTopLeft_Click(object sender, EventArgs e) => btnCornerTopLeft.DrawPushed = !(btnSample.CornerRoundedTopLeft = !btnSample.CornerRoundedTopLeft);
        private void btnCornerTopRight_Click(object sender, EventArgs e) => btnCornerTopRight.DrawPushed = !(btnSample.CornerRoundedTopRight = !btnSample.CornerRoundedTopRight);
        private void btnCornerBottomLeft_Click(object sender, EventArgs e) => btnCornerBottomLeft.DrawPushed = !(btnSample.CornerRoundedBottomLeft = !btnSample.CornerRoundedBottomLeft);
        private void btnCornerBottomRight_Click(object sender, EventArgs e) => btnCornerBottomRight.DrawPushed = !(btnSample.CornerRoundedBottomRight = !btnSample.CornerRoundedBottomRight);

        #endregion

        #region Image

        /// <summary>
        /// Column 0 holds the whole record.
        /// </summary>
        private DbDataRecord ImageRow(int rowHandle) => (DbDataRecord)vwImages.GetDataRow(rowHandle)[0];

        private void vwImages_CustomDrawCell(object sender, DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventArgs e)
        {
            DbDataRecord rec = ImageRow(e.RowHandle);
            Image img = rec["IMAGE"] as Image;
            // An image is scaled to the row height, keeping its proportions; a 100×50 image in a
            // 40 px row is 80 px wide, and text starts at least 60 px in.
            int width = 40;
            if (img != null)
            {
                width = e.Bounds.Height * img.Width / img.Height;
                e.Graphics.DrawImage(img, new Rectangle(e.Bounds.X, e.Bounds.Y, width, e.Bounds.Height));
            }
            Rectangle textRect = new Rectangle(e.Bounds.X + Math.Max(width, 60), e.Bounds.Y, e.Bounds.Width - Math.Max(width, 60), e.Bounds.Height);
            // Focused rows get white text.
            e.Graphics.DrawString(rec["DESCRIPTION"].ToString(), Font, e.RowHandle == vwImages.FocusedRowHandle ? Brushes.White : Brushes.Black, textRect,
                new StringFormat { LineAlignment = StringAlignment.Center });
            // Marked handled so the grid does not paint the cell again.
            e.Handled = true;
        }

        private void vwImages_CalcRowHeight(object sender, DevExpress.XtraGrid.Views.Grid.RowHeightEventArgs e)
        {
            // Rows with an image are as tall as the image, up to 50 px; other rows keep the grid's
            // default height.
            if (ImageRow(e.RowHandle)["IMAGE"] is Image img)
                e.RowHeight = Math.Min(img.Height, 50);
        }

        private void vwImages_Click(object sender, EventArgs e)
        {
            // Negative handles, such as a click outside the data rows, are ignored.
            if (vwImages.FocusedRowHandle >= 0)
                SelectBitmap(ImageRow(vwImages.FocusedRowHandle)["ID"]);
        }

        /// <summary>Shows the bitmap with the id (none for DBNull) on the sample and focuses its row.</summary>
        private void SelectBitmap(object id)
        {
            bitmapID = id ?? DBNull.Value;
            DbDataRecord bitmap = bitmapID == DBNull.Value ? null : KeyboardConfig.Bitmaps.GetRecordByID(SafeConvert.ToInt32(bitmapID));
            // The sample gets its own copy of the bitmap rather than the cached image.
            btnSample.Image = bitmap?["IMAGE"] is Bitmap image ? new Bitmap(image) : null;
            btnSample.ImagePosition = imagePosition;
            // Position buttons are offered only while an image is shown.
            pnlBitmapPosition.Visible = btnSample.Image != null;
            for (int i = 0; i < vwImages.DataRowCount; i++)
                if (Equals(ImageRow(i)["ID"]?.ToString(), bitmapID.ToString()))
                    vwImages.FocusedRowHandle = i;
        }

        private void SetImagePosition(ImgPosition position)
        {
            // Kept for GetImagePosition and for SelectBitmap when another bitmap is chosen.
            imagePosition = position;
            btnSample.ImagePosition = position;
        }

        private void btnImageTop_Click(object sender, EventArgs e) => SetImagePosition(ImgPosition.Top);
        private void btnImageLeft_Click(object sender, EventArgs e) => SetImagePosition(ImgPosition.Left);
        private void btnImageBottom_Click(object sender, EventArgs e) => SetImagePosition(ImgPosition.Bottom);
        private void btnImageRight_Click(object sender, EventArgs e) => SetImagePosition(ImgPosition.Right);
        private void btnImageCenter_Click(object sender, EventArgs e) => SetImagePosition(ImgPosition.Center);
        private void btnImageStretch_Click(object sender, EventArgs e) => SetImagePosition(ImgPosition.CenterResized);

        /// <summary>The slider goes from opaque (left) to nearly transparent (right).</summary>
        private void tbImageTransparency_ValueChanged(object sender, EventArgs e)
        {
            // Example: with range 0–100, 0 gives 1 and 100 gives 1 − 100/101 ≈ 0.01, so the image
            // never becomes fully transparent.
            btnSample.ImageTransparency = 1f - (float)(tbImageTransparency.Value - tbImageTransparency.Minimum) / (tbImageTransparency.Maximum + 1);
        }

        #endregion

        #region Buttons

        private void btnAddScheduling_Click(object sender, EventArgs e)
        {
            SchedulingHelper.CreateSchedulingGroup();
        }

        /// <summary>Save keeps the key on this layer (Yes), save all also on the other layers in use (OK).</summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            // Closes when the check passes or there is no helper; only a failed check keeps the
            // dialog open.
            if (SchedulingHelper?.CheckSchedulings() != false)
                DialogResult = DialogResult.Yes;
        }

        private void btnSaveAll_Click(object sender, EventArgs e)
        {
            if (SchedulingHelper?.CheckSchedulings() != false)
                DialogResult = DialogResult.OK;
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        private void btnHelp_Click(object sender, EventArgs e)
        {
            Globals.ShowHelp(this, this);
        }

        #endregion
    }
}
