namespace Plugin.Renranix.Admin
{
    partial class WizardAssortmentsForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WizardAssortmentsForm));
            this.ckAssortmentArticles = new QUAVORIX.Admin.Components.DbBoundCheckedListBox();
            this.cbArticleGroup = new QUAVORIX.Admin.Components.DbSearchComboBox();
            this.cbArticleGroupLetter = new QUAVORIX.Admin.Components.DbComboBox();
            this.lblArticleGroup = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.lblPriceLevelIDToSync = new System.Windows.Forms.Label();
            this.cbPricelevel = new QUAVORIX.Admin.Components.DbSearchComboBox();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.btnProcessAssortment = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.cbArticleGroup.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbArticleGroupLetter.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbPricelevel.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // ckAssortmentArticles
            // 
            this.ckAssortmentArticles.Caption = "Articles";
            this.ckAssortmentArticles.DbController = null;
            this.ckAssortmentArticles.DbFieldName = null;
            this.ckAssortmentArticles.DbValue = resources.GetObject("ckAssortmentArticles.DbValue");
            this.ckAssortmentArticles.Label = null;
            this.ckAssortmentArticles.LabelControl = null;
            this.ckAssortmentArticles.ListFillSql = new string[] {
        "SELECT a.id, CAST(a.code AS VARCHAR(30))||\' \'||a.description FROM articles a",
        "WHERE 1<>1 AND a.is_valid = 1 !!VisibilityChildFilter(a.) ORDER BY a.code"};
            this.ckAssortmentArticles.Location = new System.Drawing.Point(12, 88);
            this.ckAssortmentArticles.Name = "ckAssortmentArticles";
            this.ckAssortmentArticles.Nullable = false;
            this.ckAssortmentArticles.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            this.ckAssortmentArticles.ShowSearchEdit = true;
            this.ckAssortmentArticles.Size = new System.Drawing.Size(347, 396);
            this.ckAssortmentArticles.TabIndex = 23;
            // 
            // cbArticleGroup
            // 
            this.cbArticleGroup.ComboFillSql = new string[] {
        "SELECT id, code, description",
        "FROM groups",
        "ORDER BY code"};
            this.cbArticleGroup.DbController = null;
            this.cbArticleGroup.DbFieldName = null;
            this.cbArticleGroup.DefaultValue = "0";
            this.cbArticleGroup.EditValue = "";
            this.cbArticleGroup.EditWidth = 80;
            this.cbArticleGroup.ExactMatch = false;
            this.cbArticleGroup.Location = new System.Drawing.Point(153, 12);
            this.cbArticleGroup.Name = "cbArticleGroup";
            this.cbArticleGroup.NullDescription = "None";
            this.cbArticleGroup.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbArticleGroup.SearchColumnNames = new string[] {
        "Code",
        "Description"};
            this.cbArticleGroup.Size = new System.Drawing.Size(206, 20);
            this.cbArticleGroup.TabIndex = 28;
            this.cbArticleGroup.ToOpenFormName = null;
            this.cbArticleGroup.EditValueChanged += new System.EventHandler(this.cbArticleGroup_SelectedIndexChanged);
            // 
            // cbArticleGroupLetter
            // 
            this.cbArticleGroupLetter.ComboFillSql = null;
            this.cbArticleGroupLetter.DbController = null;
            this.cbArticleGroupLetter.DbFieldName = null;
            this.cbArticleGroupLetter.DefaultValue = 1;
            this.cbArticleGroupLetter.EditValue = "";
            this.cbArticleGroupLetter.Location = new System.Drawing.Point(113, 12);
            this.cbArticleGroupLetter.Name = "cbArticleGroupLetter";
            this.cbArticleGroupLetter.NullDescription = "";
            this.cbArticleGroupLetter.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbArticleGroupLetter.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(" ", null, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("A", 1, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("B", 2, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("C", 3, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("D", 4, -1)});
            this.cbArticleGroupLetter.Properties.PopupSizeable = true;
            this.cbArticleGroupLetter.Size = new System.Drawing.Size(32, 20);
            this.cbArticleGroupLetter.TabIndex = 27;
            this.cbArticleGroupLetter.SelectedIndexChanged += new System.EventHandler(this.cbArticleGroupLetter_SelectedIndexChanged);
            // 
            // lblArticleGroup
            // 
            this.lblArticleGroup.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblArticleGroup.Appearance.Options.UseBackColor = true;
            this.lblArticleGroup.Appearance.Options.UseTextOptions = true;
            this.lblArticleGroup.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblArticleGroup.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblArticleGroup.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblArticleGroup.Location = new System.Drawing.Point(10, 9);
            this.lblArticleGroup.Name = "lblArticleGroup";
            this.lblArticleGroup.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblArticleGroup.Size = new System.Drawing.Size(96, 26);
            this.lblArticleGroup.TabIndex = 26;
            this.lblArticleGroup.Text = "Articles group:";
            this.lblArticleGroup.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblPriceLevelIDToSync
            // 
            this.lblPriceLevelIDToSync.AutoSize = true;
            this.lblPriceLevelIDToSync.Location = new System.Drawing.Point(7, 55);
            this.lblPriceLevelIDToSync.Name = "lblPriceLevelIDToSync";
            this.lblPriceLevelIDToSync.Size = new System.Drawing.Size(86, 13);
            this.lblPriceLevelIDToSync.TabIndex = 29;
            this.lblPriceLevelIDToSync.Text = "Select Pricelevel";
            // 
            // cbPricelevel
            // 
            this.cbPricelevel.ComboFillSql = new string[] {
        "SELECT id, code, description",
        "FROM pricelevels",
        "WHERE is_on_line =1",
        "ORDER BY code"};
            this.cbPricelevel.DbController = null;
            this.cbPricelevel.DbFieldName = null;
            this.cbPricelevel.DefaultValue = "0";
            this.cbPricelevel.EditValue = "";
            this.cbPricelevel.EditWidth = 80;
            this.cbPricelevel.ExactMatch = false;
            this.cbPricelevel.Location = new System.Drawing.Point(109, 48);
            this.cbPricelevel.Name = "cbPricelevel";
            this.cbPricelevel.NullDescription = "All";
            this.cbPricelevel.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbPricelevel.SearchColumnNames = new string[] {
        "Code",
        "Description"};
            this.cbPricelevel.Size = new System.Drawing.Size(250, 20);
            this.cbPricelevel.TabIndex = 31;
            this.cbPricelevel.ToOpenFormName = null;
            this.cbPricelevel.EditValueChanged += new System.EventHandler(this.cbPricelevel_EditValueChanged);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(254, 490);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(105, 32);
            this.btnCancel.TabIndex = 33;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnProcessAssortment
            // 
            this.btnProcessAssortment.Location = new System.Drawing.Point(10, 490);
            this.btnProcessAssortment.Name = "btnProcessAssortment";
            this.btnProcessAssortment.Size = new System.Drawing.Size(238, 32);
            this.btnProcessAssortment.TabIndex = 32;
            this.btnProcessAssortment.Text = "Save Selections";
            this.btnProcessAssortment.Click += new System.EventHandler(this.btnProcessAssortment_Click);
            // 
            // WizardAssortmentsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(370, 533);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnProcessAssortment);
            this.Controls.Add(this.cbPricelevel);
            this.Controls.Add(this.lblPriceLevelIDToSync);
            this.Controls.Add(this.cbArticleGroup);
            this.Controls.Add(this.cbArticleGroupLetter);
            this.Controls.Add(this.lblArticleGroup);
            this.Controls.Add(this.ckAssortmentArticles);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "WizardAssortmentsForm";
            this.Text = "Wizard Articles Assortments ";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.WizardAssortmentsForm_FormClosed);
            ((System.ComponentModel.ISupportInitialize)(this.cbArticleGroup.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbArticleGroupLetter.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbPricelevel.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        protected QUAVORIX.Admin.Components.DbBoundCheckedListBox ckAssortmentArticles;
        private QUAVORIX.Admin.Components.DbSearchComboBox cbArticleGroup;
        private QUAVORIX.Admin.Components.DbComboBox cbArticleGroupLetter;
        private QUAVORIX.Admin.Components.QUAVORIXLabelControl lblArticleGroup;
        private System.Windows.Forms.Label lblPriceLevelIDToSync;
        private QUAVORIX.Admin.Components.DbSearchComboBox cbPricelevel;
        protected DevExpress.XtraEditors.SimpleButton btnCancel;
        protected DevExpress.XtraEditors.SimpleButton btnProcessAssortment;
    }
}
