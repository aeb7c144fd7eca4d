namespace QUAVORIX.Admin
{
	partial class MediaDistrGroupsForm
	{
		/// <summary>
		/// Pflichtvariable des Designers.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Verwendete Ressourcen bereinigen.
		/// </summary>
		/// <param name="disposing">True, wenn verwaltete Ressourcen gelþscht werden sollen; andernfalls False.</param>
		protected override void Dispose( bool disposing )
		{
			if( disposing && ( components != null ) )
			{
				components.Dispose( );
			}
			base.Dispose( disposing );
		}

		#region Vom Windows-Formular-Designer generierter Code

		/// <summary>
		/// Erforderliche Methode fþr die Designerunterstþtzung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor ge‰ndert werden.
		/// </summary>
		private void InitializeComponent( )
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(QUAVORIX.Admin.MediaDistrGroupsForm));
			this.tabControl = new DevExpress.XtraTab.XtraTabControl();
			this.tabMainDefinitions = new DevExpress.XtraTab.XtraTabPage();
			this.peStatus = new DevExpress.XtraEditors.PictureEdit();
			this.lblDIstrMediaStatus = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
			this.gcUsedBy = new DevExpress.XtraEditors.GroupControl();
			this.edUsedBySizeMax = new QUAVORIX.Admin.Components.DbTextEdit();
			this.lblUsedBySizeMax = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
			this.edUsedBySizeMin = new QUAVORIX.Admin.Components.DbTextEdit();
			this.lblUsedBySizeMin = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
			this.cbUsedByMediaType = new QUAVORIX.Admin.Components.DbComboBox();
			this.lblUsedByMediaType = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
			this.grdItems = new QUAVORIX.Admin.Components.DbGrid();
			this.vwItems = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.lblDescription = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
			this.lblCode = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
			this.edDescription = new QUAVORIX.Admin.Components.DbTextEdit();
			this.edCode = new QUAVORIX.Admin.Components.DbTextEdit();
			this.tabMediaDefinitions = new DevExpress.XtraTab.XtraTabPage();
			this.mediaDistrListUserControlView = new QUAVORIX.Admin.MediaDistrListDistrUserControlView();
			((System.ComponentModel.ISupportInitialize)(this.pnlControls)).BeginInit();
			this.pnlControls.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.tabControl)).BeginInit();
			this.tabControl.SuspendLayout();
			this.tabMainDefinitions.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.peStatus.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gcUsedBy)).BeginInit();
			this.gcUsedBy.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.edUsedBySizeMax.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.edUsedBySizeMin.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cbUsedByMediaType.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.grdItems)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.vwItems)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.edDescription.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.edCode.Properties)).BeginInit();
			this.tabMediaDefinitions.SuspendLayout();
			this.SuspendLayout();
			// 
			// pnlControls
			// 
			this.pnlControls.Controls.Add(this.tabControl);
			this.pnlControls.Size = new System.Drawing.Size(687, 561);
			// 
			// dbController
			// 
			this.dbController.DbTableName = "DISTRIBUTION_GROUPS";
			this.dbController.MultipleSelection = false;
			this.dbController.SearchStatement = new string[] {
        "SELECT id, code, description ",
        "FROM distribution_groups",
        "ORDER BY code"};
			// 
			// tabControl
			// 
			this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabControl.Location = new System.Drawing.Point(2, 2);
			this.tabControl.Name = "tabControl";
			this.tabControl.SelectedTabPage = this.tabMainDefinitions;
			this.tabControl.Size = new System.Drawing.Size(683, 557);
			this.tabControl.TabIndex = 1;
			this.tabControl.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.tabMainDefinitions,
            this.tabMediaDefinitions});
			// 
			// tabMainDefinitions
			// 
			this.tabMainDefinitions.Controls.Add(this.peStatus);
			this.tabMainDefinitions.Controls.Add(this.lblDIstrMediaStatus);
			this.tabMainDefinitions.Controls.Add(this.gcUsedBy);
			this.tabMainDefinitions.Controls.Add(this.grdItems);
			this.tabMainDefinitions.Controls.Add(this.lblDescription);
			this.tabMainDefinitions.Controls.Add(this.lblCode);
			this.tabMainDefinitions.Controls.Add(this.edDescription);
			this.tabMainDefinitions.Controls.Add(this.edCode);
			this.tabMainDefinitions.Name = "tabMainDefinitions";
			this.tabMainDefinitions.Size = new System.Drawing.Size(677, 529);
			this.tabMainDefinitions.Text = "Main definitions";
			// 
			// peStatus
			// 
			this.peStatus.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.peStatus.Cursor = System.Windows.Forms.Cursors.Default;
			this.peStatus.EditValue = global::QUAVORIX.Admin.Properties.Resources.check_true;
			this.peStatus.Location = new System.Drawing.Point(631, 7);
			this.peStatus.Name = "peStatus";
			this.peStatus.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
			this.peStatus.Properties.Appearance.Options.UseBackColor = true;
			this.peStatus.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.peStatus.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Zoom;
			this.peStatus.Size = new System.Drawing.Size(32, 32);
			this.peStatus.TabIndex = 5;
			this.peStatus.Visible = false;
			// 
			// lblDIstrMediaStatus
			// 
			this.lblDIstrMediaStatus.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.lblDIstrMediaStatus.Appearance.Options.UseTextOptions = true;
			this.lblDIstrMediaStatus.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.lblDIstrMediaStatus.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.lblDIstrMediaStatus.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
			this.lblDIstrMediaStatus.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
			this.lblDIstrMediaStatus.Location = new System.Drawing.Point(520, 9);
			this.lblDIstrMediaStatus.Name = "lblDIstrMediaStatus";
			this.lblDIstrMediaStatus.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.lblDIstrMediaStatus.Size = new System.Drawing.Size(96, 26);
			this.lblDIstrMediaStatus.TabIndex = 4;
			this.lblDIstrMediaStatus.Text = "Download status";
			this.lblDIstrMediaStatus.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// gcUsedBy
			// 
			this.gcUsedBy.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.gcUsedBy.Controls.Add(this.edUsedBySizeMax);
			this.gcUsedBy.Controls.Add(this.lblUsedBySizeMax);
			this.gcUsedBy.Controls.Add(this.edUsedBySizeMin);
			this.gcUsedBy.Controls.Add(this.lblUsedBySizeMin);
			this.gcUsedBy.Controls.Add(this.cbUsedByMediaType);
			this.gcUsedBy.Controls.Add(this.lblUsedByMediaType);
			this.gcUsedBy.Location = new System.Drawing.Point(12, 70);
			this.gcUsedBy.Name = "gcUsedBy";
			this.gcUsedBy.Size = new System.Drawing.Size(651, 67);
			this.gcUsedBy.TabIndex = 6;
			this.gcUsedBy.Text = "Used By";
			// 
			// edUsedBySizeMax
			// 
			this.edUsedBySizeMax.DbController = this.dbController;
			this.edUsedBySizeMax.DbFieldName = "SIZE_MAX";
			this.edUsedBySizeMax.LabelControl = this.lblUsedBySizeMax;
			this.edUsedBySizeMax.Location = new System.Drawing.Point(564, 33);
			this.edUsedBySizeMax.Name = "edUsedBySizeMax";
			this.edUsedBySizeMax.Size = new System.Drawing.Size(79, 20);
			this.edUsedBySizeMax.TabIndex = 5;
			// 
			// lblUsedBySizeMax
			// 
			this.lblUsedBySizeMax.Appearance.BackColor = System.Drawing.Color.Transparent;
			this.lblUsedBySizeMax.Appearance.Options.UseBackColor = true;
			this.lblUsedBySizeMax.Appearance.Options.UseTextOptions = true;
			this.lblUsedBySizeMax.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.lblUsedBySizeMax.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.lblUsedBySizeMax.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
			this.lblUsedBySizeMax.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
			this.lblUsedBySizeMax.Location = new System.Drawing.Point(475, 30);
			this.lblUsedBySizeMax.Name = "lblUsedBySizeMax";
			this.lblUsedBySizeMax.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.lblUsedBySizeMax.Size = new System.Drawing.Size(87, 26);
			this.lblUsedBySizeMax.TabIndex = 4;
			this.lblUsedBySizeMax.Text = "Max Size (bytes)";
			this.lblUsedBySizeMax.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// edUsedBySizeMin
			// 
			this.edUsedBySizeMin.DbController = this.dbController;
			this.edUsedBySizeMin.DbFieldName = "SIZE_MIN";
			this.edUsedBySizeMin.LabelControl = this.lblUsedBySizeMin;
			this.edUsedBySizeMin.Location = new System.Drawing.Point(372, 33);
			this.edUsedBySizeMin.Name = "edUsedBySizeMin";
			this.edUsedBySizeMin.Size = new System.Drawing.Size(79, 20);
			this.edUsedBySizeMin.TabIndex = 3;
			// 
			// lblUsedBySizeMin
			// 
			this.lblUsedBySizeMin.Appearance.BackColor = System.Drawing.Color.Transparent;
			this.lblUsedBySizeMin.Appearance.Options.UseBackColor = true;
			this.lblUsedBySizeMin.Appearance.Options.UseTextOptions = true;
			this.lblUsedBySizeMin.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.lblUsedBySizeMin.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.lblUsedBySizeMin.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
			this.lblUsedBySizeMin.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
			this.lblUsedBySizeMin.Location = new System.Drawing.Point(285, 30);
			this.lblUsedBySizeMin.Name = "lblUsedBySizeMin";
			this.lblUsedBySizeMin.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.lblUsedBySizeMin.Size = new System.Drawing.Size(85, 26);
			this.lblUsedBySizeMin.TabIndex = 2;
			this.lblUsedBySizeMin.Text = "Min Size (bytes)";
			this.lblUsedBySizeMin.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cbUsedByMediaType
			// 
			this.cbUsedByMediaType.ComboFillSql = new string[] {
        "SELECT id, code  ||\' \'|| description as description",
        "FROM ad_media_type",
        "ORDER BY code",
        null};
			this.cbUsedByMediaType.DbController = this.dbController;
			this.cbUsedByMediaType.DbFieldName = "AD_MEDIA_TYPE_ID";
			this.cbUsedByMediaType.EditValue = "";
			this.cbUsedByMediaType.LabelControl = this.lblUsedByMediaType;
			this.cbUsedByMediaType.Location = new System.Drawing.Point(104, 33);
			this.cbUsedByMediaType.Name = "cbUsedByMediaType";
			this.cbUsedByMediaType.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.cbUsedByMediaType.Properties.PopupSizeable = true;
			this.cbUsedByMediaType.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
			this.cbUsedByMediaType.Size = new System.Drawing.Size(104, 20);
			this.cbUsedByMediaType.TabIndex = 1;
			// 
			// lblUsedByMediaType
			// 
			this.lblUsedByMediaType.Appearance.BackColor = System.Drawing.Color.Transparent;
			this.lblUsedByMediaType.Appearance.Options.UseBackColor = true;
			this.lblUsedByMediaType.Appearance.Options.UseTextOptions = true;
			this.lblUsedByMediaType.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.lblUsedByMediaType.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.lblUsedByMediaType.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
			this.lblUsedByMediaType.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
			this.lblUsedByMediaType.Location = new System.Drawing.Point(7, 30);
			this.lblUsedByMediaType.Name = "lblUsedByMediaType";
			this.lblUsedByMediaType.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.lblUsedByMediaType.Size = new System.Drawing.Size(91, 26);
			this.lblUsedByMediaType.TabIndex = 0;
			this.lblUsedByMediaType.Text = "Media Type";
			this.lblUsedByMediaType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// grdItems
			// 
			this.grdItems.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.grdItems.CanMerge = false;
			this.grdItems.ChildGrids = new QUAVORIX.Admin.Components.DbGrid[0];
			this.grdItems.DbColumns.AddRange(new QUAVORIX.Admin.Components.GridColumnData[] {
            new QUAVORIX.Admin.Components.GridColumnData("SHOP_ID", "Shop", new string[] {
                        "SELECT s.id, s.code, s.description ",
                        "FROM shops s",
                        "ORDER BY s.code"}, QUAVORIX.Admin.Components.DbSearchMode.Like, ((QUAVORIX.Admin.Components.ComboItem[])(null)), "All", ((string[])(null)), ((bool)(false)), 2147483647, QUAVORIX.Admin.Components.ColumnModes.Normal, ((string[])(null)), System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.List, false, QUAVORIX.Admin.Components.DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("TILL_TYPE", "Till Type", ((string[])(null)), QUAVORIX.Admin.Components.DbSearchMode.Like, ((QUAVORIX.Admin.Components.ComboItem[])(null)), "All", ((string[])(null)), ((bool)(false)), 2147483647, QUAVORIX.Admin.Components.ColumnModes.Normal, ((string[])(null)), System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.List, false, QUAVORIX.Admin.Components.DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("TILL_ID", "Till", new string[] {
                        "SELECT t.id, t.code , t.description",
                        "FROM tills t",
                        "ORDER BY t.code"}, QUAVORIX.Admin.Components.DbSearchMode.Like, ((QUAVORIX.Admin.Components.ComboItem[])(null)), "All", ((string[])(null)), ((bool)(false)), 2147483647, QUAVORIX.Admin.Components.ColumnModes.Normal, ((string[])(null)), System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.List, false, QUAVORIX.Admin.Components.DbSortMode.Default)});
			this.grdItems.DbController = this.dbController;
			this.grdItems.DbTableName = "DISTRIBUTION_GROUPS_ITEMS";
			// 
			// grdItems.EmbeddedNavigator
			// 
			this.grdItems.EmbeddedNavigator.Buttons.Append.Visible = false;
			this.grdItems.EmbeddedNavigator.Buttons.CancelEdit.Visible = false;
			this.grdItems.EmbeddedNavigator.Buttons.Edit.Visible = false;
			this.grdItems.EmbeddedNavigator.Buttons.EndEdit.Visible = false;
			this.grdItems.EmbeddedNavigator.Buttons.Next.Visible = false;
			this.grdItems.EmbeddedNavigator.Buttons.Prev.Visible = false;
			this.grdItems.EmbeddedNavigator.Buttons.Remove.Visible = false;
			this.grdItems.EmbeddedNavigator.CustomButtons.AddRange(new DevExpress.XtraEditors.NavigatorCustomButton[] {
            new DevExpress.XtraEditors.NavigatorCustomButton(-1, 12, true, true, "Export grid data", "export")});
			this.grdItems.ExtraFilter = new string[0];
			this.grdItems.ForeignKeyField = "DISTRIBUTION_GROUP_ID";
			this.grdItems.Location = new System.Drawing.Point(12, 143);
			this.grdItems.MainView = this.vwItems;
			this.grdItems.Name = "grdItems";
			this.grdItems.Size = new System.Drawing.Size(651, 386);
			this.grdItems.TabIndex = 7;
			this.grdItems.UseEmbeddedNavigator = true;
			this.grdItems.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.vwItems});
			this.grdItems.CustomizeSearch += new QUAVORIX.Admin.Components.CustomizeSearch(this.grdItems_CustomizeSearch);
			// 
			// vwItems
			// 
			this.vwItems.GridControl = this.grdItems;
			this.vwItems.Name = "vwItems";
			this.vwItems.OptionsCustomization.AllowFilter = false;
			this.vwItems.OptionsCustomization.AllowGroup = false;
			this.vwItems.OptionsMenu.EnableColumnMenu = false;
			this.vwItems.OptionsMenu.EnableFooterMenu = false;
			this.vwItems.OptionsMenu.EnableGroupPanelMenu = false;
			this.vwItems.OptionsView.EnableAppearanceEvenRow = true;
			this.vwItems.OptionsView.EnableAppearanceOddRow = true;
			this.vwItems.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
			this.vwItems.OptionsView.ShowGroupPanel = false;
			this.vwItems.CellValueChanged += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(this.vwItems_CellValueChanged);
			// 
			// lblDescription
			// 
			this.lblDescription.Appearance.Options.UseTextOptions = true;
			this.lblDescription.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.lblDescription.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.lblDescription.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
			this.lblDescription.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
			this.lblDescription.Location = new System.Drawing.Point(12, 38);
			this.lblDescription.Name = "lblDescription";
			this.lblDescription.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.lblDescription.Size = new System.Drawing.Size(96, 26);
			this.lblDescription.TabIndex = 2;
			this.lblDescription.Text = "Description";
			this.lblDescription.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblCode
			// 
			this.lblCode.Appearance.Options.UseTextOptions = true;
			this.lblCode.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.lblCode.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.lblCode.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
			this.lblCode.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
			this.lblCode.Location = new System.Drawing.Point(12, 9);
			this.lblCode.Name = "lblCode";
			this.lblCode.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.lblCode.Size = new System.Drawing.Size(96, 26);
			this.lblCode.TabIndex = 0;
			this.lblCode.Text = "Code";
			this.lblCode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// edDescription
			// 
			this.edDescription.DbController = this.dbController;
			this.edDescription.DbFieldName = "DESCRIPTION";
			this.edDescription.LabelControl = this.lblDescription;
			this.edDescription.Location = new System.Drawing.Point(116, 41);
			this.edDescription.Name = "edDescription";
			this.edDescription.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
			this.edDescription.Size = new System.Drawing.Size(248, 20);
			this.edDescription.TabIndex = 3;
			// 
			// edCode
			// 
			this.edCode.DbController = this.dbController;
			this.edCode.DbFieldName = "CODE";
			this.edCode.LabelControl = this.lblCode;
			this.edCode.Location = new System.Drawing.Point(116, 12);
			this.edCode.Name = "edCode";
			this.edCode.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
			this.edCode.Size = new System.Drawing.Size(104, 20);
			this.edCode.TabIndex = 1;
			// 
			// tabMediaDefinitions
			// 
			this.tabMediaDefinitions.Controls.Add(this.mediaDistrListUserControlView);
			this.tabMediaDefinitions.Name = "tabMediaDefinitions";
			this.tabMediaDefinitions.Size = new System.Drawing.Size(767, 569);
			this.tabMediaDefinitions.Text = "Media files";
			// 
			// mediaDistrListUserControlView
			// 
			this.mediaDistrListUserControlView.BackColor = System.Drawing.Color.Transparent;
			this.mediaDistrListUserControlView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.mediaDistrListUserControlView.Location = new System.Drawing.Point(0, 0);
			this.mediaDistrListUserControlView.MediaTypeFolderPrefix = "Medias";
			this.mediaDistrListUserControlView.Name = "mediaDistrListUserControlView";
			this.mediaDistrListUserControlView.Size = new System.Drawing.Size(767, 569);
			this.mediaDistrListUserControlView.TabIndex = 40;
			// 
			// MediaDistrGroupsForm
			// 
			this.AutoResize = false;
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.ClientSize = new System.Drawing.Size(884, 561);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MenuText = "Distribution groups";
			this.Name = "MediaDistrGroupsForm";
			this.RibbonBigButton = true;
			this.RibbonPageGroupName = "Distribution media";
			this.RibbonPageName = "System";
			this.Text = "Distribution groups";
			this.Load += new System.EventHandler(this.MediaDistributionGroupsForm_Load);
			this.FillingSearchGrid += new QUAVORIX.Admin.Components.FormBase.FillSearchGridEvent(this.MediaDistrGroupsForm_FillingSearchGrid);
			((System.ComponentModel.ISupportInitialize)(this.pnlControls)).EndInit();
			this.pnlControls.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.tabControl)).EndInit();
			this.tabControl.ResumeLayout(false);
			this.tabMainDefinitions.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.peStatus.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gcUsedBy)).EndInit();
			this.gcUsedBy.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.edUsedBySizeMax.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.edUsedBySizeMin.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cbUsedByMediaType.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.grdItems)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.vwItems)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.edDescription.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.edCode.Properties)).EndInit();
			this.tabMediaDefinitions.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion

		protected DevExpress.XtraTab.XtraTabControl tabControl;
		protected DevExpress.XtraTab.XtraTabPage tabMainDefinitions;
		protected QUAVORIX.Admin.Components.DbGrid grdItems;
		protected DevExpress.XtraGrid.Views.Grid.GridView vwItems;
		protected QUAVORIX.Admin.Components.QUAVORIXLabelControl lblDescription;
		protected QUAVORIX.Admin.Components.QUAVORIXLabelControl lblCode;
		protected QUAVORIX.Admin.Components.DbTextEdit edDescription;
		protected QUAVORIX.Admin.Components.DbTextEdit edCode;
		protected DevExpress.XtraEditors.GroupControl gcUsedBy;
		protected QUAVORIX.Admin.Components.DbComboBox cbUsedByMediaType;
		protected QUAVORIX.Admin.Components.QUAVORIXLabelControl lblUsedByMediaType;
		protected QUAVORIX.Admin.Components.DbTextEdit edUsedBySizeMax;
		protected QUAVORIX.Admin.Components.QUAVORIXLabelControl lblUsedBySizeMax;
		protected QUAVORIX.Admin.Components.DbTextEdit edUsedBySizeMin;
		protected QUAVORIX.Admin.Components.QUAVORIXLabelControl lblUsedBySizeMin;
		protected DevExpress.XtraTab.XtraTabPage tabMediaDefinitions;
		protected MediaDistrListDistrUserControlView mediaDistrListUserControlView;
        protected QUAVORIX.Admin.Components.QUAVORIXLabelControl lblDIstrMediaStatus;
        protected DevExpress.XtraEditors.PictureEdit peStatus;
    }
}
