using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.Controls;
using QUAVORIX.Admin.Components;

namespace QUAVORIX.App.Plugin.Admin
{
	public class CustomLabelsForm : FormBase
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label lblDescription;
		private System.Windows.Forms.Label lblCode;
		private QUAVORIX.Admin.Components.DbTextEdit tbDescription;
		private QUAVORIX.Admin.Components.DbTextEdit tbCode;

		public CustomLabelsForm()
		{
			InitializeComponent();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}
		
		private void InitializeComponent()
		{
            this.tbCode = new QUAVORIX.Admin.Components.DbTextEdit();
            this.tbCode.Properties.Appearance.Options.UseTextOptions = true;
            this.tbCode.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.lblCode = new System.Windows.Forms.Label();
            this.tbDescription = new QUAVORIX.Admin.Components.DbTextEdit();
            this.tbDescription.Properties.Appearance.Options.UseTextOptions = true;
            this.tbDescription.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblDescription = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).BeginInit();
            this.pnlControls.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tbCode.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbDescription.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlControls
            // 
            this.pnlControls.Controls.Add(this.lblDescription);
            this.pnlControls.Controls.Add(this.lblCode);
            this.pnlControls.Controls.Add(this.tbDescription);
            this.pnlControls.Controls.Add(this.tbCode);
            this.pnlControls.Size = new System.Drawing.Size(687, 561);
            // 
            // dbController
            // 
            this.dbController.DbTableName = "CUSTOM_LABELS";
            this.dbController.SearchStatement = new String[] {
        "select id, description from custom_labels",
        "order by description"};
            // 
            // tbCode
            // 
            this.tbCode.DbController = this.dbController;
            this.tbCode.DbFieldName = "CODE";
            this.tbCode.EditType = QUAVORIX.Admin.Components.TextEditEditTypes.Float;
            this.tbCode.Label = this.lblCode;
            this.tbCode.Location = new System.Drawing.Point(170, 51);
            this.tbCode.Name = "tbCode";
            this.tbCode.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.tbCode.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.tbCode.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            this.tbCode.Size = new System.Drawing.Size(227, 20);
            this.tbCode.TabIndex = 1;
            // 
            // lblCode
            // 
            this.lblCode.AutoSize = true;
            this.lblCode.Location = new System.Drawing.Point(22, 54);
            this.lblCode.Name = "lblCode";
            this.lblCode.Size = new System.Drawing.Size(32, 13);
            this.lblCode.TabIndex = 3;
            this.lblCode.Text = "Code";
            // 
            // tbDescription
            // 
            this.tbDescription.DbController = this.dbController;
            this.tbDescription.DbFieldName = "DESCRIPTION";
            this.tbDescription.Label = this.lblDescription;
            this.tbDescription.Location = new System.Drawing.Point(170, 93);
            this.tbDescription.Name = "tbDescription";
            this.tbDescription.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            this.tbDescription.Size = new System.Drawing.Size(227, 20);
            this.tbDescription.TabIndex = 2;
            // 
            // lblDescription
            // 
            this.lblDescription.AutoSize = true;
            this.lblDescription.Location = new System.Drawing.Point(22, 96);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Size = new System.Drawing.Size(60, 13);
            this.lblDescription.TabIndex = 4;
            this.lblDescription.Text = "Description";
            // 
            // CustomLabelsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.ClientSize = new System.Drawing.Size(884, 561);
            this.MenuText = "Custom Labels";
            this.Name = "CustomLabelsForm";
            this.RibbonPageName = "baseData";
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).EndInit();
            this.pnlControls.ResumeLayout(false);
            this.pnlControls.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tbCode.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbDescription.Properties)).EndInit();
            this.ResumeLayout(false);
        }
	}
}
