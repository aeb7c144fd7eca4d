using QUAVORIX.Admin.Components;
namespace QUAVORIX.Admin
{
	partial class TillTemplatesForm
	{
		/// <summary>
		/// Variabile di progettazione necessaria.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Pulire le risorse in uso.
		/// </summary>
		/// <param name="disposing">ha valore true se le risorse gestite devono essere eliminate, false in caso contrario.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Codice generato da Progettazione Windows Form

		/// <summary>
		/// Metodo necessario per il supporto della finestra di progettazione. Non modificare
		/// il contenuto del metodo con l'editor di codice.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TillTemplatesForm));
            this.medDescription = new QUAVORIX.Admin.Components.DbMultiLanguageEdit();
            this.lblDescription = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.pbTillType = new System.Windows.Forms.PictureBox();
            this.cbVisibilityCriteria = new QUAVORIX.Admin.Components.DbSearchComboBox();
            this.lblVisibilityCriteria = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.btnKeyboardConfig = new DevExpress.XtraEditors.SimpleButton();
            this.lblCode = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edCode = new QUAVORIX.Admin.Components.DbTextEdit();
            this.btnCopyConfig = new DevExpress.XtraEditors.SimpleButton();
            this.chkIsOwnerTemplate = new QUAVORIX.Admin.Components.DbCheckEdit();
            this.cbOwnerTemplate = new QUAVORIX.Admin.Components.DbComboBox();
            this.lblOwnerTemplate = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.grpTemplateInheritance = new DevExpress.XtraEditors.GroupControl();
            this.lblLayerDetails = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.grdLayerDetails = new QUAVORIX.Admin.Components.QUAVORIXGridControl();
            this.vwLayerDetails = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colLayer = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colInherit = new DevExpress.XtraGrid.Columns.GridColumn();
            this.cbSkin = new QUAVORIX.Admin.Components.DbComboBox();
            this.lblSkin = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.tabControl = new DevExpress.XtraTab.XtraTabControl();
            this.tabMainDefinitions = new DevExpress.XtraTab.XtraTabPage();
            this.cbShowCurrencyOnSellingList = new QUAVORIX.Admin.Components.DbCheckEdit();
            this.lblTemplateType = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.cbTemplateType = new QUAVORIX.Admin.Components.DbComboBox();
            this.cbAspectRatio = new QUAVORIX.Admin.Components.DbComboBox();
            this.lblAspectRatio = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.tabItemFont = new DevExpress.XtraTab.XtraTabPage();
            this.btnColumnsDefinition = new DevExpress.XtraEditors.SimpleButton();
            this.grdItemFonts = new QUAVORIX.Admin.Components.DbGrid();
            this.vwItemFonts = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.imcTemplateTypes = new DevExpress.Utils.ImageCollection(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).BeginInit();
            this.pnlControls.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.medDescription.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbTillType)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbVisibilityCriteria.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edCode.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkIsOwnerTemplate.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbOwnerTemplate.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpTemplateInheritance)).BeginInit();
            this.grpTemplateInheritance.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdLayerDetails)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwLayerDetails)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbSkin.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabControl)).BeginInit();
            this.tabControl.SuspendLayout();
            this.tabMainDefinitions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbShowCurrencyOnSellingList.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbTemplateType.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbAspectRatio.Properties)).BeginInit();
            this.tabItemFont.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdItemFonts)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwItemFonts)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imcTemplateTypes)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlControls
            // 
            this.pnlControls.Controls.Add(this.tabControl);
            this.pnlControls.Controls.Add(this.btnCopyConfig);
            this.pnlControls.Controls.Add(this.btnKeyboardConfig);
            this.pnlControls.Controls.Add(this.pbTillType);
            this.pnlControls.Location = new System.Drawing.Point(305, 0);
            this.pnlControls.Size = new System.Drawing.Size(579, 580);
            // 
            // dbController
            // 
            this.dbController.DbLanguageTableName = "LAN_TILL_TEMPLATES";
            this.dbController.DbSearchTableAlias = "T";
            this.dbController.DbTableName = "TILL_TEMPLATES";
            this.dbController.SearchColumnNames = new string[] {
        "Code",
        "Type",
        "Description"};
            this.dbController.SearchStatement = new string[] {
        "SELECT t.id, ",
        "t.code,",
        "#template_type#,",
        "COALESCE(lol.description, lsl.description, t.description),",
        "!!ReadOnlyVisibility",
        "FROM till_templates t",
        "LEFT JOIN lan_till_templates lol ON (lol.field_name = \'DESCRIPTION\' AND lol.lan" +
            "guage_id = !!CurrentLanguageID AND lol.parent_id = t.id)",
        "LEFT JOIN lan_till_templates lsl ON (lsl.field_name = \'DESCRIPTION\' AND lsl.lan" +
            "guage_id = !!MainLanguageID AND lsl.parent_id = t.id)",
        "WHERE 1=1",
        "!!VisibilityChildFilter",
        "ORDER BY t.code"};
            this.dbController.LoadExtraRecordData += new QUAVORIX.Admin.Components.RecordHandlingEvent(this.dbController_LoadExtraRecordData);
            this.dbController.SaveExtraRecordData += new QUAVORIX.Admin.Components.RecordHandlingEvent(this.dbController_SaveExtraRecordData);
            this.dbController.AssignUnboundedControls += new QUAVORIX.Admin.Components.TableHandlingEvent(this.dbController_AssignUnboundedControls);
            this.dbController.BeforeInsert += new QUAVORIX.Admin.Components.CheckUserInputEvent(this.dbController_BeforeInsert);
            this.dbController.BeforeUpdate += new QUAVORIX.Admin.Components.CheckUserInputEvent(this.dbController_BeforeUpdate);
            this.dbController.AfterUpdate += new QUAVORIX.Admin.Components.RecordHandlingEvent(this.dbController_AfterUpdate);
            this.dbController.BeforeDelete += new QUAVORIX.Admin.Components.CheckUserInputEvent(this.dbController_BeforeDelete);
            this.dbController.ClearExtraControls += new QUAVORIX.Admin.Components.SimpleEvent(this.dbController_ClearExtraControls);
            // 
            // medDescription
            // 
            this.medDescription.DbController = this.dbController;
            this.medDescription.DbFieldName = "DESCRIPTION";
            this.medDescription.LabelControl = this.lblDescription;
            this.medDescription.Location = new System.Drawing.Point(125, 45);
            this.medDescription.Name = "medDescription";
            this.medDescription.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.None;
            this.medDescription.Size = new System.Drawing.Size(420, 20);
            this.medDescription.TabIndex = 3;
            // 
            // lblDescription
            // 
            this.lblDescription.Appearance.Options.UseTextOptions = true;
            this.lblDescription.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblDescription.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblDescription.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblDescription.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblDescription.Location = new System.Drawing.Point(10, 42);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblDescription.Size = new System.Drawing.Size(109, 26);
            this.lblDescription.TabIndex = 2;
            this.lblDescription.Text = "Description";
            this.lblDescription.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pbTillType
            // 
            this.pbTillType.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.pbTillType.BackColor = System.Drawing.Color.Transparent;
            this.pbTillType.Location = new System.Drawing.Point(6, 538);
            this.pbTillType.Name = "pbTillType";
            this.pbTillType.Size = new System.Drawing.Size(44, 35);
            this.pbTillType.TabIndex = 29;
            this.pbTillType.TabStop = false;
            // 
            // cbVisibilityCriteria
            // 
            this.cbVisibilityCriteria.AlphanumericSort = true;
            this.cbVisibilityCriteria.ComboFillSql = new string[] {
        "SELECT ",
        "visibility_criteria.id,",
        "visibility_criteria.code,",
        "visibility_criteria.description,",
        "  !!ReadOnlyVisibilityTable",
        "FROM visibility_criteria",
        "LEFT OUTER JOIN visibility_categories vc ON ",
        "  visibility_criteria.visibility_category_id = vc.id",
        "WHERE",
        "  COALESCE (vc.apply_popup, 1) = 1",
        "!!VisibilityTableFilter",
        ""};
            this.cbVisibilityCriteria.DbController = this.dbController;
            this.cbVisibilityCriteria.DbFieldName = "VISIBILITY_CRITERIA_ID";
            this.cbVisibilityCriteria.EditValue = "dbComboBox1";
            this.cbVisibilityCriteria.EditWidth = 80;
            this.cbVisibilityCriteria.LabelControl = this.lblVisibilityCriteria;
            this.cbVisibilityCriteria.Location = new System.Drawing.Point(125, 75);
            this.cbVisibilityCriteria.Name = "cbVisibilityCriteria";
            this.cbVisibilityCriteria.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbVisibilityCriteria.SearchColumnNames = new string[] {
        "Code",
        "Description"};
            this.cbVisibilityCriteria.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            this.cbVisibilityCriteria.Size = new System.Drawing.Size(233, 20);
            this.cbVisibilityCriteria.TabIndex = 5;
            this.cbVisibilityCriteria.ToOpenFormName = null;
            // 
            // lblVisibilityCriteria
            // 
            this.lblVisibilityCriteria.Appearance.Options.UseTextOptions = true;
            this.lblVisibilityCriteria.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblVisibilityCriteria.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblVisibilityCriteria.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblVisibilityCriteria.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblVisibilityCriteria.Location = new System.Drawing.Point(10, 72);
            this.lblVisibilityCriteria.Name = "lblVisibilityCriteria";
            this.lblVisibilityCriteria.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblVisibilityCriteria.Size = new System.Drawing.Size(109, 26);
            this.lblVisibilityCriteria.TabIndex = 4;
            this.lblVisibilityCriteria.Text = "Visibility criteria";
            this.lblVisibilityCriteria.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnKeyboardConfig
            // 
            this.btnKeyboardConfig.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnKeyboardConfig.Location = new System.Drawing.Point(442, 540);
            this.btnKeyboardConfig.Name = "btnKeyboardConfig";
            this.btnKeyboardConfig.Size = new System.Drawing.Size(125, 30);
            this.btnKeyboardConfig.TabIndex = 2;
            this.btnKeyboardConfig.Text = "Configure keyboard";
            this.btnKeyboardConfig.Click += new System.EventHandler(this.btnKeyboardConfig_Click);
            // 
            // lblCode
            // 
            this.lblCode.Appearance.Options.UseTextOptions = true;
            this.lblCode.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblCode.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblCode.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblCode.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblCode.Location = new System.Drawing.Point(10, 12);
            this.lblCode.Name = "lblCode";
            this.lblCode.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblCode.Size = new System.Drawing.Size(109, 26);
            this.lblCode.TabIndex = 0;
            this.lblCode.Text = "Code";
            this.lblCode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edCode
            // 
            this.edCode.DbController = this.dbController;
            this.edCode.DbFieldName = "CODE";
            this.edCode.LabelControl = this.lblCode;
            this.edCode.Location = new System.Drawing.Point(125, 15);
            this.edCode.Name = "edCode";
            this.edCode.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            this.edCode.Size = new System.Drawing.Size(104, 20);
            this.edCode.TabIndex = 1;
            // 
            // btnCopyConfig
            // 
            this.btnCopyConfig.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCopyConfig.Location = new System.Drawing.Point(311, 540);
            this.btnCopyConfig.Name = "btnCopyConfig";
            this.btnCopyConfig.Size = new System.Drawing.Size(125, 30);
            this.btnCopyConfig.TabIndex = 1;
            this.btnCopyConfig.Text = "Copy configuration";
            this.btnCopyConfig.Click += new System.EventHandler(this.btnCopyConfig_Click);
            // 
            // chkIsOwnerTemplate
            // 
            this.chkIsOwnerTemplate.DbController = this.dbController;
            this.chkIsOwnerTemplate.DbFieldName = "IS_OWNER_TEMPLATE";
            this.chkIsOwnerTemplate.Location = new System.Drawing.Point(10, 25);
            this.chkIsOwnerTemplate.Name = "chkIsOwnerTemplate";
            this.chkIsOwnerTemplate.Properties.Caption = "This template is an owner template";
            this.chkIsOwnerTemplate.Size = new System.Drawing.Size(352, 19);
            this.chkIsOwnerTemplate.TabIndex = 0;
            this.chkIsOwnerTemplate.CheckedChanged += new System.EventHandler(this.chkIsOwnerTemplate_CheckedChanged);
            // 
            // cbOwnerTemplate
            // 
            this.cbOwnerTemplate.ComboFillSql = new string[] {
        "SELECT",
        "t.id, CAST(t.code AS VARCHAR(20)) || \' \' ||",
        "COALESCE(",
        " (SELECT description FROM lan_till_templates",
        "   WHERE parent_id = t.id",
        "   AND field_name = \'DESCRIPTION\'",
        "   AND language_id = !!CurrentLanguageID ),",
        " (SELECT description FROM lan_till_templates",
        "    WHERE parent_id = t.id",
        "    AND field_name = \'DESCRIPTION\'",
        "    AND language_id = !!MainLanguageID ),",
        " t.description)",
        "description",
        "FROM till_templates t",
        "WHERE t.is_owner_template=1",
        "!!VisibilityChildFilter",
        "!!TillTemplateFilter",
        "!!OwnerTemplateFilter",
        "ORDER BY t.code"};
            this.cbOwnerTemplate.DbController = this.dbController;
            this.cbOwnerTemplate.DbFieldName = "OWNER_TEMPLATE_ID";
            this.cbOwnerTemplate.EditValue = "dbComboBox1";
            this.cbOwnerTemplate.LabelControl = this.lblOwnerTemplate;
            this.cbOwnerTemplate.Location = new System.Drawing.Point(110, 53);
            this.cbOwnerTemplate.Name = "cbOwnerTemplate";
            this.cbOwnerTemplate.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbOwnerTemplate.Properties.PopupSizeable = true;
            this.cbOwnerTemplate.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            this.cbOwnerTemplate.Size = new System.Drawing.Size(248, 20);
            this.cbOwnerTemplate.TabIndex = 2;
            this.cbOwnerTemplate.SelectedIndexChanged += new System.EventHandler(this.cbOwnerTemplate_SelectedIndexChanged);
            // 
            // lblOwnerTemplate
            // 
            this.lblOwnerTemplate.Appearance.Options.UseTextOptions = true;
            this.lblOwnerTemplate.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblOwnerTemplate.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblOwnerTemplate.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblOwnerTemplate.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblOwnerTemplate.Location = new System.Drawing.Point(9, 50);
            this.lblOwnerTemplate.Name = "lblOwnerTemplate";
            this.lblOwnerTemplate.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblOwnerTemplate.Size = new System.Drawing.Size(96, 26);
            this.lblOwnerTemplate.TabIndex = 1;
            this.lblOwnerTemplate.Text = "Owner template";
            this.lblOwnerTemplate.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // grpTemplateInheritance
            // 
            this.grpTemplateInheritance.Controls.Add(this.lblLayerDetails);
            this.grpTemplateInheritance.Controls.Add(this.grdLayerDetails);
            this.grpTemplateInheritance.Controls.Add(this.chkIsOwnerTemplate);
            this.grpTemplateInheritance.Controls.Add(this.cbOwnerTemplate);
            this.grpTemplateInheritance.Controls.Add(this.lblOwnerTemplate);
            this.grpTemplateInheritance.Location = new System.Drawing.Point(10, 194);
            this.grpTemplateInheritance.Name = "grpTemplateInheritance";
            this.grpTemplateInheritance.Size = new System.Drawing.Size(460, 300);
            this.grpTemplateInheritance.TabIndex = 12;
            this.grpTemplateInheritance.Text = "Template inheritance";
            // 
            // lblLayerDetails
            // 
            this.lblLayerDetails.Appearance.Options.UseTextOptions = true;
            this.lblLayerDetails.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblLayerDetails.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Bottom;
            this.lblLayerDetails.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblLayerDetails.Location = new System.Drawing.Point(6, 91);
            this.lblLayerDetails.Name = "lblLayerDetails";
            this.lblLayerDetails.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblLayerDetails.Size = new System.Drawing.Size(343, 13);
            this.lblLayerDetails.TabIndex = 3;
            this.lblLayerDetails.Text = "Inheritable layers";
            this.lblLayerDetails.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // grdLayerDetails
            // 
            this.grdLayerDetails.Location = new System.Drawing.Point(5, 109);
            this.grdLayerDetails.MainView = this.vwLayerDetails;
            this.grdLayerDetails.Name = "grdLayerDetails";
            this.grdLayerDetails.Size = new System.Drawing.Size(450, 186);
            this.grdLayerDetails.TabIndex = 4;
            this.grdLayerDetails.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.vwLayerDetails});
            // 
            // vwLayerDetails
            // 
            this.vwLayerDetails.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colLayer,
            this.colInherit});
            this.vwLayerDetails.GridControl = this.grdLayerDetails;
            this.vwLayerDetails.Name = "vwLayerDetails";
            this.vwLayerDetails.OptionsBehavior.Editable = false;
            this.vwLayerDetails.OptionsCustomization.AllowFilter = false;
            this.vwLayerDetails.OptionsCustomization.AllowGroup = false;
            this.vwLayerDetails.OptionsMenu.EnableColumnMenu = false;
            this.vwLayerDetails.OptionsMenu.EnableFooterMenu = false;
            this.vwLayerDetails.OptionsMenu.EnableGroupPanelMenu = false;
            this.vwLayerDetails.OptionsView.EnableAppearanceEvenRow = true;
            this.vwLayerDetails.OptionsView.EnableAppearanceOddRow = true;
            this.vwLayerDetails.OptionsView.ShowGroupPanel = false;
            this.vwLayerDetails.Click += new System.EventHandler(this.vwLayerDetails_Click);
            // 
            // colLayer
            // 
            this.colLayer.Caption = "Layer";
            this.colLayer.FieldName = "layer";
            this.colLayer.Name = "colLayer";
            this.colLayer.Visible = true;
            this.colLayer.VisibleIndex = 0;
            this.colLayer.Width = 183;
            // 
            // colInherit
            // 
            this.colInherit.Caption = "Inheritable";
            this.colInherit.FieldName = "inheritable";
            this.colInherit.Name = "colInherit";
            this.colInherit.Visible = true;
            this.colInherit.VisibleIndex = 1;
            this.colInherit.Width = 83;
            // 
            // cbSkin
            // 
            this.cbSkin.ComboFillSql = new string[] {
        "SELECT ",
        "id, CAST(code AS VARCHAR(30)) || \' \' || description",
        "FROM skins",
        "ORDER BY code"};
            this.cbSkin.DbController = this.dbController;
            this.cbSkin.DbFieldName = "SKIN_ID";
            this.cbSkin.EditValue = "dbComboBox1";
            this.cbSkin.LabelControl = this.lblSkin;
            this.cbSkin.Location = new System.Drawing.Point(125, 135);
            this.cbSkin.Name = "cbSkin";
            this.cbSkin.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbSkin.Properties.PopupSizeable = true;
            this.cbSkin.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            this.cbSkin.Size = new System.Drawing.Size(233, 20);
            this.cbSkin.TabIndex = 11;
            this.cbSkin.SelectedIndexChanged += new System.EventHandler(this.cbSkin_SelectedIndexChanged);
            // 
            // lblSkin
            // 
            this.lblSkin.Appearance.Options.UseTextOptions = true;
            this.lblSkin.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblSkin.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblSkin.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblSkin.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblSkin.Location = new System.Drawing.Point(10, 132);
            this.lblSkin.Name = "lblSkin";
            this.lblSkin.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblSkin.Size = new System.Drawing.Size(109, 26);
            this.lblSkin.TabIndex = 10;
            this.lblSkin.Text = "Skin";
            this.lblSkin.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tabControl
            // 
            this.tabControl.Location = new System.Drawing.Point(0, 0);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedTabPage = this.tabMainDefinitions;
            this.tabControl.Size = new System.Drawing.Size(579, 534);
            this.tabControl.TabIndex = 0;
            this.tabControl.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.tabMainDefinitions,
            this.tabItemFont});
            // 
            // tabMainDefinitions
            // 
            this.tabMainDefinitions.Controls.Add(this.cbShowCurrencyOnSellingList);
            this.tabMainDefinitions.Controls.Add(this.lblTemplateType);
            this.tabMainDefinitions.Controls.Add(this.cbTemplateType);
            this.tabMainDefinitions.Controls.Add(this.cbAspectRatio);
            this.tabMainDefinitions.Controls.Add(this.lblAspectRatio);
            this.tabMainDefinitions.Controls.Add(this.lblCode);
            this.tabMainDefinitions.Controls.Add(this.cbSkin);
            this.tabMainDefinitions.Controls.Add(this.edCode);
            this.tabMainDefinitions.Controls.Add(this.lblSkin);
            this.tabMainDefinitions.Controls.Add(this.lblVisibilityCriteria);
            this.tabMainDefinitions.Controls.Add(this.lblDescription);
            this.tabMainDefinitions.Controls.Add(this.grpTemplateInheritance);
            this.tabMainDefinitions.Controls.Add(this.cbVisibilityCriteria);
            this.tabMainDefinitions.Controls.Add(this.medDescription);
            this.tabMainDefinitions.Name = "tabMainDefinitions";
            this.tabMainDefinitions.Size = new System.Drawing.Size(573, 506);
            this.tabMainDefinitions.Text = "Main definitions";
            // 
            // cbShowCurrencyOnSellingList
            // 
            this.cbShowCurrencyOnSellingList.DbController = this.dbController;
            this.cbShowCurrencyOnSellingList.DbFieldName = "SHOW_CURRENCY_ON_SELLING_LIST";
            this.cbShowCurrencyOnSellingList.Location = new System.Drawing.Point(10, 163);
            this.cbShowCurrencyOnSellingList.Name = "cbShowCurrencyOnSellingList";
            this.cbShowCurrencyOnSellingList.Properties.Caption = "Show currency symbol on selling list";
            this.cbShowCurrencyOnSellingList.Size = new System.Drawing.Size(352, 19);
            this.cbShowCurrencyOnSellingList.TabIndex = 13;
            // 
            // lblTemplateType
            // 
            this.lblTemplateType.Appearance.Options.UseTextOptions = true;
            this.lblTemplateType.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblTemplateType.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblTemplateType.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblTemplateType.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblTemplateType.Location = new System.Drawing.Point(10, 102);
            this.lblTemplateType.Name = "lblTemplateType";
            this.lblTemplateType.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblTemplateType.Size = new System.Drawing.Size(109, 26);
            this.lblTemplateType.TabIndex = 8;
            this.lblTemplateType.Text = "Template Type";
            this.lblTemplateType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbTemplateType
            // 
            this.cbTemplateType.ComboFillSql = null;
            this.cbTemplateType.DbController = this.dbController;
            this.cbTemplateType.DbFieldName = "TILL_TYPE";
            this.cbTemplateType.EditValue = "dbComboBox1";
            this.cbTemplateType.LabelControl = this.lblTemplateType;
            this.cbTemplateType.Location = new System.Drawing.Point(125, 105);
            this.cbTemplateType.Name = "cbTemplateType";
            this.cbTemplateType.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbTemplateType.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Old Touchscreen", 1, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Old Handheld", 4, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Touchscreen", 7, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Handheld", 9, -1)});
            this.cbTemplateType.Properties.PopupSizeable = true;
            this.cbTemplateType.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            this.cbTemplateType.Size = new System.Drawing.Size(233, 20);
            this.cbTemplateType.TabIndex = 9;
            // 
            // cbAspectRatio
            // 
            this.cbAspectRatio.ComboFillSql = null;
            this.cbAspectRatio.DbController = this.dbController;
            this.cbAspectRatio.DbFieldName = "ASPECT_RATIO";
            this.cbAspectRatio.EditValue = "dbComboBox1";
            this.cbAspectRatio.LabelControl = this.lblAspectRatio;
            this.cbAspectRatio.Location = new System.Drawing.Point(446, 75);
            this.cbAspectRatio.Name = "cbAspectRatio";
            this.cbAspectRatio.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbAspectRatio.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("4:3", 1, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("16:9", 2, -1)});
            this.cbAspectRatio.Properties.PopupSizeable = true;
            this.cbAspectRatio.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            this.cbAspectRatio.Size = new System.Drawing.Size(96, 20);
            this.cbAspectRatio.TabIndex = 7;
            this.cbAspectRatio.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.cbAspectRatio_EditValueChanging);
            // 
            // lblAspectRatio
            // 
            this.lblAspectRatio.Appearance.Options.UseTextOptions = true;
            this.lblAspectRatio.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.lblAspectRatio.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblAspectRatio.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblAspectRatio.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblAspectRatio.Location = new System.Drawing.Point(364, 72);
            this.lblAspectRatio.Name = "lblAspectRatio";
            this.lblAspectRatio.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblAspectRatio.Size = new System.Drawing.Size(79, 26);
            this.lblAspectRatio.TabIndex = 6;
            this.lblAspectRatio.Text = "Aspect ratio";
            this.lblAspectRatio.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // tabItemFont
            // 
            this.tabItemFont.Controls.Add(this.btnColumnsDefinition);
            this.tabItemFont.Controls.Add(this.grdItemFonts);
            this.tabItemFont.Name = "tabItemFont";
            this.tabItemFont.Size = new System.Drawing.Size(573, 506);
            this.tabItemFont.Text = "Item font and color";
            // 
            // btnColumnsDefinition
            // 
            this.btnColumnsDefinition.Location = new System.Drawing.Point(441, 15);
            this.btnColumnsDefinition.Name = "btnColumnsDefinition";
            this.btnColumnsDefinition.Size = new System.Drawing.Size(125, 30);
            this.btnColumnsDefinition.TabIndex = 1;
            this.btnColumnsDefinition.Text = "Columns definition";
            this.btnColumnsDefinition.Click += new System.EventHandler(this.btnColumnsDefinition_Click);
            // 
            // grdItemFonts
            // 
            this.grdItemFonts.CanMerge = true;
            this.grdItemFonts.ChildGrids = new QUAVORIX.Admin.Components.DbGrid[0];
            this.grdItemFonts.DbColumns.AddRange(new QUAVORIX.Admin.Components.GridColumnData[] {
            new QUAVORIX.Admin.Components.GridColumnData("ITEM_CODE", "", null, QUAVORIX.Admin.Components.DbSearchMode.Like, null, "", null, false, int.MaxValue, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Transparent, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("FONT_NAME", "Item font", null, QUAVORIX.Admin.Components.DbSearchMode.Like, null, "", null, false, int.MaxValue, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Transparent, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("FONT_SIZE", "", null, QUAVORIX.Admin.Components.DbSearchMode.Like, null, "", null, false, int.MaxValue, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Transparent, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("FONT_ATTRIBUTES", "", null, QUAVORIX.Admin.Components.DbSearchMode.Like, null, "", null, false, int.MaxValue, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Transparent, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("FONT_COLOR", "", null, QUAVORIX.Admin.Components.DbSearchMode.Like, null, "", null, false, int.MaxValue, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Transparent, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("USE_SKIN_FONT", "Use skin font", null, QUAVORIX.Admin.Components.DbSearchMode.Like, null, "", null, false, int.MaxValue, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default)});
            this.grdItemFonts.DbController = this.dbController;
            this.grdItemFonts.DbTableName = "TEMPLATE_ITEM_FONTS";
            this.grdItemFonts.EmbeddedNavigator.Buttons.Append.Visible = false;
            this.grdItemFonts.EmbeddedNavigator.Buttons.CancelEdit.Visible = false;
            this.grdItemFonts.EmbeddedNavigator.Buttons.Edit.Visible = false;
            this.grdItemFonts.EmbeddedNavigator.Buttons.EndEdit.Visible = false;
            this.grdItemFonts.EmbeddedNavigator.Buttons.Next.Visible = false;
            this.grdItemFonts.EmbeddedNavigator.Buttons.Prev.Visible = false;
            this.grdItemFonts.EmbeddedNavigator.Buttons.Remove.Visible = false;
            this.grdItemFonts.EmbeddedNavigator.CustomButtons.AddRange(new DevExpress.XtraEditors.NavigatorCustomButton[] {
            new DevExpress.XtraEditors.NavigatorCustomButton(-1, 12, true, true, "Export grid data", "export")});
            this.grdItemFonts.ForeignKeyField = "TILL_TEMPLATE_ID";
            this.grdItemFonts.Location = new System.Drawing.Point(7, 14);
            this.grdItemFonts.MainView = this.vwItemFonts;
            this.grdItemFonts.Name = "grdItemFonts";
            this.grdItemFonts.OrderBy = "item_code";
            this.grdItemFonts.Size = new System.Drawing.Size(428, 485);
            this.grdItemFonts.TabIndex = 0;
            this.grdItemFonts.UseEmbeddedNavigator = true;
            this.grdItemFonts.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.vwItemFonts});
            this.grdItemFonts.DataSourceChanged += new System.EventHandler(this.grdItemFonts_DataSourceChanged);
            this.grdItemFonts.Click += new System.EventHandler(this.grdItemFonts_Click);
            // 
            // vwItemFonts
            // 
            this.vwItemFonts.GridControl = this.grdItemFonts;
            this.vwItemFonts.Name = "vwItemFonts";
            this.vwItemFonts.OptionsBehavior.Editable = false;
            this.vwItemFonts.OptionsCustomization.AllowFilter = false;
            this.vwItemFonts.OptionsCustomization.AllowGroup = false;
            this.vwItemFonts.OptionsCustomization.AllowSort = false;
            this.vwItemFonts.OptionsMenu.EnableColumnMenu = false;
            this.vwItemFonts.OptionsMenu.EnableFooterMenu = false;
            this.vwItemFonts.OptionsMenu.EnableGroupPanelMenu = false;
            this.vwItemFonts.OptionsView.EnableAppearanceEvenRow = true;
            this.vwItemFonts.OptionsView.EnableAppearanceOddRow = true;
            this.vwItemFonts.OptionsView.RowAutoHeight = true;
            this.vwItemFonts.OptionsView.ShowGroupPanel = false;
            this.vwItemFonts.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(this.vwItemFonts_CustomDrawCell);
            this.vwItemFonts.CalcRowHeight += new DevExpress.XtraGrid.Views.Grid.RowHeightEventHandler(this.vwItemFonts_CalcRowHeight);
            // 
            // imcTemplateTypes
            // 
            this.imcTemplateTypes.ImageSize = new System.Drawing.Size(32, 32);
            this.imcTemplateTypes.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("imcTemplateTypes.ImageStream")));
            this.imcTemplateTypes.Images.SetKeyName(0, "Touchscreen");
            this.imcTemplateTypes.Images.SetKeyName(1, "Handheld");
            // 
            // TillTemplatesForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.ClientSize = new System.Drawing.Size(884, 580);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.ListSize = 300;
            this.MenuText = "Till templates";
            this.Name = "TillTemplatesForm";
            this.RibbonBigButton = true;
            this.RibbonPageGroupName = "Shops";
            this.RibbonPageName = "Shops";
            this.Text = "Till templates definition";
            this.SelectionChanged += new QUAVORIX.Admin.Components.FormBase.SelectionChangedEvent(this.TillTemplatesForm_SelectionChanged);
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).EndInit();
            this.pnlControls.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.medDescription.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbTillType)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbVisibilityCriteria.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edCode.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkIsOwnerTemplate.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbOwnerTemplate.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpTemplateInheritance)).EndInit();
            this.grpTemplateInheritance.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdLayerDetails)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwLayerDetails)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbSkin.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabControl)).EndInit();
            this.tabControl.ResumeLayout(false);
            this.tabMainDefinitions.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cbShowCurrencyOnSellingList.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbTemplateType.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbAspectRatio.Properties)).EndInit();
            this.tabItemFont.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdItemFonts)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwItemFonts)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imcTemplateTypes)).EndInit();
            this.ResumeLayout(false);

        }

		#endregion

		protected QUAVORIXLabelControl lblDescription;
		protected DbMultiLanguageEdit medDescription;
		protected System.Windows.Forms.PictureBox pbTillType;
		protected DbSearchComboBox cbVisibilityCriteria;
		protected QUAVORIXLabelControl lblVisibilityCriteria;
		protected DevExpress.XtraEditors.SimpleButton btnKeyboardConfig;
		protected QUAVORIXLabelControl lblCode;
		protected DbTextEdit edCode;
		protected DevExpress.XtraEditors.SimpleButton btnCopyConfig;
		protected DbCheckEdit chkIsOwnerTemplate;
		protected DbComboBox cbOwnerTemplate;
		protected QUAVORIXLabelControl lblOwnerTemplate;
		protected DevExpress.XtraGrid.Views.Grid.GridView vwLayerDetails;
		protected DevExpress.XtraGrid.Columns.GridColumn colLayer;
		protected DevExpress.XtraGrid.Columns.GridColumn colInherit;
		protected QUAVORIXLabelControl lblLayerDetails;
		protected DevExpress.XtraEditors.GroupControl grpTemplateInheritance;
		protected DbComboBox cbSkin;
		protected QUAVORIXLabelControl lblSkin;
        private DevExpress.XtraTab.XtraTabControl tabControl;
        private DevExpress.XtraTab.XtraTabPage tabMainDefinitions;
        private DevExpress.XtraTab.XtraTabPage tabItemFont;
        private DevExpress.XtraEditors.SimpleButton btnColumnsDefinition;
        protected DbGrid grdItemFonts;
        protected DevExpress.XtraGrid.Views.Grid.GridView vwItemFonts;
        protected DbComboBox cbAspectRatio;
        protected QUAVORIXLabelControl lblAspectRatio;
        protected DbComboBox cbTemplateType;
        protected QUAVORIXLabelControl lblTemplateType;
        private DevExpress.Utils.ImageCollection imcTemplateTypes;
        protected QUAVORIXGridControl grdLayerDetails;
        protected DbCheckEdit cbShowCurrencyOnSellingList;
	}
}
