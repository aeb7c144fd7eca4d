namespace Plugin.QSRAutomations.Admin
{
    partial class DestinationsForm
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

            this.dbController.DbTableName = "QSRA_DESTINATIONS";
            this.dbController.SearchStatement = new string[] {
                "SELECT id, code, description",
                "FROM qsra_destinations",
                "ORDER BY code"};

            this.edCode.DbController = this.dbController;
            this.edCode.DbFieldName = "CODE";
            this.edCode.Label = this.lblCode;
            this.edCode.Location = new System.Drawing.Point(122, 19);
            this.edCode.Name = "edCode";
            this.edCode.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            this.edCode.Size = new System.Drawing.Size(104, 20);
            this.edCode.TabIndex = 9;

            this.lblCode.Location = new System.Drawing.Point(18, 16);
            this.lblCode.Name = "lblCode";
            this.lblCode.Size = new System.Drawing.Size(98, 26);
            this.lblCode.TabIndex = 8;
            this.lblCode.Text = "Code";
            this.lblCode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

            this.edDescription.DbController = this.dbController;
            this.edDescription.DbFieldName = "DESCRIPTION";
            this.edDescription.Location = new System.Drawing.Point(122, 52);
            this.edDescription.Name = "edDescription";
            this.edDescription.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            this.edDescription.Size = new System.Drawing.Size(345, 20);
            this.edDescription.TabIndex = 11;

            this.lblDescription.Location = new System.Drawing.Point(18, 50);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Size = new System.Drawing.Size(98, 25);
            this.lblDescription.TabIndex = 10;
            this.lblDescription.Text = "Description";
            this.lblDescription.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(974, 601);
            this.MenuText = "Destinations";
            this.Name = "DestinationsForm";
            this.RibbonBigButton = true;
            this.RibbonPageGroupName = "QSR Automations";
            this.RibbonPageName = "Plugins";
            this.Text = "Destinations";
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).EndInit();
            this.pnlControls.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.edCode.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDescription.Properties)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
