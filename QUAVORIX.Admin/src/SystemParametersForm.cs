/*
 * Edits the system parameters record, and keeps the on-screen controls that are not bound to
 * record fields in step with that record. The dbController_ handlers do the load and save work.
 * Loading fetches the system_languages rows and decodes the article numbering pattern. Assigning
 * resets the language grid and then copies the stored enabled and main flags into it. Two checks
 * validate the input, and saving writes the grid, the numbering pattern and the palette back into
 * the record. The languageTable DataTable is shared by grid setup, assign and save, so
 * SetupLanguageGrid has to run before AssignGridValues copies the record's flags into it.
 */
using System.Data;
using System.Linq;
using QUAVORIX.Admin.Components;

namespace QUAVORIX.Admin
{
    public partial class SystemParametersForm : QUAVORIX.Admin.Components.FormBase
    {
        public SystemParametersForm()
        {
            InitializeComponent();
            // The time zone combo is filled before the optional controls are handled, so its items
            // already exist when any value is matched against them.
            SetupTimezoneCombo();
            ManageOptionalControlsVisibility();
        }

        private void SetupTimezoneCombo()
        {
            // Zones are sorted by display name. The first item is "Current time zone" with the
            // value "", so an empty time zone text still matches an item.
            System.Linq.IOrderedEnumerable<System.TimeZoneInfo> timezones = System.Linq.Enumerable.OrderBy(System.TimeZoneInfo.GetSystemTimeZones(), x => x.DisplayName);
            cbTimeZone.Properties.Items.Clear();
            cbTimeZone.Properties.Items.Add(QUAVORIX.Translation.Trl.T("Current time zone"), "", -1);
            foreach (System.TimeZoneInfo timezone in timezones)
                cbTimeZone.Properties.Items.Add(timezone.DisplayName, timezone.Id, -1);
        }

        private void edTimeZone_EditValueChanged(object sender, System.EventArgs e)
        {
            // edTimeZone holds a time zone Id, and the combo mirrors it.
            // cbTimeZone_SelectedIndexChanged copies the chosen Id back, and the text it writes
            // back equals the Id that matched.
            ChoseTimeZones();
        }

        private void ChoseTimeZones()
        {
            // This is a linear search on item values. If no item's value equals the text, the
            // current selection is left unchanged.
            foreach (DevExpress.XtraEditors.Controls.ImageComboBoxItem item in cbTimeZone.Properties.Items)
            {
                if (item.Value.ToString() == edTimeZone.Text)
                {
                    cbTimeZone.SelectedItem = item;
                    break;
                }
            }
        }

        private void cbTimeZone_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (cbTimeZone.SelectedItem != null)
            {
                edTimeZone.Text = cbTimeZone.SelectedItem.Value.ToString();
            }
        }

        private void SetupLanguageTable()
        {
            languageTable.Columns.Add("language_id", typeof(int));
            languageTable.Columns.Add("description", typeof(string));
            languageTable.Columns.Add("enabled", typeof(bool));
            languageTable.Columns.Add("main_language", typeof(bool));

            // load available languages with their descriptions
            System.Collections.Specialized.StringDictionary langaugesList = QUAVORIX.Translation.Trl.GetAvailableLanguages();
            // The early return happens after the columns were added. A table with columns but no
            // rows is therefore not rebuilt by SetupLanguageGrid later.
            if (langaugesList == null || langaugesList.Count == 0)
                return;

            // create data rows for chosen languages
            foreach (string code in langaugesList.Keys)
            {
                // full culture codes like en-US are skipped, only the main language codes are listed
                if (code.Contains("-") && code.Length == 5)
                    continue;
                // For example, "en" is kept and "en-US" is skipped. A code such as "zh-Hant" is
                // kept because it is not 5 characters long.
                DataRow row = languageTable.NewRow();
                // The hashed code is the key that AssignGridValues and SaveGridValues match
                // against the language_id of the stored rows.
                row["language_id"] = QUAVORIX.Translation.Trl.LanguageCodeToHash(code);
                row["description"] = langaugesList[code];
                row["enabled"] = false;
                row["main_language"] = false;
                languageTable.Rows.Add(row);
            }
        }

        /// <summary>
        /// Shows every available language in the grid, none enabled and none main (the record's
        /// values are put in afterwards).
        /// </summary>
        private void SetupLanguageGrid()
        {
            // No columns means this is the first call, so the table is built once. Later calls
            // only reset the flags of the existing rows.
            if (languageTable.Columns.Count == 0)
                SetupLanguageTable();
            foreach (DataRow row in languageTable.Rows)
            {
                row["enabled"] = false;
                row["main_language"] = false;
            }
            grdSystemLanguages.DataSource = languageTable;
        }

