/*
 * A small dialog that collects one text value in a single editor; when shown modally, Enter or the
 * Find button closes it with OK and Escape or Cancel closes it with Cancel, after which FindText
 * holds the entry.
 */
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.DXErrorProvider;
using QUAVORIX.Translation;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using DevExpress.XtraLayout.Utils;

namespace QUAVORIX.Admin.Components
{
	public class FindDialogForm : DevExpress.XtraEditors.XtraForm
	{		
		private QUAVORIXLabelControl lblFindWhat;
		private DevExpress.XtraEditors.TextEdit edFind;
		private DevExpress.XtraEditors.SimpleButton btnFindNext;
		private DevExpress.XtraEditors.SimpleButton btnCancel;
		private System.ComponentModel.Container components = null;

		public FindDialogForm()
		{
			InitializeComponent();
		}
		
		/// <summary>
		/// Goes straight to the editor, so a value set before showing appears pre-filled.
		/// </summary>
		public string FindText
		{
			set 
			{
				this.edFind.Text = value;
			}
			get
			{
				return this.edFind.Text;
			}
		}

		/// <summary>
		/// Only relabels the controls for line-number entry; the input stays free text, with no
		/// numeric check.
		/// </summary>
		public void SetGotoLineText()
		{
			lblFindWhat.Text = Trl.T("Line number");
			Text = Trl.T("Goto line");
			btnFindNext.Text = Trl.T("Goto line");
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.lblFindWhat = new QUAVORIXLabelControl();
			this.edFind = new DevExpress.XtraEditors.TextEdit();
			this.btnFindNext = new DevExpress.XtraEditors.SimpleButton();
			this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
			this.edFind.Properties.BeginInit();
			this.SuspendLayout();
			// lblFindWhat
			this.lblFindWhat.Appearance.Options.UseTextOptions = true;
			this.lblFindWhat.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.lblFindWhat.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.lblFindWhat.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
			this.lblFindWhat.AutoSizeMode = LabelAutoSizeMode.Horizontal;
			this.lblFindWhat.Location = new System.Drawing.Point(8, 12);
			this.lblFindWhat.Name = "lblFindWhat";
			this.lblFindWhat.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.lblFindWhat.Size = new System.Drawing.Size(64, 28);
			this.lblFindWhat.TabIndex = 0;
			this.lblFindWhat.Text = "Find what:";
            this.lblFindWhat.TextAlign = ContentAlignment.MiddleLeft;
			// edFind
			this.edFind.EditValue = "";
			this.edFind.Location = new System.Drawing.Point(80, 17);
			this.edFind.Name = "edFind";
			this.edFind.Size = new System.Drawing.Size(224, 20);
			this.edFind.TabIndex = 1;
			// btnFindNext
			this.btnFindNext.DialogResult = DialogResult.OK;
			this.btnFindNext.Location = new System.Drawing.Point(320, 9);
			this.btnFindNext.Name = "btnFindNext";
			this.btnFindNext.Size = new System.Drawing.Size(88, 34);
			this.btnFindNext.TabIndex = 2;
			this.btnFindNext.Text = "&Find";
			// btnCancel
			this.btnCancel.DialogResult = DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(320, 52);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(88, 34);
			this.btnCancel.TabIndex = 3;
			this.btnCancel.Text = "&Cancel";
			// FindDialogForm
			this.AcceptButton = this.btnFindNext;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(416, 94);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnFindNext);
			this.Controls.Add(this.edFind);
			this.Controls.Add(this.lblFindWhat);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FindDialogForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Find text";
			this.edFind.Properties.EndInit();
			this.ResumeLayout(false);
		}

	}
}
