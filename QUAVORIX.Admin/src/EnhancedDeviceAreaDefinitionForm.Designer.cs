namespace QUAVORIX.Admin
{
    partial class EnhancedDeviceAreaDefinitionForm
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions1 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EnhancedDeviceAreaDefinitionForm));
            DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions2 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
            DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions3 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
            DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions4 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
            this.grdDeviceTypes = new DevExpress.XtraGrid.GridControl();
            this.vwDeviceTypes = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colOrderNum = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colEnabled = new DevExpress.XtraGrid.Columns.GridColumn();
            this.riItemEnabled = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.colDeviceFamily = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colCustomImage = new DevExpress.XtraGrid.Columns.GridColumn();
            this.riCustomBitmap = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.colShowText = new DevExpress.XtraGrid.Columns.GridColumn();
            this.riShowText = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.colDeviceText = new DevExpress.XtraGrid.Columns.GridColumn();
            this.riDeviceText = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.btnMoveUp = new DevExpress.XtraEditors.SimpleButton();
            this.lcKeyDesigner = new DevExpress.XtraLayout.LayoutControl();
            this.spPreview = new DevExpress.XtraEditors.XtraScrollableControl();
            this.devAreaPreview = new QUAVORIX.FrontEnd.UserInterface.Controls.PosDeviceArea();
            this.cpeErrorColor = new DevExpress.XtraEditors.ColorPickEdit();
            this.edTitleText = new QUAVORIX.Admin.Components.DbTextEdit();
            this.rbcRibbon = new DevExpress.XtraBars.Ribbon.RibbonControl();
            this.imcDesignerSmall = new DevExpress.Utils.ImageCollection(this.components);
            this.biBackColor = new DevExpress.XtraBars.BarEditItem();
            this.riBackColor = new DevExpress.XtraEditors.Repository.RepositoryItemColorPickEdit();
            this.biFontColor = new DevExpress.XtraBars.BarEditItem();
            this.riFontColor = new DevExpress.XtraEditors.Repository.RepositoryItemColorPickEdit();
            this.biHelp = new DevExpress.XtraBars.BarButtonItem();
            this.bsiInherited = new DevExpress.XtraBars.BarStaticItem();
            this.biSave = new DevExpress.XtraBars.BarButtonItem();
            this.biCancel = new DevExpress.XtraBars.BarButtonItem();
            this.biBold = new DevExpress.XtraBars.BarButtonItem();
            this.biItalic = new DevExpress.XtraBars.BarButtonItem();
            this.biUnderlined = new DevExpress.XtraBars.BarButtonItem();
            this.biFont = new DevExpress.XtraBars.BarEditItem();
            this.riFont = new RepositoryItemFontExEdit();
            this.biFontSize = new DevExpress.XtraBars.BarEditItem();
            this.riFontSize = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.biIconSize = new DevExpress.XtraBars.BarEditItem();
            this.riIconSize = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
            this.imcDesignerLarge = new DevExpress.Utils.ImageCollection(this.components);
            this.rpButtonStyle = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.rpgMain = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.rpgTitleStyle = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.rpgClose = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.cpeWarningColor = new DevExpress.XtraEditors.ColorPickEdit();
            this.cpeOkColor = new DevExpress.XtraEditors.ColorPickEdit();
            this.speOkOpacity = new DevExpress.XtraEditors.SpinEdit();
            this.speWarningOpacity = new DevExpress.XtraEditors.SpinEdit();
            this.btnMoveDown = new DevExpress.XtraEditors.SimpleButton();
            this.speErrorOpacity = new DevExpress.XtraEditors.SpinEdit();
            this.cpeDisabledColor = new DevExpress.XtraEditors.ColorPickEdit();
            this.speDisabledOpacity = new DevExpress.XtraEditors.SpinEdit();
            this.lciTitleText = new DevExpress.XtraLayout.LayoutControlItem();
            this.lcgKeyDesigner = new DevExpress.XtraLayout.LayoutControlGroup();
            this.lcgStatusColors = new DevExpress.XtraLayout.LayoutControlGroup();
            this.lcgOkColor = new DevExpress.XtraLayout.LayoutControlGroup();
            this.lciOkColor = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciOkOpacity = new DevExpress.XtraLayout.LayoutControlItem();
            this.lcgWarningColor = new DevExpress.XtraLayout.LayoutControlGroup();
            this.lciWarningColor = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.lcgErrorColor = new DevExpress.XtraLayout.LayoutControlGroup();
            this.lciErrorColor = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            this.lcgDisabledColor = new DevExpress.XtraLayout.LayoutControlGroup();
            this.lciErrorColor1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem3 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.lcgDeviceTypes = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem5 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem6 = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.lcgPreview = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem7 = new DevExpress.XtraLayout.LayoutControlItem();
            this.behaviorManager = new DevExpress.Utils.Behaviors.BehaviorManager(this.components);
            this.bsiEmpty8 = new DevExpress.XtraBars.BarStaticItem();
            this.bsiEmpty7 = new DevExpress.XtraBars.BarStaticItem();
            this.bsiEmpty6 = new DevExpress.XtraBars.BarStaticItem();
            this.bsiEmpty5 = new DevExpress.XtraBars.BarStaticItem();
            this.bsiEmpty4 = new DevExpress.XtraBars.BarStaticItem();
            this.bsiEmpty3 = new DevExpress.XtraBars.BarStaticItem();
            this.bsiEmpty2 = new DevExpress.XtraBars.BarStaticItem();
            this.bsiEmpty1 = new DevExpress.XtraBars.BarStaticItem();
            ((System.ComponentModel.ISupportInitialize)(this.grdDeviceTypes)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwDeviceTypes)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riItemEnabled)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riCustomBitmap)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riShowText)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riDeviceText)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcKeyDesigner)).BeginInit();
            this.lcKeyDesigner.SuspendLayout();
            this.spPreview.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cpeErrorColor.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edTitleText.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rbcRibbon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imcDesignerSmall)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riBackColor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riFontColor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riFont)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riFontSize)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riIconSize)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imcDesignerLarge)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cpeWarningColor.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cpeOkColor.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.speOkOpacity.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.speWarningOpacity.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.speErrorOpacity.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cpeDisabledColor.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.speDisabledOpacity.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciTitleText)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcgKeyDesigner)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcgStatusColors)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcgOkColor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciOkColor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciOkOpacity)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcgWarningColor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciWarningColor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcgErrorColor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciErrorColor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcgDisabledColor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciErrorColor1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcgDeviceTypes)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcgPreview)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.behaviorManager)).BeginInit();
            this.SuspendLayout();
            // 
            // grdDeviceTypes
            // 
            this.grdDeviceTypes.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grdDeviceTypes.Location = new System.Drawing.Point(319, 30);
            this.grdDeviceTypes.MainView = this.vwDeviceTypes;
            this.grdDeviceTypes.Name = "grdDeviceTypes";
            this.grdDeviceTypes.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.riItemEnabled,
            this.riCustomBitmap,
            this.riShowText,
            this.riDeviceText});
            this.grdDeviceTypes.Size = new System.Drawing.Size(827, 146);
            this.grdDeviceTypes.TabIndex = 0;
            this.grdDeviceTypes.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.vwDeviceTypes});
            // 
            // vwDeviceTypes
            // 
            this.vwDeviceTypes.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colOrderNum,
            this.colEnabled,
            this.colDeviceFamily,
            this.colCustomImage,
            this.colShowText,
            this.colDeviceText});
            this.vwDeviceTypes.GridControl = this.grdDeviceTypes;
            this.vwDeviceTypes.Name = "vwDeviceTypes";
            this.vwDeviceTypes.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.False;
            this.vwDeviceTypes.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.False;
            this.vwDeviceTypes.OptionsCustomization.AllowFilter = false;
            this.vwDeviceTypes.OptionsCustomization.AllowGroup = false;
            this.vwDeviceTypes.OptionsCustomization.AllowSort = false;
            this.vwDeviceTypes.OptionsMenu.EnableColumnMenu = false;
            this.vwDeviceTypes.OptionsMenu.EnableFooterMenu = false;
            this.vwDeviceTypes.OptionsMenu.EnableGroupPanelMenu = false;
            this.vwDeviceTypes.OptionsView.EnableAppearanceEvenRow = true;
            this.vwDeviceTypes.OptionsView.EnableAppearanceOddRow = true;
            this.vwDeviceTypes.OptionsView.ShowGroupPanel = false;
            this.vwDeviceTypes.ShowingEditor += new System.ComponentModel.CancelEventHandler(this.vwDeviceTypes_ShowingEditor);
            this.vwDeviceTypes.CellValueChanged += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(this.vwDeviceTypes_CellValueChanged);
            // 
            // colOrderNum
            // 
            this.colOrderNum.Caption = "Order";
            this.colOrderNum.Name = "colOrderNum";
            this.colOrderNum.OptionsColumn.FixedWidth = true;
            // 
            // colEnabled
            // 
            this.colEnabled.Caption = "Enabled";
            this.colEnabled.ColumnEdit = this.riItemEnabled;
            this.colEnabled.FieldName = "Selected";
            this.colEnabled.Name = "colEnabled";
            this.colEnabled.OptionsColumn.FixedWidth = true;
            this.colEnabled.Visible = true;
            this.colEnabled.VisibleIndex = 0;
            this.colEnabled.Width = 50;
            // 
            // riItemEnabled
            // 
            this.riItemEnabled.AutoHeight = false;
            this.riItemEnabled.Name = "riItemEnabled";
            this.riItemEnabled.EditValueChanged += new System.EventHandler(this.riItemEnabled_EditValueChanged);
            // 
            // colDeviceFamily
            // 
            this.colDeviceFamily.Caption = "Main";
            this.colDeviceFamily.FieldName = "Description";
            this.colDeviceFamily.Name = "colDeviceFamily";
            this.colDeviceFamily.OptionsColumn.FixedWidth = true;
            this.colDeviceFamily.OptionsColumn.ReadOnly = true;
            this.colDeviceFamily.Visible = true;
            this.colDeviceFamily.VisibleIndex = 1;
            this.colDeviceFamily.Width = 150;
            // 
            // colCustomImage
            // 
            this.colCustomImage.Caption = "Custom image";
            this.colCustomImage.ColumnEdit = this.riCustomBitmap;
            this.colCustomImage.FieldName = "CustomBitmapID";
            this.colCustomImage.Name = "colCustomImage";
            this.colCustomImage.Visible = true;
            this.colCustomImage.VisibleIndex = 2;
            this.colCustomImage.Width = 264;
            // 
            // riCustomBitmap
            // 
            this.riCustomBitmap.AllowNullInput = DevExpress.Utils.DefaultBoolean.True;
            this.riCustomBitmap.AutoHeight = false;
            this.riCustomBitmap.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.riCustomBitmap.Name = "riCustomBitmap";
            // 
            // colShowText
            // 
            this.colShowText.Caption = "Show text";
            this.colShowText.ColumnEdit = this.riShowText;
            this.colShowText.FieldName = "ShowText";
            this.colShowText.Name = "colShowText";
            this.colShowText.OptionsColumn.FixedWidth = true;
            this.colShowText.Visible = true;
            this.colShowText.VisibleIndex = 3;
            this.colShowText.Width = 60;
            // 
            // riShowText
            // 
            this.riShowText.AutoHeight = false;
            this.riShowText.Name = "riShowText";
            this.riShowText.EditValueChanged += new System.EventHandler(this.riText_EditValueChanged);
            // 
            // colDeviceText
            // 
            this.colDeviceText.Caption = "Device text";
            this.colDeviceText.ColumnEdit = this.riDeviceText;
            this.colDeviceText.FieldName = "DeviceText";
            this.colDeviceText.Name = "colDeviceText";
            this.colDeviceText.Visible = true;
            this.colDeviceText.VisibleIndex = 4;
            this.colDeviceText.Width = 285;
            // 
            // riDeviceText
            // 
            this.riDeviceText.AutoHeight = false;
            this.riDeviceText.Name = "riDeviceText";
            this.riDeviceText.EditValueChanged += new System.EventHandler(this.riText_EditValueChanged);
            // 
            // btnMoveUp
            // 
            this.btnMoveUp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnMoveUp.Location = new System.Drawing.Point(1150, 30);
            this.btnMoveUp.Name = "btnMoveUp";
            this.btnMoveUp.Size = new System.Drawing.Size(20, 22);
            this.btnMoveUp.StyleController = this.lcKeyDesigner;
            this.btnMoveUp.TabIndex = 1;
            this.btnMoveUp.Text = "˄";
            this.btnMoveUp.Click += new System.EventHandler(this.btnMoveUp_Click);
            // 
            // lcKeyDesigner
            // 
            this.lcKeyDesigner.AllowCustomization = false;
            this.lcKeyDesigner.Controls.Add(this.spPreview);
            this.lcKeyDesigner.Controls.Add(this.cpeErrorColor);
            this.lcKeyDesigner.Controls.Add(this.edTitleText);
            this.lcKeyDesigner.Controls.Add(this.cpeWarningColor);
            this.lcKeyDesigner.Controls.Add(this.cpeOkColor);
            this.lcKeyDesigner.Controls.Add(this.btnMoveUp);
            this.lcKeyDesigner.Controls.Add(this.grdDeviceTypes);
            this.lcKeyDesigner.Controls.Add(this.speOkOpacity);
            this.lcKeyDesigner.Controls.Add(this.speWarningOpacity);
            this.lcKeyDesigner.Controls.Add(this.btnMoveDown);
            this.lcKeyDesigner.Controls.Add(this.speErrorOpacity);
            this.lcKeyDesigner.Controls.Add(this.cpeDisabledColor);
            this.lcKeyDesigner.Controls.Add(this.speDisabledOpacity);
            this.lcKeyDesigner.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lcKeyDesigner.HiddenItems.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lciTitleText});
            this.lcKeyDesigner.Location = new System.Drawing.Point(0, 126);
            this.lcKeyDesigner.Name = "lcKeyDesigner";
            this.lcKeyDesigner.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(921, 327, 774, 592);
            this.lcKeyDesigner.OptionsFocus.AllowFocusControlOnLabelClick = true;
            this.lcKeyDesigner.OptionsView.HighlightFocusedItem = true;
            this.lcKeyDesigner.Root = this.lcgKeyDesigner;
            this.lcKeyDesigner.Size = new System.Drawing.Size(1179, 553);
            this.lcKeyDesigner.TabIndex = 2;
            // 
            // spPreview
            // 
            this.spPreview.Controls.Add(this.devAreaPreview);
            this.spPreview.Location = new System.Drawing.Point(319, 213);
            this.spPreview.Name = "spPreview";
            this.spPreview.Size = new System.Drawing.Size(851, 331);
            this.spPreview.TabIndex = 3;
            // 
            // devAreaPreview
            // 
            this.devAreaPreview.BackColor = System.Drawing.SystemColors.Control;
            this.devAreaPreview.DeviceTypes = null;
            this.devAreaPreview.DrawDashBorder = false;
            this.devAreaPreview.DrawFocusRectangle = false;
            this.devAreaPreview.DrawInvalid = false;
            this.devAreaPreview.Location = new System.Drawing.Point(284, 125);
            this.devAreaPreview.MinimumSize = new System.Drawing.Size(70, 35);
            this.devAreaPreview.Name = "devAreaPreview";
            this.devAreaPreview.PosDeviceAreaBackground = System.Drawing.SystemColors.Control;
            this.devAreaPreview.PosDeviceAreaFontName = null;
            this.devAreaPreview.PosDeviceAreaFontSize = 0F;
            this.devAreaPreview.PosDeviceAreaFontStyle = System.Drawing.FontStyle.Regular;
            this.devAreaPreview.PosDeviceAreaForeground = System.Drawing.Color.Empty;
            this.devAreaPreview.PosDeviceAreaID = 0;
            this.devAreaPreview.PosDeviceDisabledColor = System.Drawing.Color.Empty;
            this.devAreaPreview.PosDeviceErrorColor = System.Drawing.Color.Empty;
            this.devAreaPreview.PosDeviceImageSize = 0;
            this.devAreaPreview.PosDeviceOkColor = System.Drawing.Color.Empty;
            this.devAreaPreview.PosDeviceWarningColor = System.Drawing.Color.Empty;
            this.devAreaPreview.Size = new System.Drawing.Size(262, 61);
            this.devAreaPreview.TabIndex = 4;
            // 
            // cpeErrorColor
            // 
            this.behaviorManager.SetBehaviors(this.cpeErrorColor, new DevExpress.Utils.Behaviors.Behavior[] {
            ((DevExpress.Utils.Behaviors.Behavior)(DevExpress.XtraEditors.Behaviors.MagnifierBehavior.Create(typeof(DevExpress.XtraEditors.Behaviors.MagnifierBehaviorSourceForColorEdit), editorButtonImageOptions1, 2F, true, false, default(DevExpress.Utils.ColorFormat), true)))});
            this.cpeErrorColor.EditValue = System.Drawing.Color.Empty;
            this.cpeErrorColor.Location = new System.Drawing.Point(14, 170);
            this.cpeErrorColor.Name = "cpeErrorColor";
            this.cpeErrorColor.Properties.AutomaticColor = System.Drawing.Color.Black;
            this.cpeErrorColor.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cpeErrorColor.Properties.ColorDialogOptions.AllowTransparency = false;
            this.cpeErrorColor.Properties.ColorDialogType = DevExpress.XtraEditors.Popup.ColorDialogType.Advanced;
            this.cpeErrorColor.Size = new System.Drawing.Size(148, 20);
            this.cpeErrorColor.StyleController = this.lcKeyDesigner;
            this.cpeErrorColor.TabIndex = 14;
            this.cpeErrorColor.EditValueChanged += new System.EventHandler(this.control_EditValueChanged);
            // 
            // edTitleText
            // 
            this.edTitleText.DbController = null;
            this.edTitleText.DbFieldName = null;
            this.edTitleText.Location = new System.Drawing.Point(14, 158);
            this.edTitleText.MenuManager = this.rbcRibbon;
            this.edTitleText.Name = "edTitleText";
            this.edTitleText.Size = new System.Drawing.Size(140, 20);
            this.edTitleText.StyleController = this.lcKeyDesigner;
            this.edTitleText.TabIndex = 6;
            // 
            // rbcRibbon
            // 
            this.rbcRibbon.AllowMinimizeRibbon = false;
            this.rbcRibbon.ApplicationButtonText = null;
            this.rbcRibbon.AutoSizeItems = true;
            this.rbcRibbon.ExpandCollapseItem.Id = 0;
            this.rbcRibbon.Images = this.imcDesignerSmall;
            this.rbcRibbon.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.rbcRibbon.ExpandCollapseItem,
            this.rbcRibbon.SearchEditItem,
            this.biBackColor,
            this.biFontColor,
            this.biHelp,
            this.bsiInherited,
            this.biSave,
            this.biCancel,
            this.biBold,
            this.biItalic,
            this.biUnderlined,
            this.biFont,
            this.biFontSize,
            this.biIconSize});
            this.rbcRibbon.LargeImages = this.imcDesignerLarge;
            this.rbcRibbon.Location = new System.Drawing.Point(0, 0);
            this.rbcRibbon.MaxItemId = 91;
            this.rbcRibbon.Name = "rbcRibbon";
            this.rbcRibbon.PageHeaderItemLinks.Add(this.biHelp);
            this.rbcRibbon.Pages.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPage[] {
            this.rpButtonStyle});
            this.rbcRibbon.QuickToolbarItemLinks.Add(this.biSave);
            this.rbcRibbon.QuickToolbarItemLinks.Add(this.biCancel);
            this.rbcRibbon.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.riFont,
            this.riFontSize,
            this.riBackColor,
            this.riIconSize,
            this.riFontColor});
            this.rbcRibbon.ShowToolbarCustomizeItem = false;
            this.rbcRibbon.Size = new System.Drawing.Size(1179, 126);
            this.rbcRibbon.Toolbar.ShowCustomizeItem = false;
            this.rbcRibbon.ToolbarLocation = DevExpress.XtraBars.Ribbon.RibbonQuickAccessToolbarLocation.Hidden;
            // 
            // imcDesignerSmall
            // 
            this.imcDesignerSmall.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("imcDesignerSmall.ImageStream")));
            this.imcDesignerSmall.Images.SetKeyName(0, "CornerTopLeft");
            this.imcDesignerSmall.Images.SetKeyName(1, "CornerBottomLeft");
            this.imcDesignerSmall.Images.SetKeyName(2, "CornerTopRight");
            this.imcDesignerSmall.Images.SetKeyName(3, "CornerBottomRight");
            this.imcDesignerSmall.Images.SetKeyName(4, "ImageCenter");
            this.imcDesignerSmall.Images.SetKeyName(5, "ImageTop");
            this.imcDesignerSmall.Images.SetKeyName(6, "ImageBottom");
            this.imcDesignerSmall.Images.SetKeyName(7, "ImageLeft");
            this.imcDesignerSmall.Images.SetKeyName(8, "ImageRight");
            this.imcDesignerSmall.Images.SetKeyName(9, "TextBold");
            this.imcDesignerSmall.Images.SetKeyName(10, "TextItalic");
            this.imcDesignerSmall.Images.SetKeyName(11, "TextUnderlined");
            this.imcDesignerSmall.Images.SetKeyName(12, "Help");
            this.imcDesignerSmall.Images.SetKeyName(13, "NoTitle");
            // 
            // biBackColor
            // 
            this.biBackColor.Caption = "Back color";
            this.biBackColor.Edit = this.riBackColor;
            this.biBackColor.EditWidth = 150;
            this.biBackColor.Id = 37;
            this.biBackColor.Name = "biBackColor";
            this.biBackColor.EditValueChanged += new System.EventHandler(this.control_EditValueChanged);
            // 
            // riBackColor
            // 
            this.riBackColor.AutoHeight = false;
            this.riBackColor.AutomaticColor = System.Drawing.Color.Black;
            this.riBackColor.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo),
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Delete)});
            this.riBackColor.Name = "riBackColor";
            this.riBackColor.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.cpeBackground_ButtonClick);
            // 
            // biFontColor
            // 
            this.biFontColor.Caption = "Font color";
            this.biFontColor.Edit = this.riFontColor;
            this.biFontColor.EditWidth = 150;
            this.biFontColor.Id = 38;
            this.biFontColor.Name = "biFontColor";
            this.biFontColor.EditValueChanged += new System.EventHandler(this.control_EditValueChanged);
            // 
            // riFontColor
            // 
            this.riFontColor.AllowNullInput = DevExpress.Utils.DefaultBoolean.False;
            this.riFontColor.AppearanceDropDown.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.riFontColor.AppearanceDropDown.Options.UseFont = true;
            this.riFontColor.AutoHeight = false;
            this.riFontColor.AutomaticColor = System.Drawing.Color.Black;
            this.riFontColor.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.riFontColor.Name = "riFontColor";
            // 
            // biHelp
            // 
            this.biHelp.Caption = "Help";
            this.biHelp.Id = 64;
            this.biHelp.ImageOptions.ImageIndex = 12;
            this.biHelp.Name = "biHelp";
            // 
            // bsiInherited
            // 
            this.bsiInherited.Caption = "This key is inherited and cannot be modified";
            this.bsiInherited.Id = 67;
            this.bsiInherited.ItemAppearance.Normal.ForeColor = System.Drawing.Color.Firebrick;
            this.bsiInherited.ItemAppearance.Normal.Options.UseForeColor = true;
            this.bsiInherited.Name = "bsiInherited";
            this.bsiInherited.TextAlignment = System.Drawing.StringAlignment.Far;
            this.bsiInherited.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            // 
            // biSave
            // 
            this.biSave.Caption = "Save";
            this.biSave.Id = 69;
            this.biSave.ImageOptions.LargeImageIndex = 0;
            this.biSave.Name = "biSave";
            this.biSave.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.biSave_ItemClick);
            // 
            // biCancel
            // 
            this.biCancel.Caption = "Close";
            this.biCancel.Id = 70;
            this.biCancel.ImageOptions.LargeImageIndex = 3;
            this.biCancel.Name = "biCancel";
            this.biCancel.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.biCancel_ItemClick);
            // 
            // biBold
            // 
            this.biBold.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.biBold.Caption = "Bold";
            this.biBold.Id = 71;
            this.biBold.ImageOptions.ImageIndex = 9;
            this.biBold.Name = "biBold";
            this.biBold.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.control_ItemClick);
            // 
            // biItalic
            // 
            this.biItalic.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.biItalic.Caption = "Italic";
            this.biItalic.Id = 72;
            this.biItalic.ImageOptions.ImageIndex = 10;
            this.biItalic.Name = "biItalic";
            this.biItalic.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.control_ItemClick);
            // 
            // biUnderlined
            // 
            this.biUnderlined.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.biUnderlined.Caption = "Underlined";
            this.biUnderlined.Id = 73;
            this.biUnderlined.ImageOptions.ImageIndex = 11;
            this.biUnderlined.Name = "biUnderlined";
            this.biUnderlined.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.control_ItemClick);
            // 
            // biFont
            // 
            this.biFont.Caption = "Font";
            this.biFont.Edit = this.riFont;
            this.biFont.EditWidth = 150;
            this.biFont.Id = 74;
            this.biFont.Name = "biFont";
            this.biFont.EditValueChanged += new System.EventHandler(this.control_EditValueChanged);
            this.biFont.ShowingEditor += new DevExpress.XtraBars.ItemCancelEventHandler(this.biFont_ShowingEditor);
            // 
            // riFont
            // 
            this.riFont.AutoHeight = false;
            this.riFont.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.riFont.Name = "riFont";
            // 
            // biFontSize
            // 
            this.biFontSize.Caption = "Font Size";
            this.biFontSize.Edit = this.riFontSize;
            this.biFontSize.EditWidth = 150;
            this.biFontSize.Id = 75;
            this.biFontSize.Name = "biFontSize";
            this.biFontSize.EditValueChanged += new System.EventHandler(this.control_EditValueChanged);
            this.biFontSize.ShowingEditor += new DevExpress.XtraBars.ItemCancelEventHandler(this.biFontSize_ShowingEditor);
            // 
            // riFontSize
            // 
            this.riFontSize.AutoHeight = false;
            this.riFontSize.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.riFontSize.Name = "riFontSize";
            // 
            // biIconSize
            // 
            this.biIconSize.Caption = "Icon size";
            this.biIconSize.Edit = this.riIconSize;
            this.biIconSize.Id = 90;
            this.biIconSize.Name = "biIconSize";
            this.biIconSize.EditValueChanged += new System.EventHandler(this.control_EditValueChanged);
            // 
            // riIconSize
            // 
            this.riIconSize.AutoHeight = false;
            this.riIconSize.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.riIconSize.IsFloatValue = false;
            this.riIconSize.Mask.EditMask = "N00";
            this.riIconSize.Name = "riIconSize";
            // 
            // imcDesignerLarge
            // 
            this.imcDesignerLarge.ImageSize = new System.Drawing.Size(32, 32);
            this.imcDesignerLarge.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("imcDesignerLarge.ImageStream")));
            this.imcDesignerLarge.Images.SetKeyName(0, "Save");
            this.imcDesignerLarge.Images.SetKeyName(1, "Skin");
            this.imcDesignerLarge.Images.SetKeyName(2, "NotAvailable");
            this.imcDesignerLarge.Images.SetKeyName(3, "Cancel");
            // 
            // rpButtonStyle
            // 
            this.rpButtonStyle.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.rpgMain,
            this.rpgTitleStyle,
            this.rpgClose});
            this.rpButtonStyle.Name = "rpButtonStyle";
            this.rpButtonStyle.Text = "Device Area Style";
            // 
            // rpgMain
            // 
            this.rpgMain.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
            this.rpgMain.ItemLinks.Add(this.biSave);
            this.rpgMain.Name = "rpgMain";
            this.rpgMain.Text = "Main";
            // 
            // rpgTitleStyle
            // 
            this.rpgTitleStyle.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
            this.rpgTitleStyle.ItemLinks.Add(this.biFont);
            this.rpgTitleStyle.ItemLinks.Add(this.biFontSize);
            this.rpgTitleStyle.ItemLinks.Add(this.biBold, true);
            this.rpgTitleStyle.ItemLinks.Add(this.biItalic);
            this.rpgTitleStyle.ItemLinks.Add(this.biUnderlined);
            this.rpgTitleStyle.ItemLinks.Add(this.biBackColor, true);
            this.rpgTitleStyle.ItemLinks.Add(this.biFontColor);
            this.rpgTitleStyle.ItemLinks.Add(this.biIconSize);
            this.rpgTitleStyle.Name = "rpgTitleStyle";
            this.rpgTitleStyle.Text = "Text Style";
            // 
            // rpgClose
            // 
            this.rpgClose.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
            this.rpgClose.ItemLinks.Add(this.biCancel);
            this.rpgClose.Name = "rpgClose";
            this.rpgClose.Text = "Close";
            // 
            // cpeWarningColor
            // 
            this.behaviorManager.SetBehaviors(this.cpeWarningColor, new DevExpress.Utils.Behaviors.Behavior[] {
            ((DevExpress.Utils.Behaviors.Behavior)(DevExpress.XtraEditors.Behaviors.MagnifierBehavior.Create(typeof(DevExpress.XtraEditors.Behaviors.MagnifierBehaviorSourceForColorEdit), editorButtonImageOptions2, 2F, true, false, default(DevExpress.Utils.ColorFormat), true)))});
            this.cpeWarningColor.EditValue = System.Drawing.Color.Empty;
            this.cpeWarningColor.Location = new System.Drawing.Point(15, 114);
            this.cpeWarningColor.Name = "cpeWarningColor";
            this.cpeWarningColor.Properties.AutomaticColor = System.Drawing.Color.Black;
            this.cpeWarningColor.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cpeWarningColor.Properties.ColorDialogOptions.AllowTransparency = false;
            this.cpeWarningColor.Properties.ColorDialogType = DevExpress.XtraEditors.Popup.ColorDialogType.Advanced;
            this.cpeWarningColor.Size = new System.Drawing.Size(148, 20);
            this.cpeWarningColor.StyleController = this.lcKeyDesigner;
            this.cpeWarningColor.TabIndex = 12;
            this.cpeWarningColor.EditValueChanged += new System.EventHandler(this.control_EditValueChanged);
            // 
            // cpeOkColor
            // 
            this.behaviorManager.SetBehaviors(this.cpeOkColor, new DevExpress.Utils.Behaviors.Behavior[] {
            ((DevExpress.Utils.Behaviors.Behavior)(DevExpress.XtraEditors.Behaviors.MagnifierBehavior.Create(typeof(DevExpress.XtraEditors.Behaviors.MagnifierBehaviorSourceForColorEdit), editorButtonImageOptions3, 2F, true, false, default(DevExpress.Utils.ColorFormat), true)))});
            this.cpeOkColor.EditValue = System.Drawing.Color.Empty;
            this.cpeOkColor.Location = new System.Drawing.Point(15, 57);
            this.cpeOkColor.Name = "cpeOkColor";
            this.cpeOkColor.Properties.AutomaticColor = System.Drawing.Color.Black;
            this.cpeOkColor.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cpeOkColor.Properties.ColorDialogType = DevExpress.XtraEditors.Popup.ColorDialogType.Advanced;
            this.cpeOkColor.Size = new System.Drawing.Size(148, 20);
            this.cpeOkColor.StyleController = this.lcKeyDesigner;
            this.cpeOkColor.TabIndex = 10;
            this.cpeOkColor.EditValueChanged += new System.EventHandler(this.control_EditValueChanged);
            // 
            // speOkOpacity
            // 
            this.speOkOpacity.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.speOkOpacity.Location = new System.Drawing.Point(208, 56);
            this.speOkOpacity.MenuManager = this.rbcRibbon;
            this.speOkOpacity.Name = "speOkOpacity";
            this.speOkOpacity.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.speOkOpacity.Properties.IsFloatValue = false;
            this.speOkOpacity.Properties.Mask.EditMask = "N00";
            this.speOkOpacity.Size = new System.Drawing.Size(92, 20);
            this.speOkOpacity.StyleController = this.lcKeyDesigner;
            this.speOkOpacity.TabIndex = 11;
            this.speOkOpacity.EditValueChanged += new System.EventHandler(this.control_EditValueChanged);
            // 
            // speWarningOpacity
            // 
            this.speWarningOpacity.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.speWarningOpacity.Location = new System.Drawing.Point(208, 113);
            this.speWarningOpacity.MenuManager = this.rbcRibbon;
            this.speWarningOpacity.Name = "speWarningOpacity";
            this.speWarningOpacity.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.speWarningOpacity.Properties.IsFloatValue = false;
            this.speWarningOpacity.Properties.Mask.EditMask = "N00";
            this.speWarningOpacity.Size = new System.Drawing.Size(92, 20);
            this.speWarningOpacity.StyleController = this.lcKeyDesigner;
            this.speWarningOpacity.TabIndex = 13;
            this.speWarningOpacity.EditValueChanged += new System.EventHandler(this.control_EditValueChanged);
            // 
            // btnMoveDown
            // 
            this.btnMoveDown.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnMoveDown.Location = new System.Drawing.Point(1150, 56);
            this.btnMoveDown.Name = "btnMoveDown";
            this.btnMoveDown.Size = new System.Drawing.Size(20, 22);
            this.btnMoveDown.StyleController = this.lcKeyDesigner;
            this.btnMoveDown.TabIndex = 11;
            this.btnMoveDown.Text = "˅";
            this.btnMoveDown.Click += new System.EventHandler(this.btnMoveDown_Click);
            // 
            // speErrorOpacity
            // 
            this.speErrorOpacity.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.speErrorOpacity.Location = new System.Drawing.Point(206, 170);
            this.speErrorOpacity.MenuManager = this.rbcRibbon;
            this.speErrorOpacity.Name = "speErrorOpacity";
            this.speErrorOpacity.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.speErrorOpacity.Properties.IsFloatValue = false;
            this.speErrorOpacity.Properties.Mask.EditMask = "N00";
            this.speErrorOpacity.Size = new System.Drawing.Size(94, 20);
            this.speErrorOpacity.StyleController = this.lcKeyDesigner;
            this.speErrorOpacity.TabIndex = 15;
            this.speErrorOpacity.EditValueChanged += new System.EventHandler(this.control_EditValueChanged);
            // 
            // cpeDisabledColor
            // 
            this.behaviorManager.SetBehaviors(this.cpeDisabledColor, new DevExpress.Utils.Behaviors.Behavior[] {
            ((DevExpress.Utils.Behaviors.Behavior)(DevExpress.XtraEditors.Behaviors.MagnifierBehavior.Create(typeof(DevExpress.XtraEditors.Behaviors.MagnifierBehaviorSourceForColorEdit), editorButtonImageOptions4, 2F, true, false, default(DevExpress.Utils.ColorFormat), true)))});
            this.cpeDisabledColor.EditValue = System.Drawing.Color.Empty;
            this.cpeDisabledColor.Location = new System.Drawing.Point(14, 225);
            this.cpeDisabledColor.Name = "cpeDisabledColor";
            this.cpeDisabledColor.Properties.AutomaticColor = System.Drawing.Color.Black;
            this.cpeDisabledColor.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cpeDisabledColor.Properties.ColorDialogOptions.AllowTransparency = false;
            this.cpeDisabledColor.Properties.ColorDialogType = DevExpress.XtraEditors.Popup.ColorDialogType.Advanced;
            this.cpeDisabledColor.Size = new System.Drawing.Size(148, 20);
            this.cpeDisabledColor.StyleController = this.lcKeyDesigner;
            this.cpeDisabledColor.TabIndex = 16;
            this.cpeDisabledColor.EditValueChanged += new System.EventHandler(this.control_EditValueChanged);
            // 
            // speDisabledOpacity
            // 
            this.speDisabledOpacity.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.speDisabledOpacity.Location = new System.Drawing.Point(206, 225);
            this.speDisabledOpacity.Name = "speDisabledOpacity";
            this.speDisabledOpacity.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.speDisabledOpacity.Properties.IsFloatValue = false;
            this.speDisabledOpacity.Properties.Mask.EditMask = "N00";
            this.speDisabledOpacity.Size = new System.Drawing.Size(94, 20);
            this.speDisabledOpacity.StyleController = this.lcKeyDesigner;
            this.speDisabledOpacity.TabIndex = 17;
            this.speDisabledOpacity.EditValueChanged += new System.EventHandler(this.control_EditValueChanged);
            // 
            // lciTitleText
            // 
            this.lciTitleText.Control = this.edTitleText;
            this.lciTitleText.CustomizationFormText = "Title text";
            this.lciTitleText.Location = new System.Drawing.Point(0, 0);
            this.lciTitleText.Name = "lciTitleText";
            this.lciTitleText.Size = new System.Drawing.Size(144, 24);
            this.lciTitleText.Text = "Title text";
            this.lciTitleText.TextSize = new System.Drawing.Size(0, 0);
            this.lciTitleText.TextVisible = false;
            // 
            // lcgKeyDesigner
            // 
            this.lcgKeyDesigner.CustomizationFormText = "lcgKeyDesigner";
            this.lcgKeyDesigner.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.lcgKeyDesigner.GroupBordersVisible = false;
            this.lcgKeyDesigner.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lcgStatusColors,
            this.lcgDeviceTypes,
            this.lcgPreview});
            this.lcgKeyDesigner.Name = "Root";
            this.lcgKeyDesigner.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 2);
            this.lcgKeyDesigner.Size = new System.Drawing.Size(1179, 553);
            this.lcgKeyDesigner.Text = " ";
            this.lcgKeyDesigner.TextVisible = false;
            // 
            // lcgStatusColors
            // 
            this.lcgStatusColors.CustomizationFormText = "Status colors";
            this.lcgStatusColors.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lcgOkColor,
            this.lcgWarningColor,
            this.lcgErrorColor,
            this.lcgDisabledColor,
            this.emptySpaceItem3});
            this.lcgStatusColors.Location = new System.Drawing.Point(0, 0);
            this.lcgStatusColors.Name = "lcgStatusColors";
            this.lcgStatusColors.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 2);
            this.lcgStatusColors.Size = new System.Drawing.Size(310, 549);
            this.lcgStatusColors.Text = "Status colors";
            // 
            // lcgOkColor
            // 
            this.lcgOkColor.CustomizationFormText = "Ok";
            this.lcgOkColor.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lciOkColor,
            this.lciOkOpacity});
            this.lcgOkColor.Location = new System.Drawing.Point(0, 0);
            this.lcgOkColor.Name = "lcgOkColor";
            this.lcgOkColor.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 2);
            this.lcgOkColor.Size = new System.Drawing.Size(300, 57);
            this.lcgOkColor.Text = "Ok";
            // 
            // lciOkColor
            // 
            this.lciOkColor.Control = this.cpeOkColor;
            this.lciOkColor.CustomizationFormText = "lciOkColor";
            this.lciOkColor.Location = new System.Drawing.Point(0, 0);
            this.lciOkColor.Name = "lciOkColor";
            this.lciOkColor.Padding = new DevExpress.XtraLayout.Utils.Padding(3, 3, 3, 3);
            this.lciOkColor.Size = new System.Drawing.Size(154, 26);
            this.lciOkColor.Text = " ";
            this.lciOkColor.TextSize = new System.Drawing.Size(0, 0);
            this.lciOkColor.TextVisible = false;
            // 
            // lciOkOpacity
            // 
            this.lciOkOpacity.Control = this.speOkOpacity;
            this.lciOkOpacity.CustomizationFormText = "lciOkOpacity";
            this.lciOkOpacity.Location = new System.Drawing.Point(154, 0);
            this.lciOkOpacity.Name = "lciOkOpacity";
            this.lciOkOpacity.OptionsTableLayoutItem.ColumnIndex = 1;
            this.lciOkOpacity.Size = new System.Drawing.Size(136, 26);
            this.lciOkOpacity.Text = "Opacity";
            this.lciOkOpacity.TextSize = new System.Drawing.Size(37, 13);
            // 
            // lcgWarningColor
            // 
            this.lcgWarningColor.CustomizationFormText = "Warning";
            this.lcgWarningColor.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lciWarningColor,
            this.layoutControlItem1});
            this.lcgWarningColor.Location = new System.Drawing.Point(0, 57);
            this.lcgWarningColor.Name = "lcgWarningColor";
            this.lcgWarningColor.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 2);
            this.lcgWarningColor.Size = new System.Drawing.Size(300, 57);
            this.lcgWarningColor.Text = "Warning";
            // 
            // lciWarningColor
            // 
            this.lciWarningColor.Control = this.cpeWarningColor;
            this.lciWarningColor.CustomizationFormText = "lciWarningColor";
            this.lciWarningColor.Location = new System.Drawing.Point(0, 0);
            this.lciWarningColor.Name = "lciWarningColor";
            this.lciWarningColor.Padding = new DevExpress.XtraLayout.Utils.Padding(3, 3, 3, 3);
            this.lciWarningColor.Size = new System.Drawing.Size(154, 26);
            this.lciWarningColor.Text = " ";
            this.lciWarningColor.TextSize = new System.Drawing.Size(0, 0);
            this.lciWarningColor.TextVisible = false;
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.speWarningOpacity;
            this.layoutControlItem1.CustomizationFormText = "lciWarningOpacity";
            this.layoutControlItem1.Location = new System.Drawing.Point(154, 0);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.OptionsTableLayoutItem.ColumnIndex = 1;
            this.layoutControlItem1.Size = new System.Drawing.Size(136, 26);
            this.layoutControlItem1.Text = "Opacity";
            this.layoutControlItem1.TextSize = new System.Drawing.Size(37, 13);
            // 
            // lcgErrorColor
            // 
            this.lcgErrorColor.CustomizationFormText = "Error";
            this.lcgErrorColor.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lciErrorColor,
            this.layoutControlItem2});
            this.lcgErrorColor.Location = new System.Drawing.Point(0, 114);
            this.lcgErrorColor.Name = "lcgErrorColor";
            this.lcgErrorColor.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 2);
            this.lcgErrorColor.Size = new System.Drawing.Size(300, 55);
            this.lcgErrorColor.Text = "Error";
            // 
            // lciErrorColor
            // 
            this.lciErrorColor.Control = this.cpeErrorColor;
            this.lciErrorColor.CustomizationFormText = "lciErrorColor";
            this.lciErrorColor.Location = new System.Drawing.Point(0, 0);
            this.lciErrorColor.Name = "lciErrorColor";
            this.lciErrorColor.Size = new System.Drawing.Size(152, 24);
            this.lciErrorColor.Text = " ";
            this.lciErrorColor.TextSize = new System.Drawing.Size(0, 0);
            this.lciErrorColor.TextVisible = false;
            // 
            // layoutControlItem2
            // 
            this.layoutControlItem2.Control = this.speErrorOpacity;
            this.layoutControlItem2.CustomizationFormText = "lciErrorOpacity";
            this.layoutControlItem2.Location = new System.Drawing.Point(152, 0);
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.OptionsTableLayoutItem.ColumnIndex = 1;
            this.layoutControlItem2.Size = new System.Drawing.Size(138, 24);
            this.layoutControlItem2.Text = "Opacity";
            this.layoutControlItem2.TextSize = new System.Drawing.Size(37, 13);
            // 
            // lcgDisabledColor
            // 
            this.lcgDisabledColor.CustomizationFormText = "Disabled";
            this.lcgDisabledColor.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lciErrorColor1,
            this.layoutControlItem4});
            this.lcgDisabledColor.Location = new System.Drawing.Point(0, 169);
            this.lcgDisabledColor.Name = "lcgDisabledColor";
            this.lcgDisabledColor.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 2);
            this.lcgDisabledColor.Size = new System.Drawing.Size(300, 55);
            this.lcgDisabledColor.Text = "Disabled";
            // 
            // lciErrorColor1
            // 
            this.lciErrorColor1.Control = this.cpeDisabledColor;
            this.lciErrorColor1.CustomizationFormText = "lciDisabledColor";
            this.lciErrorColor1.Location = new System.Drawing.Point(0, 0);
            this.lciErrorColor1.Name = "lciErrorColor1";
            this.lciErrorColor1.Size = new System.Drawing.Size(152, 24);
            this.lciErrorColor1.Text = " ";
            this.lciErrorColor1.TextSize = new System.Drawing.Size(0, 0);
            this.lciErrorColor1.TextVisible = false;
            // 
            // layoutControlItem4
            // 
            this.layoutControlItem4.Control = this.speDisabledOpacity;
            this.layoutControlItem4.CustomizationFormText = "lciErrorOpacity";
            this.layoutControlItem4.Location = new System.Drawing.Point(152, 0);
            this.layoutControlItem4.Name = "layoutControlItem4";
            this.layoutControlItem4.OptionsTableLayoutItem.ColumnIndex = 1;
            this.layoutControlItem4.Size = new System.Drawing.Size(138, 24);
            this.layoutControlItem4.Text = "Opacity";
            this.layoutControlItem4.TextSize = new System.Drawing.Size(37, 13);
            // 
            // emptySpaceItem3
            // 
            this.emptySpaceItem3.AllowHotTrack = false;
            this.emptySpaceItem3.Location = new System.Drawing.Point(0, 224);
            this.emptySpaceItem3.Name = "emptySpaceItem3";
            this.emptySpaceItem3.Size = new System.Drawing.Size(300, 294);
            this.emptySpaceItem3.TextSize = new System.Drawing.Size(0, 0);
            // 
            // lcgDeviceTypes
            // 
            this.lcgDeviceTypes.CustomizationFormText = "Device types";
            this.lcgDeviceTypes.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem3,
            this.layoutControlItem5,
            this.layoutControlItem6,
            this.emptySpaceItem2});
            this.lcgDeviceTypes.Location = new System.Drawing.Point(310, 0);
            this.lcgDeviceTypes.Name = "lcgDeviceTypes";
            this.lcgDeviceTypes.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 2);
            this.lcgDeviceTypes.Size = new System.Drawing.Size(865, 181);
            this.lcgDeviceTypes.Text = "Device types";
            // 
            // layoutControlItem3
            // 
            this.layoutControlItem3.Control = this.grdDeviceTypes;
            this.layoutControlItem3.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem3.Name = "layoutControlItem3";
            this.layoutControlItem3.Size = new System.Drawing.Size(831, 150);
            this.layoutControlItem3.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem3.TextVisible = false;
            // 
            // layoutControlItem5
            // 
            this.layoutControlItem5.Control = this.btnMoveDown;
            this.layoutControlItem5.Location = new System.Drawing.Point(831, 26);
            this.layoutControlItem5.Name = "layoutControlItem5";
            this.layoutControlItem5.Size = new System.Drawing.Size(24, 26);
            this.layoutControlItem5.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem5.TextVisible = false;
            // 
            // layoutControlItem6
            // 
            this.layoutControlItem6.Control = this.btnMoveUp;
            this.layoutControlItem6.Location = new System.Drawing.Point(831, 0);
            this.layoutControlItem6.Name = "layoutControlItem6";
            this.layoutControlItem6.Size = new System.Drawing.Size(24, 26);
            this.layoutControlItem6.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem6.TextVisible = false;
            // 
            // emptySpaceItem2
            // 
            this.emptySpaceItem2.AllowHotTrack = false;
            this.emptySpaceItem2.Location = new System.Drawing.Point(831, 52);
            this.emptySpaceItem2.Name = "emptySpaceItem2";
            this.emptySpaceItem2.Size = new System.Drawing.Size(24, 98);
            this.emptySpaceItem2.TextSize = new System.Drawing.Size(0, 0);
            // 
            // lcgPreview
            // 
            this.lcgPreview.CustomizationFormText = "Preview";
            this.lcgPreview.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem7});
            this.lcgPreview.Location = new System.Drawing.Point(310, 181);
            this.lcgPreview.Name = "lcgPreview";
            this.lcgPreview.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 2);
            this.lcgPreview.Size = new System.Drawing.Size(865, 368);
            this.lcgPreview.Spacing = new DevExpress.XtraLayout.Utils.Padding(2, 2, 4, 2);
            this.lcgPreview.Text = "Preview";
            // 
            // layoutControlItem7
            // 
            this.layoutControlItem7.Control = this.spPreview;
            this.layoutControlItem7.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem7.Name = "layoutControlItem7";
            this.layoutControlItem7.Size = new System.Drawing.Size(855, 335);
            this.layoutControlItem7.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem7.TextVisible = false;
            // 
            // bsiEmpty8
            // 
            this.bsiEmpty8.Id = 84;
            this.bsiEmpty8.Name = "bsiEmpty8";
            // 
            // bsiEmpty7
            // 
            this.bsiEmpty7.Id = 82;
            this.bsiEmpty7.Name = "bsiEmpty7";
            // 
            // bsiEmpty6
            // 
            this.bsiEmpty6.Id = 78;
            this.bsiEmpty6.Name = "bsiEmpty6";
            // 
            // bsiEmpty5
            // 
            this.bsiEmpty5.Id = 77;
            this.bsiEmpty5.Name = "bsiEmpty5";
            // 
            // bsiEmpty4
            // 
            this.bsiEmpty4.Id = 58;
            this.bsiEmpty4.Name = "bsiEmpty4";
            // 
            // bsiEmpty3
            // 
            this.bsiEmpty3.Id = 57;
            this.bsiEmpty3.Name = "bsiEmpty3";
            // 
            // bsiEmpty2
            // 
            this.bsiEmpty2.Id = 56;
            this.bsiEmpty2.Name = "bsiEmpty2";
            // 
            // bsiEmpty1
            // 
            this.bsiEmpty1.Id = 55;
            this.bsiEmpty1.Name = "bsiEmpty1";
            // 
            // EnhancedDeviceAreaDefinitionForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1179, 679);
            this.Controls.Add(this.lcKeyDesigner);
            this.Controls.Add(this.rbcRibbon);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "EnhancedDeviceAreaDefinitionForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Device Area definition";
            this.Load += new System.EventHandler(this.EnhancedDeviceAreaDefinitionForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.grdDeviceTypes)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwDeviceTypes)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.riItemEnabled)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.riCustomBitmap)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.riShowText)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.riDeviceText)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcKeyDesigner)).EndInit();
            this.lcKeyDesigner.ResumeLayout(false);
            this.spPreview.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cpeErrorColor.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edTitleText.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rbcRibbon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imcDesignerSmall)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.riBackColor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.riFontColor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.riFont)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.riFontSize)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.riIconSize)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imcDesignerLarge)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cpeWarningColor.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cpeOkColor.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.speOkOpacity.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.speWarningOpacity.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.speErrorOpacity.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cpeDisabledColor.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.speDisabledOpacity.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciTitleText)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcgKeyDesigner)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcgStatusColors)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcgOkColor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciOkColor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciOkOpacity)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcgWarningColor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciWarningColor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcgErrorColor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciErrorColor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcgDisabledColor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciErrorColor1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcgDeviceTypes)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcgPreview)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.behaviorManager)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        protected DevExpress.XtraGrid.GridControl grdDeviceTypes;
        protected DevExpress.XtraGrid.Views.Grid.GridView vwDeviceTypes;
        protected DevExpress.XtraGrid.Columns.GridColumn colEnabled;
        protected DevExpress.XtraGrid.Columns.GridColumn colDeviceFamily;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit riItemEnabled;
        private DevExpress.XtraEditors.SimpleButton btnMoveUp;
        private DevExpress.XtraEditors.SimpleButton btnMoveDown;
        private DevExpress.XtraGrid.Columns.GridColumn colOrderNum;
        protected DevExpress.XtraGrid.Columns.GridColumn colCustomImage;
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox riCustomBitmap;
        private DevExpress.Utils.Behaviors.BehaviorManager behaviorManager;
        private DevExpress.Utils.ImageCollection imcDesignerSmall;
        private DevExpress.Utils.ImageCollection imcDesignerLarge;
        private DevExpress.XtraBars.Ribbon.RibbonControl rbcRibbon;
        private DevExpress.XtraBars.BarEditItem biBackColor;
        private DevExpress.XtraBars.BarEditItem biFontColor;
        private DevExpress.XtraBars.BarButtonItem biHelp;
        private DevExpress.XtraBars.BarStaticItem bsiInherited;
        private DevExpress.XtraBars.BarButtonItem biSave;
        private DevExpress.XtraBars.BarButtonItem biCancel;
        private DevExpress.XtraBars.BarButtonItem biBold;
        private DevExpress.XtraBars.BarButtonItem biItalic;
        private DevExpress.XtraBars.BarButtonItem biUnderlined;
        private DevExpress.XtraBars.BarEditItem biFont;
        private DevExpress.XtraBars.BarEditItem biFontSize;
        private DevExpress.XtraBars.Ribbon.RibbonPage rpButtonStyle;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup rpgMain;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup rpgTitleStyle;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup rpgClose;
        private RepositoryItemFontExEdit riFont;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox riFontSize;
        private DevExpress.XtraEditors.Repository.RepositoryItemColorPickEdit riBackColor;
        private DevExpress.XtraBars.BarEditItem biIconSize;
        private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit riIconSize;
        private DevExpress.XtraLayout.LayoutControl lcKeyDesigner;
        private DevExpress.XtraEditors.ColorPickEdit cpeErrorColor;
        private QUAVORIX.Admin.Components.DbTextEdit edTitleText;
        private DevExpress.XtraEditors.ColorPickEdit cpeWarningColor;
        private DevExpress.XtraEditors.ColorPickEdit cpeOkColor;
        private DevExpress.XtraEditors.SpinEdit speOkOpacity;
        private DevExpress.XtraEditors.SpinEdit speWarningOpacity;
        private DevExpress.XtraEditors.SpinEdit speErrorOpacity;
        private DevExpress.XtraLayout.LayoutControlItem lciTitleText;
        private DevExpress.XtraLayout.LayoutControlGroup lcgKeyDesigner;
        private DevExpress.XtraLayout.LayoutControlGroup lcgStatusColors;
        private DevExpress.XtraLayout.LayoutControlGroup lcgOkColor;
        private DevExpress.XtraLayout.LayoutControlItem lciOkColor;
        private DevExpress.XtraLayout.LayoutControlItem lciOkOpacity;
        private DevExpress.XtraLayout.LayoutControlGroup lcgWarningColor;
        private DevExpress.XtraLayout.LayoutControlItem lciWarningColor;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraLayout.LayoutControlGroup lcgErrorColor;
        private DevExpress.XtraLayout.LayoutControlItem lciErrorColor;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private DevExpress.XtraLayout.LayoutControlGroup lcgDeviceTypes;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
        private DevExpress.XtraLayout.LayoutControlGroup lcgPreview;
        private DevExpress.XtraEditors.ColorPickEdit cpeDisabledColor;
        private DevExpress.XtraEditors.SpinEdit speDisabledOpacity;
        private DevExpress.XtraLayout.LayoutControlGroup lcgDisabledColor;
        private DevExpress.XtraLayout.LayoutControlItem lciErrorColor1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem5;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem6;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;
        private DevExpress.XtraEditors.Repository.RepositoryItemColorPickEdit riFontColor;
        private DevExpress.XtraBars.BarStaticItem bsiEmpty8;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem3;
        private DevExpress.XtraBars.BarStaticItem bsiEmpty7;
        private DevExpress.XtraBars.BarStaticItem bsiEmpty6;
        private DevExpress.XtraBars.BarStaticItem bsiEmpty5;
        private DevExpress.XtraBars.BarStaticItem bsiEmpty4;
        private DevExpress.XtraBars.BarStaticItem bsiEmpty3;
        private DevExpress.XtraBars.BarStaticItem bsiEmpty2;
        private DevExpress.XtraBars.BarStaticItem bsiEmpty1;
        private DevExpress.XtraEditors.XtraScrollableControl spPreview;
        private QUAVORIX.FrontEnd.UserInterface.Controls.PosDeviceArea devAreaPreview;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem7;
        private DevExpress.XtraGrid.Columns.GridColumn colShowText;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit riShowText;
        private DevExpress.XtraGrid.Columns.GridColumn colDeviceText;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit riDeviceText;
    }
}
