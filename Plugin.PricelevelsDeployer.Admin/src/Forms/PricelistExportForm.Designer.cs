namespace Plugin.PricelevelsDeployer.Admin.Forms
{
    partial class PricelistExportForm
    {
        private System.ComponentModel.IContainer components = null;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PricelistExportForm));
            this.pnlControl = new DevExpress.XtraEditors.PanelControl();
            this.txtDestinationFolder = new DevExpress.XtraEditors.TextEdit();
            this.lblDestination = new System.Windows.Forms.Label();
            this.twPricelevelsShops = new DevExpress.XtraTreeList.TreeList();
            this.pbcPricelevelsExport2 = new DevExpress.XtraEditors.ProgressBarControl();
            this.lblProcessStatus = new DevExpress.XtraEditors.LabelControl();
            this.btnExport = new DevExpress.XtraEditors.SimpleButton();
            this.fbdDestinationPath = new System.Windows.Forms.FolderBrowserDialog();
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).BeginInit();
            this.pnlControls.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pnlControl)).BeginInit();
            this.pnlControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtDestinationFolder.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.twPricelevelsShops)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbcPricelevelsExport2.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlControls
            // 
            this.pnlControls.Controls.Add(this.pnlControl);
            this.pnlControls.Size = new System.Drawing.Size(687, 561);
            // 
            // dbController
            // 
            this.dbController.DbTableName = "SHOPS";
            this.dbController.SearchStatement = new string[] {
        "SELECT id, code, description",
        "FROM shops",
        "ORDER BY code, description"};
            // 
            // pnlControl
            // 
            this.pnlControl.Controls.Add(this.txtDestinationFolder);
            this.pnlControl.Controls.Add(this.lblDestination);
            this.pnlControl.Controls.Add(this.twPricelevelsShops);
            this.pnlControl.Controls.Add(this.pbcPricelevelsExport2);
            this.pnlControl.Controls.Add(this.lblProcessStatus);
            this.pnlControl.Controls.Add(this.btnExport);
            this.pnlControl.Location = new System.Drawing.Point(0, 4);
            this.pnlControl.Name = "pnlControl";
            this.pnlControl.Size = new System.Drawing.Size(683, 554);
            this.pnlControl.TabIndex = 0;
            // 
            // txtDestinationFolder
            // 
            this.txtDestinationFolder.Location = new System.Drawing.Point(98, 4);
            this.txtDestinationFolder.Name = "txtDestinationFolder";
            this.txtDestinationFolder.Size = new System.Drawing.Size(577, 20);
            this.txtDestinationFolder.TabIndex = 11;
            this.txtDestinationFolder.MouseClick += new System.Windows.Forms.MouseEventHandler(this.txtDestinationPath_MouseClick);
            this.txtDestinationFolder.MouseDown += new System.Windows.Forms.MouseEventHandler(this.txtDestinationFolder_MouseDown);
            // 
            // lblDestination
            // 
            this.lblDestination.AutoSize = true;
            this.lblDestination.Location = new System.Drawing.Point(6, 8);
            this.lblDestination.Name = "lblDestination";
            this.lblDestination.Size = new System.Drawing.Size(86, 13);
            this.lblDestination.TabIndex = 10;
            this.lblDestination.Text = "Destination path";
            // 
            // twPricelevelsShops
            // 
            this.twPricelevelsShops.CheckBoxFieldName = "Selected";
            this.twPricelevelsShops.Location = new System.Drawing.Point(6, 129);
            this.twPricelevelsShops.Name = "twPricelevelsShops";
            this.twPricelevelsShops.OptionsBehavior.PopulateServiceColumns = true;
            this.twPricelevelsShops.OptionsSelection.EnableAppearanceFocusedRow = false;
            this.twPricelevelsShops.OptionsSelection.MultiSelect = true;
            this.twPricelevelsShops.OptionsSelection.UseIndicatorForSelection = true;
            this.twPricelevelsShops.OptionsView.ShowCheckBoxes = true;
            this.twPricelevelsShops.Size = new System.Drawing.Size(669, 416);
            this.twPricelevelsShops.TabIndex = 9;
            this.twPricelevelsShops.NodeCellStyle += new DevExpress.XtraTreeList.GetCustomNodeCellStyleEventHandler(this.twPricelevelsShops_NodeCellStyle);
            this.twPricelevelsShops.AfterCheckNode += new DevExpress.XtraTreeList.NodeEventHandler(this.twPricelevelsShops_AfterCheckNode);
            this.twPricelevelsShops.CustomDrawNodeCheckBox += new DevExpress.XtraTreeList.CustomDrawNodeCheckBoxEventHandler(this.twPricelevelsShops_CustomDrawNodeCheckBox);
            this.twPricelevelsShops.MouseDown += new System.Windows.Forms.MouseEventHandler(this.twPricelevelsShops_MouseDown);
            // 
            // pbcPricelevelsExport2
            // 
            this.pbcPricelevelsExport2.Location = new System.Drawing.Point(248, 30);
            this.pbcPricelevelsExport2.Name = "pbcPricelevelsExport2";
            this.pbcPricelevelsExport2.Properties.EndColor = System.Drawing.Color.Lime;
            this.pbcPricelevelsExport2.Properties.ProgressViewStyle = DevExpress.XtraEditors.Controls.ProgressViewStyle.Broken;
            this.pbcPricelevelsExport2.Properties.ShowTitle = true;
            this.pbcPricelevelsExport2.Properties.StartColor = System.Drawing.Color.Red;
            this.pbcPricelevelsExport2.Size = new System.Drawing.Size(427, 22);
            this.pbcPricelevelsExport2.TabIndex = 6;
            // 
            // lblProcessStatus
            // 
            this.lblProcessStatus.Location = new System.Drawing.Point(248, 58);
            this.lblProcessStatus.Name = "lblProcessStatus";
            this.lblProcessStatus.Size = new System.Drawing.Size(121, 13);
            this.lblProcessStatus.TabIndex = 4;
            this.lblProcessStatus.Text = "Pricelevels Exposted: 0/0";
            // 
            // btnExport
            // 
            this.btnExport.Location = new System.Drawing.Point(9, 28);
            this.btnExport.Name = "btnExport";
            this.btnExport.Size = new System.Drawing.Size(235, 95);
            this.btnExport.TabIndex = 2;
            this.btnExport.Text = "Export to Excel";
            this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
            // 
            // fbdDestinationPath
            // 
            this.fbdDestinationPath.Description = "Select the destination path of the export";
            // 
            // PricelistExportForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(884, 561);
            this.EnableToolbarDelete = false;
            this.EnableToolbarInsert = false;
            this.EnableToolbarUndo = false;
            this.EnableToolbarUpdate = false;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MenuText = "Export";
            this.Name = "PricelistExportForm";
            this.RelativeItemTypeName = "PricelistImportForm";
            this.RibbonBigButton = true;
            this.RibbonButtonGroupName = "";
            this.RibbonPageGroupName = "Pricelists";
            this.RibbonPageName = "Sale items";
            this.Text = "Pricelist Export";
            this.SelectionChanged += new QUAVORIX.Admin.Components.FormBase.SelectionChangedEvent(this.PricelistExportForm_SelectionChanged);
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).EndInit();
            this.pnlControls.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pnlControl)).EndInit();
            this.pnlControl.ResumeLayout(false);
            this.pnlControl.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtDestinationFolder.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.twPricelevelsShops)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbcPricelevelsExport2.Properties)).EndInit();
            this.ResumeLayout(false);
        }

        private DevExpress.XtraEditors.PanelControl pnlControl;
        private DevExpress.XtraEditors.LabelControl lblProcessStatus;
        private DevExpress.XtraEditors.SimpleButton btnExport;
        private DevExpress.XtraEditors.ProgressBarControl pbcPricelevelsExport2;
        private DevExpress.XtraTreeList.TreeList twPricelevelsShops;
        private System.Windows.Forms.Label lblDestination;
        private DevExpress.XtraEditors.TextEdit txtDestinationFolder;
        private System.Windows.Forms.FolderBrowserDialog fbdDestinationPath;
    }
}
