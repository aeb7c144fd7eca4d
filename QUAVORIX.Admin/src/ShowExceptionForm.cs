using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using QUAVORIX.Translation;

namespace QUAVORIX.Admin
{
	/// <summary>
	/// Shows the text of an error the trace logged with a dialog.
	/// </summary>
	public class ShowExceptionForm : XtraForm
	{
		private readonly MemoEdit memoMessage;

		public ShowExceptionForm()
		{
			this.memoMessage = new MemoEdit { Dock = DockStyle.Fill };
			this.memoMessage.Properties.ReadOnly = true;
			var btnOK = new SimpleButton { Text = Trl.T("OK"), DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
			this.Controls.Add(this.memoMessage);
			this.Controls.Add(btnOK);
			this.AcceptButton = btnOK;
			this.Text = Trl.T("Error");
			this.Size = new Size(600, 400);
			this.StartPosition = FormStartPosition.CenterScreen;
		}

		public void SetMessage(string message)
		{
			this.memoMessage.Text = message;
		}
	}
}
