namespace QUAVORIX.Admin
{
    partial class DbUpdateForm
    {
        /// <summary>
        ///  Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        ///  Clean up any resources being used.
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
        ///  Required method for Designer support - do not modify
        ///  the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DbUpdateForm));
            this.adDbVersionsTab = new QUAVORIX.DbUpdate.AdDbVersionsTab();
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).BeginInit();
            this.pnlControls.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlControls
            // 
            this.pnlControls.Controls.Add(this.adDbVersionsTab);
            this.pnlControls.Location = new System.Drawing.Point(0, 0);
            this.pnlControls.Margin = new System.Windows.Forms.Padding(48, 22, 48, 22);
            this.pnlControls.Size = new System.Drawing.Size(644, 551);
            // 
            // adDbVersionsTab
            // 
            this.adDbVersionsTab.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.adDbVersionsTab.Location = new System.Drawing.Point(5, 5);
            this.adDbVersionsTab.Name = "adDbVersionsTab";
            this.adDbVersionsTab.Size = new System.Drawing.Size(629, 539);
            this.adDbVersionsTab.TabIndex = 0;
            // 
            // DbUpdateForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.ClientSize = new System.Drawing.Size(644, 551);
            this.HideSearchGrid = true;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(48, 22, 48, 22);
            this.MenuText = "Db Update";
            this.MinimumSize = new System.Drawing.Size(629, 539);
            this.Name = "DbUpdateForm";
            this.RibbonBigButton = true;
            this.RibbonPageGroupName = "Tools";
            this.RibbonPageName = "System";
            this.Text = "Db Update";
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).EndInit();
            this.pnlControls.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        protected QUAVORIX.DbUpdate.AdDbVersionsTab adDbVersionsTab;
    }
}
