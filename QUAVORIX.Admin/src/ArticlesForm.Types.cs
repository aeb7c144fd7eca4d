/*
 * Holds helper types for ArticlesForm and a dialog that lists every key that places a given
 * article on an enhanced till template, an enhanced popup layer or a macro. ArticlePrice keeps two
 * static maps between price level ids and codes, filled from the pricelevels table and reloaded
 * whenever a lookup misses. ShowArticleUsages stores the article id in a static field and lets
 * InitializeForm query the three key tables and rebuild the scroll container. SetupTableControls
 * lays out a heading and one coloured panel per key, sharing the static currY and isEven fields
 * across calls. A panel's Configure button opens the keyboard designer for that key, saves the
 * change and rebuilds the list, scrolled back to the edited key.
 */
using System;
using System.Data;
using System.IO.Compression;
using System.Linq;
using System.Windows.Forms;

using QUAVORIX.Admin.Components;
using QUAVORIX.Compression;
using QUAVORIX.DbHelper;
using QUAVORIX.SharedData.DbData;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;
using QUAVORIX.Serialization;
using System.Collections.Generic;


using DevExpress.XtraCharts;

namespace QUAVORIX.Admin
{
    public partial class ArticlesForm : FormBase
    {
        /// <summary>
        /// One price of an article for a price level and unit of measure; the price level is held
        /// as its code, either read directly from a plCode column or translated from a
        /// pricelevel_id through the shared static maps.
        /// </summary>
        public class ArticlePrice
        {
            public decimal Price;
            public string Formula;
            public string PricelevelCode;
            public int UOMUnitID;
            public int ArticleID;
            /// <summary>
            /// Shared by all instances and filled only by RefreshDictionaries; a repeated id in the
            /// query result would make its Add call throw.
            /// </summary>
            private static Dictionary<int, string> plCodesById = new Dictionary<int, string>();
            /// <summary>
            /// Filled with the indexer, so if two levels share a code the one sorted last by
            /// global_pricelevel wins.
            /// </summary>
            private static Dictionary<string, int> plIdsByCode = new Dictionary<string, int>();
            /// <summary>
            /// Runs the pricelevels query once, before the type is first used, so the first use of
            /// ArticlePrice needs a working database connection.
            /// </summary>
            static ArticlePrice()
            {
                RefreshDictionaries();
            }

            /// <summary>
            /// Clears both maps before refilling them, so price levels deleted from the table also
            /// disappear from the cache rather than lingering.
            /// </summary>
            private static void RefreshDictionaries()
            {
                DataTable dt = Globals.SelectDataTable("SELECT id, CAST(code AS VARCHAR(20)) code FROM pricelevels ORDER BY global_pricelevel ASC");
                plCodesById.Clear();
                plIdsByCode.Clear();
                foreach (DataRow dr in dt.Rows)
                {
                    // The id-to-code map uses Add while the code-to-id map uses the indexer, so a
                    // duplicate id throws but a duplicate code silently overwrites.
                    plCodesById.Add(SafeConvert.ToInt32(dr["id"]), SafeConvert.ToString(dr["code"]));
                    plIdsByCode[SafeConvert.ToString(dr["code"])] = SafeConvert.ToInt32(dr["id"]);
                }
            }

            /// <summary>
            /// Create from datarow. This datarow must come from a join of ArticlePricesWithFormulas with ArticlePriceFormulas
            /// </summary>
            /// <param name="dr"></param>
            public ArticlePrice(DataRow dr)
            {
                // Takes the code straight from the joined plCode column, so this constructor never
                // touches the cached maps.
                this.Formula = SafeConvert.ToString(dr["formula"]);
                this.PricelevelCode = SafeConvert.ToString(dr["plCode"]);
                this.UOMUnitID = SafeConvert.ToInt32(dr["uom_unit_id"]);
                this.ArticleID = SafeConvert.ToInt32(dr["article_id"]);
                this.Price = SafeConvert.ToDecimal(dr["price"]);
            }


