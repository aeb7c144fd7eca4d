namespace QUAVORIX.Admin
{
    partial class CompaniesForm : QUAVORIX.Admin.Components.FormBase
    {
        #region Windows Form Designer generated code

        /// <summary>
        ///  Required method for Designer support - do not modify
        ///  the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CompaniesForm));
            this.edCode = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblCode = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edDescription = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblDescription = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edNotes1 = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblNotes = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edNotes2 = new QUAVORIX.Admin.Components.DbTextEdit();
            this.edNotes3 = new QUAVORIX.Admin.Components.DbTextEdit();
            this.edAddress3 = new QUAVORIX.Admin.Components.DbTextEdit();
            this.edAddress2 = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblAddress = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edAddress1 = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblFiscalCode = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edFiscalCode = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblEmail = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edEmail = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblUrl = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edUrl = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblVisibilityCriteria = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.cbVisibilityCriteria = new QUAVORIX.Admin.Components.DbSearchComboBox();
            this.edFiscalVATNumber = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblFiscalVATNumber = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).BeginInit();
            this.pnlControls.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edCode.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDescription.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edNotes1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edNotes2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edNotes3.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edAddress3.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edAddress2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edAddress1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edFiscalCode.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edEmail.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edUrl.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbVisibilityCriteria.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edFiscalVATNumber.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlControls
            // 
            this.pnlControls.Controls.Add(this.cbVisibilityCriteria);
            this.pnlControls.Controls.Add(this.lblVisibilityCriteria);
            this.pnlControls.Controls.Add(this.lblUrl);
            this.pnlControls.Controls.Add(this.edUrl);
            this.pnlControls.Controls.Add(this.lblEmail);
            this.pnlControls.Controls.Add(this.edEmail);
            this.pnlControls.Controls.Add(this.lblFiscalVATNumber);
            this.pnlControls.Controls.Add(this.edFiscalVATNumber);
            this.pnlControls.Controls.Add(this.lblFiscalCode);
            this.pnlControls.Controls.Add(this.edFiscalCode);
            this.pnlControls.Controls.Add(this.edAddress3);
            this.pnlControls.Controls.Add(this.edAddress2);
            this.pnlControls.Controls.Add(this.lblAddress);
            this.pnlControls.Controls.Add(this.edAddress1);
            this.pnlControls.Controls.Add(this.edNotes3);
            this.pnlControls.Controls.Add(this.edNotes2);
            this.pnlControls.Controls.Add(this.lblNotes);
            this.pnlControls.Controls.Add(this.lblDescription);
            this.pnlControls.Controls.Add(this.lblCode);
            this.pnlControls.Controls.Add(this.edNotes1);
            this.pnlControls.Controls.Add(this.edDescription);
            this.pnlControls.Controls.Add(this.edCode);
            this.pnlControls.Size = new System.Drawing.Size(608, 542);
            // 
            // dbController
            // 
            this.dbController.DbTableName = "COMPANIES";
            this.dbController.SearchColumnNames = new string[] {
        "Code",
        "Description"};
            this.dbController.SearchStatement = new string[] {
        "SELECT id,code,description,!!ReadOnlyVisibility FROM companies ",
        "!!VisibilityChildFilter",
        "ORDER BY code"};
            this.dbController.CheckUserInput += new QUAVORIX.Admin.Components.CheckUserInputEvent(this.dbController_CheckUserInput);
            // 
            // edCode
            // 
            this.edCode.DbController = this.dbController;
            this.edCode.DbFieldName = "CODE";
            this.edCode.LabelControl = this.lblCode;
            this.edCode.Location = new System.Drawing.Point(135, 26);
            this.edCode.Name = "edCode";
            this.edCode.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            this.edCode.Size = new System.Drawing.Size(104, 20);
            this.edCode.TabIndex = 1;
            // 
            // lblCode
            // 
            this.lblCode.Appearance.Options.UseTextOptions = true;
            this.lblCode.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblCode.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblCode.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblCode.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblCode.Location = new System.Drawing.Point(16, 23);
            this.lblCode.Name = "lblCode";
            this.lblCode.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblCode.Size = new System.Drawing.Size(113, 26);
            this.lblCode.TabIndex = 0;
            this.lblCode.Text = "Code";
            this.lblCode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edDescription
            // 
            this.edDescription.DbController = this.dbController;
            this.edDescription.DbFieldName = "DESCRIPTION";
            this.edDescription.LabelControl = this.lblDescription;
            this.edDescription.Location = new System.Drawing.Point(135, 56);
            this.edDescription.Name = "edDescription";
            this.edDescription.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            this.edDescription.Size = new System.Drawing.Size(299, 20);
            this.edDescription.TabIndex = 3;
            // 
            // lblDescription
            // 
            this.lblDescription.Appearance.Options.UseTextOptions = true;
            this.lblDescription.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblDescription.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblDescription.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblDescription.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblDescription.Location = new System.Drawing.Point(16, 53);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblDescription.Size = new System.Drawing.Size(113, 26);
            this.lblDescription.TabIndex = 2;
            this.lblDescription.Text = "Description";
            this.lblDescription.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edNotes1
            // 
            this.edNotes1.DbController = this.dbController;
            this.edNotes1.DbFieldName = "NOTES1";
            this.edNotes1.Location = new System.Drawing.Point(135, 120);
            this.edNotes1.Name = "edNotes1";
            this.edNotes1.Size = new System.Drawing.Size(248, 20);
            this.edNotes1.TabIndex = 7;
            // 
            // lblNotes
            // 
            this.lblNotes.Appearance.Options.UseTextOptions = true;
            this.lblNotes.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblNotes.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblNotes.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblNotes.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblNotes.Location = new System.Drawing.Point(16, 117);
            this.lblNotes.Name = "lblNotes";
            this.lblNotes.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblNotes.Size = new System.Drawing.Size(113, 26);
            this.lblNotes.TabIndex = 6;
            this.lblNotes.Text = "Notes";
            this.lblNotes.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edNotes2
            // 
            this.edNotes2.DbController = this.dbController;
            this.edNotes2.DbFieldName = "NOTES2";
            this.edNotes2.Location = new System.Drawing.Point(135, 145);
            this.edNotes2.Name = "edNotes2";
            this.edNotes2.Size = new System.Drawing.Size(248, 20);
            this.edNotes2.TabIndex = 8;
            // 
            // edNotes3
            // 
            this.edNotes3.DbController = this.dbController;
            this.edNotes3.DbFieldName = "NOTES3";
            this.edNotes3.Location = new System.Drawing.Point(135, 170);
            this.edNotes3.Name = "edNotes3";
            this.edNotes3.Size = new System.Drawing.Size(248, 20);
            this.edNotes3.TabIndex = 9;
            // 
            // edAddress3
            // 
            this.edAddress3.DbController = this.dbController;
            this.edAddress3.DbFieldName = "ADDRESS3";
            this.edAddress3.Location = new System.Drawing.Point(135, 255);
            this.edAddress3.Name = "edAddress3";
            this.edAddress3.Size = new System.Drawing.Size(248, 20);
            this.edAddress3.TabIndex = 13;
            // 
            // edAddress2
            // 
            this.edAddress2.DbController = this.dbController;
            this.edAddress2.DbFieldName = "ADDRESS2";
            this.edAddress2.Location = new System.Drawing.Point(135, 230);
            this.edAddress2.Name = "edAddress2";
            this.edAddress2.Size = new System.Drawing.Size(248, 20);
            this.edAddress2.TabIndex = 12;
            // 
            // lblAddress
            // 
            this.lblAddress.Appearance.Options.UseTextOptions = true;
            this.lblAddress.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblAddress.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblAddress.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblAddress.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblAddress.Location = new System.Drawing.Point(16, 202);
            this.lblAddress.Name = "lblAddress";
            this.lblAddress.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblAddress.Size = new System.Drawing.Size(113, 26);
            this.lblAddress.TabIndex = 10;
            this.lblAddress.Text = "Address";
            this.lblAddress.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edAddress1
            // 
            this.edAddress1.DbController = this.dbController;
            this.edAddress1.DbFieldName = "ADDRESS1";
            this.edAddress1.Location = new System.Drawing.Point(135, 205);
            this.edAddress1.Name = "edAddress1";
            this.edAddress1.Size = new System.Drawing.Size(248, 20);
            this.edAddress1.TabIndex = 11;
            // 
            // lblFiscalCode
            // 
            this.lblFiscalCode.Appearance.Options.UseTextOptions = true;
            this.lblFiscalCode.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblFiscalCode.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblFiscalCode.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblFiscalCode.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblFiscalCode.Location = new System.Drawing.Point(16, 287);
            this.lblFiscalCode.Name = "lblFiscalCode";
            this.lblFiscalCode.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblFiscalCode.Size = new System.Drawing.Size(113, 26);
            this.lblFiscalCode.TabIndex = 14;
            this.lblFiscalCode.Text = "Fiscal code";
            this.lblFiscalCode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edFiscalCode
            // 
            this.edFiscalCode.DbController = this.dbController;
            this.edFiscalCode.DbFieldName = "FISCAL_CODE";
            this.edFiscalCode.LabelControl = this.lblFiscalCode;
            this.edFiscalCode.Location = new System.Drawing.Point(135, 290);
            this.edFiscalCode.Name = "edFiscalCode";
            this.edFiscalCode.Size = new System.Drawing.Size(142, 20);
            this.edFiscalCode.TabIndex = 15;
            // 
            // lblEmail
            // 
            this.lblEmail.Appearance.Options.UseTextOptions = true;
            this.lblEmail.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblEmail.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblEmail.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblEmail.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblEmail.Location = new System.Drawing.Point(16, 317);
            this.lblEmail.Name = "lblEmail";
            this.lblEmail.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblEmail.Size = new System.Drawing.Size(113, 26);
            this.lblEmail.TabIndex = 18;
            this.lblEmail.Text = "Company Email";
            this.lblEmail.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edEmail
            // 
            this.edEmail.DbController = this.dbController;
            this.edEmail.DbFieldName = "EMAIL_ADDRESS";
            this.edEmail.LabelControl = this.lblEmail;
            this.edEmail.Location = new System.Drawing.Point(135, 320);
            this.edEmail.Name = "edEmail";
            this.edEmail.Size = new System.Drawing.Size(248, 20);
            this.edEmail.TabIndex = 19;
            // 
            // lblUrl
            // 
            this.lblUrl.Appearance.Options.UseTextOptions = true;
            this.lblUrl.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblUrl.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblUrl.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblUrl.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblUrl.Location = new System.Drawing.Point(16, 347);
            this.lblUrl.Name = "lblUrl";
            this.lblUrl.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblUrl.Size = new System.Drawing.Size(113, 26);
            this.lblUrl.TabIndex = 20;
            this.lblUrl.Text = "Company Website";
            this.lblUrl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edUrl
            // 
            this.edUrl.DbController = this.dbController;
            this.edUrl.DbFieldName = "URL";
            this.edUrl.LabelControl = this.lblUrl;
            this.edUrl.Location = new System.Drawing.Point(135, 350);
            this.edUrl.Name = "edUrl";
            this.edUrl.Size = new System.Drawing.Size(460, 20);
            this.edUrl.TabIndex = 21;
            // 
            // lblVisibilityCriteria
            // 
            this.lblVisibilityCriteria.Appearance.Options.UseTextOptions = true;
            this.lblVisibilityCriteria.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblVisibilityCriteria.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblVisibilityCriteria.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblVisibilityCriteria.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblVisibilityCriteria.Location = new System.Drawing.Point(16, 83);
            this.lblVisibilityCriteria.Name = "lblVisibilityCriteria";
            this.lblVisibilityCriteria.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblVisibilityCriteria.Size = new System.Drawing.Size(113, 26);
            this.lblVisibilityCriteria.TabIndex = 4;
            this.lblVisibilityCriteria.Text = "Visibility Criteria";
            this.lblVisibilityCriteria.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbVisibilityCriteria
            // 
            this.cbVisibilityCriteria.AlphanumericSort = true;
            this.cbVisibilityCriteria.ComboFillSql = new string[] {
        "SELECT ",
        "visibility_criteria.id,",
        "visibility_criteria.code,",
        "visibility_criteria.description,",
        "  !!ReadOnlyVisibilityTable",
        "FROM visibility_criteria",
        "LEFT OUTER JOIN visibility_categories vc ON ",
        "  visibility_criteria.visibility_category_id = vc.id",
        "WHERE",
        "  COALESCE (vc.apply_customers, 1) = 1",
        "!!VisibilityTableFilter"};
            this.cbVisibilityCriteria.DbController = this.dbController;
            this.cbVisibilityCriteria.DbFieldName = "VISIBILITY_CRITERIA_ID";
            this.cbVisibilityCriteria.EditValue = "";
            this.cbVisibilityCriteria.LabelControl = this.lblVisibilityCriteria;
            this.cbVisibilityCriteria.Location = new System.Drawing.Point(135, 86);
            this.cbVisibilityCriteria.Name = "cbVisibilityCriteria";
            this.cbVisibilityCriteria.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbVisibilityCriteria.Properties.PopupSizeable = true;
            this.cbVisibilityCriteria.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            this.cbVisibilityCriteria.Size = new System.Drawing.Size(299, 20);
            this.cbVisibilityCriteria.TabIndex = 5;
            // 
            // edFiscalVATNumber
            // 
            this.edFiscalVATNumber.DbController = this.dbController;
            this.edFiscalVATNumber.DbFieldName = "FISCAL_VAT_NUMBER";
            this.edFiscalVATNumber.LabelControl = this.lblFiscalVATNumber;
            this.edFiscalVATNumber.Location = new System.Drawing.Point(453, 290);
            this.edFiscalVATNumber.Name = "edFiscalVATNumber";
            this.edFiscalVATNumber.Size = new System.Drawing.Size(142, 20);
            this.edFiscalVATNumber.TabIndex = 17;
            // 
            // lblFiscalVATNumber
            // 
            this.lblFiscalVATNumber.Appearance.Options.UseTextOptions = true;
            this.lblFiscalVATNumber.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.lblFiscalVATNumber.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblFiscalVATNumber.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblFiscalVATNumber.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblFiscalVATNumber.Location = new System.Drawing.Point(294, 287);
            this.lblFiscalVATNumber.Name = "lblFiscalVATNumber";
            this.lblFiscalVATNumber.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblFiscalVATNumber.Size = new System.Drawing.Size(151, 26);
            this.lblFiscalVATNumber.TabIndex = 16;
            this.lblFiscalVATNumber.Text = "VAT number";
            this.lblFiscalVATNumber.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // CompaniesForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.ClientSize = new System.Drawing.Size(805, 542);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MenuText = "Companies";
            this.MinimumSize = new System.Drawing.Size(640, 516);
            this.Name = "CompaniesForm";
            this.RibbonPageGroupName = "Customers";
            this.RibbonPageName = "Environment";
            this.Text = "Companies definition";
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).EndInit();
            this.pnlControls.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.edCode.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDescription.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edNotes1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edNotes2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edNotes3.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edAddress3.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edAddress2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edAddress1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edFiscalCode.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edEmail.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edUrl.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbVisibilityCriteria.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edFiscalVATNumber.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
