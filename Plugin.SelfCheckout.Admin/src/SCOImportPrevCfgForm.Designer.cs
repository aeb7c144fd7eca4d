namespace Plugin.SelfCheckout.Admin
{
    partial class SCOImportPrevCfgForm
    {
        /// <summary>
        ///   Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        ///   Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Komponenten-Designer generierter Code

        /// <summary>
        ///   Erforderliche Methode für die Designerunterstützung.
        ///   Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnClose = new DevExpress.XtraEditors.SimpleButton();
            this.btnRefresh = new DevExpress.XtraEditors.SimpleButton();
            this.btnSelectAll = new DevExpress.XtraEditors.SimpleButton();
            this.btnUnselectAll = new DevExpress.XtraEditors.SimpleButton();
            this.repositoryItemCheckEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.tlShops = new QUAVORIX.Admin.Components.QUAVORIXTreeList();
            this.tlIdColumn = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlDescriptionColumn = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlVersionColumn = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.btnImport = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tlShops)).BeginInit();
            this.SuspendLayout();
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(594, 370);
            this.btnClose.Margin = new System.Windows.Forms.Padding(2);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 32);
            this.btnClose.TabIndex = 9;
            this.btnClose.Text = "&Close";
            // 
            // btnRefresh
            // 
            this.btnRefresh.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnRefresh.Location = new System.Drawing.Point(573, 110);
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Size = new System.Drawing.Size(96, 43);
            this.btnRefresh.TabIndex = 12;
            this.btnRefresh.Text = "Refresh";
            this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
            // 
            // btnSelectAll
            // 
            this.btnSelectAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSelectAll.Location = new System.Drawing.Point(572, 12);
            this.btnSelectAll.Name = "btnSelectAll";
            this.btnSelectAll.Size = new System.Drawing.Size(96, 43);
            this.btnSelectAll.TabIndex = 11;
            this.btnSelectAll.Text = "Select all";
            this.btnSelectAll.Click += new System.EventHandler(this.btnSelectAll_Click);
            // 
            // btnUnselectAll
            // 
            this.btnUnselectAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnUnselectAll.Location = new System.Drawing.Point(572, 61);
            this.btnUnselectAll.Name = "btnUnselectAll";
            this.btnUnselectAll.Size = new System.Drawing.Size(96, 43);
            this.btnUnselectAll.TabIndex = 13;
            this.btnUnselectAll.Text = "Unselect all";
            this.btnUnselectAll.Click += new System.EventHandler(this.btnUnselectAll_Click);
            // 
            // repositoryItemCheckEdit1
            // 
            this.repositoryItemCheckEdit1.AutoHeight = false;
            this.repositoryItemCheckEdit1.Name = "repositoryItemCheckEdit1";
            // 
            // tlShops
            // 
            this.tlShops.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tlShops.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.tlIdColumn,
            this.tlDescriptionColumn,
            this.tlVersionColumn});
            this.tlShops.Cursor = System.Windows.Forms.Cursors.Default;
            this.tlShops.Location = new System.Drawing.Point(12, 12);
            this.tlShops.Name = "tlShops";
            this.tlShops.OptionsView.CheckBoxStyle = DevExpress.XtraTreeList.DefaultNodeCheckBoxStyle.Check;
            this.tlShops.Size = new System.Drawing.Size(554, 353);
            this.tlShops.TabIndex = 10;
            // 
            // tlIdColumn
            // 
            this.tlIdColumn.Name = "tlIdColumn";
            this.tlIdColumn.UnboundType = DevExpress.XtraTreeList.Data.UnboundColumnType.Integer;
            // 
            // tlDescriptionColumn
            // 
            this.tlDescriptionColumn.Caption = "Display Description";
            this.tlDescriptionColumn.FieldName = "DisplayDescription";
            this.tlDescriptionColumn.Name = "tlDescriptionColumn";
            this.tlDescriptionColumn.OptionsColumn.AllowEdit = false;
            this.tlDescriptionColumn.OptionsColumn.ReadOnly = true;
            this.tlDescriptionColumn.UnboundType = DevExpress.XtraTreeList.Data.UnboundColumnType.String;
            this.tlDescriptionColumn.Visible = true;
            this.tlDescriptionColumn.VisibleIndex = 0;
            // 
            // tlVersionColumn
            // 
            this.tlVersionColumn.Caption = "Version";
            this.tlVersionColumn.FieldName = "Version";
            this.tlVersionColumn.Name = "tlVersionColumn";
            this.tlVersionColumn.OptionsColumn.AllowEdit = false;
            this.tlVersionColumn.OptionsColumn.ReadOnly = true;
            this.tlVersionColumn.UnboundType = DevExpress.XtraTreeList.Data.UnboundColumnType.String;
            this.tlVersionColumn.Visible = true;
            this.tlVersionColumn.VisibleIndex = 1;
            // 
            // btnImport
            // 
            this.btnImport.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnImport.Location = new System.Drawing.Point(572, 226);
            this.btnImport.Name = "btnImport";
            this.btnImport.Size = new System.Drawing.Size(96, 43);
            this.btnImport.TabIndex = 14;
            this.btnImport.Text = "Import";
            this.btnImport.Click += new System.EventHandler(this.btnImport_Click);
            // 
            // SCOImportPrevCfgForm
            // 
            this.Appearance.Options.UseFont = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(680, 413);
            this.Controls.Add(this.btnImport);
            this.Controls.Add(this.btnUnselectAll);
            this.Controls.Add(this.btnRefresh);
            this.Controls.Add(this.btnSelectAll);
            this.Controls.Add(this.tlShops);
            this.Controls.Add(this.btnClose);
            this.Margin = new System.Windows.Forms.Padding(2);
            this.MaximizeBox = false;
            this.MenuText = "Import previous configuration";
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(463, 349);
            this.Name = "SCOImportPrevCfgForm";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = "Import previous configuration";
            this.Load += new System.EventHandler(this.SCOImportPrevCfgForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tlShops)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        protected DevExpress.XtraEditors.SimpleButton btnClose;
        private DevExpress.XtraEditors.SimpleButton btnRefresh;
        private DevExpress.XtraEditors.SimpleButton btnSelectAll;
        private DevExpress.XtraEditors.SimpleButton btnUnselectAll;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEdit1;
        private QUAVORIX.Admin.Components.QUAVORIXTreeList tlShops;
        private DevExpress.XtraEditors.SimpleButton btnImport;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlDescriptionColumn;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlVersionColumn;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlIdColumn;
    }
}
