using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using QUAVORIX.Translation;

namespace QUAVORIX.Admin
{
	/// <summary>
	/// Asks for the one-time password that registers this Admin on the identity service and runs the
	/// registration with it. OK ends the dialog once the registration ran (Result tells how it
	/// went); Abort ends it without registration.
	/// </summary>
	public class OTPForm : XtraForm
	{
		/// <summary>
		/// ad_admins status written on registration.
		/// </summary>
		private const string RegisteredStatus = "8";

		private readonly Func<string, string, (bool registered, string error)> registration;
		private readonly TextEdit edOTP;
		private readonly LabelControl lblError;

		public bool Result { get; private set; }

		public OTPForm(Func<string, string, (bool registered, string error)> registration)
		{
			this.registration = registration;
			var lblOTP = new LabelControl { Text = Trl.T("One-time password for the registration of this Admin:"), Location = new Point(12, 15), AutoSize = true };
			this.edOTP = new TextEdit { Location = new Point(12, 40), Width = 300 };
			this.lblError = new LabelControl { Location = new Point(12, 70), AutoSize = true, ForeColor = Color.Red };
			var btnOK = new SimpleButton { Text = Trl.T("Register"), Location = new Point(156, 100) };
			var btnAbort = new SimpleButton { Text = Trl.T("Abort"), Location = new Point(237, 100), DialogResult = DialogResult.Abort };
			btnOK.Click += this.btnOK_Click;
			this.Controls.AddRange(new Control[] { lblOTP, this.edOTP, this.lblError, btnOK, btnAbort });
			this.AcceptButton = btnOK;
			this.CancelButton = btnAbort;
			this.Text = Trl.T("Registration on the identity service");
			this.ClientSize = new Size(330, 140);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.StartPosition = FormStartPosition.CenterScreen;
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			if (string.IsNullOrWhiteSpace(this.edOTP.Text))
			{
				this.lblError.Text = Trl.T("Enter the one-time password");
				return;
			}
			var result = this.registration(RegisteredStatus, this.edOTP.Text.Trim());
			this.Result = result.registered;
			this.DialogResult = DialogResult.OK;
		}
	}
}
