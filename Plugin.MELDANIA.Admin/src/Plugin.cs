/*
 * Adds extra tabs and editors to several admin forms when the plugin manager reports that a form
 * has been initialized, and adds one key type when the keyboard is defined. Register subscribes
 * both handlers. The form handler tests the form's type and passes it to one customizing method,
 * which finds an existing tab control or tab page by name and appends labels and editors to it. On
 * the transactions form, a TextChanged handler on the invoice card number box queries the
 * customers table by invoice code and card number and copies the first matching row into seven
 * text boxes. Those boxes and the two invoice editors are instance fields shared by the builder
 * method and the handler, so the handler always works on the controls built most recently.
 */
using DevExpress.XtraTab;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.Controls;
using System;
using System.Data;
using System.Windows.Forms;
using System.Drawing;
using QUAVORIX.Admin;
using QUAVORIX.Admin.Components;
using QUAVORIX.Admin.Plugins;
using QUAVORIX.Translation;

namespace Plugin.MELDANIA.Admin
{
    /// <summary>
    /// One instance serves every form the plugin manager reports. The only state kept between calls
    /// is the nine controls below, which belong to the last transactions form customized.
    /// </summary>
    public class Plugin : IPlugin
    {
        /// <summary>
        /// These are created here and again each time a transactions form is customized, so they
        /// are never null when the clear or lookup code runs. After that they point to the controls
        /// placed on the newest tab page.
        /// </summary>
        private DbTextEdit cardnumInvoice = new DbTextEdit();
        private DbTextEdit codeInvoice = new DbTextEdit();
        /// <summary>
        /// Seven display boxes for the invoice header. They have no database field and get their
        /// text only from the card number handler.
        /// </summary>
        private System.Windows.Forms.TextBox intestazioneFatturaRiga1 = new TextBox();
        private System.Windows.Forms.TextBox intestazioneFatturaRiga2 = new TextBox();
        private System.Windows.Forms.TextBox intestazioneFatturaRiga3 = new TextBox();
        private System.Windows.Forms.TextBox intestazioneFatturaRiga4 = new TextBox();
        private System.Windows.Forms.TextBox intestazioneFatturaRiga5 = new TextBox();
        private System.Windows.Forms.TextBox intestazioneFatturaRiga6 = new TextBox();
        private System.Windows.Forms.TextBox intestazioneFatturaRiga7 = new TextBox();

        /// <summary>
        /// Only subscribes the two handlers; no form is touched until the plugin manager raises the
        /// events. The false value is simply what is handed back to the plugin manager.
        /// </summary>
        public bool Register(PluginManager PM, MainForm mainform)
        {
            // Both subscriptions are made on the PluginManager passed in, so the handlers fire
            // only for that manager's events.
            PM.OnKeyboardDefined += new KeyboardDefinedEvent(PM_OnKeyboardDefined);
            PM.OnFormBaseInitialized += new QUAVORIX.Admin.Components.Globals.FormBaseInitializedEvent(PM_OnFormBaseInitialized);
            return false;
        }

        private void PM_OnFormBaseInitialized(FormBase form)
        {
            // The tests run in this order and the first match returns, so a form whose type passes
            // more than one test gets only the first customization. A form of any other type is
            // left unchanged.
            if (form is VatsForm)
            {
                CustomizeVatsForm(form as VatsForm);
                return;
            }
            if (form is TransactionsForm)
            {
                CustomizeTransactionsForm(form as TransactionsForm);
                return;
            }
            if (form is SystemParametersForm)
            {
                CustomizeSystemParametersForm(form as SystemParametersForm);
                return;
            }
            if (form is CustomersForm)
            {
                CustomizeCustomersForm(form as CustomersForm);
                return;
            }
            if (form is ShopsForm)
            {
                CustomizeShopsForm(form as ShopsForm);
                return;
            }
        }

