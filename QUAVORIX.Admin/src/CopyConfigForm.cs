/*
 * Copies the configuration of one source till, popup, macro or till template onto destinations the
 * user checks in a modal dialog. A public static entry point for each kind loads the source row,
 * stores its id and type in the form's fields, fills the destination list from the database and
 * shows the dialog. CurrentMode then routes the Copy button, the visibility combo and item drawing
 * to the matching routine. Each copy routine loops over the checked destinations, copying the main
 * record field by field and then its child tables through UpdateChildTable. UpdateChildTable
 * matches rows by unique key, syncs the attached translation and scheduling rows and writes the
 * destination table back. Known database errors go through HandleException, which shows them and
 * turns them into a failed copy, so the user can choose to continue or abort.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.ServiceModel;
using System.Text;
using System.Windows.Forms;
using QUAVORIX.Admin.Components;
using QUAVORIX.Core.Debug;
using QUAVORIX.DbHelper;
using QUAVORIX.SharedData.DbData;
using QUAVORIX.Translation;

namespace QUAVORIX.Admin
{
    /// <summary>
    /// Outside derived classes, instances come only from the static entry points, since the
    /// constructor is protected. Each entry point configures, shows and disposes its own form.
    /// </summary>
    public class CopyConfigForm : XtraForm
    {
        #region Controlli interni

        /// <summary>
        /// Shop of the source till. It is set only in till mode and passed on to the quick till
        /// insert.
        /// </summary>
        private int currentShopId;
        /// <summary>
        /// Id of the source row in the current mode. Every destination query excludes it, so the
        /// source never lists itself as a destination, and every copy reads from it.
        /// </summary>
        private int currentItemId;
        /// <summary>
        /// Type of the source till or template. It widens the destination queries, picks the key
        /// tables and decides which conversions and child tables apply.
        /// </summary>
        private int currentTillType;
        /// <summary>
        /// Type of the source popup. It chooses the popup key table and the conversions in
        /// CopyPopupConfiguration.
        /// </summary>
        private int currentPopupType;
        protected QUAVORIXLabelControl lblVisibilityCriteriaSearch;
        protected DbSearchComboBox cbVisibilityCriteriaSearch;
        CheckedListBoxControl clbLayers;
        QUAVORIXLabelControl lblLayers;
        SimpleButton btnDeselectAll;
        SimpleButton btnSelectAll;
        SimpleButton btnDeselectAllLayers;
        SimpleButton btnSelectAllLayers;
        CheckEdit ckCopyPrinterBitmaps;
        CheckEdit ckCopyLocalSetupParameters;
        /// <summary>
        /// Set by each entry point before the list is filled. The Copy button, visibility change
        /// and DrawItem handlers all branch on it.
        /// </summary>
        ConfigMode CurrentMode = ConfigMode.Till;

        #endregion

        #region Costruttore

        protected CopyConfigForm()
        {
            this.InitializeComponent();
        }

        #endregion

        #region Load

        /// <summary>
        /// Translates the form's captions once it loads, which happens inside ShowDialog after the
        /// entry point has set the source and group texts.
        /// </summary>
        private void CopyConfigForm_Load(object sender, EventArgs e)
        {
            Globals.TranslateForm(this, false);
        }

        #endregion

        #region Liste di selezione

        /// <summary>
        /// Riempie la lista con le casse di destinazione
        /// </summary>
        private void FillDestinationTills()
        {
            // Pulisce la lista delle casse
            this.clbDestinationItems.Items.Clear();

            // Disabilita la lista dei layer
            this.clbLayers.Visible = false;
            this.lblLayers.Visible = false;
            this.btnSelectAllLayers.Visible = false;
            this.btnDeselectAllLayers.Visible = false;
            // These check box states are reset on every refill, including after a visibility
            // change or a quick insert. In till mode, keyboard copy therefore always ends up off
            // and hidden, configuration copy on, and printer bitmaps off.
            this.ckCopyKeyboard.Checked = false;
            this.ckCopyKeyboard.Visible = false;
            this.ckCopyConfiguration.Checked = true;

            this.ckCopyPrinterBitmaps.Checked = false;

            // With the layer column hidden, the destination list is stretched across the group,
            // leaving a 15 pixel margin.
            clbDestinationItems.Width = grbDestination.ClientRectangle.Width - 15;

            string tillType = this.currentTillType.ToString();

            // The string is spliced into a parenthesised condition. Source type 1 yields
            // (TILLS.TILL_TYPE = 1 OR TILLS.TILL_TYPE = 7), type 4 also lists type 9, and any
            // other type matches only itself.
            if (this.currentTillType == 1)
            {
                tillType = "1 OR TILLS.TILL_TYPE = 7";
            }
            else if (this.currentTillType == 4)
            {
                tillType = "4 OR TILLS.TILL_TYPE = 9";
            }

            // The shop code column comes from FieldNameCode through the {0} slots, and the
            // !!ShopsFilter token stays in the text handed to SqlParser. Only enabled tills other
            // than the source are listed, ordered by shop code and then till code.
            QUAVORIX.DbHelper.SqlParser sql = new QUAVORIX.DbHelper.SqlParser(
                String.Format(
                "SELECT TILLS.ID ID, SHOPS.{0} SHOPCODE, TILLS.CODE TILLCODE, TILLS.DESCRIPTION TILLDESC, TILLS.TILL_TYPE TILLTYPE " +
                    "FROM SHOPS, TILLS " +
                    "WHERE TILLS.SHOP_ID = SHOPS.ID AND " +
                    "(TILLS.TILL_TYPE = " + tillType + ") AND " +
                    "TILLS.ID <> " + this.currentItemId.ToString() + " AND " +
                    "TILLS.ENABLED = 1 " +
                    "!!ShopsFilter " +
                    "ORDER BY SHOPS.{0}, TILLS.CODE", this.FieldNameCode));

            DbDataTable Tills;

            // When a visibility criterion is chosen, its shop id macro becomes the parser's
            // additional conditions. With none (DBNull), visibility does not filter the list.
            if (cbVisibilityCriteriaSearch.DbValue != DBNull.Value)
            {
                string SelectedCriteria = cbVisibilityCriteriaSearch.DbValue?.ToString() ?? string.Empty;
                string ShopIdMacro = VisibilityAnalyser.GetShopIDMacroFromVisibility(SelectedCriteria); //Regole di visibilità
                sql.AdditionalConditions = ShopIdMacro;
            }
            // The query text is taken from the parser after AdditionalConditions is set, so the
            // criterion is part of it.
            Tills = Globals.SelectTable(sql.ToString());

            // Carica casse
            for (int r = 0; r < Tills.RecordCount; r++)
            {
                DbDataRecord TillRecord = Tills.GetRecord(r);

                // Codes are right-aligned in four characters so they line up in the list's Courier
                // New font. Shop 12, till 3 and description Bar give '  12,    3 - Bar'.
                string ItemLine = string.Format("{0,4}, {1,4} - {2}", TillRecord["SHOPCODE"], TillRecord["TILLCODE"], TillRecord["TILLDESC"]);

                // Crea item per descrizione completa
                ListItem fullItem = new ListItem();
                // The item keeps the till id for copying and TILL_TYPE for DrawItem highlighting.
                // Its ToString returns LineDesc, the displayed text.
                fullItem.ItemId = TillRecord.ID;
                fullItem.ItemCode = Convert.ToString(TillRecord["TILLCODE"]);
                fullItem.ItemDesc = (TillRecord["TILLDESC"]).ToString();
                fullItem.LineDesc = ItemLine;
                fullItem.ItemType = Convert.ToInt32(TillRecord["TILLTYPE"]);

                // Aggiunge alla lista
                clbDestinationItems.Items.Add(new CheckedListBoxItem(fullItem, false));
            }
        }

        /// <summary>
        /// Riempie la lista con le popup di destinazione
        /// </summary>
        private void FillDestinationPopups()
        {
            // Disabilita la lista dei layer
            this.clbLayers.Visible = false;
            this.lblLayers.Visible = false;
            this.btnSelectAllLayers.Visible = false;
            this.btnDeselectAllLayers.Visible = false;

            // Unlike the till fill, this leaves the copy check boxes as they are.
            clbDestinationItems.Width = grbDestination.ClientRectangle.Width - 15;

            this.clbDestinationItems.Items.Clear();

            string type = this.currentPopupType.ToString();

            // popup_type 1 == pocket_standard, stesso trattamento di Standard
            if (this.currentPopupType == 1)
            {
                // Source type 1 also lists type 8 popups, giving (POPUP_LAYERS.POPUP_TYPE = 1 OR
                // POPUP_LAYERS.POPUP_TYPE = 8). CopyPopupConfiguration converts the keyboard for
                // such pairs instead of copying rows.
                type = "1 OR POPUP_LAYERS.POPUP_TYPE = 8";
            }
            else if (this.currentPopupType == 4)
            {
                // Source type 4 also lists type 1 popups, whose keyboard copy goes through
                // ConvertPopupPocketToStandard.
                type = "4 OR POPUP_LAYERS.POPUP_TYPE = 1";
            }

            // The description falls back from the current-language translation to the
            // main-language one, and then to the row's own description, through COALESCE over the
            // two lan_popup_layers lookups.
            QUAVORIX.DbHelper.SqlParser sql = new QUAVORIX.DbHelper.SqlParser(
                "SELECT POPUP_LAYERS.ID ID, POPUP_LAYERS.CODE POPUPCODE, " +
                "COALESCE( " +
                "(SELECT description FROM lan_popup_layers WHERE parent_id = popup_layers.id AND field_name = 'DESCRIPTION' AND language_id = !!CurrentLanguageID ), " +
                "(SELECT description FROM lan_popup_layers WHERE parent_id = popup_layers.id AND field_name = 'DESCRIPTION' AND language_id = !!MainLanguageID ), " +
                "popup_layers.description) AS POPUPDESC, " +
            "POPUP_LAYERS.POPUP_TYPE POPUPTYPE, POPUP_LAYERS.VISIBILITY_CRITERIA_ID POPUPVISIBILITYID " +
                    "FROM POPUP_LAYERS " +
                    "WHERE POPUP_LAYERS.ID <> " + this.currentItemId.ToString() + " AND " +
                    "(POPUP_LAYERS.POPUP_TYPE = " + type + ") " +
                    "!!FullAccessVisibilityChildFilter " +
                    "ORDER BY POPUP_LAYERS.CODE");

            DbDataTable Popups;

            if (cbVisibilityCriteriaSearch.DbValue != DBNull.Value)
            {
                string SelectedCriteria = cbVisibilityCriteriaSearch.DbValue?.ToString() ?? string.Empty;
                // Only the SQL where part of the chosen criterion is used here; the other outputs
                // are discarded.
                VisibilityAnalyser.PrepareVisibilityMacros(SelectedCriteria, out _, out string sqlWhere, out _);
                if ((!string.IsNullOrEmpty(sqlWhere))
                    && (sqlWhere.Contains("{0}")))
                {
                    // A {0} in the condition is a slot for the table prefix, so it is qualified
                    // with POPUP_LAYERS. A condition without the slot is used as it is.
                    sqlWhere = string.Format(sqlWhere, "POPUP_LAYERS.");
                }
                sql.AdditionalConditions = sqlWhere;
            }
            Popups = Globals.SelectTable(sql.ToString());

            // Carica popup
            for (int r = 0; r < Popups.RecordCount; r++)
            {
                DbDataRecord popupRecord = Popups.GetRecord(r);

                // The popup code is padded to four characters, so code 7 with description Drinks
                // gives '   7 - Drinks'.
                string ItemLine = String.Format("{0,4} - {1}", popupRecord["POPUPCODE"], popupRecord["POPUPDESC"]);

                // Crea item per descrizione completa
                ListItem fullItem = new ListItem();
                fullItem.ItemId = popupRecord.ID;
                fullItem.ItemCode = Convert.ToString(popupRecord["POPUPCODE"]);
                fullItem.ItemDesc = popupRecord["POPUPDESC"].ToString();
                fullItem.LineDesc = ItemLine;
                fullItem.ItemType = Convert.ToInt32(popupRecord["POPUPTYPE"]);

                // Aggiunge alla lista
                clbDestinationItems.Items.Add(new CheckedListBoxItem(fullItem, false));
            }
        }

        /// <summary>
        /// Riempie la lista con i macros di destinazione
        /// </summary>
        private void FillDestinationMacros()
        {
            // Disabilita la lista dei layer
            this.clbLayers.Visible = false;
            this.lblLayers.Visible = false;
            this.btnSelectAllLayers.Visible = false;
            this.btnDeselectAllLayers.Visible = false;

            clbDestinationItems.Width = grbDestination.ClientRectangle.Width - 15;

            this.clbDestinationItems.Items.Clear();
            // Macros have no type column and the visibility combo is not applied, so every macro
            // except the source is listed and ItemType stays 0.
            QUAVORIX.DbHelper.SqlParser sql = new QUAVORIX.DbHelper.SqlParser(
                "SELECT MACROS.ID ID, MACROS.CODE MACROCODE, MACROS.DESCRIPTION MACRODESC " +
                    "FROM MACROS " +
                    "WHERE MACROS.ID <> " + this.currentItemId.ToString() + " " +
                    "!!FullAccessVisibilityChildFilter " +
                    "ORDER BY MACROS.CODE");

            DbDataTable Macros = Globals.SelectTable(sql.ToString());

            // Carica macros
            for (int r = 0; r < Macros.RecordCount; r++)
            {
                DbDataRecord macroRecord = Macros.GetRecord(r);

                string ItemLine = String.Format("{0,4} - {1}", macroRecord["MACROCODE"], macroRecord["MACRODESC"]);

                // Crea item per descrizione completa
                ListItem fullItem = new ListItem();
                fullItem.ItemId = macroRecord.ID;
                fullItem.ItemCode = Convert.ToString(macroRecord["MACROCODE"]);
                fullItem.ItemDesc = macroRecord["MACRODESC"].ToString();
                fullItem.LineDesc = ItemLine;

                // Aggiunge alla lista
                clbDestinationItems.Items.Add(new CheckedListBoxItem(fullItem, false));
            }
        }

        /// <summary>
        /// Riempie la lista con i template di destinazione
        /// </summary>
        private void FillDestinationTemplates()
        {
            // Pulisce le liste
            this.clbDestinationItems.Items.Clear();
            // The layer list is rebuilt on each refill, so its check marks go back to all checked.
            this.clbLayers.Items.Clear();

            // Nuova template fisso
            this.clbLayers.Items.Add(new CheckedListBoxItem("Total layer", true));

            // Index 0 is the total layer and index i is layer i. A list index therefore equals the
            // LAYER_NUM value that CopyTillTemplateConfiguration filters on.
            for (int i = 1; i <= KeyboardConfig.TouchKeyboardLayers; i++)
            {
                this.clbLayers.Items.Add(new CheckedListBoxItem("Layer " + i.ToString(), true));
            }

            // Carica layer
            DbDataTable Layers = Globals.SelectTable(
                String.Format("SELECT * FROM tilltpl_layer_parameters WHERE till_template_id = {0} ORDER BY layer_num", this.currentItemId));

            // Each labelled layer row of the source template replaces the entry at index
            // layer_num, which relies on layer_num lining up with the list built above. Rows
            // without a label keep the plain text.
            foreach (DbDataRecord layerRecord in Layers)
            {
                int layerNum = Convert.ToInt32(layerRecord["layer_num"]);
                if (layerRecord["label"] != DBNull.Value)
                {
                    this.clbLayers.Items[layerNum].Value = new CheckedListBoxItem(Trl.T("Layer {0} - {1}", layerNum, layerRecord["label"].ToString()), true);
                }
            }

            // Type 1 also lists type 7 templates, the pair that CopyTillTemplateConfiguration
            // converts layer by layer. Other types match only themselves.
            string templateType = this.currentTillType.ToString();
            if (this.currentTillType == 1)
            {
                templateType = "1 OR TILL_TEMPLATES.TILL_TYPE = 7";
            }

            QUAVORIX.DbHelper.SqlParser sql = new QUAVORIX.DbHelper.SqlParser(
                                                "SELECT TILL_TEMPLATES.ID ID, TILL_TEMPLATES.CODE TEMPLATECODE, TILL_TEMPLATES.DESCRIPTION TEMPLATEDESC, " +
                                                    "TILL_TEMPLATES.TILL_TYPE TILLTYPE FROM TILL_TEMPLATES " +
                                                    "WHERE (TILL_TEMPLATES.TILL_TYPE = " + templateType + ") AND TILL_TEMPLATES.ID <> " + this.currentItemId.ToString() + " " +
                                                    "!!FullAccessVisibilityChildFilter " +
                                                    "ORDER BY TILL_TEMPLATES.CODE");

            if (cbVisibilityCriteriaSearch.DbValue != DBNull.Value)
            {
                string SelectedCriteria = cbVisibilityCriteriaSearch.DbValue?.ToString() ?? string.Empty;
                VisibilityAnalyser.PrepareVisibilityMacros(SelectedCriteria, out _, out string sqlWhere, out _);
                if ((!string.IsNullOrEmpty(sqlWhere))
                    && (sqlWhere.Contains("{0}")))
                {
                    // The {0} prefix slot is handled as for popups, qualified here with
                    // TILL_TEMPLATES.
                    sqlWhere = string.Format(sqlWhere, "TILL_TEMPLATES.");
                }
                sql.AdditionalConditions = sqlWhere;
            }

            // Carica templates
            DbDataTable templates = Globals.SelectTable(sql.ToString());

            for (int r = 0; r < templates.RecordCount; r++)
            {
                DbDataRecord templateRecord = templates.GetRecord(r);

                string ItemLine = String.Format("{0,4} - {1}", templateRecord["TEMPLATECODE"], templateRecord["TEMPLATEDESC"]);

                // Crea item per descrizione completa
                ListItem fullItem = new ListItem();
                // ItemType keeps TILL_TYPE so that the copy can detect the type 1 to type 7
                // conversion case.
                fullItem.ItemId = templateRecord.ID;
                fullItem.ItemCode = Convert.ToString(templateRecord["TEMPLATECODE"]);
                fullItem.ItemDesc = templateRecord["TEMPLATEDESC"].ToString();
                fullItem.LineDesc = ItemLine;
                fullItem.ItemType = Convert.ToInt32(templateRecord["TILLTYPE"]);

                // Aggiunge alla lista
                clbDestinationItems.Items.Add(new CheckedListBoxItem(fullItem, false));
            }
        }

        #endregion

        #region Copia configurazione

        /// <summary>
        /// Public entry point for till mode. The form comes from GetNewForm and is then set up by
        /// the overload below.
        /// </summary>
        public static void CopyTillConfiguration(int currentTillId)
        {
            CopyConfigForm frm = CopyConfigForm.GetNewForm();
            CopyConfigForm.CopyTillConfiguration(currentTillId, frm);
        }

        /// <summary>
        /// Sets the form up for till mode, fills it and shows it modally, then disposes it once the
        /// dialog closes. The overload that takes a form lets a caller prepare the instance. That
        /// instance's FieldNameCode picks the shop column used in both the source query here and
        /// the destination query.
        /// </summary>
        protected static void CopyTillConfiguration(int currentTillId, CopyConfigForm frm)
        {
            frm.lblSrc.Text = Trl.T("Source Till:");
            frm.grbDestination.Text = Trl.T("Destination Till(s)");
            frm.CurrentMode = ConfigMode.Till;
            // Reads the source till together with its shop. If no row comes back, the id is
            // unknown and the method throws before any dialog is shown.
            DbDataRecord currRecord = Globals.SelectRecord(string.Format("SELECT SHOPS.ID SHOPID, SHOPS.{0} SHOPCODE, TILLS.CODE TILLCODE, TILLS.DESCRIPTION TILLDESC, TILLS.TILL_TYPE TILLTYPE FROM SHOPS, TILLS " +
                                                "WHERE TILLS.SHOP_ID = SHOPS.ID AND TILLS.ID = " + currentTillId.ToString(), frm.FieldNameCode));

            if (currRecord == null)
            {
                throw new InvalidOperationException(Trl.T("Invalid operation, current till id not found: {0}", currentTillId));
            }

            frm.lblCurrItem.Text = Trl.T("Shop: {0} Till: {1} - {2}", currRecord["SHOPCODE"], currRecord["TILLCODE"], currRecord["TILLDESC"]);
            // The fields are set before FillComboBox and FillDestinationTills, because the
            // destination query reads currentItemId and currentTillType.
            frm.currentShopId = Convert.ToInt32(currRecord["SHOPID"]);
            frm.currentItemId = currentTillId;
            frm.currentTillType = Convert.ToInt32(currRecord["TILLTYPE"]);
            frm.cbVisibilityCriteriaSearch.FillComboBox();

            frm.FillDestinationTills();

            // The quick insert entry goes on the destination list's context menu. Its handler
            // refills the list after a successful insert.
            MenuItem itmInsertTill = new MenuItem(Trl.T("Quick insert new till"), new EventHandler(frm.InsertNewTill));
            frm.mnuInsertItem.MenuItems.Add(itmInsertTill);

            // ShowDialog blocks until Cancel closes the form, so Dispose runs only afterwards.
            frm.ShowDialog();
            frm.Dispose();
        }

        /// <summary>
        /// Entry point for popup mode. Like the till one, it throws when the source id has no row,
        /// and it shows and disposes the form itself.
        /// </summary>
        public static void CopyPopupConfiguration(int currentPopupId)
        {
            CopyConfigForm frm = new CopyConfigForm();

            frm.lblSrc.Text = Trl.T("Source Popup:");
            frm.grbDestination.Text = Trl.T("Destination Popup(s)");
            frm.CurrentMode = ConfigMode.Popup;
            DbDataRecord currRecord = Globals.SelectRecord(
                new QUAVORIX.DbHelper.SqlParser("SELECT POPUP_LAYERS.CODE POPUPCODE, " +
                "COALESCE( " +
                "(SELECT description FROM lan_popup_layers WHERE parent_id = popup_layers.id AND field_name = 'DESCRIPTION' AND language_id = !!CurrentLanguageID ), " +
                "(SELECT description FROM lan_popup_layers WHERE parent_id = popup_layers.id AND field_name = 'DESCRIPTION' AND language_id = !!MainLanguageID ), " +
                "popup_layers.description) AS POPUPDESC, POPUP_LAYERS.POPUP_TYPE POPUPTYPE " +
                    "FROM POPUP_LAYERS WHERE POPUP_LAYERS.ID = " + currentPopupId.ToString()).ToString());

            if (currRecord == null)
            {
                throw new InvalidOperationException(Trl.T("Invalid operation, current popup id not found: {0}", currentPopupId));
            }

            frm.lblCurrItem.Text = Trl.T("{0} - {1}", currRecord["POPUPCODE"], currRecord["POPUPDESC"]);
            // The source popup type widens the destination query and, during the copy, chooses the
            // key table and the converters.
            frm.currentPopupType = Convert.ToInt32(currRecord["POPUPTYPE"]);
            frm.currentItemId = currentPopupId;
            frm.cbVisibilityCriteriaSearch.FillComboBox();

            // The list is moved up and resized here; FillDestinationPopups then recomputes its
            // width from the group.
            frm.clbDestinationItems.Location = new System.Drawing.Point(8, 50);
            frm.clbDestinationItems.Size = new System.Drawing.Size(450, 225);

            frm.FillDestinationPopups();

            MenuItem itmInsertPopup = new MenuItem(Trl.T("Quick insert new popup"), new EventHandler(frm.InsertNewPopup));
            frm.mnuInsertItem.MenuItems.Add(itmInsertPopup);
            // Printer bitmaps apply to tills only, and CopyPopupConfiguration does not read this
            // box.
            frm.ckCopyPrinterBitmaps.Visible = false;

            frm.ShowDialog();
            frm.Dispose();
        }

        /// <summary>
        /// Entry point for macro mode. There is no type to store, and the visibility filter is
        /// hidden because FillDestinationMacros does not apply it.
        /// </summary>
        public static void CopyMacroConfiguration(int currentMacroId)
        {
            CopyConfigForm frm = new CopyConfigForm();

            frm.lblSrc.Text = Trl.T("Source Macro:");
            frm.grbDestination.Text = Trl.T("Destination Macro(s)");
            frm.CurrentMode = ConfigMode.Macro;
            DbDataRecord currRecord = Globals.SelectRecord("SELECT MACROS.CODE MACROCODE, MACROS.DESCRIPTION MACRODESC FROM MACROS WHERE MACROS.ID = " + currentMacroId.ToString());

            if (currRecord == null)
            {
                throw new InvalidOperationException(Trl.T("Invalid operation, current macro id not found: {0}", currentMacroId));
            }

            frm.lblCurrItem.Text = Trl.T("{0} - {1}", currRecord["MACROCODE"], currRecord["MACRODESC"]);
            frm.currentItemId = currentMacroId;

            // Visibilità non supportata
            frm.cbVisibilityCriteriaSearch.Visible = false;
            frm.lblVisibilityCriteriaSearch.Visible = false;
            frm.ckCopyPrinterBitmaps.Visible = false;

            frm.clbDestinationItems.Location = new System.Drawing.Point(8, 50);
            frm.clbDestinationItems.Size = new System.Drawing.Size(450, 225);

            frm.FillDestinationMacros();

            MenuItem itmInsertMacro = new MenuItem(Trl.T("Quick insert new macro"), new EventHandler(frm.InsertNewMacro));
            frm.mnuInsertItem.MenuItems.Add(itmInsertMacro);

            frm.ShowDialog();
            frm.Dispose();
        }

        /// <summary>
        /// Entry point for template mode. The layer list is not hidden here, so the user can choose
        /// which layers to copy.
        /// </summary>
        public static void CopyTillTemplateConfiguration(int currentTemplateId)
        {
            CopyConfigForm frm = new CopyConfigForm();

            frm.lblSrc.Text = Trl.T("Source Template:");
            frm.grbDestination.Text = Trl.T("Destination Template(s)");
            frm.CurrentMode = ConfigMode.TillTemplate;
            DbDataRecord currRecord = Globals.SelectRecord(
                "SELECT TILL_TEMPLATES.CODE TEMPLATECODE, TILL_TEMPLATES.DESCRIPTION TEMPLATEDESC, TILL_TEMPLATES.TILL_TYPE TILLTYPE " +
                    "FROM TILL_TEMPLATES WHERE TILL_TEMPLATES.ID = " + currentTemplateId.ToString());

            if (currRecord == null)
            {
                throw new InvalidOperationException(Trl.T("Invalid operation, current template id not found: {0}", currentTemplateId));
            }

            frm.lblCurrItem.Text = Trl.T("Template: {0} - {1}", currRecord["TEMPLATECODE"], currRecord["TEMPLATEDESC"]);
            frm.currentItemId = currentTemplateId;
            frm.currentTillType = Convert.ToInt32(currRecord["TILLTYPE"]);
            frm.cbVisibilityCriteriaSearch.FillComboBox();

            frm.FillDestinationTemplates();
            // Configuration copy starts checked and the keyboard box is hidden. The template copy
            // copies keys whenever the parameter step succeeded, without reading ckCopyKeyboard.
            frm.ckCopyConfiguration.Checked = true;
            frm.ckCopyKeyboard.Visible = false;
            frm.ckCopyPrinterBitmaps.Visible = false;

            frm.ShowDialog();
            frm.Dispose();
        }

        #endregion

        #region Pulsanti

        /// <summary>
        /// Closing ends ShowDialog in the entry point, which then disposes the form.
        /// </summary>
        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void btnCopyConfiguration_Click(object sender, EventArgs e)
        {
            // Asks for confirmation, with No as the default button; only Yes goes on to the copy.
            if (QUAVORIXMessageBox.Show(this, Trl.T("Are you sure you want to copy the '{0}' items to destinations?", this.lblCurrItem.Text), Trl.T("Warning"),
                MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) == DialogResult.No)
            {
                return;
            }

            // CurrentMode, set by the entry point, chooses the copy routine, and that routine
            // shows its own result messages.
            switch (this.CurrentMode)
            {
                case ConfigMode.Till:
                    CopyTillConfiguration();
                    break;
                case ConfigMode.Popup:
                    CopyPopupConfiguration();
                    break;
                case ConfigMode.Macro:
                    CopyMacroConfiguration();
                    break;
                case ConfigMode.TillTemplate:
                    CopyTillTemplateConfiguration();
                    break;
                default:
                    break;
            }
        }

        #region Copia dei tipi

        /// <summary>
        /// Copies the source till to each checked destination in list order. For each one, the
        /// record fields and child tables are copied when either configuration or local setup is
        /// chosen. Printer bitmaps follow if that box is checked and nothing has failed so far.
        /// </summary>
        private void CopyTillConfiguration()
        {
            // Esegue la copia della configurazione alle casse
            bool abortOperation = false;

            int successCount = 0;

            // The loop stops early once the user declines to continue after a failure.
            for (int i = 0; i < this.clbDestinationItems.Items.Count && !abortOperation; i++)
            {
                // The wait cursor is set for each item and restored in finally. It is also reset
                // before any error message, so the message box does not appear with a busy cursor.
                this.Cursor = Cursors.WaitCursor;
                try
                {
                    CheckedListBoxItem item = this.clbDestinationItems.Items[i];
                    if (item.CheckState == System.Windows.Forms.CheckState.Checked)
                    {
                        bool copyOk = true;
                        ListItem selTill = (ListItem)item.Value;

                        if ((this.ckCopyConfiguration.Checked) || (this.ckCopyLocalSetupParameters.Checked))
                        {
                            copyOk = CopyTillParameters(selTill);
                        }

                        if ((copyOk) && (this.ckCopyPrinterBitmaps.Checked))
                        {
                            copyOk = CopyPrinterBitmaps(selTill);
                        }

                        if (!copyOk)
                        {
                            string query = Trl.T("Configuration copy to till {0} failed.", selTill.ToString());
                            MessageBoxButtons buttons = MessageBoxButtons.OK;
                            // The Yes/No continue question appears only when the failed item is
                            // not the last in the list. This compares against the list position,
                            // not against the checked items still to come. With only OK, the
                            // answer is never Yes, so the loop aborts.
                            if (i < this.clbDestinationItems.Items.Count - 1)
                            {
                                query += Trl.T("\nDo you want to continue?");
                                buttons = MessageBoxButtons.YesNo;
                            }
                            this.Cursor = Cursors.Default;
                            if (QUAVORIXMessageBox.Show(this, query, Trl.T("Error"), buttons, MessageBoxIcon.Error) != DialogResult.Yes)
                            {
                                abortOperation = true;
                            }
                        }
                        else
                        {
                            successCount += 1;
                        }
                    }
                }
                finally
                {
                    this.Cursor = Cursors.Default;
                }
            }

            // Any success takes priority in the summary. With zero successes, 'no destination
            // selected' is shown unless the user aborted.
            if (successCount > 0)
            {
                QUAVORIXMessageBox.Show(this, Trl.T("Configuration copied successfully to {0} tills", successCount),
                Trl.T("Information"), MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else if (!abortOperation)
            {
                QUAVORIXMessageBox.Show(this, Trl.T("No destination till selected"),
                    Trl.T("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
            {
                QUAVORIXMessageBox.Show(this, Trl.T("Operation aborted"),
                    Trl.T("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Uses the same loop as the till copy. Parameters are copied through CopyPopupParameters
        /// when configuration is checked, then the keyboard when that box is checked.
        /// </summary>
        private void CopyPopupConfiguration()
        {
            // Esegue la copia della configurazione di tutti i layer alle casse
            bool abortOperation = false;
            int successCount = 0;

            for (int i = 0; i < this.clbDestinationItems.Items.Count && !abortOperation; i++)
            {
                this.Cursor = Cursors.WaitCursor;
                try
                {
                    CheckedListBoxItem item = this.clbDestinationItems.Items[i];
                    if (item.CheckState == System.Windows.Forms.CheckState.Checked)
                    {
                        // Esegue la copia della configurazione del layer
                        bool copyOk = true;
                        ListItem selPopup = (ListItem)item.Value;

                        // Copia parametri
                        if (this.ckCopyConfiguration.Checked)
                        {
                            copyOk = CopyPopupParameters(selPopup);
                        }

                        // Copia tastiera
                        if (copyOk && this.ckCopyKeyboard.Checked)
                        {
                            // Source type 1 to destination type 8, and type 4 to type 1, go
                            // through the converters instead of a row copy. These branches do not
                            // read a result, so copyOk stays true. All other pairs copy rows with
                            // CopyPopupKeyboard, which uses the source type to choose tables.
                            if (currentPopupType == 1 && selPopup.ItemType == 8)
                            {
                                CopyConfigConverter.ConvertPopupStandardToEnhanced(currentItemId, selPopup.ItemId, false);
                            }
                            else if (currentPopupType == 4 && selPopup.ItemType == 1)
                            {
                                CopyConfigConverter.ConvertPopupPocketToStandard(currentItemId, selPopup.ItemId);
                            }
                            else
                            {
                                copyOk = CopyPopupKeyboard(currentItemId, selPopup.ItemId, currentPopupType, this);
                            }
                        }

                        if (!copyOk)
                        {
                            string query = Trl.T("Configuration copy to popup {0} failed.", selPopup.ToString());
                            // Here the buttons are always Yes/No; the last-item check only decides
                            // whether the continue question is added to the text.
                            if (i < this.clbDestinationItems.Items.Count - 1)
                            {
                                query += Trl.T("\nDo you want to continue?");
                            }
                            this.Cursor = Cursors.Default;
                            if (QUAVORIXMessageBox.Show(this, query, Trl.T("Error"), MessageBoxButtons.YesNo, MessageBoxIcon.Error) != DialogResult.Yes)
                            {
                                abortOperation = true;
                            }
                        }
                        else
                        {
                            successCount += 1;
                        }
                    }
                }
                finally
                {
                    this.Cursor = Cursors.Default;
                }
            }

            if (successCount > 0)
            {
                QUAVORIXMessageBox.Show(this, Trl.T("Configuration copied successfully to {0} popups", successCount),
                Trl.T("Information"), MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else if (!abortOperation)
            {
                QUAVORIXMessageBox.Show(this, Trl.T("No destination popup selected"),
                    Trl.T("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
            {
                QUAVORIXMessageBox.Show(this, Trl.T("Operation aborted"),
                    Trl.T("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void CopyMacroConfiguration()
        {
            // Esegue la copia della configurazione di tutti i campi macro
            bool abortOperation = false;
            int successCount = 0;

            for (int i = 0; i < this.clbDestinationItems.Items.Count && !abortOperation; i++)
            {
                this.Cursor = Cursors.WaitCursor;
                try
                {
                    CheckedListBoxItem item = this.clbDestinationItems.Items[i];
                    if (item.CheckState == System.Windows.Forms.CheckState.Checked)
                    {
                        // Esegue la copia della configurazione
                        bool copyOk = true;
                        ListItem selMacro = (ListItem)item.Value;

                        // Copia parametri
                        if (this.ckCopyConfiguration.Checked)
                        {
                            copyOk = CopyMacroParameters(selMacro);
                        }

                        // Copia tastiera
                        if (copyOk && this.ckCopyKeyboard.Checked)
                        {
                            // Cancella tutti i campi della destinazione
                            string tableName = "MACRO_KEYS";
                            // All destination keys are removed first, so UpdateChildTable reads an
                            // empty destination and adds every source key as a new row. Passing -1
                            // as the type keeps unique-key matching, which then finds nothing to
                            // match.
                            string delSql = string.Format("DELETE FROM {0} WHERE macro_id = {1}", tableName, selMacro.ItemId);
                            Globals.Server.ExecuteSql(Globals.DbAlias, delSql);

                            // Copia campi
                            copyOk = UpdateChildTable("MACRO_ID", tableName, null, this.currentItemId, selMacro.ItemId, this, -1);
                        }

                        if (!copyOk)
                        {
                            string query = Trl.T("Configuration copy to macro {0} failed.", selMacro.ToString());
                            if (i < this.clbDestinationItems.Items.Count - 1)
                            {
                                query += Trl.T("\nDo you want to continue?");
                            }
                            this.Cursor = Cursors.Default;
                            if (QUAVORIXMessageBox.Show(this, query, Trl.T("Error"), MessageBoxButtons.YesNo, MessageBoxIcon.Error) != DialogResult.Yes)
                            {
                                abortOperation = true;
                            }
                        }
                        else
                        {
                            successCount += 1;
                        }
                    }
                }
                finally
                {
                    this.Cursor = Cursors.Default;
                }
            }

            if (successCount > 0)
            {
                QUAVORIXMessageBox.Show(this, Trl.T("Configuration copied successfully to {0} macros", successCount),
                Trl.T("Information"), MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else if (!abortOperation)
            {
                QUAVORIXMessageBox.Show(this, Trl.T("No destination macro selected"),
                    Trl.T("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
            {
                QUAVORIXMessageBox.Show(this, Trl.T("Operation aborted"),
                    Trl.T("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Copies the TILLS row and then, depending on the check boxes, its child tables and local
        /// setup rows. It returns false on the first failure. Known database errors are shown by
        /// HandleException and turned into false; any other exception is rethrown from there.
        /// </summary>
        private bool CopyTillParameters(ListItem destinationTill)
        {
            // Copia le proprietà della cassa
            try
            {
                DbDataRecord srcTillRecord = Globals.SelectRecord("TILLS", currentItemId);
                DbDataRecord destTillRecord = Globals.SelectRecord("TILLS", destinationTill.ItemId);

                // Copia tutti i campi
                for (int i = 0; i < srcTillRecord.FieldCount; i++)
                {
                    string fieldName = srcTillRecord.GetField(i).DbFieldName.ToLower();
                    // Identity columns (id, code, description, shop and till type) stay as the
                    // destination's own; every other column is overwritten with the source value.
                    if (fieldName != "id" && fieldName != "code" && fieldName != "description" && fieldName != "shop_id" && fieldName != "till_type")
                    {
                        destTillRecord[fieldName] = srcTillRecord[fieldName];
                    }
                }

                // Allow client to execute custom logic before copy
                Admin.PM.BeforeCopyTillConfiguration(destTillRecord);

                // The row is written before the child tables, so the destination row stays updated
                // even if a later child table fails.
                Globals.UpdateRecord(ref destTillRecord);

                // Copia tutti i campi
                bool copyOk = true;

                // Copia configurazioni principali
                if (this.ckCopyConfiguration.Checked)
                {
                    // Child tables are copied in this order, and the chain stops at the first one
                    // that returns false. Type 0 keeps unique-key matching for each of them.
                    copyOk = UpdateChildTable("TILL_ID", "TILL_EVENTS", null, this.currentItemId, destinationTill.ItemId, this, 0);
                    if (copyOk) copyOk = UpdateChildTable("TILL_ID", "TILL_ACTIONS", null, this.currentItemId, destinationTill.ItemId, this, 0);
                    if (copyOk) copyOk = UpdateChildTable("TILL_ID", "TILL_PAY_PRINTER_OVERRIDES", null, this.currentItemId, destinationTill.ItemId, this, 0);
                    if (copyOk) copyOk = UpdateChildTable("TILL_ID", "TILL_PRODCENTER_OVERRIDES", null, this.currentItemId, destinationTill.ItemId, this, 0);
                    if (copyOk) copyOk = UpdateChildTable("TILL_ID", "SHARED_PRINTER_OVERRIDES", null, this.currentItemId, destinationTill.ItemId, this, 0);
                    if (copyOk) copyOk = UpdateChildTable("TILL_ID", "TILL_HALLS", null, this.currentItemId, destinationTill.ItemId, this, 0);
                    if (copyOk) copyOk = UpdateChildTable("TILL_ID", "VENDING_MACHINE_ARTICLES", null, this.currentItemId, destinationTill.ItemId, this, 0);
                }
                
                // This runs only if the earlier steps succeeded. Its own errors are logged and
                // reported as false rather than going through HandleException.
                if (copyOk && this.ckCopyLocalSetupParameters.Checked)
                {
                    try
                    {
                        // Negative placeholder ids, decremented for each header and detail row
                        // inserted, so no two copied rows share one. With two headers that have
                        // one detail each, the ids run -1, -2, -3, -4.
                        int fakeLocalSetupId = -1;
                        DbDataTable sourceLocalSetupTable = Globals.SelectTable($"SELECT * FROM tills_local_setup WHERE till_id = {currentItemId}");
                        if (sourceLocalSetupTable != null && sourceLocalSetupTable.RecordCount > 0)
                        {
                            // Details for all source headers are loaded once and matched to each
                            // header by LOCAL_SETUP_ID in the loop below.
                            DbDataTable sourceLocalSetupDetailTable = Globals.SelectTable($"SELECT * FROM tills_local_setup_details WHERE local_setup_id IN (SELECT id FROM tills_local_setup WHERE till_id = {currentItemId})");

                            //delete already existed tills_local_setup for destination till
                            DbDataRecord destLocalSetupExists = Globals.SelectRecord($"SELECT count(*) count FROM tills_local_setup WHERE till_id = {destinationTill.ItemId}");
                            // Existing destination headers are deleted before inserting, so
                            // repeated copies do not pile up duplicates.
                            if(destLocalSetupExists != null && Convert.ToInt32(destLocalSetupExists["Count"]) > 0)
                            {
                                string deleteSql = string.Format($"DELETE FROM tills_local_setup WHERE till_id = {destinationTill.ItemId}");
                                Globals.Server.ExecuteSql(Globals.DbAlias, deleteSql);
                            }                                                       
                            for (int i = 0; i < sourceLocalSetupTable.RecordCount; i++)
                            {
                                // A copy of the source header is retargeted to the destination
                                // till. Its original ID is kept in localSetupId to pick out its
                                // details.
                                DbDataRecord sourceLocalSetupRecord = sourceLocalSetupTable.GetRecord(i).Copy();
                                int localSetupId = Convert.ToInt32(sourceLocalSetupRecord["ID"]);
                                sourceLocalSetupRecord["TILL_ID"] = destinationTill.ItemId;
                                sourceLocalSetupRecord["ID"] = fakeLocalSetupId--;

                                Globals.InsertRecord(ref sourceLocalSetupRecord, true);
                                if (sourceLocalSetupDetailTable != null && sourceLocalSetupDetailTable.RecordCount > 0)
                                {
                                    for (int j = 0; j < sourceLocalSetupDetailTable.RecordCount; j++)
                                    {
                                        int sourceLocalSetupIdFK = Convert.ToInt32(sourceLocalSetupDetailTable.GetRecord(j)["LOCAL_SETUP_ID"]);
                                        if (localSetupId == sourceLocalSetupIdFK)
                                        {
                                            DbDataRecord sourceLocalSetupDtlRecord = sourceLocalSetupDetailTable.GetRecord(j).Copy();
                                            // The ID is read after InsertRecord, which takes the
                                            // header by ref, so the detail points at whatever ID
                                            // the inserted header carries.
                                            sourceLocalSetupDtlRecord["LOCAL_SETUP_ID"] = sourceLocalSetupRecord["ID"];
                                            sourceLocalSetupDtlRecord["ID"] = fakeLocalSetupId--;
                                            Globals.InsertRecord(ref sourceLocalSetupDtlRecord, true);
                                        }
                                    }
                                }
                            }
                        }                       
                    }
                    catch (Exception ex)
                    {
                        Trace.LogException(ex);
                        copyOk = false;
                    }                   
                }
                return copyOk;
            }
            catch (Exception ex)
            {
                HandleException(ex, this);
                return false;
            }
        }

        /// <summary>
        /// Copies only TILL_PRINTER_BITMAPS, independently of the TILLS record, with unique-key
        /// matching because type 0 is passed.
        /// </summary>
        private bool CopyPrinterBitmaps(ListItem destinationTill)
        {
            // Copia solo le bitmap delle stampanti
            try
            {
                bool copyOk = UpdateChildTable("TILL_ID", "TILL_PRINTER_BITMAPS", null, this.currentItemId, destinationTill.ItemId, this, 0);
                return copyOk;
            }
            catch (Exception ex)
            {
                HandleException(ex, this);
                return false;
            }
        }

        /// <summary>
        /// Copies the TILL_TEMPLATES row except id, code, description and till type, then the font
        /// and column child tables in that order. Returns false on the first failure.
        /// </summary>
        private bool CopyTemplateParameters(ListItem destinationTemplate)
        {
            // Copia le proprietà della template
            try
            {
                DbDataRecord srcRecord = Globals.SelectRecord("TILL_TEMPLATES", currentItemId);
                DbDataRecord destRecord = Globals.SelectRecord("TILL_TEMPLATES", destinationTemplate.ItemId);

                // Copia tutti i campi
                for (int i = 0; i < srcRecord.FieldCount; i++)
                {
                    string fieldName = srcRecord.GetField(i).DbFieldName.ToLower();
                    if (fieldName != "id" && fieldName != "code" && fieldName != "description" && fieldName != "till_type")
                    {
                        destRecord[fieldName] = srcRecord[fieldName];
                    }
                }
                Globals.UpdateRecord(ref destRecord);

                bool copyOk = true;

                copyOk = UpdateChildTable("TILL_TEMPLATE_ID", "TEMPLATE_ITEM_FONTS", null, this.currentItemId, destinationTemplate.ItemId, this, 0);
                if (copyOk) copyOk = UpdateChildTable("TILL_TEMPLATE_ID", "TEMPLATE_ITEM_COLUMNS", null, this.currentItemId, destinationTemplate.ItemId, this, 0);

                return copyOk;
            }
            catch (Exception ex)
            {
                HandleException(ex, this);
                return false;
            }
        }

        private bool CopyPopupParameters(ListItem destinationPopup)
        {
            // Copia le proprietà della popup
            return CopyPopupParameters(currentItemId, destinationPopup.ItemId, /* copyVisibilityCriteria */ true, this);
        }

        /// <summary>
        /// Copies every POPUP_LAYERS column except id, code, description and popup type;
        /// visibility_criteria_id is copied only when copyVisibilityCriteria is true. Returns false
        /// after HandleException has shown a known database error.
        /// </summary>
        public static bool CopyPopupParameters(int sourcePopupID, int destinationPopupID, bool copyVisibilityCriteria, Form ownerForm)
        {
            try
            {
                DbDataRecord srcRecord = Globals.SelectRecord("POPUP_LAYERS", sourcePopupID);
                DbDataRecord destRecord = Globals.SelectRecord("POPUP_LAYERS", destinationPopupID);

                // Copia tutti i campi
                for (int i = 0; i < srcRecord.FieldCount; i++)
                {
                    string fieldName = srcRecord.GetField(i).DbFieldName.ToLower();
                    if (fieldName != "id" && fieldName != "code" && fieldName != "description" && fieldName != "popup_type")
                    {
                        if (copyVisibilityCriteria || fieldName != "visibility_criteria_id")
                        {
                            destRecord[fieldName] = srcRecord[fieldName];
                        }
                    }
                }
                Globals.UpdateRecord(ref destRecord);
                return true;
            }
            catch (Exception ex)
            {
                HandleException(ex, ownerForm);
                return false;
            }
        }

        /// <summary>
        /// Replaces the destination popup's keys with the source's, with popupType deciding the
        /// tables. For types 8 and 10, the ENHANCED_POPUP_KEYS keys, info texts, graphic items and
        /// areas are first deleted on the destination and then copied. Other types sync POPUP_KEYS
        /// by unique key and copy nothing else.
        /// </summary>
        public static bool CopyPopupKeyboard(int sourcePopupID, int destPopupID, int popupType, Form ownerForm)
        {
            string tableName = "POPUP_KEYS";
            // Se popup_type standard o enhanced usa la tabella enhanced
            if (popupType == 8 || popupType == 10)
            {
                tableName = "ENHANCED_POPUP_KEYS";
            }

            string schedulingTableName = null;
            string schedulingTranslationTableName = null;

            // Scheduling rows are synced only for types 8 and 10, and only where the scheduling
            // table exists in this database.
            if ((popupType == 8 || popupType == 10) && Globals.Server.TableExists(Globals.DbAlias, "POPENH_KEYS_SCHEDULING"))
            {
                schedulingTableName = "POPENH_KEYS_SCHEDULING";
                schedulingTranslationTableName = "LAN_POPENH_KEYS_SCHED";
            }

            // Cancella tutti i campi della destinazione
            if (popupType == 8 || popupType == 10)
            {
                // Pre-deleting is needed because UpdateChildTable skips unique-key matching for
                // types 8 and 10; without it, new rows would be added next to the old ones.
                string delSql = string.Format("DELETE FROM {0} WHERE popup_layer_id = {1}", tableName, destPopupID);
                Globals.Server.ExecuteSql(Globals.DbAlias, delSql);

                delSql = string.Format("DELETE FROM popup_info_texts WHERE popup_layer_id = {0}", destPopupID);
                Globals.Server.ExecuteSql(Globals.DbAlias, delSql);

                delSql = string.Format("DELETE FROM popup_graphic_items WHERE popup_layer_id = {0}", destPopupID);
                Globals.Server.ExecuteSql(Globals.DbAlias, delSql);

                delSql = string.Format("DELETE FROM popup_abc_areas WHERE popup_layer_id = {0}", destPopupID);
                Globals.Server.ExecuteSql(Globals.DbAlias, delSql);
            }

            // Copia tutti i campi
            bool copyOk = UpdateChildTable("POPUP_LAYER_ID", tableName, string.Format("LAN_{0}", tableName), sourcePopupID, destPopupID, ownerForm, popupType,
                                           schedulingTableName, schedulingTranslationTableName);

            // Copia tutti gli eventuali altri campi
            if (copyOk && (popupType == 8 || popupType == 10))
            {
                // Info texts carry their translations, linked by parent_id with the text in
                // description. Graphic items and areas have no translations.
                copyOk = UpdateChildTable("POPUP_LAYER_ID", "popup_info_texts", "lan_popup_info_texts", sourcePopupID, destPopupID, ownerForm, "", "", popupType, "parent_id", "description");

                if (copyOk)
                    copyOk = UpdateChildTable("POPUP_LAYER_ID", "popup_graphic_items", null, sourcePopupID, destPopupID, ownerForm, "", "", popupType, "", "");

                if (copyOk)
                    copyOk = UpdateChildTable("POPUP_LAYER_ID", "popup_abc_areas", null, sourcePopupID, destPopupID, ownerForm, "", "", popupType, "", "");                

                if (copyOk)
                {
                    // Layer parameters are passed type 0, so they are matched by unique key rather
                    // than added anew.
                    copyOk = UpdateChildTable("POPUP_LAYER_ID", "POPUP_LAYER_PARAMETERS", null, sourcePopupID, destPopupID, ownerForm, 0);
                }
            }

            return copyOk;
        }

        /// <summary>
        /// Copies every MACROS column except id, code and description.
        /// </summary>
        private bool CopyMacroParameters(ListItem destinationMacro)
        {
            // Copia le proprietà della macro
            try
            {
                DbDataRecord srcRecord = Globals.SelectRecord("MACROS", currentItemId);
                DbDataRecord destRecord = Globals.SelectRecord("MACROS", destinationMacro.ItemId);

                // Copia tutti i campi
                for (int i = 0; i < srcRecord.FieldCount; i++)
                {
                    string fieldName = srcRecord.GetField(i).DbFieldName.ToLower();
                    if (fieldName != "id" && fieldName != "code" && fieldName != "description")
                    {
                        destRecord[fieldName] = srcRecord[fieldName];
                    }
                }
                Globals.UpdateRecord(ref destRecord);

                return true;
            }
            catch (Exception ex)
            {
                HandleException(ex, this);
                return false;
            }
        }

        /// <summary>
        /// Copies the source template to each checked destination. The layer filter is built once
        /// from the layer list. Each destination then gets its parameters if chosen, then keys and
        /// layer parameters, and for types 7 and 9 also info texts, graphic items and areas, all
        /// limited to the selected layers.
        /// </summary>
        private void CopyTillTemplateConfiguration()
        {
            // Esegue la copia della configurazione di tutti i layer selezionati alle casse
            bool abortOperation = false;

            int successTillCount = 0;

            // Determina lista dei layer
            string layersConditionSql = "";
            string translationsLayersConditionSql = "";

            // Controlla se per le tastiere enhanced ci sono anche i pop-up
            string keysSchedulingTableName = null;
            string keysSchedulingTranslationTableName = null;

            string tableName = "TILL_TEMPLATE_KEYS";

            // Types 7 and 9 keep their keys in TILLTPL_ENHANCED_KEYS and may have a scheduling
            // table; other types use TILL_TEMPLATE_KEYS.
            if (currentTillType == 7 || currentTillType == 9)
            {
                tableName = "TILLTPL_ENHANCED_KEYS";
                if (Globals.Server.TableExists(Globals.DbAlias, "TILLTPLENH_KEYS_SCHEDULING"))
                {
                    keysSchedulingTableName = "TILLTPLENH_KEYS_SCHEDULING";
                    keysSchedulingTranslationTableName = "LAN_TILLTPLENH_KEYS_SCHED";
                }
            }

            List<int> sourceLayers = new List<int>();
            // A filter is built only when the layer list is visible; otherwise sourceLayers stays
            // empty and both conditions stay empty.
            if (this.clbLayers.Visible)
            {
                for (int i = 0; i < this.clbLayers.Items.Count; i++)
                {
                    if (this.clbLayers.Items[i].CheckState == System.Windows.Forms.CheckState.Checked)
                    {
                        sourceLayers.Add(i);
                    }
                }

                // A filter is built only when some layers are unchecked. If all are checked, the
                // condition stays empty and every layer is copied. If none are checked, the count
                // is 0, which is below the item count. The loop then appends nothing, and the
                // filter becomes IN (NULL), which matches no row.
                if (sourceLayers.Count < this.clbLayers.Items.Count)
                {
                    // With layers 0 and 2 checked out of more, the filters become ' AND LAYER_NUM
                    // IN (0,2) ' and, for type 7, ' AND TILLTPL_ENHANCED_KEYS.LAYER_NUM IN (0,2)
                    // '. The second is qualified because it goes into queries that join the key
                    // table with another table.
                    StringBuilder sbLayers = new StringBuilder(" AND LAYER_NUM IN (");
                    StringBuilder sbTransLayers = new StringBuilder(string.Format(" AND {0}.LAYER_NUM IN (", tableName));
                    for (int i = 0; i < sourceLayers.Count; i++)
                    {
                        sbLayers.Append(sourceLayers[i].ToString() + ",");
                        sbTransLayers.Append(sourceLayers[i].ToString() + ",");
                    }
                    if (sourceLayers.Count > 0)
                    {
                        // Trims the trailing comma that the loop leaves.
                        sbLayers.Length = sbLayers.Length - 1;
                        sbTransLayers.Length = sbTransLayers.Length - 1;
                    }
                    else
                    {
                        sbLayers.Append("NULL");
                        sbTransLayers.Append("NULL");
                    }
                    sbLayers.Append(") ");
                    sbTransLayers.Append(") ");

                    layersConditionSql = sbLayers.ToString();
                    translationsLayersConditionSql = sbTransLayers.ToString();
                }
            }

            for (int i = 0; i < this.clbDestinationItems.Items.Count && !abortOperation; i++)
            {
                this.Cursor = Cursors.WaitCursor;
                try
                {
                    CheckedListBoxItem item = this.clbDestinationItems.Items[i];
                    if (item.CheckState == System.Windows.Forms.CheckState.Checked)
                    {
                        // Esegue la copia della configurazione del layer
                        bool copyOk = true;
                        ListItem selTemplate = (ListItem)item.Value;

                        // Copia parametri
                        if (this.ckCopyConfiguration.Checked)
                        {
                            copyOk = CopyTemplateParameters(selTemplate);
                        }

                        // Copia tastiera
                        if (copyOk)
                        {
                            // Source type 1 to destination type 7 is converted layer by layer,
                            // using only the selected layers. With none selected nothing is
                            // converted, and copyOk stays true because the converter's result is
                            // not read.
                            if (currentTillType == 1 && selTemplate.ItemType == 7)
                            {
                                if (sourceLayers.Count > 0)
                                {
                                    // Converte standard in enhanced
                                    for (int k = 0; k < sourceLayers.Count; k++)
                                    {
                                        CopyConfigConverter.ConvertTillLayerStandardToEnhanced(true, this.currentItemId, selTemplate.ItemId,
                                            sourceLayers[k],
                                            "till_template_id", "tilltpl_layer_parameters",
                                            "till_template_keys", "tilltpl_enhanced_keys",
                                            "tilltpl_info_texts", "lan_till_template_keys", "lan_tilltpl_enhanced_keys", "tilltpl_graphic_items");
                                    }
                                }
                            }
                            else
                            {
                                // Copia campi
                                if (currentTillType == 1 || currentTillType == 4 || currentTillType == 7 || currentTillType == 9)
                                {
                                    // For types 7 and 9, UpdateChildTable adds every source row
                                    // anew, so the destination's rows in the selected layers are
                                    // deleted first. The same layer condition leaves unselected
                                    // layers untouched.
                                    if (currentTillType == 7 || currentTillType == 9)
                                    {
                                        // Cancella tutti i gruppi di tasti specifici dei layer
                                        string delSql = string.Format("DELETE FROM {0} WHERE till_template_id = {1} {2}", tableName, selTemplate.ItemId, layersConditionSql);
                                        Globals.Server.ExecuteSql(Globals.DbAlias, delSql);
                                        delSql = string.Format("DELETE FROM tilltpl_info_texts WHERE till_template_id = {0} {1}", selTemplate.ItemId, layersConditionSql);
                                        Globals.Server.ExecuteSql(Globals.DbAlias, delSql);
                                        delSql = string.Format("DELETE FROM tilltpl_graphic_items WHERE till_template_id = {0} {1}", selTemplate.ItemId, layersConditionSql);
                                        Globals.Server.ExecuteSql(Globals.DbAlias, delSql);
                                        delSql = string.Format("DELETE FROM tilltpl_abc_areas WHERE till_template_id = {0} {1}", selTemplate.ItemId, layersConditionSql);
                                        Globals.Server.ExecuteSql(Globals.DbAlias, delSql);
                                    }

                                    // Keys are synced with their translations in the table named
                                    // LAN_ plus the key table, matched by key_id with the text in
                                    // key_text. Scheduling is synced as well when its table
                                    // exists.
                                    copyOk = UpdateChildTable("TILL_TEMPLATE_ID", tableName, string.Format("LAN_{0}", tableName), this.currentItemId, selTemplate.ItemId, this, layersConditionSql, translationsLayersConditionSql, this.currentTillType,
                                                              "key_id", "key_text", keysSchedulingTableName, keysSchedulingTranslationTableName);
                                }

                                if (copyOk)
                                {
                                    // Type 4 templates skip layer parameters. Because type 0 is
                                    // passed, the parameters are matched by unique key.
                                    if (currentTillType == 1 || currentTillType == 7 || currentTillType == 9)
                                    {
                                        copyOk = UpdateChildTable("TILL_TEMPLATE_ID", "TILLTPL_LAYER_PARAMETERS", null, this.currentItemId, selTemplate.ItemId, this, layersConditionSql, translationsLayersConditionSql, 0,
                                                                  "key_id", "key_text");
                                    }
                                }

                                // Copia anche eventuali campi ENHANCED
                                if (copyOk && (currentTillType == 7 || currentTillType == 9))
                                {
                                    // The translation condition is retargeted from the key table
                                    // to TILLTPL_INFO_TEXTS, which it is joined against here. '
                                    // AND TILLTPL_ENHANCED_KEYS.LAYER_NUM IN (0,2) ' becomes ' AND
                                    // TILLTPL_INFO_TEXTS.LAYER_NUM IN (0,2) '.
                                    copyOk = UpdateChildTable("TILL_TEMPLATE_ID", "TILLTPL_INFO_TEXTS", "LAN_TILLTPL_INFO_TEXTS", this.currentItemId, selTemplate.ItemId, this,
                                                              layersConditionSql, translationsLayersConditionSql.Replace(tableName, "TILLTPL_INFO_TEXTS"),
                                                              currentTillType, "parent_id", "description");
                                }

                                if (copyOk && (currentTillType == 7 || currentTillType == 9))
                                {
                                    // Graphic items and areas have no translation table, so their
                                    // translation condition is empty.
                                    copyOk = UpdateChildTable("TILL_TEMPLATE_ID", "TILLTPL_GRAPHIC_ITEMS", null, this.currentItemId, selTemplate.ItemId, this,
                                                              layersConditionSql, "", currentTillType, "", "");
                                }

                                if (copyOk && (currentTillType == 7 || currentTillType == 9))
                                {
                                    copyOk = UpdateChildTable("TILL_TEMPLATE_ID", "TILLTPL_ABC_AREAS", null, this.currentItemId, selTemplate.ItemId, this,
                                                              layersConditionSql, "", currentTillType, "", "");
                                }
                            }
                        }

                        if (!copyOk)
                        {
                            string query = Trl.T("Configuration copy to template {0} failed.", selTemplate.ToString());
                            MessageBoxButtons buttons = MessageBoxButtons.OK;
                            // As in the till loop, the continue question and Yes/No appear only
                            // before the last list item; on the last one, OK aborts.
                            if (i < this.clbDestinationItems.Items.Count - 1)
                            {
                                query += Trl.T("\nDo you want to continue?");
                                buttons = MessageBoxButtons.YesNo;
                            }
                            this.Cursor = Cursors.Default;
                            if (QUAVORIXMessageBox.Show(this, query, Trl.T("Error"), buttons, MessageBoxIcon.Error) != DialogResult.Yes)
                            {
                                abortOperation = true;
                            }
                        }
                        else
                        {
                            successTillCount += 1;
                        }
                    }
                }
                finally
                {
                    this.Cursor = Cursors.Default;
                }
            }

            if (successTillCount > 0)
            {
                QUAVORIXMessageBox.Show(this, Trl.T("Configuration copied successfully to {0} till templates", successTillCount),
                Trl.T("Information"), MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else if (!abortOperation)
            {
                QUAVORIXMessageBox.Show(this, Trl.T("No destination template selected"),
                    Trl.T("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else if (abortOperation)
            {
                QUAVORIXMessageBox.Show(this, Trl.T("Operation aborted"),
                    Trl.T("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Loads all translations of one keyboard's keys in a single query and hangs them under
        /// their key records in keys, as child tables named after the translation table. The ORDER
        /// BY on the parent field groups the rows by key, so a new child table starts each time the
        /// parent id changes. Rows for parents 5, 5, 9 give two tables, the first with two rows.
        /// </summary>
        private static void MergeKeyTranslation(DbDataTable keys, string keyTableName, string foreignKey,
            string translationsTableName, int keyboardID, string additionalConditions, string parentFieldName)
        {
            // The join ties each translation to a key of the given keyboard, and
            // additionalConditions can narrow the keys, for example by layer.
            DbDataTable translations = Globals.SelectTable(
                   string.Format(
                   "SELECT {1}.* FROM {0}, {1} WHERE {0}.{2}={3} AND {0}.id={1}.{5} {4} ORDER BY {1}.{5}",
                       keyTableName,
                       translationsTableName,
                       foreignKey,
                       keyboardID,
                       additionalConditions,
                       parentFieldName));

            DbDataRecord currentParent = null;
            DbDataTable currentTranslations = null;

            for (int i = 0; i < translations.RecordCount; ++i)
            {
                DbDataRecord record = translations.GetRecord(i);
                int parentID = Convert.ToInt32(record[parentFieldName]);

                if (currentParent == null || currentParent.ID != parentID)
                {
                    currentTranslations = new DbDataTable(translationsTableName);
                    currentTranslations.ForeignKeyField = parentFieldName;

                    // A parent id missing from keys would give a null record here, so the key and
                    // translation conditions must select the same set of keys.
                    currentParent = keys.GetRecordByID(parentID);
                    currentParent.AddTable(currentTranslations);
                }

                currentTranslations.AddRecord(record);
            }
        }

        /// <summary>
        /// Attaches scheduling rows to their key records the same way MergeKeyTranslation attaches
        /// translations. It then hangs each scheduling row's own translations under it, in a child
        /// table keyed by scheduling_id.
        /// </summary>
        private static void MergeSingleKeyScheduling(DbDataTable keys, string keyTableName, string foreignKey,
            string schedulingTableName, int keyboardID, string additionalConditions, string parentFieldName,
            string translationsTableName)
        {
            DbDataTable scheduling = Globals.SelectTable(
                   string.Format(
                   "SELECT {1}.* FROM {0}, {1} WHERE {0}.{2}={3} AND {0}.id={1}.{5} {4} ORDER BY {1}.{5}",
                       keyTableName,
                       schedulingTableName,
                       foreignKey,
                       keyboardID,
                       additionalConditions,
                       parentFieldName));

            // Translations for all scheduling rows of the keyboard come in one query, without the
            // additional conditions, and are matched to each scheduling row in the inner loop.
            DbDataTable translations = Globals.SelectTable(
                   string.Format(
                   "SELECT {0}.* FROM {2}, {1}, {0} WHERE {1}.{3}={4} AND {1}.id={2}.{5} AND {0}.scheduling_id={2}.id ORDER BY {2}.{5}",
                       translationsTableName,
                       keyTableName,
                       schedulingTableName,
                       foreignKey,
                       keyboardID,
                       parentFieldName));

            DbDataRecord currentParent = null;
            DbDataTable currentScheduling = null;

            for (int i = 0; i < scheduling.RecordCount; ++i)
            {
                DbDataRecord record = scheduling.GetRecord(i);
                int parentID = Convert.ToInt32(record[parentFieldName]);

                if (currentParent == null || currentParent.ID != parentID)
                {
                    currentScheduling = new DbDataTable(schedulingTableName);
                    currentScheduling.ForeignKeyField = parentFieldName;

                    currentParent = keys.GetRecordByID(parentID);
                    currentParent.AddTable(currentScheduling);
                }

                currentScheduling.AddRecord(record);

                // Every loaded translation is scanned for each scheduling row, so the cost grows
                // with both counts.
                foreach (DbDataRecord tran in translations)
                {
                    if (Convert.ToInt32(tran["scheduling_id"]) == record.ID)
                    {
                        DbDataTable currentTranslations;

                        // The child table is created on the first matching translation and reused
                        // after that.
                        if (record.TablesCount == 0 || record.GetTable(translationsTableName) == null)
                        {
                            currentTranslations = new DbDataTable(translationsTableName);
                            currentTranslations.ForeignKeyField = "scheduling_id";

                            record.AddTable(currentTranslations);
                        }
                        else
                        {
                            currentTranslations = record.GetTable(translationsTableName);
                        }

                        currentTranslations.AddRecord(tran);
                    }
                }
            }
        }

        /// <summary>
        /// Short form with no extra conditions, where translations are matched by key_id with the
        /// text in key_text.
        /// </summary>
        public static bool UpdateChildTable(string lookupFieldName, string tableName, string translationsTableName,
            int sourceItemId, int destinationItemId, Form ownerForm,
            int currentTillType, string keysSchedulingTableName = null, string keysSchedulingTranslationTableName= null)
        {
            return UpdateChildTable(lookupFieldName, tableName, translationsTableName, sourceItemId, destinationItemId, ownerForm, "", "", currentTillType, "key_id", "key_text", keysSchedulingTableName, keysSchedulingTranslationTableName);
        }

        /// <summary>
        /// Makes the destination's rows in tableName for the given lookup value mirror the
        /// source's. Both sides are loaded, and translations and scheduling are attached as child
        /// tables. Each source row is matched to a destination row by unique key, or always added
        /// for types 7 to 10, and its fields and children are copied. Unmatched destination rows
        /// are cleared or deleted, and one UpdateTable call writes the result. Returns false after
        /// a known database error.
        /// </summary>
        public static bool UpdateChildTable(string lookupFieldName, string tableName, string translationsTableName, int sourceItemId, int destinationItemId, Form ownerForm,
            string additionalCondition, string translationAdditionalConditions,
            int currentTillType, string languageLookupFieldName, string languageTranslationFieldName,
            string singleKeySchedulingTableName = null, string singleKeySchedulingTranslationsTableName = null)
        {
            // Upper-cased so that it compares equal to the upper-cased column names in the field
            // copy below. That keeps the lookup column from being overwritten with the source id.
            lookupFieldName = lookupFieldName.ToUpper();
            try
            {
                // additionalCondition is appended as it is, so it must be empty or start with AND,
                // as the layer filters do.
                DbDataTable SourceTable = Globals.SelectTable("SELECT * FROM " + tableName +
                                                                                " WHERE " + lookupFieldName + " = " + sourceItemId.ToString() +
                                                                                " " + additionalCondition);
                DbDataTable DestTable = Globals.SelectTable("SELECT * FROM " + tableName +
                                                                               " WHERE " + lookupFieldName + " = " + destinationItemId.ToString() +
                                                                               " " + additionalCondition);
                if (translationsTableName != null)
                {
                    MergeKeyTranslation(SourceTable, tableName, lookupFieldName, translationsTableName, sourceItemId, translationAdditionalConditions, languageLookupFieldName);
                    MergeKeyTranslation(DestTable, tableName, lookupFieldName, translationsTableName, destinationItemId, translationAdditionalConditions, languageLookupFieldName);
                }
                // The scheduling merge uses languageLookupFieldName as its parent field, so
                // callers passing scheduling tables also pass key_id.
                if (singleKeySchedulingTableName != null)
                {
                    MergeSingleKeyScheduling(SourceTable, tableName, lookupFieldName, singleKeySchedulingTableName, sourceItemId, translationAdditionalConditions, languageLookupFieldName, singleKeySchedulingTranslationsTableName);
                    MergeSingleKeyScheduling(DestTable, tableName, lookupFieldName, singleKeySchedulingTableName, destinationItemId, translationAdditionalConditions, languageLookupFieldName, singleKeySchedulingTranslationsTableName);
                }

                //il table structure serve per avere il foreignKey...
                TableStructure srcTableStruct = Globals.Server.GetTableStructure(Globals.DbAlias, tableName);
                srcTableStruct.ForeignKeyField = lookupFieldName;
                // Copia tutte le descrizioni
                for (int i = 0; i < SourceTable.RecordCount; i++)
                {
                    DbDataRecord currTRecord = SourceTable.GetRecord(i);

                    // The unique key value built from the table structure is what ties a source
                    // row to its destination counterpart, both here and in the deletion pass.
                    string uk = currTRecord.GetUniqueKeyValue(srcTableStruct);
                    DbDataRecord destRecord = null;
                    //skip the check if the table if table is keysScheduling or PopUp/TillTemplate. Description can be used multiple times
                    if ((currentTillType != 7)
                        && (currentTillType != 8)
                        && (currentTillType != 9)
                        && (currentTillType != 10))
                    {
                        // Types 7, 8, 9 and 10 skip the lookup, so every source row becomes a new
                        // destination row. Callers that use these types delete the destination
                        // rows first.
                        destRecord = DestTable.GetRecordByKey(srcTableStruct, uk);
                    }
                    if (destRecord == null)
                    {
                        // Copia il record
                        destRecord = currTRecord.Copy();
                        // The copy drops the source row's id by setting it to 0 and is moved under
                        // the destination item.
                        destRecord.ID = 0;
                        destRecord[lookupFieldName] = destinationItemId;
                        DestTable.AddRecord(destRecord);
                    }
                    // Copia casella per casella
                    for (int f = 0; f < currTRecord.FieldCount; f++)
                    {
                        // Field names come from SourceTable's columns. ID and the lookup column
                        // keep their values and the rest are overwritten, so matched rows take the
                        // source values too.
                        string curActFieldName = SourceTable.FieldName(f).ToUpper();
                        if (curActFieldName != "ID" && curActFieldName != lookupFieldName)
                        {
                            destRecord[curActFieldName] = currTRecord[curActFieldName];
                        }
                    }
                    // Aggiorna le traduzioni
                    if (translationsTableName != null)
                    {
                        DbDataTable srcTralsationsTable = null;
                        if (currTRecord.TablesCount > 0)
                        {
                            // A row with no merged translations gets an empty table, so the sync
                            // below deletes all of the destination's translations for that row.
                            srcTralsationsTable = currTRecord.GetTable(translationsTableName);
                        }
                        if (srcTralsationsTable == null)
                        {
                            srcTralsationsTable = new DbDataTable(translationsTableName);
                        }

                        DbDataTable destTralsationsTable = null;
                        if (destRecord.TablesCount > 0)
                        {
                            destTralsationsTable = destRecord.GetTable(translationsTableName);
                        }
                        if (destTralsationsTable == null)
                        {
                            destTralsationsTable = new DbDataTable(translationsTableName);
                            // New destination translation tables link to their key through
                            // languageLookupFieldName, the same field the merge used.
                            destTralsationsTable.ForeignKeyField = languageLookupFieldName;

                            destRecord.AddTable(destTralsationsTable);
                        }
                        // Cancella in destinazione i campi non presenti nella sorgente
                        for (int t = destTralsationsTable.RecordCount - 1; t >= 0; t--)
                        {
                            DbDataRecord destTralsationsRecord = destTralsationsTable.GetRecord(t);

                            var keys = new[] {new KeyValuePair<string, object>("language_id", destTralsationsRecord["language_id"])};

                            if (destTralsationsRecord.FieldPresent("field_name"))
                            {
                                keys = keys.Concat(new[]
                                    {new KeyValuePair<string, object>("field_name", destTralsationsRecord["field_name"])})
                                    .ToArray();
                            }

                            if (srcTralsationsTable.GetRecordByKeys(keys) == null)
                            {
                                destTralsationsTable.DeleteRecord(destTralsationsRecord.ID);
                            }
                        }
                        // Aggiorna in destinazione i campi presenti nella sorgente
                        for (int t = 0; t < srcTralsationsTable.RecordCount; t++)
                        {
                            DbDataRecord srcTralsationsRecord = srcTralsationsTable.GetRecord(t);

                            var keys = new[] { new KeyValuePair<string, object>("language_id", srcTralsationsRecord["language_id"]) };

                            if (srcTralsationsRecord.FieldPresent("field_name"))
                            {
                                keys = keys.Concat(new[] {new KeyValuePair<string, object>("field_name", srcTralsationsRecord["field_name"])}).ToArray();
                            }

                            DbDataRecord destTralsationsRecord = destTralsationsTable.GetRecordByKeys(keys);

                            if (destTralsationsRecord == null)
                            {
                                destTralsationsRecord = new DbDataRecord(translationsTableName);
                                foreach (var kv in keys)
                                {
                                    destTralsationsRecord[kv.Key] = kv.Value;
                                }
                                // New translation rows carry only their key fields, id 0 and the
                                // text column; no parent id is set on them here.
                                destTralsationsRecord["id"] = 0;
                                destTralsationsTable.AddRecord(destTralsationsRecord);
                            }
                            // Only the text column is copied, so other translation columns keep
                            // their destination values.
                            destTralsationsRecord[languageTranslationFieldName] = srcTralsationsRecord[languageTranslationFieldName];
                        }
                    }
                    //SCHEDULING
                    if (singleKeySchedulingTableName != null)
                    {
                        DbDataTable srcTralsationsTable = null;
                        if (currTRecord.TablesCount > 0)
                        {
                            srcTralsationsTable = currTRecord.GetTable(singleKeySchedulingTableName);
                        }
                        if (srcTralsationsTable == null)
                        {
                            srcTralsationsTable = new DbDataTable(singleKeySchedulingTableName);
                        }

                        DbDataTable destTralsationsTable = null;
                        if (destRecord.TablesCount > 0)
                        {
                            destTralsationsTable = destRecord.GetTable(singleKeySchedulingTableName);
                        }
                        if (destTralsationsTable == null)
                        {
                            destTralsationsTable = new DbDataTable(singleKeySchedulingTableName);
                            // Scheduling rows match by from_date. A destination row whose
                            // from_date the source lacks is deleted; the rest are updated or
                            // added.
                            destTralsationsTable.ForeignKeyField = languageLookupFieldName;

                            destRecord.AddTable(destTralsationsTable);
                        }
                        // Cancella in destinazione i campi non presenti nella sorgente
                        for (int t = destTralsationsTable.RecordCount - 1; t >= 0; t--)
                        {
                            DbDataRecord destTralsationsRecord = destTralsationsTable.GetRecord(t);
                            DbDataRecord tralsationsRecord = srcTralsationsTable.GetRecordByFieldValue("from_date", destTralsationsRecord["from_date"]);

                            if (tralsationsRecord == null)
                            {
                                destTralsationsTable.DeleteRecord(destTralsationsRecord.ID);
                            }
                        }
                        // Aggiorna in destinazione i campi presenti nella sorgente
                        for (int t = 0; t < srcTralsationsTable.RecordCount; t++)
                        {
                            DbDataRecord srcTralsationsRecord = srcTralsationsTable.GetRecord(t);

                            DbDataRecord destTralsationsRecord = destTralsationsTable.GetRecordByFieldValue("from_date", srcTralsationsRecord["from_date"]);

                            if (destTralsationsRecord == null)
                            {
                                destTralsationsRecord = new DbDataRecord(singleKeySchedulingTableName);
                                destTralsationsRecord["from_date"] = srcTralsationsRecord["from_date"];
                                destTralsationsRecord["id"] = 0;
                                destTralsationsTable.AddRecord(destTralsationsRecord);
                            }
                            // Only these four columns, plus from_date, are carried over for each
                            // scheduling row.
                            destTralsationsRecord["function_num"] = srcTralsationsRecord["function_num"];
                            destTralsationsRecord["data_id"] = srcTralsationsRecord["data_id"];
                            destTralsationsRecord["secondary_data_id"] = srcTralsationsRecord["secondary_data_id"];
                            destTralsationsRecord["key_text"] = srcTralsationsRecord["key_text"];
                        }
                    }
                }
                // Cancella quelli non presenti nella sorgente
                for (int i = 0; i < DestTable.RecordCount; i++)
                {
                    DbDataRecord currTRecord = DestTable.GetRecord(i);
                    string uk = currTRecord.GetUniqueKeyValue(srcTableStruct);
                    // A destination row whose unique key the source lacks is removed. In TILL_KEYS
                    // and POPUP_KEYS it is kept instead, but its FUNCTION_NUM is set to 0.
                    if (SourceTable.GetRecordByKey(srcTableStruct, uk) == null)
                    {
                        if ((tableName.ToUpper() == "TILL_KEYS") || (tableName.ToUpper() == "POPUP_KEYS"))
                        {
                            currTRecord["FUNCTION_NUM"] = 0;
                        }
                        else
                        {
                            DestTable.DeleteRecord(currTRecord.ID);
                        }
                    }
                }
                // Aggiorna la tabella nel db di destinazione
                Globals.UpdateTable(DestTable);
            }
            catch (Exception ex)
            {
                // Unknown exceptions are rethrown by HandleException and leave this method instead
                // of returning false.
                HandleException(ex, ownerForm);
                return false;
            }
            return true;
        }

        #endregion

        /// <summary>
        /// Shows a database error or a record lock warning owned by OwnerForm, and logs every kind
        /// except the fault-wrapped database error. Any other exception type is rethrown, so
        /// callers turn only these known kinds into a false result.
        /// </summary>
        private static void HandleException(Exception e, Form OwnerForm)
        {
            if (e is DbException)
            {
                Trace.LogException(e, false);
                DbErrorForm EF = new DbErrorForm();
                EF.Setup((DbException)e);
                EF.ShowDialog(OwnerForm);
                EF.Dispose();
            }
            else if (e is FaultException<DbFaultException>)
            {
                // A fault carrying database error details is turned back into a DbException so
                // that the same error form can show it.
                DbException dbe = new DbException(((FaultException<DbFaultException>)e).Detail);

                DbErrorForm EF = new DbErrorForm();
                EF.Setup(dbe);
                EF.ShowDialog(OwnerForm);
                EF.Dispose();
            }
            else if (e is DbRecordLockException)
            {
                Trace.LogException(e, false);
                QUAVORIXMessageBox.Show(OwnerForm, Trl.T("This record was modified by somebody else.\nEnter your data again."),
                    Trl.T("Record lock error"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else if (e is FaultException<DbFaultRecordLockException>)
            {
                Trace.LogException(e, false);
                QUAVORIXMessageBox.Show(OwnerForm, Trl.T("This record was modified by somebody else.\nEnter your data again."),
                    Trl.T("Record lock error"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else
            {
                throw e;
            }
        }

        #endregion

        #region Quick Insert

        /// <summary>
        /// Quick insert starts from the source shop and till. On success the list is refilled,
        /// which clears the existing check marks.
        /// </summary>
        private void InsertNewTill(object sender, EventArgs e)
        {
            if (QuickInsertTillForm.InsertTill(this.currentShopId, this.currentItemId))
            {
                FillDestinationTills();
            }
        }

        /// <summary>
        /// On success the popup list is refilled, clearing the existing check marks.
        /// </summary>
        private void InsertNewPopup(object sender, EventArgs e)
        {
            if (QuickInsertTillForm.InsertPopup(this.currentItemId))
            {
                FillDestinationPopups();
            }
        }

        /// <summary>
        /// On success the macro list is refilled, clearing the existing check marks.
        /// </summary>
        private void InsertNewMacro(object sender, EventArgs e)
        {
            if (QuickInsertTillForm.InsertMacro(this.currentItemId))
            {
                FillDestinationMacros();
            }
        }

        #endregion

        #region Handlers

        /// <summary>
        /// Only modes with a visibility filter refill, since macro mode hides the combo. Refilling
        /// drops the user's check marks, and in template mode it also resets the layer selection.
        /// </summary>
        private void cbVisibilityCriteriaSearch_EditValueChanged(object sender, EventArgs e)
        {
            if (this.CurrentMode == ConfigMode.Till)
            {
                // Cambiando la criteria occorre rileggere le casse di destinazione
                FillDestinationTills();
            }
            else if (this.CurrentMode == ConfigMode.Popup)
            {
                // Cambiando la criteria occorre rileggere le popup di destinazione
                FillDestinationPopups();
            }
            else if (this.CurrentMode == ConfigMode.TillTemplate)
            {
                // Cambiando la criteria occorre rileggere le template di destinazione
                FillDestinationTemplates();
            }
        }

        /// <summary>
        /// Highlights listed destinations whose type differs from the source's. For a till or
        /// template of type 1, type 7 rows are orange-red, and for type 4, type 9 rows are. For a
        /// popup of type 1, type 8 rows are orange-red, and for type 4, type 1 rows are turquoise.
        /// </summary>
        private void clbDestinationItems_DrawItem(object sender, ListBoxDrawItemEventArgs e)
        {
            if (this.CurrentMode == ConfigMode.Till || this.CurrentMode == ConfigMode.TillTemplate)
            {
                if (this.currentTillType == 1)
                {
                    if (((ListItem)e.Item).ItemType == 7)
                    {
                        // Evidenzia le casse enhanced
                        e.Appearance.BackColor = Color.OrangeRed;
                    }
                }
                else if (this.currentTillType == 4)
                {
                    if (((ListItem)e.Item).ItemType == 9)
                    {
                        // Evidenzia le casse enhanced
                        e.Appearance.BackColor = Color.OrangeRed;
                    }
                }
            }
            else if (this.CurrentMode == ConfigMode.Popup)
            {
                if (this.currentPopupType == 1)
                {
                    if (((ListItem)e.Item).ItemType == 8)
                    {
                        // Evidenzia le popup enhanced ed da convertire
                        e.Appearance.BackColor = Color.OrangeRed;
                    }
                }
                else if (this.currentPopupType == 4)
                {
                    if (((ListItem)e.Item).ItemType == 1)
                    {
                        // Evidenzia le popup standard ed da convertire
                        e.Appearance.BackColor = Color.Turquoise;
                    }
                }
            }
        }

        /// <summary>
        /// Affects only the destination list; layer checks have their own buttons.
        /// </summary>
        private void btnSelectAll_Click(object sender, EventArgs e)
        {
            // Seleziona tutti
            for (int i = 0; i < this.clbDestinationItems.Items.Count; i++)
            {
                CheckedListBoxItem item = this.clbDestinationItems.Items[i];
                item.CheckState = System.Windows.Forms.CheckState.Checked;
            }
        }

        private void btnDeselectAll_Click(object sender, EventArgs e)
        {
            // Deseleziona tutti
            for (int i = 0; i < this.clbDestinationItems.Items.Count; i++)
            {
                CheckedListBoxItem item = this.clbDestinationItems.Items[i];
                item.CheckState = System.Windows.Forms.CheckState.Unchecked;
            }
        }

        /// <summary>
        /// Checks every layer, including the total layer at index 0, which clears the layer filter
        /// on copy.
        /// </summary>
        private void btnSelectAllLayers_Click(object sender, EventArgs e)
        {
            // Seleziona tutti
            for (int i = 0; i < this.clbLayers.Items.Count; i++)
            {
                CheckedListBoxItem item = this.clbLayers.Items[i];
                item.CheckState = System.Windows.Forms.CheckState.Checked;
            }
        }

        /// <summary>
        /// Unchecks every layer; the template copy then filters its rows with IN (NULL).
        /// </summary>
        private void btnDeselectAllLayers_Click(object sender, EventArgs e)
        {
            // Deseleziona tutti
            for (int i = 0; i < this.clbLayers.Items.Count; i++)
            {
                CheckedListBoxItem item = this.clbLayers.Items[i];
                item.CheckState = System.Windows.Forms.CheckState.Unchecked;
            }
        }

        #endregion

        #region Localization properties

        /// <summary>
        /// Shop column used as the shop code in the till source and destination queries. A derived
        /// form can override it to read another column.
        /// </summary>
        protected virtual string FieldNameCode
        {
            get
            {
                return "CODE";
            }
        }

        #endregion

        #region Factory method with query replacement

        /// <summary>
        /// Factory used by the till entry point; it returns a plain CopyConfigForm.
        /// </summary>
        protected static CopyConfigForm GetNewForm()
        {
            CopyConfigForm frm = new CopyConfigForm();

            return frm;
        }

        #endregion
        private DevExpress.XtraEditors.SimpleButton btnClose;
        private DevExpress.XtraEditors.CheckEdit ckCopyConfiguration;
        private DevExpress.XtraEditors.PanelControl panel1;
        private QUAVORIXLabelControl lblCurrItem;
        private QUAVORIXLabelControl lblSrc;
        private DevExpress.XtraEditors.CheckEdit ckCopyKeyboard;
        private DevExpress.XtraEditors.GroupControl grbDestination;
        /// <summary>
        /// Each item's value is a ListItem, which the copy loops cast back to read ids and types.
        /// </summary>
        private DevExpress.XtraEditors.CheckedListBoxControl clbDestinationItems;
        private DevExpress.XtraEditors.SimpleButton btnCopyConfiguration;
        /// <summary>
        /// Context menu of the destination list. The till, popup and macro entry points each add
        /// their quick insert entry; template mode adds none.
        /// </summary>
        private ContextMenu mnuInsertItem;
        private Container components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls and wires their handlers. Keyboard copy starts checked and the local
        /// setup box starts hidden. The destination list uses monospaced Courier New so padded
        /// codes line up, and shows mnuInsertItem as its context menu. The visibility combo fills
        /// from visibility_criteria rows that have no category or whose category has
        /// apply_shoptills set to 1. Without a control box, the dialog closes through Cancel.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnClose = new DevExpress.XtraEditors.SimpleButton();
            this.ckCopyConfiguration = new DevExpress.XtraEditors.CheckEdit();
            this.panel1 = new DevExpress.XtraEditors.PanelControl();
            this.lblCurrItem = new QUAVORIXLabelControl();
            this.lblSrc = new QUAVORIXLabelControl();
            this.ckCopyKeyboard = new DevExpress.XtraEditors.CheckEdit();
            this.grbDestination = new DevExpress.XtraEditors.GroupControl();
            this.btnDeselectAllLayers = new DevExpress.XtraEditors.SimpleButton();
            this.btnSelectAllLayers = new DevExpress.XtraEditors.SimpleButton();
            this.btnDeselectAll = new DevExpress.XtraEditors.SimpleButton();
            this.btnSelectAll = new DevExpress.XtraEditors.SimpleButton();
            this.clbLayers = new DevExpress.XtraEditors.CheckedListBoxControl();
            this.lblLayers = new QUAVORIXLabelControl();
            this.lblVisibilityCriteriaSearch = new QUAVORIXLabelControl();
            this.cbVisibilityCriteriaSearch = new DbSearchComboBox();
            this.clbDestinationItems = new DevExpress.XtraEditors.CheckedListBoxControl();
            this.mnuInsertItem = new ContextMenu();
            this.btnCopyConfiguration = new DevExpress.XtraEditors.SimpleButton();
            this.ckCopyPrinterBitmaps = new DevExpress.XtraEditors.CheckEdit();
            this.ckCopyLocalSetupParameters = new DevExpress.XtraEditors.CheckEdit();
            ((System.ComponentModel.ISupportInitialize)(this.ckCopyConfiguration.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panel1)).BeginInit();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ckCopyKeyboard.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grbDestination)).BeginInit();
            this.grbDestination.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.clbLayers)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbVisibilityCriteriaSearch.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.clbDestinationItems)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ckCopyPrinterBitmaps.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ckCopyLocalSetupParameters.Properties)).BeginInit();
            this.SuspendLayout();
            //
            // btnClose
            //
            this.btnClose.Location = new System.Drawing.Point(345, 471);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(128, 38);
            this.btnClose.TabIndex = 6;
            this.btnClose.Text = "Cancel";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            //
            // ckCopyConfiguration
            //
            this.ckCopyConfiguration.Location = new System.Drawing.Point(8, 52);
            this.ckCopyConfiguration.Name = "ckCopyConfiguration";
            this.ckCopyConfiguration.Properties.Caption = "Copy configuration parameters";
            this.ckCopyConfiguration.Size = new System.Drawing.Size(240, 19);
            this.ckCopyConfiguration.TabIndex = 1;
            //
            // panel1
            //
            this.panel1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.panel1.Controls.Add(this.lblCurrItem);
            this.panel1.Controls.Add(this.lblSrc);
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(480, 43);
            this.panel1.TabIndex = 0;
            //
            // lblCurrItem
            //
            this.lblCurrItem.Appearance.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCurrItem.Appearance.Options.UseFont = true;
            this.lblCurrItem.Appearance.Options.UseTextOptions = true;
            this.lblCurrItem.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblCurrItem.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblCurrItem.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblCurrItem.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblCurrItem.Location = new System.Drawing.Point(112, 9);
            this.lblCurrItem.Name = "lblCurrItem";
            this.lblCurrItem.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblCurrItem.Size = new System.Drawing.Size(360, 25);
            this.lblCurrItem.TabIndex = 1;
            this.lblCurrItem.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // lblSrc
            //
            this.lblSrc.Appearance.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSrc.Appearance.Options.UseFont = true;
            this.lblSrc.Appearance.Options.UseTextOptions = true;
            this.lblSrc.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblSrc.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblSrc.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblSrc.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblSrc.Location = new System.Drawing.Point(7, 4);
            this.lblSrc.Name = "lblSrc";
            this.lblSrc.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblSrc.Size = new System.Drawing.Size(100, 35);
            this.lblSrc.TabIndex = 0;
            this.lblSrc.Text = "Source Item:";
            this.lblSrc.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // ckCopyKeyboard
            //
            this.ckCopyKeyboard.EditValue = true;
            this.ckCopyKeyboard.Location = new System.Drawing.Point(254, 76);
            this.ckCopyKeyboard.Name = "ckCopyKeyboard";
            this.ckCopyKeyboard.Properties.Caption = "Copy keyboard";
            this.ckCopyKeyboard.Size = new System.Drawing.Size(213, 19);
            this.ckCopyKeyboard.TabIndex = 3;
            //
            // grbDestination
            //
            this.grbDestination.Controls.Add(this.btnDeselectAllLayers);
            this.grbDestination.Controls.Add(this.btnSelectAllLayers);
            this.grbDestination.Controls.Add(this.btnDeselectAll);
            this.grbDestination.Controls.Add(this.btnSelectAll);
            this.grbDestination.Controls.Add(this.clbLayers);
            this.grbDestination.Controls.Add(this.lblLayers);
            this.grbDestination.Controls.Add(this.lblVisibilityCriteriaSearch);
            this.grbDestination.Controls.Add(this.cbVisibilityCriteriaSearch);
            this.grbDestination.Controls.Add(this.clbDestinationItems);
            this.grbDestination.Location = new System.Drawing.Point(0, 112);
            this.grbDestination.Name = "grbDestination";
            this.grbDestination.Size = new System.Drawing.Size(480, 340);
            this.grbDestination.TabIndex = 4;
            this.grbDestination.Text = "Destination Item(s)";
            //
            // btnDeselectAllLayers
            //
            this.btnDeselectAllLayers.Location = new System.Drawing.Point(400, 308);
            this.btnDeselectAllLayers.Name = "btnDeselectAllLayers";
            this.btnDeselectAllLayers.Size = new System.Drawing.Size(73, 25);
            this.btnDeselectAllLayers.TabIndex = 8;
            this.btnDeselectAllLayers.Text = "Deselect all ";
            this.btnDeselectAllLayers.Click += new System.EventHandler(this.btnDeselectAllLayers_Click);
            //
            // btnSelectAllLayers
            //
            this.btnSelectAllLayers.Location = new System.Drawing.Point(322, 308);
            this.btnSelectAllLayers.Name = "btnSelectAllLayers";
            this.btnSelectAllLayers.Size = new System.Drawing.Size(73, 25);
            this.btnSelectAllLayers.TabIndex = 7;
            this.btnSelectAllLayers.Text = "Select all ";
            this.btnSelectAllLayers.Click += new System.EventHandler(this.btnSelectAllLayers_Click);
            //
            // btnDeselectAll
            //
            this.btnDeselectAll.Location = new System.Drawing.Point(144, 308);
            this.btnDeselectAll.Name = "btnDeselectAll";
            this.btnDeselectAll.Size = new System.Drawing.Size(128, 25);
            this.btnDeselectAll.TabIndex = 6;
            this.btnDeselectAll.Text = "Deselect all";
            this.btnDeselectAll.Click += new System.EventHandler(this.btnDeselectAll_Click);
            //
            // btnSelectAll
            //
            this.btnSelectAll.Location = new System.Drawing.Point(10, 308);
            this.btnSelectAll.Name = "btnSelectAll";
            this.btnSelectAll.Size = new System.Drawing.Size(128, 25);
            this.btnSelectAll.TabIndex = 5;
            this.btnSelectAll.Text = "Select all";
            this.btnSelectAll.Click += new System.EventHandler(this.btnSelectAll_Click);
            //
            // clbLayers
            //
            this.clbLayers.CheckOnClick = true;
            this.clbLayers.Cursor = System.Windows.Forms.Cursors.Default;
            this.clbLayers.Location = new System.Drawing.Point(322, 83);
            this.clbLayers.Name = "clbLayers";
            this.clbLayers.Size = new System.Drawing.Size(152, 219);
            this.clbLayers.TabIndex = 4;
            //
            // lblLayers
            //
            this.lblLayers.Appearance.Options.UseTextOptions = true;
            this.lblLayers.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblLayers.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblLayers.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblLayers.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblLayers.Location = new System.Drawing.Point(319, 55);
            this.lblLayers.Name = "lblLayers";
            this.lblLayers.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblLayers.Size = new System.Drawing.Size(155, 25);
            this.lblLayers.TabIndex = 3;
            this.lblLayers.Text = "Layers";
            this.lblLayers.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // lblVisibilityCriteriaSearch
            //
            this.lblVisibilityCriteriaSearch.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblVisibilityCriteriaSearch.Appearance.Options.UseBackColor = true;
            this.lblVisibilityCriteriaSearch.Appearance.Options.UseTextOptions = true;
            this.lblVisibilityCriteriaSearch.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblVisibilityCriteriaSearch.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblVisibilityCriteriaSearch.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblVisibilityCriteriaSearch.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblVisibilityCriteriaSearch.Location = new System.Drawing.Point(8, 24);
            this.lblVisibilityCriteriaSearch.Name = "lblVisibilityCriteriaSearch";
            this.lblVisibilityCriteriaSearch.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblVisibilityCriteriaSearch.Size = new System.Drawing.Size(178, 25);
            this.lblVisibilityCriteriaSearch.TabIndex = 0;
            this.lblVisibilityCriteriaSearch.Text = "Visibility criteria (search)";
            this.lblVisibilityCriteriaSearch.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // cbVisibilityCriteriaSearch
            //
            this.cbVisibilityCriteriaSearch.AlphanumericSort = true;
            this.cbVisibilityCriteriaSearch.ComboFillSql = new[] {
            "SELECT ",
            "visibility_criteria.id,",
            "visibility_criteria.code,",
            "visibility_criteria.description,",
            "FROM visibility_criteria",
            "LEFT OUTER JOIN visibility_categories vc ON ",
            "  visibility_criteria.visibility_category_id = vc.id",
            "WHERE",
            "  COALESCE (vc.apply_shoptills, 1) = 1",
            "!!FullAccessVisibilityTableFilter",
            ""};
            this.cbVisibilityCriteriaSearch.DbController = null;
            this.cbVisibilityCriteriaSearch.DbFieldName = "";
            this.cbVisibilityCriteriaSearch.EditValue = "";
            this.cbVisibilityCriteriaSearch.LabelControl = this.lblVisibilityCriteriaSearch;
            this.cbVisibilityCriteriaSearch.Location = new System.Drawing.Point(196, 26);
            this.cbVisibilityCriteriaSearch.Name = "cbVisibilityCriteriaSearch";
            this.cbVisibilityCriteriaSearch.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbVisibilityCriteriaSearch.Properties.PopupSizeable = true;
            this.cbVisibilityCriteriaSearch.SearchMode = DbSearchMode.Like;
            this.cbVisibilityCriteriaSearch.Size = new System.Drawing.Size(276, 20);
            this.cbVisibilityCriteriaSearch.TabIndex = 1;
            this.cbVisibilityCriteriaSearch.EditValueChanged += new System.EventHandler(this.cbVisibilityCriteriaSearch_EditValueChanged);
            //
            // clbDestinationItems
            //
            this.clbDestinationItems.Appearance.Font = new System.Drawing.Font("Courier New", 8.25F);
            this.clbDestinationItems.Appearance.Options.UseFont = true;
            this.clbDestinationItems.CheckOnClick = true;
            this.clbDestinationItems.ContextMenu = this.mnuInsertItem;
            this.clbDestinationItems.Cursor = System.Windows.Forms.Cursors.Default;
            this.clbDestinationItems.Location = new System.Drawing.Point(8, 55);
            this.clbDestinationItems.Name = "clbDestinationItems";
            this.clbDestinationItems.Size = new System.Drawing.Size(308, 247);
            this.clbDestinationItems.TabIndex = 2;
            this.clbDestinationItems.DrawItem += new DevExpress.XtraEditors.ListBoxDrawItemEventHandler(this.clbDestinationItems_DrawItem);
            //
            // btnCopyConfiguration
            //
            this.btnCopyConfiguration.Appearance.Options.UseTextOptions = true;
            this.btnCopyConfiguration.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.btnCopyConfiguration.Location = new System.Drawing.Point(205, 471);
            this.btnCopyConfiguration.Name = "btnCopyConfiguration";
            this.btnCopyConfiguration.Size = new System.Drawing.Size(128, 38);
            this.btnCopyConfiguration.TabIndex = 5;
            this.btnCopyConfiguration.Text = "Copy configuration";
            this.btnCopyConfiguration.Click += new System.EventHandler(this.btnCopyConfiguration_Click);
            //
            // ckCopyPrinterBitmaps
            //
            this.ckCopyPrinterBitmaps.Location = new System.Drawing.Point(8, 76);
            this.ckCopyPrinterBitmaps.Name = "ckCopyPrinterBitmaps";
            this.ckCopyPrinterBitmaps.Properties.Caption = "Copy printer bitmaps";
            this.ckCopyPrinterBitmaps.Size = new System.Drawing.Size(240, 19);
            this.ckCopyPrinterBitmaps.TabIndex = 2;
            //
            // ckCopyLocalSetupParameters
            //
            this.ckCopyLocalSetupParameters.Location = new System.Drawing.Point(254, 49);
            this.ckCopyLocalSetupParameters.Name = "ckCopyLocalSetupParameters";
            this.ckCopyLocalSetupParameters.Properties.Caption = "Copy local setup parameters";
            this.ckCopyLocalSetupParameters.Size = new System.Drawing.Size(226, 19);
            this.ckCopyLocalSetupParameters.Visible = false;
            this.ckCopyLocalSetupParameters.TabIndex = 7;
            //
            // CopyConfigForm
            //
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
            this.ClientSize = new System.Drawing.Size(480, 515);
            this.ControlBox = false;
            this.Controls.Add(this.ckCopyLocalSetupParameters);
            this.Controls.Add(this.ckCopyPrinterBitmaps);
            this.Controls.Add(this.btnCopyConfiguration);
            this.Controls.Add(this.grbDestination);
            this.Controls.Add(this.ckCopyKeyboard);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.ckCopyConfiguration);
            this.Controls.Add(this.btnClose);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CopyConfigForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Copy configuration";
            this.Load += new System.EventHandler(this.CopyConfigForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.ckCopyConfiguration.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panel1)).EndInit();
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ckCopyKeyboard.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grbDestination)).EndInit();
            this.grbDestination.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.clbLayers)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbVisibilityCriteriaSearch.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.clbDestinationItems)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ckCopyPrinterBitmaps.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ckCopyLocalSetupParameters.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Semplice classe interna che permette di rappresentare
        /// un elemento della lista con testo diverso da quello usato alla selezione
        /// </summary>
        private class ListItem
        {
            /// <summary>
            /// Row id, used as the copy destination.
            /// </summary>
            public int ItemId;
            public string ItemCode;
            public string ItemDesc;
            /// <summary>
            /// Text shown in the list and, through ToString, in failure messages.
            /// </summary>
            public string LineDesc;
            /// <summary>
            /// Till, template or popup type taken from the row; it is 0 for macros.
            /// </summary>
            public int ItemType;

            public override string ToString()
            {
                return LineDesc;
            }
        }

        /// <summary>
        /// Enumerazione dei possibili tipi di operazioni
        /// </summary>
        private enum ConfigMode
        {
            Till,
            Popup,
            Macro,
            TillTemplate
        }
    }
}
