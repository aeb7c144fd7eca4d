namespace QUAVORIX.Admin
{
    public class TransactionCausalsForm : QUAVORIX.Admin.Components.FormBase
    {
        protected QUAVORIX.Admin.Components.DbCheckEdit chkCommentRequired;
        protected QUAVORIX.Admin.Components.DbCheckEdit chkInStatistics;
      protected QUAVORIX.Admin.Components.QUAVORIXLabelControl lblCode;
      protected QUAVORIX.Admin.Components.DbTextEdit edCode;

      protected QUAVORIX.Admin.Components.QUAVORIXLabelControl lblDescription;
      protected QUAVORIX.Admin.Components.DbMultiLanguageEdit medDescription;
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    public TransactionCausalsForm()
        {
            InitializeComponent();
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
      if(disposing && ( components != null ) )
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TransactionCausalsForm));
            this.chkCommentRequired = new QUAVORIX.Admin.Components.DbCheckEdit();
            this.chkInStatistics = new QUAVORIX.Admin.Components.DbCheckEdit();
            this.lblCode = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edCode = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblDescription = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.medDescription = new QUAVORIX.Admin.Components.DbMultiLanguageEdit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).BeginInit();
            this.pnlControls.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkCommentRequired.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkInStatistics.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edCode.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.medDescription.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlControls
            // 
            this.pnlControls.Controls.Add(this.medDescription);
            this.pnlControls.Controls.Add(this.lblDescription);
            this.pnlControls.Controls.Add(this.edCode);
            this.pnlControls.Controls.Add(this.lblCode);
            this.pnlControls.Controls.Add(this.chkInStatistics);
            this.pnlControls.Controls.Add(this.chkCommentRequired);
            this.pnlControls.Size = new System.Drawing.Size(587, 496);
            this.pnlControls.TabIndex = 0;
            // 
            // dbController
            // 
            this.dbController.DbLanguageTableName = "LAN_TRANSACTION_CAUSALS";
            this.dbController.DbSearchTableAlias = "TC";
            this.dbController.DbTableName = "TRANSACTION_CAUSALS";
            this.dbController.SearchStatement = new string[] {
        "SELECT ",
        "tc.id,",
        "tc.code,",
        "COALESCE(lol.description, lsl.description, tc.description) ",
        "FROM transaction_causals tc ",
        "LEFT JOIN lan_transaction_causals lol ON (lol.field_name = \'DESCRIPTION\' AND lo" +
            "l.language_id = !!CurrentLanguageID AND lol.parent_id = tc.id)",
        "LEFT JOIN lan_transaction_causals lsl ON (lsl.field_name = \'DESCRIPTION\' AND lsl" +
            ".language_id = !!MainLanguageID AND lsl.parent_id = tc.id)",
        "WHERE 1=1",
        "ORDER BY tc.code"};
            // 
            // chkCommentRequired
            // 
            this.chkCommentRequired.DbController = this.dbController;
            this.chkCommentRequired.DbFieldName = "COMMENT_REQUIRED";
            this.chkCommentRequired.Location = new System.Drawing.Point(16, 105);
            this.chkCommentRequired.Name = "chkCommentRequired";
            this.chkCommentRequired.Properties.Caption = "Comment required";
            this.chkCommentRequired.Size = new System.Drawing.Size(160, 19);
            this.chkCommentRequired.TabIndex = 4;
            // 
            // chkInStatistics
            // 
            this.chkInStatistics.DbController = this.dbController;
            this.chkInStatistics.DbFieldName = "IN_STATISTICS";
            this.chkInStatistics.DefaultValue = true;
            this.chkInStatistics.Location = new System.Drawing.Point(16, 148);
            this.chkInStatistics.Name = "chkInStatistics";
            this.chkInStatistics.Properties.Caption = "Include transaction in turnover";
            this.chkInStatistics.Size = new System.Drawing.Size(240, 19);
            this.chkInStatistics.TabIndex = 5;
            // 
            // lblCode
            // 
            this.lblCode.Appearance.Options.UseTextOptions = true;
            this.lblCode.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblCode.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblCode.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblCode.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblCode.Location = new System.Drawing.Point(16, 16);
            this.lblCode.Name = "lblCode";
            this.lblCode.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblCode.Size = new System.Drawing.Size(96, 26);
            this.lblCode.TabIndex = 0;
            this.lblCode.Text = "Code";
            this.lblCode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edCode
            // 
            this.edCode.DbController = this.dbController;
            this.edCode.DbFieldName = "CODE";
            this.edCode.LabelControl = this.lblCode;
            this.edCode.Location = new System.Drawing.Point(120, 19);
            this.edCode.Name = "edCode";
            this.edCode.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            this.edCode.Size = new System.Drawing.Size(104, 20);
            this.edCode.TabIndex = 1;
            // 
            // lblDescription
            // 
            this.lblDescription.Appearance.Options.UseTextOptions = true;
            this.lblDescription.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblDescription.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblDescription.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblDescription.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblDescription.Location = new System.Drawing.Point(16, 59);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblDescription.Size = new System.Drawing.Size(96, 26);
            this.lblDescription.TabIndex = 2;
            this.lblDescription.Text = "Description";
            this.lblDescription.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // medDescription
            // 
            this.medDescription.DbController = this.dbController;
            this.medDescription.DbFieldName = "DESCRIPTION";
            this.medDescription.EditValue = "";
            this.medDescription.LabelControl = this.lblDescription;
            this.medDescription.Location = new System.Drawing.Point(120, 62);
            this.medDescription.Name = "medDescription";
            this.medDescription.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            this.medDescription.Size = new System.Drawing.Size(248, 20);
            this.medDescription.TabIndex = 3;
            // 
            // TransactionCausalsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.ClientSize = new System.Drawing.Size(784, 496);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MenuText = "Transaction Causals";
            this.MinimumSize = new System.Drawing.Size(640, 517);
            this.Name = "TransactionCausalsForm";
            this.RibbonPageGroupName = "Settlements";
            this.RibbonPageName = "Sale items";
            this.Text = "Transaction causals definition";
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).EndInit();
            this.pnlControls.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chkCommentRequired.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkInStatistics.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edCode.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.medDescription.Properties)).EndInit();
            this.ResumeLayout(false);

        }

    #endregion
        }
}