        private void CustomizeShopsForm(ShopsForm shopsForm)
        {
            // The as cast gives null when the control found under the name tabControl is missing
            // or not an XtraTabControl, and then no tab is added.
            XtraTabControl tabControl = shopsForm.GetControlByName("tabControl") as XtraTabControl;
            if(tabControl != null)
            {
                //tabPage
                XtraTabPage tabPage = new XtraTabPage 
                {  
                    Text = Trl.T("Anonymous Card"),
                };
                tabControl.TabPages.Add(tabPage);
                // The check edit uses the shop form's own dbController with field
                // IS_ANCARD_ENABLE. It goes onto the new page after that page is already in the
                // tab control.
                DbCheckEdit cbAnonymousCardEnableOnShop = new DbCheckEdit
                {
                    DbController = shopsForm.dbController,
                    DbFieldName = "IS_ANCARD_ENABLE",
                    Name = "cbAnonymousCardEnableOnShop",
                    Location = new Point(50, 50),
                    Size = new Size(250, 20),
                    Text = Trl.T("Enable anonymous card management"),
                    TabIndex = 1,
                    SearchMode = DbSearchMode.None,
                };
                tabPage.Controls.Add(cbAnonymousCardEnableOnShop);
            }
        }

        /// <summary>
        /// Builds a tab with three label and editor pairs on rows 50 pixels apart: y 50 for PEC,
        /// 100 for the intermediary code and 150 for the customer type. Each label is 150 wide at x
        /// 10 and right-aligned, so its text ends at x 160, where the editor starts.
        /// </summary>
        private void CustomizeCustomersForm(CustomersForm customersForm)
        {
            // If the form has no XtraTabControl under this name, the method adds nothing at all.
            XtraTabControl tabControl = customersForm.GetControlByName("tabControl") as XtraTabControl;
            if(tabControl != null)
            {
                XtraTabPage tabPage = new XtraTabPage();
                tabPage.Text = Trl.T("Fattura Elettronica");
                tabControl.TabPages.Add(tabPage);

                System.Windows.Forms.Label lblPecCard = new Label();
                lblPecCard.Size = new System.Drawing.Size(150, 20);
                lblPecCard.Location = new Point(10, 50);
                lblPecCard.Name = "lblPecCliente";
                lblPecCard.Text = "PEC:";
                lblPecCard.TextAlign = ContentAlignment.MiddleRight;
                tabPage.Controls.Add(lblPecCard);
                DbTextEdit customerPecCard = new QUAVORIX.Admin.Components.DbTextEdit();
                customerPecCard.DbController = customersForm.dbController;
                customerPecCard.DbFieldName = "pec";
                customerPecCard.Name = "codedbPec";
                customerPecCard.Size = new System.Drawing.Size(300, 40);
                customerPecCard.Location = new Point(160, 50);
                customerPecCard.Label = lblPecCard;
                customerPecCard.TabIndex = 1;
                // PEC is the only editor on this tab with DbSearchMode.Like; the other two use
                // DbSearchMode.None.
                customerPecCard.SearchMode = DbSearchMode.Like;
                tabPage.Controls.Add(customerPecCard);

                // Codice Intermediario  
                System.Windows.Forms.Label lblcodeCardIntermediary = new Label();
                lblcodeCardIntermediary.Size = new System.Drawing.Size(150, 20);
                lblcodeCardIntermediary.Location = new Point(10, 100);
                lblcodeCardIntermediary.Name = "lblcodiceIntermediario";
                lblcodeCardIntermediary.Text = "Codice Intermediario:";
                lblcodeCardIntermediary.TextAlign = ContentAlignment.MiddleRight;
                tabPage.Controls.Add(lblcodeCardIntermediary);
                DbTextEdit cardCodeIntermediary = new QUAVORIX.Admin.Components.DbTextEdit();
                cardCodeIntermediary.DbController = customersForm.dbController;
                cardCodeIntermediary.DbFieldName = "intermediarycode";
                cardCodeIntermediary.Name = "intermediarycode";
                cardCodeIntermediary.Size = new System.Drawing.Size(100, 40);
                cardCodeIntermediary.Location = new Point(160, 100);
                cardCodeIntermediary.Label = lblcodeCardIntermediary;
                cardCodeIntermediary.TabIndex = 2;
                cardCodeIntermediary.SearchMode = DbSearchMode.None;
                tabPage.Controls.Add(cardCodeIntermediary);

                Label lblCustomerTypeFattura = new Label();
                lblCustomerTypeFattura.BackColor = System.Drawing.Color.Transparent;
                lblCustomerTypeFattura.Location = new System.Drawing.Point(10, 150);
                lblCustomerTypeFattura.Name = "lblCustomerType";
                lblCustomerTypeFattura.Size = new System.Drawing.Size(150, 20);
                lblCustomerTypeFattura.TabIndex = 0;
                lblCustomerTypeFattura.Text = "Tipo cliente: ";
                lblCustomerTypeFattura.TextAlign = ContentAlignment.MiddleRight;
                tabPage.Controls.Add(lblCustomerTypeFattura);

                DbSearchComboBox dbscbTipoClienteFattura = new DbSearchComboBox();
                // The combo list comes from this one query, which returns id, code and description
                // ordered by code. SearchColumnNames below names the Code and Description columns.
                dbscbTipoClienteFattura.ComboFillSql = new string[]
                {
                    "select id, code, description from customer_types order by code"
                };
                dbscbTipoClienteFattura.DbController = customersForm.dbController;
                dbscbTipoClienteFattura.DbFieldName = "CUSTOMER_TYPE_ID";
                dbscbTipoClienteFattura.EditWidth = 80;
                dbscbTipoClienteFattura.Label = lblCustomerTypeFattura;
                dbscbTipoClienteFattura.Location = new System.Drawing.Point(160, 150);
                dbscbTipoClienteFattura.Name = "dbscbTipoCliente";
                // Adds one button of the predefined Combo kind to the editor's button collection.
                dbscbTipoClienteFattura.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[]
                {
                    new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)
                });
                dbscbTipoClienteFattura.SearchColumnNames = new string[]
                {
                    "Code", 
                    "Description"
                };
                dbscbTipoClienteFattura.Size = new System.Drawing.Size(193, 20);
                dbscbTipoClienteFattura.TabIndex = 1;
                dbscbTipoClienteFattura.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.None;
                tabPage.Controls.Add(dbscbTipoClienteFattura);
                // Moves the combo to the front of the page's z-order, so it draws on top of any
                // sibling whose bounds overlap it.
                dbscbTipoClienteFattura.BringToFront();
            }
            
        }


        /// <summary>
        /// Adds a tab with one label and one search combo that stores the chosen customer type in
        /// INVOICE_CUSTOMER_TYPE_ID through the system parameters form's controller. Nothing is
        /// added if the form has no XtraTabControl named tabControl.
        /// </summary>
        private void CustomizeSystemParametersForm(SystemParametersForm systemParametersForm)
        {
            XtraTabControl tabControl = systemParametersForm.GetControlByName("tabControl") as XtraTabControl;

            if(tabControl != null)
            {
                XtraTabPage tabPage = new XtraTabPage();
                tabPage.Text = Trl.T("Gestione GYB");
                tabControl.TabPages.Add(tabPage);

                System.Windows.Forms.Label lblTipoClienteGYB = new Label();

                // With AutoSize true the label sizes itself to its text, so the Size set below
                // does not fix its width. The combo starts at x 180, 130 pixels to the right of
                // the label's left edge.
                lblTipoClienteGYB.AutoSize = true;

                lblTipoClienteGYB.Location = new System.Drawing.Point(50, 50);
                lblTipoClienteGYB.Name = "lblTipoClienteGYB";

                lblTipoClienteGYB.Size = new System.Drawing.Size(143, 13);
                lblTipoClienteGYB.TabIndex = 1;
                lblTipoClienteGYB.Text = "Tipo cliente per fattura: ";
                tabPage.Controls.Add(lblTipoClienteGYB);

                DbSearchComboBox scbTipoClienteGYB = new DbSearchComboBox();
                scbTipoClienteGYB.ComboFillSql = new string[] { 
                "select id, code, description from customer_types order by code" };
                scbTipoClienteGYB.DbController = systemParametersForm.dbController;
                // Uses the same query and search columns as the customer form's combo but writes a
                // different field. Unlike that combo, SearchMode is left at its default here.
                scbTipoClienteGYB.DbFieldName = "INVOICE_CUSTOMER_TYPE_ID";
                scbTipoClienteGYB.EditWidth = 80;
                scbTipoClienteGYB.Label = lblTipoClienteGYB;
                scbTipoClienteGYB.Location = new System.Drawing.Point(180, 50);
                scbTipoClienteGYB.Name = "scbTipoClienteGYB";
                scbTipoClienteGYB.Properties.Buttons.AddRange(new EditorButton[] {
                new EditorButton(ButtonPredefines.Combo) });
                scbTipoClienteGYB.SearchColumnNames = new string[] { "Code", "Description" };
                scbTipoClienteGYB.Size = new System.Drawing.Size(327, 20);
                scbTipoClienteGYB.TabIndex = 2;
                tabPage.Controls.Add(scbTipoClienteGYB);
                // Same z-order step as on the customer form: the combo is drawn above any
                // overlapping sibling on the page.
                scbTipoClienteGYB.BringToFront();
            }
            
        }


        /// <summary>
        /// Builds the invoice tab on the transactions form: two editors for the invoice customer
        /// code and card number, plus seven unbound header boxes. Each row has a right-aligned
        /// label 100 wide at x 20 with its field at x 121. Rows sit 20 pixels apart from y 60, with
        /// a 30-pixel gap after the card number row.
        /// </summary>
        private void CustomizeTransactionsForm(TransactionsForm transactionsForm)
        {
            XtraTabControl tabControl = transactionsForm.GetControlByName("tabControl") as XtraTabControl;

            // The page is added only when Find, searching all child controls, turns up at least
            // one control named tabCustomer. The page itself goes into the control returned as
            // tabControl.
            if (transactionsForm.Controls.Find("tabCustomer", true).Length > 0)
            {

                XtraTabPage tabPage = new XtraTabPage();
                tabPage.Text = "Fatturazione GYB";

                // These replace the controls the fields held before. The handler reads the fields
                // rather than its sender, so it always works on the controls created by the latest
                // call.
                cardnumInvoice = new DbTextEdit();
                codeInvoice = new DbTextEdit();
                intestazioneFatturaRiga1 = new TextBox();
                intestazioneFatturaRiga2 = new TextBox();
                intestazioneFatturaRiga3 = new TextBox();
                intestazioneFatturaRiga4 = new TextBox();
                intestazioneFatturaRiga5 = new TextBox();
                intestazioneFatturaRiga6 = new TextBox();
                intestazioneFatturaRiga7 = new TextBox();
                // The page joins the tab control before any child is added; the labels and boxes
                // are then added to the page one by one.
                tabControl.TabPages.Add(tabPage);


                // Heading label at y 30 with no editor beside it.
                System.Windows.Forms.Label lblfatturatoA = new Label();
                lblfatturatoA.Name = "lblCodeGYB";
                lblfatturatoA.Size = new Size(100, 20);
                lblfatturatoA.Location = new System.Drawing.Point(20, 30);
                lblfatturatoA.Text = Trl.T("Fatturato a:");
                lblfatturatoA.TextAlign = ContentAlignment.MiddleRight;
                tabPage.Controls.Add(lblfatturatoA);


                System.Windows.Forms.Label lblcodeInvoice = new Label();
                lblcodeInvoice.Name = "lblcodeInvoice";
                lblcodeInvoice.Size = new Size(100, 20);
                lblcodeInvoice.Location = new System.Drawing.Point(20, 60);
                lblcodeInvoice.Text = Trl.T("Codice cliente fattura: ");
                lblcodeInvoice.TextAlign = ContentAlignment.MiddleRight;
                tabPage.Controls.Add(lblcodeInvoice);

                // Codice cliente
                codeInvoice.DbController = transactionsForm.dbController;
                // The code editor uses the transactions form's controller with field
                // CUSTOMER_CODE_INVOICE. Its text is part of the lookup key in the handler, but
                // changing it alone does not run the lookup.
                codeInvoice.DbFieldName = "CUSTOMER_CODE_INVOICE";
                codeInvoice.Name = "codeInvoice";
                codeInvoice.Size = new Size(140, 40);
                codeInvoice.Location = new System.Drawing.Point(121, 60);
                codeInvoice.Label = lblcodeInvoice;
                codeInvoice.BackColor = Color.LightGray;
                codeInvoice.TabIndex = 1;
                codeInvoice.SearchMode = DbSearchMode.None;
                tabPage.Controls.Add(codeInvoice);

                //Numero card
                System.Windows.Forms.Label lblcardnumInvoice = new Label();
                lblcardnumInvoice.Name = "lblcardnumInvoice";
                lblcardnumInvoice.Size = new Size(100, 20);
                lblcardnumInvoice.Location = new System.Drawing.Point(20, 80);
                lblcardnumInvoice.Text = Trl.T("Numero carta cliente fattura: ");
                lblcardnumInvoice.TextAlign = ContentAlignment.MiddleRight;
                tabPage.Controls.Add(lblcardnumInvoice);

                // Numero card
                cardnumInvoice.DbController = transactionsForm.dbController;
                // The card number editor also uses the transactions form's controller, with field
                // CARD_NUM_INVOICE.
                cardnumInvoice.DbFieldName = "CARD_NUM_INVOICE";
                cardnumInvoice.Name = "cardnumInvoice";
                cardnumInvoice.Size = new Size(140, 40);
                cardnumInvoice.Location = new System.Drawing.Point(121, 80);
                cardnumInvoice.Label = lblcardnumInvoice;
                cardnumInvoice.BackColor = Color.LightGray;
                cardnumInvoice.TabIndex = 2;
                cardnumInvoice.SearchMode = DbSearchMode.None;
                // Only this editor's TextChanged is wired. The handler runs on every change of the
                // card number text and uses whatever code text is present at that moment.
                cardnumInvoice.TextChanged += new System.EventHandler(CardnumInvoice_TextChanged);
                tabPage.Controls.Add(cardnumInvoice);


                // Ragione sociale
                System.Windows.Forms.Label lblcardintestazione = new Label();
                lblcardintestazione.Name = "lblcardnumInvoice";
                lblcardintestazione.Size = new Size(100, 20);
                lblcardintestazione.Location = new System.Drawing.Point(20, 110);
                lblcardintestazione.Text = Trl.T("Ragione sociale: ");
                lblcardintestazione.TextAlign = ContentAlignment.MiddleRight;
                tabPage.Controls.Add(lblcardintestazione);

                //intestazione fatturaRiga1
                intestazioneFatturaRiga1.Name = "intestazioneFatturaRiga1";
                // Row 1 holds the company name. None of these boxes has a DbController, so their
                // text comes only from the handler.
                intestazioneFatturaRiga1.Size = new Size(200, 40); 
                intestazioneFatturaRiga1.Location = new System.Drawing.Point(121, 110);
                intestazioneFatturaRiga1.BackColor = Color.LightGray;
                tabPage.Controls.Add(intestazioneFatturaRiga1);

                // indirizzo cliente
                System.Windows.Forms.Label lblindirizzoinvoice = new Label();
                lblindirizzoinvoice.Name = "lblindirizzoclienteInvoice";
                lblindirizzoinvoice.Size = new Size(100, 20);
                lblindirizzoinvoice.Location = new System.Drawing.Point(20, 130);
                lblindirizzoinvoice.Text = Trl.T("Indirizzo: ");
                lblindirizzoinvoice.TextAlign = ContentAlignment.MiddleRight;
                tabPage.Controls.Add(lblindirizzoinvoice);

                //intestazione fatturaRiga2
                intestazioneFatturaRiga2.Name = "intestazioneFatturaRiga2";
                intestazioneFatturaRiga2.Size = new Size(200, 40); 
                intestazioneFatturaRiga2.Location = new System.Drawing.Point(121, 130);
                intestazioneFatturaRiga2.BackColor = Color.LightGray;
                tabPage.Controls.Add(intestazioneFatturaRiga2);

                //intestazione fatturaRiga3
                intestazioneFatturaRiga3.Name = "intestazioneFatturaRiga3";
                intestazioneFatturaRiga3.Size = new Size(200, 40);
                // Row 3 has no label of its own. It sits under the address label and shows the zip
                // code, city and country combined.
                intestazioneFatturaRiga3.Location = new System.Drawing.Point(121, 150);
                intestazioneFatturaRiga3.BackColor = Color.LightGray;
                tabPage.Controls.Add(intestazioneFatturaRiga3);

                // Partita IVA cliente
                System.Windows.Forms.Label lblpartitaivaclienteInvoice = new Label();
                lblpartitaivaclienteInvoice.Name = "lblpartitaivaclienteInvoice";
                lblpartitaivaclienteInvoice.Size = new Size(100, 20);
                lblpartitaivaclienteInvoice.Location = new System.Drawing.Point(20, 170);
                lblpartitaivaclienteInvoice.Text = Trl.T("Partita IVA: ");
                lblpartitaivaclienteInvoice.TextAlign = ContentAlignment.MiddleRight;
                tabPage.Controls.Add(lblpartitaivaclienteInvoice);

                //intestazione fatturaRiga4
                intestazioneFatturaRiga4.Name = "intestazioneFatturaRiga4";
                // Rows 4 to 7 follow the same pattern at y 170, 190, 210 and 230, beside the VAT
                // number, fiscal code, PEC and intermediary labels.
                intestazioneFatturaRiga4.Size = new Size(200, 40);
                intestazioneFatturaRiga4.Location = new System.Drawing.Point(121, 170);
                intestazioneFatturaRiga4.BackColor = Color.LightGray;
                tabPage.Controls.Add(intestazioneFatturaRiga4);

                // Codice fiscale cliente
                System.Windows.Forms.Label lblcodicefiscaleclienteInvoice = new Label();
                lblcodicefiscaleclienteInvoice.Name = "lblcodicefiscaleclienteInvoice";
                lblcodicefiscaleclienteInvoice.Size = new Size(100, 20);
                lblcodicefiscaleclienteInvoice.Location = new System.Drawing.Point(20, 190);
                lblcodicefiscaleclienteInvoice.Text = Trl.T("Codice fiscale: ");
                lblcodicefiscaleclienteInvoice.TextAlign = ContentAlignment.MiddleRight;
                tabPage.Controls.Add(lblcodicefiscaleclienteInvoice);

                //intestazione fatturaRiga5
                intestazioneFatturaRiga5.Name = "intestazioneFatturaRiga5";
                intestazioneFatturaRiga5.Size = new Size(200, 40);
                intestazioneFatturaRiga5.Location = new System.Drawing.Point(121, 190);
                intestazioneFatturaRiga5.BackColor = Color.LightGray;
                tabPage.Controls.Add(intestazioneFatturaRiga5);

                // PEC cliente
                System.Windows.Forms.Label lblPECclienteInvoice = new Label();
                lblPECclienteInvoice.Name = "lblPECclienteInvoice";
                lblPECclienteInvoice.Size = new Size(100, 20);
                lblPECclienteInvoice.Location = new System.Drawing.Point(20, 210);
                lblPECclienteInvoice.Text = "PEC: ";
                lblPECclienteInvoice.TextAlign = ContentAlignment.MiddleRight;
                tabPage.Controls.Add(lblPECclienteInvoice);

                //intestazione fatturaRiga6
                intestazioneFatturaRiga6.Name = "intestazioneFatturaRiga6";
                intestazioneFatturaRiga6.Size = new Size(200, 40);
                intestazioneFatturaRiga6.Location = new System.Drawing.Point(121, 210);
                intestazioneFatturaRiga6.BackColor = Color.LightGray;
                tabPage.Controls.Add(intestazioneFatturaRiga6);


                // Intermediario cliente
                System.Windows.Forms.Label lblInermediarioclienteInvoice = new Label();
                lblInermediarioclienteInvoice.Name = "lblInermediarioclienteInvoice";
                lblInermediarioclienteInvoice.Size = new Size(100, 20);
                lblInermediarioclienteInvoice.Location = new System.Drawing.Point(20, 230);
                lblInermediarioclienteInvoice.Text = "Inermediario: ";
                lblInermediarioclienteInvoice.TextAlign = ContentAlignment.MiddleRight;
                tabPage.Controls.Add(lblInermediarioclienteInvoice);

                //intestazione fatturaRiga7
                intestazioneFatturaRiga7.Name = "intestazioneFatturaRiga7";
                intestazioneFatturaRiga7.Size = new Size(200, 40);
                intestazioneFatturaRiga7.Location = new System.Drawing.Point(121, 230);
                intestazioneFatturaRiga7.BackColor = Color.LightGray;
                tabPage.Controls.Add(intestazioneFatturaRiga7);

            }
        }

        /// <summary>
        /// Empties all seven header boxes. It is called when the card number is empty or when the
        /// lookup returns no row.
        /// </summary>
        private void ClearIntestazioneFattura()
        {
            intestazioneFatturaRiga1.Text = string.Empty;
            intestazioneFatturaRiga2.Text = string.Empty;
            intestazioneFatturaRiga3.Text = string.Empty;
            intestazioneFatturaRiga4.Text = string.Empty;
            intestazioneFatturaRiga5.Text = string.Empty;
            intestazioneFatturaRiga6.Text = string.Empty;
            intestazioneFatturaRiga7.Text = string.Empty;
        }

        /// <summary>
        /// Keeps the seven read-only boxes in step with the invoice card number. An empty card
        /// number clears them all. Otherwise the customer is looked up by both invoice code and
        /// card number. If nothing matches, the boxes are cleared.
        /// </summary>
        private void CardnumInvoice_TextChanged(object sender, EventArgs e)
        {
            if (String.IsNullOrEmpty(cardnumInvoice.Text))
            {
                ClearIntestazioneFattura();
                return;
            }
            // Doubling each single quote keeps the value inside the quoted SQL literal, so AB'C
            // becomes AB''C. The ?? guards against a null Text before Replace is called.
            string customerCode = (codeInvoice.Text ?? string.Empty).Replace("'", "''");
            // The card number needs no null guard, because the IsNullOrEmpty test above has
            // already returned for null or empty text.
            string cardNumber = cardnumInvoice.Text.Replace("'", "''");
            // Both values must match on the same row: code equal to the invoice code and card_num
            // equal to the card number.
            string intestazionefattura = $"select DESCRIPTION,street,ZIP_CODE,CITY,country,FISCAL_VAT_NUMBER,FISCAL_CODE,PEC,INTERMEDIARYCODE from customers where code='{customerCode}' and card_num='{cardNumber}'";
            // SelectDataTable receives the finished query text, and the number of rows it returns
            // decides whether the boxes are filled or cleared.
            DataTable returnQuery = QUAVORIX.Admin.Components.Globals.SelectDataTable(intestazionefattura);

            // With no match the boxes are cleared, so no text from an earlier card number is left
            // behind.
            if (returnQuery.Rows.Count == 0)
            {
                ClearIntestazioneFattura();
            }

            if (returnQuery.Rows.Count > 0)
            {
                // The loop returns after its first pass. When several customers share the code and
                // card number, only the first row of the returned table is shown.
                foreach (DataRow dr in returnQuery.Rows)
                {
                    // DataRow lookup by column name falls back to ignoring case when no exact
                    // match exists. That is why STREET reads the street column, which the query
                    // selects in lower case.
                    intestazioneFatturaRiga1.Text = dr["DESCRIPTION"].ToString();
                    intestazioneFatturaRiga2.Text = dr["STREET"].ToString();
                    // Joins three columns into one line. For zip 20121, city Milano and country
                    // IT, the box shows "20121 Milano (IT)". A DBNull column turns into an empty
                    // string, so the spaces and parentheses stay: null zip and country give "
                    // Milano ()".
                    intestazioneFatturaRiga3.Text = dr["ZIP_CODE"].ToString()+" "+ dr["CITY"].ToString()+" ("+dr["country"].ToString()+")";
                    intestazioneFatturaRiga4.Text = dr["FISCAL_VAT_NUMBER"].ToString();
                    intestazioneFatturaRiga5.Text = dr["FISCAL_CODE"].ToString();
                    intestazioneFatturaRiga6.Text = dr["PEC"].ToString();
                    intestazioneFatturaRiga7.Text = dr["INTERMEDIARYCODE"].ToString(); 
                    return;
                }
            }  
        }

        /// <summary>
        /// Adds a label and a GYB_CODE editor at x 400 and x 500 on row y 19. They go on the first
        /// control named tabPageMain found anywhere in the vats form. Nothing is added when no such
        /// control exists.
        /// </summary>
        private void CustomizeVatsForm(VatsForm vatsForm)
        {
            Control[] panes = vatsForm.Controls.Find("tabPageMain", true);
            if (panes.Length > 0)
            {
                // The explicit cast throws InvalidCastException if the first match is not an
                // XtraTabPage. Its result is then used only as a Control.
                Control pane = (XtraTabPage)panes[0];

                Label lblCodeGYB = new Label();
                lblCodeGYB.Name = "lblCodeGYB";
                lblCodeGYB.Size = new Size(100, 13);
                lblCodeGYB.Location = new Point(400, 19);
                lblCodeGYB.Text = Trl.T("Codice GetYourBill");
                pane.Controls.Add(lblCodeGYB);

                DbTextEdit edCodeGYB = new DbTextEdit();
                edCodeGYB.DbController = vatsForm.dbController;
                edCodeGYB.DbFieldName = "GYB_CODE";
                edCodeGYB.Name = "edCodeGYB";
                edCodeGYB.Location = new Point(500, 19);
                edCodeGYB.Size = new Size(90, 40);
                edCodeGYB.TabIndex = 2;
                pane.Controls.Add(edCodeGYB);
            }
        }

        /// <summary>
        /// Runs when the plugin manager defines the keyboard. It adds one KeyType entry, built from
        /// GYB, 1201 and a description, to the list it is given, with its last three arguments
        /// passed as null.
        /// </summary>
        private void PM_OnKeyboardDefined(ParametersList keyParameters)
        {
            keyParameters.Add(new KeyType("GYB", 1201, "Codici registrazione GYB", null, null, null));
        }
    }
}