            /// <summary>
            /// Create from record. This record must come from a join of ArticlePricesWithFormulas with ArticlePriceFormulas
            /// </summary>
            /// <param name="artID"></param>
            /// <param name="dbr"></param>
            public ArticlePrice(int artID, DbDataRecord dbr)
            {
                // The article id comes from the caller because this record's article_id column is
                // not read.
                ArticleID = artID; 
                Formula = SafeConvert.ToString(dbr["formula"]);
                // Translates pricelevel_id to a code through the cache, which can trigger a full
                // reload from the database.
                PricelevelCode = GetPricelevelCode(SafeConvert.ToInt32(dbr["pricelevel_id"]));
                UOMUnitID = SafeConvert.ToInt32(dbr["uom_unit_id"]);
                Price = SafeConvert.ToDecimal(dbr["price"]);
            }

            /// <summary>
            /// A missing id causes one reload; if the id is still absent afterwards, the dictionary
            /// indexer throws KeyNotFoundException. Every lookup of an unknown id reruns the query.
            /// </summary>
            public static string GetPricelevelCode(int PLid)
            {
                if (!plCodesById.ContainsKey(PLid))
                {
                    RefreshDictionaries();
                }
                return plCodesById[PLid];
            }

            /// <summary>
            /// Same miss-then-reload pattern as GetPricelevelCode; the string key uses the default
            /// comparer, so the code must match exactly, including case and any trailing spaces
            /// kept by the VARCHAR(20) cast.
            /// </summary>
            public static int GetPricelevelID(string PLCode)
            {
                if (!plIdsByCode.ContainsKey(PLCode))
                {
                    RefreshDictionaries();
                }
                return plIdsByCode[PLCode];
            }

        }

        /// <summary>
        /// Each member's Trl_T attribute carries its display text, and the numeric values are set
        /// explicitly from 0 to 4; All carries an empty text.
        /// </summary>
        public enum ArticleBehaviors
        {
            [Trl_T("Sell Article")]
            Normal = 0, 
            [Trl_T("Addition")]
            Addition = 1, 
            [Trl_T("Container")]
            Container = 2, 
            [Trl_T("Supplement")]
            Supplement = 3,
            [Trl_T("")]
            All = 4
        }

        /// <summary>
        /// Three possible outcomes of a main-UOM price lookup; the enum is private, so it is
        /// visible only inside ArticlesForm.
        /// </summary>
        private enum GetMainUOMPriceResults
        {
            NoPriceFound,
            DefaultPricelevelFound,
            PricelevelFound
        }

        /// <summary>
        /// Callback signature with a database record as the source and a DataRow as the target; the
        /// save delegate below has the same two types with the direction reversed.
        /// </summary>
        public delegate void LoadExtraPriceFieldsDelegate(DbDataRecord sourceRecord, DataRow targetRow);

        public delegate void SaveExtraPriceFieldsDelegate(DataRow sourceRow, DbDataRecord targetRecord);

    }

    /// <summary>
    /// All state used while building the list is static, so it is shared by every instance and kept
    /// between the calls made by ShowArticleUsages and by each Configure click.
    /// </summary>
    public class ArticleUsagesForm : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Set by ShowArticleUsages before the list is built, and read again by InitializeForm each
        /// time a Configure click rebuilds the list.
        /// </summary>
        private static int articleID;
        /// <summary>
        /// Width given to every heading and panel; computed from the scroll container of the form
        /// most recently opened by ShowArticleUsages.
        /// </summary>
        private static int itemsWidth;
        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraEditors.XtraScrollableControl scrContainer;
        private DevExpress.XtraEditors.SimpleButton btnClose;
        private static readonly System.Drawing.Color oddColor = System.Drawing.Color.LightCyan;
        private static readonly System.Drawing.Color evenColor = System.Drawing.Color.LightGreen;
        /// <summary>
        /// Never reset, so panel colours keep alternating across tables and across rebuilds, and
        /// the first panel's colour depends on how many panels were built before it.
        /// </summary>
        private static bool isEven = true;
        /// <summary>
        /// Y position for the next control in the container; InitializeForm resets it to 0 and
        /// SetupTableControls advances it.
        /// </summary>
        private static int currY = 0;

