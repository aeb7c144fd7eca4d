namespace QUAVORIX.Admin
{
    partial class CommentsForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CommentsForm));
            this.edCode = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblCode = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.lblDescription = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.chkEditable = new QUAVORIX.Admin.Components.DbCheckEdit();
            this.chkSaveComment = new QUAVORIX.Admin.Components.DbCheckEdit();
            this.chkPrintText = new QUAVORIX.Admin.Components.DbCheckEdit();
            this.medDescription = new QUAVORIX.Admin.Components.DbMultiLanguageEdit();
            this.xtcMain = new DevExpress.XtraTab.XtraTabControl();
            this.xtpMain = new DevExpress.XtraTab.XtraTabPage();
            this.cbVisibilityCriteria = new QUAVORIX.Admin.Components.DbSearchComboBox();
            this.lblVisibilityCriteria = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.cbAbcGroup = new QUAVORIX.Admin.Components.DbSearchComboBox();
            this.lblAbcGroup = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).BeginInit();
            this.pnlControls.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edCode.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkEditable.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkSaveComment.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkPrintText.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.medDescription.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xtcMain)).BeginInit();
            this.xtcMain.SuspendLayout();
            this.xtpMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbVisibilityCriteria.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbAbcGroup.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlControls
            // 
            this.pnlControls.Controls.Add(this.xtcMain);
            this.pnlControls.Size = new System.Drawing.Size(587, 483);
            // 
            // dbController
            // 
            this.dbController.DbLanguageTableName = "LAN_COMMENTS";
            this.dbController.DbSearchTableAlias = "C";
            this.dbController.DbTableName = "COMMENTS";
            this.dbController.SearchColumnNames = new string[] {
        "Code",
        "Description"};
            this.dbController.SearchStatement = new string[] {
        "SELECT ",
        "c.id,",
        "c.code,",
        "COALESCE(lol.description, lsl.description, c.description),",
        "!!ReadOnlyVisibility",
        "FROM comments c",
        "LEFT JOIN lan_comments lol ON (lol.field_name = \'DESCRIPTION\' AND lol.language_" +
            "id = !!CurrentLanguageID AND lol.parent_id = c.id)",
        "LEFT JOIN lan_comments lsl ON (lsl.field_name = \'DESCRIPTION\' AND lsl.language_" +
            "id = !!MainLanguageID AND lsl.parent_id = c.id)",
        "WHERE 1=1",
        "!!VisibilityChildFilter",
        "ORDER BY c.code"};
            // 
            // edCode
            // 
            this.edCode.DbController = this.dbController;
            this.edCode.DbFieldName = "CODE";
            this.edCode.LabelControl = this.lblCode;
            this.edCode.Location = new System.Drawing.Point(122, 11);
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
            this.lblCode.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblCode.Location = new System.Drawing.Point(7, 8);
            this.lblCode.Name = "lblCode";
            this.lblCode.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblCode.Size = new System.Drawing.Size(109, 26);
            this.lblCode.TabIndex = 0;
            this.lblCode.Text = "Code";
            this.lblCode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblDescription
            // 
            this.lblDescription.Appearance.Options.UseTextOptions = true;
            this.lblDescription.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblDescription.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblDescription.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblDescription.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblDescription.Location = new System.Drawing.Point(7, 38);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblDescription.Size = new System.Drawing.Size(109, 26);
            this.lblDescription.TabIndex = 2;
            this.lblDescription.Text = "Description";
            this.lblDescription.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // chkEditable
            // 
            this.chkEditable.DbController = this.dbController;
            this.chkEditable.DbFieldName = "EDITABLE";
            this.chkEditable.Location = new System.Drawing.Point(7, 138);
            this.chkEditable.Name = "chkEditable";
            this.chkEditable.Properties.Caption = "Editable";
            this.chkEditable.Size = new System.Drawing.Size(184, 19);
            this.chkEditable.TabIndex = 6;
            // 
            // chkSaveComment
            // 
            this.chkSaveComment.DbController = this.dbController;
            this.chkSaveComment.DbFieldName = "SAVE_COMMENT";
            this.chkSaveComment.Location = new System.Drawing.Point(7, 168);
            this.chkSaveComment.Name = "chkSaveComment";
            this.chkSaveComment.Properties.Caption = "Save in database";
            this.chkSaveComment.Size = new System.Drawing.Size(184, 19);
            this.chkSaveComment.TabIndex = 7;
            // 
            // chkPrintText
            // 
            this.chkPrintText.DbController = this.dbController;
            this.chkPrintText.DbFieldName = "PRINT_TEXT";
            this.chkPrintText.Location = new System.Drawing.Point(7, 198);
            this.chkPrintText.Name = "chkPrintText";
            this.chkPrintText.Properties.Caption = "Print";
            this.chkPrintText.Size = new System.Drawing.Size(184, 19);
            this.chkPrintText.TabIndex = 8;
            // 
            // medDescription
            // 
            this.medDescription.DbController = this.dbController;
            this.medDescription.DbFieldName = "DESCRIPTION";
            this.medDescription.EditValue = "";
            this.medDescription.LabelControl = this.lblDescription;
            this.medDescription.Location = new System.Drawing.Point(122, 41);
            this.medDescription.Name = "medDescription";
            this.medDescription.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            this.medDescription.Size = new System.Drawing.Size(232, 20);
            this.medDescription.TabIndex = 3;
            // 
            // xtcMain
            // 
            this.xtcMain.Location = new System.Drawing.Point(0, 0);
            this.xtcMain.Name = "xtcMain";
            this.xtcMain.SelectedTabPage = this.xtpMain;
            this.xtcMain.ShowTabHeader = DevExpress.Utils.DefaultBoolean.False;
            this.xtcMain.Size = new System.Drawing.Size(589, 486);
            this.xtcMain.TabIndex = 5;
            this.xtcMain.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.xtpMain});
            // 
            // xtpMain
            // 
            this.xtpMain.Controls.Add(this.cbVisibilityCriteria);
            this.xtpMain.Controls.Add(this.lblVisibilityCriteria);
            this.xtpMain.Controls.Add(this.cbAbcGroup);
            this.xtpMain.Controls.Add(this.lblAbcGroup);
            this.xtpMain.Controls.Add(this.lblCode);
            this.xtpMain.Controls.Add(this.medDescription);
            this.xtpMain.Controls.Add(this.edCode);
            this.xtpMain.Controls.Add(this.chkPrintText);
            this.xtpMain.Controls.Add(this.lblDescription);
            this.xtpMain.Controls.Add(this.chkSaveComment);
            this.xtpMain.Controls.Add(this.chkEditable);
            this.xtpMain.Name = "xtpMain";
            this.xtpMain.Size = new System.Drawing.Size(583, 480);
            this.xtpMain.Text = " Main parameters";
            // 
            // cbVisibilityCriteria
            // 
            this.cbVisibilityCriteria.AlphanumericSort = true;
            this.cbVisibilityCriteria.ComboFillSql = new string[] {
        "SELECT ",
        "visibility_criteria.id,",
        "  visibility_criteria.code,",
        "  visibility_criteria.description,",
        "  !!ReadOnlyVisibilityTable",
        "FROM visibility_criteria",
        "LEFT OUTER JOIN visibility_categories vc ON ",
        "  visibility_criteria.visibility_category_id = vc.id",
        "WHERE",
        "  COALESCE (vc.apply_articles, 1) = 1",
        "!!VisibilityTableFilter"};
            this.cbVisibilityCriteria.DbController = this.dbController;
            this.cbVisibilityCriteria.DbFieldName = "VISIBILITY_CRITERIA_ID";
            this.cbVisibilityCriteria.EditValue = "";
            this.cbVisibilityCriteria.EditWidth = 80;
            this.cbVisibilityCriteria.LabelControl = this.lblVisibilityCriteria;
            this.cbVisibilityCriteria.Location = new System.Drawing.Point(122, 74);
            this.cbVisibilityCriteria.Name = "cbVisibilityCriteria";
            this.cbVisibilityCriteria.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbVisibilityCriteria.SearchColumnNames = new string[] {
        "Code",
        "Description"};
            this.cbVisibilityCriteria.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            this.cbVisibilityCriteria.Size = new System.Drawing.Size(309, 20);
            this.cbVisibilityCriteria.TabIndex = 53;
            this.cbVisibilityCriteria.ToOpenFormName = null;
            // 
            // lblVisibilityCriteria
            // 
            this.lblVisibilityCriteria.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblVisibilityCriteria.Appearance.Options.UseBackColor = true;
            this.lblVisibilityCriteria.Appearance.Options.UseTextOptions = true;
            this.lblVisibilityCriteria.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblVisibilityCriteria.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblVisibilityCriteria.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblVisibilityCriteria.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblVisibilityCriteria.Location = new System.Drawing.Point(7, 70);
            this.lblVisibilityCriteria.Name = "lblVisibilityCriteria";
            this.lblVisibilityCriteria.Padding = new System.Windows.Forms.Padding(0, 0, 3, 0);
            this.lblVisibilityCriteria.Size = new System.Drawing.Size(109, 26);
            this.lblVisibilityCriteria.TabIndex = 54;
            this.lblVisibilityCriteria.Text = "Visibility criteria";
            this.lblVisibilityCriteria.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbAbcGroup
            // 
            this.cbAbcGroup.AlphanumericSort = true;
            this.cbAbcGroup.ComboFillSql = new string[] {
        "SELECT ",
        "g.id,",
        "g.code,",
        "COALESCE(lol.description, lsl.description, g.description) ",
        "FROM groups g ",
        "LEFT JOIN lan_groups lol ON (lol.field_name = \'DESCRIPTION\' AND lol.language_id =" +
            " !!CurrentLanguageID AND lol.parent_id = g.id)",
        "LEFT JOIN lan_groups lsl ON (lsl.field_name = \'DESCRIPTION\' AND lsl.language_id =" +
            " !!MainLanguageID AND lsl.parent_id = g.id)",
        "WHERE 1=1",
        "!!VisibilityChildFilter"};
            this.cbAbcGroup.DbController = this.dbController;
            this.cbAbcGroup.DbFieldName = "ABC_GROUP_ID";
            this.cbAbcGroup.EditValue = "";
            this.cbAbcGroup.EditWidth = 80;
            this.cbAbcGroup.LabelControl = this.lblAbcGroup;
            this.cbAbcGroup.Location = new System.Drawing.Point(122, 106);
            this.cbAbcGroup.Name = "cbAbcGroup";
            this.cbAbcGroup.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbAbcGroup.SearchColumnNames = new string[] {
        "Code",
        "Description"};
            this.cbAbcGroup.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            this.cbAbcGroup.Size = new System.Drawing.Size(232, 20);
            this.cbAbcGroup.TabIndex = 5;
            this.cbAbcGroup.ToOpenFormName = "GroupsForm";
            // 
            // lblAbcGroup
            // 
            this.lblAbcGroup.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblAbcGroup.Appearance.Options.UseBackColor = true;
            this.lblAbcGroup.Appearance.Options.UseTextOptions = true;
            this.lblAbcGroup.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblAbcGroup.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblAbcGroup.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblAbcGroup.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblAbcGroup.Location = new System.Drawing.Point(7, 103);
            this.lblAbcGroup.Name = "lblAbcGroup";
            this.lblAbcGroup.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblAbcGroup.Size = new System.Drawing.Size(109, 26);
            this.lblAbcGroup.TabIndex = 4;
            this.lblAbcGroup.Text = "Abc group";
            this.lblAbcGroup.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // CommentsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.ClientSize = new System.Drawing.Size(784, 483);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MenuText = "Comments";
            this.MinimumSize = new System.Drawing.Size(640, 516);
            this.Name = "CommentsForm";
            this.RibbonPageGroupName = "Sale items";
            this.RibbonPageName = "Sale items";
            this.Text = "Article comments definition";
            this.Load += new System.EventHandler(this.CommentsForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).EndInit();
            this.pnlControls.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.edCode.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkEditable.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkSaveComment.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkPrintText.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.medDescription.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xtcMain)).EndInit();
            this.xtcMain.ResumeLayout(false);
            this.xtpMain.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cbVisibilityCriteria.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbAbcGroup.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        protected QUAVORIX.Admin.Components.DbTextEdit edCode;
        protected QUAVORIX.Admin.Components.QUAVORIXLabelControl lblCode;
        protected QUAVORIX.Admin.Components.QUAVORIXLabelControl lblDescription;
        protected QUAVORIX.Admin.Components.DbCheckEdit chkEditable;
        protected QUAVORIX.Admin.Components.DbCheckEdit chkPrintText;
        protected QUAVORIX.Admin.Components.DbCheckEdit chkSaveComment;
        protected QUAVORIX.Admin.Components.DbMultiLanguageEdit medDescription;
        protected DevExpress.XtraTab.XtraTabControl xtcMain;
        protected DevExpress.XtraTab.XtraTabPage xtpMain;
        protected QUAVORIX.Admin.Components.DbSearchComboBox cbAbcGroup;
        protected QUAVORIX.Admin.Components.QUAVORIXLabelControl lblAbcGroup;
        protected QUAVORIX.Admin.Components.DbSearchComboBox cbVisibilityCriteria;
        protected QUAVORIX.Admin.Components.QUAVORIXLabelControl lblVisibilityCriteria;
    }
}
