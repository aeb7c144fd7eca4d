/*
 * Adds extra editing controls to five administration forms as each one is initialized, and adds
 * two bulk actions: duplicating a hall and copying prices between price lists. Register subscribes
 * to the plugin manager's form-initialized event, and the dispatcher passes each new form to the
 * one customizer that matches its type. Most added controls are bound to the form's own
 * dbController through a field name, so they load and save with the record the form is showing.
 * The halls and price-level customizers also subscribe to LoadExtraRecordData and keep the last
 * loaded record in static fields. Their button handlers read those records later, so a record has
 * to be loaded before a button click can get past the first check.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using System.Drawing;

using QUAVORIX.Admin;
using QUAVORIX.Admin.Components;
using QUAVORIX.Admin.Plugins;
using QUAVORIX.SharedData;
using QUAVORIX.SharedData.DbData;
using QUAVORIX.Admin.StandardForms;

using DevExpress.XtraEditors;
using DevExpress.XtraTab;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Columns;

using Translation = QUAVORIX.Translation;

namespace Plugin.MelsaRix.Admin {
class Plugin : IPlugin {
	
    /// <summary>
    /// Last record loaded by any halls form, set by DbController_LoadExtraRecordData. Because it is
    /// static, every Plugin instance and every open halls form shares this one value. It is never
    /// cleared here, so it stays non-null once a hall has been loaded.
    /// </summary>
    static DbDataRecord datisala;
    /// <summary>
    /// Last record loaded by any price-levels form, set by DbController_LoadExtraRecordDataPrice
    /// and read by BCopiaPrezziDa_Click as the target price list. It is shared and never cleared,
    /// just like datisala.
    /// </summary>
    static DbDataRecord datilistino;

    public Plugin() {

    }

    /// <summary>
    /// Only subscribes the form-initialized handler and then returns false; every customization
    /// happens later, when forms are created.
    /// </summary>
    public bool Register( PluginManager PM, MainForm mainForm ) {
        PM.OnFormBaseInitialized += PM_OnFormBaseInitialized;
        return false;
    }

    /// <summary>
    /// The form type is tested in a fixed order and the method returns after the first match, so
    /// each form gets at most one customizer. Forms of any other type are left unchanged.
    /// </summary>
    private void PM_OnFormBaseInitialized( FormBase form ) {
        if( form is PopupLayersForm ) {
            CustomizePopupLayersForm(form as PopupLayersForm);
            return;
        }
        if (form is CustomersForm) {
            CustomizeCustomersForm(form as CustomersForm);
            return;
        }
        if (form is HallsForm) {
            CustomizeHallsForm(form as HallsForm);
            return;
        }
        if (form is SystemParametersForm) { 
            CustomizeSystemParametersForm(form as SystemParametersForm);
            return;
        }
         if (form is PricelevelsForm) { 
            CustomizePricelevelsForm(form as PricelevelsForm);
            return;
        }

    }

    /// <summary>
    /// Controls.Find is called with searchAllChildren set to true, so the tab page is found even
    /// when it sits inside a tab control or a panel. If nothing has that name, the form is left as
    /// it is.
    /// </summary>
    private void CustomizePopupLayersForm(PopupLayersForm popuplayersForm) {
        // main definitions tab
        Control[] controls = popuplayersForm.Controls.Find("tabMainDefinitions", true);
        if (controls.Length > 0) {
            // The cast assumes the first control named tabMainDefinitions is an XtraTabPage. It is
            // then handled as a plain Control, since only its Controls collection is used.
            Control tabMain = (XtraTabPage)controls[0];
            // Add a label
            Label lblCodPopup = new Label() {
                Name = "lblCodeLANRITIX",
                Size = new Size(100, 13),
                Location = new Point(250, 150),
                ForeColor = Color.Blue,
                Text = Translation.Trl.T("Barcode popup")
            };
            tabMain.Controls.Add(lblCodPopup);
            // Equal search mode makes the barcode field match the whole value when the form
            // searches by this field. DbFieldName binds it to the BARCODE column of the record in
            // the form's controller.
            DbTextEdit tedCodPopup = new DbTextEdit() {
                DbController = popuplayersForm.dbController,
                SearchMode = DbSearchMode.Equal,
                DbFieldName = "BARCODE",
                Name = "edBarcodePopupLayer",
                Location = new Point(350, 150),
                Size = new Size(90, 40),
                TabIndex = 2
            };
            tabMain.Controls.Add(tedCodPopup);
        }
    }

    /// <summary>
    /// Adds one tab to the customers form's tab control with four bound editors: customer type,
    /// delivery shop, original card type and a date. If no control named tabControl exists, or it
    /// is not an XtraTabControl, nothing is added.
    /// </summary>
    private void CustomizeCustomersForm(CustomersForm customersForm) {

        XtraTabControl tabControl = customersForm.GetControlByName("tabControl") as XtraTabControl;
        if (tabControl != null) {
            // The tab is appended after the form's existing pages.
            XtraTabPage tab = new XtraTabPage() { Text = Translation.Trl.T("Gestione CALRAFEN") };
            tabControl.TabPages.Add(tab);

            Label label = new Label() {
                BackColor = System.Drawing.Color.Transparent,
                Location = new System.Drawing.Point(50, 50),
                Name = "lblCustomerType",
                Size = new System.Drawing.Size(112, 22),
                TabIndex = 0,
                Text = "Tipo cliente: ",
            };
            tab.Controls.Add(label);

            // The combo is filled from the query's id, code and description columns, and it
            // searches on Code and Description. The id is presumably what gets stored in
            // CUSTOMER_TYPE_ID.
            DbSearchComboBox dbCustomerTypeID = new DbSearchComboBox {
                ComboFillSql = new string[] { "select id, code, description from customer_types order by code" },
                DbController = customersForm.dbController,
                DbFieldName = "CUSTOMER_TYPE_ID",
                EditWidth = 80,
                Label = label,
                Location = new System.Drawing.Point(140, 50),
                Name = "dbscbTipoCliente",
                SearchColumnNames = new string[] { "Code", "Description" },
                Size = new System.Drawing.Size(193, 20),
                TabIndex = 1,
                SearchMode = DbSearchMode.Equal
            };
            // A Combo predefined button gives the editor its drop-down arrow; without this line
            // the search combo would show no button.
            dbCustomerTypeID.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo) });
            tab.Controls.Add(dbCustomerTypeID);
            // The label runs from x 50 to 162 (50 plus width 112), but the combo starts at x 140.
            // Bringing the combo to the front keeps it drawn over that 22-pixel overlap.
            dbCustomerTypeID.BringToFront();

            Label lblDeliveryShopID = new Label() {
                BackColor = Color.Transparent,
                Location = new Point(50, 100),
                Name = "lblDeliveryShop",
                Size = new Size(112, 22),
                TabIndex = 0,
                Text = "Negozio di rilascio: ",
            };
            tab.Controls.Add(lblDeliveryShopID);

            // Built the same way as the customer-type combo but filled from shops. It is wider
            // (250) and writes DELIVERY_SHOP_ID.
            DbSearchComboBox dbDeliveryShopID = new DbSearchComboBox {
                ComboFillSql = new string[] { "select id, code, description from shops order by code" },
                DbController = customersForm.dbController,
                DbFieldName = "DELIVERY_SHOP_ID",
                EditWidth = 80,
                Label = lblDeliveryShopID,
                Location = new Point(140, 100),
                SearchColumnNames = new string[] { "Code", "Description" },
                Name = "dbscbDeliveryShopID",
                Size = new Size(250, 20),
                TabIndex = 2,
                SearchMode = DbSearchMode.Equal
            };
            dbDeliveryShopID.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo) });
            tab.Controls.Add(dbDeliveryShopID);
            // As with the customer-type combo, this keeps the editor above its label, which runs
            // to x 162 while the editor starts at x 140.
            dbDeliveryShopID.BringToFront();

            // The label ends at x 120 (50 plus 70), and the combo it describes starts one pixel
            // later at 121.
            var lOriginalCardType = new QUAVORIXLabelControl {
                Size = new Size(70, 22),
                Location = new Point(50, 150),
                Name = "lCambioStatoAllaData",
                TabIndex = 0,
                Text = Translation.Trl.T("Tipo carta origine: ")
            };
            tab.Controls.Add(lOriginalCardType);

            // ComboFillSql is null, so the list holds only the three items added below rather than
            // rows from a query. SelectedIndex -1 starts the editor with nothing selected.
            DbComboBox dbcbOriginalCardType = new DbComboBox {
                ComboFillSql = null,
                DbController = customersForm.dbController,
                DbFieldName = "ORIGINAL_CARD_TYPE",
                LabelControl = lOriginalCardType,
                Name = "dbcbTipoCartaOrigine",
                Size = new Size(140, 13),
                Location = new Point(121, 150),
                TabIndex = 3,
                DefaultValue = 100,
                SelectedIndex = -1,
                SearchMode = DbSearchMode.Equal,
            };
            // Each item pairs a caption with a stored value: 0, 1 or 99.
            dbcbOriginalCardType.Properties.Items.Add("Non assegnato", 0, -1);
            dbcbOriginalCardType.Properties.Items.Add("CARD ANONIMA", 1, -1);
            dbcbOriginalCardType.Properties.Items.Add("Indefinito", 99, -1);
            dbcbOriginalCardType.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo) });
            tab.Controls.Add(dbcbOriginalCardType);


            // This label ends at x 120, next to the date editor placed at 121 on the same row.
            var lCambioStatoAllaData = new Label {
                Size = new Size(70, 22),
                Location = new Point(50, 200),
                Name = "lCambioStatoAllaData",
                TabIndex = 0,
                Text = Translation.Trl.T("Cambio stato il: ")
            };
            tab.Controls.Add(lCambioStatoAllaData);

            // The date is read from and written to the ANCARD_ACTIVATION_DATE column of the
            // current customer record.
            DbDateEdit deCambioStatoAllaData = new DbDateEdit {
                DbController = customersForm.dbController,
                DbFieldName = "ANCARD_ACTIVATION_DATE",
                Name = "deCambioStatoAllaData",
                Size = new Size(140, 20),
                Location = new Point(121, 200),
                TabIndex = 4,
            };
            tab.Controls.Add(deCambioStatoAllaData);
        }
    }

    /// <summary>
    /// Adds two tabs to the halls form. The first holds bound options, a goto-layer field, an
    /// automatic promotion, four hall groups and the hall-duplication controls. The second holds
    /// the QSR destination. The load-record subscription is made before the tab-control check, so
    /// datisala is tracked even when no tab is added.
    /// </summary>
    private void CustomizeHallsForm(HallsForm HallsForm) {
        HallsForm.dbController.LoadExtraRecordData += DbController_LoadExtraRecordData;
        XtraTabControl tabControl = HallsForm.GetControlByName("tabControl") as XtraTabControl;
        if (tabControl != null) {
            XtraTabPage tab = new XtraTabPage() { Text = Translation.Trl.T("Gestione CALRAFEN") };
            tabControl.TabPages.Add(tab);
            // cBDatiAsporto is a field, created anew for each form, so that the exclusion handlers
            // can reference it.
            cBDatiAsporto = new DbCheckEdit();
            // cBDatiDomicilio and tCodiceDuplicaSala are also replaced for each halls form. The
            // exclusion handlers and the duplicate handler read these fields, so they act on the
            // controls of the most recently customized halls form.
            cBDatiDomicilio = new DbCheckEdit();
            tCodiceDuplicaSala = new DevExpress.XtraEditors.TextEdit();
            cBDatiAsporto.DbController = HallsForm.dbController;
            cBDatiAsporto.DbFieldName = "DATI_ASPORTO";
            cBDatiAsporto.Location = new System.Drawing.Point(15, 30);
            cBDatiAsporto.Name = "cBDatiAsporto";
            cBDatiAsporto.Properties.Caption = "Richiedi dati asporto";
            cBDatiAsporto.Size = new System.Drawing.Size(121, 19);
            cBDatiAsporto.TabIndex = 1;
            // Checking this box clears cBDatiDomicilio (see CBDatiAsporto_CheckedChanged), so at
            // most one of the two can stay checked.
            cBDatiAsporto.CheckedChanged += CBDatiAsporto_CheckedChanged;
            tab.Controls.Add(cBDatiAsporto);

            // This checkbox sits beside cBDatiAsporto in the same row (x 150, y 30) and is bound
            // to NUMCDP_ASPORTO. Nothing here links its state to the other checkboxes.
            DbCheckEdit cbNumCDPAsp = new DbCheckEdit() {
                DbController = HallsForm.dbController,
                DbFieldName = "NUMCDP_ASPORTO",
                Location = new System.Drawing.Point(150, 30),
                Name = "cBNumCDPAsporto",
                Size = new System.Drawing.Size(121, 19),
                TabIndex = 1
            };
            cbNumCDPAsp.Properties.Caption = "Usa ordine CDP cassa per nome dati asporto";
            tab.Controls.Add(cbNumCDPAsp);

            cBDatiDomicilio.DbController = HallsForm.dbController;
            cBDatiDomicilio.DbFieldName = "DATI_DOMICILIO";
            cBDatiDomicilio.Location = new System.Drawing.Point(15, 60);
            cBDatiDomicilio.Name = "cBDatiDomicilio";
            cBDatiDomicilio.Properties.Caption = "Richiedi dati domicilio";
            cBDatiDomicilio.Size = new System.Drawing.Size(121, 19);
            cBDatiDomicilio.TabIndex = 2;
            // This is the other half of the mutual exclusion: checking this box clears
            // cBDatiAsporto.
            cBDatiDomicilio.CheckedChanged += CBDatiDomicilio_CheckedChanged;
            tab.Controls.Add(cBDatiDomicilio);

            // Placed at x 150 in the row of cBDatiDomicilio and bound to NUMICONIC_ASPORTO. It has
            // no exclusion handler.
            DbCheckEdit cbNumIconicAsp = new DbCheckEdit() {
                DbController = HallsForm.dbController,
                DbFieldName = "NUMICONIC_ASPORTO",
                Location = new System.Drawing.Point(150, 60),
                Name = "cBNumIconicAsporto",
                Size = new System.Drawing.Size(121, 19),
                TabIndex = 1
            };
            cbNumIconicAsp.Properties.Caption = "Usa ordine Iconic per nome dati asporto";
            tab.Controls.Add(cbNumIconicAsp);

            DbCheckEdit cbUsaIva2 = new DbCheckEdit() {
                DbController = HallsForm.dbController,
                DbFieldName = "CAMBIO_IVA2",
                Location = new System.Drawing.Point(15, 90),
                Name = "cbUsaIva2",
                TabIndex = 3,
                Size = new System.Drawing.Size(121, 19)
            };
            cbUsaIva2.Properties.Caption = "Usa IVA 2 per asporto";
            tab.Controls.Add(cbUsaIva2);

            // This box is bound to USA_CUST_QSR_INFO_TA_DEL and sits in the CAMBIO_IVA2 row at x
            // 150.
            DbCheckEdit cbUsaCustomerQSR2InfoTAandDelivery = new DbCheckEdit() {
                DbController = HallsForm.dbController,
                DbFieldName = "USA_CUST_QSR_INFO_TA_DEL",
                Location = new System.Drawing.Point(150, 90),
                Name = "cbUsaCustomerQSR2InfoTAandDelivery",
                Size = new System.Drawing.Size(121, 19),
                TabIndex = 1
            };
            cbUsaCustomerQSR2InfoTAandDelivery.Properties.Caption = "Usa Customer QSR per Info TA e Delivery";
            tab.Controls.Add(cbUsaCustomerQSR2InfoTAandDelivery);

            // GOTO LAYER
            Label lGotolayer = new Label() {
                Name = "lGotolayer",
                Size = new Size(60, 22),
                Location = new Point(15, 120),
                Text = Translation.Trl.T("Vai al layer: ")
            };
            tab.Controls.Add(lGotolayer);

            // Unlike the other bound text fields in this file, this one uses Like search mode, so
            // a search on go_to_layer matches by pattern rather than by exact value.
            DbTextEdit tedGotolayer = new DbTextEdit() {
                DbController = HallsForm.dbController,
                SearchMode = DbSearchMode.Like,
                DbFieldName = "go_to_layer",
                Name = "edGotolayer",
                Location = new Point(100, 120),
                Size = new Size(20, 40),
                TabIndex = 4
            };
            tab.Controls.Add(tedGotolayer);

            // Caption, size and tab index are set after the initializer. Its width of 245 fits the
            // longer caption.
            DbCheckEdit cbNoAskGuests = new DbCheckEdit() {
                DbController = HallsForm.dbController,
                DbFieldName = "NO_ASK_GUESTS",
                Location = new System.Drawing.Point(15, 150),
                Name = "cbNoAskGuest",
            };
            cbNoAskGuests.Properties.Caption = "Non chiedere il numero ospiti per questa sala";
            cbNoAskGuests.Size = new System.Drawing.Size(245, 19);
            cbNoAskGuests.TabIndex = 5;
            tab.Controls.Add(cbNoAskGuests);

            DbCheckEdit cbCheckItems = new DbCheckEdit() {
                DbController = HallsForm.dbController,
                DbFieldName = "CHECK_ITEMS",
                Location = new System.Drawing.Point(15, 180),
                Name = "cbCheckItem",
            };
            cbCheckItems.Properties.Caption = "Verifica articoli venduti";
            cbCheckItems.Size = new System.Drawing.Size(234, 19);
            cbCheckItems.TabIndex = 6;
            tab.Controls.Add(cbCheckItems);

            // SRC PROMO SALA
            Label lPromoSale = new Label {
                BackColor = System.Drawing.Color.Transparent,
                Location = new System.Drawing.Point(15, 220),
                Name = "lPromoSale",
                Size = new System.Drawing.Size(120, 22),
                Text = "Promo auto per sala: ",
            };
            tab.Controls.Add(lPromoSale);

            // Filled from promotions. The selected entry is stored in PROMOZIONE_SALA_ID.
            DbSearchComboBox dbsrcPromoSala = new DbSearchComboBox {
                ComboFillSql = new string[] { "select id, code, description from promotions order by code" },
                DbController = HallsForm.dbController,
                DbFieldName = "PROMOZIONE_SALA_ID",
                EditWidth = 80,
                Label = lPromoSale,
                Location = new System.Drawing.Point(100, 220),
                Name = "dbsrcPromoSala",
                SearchColumnNames = new string[] { "Code", "Description" },
                Size = new System.Drawing.Size(193, 20),
                TabIndex = 7,
                SearchMode = DbSearchMode.Equal
            };
            dbsrcPromoSala.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo) });
            tab.Controls.Add(dbsrcPromoSala);
            dbsrcPromoSala.BringToFront();

            // SRC GROUP A
            Label lGrouppoSaleA = new Label {
                BackColor = System.Drawing.Color.Transparent,
                Location = new System.Drawing.Point(15, 280),
                Name = "lGrouppoSaleA",
                Size = new System.Drawing.Size(60, 22),
                Text = "Gruppo sale A: ",
            };
            tab.Controls.Add(lGrouppoSaleA);

            // The four group combos (A to D) use the same groups_halls query and differ only in
            // the bound column, the position (30 pixels apart vertically) and the tab index. One
            // hall can therefore point to up to four groups.
            DbSearchComboBox dbsrcGrouppoSaleA = new DbSearchComboBox {
                ComboFillSql = new string[] { "select id, code, description from groups_halls order by code" },
                DbController = HallsForm.dbController,
                DbFieldName = "group_hall_a_id",
                EditWidth = 80,
                Label = lGrouppoSaleA,
                Location = new System.Drawing.Point(100, 280),
                Name = "dbsrcGruppoSaleA",
                SearchColumnNames = new string[] { "Code", "Description" },
                Size = new System.Drawing.Size(193, 20),
                TabIndex = 8,
                SearchMode = DbSearchMode.Equal
            };
            dbsrcGrouppoSaleA.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo) });
            tab.Controls.Add(dbsrcGrouppoSaleA);
            dbsrcGrouppoSaleA.BringToFront();

            // SRC GROUP B
            Label lGrouppoSaleB = new Label
            {
                BackColor = System.Drawing.Color.Transparent,
                Location = new System.Drawing.Point(15, 310),
                Name = "lGrouppoSaleB",
                Size = new System.Drawing.Size(60, 22),
                Text = "Gruppo sale B: ",
            };
            tab.Controls.Add(lGrouppoSaleB);

            // This is the second of the four group combos; it is bound to group_hall_b_id.
            DbSearchComboBox dbsrcGrouppoSaleB = new DbSearchComboBox
            {
                ComboFillSql = new string[] { "select id, code, description from groups_halls order by code" },
                DbController = HallsForm.dbController,
                DbFieldName = "group_hall_b_id",
                EditWidth = 80,
                Label = lGrouppoSaleB,
                Location = new System.Drawing.Point(100, 310),
                Name = "dbsrcGruppoSaleB",
                SearchColumnNames = new string[] { "Code", "Description" },
                Size = new System.Drawing.Size(193, 20),
                TabIndex = 9,
                SearchMode = DbSearchMode.Equal
            };
            dbsrcGrouppoSaleB.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo) });
            tab.Controls.Add(dbsrcGrouppoSaleB);
            dbsrcGrouppoSaleB.BringToFront();

            // SRC GROUP C
            Label lGrouppoSaleC = new Label
            {
                BackColor = System.Drawing.Color.Transparent,
                Location = new System.Drawing.Point(15, 340),
                Name = "lGrouppoSaleC",
                Size = new System.Drawing.Size(60, 22),
                Text = "Gruppo sale C: ",
            };
            tab.Controls.Add(lGrouppoSaleC);

            // This is the third group combo; it is bound to group_hall_c_id.
            DbSearchComboBox dbsrcGrouppoSaleC = new DbSearchComboBox
            {
                ComboFillSql = new string[] { "select id, code, description from groups_halls order by code" },
                DbController = HallsForm.dbController,
                DbFieldName = "group_hall_c_id",
                EditWidth = 80,
                Label = lGrouppoSaleC,
                Location = new System.Drawing.Point(100, 340),
                Name = "dbsrcGruppoSaleC",
                SearchColumnNames = new string[] { "Code", "Description" },
                Size = new System.Drawing.Size(193, 20),
                TabIndex = 10,
                SearchMode = DbSearchMode.Equal
            };
            dbsrcGrouppoSaleC.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo) });
            tab.Controls.Add(dbsrcGrouppoSaleC);
            dbsrcGrouppoSaleC.BringToFront();

            // SRC GROUP D
            Label lGrouppoSaleD = new Label
            {
                BackColor = System.Drawing.Color.Transparent,
                Location = new System.Drawing.Point(15, 370),
                Name = "lGrouppoSaleD",
                Size = new System.Drawing.Size(60, 22),
                Text = "Gruppo sale D: ",
            };
            tab.Controls.Add(lGrouppoSaleD);

            // This is the fourth group combo; it is bound to group_hall_d_id.
            DbSearchComboBox dbsrcGrouppoSaleD = new DbSearchComboBox
            {
                ComboFillSql = new string[] { "select id, code, description from groups_halls order by code" },
                DbController = HallsForm.dbController,
                DbFieldName = "group_hall_d_id",
                EditWidth = 80,
                Label = lGrouppoSaleD,
                Location = new System.Drawing.Point(100, 370),
                Name = "dbsrcGruppoSaleD",
                SearchColumnNames = new string[] { "Code", "Description" },
                Size = new System.Drawing.Size(193, 20),
                TabIndex = 11,
                SearchMode = DbSearchMode.Equal
            };
            dbsrcGrouppoSaleD.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo) });
            tab.Controls.Add(dbsrcGrouppoSaleD);
            dbsrcGrouppoSaleD.BringToFront();

            // PROCEDURA DI COPIA CODICE SALA
            Label lDuplicaSala = new Label {
                BackColor = System.Drawing.Color.Transparent,
                Location = new System.Drawing.Point(15, 440),
                Name = "lDuplicaSala",
                Size = new System.Drawing.Size(80, 40),
                Text = "Duplica sul codice: ",
            };
            tab.Controls.Add(lDuplicaSala);

            // tCodiceDuplicaSala is a plain TextEdit with no DbController. Its text is not saved
            // with the hall; BDuplicaSala_Click reads it as the destination hall code.
            tCodiceDuplicaSala.Name = "tCodiceDuplicaSala";
            tCodiceDuplicaSala.Location = new System.Drawing.Point(100, 440);
            tCodiceDuplicaSala.Size = new System.Drawing.Size(60, 40);
            tCodiceDuplicaSala.TabIndex = 12;
            tab.Controls.Add(tCodiceDuplicaSala);

            DevExpress.XtraEditors.SimpleButton bDuplicaSala = new DevExpress.XtraEditors.SimpleButton {
                Location = new Point(180, 440),
                Name = "bDuplicaSala",
                Size = new System.Drawing.Size(80, 25),
                TabIndex = 13,
                Text = "Duplica Sala",
                Visible = true
            };
            tab.Controls.Add(bDuplicaSala);
            // The click runs the duplication with datisala as the source and this tab's text box
            // as the destination code.
            bDuplicaSala.Click += BDuplicaSala_Click;

            // A second tab is added to the same tab control, after the one just built.
            XtraTabPage qsraTab = new XtraTabPage() { Text = Translation.Trl.T("Gestione QSRA") };
            tabControl.TabPages.Add(qsraTab);

            // destination
            Label ldestQSRsala = new Label
            {
                BackColor = System.Drawing.Color.Transparent,
                Location = new System.Drawing.Point(15, 30),
                Name = "ldestQSRsala",
                Size = new System.Drawing.Size(120, 22),
                Text = "Destinazione QSR: ",
            };
            qsraTab.Controls.Add(ldestQSRsala);
            // Filled from QSRA_DESTINATIONS and bound to QSRA_DESTINATION_ID. It follows the same
            // pattern of label, combo button and BringToFront as the combos on the first tab.
            DbSearchComboBox dbsrcDestQSRsala = new DbSearchComboBox
            {
                ComboFillSql = new string[] { "select id, code, description from QSRA_DESTINATIONS order by code" },
                DbController = HallsForm.dbController,
                DbFieldName = "QSRA_DESTINATION_ID",
                EditWidth = 80,
                Label = ldestQSRsala,
                Location = new System.Drawing.Point(100, 30),
                Name = "dbsrcDestQSRsala",
                Size = new System.Drawing.Size(193, 20),
                TabIndex = 1,
                SearchMode = DbSearchMode.Equal,
                SearchColumnNames = new string[] {"Code", "Description"}
            };
            dbsrcDestQSRsala.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo) });
            qsraTab.Controls.Add(dbsrcDestQSRsala);
            dbsrcDestQSRsala.BringToFront();
        }
    }

    /// <summary>
    /// Runs each time the halls form's controller loads a record and keeps the latest one for the
    /// duplicate button.
    /// </summary>
    private void DbController_LoadExtraRecordData(DbDataRecord record) {
        datisala = record;
    }

    /// <summary>
    /// The checks run in order and each one stops the process with a message. First a source hall
    /// must have been loaded, then a destination code must be entered, and then no hall with that
    /// code may exist yet. After the user confirms, the hall is copied, and only if that succeeds
    /// are its tables copied.
    /// </summary>
    private void BDuplicaSala_Click(object sender, EventArgs e) {
        if (datisala == null) {
            MessageBox.Show("Manca codice sala di origine"+"\n"+"Ducplicazione annullata", "Attenzione!!!");
            return;
        }
        if (string.IsNullOrWhiteSpace(tCodiceDuplicaSala.Text)) {
            MessageBox.Show("Manca codice sala di destinazione" + "\n" + "Ducplicazione annullata", "Attenzione!!!");
            return;
        }

        // Single quotes are doubled so the typed code stays inside the SQL string literal.
        // Entering O'Neil, for example, produces code = 'O''Neil'. Any returned row means the code
        // is already taken.
        DataTable dt = Globals.SelectDataTable("SELECT * FROM restaurant_halls WHERE code = '" + tCodiceDuplicaSala.Text.Replace("'", "''") + "'"); 
        if (dt.Rows.Count> 0) {
            MessageBox.Show("Sala di destinazione esistente " + "\n" + "Ducplicazione annullata", "Attenzione!!!");
            return;
        }

        // The source is read again by table name and ID instead of using datisala directly.
        // Duplication then starts from the row as it is stored now, not from the values captured
        // when the form loaded it.
        DbDataRecord record = Globals.SelectRecord(datisala.DbTableName, datisala.ID);
        if (MessageBox.Show(string.Format("Confermi la duplicazione della sala {0} sulla sala {1}", record["code"].ToString(), tCodiceDuplicaSala.Text),
            "Duplicazione Sala", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No) {
            MessageBox.Show("Ducplicazione annullata");
            return;
        }

        // If this step fails, the tables step is skipped.
        bool hallDuplicated = Duplica.DuplicaSala(record, tCodiceDuplicaSala.Text);
        if (!hallDuplicated) {
            MessageBox.Show("Errore duplicazione sala" + "\n" + "Ducplicazione annullata", "Attenzione!!!");
            return;
        }

        // This step runs only after the hall copy reported success. A failure here shows a
        // message, but this method does not undo the earlier step.
        bool checkip = Duplica.DuplicaTavoli(record, tCodiceDuplicaSala.Text);
        if (!checkip) {
            MessageBox.Show("Errore duplicazione Tavoli" + "\n" + "Ducplicazione annullata", "Attenzione!!!");
            return;
        }

        MessageBox.Show("Duplicazione eseguita correttamente");
    }

    /// <summary>
    /// Adds a tab where the user types the code of a source price list whose prices are copied into
    /// the list currently loaded in the form. As with the halls form, the load subscription is made
    /// before the tab-control check.
    /// </summary>
    private void CustomizePricelevelsForm(PricelevelsForm pricelevelsForm) {
        pricelevelsForm.dbController.LoadExtraRecordData += DbController_LoadExtraRecordDataPrice;
        XtraTabControl tabControl = pricelevelsForm.GetControlByName("tabControl") as XtraTabControl;
        if (tabControl != null) {
            XtraTabPage tab = new XtraTabPage() { Text = Translation.Trl.T("Copia prezzi da") };
            tabControl.TabPages.Add(tab);
            Label lCopiaPrezziDa = new Label {
                BackColor = System.Drawing.Color.Transparent,
                Location = new System.Drawing.Point(15, 50),
                Name = "lCopiaPrezziDa",
                Size = new System.Drawing.Size(110, 40),
                Text = "Copia prezzi dal listino: ",
            };
            tab.Controls.Add(lCopiaPrezziDa);

            // Replaces the field's instance so that BCopiaPrezziDa_Click reads the text box on
            // this form's tab.
            tCoopiaPrezziDa = new DevExpress.XtraEditors.TextEdit();
            tCoopiaPrezziDa.Name = "tCoopiaPrezziDa";
            tCoopiaPrezziDa.Location = new System.Drawing.Point(130, 50);
            tCoopiaPrezziDa.Size = new System.Drawing.Size(60, 40);
            tCoopiaPrezziDa.TabIndex = 1;
            tab.Controls.Add(tCoopiaPrezziDa);

            DevExpress.XtraEditors.SimpleButton bCoopiaPrezziDa = new DevExpress.XtraEditors.SimpleButton {
                Location = new Point(200, 50),
                Name = "bCopiaPrezziDa",
                Size = new System.Drawing.Size(80, 25),
                TabIndex = 13,
                Text = "Copia Prezzi Da",
                Visible = true
            };
            tab.Controls.Add(bCoopiaPrezziDa);
            bCoopiaPrezziDa.Click += BCopiaPrezziDa_Click;
        }
    }

    /// <summary>
    /// Stores the price list most recently loaded by the controller; it is the target of the copy.
    /// </summary>
    private void DbController_LoadExtraRecordDataPrice(DbDataRecord record) {
        datilistino = record;
    }

    /// <summary>
    /// The direction is the reverse of the hall duplication. The loaded record (datilistino) is the
    /// target, and the typed code names the source. The source must already exist, so an empty
    /// query result stops the copy.
    /// </summary>
    private void BCopiaPrezziDa_Click(object sender, EventArgs e) {
        if (datilistino == null) {
            MessageBox.Show("Selezioanre un listino" + "\n" + "Copia annullata", "Attenzione!!!");
            return;
        }
        if (string.IsNullOrWhiteSpace(tCoopiaPrezziDa.Text)) {
            MessageBox.Show("Manca listino origine" + "\n" + "Copia annullata", "Attenzione!!!");
            return;
        }

        // Quotes are doubled for the same reason as in the hall lookup, so a typed apostrophe
        // cannot end the SQL literal.
        DataTable dt = Globals.SelectDataTable("SELECT * FROM pricelevels WHERE code = '" + tCoopiaPrezziDa.Text.Replace("'", "''") + "'");
        if (dt.Rows.Count == 0) {
            MessageBox.Show("Listino origine non esistente " + "\n" + "Copia annullata", "Attenzione!!!");
            return;
        }

        if (MessageBox.Show(string.Format("Vuoi sovrascrivere i prezzi del listino {0} " +"\n"+ "con i prezzi del listino di origine {1}?", datilistino["code"].ToString(), tCoopiaPrezziDa.Text),
            "Duplicazione Sala", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No) {
            MessageBox.Show("Copia annullata");
            return;
        }

        // The arguments are the source code first and then the target code, taken from the code
        // column of the loaded record.
        bool pricesCopied = Duplica.DuplicaPrezzi(tCoopiaPrezziDa.Text, datilistino["code"].ToString());
        if (!pricesCopied) {
            MessageBox.Show("Errore copia prezzi" + "\n" + "Copia annullata", "Attenzione!!!");
            return;
        }

        MessageBox.Show("Copia eseguita correttamente");
    }

    /// <summary>
    /// Returns at once when the box is being unchecked. Clearing cBDatiAsporto raises that box's
    /// CheckedChanged, which also returns early because it is now unchecked, so the two handlers do
    /// not keep triggering each other.
    /// </summary>
    private void CBDatiDomicilio_CheckedChanged(object sender, EventArgs e) {
        if (!cBDatiDomicilio.Checked) {
            return;
        }
        cBDatiAsporto.Checked = false;
    }

    /// <summary>
    /// This mirrors CBDatiDomicilio_CheckedChanged: checking this box clears the other one, and an
    /// uncheck does nothing.
    /// </summary>
    private void CBDatiAsporto_CheckedChanged(object sender, EventArgs e) {
        if (!cBDatiAsporto.Checked) {
            return;
        }
        cBDatiDomicilio.Checked = false;
    }

    /// <summary>
    /// Adds one tab with a customer picker to the system parameters form. The picker lists valid
    /// customers and stores the chosen one in customer_qsr_gtnasp_id.
    /// </summary>
    private void CustomizeSystemParametersForm(SystemParametersForm systemParametersForm) {
        XtraTabControl tabControl = systemParametersForm.GetControlByName("tabControl") as XtraTabControl;
        if (tabControl != null) {
            XtraTabPage tab = new XtraTabPage();
            tab.Text = Translation.Trl.T("Gestione QSR TALTATOR");
            tabControl.TabPages.Add(tab);

            Label lblCodCliQSRB = new Label();
            // Because AutoSize is true, the label sizes itself to its text, and the Size set below
            // does not set its final size.
            lblCodCliQSRB.AutoSize = true;
            lblCodCliQSRB.Location = new System.Drawing.Point(50, 50);
            lblCodCliQSRB.Name = "lblCodCliQSRB";
            lblCodCliQSRB.Size = new System.Drawing.Size(143, 13);
            lblCodCliQSRB.TabIndex = 1;
            lblCodCliQSRB.Text = "Cliente per QSR asp.: ";
            tab.Controls.Add(lblCodCliQSRB);

            DbSearchComboBox scbTipoClienteLANRITIX = new DbSearchComboBox();
            // The query also returns card_num, and it is listed among the search columns, so a
            // customer can be found by code, card number or description. Only rows with is_valid=1
            // are offered.
            scbTipoClienteLANRITIX.ComboFillSql = new string[] { "select id, code, card_num, description from customers where is_valid=1 order by code" };
            scbTipoClienteLANRITIX.DbController = systemParametersForm.dbController;
            scbTipoClienteLANRITIX.DbFieldName = "customer_qsr_gtnasp_id";
            scbTipoClienteLANRITIX.EditWidth = 80;
            scbTipoClienteLANRITIX.Label = lblCodCliQSRB;
            scbTipoClienteLANRITIX.Location = new System.Drawing.Point(180, 50);
            scbTipoClienteLANRITIX.Name = "scbTipoClienteLANRITIX";
            scbTipoClienteLANRITIX.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
                    new EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            scbTipoClienteLANRITIX.SearchColumnNames = new string[] {
                    "Code", "Card_num", "Description"};
            scbTipoClienteLANRITIX.Size = new System.Drawing.Size(327, 20);
            scbTipoClienteLANRITIX.TabIndex = 2;
            tab.Controls.Add(scbTipoClienteLANRITIX);
            scbTipoClienteLANRITIX.BringToFront();
        }
    }
    /// <summary>
    /// These initial instances exist from construction. The halls and price-levels customizers
    /// replace them with the controls they actually place on the form.
    /// </summary>
    private DbCheckEdit cBDatiAsporto = new DbCheckEdit();
    private DbCheckEdit cBDatiDomicilio = new DbCheckEdit();
    DevExpress.XtraEditors.TextEdit tCodiceDuplicaSala = new DevExpress.XtraEditors.TextEdit();
    DevExpress.XtraEditors.TextEdit tCoopiaPrezziDa = new DevExpress.XtraEditors.TextEdit();
}

}
