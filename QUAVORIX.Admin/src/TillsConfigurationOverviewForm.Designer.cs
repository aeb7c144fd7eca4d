namespace QUAVORIX.Admin
{
    partial class TillsConfigurationOverviewForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TillsConfigurationOverviewForm));
            this.chkShowOnlyEnabledTills = new QUAVORIX.Admin.Components.DbCheckEdit();
            this.lblLastUpdatedFrom = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edLastUpdatedFrom = new QUAVORIX.Admin.Components.DbDateEdit();
            this.Red = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.Orange = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.Green = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.lblShop = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.gcTillsConfigurationOverview = new DevExpress.XtraGrid.GridControl();
            this.gvTillsConfigurationOverview = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gbSelect = new QUAVORIX.Admin.Components.QUAVORIXGroupControl();
            this.rbINI = new DevExpress.XtraEditors.CheckEdit();
            this.rbDictionaries = new DevExpress.XtraEditors.CheckEdit();
            this.rbPlugins = new DevExpress.XtraEditors.CheckEdit();
            this.rbAssemblies = new DevExpress.XtraEditors.CheckEdit();
            this.rbSystem = new DevExpress.XtraEditors.CheckEdit();
            this.gbShow = new QUAVORIX.Admin.Components.QUAVORIXGroupControl();
            this.rbDate = new DevExpress.XtraEditors.CheckEdit();
            this.rbVersion = new DevExpress.XtraEditors.CheckEdit();
            this.cbShop = new QUAVORIX.Admin.Components.DbComboBox();
            this.lblRed = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.lblOrange = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.lblGreen = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.btnExportExcel = new DevExpress.XtraEditors.SimpleButton();
            this.btnUploadOnFTP = new DevExpress.XtraEditors.SimpleButton();
            this.btnSendByEmail = new DevExpress.XtraEditors.SimpleButton();
            this.progressBarControlGridLoad = new DevExpress.XtraEditors.ProgressBarControl();
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).BeginInit();
            this.pnlControls.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkShowOnlyEnabledTills.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edLastUpdatedFrom.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edLastUpdatedFrom.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcTillsConfigurationOverview)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvTillsConfigurationOverview)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbSelect)).BeginInit();
            this.gbSelect.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rbINI.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rbDictionaries.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rbPlugins.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rbAssemblies.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rbSystem.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbShow)).BeginInit();
            this.gbShow.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rbDate.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rbVersion.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbShop.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.progressBarControlGridLoad.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlControls
            // 
            this.pnlControls.Controls.Add(this.progressBarControlGridLoad);
            this.pnlControls.Controls.Add(this.btnSendByEmail);
            this.pnlControls.Controls.Add(this.btnUploadOnFTP);
            this.pnlControls.Controls.Add(this.btnExportExcel);
            this.pnlControls.Controls.Add(this.lblRed);
            this.pnlControls.Controls.Add(this.lblOrange);
            this.pnlControls.Controls.Add(this.lblGreen);
            this.pnlControls.Controls.Add(this.gbShow);
            this.pnlControls.Controls.Add(this.gbSelect);
            this.pnlControls.Controls.Add(this.chkShowOnlyEnabledTills);
            this.pnlControls.Controls.Add(this.lblLastUpdatedFrom);
            this.pnlControls.Controls.Add(this.edLastUpdatedFrom);
            this.pnlControls.Controls.Add(this.Red);
            this.pnlControls.Controls.Add(this.Orange);
            this.pnlControls.Controls.Add(this.Green);
            this.pnlControls.Controls.Add(this.lblShop);
            this.pnlControls.Controls.Add(this.cbShop);
            this.pnlControls.Controls.Add(this.gcTillsConfigurationOverview);
            this.pnlControls.Location = new System.Drawing.Point(0, 0);
            this.pnlControls.Size = new System.Drawing.Size(1060, 671);
            this.dbController.ClearExtraControls += new QUAVORIX.Admin.Components.SimpleEvent(this.dbController_ClearExtraControls);
            // 
            // chkShowOnlyEnabledTills
            // 
            this.chkShowOnlyEnabledTills.DbController = null;
            this.chkShowOnlyEnabledTills.DbFieldName = null;
            this.chkShowOnlyEnabledTills.EditValue = true;
            this.chkShowOnlyEnabledTills.Location = new System.Drawing.Point(12, 55);
            this.chkShowOnlyEnabledTills.Name = "chkShowOnlyEnabledTills";
            this.chkShowOnlyEnabledTills.Properties.Caption = "Show only enabled tills";
            this.chkShowOnlyEnabledTills.Size = new System.Drawing.Size(226, 19);
            this.chkShowOnlyEnabledTills.TabIndex = 70;
            this.chkShowOnlyEnabledTills.CheckedChanged += new System.EventHandler(this.chkShowOnlyEnabledTills_CheckedChanged);
            // 
            // lblLastUpdatedFrom
            // 
            this.lblLastUpdatedFrom.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblLastUpdatedFrom.Appearance.Options.UseBackColor = true;
            this.lblLastUpdatedFrom.Appearance.Options.UseTextOptions = true;
            this.lblLastUpdatedFrom.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblLastUpdatedFrom.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblLastUpdatedFrom.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblLastUpdatedFrom.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblLastUpdatedFrom.Location = new System.Drawing.Point(730, 8);
            this.lblLastUpdatedFrom.Name = "lblLastUpdatedFrom";
            this.lblLastUpdatedFrom.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblLastUpdatedFrom.Size = new System.Drawing.Size(163, 26);
            this.lblLastUpdatedFrom.TabIndex = 68;
            this.lblLastUpdatedFrom.Text = "Only last updated from";
            this.lblLastUpdatedFrom.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edLastUpdatedFrom
            // 
            this.edLastUpdatedFrom.DbController = null;
            this.edLastUpdatedFrom.DbFieldName = null;
            this.edLastUpdatedFrom.DbValue = new System.DateTime(((long)(0)));
            this.edLastUpdatedFrom.EditValue = new System.DateTime(((long)(0)));
            this.edLastUpdatedFrom.Location = new System.Drawing.Point(899, 12);
            this.edLastUpdatedFrom.Name = "edLastUpdatedFrom";
            this.edLastUpdatedFrom.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.edLastUpdatedFrom.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.edLastUpdatedFrom.Properties.Mask.BeepOnError = true;
            this.edLastUpdatedFrom.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.DateTimeAdvancingCaret;
            this.edLastUpdatedFrom.Properties.NullDate = "";
            this.edLastUpdatedFrom.Size = new System.Drawing.Size(131, 20);
            this.edLastUpdatedFrom.TabIndex = 69;
            this.edLastUpdatedFrom.EditValueChanged += new System.EventHandler(this.edLastUpdatedFrom_EditValueChanged);
            // 
            // Red
            // 
            this.Red.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.Red.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.Red.Appearance.ForeColor = System.Drawing.Color.Red;
            this.Red.Appearance.Options.UseBackColor = true;
            this.Red.Appearance.Options.UseForeColor = true;
            this.Red.Appearance.Options.UseTextOptions = true;
            this.Red.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.Red.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.Red.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.Red.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.Red.Location = new System.Drawing.Point(543, 731);
            this.Red.Name = "Red";
            this.Red.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.Red.Size = new System.Drawing.Size(284, 19);
            this.Red.TabIndex = 67;
            this.Red.Text = "RED: Mismatch";
            this.Red.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // Orange
            // 
            this.Orange.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.Orange.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.Orange.Appearance.ForeColor = System.Drawing.Color.Orange;
            this.Orange.Appearance.Options.UseBackColor = true;
            this.Orange.Appearance.Options.UseForeColor = true;
            this.Orange.Appearance.Options.UseTextOptions = true;
            this.Orange.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.Orange.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.Orange.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.Orange.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.Orange.Location = new System.Drawing.Point(225, 731);
            this.Orange.Name = "Orange";
            this.Orange.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.Orange.Size = new System.Drawing.Size(284, 19);
            this.Orange.TabIndex = 66;
            this.Orange.Text = "ORANGE: All the same but some missing";
            this.Orange.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // Green
            // 
            this.Green.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.Green.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.Green.Appearance.ForeColor = System.Drawing.Color.Green;
            this.Green.Appearance.Options.UseBackColor = true;
            this.Green.Appearance.Options.UseForeColor = true;
            this.Green.Appearance.Options.UseTextOptions = true;
            this.Green.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.Green.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.Green.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.Green.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.Green.Location = new System.Drawing.Point(5, 731);
            this.Green.Name = "Green";
            this.Green.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.Green.Size = new System.Drawing.Size(284, 19);
            this.Green.TabIndex = 65;
            this.Green.Text = "GREEN: All the same";
            this.Green.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblShop
            // 
            this.lblShop.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblShop.Appearance.Options.UseBackColor = true;
            this.lblShop.Appearance.Options.UseTextOptions = true;
            this.lblShop.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblShop.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblShop.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblShop.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblShop.Location = new System.Drawing.Point(12, 12);
            this.lblShop.Name = "lblShop";
            this.lblShop.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblShop.Size = new System.Drawing.Size(69, 26);
            this.lblShop.TabIndex = 64;
            this.lblShop.Text = "Shop";
            this.lblShop.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // gcTillsConfigurationOverview
            // 
            this.gcTillsConfigurationOverview.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gcTillsConfigurationOverview.EmbeddedNavigator.Margin = new System.Windows.Forms.Padding(4);
            this.gcTillsConfigurationOverview.Location = new System.Drawing.Point(1, 201);
            this.gcTillsConfigurationOverview.MainView = this.gvTillsConfigurationOverview;
            this.gcTillsConfigurationOverview.Margin = new System.Windows.Forms.Padding(4);
            this.gcTillsConfigurationOverview.Name = "gcTillsConfigurationOverview";
            this.gcTillsConfigurationOverview.Size = new System.Drawing.Size(1053, 382);
            this.gcTillsConfigurationOverview.TabIndex = 63;
            this.gcTillsConfigurationOverview.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvTillsConfigurationOverview});
            // 
            // gvTillsConfigurationOverview
            // 
            this.gvTillsConfigurationOverview.GridControl = this.gcTillsConfigurationOverview;
            this.gvTillsConfigurationOverview.HorzScrollVisibility = DevExpress.XtraGrid.Views.Base.ScrollVisibility.Always;
            this.gvTillsConfigurationOverview.Name = "gvTillsConfigurationOverview";
            this.gvTillsConfigurationOverview.OptionsCustomization.AllowFilter = false;
            this.gvTillsConfigurationOverview.OptionsCustomization.AllowGroup = false;
            this.gvTillsConfigurationOverview.OptionsMenu.EnableColumnMenu = false;
            this.gvTillsConfigurationOverview.OptionsMenu.EnableFooterMenu = false;
            this.gvTillsConfigurationOverview.OptionsMenu.EnableGroupPanelMenu = false;
            this.gvTillsConfigurationOverview.OptionsSelection.MultiSelect = true;
            this.gvTillsConfigurationOverview.OptionsSelection.MultiSelectMode = DevExpress.XtraGrid.Views.Grid.GridMultiSelectMode.CheckBoxRowSelect;
            this.gvTillsConfigurationOverview.OptionsSelection.ShowCheckBoxSelectorInColumnHeader = DevExpress.Utils.DefaultBoolean.False;
            this.gvTillsConfigurationOverview.OptionsSelection.ShowCheckBoxSelectorInGroupRow = DevExpress.Utils.DefaultBoolean.True;
            this.gvTillsConfigurationOverview.OptionsView.ColumnAutoWidth = false;
            this.gvTillsConfigurationOverview.OptionsView.EnableAppearanceEvenRow = true;
            this.gvTillsConfigurationOverview.OptionsView.EnableAppearanceOddRow = true;
            this.gvTillsConfigurationOverview.OptionsView.ShowGroupPanel = false;
            this.gvTillsConfigurationOverview.ScrollStyle = DevExpress.XtraGrid.Views.Grid.ScrollStyleFlags.LiveHorzScroll;
            this.gvTillsConfigurationOverview.CustomRowCellEdit += new DevExpress.XtraGrid.Views.Grid.CustomRowCellEditEventHandler(this.gvTillsConfigurationOverview_CustomRowCellEdit);
            // 
            // gbSelect
            // 
            this.gbSelect.Controls.Add(this.rbINI);
            this.gbSelect.Controls.Add(this.rbDictionaries);
            this.gbSelect.Controls.Add(this.rbPlugins);
            this.gbSelect.Controls.Add(this.rbAssemblies);
            this.gbSelect.Controls.Add(this.rbSystem);
            this.gbSelect.Location = new System.Drawing.Point(349, 5);
            this.gbSelect.MaximumSize = new System.Drawing.Size(130, 160);
            this.gbSelect.Name = "gbSelect";
            this.gbSelect.Size = new System.Drawing.Size(130, 160);
            this.gbSelect.TabIndex = 73;
            this.gbSelect.Text = "Select";
            // 
            // rbINI
            // 
            this.rbINI.Location = new System.Drawing.Point(5, 127);
            this.rbINI.Name = "rbINI";
            this.rbINI.Properties.Caption = "INI";
            this.rbINI.Properties.CheckBoxOptions.Style = DevExpress.XtraEditors.Controls.CheckBoxStyle.SvgRadioButton2;
            this.rbINI.Properties.RadioGroupIndex = 1;
            this.rbINI.Size = new System.Drawing.Size(119, 19);
            this.rbINI.TabIndex = 70;
            this.rbINI.TabStop = false;
            this.rbINI.CheckedChanged += new System.EventHandler(this.rbINI_CheckedChanged);
            // 
            // rbDictionaries
            // 
            this.rbDictionaries.Location = new System.Drawing.Point(5, 102);
            this.rbDictionaries.Name = "rbDictionaries";
            this.rbDictionaries.Properties.Caption = "Dictionaries";
            this.rbDictionaries.Properties.CheckBoxOptions.Style = DevExpress.XtraEditors.Controls.CheckBoxStyle.SvgRadioButton2;
            this.rbDictionaries.Properties.RadioGroupIndex = 1;
            this.rbDictionaries.Size = new System.Drawing.Size(119, 19);
            this.rbDictionaries.TabIndex = 69;
            this.rbDictionaries.TabStop = false;
            this.rbDictionaries.CheckedChanged += new System.EventHandler(this.rbDictionaries_CheckedChanged);
            // 
            // rbPlugins
            // 
            this.rbPlugins.Location = new System.Drawing.Point(5, 77);
            this.rbPlugins.Name = "rbPlugins";
            this.rbPlugins.Properties.Caption = "Plugins";
            this.rbPlugins.Properties.CheckBoxOptions.Style = DevExpress.XtraEditors.Controls.CheckBoxStyle.SvgRadioButton2;
            this.rbPlugins.Properties.RadioGroupIndex = 1;
            this.rbPlugins.Size = new System.Drawing.Size(119, 19);
            this.rbPlugins.TabIndex = 68;
            this.rbPlugins.TabStop = false;
            this.rbPlugins.CheckedChanged += new System.EventHandler(this.rbPlugins_CheckedChanged);
            // 
            // rbAssemblies
            // 
            this.rbAssemblies.Location = new System.Drawing.Point(5, 52);
            this.rbAssemblies.Name = "rbAssemblies";
            this.rbAssemblies.Properties.Caption = "Assemblies";
            this.rbAssemblies.Properties.CheckBoxOptions.Style = DevExpress.XtraEditors.Controls.CheckBoxStyle.SvgRadioButton2;
            this.rbAssemblies.Properties.RadioGroupIndex = 1;
            this.rbAssemblies.Size = new System.Drawing.Size(119, 19);
            this.rbAssemblies.TabIndex = 67;
            this.rbAssemblies.TabStop = false;
            this.rbAssemblies.CheckedChanged += new System.EventHandler(this.rbAssemblies_CheckedChanged);
            // 
            // rbSystem
            // 
            this.rbSystem.EditValue = true;
            this.rbSystem.Location = new System.Drawing.Point(5, 27);
            this.rbSystem.Name = "rbSystem";
            this.rbSystem.Properties.Caption = "System";
            this.rbSystem.Properties.CheckBoxOptions.Style = DevExpress.XtraEditors.Controls.CheckBoxStyle.SvgRadioButton2;
            this.rbSystem.Properties.RadioGroupIndex = 1;
            this.rbSystem.Size = new System.Drawing.Size(119, 19);
            this.rbSystem.TabIndex = 66;
            this.rbSystem.CheckedChanged += new System.EventHandler(this.rbSystem_CheckedChanged);
            // 
            // gbShow
            // 
            this.gbShow.Controls.Add(this.rbDate);
            this.gbShow.Controls.Add(this.rbVersion);
            this.gbShow.Location = new System.Drawing.Point(495, 5);
            this.gbShow.MaximumSize = new System.Drawing.Size(120, 75);
            this.gbShow.Name = "gbShow";
            this.gbShow.Size = new System.Drawing.Size(120, 75);
            this.gbShow.TabIndex = 74;
            this.gbShow.Text = "Show";
            // 
            // rbDate
            // 
            this.rbDate.Location = new System.Drawing.Point(5, 51);
            this.rbDate.Name = "rbDate";
            this.rbDate.Properties.Caption = "Date / Time";
            this.rbDate.Properties.CheckBoxOptions.Style = DevExpress.XtraEditors.Controls.CheckBoxStyle.SvgRadioButton2;
            this.rbDate.Properties.RadioGroupIndex = 2;
            this.rbDate.Size = new System.Drawing.Size(110, 19);
            this.rbDate.TabIndex = 68;
            this.rbDate.TabStop = false;
            this.rbDate.CheckedChanged += new System.EventHandler(this.rbDate_CheckedChanged);
            // 
            // rbVersion
            // 
            this.rbVersion.EditValue = true;
            this.rbVersion.Location = new System.Drawing.Point(5, 25);
            this.rbVersion.Name = "rbVersion";
            this.rbVersion.Properties.Caption = "Version";
            this.rbVersion.Properties.CheckBoxOptions.Style = DevExpress.XtraEditors.Controls.CheckBoxStyle.SvgRadioButton2;
            this.rbVersion.Properties.RadioGroupIndex = 2;
            this.rbVersion.Size = new System.Drawing.Size(110, 19);
            this.rbVersion.TabIndex = 67;
            this.rbVersion.CheckedChanged += new System.EventHandler(this.rbVersion_CheckedChanged);
            // 
            // cbShop
            // 
            this.cbShop.ComboFillSql = null;
            this.cbShop.DbController = null;
            this.cbShop.DbFieldName = "";
            this.cbShop.EditValue = "";
            this.cbShop.LabelControl = this.lblShop;
            this.cbShop.Location = new System.Drawing.Point(96, 12);
            this.cbShop.Name = "cbShop";
            this.cbShop.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbShop.Properties.PopupSizeable = true;
            this.cbShop.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            this.cbShop.Size = new System.Drawing.Size(236, 20);
            this.cbShop.TabIndex = 62;
            this.cbShop.SelectedValueChanged += new System.EventHandler(this.cbShops_SelectedValueChanged);
            // 
            // lblRed
            // 
            this.lblRed.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblRed.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblRed.Appearance.ForeColor = System.Drawing.Color.Red;
            this.lblRed.Appearance.Options.UseBackColor = true;
            this.lblRed.Appearance.Options.UseForeColor = true;
            this.lblRed.Appearance.Options.UseTextOptions = true;
            this.lblRed.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblRed.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblRed.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblRed.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblRed.Location = new System.Drawing.Point(471, 647);
            this.lblRed.Name = "lblRed";
            this.lblRed.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblRed.Size = new System.Drawing.Size(123, 19);
            this.lblRed.TabIndex = 77;
            this.lblRed.Text = "RED: Mismatch";
            this.lblRed.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblOrange
            // 
            this.lblOrange.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblOrange.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblOrange.Appearance.ForeColor = System.Drawing.Color.Orange;
            this.lblOrange.Appearance.Options.UseBackColor = true;
            this.lblOrange.Appearance.Options.UseForeColor = true;
            this.lblOrange.Appearance.Options.UseTextOptions = true;
            this.lblOrange.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblOrange.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblOrange.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblOrange.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblOrange.Location = new System.Drawing.Point(190, 647);
            this.lblOrange.Name = "lblOrange";
            this.lblOrange.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblOrange.Size = new System.Drawing.Size(283, 19);
            this.lblOrange.TabIndex = 76;
            this.lblOrange.Text = "ORANGE: All the same but some missing";
            this.lblOrange.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblGreen
            // 
            this.lblGreen.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblGreen.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblGreen.Appearance.ForeColor = System.Drawing.Color.Green;
            this.lblGreen.Appearance.Options.UseBackColor = true;
            this.lblGreen.Appearance.Options.UseForeColor = true;
            this.lblGreen.Appearance.Options.UseTextOptions = true;
            this.lblGreen.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblGreen.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblGreen.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblGreen.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblGreen.Location = new System.Drawing.Point(5, 647);
            this.lblGreen.Name = "lblGreen";
            this.lblGreen.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblGreen.Size = new System.Drawing.Size(179, 19);
            this.lblGreen.TabIndex = 75;
            this.lblGreen.Text = "GREEN: All the same";
            this.lblGreen.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnExportExcel
            // 
            this.btnExportExcel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btnExportExcel.Location = new System.Drawing.Point(600, 630);
            this.btnExportExcel.Name = "btnExportExcel";
            this.btnExportExcel.Size = new System.Drawing.Size(129, 36);
            this.btnExportExcel.TabIndex = 78;
            this.btnExportExcel.Text = "Export Locally";
            this.btnExportExcel.Click += new System.EventHandler(this.btnExportExcel_Click);
            // 
            // btnUploadOnFTP
            // 
            this.btnUploadOnFTP.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btnUploadOnFTP.Location = new System.Drawing.Point(752, 630);
            this.btnUploadOnFTP.Name = "btnUploadOnFTP";
            this.btnUploadOnFTP.Size = new System.Drawing.Size(132, 35);
            this.btnUploadOnFTP.TabIndex = 79;
            this.btnUploadOnFTP.Text = "Upload On FTP";
            this.btnUploadOnFTP.Click += new System.EventHandler(this.btnUploadOnFTP_Click);
            // 
            // btnSendByEmail
            // 
            this.btnSendByEmail.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSendByEmail.Location = new System.Drawing.Point(911, 630);
            this.btnSendByEmail.Name = "btnSendByEmail";
            this.btnSendByEmail.Size = new System.Drawing.Size(137, 35);
            this.btnSendByEmail.TabIndex = 80;
            this.btnSendByEmail.Text = "Send By Email";
            this.btnSendByEmail.Click += new System.EventHandler(this.btnSendByEmail_Click);
            // 
            // progressBarControlGridLoad
            // 
            this.progressBarControlGridLoad.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.progressBarControlGridLoad.Location = new System.Drawing.Point(1, 581);
            this.progressBarControlGridLoad.Name = "progressBarControlGridLoad";
            this.progressBarControlGridLoad.Properties.ShowTitle = true;
            this.progressBarControlGridLoad.Size = new System.Drawing.Size(1053, 18);
            this.progressBarControlGridLoad.TabIndex = 81;
            this.progressBarControlGridLoad.Visible = false;
            // 
            // TillsConfigurationOverviewForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1060, 671);
            this.EnableToolbarDelete = false;
            this.EnableToolbarInsert = false;
            this.EnableToolbarSearch = false;
            this.EnableToolbarUndo = false;
            this.EnableToolbarUpdate = false;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MenuText = "Tills configuration overview";
            this.Name = "TillsConfigurationOverviewForm";
            this.RibbonBigButton = true;
            this.RibbonPageGroupName = "Tills";
            this.RibbonPageName = "Support";
            this.Text = "Tills Configuration Overview";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.TillsConfigurationOverviewForm_FormClosed);
            this.Load += new System.EventHandler(this.TillsConfigurationOverviewForm_Load);
            this.Shown += new System.EventHandler(this.TillsConfigurationOverviewForm_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).EndInit();
            this.pnlControls.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chkShowOnlyEnabledTills.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edLastUpdatedFrom.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edLastUpdatedFrom.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcTillsConfigurationOverview)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvTillsConfigurationOverview)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbSelect)).EndInit();
            this.gbSelect.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.rbINI.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rbDictionaries.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rbPlugins.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rbAssemblies.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rbSystem.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbShow)).EndInit();
            this.gbShow.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.rbDate.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rbVersion.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbShop.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.progressBarControlGridLoad.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraEditors.SimpleButton btnExportExcel;
        private DevExpress.XtraEditors.SimpleButton btnUploadOnFTP;
        private DevExpress.XtraEditors.SimpleButton btnSendByEmail;
        private Components.DbCheckEdit chkShowOnlyEnabledTills;
        private Components.QUAVORIXLabelControl lblLastUpdatedFrom;
        private Components.DbDateEdit edLastUpdatedFrom;
        private Components.QUAVORIXLabelControl Red;
        private Components.QUAVORIXLabelControl Orange;
        private Components.QUAVORIXLabelControl Green;
        private Components.QUAVORIXLabelControl lblShop;
        private DevExpress.XtraGrid.GridControl gcTillsConfigurationOverview;
        private DevExpress.XtraGrid.Views.Grid.GridView gvTillsConfigurationOverview;
        private Components.QUAVORIXGroupControl gbSelect;
        private Components.QUAVORIXGroupControl gbShow;
        private DevExpress.XtraEditors.CheckEdit rbINI;
        private DevExpress.XtraEditors.CheckEdit rbDictionaries;
        private DevExpress.XtraEditors.CheckEdit rbPlugins;
        private DevExpress.XtraEditors.CheckEdit rbAssemblies;
        private DevExpress.XtraEditors.CheckEdit rbSystem;
        private DevExpress.XtraEditors.CheckEdit rbDate;
        private DevExpress.XtraEditors.CheckEdit rbVersion;
        protected Components.DbComboBox cbShop;
        private Components.QUAVORIXLabelControl lblRed;
        private Components.QUAVORIXLabelControl lblOrange;
        private Components.QUAVORIXLabelControl lblGreen;
        private DevExpress.XtraEditors.ProgressBarControl progressBarControlGridLoad;
    }
}
