/*
 * Prints a till transaction's receipt data with a chosen template to a chosen installed printer, a
 * set number of times, and lets the user attach fiscal data to the transaction first. The caller
 * sets TransactionID and calls Setup with the job data and an optional copy count before the form
 * is shown. Load fills the template and printer lists, preselects the system default printer, and
 * checks trans_fiscal_data to set hasFiscalDataAssociated. Print stops when the transaction's till
 * requires fiscal data and that flag is false. The fiscal-info button opens
 * CustomerFiscalInfoForm, may update the customer record, then updates or inserts the
 * trans_fiscal_data row for TransactionID.
 */
using DevExpress.XtraEditors;
using System;
using System.ComponentModel;
using QUAVORIX.Admin.Components;
using System.Collections.Generic;
using QUAVORIX.Core.Debug;
using QUAVORIX.DbHelper;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Utilities;
using QUAVORIX.SharedLogic;
using QUAVORIX.SharedData.DbData;
using System.Drawing.Printing;
using System.Windows.Forms;
using static QUAVORIX.Admin.Admin;

namespace QUAVORIX.Admin
{
    /// <summary>
    /// Modal dialog. Cancel sets DialogResult.Cancel, and a completed print attempt sets
    /// DialogResult.OK, so the caller can tell which way it closed.
    /// </summary>
    public class PrintReceiptForm : XtraForm
    {
        /// <summary>
        /// True once a trans_fiscal_data row is known to exist for TransactionID. It is only
        /// written through ToggleExistsFiscalData, so the add-fiscal-info button's enabled state
        /// always stays the opposite of this flag.
        /// </summary>
        private bool hasFiscalDataAssociated = false;

        /// <summary>
        /// Must be set before the form loads, because Load and both fiscal queries build their SQL
        /// from it; if it is never assigned, the queries run with 0.
        /// </summary>
        public int TransactionID;
        /// <summary>
        /// Raw receipt data stored by Setup and passed unchanged to ReceiptPrinter.PrintDocument
        /// for every copy; it stays null if Setup is never called.
        /// </summary>
        string jobData;
        private DevExpress.XtraEditors.SimpleButton btnClose;
        private DevExpress.XtraEditors.SimpleButton btnPrint;
        private DbComboBox cbTemplate;
        private LabelControl lblTemplate;
        private LabelControl label1;
        private DbComboBox cbPrinter;
        private CheckEdit chkReceipt;
        protected LabelControl lblCopies;
        /// <summary>
        /// Holds the copy count that btnPrint_Click converts with Convert.ToInt32. It starts at 1
        /// from InitializeComponent, and Setup may overwrite it.
        /// </summary>
        public DbTextEdit edCopies;
        private SimpleButton btnAddFiscalInfo;
        private LabelControl lbCopies;

        public PrintReceiptForm()
        {
            InitializeComponent();
        }

