using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using QUAVORIX.Admin.Components;
using QUAVORIX.Utilities;

namespace QUAVORIX.Admin
{
    /// <summary>
    /// The French certification data (NF525) of the installation: certificate number, software
    /// version and licence code A, as the till shows them.
    /// </summary>
    public class NF525InfoForm : GenericAdminForm
    {
        private readonly LabelControl edNF525Number;
        private readonly LabelControl edQUAVORIXVersion;
        private readonly LabelControl edQUAVORIXLicenseCodA;

        public NF525InfoForm()
        {
            this.edNF525Number = new LabelControl { Name = "edNF525Number", Location = new Point(200, 20) };
            this.edQUAVORIXVersion = new LabelControl { Name = "edQUAVORIXVersion", Location = new Point(200, 50) };
            this.edQUAVORIXLicenseCodA = new LabelControl { Name = "edQUAVORIXLicenseCodA", Location = new Point(200, 80) };
            var btnOK = new SimpleButton { Name = "btnOK", Text = "OK", Location = new Point(245, 115), DialogResult = DialogResult.OK };
            btnOK.Click += (sender, e) => this.Close();
            this.Controls.AddRange(new Control[]
            {
                new LabelControl { Name = "lblNF525CertNumber", Text = "NF525 certificate number", Location = new Point(12, 20) }, this.edNF525Number,
                new LabelControl { Name = "lblQUAVORIXVersion", Text = "QUAVORIX version", Location = new Point(12, 50) }, this.edQUAVORIXVersion,
                new LabelControl { Name = "lblQUAVORIXLicenseCodA", Text = "Licence code A", Location = new Point(12, 80) }, this.edQUAVORIXLicenseCodA,
                btnOK
            });
            this.AcceptButton = btnOK;
            this.ClientSize = new Size(330, 150);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MinimizeBox = this.MaximizeBox = false;
            this.Name = "NF525InfoForm";
            this.MenuText = "NF525 information";
            this.Text = "NF525 information";
            this.RibbonPageName = "System";
            this.RibbonPageGroupName = "Fiscal alert";
            this.Load += this.NF525InfoForm_Load;
        }

        private void NF525InfoForm_Load(object sender, EventArgs e)
        {
            Globals.TranslateForm(this);
            this.edNF525Number.Text = "B" + RSADigitalSignatureFr.FrenchCertificationNumber;
            this.edQUAVORIXVersion.Text = Globals.SoftwareVersion.ToString(3, true);
            object codeA = Globals.Offline ? Admin.LocalDB?.SelectRecord("SELECT code_a FROM ad_license_info2")?["code_a"] : Globals.Server.ExecuteScalar(Globals.DbAlias, "SELECT code_a FROM ad_license_info2");
            // Grouped in fours with '-', as the till shows it ("ABCDEFGHIJ" gives "ABCD-EFGH-IJ").
            this.edQUAVORIXLicenseCodA.Text = System.Text.RegularExpressions.Regex.Replace(SafeConvert.ToString(codeA), "(.{4})(?!$)", "$1-");
        }
    }
}
