using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using QUAVORIX.Admin.Components;
using DevExpress.XtraEditors;
using QUAVORIX.DbUpdate;


namespace QUAVORIX.Admin
{
    public partial class ExternalProgramsForm : FormBase
    {
		private QUAVORIXLabelControl lblDescription;
        private QUAVORIXLabelControl lblCode;

        // Input controls
        private DbTextEdit edDescription;
        private DbTextEdit edCode;
		
		private QUAVORIXLabelControl lblProgramPath;
		private DbTextEdit edProgramPath;

		private QUAVORIXLabelControl lblProgramArguments;
		private DbTextEdit edProgramArguments;

		private DbCheckEdit chkWaitClosing;

		private System.ComponentModel.IContainer components = null;
		public ExternalProgramsForm()
		{
			InitializeComponent();
		}
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
				components.Dispose();
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExternalProgramsForm));
			// Declare controls
			this.lblProgramPath = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
			
			this.lblDescription = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.lblCode = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();

            this.edProgramPath = new QUAVORIX.Admin.Components.DbTextEdit();
            this.edDescription = new QUAVORIX.Admin.Components.DbTextEdit();
            this.edCode = new QUAVORIX.Admin.Components.DbTextEdit();

			this.lblProgramArguments = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
			this.edProgramArguments = new QUAVORIX.Admin.Components.DbTextEdit();

			this.chkWaitClosing = new QUAVORIX.Admin.Components.DbCheckEdit();
			
			((System.ComponentModel.ISupportInitialize)(this.pnlControls)).BeginInit();
			this.pnlControls.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.edProgramPath.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.edDescription.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.edCode.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.edProgramArguments.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chkWaitClosing.Properties)).BeginInit();
			this.SuspendLayout();
			
			// Parent control			
			// 
			// pnlControls
			// 
			this.pnlControls.Controls.Add(this.chkWaitClosing);
			this.pnlControls.Controls.Add(this.lblProgramArguments);
			this.pnlControls.Controls.Add(this.edProgramArguments);
			this.pnlControls.Controls.Add(this.lblProgramPath);
			this.pnlControls.Controls.Add(this.lblDescription);
			this.pnlControls.Controls.Add(this.lblCode);
			this.pnlControls.Controls.Add(this.edProgramPath);
			this.pnlControls.Controls.Add(this.edDescription);
			this.pnlControls.Controls.Add(this.edCode);
			this.pnlControls.Margin = new System.Windows.Forms.Padding(4);
			this.pnlControls.Size = new System.Drawing.Size(783, 620);
			this.pnlControls.TabIndex = 0;
        
			// Db controller linkage
			this.dbController.DbTableName = "EXTERNAL_PROGRAMS";
			this.dbController.SearchStatement = new string[] {"SELECT id,code,description",
												"FROM external_programs",
												"ORDER BY code"};
			
			
			// lblProgramPath
			// 
			this.lblProgramPath.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.lblProgramPath.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.lblProgramPath.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			this.lblProgramPath.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
			this.lblProgramPath.Location = new System.Drawing.Point(20, 133);
			this.lblProgramPath.Margin = new System.Windows.Forms.Padding(4);
			this.lblProgramPath.Name = "lblProgramPath";
			this.lblProgramPath.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.lblProgramPath.Size = new System.Drawing.Size(122, 32);
			this.lblProgramPath.TabIndex = 4;
			this.lblProgramPath.Text = "Program path";
			this.lblProgramPath.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			
			// lblDescription
			// 
			this.lblDescription.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.lblDescription.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.lblDescription.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			this.lblDescription.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
			this.lblDescription.Location = new System.Drawing.Point(20, 79);
			this.lblDescription.Margin = new System.Windows.Forms.Padding(4);
			this.lblDescription.Name = "lblDescription";
			this.lblDescription.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.lblDescription.Size = new System.Drawing.Size(122, 32);
			this.lblDescription.TabIndex = 2;
			this.lblDescription.Text = "Description";
			this.lblDescription.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblCode
			// 
			this.lblCode.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.lblCode.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.lblCode.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			this.lblCode.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
			this.lblCode.Location = new System.Drawing.Point(20, 26);
			this.lblCode.Margin = new System.Windows.Forms.Padding(4);
			this.lblCode.Name = "lblCode";
			this.lblCode.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.lblCode.Size = new System.Drawing.Size(122, 32);
			this.lblCode.TabIndex = 0;
			this.lblCode.Text = "Code";
			this.lblCode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			
			
			// 
			// edProgramPath
			// 
			this.edProgramPath.DbController = this.dbController;
			this.edProgramPath.DbFieldName = "PROGRAM_PATH";
			this.edProgramPath.LabelControl = this.lblProgramPath;
			this.edProgramPath.Location = new System.Drawing.Point(150, 138);
			this.edProgramPath.Margin = new System.Windows.Forms.Padding(4);
			this.edProgramPath.Name = "edProgramPath";
			this.edProgramPath.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
			this.edProgramPath.Size = new System.Drawing.Size(570, 22);
			this.edProgramPath.TabIndex = 5;
			// 
			//edDescription
			//
			this.edDescription.DbController = this.dbController;
			this.edDescription.DbFieldName = "DESCRIPTION";
			this.edDescription.LabelControl = this.lblDescription;
			this.edDescription.Location = new System.Drawing.Point(150, 84);
			this.edDescription.Margin = new System.Windows.Forms.Padding(4);
			this.edDescription.Name = "edDescription";
			this.edDescription.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
			this.edDescription.Size = new System.Drawing.Size(310, 22);
			this.edDescription.TabIndex = 3;
            //
			// edCode
			// 
			this.edCode.DbController = this.dbController;
			this.edCode.DbFieldName = "CODE";
			this.edCode.LabelControl = this.lblCode;
			this.edCode.Location = new System.Drawing.Point(150, 31);
			this.edCode.Margin = new System.Windows.Forms.Padding(4);
			this.edCode.Name = "edCode";
			this.edCode.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Equal;
			this.edCode.Size = new System.Drawing.Size(130, 22);
			this.edCode.TabIndex = 1;
			
			// 
			// lblProgramArguments
			// 
			this.lblProgramArguments.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.lblProgramArguments.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.lblProgramArguments.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			this.lblProgramArguments.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
			this.lblProgramArguments.Location = new System.Drawing.Point(20, 187);
			this.lblProgramArguments.Margin = new System.Windows.Forms.Padding(4);
			this.lblProgramArguments.Name = "lblProgramArguments";
			this.lblProgramArguments.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.lblProgramArguments.Size = new System.Drawing.Size(122, 32);
			this.lblProgramArguments.TabIndex = 6;
			this.lblProgramArguments.Text = "Arguments";
			this.lblProgramArguments.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// edProgramArguments
			// 
			this.edProgramArguments.DbController = this.dbController;
			this.edProgramArguments.DbFieldName = "PROGRAM_ARGUMENTS";
			this.edProgramArguments.LabelControl = this.lblProgramArguments;
			this.edProgramArguments.Location = new System.Drawing.Point(150, 192);
			this.edProgramArguments.Margin = new System.Windows.Forms.Padding(4);
			this.edProgramArguments.Name = "edProgramArguments";
			this.edProgramArguments.Size = new System.Drawing.Size(570, 22);
			this.edProgramArguments.TabIndex = 7;
			// 
			// chkWaitClosing
			// 
			this.chkWaitClosing.DbController = this.dbController;
			this.chkWaitClosing.DbFieldName = "WAIT_CLOSING";
			this.chkWaitClosing.DefaultValue = true;
			this.chkWaitClosing.Location = new System.Drawing.Point(20, 245);
			this.chkWaitClosing.Margin = new System.Windows.Forms.Padding(4);
			this.chkWaitClosing.Name = "chkWaitClosing";
			this.chkWaitClosing.Properties.Caption = "Wait program closing";
			this.chkWaitClosing.Size = new System.Drawing.Size(310, 20);
			this.chkWaitClosing.TabIndex = 8;

			// 
			// ExternalProgramsForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(120F, 120F);
			this.ClientSize = new System.Drawing.Size(980, 620);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Margin = new System.Windows.Forms.Padding(4);
			this.MenuText = "External programs";
			this.MinimumSize = new System.Drawing.Size(796, 635);
			this.Name = "ExternalProgramsForm";
			this.RibbonPageGroupName = "Shops";
			this.RibbonPageName = "Shops";
			this.Text = "Till external programs definition";
			((System.ComponentModel.ISupportInitialize)(this.pnlControls)).EndInit();
			this.pnlControls.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.edProgramPath.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.edDescription.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.edCode.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.edProgramArguments.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkWaitClosing.Properties)).EndInit();
			this.ResumeLayout(false);

		}
	}
}