        private void PrintReceiptForm_Load(object sender, EventArgs e)
        {
            Globals.TranslateForm(this);

            cbTemplate.FillComboBox();
            // Index 0 is the first template row, so the list opens with the lowest code selected,
            // because the fill query orders by code.
            cbTemplate.SelectedIndex = 0;

            //
            // Check for available printers and show them in a drop-down list.
            // Choose the default printer
            PrintDocument aDoc = new PrintDocument();
            // A new PrintDocument starts with the system default printer, so its PrinterName gives
            // the default's name; the document is disposed at once because only the name is
            // needed.
            string sDefaultPrinter = aDoc.PrinterSettings.PrinterName;
            aDoc.Dispose();

            // Stays 0 when no installed printer matches the default name, so the first printer in
            // the list is preselected.
            int iDefaultPrinter = 0;
            try
            {
                // Each item's value is its index i in InstalledPrinters, and btnPrint_Click maps
                // SelectedIndex straight back into InstalledPrinters, so the list must keep this
                // exact order. Example: printers A, B, C with default B give iDefaultPrinter = 1.
                for (int i = 0; i < PrinterSettings.InstalledPrinters.Count; ++i)
                {
                    string sPrinter = PrinterSettings.InstalledPrinters[i];
                    cbPrinter.Properties.Items.Add(new DevExpress.XtraEditors.Controls.ImageComboBoxItem(sPrinter, i, -1));
                    if (sPrinter == sDefaultPrinter)
                        iDefaultPrinter = i;
                }
            }
            catch (System.ComponentModel.Win32Exception ex)
            {
                // Enumerating installed printers can raise Win32Exception, which is reported here
                // with a hint about the spooler service.
                Trace.LogException(ex);
                QUAVORIXMessageBox.Show(QUAVORIX.Translation.Trl.T("No printers available - Please check if Print Spooler Service is running: " + ex.Message), QUAVORIX.Translation.Trl.T("Error"),
                                  MessageBoxButtons.OK,
                                  MessageBoxIcon.Error);
                // Returning here also skips the fiscal-data check, so hasFiscalDataAssociated
                // stays false and the add button stays enabled.
                return;
            }
            catch (Exception ex)
            {
                Trace.LogException(ex);
                QUAVORIXMessageBox.Show(this, ex.Message, "",
                                  MessageBoxButtons.OK,
                                  MessageBoxIcon.Error);
                return;
            }
            cbPrinter.SelectedIndex = iDefaultPrinter;

            //
            // check if transaction has fiscal data
            DbDataRecord rec = Globals.SelectRecord(string.Format("SELECT transaction_id FROM trans_fiscal_data WHERE transaction_id = {0}", TransactionID));
            // A returned record means a row already exists for this transaction, which sets the
            // flag and disables the add button.
            ToggleExistsFiscalData(rec != null);
        }
        /// <summary>
        /// Stores the job data for printing. A null copies value leaves edCopies at its designer
        /// default of 1.
        /// </summary>
        public void Setup(string data, string copies)
        {
            if(copies!=null)
                edCopies.DbValue = copies;
            this.jobData = data;
        }


        private void btnClose_Click(object sender, System.EventArgs e)
        {
            // Setting DialogResult closes the modal dialog without printing.
            DialogResult = DialogResult.Cancel;
        }

