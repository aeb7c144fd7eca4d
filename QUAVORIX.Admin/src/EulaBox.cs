using System;
using System.Diagnostics;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace QUAVORIX.Admin
{
	/// <summary>
	/// The end user licence agreement: copyright line, text, and the links when they are to be shown.
	/// The text is read when the box is first shown.
	/// </summary>
	public class EulaBox : XtraUserControl
	{
		private readonly LabelControl lblCopyright;
		private readonly MemoEdit memoEula;
		private readonly LinkLabel lnkEula;
		private readonly LinkLabel lnkThirdParty;

		public EulaBox()
		{
			this.lblCopyright = new LabelControl { Dock = DockStyle.Top, AutoSizeMode = LabelAutoSizeMode.None, Height = 24 };
			this.memoEula = new MemoEdit { Dock = DockStyle.Fill };
			this.memoEula.Properties.ReadOnly = true;
			this.lnkEula = new LinkLabel { Dock = DockStyle.Bottom };
			this.lnkThirdParty = new LinkLabel { Dock = DockStyle.Bottom };
			this.lnkEula.LinkClicked += this.lnk_LinkClicked;
			this.lnkThirdParty.LinkClicked += this.lnk_LinkClicked;
			this.Controls.Add(this.memoEula);
			this.Controls.Add(this.lblCopyright);
			this.Controls.Add(this.lnkEula);
			this.Controls.Add(this.lnkThirdParty);
			this.Load += this.EulaBox_Load;
		}

		private void EulaBox_Load(object sender, EventArgs e)
		{
			this.lblCopyright.Text = EulaData.CopyRightInfo;
			this.memoEula.Text = EulaData.GetEulaText();
			this.lnkEula.Visible = this.lnkThirdParty.Visible = EulaData.ShowEulaUrl;
			this.lnkEula.Text = EulaData.GetEulaUrl();
			this.lnkThirdParty.Text = EulaData.ThirdPartyUrl;
		}

		private void lnk_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			Process.Start(((LinkLabel)sender).Text);
		}
	}
}
