namespace QUAVORIX.Admin
{
    partial class OpenShiftForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.cbTills = new QUAVORIX.Admin.Components.DbComboBox();
            this.lblTill = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.btnConfirm = new DevExpress.XtraEditors.SimpleButton();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.grpOperator = new DevExpress.XtraEditors.GroupControl();
            this.lblPassword = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edPassword = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblOperator = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.cbOperators = new QUAVORIX.Admin.Components.DbComboBox();
            ((System.ComponentModel.ISupportInitialize)(this.cbTills.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpOperator)).BeginInit();
            this.grpOperator.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edPassword.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbOperators.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // cbTills
            // 
            this.cbTills.AlphanumericSort = true;
            this.cbTills.ComboFillSql = new string[] {
        "SELECT id,CAST(code AS VARCHAR(30))||\' \'||description",
        "FROM tablename",
        "ORDER BY code"};
            this.cbTills.DbController = null;
            this.cbTills.DbFieldName = null;
            this.cbTills.LabelControl = this.lblTill;
            this.cbTills.Location = new System.Drawing.Point(107, 12);
            this.cbTills.Name = "cbTills";
            this.cbTills.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbTills.Properties.PopupSizeable = true;
            this.cbTills.Size = new System.Drawing.Size(164, 20);
            this.cbTills.TabIndex = 0;
            // 
            // lblTill
            // 
            this.lblTill.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblTill.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblTill.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblTill.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblTill.Location = new System.Drawing.Point(21, 9);
            this.lblTill.Name = "lblTill";
            this.lblTill.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblTill.Size = new System.Drawing.Size(80, 26);
            this.lblTill.TabIndex = 1;
            this.lblTill.Text = "Till";
            this.lblTill.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnConfirm
            // 
            this.btnConfirm.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnConfirm.Location = new System.Drawing.Point(69, 141);
            this.btnConfirm.Name = "btnConfirm";
            this.btnConfirm.Size = new System.Drawing.Size(104, 34);
            this.btnConfirm.TabIndex = 3;
            this.btnConfirm.Text = "Confirm";
            this.btnConfirm.Click += new System.EventHandler(this.btnConfirm_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(179, 141);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(104, 34);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // grpOperator
            // 
            this.grpOperator.Controls.Add(this.lblPassword);
            this.grpOperator.Controls.Add(this.edPassword);
            this.grpOperator.Controls.Add(this.lblOperator);
            this.grpOperator.Controls.Add(this.cbOperators);
            this.grpOperator.Location = new System.Drawing.Point(12, 41);
            this.grpOperator.Name = "grpOperator";
            this.grpOperator.Size = new System.Drawing.Size(271, 86);
            this.grpOperator.TabIndex = 2;
            this.grpOperator.Text = "Operator";
            // 
            // lblPassword
            // 
            this.lblPassword.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblPassword.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblPassword.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblPassword.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblPassword.Location = new System.Drawing.Point(6, 56);
            this.lblPassword.Name = "lblPassword";
            this.lblPassword.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblPassword.Size = new System.Drawing.Size(80, 26);
            this.lblPassword.TabIndex = 2;
            this.lblPassword.Text = "Password";
            this.lblPassword.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edPassword
            // 
            this.edPassword.DbController = null;
            this.edPassword.DbFieldName = null;
            this.edPassword.EditType = QUAVORIX.Admin.Components.TextEditEditTypes.String;
            this.edPassword.LabelControl = this.lblPassword;
            this.edPassword.Location = new System.Drawing.Point(95, 59);
            this.edPassword.Name = "edPassword";
            this.edPassword.Properties.Appearance.Options.UseTextOptions = true;
            this.edPassword.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.edPassword.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.edPassword.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.edPassword.Properties.PasswordChar = '*';
            this.edPassword.Size = new System.Drawing.Size(164, 20);
            this.edPassword.TabIndex = 3;
            // 
            // lblOperator
            // 
            this.lblOperator.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblOperator.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblOperator.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblOperator.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblOperator.Location = new System.Drawing.Point(6, 24);
            this.lblOperator.Name = "lblOperator";
            this.lblOperator.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblOperator.Size = new System.Drawing.Size(80, 26);
            this.lblOperator.TabIndex = 0;
            this.lblOperator.Text = "Code";
            this.lblOperator.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbOperators
            // 
            this.cbOperators.AlphanumericSort = true;
            this.cbOperators.ComboFillSql = new string[] {
        "SELECT id,CAST(code AS VARCHAR(30))||\' \'||description",
        "FROM tablename",
        "ORDER BY code"};
            this.cbOperators.DbController = null;
            this.cbOperators.DbFieldName = null;
            this.cbOperators.Location = new System.Drawing.Point(95, 27);
            this.cbOperators.Name = "cbOperators";
            this.cbOperators.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbOperators.Properties.PopupSizeable = true;
            this.cbOperators.Size = new System.Drawing.Size(164, 20);
            this.cbOperators.TabIndex = 1;
            // 
            // OpenShiftForm
            // 
            this.AcceptButton = this.btnConfirm;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(295, 187);
            this.Controls.Add(this.grpOperator);
            this.Controls.Add(this.lblTill);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnConfirm);
            this.Controls.Add(this.cbTills);
            this.FormAvailability = QUAVORIX.Admin.Components.FormAvailabilityOptions.Standard;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MenuText = "Open new shift";
            this.MinimizeBox = false;
            this.Name = "OpenShiftForm";
            this.RibbonPageGroupName = "Finance";
            this.RibbonPageName = "Shops";
            this.ShowIcon = false;
            this.Text = "Open new shift";
            this.Load += new System.EventHandler(this.OpenShiftForm_Load);
            this.Shown += new System.EventHandler(this.OpenShiftForm_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.cbTills.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpOperator)).EndInit();
            this.grpOperator.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.edPassword.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbOperators.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private QUAVORIX.Admin.Components.DbComboBox cbTills;
        private DevExpress.XtraEditors.SimpleButton btnConfirm;
        private DevExpress.XtraEditors.SimpleButton btnCancel;
        private QUAVORIX.Admin.Components.QUAVORIXLabelControl lblTill;
        private DevExpress.XtraEditors.GroupControl grpOperator;
        private QUAVORIX.Admin.Components.DbTextEdit edPassword;
        private Components.QUAVORIXLabelControl lblOperator;
        private Components.DbComboBox cbOperators;
        private Components.QUAVORIXLabelControl lblPassword;
    }
}