        private void btnPrint_Click(object sender, System.EventArgs e)
        {
            // DBNull means no template or printer is selected. Both guards return silently, with
            // no message.
            if (cbTemplate.DbValue == DBNull.Value)
                return;

            if (cbPrinter.DbValue == DBNull.Value)
                return;

            // check if fiscal data is inserted (if mandatory)
            string sqlCheckFiscalDataMandatory = $"SELECT ti.inv_fisc_data_mandatory FROM transactions t INNER JOIN tills ti ON t.till_id = ti.id WHERE t.id = {TransactionID}";
            // Reads the till's inv_fisc_data_mandatory through the transaction's till_id. A true
            // value combined with no fiscal data blocks printing until the user adds it through
            // btnAddFiscalInfo.
            if (SafeConvert.ToBoolean(Globals.SelectRecord(sqlCheckFiscalDataMandatory)["inv_fisc_data_mandatory"]) && !hasFiscalDataAssociated)
                {
                QUAVORIXMessageBox.Show(QUAVORIX.Translation.Trl.T("Fiscal data is mandatory"), QUAVORIX.Translation.Trl.T("Error"),
                                  MessageBoxButtons.OK,
                                  MessageBoxIcon.Error);
                return;
            }

            //
            // Get the printer name
            string sPrinterName;

            try
            {
                // Re-reads InstalledPrinters and uses the combo's SelectedIndex as the position,
                // relying on the order fixed in Load.
                sPrinterName = PrinterSettings.InstalledPrinters[cbPrinter.SelectedIndex];
            }
            catch (System.ComponentModel.Win32Exception ex)
            {
                Trace.LogException(ex);
                QUAVORIXMessageBox.Show(QUAVORIX.Translation.Trl.T("No printers available - Please check if Print Spooler Service is running: " + ex.Message), QUAVORIX.Translation.Trl.T("Error"),
                                  MessageBoxButtons.OK,
                                  MessageBoxIcon.Error);
                return;
            }
            catch (Exception ex)
            {
                Trace.LogException(ex);
                QUAVORIXMessageBox.Show(this, ex.Message, "",
                                  MessageBoxButtons.OK,
                                  MessageBoxIcon.Error);
                return;
            }

            // Loads the full template text for the selected printout_templates id; that text is
            // passed to every copy.
            string sTemplate = Convert.ToString(Globals.SelectRecord("SELECT * FROM printout_templates WHERE id=" + cbTemplate.DbValue)["template"]);

            try
            {
                // Convert.ToInt32 is evaluated on each pass. A value of 3 prints three times, and
                // 0 or a negative number prints nothing. An exception ends the loop, so later
                // copies are not printed.
                for (int iCopy = 1; iCopy <= Convert.ToInt32(edCopies.DbValue); iCopy++)
                    ReceiptPrinter.PrintDocument(sPrinterName, jobData, sTemplate);
            }
            catch (Exception ex)
            {
                QUAVORIXMessageBox.Show(this, ex.Message, "",
                                  MessageBoxButtons.OK,
                                  MessageBoxIcon.Error);
            }

            // This line is reached after the printing loop or after its error message, so the
            // dialog returns OK in both cases.
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Single setter for the flag, so it and the button cannot get out of step. true disables
        /// the button, false enables it.
        /// </summary>
        private void ToggleExistsFiscalData(bool exists)
        {
            hasFiscalDataAssociated = exists;
            btnAddFiscalInfo.Enabled = !exists;
        }

        private void btnAddFiscalInfo_Click(object sender, EventArgs e)
        {
            // Guard for when the button is clicked while a row is already known to exist.
            if(hasFiscalDataAssociated)
            {
                QUAVORIXMessageBox.Show(QUAVORIX.Translation.Trl.T("Fiscal data are already been added to this transaction"), QUAVORIX.Translation.Trl.T("Error"),
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Error);
                return;
            }    
            //
            // get customer by card number
            // get card number from transaction and select uniques customer
            int customerId = SafeConvert.ToInt32(FrontEndServer.ExecuteScalar(Globals.DbAlias, $"SELECT c.id FROM transactions t LEFT JOIN customers c ON c.card_num = t.card_num WHERE t.id = {TransactionID}"));
            // The customer found by that id is passed to CustomerFiscalInfoForm together with the
            // country from the shop's region.
            DbCustomer customer = FrontEndServer.GetCustomerByID(Globals.DbAlias, customerId);
            // get region id from current shop location
            int regionId = SafeConvert.ToInt32(FrontEndServer.ExecuteScalar(Globals.DbAlias, 
                                                                            "SELECT l.region_id FROM transactions t JOIN shops s ON t.shop_id = s.id "
                                                                            + "JOIN locations l ON l.id = s.location_id "
                                                                            + $"WHERE t.id = {TransactionID}"));
            // get region from id and build country string
            DbSystemParameters.CountryCodes country = new RegionsHelper(new QUAVORIX.Admin.Components.DataMgr(new RemoteDataAccess(Globals.ConnectionParameter))).GetCountry(regionId);


            //
            // show form
            CustomerFiscalInfoForm f = new CustomerFiscalInfoForm(customer, country);
            // Modal call; nothing is written until the user closes the form.
            f.ShowDialog(this);
            // Only an OK result carrying fiscal info leads to database writes; any other outcome
            // leaves both tables untouched.
            if (f.DialogResult == DialogResult.OK && f.TransactionCustomerFiscalInfo != null)
            {
                //
                // check if update master data
                if (f.TransactionCustomer != null)
                {
                    // Copies the residence address, birth fields and fiscal identifiers from the
                    // entered fiscal info onto the customer master row. This happens only when the
                    // form returns a TransactionCustomer, and every text value goes through
                    // SqlHelper.Quote.
                    string sqlUpdateStringCustomers = $"UPDATE customers SET "
                        + $"street = {SqlHelper.Quote(f.TransactionCustomerFiscalInfo.ResidenceStreet)}, "
                        + $"zip_code = {SqlHelper.Quote(f.TransactionCustomerFiscalInfo.ResidenceZIP)}, "
                        + $"city = {SqlHelper.Quote(f.TransactionCustomerFiscalInfo.ResidenceCity)}, "
                        + $"country = {SqlHelper.Quote(f.TransactionCustomerFiscalInfo.BirthDistrict)}, "
                        + $"nation = {SqlHelper.Quote(f.TransactionCustomerFiscalInfo.BirthCountry)}, "
                        + $"fiscal_code = {SqlHelper.Quote(f.TransactionCustomerFiscalInfo.FiscalCode)}, "
                        + $"fiscal_vat_number = {SqlHelper.Quote(f.TransactionCustomerFiscalInfo.FiscalVatNumber)} "
                        + $"WHERE id = {f.TransactionCustomer.ID}";
                    // ExecuteScalar is used here only to run the UPDATE, and its return value is
                    // ignored.
                    Globals.Server.ExecuteScalar(Globals.DbAlias, sqlUpdateStringCustomers);
                }

                //
                // start insert / update
                List<string> insertFields = new List<string> {"transaction_id", "fiscal_code", "fiscal_vat_number", "name", "surname", "birth_date", "gender", "birth_zip", "birth_city", "birth_district",
                        "birth_country", "resid_zip", "resid_city", "resid_street", "resid_district", "resid_country", "taxres_zip", "taxres_city", "taxres_street", "taxres_district",
                        "taxres_country", "asset", "company", "legal_denomination", "legal_name", "regoff_zip", "regoff_city", "regoff_street", "regoff_district", "regoff_country" };
                // DateTime.MinValue is treated as "no birth date" and written as SQL NULL; any
                // other date is formatted by SqlHelper.TO_DATE.
                string birthDateString = f.TransactionCustomerFiscalInfo.BirthDate == DateTime.MinValue ? "NULL" : SqlHelper.TO_DATE(f.TransactionCustomerFiscalInfo.BirthDate);
                // Update-first upsert: the statement targets the existing row for TransactionID,
                // and the row count then decides whether an insert is needed.
                string sqlUpdateString = $"UPDATE trans_fiscal_data SET "
                + $"fiscal_code = {SqlHelper.Quote(f.TransactionCustomerFiscalInfo.FiscalCode)}, "
                + $"fiscal_vat_number = {SqlHelper.Quote(f.TransactionCustomerFiscalInfo.FiscalVatNumber)}, "
                + $"name = {SqlHelper.Quote(f.TransactionCustomerFiscalInfo.Name)}, "
                + $"surname = {SqlHelper.Quote(f.TransactionCustomerFiscalInfo.Surname)}, "
                + $"birth_date = {birthDateString}, "
                + $"gender = {Convert.ToInt32(f.TransactionCustomerFiscalInfo.Gender)}, "
                + $"birth_zip = {SqlHelper.Quote(f.TransactionCustomerFiscalInfo.BirthZIP)}, "
                + $"birth_city = {SqlHelper.Quote(f.TransactionCustomerFiscalInfo.BirthCity)}, "
                + $"birth_district = {SqlHelper.Quote(f.TransactionCustomerFiscalInfo.BirthDistrict)}, "
                + $"birth_country = {SqlHelper.Quote(f.TransactionCustomerFiscalInfo.BirthCountry)}, "
                + $"resid_zip = {SqlHelper.Quote(f.TransactionCustomerFiscalInfo.ResidenceZIP)}, "
                + $"resid_city = {SqlHelper.Quote(f.TransactionCustomerFiscalInfo.ResidenceCity)}, "
                + $"resid_street = {SqlHelper.Quote(f.TransactionCustomerFiscalInfo.ResidenceStreet)}, "
                + $"resid_district = {SqlHelper.Quote(f.TransactionCustomerFiscalInfo.ResidenceDistrict)}, "
                + $"resid_country = {SqlHelper.Quote(f.TransactionCustomerFiscalInfo.ResidenceCountry)}, "
                + $"taxres_zip = {SqlHelper.Quote(f.TransactionCustomerFiscalInfo.TaxResidenceZIP)}, "
                + $"taxres_city = {SqlHelper.Quote(f.TransactionCustomerFiscalInfo.TaxResidenceCity)}, "
                + $"taxres_street = {SqlHelper.Quote(f.TransactionCustomerFiscalInfo.TaxResidenceStreet)}, "
                + $"taxres_district = {SqlHelper.Quote(f.TransactionCustomerFiscalInfo.TaxResidenceDistrict)}, "
                + $"taxres_country = {SqlHelper.Quote(f.TransactionCustomerFiscalInfo.TaxResidenceCountry)}, "
                + $"asset = {SqlHelper.Quote(f.TransactionCustomerFiscalInfo.Asset)}, "
                + $"company = {SqlHelper.Quote(f.TransactionCustomerFiscalInfo.Company)}, "
                + $"legal_denomination = {SqlHelper.Quote(f.TransactionCustomerFiscalInfo.LegalDenomination)}, "
                + $"legal_name = {SqlHelper.Quote(f.TransactionCustomerFiscalInfo.LegalName)}, "
                + $"regoff_zip = {SqlHelper.Quote(f.TransactionCustomerFiscalInfo.RegisteredOfficeZIP)}, "
                + $"regoff_city = {SqlHelper.Quote(f.TransactionCustomerFiscalInfo.RegisteredOfficeCity)}, "
                + $"regoff_street = {SqlHelper.Quote(f.TransactionCustomerFiscalInfo.RegisteredOfficeStreet)}, "
                + $"regoff_district = {SqlHelper.Quote(f.TransactionCustomerFiscalInfo.RegisteredOfficeDistrict)}, "
                + $"regoff_country = {SqlHelper.Quote(f.TransactionCustomerFiscalInfo.TaxResidenceCountry)} "
                + $"WHERE transaction_id = {TransactionID}";
                // 0 affected rows means no row exists yet, so the insert path runs. When an
                // existing row is updated, the flag is left as it was.
                int count = Globals.Server.ExecuteSql(Globals.DbAlias, sqlUpdateString);
                if (count == 0)
                {
                    // Values are matched to insertFields by position: 30 columns and 30 values,
                    // with TransactionID first. Adding or reordering a column means changing both
                    // lists together.
                    sqlUpdateString = $"INSERT INTO trans_fiscal_data (" 
                        + $"{String.Join(", ", insertFields)}) VALUES (" 
                        + $"{TransactionID}, "
                        + $"{SqlHelper.Quote(f.TransactionCustomerFiscalInfo.FiscalCode)}, "
                        + $"{SqlHelper.Quote(f.TransactionCustomerFiscalInfo.FiscalVatNumber)}, "
                        + $"{SqlHelper.Quote(f.TransactionCustomerFiscalInfo.Name)}, "
                        + $"{SqlHelper.Quote(f.TransactionCustomerFiscalInfo.Surname)}, "
                        + $"{birthDateString}, "
                        + $"{Convert.ToInt32(f.TransactionCustomerFiscalInfo.Gender)}, "
                        + $"{SqlHelper.Quote(f.TransactionCustomerFiscalInfo.BirthZIP)}, "
                        + $"{SqlHelper.Quote(f.TransactionCustomerFiscalInfo.BirthCity)}, "
                        + $"{SqlHelper.Quote(f.TransactionCustomerFiscalInfo.BirthDistrict)}, "
                        + $"{SqlHelper.Quote(f.TransactionCustomerFiscalInfo.BirthCountry)}, "
                        + $"{SqlHelper.Quote(f.TransactionCustomerFiscalInfo.ResidenceZIP)}, "
                        + $"{SqlHelper.Quote(f.TransactionCustomerFiscalInfo.ResidenceCity)}, "
                        + $"{SqlHelper.Quote(f.TransactionCustomerFiscalInfo.ResidenceStreet)}, "
                        + $"{SqlHelper.Quote(f.TransactionCustomerFiscalInfo.ResidenceDistrict)}, "
                        + $"{SqlHelper.Quote(f.TransactionCustomerFiscalInfo.ResidenceCountry)}, "
                        + $"{SqlHelper.Quote(f.TransactionCustomerFiscalInfo.TaxResidenceZIP)}, "
                        + $"{SqlHelper.Quote(f.TransactionCustomerFiscalInfo.TaxResidenceCity)}, "
                        + $"{SqlHelper.Quote(f.TransactionCustomerFiscalInfo.TaxResidenceStreet)}, "
                        + $"{SqlHelper.Quote(f.TransactionCustomerFiscalInfo.TaxResidenceDistrict)}, "
                        + $"{SqlHelper.Quote(f.TransactionCustomerFiscalInfo.TaxResidenceCountry)}, "
                        + $"{SqlHelper.Quote(f.TransactionCustomerFiscalInfo.Asset)}, "
                        + $"{SqlHelper.Quote(f.TransactionCustomerFiscalInfo.Company)}, "
                        + $"{SqlHelper.Quote(f.TransactionCustomerFiscalInfo.LegalDenomination)}, "
                        + $"{SqlHelper.Quote(f.TransactionCustomerFiscalInfo.LegalName)}, "
                        + $"{SqlHelper.Quote(f.TransactionCustomerFiscalInfo.RegisteredOfficeZIP)}, "
                        + $"{SqlHelper.Quote(f.TransactionCustomerFiscalInfo.RegisteredOfficeCity)}, "
                        + $"{SqlHelper.Quote(f.TransactionCustomerFiscalInfo.RegisteredOfficeStreet)}, "
                        + $"{SqlHelper.Quote(f.TransactionCustomerFiscalInfo.RegisteredOfficeDistrict)}, "
                        + $"{SqlHelper.Quote(f.TransactionCustomerFiscalInfo.TaxResidenceCountry)}"
                        + $")";
                    // The flag is set only when the insert affects at least one row.
                    int i = Globals.Server.ExecuteSql(Globals.DbAlias, sqlUpdateString);
                    // Setting the flag here also disables the button, so the fiscal form cannot be
                    // opened again for this transaction.
                    if(i>0)
                        ToggleExistsFiscalData(true);
                }
            }
        }

        /// <summary>
        /// Designer-style setup: creates the controls, fills the template combo from
        /// printout_templates with template_type 4, and leaves cbPrinter without fill SQL because
        /// Load fills it by hand. It also hooks up the three click handlers and Load. The
        /// BeginInit/EndInit pairs and SuspendLayout/ResumeLayout batch property and layout
        /// changes, and ControlBox is off so the dialog closes through its buttons.
        /// </summary>
        private void InitializeComponent()
        {
            cbTemplate = new DbComboBox();
            lblTemplate = new LabelControl();
            btnClose = new SimpleButton();
            btnPrint = new SimpleButton();
            label1 = new LabelControl();
            cbPrinter = new DbComboBox();
            chkReceipt = new CheckEdit();
            lblCopies = new LabelControl();
            edCopies = new DbTextEdit();
            lbCopies = new LabelControl();
            btnAddFiscalInfo = new SimpleButton();
            ((ISupportInitialize)cbTemplate.Properties).BeginInit();
            ((ISupportInitialize)cbPrinter.Properties).BeginInit();
            ((ISupportInitialize)chkReceipt.Properties).BeginInit();
            ((ISupportInitialize)edCopies.Properties).BeginInit();
            SuspendLayout();
            // 
            // cbTemplate
            // 
            cbTemplate.ComboFillSql = new string[]
    {
        "SELECT id,CAST(code AS VARCHAR(30))||' '||description",
        "FROM printout_templates",
        "WHERE template_type = 4",
        "!!VisibilityChildFilter",
        "ORDER BY code"
    };
            cbTemplate.DbController = null;
            cbTemplate.DbFieldName = null;
            cbTemplate.EditValue = "";
            cbTemplate.Location = new System.Drawing.Point(136, 26);
            cbTemplate.Name = "cbTemplate";
            cbTemplate.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            cbTemplate.Properties.PopupSizeable = true;
            cbTemplate.Size = new System.Drawing.Size(280, 20);
            cbTemplate.TabIndex = 0;
            // 
            // lblTemplate
            // 
            lblTemplate.Location = new System.Drawing.Point(16, 30);
            lblTemplate.Name = "lblTemplate";
            lblTemplate.Size = new System.Drawing.Size(83, 13);
            lblTemplate.TabIndex = 0;
            lblTemplate.Text = "Printout template";
            // 
            // btnClose
            // 
            btnClose.Location = new System.Drawing.Point(320, 438);
            btnClose.Name = "btnClose";
            btnClose.Size = new System.Drawing.Size(96, 43);
            btnClose.TabIndex = 4;
            btnClose.Text = "&Cancel";
            btnClose.Click += new System.EventHandler(btnClose_Click);
            // 
            // btnPrint
            // 
            btnPrint.Location = new System.Drawing.Point(12, 438);
            btnPrint.Name = "btnPrint";
            btnPrint.Size = new System.Drawing.Size(96, 43);
            btnPrint.TabIndex = 3;
            btnPrint.Text = "&Print";
            btnPrint.Click += new System.EventHandler(btnPrint_Click);
            // 
            // label1
            // 
            label1.Location = new System.Drawing.Point(16, 64);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(32, 13);
            label1.TabIndex = 2;
            label1.Text = "Printer";
            // 
            // cbPrinter
            // 
            cbPrinter.ComboFillSql = null;
            cbPrinter.DbController = null;
            cbPrinter.DbFieldName = null;
            cbPrinter.EditValue = "";
            cbPrinter.Location = new System.Drawing.Point(136, 60);
            cbPrinter.Name = "cbPrinter";
            cbPrinter.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            cbPrinter.Properties.PopupSizeable = true;
            cbPrinter.Size = new System.Drawing.Size(280, 20);
            cbPrinter.TabIndex = 1;
            // 
            // chkReceipt
            // 
            chkReceipt.Location = new System.Drawing.Point(32, 88);
            chkReceipt.Name = "chkReceipt";
            chkReceipt.Properties.Caption = "Receipt";
            chkReceipt.Size = new System.Drawing.Size(168, 19);
            chkReceipt.TabIndex = 10;
            // 
            // lblCopies
            // 
            lblCopies.Location = new System.Drawing.Point(16, 98);
            lblCopies.Name = "lblCopies";
            lblCopies.Size = new System.Drawing.Size(32, 13);
            lblCopies.TabIndex = 14;
            lblCopies.Text = "Copies";
            // 
            // edCopies
            // 
            edCopies.DbController = null;
            edCopies.DbFieldName = "";
            edCopies.EditValue = 1;
            edCopies.Location = new System.Drawing.Point(136, 94);
            edCopies.Name = "edCopies";
            edCopies.Properties.Appearance.Options.UseTextOptions = true;
            edCopies.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            edCopies.Size = new System.Drawing.Size(63, 20);
            edCopies.TabIndex = 2;
            // 
            // lbCopies
            // 
            lbCopies.Location = new System.Drawing.Point(16, 98);
            lbCopies.Name = "lbCopies";
            lbCopies.Size = new System.Drawing.Size(60, 13);
            lbCopies.TabIndex = 15;
            lbCopies.Text = "Num. Copies";
            // 
            // btnAddFiscalInfo
            // 
            btnAddFiscalInfo.Location = new System.Drawing.Point(16, 144);
            btnAddFiscalInfo.Name = "btnAddFiscalInfo";
            btnAddFiscalInfo.Size = new System.Drawing.Size(183, 43);
            btnAddFiscalInfo.TabIndex = 16;
            btnAddFiscalInfo.Text = "Add fiscal informations";
            btnAddFiscalInfo.Click += new System.EventHandler(btnAddFiscalInfo_Click);
            // 
            // PrintReceiptForm
            // 
            AutoScaleBaseSize = new System.Drawing.Size(5, 14);
            ClientSize = new System.Drawing.Size(432, 484);
            ControlBox = false;
            Controls.Add(btnAddFiscalInfo);
            Controls.Add(lbCopies);
            Controls.Add(edCopies);
            Controls.Add(lblCopies);
            Controls.Add(label1);
            Controls.Add(cbPrinter);
            Controls.Add(btnPrint);
            Controls.Add(btnClose);
            Controls.Add(lblTemplate);
            Controls.Add(cbTemplate);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            Name = "PrintReceiptForm";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Print receipt from till transaction";
            Load += PrintReceiptForm_Load;
            ((ISupportInitialize)cbTemplate.Properties).EndInit();
            ((ISupportInitialize)cbPrinter.Properties).EndInit();
            ((ISupportInitialize)chkReceipt.Properties).EndInit();
            ((ISupportInitialize)edCopies.Properties).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
	}
}
