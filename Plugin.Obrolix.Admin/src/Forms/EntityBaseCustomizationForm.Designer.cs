namespace Plugin.Obrolix.Admin.Forms
{
    partial class EntityBaseCustomizationForm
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

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EntityBaseCustomizationForm));
            this.tabShops = new DevExpress.XtraTab.XtraTabControl();
            this.obrolixConfigurationTab = new DevExpress.XtraTab.XtraTabPage();
            this.dbSearchComboBoxWsProfile = new QUAVORIX.Admin.Components.DbSearchComboBox();
            this.quavorixLabelControlWs = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.quavorixLabelControlFilterFieldName = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.quavorixLabelControl2 = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.dbSearchComboBox1 = new QUAVORIX.Admin.Components.DbSearchComboBox();
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).BeginInit();
            this.pnlControls.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tabShops)).BeginInit();
            this.tabShops.SuspendLayout();
            this.obrolixConfigurationTab.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dbSearchComboBoxWsProfile.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dbSearchComboBox1.Properties)).BeginInit();
            this.SuspendLayout();
            //
            // pnlControls
            //
            this.pnlControls.Controls.Add(this.tabShops);
            this.pnlControls.Size = new System.Drawing.Size(682, 561);
            //
            // dbController
            //
            this.dbController.DbTableName = "CONCEPT_STORES";
            //
            // tabShops
            //
            this.tabShops.Location = new System.Drawing.Point(-2, 2);
            this.tabShops.Name = "tabShops";
            this.tabShops.SelectedTabPage = this.obrolixConfigurationTab;
            this.tabShops.Size = new System.Drawing.Size(687, 556);
            this.tabShops.TabIndex = 3;
            this.tabShops.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.obrolixConfigurationTab});
            //
            // obrolixConfigurationTab
            //
            this.obrolixConfigurationTab.Controls.Add(this.quavorixLabelControl2);
            this.obrolixConfigurationTab.Controls.Add(this.dbSearchComboBox1);
            this.obrolixConfigurationTab.Controls.Add(this.dbSearchComboBoxWsProfile);
            this.obrolixConfigurationTab.Controls.Add(this.quavorixLabelControlFilterFieldName);
            this.obrolixConfigurationTab.Controls.Add(this.quavorixLabelControlWs);
            this.obrolixConfigurationTab.Name = "obrolixConfigurationTab";
            this.obrolixConfigurationTab.Size = new System.Drawing.Size(685, 531);
            this.obrolixConfigurationTab.Text = "Obrolix";
            //
            // dbSearchComboBoxWsProfile
            //
            this.dbSearchComboBoxWsProfile.ComboFillSql = new string[] {
        "SELECT id, code, description ",
        "FROM OBROLIX_WS_PROFILES",
        "ORDER BY description"};
            this.dbSearchComboBoxWsProfile.DbController = this.dbController;
            this.dbSearchComboBoxWsProfile.DbFieldName = "OBROLIX_WS_PROFILES";
            this.dbSearchComboBoxWsProfile.EditWidth = 80;
            this.dbSearchComboBoxWsProfile.LabelControl = this.quavorixLabelControlWs;
            this.dbSearchComboBoxWsProfile.Location = new System.Drawing.Point(135, 20);
            this.dbSearchComboBoxWsProfile.Name = "dbSearchComboBoxWsProfile";
            this.dbSearchComboBoxWsProfile.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.dbSearchComboBoxWsProfile.SearchColumnNames = new string[] {
        "Code",
        "Description"};
            this.dbSearchComboBoxWsProfile.Size = new System.Drawing.Size(208, 20);
            this.dbSearchComboBoxWsProfile.TabIndex = 27;
            this.dbSearchComboBoxWsProfile.ToOpenFormName = null;
            //
            // quavorixLabelControlWs
            //
            this.quavorixLabelControlWs.Appearance.Options.UseTextOptions = true;
            this.quavorixLabelControlWs.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.quavorixLabelControlWs.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.quavorixLabelControlWs.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.quavorixLabelControlWs.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
            this.quavorixLabelControlWs.Location = new System.Drawing.Point(6, 23);
            this.quavorixLabelControlWs.Name = "quavorixLabelControlWs";
            this.quavorixLabelControlWs.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.quavorixLabelControlWs.Size = new System.Drawing.Size(123, 14);
            this.quavorixLabelControlWs.TabIndex = 19;
            this.quavorixLabelControlWs.Text = "Web Service profile";
            this.quavorixLabelControlWs.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            //
            // quavorixLabelControlFilterFieldName
            //
            this.quavorixLabelControlFilterFieldName.Appearance.Options.UseTextOptions = true;
            this.quavorixLabelControlFilterFieldName.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.quavorixLabelControlFilterFieldName.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.quavorixLabelControlFilterFieldName.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.quavorixLabelControlFilterFieldName.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
            this.quavorixLabelControlFilterFieldName.Location = new System.Drawing.Point(351, 15);
            this.quavorixLabelControlFilterFieldName.Name = "quavorixLabelControlFilterFieldName";
            this.quavorixLabelControlFilterFieldName.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.quavorixLabelControlFilterFieldName.Size = new System.Drawing.Size(96, 14);
            this.quavorixLabelControlFilterFieldName.TabIndex = 23;
            this.quavorixLabelControlFilterFieldName.Text = "shop_id";
            this.quavorixLabelControlFilterFieldName.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.quavorixLabelControlFilterFieldName.ToolTip = resources.GetString("quavorixLabelControlFilterFieldName.ToolTip");
            this.quavorixLabelControlFilterFieldName.Visible = false;
            //
            // quavorixLabelControl2
            //
            this.quavorixLabelControl2.Appearance.Options.UseTextOptions = true;
            this.quavorixLabelControl2.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.quavorixLabelControl2.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.quavorixLabelControl2.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.quavorixLabelControl2.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
            this.quavorixLabelControl2.Location = new System.Drawing.Point(6, 60);
            this.quavorixLabelControl2.Name = "quavorixLabelControl2";
            this.quavorixLabelControl2.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.quavorixLabelControl2.Size = new System.Drawing.Size(123, 14);
            this.quavorixLabelControl2.TabIndex = 29;
            this.quavorixLabelControl2.Text = "Gift Causal";
            this.quavorixLabelControl2.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            //
            // dbSearchComboBox1
            //
            this.dbSearchComboBox1.ComboFillSql = new string[] {
        "SELECT id, code, description ",
        "FROM article_causals",
        "WHERE causal_type = 1",
        ""};
            this.dbSearchComboBox1.DbController = this.dbController;
            this.dbSearchComboBox1.DbFieldName = "OBROLIX_GIFT_CAUSAL_ID";
            this.dbSearchComboBox1.EditWidth = 80;
            this.dbSearchComboBox1.LabelControl = this.quavorixLabelControl2;
            this.dbSearchComboBox1.Location = new System.Drawing.Point(135, 57);
            this.dbSearchComboBox1.Name = "dbSearchComboBox1";
            this.dbSearchComboBox1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.dbSearchComboBox1.SearchColumnNames = new string[] {
        "Code",
        "Description"};
            this.dbSearchComboBox1.Size = new System.Drawing.Size(308, 20);
            this.dbSearchComboBox1.TabIndex = 28;
            this.dbSearchComboBox1.ToOpenFormName = null;
            //
            // EntityBaseCustomizationForm
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(884, 561);
            this.Name = "EntityBaseCustomizationForm";
            this.Text = "Concept Store";
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).EndInit();
            this.pnlControls.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tabShops)).EndInit();
            this.tabShops.ResumeLayout(false);
            this.obrolixConfigurationTab.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dbSearchComboBoxWsProfile.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dbSearchComboBox1.Properties)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private DevExpress.XtraTab.XtraTabControl tabShops;
        private DevExpress.XtraTab.XtraTabPage obrolixConfigurationTab;
        private QUAVORIX.Admin.Components.QUAVORIXLabelControl quavorixLabelControlWs;
        private QUAVORIX.Admin.Components.QUAVORIXLabelControl quavorixLabelControlFilterFieldName;
        private QUAVORIX.Admin.Components.DbSearchComboBox dbSearchComboBoxWsProfile;
        private QUAVORIX.Admin.Components.QUAVORIXLabelControl quavorixLabelControl2;
        private QUAVORIX.Admin.Components.DbSearchComboBox dbSearchComboBox1;
    }
}