        /// <summary>
        /// Delete and resume on several shops reads the serialized transactions: it can be chosen
        /// only while they are saved, and is switched off with them.
        /// </summary>
        private static void ValidateTransactionSerializationAndMultishopResume(DbCheckEdit saveSerialized, DbCheckEdit multishopResume)
        {
            // Unchecking the serialized transactions also unchecks the multishop option, so the
            // disabled box never stays checked.
            if (!saveSerialized.Checked)
                multishopResume.Checked = false;
            multishopResume.Enabled = saveSerialized.Checked;
        }

        /// <summary>
        /// The enabled languages need exactly one main language, and the main language must be
        /// enabled.
        /// </summary>
        private bool dbController_CheckUserInput()
        {
            var rows = languageTable.Rows.Cast<DataRow>().ToList();
            bool anyEnabled = rows.Any(r => System.Convert.ToBoolean(r["enabled"]));
            int mains = rows.Count(r => System.Convert.ToBoolean(r["main_language"]));
            // Because && binds tighter than ||, the input fails if any main row is not enabled, or
            // if some row is enabled and the count of mains is not 1. Two enabled rows with one
            // main pass. No enabled rows and no mains also pass. One enabled row with two mains
            // fails.
            if (rows.Any(r => System.Convert.ToBoolean(r["main_language"]) && !System.Convert.ToBoolean(r["enabled"])) || anyEnabled && mains != 1)
            {
                // The method returns false after the warning, so the input is reported as not
                // acceptable.
                QUAVORIXMessageBox.Show(this, QUAVORIX.Translation.Trl.T("Exactly one enabled language must be the main language"), QUAVORIX.Translation.Trl.T("Warning"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Delete and resume on several shops is not saved without the serialized transactions.
        /// </summary>
        private bool dbController_BeforeUpdate()
        {
            // This re-checks the rule at save time, because the record may hold this combination
            // however the boxes were set.
            if (chkDeleteAndResumeMultishop.Checked && !chkSaveSerializedTrans.Checked)
            {
                QUAVORIXMessageBox.Show(this, QUAVORIX.Translation.Trl.T("Delete and resume functions multishop need the serialized transactions to be saved"), QUAVORIX.Translation.Trl.T("Warning"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                return false;
            }
            return true;
        }

        /// <summary>
        /// A payment difference is booked either on an article or as a discount: leaving one combo
        /// locks the other while it holds a value.
        /// </summary>
        private void cbPaymentDifferenceDiscount_LostFocus(object sender, System.EventArgs e)
        {
            // The combo's DbValue is compared with the DBNull.Value singleton. Any chosen discount
            // therefore disables the article combo, and clearing the discount enables it again.
            cbPaymentDifferenceArticle.Enabled = cbPaymentDifferenceDiscount.DbValue == System.DBNull.Value;
        }

        private void cbPaymentDifferenceArticle_LostFocus(object sender, System.EventArgs e)
        {
            // This mirrors the discount handler: a chosen article locks the discount combo.
            cbPaymentDifferenceDiscount.Enabled = cbPaymentDifferenceArticle.DbValue == System.DBNull.Value;
        }

        private void vwSystemLanguages_CustomDrawCell(object sender, DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventArgs e)
        {
            // draw flags in text column
            if (e.RowHandle != DevExpress.XtraGrid.GridControl.NewItemRowHandle && e.Column.FieldName == "description")
            {
                // The description is mapped back to a culture code, which is the key used for the
                // flag resources.
                string culture = QUAVORIX.Translation.Trl.DescriptionToCode(e.CellValue.ToString());
                // The default text is drawn first, so the flag is painted on top of it.
                e.DefaultDraw();
                // When no flag exists for the culture, nothing is drawn. The flag is drawn after
                // the default text, at the right edge of the cell, 3 pixels below the cell top.
                object flagObject = QUAVORIX.Admin.Components.Globals.FlagResourceManager.GetObject(culture);
                if (flagObject != null)
                {
                    System.Drawing.Image flag = (System.Drawing.Image)flagObject;
                    e.Cache.DrawImage(flag, e.Bounds.Right - flag.Width, e.Bounds.Top + 3);
                }
            }
        }

        private void vwSystemLanguages_Click(object sender, System.EventArgs e)
        {
            DevExpress.XtraGrid.Views.Grid.GridView view = (DevExpress.XtraGrid.Views.Grid.GridView)sender;
            // GetDataRow returns null for handles without a data row. In that case nothing is
            // toggled.
            DataRow row = view.GetDataRow(view.FocusedRowHandle);
            if (row == null)
                return;
            // A click inverts only the focused cell's flag. Setting several main languages is
            // allowed here and is caught later by dbController_CheckUserInput.
            if (view.FocusedColumn == colEnabled)
            {
                row["enabled"] = !System.Convert.ToBoolean(row["enabled"]);
            }
            else if (view.FocusedColumn == colMainLanguage)
            {
                row["main_language"] = !System.Convert.ToBoolean(row["main_language"]);
            }
        }

        private void dbController_LoadExtraRecordData(QUAVORIX.SharedData.DbData.DbDataRecord record)
        {
            // LOAD SYSTEM LANGUAGES
            record.AddOrReplaceTable(Globals.SelectTable("SELECT * FROM system_languages"));

            // Both a missing value and a database null leave the numbering editors as they are.
            if (record["ARTICLES_AUTO_NUMBER"] != null && record["ARTICLES_AUTO_NUMBER"] != System.DBNull.Value)
            {
                string stringValue = System.Convert.ToString(record["ARTICLES_AUTO_NUMBER"]);
                if (stringValue != "")
                {
                    // The separator splits the group part from the number part. For "ggg-nnnnn"
                    // the separator index is 3, so the group length is 3 and the digits are 9 - 3
                    // - 1 = 5.
                    int separatorIndex = stringValue.IndexOf('-');
                    if (separatorIndex != -1)
                    {
                        chkArticleUseGroup.Checked = true;
                        // For "-nnnn" the group box is checked, but the group length keeps its
                        // earlier value, because there is no group part to measure.
                        if (separatorIndex != 0)
                            edArticleGroupLength.DbValue = separatorIndex;
                    }
                    else
                    {
                        chkArticleUseGroup.Checked = false;
                        edArticleGroupLength.DbValue = System.DBNull.Value;
                    }
                    // Without a separator the index is -1. For example, "nnnnn" gives 5 - (-1) - 1
                    // = 5 digits.
                    edArticleDigits.DbValue = stringValue.Length - separatorIndex - 1;
                }
                else
                {
                    chkArticleUseGroup.Checked = false;
                    edArticleDigits.DbValue = System.DBNull.Value;
                    edArticleGroupLength.DbValue = System.DBNull.Value;
                }
            }

            // This branch runs only when the delta parameters table exists. The result is cached
            // by IsDeltaDbEnabled.
            if (IsDeltaDbEnabled)
                DbGetDeltaDbData();
        }

        private void dbController_AssignUnboundedControls(QUAVORIX.SharedData.DbData.DbDataTable table)
        {
            // refresh languages (instead of restarting)
            Globals.RefreshLanguages();

            // update language table
            SetupLanguageGrid();

            // When the table has no records, the grid keeps the reset state and the palette group
            // is left as it was.
            if (table.RecordCount == 0)
                return;

            QUAVORIX.SharedData.DbData.DbDataRecord record = table.GetRecord(0);

            // The palette group is shown only when the record has the custom_palette field. A
            // database null keeps the palette's current colours.
            if (record.FieldPresent("custom_palette"))
            {
                if (record["custom_palette"] != System.DBNull.Value)
                {
                    string paletteAsString = QUAVORIX.Utilities.SafeConvert.ToString(record["custom_palette"]);
                    cpCustomPalette.CustomColors = QUAVORIX.Admin.Components.ColorPalette.StringToColorList(paletteAsString, ';');
                }

                grpCustomPalette.Visible = true;
            }
            else
            {
                grpCustomPalette.Visible = false;
            }

            AssignGridValues(languageTable, record);
        }

        private void AssignGridValues(DataTable gridTable, QUAVORIX.SharedData.DbData.DbDataRecord record)
        {
            // The stored rows are found under the grid table's name, system_languages.
            QUAVORIX.SharedData.DbData.DbDataTable dbLanaguageTable = record.GetTable(gridTable.TableName);

            if (dbLanaguageTable == null)
            {
                // Load extra record data, if data is not yet fetched.
                dbController_LoadExtraRecordData(record);
                dbLanaguageTable = record.GetTable(gridTable.TableName);
            }
            // Each stored row is matched to a grid row by language_id. Stored rows with no grid
            // row are ignored.
            for (int rowOffset = 0; rowOffset < dbLanaguageTable.RecordCount; rowOffset++)
            {
                QUAVORIX.SharedData.DbData.DbDataRecord row = dbLanaguageTable.GetRecord(rowOffset);
                int languageID = System.Convert.ToInt32(row["language_id"]);
                bool rowEnabled = System.Convert.ToBoolean(row["enabled"]);
                bool rowMainLanguage = System.Convert.ToBoolean(row["main_language"]);
                foreach (DataRow gridRow in gridTable.Rows)
                {
                    if (System.Convert.ToInt32(gridRow["language_id"]) == languageID)
                    {
                        gridRow["enabled"] = rowEnabled;
                        gridRow["main_language"] = rowMainLanguage;
                        break;
                    }
                }
            }
        }

        private void dbController_ClearExtraControls()
        {
            // clear languages by updating all fields.
            SetupLanguageGrid();

            // Clearing the group check box runs chkArticleUseGroup_CheckedChanged, which disables
            // the group length editor and refreshes the sample label.
            chkArticleUseGroup.Checked = false;
            edArticleDigits.DbValue = System.DBNull.Value;
            edArticleGroupLength.DbValue = System.DBNull.Value;
        }

        private void dbController_SaveExtraRecordData(QUAVORIX.SharedData.DbData.DbDataRecord record)
        {
            // SAVE SYSTEM LANGUAGES
            SaveGridValues(languageTable, record);

            // SAVE ARTICLES AUTONUMBERING STRING
            if (edArticleDigits.Text != "")
            {
                string stringValue = "";
                if (chkArticleUseGroup.Checked)
                {
                    if (edArticleGroupLength.Text != "")
                    {
                        // Each group digit becomes a 'g'. For a group length of 3 and 5 digits,
                        // the pattern is "ggg-nnnnn". With the group box checked and the length
                        // left empty, the pattern is "-nnnnn".
                        stringValue += new string('g', System.Convert.ToInt32(edArticleGroupLength.DbValue));
                    }
                    stringValue += "-";
                }
                stringValue += new string('n', System.Convert.ToInt32(edArticleDigits.DbValue));
                record["articles_auto_number"] = stringValue;
            }
            else
            {
                record["articles_auto_number"] = System.DBNull.Value;
            }

            // SAVE CUSTOM PALETTE (and possibly invalidate all cached Colors by re-assigning the shared palette)
            if (record.FieldPresent("custom_palette"))
            {
                var paletteAsString = "";
                foreach (System.Drawing.Color colorInPalette in cpCustomPalette.CustomColors)
                    paletteAsString += (colorInPalette.ToArgb() & 0x00FFFFFF) + ";";
                record["custom_palette"] = paletteAsString;
                // The shared palette is reassigned only when the saved string differs from the
                // loaded one.
                if (record.GetField("custom_palette").Modified)
                {
                    QUAVORIX.Admin.Components.ColorPalette.SharedCustomColors = QUAVORIX.Admin.Components.ColorPalette.StringToColorList(paletteAsString, ';');
                }
            }

            // Save Delta database data
            if (IsDeltaDbEnabled)
                DbSetDeltaDbData();
        }

        private static void SaveGridValues(System.Data.DataTable gridTable, QUAVORIX.SharedData.DbData.DbDataRecord record)
        {
            // The stored language table is created and attached to the record if the record does
            // not carry one yet.
            QUAVORIX.SharedData.DbData.DbDataTable dbLanaguageTable = record.GetTable(gridTable.TableName);
            if (dbLanaguageTable == null)
            {
                dbLanaguageTable = new QUAVORIX.SharedData.DbData.DbDataTable(gridTable.TableName);
                record.AddTable(dbLanaguageTable);
            }

            foreach (DataRow gridRow in gridTable.Rows)
            {
                int languageID = System.Convert.ToInt32(gridRow["language_id"]);
                bool gridRowEnabled = System.Convert.ToBoolean(gridRow["enabled"]);
                bool gridRowMainLanguage = System.Convert.ToBoolean(gridRow["main_language"]);
                // The record parameter is reused as the loop's cursor. It is set to null before
                // the search, so it stays null when no stored row matches.
                record = null;
                for (int recordOffset = 0; recordOffset < dbLanaguageTable.RecordCount; recordOffset++)
                {
                    record = dbLanaguageTable.GetRecord(recordOffset);
                    if (System.Convert.ToInt32(record["language_id"]) == languageID)
                    {
                        // The ID field is marked temporary, and the language_id column is set as
                        // the primary key, so the row is identified by language_id.
                        record.ID = languageID;
                        record.GetField("ID").Temporary = true;
                        record.SetPrimaryKey("language_id", languageID);
                        record["enabled"] = gridRowEnabled;
                        record["main_language"] = gridRowMainLanguage;
                        break;
                    }
                    record = null;
                }
                if (record == null)
                {
                    record = new QUAVORIX.SharedData.DbData.DbDataRecord(dbLanaguageTable.DbTableName);
                    // A new row gets the ID -1, and its language_id is set as its primary key.
                    record.ID = -1;
                    record.GetField("ID").Temporary = true;
                    record.SetPrimaryKey("language_id", languageID);
                    record["enabled"] = gridRowEnabled;
                    record["main_language"] = gridRowMainLanguage;
                    dbLanaguageTable.AddRecord(record);
                }
            }
            // This second pass removes the stored rows whose language is no longer in the grid.
            // The index advances only when nothing was removed, because removing a row shifts the
            // following rows down by one.
            for (int recordOffset = 0; recordOffset < dbLanaguageTable.RecordCount; )
            {
                record = dbLanaguageTable.GetRecord(recordOffset);
                int languageID = System.Convert.ToInt32(record["language_id"]);
                bool foundRecord = false;
                foreach (DataRow gridRow in gridTable.Rows)
                {
                    if (System.Convert.ToInt32(gridRow["language_id"]) == languageID)
                    {
                        foundRecord = true;
                        break;
                    }
                }
                if (!foundRecord)
                {
                    dbLanaguageTable.RemoveRecordAt(recordOffset);
                }
                else
                {
                    recordOffset++;
                }
            }
        }

        private void SystemParametersForm_Load(object sender, System.EventArgs e)
        {
            // The country combo is filled before the design-mode check, so the combo has its items
            // even without a server.
            if (Admin.Countries != null)
            {
                foreach (CodeDescription country in Admin.Countries)
                {
                    cbCountry.Properties.Items.Add(new DevExpress.XtraEditors.Controls.ImageComboBoxItem(country.Description, country.ID, -1));
                }
            }
            // In design mode, or without a server connection, the delta database tab and the
            // country-dependent controls are left unchanged.
            if (DesignMode || Globals.Server == null)
                return;

            if (IsDeltaDbEnabled)
                // Add DeltaDB tab page
                AddDeltaDbTabPage();

            // IF the Hungarian country has not been chosen, then the articles expense note and the fiscal archiving section should not be visible
            if (Admin.ActiveCountries.All(i => i.ID != (int)Admin.CountryIDs.Hungary))
            {
                cbExpenseNoteArticle.Enabled = false;
                grpFiscalArchiving.Visible = false;
                lblCashflowStart.Visible = false;
                edCashflowStart.Visible = false;
                lblCashflowEnd.Visible = false;
                edCashflowEnd.Visible = false;
                lblCashflowInterval.Visible = false;
                edCashflowInterval.Visible = false;
            }
        }

        private void chkArticleUseGroup_CheckedChanged(object sender, System.EventArgs e)
        {
            if (chkArticleUseGroup.Checked)
            {
                edArticleGroupLength.Enabled = true;
                lblArticleGroupLength.Enabled = true;
                // An empty digit count is set to 3, the lowest value that
                // edArticleDigits_EditValueChanging accepts.
                if (edArticleDigits.Text == "")
                    edArticleDigits.DbValue = 3;
            }
            else
            {
                edArticleGroupLength.Enabled = false;
                lblArticleGroupLength.Enabled = false;
            }
            ShowSampleArticleNumbering();
        }

        private void ShowSampleArticleNumbering()
        {
            string stringValue = "";
            if (edArticleDigits.Text != "")
            {
                if (chkArticleUseGroup.Checked)
                {
                    int groupDigits = 0;
                    if (edArticleGroupLength.Text != "")
                    {
                        groupDigits = System.Convert.ToInt32(edArticleGroupLength.DbValue);
                        // The group digits are capped at 8 for the sample only. The saved pattern
                        // uses the full length.
                        if (groupDigits > 8)
                            groupDigits = 8;
                    }
                    // The sample uses 51 as the group and 101 as the number, each padded with
                    // zeros. A group length of 3 and 5 digits gives "051-00101". A group length of
                    // 0 gives the format "", which shows "51".
                    stringValue += (51).ToString(new string('0', groupDigits));
                    stringValue += "-";
                }
                int digits = System.Convert.ToInt32(edArticleDigits.DbValue);
                stringValue += (101).ToString(new string('0', digits));
            }
            lblArticleNumbering.Text = QUAVORIX.Translation.Trl.T("Sample: {0}", stringValue);
        }

        private void ArticleNumberingChanged(object sender, System.EventArgs e)
        {
            ShowSampleArticleNumbering();
        }

        private void edArticleDigits_EditValueChanging(object sender, DevExpress.XtraEditors.Controls.ChangingEventArgs e)
        {
            // Allow only entering 3 and more digits
            if (System.Convert.ToString(e.NewValue) != "" && QUAVORIX.Utilities.SafeConvert.ToInt32(e.NewValue) < 3)
                e.Cancel = true;
        }

        private void cbPaymentDifferenceDiscount_EditValueChanged(object sender, System.EventArgs e)
        {
            cbPaymentDifferenceArticle.Enabled = cbPaymentDifferenceDiscount.DbValue == System.DBNull.Value;
        }

        private void cbPaymentDifferenceArticle_EditValueChanged(object sender, System.EventArgs e)
        {
            // The VAT-free option applies only when an article is chosen. The editor's null and
            // DBNull.Value are both treated as no article.
            chkPaymentDiffVATFree.Enabled = cbPaymentDifferenceArticle.EditValue != null && cbPaymentDifferenceArticle.EditValue != System.DBNull.Value;
            cbPaymentDifferenceDiscount.Enabled = cbPaymentDifferenceArticle.DbValue == System.DBNull.Value;
        }

        private void chkSaveSerializedTrans_CheckedChanged(object sender, System.EventArgs e)
        {
            ValidateTransactionSerializationAndMultishopResume(chkSaveSerializedTrans, chkDeleteAndResumeMultishop);

            // The retention days are editable only while serialized transactions are saved.
            edSerializedTransactionsDays.Enabled = chkSaveSerializedTrans.Checked;
        }

        private void cbMultiCountry_CheckedChanged(object sender, System.EventArgs e)
        {
            if (!cbMultiCountry.Checked)
            {
                // Clearing the text and then calling ChoseTimeZones selects the "" item, "Current
                // time zone", because it matches the empty text.
                edTimeZone.Text = "";
                cbTimeZone.SelectedIndex = -1;
            }
            ChoseTimeZones();
            cbTimeZone.Enabled = cbMultiCountry.Checked;
        }


        /// <summary>
        /// Whether ad_delta_parameters exists, read once by IsDeltaDbEnabled.
        /// </summary>
        private bool? cachedValueIsDeltaDbEnabled;

        /// <summary>
        /// The languages offered in the languages grid (language_id, description, enabled,
        /// main_language), filled by SetupLanguageTable; named as the table the record carries (system_languages).
        /// </summary>
        private readonly DataTable languageTable = new DataTable("system_languages");

        /// <summary>
        /// The start and stop time editors of the delta database tab.
        /// </summary>
        private DbTimeEdit[] deltaDbTimeEdits;

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Whether system_parameters has the empty_drawer_count_is_dummy field (older databases
        /// lack it); read once.
        /// </summary>
        private bool? IsEmptyDrawerCountFlagAvailable
        {
            get
            {
                if (!isEmptyDrawerCountFlagAvailable.HasValue)
                {
                    QUAVORIX.SharedData.DbData.TableStructure structure = Globals.GetTableStructure("system_parameters");
                    // The field check is done once per form instance, and the result is then
                    // always non-null. A missing structure counts as no field.
                    isEmptyDrawerCountFlagAvailable = structure != null && structure.IndexOf("empty_drawer_count_is_dummy") >= 0;
                }
                return isEmptyDrawerCountFlagAvailable;
            }
        }
        private bool? isEmptyDrawerCountFlagAvailable;

        protected bool IsDeltaDbEnabled
        {
            get
            {
                if (!cachedValueIsDeltaDbEnabled.HasValue)
                {
                    QUAVORIX.SharedData.DbData.TableStructure deltaDbStructure = Globals.GetTableStructure("ad_delta_parameters");
                    // A table structure with zero fields counts as not enabled. The result is
                    // computed on first use and reused for the life of the form.
                    cachedValueIsDeltaDbEnabled = (deltaDbStructure != null && deltaDbStructure.FieldCount > 0);
                }
                return cachedValueIsDeltaDbEnabled.Value;
            }
        }
    }
}
