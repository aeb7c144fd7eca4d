/*
 * Shows a modal dialog where the user picks a customer and, if that customer has no fiscal data
 * yet, enters either a resident fiscal code and VAT number or details for a non-resident
 * individual or legal entity. The current customer lives in TransactionCustomer. Picking another
 * one in the combo reloads it from the server, and that reload decides which controls are enabled
 * and what the fiscal code and VAT fields show. On OK, FormHasValidData checks the fields for
 * invoice-only mode or for the selected tab, using GetCountryCode to decide whether the Italian
 * format rules apply. Only after that does CreateCustomerFiscalInfoParam copy the matching fields
 * into TransactionCustomerFiscalInfo, and the dialog then closes with OK.
 */
namespace QUAVORIX.Admin
{
    using DevExpress.XtraEditors;
    using DevExpress.XtraTab;
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;
    using QUAVORIX.Admin.Components;
    using QUAVORIX.Core.DataClasses;
    using QUAVORIX.FrontEnd.UserInterface.Interfaces;
    using QUAVORIX.Utilities;
    using QUAVORIX.Translation;

    /// <summary>
    /// After the dialog returns OK, the caller reads TransactionCustomer and
    /// TransactionCustomerFiscalInfo. The second is filled only on that OK path.
    /// </summary>
    public class CustomerFiscalInfoForm : XtraForm
    {
        /// <summary>
        /// Designer container that Dispose releases. InitializeComponent as shown never assigns it,
        /// so it stays null and Dispose skips it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private SimpleButton btnCancel;
        private SimpleButton btnOk;
        protected QUAVORIXLabelControl lblTransactionCustomer;
        /// <summary>
        /// Lists customers whose code is not null, ordered by code and searchable by code,
        /// description, fiscal code and VAT number. Its edit value is the customer ID that the
        /// change handler converts to an integer.
        /// </summary>
        protected DbSearchComboBox cbTransactionCustomer;
        private GroupControl gcFiscalInformations;
        private XtraTabControl xtcFiscalInformations;
        private XtraTabPage xrtResidents;
        protected QUAVORIXLabelControl lblFiscalCode;
        private XtraTabPage xrtNonResidentIndividual;
        private XtraTabPage xrtNonResidentLegalEntity;
        public DbTextEdit edVATNumber;
        protected QUAVORIXLabelControl lblVATNumber;
        public DbTextEdit edFiscalCode;
        protected QUAVORIXLabelControl lblName;
        public DbTextEdit edSurname;
        public DbTextEdit edName;
        protected QUAVORIXLabelControl lblSurname;
        public DbTextEdit edLName;
        public DbTextEdit edLDenomination;
        protected QUAVORIXLabelControl lblLName;
        protected QUAVORIXLabelControl lblLDenomination;
        private XtraTabControl xtcIndividualData;
        private XtraTabPage xrtPersonalData;
        protected QUAVORIXLabelControl lblBDay;
        private XtraTabPage xrtResidence;
        private XtraTabPage xrtLegalResidence;
        /// <summary>
        /// When checked, validation and result building both take the invoice-only path whatever
        /// tab is selected.
        /// </summary>
        protected DbCheckEdit chkOnlyInvoiceInformations;
        /// <summary>
        /// Read only when building the result for a non-resident individual. Validation does not
        /// require it.
        /// </summary>
        private DbDateEdit deBDay;
        /// <summary>
        /// Its item values 0 and 1 are cast straight to CustomerGender, so they must stay in step
        /// with that enum's values.
        /// </summary>
        protected DbComboBox cbBGender;
        protected QUAVORIXLabelControl lblBGender;
        public DbTextEdit edBCountry;
        protected QUAVORIXLabelControl lblBCountry;
        public DbTextEdit edBDistrict;
        protected QUAVORIXLabelControl lblBDistrict;
        public DbTextEdit edBCity;
        protected QUAVORIXLabelControl lblBCity;
        public DbTextEdit edRCountry;
        protected QUAVORIXLabelControl lblRCountry;
        public DbTextEdit edRDistrict;
        protected QUAVORIXLabelControl lblRDistrict;
        public DbTextEdit edRStreet;
        protected QUAVORIXLabelControl lblRStreet;
        public DbTextEdit edRCity;
        protected QUAVORIXLabelControl lblRCity;
        public DbTextEdit edTRCompany;
        protected QUAVORIXLabelControl lblTRCompany;
        public DbTextEdit edTRAsset;
        protected QUAVORIXLabelControl lblTRAsset;
        public DbTextEdit edTRCountry;
        protected QUAVORIXLabelControl lblTRCountry;
        public DbTextEdit edTRDistrict;
        protected QUAVORIXLabelControl lblTRDistrict;
        public DbTextEdit edTRStreet;
        protected QUAVORIXLabelControl lblTRStreet;
        public DbTextEdit edTRCity;
        protected QUAVORIXLabelControl lblTRCity;
        private XtraTabControl xtcLegalData;
        private XtraTabPage xtraTabPage2;
        public DbTextEdit edLCountry;
        protected QUAVORIXLabelControl lblLCountry;
        public DbTextEdit edLDistrict;
        protected QUAVORIXLabelControl lblLDistrict;
        public DbTextEdit edLStreet;
        protected QUAVORIXLabelControl lblLStreet;
        public DbTextEdit edLCity;
        protected QUAVORIXLabelControl lblLCity;
        private XtraTabPage xtraTabPage3;
        public DbTextEdit edLAsset;
        protected QUAVORIXLabelControl lblLAsset;
        public DbTextEdit edLTRCountry;
        protected QUAVORIXLabelControl lblLTRCountry;
        public DbTextEdit edLTRDistrict;
        protected QUAVORIXLabelControl lblLTRDistrict;
        public DbTextEdit edLTRStreet;
        protected QUAVORIXLabelControl lblLTRStreet;
        public DbTextEdit edLTRCity;
        protected QUAVORIXLabelControl lblLTRCity;

        /// <summary>
        /// Null until a customer is passed to the constructor or picked in the combo. Each combo
        /// change replaces it with whatever the server returns.
        /// </summary>
        public DbCustomer TransactionCustomer { get; private set; }
        /// <summary>
        /// The one-argument constructor does not set this, so it keeps the enum's default value.
        /// GetCountryCode treats UNKNOWN as meaning no code was given.
        /// </summary>
        public DbSystemParameters.CountryCodes TransactionCountryCode { get; private set; }
        /// <summary>
        /// Assigned only in btnOk_Click, after validation has passed.
        /// </summary>
        public CustomerFiscalInfoParameters TransactionCustomerFiscalInfo { get; private set; }


        /// <summary>
        /// The chained constructor runs first, so the country code is stored after the initial
        /// setup. It is only read later, when OK is pressed.
        /// </summary>
        public CustomerFiscalInfoForm(DbCustomer existingTransactionCustomer, DbSystemParameters.CountryCodes transactionCountryCode) : this(existingTransactionCustomer)
        {
            this.TransactionCountryCode = transactionCountryCode;
        }

        /// <summary>
        /// The customer is stored before InitializeComponent, so it is already set when
        /// EnableDisableItemsBasedOnCustomer reads it.
        /// </summary>
        public CustomerFiscalInfoForm(DbCustomer existingTransactionCustomer)
        {
            this.TransactionCustomer = existingTransactionCustomer;
            this.InitializeComponent();
            // This must follow InitializeComponent, because it touches controls created there.
            this.EnableDisableItemsBasedOnCustomer();

            // With no customer the combo keeps its designer value and the fiscal group stays
            // disabled.
            if (this.TransactionCustomer != null)
                this.cbTransactionCustomer.DbValue = this.TransactionCustomer.ID;
        }
        /// <summary>
        /// Sets enabled states from TransactionCustomer. The constructor calls it, and so does
        /// every combo change, so the controls follow the current customer. For example, a picked
        /// customer without fiscal data enables both the checkbox and the fiscal group.
        /// </summary>
        private void EnableDisableItemsBasedOnCustomer()
        {
            if (this.TransactionCustomer != null)
            {
                // Existing fiscal data locks both the checkbox and the fiscal group, and the
                // customer combo stays as it is.
                this.chkOnlyInvoiceInformations.Enabled = !this.TransactionCustomer.HasFiscalDataDefined;
                this.gcFiscalInformations.Enabled = !this.TransactionCustomer.HasFiscalDataDefined;
            }
            else
            {
                this.cbTransactionCustomer.Enabled = true;
                this.chkOnlyInvoiceInformations.Enabled = true;
                // With no customer the fiscal group stays disabled until one is picked from the
                // combo.
                this.gcFiscalInformations.Enabled = false;
            }
        }

        private void CustomerFiscalInfoForm_Load(object sender, EventArgs e)
        {
            // Translation runs at load, after the designer has set the English captions.
            Globals.TranslateForm(this, false, null, null);
        }

        private void chkOnlyInvoiceInformations_CheckedChanged(object sender, EventArgs e)
        {
            // Ignores events raised by anything other than a DbCheckEdit.
            if (!(sender is DbCheckEdit checkBox))
                return;

            // Checking the box hides the address sub-tabs on both non-resident pages. The name
            // fields and the resident page stay visible.
            this.xtcIndividualData.Visible = !checkBox.Checked;
            this.xtcLegalData.Visible = !checkBox.Checked;
        }

