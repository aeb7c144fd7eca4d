/*
 * Edits scheduling parameters stored in REPORT_SS_PARAMS. dbController binds the SMTP-settings
 * combo, the subject editor and the attachment editor to their columns, and labels show the
 * available bracketed parameters with an example. Insert, delete, search and clean toolbar actions
 * are turned off, and multiple selection is disabled.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using QUAVORIX.Admin.Components;
using DevExpress.XtraEditors;
using QUAVORIX.Utilities;

namespace QUAVORIX.Admin
{
    public class ReportSchedulingParametersForm : FormBase
    {
        private QUAVORIXLabelControl lblSmtpPort;
        private GroupControl grpEmailParameters;
        protected DbTextEdit edAttachment;
        protected QUAVORIXLabelControl lblAttachment;
        protected DbTextEdit edSubject;
        protected QUAVORIXLabelControl lblSubject;
        protected QUAVORIXLabelControl label1;
        protected QUAVORIXLabelControl lblInfo1;
        protected QUAVORIXLabelControl label2;
        protected QUAVORIXLabelControl label3;
        protected DbSearchComboBox cbSmtpSettings;
        protected QUAVORIXLabelControl lblSmtpSettings;
        private System.ComponentModel.IContainer components;

        public ReportSchedulingParametersForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Disposes the designer container only on an explicit dispose and only when one exists,
        /// then lets the base form clean up.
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
        /// Layout and initialization are suspended for every container first and resumed only after
        /// all controls are added and configured.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReportSchedulingParametersForm));
            this.lblSmtpPort = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.grpEmailParameters = new DevExpress.XtraEditors.GroupControl();
            this.label3 = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.label2 = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.label1 = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.lblInfo1 = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edAttachment = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblAttachment = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edSubject = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblSubject = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.cbSmtpSettings = new QUAVORIX.Admin.Components.DbSearchComboBox();
            this.lblSmtpSettings = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).BeginInit();
            this.pnlControls.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grpEmailParameters)).BeginInit();
            this.grpEmailParameters.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edAttachment.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edSubject.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbSmtpSettings.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlControls
            // 
            this.pnlControls.Controls.Add(this.cbSmtpSettings);
            this.pnlControls.Controls.Add(this.lblSmtpSettings);
            this.pnlControls.Controls.Add(this.grpEmailParameters);
            this.pnlControls.Controls.Add(this.lblSmtpPort);
            this.pnlControls.Location = new System.Drawing.Point(0, 0);
            this.pnlControls.Size = new System.Drawing.Size(785, 546);
            this.pnlControls.TabIndex = 0;
            // 
            // dbController
            // 
            this.dbController.DbTableName = "REPORT_SS_PARAMS";
            this.dbController.MultipleSelection = false;
            // 
            // lblSmtpPort
            // 
            this.lblSmtpPort.Appearance.Options.UseTextOptions = true;
            this.lblSmtpPort.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.lblSmtpPort.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblSmtpPort.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblSmtpPort.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblSmtpPort.Location = new System.Drawing.Point(459, 57);
            this.lblSmtpPort.Name = "lblSmtpPort";
            this.lblSmtpPort.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblSmtpPort.Size = new System.Drawing.Size(103, 26);
            this.lblSmtpPort.TabIndex = 6;
            this.lblSmtpPort.Text = "SMTP Port";
            this.lblSmtpPort.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // grpEmailParameters
            // 
            this.grpEmailParameters.Controls.Add(this.label3);
            this.grpEmailParameters.Controls.Add(this.label2);
            this.grpEmailParameters.Controls.Add(this.label1);
            this.grpEmailParameters.Controls.Add(this.lblInfo1);
            this.grpEmailParameters.Controls.Add(this.edAttachment);
            this.grpEmailParameters.Controls.Add(this.lblAttachment);
            this.grpEmailParameters.Controls.Add(this.edSubject);
            this.grpEmailParameters.Controls.Add(this.lblSubject);
            this.grpEmailParameters.Location = new System.Drawing.Point(12, 59);
            this.grpEmailParameters.Name = "grpEmailParameters";
            this.grpEmailParameters.Size = new System.Drawing.Size(760, 168);
            this.grpEmailParameters.TabIndex = 9;
            this.grpEmailParameters.Text = "Email / Attachment parameters";
            // 
            // label3
            // 
            this.label3.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.label3.Appearance.Options.UseBackColor = true;
            this.label3.Appearance.Options.UseTextOptions = true;
            this.label3.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.label3.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.label3.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.label3.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.label3.Location = new System.Drawing.Point(199, 31);
            this.label3.Name = "label3";
            this.label3.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.label3.Size = new System.Drawing.Size(497, 26);
            this.label3.TabIndex = 1;
            this.label3.Text = "report_name, shop_desc, params_name";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label2
            // 
            this.label2.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.label2.Appearance.Options.UseBackColor = true;
            this.label2.Appearance.Options.UseTextOptions = true;
            this.label2.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.label2.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.label2.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.label2.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.label2.Location = new System.Drawing.Point(199, 58);
            this.label2.Name = "label2";
            this.label2.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.label2.Size = new System.Drawing.Size(497, 26);
            this.label2.TabIndex = 3;
            this.label2.Text = "Report [report_name] - Shop [shop_desc] - Parameters set [params_name]";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label1
            // 
            this.label1.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.label1.Appearance.Options.UseBackColor = true;
            this.label1.Appearance.Options.UseTextOptions = true;
            this.label1.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.label1.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.label1.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.label1.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.label1.Location = new System.Drawing.Point(13, 58);
            this.label1.Name = "label1";
            this.label1.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.label1.Size = new System.Drawing.Size(180, 26);
            this.label1.TabIndex = 2;
            this.label1.Text = "Usage example:";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblInfo1
            // 
            this.lblInfo1.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblInfo1.Appearance.Options.UseBackColor = true;
            this.lblInfo1.Appearance.Options.UseTextOptions = true;
            this.lblInfo1.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblInfo1.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblInfo1.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblInfo1.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblInfo1.Location = new System.Drawing.Point(13, 31);
            this.lblInfo1.Name = "lblInfo1";
            this.lblInfo1.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblInfo1.Size = new System.Drawing.Size(180, 26);
            this.lblInfo1.TabIndex = 0;
            this.lblInfo1.Text = "Available parameters:";
            this.lblInfo1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edAttachment
            // 
            this.edAttachment.DbController = this.dbController;
            this.edAttachment.DbFieldName = "ATTACHMENT_NAME";
            this.edAttachment.LabelControl = this.lblAttachment;
            this.edAttachment.Location = new System.Drawing.Point(116, 125);
            this.edAttachment.Name = "edAttachment";
            this.edAttachment.Properties.MaxLength = 30;
            this.edAttachment.Size = new System.Drawing.Size(580, 20);
            this.edAttachment.TabIndex = 7;
            // 
            // lblAttachment
            // 
            this.lblAttachment.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblAttachment.Appearance.Options.UseBackColor = true;
            this.lblAttachment.Appearance.Options.UseTextOptions = true;
            this.lblAttachment.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblAttachment.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblAttachment.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblAttachment.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblAttachment.Location = new System.Drawing.Point(13, 122);
            this.lblAttachment.Name = "lblAttachment";
            this.lblAttachment.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblAttachment.Size = new System.Drawing.Size(100, 26);
            this.lblAttachment.TabIndex = 6;
            this.lblAttachment.Text = "Attachment name";
            this.lblAttachment.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edSubject
            // 
            this.edSubject.DbController = this.dbController;
            this.edSubject.DbFieldName = "EMAIL_SUBJECT";
            this.edSubject.LabelControl = this.lblSubject;
            this.edSubject.Location = new System.Drawing.Point(116, 95);
            this.edSubject.Name = "edSubject";
            this.edSubject.Properties.MaxLength = 30;
            this.edSubject.Size = new System.Drawing.Size(580, 20);
            this.edSubject.TabIndex = 5;
            // 
            // lblSubject
            // 
            this.lblSubject.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblSubject.Appearance.Options.UseBackColor = true;
            this.lblSubject.Appearance.Options.UseTextOptions = true;
            this.lblSubject.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblSubject.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblSubject.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblSubject.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblSubject.Location = new System.Drawing.Point(13, 92);
            this.lblSubject.Name = "lblSubject";
            this.lblSubject.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblSubject.Size = new System.Drawing.Size(100, 26);
            this.lblSubject.TabIndex = 4;
            this.lblSubject.Text = "Subject text";
            this.lblSubject.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbSmtpSettings
            // 
            this.cbSmtpSettings.AlphanumericSort = true;
            this.cbSmtpSettings.ComboFillSql = new string[] {
        "SELECT ",
        "s.id,",
        "s.code,",
        "s.description,",
        "FROM smtp_settings s"};
            this.cbSmtpSettings.DbController = this.dbController;
            this.cbSmtpSettings.DbFieldName = "SMTP_SETTINGS_ID";
            this.cbSmtpSettings.EditWidth = 80;
            this.cbSmtpSettings.LabelControl = this.lblSmtpSettings;
            this.cbSmtpSettings.Location = new System.Drawing.Point(128, 21);
            this.cbSmtpSettings.Name = "cbSmtpSettings";
            this.cbSmtpSettings.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbSmtpSettings.SearchColumnNames = new string[] {
        "Code",
        "Description"};
            this.cbSmtpSettings.Size = new System.Drawing.Size(368, 20);
            this.cbSmtpSettings.TabIndex = 31;
            this.cbSmtpSettings.ToOpenFormName = null;
            // 
            // lblSmtpSettings
            // 
            this.lblSmtpSettings.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblSmtpSettings.Appearance.Options.UseBackColor = true;
            this.lblSmtpSettings.Appearance.Options.UseTextOptions = true;
            this.lblSmtpSettings.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblSmtpSettings.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblSmtpSettings.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblSmtpSettings.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblSmtpSettings.Location = new System.Drawing.Point(12, 15);
            this.lblSmtpSettings.Name = "lblSmtpSettings";
            this.lblSmtpSettings.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblSmtpSettings.Size = new System.Drawing.Size(114, 29);
            this.lblSmtpSettings.TabIndex = 30;
            this.lblSmtpSettings.Text = "SMTP Settings";
            this.lblSmtpSettings.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ReportSchedulingParametersForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.ClientSize = new System.Drawing.Size(785, 546);
            this.EnableToolbarClean = false;
            this.EnableToolbarDelete = false;
            this.EnableToolbarInsert = false;
            this.EnableToolbarSearch = false;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MenuText = "Scheduling parameters";
            this.MinimumSize = new System.Drawing.Size(640, 517);
            this.Name = "ReportSchedulingParametersForm";
            this.RibbonBigButton = true;
            this.RibbonButtonGroupName = "Report scheduling service";
            this.RibbonPageGroupName = "Report scheduling service";
            this.RibbonPageName = "Scheduler";
            this.RelativeRibbonPageGroupName = "Scheduling";
            this.RelativeItemPosition = QUAVORIX.Admin.Components.RelativeItemPositionStyle.Before;
            this.Text = "Report sched. service parameters";
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).EndInit();
            this.pnlControls.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grpEmailParameters)).EndInit();
            this.grpEmailParameters.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.edAttachment.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edSubject.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbSmtpSettings.Properties)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
