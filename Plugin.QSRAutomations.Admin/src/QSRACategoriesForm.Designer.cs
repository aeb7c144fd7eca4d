namespace Plugin.QSRAutomations.Admin
{
    partial class QSRACategoriesForm
    {
        private System.ComponentModel.IContainer components = null;
        protected QUAVORIX.Admin.Components.DbTextEdit edCode;
        protected System.Windows.Forms.Label lblCode;
        protected QUAVORIX.Admin.Components.DbTextEdit edDescription;
        protected System.Windows.Forms.Label lblDescription;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.edCode = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblCode = new System.Windows.Forms.Label();
            this.edDescription = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblDescription = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).BeginInit();
            this.pnlControls.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edCode.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDescription.Properties)).BeginInit();
            this.SuspendLayout();

            this.pnlControls.Controls.Add(this.edCode);
            this.pnlControls.Controls.Add(this.edDescription);
            this.pnlControls.Controls.Add(this.lblCode);
            this.pnlControls.Controls.Add(this.lblDescription);
            this.pnlControls.Size = new System.Drawing.Size(582, 481);

            this.dbController.DbTableName = "QSRA_CATEGORIES";
            this.dbController.SearchStatement = new string[] {
                "SELECT id, code, description",
                "FROM qsra_categories",
                "ORDER BY code"};

            this.edCode.DbController = this.dbController;
            this.edCode.DbFieldName = "CODE";
            this.edCode.Label = this.lblCode;
            this.edCode.Location = new System.Drawing.Point(94, 19);
            this.edCode.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.edCode.Name = "edCode";
            this.edCode.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            this.edCode.Size = new System.Drawing.Size(83, 20);
            this.edCode.TabIndex = 13;

            this.lblCode.Location = new System.Drawing.Point(11, 16);
            this.lblCode.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblCode.Name = "lblCode";
            this.lblCode.Size = new System.Drawing.Size(78, 26);
            this.lblCode.TabIndex = 12;
            this.lblCode.Text = "Code";
            this.lblCode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

            this.edDescription.DbController = this.dbController;
            this.edDescription.DbFieldName = "DESCRIPTION";
            this.edDescription.Location = new System.Drawing.Point(94, 46);
            this.edDescription.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.edDescription.Name = "edDescription";
            this.edDescription.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            this.edDescription.Size = new System.Drawing.Size(276, 20);
            this.edDescription.TabIndex = 15;

            this.lblDescription.Location = new System.Drawing.Point(11, 43);
            this.lblDescription.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Size = new System.Drawing.Size(78, 26);
            this.lblDescription.TabIndex = 14;
            this.lblDescription.Text = "Description";
            this.lblDescription.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.ClientSize = new System.Drawing.Size(779, 481);
            this.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.MenuText = "Categories";
            this.MinimumSize = new System.Drawing.Size(723, 488);
            this.Name = "QSRACategoriesForm";
            this.RibbonBigButton = true;
            this.RibbonPageGroupName = "QSR Automations";
            this.RibbonPageName = "Plugins";
            this.Text = "Categories";
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).EndInit();
            this.pnlControls.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.edCode.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDescription.Properties)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
