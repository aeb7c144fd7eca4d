/*
 * Drives the till template editor: the base form's database controller loads, validates and saves
 * rows of till_templates, and this class hooks into its events to fill the parts it cannot bind on
 * its own. Those parts are the owner-template inheritance grid, the type icon, and the per-item
 * font grid, which is topped up with a default row for each transaction item code. Editing a
 * template's keys opens a keyboard configuration dialog fed by SQL that merges an owner template's
 * inheritable layers with the template's own. Old, non-enhanced templates must first be converted,
 * which saves the record and converts every layer. SQL macros (TillTemplateFilter,
 * OwnerTemplateFilter and the visibility filters) are shared state, set here and expanded later
 * when combo boxes and dialogs run their queries.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using QUAVORIX.Admin.Components;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.DbHelper;
using QUAVORIX.GraphicsHelper;
using QUAVORIX.SharedData.DbData;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;

namespace QUAVORIX.Admin
{
    public partial class TillTemplatesForm : FormBase
    {
        /// <summary>
        /// Set on each selection change from the form's read-only state and the selection's own
        /// read-only check; passed to the keyboard dialog so it opens without editing rights.
        /// </summary>
        private bool readOnly;
        /// <summary>
        /// Data source of the layer grid and the table that SaveGridValues writes back; both
        /// SetupGrid and GetEmptyLayerTable replace it.
        /// </summary>
        private DataTable layerTable;
        /// <summary>
        /// Id of the skin whose record is cached in currentSkinData; starts at 0, so the first skin
        /// id above zero always triggers a lookup.
        /// </summary>
        private int previousSkinID = 0;
        /// <summary>
        /// Skin row used when drawing item fonts that follow the skin font; null when no skin is
        /// chosen.
        /// </summary>
        private DbDataRecord currentSkinData = null;
        /// <summary>
        /// Maps each transaction item code to its translated label in insertion order; rebuilt in
        /// grdItemFonts_DataSourceChanged and read by the cell painter and the columns dialog.
        /// </summary>
        private readonly ListDictionary itemDescriptions = new ListDictionary();

        /// <summary>
        /// Builds the controls, then rewrites the search statement once so its type column shows
        /// translated names instead of raw codes.
        /// </summary>
        public TillTemplatesForm()
			: base()
        {
			// Must run first: every control and dbController.SearchStatement used below are
			// created here.
			InitializeComponent();

            // Settings for disabled TemplateType Combobox (otherwise the forecolor will be gray when readonly)
            cbTemplateType.Properties.AppearanceDisabled.Options.UseForeColor = true;
            // Copies the normal fore color into the disabled appearance, so the type stays
            // readable after AssignUnboundedControls disables the combo.
            cbTemplateType.Properties.AppearanceDisabled.ForeColor = cbTemplateType.Properties.Appearance.ForeColor;

            // The parser splits the search statement into fields so that the placeholder field can
            // be found and replaced as a whole.
            SqlParser sp = new SqlParser(dbController.SearchStatement);
            for (int i = 0; i < sp.Fields.Count; i++)
            {
                // Matches the placeholder that the designer puts in the select list, ignoring
                // case.
                if (sp.Fields[i].Equals("#template_type#", StringComparison.CurrentCultureIgnoreCase))
                {
                    // Replaces the placeholder with a CASE on t.till_type that maps codes 1, 4, 7
                    // and 9 to translated and quoted labels, using the same codes as the template
                    // type combo items; any other code shows as Unknown. For example, a row with
                    // till_type 7 lists as the translated word for Touchscreen, and 4 lists as
                    // Handheld followed by the translated (OLD).
                    sp.Fields[i] = String.Format("(CASE t.till_type WHEN 1 THEN {0} WHEN 4 THEN {1} WHEN 7 THEN {2} WHEN 9 THEN {3} ELSE {4} END) template_type",
                        SqlHelper.Quote(Trl.T("Touchscreen") + " " + Trl.T("(OLD)")),
                        SqlHelper.Quote(Trl.T("Handheld") + " " + Trl.T("(OLD)")),
                        SqlHelper.Quote(Trl.T("Touchscreen")),
                        SqlHelper.Quote(Trl.T("Handheld")),
                        SqlHelper.Quote(Trl.T("Unknown")));
                    // There is only one placeholder, so the scan stops at the first match.
                    break;
                }
            }
            // The rebuilt statement goes back as an array of lines, the same form the designer
            // used.
            dbController.SearchStatement = sp.ToString().Split('\n');
        }

        /// <summary>
        /// Runs before a new template is inserted; returning false aborts the insert. It needs a
        /// code, checks that no saved template already has that code, and makes sure the template
        /// type is one of the enhanced types.
        /// </summary>
        private bool dbController_BeforeInsert()
        {
            // The count query treats the code as a quoted string literal; it is only run once the
            // null check below has passed.
            string tmpStatement = string.Format("SELECT COUNT(*) c FROM till_templates WHERE code={0}", SqlHelper.Quote(Convert.ToString(edCode.DbValue)));

			// An empty code is stored as DBNull, so it is rejected before the uniqueness query.
			if (edCode.DbValue == DBNull.Value)
			{
                // The error text goes through translation like every other message on this form.
                QUAVORIXMessageBox.Show(Trl.T("Template code not set, operation aborted"), Trl.T("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Returning false cancels the insert and leaves the entered values in place.
                return false;
			}


            // Returns a single row with column c, the number of templates already using the code.
            DbDataRecord codeCountRecord = Globals.SelectRecord(tmpStatement);

            // A missing result row is treated as zero matches, so the insert goes on.
            if (codeCountRecord != null && SafeConvert.ToInt32(codeCountRecord["c"]) > 0)
            {
                // The duplicate code is placed into the translated message.
                QUAVORIXMessageBox.Show(Trl.T("Template code {0} already present in the database, operation aborted", edCode.DbValue),
                    Trl.T("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Stops the insert when the code is taken.
                return false;
            }

            // New templates may only be enhanced touch or enhanced handheld; an unset type or any
            // older type makes the user choose one in the popup.
            if (cbTemplateType.DbValue == DBNull.Value || ((KeyboardConfig.KeyboardTypes)cbTemplateType.DbValue != KeyboardConfig.KeyboardTypes.EnhancedTouch &&
                (KeyboardConfig.KeyboardTypes)cbTemplateType.DbValue != KeyboardConfig.KeyboardTypes.EnhancedPocketPC))
            {
                // Filled by the popup with the type the user chose.
                KeyboardConfig.KeyboardTypes tillType;
                // A false result means the popup was cancelled, and the insert is aborted in the
                // else branch below.
                if (PopupTypeForm.GetTillTemplateType(out tillType))
                {
                    // Writes the chosen type back into the combo so it is saved with the record.
                    cbTemplateType.DbValue = tillType;
                    // Only matters when an owner is already chosen, because an owner has to share
                    // the child's till type.
                    if (cbOwnerTemplate.DbValue != DBNull.Value)
                    {
                        // If SalesType changes check that the owner template is still valid
                        DbDataRecord record = Globals.SelectRecord("till_templates", SafeConvert.ToInt32(cbOwnerTemplate.DbValue));
                        // If the owner's stored till_type differs from the chosen type, the owner
                        // is cleared. For example, a handheld child may not keep a touchscreen
                        // owner. A missing owner record leaves the selection as it is.
                        if (record != null && SafeConvert.ToInt32(record["till_type"]) != (int)tillType)
                            cbOwnerTemplate.DbValue = null;
                    }
                }
                else
                    return false;
            }

            // All checks passed; the insert may go on.
            return true;
        }

        /// <summary>
        /// Resets the controls that the controller does not bind when the form is cleared, for
        /// example for a new record.
        /// </summary>
        private void dbController_ClearExtraControls()
        {
            // Reuses the data-source handler to refresh column visibility; it returns early unless
            // exactly one template is selected, in which case it also adds any missing item rows.
            grdItemFonts_DataSourceChanged(null, null);
            // Puts every item row back to Arial 10 with no style flags and color 0, which
            // GetFontColor reads as black.
            for (int i = 0; i < vwItemFonts.DataRowCount; i++)
            {
                DataRow row = vwItemFonts.GetDataRow(i);
                row["FONT_NAME"] = "Arial";
                row["FONT_SIZE"] = 10;
                row["FONT_ATTRIBUTES"] = 0;
                row["FONT_COLOR"] = 0;
            }
            // int.MinValue leaves no row focused, so no row appears selected in the cleared grid.
            vwItemFonts.FocusedRowHandle = int.MinValue;
            // Removes the type icon; AssignUnboundedControls sets it again when a record loads.
            pbTillType.Image = null;
            // An empty three-column table keeps the grid's columns but shows no rows.
            grdLayerDetails.DataSource = this.GetEmptyLayerTable();
            // Layer details are shown again only when the owner check box or owner combo asks for
            // them.
            lblLayerDetails.Visible = false;
            grdLayerDetails.Visible = false;
            // A new record may choose its type; loading an existing record disables the combo
            // again.
            cbTemplateType.Enabled = true;
			
            // Drops the filters from the previous record, so the owner combo is no longer limited
            // to that record's type and visibility.
            SqlParser.RemoveMacro("TillTemplateFilter");
            SqlParser.RemoveMacro("OwnerTemplateFilter");
            // Keyboard and copy actions need a saved, selected record, so both start disabled.
            btnKeyboardConfig.Enabled = false;
            btnCopyConfig.Enabled = false;
        }

        #region AssignUnboundedControls

        /// <summary>
        /// Runs after the controller has filled the bound controls from the loaded table. It shows
        /// the type icon, loads the layer grid, and limits the owner combo to compatible templates.
        /// </summary>
        void dbController_AssignUnboundedControls(DbDataTable table)
        {
            // Stays null for types without a matching icon, which clears the picture box.
            Image resultImage = null;
            // An existing template's type can only change through conversion, never by direct
            // edit.
            cbTemplateType.Enabled = false;

            // Without an owner, the grid shows this template's own layer flags; with an owner, the
            // combo's change handler loads the owner's layers.
            if (cbOwnerTemplate.DbValue == DBNull.Value)
                this.SetupGrid(SafeConvert.ToInt32(table["ID"]));
				
            // With no loaded rows, only the icon is cleared and the buttons keep their previous
            // state.
            if (table.RecordCount != 0)
            {
                // The type of the first loaded row decides the icon and the owner filter.
                int ttype = Convert.ToInt32(table.GetRecord(0)["TILL_TYPE"]);
                // Maps each touchscreen-style type, including self-ordering, to the touchscreen
                // image and each handheld type to the handheld image, by the key names set in the
                // designer's image collection.
                switch ((KeyboardConfig.KeyboardTypes)Enum.ToObject(typeof(KeyboardConfig.KeyboardTypes), ttype))
                {
                    case KeyboardConfig.KeyboardTypes.Touch:
                        resultImage = imcTemplateTypes.Images["Touchscreen"];
                        break;
                    case KeyboardConfig.KeyboardTypes.PocketPC:
                        resultImage = imcTemplateTypes.Images["Handheld"];
                        break;
                    case KeyboardConfig.KeyboardTypes.EnhancedTouch:
                        resultImage = imcTemplateTypes.Images["Touchscreen"];
                        break;
                    case KeyboardConfig.KeyboardTypes.EnhancedPocketPC:
                        resultImage = imcTemplateTypes.Images["Handheld"];
                        break;
                    case KeyboardConfig.KeyboardTypes.SelfOrdering:
                        resultImage = imcTemplateTypes.Images["Touchscreen"];
                        break;
                }

                // Owner templates offered in the combo must share this till type; the macro is
                // expanded inside the combo's fill SQL.
                SqlParser.AddMacro("TillTemplateFilter", "AND till_type = " + ttype);
                // With no visibility criteria, the always-false condition leaves the owner list
                // empty; otherwise only owners whose visibility fits this one are listed.
                if (cbVisibilityCriteria.DbValue == DBNull.Value)
                    SqlParser.AddMacro("OwnerTemplateFilter", "AND 1 = 2");
                else
                    SqlParser.AddMacro("OwnerTemplateFilter", VisibilityAnalyser.GetCompatibleVisibilities(cbVisibilityCriteria.DbValue.ToString()));

                // Runs the fill SQL again now that both macros hold this record's values.
                cbOwnerTemplate.FillComboBox();
                // Both actions are enabled only under a valid license; the selection handler may
                // later disable the copy button for read-only selections.
                btnKeyboardConfig.Enabled = Admin.LicenseValid;
                btnCopyConfig.Enabled = Admin.LicenseValid;
            }

            // Set after the switch, so an unmatched type leaves no icon.
            pbTillType.Image = resultImage;
        }

        #endregion

        #region Keyboard configuration

        /// <summary>
        /// Opens the keyboard editor for exactly one selected template. Old types are offered
        /// conversion first; enhanced types get SQL that merges the owner's inheritable layers with
        /// the template's own.
        /// </summary>
        private void btnKeyboardConfig_Click(object sender, EventArgs e)
        {
            // Check how many tills are selected
            if (dbController.SelectedRecords.RecordCount == 0)
            {
                // Without a selection there is no record to configure.
                QUAVORIXMessageBox.Show(this, Trl.T("No template selected"), Trl.T("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            else if (dbController.SelectedRecords.RecordCount > 1)
            {
                // The editor works on a single template record.
                QUAVORIXMessageBox.Show(this, Trl.T("Only one template at a time can be configured"), Trl.T("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // The only selected record; its id and owner id drive every query below.
            DbDataRecord record = dbController.SelectedRecords.GetRecord(0);
            // Filled from the record's visibility criteria so that the editor only offers matching
            // keys and areas.
            string keyVisibilityFilter, abcVisibilityFilter;
            VisibilityAnalyser.PrepareVisibilityMacros(record["VISIBILITY_CRITERIA_ID"].ToString(),
                out keyVisibilityFilter, out abcVisibilityFilter, out _);
            // These macros are expanded inside the editor's own queries.
            SqlParser.AddMacro("TillKeysFilter", abcVisibilityFilter);
            SqlParser.AddMacro("AbcAreasVisibilityFilter", abcVisibilityFilter);

            // Declared outside the try so that the finally block can dispose whichever editor was
            // created.
            KeyboardConfig cfg = null;
            try
            {
                // Zero or below means no owner, and each SQL builder then reads only this
                // template's rows.
                int ownerID = SafeConvert.ToInt32(record["owner_template_id"]);

                // Both enum values come from the combos' current values, not from the stored
                // record.
                KeyboardConfig.AspectRatios aspectRatio = (KeyboardConfig.AspectRatios)Enum.ToObject(typeof(KeyboardConfig.AspectRatios), cbAspectRatio.DbValue);
                KeyboardConfig.KeyboardTypes tillType = (KeyboardConfig.KeyboardTypes)Enum.ToObject(typeof(KeyboardConfig.KeyboardTypes), cbTemplateType.DbValue);
                // Old standard types cannot be edited directly; ConvertTemplate asks the user,
                // converts the template, and calls this handler again.
                if (tillType == KeyboardConfig.KeyboardTypes.Touch || tillType == KeyboardConfig.KeyboardTypes.PocketPC)
                {
                    // true asks ConvertTemplate to reopen the keyboard editor after converting.
                    ConvertTemplate(tillType, true);
                    // The finally block still runs, with cfg still null.
                    return;
                }
                else if (tillType == KeyboardConfig.KeyboardTypes.EnhancedTouch)
                {
                    // Touchscreen variant: each query merges owner and own rows by layer before
                    // the editor loads them.
                    cfg = new KeyboardConfig();
                    // Key rows: the owner's rows for its inheritable layers, this template's rows
                    // for all other layers.
                    string keysSQL = GetKeysSQL("tilltpl_enhanced_keys", ownerID, record.ID);
                    string lanKeysSQL = GetLanKeysSQL("tilltpl_enhanced_keys", "lan_tilltpl_enhanced_keys", ownerID, record.ID);
                    string schedKeysSQL = GetSchedKeysSQL("tilltpl_enhanced_keys", "tilltplenh_keys_scheduling", ownerID, record.ID);
                    string layerParamsSQL = GetLayerParamsSQL(ownerID, record.ID);
                    string infoTextsSQL = GetInfoTextsSQL(ownerID, record.ID);
                    string lanInfoTextsSQL = GetLanInfoTextsSQL(ownerID, record.ID);
                    string graphicsSQL = GetGraphicsSQL(ownerID, record.ID);
                    string abcAreasSQL = GetAbcAreasSQL(ownerID, record.ID);
                    string devAreasSQL = GetDeviceAreasSQL(ownerID, record.ID);
                    string devAreaItemsSQL = GetDeviceAreaItemsSQL(ownerID, record.ID);
                    // Each data SQL is followed by the name of the column that links its rows to
                    // their parent; device area items link to their area rather than to the
                    // template.
                    cfg.ConfigureCustomKeyboard(this
                        , record
                        , Trl.T("Till template {0} - {1}", edCode.DbValue, medDescription.DbValue)
                        , KeyboardConfig.TouchKeyboardLayers
                        , KeyboardConfig.KeyboardTypes.EnhancedTouch
                        , aspectRatio
                        , KeyboardConfig.PopupTypeEnum.TouchScreen
                        , readOnly
                        , keysSQL
                        , "till_template_id"
                        , infoTextsSQL
                        , "till_template_id"
                        , graphicsSQL
                        , "till_template_id"
                        , abcAreasSQL
                        , "till_template_id"
                        , devAreasSQL
                        , "till_template_id"
                        , devAreaItemsSQL
                        , "tilltpl_device_area_id"
                        , layerParamsSQL
                        , "till_template_id"
                        , "lan_tilltpl_enhanced_keys"
                        , "till_template_id"
                        , "tilltplenh_keys_scheduling"
                        , "till_template_id"
                        , "lan_tilltplenh_keys_sched"
                        , true, true, true, true, true, true
                        , GetReadonlyLayers(record)
                        , lanKeysSQL
                        , schedKeysSQL
                        , lanInfoTextsSQL 
						, "lan_tilltpl_info_texts"
                        , GetSkinSQL()
                        , SafeConvert.ToNullableInt32(record["skin_id"]));
                    // If the editor changed the record's skin, the combo is updated to match,
                    // which also refreshes the cached skin data.
                    if (record.FieldModified("skin_id"))
                        cbSkin.DbValue = record["skin_id"];
                }
                else if (tillType == KeyboardConfig.KeyboardTypes.EnhancedPocketPC)
                {
                    // Handheld variant: the same queries as the touchscreen branch, opened with
                    // the enhanced handheld type and the pocket popup type.
                    cfg = new KeyboardConfig();
                    string keysSQL = GetKeysSQL("tilltpl_enhanced_keys", ownerID, record.ID);
                    string lanKeysSQL = GetLanKeysSQL("tilltpl_enhanced_keys", "lan_tilltpl_enhanced_keys", ownerID, record.ID);
                    string schedKeysSQL = GetSchedKeysSQL("tilltpl_enhanced_keys", "tilltplenh_keys_scheduling", ownerID, record.ID);
                    string layerParamsSQL = GetLayerParamsSQL(ownerID, record.ID);
                    string infoTextsSQL = GetInfoTextsSQL(ownerID, record.ID);
                    string lanInfoTextsSQL = GetLanInfoTextsSQL(ownerID, record.ID);
                    string graphicsSQL = GetGraphicsSQL(ownerID, record.ID);
                    string abcAreasSQL = GetAbcAreasSQL(ownerID, record.ID);
                    string devAreasSQL = GetDeviceAreasSQL(ownerID, record.ID);
                    string devAreaItemsSQL = GetDeviceAreaItemsSQL(ownerID, record.ID);
                    cfg.ConfigureCustomKeyboard(this
                        , record
                        , Trl.T("Till template {0} - {1}", edCode.DbValue, medDescription.DbValue)
                        , KeyboardConfig.TouchKeyboardLayers
                        , KeyboardConfig.KeyboardTypes.EnhancedPocketPC
                        , aspectRatio
                        , KeyboardConfig.PopupTypeEnum.PocketPos
                        , readOnly
                        , keysSQL
                        , "till_template_id"
                        , infoTextsSQL
                        , "till_template_id"
                        , graphicsSQL
                        , "till_template_id"
                        , abcAreasSQL
                        , "till_template_id"
                        , devAreasSQL
                        , "till_template_id"
                        , devAreaItemsSQL
                        , "tilltpl_device_area_id"
                        , layerParamsSQL
                        , "till_template_id"
                        , "lan_tilltpl_enhanced_keys"
                        , "till_template_id"
                        , "tilltplenh_keys_scheduling"
                        , "till_template_id"
                        , "lan_tilltplenh_keys_sched"
                        , true, true, true, true, true, true
                        , GetReadonlyLayers(record)
                        , lanKeysSQL
                        , schedKeysSQL
                        , lanInfoTextsSQL 
						, "lan_tilltpl_info_texts"
                        , GetSkinSQL()
                        , SafeConvert.ToNullableInt32(record["skin_id"]));
                }
            }
            finally
            {
                // The editor is disposed in every case, including conversion, early returns and
                // exceptions.
                cfg?.Dispose();
            }

        }

        #endregion

        #region SQLs for copying and for editing a template

        /// <summary>
        /// Builds the key query. With an owner (ownerID above zero), each layer the owner marks as
        /// inheritable is taken from the owner and every other layer from the record. For example,
        /// with owner 5, record 12 and inheritable layers 0 and 2, layers 0 and 2 come from
        /// template 5 and all other layers from template 12. UNION also drops duplicate rows.
        /// </summary>
        internal static string GetKeysSQL(string keysTableName, int ownerID, int recordID)
        {
            // The inheritable-layer list is always read from the owner, never from the child.
            if (ownerID > 0)
                return string.Format("SELECT * FROM {0} WHERE till_template_id = {1}"
                        + " AND layer_num IN (SELECT layer_num FROM tilltpl_inheritable_layers"
                        + " WHERE till_template_id = {1} AND is_inheritable = 1)"
                        + "UNION"
                        + " SELECT * FROM {0} WHERE till_template_id = {2}"
                        + " AND layer_num NOT IN (SELECT layer_num FROM tilltpl_inheritable_layers"
                        + " WHERE till_template_id = {1} AND is_inheritable = 1)"
                        , keysTableName, ownerID, recordID);
            else
                return "SELECT * from " + keysTableName + " WHERE till_template_id=" + recordID;
        }

        /// <summary>
        /// Same merge as GetKeysSQL, applied to the per-layer parameters in
        /// tilltpl_layer_parameters.
        /// </summary>
        internal static string GetLayerParamsSQL(int ownerID, int recordID)
        {
            // Zero or a negative owner id falls back to the record's own parameters.
            if (ownerID > 0)
                return string.Format("SELECT * FROM tilltpl_layer_parameters WHERE till_template_id = {0}"
                        + " AND layer_num IN (SELECT layer_num FROM tilltpl_inheritable_layers"
                        + " WHERE till_template_id = {0} AND is_inheritable = 1)"
                        + "UNION"
                        + " SELECT * FROM tilltpl_layer_parameters WHERE till_template_id = {1}"
                        + " AND layer_num NOT IN (SELECT layer_num FROM tilltpl_inheritable_layers"
                        + " WHERE till_template_id = {0} AND is_inheritable = 1)"
                        , ownerID, recordID);
            else
                return "SELECT * FROM tilltpl_layer_parameters WHERE till_template_id=" + recordID;
        }

        /// <summary>
        /// Language rows for keys, chosen by the key's template and layer with the same
        /// owner-or-own split as GetKeysSQL. The merged set is aliased with the language table's
        /// name and sorted by key_id.
        /// </summary>
        internal static string GetLanKeysSQL(string keysTableName, string lanKeysTableName, int ownerID, int recordID)
        {
            // Argument order matters: {0} is the key table, {1} the language table, {2} the owner
            // and {3} the record.
            if (ownerID > 0)
                return string.Format("SELECT * FROM (SELECT * FROM {1} WHERE key_id IN (SELECT id FROM "
                        + "{0} WHERE till_template_id = {2} AND layer_num IN "
                        + " (SELECT layer_num FROM tilltpl_inheritable_layers "
                        + "  WHERE till_template_id = {2} AND is_inheritable = 1) ) "
                        + "UNION SELECT * FROM {1} WHERE key_id IN (SELECT id FROM "
                        + "{0} WHERE till_template_id = {3} AND layer_num NOT IN "
                        + " (SELECT layer_num FROM tilltpl_inheritable_layers "
                        + "  WHERE till_template_id = {2} AND is_inheritable = 1) ) ) "
                        + "{1} ORDER BY key_id"
                        , keysTableName, lanKeysTableName, ownerID, recordID);
            else
                return string.Format("SELECT {1}.* FROM {0}, {1} WHERE {0}.till_template_id={2}" +
                    " AND {0}.id={1}.key_id ORDER BY {1}.key_id",
                    keysTableName, lanKeysTableName, recordID);
        }

        /// <summary>
        /// Scheduling rows for keys, with the same split as GetLanKeysSQL. Here {0} is the
        /// scheduling table and {3} the key table, so the argument order differs from the language
        /// version.
        /// </summary>
        internal static string GetSchedKeysSQL(string keysTableName, string schedKeysTableName, int ownerID, int recordID)
        {
            if (ownerID > 0)
                return string.Format("SELECT * FROM (SELECT * FROM {0} WHERE key_id IN (SELECT id FROM "
                        + "{3} WHERE till_template_id = {1} AND layer_num IN "
                        + " (SELECT layer_num FROM tilltpl_inheritable_layers "
                        + "  WHERE till_template_id = {1} AND is_inheritable = 1) ) "
                        + "UNION SELECT * FROM {0} WHERE key_id IN (SELECT id FROM "
                        + "{3} WHERE till_template_id = {2} AND layer_num NOT IN "
                        + " (SELECT layer_num FROM tilltpl_inheritable_layers "
                        + "  WHERE till_template_id = {1} AND is_inheritable = 1) ) ) "
                        + "{0} ORDER BY key_id"
                        , schedKeysTableName, ownerID, recordID, keysTableName);
            else
                return string.Format("SELECT {1}.* FROM {0}, {1} WHERE {0}.till_template_id={2}" +
                    " AND {0}.id={1}.key_id ORDER BY {1}.key_id",
                    keysTableName, schedKeysTableName, recordID);
        }

        /// <summary>
        /// Same owner-or-own merge by layer, applied to the info texts.
        /// </summary>
        internal static string GetInfoTextsSQL(int ownerID, int recordID)
        {
            if (ownerID > 0)
                return string.Format("SELECT * FROM tilltpl_info_texts WHERE till_template_id = {0}"
                    + " AND layer_num IN (SELECT layer_num FROM tilltpl_inheritable_layers"
                    + " WHERE till_template_id = {0} AND is_inheritable = 1)"
                    + "UNION"
                    + " SELECT * FROM tilltpl_info_texts WHERE till_template_id = {1}"
                    + " AND layer_num NOT IN (SELECT layer_num FROM tilltpl_inheritable_layers"
                    + " WHERE till_template_id = {0} AND is_inheritable = 1)",
                    ownerID, recordID);
            else
                return String.Format("SELECT * from tilltpl_info_texts WHERE till_template_id={0}", recordID);
        }

        /// <summary>
        /// Language rows of info texts, joined to their parent info text so that the parent's
        /// template and layer decide which side a row comes from. The result is sorted by
        /// parent_id.
        /// </summary>
        internal static string GetLanInfoTextsSQL(int baseTemplateId, int templateId)
        {
            string query;

            if (baseTemplateId > 0)
            {
                // The owner's inheritable layer list is reused in both halves of the union.
                string layersSQL = $"SELECT layer_num FROM tilltpl_inheritable_layers WHERE till_template_id = {baseTemplateId} AND is_inheritable = 1 ";

                // The record's texts cover non-inherited layers and the base template's texts
                // cover inherited layers; the union is wrapped so it can be sorted as one set.
                query =
                    $"SELECT * FROM ( " +
                    $"SELECT lttit.* FROM lan_tilltpl_info_texts lttit INNER JOIN tilltpl_info_texts ttit ON ttit.id = lttit.parent_id AND ttit.till_template_id = {templateId} AND ttit.layer_num NOT IN ({layersSQL}) " +
                    $"UNION " +
                    $"SELECT lttit.* FROM lan_tilltpl_info_texts lttit INNER JOIN tilltpl_info_texts ttit ON ttit.id = lttit.parent_id AND ttit.till_template_id = {baseTemplateId} AND ttit.layer_num IN ({layersSQL}) " +
                    $") lttits ORDER BY lttits.parent_id";
            }
            else
            {
                // Without a base template, only the template's own language rows are returned.
                query =
                    $"SELECT lttit.* FROM lan_tilltpl_info_texts lttit INNER JOIN tilltpl_info_texts ttit ON ttit.id = lttit.parent_id " +
                    $"WHERE ttit.till_template_id = {templateId} " +
                    $"ORDER BY lttit.parent_id";
            }
            // Both branches return every column of the language table.
            return query;
        }

        /// <summary>
        /// Same owner-or-own merge by layer, applied to the graphic items.
        /// </summary>
        internal static string GetGraphicsSQL(int ownerID, int recordID)
        {
            if (ownerID > 0)
                return string.Format("SELECT * FROM tilltpl_graphic_items WHERE till_template_id = {0}"
                    + " AND layer_num IN (SELECT layer_num FROM tilltpl_inheritable_layers"
                    + " WHERE till_template_id = {0} AND is_inheritable = 1)"
                    + "UNION"
                    + " SELECT * FROM tilltpl_graphic_items WHERE till_template_id = {1}"
                    + " AND layer_num NOT IN (SELECT layer_num FROM tilltpl_inheritable_layers"
                    + " WHERE till_template_id = {0} AND is_inheritable = 1)",
                    ownerID, recordID);
            else
                return String.Format("SELECT * from tilltpl_graphic_items WHERE till_template_id={0}", recordID);
        }

        /// <summary>
        /// Same owner-or-own merge by layer, applied to the ABC areas.
        /// </summary>
        internal static string GetAbcAreasSQL(int ownerID, int recordID)
        {
            if (ownerID > 0)
                return string.Format("SELECT * FROM tilltpl_abc_areas WHERE till_template_id = {0}"
                        + " AND layer_num IN (SELECT layer_num FROM tilltpl_inheritable_layers"
                        + " WHERE till_template_id = {0} AND is_inheritable = 1)"
                        + "UNION"
                        + " SELECT * FROM tilltpl_abc_areas WHERE till_template_id = {1}"
                        + " AND layer_num NOT IN (SELECT layer_num FROM tilltpl_inheritable_layers"
                        + " WHERE till_template_id = {0} AND is_inheritable = 1)"
                        , ownerID, recordID);
            else
                return String.Format("SELECT * from tilltpl_abc_areas WHERE till_template_id={0}", recordID);
        }

        /// <summary>
        /// Same owner-or-own merge by layer, applied to the device areas; the inline notes mark
        /// which half reads the owner's rows and which the template's own.
        /// </summary>
        internal static string GetDeviceAreasSQL(int ownerID, int recordID)
        {
            if (ownerID > 0)
                return string.Format("SELECT * FROM tilltpl_device_areas " +
                    //owner's records
                    "WHERE till_template_id = {0} " +
                    "  AND layer_num IN ( " +
                    "    SELECT layer_num " +
                    "    FROM tilltpl_inheritable_layers " +
                    "    WHERE till_template_id = {0} " +
                    "      AND is_inheritable = 1) " +
                    //own records
                    "UNION " +
                    "SELECT * FROM tilltpl_device_areas " +
                    "WHERE till_template_id = {1} " +
                    "  AND layer_num NOT IN ( " +
                    "    SELECT layer_num " +
                    "    FROM tilltpl_inheritable_layers " +
                    "    WHERE till_template_id = {0} " +
                    "      AND is_inheritable = 1)"
                    , ownerID, recordID);
            else
                return String.Format("SELECT * FROM tilltpl_device_areas WHERE till_template_id = {0}", recordID);
        }

        /// <summary>
        /// Device area items have no layer of their own, so each item follows its parent area: an
        /// item is included when its area passes the same owner-or-own layer test as
        /// GetDeviceAreasSQL.
        /// </summary>
        internal static string GetDeviceAreaItemsSQL(int ownerID, int recordID)
        {
            if (ownerID > 0)
                return string.Format("SELECT * FROM tilltpl_device_area_items " +
                    "WHERE EXISTS ( " +
                    "  SELECT 1 " +
                    "  FROM tilltpl_device_areas a " +
                    "  WHERE a.id = tilltpl_device_area_id " +
                    "    AND a.till_template_id = {0} " +
                    "    AND a.layer_num IN ( " +
                    "      SELECT layer_num " +
                    "      FROM tilltpl_inheritable_layers " +
                    "      WHERE till_template_id = {0} " +
                    "        AND is_inheritable = 1)) " +
                    "UNION " +
                    "SELECT * FROM tilltpl_device_area_items " +
                    "WHERE EXISTS ( " +
                    "  SELECT 1 " +
                    "  FROM tilltpl_device_areas a " +
                    "  WHERE a.id = tilltpl_device_area_id " +
                    "    AND a.till_template_id = {1} " +
                    "    AND a.layer_num NOT IN ( " +
                    "       SELECT layer_num " +
                    "       FROM tilltpl_inheritable_layers " +
                    "       WHERE till_template_id = {0} " +
                    "        AND is_inheritable = 1))"
                    , ownerID, recordID);
            else
                return String.Format("SELECT * FROM tilltpl_device_area_items WHERE EXISTS ( " +
                    "  SELECT 1 " +
                    "  FROM tilltpl_device_areas a " +
                    "  WHERE a.id = tilltpl_device_area_id " +
                    "    AND till_template_id = {0})", recordID);
        }

        /// <summary>
        /// Lists every skin for the keyboard editor, sorted by id.
        /// </summary>
        internal static String GetSkinSQL()
        {
            return "SELECT * FROM skins ORDER BY id";
        }

        /// <summary>
        /// Returns the layer numbers the owner template marks as inheritable; these are passed to
        /// the editor as the read-only layers. The list is empty when the record has no owner.
        /// </summary>
        internal static List<int> GetReadonlyLayers(DbDataRecord record)
        {
            List<int> res = new List<int>();

            // A template without an owner has no inherited layers.
            if (record["owner_template_id"] != DBNull.Value)
            {
                // The owner id is put directly into the query text; rows come back sorted by layer
                // number, so the list is in ascending order.
                DbDataTable inheritableLayers = Globals.SelectTable("SELECT layer_num, is_inheritable" +
                    " FROM tilltpl_inheritable_layers" +
                    " WHERE till_template_id=" + record["owner_template_id"]?.ToString()
                        + " ORDER BY layer_num");

                // Only rows flagged inheritable are added; all others are skipped.
                foreach (DbDataRecord item in inheritableLayers)
                {
                    if (SafeConvert.ToBoolean(item["is_inheritable"]))
                        res.Add(SafeConvert.ToInt32(item["layer_num"]));
                }
            }
            // The list is never null; when there is no owner it is empty.
            return res;
        }

        #endregion

        /// <summary>
        /// Returns false when any till, child template or scheduling entry points at this template.
        /// Both the delete check and the visibility-change check use it.
        /// </summary>
        private bool CanDeleteOrModifyVisibility(DbDataRecord record)
        {
            // Checks in order: tills using the template, templates that name it as owner, and
            // schedules that list it; the first hit returns false.
            if (Globals.Server.HasDataDefined(Globals.DbAlias, "SELECT * FROM tills WHERE till_template_id=" + record.ID.ToString()))
                return false;

            if (Globals.Server.HasDataDefined(Globals.DbAlias, "SELECT * FROM till_templates WHERE owner_template_id=" + record.ID.ToString()))
                return false;

            if (Globals.Server.HasDataDefined(Globals.DbAlias, "SELECT * FROM till_template_scheduling WHERE till_template_id=" + record.ID.ToString()))
                return false;

            // Nothing refers to the template, so it may be deleted or have its visibility changed.
            return true;
        }

        /// <summary>
        /// Runs before saving; returning false aborts the save. Every selected record is checked,
        /// and the first one that fails stops the save with a message.
        /// </summary>
        bool dbController_BeforeUpdate()
        {
            // In multi-edit, every selected record must pass.
            for (int i = 0; i < dbController.SelectedRecords.RecordCount; i++)
            {
                DbDataRecord record = dbController.SelectedRecords.GetRecord(i);

                // Visibility may only change while nothing depends on this template.
                if (record.GetField("VISIBILITY_CRITERIA_ID").Modified)
                {
                    if (!CanDeleteOrModifyVisibility(record))
                    {
                        // The message lists the kinds of dependants that block the change.
                        QUAVORIXMessageBox.Show(this, Trl.T("It is not possible to change the visibility when there are\ntills or templates associated to this template"), Trl.T("Warning"),
                            MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
                    }
                }

                // Any change to the owner flag is blocked while another template uses this one as
                // its owner.
                if (record.GetField("IS_OWNER_TEMPLATE").Modified)
                {
                    if (Globals.Server.HasDataDefined(Globals.DbAlias, "SELECT * FROM till_templates WHERE owner_template_id=" + record.ID.ToString()))
                    {
                        QUAVORIXMessageBox.Show(this, Trl.T("It is not possible to remove the owner template flag\nbecause currently associated to another template"), Trl.T("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
                    }
                }
            }

            // No record broke a rule.
            return true;
        }

        /// <summary>
        /// Runs before deletion; any selected template that is still in use blocks deleting the
        /// whole selection.
        /// </summary>
        bool dbController_BeforeDelete()
        {
            for (int i = 0; i < dbController.SelectedRecords.RecordCount; i++)
            {
                DbDataRecord record = dbController.SelectedRecords.GetRecord(i);

                if (!CanDeleteOrModifyVisibility(record))
                {
                    // Stops at the first template still in use; nothing is deleted.
                    QUAVORIXMessageBox.Show(this, Trl.T("It is not possible to delete this template\nbecause it is currently in use"), Trl.T("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Copies the configuration of the single selected template through CopyConfigForm; old
        /// types are converted first, and ConvertTemplate then calls this handler again.
        /// </summary>
        private void btnCopyConfig_Click(object sender, EventArgs e)
        {
            // Check how many tills are selected
            if (dbController.SelectedRecords.RecordCount == 0)
            {
                // There is nothing to copy from without a selection.
                QUAVORIXMessageBox.Show(Trl.T("No template selected"), Trl.T("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            else if (dbController.SelectedRecords.RecordCount > 1)
            {
                // Copying starts from exactly one source template.
                QUAVORIXMessageBox.Show(Trl.T("More than one till selected, please select only one"), Trl.T("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // Reads the type from the combo, which conversion has just set to the enhanced type on
            // the repeat call.
            KeyboardConfig.KeyboardTypes tillType = (KeyboardConfig.KeyboardTypes)Enum.ToObject(typeof(KeyboardConfig.KeyboardTypes), cbTemplateType.DbValue);
            if (tillType == KeyboardConfig.KeyboardTypes.Touch || tillType == KeyboardConfig.KeyboardTypes.PocketPC)
            {
                // false makes ConvertTemplate come back to this copy handler instead of the
                // keyboard editor.
                ConvertTemplate(tillType, false);
                return;
            }

            // Enhanced templates go straight to the copy dialog with the record id.
            CopyConfigForm.CopyTillTemplateConfiguration(dbController.SelectedRecords.GetRecord(0).ID);
        }

        /// <summary>
        /// Owner templates cannot have an owner, so checking the box clears and locks the owner
        /// combo. It also decides whether the layer grid is shown and which color scheme it uses.
        /// </summary>
        private void chkIsOwnerTemplate_CheckedChanged(object sender, EventArgs e)
        {
            if (chkIsOwnerTemplate.Checked)
            {
                // Clearing the value means the template no longer inherits from anyone.
                cbOwnerTemplate.DbValue = DBNull.Value;
                lblOwnerTemplate.Enabled = false;
                cbOwnerTemplate.Enabled = false;
            }
            else
            {
                lblOwnerTemplate.Enabled = true;
                cbOwnerTemplate.Enabled = true;
            }

            // Layer details matter for owner templates (flags they offer) and for children (flags
            // they inherit).
            lblLayerDetails.Visible = chkIsOwnerTemplate.Checked || cbOwnerTemplate.DbValue != DBNull.Value;
            if (lblLayerDetails.Visible)
            {
                // The label text says whose flags the grid shows.
                if (chkIsOwnerTemplate.Checked)
                    lblLayerDetails.Text = Trl.T("Inheritable layers");
                else
                    lblLayerDetails.Text = Trl.T("Layers inherited from owner");
            }
            grdLayerDetails.Visible = chkIsOwnerTemplate.Checked || cbOwnerTemplate.DbValue != DBNull.Value;
            // isChild is true whenever the box is unchecked, so non-owner templates get the child
            // colors even when no owner is set.
            this.SetupGridColors(!chkIsOwnerTemplate.Checked);
        }

        /// <summary>
        /// Choosing an owner makes this template a child: the owner flag is cleared and locked, and
        /// the grid shows the owner's inheritable layers as read-only information.
        /// </summary>
        private void cbOwnerTemplate_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cbOwnerTemplate.DbValue != DBNull.Value)
            {
                // A template can be an owner or a child, never both.
                chkIsOwnerTemplate.DbValue = false;
                chkIsOwnerTemplate.Enabled = false;
                // Loads the owner's layer flags, not this template's.
                SetupGrid(SafeConvert.ToInt32(cbOwnerTemplate.DbValue));
            }
            else
            {
                chkIsOwnerTemplate.Enabled = true;
                // A null id makes SetupGrid fall back to the selected record's own id.
                SetupGrid(null);
            }

            // Same visibility rule as the check box handler, repeated so that either control keeps
            // the grid in step.
            lblLayerDetails.Visible = chkIsOwnerTemplate.Checked || cbOwnerTemplate.DbValue != DBNull.Value;
            if (lblLayerDetails.Visible)
            {
                if (chkIsOwnerTemplate.Checked)
                    lblLayerDetails.Text = Trl.T("Inheritable layers");
                else
                    lblLayerDetails.Text = Trl.T("Layers inherited from owner");
            }
            // The grid is hidden only when the template is neither an owner nor a child.
            grdLayerDetails.Visible = chkIsOwnerTemplate.Checked || cbOwnerTemplate.DbValue != DBNull.Value;
        }

        /// <summary>
        /// Loads one template's inheritable-layer flags into the grid. When none are stored, every
        /// layer from 0 to KeyboardConfig.TouchKeyboardLayers is listed as not inheritable.
        /// </summary>
        private void SetupGrid(int? tillTemplateId)
        {
            // {1} becomes a quoted space, a placeholder for the layer label column filled in
            // below.
            string sql = "SELECT layer_num, {1} layer, is_inheritable inheritable FROM tilltpl_inheritable_layers where till_template_id = {0}";
            // With no id given, the selected record's ID is used.
            DataTable gridTable = Globals.SelectDataTable(string.Format(sql, tillTemplateId ?? SafeConvert.ToInt32(dbController.SelectedRecords["ID"]), SqlHelper.Quote(" ")));
            // A fresh table with typed columns, so the is_inheritable integers from the database
            // become booleans.
            layerTable = GetEmptyLayerTable();

            //build the default layerTable since the template does not have any layers defined
            if (gridTable.Rows.Count == 0)
            {
                // The bound is inclusive, so layer 0 plus each numbered layer gives
                // KeyboardConfig.TouchKeyboardLayers + 1 rows.
                for (int i = 0; i <= KeyboardConfig.TouchKeyboardLayers; i++)
                {
                    DataRow gridRow = layerTable.NewRow();
                    gridRow["layer_num"] = i;
                    gridRow["inheritable"] = false;
                    layerTable.Rows.Add(gridRow);
                }
            }
            else //layers already defined, retrieve data from database
            {
                foreach (DataRow gridRow in gridTable.Rows)
                {
                    DataRow newRow = layerTable.NewRow();
                    newRow["layer_num"] = gridRow["layer_num"];
                    // Any value above zero counts as inheritable; 0 or null does not.
                    newRow["inheritable"] = SafeConvert.ToInt32(gridRow["inheritable"]) > 0;
                    layerTable.Rows.Add(newRow);
                }
            }

            //convert layers to a nice table
            foreach (DataRow gridRow in layerTable.Rows)
            {
                // Layer 0 is labelled Total and every other layer as Layer n; for example, layer 3
                // shows as the translated Layer 3.
                int layerNum = SafeConvert.ToInt32(gridRow["layer_num"]);
                gridRow["layer"] = layerNum == 0 ? Trl.T("Total") : Trl.T("Layer {0}", layerNum);
            }

            // The same table object is later passed to SaveGridValues when the record is saved.
            grdLayerDetails.DataSource = layerTable;
            // Resizes the columns to fit the translated labels.
            vwLayerDetails.BestFitColumns();
        }

        /// <summary>
        /// Creates the three-column layer table and also stores it in layerTable, so callers and
        /// the saving code share one instance.
        /// </summary>
        private DataTable GetEmptyLayerTable()
        {
            // The table name is reused when SaveGridValues looks up or creates the record's child
            // table.
            layerTable = new DataTable("tilltpl_inheritable_layers");
            layerTable.Columns.Add("layer_num", typeof(int));
            layerTable.Columns.Add("layer", typeof(string));
            layerTable.Columns.Add("inheritable", typeof(bool));
            return layerTable;
        }

        /// <summary>
        /// The view is not editable, so a click on a row flips its inheritable flag; this works
        /// only on owner templates, since children only display their owner's flags.
        /// </summary>
        private void vwLayerDetails_Click(object sender, EventArgs e)
        {
            //do nothing is the template is not an inheritance owner
            if (!chkIsOwnerTemplate.Checked)
                return;

            // The sender is the layer view the handler is attached to.
            GridView gridView = (GridView)sender;
            DataRow dr = gridView.GetDataRow(gridView.FocusedRowHandle);
            bool inheritable = SafeConvert.ToBoolean(dr["inheritable"]);
            // Flips the flag in the layer table; it reaches the database when the record is saved.
            dr["inheritable"] = !inheritable;
        }

        /// <summary>
        /// Attaches the stored layer flags to each loaded record, so that saving can update
        /// existing rows in place.
        /// </summary>
        private void dbController_LoadExtraRecordData(DbDataRecord record)
        {
            this.SetExtraRecordData(record);
        }

        /// <summary>
        /// Copies the grid's layer flags into the record's child table of inheritable layers: a
        /// stored row with the same layer number is updated and a missing layer is added. Non-owner
        /// templates are skipped.
        /// </summary>
        private void SaveGridValues(DataTable gridTable, DbDataRecord record)
        {
            //our grid has meaning only for an inheritance owner template
            if (!chkIsOwnerTemplate.Checked)
                return;

            // The child table is looked up under the grid table's name, which matches the stored
            // table's name.
            DbDataTable templateLayers = record.GetTable(gridTable.TableName);
            // A record without a loaded child table gets an empty one, so all layers are added as
            // new rows.
            if (templateLayers == null)
            {
                templateLayers = new DbDataTable(gridTable.TableName);
                record.AddTable(templateLayers);
            }
            // Links the child rows to the template through till_template_id.
            templateLayers.ForeignKeyField = "till_template_id";

            // One child row per grid row, matched by layer number.
            foreach (DataRow gridRow in gridTable.Rows)
            {
                //add a new DbRecord
                int layerNum = SafeConvert.ToInt32(gridRow["layer_num"]);
                // The grid stores a bool; it is written as the is_inheritable value.
                bool inheritable = SafeConvert.ToBoolean(gridRow["inheritable"]);

                // Clears the variable first, so that after the search it is null only when no row
                // matched.
                record = null;
                //find the record if it was previously read from db
                for (int i = 0; i < templateLayers.RecordCount; i++)
                {
                    // The variable now points at a child row; the parent record is not used after
                    // this point.
                    record = templateLayers.GetRecord(i);
                    // A match updates the existing row instead of adding a duplicate layer.
                    if (SafeConvert.ToInt32(record["layer_num"]) == layerNum)
                    {
                        record["is_inheritable"] = inheritable;
                        break;
                    }
                    // Cleared after each miss, so a loop that ends without a match leaves it null.
                    record = null;
                }

                // No stored row for this layer, so a new one is added.
                if (record == null)
                {
                    record = new DbDataRecord(templateLayers.DbTableName);
                    // The new row is given ID -1 before it is added.
                    record.ID = -1;
                    record["layer_num"] = layerNum;
                    record["is_inheritable"] = inheritable;
                    templateLayers.AddRecord(record);
                }
            }
        }

        /// <summary>
        /// Runs during save; hands the current layer table to SaveGridValues.
        /// </summary>
        void dbController_SaveExtraRecordData(DbDataRecord record)
        {
            this.SaveGridValues(layerTable, record);
        }

        /// <summary>
        /// Picks the grid colors: aquamarine and azure for child templates, white and grey for
        /// owners. The label background matches, so the two modes are easy to tell apart.
        /// </summary>
        private void SetupGridColors(bool isChild)
        {

            if (isChild)
            {
                // Odd rows are colored; even rows get a solid azure fill through both gradient
                // colors.
                vwLayerDetails.Appearance.OddRow.BackColor = Color.Aquamarine;
                vwLayerDetails.Appearance.OddRow.BackColor = Color.Aquamarine;
                vwLayerDetails.Appearance.EvenRow.BackColor = Color.Azure;
                vwLayerDetails.Appearance.EvenRow.BackColor2 = Color.Azure;
                lblLayerDetails.BackColor = Color.Aquamarine;
            }
            else
            {
                // Owner scheme: white odd rows and grey even rows that fade to ghost white.
                vwLayerDetails.Appearance.OddRow.BackColor = Color.White;
                vwLayerDetails.Appearance.OddRow.BackColor = Color.White;
                vwLayerDetails.Appearance.EvenRow.BackColor = Color.FromArgb(223, 223, 223);
                vwLayerDetails.Appearance.EvenRow.BackColor2 = Color.GhostWhite;

                // The label falls back to the standard system control color.
                lblLayerDetails.BackColor = SystemColors.Control;
            }

        }

        #region FormBase implementation

        /// <summary>
        /// Runs when the controller's selection changes; it recomputes the read-only state used by
        /// the keyboard editor and the copy button.
        /// </summary>
        void TillTemplatesForm_SelectionChanged()
        {
            // Read-only when the whole form is read-only or when the selection is marked
            // read-only.
            readOnly = (ReadOnly || this.IsSelectionReadOnly());
            // Copying needs both write access and a valid license.
            btnCopyConfig.Enabled = (!readOnly && Admin.LicenseValid);
        }

        #endregion

        #region Conversion

        /// <summary>
        /// Converts an old standard template to its enhanced type after the user agrees. It saves
        /// the new type, converts each layer's data into the enhanced tables, and then runs the
        /// action that asked for the conversion again.
        /// </summary>
        private void ConvertTemplate(KeyboardConfig.KeyboardTypes tillType, bool configKeyboard)
        {
            // Declining leaves the template untouched and skips the follow-up action.
            if (QUAVORIXMessageBox.Show(Trl.T("The current template must be converted to enhanced, do you want to do it now?\nNote: the current template configuration will be automatically updated, too"),
                    Trl.T("Warning"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != System.Windows.Forms.DialogResult.Yes)
                return;

            // The wait cursor stays on for the save and the per-layer conversion, and is restored
            // in finally even when an error occurs.
            this.Cursor = Cursors.WaitCursor;
            try
            {
                // Touch becomes enhanced touch; the only other caller type, PocketPC, becomes
                // enhanced handheld.
                if (tillType == KeyboardConfig.KeyboardTypes.Touch)
                    cbTemplateType.DbValue = KeyboardConfig.KeyboardTypes.EnhancedTouch;
                else
                    cbTemplateType.DbValue = KeyboardConfig.KeyboardTypes.EnhancedPocketPC;
                // Saving returns the ids of the saved records; res[0] is the single selected
                // template.
                int[] res = dbController.Update();
                // Reloads the saved records so that the form shows the new type.
                this.RefreshUpdatedRecords(res);

                // Converts layers 0 to TouchKeyboardLayers inclusive; the first argument is true
                // for touch templates and false for handheld ones.
                for (int i = 0; i <= KeyboardConfig.TouchKeyboardLayers; i++)
                    if (tillType == KeyboardConfig.KeyboardTypes.Touch)
                        CopyConfigConverter.ConvertTillLayerStandardToEnhanced(true, res[0], res[0], i, "till_template_id",
                            "tilltpl_layer_parameters", "till_template_keys", "tilltpl_enhanced_keys",
                            "tilltpl_info_texts", "lan_till_template_keys", "lan_tilltpl_enhanced_keys", "tilltpl_graphic_items");
                    else
                        CopyConfigConverter.ConvertTillLayerStandardToEnhanced(false, res[0], res[0], i, "till_template_id",
                            "tilltpl_layer_parameters", "till_template_keys", "tilltpl_enhanced_keys",
                            "tilltpl_info_texts", "lan_till_template_keys", "lan_tilltpl_enhanced_keys", "tilltpl_graphic_items");
            }
            finally
            {
                // Restores the cursor whether or not the conversion succeeded.
                this.Cursor = Cursors.Default;
            }

            // Runs only if no exception escaped. The repeat call reads the enhanced type from the
            // combo, so it does not ask about conversion again.
            if (configKeyboard)
                this.btnKeyboardConfig_Click(null, null);
            else
                this.btnCopyConfig_Click(null, null);
        }

        #endregion


        /// <summary>
        /// Reloads the cached skin row only when the selected skin id actually changes, then
        /// updates which font columns are visible.
        /// </summary>
        private void cbSkin_SelectedIndexChanged(object sender, EventArgs e)
        {
            // SafeConvert turns an empty combo into a number to compare; values that match the
            // cached id change nothing.
            if (SafeConvert.ToInt32(cbSkin.DbValue) != previousSkinID)
            {
                previousSkinID = SafeConvert.ToInt32(cbSkin.DbValue);
                // Ids of zero or below mean no skin, so the cache is cleared.
                if (previousSkinID > 0)
                {
                    // The skin row supplies SELLINGLIST_FONT_NAME to the cell painter.
                    currentSkinData = Globals.SelectRecord("SKINS", previousSkinID);
                }
                else
                {
                    currentSkinData = null;
                }
                // The skin font column is only useful when a skin is set.
                ShowHideColumns();
            }
        }

        /// <summary>
        /// FONT_NAME keeps its designer position; USE_SKIN_FONT is shown at index 1 only while a
        /// skin is selected, and every other column is hidden.
        /// </summary>
        private void ShowHideColumns()
        {
            // Works on whatever view is the grid's main view.
            GridView view = grdItemFonts.MainView;
            // True when a skin is chosen, which makes the skin font column visible.
            bool readOnlyChk = (!(cbSkin.DbValue == DBNull.Value));
            for (int i = 0; i < view.Columns.Count; i++)
            {
                if (view.Columns[i].FieldName.ToUpper() == "FONT_NAME")
                {
                    // The font name column is left alone; it paints each item description in its
                    // own font.
                    continue;
                }
                else if (view.Columns[i].FieldName.ToUpper() == "USE_SKIN_FONT" & readOnlyChk)
                {
                    // Puts the toggle column right after the font name column.
                    view.Columns[i].VisibleIndex = 1;
                }
                else
                {
                    // ITEM_CODE, FONT_SIZE, FONT_ATTRIBUTES and FONT_COLOR are never shown; the
                    // font cell shows them visually.
                    view.Columns[i].VisibleIndex = -1;
                }
            }
        }

        /// <summary>
        /// Rebuilds the list of item codes and their labels, then adds a grid row with default font
        /// settings for each code the template has no row for yet. This only happens when exactly
        /// one template is shown.
        /// </summary>
        private void grdItemFonts_DataSourceChanged(object sender, EventArgs e)
        {
            ShowHideColumns();
            if (dbController.SelectedRecords.RecordCount != 1)
                return; // no template shown: no rows to fill
            GridView view = grdItemFonts.MainView;
            // Holds off repainting while rows are checked and added.
            view.BeginUpdate();
            // Cleared first, because Add on a ListDictionary throws on a key it already holds.
            this.itemDescriptions.Clear();
            this.itemDescriptions.Add(1, Trl.T("Articles"));
            this.itemDescriptions.Add(2, Trl.T("Automatic articles"));
            this.itemDescriptions.Add(3, Trl.T("Subsidized article"));
            this.itemDescriptions.Add(24, Trl.T("Addition articles"));
            this.itemDescriptions.Add(4, Trl.T("Discounts"));
            this.itemDescriptions.Add(5, Trl.T("Menu"));
            this.itemDescriptions.Add(6, Trl.T("Article comments"));
            this.itemDescriptions.Add(7, Trl.T("Payments"));
            this.itemDescriptions.Add(26, Trl.T("Payments Already Paid"));
            this.itemDescriptions.Add(8, Trl.T("Transaction causals"));
            this.itemDescriptions.Add(9, Trl.T("Course indicators"));
            this.itemDescriptions.Add(25, Trl.T("Course callers"));
            this.itemDescriptions.Add(10, Trl.T("Table description"));
            this.itemDescriptions.Add(11, Trl.T("Promotions"));
            this.itemDescriptions.Add(12, Trl.T("Negative articles"));
            this.itemDescriptions.Add(13, Trl.T("Menu articles"));
            this.itemDescriptions.Add(14, Trl.T("Customer"));
            this.itemDescriptions.Add(15, Trl.T("Subsidy"));

            // Code 16 is listed only when taxes are added.
            if (Admin.AddTaxes)
            {
                this.itemDescriptions.Add(16, Trl.T("Tax subtotal"));
            }
            this.itemDescriptions.Add(17, Trl.T("Offered articles"));
            this.itemDescriptions.Add(18, Trl.T("Discarded articles"));
            this.itemDescriptions.Add(19, Trl.T("Voided articles"));
            this.itemDescriptions.Add(20, Trl.T("Voided menus"));
            this.itemDescriptions.Add(21, Trl.T("Voided article comments"));
            this.itemDescriptions.Add(22, Trl.T("Voided menu article"));
            this.itemDescriptions.Add(23, Trl.T("Seat indicator"));
            this.itemDescriptions.Add(27, Trl.T("Frozen item"));
            // The filled dictionary is passed to Admin.PM.TransactionItemsDefined before the grid
            // is checked against it.
            Admin.PM.TransactionItemsDefined(itemDescriptions);

            // Goes through the keys in the order they were added; each missing code gets one new
            // row, so calling this again adds nothing new.
            foreach (int key in this.itemDescriptions.Keys)
            {
                bool exist = false;
                // Linear scan of the loaded rows for this item code.
                for (int i = 0; i < view.DataRowCount; i++)
                {
                    if (Convert.ToInt32(view.GetDataRow(i)["ITEM_CODE"]) == key)
                    {
                        exist = true;
                        break;
                    }
                }
                if (!exist)
                {
                    // Adds the row through the grid's own call so that it is saved with the
                    // template.
                    DataRow row = grdItemFonts.AddRowByCode();
                    row["ITEM_CODE"] = key;
                    row["FONT_NAME"] = DbItemFont.DefaultItemFont.FontName;
                    row["FONT_SIZE"] = DbItemFont.DefaultItemFont.FontSize;
                    // Codes 19 to 22 are the voided entries; they get the default style plus
                    // Strikeout by bitwise OR.
                    if (key >= 19 && key <= 22)
                    {
                        row["FONT_ATTRIBUTES"] = DbItemFont.DefaultItemFont.FontAttributes | (int)FontStyle.Strikeout;
                    }
                    else
                    {
                        row["FONT_ATTRIBUTES"] = DbItemFont.DefaultItemFont.FontAttributes;
                    }
                    row["FONT_COLOR"] = DbItemFont.DefaultItemFont.FontColor;
                    // New rows use their own font until the user switches them to the skin font.
                    row["USE_SKIN_FONT"] = false;
                }
            }
            // Matches the BeginUpdate above; the grid repaints once.
            view.EndUpdate();
        }

        /// <summary>
        /// Clicking the font name cell opens a font dialog for that item; clicking the skin font
        /// cell toggles it. Both mark the row as modified so that it is saved.
        /// </summary>
        private void grdItemFonts_Click(object sender, EventArgs e)
        {
            // row can be null if we clicked on several columns, it is only valid for first one
            DataRow row = vwItemFonts.GetDataRow(vwItemFonts.FocusedRowHandle);
            // No data row is focused, so there is nothing to edit.
            if (row == null)
            {
                return;
            }
            else
            {
                // Removes focus once the row is captured; the click still acts on the captured
                // row.
                vwItemFonts.FocusedRowHandle = int.MinValue;
            }
            if (vwItemFonts.FocusedColumn.FieldName.ToUpper() == "FONT_NAME")
            {
                Font font;
                Color color;
                // Builds the current font and color from the row so the dialog opens with them.
                GetFontColor(row, out font, out color);
                FontSelectionForm.FontSettings settings = new FontSelectionForm.FontSettings
                {
                    Font = font,
                    Color = color
                };
                // Passes the application's custom colors; the using block disposes the dialog.
                using (FontSelectionForm dlg = new FontSelectionForm(settings, Admin.CustomColors))
                {
                    // Cancelling leaves the row unchanged.
                    if (dlg.ShowDialog() == DialogResult.OK)
                    {
                        row["FONT_NAME"] = dlg.Settings.Font.Name;
                        row["FONT_SIZE"] = dlg.Settings.Font.Size;
                        // Voided items (19 to 22) always store Strikeout alone, replacing any
                        // style chosen in the dialog.
                        if (SafeConvert.ToInt32(row["ITEM_CODE"]) >= 19 && SafeConvert.ToInt32(row["ITEM_CODE"]) <= 22)
                        {
                            row["FONT_ATTRIBUTES"] = (int)FontStyle.Strikeout;
                        }
                        else
                        {
                            // Other items keep the style chosen in the dialog.
                            row["FONT_ATTRIBUTES"] = row["FONT_ATTRIBUTES"] = (int)dlg.Settings.Font.Style;
                        }
                        // Masks off alpha, keeping only 24-bit RGB; for example, red (0xFFFF0000)
                        // is stored as 0xFF0000.
                        row["FONT_COLOR"] = dlg.Settings.Color.ToArgb() & 0xFFFFFF;
                        // Tells the grid that this row changed, so the new values are saved.
                        grdItemFonts.CodeAddedRowModified(Convert.ToInt32(row["ID"]));
                    }
                }
            }
            else if (vwItemFonts.FocusedColumn.FieldName.ToUpper() == "USE_SKIN_FONT")
            {
                // Flips the flag; the painter then uses the skin's selling-list font for this
                // item.
                row["USE_SKIN_FONT"] = !SafeConvert.ToBoolean(row["USE_SKIN_FONT"]);
                grdItemFonts.CodeAddedRowModified(Convert.ToInt32(row["ID"]));
            }
        }

        /// <summary>
        /// Opens the column layout dialog for the single selected template, passing the current
        /// item labels; with any other selection count, nothing happens.
        /// </summary>
        private void btnColumnsDefinition_Click(object sender, EventArgs e)
        {
            if (dbController.SelectedRecords.RecordCount == 1)
            {
                DbDataRecord record = dbController.SelectedRecords.GetRecord(0);
                using (TillColumnsDefinitionForm form = new TillColumnsDefinitionForm())
                {
                    // The dialog edits template_item_columns rows linked through till_template_id.
                    form.SetupForm(record.ID, this.itemDescriptions, "template_item_columns", "till_template_id");
                    form.ShowDialog();
                }
            }
        }

        /// <summary>
        /// Gives each item row a height of twice its font size, so larger fonts fit; for example,
        /// size 10 gives 20 pixels.
        /// </summary>
        private void vwItemFonts_CalcRowHeight(object sender, RowHeightEventArgs e)
        {
            // The designer has no data rows, so the height is left alone at design time.
            if (!this.DesignMode)
            {
                // Reads the font size from the data row of the row being measured.
                float value = Convert.ToSingle(vwItemFonts.GetDataRow(e.RowHandle)["FONT_SIZE"]);
                e.RowHeight = Convert.ToInt32(value * 2f);
            }
        }

        /// <summary>
        /// Turns a row's stored font fields into a Font and a Color; the caller must dispose the
        /// font.
        /// </summary>
        private void GetFontColor(DataRow row, out Font font, out Color color)
        {
            // FONT_ATTRIBUTES holds FontStyle flags as an integer.
            FontStyle style = (FontStyle)Enum.ToObject(typeof(FontStyle), Convert.ToInt32(row["FONT_ATTRIBUTES"]));
            font = FontEx.Create(Convert.ToString(row["FONT_NAME"]), Convert.ToSingle(row["FONT_SIZE"]), style);
            int nativecolor = Convert.ToInt32(row["FONT_COLOR"]);
            // Reads the stored 24-bit value back as RGB; for example, 0xFF0000 gives red 255,
            // green 0, blue 0.
            color = Color.FromArgb((nativecolor >> 16) & 0xFF, (nativecolor >> 8) & 0xFF, nativecolor & 0xFF);
        }

        /// <summary>
        /// Paints each item's label in the font name column using that item's own font and color,
        /// or the skin's selling-list font when the row asks for it.
        /// </summary>
        private void vwItemFonts_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
        {
            if (e.Column.FieldName.ToUpper() == "FONT_NAME")
            {
                // row can be null if we clicked on several columns, it is only valid for first one
                DataRow row = vwItemFonts.GetDataRow(e.RowHandle);
                // No data row for this handle, so default painting is used.
                if (row == null)
                {
                    return;
                }
                Font dfont;
                Color dcolor;
                // Starts from the row's own font and color.
                GetFontColor(row, out dfont, out dcolor);
                // Redefine DFONT if needed
                if (SafeConvert.ToBoolean(row["USE_SKIN_FONT"]) && currentSkinData != null &&
                    !string.IsNullOrEmpty(SafeConvert.ToString(currentSkinData["SELLINGLIST_FONT_NAME"])))
                {
                    // Keeps the size and style but swaps the face for the skin's font; the
                    // replaced font is disposed right away.
                    Font rowFont = dfont;
                    dfont = new Font(Convert.ToString(currentSkinData["SELLINGLIST_FONT_NAME"]), rowFont.Size, rowFont.Style);
                    rowFont.Dispose();
                }
                // The item code selects the label to draw.
                int item_code = Convert.ToInt32(row["ITEM_CODE"]);
                // ListDictionary returns null for an unknown key, so codes without a label fall
                // back to default painting.
                if (this.itemDescriptions[item_code] != null)
                {
                    string text = itemDescriptions[item_code].ToString();
                    // The brush is disposed as soon as the text is drawn.
                    using (SolidBrush brush = new SolidBrush(dcolor))
                        e.Graphics.DrawString(text, dfont, brush, e.Bounds);
                    // Marks the cell as painted so that the grid does not draw its own text over
                    // it.
                    e.Handled = true;
                }
                // The font is disposed whether or not text was drawn.
                dfont.Dispose();
            }
        }

        /// <summary>
        /// Runs before the aspect ratio changes. A change from 16:9 (value 2) to 4:3 (value 1)
        /// checks the selected templates, and any template whose controls will not fit is shrunk
        /// once the user agrees.
        /// </summary>
        private void cbAspectRatio_EditValueChanging(object sender, DevExpress.XtraEditors.Controls.ChangingEventArgs e)
        {
            // Values set while a record is loading are not user edits and are not checked.
            if (dbController.AssignControlsInProgress)
                return;

            // Without a selection there are no templates to check.
            if (dbController.SelectedRecords.RecordCount == 0) 
                return;

            //Getting a 16:9 old style layout, with padding to match ratio to 4:3. Switch to 4:3 might be risky
            if (SafeConvert.ToInt32(e.OldValue) == 2 && SafeConvert.ToInt32(e.NewValue) == 1)
            {
                // Collects each template that cannot switch as it is, with its type, for
                // shrinking.
                Dictionary<int, KeyboardConfig.KeyboardTypes> buggedTemplates = new Dictionary<int, KeyboardConfig.KeyboardTypes>();
                // All selected templates are checked, because multi-edit applies the new ratio to
                // each of them.
                foreach (DbDataRecord record in dbController.SelectedRecords)
                {
                    KeyboardConfig.KeyboardTypes tType = (KeyboardConfig.KeyboardTypes)Enum.ToObject(typeof(KeyboardConfig.KeyboardTypes), Convert.ToInt32(record["TILL_TYPE"]));
                    // Each template's stored TILL_TYPE is passed along with its id for the check.
                    if (!CopyConfigConverter.CanConvertTemplateFromWidescreen(record.ID, tType))
                        buggedTemplates.Add(record.ID, tType);
                }
                if (buggedTemplates.Count > 0)
                {
                    if (QUAVORIXMessageBox.Show(Trl.T("The selected template(s) include some controls\nwhich are outside the new screen ratio bounds.\nTo make them fit, all the controls will be shrinked.\nContinue?"),
                            Trl.T("Warning"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != System.Windows.Forms.DialogResult.Yes)
                    {
                        // Cancelling keeps the old ratio in the combo.
                        e.Cancel = true;
                        return;
                    }
                    // Shrinking is called right away inside this event, before the record is
                    // saved.
                    foreach (int templateID in buggedTemplates.Keys)
                        CopyConfigConverter.ShrinkTemplate(templateID, buggedTemplates[templateID], true);
                }
            }
        }

        /// <summary>
        /// After a save, re-reads the stored layer flags so that the next save matches the new rows
        /// by layer.
        /// </summary>
        private void dbController_AfterUpdate(DbDataRecord record)
        {
            this.SetExtraRecordData(record);
        }

        /// <summary>
        /// Attaches the template's current rows from tilltpl_inheritable_layers to the record,
        /// replacing any copy loaded earlier; SaveGridValues then finds this table by name.
        /// </summary>
        private void SetExtraRecordData(DbDataRecord record)
        {
            string sql = string.Format("SELECT * FROM tilltpl_inheritable_layers WHERE till_template_id={0}", record.ID);
            // AddOrReplaceTable keeps one child table per name, so calling it again after each
            // save does not stack copies.
            record.AddOrReplaceTable(Globals.SelectTable(sql));
        }
    }
}
