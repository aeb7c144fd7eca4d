#region Using Directives

using System;
using DevExpress.XtraEditors;
using System.Windows.Forms;
using System.ComponentModel;
using QUAVORIX.Translation;
using QUAVORIX.Admin.Server;

#endregion

namespace QUAVORIX.Admin
{
	public partial class ProgressForm
	{
		private System.ComponentModel.IContainer components;
		private DevExpress.XtraEditors.ProgressBarControl pbProgress;
		private QUAVORIX.Admin.Components.QUAVORIXLabelControl lblMessage;
		private System.ComponentModel.BackgroundWorker bwThread;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			this.pbProgress = new DevExpress.XtraEditors.ProgressBarControl();
			this.lblMessage = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
			this.bwThread = new System.ComponentModel.BackgroundWorker();
			((System.ComponentModel.ISupportInitialize)(this.pbProgress.Properties)).BeginInit();
			this.SuspendLayout();
			// 
			// pbProgress
			// 
			this.pbProgress.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.pbProgress.Location = new System.Drawing.Point(12, 30);
			this.pbProgress.Name = "pbProgress";
			this.pbProgress.Properties.DisplayFormat.FormatString = "0.0\'%\'";
			this.pbProgress.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.pbProgress.Properties.EndColor = System.Drawing.Color.DarkSalmon;
			this.pbProgress.Properties.ShowTitle = true;
			this.pbProgress.Properties.Step = 1;
			this.pbProgress.Size = new System.Drawing.Size(454, 24);
			this.pbProgress.TabIndex = 0;
			// 
			// lblMessage
			// 
			this.lblMessage.AutoEllipsis = true;
			this.lblMessage.Location = new System.Drawing.Point(12, 11);
			this.lblMessage.Name = "lblMessage";
			this.lblMessage.Size = new System.Drawing.Size(454, 16);
			this.lblMessage.TabIndex = 1;
			// 
			// bwThread
			// 
			this.bwThread.WorkerReportsProgress = true;
			this.bwThread.WorkerSupportsCancellation = true;
			this.bwThread.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bwThread_DoWork);
			this.bwThread.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bwThread_RunWorkerCompleted);
			this.bwThread.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.bwThread_ProgressChanged);
			// 
			// ProgressForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(478, 68);
			this.Controls.Add(this.lblMessage);
			this.Controls.Add(this.pbProgress);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "ProgressForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Title";
			this.Shown += new System.EventHandler(this.ProgressForm_Shown);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ProgressForm_FormClosing);
			((System.ComponentModel.ISupportInitialize)(this.pbProgress.Properties)).EndInit();
			this.ResumeLayout(false);
		}

		#endregion
	}
}
