/*
 * Builds the keyboard configurator for a macro or an enhanced keyboard and opens it. Every SELECT
 * statement the caller supplies is queued into one batched query, and the compact dataset that
 * comes back is split into the Keys, InfoPanels, GraphicControls, AbcAreas, DeviceAreas and
 * LayerParameters tables. Translations, schedulings and device-area items are then attached to
 * their parent records as sub-tables, and the form that matches the keyboard type becomes
 * ConfigForm. The merge helpers look up parents in Keys or InfoPanels, so those tables must be
 * loaded before the helpers run. Other helpers fill the language combo, map key records onto grid
 * buttons and remove records from the loaded tables.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DbUpdate = QUAVORIX.DbUpdate;
using QUAVORIX.Admin.Components;
using QUAVORIX.Admin.Server;
using QUAVORIX.SharedData.DbData;
using QUAVORIX.Translation;
using DbHelper = QUAVORIX.DbHelper;
using QUAVORIX.Utilities;
using QUAVORIX.Admin.Extensions;
using QUAVORIX.DbHelper;
using QUAVORIX.Core.Debug;
using DevExpress.XtraEditors;

namespace QUAVORIX.Admin
{
    public partial class KeyboardConfig : IDisposable
    {
        /// <summary>
        /// True only when readOnlyLayers is non-null, has at least one entry and contains
        /// CurrentLayer. A null or empty list leaves every layer editable.
        /// </summary>
        public bool CurrentLayerReadonly => ((readOnlyLayers?.Count ?? 0) > 0) && readOnlyLayers.Contains(CurrentLayer);

        // Initializes the keyboard configurator.
        internal void InitializeCustomConfigurator(DbDataRecord record, string description, int layerNum, KeyboardTypes keyType, AspectRatios aspectRatio, PopupTypeEnum popupType, bool readOnly,
            string selectKeyStatement, string keyForeignKeyFieldName,
            string selectPanelStatement, string panelForeignKeyFieldName,
            string selectGraphicStatement, string graphicForeignKeyFieldName,
            string selectAbcAreaStatement, string abcAreaForeignKeyFieldName,
            string selectDeviceAreaStatement, string deviceAreaForeignKeyFieldName,
            string selectDeviceAreaItemsStatement, string deviceAreaItemsForeignKeyFieldName,
            string selectLayerParameterStatement, string layerForeignKeyFieldName,
            string keyTranslationsTableName, string keyTranslationsForeignKeyFieldName,
            string keySchedulingTableName, string keySchedulingForeignKeyFieldName, string keySchedulingTranslationsTableName,
            bool showNewButton, bool showLayerChoice, bool showPrintButtons, bool showOperatorDisplay, bool showCopyToLayer, bool showLanguage,
            List<int> layersReadOnly = null,
            string selectKeyTranslationsStatement = null,
            string selectKeySchedulingsStatement = null,
            string selectPanelTranslationStatement = null,
            string panelTranslationTableName = null,
            string skinSelectStatement = null,
            int? currentSkinRecordID = null
            )
        { 
            // The switch below and the form selection at the end of this method handle exactly
            // these five types. Any other type would leave bitType unchanged and ConfigForm not
            // set by this call.
            Trace.Assert(keyType == KeyboardTypes.EnhancedPocketPCPopup || keyType == KeyboardTypes.EnhancedPopupLayer || keyType == KeyboardTypes.Macro || keyType == KeyboardTypes.EnhancedPocketPC || keyType == KeyboardTypes.EnhancedTouch, "Unsupported keyboard type");
            KeyboardType = keyType;
            AspectRatio = aspectRatio;
            PopupType = popupType;

            keyboardID = record.ID;

            // AssignGridKeys tests bit 1 of bitType to decide whether key records are filtered by
            // layer_num. For Macro, 4 & 1 = 0, so macro keys are never filtered by layer.
            switch (KeyboardType)
            {
                case KeyboardTypes.Macro:
                    bitType = 4;
                    break;
                case KeyboardTypes.EnhancedTouch:
                case KeyboardTypes.EnhancedPocketPC:
                    bitType = bitEnhancedTouch;
                    break;
                case KeyboardTypes.EnhancedPopupLayer:
                case KeyboardTypes.EnhancedPocketPCPopup:
                    bitType = bitEnhancedPopup;
                    break;
            }
            numLayers = layerNum;
            keyboardDescription = description;

            // readOnlyLayers is replaced only when a list is passed. A null argument keeps
            // whatever list the instance already held.
            if(layersReadOnly != null)
                readOnlyLayers = layersReadOnly;

            // A fresh ParametersList is filled by DefineKeyTypes and then handed to
            // Admin.PM.KeyboardDefined.
            KeyParameters = new ParametersList();

            LoadBitmaps();

            // The current translation language id is registered as the SqlParser macro
            // TillKeysCurrentLanguageID before any statement is queued or parsed.
            SqlParser.AddMacro("TillKeysCurrentLanguageID", Trl.CurrentLanguageID.ToString());

            // Each non-empty statement goes into one QueryCollection, so all tables arrive in a
            // single server call below. Unnamed entries are read back later by the table name
            // SqlParser extracts from the statement. Named entries (panel translations, key
            // translations, skins) are read back by the name given here.
            QueryCollection q = new QueryCollection();
            if (!string.IsNullOrEmpty(selectKeyStatement))         // Keys
                q.AddQuery(selectKeyStatement);
            if (!string.IsNullOrEmpty(selectPanelStatement))       // Panels
                q.AddQuery(selectPanelStatement);
            // Panel translations need both a statement and a table name. Otherwise the static
            // InfoPanelsTranslationsTableName is cleared so a value left by an earlier
            // configuration is not used.
            if (!string.IsNullOrEmpty(selectPanelTranslationStatement) && !string.IsNullOrEmpty(panelTranslationTableName))       // Panels translation
                q.AddQuery(panelTranslationTableName, selectPanelTranslationStatement);
            else
                InfoPanelsTranslationsTableName = null;
            if (!string.IsNullOrEmpty(selectGraphicStatement))     // Graphics
                q.AddQuery(selectGraphicStatement);
            if (!string.IsNullOrEmpty(selectAbcAreaStatement))     // Abc areas
                q.AddQuery(selectAbcAreaStatement);
            if (!string.IsNullOrEmpty(selectDeviceAreaStatement)) // Device areas
                q.AddQuery(selectDeviceAreaStatement);
            if (!string.IsNullOrEmpty(selectDeviceAreaItemsStatement))   // Items for device areas
                q.AddQuery(selectDeviceAreaItemsStatement);
            string layerTableName = null;
            if (!string.IsNullOrEmpty(selectLayerParameterStatement)) // Layer parameters
            {
                q.AddQuery(selectLayerParameterStatement);
                // The table name is parsed once here and reused by DefineKeyTypes and by the
                // LayerParameters lookup further down.
                layerTableName = new SqlParser(selectLayerParameterStatement).TableName;
            }
            // Without an explicit statement, AddKeyTranslation builds a join on Keys.DbTableName.
            // Keys is only reassigned further down, so this branch depends on Keys already holding
            // a table. InitializeConfigurator always supplies the statement for popups.
            if (!string.IsNullOrEmpty(keyTranslationsTableName)) { // Keys translations
                if (string.IsNullOrEmpty(selectKeyTranslationsStatement))
                {
                    this.AddKeyTranslation(q, Keys.DbTableName, keyTranslationsForeignKeyFieldName, keyTranslationsTableName);
                }
                else
                    q.AddQuery(keyTranslationsTableName, selectKeyTranslationsStatement);
            }
            // Key type queries are queued only when a key translations table is named, the same
            // condition as the block above.
            if (!string.IsNullOrEmpty(keyTranslationsTableName))
            {
                this.AddKeyTypesQueries(q);
            }
            if (!string.IsNullOrEmpty(skinSelectStatement))
                q.AddQuery("skins", skinSelectStatement);

            // The single round trip: the query XML is sent to the server and the result is wrapped
            // so each table can be fetched by name.
            CompactDataset allData = new CompactDataset(Globals.Server.SelectCompactDataset(Globals.DbAlias, q.GetXml()));

          
            // Runs before any table field below is assigned. It receives the raw dataset and the
            // layer parameter table name, and fills KeyParameters before that list is announced to
            // Admin.PM.
            DefineKeyTypes(allData, layerTableName);
       
            Admin.PM.KeyboardDefined(KeyParameters);

            DeleteUnusedKeys();

            // Only the four enhanced types get the info, graphic, abc area and device area
            // definition forms. Macro keyboards skip all four. The abc area form is initialized
            // without a reference to this configurator.
            if (keyType == KeyboardTypes.EnhancedTouch || keyType == KeyboardTypes.EnhancedPopupLayer || keyType == KeyboardTypes.EnhancedPocketPC || keyType == KeyboardTypes.EnhancedPocketPCPopup)
            {
                enhancedInfoDefinitionForm = new EnhancedInfoDefinition2Form();
                enhancedInfoDefinitionForm.InitializeForm(this);

                enhancedGraphicDefinitionForm = new EnhancedGraphicDefinitionForm();
                enhancedGraphicDefinitionForm.InitializeForm(this);

                enhancedAbcAreaDefinitionForm = new EnhancedAbcAreaDefinitionForm();
                enhancedAbcAreaDefinitionForm.InitializeForm();

                enhancedDevDefinitionForm = new EnhancedDeviceAreaDefinitionForm();
                enhancedDevDefinitionForm.InitializeForm(this);
            }

            // designerForm is always created but only initialized for Macro. AssignGridKeys still
            // calls designerForm.SetButtonParameters when graphics are off. enhancedDesignerForm
            // is created and initialized for every type.
            designerForm = new KeyDesignerForm();
            if (keyType == KeyboardTypes.Macro)
                designerForm.InitializeForm( this);

            enhancedDesignerForm= new KeyDesigner2Form();
            enhancedDesignerForm.InitializeForm( this);

            // Keys
            if (!string.IsNullOrEmpty(selectKeyStatement))
            {
                // The table is fetched by the name parsed from the statement, matching how it was
                // queued without a name. ForeignKeyField records the column that links each key to
                // its keyboard.
                Keys = allData.GetDbDataTable(new SqlParser(selectKeyStatement).TableName);
                Keys.ForeignKeyField = keyForeignKeyFieldName;
            }

            // Panels
            if (!string.IsNullOrEmpty(selectPanelStatement))
            {
                InfoPanels = allData.GetDbDataTable(new SqlParser(selectPanelStatement).TableName);
                InfoPanels.ForeignKeyField = panelForeignKeyFieldName;
            }
            if (!string.IsNullOrEmpty(selectPanelTranslationStatement) && !string.IsNullOrEmpty(panelTranslationTableName))
            {
                // MergeInfoPanelTranslation looks parents up in InfoPanels, so panel translations
                // only work when selectPanelStatement was also supplied.
                this.MergeInfoPanelTranslation(allData.GetDbDataTable(panelTranslationTableName));
            }

            // Graphics
            if (!string.IsNullOrEmpty(selectGraphicStatement))
            {
                GraphicControls = allData.GetDbDataTable(new SqlParser(selectGraphicStatement).TableName);
                GraphicControls.ForeignKeyField = graphicForeignKeyFieldName;
            }

            // Abc areas
            if (!string.IsNullOrEmpty(selectAbcAreaStatement))
            {
                AbcAreas = allData.GetDbDataTable(new SqlParser(selectAbcAreaStatement).TableName);
                AbcAreas.ForeignKeyField = abcAreaForeignKeyFieldName;
            }

            // Device areas
            if (!string.IsNullOrEmpty(selectDeviceAreaStatement))
            {
                DeviceAreas = allData.GetDbDataTable(new SqlParser(selectDeviceAreaStatement).TableName);
                DeviceAreas.ForeignKeyField = deviceAreaForeignKeyFieldName;
                // Items for device areas
                string deviceAreaItemsTableName = new SqlParser(selectDeviceAreaItemsStatement).FirstTableNameOrAlias;
                DeviceAreaItems = allData.GetDbDataTable(deviceAreaItemsTableName);
                DeviceAreaItems.ForeignKeyField = deviceAreaItemsForeignKeyFieldName;
                // Each device area gets an empty structural copy of DeviceAreaItems, filled with
                // the items whose account_id matches the area's, compared as strings. Example: an
                // area with account_id 7 receives every item whose account_id reads "7". Two areas
                // that share an account_id each receive the same items.
                foreach (DbDataRecord deviceAreaRecord in DeviceAreas.GetRecords())
                {
                    // Create an empty DeviceAreaItems sub-table and fill it with matching Items
                    DbDataTable deviceAreaItems = DeviceAreaItems.Copy(false, false);
                    deviceAreaItems.ForeignKeyField = deviceAreaItemsForeignKeyFieldName;
                    foreach (DbDataRecord deviceAreaItemRecord in DeviceAreaItems.GetRecords().Where(x => x["account_id"].ToString() == deviceAreaRecord["account_id"].ToString()))
                        deviceAreaItems.AddRecord(deviceAreaItemRecord);
                    deviceAreaRecord.AddTable(deviceAreaItems);
                }
            }

            // Layer parameters
            if (!string.IsNullOrEmpty(selectLayerParameterStatement))
            {
                LayerParameters = allData.GetDbDataTable(layerTableName);
                LayerParameters.ForeignKeyField = layerForeignKeyFieldName;
            }

            // Keys translations
            if (!string.IsNullOrEmpty(keyTranslationsTableName))
            {
                // Key translations are merged only now, after Keys has been loaded, because
                // MergeKeyTranslation finds parents with Keys.GetRecordByID.
                this.MergeKeyTranslation(allData.GetDbDataTable(keyTranslationsTableName));
            }

            // Key scheduling
            if (!string.IsNullOrEmpty(keySchedulingTableName)) 
            {
                // Schedulings are not part of the batched dataset. MergeKeyScheduling issues its
                // own queries, either from a join built on Keys.DbTableName or from the explicit
                // statement.
                if (string.IsNullOrEmpty(selectKeySchedulingsStatement))
                    MergeKeyScheduling(Keys.DbTableName, keySchedulingForeignKeyFieldName, keySchedulingTableName, keySchedulingTranslationsTableName);
                else
                    MergeKeyScheduling(selectKeySchedulingsStatement, keySchedulingTableName, keySchedulingTranslationsTableName);
            }

            if (!string.IsNullOrEmpty(skinSelectStatement))
            {
                // Read back under the fixed name "skins" used when the query was queued.
                // CurrentSkinID is set only when a skin statement was given.
                _skins = allData.GetDbDataTable("skins");
                CurrentSkinID = currentSkinRecordID;
            }

            // Standard keyboard
            if (keyType == KeyboardTypes.Macro)
            {
                MacroKeyboardForm kb = new MacroKeyboardForm();
                kb.SetupKeys(this);
                ConfigForm = kb;
            }
            // POS enhanced keyboard, POS enhanced touch keyboard
            // POS enhanced pocket pc keyboard
            else if (keyType == KeyboardTypes.EnhancedTouch || keyType == KeyboardTypes.EnhancedPocketPC)
            {
                EnhancedTouchKeyboardForm kb;

                // The first constructor argument is true only for EnhancedPocketPC.
                kb = new EnhancedTouchKeyboardForm(keyType == KeyboardTypes.EnhancedPocketPC, aspectRatio);

                kb.SetupKeys(record, this, keyboardID, false, true, showNewButton, showLayerChoice, showPrintButtons, showOperatorDisplay, showCopyToLayer, showLanguage);
                kb.SetReadOnly(readOnly);
                ConfigForm = kb;
            }
            // POS enhanced popup layer, POS enhanced popup pocket pc layer
            else if (keyType == KeyboardTypes.EnhancedPopupLayer || keyType == KeyboardTypes.EnhancedPocketPCPopup)
            {
                EnhancedTouchKeyboardForm kb;

                kb = new EnhancedTouchKeyboardForm(false, aspectRatio);
                // Popups pass a null record and true as the fourth argument. The last two flags
                // report whether the abc area and device area tables are loaded.
                kb.SetupKeys(null, this, keyboardID, true, true, showNewButton, showLayerChoice, showPrintButtons, showOperatorDisplay, showCopyToLayer, showLanguage, AbcAreas != null, DeviceAreas != null);
                kb.SetReadOnly(readOnly);
                ConfigForm = kb;
            }
        }

        // Opens the keyboard configurator window.
        public void ConfigureCustomKeyboard(Form parentForm, DbDataRecord record, string description, int layerNum, KeyboardTypes keyType, AspectRatios aspectRatio, PopupTypeEnum popupType, bool readOnly,
            string selectKeyStatement, string keyForeignKeyFieldName,
            string selectPanelStatement, string panelForeignKeyFieldName,
            string selectGraphicStatement, string graphicForeignKeyFieldName,
            string selectAbcAreaStatement, string abcAreaForeignKeyFieldName,
            string selectDeviceAreaStatement, string deviceAreaForeignKeyFieldName,
            string selectDeviceAreaItemsStatement, string deviceAreaItemsForeignKeyFieldName,
            string selectLayerParameterStatement, string layerForeignKeyFieldName,
            string keyTranslationsTableName, string keyTranslationsForeignKeyFieldName,
            string keySchedulingTableName, string keySchedulingForeignKeyFieldName, string keySchedulingTranslationsTableName,
            bool showNewButton, bool showLayerChoice, bool showPrintButtons, bool showOperatorDisplay, bool showCopyToLayer, bool showLanguage,
            List<int> layersReadOnly = null,
            string selectKeyTranslationsStatement = null,
            string selectKeySchedulingsStatement = null,
            string selectPanelTranslationStatement = null,
            string panelTranslationTableName = null,
            string skinSelectStatement = null
            , int? currentSkinRecordID = null     // Activates current skin selection for panels
            )
        {
            // The wait cursor covers the loading phase and is reset before the modal dialog opens.
            // The finally block resets it again if initialization throws.
            try
            {
                parentForm.Cursor = Cursors.WaitCursor;

                InitializeCustomConfigurator(record, description, layerNum, keyType, aspectRatio, popupType, readOnly,
                                    selectKeyStatement, keyForeignKeyFieldName,
                                    selectPanelStatement, panelForeignKeyFieldName,
                                    selectGraphicStatement, graphicForeignKeyFieldName,
                                    selectAbcAreaStatement, abcAreaForeignKeyFieldName,
                                    selectDeviceAreaStatement, deviceAreaForeignKeyFieldName,
                                    selectDeviceAreaItemsStatement, deviceAreaItemsForeignKeyFieldName,
                                    selectLayerParameterStatement, layerForeignKeyFieldName,
                                    keyTranslationsTableName, keyTranslationsForeignKeyFieldName,
                                    keySchedulingTableName, keySchedulingForeignKeyFieldName, keySchedulingTranslationsTableName,
                                    showNewButton, showLayerChoice, showPrintButtons, showOperatorDisplay, showCopyToLayer, showLanguage,
                                    layersReadOnly,
                                    selectKeyTranslationsStatement,
                                    selectKeySchedulingsStatement,
                                    selectPanelTranslationStatement,
                                    panelTranslationTableName,
                                    skinSelectStatement,
                                    currentSkinRecordID);

                parentForm.Cursor = Cursors.Default;                

                ConfigForm.ShowDialog(parentForm);
            }
            finally
            {
                parentForm.Cursor = Cursors.Default;
            }
        }
        

        /// <summary>
        /// Opens the configurator window of a macro or an enhanced popup layer.
        /// </summary>
        public void ConfigureKeyboard(Form parentForm, int keyboardID, KeyboardTypes keyType, AspectRatios aspectRatio, PopupTypeEnum popupType, bool readOnly)
        {
            try
            {
                parentForm.Cursor = Cursors.WaitCursor;
                // Macros and popup layers have no placeholder keys, so the out value is discarded.
                InitializeConfigurator(keyboardID, keyType, aspectRatio, popupType, readOnly, out KeyPlaceHolderButton _);
                parentForm.Cursor = Cursors.Default;
                ConfigForm.ShowDialog(parentForm);
            }
            finally
            {
                parentForm.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Loads a macro (macro_keys) or an enhanced popup layer (its keys, panels, graphics, areas,
        /// parameters, translations and schedulings) into the configurator. These keyboards have
        /// no key placeholders, so clickedKey is always null.
        /// </summary>
        public void InitializeConfigurator(int keyboardID, KeyboardTypes keyType, AspectRatios aspectRatio, PopupTypeEnum popupType, bool readOnly, out KeyPlaceHolderButton clickedKey)
        {
            // Set first so the out parameter is assigned on both return paths.
            clickedKey = null;
            if (keyType == KeyboardTypes.Macro)
            {
                // A macro is loaded with one layer, only a keys statement filtered by macro_id, no
                // translations, schedulings or skins, and every show flag false.
                DbDataRecord macro = Globals.SelectRecord("macros", keyboardID);
                InitializeCustomConfigurator(macro, SafeConvert.ToString(macro["description"]), 1, keyType, aspectRatio, popupType, readOnly,
                    "SELECT * FROM macro_keys WHERE macro_id = " + keyboardID, "macro_id", null, null, null, null, null, null, null, null, null, null,
                    null, null, null, null, null, null, null, false, false, false, false, false, false);
                return;
            }
            // Each popup table is filtered by popup_layer_id, and device area items are selected
            // through a subquery on the layer's areas. keysOf is formatted with a table name to
            // select rows joined with enhanced_popup_keys. For example, with keyboardID 12 and
            // lan_enhanced_popup_keys it selects rows where enhanced_popup_keys.popup_layer_id =
            // 12, ordered by key_id. That ordering is what the merge methods rely on.
            DbDataRecord popup = Globals.SelectRecord("popup_layers", keyboardID);
            string where = " WHERE popup_layer_id = " + keyboardID;
            string keysOf = "SELECT {0}.* FROM enhanced_popup_keys, {0} WHERE enhanced_popup_keys.popup_layer_id = " + keyboardID + " AND enhanced_popup_keys.id = {0}.key_id ORDER BY {0}.key_id";
            // For popups, the show flags are: new button, operator display and language on; layer
            // choice, print and copy-to-layer off. No read-only layers, skins or current skin are
            // passed.
            InitializeCustomConfigurator(popup, SafeConvert.ToString(popup["description"]), 1, keyType, aspectRatio, popupType, readOnly,
                "SELECT * FROM enhanced_popup_keys" + where, "popup_layer_id", "SELECT * FROM popup_info_texts" + where, "popup_layer_id",
                "SELECT * FROM popup_graphic_items" + where, "popup_layer_id", "SELECT * FROM popup_abc_areas" + where, "popup_layer_id",
                "SELECT * FROM popup_device_areas" + where, "popup_layer_id",
                "SELECT * FROM popup_device_area_items WHERE popup_device_area_id IN (SELECT id FROM popup_device_areas" + where + ")", "popup_device_area_id",
                "SELECT * FROM popup_layer_parameters" + where, "popup_layer_id", "lan_enhanced_popup_keys", "popup_layer_id",
                "popenh_keys_scheduling", "popup_layer_id", "lan_popenh_keys_sched", true, false, false, true, false, true, null,
                string.Format(keysOf, "lan_enhanced_popup_keys"), string.Format(keysOf, "popenh_keys_scheduling"),
                "SELECT * FROM lan_popup_info_texts WHERE parent_id IN (SELECT id FROM popup_info_texts" + where + ")", "lan_popup_info_texts");
        }

        /// <summary>
        /// Builds a join that selects translation rows for every key of this keyboard, sorted by
        /// key_id. Example: key table keys, translation table lan_keys, foreign key kb_id and
        /// keyboardID 5 give "SELECT lan_keys.* FROM keys, lan_keys WHERE keys.kb_id=5 AND
        /// keys.id=lan_keys.key_id ORDER BY lan_keys.key_id". It is queued under the translation
        /// table name so it can be read back by that name.
        /// </summary>
        private void AddKeyTranslation(QueryCollection queries, string keyTableName, string foreignKey, string translationsTableName)
        {
            string query = string.Format(
                "SELECT {1}.* FROM {0}, {1} WHERE {0}.{2}={3} AND {0}.id={1}.key_id ORDER BY {1}.key_id",
                keyTableName, translationsTableName, foreignKey, keyboardID);
            queries.AddQuery(translationsTableName, query);
        }

        /// <summary>
        /// Rows are grouped by consecutive key_id. A new sub-table is created and attached to the
        /// key record whenever key_id changes. Example: key_ids 3, 3, 8 produce two sub-tables,
        /// holding two rows under key 3 and one under key 8. If the rows were unsorted, a key could
        /// end up with several sub-tables. TranslationsTableName is set even when there are no
        /// rows.
        /// </summary>
        private void MergeKeyTranslation(DbDataTable translations)
        {
            DbDataRecord keyRec = null;
            DbDataTable translationTable = null;
            for (int i = 0; i < translations.RecordCount; ++i)
            {
                DbDataRecord translationRec = translations.GetRecord(i); 
                int keyId = Convert.ToInt32(translationRec["key_id"]);
                if (keyRec == null || keyRec.ID != keyId)
                {
                    translationTable = new DbDataTable(translations.DbTableName);
                    translationTable.ForeignKeyField = "key_id";
                    keyRec = Keys.GetRecordByID(keyId);
                    keyRec.AddTable(translationTable);
                }
                translationTable.AddRecord(translationRec);
            }
            this.TranslationsTableName = translations.DbTableName;
        }

        /// <summary>
        /// Works the same way as MergeKeyTranslation, but groups by parent_id under InfoPanels
        /// records. It sets the static table name that is shared by all instances.
        /// </summary>
        private void MergeInfoPanelTranslation(DbDataTable translations)
        {                    
            DbDataRecord panelRec = null;
            DbDataTable translationTable = null;
            for (int i = 0; i < translations.RecordCount; ++i)
            {
                DbDataRecord translationRec = translations.GetRecord(i);
                int panelId = Convert.ToInt32(translationRec["parent_id"]);
                if (panelRec == null || panelRec.ID != panelId)
                {
                    translationTable = new DbDataTable(translations.DbTableName);
                    translationTable.ForeignKeyField = "parent_id";
                    panelRec = InfoPanels.GetRecordByID(panelId);
                    panelRec.AddTable(translationTable);
                }
                translationTable.AddRecord(translationRec);
            }
            KeyboardConfig.InfoPanelsTranslationsTableName = translations.DbTableName;
        }

        /// <summary>
        /// Builds the same key-join pattern as AddKeyTranslation for the scheduling table, then
        /// delegates to the statement-based overload.
        /// </summary>
        private void MergeKeyScheduling(string keyTableName, string foreignKey, string schedulingTableName, string schedulingTranslationsTableName)
        {
            string schedulingQueryString;
            schedulingQueryString = string.Format(
                "SELECT {1}.* FROM {0}, {1} WHERE {0}.{2}={3} AND {0}.id={1}.key_id ORDER BY {1}.key_id",
            keyTableName, schedulingTableName, foreignKey, keyboardID);
            MergeKeyScheduling(schedulingQueryString, schedulingTableName, schedulingTranslationsTableName);
        }

        /// <summary>
        /// If the scheduling table does not exist on the server, the method returns before
        /// SchedulingTableName and SchedulingTranslationsTableName are set. Rows are grouped under
        /// key records by consecutive key_id, like translations. When a translations table is
        /// named, one further query is run for each scheduling row.
        /// </summary>
        private void MergeKeyScheduling(string selectStatement, string schedulingTableName, string schedulingTranslationsTableName)
        {
            if (!Globals.Server.TableExists(Globals.DbAlias, schedulingTableName))
                return;
            DbDataTable allSchedulingParameters = Globals.SelectTable(selectStatement);

            DbDataRecord keyRecord = null;
            DbDataTable schedulingTable = null;
            for (int i = 0; i < allSchedulingParameters.RecordCount; ++i)
            {
                DbDataRecord schedulingRec = allSchedulingParameters.GetRecord(i);
                int keyID = Convert.ToInt32(schedulingRec["key_id"]);
                if (keyRecord == null || keyRecord.ID != keyID)
                {
                    schedulingTable = new DbDataTable(schedulingTableName);
                    schedulingTable.ForeignKeyField = "key_id";
                    keyRecord = Keys.GetRecordByID(keyID);
                    keyRecord.AddTable(schedulingTable);
                }
                schedulingTable.AddRecord(schedulingRec);

                if (!string.IsNullOrEmpty(schedulingTranslationsTableName))
                    MergeSchedulingTranslations(schedulingRec, schedulingTranslationsTableName);
            }
            SchedulingTableName = schedulingTableName;
            SchedulingTranslationsTableName = schedulingTranslationsTableName;
        }

        /// <summary>
        /// Selects the translations whose scheduling_id equals this scheduling record's ID and
        /// attaches them as a sub-table, even when the result is empty.
        /// </summary>
        private void MergeSchedulingTranslations(DbDataRecord schedulingRec, string schedulingTranslationsTableName)
        {
            DbDataTable translations = Globals.SelectTable(string.Format(
                "SELECT {0}.* FROM {0} WHERE scheduling_id={1}",
                schedulingTranslationsTableName, schedulingRec.ID));

            translations.ForeignKeyField = "scheduling_id";
            schedulingRec.AddTable(translations);
        }

        /// <summary>
        /// Languages are sorted by main_language descending, so the first row sets mainLanguageID.
        /// The combo selects the entry matching Globals.CurrentMultilanguageLanguageID, or the
        /// first entry if none matches. With no enabled languages, the combo is hidden and
        /// mainLanguageID is left unchanged.
        /// </summary>
        internal void AssignLanguageCombo(DevExpress.XtraEditors.ImageComboBoxEdit cbLanguage)
        {
            DbDataTable languages = Globals.SelectTable("SELECT language_id, main_language FROM system_languages WHERE enabled = 1 ORDER BY main_language DESC");
            if (languages.RecordCount > 0)
            {
                this.mainLanguageID = Convert.ToInt32(languages.GetRecord(0)["language_id"]);
                int selectedIndex = 0;
                cbLanguage.Properties.Items.Clear();
                for (int i = 0; i < languages.RecordCount; ++i)
                { 
                    int languageID = Convert.ToInt32(languages.GetRecord(i)["language_id"]);
                    string languageName = Trl.GetAvailableLanguages()[Trl.HashToLanguageCode(languageID)];
                    cbLanguage.Properties.Items.Add(
                        new DevExpress.XtraEditors.Controls.ImageComboBoxItem(languageName, languageID, -1));
                    if (languageID == Globals.CurrentMultilanguageLanguageID)
                        selectedIndex = i;
                }
                cbLanguage.SelectedIndex = selectedIndex;
            }
            else
            {
                cbLanguage.Visible = false;
            }
        }

        /// <summary>
        /// Creates the grid buttons, then subscribes the click and drag-drop handlers. Each call
        /// adds another subscription, so calling it twice on one grid runs each handler twice.
        /// </summary>
        public void CreateKeys(ButtonGrid grid, int rows, int columns, int buttonDistance, int startNumFrom)
        {
            grid.CreateKeys(rows, columns, buttonDistance, startNumFrom);
            grid.KeyClick += grid_KeyClick;
            grid.KeyDragDrop += grid_DragDrop;
        }

        /// <summary>
        /// For each button, the method scans Keys for a record whose key_num matches the button's
        /// key number. Records with FUNCTION_NUM 0 have their parameter lists cleaned as the scan
        /// passes them. A button with no matching record gets the shared empty record def.
        /// </summary>
        public void AssignGridKeys(ButtonGrid grid)
        {
            DbDataRecord def = new DbDataRecord("");
            CleanKeyParameters(def);      // Clean parameter lists stored in the data record
            foreach (QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2 button in grid.Controls)
            {
                bool keyFound = false;
                for (int i = 0; i < Keys.RecordCount; i++)
                {
                    DbDataRecord record = Keys.GetRecord(i);
                    int num = Convert.ToInt32(record["key_num"]);
                    if (Convert.ToInt32(record["FUNCTION_NUM"])==0) 
                        CleanKeyParameters(record);// Clean parameter lists stored in the data record
                    if (num == button.GetKeyNum())
                    {
                        // When bit 1 of bitType is set, records on other layers are skipped and
                        // the scan continues looking for a record on CurrentLayer.
                        if ((bitType & 1) > 0 && Convert.ToInt32(record["layer_num"]) != this.CurrentLayer)
                            continue;
                        // Records lacking text_lookup get the field added as null and marked
                        // Temporary, so the check below can rely on the field existing.
                        if(!record.FieldPresent("text_lookup"))
                        { 
                            record["text_lookup"] = DBNull.Value;
                            record.GetField("text_lookup").Temporary = true;
                        }
                        // The function text is computed only while text_lookup is still null.
                        // Later calls reuse the stored text instead of running the designer again.
                        if (!ShowGraphics && record["text_lookup"] == DBNull.Value)
                        { 
                            this.designerForm.SetButtonParameters(record, this.LanguageID, 0, 0, false);
                            record["text_lookup"]=this.designerForm.GetFunctionText();
                            record.GetField("text_lookup").Temporary = true;
                        }
                        grid.AssignKeyProperties(button, record, Bitmaps, ShowGraphics, this.SetGraphicalAttributes, TranslationsTableName);
                        keyFound = true;
                        break;
                    }
                }
                if(!keyFound)
                    grid.AssignKeyProperties(button, def, Bitmaps, ShowGraphics, this.SetGraphicalAttributes, TranslationsTableName);
            }
        }

        /// <summary>
        /// Clears keys, panels, graphics, abc areas and layer parameters. DeviceAreas and
        /// DeviceAreaItems are not included.
        /// </summary>
        internal void ClearAllLayers()
        {
            ClearInternalStructure(Keys);
            ClearInternalStructure(InfoPanels);
            ClearInternalStructure(GraphicControls);
            ClearInternalStructure(AbcAreas);
            ClearInternalStructure(LayerParameters);
        }

        /// <summary>
        /// The loop runs backwards so that RemoveRecordAt(i) cannot shift records that are still to
        /// be visited. Records with a positive ID go through DeleteRecord, and others are removed
        /// by position. With recordID set, only the first match is removed. With no recordID, every
        /// record that has an ID field is removed. Records without an ID field and a null table are
        /// left alone.
        /// </summary>
        internal void ClearInternalStructure(DbDataTable table, int? recordID = null)
        {
            if (table == null)
                return;
            for (int i = table.RecordCount - 1; i >= 0; i--)
            {
                DbDataRecord rec = table.GetRecord(i);
                if (rec.FieldPresent("ID"))
                {
                    if (recordID == null || rec.ID == recordID.Value)
                    {
                        if (rec.ID > 0)
                            table.DeleteRecord(rec.ID);
                        else
                            table.RemoveRecordAt(i);
                        if (recordID != null)
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Delegates to CreateButtons with -1 and true, and returns the record that CreateButtons
        /// produces.
        /// </summary>
        public DbDataRecord CreatePopupButtons(EnhancedTouchKeyboardForm ownerForm, Panel buttonsPanel)
        {
            return CreateButtons(ownerForm, buttonsPanel, -1, true);
        }
    }
}
