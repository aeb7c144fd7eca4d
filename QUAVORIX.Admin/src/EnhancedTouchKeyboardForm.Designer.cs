namespace QUAVORIX.Admin
{
    public partial class EnhancedTouchKeyboardForm {
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions1 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject1 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject2 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject3 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject4 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SuperToolTip superToolTip1 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem1 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem1 = new DevExpress.Utils.ToolTipItem();
            DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions2 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject5 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject6 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject7 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject8 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SuperToolTip superToolTip2 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem2 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem2 = new DevExpress.Utils.ToolTipItem();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(QUAVORIX.Admin.EnhancedTouchKeyboardForm));
            DevExpress.Utils.SuperToolTip superToolTip3 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem3 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem3 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip4 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem4 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem4 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip5 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem5 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem5 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip6 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem6 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem6 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip7 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem7 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem7 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip8 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem8 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem8 = new DevExpress.Utils.ToolTipItem();
            this.pnlButtons = new System.Windows.Forms.Panel();
            this.cbLanguage = new QUAVORIX.Admin.Components.DbComboBox();
            this.lcSettings = new DevExpress.XtraLayout.LayoutControl();
            this.cbSkin = new QUAVORIX.Admin.Components.DbComboBox();
            this.cbLayer = new DevExpress.XtraEditors.ImageComboBoxEdit();
            this.lcgMain = new DevExpress.XtraLayout.LayoutControlGroup();
            this.lciSkin = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciLanguage = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciLayer = new DevExpress.XtraLayout.LayoutControlItem();
            this.mnuPopup = new System.Windows.Forms.ContextMenu();
            this.dlgLoadTemplate = new System.Windows.Forms.OpenFileDialog();
            this.dlgSaveTemplate = new System.Windows.Forms.SaveFileDialog();
            this.rcTouchScreen = new DevExpress.XtraBars.Ribbon.RibbonControl();
            this.imcSmallImages = new DevExpress.Utils.ImageCollection(this.components);
            this.biNewButton = new DevExpress.XtraBars.BarButtonItem();
            this.biNewInfo = new DevExpress.XtraBars.BarButtonItem();
            this.biAddSalesList = new DevExpress.XtraBars.BarButtonItem();
            this.biAddDisplay = new DevExpress.XtraBars.BarButtonItem();
            this.biAddPrintButtons = new DevExpress.XtraBars.BarButtonItem();
            this.biNewGraphic = new DevExpress.XtraBars.BarButtonItem();
            this.biGraphics = new DevExpress.XtraBars.BarCheckItem();
            this.biPrintKeyboard = new DevExpress.XtraBars.BarCheckItem();
            this.biFunctions = new DevExpress.XtraBars.BarCheckItem();
            this.biDrawGrid = new DevExpress.XtraBars.BarCheckItem();
            this.biOnlyGraphics = new DevExpress.XtraBars.BarCheckItem();
            this.beGridSize = new DevExpress.XtraBars.BarEditItem();
            this.riGridSize = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
            this.biSave = new DevExpress.XtraBars.BarButtonItem();
            this.biClose = new DevExpress.XtraBars.BarButtonItem();
            this.biProperties = new DevExpress.XtraBars.BarButtonItem();
            this.biSameHeight = new DevExpress.XtraBars.BarButtonItem();
            this.biSameWidth = new DevExpress.XtraBars.BarButtonItem();
            this.biAlignTop = new DevExpress.XtraBars.BarButtonItem();
            this.biRemoveVerticalSpace = new DevExpress.XtraBars.BarButtonItem();
            this.biCenterVertical = new DevExpress.XtraBars.BarButtonItem();
            this.biAlignLeft = new DevExpress.XtraBars.BarButtonItem();
            this.biRemoveHorizontalSpace = new DevExpress.XtraBars.BarButtonItem();
            this.biCenterHorizontal = new DevExpress.XtraBars.BarButtonItem();
            this.biCopyFormat = new DevExpress.XtraBars.BarButtonItem();
            this.biLoadLayer = new DevExpress.XtraBars.BarButtonItem();
            this.biSaveLayer = new DevExpress.XtraBars.BarButtonItem();
            this.biCopyToLayer = new DevExpress.XtraBars.BarButtonItem();
            this.biBackgroundPicture = new DevExpress.XtraBars.BarButtonItem();
            this.biBackgroundColors = new DevExpress.XtraBars.BarButtonItem();
            this.bsiBackground = new DevExpress.XtraBars.BarSubItem();
            this.biApplySkinToBackground = new DevExpress.XtraBars.BarButtonItem();
            this.biAlignHMiddle = new DevExpress.XtraBars.BarButtonItem();
            this.biAlignRight = new DevExpress.XtraBars.BarButtonItem();
            this.biAlignVMiddle = new DevExpress.XtraBars.BarButtonItem();
            this.biAlignBottom = new DevExpress.XtraBars.BarButtonItem();
            this.biApplySkinToLayer = new DevExpress.XtraBars.BarButtonItem();
            this.biApplySkinToAllLayers = new DevExpress.XtraBars.BarButtonItem();
            this.blcApplySkin = new DevExpress.XtraBars.BarLinkContainerItem();
            this.blcRemoveSkin = new DevExpress.XtraBars.BarLinkContainerItem();
            this.biRemoveSkinFromLayer = new DevExpress.XtraBars.BarButtonItem();
            this.biRemoveSkinFromAllLayers = new DevExpress.XtraBars.BarButtonItem();
            this.biFillClassic = new DevExpress.XtraBars.BarButtonItem();
            this.biFillTopSelling = new DevExpress.XtraBars.BarButtonItem();
            this.biClearLayer = new DevExpress.XtraBars.BarButtonItem();
            this.biNewAbcArea = new DevExpress.XtraBars.BarButtonItem();
            this.barImportType = new DevExpress.XtraBars.BarSubItem();
            this.barLoadOptions = new DevExpress.XtraBars.BarEditItem();
            this.rgLoadLayouts = new DevExpress.XtraEditors.Repository.RepositoryItemRadioGroup();
            this.beLoadOptions = new DevExpress.XtraBars.BarEditItem();
            this.rgLoadOptions = new DevExpress.XtraEditors.Repository.RepositoryItemRadioGroup();
            this.cbLoadOptions = new DevExpress.XtraBars.BarEditItem();
            this.repositoryItemComboBox1 = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.btOnlyGraphic = new DevExpress.XtraBars.BarCheckItem();
            this.btFunctions = new DevExpress.XtraBars.BarCheckItem();
            this.btAllComponentWithIDs = new DevExpress.XtraBars.BarCheckItem();
            this.btSaveAllLayers = new DevExpress.XtraBars.BarCheckItem();
            this.btSaveBitmaps = new DevExpress.XtraBars.BarCheckItem();
            this.biNewDeviceArea = new DevExpress.XtraBars.BarButtonItem();
            this.imcMediumImages = new DevExpress.Utils.ImageCollection(this.components);
            this.rpMain = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.rpgSave = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.rpgItems = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.rpgSkin = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.rpgDisplay = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.rpgClose = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.rpControlSettings = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.rpgSettings = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.rpgAlignment = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.rpLayerFunctions = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.rpgClear = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.rpgLoadLayers = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.rpgSaveLayers = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.rpgCopyLayer = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.rpgAutofill = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.rpgPrint = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.pmBackground = new DevExpress.XtraBars.PopupMenu(this.components);
            this.scrButtonsScroller = new DevExpress.XtraEditors.XtraScrollableControl();
            this.ceOnlyGraphic = new DevExpress.XtraBars.BarCheckItem();
            ((System.ComponentModel.ISupportInitialize)(this.cbLanguage.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcSettings)).BeginInit();
            this.lcSettings.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbSkin.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbLayer.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcgMain)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciSkin)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciLanguage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciLayer)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rcTouchScreen)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imcSmallImages)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riGridSize)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rgLoadLayouts)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rgLoadOptions)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imcMediumImages)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pmBackground)).BeginInit();
            this.scrButtonsScroller.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlButtons
            // 
            this.pnlButtons.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlButtons.Location = new System.Drawing.Point(0, 0);
            this.pnlButtons.Name = "pnlButtons";
            this.pnlButtons.Size = new System.Drawing.Size(691, 419);
            this.pnlButtons.TabIndex = 0;
            // 
            // cbLanguage
            // 
            this.cbLanguage.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cbLanguage.ComboFillSql = new string[] {
        "SELECT id,CAST(code AS VARCHAR(30))||\' \'||description",
        "FROM tablename",
        "ORDER BY code"};
            this.cbLanguage.DbController = null;
            this.cbLanguage.DbFieldName = null;
            this.cbLanguage.Location = new System.Drawing.Point(766, 7);
            this.cbLanguage.Name = "cbLanguage";
            this.cbLanguage.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbLanguage.Properties.DropDownRows = 6;
            this.cbLanguage.Properties.PopupSizeable = true;
            this.cbLanguage.Size = new System.Drawing.Size(200, 20);
            this.cbLanguage.StyleController = this.lcSettings;
            this.cbLanguage.TabIndex = 26;
            this.cbLanguage.SelectedIndexChanged += new System.EventHandler(this.cbLanguage_SelectedIndexChanged);
            // 
            // lcSettings
            // 
            this.lcSettings.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lcSettings.Controls.Add(this.cbSkin);
            this.lcSettings.Controls.Add(this.cbLanguage);
            this.lcSettings.Controls.Add(this.cbLayer);
            this.lcSettings.Location = new System.Drawing.Point(-1, 114);
            this.lcSettings.Name = "lcSettings";
            this.lcSettings.Root = this.lcgMain;
            this.lcSettings.Size = new System.Drawing.Size(970, 35);
            this.lcSettings.TabIndex = 29;
            this.lcSettings.Text = "Settings";
            // 
            // cbSkin
            // 
            this.cbSkin.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cbSkin.ComboFillSql = new string[] {
        "SELECT id,CAST(code AS VARCHAR(30))||\' \'||description",
        "FROM tablename",
        "ORDER BY code"};
            this.cbSkin.DbController = null;
            this.cbSkin.DbFieldName = null;
            this.cbSkin.Location = new System.Drawing.Point(420, 7);
            this.cbSkin.Name = "cbSkin";
            this.cbSkin.NullDescription = "No skin";
            this.cbSkin.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbSkin.Properties.DropDownRows = 6;
            this.cbSkin.Properties.PopupSizeable = true;
            this.cbSkin.Size = new System.Drawing.Size(289, 20);
            this.cbSkin.StyleController = this.lcSettings;
            this.cbSkin.TabIndex = 27;
            this.cbSkin.SelectedIndexChanged += new System.EventHandler(this.cbSkin_SelectedIndexChanged);
            // 
            // cbLayer
            // 
            this.cbLayer.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cbLayer.Location = new System.Drawing.Point(83, 7);
            this.cbLayer.Name = "cbLayer";


            superToolTip1.Items.Add(toolTipTitleItem1);
            superToolTip1.Items.Add(toolTipItem1);
            toolTipTitleItem1.Appearance.Image = global::QUAVORIX.Admin.Properties.Resources.About;
            toolTipTitleItem1.Appearance.Options.UseImage = true;
            toolTipTitleItem1.ImageOptions.Image = global::QUAVORIX.Admin.Properties.Resources.About;
            toolTipTitleItem1.Text = "Set label";
            toolTipItem1.LeftIndent = 6;
            toolTipItem1.Text = "Sets the label associated to the current layer.";
            superToolTip2.Items.Add(toolTipTitleItem2);
            superToolTip2.Items.Add(toolTipItem2);
            toolTipTitleItem2.Appearance.Image = global::QUAVORIX.Admin.Properties.Resources.About;
            toolTipTitleItem2.Appearance.Options.UseImage = true;
            toolTipTitleItem2.ImageOptions.Image = global::QUAVORIX.Admin.Properties.Resources.About;
            toolTipTitleItem2.Text = "Clear label";
            toolTipItem2.LeftIndent = 6;
            toolTipItem2.Text = "Clears the label associated to the current layer";

            this.cbLayer.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo),
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Plus, "", -1, true, true, false, editorButtonImageOptions1, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject1, serializableAppearanceObject2, serializableAppearanceObject3, serializableAppearanceObject4, "", null, superToolTip1, DevExpress.Utils.ToolTipAnchor.Default),
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Minus, "", -1, true, true, false, editorButtonImageOptions2, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject5, serializableAppearanceObject6, serializableAppearanceObject7, serializableAppearanceObject8, "", null, superToolTip2, DevExpress.Utils.ToolTipAnchor.Default)});
            this.cbLayer.Properties.DropDownRows = 21;
            this.cbLayer.Properties.Items.AddRange(new object[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Total", 0, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Layer 1", 1, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Layer 2", 2, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Layer 3", 3, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Layer 4", 4, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Layer 5", 5, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Layer 6", 6, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Layer 7", 7, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Layer 8", 8, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Layer 9", 9, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Layer 10", 10, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Layer 11", 11, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Layer 12", 12, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Layer 13", 13, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Layer 14", 14, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Layer 15", 15, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Layer 16", 16, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Layer 17", 17, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Layer 18", 18, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Layer 19", 19, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Layer 20", 20, -1)});
            this.cbLayer.Properties.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.cbLayer_Properties_ButtonClick);
            this.cbLayer.Size = new System.Drawing.Size(308, 20);
            this.cbLayer.StyleController = this.lcSettings;
            this.cbLayer.TabIndex = 2;
            this.cbLayer.SelectedIndexChanged += new System.EventHandler(this.cbLayer_SelectedIndexChanged);
            // 
            // lcgMain
            // 
            this.lcgMain.CustomizationFormText = "Main";
            this.lcgMain.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.lcgMain.GroupBordersVisible = false;
            this.lcgMain.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lciSkin,
            this.lciLanguage,
            this.lciLayer});
            this.lcgMain.Name = "lcgMain";
            this.lcgMain.OptionsItemText.TextAlignMode = DevExpress.XtraLayout.TextAlignModeGroup.AlignLocal;
            this.lcgMain.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 2);
            this.lcgMain.Size = new System.Drawing.Size(970, 35);
            this.lcgMain.Text = "Main";
            this.lcgMain.TextVisible = false;
            // 
            // lciSkin
            // 
            this.lciSkin.Control = this.cbSkin;
            this.lciSkin.ControlAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.lciSkin.CustomizationFormText = "Skin";
            this.lciSkin.FillControlToClientArea = false;
            this.lciSkin.Location = new System.Drawing.Point(391, 0);
            this.lciSkin.Name = "lciSkin";
            this.lciSkin.Padding = new DevExpress.XtraLayout.Utils.Padding(5, 2, 2, 2);
            this.lciSkin.Size = new System.Drawing.Size(318, 31);
            this.lciSkin.Text = "Skin";
            this.lciSkin.TextSize = new System.Drawing.Size(19, 13);
            this.lciSkin.TrimClientAreaToControl = false;
            // 
            // lciLanguage
            // 
            this.lciLanguage.Control = this.cbLanguage;
            this.lciLanguage.ControlAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.lciLanguage.CustomizationFormText = "Language";
            this.lciLanguage.FillControlToClientArea = false;
            this.lciLanguage.Location = new System.Drawing.Point(709, 0);
            this.lciLanguage.MinSize = new System.Drawing.Size(134, 24);
            this.lciLanguage.Name = "lciLanguage";
            this.lciLanguage.Padding = new DevExpress.XtraLayout.Utils.Padding(5, 2, 2, 2);
            this.lciLanguage.Size = new System.Drawing.Size(257, 31);
            this.lciLanguage.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciLanguage.Text = "Language";
            this.lciLanguage.TextSize = new System.Drawing.Size(47, 13);
            this.lciLanguage.TrimClientAreaToControl = false;
            // 
            // lciLayer
            // 
            this.lciLayer.Control = this.cbLayer;
            this.lciLayer.ControlAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.lciLayer.CustomizationFormText = "Keyboard Layer";
            this.lciLayer.FillControlToClientArea = false;
            this.lciLayer.Location = new System.Drawing.Point(0, 0);
            this.lciLayer.MinSize = new System.Drawing.Size(134, 24);
            this.lciLayer.Name = "lciLayer";
            this.lciLayer.Size = new System.Drawing.Size(391, 31);
            this.lciLayer.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciLayer.Text = "Keyboard Layer";
            this.lciLayer.TextSize = new System.Drawing.Size(76, 13);
            // 
            // mnuPopup
            // 
            this.mnuPopup.Popup += new System.EventHandler(this.mnuPopup_Popup);
            // 
            // dlgLoadTemplate
            // 
            this.dlgLoadTemplate.DefaultExt = "*.tpl";
            this.dlgLoadTemplate.Filter = "Layer template (*.tpl)|*.tpl|All files|*.*";
            this.dlgLoadTemplate.Title = "Load layer template";
            // 
            // dlgSaveTemplate
            // 
            this.dlgSaveTemplate.DefaultExt = "*.tpl";
            this.dlgSaveTemplate.Filter = "Layer template (*.tpl)|*.tpl|All files|*.*";
            this.dlgSaveTemplate.Title = "Save layer template";
            // 
            // rcTouchScreen
            // 
            this.rcTouchScreen.ApplicationButtonText = null;
            // 
            // 
            // 
            this.rcTouchScreen.ExpandCollapseItem.Id = 0;
            this.rcTouchScreen.Images = this.imcSmallImages;
            this.rcTouchScreen.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.rcTouchScreen.ExpandCollapseItem,
            this.rcTouchScreen.SearchEditItem,
            this.biNewButton,
            this.biNewInfo,
            this.biAddSalesList,
            this.biAddDisplay,
            this.biAddPrintButtons,
            this.biNewGraphic,
            this.biGraphics,
            this.biPrintKeyboard,
            this.biFunctions,
            this.biDrawGrid,
            this.biOnlyGraphics,
            this.beGridSize,
            this.biSave,
            this.biClose,
            this.biProperties,
            this.biSameHeight,
            this.biSameWidth,
            this.biAlignTop,
            this.biRemoveVerticalSpace,
            this.biCenterVertical,
            this.biAlignLeft,
            this.biRemoveHorizontalSpace,
            this.biCenterHorizontal,
            this.biCopyFormat,
            this.biLoadLayer,
            this.biSaveLayer,
            this.biCopyToLayer,
            this.biBackgroundPicture,
            this.biBackgroundColors,
            this.bsiBackground,
            this.biApplySkinToBackground,
            this.biAlignHMiddle,
            this.biAlignRight,
            this.biAlignVMiddle,
            this.biAlignBottom,
            this.biApplySkinToLayer,
            this.biApplySkinToAllLayers,
            this.blcApplySkin,
            this.blcRemoveSkin,
            this.biRemoveSkinFromLayer,
            this.biRemoveSkinFromAllLayers,
            this.biFillClassic,
            this.biFillTopSelling,
            this.biClearLayer,
            this.biNewAbcArea,
            this.barImportType,
            this.barLoadOptions,
            this.beLoadOptions,
            this.cbLoadOptions,
            this.btOnlyGraphic,
            this.btFunctions,
            this.btAllComponentWithIDs,
            this.btSaveAllLayers,
            this.btSaveBitmaps,
            this.biNewDeviceArea});
            this.rcTouchScreen.LargeImages = this.imcMediumImages;
            this.rcTouchScreen.Location = new System.Drawing.Point(0, 0);
            this.rcTouchScreen.MaxItemId = 68;
            this.rcTouchScreen.Name = "rcTouchScreen";
            this.rcTouchScreen.Pages.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPage[] {
            this.rpMain,
            this.rpControlSettings,
            this.rpLayerFunctions});
            this.rcTouchScreen.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.riGridSize,
            this.rgLoadLayouts,
            this.rgLoadOptions,
            this.repositoryItemComboBox1});
            this.rcTouchScreen.ShowExpandCollapseButton = DevExpress.Utils.DefaultBoolean.False;
            this.rcTouchScreen.ShowToolbarCustomizeItem = false;
            this.rcTouchScreen.Size = new System.Drawing.Size(969, 116);
            this.rcTouchScreen.Toolbar.ShowCustomizeItem = false;
            this.rcTouchScreen.ToolbarLocation = DevExpress.XtraBars.Ribbon.RibbonQuickAccessToolbarLocation.Hidden;
            // 
            // imcSmallImages
            // 
            this.imcSmallImages.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("imcSmallImages.ImageStream")));
            this.imcSmallImages.Images.SetKeyName(0, "Color");
            this.imcSmallImages.Images.SetKeyName(1, "Image");
            this.imcSmallImages.Images.SetKeyName(2, "AlignBottom.png");
            this.imcSmallImages.Images.SetKeyName(3, "AlignHMiddle.png");
            this.imcSmallImages.Images.SetKeyName(4, "AlignLeft.png");
            this.imcSmallImages.Images.SetKeyName(5, "AlignRight.png");
            this.imcSmallImages.Images.SetKeyName(6, "AlignTop.png");
            this.imcSmallImages.Images.SetKeyName(7, "AlignVMiddle.png");
            this.imcSmallImages.Images.SetKeyName(8, "CenterHorizontal.png");
            this.imcSmallImages.Images.SetKeyName(9, "CenterVertical.png");
            this.imcSmallImages.Images.SetKeyName(10, "SameHeight.png");
            this.imcSmallImages.Images.SetKeyName(11, "SameWidth.png");
            this.imcSmallImages.Images.SetKeyName(12, "AutofillItem.png");
            this.imcSmallImages.Images.SetKeyName(13, "front.png");
            this.imcSmallImages.Images.SetKeyName(14, "layout.png");
            this.imcSmallImages.Images.SetKeyName(15, "layout_east.png");
            this.imcSmallImages.Images.SetKeyName(16, "photos.png");
            this.imcSmallImages.Images.SetKeyName(17, "repeat.png");
            // 
            // biNewButton
            // 
            this.biNewButton.AllowAllUp = true;
            this.biNewButton.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.biNewButton.Caption = "New Button";
            this.biNewButton.GroupIndex = 1;
            this.biNewButton.Id = 0;
            this.biNewButton.ImageOptions.LargeImageIndex = 0;
            this.biNewButton.Name = "biNewButton";
            this.biNewButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.biNewButton_ItemClick);
            // 
            // biNewInfo
            // 
            this.biNewInfo.AllowAllUp = true;
            this.biNewInfo.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.biNewInfo.Caption = "New Info";
            this.biNewInfo.GroupIndex = 1;
            this.biNewInfo.Id = 1;
            this.biNewInfo.ImageOptions.LargeImageIndex = 1;
            this.biNewInfo.Name = "biNewInfo";
            this.biNewInfo.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.biNewInfo_ItemClick);
            // 
            // biAddSalesList
            // 
            this.biAddSalesList.AllowAllUp = true;
            this.biAddSalesList.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.biAddSalesList.Caption = "Add Selling List";
            this.biAddSalesList.GroupIndex = 1;
            this.biAddSalesList.Id = 2;
            this.biAddSalesList.Name = "biAddSalesList";
            this.biAddSalesList.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.biAddSalesList_ItemClick);
            // 
            // biAddDisplay
            // 
            this.biAddDisplay.AllowAllUp = true;
            this.biAddDisplay.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.biAddDisplay.Caption = "Add Operator Display";
            this.biAddDisplay.GroupIndex = 1;
            this.biAddDisplay.Id = 3;
            this.biAddDisplay.Name = "biAddDisplay";
            this.biAddDisplay.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.biAddDisplay_ItemClick);
            // 
            // biAddPrintButtons
            // 
            this.biAddPrintButtons.AllowAllUp = true;
            this.biAddPrintButtons.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.biAddPrintButtons.Caption = "Add Print Buttons";
            this.biAddPrintButtons.GroupIndex = 1;
            this.biAddPrintButtons.Id = 4;
            this.biAddPrintButtons.Name = "biAddPrintButtons";
            this.biAddPrintButtons.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.biAddPrintButtons_ItemClick);
            // 
            // biNewGraphic
            // 
            this.biNewGraphic.AllowAllUp = true;
            this.biNewGraphic.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.biNewGraphic.Caption = "New Graphic";
            this.biNewGraphic.GroupIndex = 1;
            this.biNewGraphic.Id = 5;
            this.biNewGraphic.ImageOptions.LargeImageIndex = 2;
            this.biNewGraphic.Name = "biNewGraphic";
            this.biNewGraphic.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.biNewGraphic_ItemClick);
            // 
            // biGraphics
            // 
            this.biGraphics.BindableChecked = true;
            this.biGraphics.Caption = "Graphics";
            this.biGraphics.Checked = true;
            this.biGraphics.GroupIndex = 2;
            this.biGraphics.Id = 6;
            this.biGraphics.ImageOptions.LargeImageIndex = 6;
            this.biGraphics.Name = "biGraphics";
            this.biGraphics.CheckedChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.biGraphics_CheckedChanged);
            // 
            // biPrintKeyboard
            // 
            this.biPrintKeyboard.Caption = "Print keyboard";
            this.biPrintKeyboard.Id = 52;
            this.biPrintKeyboard.ImageOptions.LargeImageIndex = 19;
            this.biPrintKeyboard.Name = "biPrintKeyboard";
            this.biPrintKeyboard.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.biPrintKeyboard_CheckedChanged);
            // 
            // biFunctions
            // 
            this.biFunctions.Caption = "Functions";
            this.biFunctions.GroupIndex = 2;
            this.biFunctions.Id = 7;
            this.biFunctions.ImageOptions.LargeImageIndex = 5;
            this.biFunctions.Name = "biFunctions";
            this.biFunctions.CheckedChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.biGraphics_CheckedChanged);
            // 
            // biDrawGrid
            // 
            this.biDrawGrid.Caption = "Draw Grid";
            this.biDrawGrid.Id = 8;
            this.biDrawGrid.Name = "biDrawGrid";
            this.biDrawGrid.CheckedChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.biDrawGrid_CheckedChanged);
            // 
            // biOnlyGraphics
            // 
            this.biOnlyGraphics.Caption = "Only Graphics";
            this.biOnlyGraphics.Id = 9;
            this.biOnlyGraphics.Name = "biOnlyGraphics";
            toolTipTitleItem3.Appearance.Image = global::QUAVORIX.Admin.Properties.Resources.About;
            toolTipTitleItem3.Appearance.Options.UseImage = true;
            toolTipTitleItem3.ImageOptions.Image = global::QUAVORIX.Admin.Properties.Resources.About;
            toolTipTitleItem3.Text = "Only Graphics";
            toolTipItem3.LeftIndent = 6;
            toolTipItem3.Text = "Display only the background and the graphical elements, hiding all the other com" +
    "ponents (e.g. buttons, info text)";
            superToolTip3.Items.Add(toolTipTitleItem3);
            superToolTip3.Items.Add(toolTipItem3);
            this.biOnlyGraphics.SuperTip = superToolTip3;
            this.biOnlyGraphics.CheckedChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.biHideButtons_CheckedChanged);
            // 
            // beGridSize
            // 
            this.beGridSize.Caption = "Grid Size";
            this.beGridSize.Edit = this.riGridSize;
            this.beGridSize.EditValue = 10D;
            this.beGridSize.Id = 11;
            this.beGridSize.Name = "beGridSize";
            this.beGridSize.EditValueChanged += new System.EventHandler(this.beGridSize_EditValueChanged);
            // 
            // riGridSize
            // 
            this.riGridSize.AutoHeight = false;
            this.riGridSize.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.riGridSize.IsFloatValue = false;
            this.riGridSize.Mask.EditMask = "N00";
            this.riGridSize.MaxValue = new decimal(new int[] {
            50,
            0,
            0,
            0});
            this.riGridSize.MinValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.riGridSize.Name = "riGridSize";
            this.riGridSize.EditValueChanged += new System.EventHandler(this.riGridSize_EditValueChanged);
            // 
            // biSave
            // 
            this.biSave.Caption = "Save";
            this.biSave.Id = 12;
            this.biSave.ImageOptions.LargeImageIndex = 3;
            this.biSave.Name = "biSave";
            this.biSave.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.biSave_ItemClick);
            // 
            // biClose
            // 
            this.biClose.Caption = "Close";
            this.biClose.Id = 13;
            this.biClose.ImageOptions.LargeImageIndex = 4;
            this.biClose.Name = "biClose";
            this.biClose.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.biClose_ItemClick);
            // 
            // biProperties
            // 
            this.biProperties.Caption = "Properties";
            this.biProperties.Id = 14;
            this.biProperties.ImageOptions.LargeImageIndex = 7;
            this.biProperties.Name = "biProperties";
            this.biProperties.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.biProperties_ItemClick);
            // 
            // biSameHeight
            // 
            this.biSameHeight.Caption = "Same Height";
            this.biSameHeight.Id = 15;
            this.biSameHeight.ImageOptions.ImageIndex = 10;
            this.biSameHeight.Name = "biSameHeight";
            this.biSameHeight.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.biSameHeight_ItemClick);
            // 
            // biSameWidth
            // 
            this.biSameWidth.Caption = "Same Width";
            this.biSameWidth.Id = 16;
            this.biSameWidth.ImageOptions.ImageIndex = 11;
            this.biSameWidth.Name = "biSameWidth";
            this.biSameWidth.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.biSameWidth_ItemClick);
            // 
            // biAlignTop
            // 
            this.biAlignTop.Caption = "Align Top";
            this.biAlignTop.Id = 17;
            this.biAlignTop.ImageOptions.ImageIndex = 6;
            this.biAlignTop.Name = "biAlignTop";
            this.biAlignTop.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.biAlignTop_ItemClick);
            // 
            // biRemoveVerticalSpace
            // 
            this.biRemoveVerticalSpace.Caption = "Remove Vertical Space";
            this.biRemoveVerticalSpace.Id = 18;
            this.biRemoveVerticalSpace.Name = "biRemoveVerticalSpace";
            this.biRemoveVerticalSpace.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.biRemoveVerticalSpace_ItemClick);
            // 
            // biCenterVertical
            // 
            this.biCenterVertical.Caption = "Center Vertical";
            this.biCenterVertical.Id = 19;
            this.biCenterVertical.ImageOptions.ImageIndex = 9;
            this.biCenterVertical.Name = "biCenterVertical";
            this.biCenterVertical.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.biCenterVertical_ItemClick);
            // 
            // biAlignLeft
            // 
            this.biAlignLeft.Caption = "Align Left";
            this.biAlignLeft.Id = 20;
            this.biAlignLeft.ImageOptions.ImageIndex = 4;
            this.biAlignLeft.Name = "biAlignLeft";
            this.biAlignLeft.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.biAlignLeft_ItemClick);
            // 
            // biRemoveHorizontalSpace
            // 
            this.biRemoveHorizontalSpace.Caption = "Remove Horizontal Space";
            this.biRemoveHorizontalSpace.Id = 21;
            this.biRemoveHorizontalSpace.Name = "biRemoveHorizontalSpace";
            this.biRemoveHorizontalSpace.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.biRemoveHorizontalSpace_ItemClick);
            // 
            // biCenterHorizontal
            // 
            this.biCenterHorizontal.Caption = "Center Horizontal";
            this.biCenterHorizontal.Id = 22;
            this.biCenterHorizontal.ImageOptions.ImageIndex = 8;
            this.biCenterHorizontal.Name = "biCenterHorizontal";
            this.biCenterHorizontal.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.biCenterHorizontal_ItemClick);
            // 
            // biCopyFormat
            // 
            this.biCopyFormat.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.biCopyFormat.Caption = "Copy Format";
            this.biCopyFormat.Id = 27;
            this.biCopyFormat.Name = "biCopyFormat";
            this.biCopyFormat.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.biCopyFormat_ItemClick);
            // 
            // biLoadLayer
            // 
            this.biLoadLayer.Caption = "Load Layers";
            this.biLoadLayer.Id = 29;
            this.biLoadLayer.ImageOptions.LargeImageIndex = 10;
            this.biLoadLayer.Name = "biLoadLayer";
            this.biLoadLayer.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.biLoadLayer_ItemClick);
            // 
            // biSaveLayer
            // 
            this.biSaveLayer.Caption = "Save Layers";
            this.biSaveLayer.Id = 30;
            this.biSaveLayer.ImageOptions.LargeImageIndex = 11;
            this.biSaveLayer.Name = "biSaveLayer";
            this.biSaveLayer.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.biSaveLayer_ItemClick);
            // 
            // biCopyToLayer
            // 
            this.biCopyToLayer.Caption = "Copy to Layer";
            this.biCopyToLayer.Id = 31;
            this.biCopyToLayer.ImageOptions.LargeImageIndex = 9;
            this.biCopyToLayer.Name = "biCopyToLayer";
            this.biCopyToLayer.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.biCopyToLayer_ItemClick);
            // 
            // biBackgroundPicture
            // 
            this.biBackgroundPicture.Caption = "Background Picture";
            this.biBackgroundPicture.Id = 33;
            this.biBackgroundPicture.ImageOptions.ImageIndex = 1;
            this.biBackgroundPicture.ImageOptions.LargeImageIndex = 13;
            this.biBackgroundPicture.Name = "biBackgroundPicture";
            this.biBackgroundPicture.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.biBackgroundPicture_ItemClick);
            // 
            // biBackgroundColors
            // 
            this.biBackgroundColors.Caption = "Background Colors";
            this.biBackgroundColors.Id = 34;
            this.biBackgroundColors.ImageOptions.ImageIndex = 0;
            this.biBackgroundColors.ImageOptions.LargeImageIndex = 12;
            this.biBackgroundColors.Name = "biBackgroundColors";
            this.biBackgroundColors.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.biBackgroundColors_ItemClick);
            // 
            // bsiBackground
            // 
            this.bsiBackground.AllowRightClickInMenu = false;
            this.bsiBackground.Caption = "Background";
            this.bsiBackground.Id = 35;
            this.bsiBackground.ImageOptions.LargeImageIndex = 8;
            this.bsiBackground.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.biBackgroundColors),
            new DevExpress.XtraBars.LinkPersistInfo(this.biBackgroundPicture)});
            this.bsiBackground.Name = "bsiBackground";
            // 
            // biApplySkinToBackground
            // 
            this.biApplySkinToBackground.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.biApplySkinToBackground.Caption = "Apply Skin to Background";
            this.biApplySkinToBackground.Id = 36;
            this.biApplySkinToBackground.Name = "biApplySkinToBackground";
            this.biApplySkinToBackground.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.biApplySkinToBackground_ItemClick);
            // 
            // biAlignHMiddle
            // 
            this.biAlignHMiddle.Caption = "Align H. Middle";
            this.biAlignHMiddle.CategoryGuid = new System.Guid("6ffddb2b-9015-4d97-a4c1-91613e0ef537");
            this.biAlignHMiddle.Id = 37;
            this.biAlignHMiddle.ImageOptions.ImageIndex = 3;
            this.biAlignHMiddle.Name = "biAlignHMiddle";
            this.biAlignHMiddle.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.biAlignHMiddle_ItemClick);
            // 
            // biAlignRight
            // 
            this.biAlignRight.Caption = "Align Right";
            this.biAlignRight.CategoryGuid = new System.Guid("6ffddb2b-9015-4d97-a4c1-91613e0ef537");
            this.biAlignRight.Id = 38;
            this.biAlignRight.ImageOptions.ImageIndex = 5;
            this.biAlignRight.Name = "biAlignRight";
            this.biAlignRight.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.biAlignRight_ItemClick);
            // 
            // biAlignVMiddle
            // 
            this.biAlignVMiddle.Caption = "Align V. Middle";
            this.biAlignVMiddle.CategoryGuid = new System.Guid("6ffddb2b-9015-4d97-a4c1-91613e0ef537");
            this.biAlignVMiddle.Id = 39;
            this.biAlignVMiddle.ImageOptions.ImageIndex = 7;
            this.biAlignVMiddle.Name = "biAlignVMiddle";
            this.biAlignVMiddle.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.biAlignVMiddle_ItemClick);
            // 
            // biAlignBottom
            // 
            this.biAlignBottom.Caption = "Align Bottom";
            this.biAlignBottom.CategoryGuid = new System.Guid("6ffddb2b-9015-4d97-a4c1-91613e0ef537");
            this.biAlignBottom.Id = 40;
            this.biAlignBottom.ImageOptions.ImageIndex = 2;
            this.biAlignBottom.Name = "biAlignBottom";
            this.biAlignBottom.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.biAlignBottom_ItemClick);
            // 
            // biApplySkinToLayer
            // 
            this.biApplySkinToLayer.Caption = "Apply Skin to Layer";
            this.biApplySkinToLayer.CategoryGuid = new System.Guid("6ffddb2b-9015-4d97-a4c1-91613e0ef537");
            this.biApplySkinToLayer.Id = 41;
            this.biApplySkinToLayer.Name = "biApplySkinToLayer";
            this.biApplySkinToLayer.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.biApplySkinToLayer_ItemClick);
            // 
            // biApplySkinToAllLayers
            // 
            this.biApplySkinToAllLayers.Caption = "Apply Skin to All Layers";
            this.biApplySkinToAllLayers.CategoryGuid = new System.Guid("6ffddb2b-9015-4d97-a4c1-91613e0ef537");
            this.biApplySkinToAllLayers.Id = 42;
            this.biApplySkinToAllLayers.Name = "biApplySkinToAllLayers";
            this.biApplySkinToAllLayers.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.biApplySkinToAllLayers_ItemClick);
            // 
            // blcApplySkin
            // 
            this.blcApplySkin.Caption = "Apply Skin";
            this.blcApplySkin.CategoryGuid = new System.Guid("6ffddb2b-9015-4d97-a4c1-91613e0ef537");
            this.blcApplySkin.Id = 43;
            this.blcApplySkin.ImageOptions.LargeImageIndex = 15;
            this.blcApplySkin.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.biApplySkinToBackground),
            new DevExpress.XtraBars.LinkPersistInfo(this.biApplySkinToLayer, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.biApplySkinToAllLayers)});
            this.blcApplySkin.Name = "blcApplySkin";
            // 
            // blcRemoveSkin
            // 
            this.blcRemoveSkin.Caption = "Remove Skin";
            this.blcRemoveSkin.CategoryGuid = new System.Guid("6ffddb2b-9015-4d97-a4c1-91613e0ef537");
            this.blcRemoveSkin.Id = 44;
            this.blcRemoveSkin.ImageOptions.LargeImageIndex = 16;
            this.blcRemoveSkin.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.biRemoveSkinFromLayer),
            new DevExpress.XtraBars.LinkPersistInfo(this.biRemoveSkinFromAllLayers)});
            this.blcRemoveSkin.Name = "blcRemoveSkin";
            // 
            // biRemoveSkinFromLayer
            // 
            this.biRemoveSkinFromLayer.Caption = "Remove Skin from Layer";
            this.biRemoveSkinFromLayer.CategoryGuid = new System.Guid("6ffddb2b-9015-4d97-a4c1-91613e0ef537");
            this.biRemoveSkinFromLayer.Id = 45;
            this.biRemoveSkinFromLayer.Name = "biRemoveSkinFromLayer";
            this.biRemoveSkinFromLayer.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.biRemoveSkinFromLayer_ItemClick);
            // 
            // biRemoveSkinFromAllLayers
            // 
            this.biRemoveSkinFromAllLayers.Caption = "Remove Skin from All Layers";
            this.biRemoveSkinFromAllLayers.CategoryGuid = new System.Guid("6ffddb2b-9015-4d97-a4c1-91613e0ef537");
            this.biRemoveSkinFromAllLayers.Id = 46;
            this.biRemoveSkinFromAllLayers.Name = "biRemoveSkinFromAllLayers";
            this.biRemoveSkinFromAllLayers.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.biRemoveSkinFromAllLayers_ItemClick);
            // 
            // biFillClassic
            // 
            this.biFillClassic.Caption = "Classic";
            this.biFillClassic.CategoryGuid = new System.Guid("6ffddb2b-9015-4d97-a4c1-91613e0ef537");
            this.biFillClassic.Id = 47;
            this.biFillClassic.ImageOptions.ImageIndex = 12;
            this.biFillClassic.Name = "biFillClassic";
            this.biFillClassic.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.biFillClassic_ItemClick);
            // 
            // biFillTopSelling
            // 
            this.biFillTopSelling.Caption = "Selling List on Top";
            this.biFillTopSelling.CategoryGuid = new System.Guid("6ffddb2b-9015-4d97-a4c1-91613e0ef537");
            this.biFillTopSelling.Id = 48;
            this.biFillTopSelling.ImageOptions.ImageIndex = 12;
            this.biFillTopSelling.Name = "biFillTopSelling";
            this.biFillTopSelling.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.biFillTopSelling_ItemClick);
            // 
            // biClearLayer
            // 
            this.biClearLayer.Caption = "Clear Layer";
            this.biClearLayer.CategoryGuid = new System.Guid("6ffddb2b-9015-4d97-a4c1-91613e0ef537");
            this.biClearLayer.Id = 49;
            this.biClearLayer.ImageOptions.LargeImageIndex = 17;
            this.biClearLayer.Name = "biClearLayer";
            this.biClearLayer.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.biClearLayer_ItemClick);
            // 
            // biNewAbcArea
            // 
            this.biNewAbcArea.AllowAllUp = true;
            this.biNewAbcArea.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.biNewAbcArea.Caption = "New ABC Area";
            this.biNewAbcArea.GroupIndex = 1;
            this.biNewAbcArea.Id = 51;
            this.biNewAbcArea.ImageOptions.LargeImageIndex = 18;
            this.biNewAbcArea.Name = "biNewAbcArea";
            this.biNewAbcArea.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.biNewAbcArea_ItemClick);
            // 
            // barImportType
            // 
            this.barImportType.Caption = "Import type";
            this.barImportType.Id = 52;
            this.barImportType.Name = "barImportType";
            // 
            // barLoadOptions
            // 
            this.barLoadOptions.Caption = "Load Options";
            this.barLoadOptions.Edit = this.rgLoadLayouts;
            this.barLoadOptions.EditValue = "0";
            this.barLoadOptions.EditWidth = 0;
            this.barLoadOptions.Id = 54;
            this.barLoadOptions.Name = "barLoadOptions";
            // 
            // rgLoadLayouts
            // 
            this.rgLoadLayouts.AppearanceReadOnly.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            this.rgLoadLayouts.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem((short)0, "Only graphic"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem((short)1, "Funtions without IDs"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(2, "Load Functions and IDs")});
            this.rgLoadLayouts.ItemsLayout = DevExpress.XtraEditors.RadioGroupItemsLayout.Flow;
            this.rgLoadLayouts.Name = "rgLoadLayouts";
            // 
            // beLoadOptions
            // 
            this.beLoadOptions.Caption = "Load options";
            this.beLoadOptions.Edit = this.rgLoadOptions;
            this.beLoadOptions.Id = 55;
            this.beLoadOptions.Name = "beLoadOptions";
            // 
            // rgLoadOptions
            // 
            this.rgLoadOptions.Name = "rgLoadOptions";
            // 
            // cbLoadOptions
            // 
            this.cbLoadOptions.Caption = "Load Options";
            this.cbLoadOptions.Edit = this.repositoryItemComboBox1;
            this.cbLoadOptions.EditValue = "";
            this.cbLoadOptions.EditWidth = 200;
            this.cbLoadOptions.Id = 56;
            this.cbLoadOptions.Name = "cbLoadOptions";
            // 
            // repositoryItemComboBox1
            // 
            this.repositoryItemComboBox1.AutoHeight = false;
            this.repositoryItemComboBox1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repositoryItemComboBox1.Items.AddRange(new object[] {
            "Only Graphics",
            "Graphics and Functions whitout IDs",
            "All components with IDs"});
            this.repositoryItemComboBox1.Name = "repositoryItemComboBox1";
            // 
            // btOnlyGraphic
            // 
            this.btOnlyGraphic.BindableChecked = true;
            this.btOnlyGraphic.Caption = "Only Layout";
            this.btOnlyGraphic.Checked = true;
            this.btOnlyGraphic.GroupIndex = 3;
            this.btOnlyGraphic.Id = 59;
            this.btOnlyGraphic.ImageOptions.ImageIndex = 14;
            this.btOnlyGraphic.Name = "btOnlyGraphic";
            toolTipTitleItem4.ImageOptions.Image = global::QUAVORIX.Admin.Properties.Resources.About;
            toolTipTitleItem4.Text = "Only layout";
            toolTipItem4.LeftIndent = 6;
            toolTipItem4.Text = "If selected, the \"Load layers\" function charge only the buttons and components l" +
    "ayouts without the keys or IDs  associations";
            superToolTip4.Items.Add(toolTipTitleItem4);
            superToolTip4.Items.Add(toolTipItem4);
            this.btOnlyGraphic.SuperTip = superToolTip4;
            // 
            // btFunctions
            // 
            this.btFunctions.Caption = "Functions and Layout";
            this.btFunctions.GroupIndex = 3;
            this.btFunctions.Id = 60;
            this.btFunctions.ImageOptions.ImageIndex = 15;
            this.btFunctions.Name = "btFunctions";
            toolTipTitleItem5.ImageOptions.Image = global::QUAVORIX.Admin.Properties.Resources.About;
            toolTipTitleItem5.Text = "Functions and layout";
            toolTipItem5.LeftIndent = 6;
            toolTipItem5.Text = "If selected, the \"Load layers\" function charge  the buttons and components layou" +
    "ts with the associations to functions but without the IDs";
            superToolTip5.Items.Add(toolTipTitleItem5);
            superToolTip5.Items.Add(toolTipItem5);
            this.btFunctions.SuperTip = superToolTip5;
            // 
            // btAllComponentWithIDs
            // 
            this.btAllComponentWithIDs.Caption = "All (Keep item IDs)";
            this.btAllComponentWithIDs.GroupIndex = 3;
            this.btAllComponentWithIDs.Id = 61;
            this.btAllComponentWithIDs.ImageOptions.ImageIndex = 13;
            this.btAllComponentWithIDs.Name = "btAllComponentWithIDs";
            toolTipTitleItem6.ImageOptions.Image = global::QUAVORIX.Admin.Properties.Resources.About;
            toolTipTitleItem6.Text = "All (Keep item IDs)";
            toolTipItem6.LeftIndent = 6;
            toolTipItem6.Text = "If selected, the \"Load layers\" function charge all components with the relative I" +
    "Ds";
            superToolTip6.Items.Add(toolTipTitleItem6);
            superToolTip6.Items.Add(toolTipItem6);
            this.btAllComponentWithIDs.SuperTip = superToolTip6;
            // 
            // btSaveAllLayers
            // 
            this.btSaveAllLayers.Caption = "Save All Layers";
            this.btSaveAllLayers.Id = 62;
            this.btSaveAllLayers.ImageOptions.ImageIndex = 17;
            this.btSaveAllLayers.Name = "btSaveAllLayers";
            toolTipTitleItem7.ImageOptions.Image = global::QUAVORIX.Admin.Properties.Resources.About;
            toolTipTitleItem7.Text = "Save All Layers";
            toolTipItem7.LeftIndent = 6;
            toolTipItem7.Text = "If selected, the \"Save Layers\" function generates a file with all keyboard laye" +
    "rs (The default is \"save only the selected layer\")";
            superToolTip7.Items.Add(toolTipTitleItem7);
            superToolTip7.Items.Add(toolTipItem7);
            this.btSaveAllLayers.SuperTip = superToolTip7;
            // 
            // btSaveBitmaps
            // 
            this.btSaveBitmaps.Caption = "Save Bitmaps";
            this.btSaveBitmaps.Id = 63;
            this.btSaveBitmaps.ImageOptions.ImageIndex = 16;
            this.btSaveBitmaps.Name = "btSaveBitmaps";
            toolTipTitleItem8.ImageOptions.Image = global::QUAVORIX.Admin.Properties.Resources.About;
            toolTipTitleItem8.Text = "Save Bitmaps";
            toolTipItem8.LeftIndent = 6;
            toolTipItem8.Text = resources.GetString("toolTipItem8.Text");
            superToolTip8.Items.Add(toolTipTitleItem8);
            superToolTip8.Items.Add(toolTipItem8);
            this.btSaveBitmaps.SuperTip = superToolTip8;
            // 
            // biNewDeviceArea
            // 
            this.biNewDeviceArea.AllowAllUp = true;
            this.biNewDeviceArea.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.biNewDeviceArea.Caption = "New Device Area";
            this.biNewDeviceArea.GroupIndex = 1;
            this.biNewDeviceArea.Id = 67;
            this.biNewDeviceArea.ImageOptions.LargeImageIndex = 25;
            this.biNewDeviceArea.Name = "biNewDeviceArea";
            this.biNewDeviceArea.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.biNewDeviceArea_ItemClick);
            // 
            // imcMediumImages
            // 
            this.imcMediumImages.ImageSize = new System.Drawing.Size(32, 32);
            this.imcMediumImages.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("imcMediumImages.ImageStream")));
            this.imcMediumImages.Images.SetKeyName(0, "AddButton");
            this.imcMediumImages.Images.SetKeyName(1, "AddInfo");
            this.imcMediumImages.Images.SetKeyName(2, "AddGraphic");
            this.imcMediumImages.Images.SetKeyName(3, "Save");
            this.imcMediumImages.Images.SetKeyName(4, "Close");
            this.imcMediumImages.Images.SetKeyName(5, "Functions");
            this.imcMediumImages.Images.SetKeyName(6, "Graphics");
            this.imcMediumImages.Images.SetKeyName(7, "Properties");
            this.imcMediumImages.Images.SetKeyName(8, "Background");
            this.imcMediumImages.Images.SetKeyName(9, "Copy");
            this.imcMediumImages.Images.SetKeyName(10, "LoadLayer");
            this.imcMediumImages.Images.SetKeyName(11, "SaveLayer");
            this.imcMediumImages.Images.SetKeyName(12, "Color");
            this.imcMediumImages.Images.SetKeyName(13, "Image");
            this.imcMediumImages.Images.SetKeyName(14, "Skin");
            this.imcMediumImages.Images.SetKeyName(15, "SkinAdd.png");
            this.imcMediumImages.Images.SetKeyName(16, "SkinRemove.png");
            this.imcMediumImages.Images.SetKeyName(17, "ClearLayer.png");
            this.imcMediumImages.Images.SetKeyName(18, "AddAbcArea");
            this.imcMediumImages.Images.SetKeyName(19, "PrinterImage.png");
            this.imcMediumImages.Images.SetKeyName(20, "front.ico");
            this.imcMediumImages.Images.SetKeyName(21, "layout.ico");
            this.imcMediumImages.Images.SetKeyName(22, "layout_east.ico");
            this.imcMediumImages.Images.SetKeyName(23, "photos.ico");
            this.imcMediumImages.Images.SetKeyName(24, "repeat.ico");
            this.imcMediumImages.Images.SetKeyName(25, "AddDeviceArea");
            // 
            // rpMain
            // 
            this.rpMain.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.rpgSave,
            this.rpgItems,
            this.rpgSkin,
            this.rpgDisplay,
            this.rpgClose});
            this.rpMain.Name = "rpMain";
            this.rpMain.Text = "Main";
            // 
            // rpgSave
            // 
            this.rpgSave.ItemLinks.Add(this.biSave);
            this.rpgSave.Name = "rpgSave";
            this.rpgSave.ShowCaptionButton = false;
            this.rpgSave.Text = "Save";
            // 
            // rpgItems
            // 
            this.rpgItems.ItemLinks.Add(this.biNewButton);
            this.rpgItems.ItemLinks.Add(this.biNewInfo);
            this.rpgItems.ItemLinks.Add(this.biNewGraphic);
            this.rpgItems.ItemLinks.Add(this.biNewAbcArea);
            this.rpgItems.ItemLinks.Add(this.biNewDeviceArea);
            this.rpgItems.ItemLinks.Add(this.biAddDisplay);
            this.rpgItems.ItemLinks.Add(this.biAddPrintButtons);
            this.rpgItems.ItemLinks.Add(this.biAddSalesList);
            this.rpgItems.Name = "rpgItems";
            this.rpgItems.ShowCaptionButton = false;
            this.rpgItems.Text = "Add Items";
            // 
            // rpgSkin
            // 
            this.rpgSkin.ItemLinks.Add(this.blcApplySkin);
            this.rpgSkin.ItemLinks.Add(this.blcRemoveSkin);
            this.rpgSkin.Name = "rpgSkin";
            this.rpgSkin.ShowCaptionButton = false;
            this.rpgSkin.Text = "Skin";
            // 
            // rpgDisplay
            // 
            this.rpgDisplay.ItemLinks.Add(this.biGraphics);
            this.rpgDisplay.ItemLinks.Add(this.biFunctions);
            this.rpgDisplay.ItemLinks.Add(this.bsiBackground);
            this.rpgDisplay.ItemLinks.Add(this.biDrawGrid);
            this.rpgDisplay.ItemLinks.Add(this.beGridSize);
            this.rpgDisplay.ItemLinks.Add(this.biOnlyGraphics);
            this.rpgDisplay.Name = "rpgDisplay";
            this.rpgDisplay.ShowCaptionButton = false;
            this.rpgDisplay.Text = "Display";
            // 
            // rpgClose
            // 
            this.rpgClose.ItemLinks.Add(this.biClose);
            this.rpgClose.Name = "rpgClose";
            this.rpgClose.ShowCaptionButton = false;
            this.rpgClose.Text = "Close";
            // 
            // rpControlSettings
            // 
            this.rpControlSettings.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.rpgSettings,
            this.rpgAlignment});
            this.rpControlSettings.Name = "rpControlSettings";
            this.rpControlSettings.Text = "Settings";
            // 
            // rpgSettings
            // 
            this.rpgSettings.ItemLinks.Add(this.biProperties);
            this.rpgSettings.ItemLinks.Add(this.biCopyFormat);
            this.rpgSettings.Name = "rpgSettings";
            this.rpgSettings.ShowCaptionButton = false;
            this.rpgSettings.Text = "Settings";
            // 
            // rpgAlignment
            // 
            this.rpgAlignment.ItemLinks.Add(this.biSameHeight);
            this.rpgAlignment.ItemLinks.Add(this.biSameWidth);
            this.rpgAlignment.ItemLinks.Add(this.biCenterVertical, true);
            this.rpgAlignment.ItemLinks.Add(this.biCenterHorizontal);
            this.rpgAlignment.ItemLinks.Add(this.biRemoveVerticalSpace, true);
            this.rpgAlignment.ItemLinks.Add(this.biRemoveHorizontalSpace);
            this.rpgAlignment.ItemLinks.Add(this.biAlignLeft, true);
            this.rpgAlignment.ItemLinks.Add(this.biAlignHMiddle);
            this.rpgAlignment.ItemLinks.Add(this.biAlignRight);
            this.rpgAlignment.ItemLinks.Add(this.biAlignTop);
            this.rpgAlignment.ItemLinks.Add(this.biAlignVMiddle);
            this.rpgAlignment.ItemLinks.Add(this.biAlignBottom);
            this.rpgAlignment.Name = "rpgAlignment";
            this.rpgAlignment.ShowCaptionButton = false;
            this.rpgAlignment.Text = "Alignment";
            // 
            // rpLayerFunctions
            // 
            this.rpLayerFunctions.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.rpgClear,
            this.rpgLoadLayers,
            this.rpgSaveLayers,
            this.rpgCopyLayer,
            this.rpgAutofill,
            this.rpgPrint});
            this.rpLayerFunctions.Name = "rpLayerFunctions";
            this.rpLayerFunctions.Text = "Layer Functions";
            // 
            // rpgClear
            // 
            this.rpgClear.ItemLinks.Add(this.biClearLayer);
            this.rpgClear.Name = "rpgClear";
            this.rpgClear.ShowCaptionButton = false;
            this.rpgClear.Text = "Clear";
            // 
            // rpgLoadLayers
            // 
            this.rpgLoadLayers.ItemLinks.Add(this.btOnlyGraphic);
            this.rpgLoadLayers.ItemLinks.Add(this.btFunctions);
            this.rpgLoadLayers.ItemLinks.Add(this.btAllComponentWithIDs);
            this.rpgLoadLayers.ItemLinks.Add(this.biLoadLayer);
            this.rpgLoadLayers.Name = "rpgLoadLayers";
            this.rpgLoadLayers.Text = "Load Layers";
            // 
            // rpgSaveLayers
            // 
            this.rpgSaveLayers.ItemLinks.Add(this.btSaveAllLayers);
            this.rpgSaveLayers.ItemLinks.Add(this.btSaveBitmaps);
            this.rpgSaveLayers.ItemLinks.Add(this.biSaveLayer);
            this.rpgSaveLayers.Name = "rpgSaveLayers";
            this.rpgSaveLayers.Text = "Save Layers";
            // 
            // rpgCopyLayer
            // 
            this.rpgCopyLayer.ItemLinks.Add(this.biCopyToLayer);
            this.rpgCopyLayer.Name = "rpgCopyLayer";
            this.rpgCopyLayer.ShowCaptionButton = false;
            this.rpgCopyLayer.Text = "Copy";
            // 
            // rpgAutofill
            // 
            this.rpgAutofill.ItemLinks.Add(this.biFillClassic);
            this.rpgAutofill.ItemLinks.Add(this.biFillTopSelling);
            this.rpgAutofill.Name = "rpgAutofill";
            this.rpgAutofill.ShowCaptionButton = false;
            this.rpgAutofill.Text = "Automatic fill";
            // 
            // rpgPrint
            // 
            this.rpgPrint.ItemLinks.Add(this.biPrintKeyboard);
            this.rpgPrint.Name = "rpgPrint";
            this.rpgPrint.ShowCaptionButton = false;
            this.rpgPrint.Text = "Print";
            // 
            // pmBackground
            // 
            this.pmBackground.ItemLinks.Add(this.biBackgroundPicture);
            this.pmBackground.ItemLinks.Add(this.biBackgroundColors);
            this.pmBackground.MenuDrawMode = DevExpress.XtraBars.MenuDrawMode.SmallImagesText;
            this.pmBackground.Name = "pmBackground";
            this.pmBackground.Ribbon = this.rcTouchScreen;
            // 
            // scrButtonsScroller
            // 
            this.scrButtonsScroller.AlwaysScrollActiveControlIntoView = false;
            this.scrButtonsScroller.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.scrButtonsScroller.Controls.Add(this.pnlButtons);
            this.scrButtonsScroller.Location = new System.Drawing.Point(0, 149);
            this.scrButtonsScroller.Name = "scrButtonsScroller";
            this.scrButtonsScroller.Size = new System.Drawing.Size(969, 525);
            this.scrButtonsScroller.TabIndex = 31;
            this.scrButtonsScroller.Scroll += new DevExpress.XtraEditors.XtraScrollEventHandler(this.scrButtonsScroller_Scroll);
            // 
            // ceOnlyGraphic
            // 
            this.ceOnlyGraphic.Caption = "Only graphic";
            this.ceOnlyGraphic.GroupIndex = 3;
            this.ceOnlyGraphic.Id = 59;
            this.ceOnlyGraphic.Name = "ceOnlyGraphic";
            // 
            // EnhancedTouchKeyboardForm
            // 
            this.ClientSize = new System.Drawing.Size(969, 671);
            this.Controls.Add(this.scrButtonsScroller);
            this.Controls.Add(this.lcSettings);
            this.Controls.Add(this.rcTouchScreen);
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EnhancedTouchKeyboardForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Touch screen keyboard definition";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.EnhancedTouchKeyboardForm_FormClosing);
            this.Load += new System.EventHandler(this.EnhancedTouchKeyboardForm_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.EnhancedTouchKeyboardForm_KeyDown);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.EnhancedTouchKeyboardForm_KeyUp);
            ((System.ComponentModel.ISupportInitialize)(this.cbLanguage.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcSettings)).EndInit();
            this.lcSettings.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cbSkin.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbLayer.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcgMain)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciSkin)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciLanguage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciLayer)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rcTouchScreen)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imcSmallImages)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.riGridSize)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rgLoadLayouts)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rgLoadOptions)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imcMediumImages)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pmBackground)).EndInit();
            this.scrButtonsScroller.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
