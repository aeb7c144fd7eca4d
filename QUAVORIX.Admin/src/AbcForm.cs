/*
 * Edits one ABC record together with its ABC_ITEMS child grid, in which each row points either to
 * a menu, article, comment, discount, voucher or customer through DATA_ID, or to a group through
 * GROUP_ID, and FUNCTION_NUM decides which table applies. The db controller drives the record
 * lifecycle through the handlers wired in InitializeComponent: loading refreshes the editors,
 * CheckUserInput validates the grid sizes and the item rows, and SaveExtraRecordData attaches the
 * grid table to the saved record. Cell editors are built lazily for each function number and
 * cached in fields. RefreshABCItems drops those caches, resets the AbcAreasVisibilityFilter macro
 * from the selected visibility criteria and re-flags incompatible rows, so the editors and the
 * checks follow the current criteria. Key properties are edited in a modal KeyPropertiesForm and
 * written to key_properties at once, and bulk article selection appends rows to a copy of the grid
 * table.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using QUAVORIX.Admin.Components;
using QUAVORIX.DbHelper;
using QUAVORIX.SharedData;
using QUAVORIX.SharedData.DbData;
using QUAVORIX.SharedLogic;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;

namespace QUAVORIX.Admin
{
    public partial class AbcForm: FormBase
    {
        /// <summary>
        /// Maps an item's visibility criteria id to the list of criteria ids compatible with it.
        /// CheckItemCompatibility fills it lazily, and no shown code clears it, so each criteria id
        /// is parsed at most once for the life of the form instance.
        /// </summary>
        private Dictionary<int, List<int>> visibilityCriteriaCache = new Dictionary<int, List<int>>();
        /// <summary>
        /// Holds one group search combo per function number. GetGroupSearchComboBox builds each on
        /// first use, and RefreshABCItems clears the dictionary so the next request rebuilds the
        /// combo with the current visibility macro.
        /// </summary>
        private readonly Dictionary<int, GridSearchComboBox> groupCombos = new Dictionary<int, GridSearchComboBox>();
        /// <summary>
        /// Supplies IDs to rows added by AsyncSelect. It starts at Int32.MinValue and increases by
        /// one for each added article, and it is kept across clicks, so every row added in this
        /// form instance gets a different ID.
        /// </summary>
        private int itemID = Int32.MinValue ;

        #region "Form Events"

        /// <summary>
        /// Constructor
        /// </summary>

        public AbcForm()
        {
          // InitializeComponent also attaches the controller, grid view and form events to the
          // handlers below; the constructor does nothing else.
          InitializeComponent();
        }

        /// <summary>
        /// The FUNCTION_NUM list is filled at run time so its six labels pass through Trl.T. The
        /// stored values are Functions members cast to int, the same numbers that every switch in
        /// this form compares against.
        /// </summary>
        private void AbcForm_Load(object sender, System.EventArgs e)
        {
          // Install run-time combo items.
          this.grdAbcItems.DbColumns["FUNCTION_NUM"].ComboItems.AddRange(new ComboItem[] {
                  new ComboItem ((int) Functions.Menus, Trl.T ("Menu")),
                  new ComboItem ((int) Functions.Artikel, Trl.T ("Article")),
                  new ComboItem ((int) Functions.Kommentare, Trl.T ("Article comment")),
                  new ComboItem ((int) Functions.Aktionen, Trl.T ("Discount")),
                  new ComboItem ((int) Functions.Actions, Trl.T ("Voucher")),
                  new ComboItem ((int) Functions.Customers, Trl.T ("Customer"))
          });
        }
        #endregion // Form Events

        #region "Database events"

        /// <summary>
        /// The key properties button stays disabled until a record is loaded; ClearExtraControls
        /// disables it again.
        /// </summary>
        private void dbController_LoadExtraRecordData(DbDataRecord record)
        {
          btnKeyProperties.Enabled = true;
        }

        /// <summary>
        /// Returns true when the input may be saved. The local 'error' holds the pass result: it
        /// starts true and each failing check sets it to false. Every check runs, so the user can
        /// see up to three warnings in one attempt.
        /// </summary>
        private bool dbController_CheckUserInput()
        {
            bool error = true;

            // A value of zero or below fails, e.g. 0 columns; the Y check below follows the same
            // rule.
            if (edButtonsGridX.DbValue.ToInt32() <= 0)
            {
                QUAVORIXMessageBox.Show(this, Trl.T("The buttons grid X must be more than zero"), Trl.T("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                error = false;
            }

            if (edButtonsGridY.DbValue.ToInt32() <= 0)
            {
                QUAVORIXMessageBox.Show(this, Trl.T("The buttons grid Y must be more than zero"), Trl.T("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                error = false;
            }

            // Check if ABC items are compatible with the selected visibility criteria
            if (((DataView)vwAbcItems.DataSource).Table.HasErrors)
            {
                QUAVORIXMessageBox.Show(this, Trl.T("One or more ABC items are not compatible with the selected visibility criteria"), Trl.T("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                error = false;
            }

            return error;
        }

        /// <summary>
        /// With no record loaded there is nothing to attach default key properties to. Article
        /// selection is switched back on because AbcForm_SelectionChanged may have disabled it for
        /// a read-only selection.
        /// </summary>
        private void dbController_ClearExtraControls()
        {
            btnKeyProperties.Enabled = false;
            btnSelectArticles.Enabled = true;
        }

        /// <summary>
        /// DATA_ID and GROUP_ID exclude each other within a row: setting one clears the other.
        /// Changing FUNCTION_NUM clears both, because the old id belongs to another table. For
        /// example, switching a row with DATA_ID 42 from Functions.Artikel to Functions.Menus
        /// leaves both cells null.
        /// </summary>
        private void vwAbcItems_CellValueChanging(object sender, CellValueChangedEventArgs e)
        {
            DataRow dataRow = vwAbcItems.GetDataRow(e.RowHandle);
            // A handle with no data row behind it is ignored.
            if (dataRow == null) return;
            switch (e.Column.FieldName)
            {
                case "FUNCTION_NUM":
                    dataRow["DATA_ID"] = DBNull.Value;
                    dataRow["GROUP_ID"] = DBNull.Value;
                    break;
                case "DATA_ID":
                    dataRow["GROUP_ID"] = DBNull.Value;
                    break;
                case "GROUP_ID":
                    dataRow["DATA_ID"] = DBNull.Value;
                    break;
            }
        }

        // Check if the item is compatible with the visibility criteria
        // Set an error on the datarow if the item is not compatible
        private void CheckItemCompatibility(int rowHandle)
        {
            // Checks one row, addressed by its view row handle. The row is read through its
            // DataRow, while errors go on rowView.Row so the grid shows them on the affected cell.
            DataRow abcItemRow = vwAbcItems.GetDataRow(rowHandle);
            DataRowView rowView = vwAbcItems.GetRow(rowHandle) as DataRowView;

            if (abcItemRow == null || rowView == null)
                return;

            // The local function below captures this flag and clears it on a failure; the last
            // step of the method reads it to decide whether to clear old errors.
            bool isCompatible = true;
            // Reads the referenced item's visibility_criteria_id from the given table, using the
            // id in the given column. Items with full visibility are skipped. Otherwise the
            // selected criteria of the form must appear in the item's compatible list, or the
            // column gets an error. An early return leaves the row untouched and counts as
            // compatible.
            void setItemCompatiblity(string tableName, string itemDescription, string columnName)
            {
                // Get the visibility criteria of the item selected
                int articleVisibilityCriteria = Globals.Server.ExecuteScalar(Globals.DbAlias, $"SELECT visibility_criteria_id FROM {tableName} WHERE id = {abcItemRow[columnName]}").ToInt32();

                // No need to check if the item is compatible with the full visibility
                if (VisibilityAnalyser.IsFullVisibility(articleVisibilityCriteria.ToString()))
                    return;

                // Get the list of visibility criteria that are compatible with the article visibility criteria
                List<int> compatibleVisibilities;
                // On a cache miss the analyser returns a filter fragment, and the code strips the
                // "AND ( visibility_criteria_id IN (" prefix and the closing "))", then splits the
                // rest on commas. For example, "AND ( visibility_criteria_id IN (3,7))" becomes
                // "3,7", which gives the list [3, 7].
                if (!visibilityCriteriaCache.TryGetValue(articleVisibilityCriteria, out compatibleVisibilities))
                {
                    compatibleVisibilities = new List<int>();
                    string compatibleVisibilitiesStr = VisibilityAnalyser.GetCompatibleVisibilities(articleVisibilityCriteria.ToString());
                    // An empty fragment leaves the item treated as compatible and caches nothing,
                    // so the analyser is asked again on the next check.
                    if (compatibleVisibilitiesStr == string.Empty) return;
                    foreach (string visibility in compatibleVisibilitiesStr.Replace("AND ( visibility_criteria_id IN (", "").Replace("))", "").Split(','))
                    {
                        compatibleVisibilities.Add(visibility.ToInt32());
                    }
                    visibilityCriteriaCache.Add(articleVisibilityCriteria, compatibleVisibilities);
                }

                if (!compatibleVisibilities.Contains(cbVisibilityCriteria.EditValue.ToInt32()))
                {
                    // Because the error is set on the column, the grid marks that cell, and the
                    // table's HasErrors then blocks the save in CheckUserInput.
                    rowView.Row.SetColumnError(columnName, Trl.T("{0} not compatible with the selected visibility", itemDescription));
                    isCompatible = false;
                }
            };

            // A group reference takes precedence over DATA_ID. The item itself is checked only
            // when no group is set, with FUNCTION_NUM choosing the table; a function number
            // outside the six cases leaves the row unchecked.
            if (abcItemRow["GROUP_ID"] != DBNull.Value)
                setItemCompatiblity("groups", "Group", "GROUP_ID");
            else if (abcItemRow["DATA_ID"] != DBNull.Value)
            {                
                switch(abcItemRow["FUNCTION_NUM"].ToInt32())
                {
                    case (int)Functions.Menus:
                        setItemCompatiblity("menus", "Menu", "DATA_ID");
                        break;
                    case (int)Functions.Artikel:
                        setItemCompatiblity("articles", "Article", "DATA_ID");
                        break;
                    case (int)Functions.Kommentare:
                        setItemCompatiblity("comments", "Comment", "DATA_ID");
                        break;
                    case (int)Functions.Aktionen:
                        setItemCompatiblity("discounts", "Discount", "DATA_ID");
                        break;
                    case (int)Functions.Actions:
                        setItemCompatiblity("vouchers", "Voucher", "DATA_ID");
                        break;
                    case (int)Functions.Customers:
                        setItemCompatiblity("customers", "Customer", "DATA_ID");
                        break;
                }
            }


            // Errors are cleared only when this pass found none, so a row that turned compatible
            // after a criteria change loses its old mark. ClearErrors removes every column error
            // on the row.
            if (isCompatible && rowView.Row.HasErrors)                
                rowView.Row.ClearErrors();
        }

        /// <summary>
        /// Blocks all editing for a read-only selection. It also blocks DATA_ID while the focused
        /// row's FUNCTION_NUM cell value is null, because the DATA_ID editor is chosen from that
        /// function.
        /// </summary>
        private void vwAbcItems_ShowingEditor(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (IsSelectionReadOnly())
            {
                e.Cancel = true;
                return;
            }

            var gridView = (GridView)sender;
            var columnName = gridView.FocusedColumn.FieldName;

            if (columnName == "DATA_ID" && gridView.GetFocusedRowCellValue("FUNCTION_NUM") == null)
            {
                e.Cancel = true;
            }
        }

        private static AlphanumComparer alphanumComparer = new AlphanumComparer();

        /// <summary>
        /// Works out the display text for GROUP_ID and DATA_ID cells and stores it in the matching
        /// _LOOKUP column, so later repaints reuse the stored text. It first asks the cached combo
        /// for the description and, when that is blank, runs the direct query in
        /// GetItemDescription. Rows whose FUNCTION_NUM converts to 0 are drawn unchanged.
        /// </summary>
        private void vwAbcItems_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
        {
            if (!(new[] { "GROUP_ID", "DATA_ID" }.Contains(e.Column.FieldName)))
                return;

            var dataRow = vwAbcItems.GetDataRow(e.RowHandle);
            if (dataRow == null)
                return;
                       
            int functionNum = dataRow["FUNCTION_NUM"].ToInt32();
            if (functionNum == 0)
                return;

            if (e.Column.FieldName == "GROUP_ID")
            {
                // Group selection is DataID is null
                if (dataRow["GROUP_ID"] != DBNull.Value)
                {
                    // The text is worked out again when nothing is stored yet or when the stored
                    // text differs from what the grid is about to show.
                    if (dataRow["GROUP_ID_LOOKUP"].ToString() == string.Empty || dataRow["GROUP_ID_LOOKUP"].ToString() != e.DisplayText)
                    {
                        e.DisplayText = GetGroupSearchComboBox(functionNum).GetItemDescription(e.CellValue);
                        if (string.IsNullOrWhiteSpace(e.DisplayText))
                        {
                            // Called without a function number, so the fallback query reads the
                            // groups table.
                            e.DisplayText = GetItemDescription(e.CellValue.ToInt32());
                        }
                        // The row is written only when the text changes, so repeated repaints do
                        // not keep assigning values to the DataRow.
                        if (dataRow["GROUP_ID_LOOKUP"].ToString() != e.DisplayText)
                            dataRow["GROUP_ID_LOOKUP"] = e.DisplayText;
                    }
                    return;
                }

                // When the group has been cleared, the stale lookup text is dropped; this paint
                // keeps the grid's own text.
                if (dataRow["GROUP_ID"] == DBNull.Value && dataRow["GROUP_ID_LOOKUP"].ToString() != string.Empty)
                {
                    dataRow["GROUP_ID_LOOKUP"] = string.Empty;
                    return;
                }
                else if (dataRow["GROUP_ID_LOOKUP"].ToString() != e.DisplayText)
                {
                    // Otherwise the stored lookup text replaces whatever the grid would have
                    // shown.
                    e.DisplayText = dataRow["GROUP_ID_LOOKUP"].ToString();
                }
            }

            // Mirrors the group branch, but here the return sits inside the refresh block. When
            // DATA_ID is set and the stored text already matches, execution falls through, and
            // neither check below changes anything, because DATA_ID is not null and the text is
            // equal.
            if (e.Column.FieldName == "DATA_ID")
            {
                // Normal row is DataID is not null
                if (dataRow["DATA_ID"] != DBNull.Value)
                {
                    if (dataRow["DATA_ID_LOOKUP"].ToString() == string.Empty || dataRow["DATA_ID_LOOKUP"].ToString() != e.DisplayText)
                    {
                        e.DisplayText = GetSearchComboBox(functionNum).GetItemDescription(e.CellValue);
                        if (string.IsNullOrWhiteSpace(e.DisplayText))
                        {
                            // The function number is passed so the fallback query reads the right
                            // table instead of groups.
                            e.DisplayText = GetItemDescription(e.CellValue.ToInt32(), functionNum);
                        }
                        if (dataRow["DATA_ID_LOOKUP"].ToString() != e.DisplayText)
                            dataRow["DATA_ID_LOOKUP"] = e.DisplayText;
                        return;
                    }
                }
                if (dataRow["DATA_ID"] == DBNull.Value && dataRow["DATA_ID_LOOKUP"].ToString() != string.Empty)
                {
                    dataRow["DATA_ID_LOOKUP"] = string.Empty;
                    return;
                }
                else if (dataRow["DATA_ID_LOOKUP"].ToString() != e.DisplayText)
                {
                    e.DisplayText = dataRow["DATA_ID_LOOKUP"].ToString();
                }
            }
        }

        /// <summary>
        /// Chooses an editor for each cell: DATA_ID gets the cached search combo for the row's
        /// function, GROUP_ID gets the cached group combo, and KEY_PROPERTIES_ID gets a new button
        /// editor. Since the combos are cached, every row with the same function shares one editor
        /// instance, and the cell value only matters when that instance is first built.
        /// </summary>
        private void vwAbcItems_CustomRowCellEdit(object sender, CustomRowCellEditEventArgs e)
        {
            // Builds a new button editor on each call. It has two buttons whose Tags, MODIFY and
            // RESET, are read by RepKeyPropertiesOnButtonClick; the text editor is disabled, so
            // the cell value changes only through those buttons.
            void setKeyPropertiesRow()
            {
                var repositoryItemButtonEdit = new RepositoryItemButtonEdit
                {
                    AutoHeight = false,
                    TextEditStyle = TextEditStyles.DisableTextEditor,
                    Name = "repKeyProperties",
                };
                repositoryItemButtonEdit.ButtonClick += this.RepKeyPropertiesOnButtonClick;
                // Clears the default button so that only the two buttons added below appear.
                repositoryItemButtonEdit.Buttons.Clear();

                var appendButton = new EditorButton
                {
                    Kind = ButtonPredefines.Plus,
                    Tag = "MODIFY",
                    ToolTip = Trl.T("Modify key properties")
                };
                var clearButton = new EditorButton
                {
                    Kind = ButtonPredefines.Delete,
                    Tag = "RESET",
                    ToolTip = Trl.T("Reset key properties"),
                    Width = 30
                };
                repositoryItemButtonEdit.Buttons.AddRange(new[] { appendButton, clearButton });
                e.RepositoryItem = repositoryItemButtonEdit;
            };

            switch (e.Column.FieldName)
            {
                case "DATA_ID":
                    var datarow = vwAbcItems.GetDataRow(e.RowHandle);
                    if (datarow is null)
                        return;
                    var functionNum = datarow["FUNCTION_NUM"].ToInt32();
                    e.RepositoryItem = GetSearchComboBox(functionNum, e.CellValue.ToInt32());
                    break;
                case "GROUP_ID":
                    var datarow_ = vwAbcItems.GetDataRow(e.RowHandle);
                    if (datarow_ is null)
                        return;
                    var functionNum_ = datarow_["FUNCTION_NUM"].ToInt32();
                    e.RepositoryItem = GetGroupSearchComboBox(functionNum_, e.CellValue.ToInt32());
                    break;
                case "KEY_PROPERTIES_ID":
                    setKeyPropertiesRow();
                    break;
            }
        }

        /// <summary>
        /// Handles the two key property buttons by their Tag. MODIFY edits the row's own
        /// key_properties record, or, when the row has none, a copy of the form's default one.
        /// RESET only clears the reference and does not delete the key_properties row itself.
        /// </summary>
        private void RepKeyPropertiesOnButtonClick(object sender, ButtonPressedEventArgs buttonPressedEventArgs)
        {
            var buttonTag = buttonPressedEventArgs.Button.Tag.ToString();
            switch (buttonTag)
            {
                case "MODIFY":
                    // Without a selected ABC record there is nothing to attach the key properties
                    // to.
                    if (dbController.SelectedRecords.RecordCount == 0) return;
                    var keyPropertiesId = vwAbcItems.GetFocusedRowCellValue("KEY_PROPERTIES_ID").ToInt32();
                    DbDataRecord keyProperties = null;
                    if (keyPropertiesId != 0)
                    {
                        keyProperties = Globals.SelectRecord(
                          "SELECT * FROM key_properties WHERE id = " + keyPropertiesId
                        );
                    }
                    else
                    {
                        int defaultKeyPropertiesID = dbfrDefaultKeyPropertiesID.DbValue.ToInt32();
                        keyProperties = Globals.SelectRecord("SELECT * FROM key_properties WHERE id = " + defaultKeyPropertiesID);
                        // Setting ID to 0 makes ModifyKeyProperties insert a new record instead of
                        // overwriting the default. If no default exists, the record stays null,
                        // and a new one is created only when the dialog returns OK.
                        if (keyProperties != null) keyProperties.ID = 0;
                    }

                    this.ModifyKeyProperties(ref keyProperties);
                    if (keyProperties is not null)
                        vwAbcItems.SetFocusedRowCellValue("KEY_PROPERTIES_ID", keyProperties.ID == 0 ? DBNull.Value : keyProperties.ID);
                    break;
                case "RESET":
                    vwAbcItems.SetFocusedRowCellValue("KEY_PROPERTIES_ID", DBNull.Value);
                    break;
            }
        }

        /// <summary>
        /// Gives the table name used to look up the groups associated with a function. Any other
        /// function number, Functions.Actions included, returns an empty string.
        /// </summary>
        private string GetTableNameFromFunctionNum(int functionNum)
        {
            switch (functionNum)
            {
                case (int)Functions.Menus:
                    return "MENUS";
                case (int)Functions.Artikel:
                    return "ARTICLES";
                case (int)Functions.Aktionen:
                    return "DISCOUNTS";
                case (int)Functions.Kommentare:
                    return "COMMENTS";
                case (int)Functions.Customers:
                    return "CUSTOMERS";

            }
            return "";
        }

        /// <summary>
        /// Returns the cached group combo for a function, building it on first use from the groups
        /// associated with that function's table. The value argument only affects the first build.
        /// The combo is named GROUP_ID and allows null, so a row can have no group.
        /// </summary>
        private GridSearchComboBox GetGroupSearchComboBox(int functionNum, int value = 0)
        {
            // For now, warengruppen is the only group type. It might change in the future
            if (!groupCombos.TryGetValue(functionNum, out var comboGroups))
            {
                var sql = new SqlParser(SharedLogic.GroupsHelper.SqlGetAssociatedGroupsForTable(GetTableNameFromFunctionNum(functionNum)));
                comboGroups = new GridSearchComboBox(grdAbcItems, vwAbcItems.Name)
                {
                    AlphanumericSort = true,
                    Name = "GROUP_ID",
                    Nullable = true,
                    ComboFillSql = sql,
                    SearchColumnNames = new string[] { Trl.T("Code"), Trl.T("Description") }
                };
                comboGroups.PopupControl.Initialize(sql, true, value);
                comboGroups.LoadPopupData();
                // Closing the editor as soon as the value changes commits the choice to the cell
                // immediately.
                comboGroups.EditValueChanged += (sender, e) => vwAbcItems.CloseEditor();
                groupCombos[functionNum] = comboGroups;
            }
            return comboGroups;
        }

        /// <summary>
        /// Runs the fallback query that gives the "code description" text for one id. It uses the
        /// translation for the current language first, then the main language, then the base
        /// column. A function number of 0 or any number not listed queries the groups table.
        /// </summary>
        private string GetItemDescription(int value, int functionNum = 0)
        {
            string sql;
            switch(functionNum)
            {
                case (int)Functions.Menus:
                    sql = string.Format(
                      "SELECT m.code || ' ' || COALESCE(lolm.description, lslm.description, m.description) AS description\r\n" +
                      "              FROM menus m \r\n" +
                      "              LEFT JOIN lan_menus lolm ON (lolm.field_name = 'DESCRIPTION' AND lolm.language_id = !!CurrentLanguageID AND lolm.parent_id = m.id) \r\n" +
                      "              LEFT JOIN lan_menus lslm ON (lslm.field_name = 'DESCRIPTION' AND lslm.language_id = !!MainLanguageID AND lslm.parent_id = m.id) \r\n" +
                      "              WHERE m.id = {0}", value
                    );
                    break;
                case (int)Functions.Artikel:
                    // For articles, the description order is: current-language short description,
                    // current-language description, main-language short description, main-language
                    // description, then the article's own short_description and description.
                    sql = string.Format(
                      "SELECT a.code || ' ' || COALESCE(losa.description, lola.description, lssa.description, lsla.description, a.short_description, a.description) AS description\r\n" +
                      "              FROM articles a\r\n" +
                      "              LEFT JOIN lan_articles lola ON (lola.field_name = 'DESCRIPTION'  AND lola.language_id = !!CurrentLanguageID AND lola.parent_id = a.id)\r\n" +
                      "              LEFT JOIN lan_articles losa ON (losa.field_name = 'SHORT_DESCRIPTION'  AND losa.language_id = !!CurrentLanguageID AND losa.parent_id = a.id)\r\n" +
                      "              LEFT JOIN lan_articles lsla ON (lsla.field_name = 'DESCRIPTION'  AND lsla.language_id = !!MainLanguageID AND lsla.parent_id = a.id)\r\n" +
                      "              LEFT JOIN lan_articles lssa ON (lssa.field_name = 'SHORT_DESCRIPTION'  AND lssa.language_id = !!MainLanguageID AND lssa.parent_id = a.id)\r\n" +
                      "              WHERE a.id = {0}", value
                    );
                    break;
                case (int)Functions.Kommentare:
                    sql = string.Format(
                      "SELECT CAST(c.code AS VARCHAR(8)) || ' ' || COALESCE(lolc.description, lslc.description, c.description) AS description\r\n" +
                      "              FROM comments c\r\n" +
                      "              LEFT JOIN lan_comments lolc ON (lolc.field_name = 'DESCRIPTION' AND lolc.language_id = !!CurrentLanguageID AND lolc.parent_id = c.id)\r\n" +
                      "              LEFT JOIN lan_comments lslc ON (lslc.field_name = 'DESCRIPTION' AND lslc.language_id = !!MainLanguageID AND lslc.parent_id = c.id)\r\n" +
                      "              WHERE c.id = {0}", value
                    );
                    break;
                case (int)Functions.Aktionen:
                    sql = string.Format(
                      "SELECT d.code || ' ' || COALESCE(lold.description, lsld.description, d.description) AS description\r\n" +
                      "              FROM discounts d\r\n" +
                      "              LEFT JOIN lan_discounts lold ON (lold.field_name = 'DESCRIPTION' AND lold.language_id = !!CurrentLanguageID AND lold.parent_id = d.id)\r\n" +
                      "              LEFT JOIN lan_discounts lsld ON (lsld.field_name = 'DESCRIPTION' AND lsld.language_id = !!MainLanguageID AND lsld.parent_id = d.id)\r\n" +
                      "              WHERE d.id = {0}", value
                    );
                    break;
                case (int)Functions.Actions:
                    sql = string.Format(
                      "SELECT CAST(v.code AS VARCHAR(8)) || ' ' || COALESCE(lolv.description, lslv.description, v.description) AS description\r\n" +
                      "                FROM vouchers v\r\n" +
                      "                LEFT JOIN lan_vouchers lolv ON (lolv.field_name = 'DESCRIPTION' AND lolv.language_id = !!CurrentLanguageID AND lolv.parent_id = v.id) \r\n" +
                      "                LEFT JOIN lan_vouchers lslv ON (lslv.field_name = 'DESCRIPTION' AND lslv.language_id = !!MainLanguageID AND lslv.parent_id = v.id) \r\n" +
                      "                WHERE v.id = {0}", value
                    );
                    break;
                case (int)Functions.Customers:
                    // Customers have no translation join: code, card number and description are
                    // joined with single spaces.
                    sql = string.Format(
                      "SELECT c.code || ' ' || c.card_num || ' ' || c.description AS description\r\n" +
                      "              FROM customers c \r\n" +
                      "              WHERE c.id = {0}", value
                    );
                    break;
                default:
                    sql = string.Format(
                      "SELECT g.code || ' ' || g.description AS description\r\n" +
                      "              FROM groups g \r\n" +
                      "              WHERE g.id = {0}", value
                    );
                    break;
            }

            // SqlParser expands the !! language macros in the query before it runs.
            return SafeConvert.ToString(Globals.Server.ExecuteScalar(Globals.DbAlias, new SqlParser(sql).ToString()));
        }

        /// <summary>
        /// Returns the popup query for each data function, each giving id, code and description;
        /// customers add card_num, which matches their three search columns. Both the
        /// !!VisibilityChildFilter and the !!AbcAreasVisibilityFilter macros narrow the rows, and
        /// RefreshABCItems sets the second from the form's criteria. Unknown function numbers
        /// return null.
        /// </summary>
        private string[] GetSqlByFunctionNum(int functionNum)
        {
            switch (functionNum)
            {
                case (int)Functions.Menus:
                    return new string[] {
                        "SELECT ",
                        "m.id,",
                        "m.code,",
                        "COALESCE(lolm.description, lslm.description, m.description) AS description ",
                        "FROM menus m ",
                        "LEFT JOIN lan_menus lolm ON (lolm.field_name = 'DESCRIPTION' AND lolm.language_id = !!CurrentLanguageID AND lolm.parent_id = m.id) " +
                        "LEFT JOIN lan_menus lslm ON (lslm.field_name = 'DESCRIPTION' AND lslm.language_id = !!MainLanguageID AND lslm.parent_id = m.id) " +
                        "WHERE 1=1",
                        "!!VisibilityChildFilter",
                        "!!AbcAreasVisibilityFilter",
                        "ORDER BY m.code",
                    };
                case (int)Functions.Artikel:
                    return new string[] {
                        "SELECT ",
                        "a.id,",
                        "a.code, ",
                        "COALESCE(losa.description, lola.description, lssa.description, lsla.description, a.short_description, a.description) AS description ",
                        "FROM articles a ",
                        "LEFT JOIN lan_articles lola ON (lola.field_name = 'DESCRIPTION'  AND lola.language_id = !!CurrentLanguageID AND lola.parent_id = a.id) ",
                        "LEFT JOIN lan_articles losa ON (losa.field_name = 'SHORT_DESCRIPTION'  AND losa.language_id = !!CurrentLanguageID AND losa.parent_id = a.id) ",
                        "LEFT JOIN lan_articles lsla ON (lsla.field_name = 'DESCRIPTION'  AND lsla.language_id = !!MainLanguageID AND lsla.parent_id = a.id) ",
                        "LEFT JOIN lan_articles lssa ON (lssa.field_name = 'SHORT_DESCRIPTION'  AND lssa.language_id = !!MainLanguageID AND lssa.parent_id = a.id) ",
                        "WHERE 1=1 ",
                        "!!VisibilityChildFilter ",
                        "!!AbcAreasVisibilityFilter",
                        "ORDER BY a.code"
                    };
                case (int)Functions.Kommentare:
                    return new string[] {
                        "SELECT ",
                        "c.id,",
                        "c.code, ",
                        "COALESCE(lolc.description, lslc.description, c.description) AS description ",
                        "FROM comments c ",
                        "LEFT JOIN lan_comments lolc ON (lolc.field_name = 'DESCRIPTION' AND lolc.language_id = !!CurrentLanguageID AND lolc.parent_id = c.id) " +
                        "LEFT JOIN lan_comments lslc ON (lslc.field_name = 'DESCRIPTION' AND lslc.language_id = !!MainLanguageID AND lslc.parent_id = c.id) " +
                        "WHERE 1=1",
                        "!!VisibilityChildFilter",
                        "!!AbcAreasVisibilityFilter",
                        "ORDER BY c.code"
                    };
                case (int)Functions.Aktionen:
                    return new string[] {
                        "SELECT ",
                        "d.id,",
                        "d.code, ",
                        "COALESCE(lold.description, lsld.description, d.description) AS description ",
                        "FROM discounts d ",
                        "LEFT JOIN lan_discounts lold ON (lold.field_name = 'DESCRIPTION' AND lold.language_id = !!CurrentLanguageID AND lold.parent_id = d.id) " +
                        "LEFT JOIN lan_discounts lsld ON (lsld.field_name = 'DESCRIPTION' AND lsld.language_id = !!MainLanguageID AND lsld.parent_id = d.id) " +
                        "WHERE 1=1",
                        "!!VisibilityChildFilter",
                        "!!AbcAreasVisibilityFilter",
                        "ORDER BY d.code"
                    };
                case (int)Functions.Actions:
                    return new string[] {
                        "SELECT ",
                        "v.id,",
                        "v.code, ",
                        "COALESCE(lolv.description, lslv.description, v.description) AS description ",
                        "FROM vouchers v ",
                        "LEFT JOIN lan_vouchers lolv ON (lolv.field_name = 'DESCRIPTION' AND lolv.language_id = !!CurrentLanguageID AND lolv.parent_id = v.id) "
                        + "LEFT JOIN lan_vouchers lslv ON (lslv.field_name = 'DESCRIPTION' AND lslv.language_id = !!MainLanguageID AND lslv.parent_id = v.id) " +
                        "WHERE 1=1",
                        "!!VisibilityChildFilter",
                        "!!AbcAreasVisibilityFilter",
                        "ORDER BY v.code"
                    };
                case (int)Functions.Customers:
                    return new string[] {
                        "SELECT ",
                        "c.id,",
                        "c.code, ",
                        "c.card_num, ",
                        "c.description ",
                        "FROM customers c ",
                        "WHERE 1=1",
                        "!!VisibilityChildFilter",
                        "!!AbcAreasVisibilityFilter",
                        "ORDER BY c.code"
                    };
                default:
                    return null;
            }
        }

        /// <summary>
        /// Returns the DATA_ID combo for a function, built on first use and kept in the matching
        /// protected field until RefreshABCItems sets it back to null. Being virtual, it lets a
        /// derived form supply other combos. The default case builds a new empty combo on every
        /// call and caches nothing.
        /// </summary>
        protected virtual GridSearchComboBox GetSearchComboBox(int functionNum, int value = 0)
        {
            // Builds a nullable combo named DATA_ID, with Code and Description as the default
            // search columns and a default page size of int.MaxValue. Closing the editor on value
            // change commits the choice to the cell at once.
            GridSearchComboBox comboBox(SqlParser comboFillSql, int selectedValue, string[] searchColumnNames = null, int pageSize = int.MaxValue)
            {
                if (searchColumnNames == null)
                {
                    searchColumnNames = new[] { Trl.T("Code"), Trl.T("Description") };
                }
                var combo = new GridSearchComboBox(grdAbcItems, vwAbcItems.Name)
                {
                    Name = "DATA_ID",
                    Nullable = true,
                    ComboFillSql = comboFillSql,
                    SearchColumnNames = searchColumnNames,
                    PageSize = pageSize
                };
                combo.PopupControl.Initialize(comboFillSql, false, value);
                combo.LoadPopupData();
                combo.EditValueChanged += (sender,e) => vwAbcItems.CloseEditor();
                return combo;
            };

            switch (functionNum)
            {
                case (int)Functions.Menus:
                    // The ?? operator builds and stores the combo on the first call; later calls
                    // return the stored one.
                    return comboMenus ?? (comboMenus = comboBox(new SqlParser(GetSqlByFunctionNum(functionNum)), value));
                case (int)Functions.Artikel:
                    // Articles are the only function given a page size other than int.MaxValue,
                    // namely 10023.
                    return comboArticles ?? (comboArticles = comboBox(new SqlParser(GetSqlByFunctionNum(functionNum)), value, null, 10023));
                case (int)Functions.Kommentare:
                    return comboArticleComments ?? (comboArticleComments = comboBox(new SqlParser(GetSqlByFunctionNum(functionNum)), value));
                case (int)Functions.Aktionen:
                    return comboDiscounts ?? (comboDiscounts = comboBox(new SqlParser(GetSqlByFunctionNum(functionNum)), value));
                case (int)Functions.Actions:
                    return comboVouchers ?? (comboVouchers = comboBox(new SqlParser(GetSqlByFunctionNum(functionNum)), value));
                case (int)Functions.Customers:
                    // Customers search on three columns, matching the card_num column their query
                    // adds.
                    return comboCustomers ?? (comboCustomers = comboBox(new SqlParser(GetSqlByFunctionNum(functionNum)), value, new[] { Trl.T("Code"), Trl.T("Card number"), Trl.T("Description") }));
                default:
                    // default behaviour - will trigger an error be returning no results
                    return new GridSearchComboBox(grdAbcItems, vwAbcItems.Name);
            }
        }

        /// <summary>
        /// Edits the ABC's default key properties record itself, not a copy, and writes the
        /// resulting ID into the hidden DEFAULT_KEY_PROPERTIES_ID field so it is saved with the ABC
        /// record.
        /// </summary>
        private void btnKeyProperties_Click(object sender, EventArgs e)
        {
            int defaultKeyPropertiesID = dbfrDefaultKeyPropertiesID.DbValue.ToInt32();
            // When no default is set, the query returns nothing, and ModifyKeyProperties creates a
            // new record only if the dialog returns OK.
            var keyProperties = Globals.SelectRecord("SELECT * FROM key_properties WHERE id = " + defaultKeyPropertiesID);
            this.ModifyKeyProperties(ref keyProperties);
            if (keyProperties is not null)
                dbfrDefaultKeyPropertiesID.DbValue = keyProperties.ID;
        }

        /// <summary>
        /// Shows KeyPropertiesForm modally. On any result other than OK it returns and leaves the
        /// record as it was passed. On OK it creates a record when none was given, copies every
        /// setting from the dialog, and inserts or updates at once, without waiting for the ABC
        /// record to be saved. The ref parameter lets the caller see a record created here.
        /// </summary>
        private void ModifyKeyProperties(ref DbDataRecord keyProperties)
        {
            // The using declaration disposes the dialog when the method ends, on both paths.
            using var form = new KeyPropertiesForm();
            form.InitializeForm(keyProperties);
            if (form.ShowDialog(this) != DialogResult.OK)
                return;
            
            if (keyProperties is null)
                keyProperties = new DbDataRecord("key_properties") { ID = 0 };

            keyProperties["fg_color"] = form.GetForeColor();
            keyProperties["bg_color"] = form.GetBackColor();
            keyProperties["font_name"] = form.FontName;
            keyProperties["font_size"] = form.FontSize;
            keyProperties["font_attributes"] = (int)form.GetFontStyle();
            keyProperties["fill_mode"] = (int)form.GetFillMode();

            keyProperties["corner_topleft"] = form.GetCornerRoundedTopLeft();
            keyProperties["corner_topright"] = form.GetCornerRoundedTopRight();
            keyProperties["corner_bottomleft"] = form.GetCornerRoundedBottomLeft();
            keyProperties["corner_bottomright"] = form.GetCornerRoundedBottomRight();
            keyProperties["corner_radius"] = form.GetCornerRadius();
            keyProperties["draw_shadow"] = form.GetDrawShadow();
            keyProperties["draw_borders"] = form.GetDrawBorders();
            keyProperties["border_width"] = form.GetBorderWidth();
            keyProperties["apply_skin"] = form.GetSkinApplied();
            keyProperties["border_color"] = form.GetBorderColor();
            keyProperties["left_border"] = form.GetLeftBorder();
            keyProperties["top_border"] = form.GetTopBorder();
            keyProperties["right_border"] = form.GetRightBorder();
            keyProperties["bottom_border"] = form.GetBottomBorder();

            keyProperties["bitmap_sizemode"] = (int)form.GetImageSizeMode();
            keyProperties["text_area"] = form.GetTextArea();
            keyProperties["bitmap_position"] = (int)form.GetImagePosition();
            keyProperties["bitmap_transparency"] = form.GetBitmapTransparency();

            // ID 0 marks a record that is not stored yet: either one created above or a copy whose
            // ID the caller reset.
            if (keyProperties.ID == 0)
            {
                Globals.InsertRecord(ref keyProperties, true);
                return;
            }
            Globals.UpdateRecord(ref keyProperties);
        }

        /// <summary>
        /// Builds the grid table with the selected articles appended; it runs either as the
        /// progress form's background operation or directly. It works on a copy of the grid table,
        /// so the grid is unchanged until the caller assigns the result, and an abort discards
        /// every row added so far. A null result means no state was given, no article table was
        /// given, or the user aborted.
        /// </summary>
        private object AsyncSelect(object state)
        {
            var progressForm = state as ProgressForm;
            if (progressForm == null)
                return null;

            var articlesTable = progressForm.OperationParameter as DbDataTable;
            if (articlesTable == null)
                return null;

            // Prepare a copy of the grid data
            DbDataTable dataTable = grdAbcItems.DataSource.Copy(true, true);
            for (int i = 0; i < articlesTable.RecordCount; i++)
            {
                // The abort flag is checked before each article.
                if (progressForm.AbortPending)
                    return null;

                DbDataRecord article = articlesTable.GetRecord(i);
                // The progress is updated every 20 articles. For example, with 250 articles it
                // advances at i = 20, 40, and so on up to 240, twelve steps of 20 each.
                if (i % 20 == 0 && i > 0)
                {
                    string op = Trl.T("Please wait. Adding article {0} of {1} [{2}]", i, articlesTable.RecordCount, article["article"]);
                    progressForm.Increment(20, op);
                }

                DbDataRecord abcItem = new DbDataRecord("abc_items");
                // Every field of the grid table is first set to null, so the new record has the
                // same field set as the existing rows, including fields not set below.
                for (int j = 0; j < dataTable.FieldCount; j++)
                {
                    abcItem[dataTable.FieldName(j)] = DBNull.Value;
                }
                abcItem.ID = itemID++;
                abcItem["abc_id"] = 0;
                // Every added row is of the Functions.Artikel kind, with the article's id and
                // display text taken from the selection table's article_id and article columns.
                abcItem["function_num"] = (int)Functions.Artikel;
                abcItem["data_id"] = article["article_id"];
                abcItem["data_id_lookup"] = article["article"];
                abcItem["group_id"] = DBNull.Value;
                abcItem["group_id_lookup"] = DBNull.Value;
                abcItem["item_order"] = DBNull.Value;
                abcItem["valid_from"] = DBNull.Value;
                abcItem["valid_to"] = DBNull.Value;
                abcItem["key_properties_id"] = DBNull.Value;
                dataTable.AddRecord(abcItem);
            }
            return dataTable;
        }

        private void btnSelectArticles_Click(object sender, EventArgs e)
        {
          // The control modifies the global thread locale, so reset it first.
          Application.CurrentCulture = CultureInfo.InvariantCulture;
          // The picker receives the form's current visibility criteria id as ForcedVisibility.
          var form = new ItemSelectionForm() { EnableParameters = false, ForcedVisibility = cbVisibilityCriteria.EditValue.ToInt32() };

          var result = form.ShowDialog();
          form.Dispose();
          if (result != DialogResult.OK)
            return;

          var articlesTable = form.SelectedArticles;
          if (articlesTable.RecordCount == 0)
            return;

          // The progress form carries the article table as OperationParameter, which AsyncSelect
          // reads. It is created on both paths but only shown when there are more than 100
          // articles: with 100 articles the rows are added directly, with 101 the progress dialog
          // opens.
          ProgressForm progressForm = new ProgressForm(articlesTable.RecordCount, Trl.T("Adding articles to ABC")) { OperationParameter = articlesTable };

          // Launch the async task
          if (articlesTable.RecordCount > 100)
          {
              progressForm.BackgroundOperation += new ProgressForm.GridOperationCallback(AsyncSelect);
              // The grid is replaced only when the dialog ends with OK and a result; cancelling or
              // aborting leaves it as it was.
              if (progressForm.ShowDialog(this) == DialogResult.OK && progressForm.OperationResult != null)
              {
                  grdAbcItems.DataSource = progressForm.OperationResult as DbDataTable;
              }
          }
          else
          {
            // Don't show a progress form for small data
            var dataTable = AsyncSelect(progressForm) as DbDataTable;
            if (dataTable != null)
            {
                grdAbcItems.DataSource = dataTable;
            }
          }
          progressForm.Close();
        }

        /// <summary>
        /// Attaches the grid table to the saved record. When exactly one record is selected and the
        /// record has no id field, the default key properties and each item's key properties are
        /// inserted again as new rows, with ID reset to 0, and the references are pointed at the
        /// new IDs. The saved record therefore does not share key_properties rows with the records
        /// it was loaded with.
        /// </summary>
        private void dbController_SaveExtraRecordData(DbDataRecord record)
        {
            record.AddOrReplaceTable(grdAbcItems.DataSource);

            if (dbController.SelectedRecords.RecordCount == 1 && record.FieldPresent("id") == false)
            {
                int defaultKeyPropertiesID = dbfrDefaultKeyPropertiesID.DbValue.ToInt32();
                var keyProperties = Globals.SelectRecord("SELECT * from key_properties WHERE id = " + defaultKeyPropertiesID);
                if (keyProperties != null)
                {
                    keyProperties.ID = 0;
                    Globals.InsertRecord(ref keyProperties, true);
                    record["default_key_properties_id"] = keyProperties.ID;
                }

                DbDataTable table = grdAbcItems.DataSource;
                for (int i = 0; i < table.RecordCount; i++)
                {
                    DbDataRecord abcItemRecord = table.GetRecord(i);
                    // An item without key properties converts to id 0. If no key_properties row
                    // matches, the query result is null and the item is skipped.
                    int abcKeyPropertiesID = abcItemRecord["key_properties_id"].ToInt32();
                    keyProperties = Globals.SelectRecord("SELECT * FROM key_properties WHERE id = " + abcKeyPropertiesID);
                    if (keyProperties != null)
                    {
                        keyProperties.ID = 0;
                        Globals.InsertRecord(ref keyProperties, true);
                        abcItemRecord["key_properties_id"] = keyProperties.ID;
                    }
                }
            }
        }

        /// <summary>
        /// Sets alphanumeric sorting on the GROUP_ID editor only when that repository item is a
        /// GridSearchComboBox; otherwise nothing happens.
        /// </summary>
        private void dbController_AfterSetupControls()
        {
            if (grdAbcItems.RepositoryItems["GROUP_ID"] is not GridSearchComboBox combobox)
                return;
            combobox.AlphanumericSort = true;
        }

        /// <summary>
        /// Called after a record's data is bound, so the editors and compatibility marks follow
        /// that record's criteria.
        /// </summary>
        private void dbController_AssignUnboundedControls(DbDataTable table)
        {
          RefreshABCItems();
        }

        /// <summary>
        /// Drops every cached DATA_ID and GROUP_ID combo so the next editor request rebuilds it
        /// with the new filter, then resets the AbcAreasVisibilityFilter macro from the selected
        /// criteria and re-checks every row. The macro is set before any combo is rebuilt, because
        /// the combos are only built lazily, on the next editor request or repaint.
        /// </summary>
        private void RefreshABCItems()
        {
            comboMenus = null;
            comboArticles = null;
            comboArticleComments = null;
            comboDiscounts = null;
            comboVouchers = null;
            comboCustomers = null;
            groupCombos.Clear();

            // The macro is set through static SqlParser calls, so the new filter applies to every
            // later parse, not only to this form's queries.
            SqlParser.RemoveMacro("AbcAreasVisibilityFilter");
            // Only the child filter is used; the table filter and the third output are discarded.
            VisibilityAnalyser.PrepareVisibilityMacros(SafeConvert.ToString(cbVisibilityCriteria.DbValue), out var visibilityTableFilter, out var visibilityChildFilter, out _);
            SqlParser.AddMacro("AbcAreasVisibilityFilter", visibilityChildFilter);

            CheckItemsCompatibility();
        }

        /// <summary>
        /// Gives the DATA_ID description for a row through the row's search combo, and an empty
        /// string for a missing row or function 0. The call may build and cache that combo.
        /// </summary>
        private string GetDisplayText(DataRowView dataRowView, object fieldValue)
        {
            DataRow dataRow = dataRowView.Row;
            if (dataRow == null)
                return string.Empty;
            int functionNum = dataRow["FUNCTION_NUM"].ToInt32();
            if (functionNum == 0)
                return string.Empty;
            return GetSearchComboBox(functionNum, 0).GetItemDescription(fieldValue);
        }

        /// <summary>
        /// A change of criteria refreshes the editors and re-checks all rows right away, so
        /// CheckUserInput sees the new result.
        /// </summary>
        private void cbVisibilityCriteria_EditValueChanged(object sender, EventArgs e)
        {
            RefreshABCItems();
        }

        /// <summary>
        /// Visits row handles 0 to RowCount - 1 of the view, one check per row.
        /// </summary>
        private void CheckItemsCompatibility()
        {
            for (int i = 0; i < vwAbcItems.RowCount; ++i)
                CheckItemCompatibility(i);
        }

        /// <summary>
        /// Adds a READONLY column to the record search: '0' when the record meets the operator's
        /// read-write visibility filter, '1' otherwise. Every "AND " is stripped so the fragment
        /// can serve as a CASE condition; e.g. "AND ( visibility_criteria_id IN (3,7))" becomes "(
        /// visibility_criteria_id IN (3,7))". An empty fragment adds no column.
        /// </summary>
        private void dbController_CustomizeSearch(SqlParser sql)
        {
            var visibilityReadwrite = VisibilityAnalyser.GetCompatibleVisibilitiesReadWrite(SafeConvert.ToString(Globals.Operator["visibility_criteria_id"])).Replace("AND ", "");
            if (!string.IsNullOrEmpty(visibilityReadwrite))
                sql.Fields.Add("CAST(CASE WHEN(" + visibilityReadwrite + ") THEN '0' ELSE '1' END AS VARCHAR(1)) AS READONLY");
        }


        private void AbcForm_SelectionChanged()
        {
            // Both buttons are enabled exactly when the selection is editable, so this also
            // re-enables the key properties button on any editable selection.
            this.btnSelectArticles.Enabled = this.btnKeyProperties.Enabled = !this.IsSelectionReadOnly();
        }
        #endregion
    }
}
