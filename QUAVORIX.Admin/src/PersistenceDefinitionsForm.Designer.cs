namespace QUAVORIX.Admin
{
    partial class PersistenceDefinitionsForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(QUAVORIX.Admin.PersistenceDefinitionsForm));
            this.tabControl = new DevExpress.XtraTab.XtraTabControl();
            this.tabMainParameters = new DevExpress.XtraTab.XtraTabPage();
            this.lblTills = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.gpTills = new DevExpress.XtraEditors.GroupControl();
            this.grdTills = new QUAVORIX.Admin.Components.DbGrid();
            this.vwTills = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.edDescription = new QUAVORIX.Admin.Components.DbMultiLanguageEdit();
            this.lblDescription = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edCode = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblCode = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.tpCouchDb = new DevExpress.XtraTab.XtraTabPage();
            this.gpCouchDb = new DevExpress.XtraEditors.GroupControl();
            this.grdCouchDb = new QUAVORIX.Admin.Components.DbGrid();
            this.vwCouchDb = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.quavorixLabelControl8 = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).BeginInit();
            this.pnlControls.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tabControl)).BeginInit();
            this.tabControl.SuspendLayout();
            this.tabMainParameters.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gpTills)).BeginInit();
            this.gpTills.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdTills)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwTills)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDescription.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edCode.Properties)).BeginInit();
            this.tpCouchDb.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gpCouchDb)).BeginInit();
            this.gpCouchDb.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdCouchDb)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwCouchDb)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlControls
            // 
            this.pnlControls.Controls.Add(this.tabControl);
            this.pnlControls.Size = new System.Drawing.Size(779, 682);
            // 
            // dbController
            // 
            this.dbController.DbSearchTableAlias = "PRS";
            this.dbController.DbTableName = "PERSISTENCES";
            this.dbController.SearchStatement = new string[] {
        "SELECT prs.id, prs.code, prs.description FROM persistences prs ORDER BY prs.code"};
            this.dbController.CheckUserInput += new QUAVORIX.Admin.Components.CheckUserInputEvent(this.dbController_CheckUserInput);
            this.dbController.BeforeInsert += new QUAVORIX.Admin.Components.CheckUserInputEvent(this.dbController_BeforeInsert);
            this.dbController.AfterSetupControls += new QUAVORIX.Admin.Components.SimpleEvent(this.dbController_AfterSetupControls);
            // 
            // tabControl
            // 
            this.tabControl.Anchor = (System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.tabControl.Location = new System.Drawing.Point(12, 11);
            this.tabControl.Margin = new System.Windows.Forms.Padding(2);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedTabPage = this.tabMainParameters;
            this.tabControl.Size = new System.Drawing.Size(756, 636);
            this.tabControl.TabIndex = 1;
            this.tabControl.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.tabMainParameters,
            this.tpCouchDb});
            // 
            // tabMainParameters
            // 
            this.tabMainParameters.Controls.Add(this.lblTills);
            this.tabMainParameters.Controls.Add(this.gpTills);
            this.tabMainParameters.Controls.Add(this.edDescription);
            this.tabMainParameters.Controls.Add(this.edCode);
            this.tabMainParameters.Controls.Add(this.lblCode);
            this.tabMainParameters.Controls.Add(this.lblDescription);
            this.tabMainParameters.Margin = new System.Windows.Forms.Padding(2);
            this.tabMainParameters.Name = "tabMainParameters";
            this.tabMainParameters.Size = new System.Drawing.Size(754, 611);
            this.tabMainParameters.Text = "Main parameters";
            // 
            // lblTills
            // 
            this.lblTills.Appearance.Options.UseTextOptions = true;
            this.lblTills.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblTills.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblTills.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblTills.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblTills.Location = new System.Drawing.Point(26, 158);
            this.lblTills.Margin = new System.Windows.Forms.Padding(2);
            this.lblTills.Name = "lblTills";
            this.lblTills.Padding = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblTills.Size = new System.Drawing.Size(110, 26);
            this.lblTills.TabIndex = 5;
            this.lblTills.Text = "Tills";
            this.lblTills.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // gpTills
            // 
            this.gpTills.Controls.Add(this.grdTills);
            this.gpTills.Location = new System.Drawing.Point(169, 158);
            this.gpTills.Name = "gpTills";
            this.gpTills.Size = new System.Drawing.Size(507, 228);
            this.gpTills.TabIndex = 4;
            this.gpTills.Text = "Tills using this peristence";
            // 
            // grdTills
            // 
            this.grdTills.CanMerge = false;
            this.grdTills.ChildGrids = new QUAVORIX.Admin.Components.DbGrid[0];
            this.grdTills.DbColumns.AddRange(new QUAVORIX.Admin.Components.GridColumnData[] {
            new QUAVORIX.Admin.Components.GridColumnData("SHOP_ID", "Shop", new string[] {
                        "SELECT s.id, s.code, s.description ",
                        "FROM shops s",
                        "ORDER BY s.code"}, QUAVORIX.Admin.Components.DbSearchMode.None, null, "", null, false, int.MaxValue, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.Int, false, QUAVORIX.Admin.Components.DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("TILL_ID", "Till", new string[] {
                        "SELECT tl.id, tl.code, tl.description",
                        "FROM tills tl",
                        "ORDER BY tl.code"}, QUAVORIX.Admin.Components.DbSearchMode.None, null, "", new string[] {
                        "Till code",
                        "Till description",
                        "Shop code",
                        "Shop description"}, false, int.MaxValue, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.Int, false, QUAVORIX.Admin.Components.DbSortMode.Default)});
            this.grdTills.DbController = this.dbController;
            this.grdTills.DbTableName = "PERSISTENCE_TILLS";
            this.grdTills.Dock = System.Windows.Forms.DockStyle.Fill;
            // 
            // 
            // 
            this.grdTills.EmbeddedNavigator.Buttons.Append.Visible = false;
            this.grdTills.EmbeddedNavigator.Buttons.CancelEdit.Visible = false;
            this.grdTills.EmbeddedNavigator.Buttons.Edit.Visible = false;
            this.grdTills.EmbeddedNavigator.Buttons.EndEdit.Visible = false;
            this.grdTills.EmbeddedNavigator.Buttons.Next.Visible = false;
            this.grdTills.EmbeddedNavigator.Buttons.Prev.Visible = false;
            this.grdTills.EmbeddedNavigator.Buttons.Remove.Visible = false;
            this.grdTills.EmbeddedNavigator.CustomButtons.AddRange(new DevExpress.XtraEditors.NavigatorCustomButton[] {
            new DevExpress.XtraEditors.NavigatorCustomButton(-1, 12, true, true, "Export grid data", "export")});
            this.grdTills.ForeignKeyField = "PERSISTENCE_ID";
            this.grdTills.Location = new System.Drawing.Point(2, 23);
            this.grdTills.MainView = this.vwTills;
            this.grdTills.Name = "grdTills";
            this.grdTills.Size = new System.Drawing.Size(503, 203);
            this.grdTills.TabIndex = 0;
            this.grdTills.UseEmbeddedNavigator = true;
            this.grdTills.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.vwTills});
            // 
            // vwTills
            // 
            this.vwTills.GridControl = this.grdTills;
            this.vwTills.Name = "vwTills";
            this.vwTills.OptionsCustomization.AllowFilter = false;
            this.vwTills.OptionsCustomization.AllowGroup = false;
            this.vwTills.OptionsCustomization.AllowSort = false;
            this.vwTills.OptionsMenu.EnableColumnMenu = false;
            this.vwTills.OptionsMenu.EnableFooterMenu = false;
            this.vwTills.OptionsMenu.EnableGroupPanelMenu = false;
            this.vwTills.OptionsView.EnableAppearanceEvenRow = true;
            this.vwTills.OptionsView.EnableAppearanceOddRow = true;
            this.vwTills.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
            this.vwTills.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
            this.vwTills.OptionsView.ShowGroupPanel = false;
            // 
            // edDescription
            // 
            this.edDescription.DbController = this.dbController;
            this.edDescription.DbFieldName = "DESCRIPTION";
            this.edDescription.LabelControl = this.lblDescription;
            this.edDescription.Location = new System.Drawing.Point(169, 98);
            this.edDescription.Margin = new System.Windows.Forms.Padding(2);
            this.edDescription.Name = "edDescription";
            this.edDescription.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            this.edDescription.Size = new System.Drawing.Size(507, 20);
            this.edDescription.TabIndex = 3;
            // 
            // lblDescription
            // 
            this.lblDescription.Appearance.Options.UseTextOptions = true;
            this.lblDescription.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblDescription.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblDescription.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblDescription.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblDescription.Location = new System.Drawing.Point(26, 92);
            this.lblDescription.Margin = new System.Windows.Forms.Padding(2);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Padding = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblDescription.Size = new System.Drawing.Size(110, 26);
            this.lblDescription.TabIndex = 2;
            this.lblDescription.Text = "Description";
            this.lblDescription.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edCode
            // 
            this.edCode.DbController = this.dbController;
            this.edCode.DbFieldName = "CODE";
            this.edCode.LabelControl = this.lblCode;
            this.edCode.Location = new System.Drawing.Point(169, 36);
            this.edCode.Margin = new System.Windows.Forms.Padding(2);
            this.edCode.Name = "edCode";
            this.edCode.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Equal;
            this.edCode.Size = new System.Drawing.Size(205, 20);
            this.edCode.TabIndex = 1;
            // 
            // lblCode
            // 
            this.lblCode.Appearance.Options.UseTextOptions = true;
            this.lblCode.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblCode.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblCode.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblCode.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblCode.Location = new System.Drawing.Point(26, 32);
            this.lblCode.Margin = new System.Windows.Forms.Padding(2);
            this.lblCode.Name = "lblCode";
            this.lblCode.Padding = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblCode.Size = new System.Drawing.Size(110, 26);
            this.lblCode.TabIndex = 0;
            this.lblCode.Text = "Code";
            this.lblCode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tpCouchDb
            // 
            this.tpCouchDb.Controls.Add(this.gpCouchDb);
            this.tpCouchDb.Controls.Add(this.quavorixLabelControl8);
            this.tpCouchDb.Name = "tpCouchDb";
            this.tpCouchDb.Size = new System.Drawing.Size(747, 530);
            this.tpCouchDb.Text = "Couch DB";
            // 
            // gpCouchDb
            // 
            this.gpCouchDb.Controls.Add(this.grdCouchDb);
            this.gpCouchDb.Location = new System.Drawing.Point(26, 36);
            this.gpCouchDb.Name = "gpCouchDb";
            this.gpCouchDb.Size = new System.Drawing.Size(687, 202);
            this.gpCouchDb.TabIndex = 19;
            this.gpCouchDb.Text = "CouchDb configuration (Max one line)";
            // 
            // grdCouchDb
            // 
            this.grdCouchDb.CanMerge = false;
            this.grdCouchDb.ChildGrids = new QUAVORIX.Admin.Components.DbGrid[0];
            this.grdCouchDb.DbColumns.AddRange(new QUAVORIX.Admin.Components.GridColumnData[] {
            new QUAVORIX.Admin.Components.GridColumnData("SERVICE_IP", "IP Address", null, QUAVORIX.Admin.Components.DbSearchMode.Equal, null, "", null, false, int.MaxValue, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("SERVICE_PORT", "Port", null, QUAVORIX.Admin.Components.DbSearchMode.Equal, null, "", null, false, int.MaxValue, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.Int, false, QUAVORIX.Admin.Components.DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("INSTANCE_NAME", "Instance name", null, QUAVORIX.Admin.Components.DbSearchMode.Equal, null, "", null, false, int.MaxValue, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("PORT_HTTPD", "Port (secondary)", null, QUAVORIX.Admin.Components.DbSearchMode.Equal, null, "", null, false, int.MaxValue, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.Int, false, QUAVORIX.Admin.Components.DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("OWNER_TILL_ID", "Owner till", new string[] {
                        "SELECT t9.id, t9.code, t9.description",
                        "FROM tills t9",
                        "ORDER BY t9.code"}, QUAVORIX.Admin.Components.DbSearchMode.Equal, null, "", new string[] {
                        "Till code",
                        "Till description"}, false, int.MaxValue, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.Int, false, QUAVORIX.Admin.Components.DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("APPLICATION_PATH", "Application path", null, QUAVORIX.Admin.Components.DbSearchMode.Like, null, "", null, false, int.MaxValue, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default)});
            this.grdCouchDb.DbController = this.dbController;
            this.grdCouchDb.DbTableName = "PERSISTENCE_COUCHDB";
            this.grdCouchDb.Dock = System.Windows.Forms.DockStyle.Fill;
            // 
            // 
            // 
            this.grdCouchDb.EmbeddedNavigator.Buttons.Append.Visible = false;
            this.grdCouchDb.EmbeddedNavigator.Buttons.CancelEdit.Visible = false;
            this.grdCouchDb.EmbeddedNavigator.Buttons.Edit.Visible = false;
            this.grdCouchDb.EmbeddedNavigator.Buttons.EndEdit.Visible = false;
            this.grdCouchDb.EmbeddedNavigator.Buttons.Next.Visible = false;
            this.grdCouchDb.EmbeddedNavigator.Buttons.Prev.Visible = false;
            this.grdCouchDb.EmbeddedNavigator.Buttons.Remove.Visible = false;
            this.grdCouchDb.EmbeddedNavigator.CustomButtons.AddRange(new DevExpress.XtraEditors.NavigatorCustomButton[] {
            new DevExpress.XtraEditors.NavigatorCustomButton(-1, 12, true, true, "Export grid data", "export")});
            this.grdCouchDb.ForeignKeyField = "PERSISTENCE_ID";
            this.grdCouchDb.Location = new System.Drawing.Point(2, 23);
            this.grdCouchDb.MainView = this.vwCouchDb;
            this.grdCouchDb.Name = "grdCouchDb";
            this.grdCouchDb.Size = new System.Drawing.Size(683, 177);
            this.grdCouchDb.TabIndex = 18;
            this.grdCouchDb.UseEmbeddedNavigator = true;
            this.grdCouchDb.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.vwCouchDb});
            // 
            // vwCouchDb
            // 
            this.vwCouchDb.GridControl = this.grdCouchDb;
            this.vwCouchDb.Name = "vwCouchDb";
            this.vwCouchDb.OptionsCustomization.AllowFilter = false;
            this.vwCouchDb.OptionsCustomization.AllowGroup = false;
            this.vwCouchDb.OptionsCustomization.AllowSort = false;
            this.vwCouchDb.OptionsMenu.EnableColumnMenu = false;
            this.vwCouchDb.OptionsMenu.EnableFooterMenu = false;
            this.vwCouchDb.OptionsMenu.EnableGroupPanelMenu = false;
            this.vwCouchDb.OptionsView.EnableAppearanceEvenRow = true;
            this.vwCouchDb.OptionsView.EnableAppearanceOddRow = true;
            this.vwCouchDb.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
            this.vwCouchDb.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
            this.vwCouchDb.OptionsView.ShowGroupPanel = false;
            this.vwCouchDb.ShowingEditor += new System.ComponentModel.CancelEventHandler(this.vwCouchDb_ShowingEditor);
            this.vwCouchDb.ValidateRow += new DevExpress.XtraGrid.Views.Base.ValidateRowEventHandler(this.vwCouchDb_ValidateRow);
            // 
            // quavorixLabelControl8
            // 
            this.quavorixLabelControl8.Appearance.BackColor = System.Drawing.Color.Red;
            this.quavorixLabelControl8.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.quavorixLabelControl8.Appearance.Options.UseBackColor = true;
            this.quavorixLabelControl8.Appearance.Options.UseFont = true;
            this.quavorixLabelControl8.Appearance.Options.UseTextOptions = true;
            this.quavorixLabelControl8.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.quavorixLabelControl8.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.quavorixLabelControl8.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.quavorixLabelControl8.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.quavorixLabelControl8.Location = new System.Drawing.Point(26, 243);
            this.quavorixLabelControl8.Margin = new System.Windows.Forms.Padding(2);
            this.quavorixLabelControl8.Name = "quavorixLabelControl8";
            this.quavorixLabelControl8.Padding = new System.Windows.Forms.Padding(10, 0, 2, 0);
            this.quavorixLabelControl8.Size = new System.Drawing.Size(687, 41);
            this.quavorixLabelControl8.TabIndex = 16;
            this.quavorixLabelControl8.Text = "Warning: ensure to have read/write access to the Couch DB files and folders";
            this.quavorixLabelControl8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // PersistenceDefinitionsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(981, 682);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MenuText = "Persistence definitions";
            this.MinimumSize = new System.Drawing.Size(796, 635);
            this.Name = "PersistenceDefinitionsForm";
            this.RibbonBigButton = true;
            this.RibbonPageGroupName = "Persistence";
            this.RibbonPageName = "Environment";
            this.Text = "Persistence definitions";
            this.FillingSearchGrid += new QUAVORIX.Admin.Components.FormBase.FillSearchGridEvent(this.PersistenceDefinitionsForm_FillingSearchGrid);
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).EndInit();
            this.pnlControls.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tabControl)).EndInit();
            this.tabControl.ResumeLayout(false);
            this.tabMainParameters.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gpTills)).EndInit();
            this.gpTills.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdTills)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwTills)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDescription.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edCode.Properties)).EndInit();
            this.tpCouchDb.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gpCouchDb)).EndInit();
            this.gpCouchDb.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdCouchDb)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwCouchDb)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        protected DevExpress.XtraTab.XtraTabControl tabControl;
        protected DevExpress.XtraTab.XtraTabPage tabMainParameters;
        protected Components.DbMultiLanguageEdit edDescription;
        protected Components.QUAVORIXLabelControl lblDescription;
        protected Components.DbTextEdit edCode;
        protected Components.QUAVORIXLabelControl lblCode;
        private DevExpress.XtraTab.XtraTabPage tpCouchDb;
        protected Components.QUAVORIXLabelControl quavorixLabelControl8;
        private DevExpress.XtraGrid.Views.Grid.GridView vwCouchDb;
        private DevExpress.XtraEditors.GroupControl gpCouchDb;
        private Components.DbGrid grdCouchDb;
        protected Components.QUAVORIXLabelControl lblTills;
        private DevExpress.XtraEditors.GroupControl gpTills;
        private Components.DbGrid grdTills;
        private DevExpress.XtraGrid.Views.Grid.GridView vwTills;
    }
}
