namespace Plugin.Renranix.Admin
{
    partial class WizardAssortmentsInArticleForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WizardAssortmentsInArticleForm));
            this.cklbShopArticle = new QUAVORIX.Admin.Components.DbBoundCheckedListBox();
            this.cklbPricelistArticle = new QUAVORIX.Admin.Components.DbBoundCheckedListBox();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.btnProcessAssortment = new DevExpress.XtraEditors.SimpleButton();
            this.lblError = new System.Windows.Forms.Label();
            this.lblDescIniz = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // cklbShopArticle
            // 
            this.cklbShopArticle.Caption = "Shops";
            this.cklbShopArticle.DbController = null;
            this.cklbShopArticle.DbFieldName = null;
            this.cklbShopArticle.DbValue = resources.GetObject("cklbShopArticle.DbValue");
            this.cklbShopArticle.Label = null;
            this.cklbShopArticle.LabelControl = null;
            this.cklbShopArticle.ListFillSql = new string[] {
        "SELECT a.id, CAST(a.code AS VARCHAR(30))||\' \'||a.description FROM articles a",
        "WHERE 1<>1 AND a.is_valid = 1 !!VisibilityChildFilter(a.) ORDER BY a.code"};
            this.cklbShopArticle.Location = new System.Drawing.Point(275, 34);
            this.cklbShopArticle.Name = "cklbShopArticle";
            this.cklbShopArticle.Nullable = false;
            this.cklbShopArticle.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.None;
            this.cklbShopArticle.ShowSearchEdit = true;
            this.cklbShopArticle.Size = new System.Drawing.Size(257, 396);
            this.cklbShopArticle.TabIndex = 25;
            // 
            // cklbPricelistArticle
            // 
            this.cklbPricelistArticle.Caption = "Listini in cui l\'articolo ha un prezzo";
            this.cklbPricelistArticle.DbController = null;
            this.cklbPricelistArticle.DbFieldName = null;
            this.cklbPricelistArticle.DbValue = resources.GetObject("cklbPricelistArticle.DbValue");
            this.cklbPricelistArticle.Label = null;
            this.cklbPricelistArticle.LabelControl = null;
            this.cklbPricelistArticle.ListFillSql = new string[] {
        "SELECT a.id, CAST(a.code AS VARCHAR(30))||\' \'||a.description FROM articles a",
        "WHERE 1<>1 AND a.is_valid = 1 !!VisibilityChildFilter(a.) ORDER BY a.code"};
            this.cklbPricelistArticle.Location = new System.Drawing.Point(12, 34);
            this.cklbPricelistArticle.Name = "cklbPricelistArticle";
            this.cklbPricelistArticle.Nullable = false;
            this.cklbPricelistArticle.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.None;
            this.cklbPricelistArticle.ShowSearchEdit = true;
            this.cklbPricelistArticle.Size = new System.Drawing.Size(257, 396);
            this.cklbPricelistArticle.TabIndex = 26;
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(275, 436);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(257, 48);
            this.btnCancel.TabIndex = 35;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnProcessAssortment
            // 
            this.btnProcessAssortment.Location = new System.Drawing.Point(12, 436);
            this.btnProcessAssortment.Name = "btnProcessAssortment";
            this.btnProcessAssortment.Size = new System.Drawing.Size(257, 48);
            this.btnProcessAssortment.TabIndex = 34;
            this.btnProcessAssortment.Text = "Save Selections";
            this.btnProcessAssortment.Click += new System.EventHandler(this.btnProcessAssortment_Click);
            // 
            // lblError
            // 
            this.lblError.AutoSize = true;
            this.lblError.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblError.ForeColor = System.Drawing.Color.DarkRed;
            this.lblError.Location = new System.Drawing.Point(8, 487);
            this.lblError.Name = "lblError";
            this.lblError.Size = new System.Drawing.Size(51, 16);
            this.lblError.TabIndex = 36;
            this.lblError.Text = "label1";
            this.lblError.Visible = false;
            // 
            // lblDescIniz
            // 
            this.lblDescIniz.AutoSize = true;
            this.lblDescIniz.Location = new System.Drawing.Point(9, 9);
            this.lblDescIniz.Name = "lblDescIniz";
            this.lblDescIniz.Size = new System.Drawing.Size(313, 13);
            this.lblDescIniz.TabIndex = 37;
            this.lblDescIniz.Text = "Latricolo verrà associato a tutti i listini per tutti i negozi selezionati.";
            // 
            // WizardAssortmentsInArticleForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(536, 508);
            this.Controls.Add(this.lblDescIniz);
            this.Controls.Add(this.lblError);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnProcessAssortment);
            this.Controls.Add(this.cklbPricelistArticle);
            this.Controls.Add(this.cklbShopArticle);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "WizardAssortmentsInArticleForm";
            this.Text = "WizardAssortmentsInArticleForm";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.WizardAssortmentsInArticleForm_FormClosed);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        protected QUAVORIX.Admin.Components.DbBoundCheckedListBox cklbShopArticle;
        protected QUAVORIX.Admin.Components.DbBoundCheckedListBox cklbPricelistArticle;
        protected DevExpress.XtraEditors.SimpleButton btnCancel;
        protected DevExpress.XtraEditors.SimpleButton btnProcessAssortment;
        private System.Windows.Forms.Label lblError;
        private System.Windows.Forms.Label lblDescIniz;
    }
}