        public ArticleUsagesForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The static article id must be set before InitializeForm runs, because the queries read
        /// it. When no usages are found, a warning is shown and the form is disposed without ever
        /// being displayed.
        /// </summary>
        public static void ShowArticleUsages(int articleID)
        {
            ArticleUsagesForm.articleID = articleID;
            ArticleUsagesForm frm = new ArticleUsagesForm();
            DbDataRecord recArt = Globals.SelectRecord("articles", articleID);
            frm.btnClose.Text = Trl.T("Close");
            // For example, a client width of 422 with an AutoScrollMinSize width of 0 gives panels
            // 402 pixels wide.
            itemsWidth = frm.scrContainer.ClientSize.Width - frm.scrContainer.AutoScrollMinSize.Width - 20;

            // An empty table name and id 0 select no panel, so the first build never scrolls.
            int usagesTotal = InitializeForm(frm, "", 0);
            if (usagesTotal == 0)
            {
                QUAVORIXMessageBox.Show(Trl.T("No article usage found"), Trl.T("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                frm.Dispose();
                return;
            }
            frm.Text = Trl.T("Article {0} {1} ({2} usages)", recArt["code"], recArt["description"], usagesTotal);
            // Blocks until the dialog closes; Configure clicks rebuild the list on this same form
            // while it is open.
            frm.ShowDialog();
            frm.Dispose();
        }

        /// <summary>
        /// Disposes controls removed from the container, together with the fonts of the headings.
        /// </summary>
        private static void DisposeControls(List<Control> controls)
        {
            // Only direct children of the container are passed in, so the label check catches the
            // headings, whose fonts SetupTableControls created; disposing a panel also disposes
            // the labels and button inside it.
            foreach (Control c in controls)
            {
                // The font is taken before Dispose, since it is read from the control being
                // disposed.
                System.Drawing.Font f = c is QUAVORIXLabelControl ? c.Font : null;
                c.Dispose();
                if (f != null) f.Dispose();
            }
        }

        /// <summary>
        /// Returns the total number of usage rows across the three queries. Each query selects keys
        /// whose function_num is 2 and whose data_id is the article id, then the container is
        /// emptied and rebuilt in this order: till templates, popup layers, macros.
        /// </summary>
        private static int InitializeForm(ArticleUsagesForm frm, string selectedTableName, int selectedRecordID)
        {
            currY = 0;
            Dictionary<string, DbDataTable> allTables = new Dictionary<string, DbDataTable>();
            // The aliases id, code, description, keytext and parentid are the names that
            // SetupTableControls and btnConfigure_Click read; only this query adds layernum and
            // tilltype.
            string sqlTillTemplates = "SELECT tk.id AS id, tt.code AS code, tt.description AS description, tk.layer_num AS layernum, tk.key_text AS keytext, tt.id AS parentid, tt.till_type AS tilltype " +
                                 "FROM tilltpl_enhanced_keys tk, till_templates tt WHERE tt.id = tk.till_template_id AND tk.function_num = 2 AND tk.data_id = " +
                                 articleID.ToString() + " ORDER BY tt.code";
            // The key table names passed to SelectTable here match the names btnConfigure_Click
            // switches on.
            allTables.Add(Trl.T("Till templates enhanced"), Globals.SelectTable("tilltpl_enhanced_keys", sqlTillTemplates));

            string sqlPopupLayers = "SELECT pk.id AS id, p.code AS code, p.description AS description, pk.key_text AS keytext, p.id AS parentid " +
                                    "FROM enhanced_popup_keys pk, popup_layers p WHERE p.id = pk.popup_layer_id AND pk.function_num = 2 AND pk.data_id = " + articleID.ToString() + " ORDER BY p.code";
            allTables.Add(Trl.T("Popup layers enhanced"), Globals.SelectTable("enhanced_popup_keys", sqlPopupLayers));

            string sqlMacros = "SELECT mk.id AS id, m.code AS code, m.description AS description, mk.key_text AS keytext, m.id AS parentid " +
                               "FROM macro_keys mk, macros m WHERE m.id = mk.macro_id AND mk.function_num = 2 AND mk.data_id = " + articleID.ToString() + " ORDER BY m.code";
            allTables.Add(Trl.T("Macros"), Globals.SelectTable("macro_keys", sqlMacros));

            // The snapshot is taken before Clear, because Controls.Clear only detaches the
            // controls and does not dispose them.
            List<Control> oldControls = frm.scrContainer.Controls.Cast<Control>().ToList();
            frm.scrContainer.Controls.Clear();
            // Disposal is posted so the clicked Configure button is not disposed inside its own
            // click handling.
            if (oldControls.Count > 0)
            {
                frm.BeginInvoke((MethodInvoker)delegate { DisposeControls(oldControls); });
            }
            frm.scrContainer.Refresh();

            int rows = 0;
            Panel selectedPanel = null;
            foreach (string title in allTables.Keys)
            {
                // Each call appends below the previous table through currY; selectedPanel is
                // passed by ref so that whichever table holds the edited key can set it.
                rows += SetupTableControls(frm, title, allTables[title], selectedTableName, selectedRecordID, ref selectedPanel);
            }
            // After a Configure save this scrolls back to the edited key; when the key was
            // deleted, the id passed in is 0, so nothing is selected.
            if (selectedPanel != null)
            {
                frm.scrContainer.ScrollControlIntoView(selectedPanel);
            }

            return rows;
        }

        /// <summary>
        /// Adds a title and one panel per usage record of the given table
        /// </summary>
        private static int SetupTableControls(ArticleUsagesForm frm, string title, DbDataTable table, string selectedTableName, int selectedRecordID, ref Panel selectedPanel)
        {
            // An empty table adds neither a heading nor panels, and currY is left unchanged.
            if (table.RecordCount == 0) return 0;
            // For example, with currY at 0 and the heading keeping its height of 20, the heading
            // sits at Y 2 and the first panel at Y 24; panels are 60 high with no gap, so three
            // panels fill Y 24 to 204.
            currY += 2;
            QUAVORIXLabelControl lbl = new QUAVORIXLabelControl();
            lbl.Text = title;
            lbl.Font = new System.Drawing.Font("Tahoma", 12f, System.Drawing.FontStyle.Bold);
            lbl.ForeColor = System.Drawing.Color.Blue;
            lbl.Location = new System.Drawing.Point(0, currY);
            lbl.Size = new System.Drawing.Size(itemsWidth, 20);
            frm.scrContainer.Controls.Add(lbl);
            currY += lbl.Height + 2;

            foreach (DbDataRecord dbr in table)
            {
                Panel pnl = new Panel();
                pnl.BorderStyle = System.Windows.Forms.BorderStyle.None;
                pnl.BackColor = isEven ? evenColor : oddColor;
                isEven = !isEven;
                pnl.Location = new System.Drawing.Point(0, currY);
                pnl.Size = new System.Drawing.Size(itemsWidth, 60);
                // The record is stored on both the panel and its button; the click handler reads
                // it from the button's Tag.
                pnl.Tag = dbr;
                frm.scrContainer.Controls.Add(pnl);
                currY += pnl.Height;

                string rec;
                if (table.FieldPresent("shopcode"))
                {
                    rec = Trl.T("Shop {0}, till {1} {2}", dbr["shopcode"], dbr["code"], dbr["description"]);
                }
                else
                {
                    rec = Trl.T("{0} {1}", dbr["code"], dbr["description"]);
                }

                QUAVORIXLabelControl codeLabel = new QUAVORIXLabelControl();
                codeLabel.Text = rec;
                codeLabel.Location = new System.Drawing.Point(2, 2);
                // Labels stop 100 pixels short of the panel's right edge, leaving room for the
                // 80-pixel button placed at width minus 95.
                codeLabel.Size = new System.Drawing.Size(pnl.ClientSize.Width - 100, 20);
                pnl.Controls.Add(codeLabel);

                // Only the till template query selects layernum, so only those rows show a layer
                // number.
                if (table.FieldPresent("layernum"))
                {
                    rec = Trl.T("Layer: {0} Text: {1}", dbr["layernum"], dbr["keytext"]);
                }
                else
                {
                    rec = Trl.T("Text: {0}", dbr["keytext"]);
                }

                QUAVORIXLabelControl keyTextLabel = new QUAVORIXLabelControl();
                keyTextLabel.Text = rec;
                keyTextLabel.Location = new System.Drawing.Point(2, codeLabel.Bottom + 2);
                keyTextLabel.Size = new System.Drawing.Size(pnl.ClientSize.Width - 100, 20);
                pnl.Controls.Add(keyTextLabel);

                DevExpress.XtraEditors.SimpleButton btn = new DevExpress.XtraEditors.SimpleButton();
                btn.Text = Trl.T("Configure");
                btn.Location = new System.Drawing.Point(pnl.ClientSize.Width - 95, 5);
                btn.Size = new System.Drawing.Size(80, 40);
                btn.Click += btnConfigure_Click;
                btn.Tag = dbr;
                pnl.Controls.Add(btn);
                // Table names are compared case-insensitively, and the selected id must be
                // positive, so an empty selection never matches any record.
                if (!string.IsNullOrEmpty(selectedTableName) && selectedRecordID > 0 && selectedTableName.ToLower() == dbr.DbTableName.ToLower() && selectedRecordID == dbr.ID)
                {
                    selectedPanel = pnl;
                }
            }

            return table.RecordCount;
        }

        /// <summary>
        /// Configure a key in a template
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private static void btnConfigure_Click(object sender, EventArgs e)
        {
            // Builds a KeyboardConfig for the key's parent (till template, popup layer or macro)
            // and opens the designer on that single key. On a Yes result it copies or deletes the
            // key definition, stores the compressed key table and rebuilds the list.
            DbDataRecord record = (sender as DevExpress.XtraEditors.SimpleButton).Tag as DbDataRecord;
            string tableName = record.DbTableName;
            KeyboardConfig kbConfig = new KeyboardConfig();
            try
            {
                bool isEnhanced = false;
                int funcBase = 0;
                int keyNumberMax = 0;
                // A fixed 525 by 560 area, used by ButtonSizes to size non-enhanced keys.
                int width = 525;
                int height = 560;
                int startKeyNum = 0;
                if (tableName.ToLower() == "till_template_keys" || tableName.ToLower() == "tilltpl_enhanced_keys")
                {
                    KeyboardConfig.KeyboardTypes tp;
                    DbDataRecord tillTemplate;
                    switch (tableName.ToLower())
                    {
                        case "till_template_keys":
                            tp = KeyboardConfig.KeyboardTypes.Touch;
                            break;
                        case "tilltpl_enhanced_keys":
                            tp = KeyboardConfig.KeyboardTypes.EnhancedTouch;
                            isEnhanced = true;
                            break;
                        default:
                            return;
                    }
                    // The template is loaded through the parentid alias, which holds the till
                    // template id.
                    tillTemplate = Globals.SelectRecord("till_templates", SafeConvert.ToInt32(record["parentid"]));
                    string parentTvdc;
                    string parentTvdcSql;
                    string tvdcUsed;
                    // The template's visibility criteria are turned into the TillKeysFilter macro
                    // before the key queries are built and the configurator is initialized.
                    VisibilityAnalyser.PrepareVisibilityMacros(tillTemplate["VISIBILITY_CRITERIA_ID"].ToString(), out parentTvdc, out parentTvdcSql, out tvdcUsed);
                    SqlParser.AddMacro("TillKeysFilter", parentTvdcSql);
                    // Every SQL builder below receives both the owner template id and the
                    // template's own id.
                    int originTillTemplateID = SafeConvert.ToInt32(tillTemplate["owner_template_id"]);
                    switch (tp)
                    {
                        case KeyboardConfig.KeyboardTypes.EnhancedTouch:
                        case KeyboardConfig.KeyboardTypes.EnhancedPocketPC:
                            {
                                string keysSql, keysLanSql, keysSchedSql, layerParamsSql, textSql, textLanSql, graphicsSql, areasSql, deviceAreasSql, deviceAreaItemsSql;
                                keysSql = TillTemplatesForm.GetKeysSQL("tilltpl_enhanced_keys", originTillTemplateID, tillTemplate.ID);
                                keysLanSql = TillTemplatesForm.GetLanKeysSQL("tilltpl_enhanced_keys", "lan_tilltpl_enhanced_keys", originTillTemplateID, tillTemplate.ID);
                                keysSchedSql = TillTemplatesForm.GetSchedKeysSQL("tilltpl_enhanced_keys", "tilltplenh_keys_scheduling", originTillTemplateID, tillTemplate.ID);
                                layerParamsSql = TillTemplatesForm.GetLayerParamsSQL(originTillTemplateID, tillTemplate.ID);
                                textSql = TillTemplatesForm.GetInfoTextsSQL(originTillTemplateID, tillTemplate.ID);
                                textLanSql = TillTemplatesForm.GetLanInfoTextsSQL(originTillTemplateID, tillTemplate.ID);
                                graphicsSql = TillTemplatesForm.GetGraphicsSQL(originTillTemplateID, tillTemplate.ID);
                                areasSql = TillTemplatesForm.GetAbcAreasSQL(originTillTemplateID, tillTemplate.ID);
                                deviceAreasSql = TillTemplatesForm.GetDeviceAreasSQL(originTillTemplateID, tillTemplate.ID);
                                deviceAreaItemsSql = TillTemplatesForm.GetDeviceAreaItemsSQL(originTillTemplateID, tillTemplate.ID);

                                kbConfig.InitializeCustomConfigurator(tillTemplate, "",
                                    KeyboardConfig.TouchKeyboardLayers, tp, KeyboardConfig.AspectRatios.Format_4_3,
                                    tp == KeyboardConfig.KeyboardTypes.EnhancedPocketPC ? KeyboardConfig.PopupTypeEnum.PocketPos : KeyboardConfig.PopupTypeEnum.TouchScreen,
                                    false, keysSql, "till_template_id", textSql, "till_template_id", graphicsSql, "till_template_id",
                                    areasSql, "till_template_id", deviceAreasSql, "till_template_id", deviceAreaItemsSql, "tilltpl_device_area_id", layerParamsSql, "till_template_id", "lan_tilltpl_enhanced_keys", "till_template_id",
                                    "tilltplenh_keys_scheduling", "till_template_id", "lan_tilltplenh_keys_sched", true, true, true, true, true, true,
                                    TillTemplatesForm.GetReadonlyLayers(tillTemplate), keysLanSql, keysSchedSql, textLanSql, "lan_tilltpl_info_texts",
                                    null, null);

                            }
                            break;
                    }
                }
                else
                {
                    KeyboardConfig.KeyboardTypes tp = KeyboardConfig.KeyboardTypes.Touch;
                    if (record.FieldPresent("tilltype"))
                        tp = (KeyboardConfig.KeyboardTypes)Enum.Parse(typeof(KeyboardConfig.KeyboardTypes), record["tilltype"].ToString());
                    switch (tableName.ToLower())
                    {
                        case "tilltpl_enhanced_keys":
                            isEnhanced = true;
                            break;
                        case "enhanced_popup_keys":
                            tp = KeyboardConfig.KeyboardTypes.EnhancedPopupLayer;
                            isEnhanced = true;
                            break;
                        // For macros, funcBase and keyNumberMax become the 5 rows and 10 columns
                        // of the grid passed to ButtonSizes.
                        case "macro_keys":
                            tp = KeyboardConfig.KeyboardTypes.Macro;
                            funcBase = 5;
                            keyNumberMax = 10;
                            break;
                        default:
                            return;
                    }
                    KeyboardConfig.PopupTypeEnum popupType;
                    // Only touch and pocket types get a popup type; every other type, including
                    // popup layers and macros, gets None.
                    switch (tp)
                    {
                        case KeyboardConfig.KeyboardTypes.EnhancedTouch:
                            popupType = KeyboardConfig.PopupTypeEnum.TouchScreen;
                            break;
                        case KeyboardConfig.KeyboardTypes.PocketPC:
                        case KeyboardConfig.KeyboardTypes.EnhancedPocketPC:
                            popupType = KeyboardConfig.PopupTypeEnum.PocketPos;
                            break;
                        default:
                            popupType = KeyboardConfig.PopupTypeEnum.None;
                            break;
                    }
                    KeyboardConfig.KeyPlaceHolderButton clickedKey;
                    kbConfig.InitializeConfigurator(
                        SafeConvert.ToInt32(record["parentid"]), tp,
                        KeyboardConfig.AspectRatios.Format_4_3, popupType, false,
                        out clickedKey);
                }
                // The usage queries alias the key's own id as id, so record.ID finds the same key
                // inside the loaded configuration.
                DbDataRecord keyRecord = kbConfig.GetKeyRecord(record.ID);
                // Non-enhanced keys get a size computed from their grid position, while enhanced
                // keys use the width and height stored on the key record.
                if (!isEnhanced)
                {
                    int buttonWidth, buttonHeight;
                    ButtonSizes(SafeConvert.ToInt32(keyRecord["key_num"]), startKeyNum, funcBase, keyNumberMax, width, height, out buttonWidth, out buttonHeight);
                    kbConfig.designerForm.SetButtonParameters(keyRecord, 0, buttonWidth, buttonHeight, false);
                }
                else
                {
                    kbConfig.designerForm.SetButtonParameters(keyRecord, 0, new System.Drawing.Size(SafeConvert.ToInt32(keyRecord["width"]), SafeConvert.ToInt32(keyRecord["height"])), false);
                }
                // Hiding Save All leaves the Yes result handled below as the only way this key's
                // changes are saved.
                kbConfig.designerForm.btnSaveAll.Visible = false;
                // Ask user to configure the key:
                if (kbConfig.designerForm.ShowDialog(kbConfig.ConfigForm) == DialogResult.Yes)
                {
                    // Remembers which key to scroll back to after the rebuild.
                    string parentTableName = tableName;
                    int parentID = keyRecord.ID;
                    if (isEnhanced)
                    {
                        kbConfig.CopyEnhKeyDefinition(keyRecord);
                    }
                    else if (kbConfig.designerForm.GetFunction() == 0)
                    {
                        kbConfig.Keys.DeleteRecord(keyRecord.ID);
                        parentTableName = "";
                        parentID = 0;
                    }
                    else
                    {
                        kbConfig.CopyDefinition(keyRecord);
                    }
                    // The parent id is written into the Keys foreign-key field before the table is
                    // compressed and passed to UpdateTable.
                    kbConfig.Keys[kbConfig.Keys.ForeignKeyField] = SafeConvert.ToInt32(record["parentid"]);
                    Globals.UpdateTable(CompressionHelper.CompressObject(kbConfig.Keys, CompressionLevel.Optimal));
                    // Rebuilds the form that owns the clicked button; that button is among the old
                    // controls, and InitializeForm disposes them later through BeginInvoke.
                    InitializeForm((sender as DevExpress.XtraEditors.SimpleButton).FindForm() as ArticleUsagesForm, parentTableName, parentID);
                }
            }
            finally
            {
                // Runs on every path out of the try block, including the early returns from the
                // switch statements.
                kbConfig.Dispose();
                kbConfig = null;
            }
        }

        /// <summary>
        /// Splits the total area into a grid in which colWidths[i] and rowHeights[i] are the right
        /// and bottom edges of column and row i, so rounding leftovers fall toward the start. For
        /// example, key 7 in a grid of 5 rows and 10 columns over 525 by 560 has column edges 369
        /// and 421 and row edges 0 and 112, giving a key 50 by 110. gridColumns must be positive,
        /// and the key number minus the start must be below rows times columns, or the division or
        /// array index throws.
        /// </summary>
        private static void ButtonSizes(int buttonNum, int startNumFrom, int gridRows, int gridColumns, int totWidth, int totHeight, out int width, out int height)
        {
            int[] rowHeights = new int[gridRows + 1];
            int[] colWidths = new int[gridColumns + 1];

            for (int i = gridColumns; i > 0; i--)
            {
                colWidths[i] = totWidth;
                totWidth -= totWidth / i;
            }
            colWidths[0] = 0;

            for (int i = gridRows; i > 0; i--)
            {
                rowHeights[i] = totHeight;
                totHeight -= totHeight / i;
            }
            rowHeights[0] = 0;

            // Find out row and column of key
            buttonNum -= startNumFrom;
            int rowNum = buttonNum / gridColumns;
            int colNum = buttonNum % gridColumns;

            // Set button width and height
            width = colWidths[colNum + 1] - colWidths[colNum] - 2;
            height = rowHeights[rowNum + 1] - rowHeights[rowNum] - 2;
        }

        /// <summary>
        /// Closing ends ShowDialog in ShowArticleUsages, which then disposes the form.
        /// </summary>
        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out a 422 by 427 scroll container above the Close button; ShowArticleUsages
        /// replaces the button's fixed text with its translation.
        /// </summary>
        private void InitializeComponent()
        {
            this.scrContainer = new DevExpress.XtraEditors.XtraScrollableControl();
            this.btnClose = new DevExpress.XtraEditors.SimpleButton();
            this.SuspendLayout();
            // 
            // scrContainer
            // 
            this.scrContainer.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.scrContainer.Location = new System.Drawing.Point(1, 12);
            this.scrContainer.Name = "scrContainer";
            this.scrContainer.Size = new System.Drawing.Size(422, 427);
            this.scrContainer.TabIndex = 0;
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(310, 445);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(110, 32);
            this.btnClose.TabIndex = 1;
            this.btnClose.Text = "Close";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // ArticleUsagesForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(424, 481);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.scrContainer);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ArticleUsagesForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.ResumeLayout(false);
        }
    }
}
