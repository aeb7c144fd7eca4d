/*
 * Companies are edited here on a FormBase whose dbController binds each editor to a column of the
 * COMPANIES table, and that controller raises CheckUserInput, handled below. The handler first
 * checks the fiscal code only when the country is Italy, then the email, and returns true only if
 * both checks pass.
 */
using System.Windows.Forms;

using QUAVORIX.Admin.Components;
using QUAVORIX.Core.CommonLogic;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;
using static QUAVORIX.Admin.Admin;

namespace QUAVORIX.Admin
{
    public partial class CompaniesForm : FormBase
    {
        /// <summary>
        /// These editors are created and bound to their table columns in InitializeComponent, so
        /// they are null until the constructor has run.
        /// </summary>
        protected DbTextEdit edCode;
        protected DbTextEdit edDescription;
        protected QUAVORIXLabelControl lblCode;
        protected QUAVORIXLabelControl lblDescription;
        protected QUAVORIXLabelControl lblNotes;
        protected DbTextEdit edNotes1;
        protected DbTextEdit edNotes2;
        protected DbTextEdit edNotes3;
        protected DbTextEdit edAddress3;
        protected DbTextEdit edAddress2;
        protected QUAVORIXLabelControl lblAddress;
        protected DbTextEdit edAddress1;
        protected QUAVORIXLabelControl lblFiscalCode;
        protected DbTextEdit edFiscalCode;
        protected QUAVORIXLabelControl lblEmail;
        protected DbTextEdit edEmail;
        protected QUAVORIXLabelControl lblUrl;
        protected DbTextEdit edUrl;
        protected QUAVORIXLabelControl lblVisibilityCriteria;
        protected QUAVORIXLabelControl lblFiscalVATNumber;
        protected DbTextEdit edFiscalVATNumber;
        protected DbSearchComboBox cbVisibilityCriteria;

        public CompaniesForm()
        {
            InitializeComponent();
        }

        private bool dbController_CheckUserInput()
        {

            // For any other country the Italian checks are skipped and only the email check below
            // applies.
            if (SystemParameters.Country == DbSystemParameters.CountryCodes.IT)
            {
                string msgCF = DbCustomer.CheckItalianCF(edFiscalCode.Text);
                string msgVAT = DbCustomer.CheckItalianVatNumber(edFiscalCode.Text);
                // A warning appears only when the fiscal code text fails both the fiscal-code
                // check and the VAT-number check; if either returns null, the input passes.
                if (msgCF != null && msgVAT != null)
                {
                    string message = "La partita IVA\\" +
                        "codice fiscale non é valida\\" +
                        "o:\n" +
                        "il codice di controllo non corrisponde.";
                    // Choosing OK accepts the value despite the warning and moves on to the email
                    // check, while Cancel rejects the input.
                    if (QUAVORIXMessageBox.Show(this, message, "", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.Cancel)
                    {
                        return false;
                    }
                }
            }
            
            // A blank or whitespace-only email is accepted; only a non-blank one that fails the
            // format check is rejected.
            if (!string.IsNullOrWhiteSpace(edEmail.EditValue.ToString()) && !Email.IsValidEmail(edEmail.EditValue.ToString()))
            {
                QUAVORIXMessageBox.Show(this, Trl.T("The email does not have a valid format."), Trl.T("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            return true;
        }
    }
}