        private void cbTransactionCustomer_EditValueChanged(object sender, EventArgs e)
        {
            // Every selection change reloads the customer from the server by integer ID. It then
            // recomputes which controls are enabled and overwrites the fiscal code and VAT fields.
            this.TransactionCustomer = Admin.FrontEndServer.GetCustomerByID(Globals.DbAlias, SafeConvert.ToInt32(this.cbTransactionCustomer.EditValue));
            this.EnableDisableItemsBasedOnCustomer();
            this.FillFieldsWithCustomerInformations(this.TransactionCustomer);
        }
        /// <summary>
        /// Only the two resident fields are filled. Non-resident fields keep whatever the user
        /// typed, even after the customer changes.
        /// </summary>
        private void FillFieldsWithCustomerInformations(DbCustomer customer)
        {
            // With no customer both fields are cleared rather than left holding the previous
            // customer's values.
            this.edFiscalCode.Text = (customer != null) ? customer.FiscalCode : string.Empty;
            this.edVATNumber.Text = (customer != null) ? customer.VatNumber : string.Empty;
        }
        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Cancelling leaves TransactionCustomerFiscalInfo unset.
            this.DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Runs the Italian rules. The format checks run only once both fields are filled. Each
        /// failure shows its own message box, so a bad code and a bad VAT number produce two boxes
        /// before returning false.
        /// </summary>
        private bool ValidateIT()
        {
            // Starts true and only ever turns false, so every failing check shows its box before
            // the single return.
            bool result = true;

            //FiscalCode and VAT number are required
            if (string.IsNullOrEmpty(edFiscalCode.Text) || string.IsNullOrEmpty(edVATNumber.Text))
            {
                result = false;
                QUAVORIXMessageBox.Show(Trl.T("Fiscal code and VAT number are mandatory"), Trl.T("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
            {
                //Both CF and VAT Number must be syntactically correct
                if (!string.IsNullOrEmpty(DbCustomer.CheckItalianCF(edFiscalCode.Text)))
                {
                    result = false;
                    QUAVORIXMessageBox.Show(Trl.T("Invalid fiscal code"), Trl.T("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                if (!string.IsNullOrEmpty(DbCustomer.CheckItalianVatNumber(edVATNumber.Text)))
                {
                    result = false;
                    QUAVORIXMessageBox.Show(Trl.T("Invalid VAT number"), Trl.T("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }

            return result;
        }

        /// <summary>
        /// Shared by the invoice-only path and the residents tab, so both follow the same country
        /// rule and the same message boxes.
        /// </summary>
        private bool IsFiscalCodeAndVATNumberValid()
        {
            DbSystemParameters.CountryCodes transactionCountryCode = GetCountryCode();
            // Outside Italy the fiscal code and VAT number are not checked at all, so even empty
            // fields pass.
            if (transactionCountryCode != DbSystemParameters.CountryCodes.IT)
                return true;
            return ValidateIT();
        }

        /// <summary>
        /// Chooses the country that decides whether Italian rules apply. Enum.TryParse is
        /// case-sensitive here, so a customer Country of "it" does not match IT and falls through.
        /// Example: customer Country "IT" returns IT. Customer Country empty with UNKNOWN passed in
        /// returns the system setting.
        /// </summary>
        private DbSystemParameters.CountryCodes GetCountryCode()
        {
            // Country precedence is the customer's own Country, then the code passed to the
            // constructor, then the system setting. The customer's Country counts only if it
            // parses as a CountryCodes name, so a customer with "ITALIA" wins over any code passed
            // in.
            if (TransactionCustomer != null &&
                !string.IsNullOrWhiteSpace(TransactionCustomer.Country) &&
                Enum.TryParse(TransactionCustomer.Country, out DbSystemParameters.CountryCodes customerCountryCode))
                return customerCountryCode;

            // UNKNOWN means no code was passed, so the system-wide country is used instead.
            if (this.TransactionCountryCode != DbSystemParameters.CountryCodes.UNKNOWN)
                return TransactionCountryCode;

            // Also reached when the customer's Country is filled in but does not parse as a
            // CountryCodes name.
            return Admin.SystemParameters.Country;
        }
        /// <summary>
        /// errorMessage is cleared at the start and no branch below writes to it, so it is empty on
        /// every return. btnOk_Click does not read it.
        /// </summary>
        public bool FormHasValidData(out string errorMessage)
        {
            errorMessage = string.Empty;

            // With no customer chosen the form is never valid, and OK only shows the generic
            // error.
            if (this.TransactionCustomer == null)
                return false;

            // A customer whose fiscal data is already defined is accepted without reading any
            // field. This matches the group box being disabled for such customers.
            if (this.TransactionCustomer.HasFiscalDataDefined)
                return true;

            // The invoice-only checkbox takes precedence over the selected tab. When it is
            // checked, only the resident rules apply, whichever tab is showing.
            if (this.chkOnlyInvoiceInformations.Checked)
            {                
                // In invoice-only mode no non-resident field is checked, even though
                // CreateCustomerFiscalInfoParam copies names and legal-entity fields in that mode.
                if (!IsFiscalCodeAndVATNumberValid())
                    return false;
            }
            else if (this.xtcFiscalInformations.SelectedTabPage == this.xrtResidents)
            {
                if (!IsFiscalCodeAndVATNumberValid())
                    return false;
            }
            else if (this.xtcFiscalInformations.SelectedTabPage == this.xrtNonResidentIndividual)
            {
                // Every field in this list must be non-empty. Birth date, gender and company are
                // not required. Text made only of spaces counts as filled, because IsNullOrEmpty
                // does not trim.
                if (new List<string>()
                    {
                        edName.Text,
                        edSurname.Text,
                        edBCity.Text,
                        edBDistrict.Text,
                        edBCountry.Text,
                        edRCity.Text,
                        edRStreet.Text,
                        edRDistrict.Text,
                        edRCountry.Text,
                        edTRCity.Text,
                        edTRStreet.Text,
                        edTRDistrict.Text,
                        edTRCountry.Text,
                        edTRAsset.Text
                    }.Any(string.IsNullOrEmpty))
                    return false;
            }
            else if (this.xtcFiscalInformations.SelectedTabPage == this.xrtNonResidentLegalEntity)
            {
                // Every field in this list must be non-empty for a legal entity. Only the eleven
                // fields named here are required.
                if (new List<string>()
                    {
                        edLDenomination.Text,
                        edLName.Text,
                        edLCity.Text,
                        edLStreet.Text,
                        edLDistrict.Text,
                        edLCountry.Text,
                        edLTRCity.Text,
                        edLTRStreet.Text,
                        edLTRDistrict.Text,
                        edLTRCountry.Text,
                        edLAsset.Text
                    }.Any(string.IsNullOrEmpty))
                    return false;
            }

            // Also the result when the selected page matches none of the three tabs tested above.
            return true;
        }

        /// <summary>
        /// Call this only after FormHasValidData has returned true. That guarantees
        /// TransactionCustomer is non-null, which the HasFiscalDataDefined read below depends on.
        /// </summary>
        private CustomerFiscalInfoParameters CreateCustomerFiscalInfoParam()
        {
            // The company record is read from the local database by the customer's CompanyID and
            // handed to the parameters together with the customer.
            DbCompany company = (this.TransactionCustomer != null)
                ? LocalDatabase.GetRecord<DbCompany>(Globals.SelectRecord("companies", this.TransactionCustomer.CompanyID))
                : null;

            // Any value the constructor takes from customer or company is replaced for each
            // property assigned below. Properties not assigned keep it.
            CustomerFiscalInfoParameters customerFiscalInfoParam = new CustomerFiscalInfoParameters(this.TransactionCustomer, company);

            // Form fields are copied only for customers without fiscal data. Otherwise the
            // parameters come only from the customer and its company.
            if (!this.TransactionCustomer.HasFiscalDataDefined)
            {
                // Invoice-only mode wins over the selected tab, the same order FormHasValidData
                // uses. It copies the resident codes together with the individual's names and all
                // legal-entity fields, whatever they contain.
                if (this.chkOnlyInvoiceInformations.Checked)
                {
                    // Only trailing spaces are removed, and leading ones are kept. Validation
                    // already ran on the untrimmed text.
                    customerFiscalInfoParam.FiscalCode = (this.edFiscalCode.Text).TrimEnd();
                    customerFiscalInfoParam.FiscalVatNumber = (this.edVATNumber.Text).TrimEnd();
                    customerFiscalInfoParam.Name = this.edName.Text;
                    customerFiscalInfoParam.Surname = this.edSurname.Text;
                    customerFiscalInfoParam.LegalDenomination = this.edLDenomination.Text;
                    customerFiscalInfoParam.LegalName = this.edLName.Text;
                    customerFiscalInfoParam.RegisteredOfficeCity = this.edLCity.Text;
                    customerFiscalInfoParam.RegisteredOfficeStreet = this.edLStreet.Text;
                    customerFiscalInfoParam.RegisteredOfficeDistrict = this.edLDistrict.Text;
                    customerFiscalInfoParam.RegisteredOfficeCountry = this.edLCountry.Text;
                    customerFiscalInfoParam.TaxResidenceCity = this.edLTRCity.Text;
                    customerFiscalInfoParam.TaxResidenceStreet = this.edLTRStreet.Text;
                    customerFiscalInfoParam.TaxResidenceDistrict = this.edLTRDistrict.Text;
                    customerFiscalInfoParam.TaxResidenceCountry = this.edLTRCountry.Text;
                }
                else if (this.xtcFiscalInformations.SelectedTabPage == this.xrtResidents)
                {
                    // For residents only these two properties come from the form.
                    customerFiscalInfoParam.FiscalCode = (this.edFiscalCode.Text).TrimEnd();
                    customerFiscalInfoParam.FiscalVatNumber = (this.edVATNumber.Text).TrimEnd();
                }
                else if (this.xtcFiscalInformations.SelectedTabPage == this.xrtNonResidentIndividual)
                {
                    customerFiscalInfoParam.Name = this.edName.Text;
                    customerFiscalInfoParam.Surname = this.edSurname.Text;
                    // An empty date editor has a null DbValue, and SafeConvert decides the
                    // resulting date.
                    customerFiscalInfoParam.BirthDate = SafeConvert.ToDate(this.deBDay.DbValue);
                    // Gender is the combo's item value cast to the enum. In the designer 0 is Male
                    // and 1 is Female, with 1 as the default.
                    customerFiscalInfoParam.Gender = (CustomerFiscalInfoParameters.CustomerGender)SafeConvert.ToInt32(this.cbBGender.DbValue);
                    // From here on the text is copied exactly as typed, untrimmed, unlike the
                    // fiscal code and VAT number.
                    customerFiscalInfoParam.BirthCity = this.edBCity.Text;
                    customerFiscalInfoParam.BirthDistrict = this.edBDistrict.Text;
                    customerFiscalInfoParam.BirthCountry = this.edBCountry.Text;
                    customerFiscalInfoParam.ResidenceCity = this.edRCity.Text;
                    customerFiscalInfoParam.ResidenceStreet = this.edRStreet.Text;
                    customerFiscalInfoParam.ResidenceDistrict = this.edRDistrict.Text;
                    customerFiscalInfoParam.ResidenceCountry = this.edRCountry.Text;
                    customerFiscalInfoParam.TaxResidenceCity = this.edTRCity.Text;
                    customerFiscalInfoParam.TaxResidenceStreet = this.edTRStreet.Text;
                    customerFiscalInfoParam.TaxResidenceDistrict = this.edTRDistrict.Text;
                    customerFiscalInfoParam.TaxResidenceCountry = this.edTRCountry.Text;
                    // Asset and Company come from the individual's legal-residence sub-tab.
                    // Company was not required by validation, so it can be empty.
                    customerFiscalInfoParam.Asset = this.edTRAsset.Text;
                    customerFiscalInfoParam.Company = this.edTRCompany.Text;
                }
                else if (this.xtcFiscalInformations.SelectedTabPage == this.xrtNonResidentLegalEntity)
                {
                    // The legal-entity tab supplies registered office, tax residence and asset.
                    // Its tax-residence values use the same properties as the individual's
                    // tax-residence fields.
                    customerFiscalInfoParam.LegalDenomination = this.edLDenomination.Text;
                    customerFiscalInfoParam.LegalName = this.edLName.Text;
                    customerFiscalInfoParam.RegisteredOfficeCity = this.edLCity.Text;
                    customerFiscalInfoParam.RegisteredOfficeStreet = this.edLStreet.Text;
                    customerFiscalInfoParam.RegisteredOfficeDistrict = this.edLDistrict.Text;
                    customerFiscalInfoParam.RegisteredOfficeCountry = this.edLCountry.Text;
                    customerFiscalInfoParam.TaxResidenceCity = this.edLTRCity.Text;
                    customerFiscalInfoParam.TaxResidenceStreet = this.edLTRStreet.Text;
                    customerFiscalInfoParam.TaxResidenceDistrict = this.edLTRDistrict.Text;
                    customerFiscalInfoParam.TaxResidenceCountry = this.edLTRCountry.Text;
                    customerFiscalInfoParam.Asset = this.edLAsset.Text;
                }
            }

            return customerFiscalInfoParam;
        }

        /// <summary>
        /// On failure the dialog stays open with every field untouched, so the user can correct
        /// them and press OK again.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            if (this.FormHasValidData(out string errorMessage))
            {
                // The result is built only after validation passes. Setting DialogResult then
                // closes the modal dialog with OK.
                this.TransactionCustomerFiscalInfo = CreateCustomerFiscalInfoParam();
                this.DialogResult = DialogResult.OK;
            }
            else
            {
                // Only a generic message is shown here. The Italian checks have already shown
                // their specific messages.
                QUAVORIXMessageBox.Show(Trl.T("The form contains invalid data."), Trl.T("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Releases the designer container if one exists, then lets the base form dispose its child
        /// controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Builds the whole control tree. It opens the fiscal tab control on Residents and each
        /// nested tab control on its first page, wires the four event handlers, and makes the
        /// gender combo default to value 1. The form has no control box, and it centres on its
        /// parent as a fixed dialog.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CustomerFiscalInfoForm));
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.btnOk = new DevExpress.XtraEditors.SimpleButton();
            this.lblTransactionCustomer = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.cbTransactionCustomer = new QUAVORIX.Admin.Components.DbSearchComboBox();
            this.gcFiscalInformations = new DevExpress.XtraEditors.GroupControl();
            this.xtcFiscalInformations = new DevExpress.XtraTab.XtraTabControl();
            this.xrtResidents = new DevExpress.XtraTab.XtraTabPage();
            this.edVATNumber = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblVATNumber = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edFiscalCode = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblFiscalCode = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.xrtNonResidentIndividual = new DevExpress.XtraTab.XtraTabPage();
            this.xtcIndividualData = new DevExpress.XtraTab.XtraTabControl();
            this.xrtPersonalData = new DevExpress.XtraTab.XtraTabPage();
            this.cbBGender = new QUAVORIX.Admin.Components.DbComboBox();
            this.lblBGender = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edBCountry = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblBCountry = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edBDistrict = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblBDistrict = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edBCity = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblBCity = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.deBDay = new QUAVORIX.Admin.Components.DbDateEdit();
            this.lblBDay = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.xrtResidence = new DevExpress.XtraTab.XtraTabPage();
            this.edRCountry = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblRCountry = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edRDistrict = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblRDistrict = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edRStreet = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblRStreet = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edRCity = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblRCity = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.xrtLegalResidence = new DevExpress.XtraTab.XtraTabPage();
            this.edTRCompany = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblTRCompany = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edTRAsset = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblTRAsset = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edTRCountry = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblTRCountry = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edTRDistrict = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblTRDistrict = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edTRStreet = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblTRStreet = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edTRCity = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblTRCity = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edSurname = new QUAVORIX.Admin.Components.DbTextEdit();
            this.edName = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblSurname = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.lblName = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.xrtNonResidentLegalEntity = new DevExpress.XtraTab.XtraTabPage();
            this.xtcLegalData = new DevExpress.XtraTab.XtraTabControl();
            this.xtraTabPage2 = new DevExpress.XtraTab.XtraTabPage();
            this.edLCountry = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblLCountry = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edLDistrict = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblLDistrict = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edLStreet = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblLStreet = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edLCity = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblLCity = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.xtraTabPage3 = new DevExpress.XtraTab.XtraTabPage();
            this.edLAsset = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblLAsset = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edLTRCountry = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblLTRCountry = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edLTRDistrict = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblLTRDistrict = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edLTRStreet = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblLTRStreet = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edLTRCity = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblLTRCity = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edLName = new QUAVORIX.Admin.Components.DbTextEdit();
            this.edLDenomination = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblLName = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.lblLDenomination = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.chkOnlyInvoiceInformations = new QUAVORIX.Admin.Components.DbCheckEdit();
            ((System.ComponentModel.ISupportInitialize)(this.cbTransactionCustomer.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcFiscalInformations)).BeginInit();
            this.gcFiscalInformations.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.xtcFiscalInformations)).BeginInit();
            this.xtcFiscalInformations.SuspendLayout();
            this.xrtResidents.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edVATNumber.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edFiscalCode.Properties)).BeginInit();
            this.xrtNonResidentIndividual.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.xtcIndividualData)).BeginInit();
            this.xtcIndividualData.SuspendLayout();
            this.xrtPersonalData.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbBGender.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edBCountry.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edBDistrict.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edBCity.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.deBDay.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.deBDay.Properties)).BeginInit();
            this.xrtResidence.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edRCountry.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edRDistrict.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edRStreet.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edRCity.Properties)).BeginInit();
            this.xrtLegalResidence.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edTRCompany.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edTRAsset.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edTRCountry.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edTRDistrict.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edTRStreet.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edTRCity.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edSurname.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edName.Properties)).BeginInit();
            this.xrtNonResidentLegalEntity.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.xtcLegalData)).BeginInit();
            this.xtcLegalData.SuspendLayout();
            this.xtraTabPage2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edLCountry.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edLDistrict.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edLStreet.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edLCity.Properties)).BeginInit();
            this.xtraTabPage3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edLAsset.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edLTRCountry.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edLTRDistrict.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edLTRStreet.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edLTRCity.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edLName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edLDenomination.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkOnlyInvoiceInformations.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(359, 518);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(96, 43);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "&Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(257, 518);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(96, 43);
            this.btnOk.TabIndex = 4;
            this.btnOk.Text = "&OK";
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // lblTransactionCustomer
            // 
            this.lblTransactionCustomer.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblTransactionCustomer.Appearance.Options.UseBackColor = true;
            this.lblTransactionCustomer.Appearance.Options.UseTextOptions = true;
            this.lblTransactionCustomer.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblTransactionCustomer.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblTransactionCustomer.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblTransactionCustomer.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblTransactionCustomer.Location = new System.Drawing.Point(12, 12);
            this.lblTransactionCustomer.Name = "lblTransactionCustomer";
            this.lblTransactionCustomer.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblTransactionCustomer.Size = new System.Drawing.Size(112, 26);
            this.lblTransactionCustomer.TabIndex = 0;
            this.lblTransactionCustomer.Text = "Transaction customer";
            this.lblTransactionCustomer.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbTransactionCustomer
            // 
            this.cbTransactionCustomer.AlphanumericSort = true;
            this.cbTransactionCustomer.ComboFillSql = new string[] {
        "SELECT id, code, description, fiscal_code, fiscal_vat_number",
        "FROM customers",
        "WHERE code IS NOT NULL",
        "!!FullAccessVisibilityChildFilter",
        "ORDER BY code"};
            this.cbTransactionCustomer.DbController = null;
            this.cbTransactionCustomer.DbFieldName = null;
            this.cbTransactionCustomer.EditValue = resources.GetObject("cbTransactionCustomer.EditValue");
            this.cbTransactionCustomer.EditWidth = 80;
            this.cbTransactionCustomer.ExactMatch = false;
            this.cbTransactionCustomer.Location = new System.Drawing.Point(130, 16);
            this.cbTransactionCustomer.Name = "cbTransactionCustomer";
            this.cbTransactionCustomer.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbTransactionCustomer.SearchColumnNames = new string[] {
        "Code",
        "Description",
        "Fiscal code",
        "Fiscal VAT number"};
            this.cbTransactionCustomer.Size = new System.Drawing.Size(322, 20);
            this.cbTransactionCustomer.TabIndex = 1;
            this.cbTransactionCustomer.ToOpenFormName = null;
            this.cbTransactionCustomer.EditValueChanged += new System.EventHandler(this.cbTransactionCustomer_EditValueChanged);
            // 
            // gcFiscalInformations
            // 
            this.gcFiscalInformations.Controls.Add(this.xtcFiscalInformations);
            this.gcFiscalInformations.Location = new System.Drawing.Point(12, 81);
            this.gcFiscalInformations.Name = "gcFiscalInformations";
            this.gcFiscalInformations.Size = new System.Drawing.Size(440, 398);
            this.gcFiscalInformations.TabIndex = 3;
            this.gcFiscalInformations.Text = "Customer fiscal informations";
            // 
            // xtcFiscalInformations
            // 
            this.xtcFiscalInformations.Dock = System.Windows.Forms.DockStyle.Fill;
            this.xtcFiscalInformations.Location = new System.Drawing.Point(2, 20);
            this.xtcFiscalInformations.Name = "xtcFiscalInformations";
            this.xtcFiscalInformations.SelectedTabPage = this.xrtResidents;
            this.xtcFiscalInformations.Size = new System.Drawing.Size(436, 376);
            this.xtcFiscalInformations.TabIndex = 0;
            this.xtcFiscalInformations.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.xrtResidents,
            this.xrtNonResidentIndividual,
            this.xrtNonResidentLegalEntity});
            // 
            // xrtResidents
            // 
            this.xrtResidents.Controls.Add(this.edVATNumber);
            this.xrtResidents.Controls.Add(this.lblVATNumber);
            this.xrtResidents.Controls.Add(this.edFiscalCode);
            this.xrtResidents.Controls.Add(this.lblFiscalCode);
            this.xrtResidents.Name = "xrtResidents";
            this.xrtResidents.Size = new System.Drawing.Size(430, 348);
            this.xrtResidents.Text = "Residents";
            // 
            // edVATNumber
            // 
            this.edVATNumber.DbController = null;
            this.edVATNumber.DbFieldName = "";
            this.edVATNumber.EditValue = "";
            this.edVATNumber.Location = new System.Drawing.Point(130, 50);
            this.edVATNumber.Name = "edVATNumber";
            this.edVATNumber.Properties.Appearance.Options.UseTextOptions = true;
            this.edVATNumber.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.edVATNumber.Size = new System.Drawing.Size(200, 20);
            this.edVATNumber.TabIndex = 4;
            // 
            // lblVATNumber
            // 
            this.lblVATNumber.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblVATNumber.Appearance.Options.UseBackColor = true;
            this.lblVATNumber.Appearance.Options.UseTextOptions = true;
            this.lblVATNumber.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblVATNumber.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblVATNumber.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblVATNumber.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblVATNumber.Location = new System.Drawing.Point(12, 46);
            this.lblVATNumber.Name = "lblVATNumber";
            this.lblVATNumber.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblVATNumber.Size = new System.Drawing.Size(112, 26);
            this.lblVATNumber.TabIndex = 3;
            this.lblVATNumber.Text = "VAT number";
            this.lblVATNumber.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edFiscalCode
            // 
            this.edFiscalCode.DbController = null;
            this.edFiscalCode.DbFieldName = "";
            this.edFiscalCode.EditValue = "";
            this.edFiscalCode.Location = new System.Drawing.Point(130, 18);
            this.edFiscalCode.Name = "edFiscalCode";
            this.edFiscalCode.Properties.Appearance.Options.UseTextOptions = true;
            this.edFiscalCode.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.edFiscalCode.Size = new System.Drawing.Size(200, 20);
            this.edFiscalCode.TabIndex = 2;
            // 
            // lblFiscalCode
            // 
            this.lblFiscalCode.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblFiscalCode.Appearance.Options.UseBackColor = true;
            this.lblFiscalCode.Appearance.Options.UseTextOptions = true;
            this.lblFiscalCode.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblFiscalCode.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblFiscalCode.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblFiscalCode.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblFiscalCode.Location = new System.Drawing.Point(12, 14);
            this.lblFiscalCode.Name = "lblFiscalCode";
            this.lblFiscalCode.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblFiscalCode.Size = new System.Drawing.Size(112, 26);
            this.lblFiscalCode.TabIndex = 1;
            this.lblFiscalCode.Text = "Fiscal code";
            this.lblFiscalCode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // xrtNonResidentIndividual
            // 
            this.xrtNonResidentIndividual.Controls.Add(this.xtcIndividualData);
            this.xrtNonResidentIndividual.Controls.Add(this.edSurname);
            this.xrtNonResidentIndividual.Controls.Add(this.edName);
            this.xrtNonResidentIndividual.Controls.Add(this.lblSurname);
            this.xrtNonResidentIndividual.Controls.Add(this.lblName);
            this.xrtNonResidentIndividual.Name = "xrtNonResidentIndividual";
            this.xrtNonResidentIndividual.Size = new System.Drawing.Size(430, 348);
            this.xrtNonResidentIndividual.Text = "Non resident: individual";
            // 
            // xtcIndividualData
            // 
            this.xtcIndividualData.Location = new System.Drawing.Point(12, 90);
            this.xtcIndividualData.Name = "xtcIndividualData";
            this.xtcIndividualData.SelectedTabPage = this.xrtPersonalData;
            this.xtcIndividualData.Size = new System.Drawing.Size(400, 252);
            this.xtcIndividualData.TabIndex = 5;
            this.xtcIndividualData.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.xrtPersonalData,
            this.xrtResidence,
            this.xrtLegalResidence});
            // 
            // xrtPersonalData
            // 
            this.xrtPersonalData.Controls.Add(this.cbBGender);
            this.xrtPersonalData.Controls.Add(this.lblBGender);
            this.xrtPersonalData.Controls.Add(this.edBCountry);
            this.xrtPersonalData.Controls.Add(this.lblBCountry);
            this.xrtPersonalData.Controls.Add(this.edBDistrict);
            this.xrtPersonalData.Controls.Add(this.lblBDistrict);
            this.xrtPersonalData.Controls.Add(this.edBCity);
            this.xrtPersonalData.Controls.Add(this.lblBCity);
            this.xrtPersonalData.Controls.Add(this.deBDay);
            this.xrtPersonalData.Controls.Add(this.lblBDay);
            this.xrtPersonalData.Name = "xrtPersonalData";
            this.xrtPersonalData.Size = new System.Drawing.Size(394, 224);
            this.xrtPersonalData.Text = "Personal data";
            // 
            // cbBGender
            // 
            this.cbBGender.ComboFillSql = null;
            this.cbBGender.DbController = null;
            this.cbBGender.DbFieldName = "";
            this.cbBGender.DefaultValue = 1;
            this.cbBGender.Location = new System.Drawing.Point(132, 56);
            this.cbBGender.Name = "cbBGender";
            this.cbBGender.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbBGender.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Male", 0, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Female", 1, -1)});
            this.cbBGender.Properties.PopupSizeable = true;
            this.cbBGender.Size = new System.Drawing.Size(200, 20);
            this.cbBGender.TabIndex = 3;
            // 
            // lblBGender
            // 
            this.lblBGender.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblBGender.Appearance.Options.UseBackColor = true;
            this.lblBGender.Appearance.Options.UseTextOptions = true;
            this.lblBGender.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblBGender.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblBGender.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblBGender.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblBGender.Location = new System.Drawing.Point(14, 52);
            this.lblBGender.Name = "lblBGender";
            this.lblBGender.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblBGender.Size = new System.Drawing.Size(112, 26);
            this.lblBGender.TabIndex = 2;
            this.lblBGender.Text = "Gender";
            this.lblBGender.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edBCountry
            // 
            this.edBCountry.DbController = null;
            this.edBCountry.DbFieldName = "";
            this.edBCountry.EditValue = "";
            this.edBCountry.Location = new System.Drawing.Point(132, 152);
            this.edBCountry.Name = "edBCountry";
            this.edBCountry.Properties.Appearance.Options.UseTextOptions = true;
            this.edBCountry.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.edBCountry.Size = new System.Drawing.Size(200, 20);
            this.edBCountry.TabIndex = 9;
            // 
            // lblBCountry
            // 
            this.lblBCountry.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblBCountry.Appearance.Options.UseBackColor = true;
            this.lblBCountry.Appearance.Options.UseTextOptions = true;
            this.lblBCountry.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblBCountry.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblBCountry.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblBCountry.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblBCountry.Location = new System.Drawing.Point(14, 148);
            this.lblBCountry.Name = "lblBCountry";
            this.lblBCountry.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblBCountry.Size = new System.Drawing.Size(112, 26);
            this.lblBCountry.TabIndex = 8;
            this.lblBCountry.Text = "Country";
            this.lblBCountry.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edBDistrict
            // 
            this.edBDistrict.DbController = null;
            this.edBDistrict.DbFieldName = "";
            this.edBDistrict.EditValue = "";
            this.edBDistrict.Location = new System.Drawing.Point(132, 122);
            this.edBDistrict.Name = "edBDistrict";
            this.edBDistrict.Properties.Appearance.Options.UseTextOptions = true;
            this.edBDistrict.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.edBDistrict.Size = new System.Drawing.Size(200, 20);
            this.edBDistrict.TabIndex = 7;
            // 
            // lblBDistrict
            // 
            this.lblBDistrict.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblBDistrict.Appearance.Options.UseBackColor = true;
            this.lblBDistrict.Appearance.Options.UseTextOptions = true;
            this.lblBDistrict.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblBDistrict.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblBDistrict.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblBDistrict.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblBDistrict.Location = new System.Drawing.Point(14, 116);
            this.lblBDistrict.Name = "lblBDistrict";
            this.lblBDistrict.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblBDistrict.Size = new System.Drawing.Size(112, 26);
            this.lblBDistrict.TabIndex = 6;
            this.lblBDistrict.Text = "District";
            this.lblBDistrict.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edBCity
            // 
            this.edBCity.DbController = null;
            this.edBCity.DbFieldName = "";
            this.edBCity.EditValue = "";
            this.edBCity.Location = new System.Drawing.Point(132, 90);
            this.edBCity.Name = "edBCity";
            this.edBCity.Properties.Appearance.Options.UseTextOptions = true;
            this.edBCity.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.edBCity.Size = new System.Drawing.Size(200, 20);
            this.edBCity.TabIndex = 5;
            // 
            // lblBCity
            // 
            this.lblBCity.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblBCity.Appearance.Options.UseBackColor = true;
            this.lblBCity.Appearance.Options.UseTextOptions = true;
            this.lblBCity.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblBCity.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblBCity.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblBCity.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblBCity.Location = new System.Drawing.Point(14, 84);
            this.lblBCity.Name = "lblBCity";
            this.lblBCity.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblBCity.Size = new System.Drawing.Size(112, 26);
            this.lblBCity.TabIndex = 4;
            this.lblBCity.Text = "City";
            this.lblBCity.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // deBDay
            // 
            this.deBDay.DbController = null;
            this.deBDay.DbFieldName = null;
            this.deBDay.DbValue = null;
            this.deBDay.EditValue = null;
            this.deBDay.Location = new System.Drawing.Point(132, 24);
            this.deBDay.Name = "deBDay";
            this.deBDay.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.deBDay.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.deBDay.Properties.Mask.BeepOnError = true;
            this.deBDay.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.DateTimeAdvancingCaret;
            this.deBDay.Properties.NullDate = "";
            this.deBDay.Size = new System.Drawing.Size(200, 20);
            this.deBDay.TabIndex = 1;
            // 
            // lblBDay
            // 
            this.lblBDay.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblBDay.Appearance.Options.UseBackColor = true;
            this.lblBDay.Appearance.Options.UseTextOptions = true;
            this.lblBDay.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblBDay.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblBDay.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblBDay.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblBDay.Location = new System.Drawing.Point(14, 20);
            this.lblBDay.Name = "lblBDay";
            this.lblBDay.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblBDay.Size = new System.Drawing.Size(112, 26);
            this.lblBDay.TabIndex = 0;
            this.lblBDay.Text = "Birthday";
            this.lblBDay.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // xrtResidence
            // 
            this.xrtResidence.Controls.Add(this.edRCountry);
            this.xrtResidence.Controls.Add(this.lblRCountry);
            this.xrtResidence.Controls.Add(this.edRDistrict);
            this.xrtResidence.Controls.Add(this.lblRDistrict);
            this.xrtResidence.Controls.Add(this.edRStreet);
            this.xrtResidence.Controls.Add(this.lblRStreet);
            this.xrtResidence.Controls.Add(this.edRCity);
            this.xrtResidence.Controls.Add(this.lblRCity);
            this.xrtResidence.Name = "xrtResidence";
            this.xrtResidence.Size = new System.Drawing.Size(394, 224);
            this.xrtResidence.Text = "Residence";
            // 
            // edRCountry
            // 
            this.edRCountry.DbController = null;
            this.edRCountry.DbFieldName = "";
            this.edRCountry.EditValue = "";
            this.edRCountry.Location = new System.Drawing.Point(132, 120);
            this.edRCountry.Name = "edRCountry";
            this.edRCountry.Properties.Appearance.Options.UseTextOptions = true;
            this.edRCountry.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.edRCountry.Size = new System.Drawing.Size(200, 20);
            this.edRCountry.TabIndex = 8;
            // 
            // lblRCountry
            // 
            this.lblRCountry.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblRCountry.Appearance.Options.UseBackColor = true;
            this.lblRCountry.Appearance.Options.UseTextOptions = true;
            this.lblRCountry.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblRCountry.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblRCountry.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblRCountry.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblRCountry.Location = new System.Drawing.Point(14, 116);
            this.lblRCountry.Name = "lblRCountry";
            this.lblRCountry.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblRCountry.Size = new System.Drawing.Size(112, 26);
            this.lblRCountry.TabIndex = 7;
            this.lblRCountry.Text = "Country";
            this.lblRCountry.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edRDistrict
            // 
            this.edRDistrict.DbController = null;
            this.edRDistrict.DbFieldName = "";
            this.edRDistrict.EditValue = "";
            this.edRDistrict.Location = new System.Drawing.Point(132, 88);
            this.edRDistrict.Name = "edRDistrict";
            this.edRDistrict.Properties.Appearance.Options.UseTextOptions = true;
            this.edRDistrict.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.edRDistrict.Size = new System.Drawing.Size(200, 20);
            this.edRDistrict.TabIndex = 6;
            // 
            // lblRDistrict
            // 
            this.lblRDistrict.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblRDistrict.Appearance.Options.UseBackColor = true;
            this.lblRDistrict.Appearance.Options.UseTextOptions = true;
            this.lblRDistrict.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblRDistrict.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblRDistrict.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblRDistrict.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblRDistrict.Location = new System.Drawing.Point(14, 84);
            this.lblRDistrict.Name = "lblRDistrict";
            this.lblRDistrict.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblRDistrict.Size = new System.Drawing.Size(112, 26);
            this.lblRDistrict.TabIndex = 5;
            this.lblRDistrict.Text = "District";
            this.lblRDistrict.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edRStreet
            // 
            this.edRStreet.DbController = null;
            this.edRStreet.DbFieldName = "";
            this.edRStreet.EditValue = "";
            this.edRStreet.Location = new System.Drawing.Point(132, 56);
            this.edRStreet.Name = "edRStreet";
            this.edRStreet.Properties.Appearance.Options.UseTextOptions = true;
            this.edRStreet.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.edRStreet.Size = new System.Drawing.Size(200, 20);
            this.edRStreet.TabIndex = 4;
            // 
            // lblRStreet
            // 
            this.lblRStreet.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblRStreet.Appearance.Options.UseBackColor = true;
            this.lblRStreet.Appearance.Options.UseTextOptions = true;
            this.lblRStreet.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblRStreet.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblRStreet.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblRStreet.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblRStreet.Location = new System.Drawing.Point(14, 52);
            this.lblRStreet.Name = "lblRStreet";
            this.lblRStreet.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblRStreet.Size = new System.Drawing.Size(112, 26);
            this.lblRStreet.TabIndex = 3;
            this.lblRStreet.Text = "Street";
            this.lblRStreet.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edRCity
            // 
            this.edRCity.DbController = null;
            this.edRCity.DbFieldName = "";
            this.edRCity.EditValue = "";
            this.edRCity.Location = new System.Drawing.Point(132, 24);
            this.edRCity.Name = "edRCity";
            this.edRCity.Properties.Appearance.Options.UseTextOptions = true;
            this.edRCity.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.edRCity.Size = new System.Drawing.Size(200, 20);
            this.edRCity.TabIndex = 2;
            // 
            // lblRCity
            // 
            this.lblRCity.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblRCity.Appearance.Options.UseBackColor = true;
            this.lblRCity.Appearance.Options.UseTextOptions = true;
            this.lblRCity.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblRCity.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblRCity.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblRCity.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblRCity.Location = new System.Drawing.Point(14, 20);
            this.lblRCity.Name = "lblRCity";
            this.lblRCity.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblRCity.Size = new System.Drawing.Size(112, 26);
            this.lblRCity.TabIndex = 1;
            this.lblRCity.Text = "City";
            this.lblRCity.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // xrtLegalResidence
            // 
            this.xrtLegalResidence.Controls.Add(this.edTRCompany);
            this.xrtLegalResidence.Controls.Add(this.lblTRCompany);
            this.xrtLegalResidence.Controls.Add(this.edTRAsset);
            this.xrtLegalResidence.Controls.Add(this.lblTRAsset);
            this.xrtLegalResidence.Controls.Add(this.edTRCountry);
            this.xrtLegalResidence.Controls.Add(this.lblTRCountry);
            this.xrtLegalResidence.Controls.Add(this.edTRDistrict);
            this.xrtLegalResidence.Controls.Add(this.lblTRDistrict);
            this.xrtLegalResidence.Controls.Add(this.edTRStreet);
            this.xrtLegalResidence.Controls.Add(this.lblTRStreet);
            this.xrtLegalResidence.Controls.Add(this.edTRCity);
            this.xrtLegalResidence.Controls.Add(this.lblTRCity);
            this.xrtLegalResidence.Name = "xrtLegalResidence";
            this.xrtLegalResidence.Size = new System.Drawing.Size(394, 224);
            this.xrtLegalResidence.Text = "Legal residence";
            // 
            // edTRCompany
            // 
            this.edTRCompany.DbController = null;
            this.edTRCompany.DbFieldName = "";
            this.edTRCompany.EditValue = "";
            this.edTRCompany.Location = new System.Drawing.Point(132, 184);
            this.edTRCompany.Name = "edTRCompany";
            this.edTRCompany.Properties.Appearance.Options.UseTextOptions = true;
            this.edTRCompany.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.edTRCompany.Size = new System.Drawing.Size(200, 20);
            this.edTRCompany.TabIndex = 12;
            // 
            // lblTRCompany
            // 
            this.lblTRCompany.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblTRCompany.Appearance.Options.UseBackColor = true;
            this.lblTRCompany.Appearance.Options.UseTextOptions = true;
            this.lblTRCompany.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblTRCompany.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblTRCompany.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblTRCompany.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblTRCompany.Location = new System.Drawing.Point(14, 180);
            this.lblTRCompany.Name = "lblTRCompany";
            this.lblTRCompany.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblTRCompany.Size = new System.Drawing.Size(112, 26);
            this.lblTRCompany.TabIndex = 11;
            this.lblTRCompany.Text = "Company";
            this.lblTRCompany.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edTRAsset
            // 
            this.edTRAsset.DbController = null;
            this.edTRAsset.DbFieldName = "";
            this.edTRAsset.EditValue = "";
            this.edTRAsset.Location = new System.Drawing.Point(132, 152);
            this.edTRAsset.Name = "edTRAsset";
            this.edTRAsset.Properties.Appearance.Options.UseTextOptions = true;
            this.edTRAsset.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.edTRAsset.Size = new System.Drawing.Size(200, 20);
            this.edTRAsset.TabIndex = 10;
            // 
            // lblTRAsset
            // 
            this.lblTRAsset.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblTRAsset.Appearance.Options.UseBackColor = true;
            this.lblTRAsset.Appearance.Options.UseTextOptions = true;
            this.lblTRAsset.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblTRAsset.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblTRAsset.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblTRAsset.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblTRAsset.Location = new System.Drawing.Point(14, 148);
            this.lblTRAsset.Name = "lblTRAsset";
            this.lblTRAsset.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblTRAsset.Size = new System.Drawing.Size(112, 26);
            this.lblTRAsset.TabIndex = 9;
            this.lblTRAsset.Text = "Asset";
            this.lblTRAsset.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edTRCountry
            // 
            this.edTRCountry.DbController = null;
            this.edTRCountry.DbFieldName = "";
            this.edTRCountry.EditValue = "";
            this.edTRCountry.Location = new System.Drawing.Point(132, 120);
            this.edTRCountry.Name = "edTRCountry";
            this.edTRCountry.Properties.Appearance.Options.UseTextOptions = true;
            this.edTRCountry.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.edTRCountry.Size = new System.Drawing.Size(200, 20);
            this.edTRCountry.TabIndex = 8;
            // 
            // lblTRCountry
            // 
            this.lblTRCountry.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblTRCountry.Appearance.Options.UseBackColor = true;
            this.lblTRCountry.Appearance.Options.UseTextOptions = true;
            this.lblTRCountry.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblTRCountry.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblTRCountry.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblTRCountry.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblTRCountry.Location = new System.Drawing.Point(14, 116);
            this.lblTRCountry.Name = "lblTRCountry";
            this.lblTRCountry.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblTRCountry.Size = new System.Drawing.Size(112, 26);
            this.lblTRCountry.TabIndex = 7;
            this.lblTRCountry.Text = "Country";
            this.lblTRCountry.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edTRDistrict
            // 
            this.edTRDistrict.DbController = null;
            this.edTRDistrict.DbFieldName = "";
            this.edTRDistrict.EditValue = "";
            this.edTRDistrict.Location = new System.Drawing.Point(132, 88);
            this.edTRDistrict.Name = "edTRDistrict";
            this.edTRDistrict.Properties.Appearance.Options.UseTextOptions = true;
            this.edTRDistrict.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.edTRDistrict.Size = new System.Drawing.Size(200, 20);
            this.edTRDistrict.TabIndex = 6;
            // 
            // lblTRDistrict
            // 
            this.lblTRDistrict.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblTRDistrict.Appearance.Options.UseBackColor = true;
            this.lblTRDistrict.Appearance.Options.UseTextOptions = true;
            this.lblTRDistrict.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblTRDistrict.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblTRDistrict.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblTRDistrict.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblTRDistrict.Location = new System.Drawing.Point(14, 84);
            this.lblTRDistrict.Name = "lblTRDistrict";
            this.lblTRDistrict.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblTRDistrict.Size = new System.Drawing.Size(112, 26);
            this.lblTRDistrict.TabIndex = 5;
            this.lblTRDistrict.Text = "District";
            this.lblTRDistrict.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edTRStreet
            // 
            this.edTRStreet.DbController = null;
            this.edTRStreet.DbFieldName = "";
            this.edTRStreet.EditValue = "";
            this.edTRStreet.Location = new System.Drawing.Point(132, 56);
            this.edTRStreet.Name = "edTRStreet";
            this.edTRStreet.Properties.Appearance.Options.UseTextOptions = true;
            this.edTRStreet.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.edTRStreet.Size = new System.Drawing.Size(200, 20);
            this.edTRStreet.TabIndex = 4;
            // 
            // lblTRStreet
            // 
            this.lblTRStreet.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblTRStreet.Appearance.Options.UseBackColor = true;
            this.lblTRStreet.Appearance.Options.UseTextOptions = true;
            this.lblTRStreet.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblTRStreet.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblTRStreet.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblTRStreet.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblTRStreet.Location = new System.Drawing.Point(14, 52);
            this.lblTRStreet.Name = "lblTRStreet";
            this.lblTRStreet.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblTRStreet.Size = new System.Drawing.Size(112, 26);
            this.lblTRStreet.TabIndex = 3;
            this.lblTRStreet.Text = "Street";
            this.lblTRStreet.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edTRCity
            // 
            this.edTRCity.DbController = null;
            this.edTRCity.DbFieldName = "";
            this.edTRCity.EditValue = "";
            this.edTRCity.Location = new System.Drawing.Point(132, 24);
            this.edTRCity.Name = "edTRCity";
            this.edTRCity.Properties.Appearance.Options.UseTextOptions = true;
            this.edTRCity.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.edTRCity.Size = new System.Drawing.Size(200, 20);
            this.edTRCity.TabIndex = 2;
            // 
            // lblTRCity
            // 
            this.lblTRCity.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblTRCity.Appearance.Options.UseBackColor = true;
            this.lblTRCity.Appearance.Options.UseTextOptions = true;
            this.lblTRCity.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblTRCity.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblTRCity.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblTRCity.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblTRCity.Location = new System.Drawing.Point(14, 20);
            this.lblTRCity.Name = "lblTRCity";
            this.lblTRCity.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblTRCity.Size = new System.Drawing.Size(112, 26);
            this.lblTRCity.TabIndex = 1;
            this.lblTRCity.Text = "City";
            this.lblTRCity.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edSurname
            // 
            this.edSurname.DbController = null;
            this.edSurname.DbFieldName = "";
            this.edSurname.EditValue = "";
            this.edSurname.Location = new System.Drawing.Point(130, 50);
            this.edSurname.Name = "edSurname";
            this.edSurname.Properties.Appearance.Options.UseTextOptions = true;
            this.edSurname.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.edSurname.Size = new System.Drawing.Size(200, 20);
            this.edSurname.TabIndex = 4;
            // 
            // edName
            // 
            this.edName.DbController = null;
            this.edName.DbFieldName = "";
            this.edName.EditValue = "";
            this.edName.Location = new System.Drawing.Point(130, 18);
            this.edName.Name = "edName";
            this.edName.Properties.Appearance.Options.UseTextOptions = true;
            this.edName.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.edName.Size = new System.Drawing.Size(200, 20);
            this.edName.TabIndex = 2;
            // 
            // lblSurname
            // 
            this.lblSurname.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblSurname.Appearance.Options.UseBackColor = true;
            this.lblSurname.Appearance.Options.UseTextOptions = true;
            this.lblSurname.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblSurname.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblSurname.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblSurname.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblSurname.Location = new System.Drawing.Point(13, 46);
            this.lblSurname.Name = "lblSurname";
            this.lblSurname.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblSurname.Size = new System.Drawing.Size(112, 26);
            this.lblSurname.TabIndex = 3;
            this.lblSurname.Text = "Surname";
            this.lblSurname.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblName
            // 
            this.lblName.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblName.Appearance.Options.UseBackColor = true;
            this.lblName.Appearance.Options.UseTextOptions = true;
            this.lblName.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblName.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblName.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblName.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblName.Location = new System.Drawing.Point(12, 14);
            this.lblName.Name = "lblName";
            this.lblName.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblName.Size = new System.Drawing.Size(112, 26);
            this.lblName.TabIndex = 1;
            this.lblName.Text = "Name";
            this.lblName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // xrtNonResidentLegalEntity
            // 
            this.xrtNonResidentLegalEntity.Controls.Add(this.xtcLegalData);
            this.xrtNonResidentLegalEntity.Controls.Add(this.edLName);
            this.xrtNonResidentLegalEntity.Controls.Add(this.edLDenomination);
            this.xrtNonResidentLegalEntity.Controls.Add(this.lblLName);
            this.xrtNonResidentLegalEntity.Controls.Add(this.lblLDenomination);
            this.xrtNonResidentLegalEntity.Name = "xrtNonResidentLegalEntity";
            this.xrtNonResidentLegalEntity.Size = new System.Drawing.Size(430, 348);
            this.xrtNonResidentLegalEntity.Text = "Non resident: legal entity";
            // 
            // xtcLegalData
            // 
            this.xtcLegalData.Location = new System.Drawing.Point(12, 90);
            this.xtcLegalData.Name = "xtcLegalData";
            this.xtcLegalData.SelectedTabPage = this.xtraTabPage2;
            this.xtcLegalData.Size = new System.Drawing.Size(400, 252);
            this.xtcLegalData.TabIndex = 5;
            this.xtcLegalData.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.xtraTabPage2,
            this.xtraTabPage3});
            // 
            // xtraTabPage2
            // 
            this.xtraTabPage2.Controls.Add(this.edLCountry);
            this.xtraTabPage2.Controls.Add(this.lblLCountry);
            this.xtraTabPage2.Controls.Add(this.edLDistrict);
            this.xtraTabPage2.Controls.Add(this.lblLDistrict);
            this.xtraTabPage2.Controls.Add(this.edLStreet);
            this.xtraTabPage2.Controls.Add(this.lblLStreet);
            this.xtraTabPage2.Controls.Add(this.edLCity);
            this.xtraTabPage2.Controls.Add(this.lblLCity);
            this.xtraTabPage2.Name = "xtraTabPage2";
            this.xtraTabPage2.Size = new System.Drawing.Size(394, 224);
            this.xtraTabPage2.Text = "Residence";
            // 
            // edLCountry
            // 
            this.edLCountry.DbController = null;
            this.edLCountry.DbFieldName = "";
            this.edLCountry.EditValue = "";
            this.edLCountry.Location = new System.Drawing.Point(132, 120);
            this.edLCountry.Name = "edLCountry";
            this.edLCountry.Properties.Appearance.Options.UseTextOptions = true;
            this.edLCountry.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.edLCountry.Size = new System.Drawing.Size(200, 20);
            this.edLCountry.TabIndex = 8;
            // 
            // lblLCountry
            // 
            this.lblLCountry.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblLCountry.Appearance.Options.UseBackColor = true;
            this.lblLCountry.Appearance.Options.UseTextOptions = true;
            this.lblLCountry.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblLCountry.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblLCountry.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblLCountry.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblLCountry.Location = new System.Drawing.Point(14, 116);
            this.lblLCountry.Name = "lblLCountry";
            this.lblLCountry.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblLCountry.Size = new System.Drawing.Size(112, 26);
            this.lblLCountry.TabIndex = 7;
            this.lblLCountry.Text = "Country";
            this.lblLCountry.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edLDistrict
            // 
            this.edLDistrict.DbController = null;
            this.edLDistrict.DbFieldName = "";
            this.edLDistrict.EditValue = "";
            this.edLDistrict.Location = new System.Drawing.Point(132, 88);
            this.edLDistrict.Name = "edLDistrict";
            this.edLDistrict.Properties.Appearance.Options.UseTextOptions = true;
            this.edLDistrict.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.edLDistrict.Size = new System.Drawing.Size(200, 20);
            this.edLDistrict.TabIndex = 6;
            // 
            // lblLDistrict
            // 
            this.lblLDistrict.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblLDistrict.Appearance.Options.UseBackColor = true;
            this.lblLDistrict.Appearance.Options.UseTextOptions = true;
            this.lblLDistrict.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblLDistrict.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblLDistrict.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblLDistrict.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblLDistrict.Location = new System.Drawing.Point(14, 84);
            this.lblLDistrict.Name = "lblLDistrict";
            this.lblLDistrict.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblLDistrict.Size = new System.Drawing.Size(112, 26);
            this.lblLDistrict.TabIndex = 5;
            this.lblLDistrict.Text = "District";
            this.lblLDistrict.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edLStreet
            // 
            this.edLStreet.DbController = null;
            this.edLStreet.DbFieldName = "";
            this.edLStreet.EditValue = "";
            this.edLStreet.Location = new System.Drawing.Point(132, 56);
            this.edLStreet.Name = "edLStreet";
            this.edLStreet.Properties.Appearance.Options.UseTextOptions = true;
            this.edLStreet.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.edLStreet.Size = new System.Drawing.Size(200, 20);
            this.edLStreet.TabIndex = 4;
            // 
            // lblLStreet
            // 
            this.lblLStreet.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblLStreet.Appearance.Options.UseBackColor = true;
            this.lblLStreet.Appearance.Options.UseTextOptions = true;
            this.lblLStreet.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblLStreet.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblLStreet.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblLStreet.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblLStreet.Location = new System.Drawing.Point(14, 52);
            this.lblLStreet.Name = "lblLStreet";
            this.lblLStreet.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblLStreet.Size = new System.Drawing.Size(112, 26);
            this.lblLStreet.TabIndex = 3;
            this.lblLStreet.Text = "Street";
            this.lblLStreet.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edLCity
            // 
            this.edLCity.DbController = null;
            this.edLCity.DbFieldName = "";
            this.edLCity.EditValue = "";
            this.edLCity.Location = new System.Drawing.Point(132, 24);
            this.edLCity.Name = "edLCity";
            this.edLCity.Properties.Appearance.Options.UseTextOptions = true;
            this.edLCity.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.edLCity.Size = new System.Drawing.Size(200, 20);
            this.edLCity.TabIndex = 2;
            // 
            // lblLCity
            // 
            this.lblLCity.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblLCity.Appearance.Options.UseBackColor = true;
            this.lblLCity.Appearance.Options.UseTextOptions = true;
            this.lblLCity.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblLCity.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblLCity.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblLCity.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblLCity.Location = new System.Drawing.Point(14, 20);
            this.lblLCity.Name = "lblLCity";
            this.lblLCity.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblLCity.Size = new System.Drawing.Size(112, 26);
            this.lblLCity.TabIndex = 1;
            this.lblLCity.Text = "City";
            this.lblLCity.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // xtraTabPage3
            // 
            this.xtraTabPage3.Controls.Add(this.edLAsset);
            this.xtraTabPage3.Controls.Add(this.lblLAsset);
            this.xtraTabPage3.Controls.Add(this.edLTRCountry);
            this.xtraTabPage3.Controls.Add(this.lblLTRCountry);
            this.xtraTabPage3.Controls.Add(this.edLTRDistrict);
            this.xtraTabPage3.Controls.Add(this.lblLTRDistrict);
            this.xtraTabPage3.Controls.Add(this.edLTRStreet);
            this.xtraTabPage3.Controls.Add(this.lblLTRStreet);
            this.xtraTabPage3.Controls.Add(this.edLTRCity);
            this.xtraTabPage3.Controls.Add(this.lblLTRCity);
            this.xtraTabPage3.Name = "xtraTabPage3";
            this.xtraTabPage3.Size = new System.Drawing.Size(394, 224);
            this.xtraTabPage3.Text = "Legal residence";
            // 
            // edLAsset
            // 
            this.edLAsset.DbController = null;
            this.edLAsset.DbFieldName = "";
            this.edLAsset.EditValue = "";
            this.edLAsset.Location = new System.Drawing.Point(132, 152);
            this.edLAsset.Name = "edLAsset";
            this.edLAsset.Properties.Appearance.Options.UseTextOptions = true;
            this.edLAsset.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.edLAsset.Size = new System.Drawing.Size(200, 20);
            this.edLAsset.TabIndex = 10;
            // 
            // lblLAsset
            // 
            this.lblLAsset.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblLAsset.Appearance.Options.UseBackColor = true;
            this.lblLAsset.Appearance.Options.UseTextOptions = true;
            this.lblLAsset.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblLAsset.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblLAsset.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblLAsset.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblLAsset.Location = new System.Drawing.Point(14, 148);
            this.lblLAsset.Name = "lblLAsset";
            this.lblLAsset.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblLAsset.Size = new System.Drawing.Size(112, 26);
            this.lblLAsset.TabIndex = 9;
            this.lblLAsset.Text = "Asset";
            this.lblLAsset.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edLTRCountry
            // 
            this.edLTRCountry.DbController = null;
            this.edLTRCountry.DbFieldName = "";
            this.edLTRCountry.EditValue = "";
            this.edLTRCountry.Location = new System.Drawing.Point(132, 120);
            this.edLTRCountry.Name = "edLTRCountry";
            this.edLTRCountry.Properties.Appearance.Options.UseTextOptions = true;
            this.edLTRCountry.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.edLTRCountry.Size = new System.Drawing.Size(200, 20);
            this.edLTRCountry.TabIndex = 8;
            // 
            // lblLTRCountry
            // 
            this.lblLTRCountry.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblLTRCountry.Appearance.Options.UseBackColor = true;
            this.lblLTRCountry.Appearance.Options.UseTextOptions = true;
            this.lblLTRCountry.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblLTRCountry.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblLTRCountry.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblLTRCountry.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblLTRCountry.Location = new System.Drawing.Point(14, 116);
            this.lblLTRCountry.Name = "lblLTRCountry";
            this.lblLTRCountry.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblLTRCountry.Size = new System.Drawing.Size(112, 26);
            this.lblLTRCountry.TabIndex = 7;
            this.lblLTRCountry.Text = "Country";
            this.lblLTRCountry.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edLTRDistrict
            // 
            this.edLTRDistrict.DbController = null;
            this.edLTRDistrict.DbFieldName = "";
            this.edLTRDistrict.EditValue = "";
            this.edLTRDistrict.Location = new System.Drawing.Point(132, 88);
            this.edLTRDistrict.Name = "edLTRDistrict";
            this.edLTRDistrict.Properties.Appearance.Options.UseTextOptions = true;
            this.edLTRDistrict.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.edLTRDistrict.Size = new System.Drawing.Size(200, 20);
            this.edLTRDistrict.TabIndex = 6;
            // 
            // lblLTRDistrict
            // 
            this.lblLTRDistrict.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblLTRDistrict.Appearance.Options.UseBackColor = true;
            this.lblLTRDistrict.Appearance.Options.UseTextOptions = true;
            this.lblLTRDistrict.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblLTRDistrict.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblLTRDistrict.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblLTRDistrict.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblLTRDistrict.Location = new System.Drawing.Point(14, 84);
            this.lblLTRDistrict.Name = "lblLTRDistrict";
            this.lblLTRDistrict.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblLTRDistrict.Size = new System.Drawing.Size(112, 26);
            this.lblLTRDistrict.TabIndex = 5;
            this.lblLTRDistrict.Text = "District";
            this.lblLTRDistrict.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edLTRStreet
            // 
            this.edLTRStreet.DbController = null;
            this.edLTRStreet.DbFieldName = "";
            this.edLTRStreet.EditValue = "";
            this.edLTRStreet.Location = new System.Drawing.Point(132, 56);
            this.edLTRStreet.Name = "edLTRStreet";
            this.edLTRStreet.Properties.Appearance.Options.UseTextOptions = true;
            this.edLTRStreet.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.edLTRStreet.Size = new System.Drawing.Size(200, 20);
            this.edLTRStreet.TabIndex = 4;
            // 
            // lblLTRStreet
            // 
            this.lblLTRStreet.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblLTRStreet.Appearance.Options.UseBackColor = true;
            this.lblLTRStreet.Appearance.Options.UseTextOptions = true;
            this.lblLTRStreet.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblLTRStreet.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblLTRStreet.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblLTRStreet.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblLTRStreet.Location = new System.Drawing.Point(14, 52);
            this.lblLTRStreet.Name = "lblLTRStreet";
            this.lblLTRStreet.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblLTRStreet.Size = new System.Drawing.Size(112, 26);
            this.lblLTRStreet.TabIndex = 3;
            this.lblLTRStreet.Text = "Street";
            this.lblLTRStreet.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edLTRCity
            // 
            this.edLTRCity.DbController = null;
            this.edLTRCity.DbFieldName = "";
            this.edLTRCity.EditValue = "";
            this.edLTRCity.Location = new System.Drawing.Point(132, 24);
            this.edLTRCity.Name = "edLTRCity";
            this.edLTRCity.Properties.Appearance.Options.UseTextOptions = true;
            this.edLTRCity.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.edLTRCity.Size = new System.Drawing.Size(200, 20);
            this.edLTRCity.TabIndex = 2;
            // 
            // lblLTRCity
            // 
            this.lblLTRCity.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblLTRCity.Appearance.Options.UseBackColor = true;
            this.lblLTRCity.Appearance.Options.UseTextOptions = true;
            this.lblLTRCity.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblLTRCity.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblLTRCity.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblLTRCity.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblLTRCity.Location = new System.Drawing.Point(14, 20);
            this.lblLTRCity.Name = "lblLTRCity";
            this.lblLTRCity.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblLTRCity.Size = new System.Drawing.Size(112, 26);
            this.lblLTRCity.TabIndex = 1;
            this.lblLTRCity.Text = "City";
            this.lblLTRCity.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edLName
            // 
            this.edLName.DbController = null;
            this.edLName.DbFieldName = "";
            this.edLName.EditValue = "";
            this.edLName.Location = new System.Drawing.Point(130, 50);
            this.edLName.Name = "edLName";
            this.edLName.Properties.Appearance.Options.UseTextOptions = true;
            this.edLName.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.edLName.Size = new System.Drawing.Size(200, 20);
            this.edLName.TabIndex = 4;
            // 
            // edLDenomination
            // 
            this.edLDenomination.DbController = null;
            this.edLDenomination.DbFieldName = "";
            this.edLDenomination.EditValue = "";
            this.edLDenomination.Location = new System.Drawing.Point(130, 18);
            this.edLDenomination.Name = "edLDenomination";
            this.edLDenomination.Properties.Appearance.Options.UseTextOptions = true;
            this.edLDenomination.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.edLDenomination.Size = new System.Drawing.Size(200, 20);
            this.edLDenomination.TabIndex = 2;
            // 
            // lblLName
            // 
            this.lblLName.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblLName.Appearance.Options.UseBackColor = true;
            this.lblLName.Appearance.Options.UseTextOptions = true;
            this.lblLName.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblLName.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblLName.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblLName.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblLName.Location = new System.Drawing.Point(12, 46);
            this.lblLName.Name = "lblLName";
            this.lblLName.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblLName.Size = new System.Drawing.Size(112, 26);
            this.lblLName.TabIndex = 3;
            this.lblLName.Text = "Business Name";
            this.lblLName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblLDenomination
            // 
            this.lblLDenomination.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblLDenomination.Appearance.Options.UseBackColor = true;
            this.lblLDenomination.Appearance.Options.UseTextOptions = true;
            this.lblLDenomination.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblLDenomination.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblLDenomination.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblLDenomination.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblLDenomination.Location = new System.Drawing.Point(12, 14);
            this.lblLDenomination.Name = "lblLDenomination";
            this.lblLDenomination.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblLDenomination.Size = new System.Drawing.Size(112, 26);
            this.lblLDenomination.TabIndex = 1;
            this.lblLDenomination.Text = "Denomination";
            this.lblLDenomination.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // chkOnlyInvoiceInformations
            // 
            this.chkOnlyInvoiceInformations.DbController = null;
            this.chkOnlyInvoiceInformations.DbFieldName = null;
            this.chkOnlyInvoiceInformations.Location = new System.Drawing.Point(14, 48);
            this.chkOnlyInvoiceInformations.Name = "chkOnlyInvoiceInformations";
            this.chkOnlyInvoiceInformations.Properties.Caption = "Show only invoice informations";
            this.chkOnlyInvoiceInformations.Size = new System.Drawing.Size(230, 19);
            this.chkOnlyInvoiceInformations.TabIndex = 2;
            this.chkOnlyInvoiceInformations.CheckedChanged += new System.EventHandler(this.chkOnlyInvoiceInformations_CheckedChanged);
            // 
            // CustomerFiscalInfoForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(467, 573);
            this.ControlBox = false;
            this.Controls.Add(this.chkOnlyInvoiceInformations);
            this.Controls.Add(this.gcFiscalInformations);
            this.Controls.Add(this.cbTransactionCustomer);
            this.Controls.Add(this.lblTransactionCustomer);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "CustomerFiscalInfoForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Add customer fiscal informations";
            this.Load += new System.EventHandler(this.CustomerFiscalInfoForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.cbTransactionCustomer.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcFiscalInformations)).EndInit();
            this.gcFiscalInformations.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.xtcFiscalInformations)).EndInit();
            this.xtcFiscalInformations.ResumeLayout(false);
            this.xrtResidents.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.edVATNumber.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edFiscalCode.Properties)).EndInit();
            this.xrtNonResidentIndividual.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.xtcIndividualData)).EndInit();
            this.xtcIndividualData.ResumeLayout(false);
            this.xrtPersonalData.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cbBGender.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edBCountry.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edBDistrict.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edBCity.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.deBDay.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.deBDay.Properties)).EndInit();
            this.xrtResidence.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.edRCountry.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edRDistrict.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edRStreet.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edRCity.Properties)).EndInit();
            this.xrtLegalResidence.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.edTRCompany.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edTRAsset.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edTRCountry.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edTRDistrict.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edTRStreet.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edTRCity.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edSurname.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edName.Properties)).EndInit();
            this.xrtNonResidentLegalEntity.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.xtcLegalData)).EndInit();
            this.xtcLegalData.ResumeLayout(false);
            this.xtraTabPage2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.edLCountry.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edLDistrict.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edLStreet.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edLCity.Properties)).EndInit();
            this.xtraTabPage3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.edLAsset.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edLTRCountry.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edLTRDistrict.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edLTRStreet.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edLTRCity.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edLName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edLDenomination.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkOnlyInvoiceInformations.Properties)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
