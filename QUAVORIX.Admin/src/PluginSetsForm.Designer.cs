namespace QUAVORIX.Admin
{
    using DevExpress.XtraTab;
    using QUAVORIX.Admin.Components;
    using DevExpress.XtraGrid.Views.Grid;

    partial class PluginSetsForm
    {
        protected XtraTabControl tabPluginsetParameters;
        protected XtraTabPage tabPluginSet;
        protected DbTextEdit edDescription;
        protected QUAVORIXLabelControl lblDescription;
        protected DbTextEdit edCode;
        protected QUAVORIXLabelControl lblCode;
        protected DevExpress.XtraGrid.GridControl grdPlugins;
        protected DevExpress.XtraGrid.Views.Grid.GridView vwPlugins;
        protected DevExpress.XtraGrid.Columns.GridColumn colPluginName;
        protected DevExpress.XtraGrid.Columns.GridColumn colEnabled;
        protected DevExpress.XtraGrid.Columns.GridColumn colPluginDescription;

        #region Windows-Forms-Designer generierter Code

        private System.ComponentModel.IContainer components = null;

        protected override void Dispose( bool disposing )
        {
            if( disposing && (components != null) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PluginSetsForm));
            this.grdPlugins = new DevExpress.XtraGrid.GridControl();
            this.vwPlugins = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colPluginName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colEnabled = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colPluginDescription = new DevExpress.XtraGrid.Columns.GridColumn();
            this.tabPluginsetParameters = new DevExpress.XtraTab.XtraTabControl();
            this.tabPluginSet = new DevExpress.XtraTab.XtraTabPage();
            this.edDescription = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblDescription = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edCode = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblCode = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).BeginInit();
            this.pnlControls.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdPlugins)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwPlugins)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabPluginsetParameters)).BeginInit();
            this.tabPluginsetParameters.SuspendLayout();
            this.tabPluginSet.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edDescription.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edCode.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlControls
            // 
            this.pnlControls.Controls.Add(this.tabPluginsetParameters);
            // 
            // dbController
            // 
            this.dbController.DbTableName = "PLUGIN_SETS";
            this.dbController.MultipleSelection = false;
            this.dbController.SearchStatement = new string[] {
        "select id,code,description from plugin_sets"};
            this.dbController.LoadExtraRecordData += new QUAVORIX.Admin.Components.RecordHandlingEvent(this.dbController_LoadExtraRecordData);
            this.dbController.SaveExtraRecordData += new QUAVORIX.Admin.Components.RecordHandlingEvent(this.dbController_SaveExtraRecordData);
            this.dbController.AssignUnboundedControls += new QUAVORIX.Admin.Components.TableHandlingEvent(this.dbController_AssignUnboundedControls);
            this.dbController.CheckUserInput += new QUAVORIX.Admin.Components.CheckUserInputEvent(this.dbController_CheckUserInput);
            this.dbController.BeforeUpdate += new QUAVORIX.Admin.Components.CheckUserInputEvent(this.dbController_BeforeUpdate);
            this.dbController.ClearExtraControls += new QUAVORIX.Admin.Components.SimpleEvent(this.dbController_ClearExtraControls);
            // 
            // grdPlugins
            // 
            this.grdPlugins.Location = new System.Drawing.Point(4, 103);
            this.grdPlugins.MainView = this.vwPlugins;
            this.grdPlugins.Name = "grdPlugins";
            this.grdPlugins.Size = new System.Drawing.Size(759, 463);
            this.grdPlugins.TabIndex = 8;
            this.grdPlugins.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.vwPlugins});
            // 
            // vwPlugins
            // 
            this.vwPlugins.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colPluginName,
            this.colEnabled,
            this.colPluginDescription});
            this.vwPlugins.GridControl = this.grdPlugins;
            this.vwPlugins.Name = "vwPlugins";
            this.vwPlugins.OptionsBehavior.Editable = false;
            this.vwPlugins.OptionsMenu.EnableColumnMenu = false;
            this.vwPlugins.OptionsMenu.EnableFooterMenu = false;
            this.vwPlugins.OptionsMenu.EnableGroupPanelMenu = false;
            this.vwPlugins.OptionsView.EnableAppearanceEvenRow = true;
            this.vwPlugins.OptionsView.EnableAppearanceOddRow = true;
            this.vwPlugins.OptionsView.ShowGroupPanel = false;
            this.vwPlugins.RowCellClick += new DevExpress.XtraGrid.Views.Grid.RowCellClickEventHandler(this.vwPlugins_RowCellClick);
            // 
            // colPluginName
            // 
            this.colPluginName.Caption = "Plugin name";
            this.colPluginName.FieldName = "plugin_name";
            this.colPluginName.Name = "colPluginName";
            this.colPluginName.OptionsFilter.AutoFilterCondition = DevExpress.XtraGrid.Columns.AutoFilterCondition.Contains;
            this.colPluginName.Visible = true;
            this.colPluginName.VisibleIndex = 0;
            this.colPluginName.Width = 217;
            // 
            // colEnabled
            // 
            this.colEnabled.Caption = "Enabled";
            this.colEnabled.FieldName = "enabled";
            this.colEnabled.Name = "colEnabled";
            this.colEnabled.Visible = true;
            this.colEnabled.VisibleIndex = 2;
            this.colEnabled.Width = 147;
            // 
            // colPluginDescription
            // 
            this.colPluginDescription.Caption = "Plugin description";
            this.colPluginDescription.FieldName = "plugin_description";
            this.colPluginDescription.Name = "colPluginDescription";
            this.colPluginDescription.Visible = true;
            this.colPluginDescription.VisibleIndex = 1;
            this.colPluginDescription.Width = 365;
            // 
            // tabPluginsetParameters
            // 
            this.tabPluginsetParameters.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.tabPluginsetParameters.Location = new System.Drawing.Point(1, 0);
            this.tabPluginsetParameters.Name = "tabPluginsetParameters";
            this.tabPluginsetParameters.SelectedTabPage = this.tabPluginSet;
            this.tabPluginsetParameters.Size = new System.Drawing.Size(776, 601);
            this.tabPluginsetParameters.TabIndex = 18;
            this.tabPluginsetParameters.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.tabPluginSet});
            // 
            // tabPluginSet
            // 
            this.tabPluginSet.Controls.Add(this.grdPlugins);
            this.tabPluginSet.Controls.Add(this.edDescription);
            this.tabPluginSet.Controls.Add(this.lblDescription);
            this.tabPluginSet.Controls.Add(this.edCode);
            this.tabPluginSet.Controls.Add(this.lblCode);
            this.tabPluginSet.Name = "tabPluginSet";
            this.tabPluginSet.Size = new System.Drawing.Size(774, 576);
            this.tabPluginSet.Text = "Plugin set";
            // 
            // edDescription
            // 
            this.edDescription.DbController = this.dbController;
            this.edDescription.DbFieldName = "DESCRIPTION";
            this.edDescription.LabelControl = this.lblDescription;
            this.edDescription.Location = new System.Drawing.Point(128, 48);
            this.edDescription.Name = "edDescription";
            this.edDescription.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            this.edDescription.Size = new System.Drawing.Size(386, 20);
            this.edDescription.TabIndex = 7;
            // 
            // lblDescription
            // 
            this.lblDescription.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblDescription.Appearance.Options.UseBackColor = true;
            this.lblDescription.Appearance.Options.UseTextOptions = true;
            this.lblDescription.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblDescription.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblDescription.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblDescription.Location = new System.Drawing.Point(13, 45);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblDescription.Size = new System.Drawing.Size(106, 26);
            this.lblDescription.TabIndex = 6;
            this.lblDescription.Text = "Description";
            this.lblDescription.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edCode
            // 
            this.edCode.DbController = this.dbController;
            this.edCode.DbFieldName = "CODE";
            this.edCode.LabelControl = this.lblCode;
            this.edCode.Location = new System.Drawing.Point(128, 18);
            this.edCode.Name = "edCode";
            this.edCode.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            this.edCode.Size = new System.Drawing.Size(161, 20);
            this.edCode.TabIndex = 5;
            // 
            // lblCode
            // 
            this.lblCode.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblCode.Appearance.Options.UseBackColor = true;
            this.lblCode.Appearance.Options.UseTextOptions = true;
            this.lblCode.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblCode.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblCode.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblCode.Location = new System.Drawing.Point(13, 15);
            this.lblCode.Name = "lblCode";
            this.lblCode.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblCode.Size = new System.Drawing.Size(106, 26);
            this.lblCode.TabIndex = 4;
            this.lblCode.Text = "Code";
            this.lblCode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // PluginSetsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.ClientSize = new System.Drawing.Size(974, 601);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MenuText = "Plugin Sets Configuration";
            this.Name = "PluginSetsForm";
            this.RibbonBigButton = true;
            this.RibbonPageGroupName = "Tools";
            this.RibbonPageName = "System";
            this.Text = "Plugin Sets Configuration";
            this.BeforeActionClear += new QUAVORIX.Admin.Components.CheckUserInputEvent(this.PluginSetsForm_BeforeActionClear);
            this.FillingSearchGrid += new QUAVORIX.Admin.Components.FormBase.FillSearchGridEvent(this.PluginSetsForm_FillingSearchGrid);
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).EndInit();
            this.pnlControls.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdPlugins)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwPlugins)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabPluginsetParameters)).EndInit();
            this.tabPluginsetParameters.ResumeLayout(false);
            this.tabPluginSet.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.edDescription.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edCode.Properties)).EndInit();
            this.ResumeLayout(false);

		}
        #endregion
    }
}
