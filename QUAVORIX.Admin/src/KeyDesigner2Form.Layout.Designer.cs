using DevExpress.Utils;
using QUAVORIX.Admin.Components;

namespace QUAVORIX.Admin
{
	public partial class KeyDesigner2Form : DevExpress.XtraEditors.XtraForm
	{
		private void InitializeComponent()
        {
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(KeyDesigner2Form));
			DevExpress.XtraBars.Ribbon.GalleryItemGroup galleryItemGroup1 = new DevExpress.XtraBars.Ribbon.GalleryItemGroup();
			DevExpress.XtraBars.Ribbon.GalleryItemGroup galleryItemGroup2 = new DevExpress.XtraBars.Ribbon.GalleryItemGroup();
			DevExpress.Utils.SuperToolTip superToolTip1 = new DevExpress.Utils.SuperToolTip();
			DevExpress.Utils.ToolTipTitleItem toolTipTitleItem1 = new DevExpress.Utils.ToolTipTitleItem();
			DevExpress.Utils.ToolTipItem toolTipItem1 = new DevExpress.Utils.ToolTipItem();
			DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions1 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
			DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions2 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
			DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions3 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
			this.rbcRibbon = new DevExpress.XtraBars.Ribbon.RibbonControl();
			this.biHelp = new DevExpress.XtraBars.BarButtonItem();
			this.imcDesignerSmall = new DevExpress.Utils.ImageCollection(this.components);
			this.biAllBorders = new DevExpress.XtraBars.BarButtonItem();
			this.bbgRoundedStyles = new DevExpress.XtraBars.BarButtonGroup();
			this.biFillSolid = new DevExpress.XtraBars.BarButtonItem();
			this.biFillLinear = new DevExpress.XtraBars.BarButtonItem();
			this.biFillAqua = new DevExpress.XtraBars.BarButtonItem();
			this.biFillRadial = new DevExpress.XtraBars.BarButtonItem();
			this.biDesignRounded = new DevExpress.XtraBars.BarButtonItem();
			this.bbgButtonStyles = new DevExpress.XtraBars.BarButtonGroup();
			this.biDesignFlat = new DevExpress.XtraBars.BarButtonItem();
			this.biDesignImage = new DevExpress.XtraBars.BarButtonItem();
			this.biFitImage = new DevExpress.XtraBars.BarButtonItem();
			this.biStretchImage = new DevExpress.XtraBars.BarButtonItem();
			this.biCropImage = new DevExpress.XtraBars.BarButtonItem();
			this.biTextSpace = new DevExpress.XtraBars.BarEditItem();
			this.riTextSpace = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
			this.biBorderTop = new DevExpress.XtraBars.BarButtonItem();
			this.biBorderRight = new DevExpress.XtraBars.BarButtonItem();
			this.biBorderBottom = new DevExpress.XtraBars.BarButtonItem();
			this.biBorderLeft = new DevExpress.XtraBars.BarButtonItem();
			this.biNoBorders = new DevExpress.XtraBars.BarButtonItem();
			this.biCornerTopLeft = new DevExpress.XtraBars.BarButtonItem();
			this.biCornerTopRight = new DevExpress.XtraBars.BarButtonItem();
			this.biCornerBottomLeft = new DevExpress.XtraBars.BarButtonItem();
			this.biCornerBottomRight = new DevExpress.XtraBars.BarButtonItem();
			this.biCornerRadius = new DevExpress.XtraBars.BarEditItem();
			this.riCornerRadius = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
			this.rgbiImages = new DevExpress.XtraBars.RibbonGalleryBarItem();
			this.gddImages = new DevExpress.XtraBars.Ribbon.GalleryDropDown(this.components);
			this.biDrawShadow = new DevExpress.XtraBars.BarButtonItem();
			this.biItalic = new DevExpress.XtraBars.BarButtonItem();
			this.biUnderlined = new DevExpress.XtraBars.BarButtonItem();
			this.biBold = new DevExpress.XtraBars.BarButtonItem();
			this.biFont = new DevExpress.XtraBars.BarEditItem();
			this.riFont = new QUAVORIX.Admin.RepositoryItemFontExEdit();
			this.biFontSize = new DevExpress.XtraBars.BarEditItem();
			this.riFontSize = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
			this.bbgFontStyles = new DevExpress.XtraBars.BarButtonGroup();
			this.biImageLeft = new DevExpress.XtraBars.BarButtonItem();
			this.biImageTop = new DevExpress.XtraBars.BarButtonItem();
			this.biImageCenter = new DevExpress.XtraBars.BarButtonItem();
			this.biImageBottom = new DevExpress.XtraBars.BarButtonItem();
			this.biImageRight = new DevExpress.XtraBars.BarButtonItem();
			this.bsiEmpty1 = new DevExpress.XtraBars.BarStaticItem();
			this.bsiEmpty2 = new DevExpress.XtraBars.BarStaticItem();
			this.bsiEmpty3 = new DevExpress.XtraBars.BarStaticItem();
			this.bsiEmpty4 = new DevExpress.XtraBars.BarStaticItem();
			this.bsiStretchImage = new DevExpress.XtraBars.BarCheckItem();
			this.biBorderWidth = new DevExpress.XtraBars.BarEditItem();
			this.riBorderWidth = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
			this.biApplySkin = new DevExpress.XtraBars.BarButtonItem();
			this.bsiInherited = new DevExpress.XtraBars.BarStaticItem();
			this.biSave = new DevExpress.XtraBars.BarButtonItem();
			this.biClose = new DevExpress.XtraBars.BarButtonItem();
			this.biClearImage = new DevExpress.XtraBars.BarButtonItem();
			this.biImportImage = new DevExpress.XtraBars.BarButtonItem();
			this.biOpacity = new DevExpress.XtraBars.BarEditItem();
			this.riOpacity = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
			this.imcDesignerLarge = new DevExpress.Utils.ImageCollection(this.components);
			this.rpButtonStyle = new DevExpress.XtraBars.Ribbon.RibbonPage();
			this.rpgSave = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
			this.rpgSkin = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
			this.rpgDesign = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
			this.rbgFont = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
			this.rpgCorners = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
			this.rpgBorders = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
			this.rpgClose = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
			this.rpImage = new DevExpress.XtraBars.Ribbon.RibbonPage();
			this.rpgImage = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
			this.rpcImageAlignment = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
			this.rpgImageSettings = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
			this.rsStatus = new DevExpress.XtraBars.Ribbon.RibbonStatusBar();
			this.cbParameter2 = new QUAVORIX.Admin.Components.DbComboBox();
			this.lcKeyDesigner = new DevExpress.XtraLayout.LayoutControl();
			this.edAccessLevel = new QUAVORIX.Admin.Components.DbTextEdit();
			this.meKeyText = new QUAVORIX.Admin.Components.DbMemoEdit();
			this.spPreview = new DevExpress.XtraEditors.XtraScrollableControl();
			this.btnSampleEnhanced = new QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2();
			this.edParameterSearch = new System.Windows.Forms.TextBox();
			this.cbCurrentParameter = new DevExpress.XtraEditors.ImageComboBoxEdit();
			this.lbParameters = new DevExpress.XtraEditors.ListBoxControl();
			this.cbCurrentFunction = new DevExpress.XtraEditors.ImageComboBoxEdit();
			this.edFunctionSearch = new System.Windows.Forms.TextBox();
			this.lbFunctions = new DevExpress.XtraEditors.ListBoxControl();
			this.lbFunctionCategories = new DevExpress.XtraEditors.ListBoxControl();
			this.cpeBackground = new DevExpress.XtraEditors.ColorPickEdit();
			this.cpeBorder = new DevExpress.XtraEditors.ColorPickEdit();
			this.cpeForeground = new DevExpress.XtraEditors.ColorPickEdit();
			this.btnScheduling = new DevExpress.XtraEditors.SimpleButton();
			this.spScheduling = new DevExpress.XtraEditors.XtraScrollableControl();
			this.lcgKeyDesigner = new DevExpress.XtraLayout.LayoutControlGroup();
			this.lcgKeyPreview = new DevExpress.XtraLayout.LayoutControlGroup();
			this.lciKeyPreview = new DevExpress.XtraLayout.LayoutControlItem();
			this.emptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
			this.lcgKeyText = new DevExpress.XtraLayout.LayoutControlGroup();
			this.lciKeyText = new DevExpress.XtraLayout.LayoutControlItem();
			this.lciAccessLevel = new DevExpress.XtraLayout.LayoutControlItem();
			this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
			this.tgKeyData = new DevExpress.XtraLayout.TabbedControlGroup();
			this.lcgKeyContent = new DevExpress.XtraLayout.LayoutControlGroup();
			this.lcgKeyFunctionality = new DevExpress.XtraLayout.LayoutControlGroup();
			this.lciFilter = new DevExpress.XtraLayout.LayoutControlItem();
			this.lciFunctions = new DevExpress.XtraLayout.LayoutControlItem();
			this.lciCurrentFunction = new DevExpress.XtraLayout.LayoutControlItem();
			this.lciFunctionCategories = new DevExpress.XtraLayout.LayoutControlItem();
			this.lcgKeyParameters = new DevExpress.XtraLayout.LayoutControlGroup();
			this.lciParameter2 = new DevExpress.XtraLayout.LayoutControlItem();
			this.lciParameterSearch = new DevExpress.XtraLayout.LayoutControlItem();
			this.lciParameters = new DevExpress.XtraLayout.LayoutControlItem();
			this.lcgCurrentParameter = new DevExpress.XtraLayout.LayoutControlGroup();
			this.lciCurrentParameter = new DevExpress.XtraLayout.LayoutControlItem();
			this.lcgScheduling = new DevExpress.XtraLayout.LayoutControlGroup();
			this.lciAddScheduling = new DevExpress.XtraLayout.LayoutControlItem();
			this.lciScheduling = new DevExpress.XtraLayout.LayoutControlItem();
			this.emptySpaceItem4 = new DevExpress.XtraLayout.EmptySpaceItem();
			this.lcgBackgroundColor = new DevExpress.XtraLayout.LayoutControlGroup();
			this.lciBackgroundColor = new DevExpress.XtraLayout.LayoutControlItem();
			this.lcgBorderColor = new DevExpress.XtraLayout.LayoutControlGroup();
			this.lciBorderColor = new DevExpress.XtraLayout.LayoutControlItem();
			this.lcgForegroundColor = new DevExpress.XtraLayout.LayoutControlGroup();
			this.lciForegroundColor = new DevExpress.XtraLayout.LayoutControlItem();
			this.behaviorManager = new DevExpress.Utils.Behaviors.BehaviorManager(this.components);
			((System.ComponentModel.ISupportInitialize)(this.rbcRibbon)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.imcDesignerSmall)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.riCornerRadius)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gddImages)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.riFont)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.riFontSize)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.riBorderWidth)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.riOpacity)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.riTextSpace)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.imcDesignerLarge)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cbParameter2.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lcKeyDesigner)).BeginInit();
			this.lcKeyDesigner.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.edAccessLevel.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.meKeyText.Properties)).BeginInit();
			this.spPreview.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.cbCurrentParameter.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lbParameters)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cbCurrentFunction.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lbFunctions)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lbFunctionCategories)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cpeBackground.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cpeBorder.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cpeForeground.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lcgKeyDesigner)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lcgKeyPreview)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lciKeyPreview)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lcgKeyText)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lciKeyText)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lciAccessLevel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.tgKeyData)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lcgKeyContent)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lcgKeyFunctionality)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lciFilter)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lciFunctions)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lciCurrentFunction)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lciFunctionCategories)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lcgKeyParameters)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lciParameter2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lciParameterSearch)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lciParameters)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lcgCurrentParameter)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lciCurrentParameter)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lcgScheduling)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lciAddScheduling)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lciScheduling)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem4)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lcgBackgroundColor)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lciBackgroundColor)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lcgBorderColor)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lciBorderColor)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lcgForegroundColor)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lciForegroundColor)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.behaviorManager)).BeginInit();
			this.SuspendLayout();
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
            this.biDesignRounded,
            this.biDesignFlat,
            this.biDesignImage,
            this.biFillLinear,
            this.biFillRadial,
            this.biFillAqua,
            this.biDrawShadow,
            this.biAllBorders,
            this.biCornerTopLeft,
            this.biCornerTopRight,
            this.biCornerBottomLeft,
            this.biCornerBottomRight,
            this.biCornerRadius,
            this.rgbiImages,
            this.biItalic,
            this.biUnderlined,
            this.biBold,
            this.biFont,
            this.biFontSize,
            this.bbgFontStyles,
            this.biImageLeft,
            this.biImageTop,
            this.biImageCenter,
            this.biImageBottom,
            this.biImageRight,
            this.bsiEmpty1,
            this.bsiEmpty2,
            this.bsiEmpty3,
            this.bsiEmpty4,
            this.bsiStretchImage,
            this.biBorderWidth,
            this.biApplySkin,
            this.biHelp,
            this.bsiInherited,
            this.biSave,
            this.biClose,
            this.biClearImage,
            this.biImportImage,
            this.biOpacity,
            this.bbgRoundedStyles,
            this.bbgButtonStyles,
            this.biFillSolid,
            this.biFitImage,
            this.biStretchImage,
            this.biCropImage,
            this.biTextSpace,
            this.biBorderTop,
            this.biBorderRight,
            this.biBorderBottom,
            this.biBorderLeft,
            this.biNoBorders});
			this.rbcRibbon.LargeImages = this.imcDesignerLarge;
			this.rbcRibbon.Location = new System.Drawing.Point(0, 0);
			this.rbcRibbon.MaxItemId = 130;
			this.rbcRibbon.Name = "rbcRibbon";
			this.rbcRibbon.PageHeaderItemLinks.Add(this.biHelp);
			this.rbcRibbon.Pages.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPage[] {
            this.rpButtonStyle,
            this.rpImage});
			this.rbcRibbon.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.riCornerRadius,
            this.riFont,
            this.riFontSize,
            this.riBorderWidth,
            this.riOpacity});
			this.rbcRibbon.ShowToolbarCustomizeItem = false;
			this.rbcRibbon.Size = new System.Drawing.Size(934, 116);
			this.rbcRibbon.StatusBar = this.rsStatus;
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
			// 
			// biAllBorders
			// 
			this.biAllBorders.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
			this.biAllBorders.Caption = "Draw borders";
			this.biAllBorders.Id = 19;
			this.biAllBorders.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("biAllBorders.ImageOptions.Image")));
			this.biAllBorders.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("biAllBorders.ImageOptions.LargeImage")));
			this.biAllBorders.Name = "biAllBorders";
			this.biAllBorders.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText;
			this.biAllBorders.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.BiDrawAllBorders_ItemClick);
			// 
			// bbgRoundedStyles
			// 
			this.bbgRoundedStyles.Caption = "Group";
			this.bbgRoundedStyles.Id = 74;
			this.bbgRoundedStyles.ItemLinks.Add(this.biFillSolid);
			this.bbgRoundedStyles.ItemLinks.Add(this.biFillLinear);
			this.bbgRoundedStyles.ItemLinks.Add(this.biFillAqua);
			this.bbgRoundedStyles.ItemLinks.Add(this.biFillRadial);
			this.bbgRoundedStyles.Name = "bbgRoundedStyles";
			// 
			// biFillSolid
			// 
			this.biFillSolid.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
			this.biFillSolid.Caption = "Solid";
			this.biFillSolid.GroupIndex = 4;
			this.biFillSolid.Id = 79;
			this.biFillSolid.Name = "biFillSolid";
			this.biFillSolid.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.biFillSolid_ItemClick);
			// 
			// biFillLinear
			// 
			this.biFillLinear.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
			this.biFillLinear.Caption = "Linear";
			this.biFillLinear.GroupIndex = 4;
			this.biFillLinear.Id = 12;
			this.biFillLinear.Name = "biFillLinear";
			this.biFillLinear.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.biFillLinear_ItemClick);
			// 
			// biFillAqua
			// 
			this.biFillAqua.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
			this.biFillAqua.Caption = "Aqua";
			this.biFillAqua.GroupIndex = 4;
			this.biFillAqua.Id = 14;
			this.biFillAqua.Name = "biFillAqua";
			this.biFillAqua.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.biFillAqua_ItemClick);
			// 
			// biFillRadial
			// 
			this.biFillRadial.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
			this.biFillRadial.Caption = "Radial";
			this.biFillRadial.Down = true;
			this.biFillRadial.GroupIndex = 4;
			this.biFillRadial.Id = 13;
			this.biFillRadial.Name = "biFillRadial";
			this.biFillRadial.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.biFillRadial_ItemClick);
			// 
			// biDesignRounded
			// 
			this.biDesignRounded.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
			this.biDesignRounded.Caption = "Rounded";
			this.biDesignRounded.Down = true;
			this.biDesignRounded.GroupIndex = 1;
			this.biDesignRounded.Id = 9;
			this.biDesignRounded.Name = "biDesignRounded";
			this.biDesignRounded.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.biDesignRounded_ItemClick);
			// 
			// bbgButtonStyles
			// 
			this.bbgButtonStyles.Caption = "Button Styles";
			this.bbgButtonStyles.Id = 75;
			this.bbgButtonStyles.ItemLinks.Add(this.biDesignRounded);
			this.bbgButtonStyles.ItemLinks.Add(this.biDesignFlat);
			this.bbgButtonStyles.ItemLinks.Add(this.biDesignImage);
			this.bbgButtonStyles.Name = "bbgButtonStyles";
			// 
			// biDesignFlat
			// 
			this.biDesignFlat.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
			this.biDesignFlat.Caption = "Flat";
			this.biDesignFlat.GroupIndex = 1;
			this.biDesignFlat.Id = 10;
			this.biDesignFlat.Name = "biDesignFlat";
			this.biDesignFlat.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.biDesignFlat_ItemClick);
			// 
			// biDesignImage
			// 
			this.biDesignImage.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
			this.biDesignImage.Caption = "Image only";
			this.biDesignImage.GroupIndex = 1;
			this.biDesignImage.Id = 11;
			this.biDesignImage.Name = "biDesignImage";
			this.biDesignImage.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.biDesignImage_ItemClick);
			// 
			// biFitImage
			// 
			this.biFitImage.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
			this.biFitImage.Caption = "Fit";
			this.biFitImage.GroupIndex = 3;
			this.biFitImage.Id = 117;
			this.biFitImage.Name = "biFitImage";
			this.biFitImage.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.BiFitImage_ItemClick);
			// 
			// biStretchImage
			// 
			this.biStretchImage.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
			this.biStretchImage.Caption = "Stretch";
			this.biStretchImage.GroupIndex = 3;
			this.biStretchImage.Id = 118;
			this.biStretchImage.Name = "biStretchImage";
			this.biStretchImage.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.BiStretchImage_ItemClick);
			// 
			// biCropImage
			// 
			this.biCropImage.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
			this.biCropImage.Caption = "Crop";
			this.biCropImage.GroupIndex = 3;
			this.biCropImage.Id = 119;
			this.biCropImage.Name = "biCropImage";
			this.biCropImage.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.BiCrop_ItemClick);
			// 
			// biTextSpace
			// 
			this.biTextSpace.Caption = "Text Space";
			this.biTextSpace.Edit = this.riTextSpace;
			this.biTextSpace.Enabled = false;
			this.biTextSpace.Id = 120;
			this.biTextSpace.Name = "biTextSpace";
			this.biTextSpace.EditValueChanged += new System.EventHandler(this.biTextSpace_EditValueChanged);
			// 
			// riTextSpace
			// 
			this.riTextSpace.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.riTextSpace.IsFloatValue = false;
			this.riTextSpace.Mask.EditMask = "P0";
			this.riTextSpace.Mask.UseMaskAsDisplayFormat = true;
			this.riTextSpace.MaxValue = new decimal(new int[] {
            50,
            0,
            0,
            0});
			this.riTextSpace.MinValue = new decimal(new int[] {
            25,
            0,
            0,
            0});
			this.riTextSpace.Name = "riTextSpace";
			this.riTextSpace.NullText = "25";
			this.riTextSpace.EditValueChanged += new System.EventHandler(this.RiTextSpace_EditValueChanged);
			// 
			// biBorderTop
			// 
			this.biBorderTop.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
			this.biBorderTop.Caption = "Draw top border";
			this.biBorderTop.Id = 122;
			this.biBorderTop.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("biBorderTop.ImageOptions.Image")));
			this.biBorderTop.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("biBorderTop.ImageOptions.LargeImage")));
			this.biBorderTop.Name = "biBorderTop";
			this.biBorderTop.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText;
			this.biBorderTop.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.BiBorderTop_ItemClick);
			// 
			// biBorderRight
			// 
			this.biBorderRight.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
			this.biBorderRight.Caption = "Draw right border";
			this.biBorderRight.Id = 123;
			this.biBorderRight.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("biBorderRight.ImageOptions.Image")));
			this.biBorderRight.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("biBorderRight.ImageOptions.LargeImage")));
			this.biBorderRight.Name = "biBorderRight";
			this.biBorderRight.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText;
			this.biBorderRight.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.biBorderRight_ItemClick);
			// 
			// biBorderBottom
			// 
			this.biBorderBottom.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
			this.biBorderBottom.Caption = "Draw bottom border";
			this.biBorderBottom.Id = 124;
			this.biBorderBottom.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("biBorderBottom.ImageOptions.Image")));
			this.biBorderBottom.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("biBorderBottom.ImageOptions.LargeImage")));
			this.biBorderBottom.Name = "biBorderBottom";
			this.biBorderBottom.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText;
			this.biBorderBottom.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.biBorderBottom_ItemClick);
			// 
			// biBorderLeft
			// 
			this.biBorderLeft.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
			this.biBorderLeft.Caption = "Draw left border";
			this.biBorderLeft.Id = 125;
			this.biBorderLeft.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("biBorderLeft.ImageOptions.Image")));
			this.biBorderLeft.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("biBorderLeft.ImageOptions.LargeImage")));
			this.biBorderLeft.Name = "biBorderLeft";
			this.biBorderLeft.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText;
			this.biBorderLeft.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.biBorderLeft_ItemClick);
			// 
			// biNoBorders
			// 
			this.biNoBorders.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
			this.biNoBorders.Caption = "No borders";
			this.biNoBorders.Id = 126;
			this.biNoBorders.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("biNoBorders.ImageOptions.Image")));
			this.biNoBorders.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("biNoBorders.ImageOptions.LargeImage")));
			this.biNoBorders.Name = "biNoBorders";
			this.biNoBorders.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText;
			this.biNoBorders.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.BiNoBorders_ItemClick);
			// 
			// biCornerTopLeft
			// 
			this.biCornerTopLeft.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
			this.biCornerTopLeft.Caption = "Top left corner";
			this.biCornerTopLeft.Down = true;
			this.biCornerTopLeft.Id = 21;
			this.biCornerTopLeft.ImageOptions.ImageIndex = 0;
			this.biCornerTopLeft.Name = "biCornerTopLeft";
			this.biCornerTopLeft.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText;
			this.biCornerTopLeft.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.biCornerTopLeft_ItemClick);
			// 
			// biCornerTopRight
			// 
			this.biCornerTopRight.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
			this.biCornerTopRight.Caption = "Top right corner";
			this.biCornerTopRight.Down = true;
			this.biCornerTopRight.Id = 23;
			this.biCornerTopRight.ImageOptions.ImageIndex = 2;
			this.biCornerTopRight.Name = "biCornerTopRight";
			this.biCornerTopRight.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText;
			this.biCornerTopRight.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.biCornerTopRight_ItemClick);
			// 
			// biCornerBottomLeft
			// 
			this.biCornerBottomLeft.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
			this.biCornerBottomLeft.Caption = "Bottom left corner";
			this.biCornerBottomLeft.Down = true;
			this.biCornerBottomLeft.Id = 24;
			this.biCornerBottomLeft.ImageOptions.ImageIndex = 1;
			this.biCornerBottomLeft.Name = "biCornerBottomLeft";
			this.biCornerBottomLeft.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText;
			this.biCornerBottomLeft.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.biCornerBottomLeft_ItemClick);
			// 
			// biCornerBottomRight
			// 
			this.biCornerBottomRight.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
			this.biCornerBottomRight.Caption = "Bottom right corner";
			this.biCornerBottomRight.Down = true;
			this.biCornerBottomRight.Id = 25;
			this.biCornerBottomRight.ImageOptions.ImageIndex = 3;
			this.biCornerBottomRight.Name = "biCornerBottomRight";
			this.biCornerBottomRight.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText;
			this.biCornerBottomRight.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.biCornerBottomRight_ItemClick);
			// 
			// biCornerRadius
			// 
			this.biCornerRadius.Caption = "Corner Radius";
			this.biCornerRadius.Edit = this.riCornerRadius;
			this.biCornerRadius.Id = 27;
			this.biCornerRadius.Name = "biCornerRadius";
			this.biCornerRadius.EditValueChanged += new System.EventHandler(this.tbCornerRadius_EditValueChanged);
			// 
			// riCornerRadius
			// 
			this.riCornerRadius.AutoHeight = false;
			this.riCornerRadius.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
			this.riCornerRadius.IsFloatValue = false;
			this.riCornerRadius.Mask.EditMask = "N00";
			this.riCornerRadius.MaxValue = new decimal(new int[] {
            50,
            0,
            0,
            0});
			this.riCornerRadius.Name = "riCornerRadius";
			this.riCornerRadius.EditValueChanged += new System.EventHandler(this.riCornerRadius_EditValueChanged);
			// 
			// rgbiImages
			// 
			this.rgbiImages.Caption = "Images";
			this.rgbiImages.Gallery.ClearSelectionOnClickEmptySpace = true;
			galleryItemGroup1.Caption = "Images";
			this.rgbiImages.Gallery.Groups.AddRange(new DevExpress.XtraBars.Ribbon.GalleryItemGroup[] {
            galleryItemGroup1});
			this.rgbiImages.Gallery.ImageSize = new System.Drawing.Size(45, 45);
			this.rgbiImages.Gallery.ItemCheckMode = DevExpress.XtraBars.Ribbon.Gallery.ItemCheckMode.SingleCheck;
			this.rgbiImages.Gallery.InitDropDownGallery += new DevExpress.XtraBars.Ribbon.InplaceGalleryEventHandler(this.rgbiImages_Gallery_InitDropDownGallery);
			this.rgbiImages.Gallery.ItemCheckedChanged += new DevExpress.XtraBars.Ribbon.GalleryItemEventHandler(this.Gallery_ItemCheckedChanged);
			this.rgbiImages.GalleryDropDown = this.gddImages;
			this.rgbiImages.Id = 29;
			this.rgbiImages.Name = "rgbiImages";
			// 
			// gddImages
			// 
			this.gddImages.Gallery.AllowFilter = false;
			galleryItemGroup2.Caption = "Images";
			this.gddImages.Gallery.Groups.AddRange(new DevExpress.XtraBars.Ribbon.GalleryItemGroup[] {
            galleryItemGroup2});
			this.gddImages.Gallery.ImageSize = new System.Drawing.Size(75, 75);
			this.gddImages.Gallery.ItemCheckMode = DevExpress.XtraBars.Ribbon.Gallery.ItemCheckMode.SingleCheck;
			this.gddImages.Gallery.ItemImageLocation = DevExpress.Utils.Locations.Top;
			this.gddImages.Gallery.RowCount = 5;
			this.gddImages.Gallery.ShowItemText = true;
			this.gddImages.Gallery.SizeMode = DevExpress.XtraBars.Ribbon.GallerySizeMode.Vertical;
			this.gddImages.Gallery.ItemCheckedChanged += new DevExpress.XtraBars.Ribbon.GalleryItemEventHandler(this.Gallery_ItemCheckedChanged);
			this.gddImages.Name = "gddImages";
			this.gddImages.Ribbon = this.rbcRibbon;
			// 
			// biDrawShadow
			// 
			this.biDrawShadow.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
			this.biDrawShadow.Caption = "Draw Shadow";
			this.biDrawShadow.Id = 17;
			this.biDrawShadow.ImageOptions.ImageIndex = 13;
			this.biDrawShadow.Name = "biDrawShadow";
			this.biDrawShadow.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText;
			this.biDrawShadow.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.biDrawShadow_ItemClick);
			// 
			// biItalic
			// 
			this.biItalic.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
			this.biItalic.Caption = "Italic";
			this.biItalic.Id = 32;
			this.biItalic.ImageOptions.ImageIndex = 10;
			this.biItalic.Name = "biItalic";
			this.biItalic.DownChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.FontStyle_DownChanged);
			// 
			// biUnderlined
			// 
			this.biUnderlined.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
			this.biUnderlined.Caption = "Underlined";
			this.biUnderlined.Id = 33;
			this.biUnderlined.ImageOptions.ImageIndex = 11;
			this.biUnderlined.Name = "biUnderlined";
			this.biUnderlined.DownChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.FontStyle_DownChanged);
			// 
			// biBold
			// 
			this.biBold.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
			this.biBold.Caption = "Bold";
			this.biBold.Description = "Bold";
			this.biBold.Id = 34;
			this.biBold.ImageOptions.ImageIndex = 9;
			this.biBold.Name = "biBold";
			this.biBold.DownChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.FontStyle_DownChanged);
			// 
			// biFont
			// 
			this.biFont.Caption = "Font";
			this.biFont.Edit = this.riFont;
			this.biFont.EditWidth = 150;
			this.biFont.Id = 37;
			this.biFont.Name = "biFont";
			this.biFont.EditValueChanged += new System.EventHandler(this.biFont_EditValueChanged);
			this.biFont.ShowingEditor += new DevExpress.XtraBars.ItemCancelEventHandler(this.biFont_ShowingEditor);
			// 
			// riFont
			// 
			this.riFont.AllowNullInput = DevExpress.Utils.DefaultBoolean.False;
			this.riFont.AppearanceDropDown.Font = new System.Drawing.Font("Tahoma", 12F);
			this.riFont.AppearanceDropDown.Options.UseFont = true;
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
			this.biFontSize.Id = 38;
			this.biFontSize.Name = "biFontSize";
			this.biFontSize.EditValueChanged += new System.EventHandler(this.biFontSize_EditValueChanged);
			this.biFontSize.ShowingEditor += new DevExpress.XtraBars.ItemCancelEventHandler(this.biFontSize_ShowingEditor);
			// 
			// riFontSize
			// 
			this.riFontSize.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.riFontSize.Name = "riFontSize";
			this.riFontSize.EditValueChanged += new System.EventHandler(this.riFontSize_EditValueChanged);
			// 
			// bbgFontStyles
			// 
			this.bbgFontStyles.Caption = "Font Styles";
			this.bbgFontStyles.Id = 39;
			this.bbgFontStyles.Name = "bbgFontStyles";
			// 
			// biImageLeft
			// 
			this.biImageLeft.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
			this.biImageLeft.Caption = "Align Left";
			this.biImageLeft.Description = "Align Left";
			this.biImageLeft.GroupIndex = 2;
			this.biImageLeft.Hint = "Align the image to the left of the button";
			this.biImageLeft.Id = 47;
			this.biImageLeft.ImageOptions.ImageIndex = 7;
			this.biImageLeft.Name = "biImageLeft";
			this.biImageLeft.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText;
			this.biImageLeft.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.biImageLeft_ItemClick);
			// 
			// biImageTop
			// 
			this.biImageTop.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
			this.biImageTop.Caption = "Align Top";
			this.biImageTop.Description = "Align Top";
			this.biImageTop.GroupIndex = 2;
			this.biImageTop.Hint = "Align the image to the top of the button";
			this.biImageTop.Id = 49;
			this.biImageTop.ImageOptions.ImageIndex = 5;
			this.biImageTop.Name = "biImageTop";
			this.biImageTop.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText;
			this.biImageTop.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.biImageTop_ItemClick);
			// 
			// biImageCenter
			// 
			this.biImageCenter.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
			this.biImageCenter.Caption = "Align Center";
			this.biImageCenter.Description = "Align Center";
			this.biImageCenter.GroupIndex = 2;
			this.biImageCenter.Hint = "Put the image in the middle of the button";
			this.biImageCenter.Id = 50;
			this.biImageCenter.ImageOptions.ImageIndex = 4;
			this.biImageCenter.Name = "biImageCenter";
			this.biImageCenter.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText;
			this.biImageCenter.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.biImageCenter_ItemClick);
			// 
			// biImageBottom
			// 
			this.biImageBottom.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
			this.biImageBottom.Caption = "Align Bottom";
			this.biImageBottom.Description = "Align Bottom";
			this.biImageBottom.GroupIndex = 2;
			this.biImageBottom.Hint = "Align the image to the bottom of the button";
			this.biImageBottom.Id = 51;
			this.biImageBottom.ImageOptions.ImageIndex = 6;
			this.biImageBottom.Name = "biImageBottom";
			this.biImageBottom.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText;
			this.biImageBottom.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.biImageBottom_ItemClick);
			// 
			// biImageRight
			// 
			this.biImageRight.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
			this.biImageRight.Caption = "Align Right";
			this.biImageRight.Description = "Align Right";
			this.biImageRight.GroupIndex = 2;
			this.biImageRight.Hint = "Align the image to the right of the button";
			this.biImageRight.Id = 53;
			this.biImageRight.ImageOptions.ImageIndex = 8;
			this.biImageRight.Name = "biImageRight";
			this.biImageRight.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText;
			this.biImageRight.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.biImageRight_ItemClick);
			// 
			// bsiEmpty1
			// 
			this.bsiEmpty1.Id = 55;
			this.bsiEmpty1.Name = "bsiEmpty1";
			// 
			// bsiEmpty2
			// 
			this.bsiEmpty2.Id = 56;
			this.bsiEmpty2.Name = "bsiEmpty2";
			// 
			// bsiEmpty3
			// 
			this.bsiEmpty3.Id = 57;
			this.bsiEmpty3.Name = "bsiEmpty3";
			// 
			// bsiEmpty4
			// 
			this.bsiEmpty4.Id = 58;
			this.bsiEmpty4.Name = "bsiEmpty4";
			// 
			// bsiStretchImage
			// 
			this.bsiStretchImage.Caption = "Stretch Image";
			this.bsiStretchImage.GroupIndex = 2;
			this.bsiStretchImage.Hint = "Stretch the image in order to fit the button (maintains the aspect ratio)";
			this.bsiStretchImage.Id = 59;
			this.bsiStretchImage.ImageOptions.LargeImageIndex = 1;
			this.bsiStretchImage.Name = "bsiStretchImage";
			this.bsiStretchImage.CheckedChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.bsiStretchImage_CheckedChanged);
			// 
			// biBorderWidth
			// 
			this.biBorderWidth.Caption = "Border Width ";
			this.biBorderWidth.Edit = this.riBorderWidth;
			this.biBorderWidth.Id = 62;
			this.biBorderWidth.Name = "biBorderWidth";
			this.biBorderWidth.EditValueChanged += new System.EventHandler(this.biBorderWidth_EditValueChanged);
			// 
			// riBorderWidth
			// 
			this.riBorderWidth.AutoHeight = false;
			this.riBorderWidth.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
			this.riBorderWidth.IsFloatValue = false;
			this.riBorderWidth.Mask.EditMask = "N00";
			this.riBorderWidth.MaxValue = new decimal(new int[] {
            20,
            0,
            0,
            0});
			this.riBorderWidth.Name = "riBorderWidth";
			this.riBorderWidth.EditValueChanged += new System.EventHandler(this.riBorderWidth_EditValueChanged);
			// 
			// biApplySkin
			// 
			this.biApplySkin.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
			this.biApplySkin.Caption = "Apply Skin";
			this.biApplySkin.Id = 63;
			this.biApplySkin.ImageOptions.LargeImageIndex = 0;
			this.biApplySkin.Name = "biApplySkin";
			this.biApplySkin.DownChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.biApplySkin_DownChanged);
			// 
			// biHelp
			// 
			this.biHelp.Caption = "Help";
			this.biHelp.Id = 64;
			this.biHelp.ImageOptions.ImageIndex = 12;
			this.biHelp.Name = "biHelp";
			this.biHelp.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.biHelp_ItemClick);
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
			this.biSave.ImageOptions.LargeImageIndex = 2;
			this.biSave.Name = "biSave";
			this.biSave.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.biSave_ItemClick);
			// 
			// biClose
			// 
			this.biClose.Caption = "Close";
			this.biClose.Id = 70;
			this.biClose.ImageOptions.LargeImageIndex = 3;
			this.biClose.Name = "biClose";
			this.biClose.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.biClose_ItemClick);
			// 
			// biClearImage
			// 
			this.biClearImage.Caption = "Clear Image";
			this.biClearImage.Enabled = false;
			this.biClearImage.Id = 71;
			this.biClearImage.ImageOptions.LargeImageIndex = 4;
			this.biClearImage.Name = "biClearImage";
			this.biClearImage.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.biClearImage_ItemClick);
			// 
			// biImportImage
			// 
			this.biImportImage.Caption = "Import Image";
			this.biImportImage.Enabled = false;
			this.biImportImage.Id = 72;
			this.biImportImage.ImageOptions.LargeImageIndex = 5;
			this.biImportImage.Name = "biImportImage";
			toolTipTitleItem1.Appearance.Image = global::QUAVORIX.Admin.Properties.Resources.About;
			toolTipTitleItem1.Appearance.Options.UseImage = true;
			toolTipTitleItem1.ImageOptions.Image = global::QUAVORIX.Admin.Properties.Resources.About;
			toolTipTitleItem1.Text = "Import Image";
			toolTipItem1.LeftIndent = 6;
			toolTipItem1.Text = "When an article or a menu is selected, imports the image from the item definition page.";
			superToolTip1.Items.Add(toolTipTitleItem1);
			superToolTip1.Items.Add(toolTipItem1);
			this.biImportImage.SuperTip = superToolTip1;
			this.biImportImage.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
			this.biImportImage.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.biImportImage_ItemClick);
			// 
			// biOpacity
			// 
			this.biOpacity.Caption = "Opacity";
			this.biOpacity.Edit = this.riOpacity;
			this.biOpacity.Id = 73;
			this.biOpacity.Name = "biOpacity";
			this.biOpacity.EditValueChanged += new System.EventHandler(this.biOpacity_EditValueChanged);
			// 
			// riOpacity
			// 
			this.riOpacity.AutoHeight = false;
			this.riOpacity.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.riOpacity.IsFloatValue = false;
			this.riOpacity.Mask.EditMask = "N00";
			this.riOpacity.MaxValue = new decimal(new int[] {
            100,
            0,
            0,
            0});
			this.riOpacity.Name = "riOpacity";
			this.riOpacity.EditValueChanged += new System.EventHandler(this.riOpacity_EditValueChanged);
			// 
			// imcDesignerLarge
			// 
			this.imcDesignerLarge.ImageSize = new System.Drawing.Size(32, 32);
			this.imcDesignerLarge.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("imcDesignerLarge.ImageStream")));
			this.imcDesignerLarge.Images.SetKeyName(0, "Skin");
			this.imcDesignerLarge.Images.SetKeyName(1, "StretchImage");
			this.imcDesignerLarge.Images.SetKeyName(2, "Save");
			this.imcDesignerLarge.Images.SetKeyName(3, "Close");
			this.imcDesignerLarge.Images.SetKeyName(4, "ClearImage");
			this.imcDesignerLarge.Images.SetKeyName(5, "ImportImage");
			this.imcDesignerLarge.Images.SetKeyName(6, "Shadow");
			// 
			// rpButtonStyle
			// 
			this.rpButtonStyle.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.rpgSave,
            this.rpgSkin,
            this.rpgDesign,
            this.rbgFont,
            this.rpgCorners,
            this.rpgBorders,
            this.rpgClose});
			this.rpButtonStyle.Name = "rpButtonStyle";
			this.rpButtonStyle.Text = "Button style";
			// 
			// rpgSave
			// 
			this.rpgSave.ItemLinks.Add(this.biSave);
			this.rpgSave.Name = "rpgSave";
			this.rpgSave.ShowCaptionButton = false;
			this.rpgSave.Text = "Save";
			// 
			// rpgSkin
			// 
			this.rpgSkin.ItemLinks.Add(this.biApplySkin);
			this.rpgSkin.Name = "rpgSkin";
			this.rpgSkin.ShowCaptionButton = false;
			this.rpgSkin.Text = "Skin";
			// 
			// rpgDesign
			// 
			this.rpgDesign.AllowTextClipping = false;
			this.rpgDesign.ItemLinks.Add(this.bbgButtonStyles);
			this.rpgDesign.ItemLinks.Add(this.bbgRoundedStyles);
			this.rpgDesign.Name = "rpgDesign";
			this.rpgDesign.ShowCaptionButton = false;
			this.rpgDesign.Text = "Key Style";
			// 
			// rbgFont
			// 
			this.rbgFont.ItemLinks.Add(this.biFont);
			this.rbgFont.ItemLinks.Add(this.biFontSize);
			this.rbgFont.ItemLinks.Add(this.biBold, true);
			this.rbgFont.ItemLinks.Add(this.biItalic);
			this.rbgFont.ItemLinks.Add(this.biUnderlined);
			this.rbgFont.Name = "rbgFont";
			this.rbgFont.ShowCaptionButton = false;
			this.rbgFont.Text = "Font";
			// 
			// rpgCorners
			// 
			this.rpgCorners.AllowTextClipping = false;
			this.rpgCorners.ItemLinks.Add(this.biCornerTopLeft, true);
			this.rpgCorners.ItemLinks.Add(this.biCornerBottomLeft);
			this.rpgCorners.ItemLinks.Add(this.biCornerTopRight, true);
			this.rpgCorners.ItemLinks.Add(this.biCornerBottomRight);
			this.rpgCorners.ItemLinks.Add(this.biDrawShadow, true);
			this.rpgCorners.ItemLinks.Add(this.biCornerRadius);
			this.rpgCorners.Name = "rpgCorners";
			this.rpgCorners.ShowCaptionButton = false;
			this.rpgCorners.Text = "Corners";
			// 
			// rpgBorders
			// 
			this.rpgBorders.AllowTextClipping = false;
			this.rpgBorders.ItemLinks.Add(this.biAllBorders);
			this.rpgBorders.ItemLinks.Add(this.biNoBorders);
			this.rpgBorders.ItemLinks.Add(this.biBorderTop, true);
			this.rpgBorders.ItemLinks.Add(this.biBorderLeft);
			this.rpgBorders.ItemLinks.Add(this.biBorderBottom, true);
			this.rpgBorders.ItemLinks.Add(this.biBorderRight);
			this.rpgBorders.ItemLinks.Add(this.biBorderWidth, true);
			this.rpgBorders.Name = "rpgBorders";
			this.rpgBorders.ShowCaptionButton = false;
			this.rpgBorders.Text = "Borders";
			// 
			// rpgClose
			// 
			this.rpgClose.ItemLinks.Add(this.biClose);
			this.rpgClose.Name = "rpgClose";
			this.rpgClose.ShowCaptionButton = false;
			this.rpgClose.Text = "Close";
			// 
			// rpImage
			// 
			this.rpImage.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.rpgImage,
            this.rpcImageAlignment,
            this.rpgImageSettings});
			this.rpImage.Name = "rpImage";
			this.rpImage.Text = "Image";
			// 
			// rpgImage
			// 
			this.rpgImage.ItemLinks.Add(this.biClearImage);
			this.rpgImage.ItemLinks.Add(this.rgbiImages);
			this.rpgImage.ItemLinks.Add(this.biImportImage);
			this.rpgImage.Name = "rpgImage";
			this.rpgImage.ShowCaptionButton = false;
			this.rpgImage.Text = "Available images";
			// 
			// rpcImageAlignment
			// 
			this.rpcImageAlignment.ItemLinks.Add(this.bsiEmpty1);
			this.rpcImageAlignment.ItemLinks.Add(this.biImageLeft);
			this.rpcImageAlignment.ItemLinks.Add(this.bsiEmpty2);
			this.rpcImageAlignment.ItemLinks.Add(this.biImageTop);
			this.rpcImageAlignment.ItemLinks.Add(this.biImageCenter);
			this.rpcImageAlignment.ItemLinks.Add(this.biImageBottom);
			this.rpcImageAlignment.ItemLinks.Add(this.bsiEmpty3);
			this.rpcImageAlignment.ItemLinks.Add(this.biImageRight);
			this.rpcImageAlignment.ItemLinks.Add(this.bsiEmpty4);
			this.rpcImageAlignment.ItemLinks.Add(this.bsiStretchImage, true);
			this.rpcImageAlignment.ItemLinks.Add(this.biFitImage);
			this.rpcImageAlignment.ItemLinks.Add(this.biStretchImage);
			this.rpcImageAlignment.ItemLinks.Add(this.biCropImage);
			this.rpcImageAlignment.Name = "rpcImageAlignment";
			this.rpcImageAlignment.ShowCaptionButton = false;
			this.rpcImageAlignment.Text = "Image Alignment";
			// 
			// rpgImageSettings
			// 
			this.rpgImageSettings.ItemLinks.Add(this.biOpacity);
			this.rpgImageSettings.ItemLinks.Add(this.biTextSpace);
			this.rpgImageSettings.Name = "rpgImageSettings";
			this.rpgImageSettings.ShowCaptionButton = false;
			this.rpgImageSettings.Text = "Image Settings";
			// 
			// rsStatus
			// 
			this.rsStatus.ItemLinks.Add(this.bsiInherited);
			this.rsStatus.Location = new System.Drawing.Point(0, 607);
			this.rsStatus.Name = "rsStatus";
			this.rsStatus.Ribbon = this.rbcRibbon;
			this.rsStatus.Size = new System.Drawing.Size(934, 27);
			// 
			// cbParameter2
			// 
			this.cbParameter2.ComboFillSql = new string[] {
        "SELECT id,CAST(code AS VARCHAR(30))||\' \'||description",
        "FROM tablename",
        "ORDER BY code"};
			this.cbParameter2.DbController = null;
			this.cbParameter2.DbFieldName = null;
			this.cbParameter2.Enabled = false;
			this.cbParameter2.Location = new System.Drawing.Point(587, 266);
			this.cbParameter2.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.cbParameter2.Name = "cbParameter2";
			this.cbParameter2.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.cbParameter2.Properties.PopupSizeable = true;
			this.cbParameter2.Size = new System.Drawing.Size(333, 20);
			this.cbParameter2.StyleController = this.lcKeyDesigner;
			this.cbParameter2.TabIndex = 9;
			this.cbParameter2.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.cbParameter2_EditValueChanging);
			// 
			// lcKeyDesigner
			// 
			this.lcKeyDesigner.AllowCustomization = false;
			this.lcKeyDesigner.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
			this.lcKeyDesigner.Controls.Add(this.edAccessLevel);
			this.lcKeyDesigner.Controls.Add(this.meKeyText);
			this.lcKeyDesigner.Controls.Add(this.spPreview);
			this.lcKeyDesigner.Controls.Add(this.cbParameter2);
			this.lcKeyDesigner.Controls.Add(this.edParameterSearch);
			this.lcKeyDesigner.Controls.Add(this.cbCurrentParameter);
			this.lcKeyDesigner.Controls.Add(this.lbParameters);
			this.lcKeyDesigner.Controls.Add(this.cbCurrentFunction);
			this.lcKeyDesigner.Controls.Add(this.edFunctionSearch);
			this.lcKeyDesigner.Controls.Add(this.lbFunctions);
			this.lcKeyDesigner.Controls.Add(this.lbFunctionCategories);
			this.lcKeyDesigner.Controls.Add(this.cpeBackground);
			this.lcKeyDesigner.Controls.Add(this.cpeBorder);
			this.lcKeyDesigner.Controls.Add(this.cpeForeground);
			this.lcKeyDesigner.Controls.Add(this.btnScheduling);
			this.lcKeyDesigner.Controls.Add(this.spScheduling);
			this.lcKeyDesigner.Location = new System.Drawing.Point(0, 115);
			this.lcKeyDesigner.Name = "lcKeyDesigner";
			this.lcKeyDesigner.OptionsFocus.AllowFocusControlOnLabelClick = true;
			this.lcKeyDesigner.OptionsView.HighlightFocusedItem = true;
			this.lcKeyDesigner.Root = this.lcgKeyDesigner;
			this.lcKeyDesigner.Size = new System.Drawing.Size(934, 492);
			this.lcKeyDesigner.TabIndex = 36;
			// 
			// edAccessLevel
			// 
			this.edAccessLevel.DbController = null;
			this.edAccessLevel.DbFieldName = null;
			this.edAccessLevel.Location = new System.Drawing.Point(110, 409);
			this.edAccessLevel.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.edAccessLevel.Name = "edAccessLevel";
			this.edAccessLevel.Properties.MaxLength = 4;
			this.edAccessLevel.Size = new System.Drawing.Size(54, 20);
			this.edAccessLevel.StyleController = this.lcKeyDesigner;
			this.edAccessLevel.TabIndex = 11;
			// 
			// meKeyText
			// 
			this.meKeyText.DbController = null;
			this.meKeyText.DbFieldName = null;
			this.meKeyText.Location = new System.Drawing.Point(10, 334);
			this.meKeyText.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.meKeyText.MaxLineLength = null;
			this.meKeyText.MenuManager = this.rbcRibbon;
			this.meKeyText.Name = "meKeyText";
			this.meKeyText.Properties.MaxLength = 40;
			this.meKeyText.Size = new System.Drawing.Size(469, 70);
			this.meKeyText.StyleController = this.lcKeyDesigner;
			this.meKeyText.TabIndex = 10;
			this.meKeyText.EditValueChanged += new System.EventHandler(this.meKeyText_EditValueChanged);
			// 
			// spPreview
			// 
			this.spPreview.Controls.Add(this.btnSampleEnhanced);
			this.spPreview.Location = new System.Drawing.Point(497, 334);
			this.spPreview.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.spPreview.Name = "spPreview";
			this.spPreview.Size = new System.Drawing.Size(425, 148);
			this.spPreview.TabIndex = 12;
			// 
			// btnSampleEnhanced
			// 
			this.btnSampleEnhanced.BackColor = System.Drawing.Color.DarkRed;
			this.btnSampleEnhanced.BorderColor = System.Drawing.Color.Empty;
			this.btnSampleEnhanced.DialogResult = System.Windows.Forms.DialogResult.None;
			this.btnSampleEnhanced.DisplaySkinCheckbox = false;
			this.btnSampleEnhanced.DoubleClickToClick = true;
			this.btnSampleEnhanced.DrawFocusRectangle = false;
			this.btnSampleEnhanced.DrawInvalid = false;
			this.btnSampleEnhanced.DrawPushed = false;
			this.btnSampleEnhanced.DrawShadow = false;
			this.btnSampleEnhanced.ForcedParent = null;
			this.btnSampleEnhanced.ForeColor = System.Drawing.SystemColors.Control;
			this.btnSampleEnhanced.Image = null;
			this.btnSampleEnhanced.InvertedColors = false;
			this.btnSampleEnhanced.Location = new System.Drawing.Point(90, 29);
			this.btnSampleEnhanced.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.btnSampleEnhanced.MinimumSize = new System.Drawing.Size(60, 28);
			this.btnSampleEnhanced.Name = "btnSampleEnhanced";
			this.btnSampleEnhanced.ShadowBorderDepth = 7;
			this.btnSampleEnhanced.Size = new System.Drawing.Size(180, 70);
			this.btnSampleEnhanced.TabIndex = 0;
			this.btnSampleEnhanced.TextAreaPercent = ((byte)(0));
			this.btnSampleEnhanced.UseVisualStyleBackColor = false;
			// 
			// edParameterSearch
			// 
			this.edParameterSearch.Location = new System.Drawing.Point(587, 54);
			this.edParameterSearch.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.edParameterSearch.Name = "edParameterSearch";
			this.edParameterSearch.Size = new System.Drawing.Size(333, 20);
			this.edParameterSearch.TabIndex = 6;
			this.edParameterSearch.TextChanged += new System.EventHandler(this.edParameterSearch_TextChanged);
			// 
			// cbCurrentParameter
			// 
			this.cbCurrentParameter.Enabled = false;
			this.cbCurrentParameter.Location = new System.Drawing.Point(587, 242);
			this.cbCurrentParameter.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.cbCurrentParameter.Name = "cbCurrentParameter";
			this.cbCurrentParameter.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.cbCurrentParameter.Size = new System.Drawing.Size(333, 20);
			this.cbCurrentParameter.StyleController = this.lcKeyDesigner;
			this.cbCurrentParameter.TabIndex = 8;
			this.cbCurrentParameter.SelectedIndexChanged += new System.EventHandler(this.cbCurrentParameter_SelectedIndexChanged);
			// 
			// lbParameters
			// 
			this.lbParameters.Cursor = System.Windows.Forms.Cursors.Default;
			this.lbParameters.Location = new System.Drawing.Point(587, 78);
			this.lbParameters.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.lbParameters.Name = "lbParameters";
			this.lbParameters.Size = new System.Drawing.Size(333, 160);
			this.lbParameters.StyleController = this.lcKeyDesigner;
			this.lbParameters.TabIndex = 7;
			this.lbParameters.SelectedIndexChanged += new System.EventHandler(this.lbParameters_SelectedIndexChanged);
			// 
			// cbCurrentFunction
			// 
			this.cbCurrentFunction.Location = new System.Drawing.Point(107, 266);
			this.cbCurrentFunction.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.cbCurrentFunction.Name = "cbCurrentFunction";
			this.cbCurrentFunction.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.cbCurrentFunction.Size = new System.Drawing.Size(373, 20);
			this.cbCurrentFunction.StyleController = this.lcKeyDesigner;
			this.cbCurrentFunction.TabIndex = 5;
			this.cbCurrentFunction.SelectedIndexChanged += new System.EventHandler(this.cbCurrentFunction_SelectedIndexChanged);
			// 
			// edFunctionSearch
			// 
			this.edFunctionSearch.Location = new System.Drawing.Point(107, 54);
			this.edFunctionSearch.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.edFunctionSearch.Name = "edFunctionSearch";
			this.edFunctionSearch.Size = new System.Drawing.Size(373, 20);
			this.edFunctionSearch.TabIndex = 2;
			this.edFunctionSearch.TextChanged += new System.EventHandler(this.edFunctionSearch_TextChanged);
			// 
			// lbFunctions
			// 
			this.lbFunctions.Cursor = System.Windows.Forms.Cursors.Default;
			this.lbFunctions.Location = new System.Drawing.Point(107, 147);
			this.lbFunctions.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.lbFunctions.Name = "lbFunctions";
			this.lbFunctions.Size = new System.Drawing.Size(373, 115);
			this.lbFunctions.StyleController = this.lcKeyDesigner;
			this.lbFunctions.TabIndex = 4;
			this.lbFunctions.SelectedIndexChanged += new System.EventHandler(this.lbFunctions_SelectedIndexChanged);
			// 
			// lbFunctionCategories
			// 
			this.lbFunctionCategories.Cursor = System.Windows.Forms.Cursors.Default;
			this.lbFunctionCategories.Location = new System.Drawing.Point(107, 78);
			this.lbFunctionCategories.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.lbFunctionCategories.Name = "lbFunctionCategories";
			this.lbFunctionCategories.Size = new System.Drawing.Size(373, 65);
			this.lbFunctionCategories.StyleController = this.lcKeyDesigner;
			this.lbFunctionCategories.TabIndex = 3;
			this.lbFunctionCategories.SelectedIndexChanged += new System.EventHandler(this.lbCategories_SelectedIndexChanged);
			// 
			// cpeBackground
			// 
			this.behaviorManager.SetBehaviors(this.cpeBackground, new DevExpress.Utils.Behaviors.Behavior[] {
            DevExpress.XtraEditors.Behaviors.MagnifierBehavior.Create(typeof(DevExpress.XtraEditors.Behaviors.MagnifierBehaviorSourceForColorEdit), editorButtonImageOptions1, 2F, true, false, DevExpress.Utils.ColorFormat.Rgb, true)});
			this.cpeBackground.EditValue = System.Drawing.Color.Empty;
			this.cpeBackground.Location = new System.Drawing.Point(10, 462);
			this.cpeBackground.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.cpeBackground.Name = "cpeBackground";
			this.cpeBackground.Properties.AutomaticColor = System.Drawing.Color.Black;
			this.cpeBackground.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.cpeBackground.Properties.ColorDialogOptions.AllowTransparency = false;
			this.cpeBackground.Properties.ColorDialogType = DevExpress.XtraEditors.Popup.ColorDialogType.Advanced;
			this.cpeBackground.Size = new System.Drawing.Size(144, 20);
			this.cpeBackground.StyleController = this.lcKeyDesigner;
			this.cpeBackground.TabIndex = 13;
			this.cpeBackground.ColorChanged += new System.EventHandler(this.CpeBackground_ColorChanged);
			// 
			// cpeBorder
			// 
			this.behaviorManager.SetBehaviors(this.cpeBorder, new DevExpress.Utils.Behaviors.Behavior[] {
            DevExpress.XtraEditors.Behaviors.MagnifierBehavior.Create(typeof(DevExpress.XtraEditors.Behaviors.MagnifierBehaviorSourceForColorEdit), editorButtonImageOptions2, 2F, true, false, DevExpress.Utils.ColorFormat.Rgb, true)});
			this.cpeBorder.EditValue = System.Drawing.Color.Empty;
			this.cpeBorder.Location = new System.Drawing.Point(334, 462);
			this.cpeBorder.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.cpeBorder.Name = "cpeBorder";
			this.cpeBorder.Properties.AutomaticColor = System.Drawing.Color.Black;
			this.cpeBorder.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.cpeBorder.Properties.ColorDialogOptions.AllowTransparency = false;
			this.cpeBorder.Properties.ColorDialogOptions.ShowMakeWebSafeButton = false;
			this.cpeBorder.Properties.ColorDialogType = DevExpress.XtraEditors.Popup.ColorDialogType.Advanced;
			this.cpeBorder.Size = new System.Drawing.Size(145, 20);
			this.cpeBorder.StyleController = this.lcKeyDesigner;
			this.cpeBorder.TabIndex = 15;
			this.cpeBorder.ColorChanged += new System.EventHandler(this.CpeBorder_ColorChanged);
			// 
			// cpeForeground
			// 
			this.behaviorManager.SetBehaviors(this.cpeForeground, new DevExpress.Utils.Behaviors.Behavior[] {
            DevExpress.XtraEditors.Behaviors.MagnifierBehavior.Create(typeof(DevExpress.XtraEditors.Behaviors.MagnifierBehaviorSourceForColorEdit), editorButtonImageOptions3, 2F, true, false, DevExpress.Utils.ColorFormat.Rgb, true)});
			this.cpeForeground.EditValue = System.Drawing.Color.Empty;
			this.cpeForeground.Location = new System.Drawing.Point(172, 462);
			this.cpeForeground.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.cpeForeground.Name = "cpeForeground";
			this.cpeForeground.Properties.AutomaticColor = System.Drawing.Color.Black;
			this.cpeForeground.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.cpeForeground.Properties.ColorDialogOptions.AllowTransparency = false;
			this.cpeForeground.Properties.ColorDialogType = DevExpress.XtraEditors.Popup.ColorDialogType.Advanced;
			this.cpeForeground.Size = new System.Drawing.Size(144, 20);
			this.cpeForeground.StyleController = this.lcKeyDesigner;
			this.cpeForeground.TabIndex = 14;
			this.cpeForeground.ColorChanged += new System.EventHandler(this.CpeForeground_ColorChanged);
			// 
			// btnScheduling
			// 
			this.btnScheduling.Location = new System.Drawing.Point(809, 33);
			this.btnScheduling.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.btnScheduling.Name = "btnScheduling";
			this.btnScheduling.Size = new System.Drawing.Size(114, 22);
			this.btnScheduling.StyleController = this.lcKeyDesigner;
			this.btnScheduling.TabIndex = 1;
			this.btnScheduling.Text = "Add";
			this.btnScheduling.Click += new System.EventHandler(this.btnScheduling_Click);
			// 
			// spScheduling
			// 
			this.spScheduling.Appearance.BackColor = System.Drawing.Color.Transparent;
			this.spScheduling.Appearance.Options.UseBackColor = true;
			this.spScheduling.Location = new System.Drawing.Point(11, 33);
			this.spScheduling.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.spScheduling.Name = "spScheduling";
			this.spScheduling.Size = new System.Drawing.Size(790, 256);
			this.spScheduling.TabIndex = 1;
			// 
			// lcgKeyDesigner
			// 
			this.lcgKeyDesigner.CustomizationFormText = "lcgKeyDesigner";
			this.lcgKeyDesigner.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
			this.lcgKeyDesigner.GroupBordersVisible = false;
			this.lcgKeyDesigner.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lcgKeyPreview,
            this.emptySpaceItem2,
            this.lcgKeyText,
            this.tgKeyData,
            this.lcgBackgroundColor,
            this.lcgBorderColor,
            this.lcgForegroundColor});
			this.lcgKeyDesigner.Name = "Root";
			this.lcgKeyDesigner.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 2);
			this.lcgKeyDesigner.Size = new System.Drawing.Size(934, 492);
			this.lcgKeyDesigner.Text = " ";
			// 
			// lcgKeyPreview
			// 
			this.lcgKeyPreview.CustomizationFormText = "Key Preview";
			this.lcgKeyPreview.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lciKeyPreview});
			this.lcgKeyPreview.Location = new System.Drawing.Point(487, 306);
			this.lcgKeyPreview.Name = "lcgKeyPreview";
			this.lcgKeyPreview.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 2);
			this.lcgKeyPreview.Size = new System.Drawing.Size(443, 182);
			this.lcgKeyPreview.Spacing = new DevExpress.XtraLayout.Utils.Padding(2, 4, 2, 2);
			this.lcgKeyPreview.Text = "Key Preview";
			// 
			// lciKeyPreview
			// 
			this.lciKeyPreview.Control = this.spPreview;
			this.lciKeyPreview.CustomizationFormText = "spPreviewitem";
			this.lciKeyPreview.Location = new System.Drawing.Point(0, 0);
			this.lciKeyPreview.Name = "lciKeyPreview";
			this.lciKeyPreview.Padding = new DevExpress.XtraLayout.Utils.Padding(3, 3, 3, 3);
			this.lciKeyPreview.Size = new System.Drawing.Size(431, 154);
			this.lciKeyPreview.Text = " ";
			this.lciKeyPreview.TextSize = new System.Drawing.Size(0, 0);
			this.lciKeyPreview.TextVisible = false;
			// 
			// emptySpaceItem2
			// 
			this.emptySpaceItem2.AllowHotTrack = false;
			this.emptySpaceItem2.CustomizationFormText = "Space";
			this.emptySpaceItem2.Location = new System.Drawing.Point(0, 296);
			this.emptySpaceItem2.Name = "emptySpaceItem2";
			this.emptySpaceItem2.Size = new System.Drawing.Size(930, 10);
			this.emptySpaceItem2.Text = "Space";
			this.emptySpaceItem2.TextSize = new System.Drawing.Size(0, 0);
			// 
			// lcgKeyText
			// 
			this.lcgKeyText.CustomizationFormText = "Key Text";
			this.lcgKeyText.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lciKeyText,
            this.lciAccessLevel,
            this.emptySpaceItem1});
			this.lcgKeyText.Location = new System.Drawing.Point(0, 306);
			this.lcgKeyText.Name = "lcgKeyText";
			this.lcgKeyText.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 2);
			this.lcgKeyText.Size = new System.Drawing.Size(487, 128);
			this.lcgKeyText.Spacing = new DevExpress.XtraLayout.Utils.Padding(2, 4, 2, 2);
			this.lcgKeyText.Text = "Key Text";
			// 
			// lciKeyText
			// 
			this.lciKeyText.Control = this.meKeyText;
			this.lciKeyText.ControlAlignment = System.Drawing.ContentAlignment.MiddleCenter;
			this.lciKeyText.CustomizationFormText = "Key Text";
			this.lciKeyText.Location = new System.Drawing.Point(0, 0);
			this.lciKeyText.Name = "lciKeyText";
			this.lciKeyText.Padding = new DevExpress.XtraLayout.Utils.Padding(3, 3, 3, 3);
			this.lciKeyText.Size = new System.Drawing.Size(475, 76);
			this.lciKeyText.Text = "Key Text";
			this.lciKeyText.TextSize = new System.Drawing.Size(0, 0);
			this.lciKeyText.TextVisible = false;
			// 
			// lciAccessLevel
			// 
			this.lciAccessLevel.Control = this.edAccessLevel;
			this.lciAccessLevel.CustomizationFormText = "Access Level";
			this.lciAccessLevel.Location = new System.Drawing.Point(0, 76);
			this.lciAccessLevel.Name = "lciAccessLevel";
			this.lciAccessLevel.Padding = new DevExpress.XtraLayout.Utils.Padding(10, 2, 2, 2);
			this.lciAccessLevel.Size = new System.Drawing.Size(159, 24);
			this.lciAccessLevel.Text = "Access Level";
			this.lciAccessLevel.TextSize = new System.Drawing.Size(90, 13);
			// 
			// emptySpaceItem1
			// 
			this.emptySpaceItem1.AllowHotTrack = false;
			this.emptySpaceItem1.CustomizationFormText = "Space";
			this.emptySpaceItem1.Location = new System.Drawing.Point(159, 76);
			this.emptySpaceItem1.Name = "emptySpaceItem1";
			this.emptySpaceItem1.Size = new System.Drawing.Size(316, 24);
			this.emptySpaceItem1.Text = "Space";
			this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
			// 
			// tgKeyData
			// 
			this.tgKeyData.CustomizationFormText = "Key";
			this.tgKeyData.Location = new System.Drawing.Point(0, 0);
			this.tgKeyData.Name = "tgKeyData";
			this.tgKeyData.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 2);
			this.tgKeyData.SelectedTabPage = this.lcgKeyContent;
			this.tgKeyData.ShowInCustomizationForm = false;
			this.tgKeyData.Size = new System.Drawing.Size(930, 296);
			this.tgKeyData.TabPages.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lcgKeyContent,
            this.lcgScheduling});
			this.tgKeyData.Text = "Key";
			// 
			// lcgKeyContent
			// 
			this.lcgKeyContent.CustomizationFormText = "Key";
			this.lcgKeyContent.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lcgKeyFunctionality,
            this.lcgKeyParameters});
			this.lcgKeyContent.Location = new System.Drawing.Point(0, 0);
			this.lcgKeyContent.Name = "lcgKeyContent";
			this.lcgKeyContent.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 2);
			this.lcgKeyContent.Size = new System.Drawing.Size(920, 264);
			this.lcgKeyContent.Text = "Key";
			// 
			// lcgKeyFunctionality
			// 
			this.lcgKeyFunctionality.CustomizationFormText = "Key functionality";
			this.lcgKeyFunctionality.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lciFilter,
            this.lciFunctions,
            this.lciCurrentFunction,
            this.lciFunctionCategories});
			this.lcgKeyFunctionality.Location = new System.Drawing.Point(0, 0);
			this.lcgKeyFunctionality.Name = "lcgKeyFunctionality";
			this.lcgKeyFunctionality.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 2);
			this.lcgKeyFunctionality.Size = new System.Drawing.Size(480, 264);
			this.lcgKeyFunctionality.Text = "Key functionality";
			// 
			// lciFilter
			// 
			this.lciFilter.Control = this.edFunctionSearch;
			this.lciFilter.CustomizationFormText = "Filter";
			this.lciFilter.Location = new System.Drawing.Point(0, 0);
			this.lciFilter.Name = "lciFilter";
			this.lciFilter.Size = new System.Drawing.Size(470, 24);
			this.lciFilter.Text = "Filter";
			this.lciFilter.TextSize = new System.Drawing.Size(90, 13);
			// 
			// lciFunctions
			// 
			this.lciFunctions.AppearanceItemCaption.Options.UseTextOptions = true;
			this.lciFunctions.AppearanceItemCaption.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
			this.lciFunctions.Control = this.lbFunctions;
			this.lciFunctions.CustomizationFormText = "Functions";
			this.lciFunctions.Location = new System.Drawing.Point(0, 93);
			this.lciFunctions.Name = "lciFunctions";
			this.lciFunctions.Size = new System.Drawing.Size(470, 119);
			this.lciFunctions.Text = "Functions";
			this.lciFunctions.TextSize = new System.Drawing.Size(90, 13);
			// 
			// lciCurrentFunction
			// 
			this.lciCurrentFunction.Control = this.cbCurrentFunction;
			this.lciCurrentFunction.CustomizationFormText = "Current function";
			this.lciCurrentFunction.Location = new System.Drawing.Point(0, 212);
			this.lciCurrentFunction.Name = "lciCurrentFunction";
			this.lciCurrentFunction.Size = new System.Drawing.Size(470, 24);
			this.lciCurrentFunction.Text = "Current function";
			this.lciCurrentFunction.TextSize = new System.Drawing.Size(90, 13);
			// 
			// lciFunctionCategories
			// 
			this.lciFunctionCategories.AppearanceItemCaption.Options.UseTextOptions = true;
			this.lciFunctionCategories.AppearanceItemCaption.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
			this.lciFunctionCategories.Control = this.lbFunctionCategories;
			this.lciFunctionCategories.CustomizationFormText = "Category";
			this.lciFunctionCategories.Location = new System.Drawing.Point(0, 24);
			this.lciFunctionCategories.Name = "lciFunctionCategories";
			this.lciFunctionCategories.Size = new System.Drawing.Size(470, 69);
			this.lciFunctionCategories.Text = "Category";
			this.lciFunctionCategories.TextSize = new System.Drawing.Size(90, 13);
			// 
			// lcgKeyParameters
			// 
			this.lcgKeyParameters.CustomizationFormText = "Key parameters";
			this.lcgKeyParameters.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lciParameter2,
            this.lciParameterSearch,
            this.lciParameters,
            this.lcgCurrentParameter});
			this.lcgKeyParameters.Location = new System.Drawing.Point(480, 0);
			this.lcgKeyParameters.Name = "lcgKeyParameters";
			this.lcgKeyParameters.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 2);
			this.lcgKeyParameters.Size = new System.Drawing.Size(440, 264);
			this.lcgKeyParameters.Text = "Key parameters";
			// 
			// lciParameter2
			// 
			this.lciParameter2.Control = this.cbParameter2;
			this.lciParameter2.CustomizationFormText = "Parameter 2";
			this.lciParameter2.Location = new System.Drawing.Point(0, 212);
			this.lciParameter2.Name = "lciParameter2";
			this.lciParameter2.Size = new System.Drawing.Size(430, 24);
			this.lciParameter2.Text = "Parameter 2";
			this.lciParameter2.TextSize = new System.Drawing.Size(90, 13);
			// 
			// lciParameterSearch
			// 
			this.lciParameterSearch.Control = this.edParameterSearch;
			this.lciParameterSearch.CustomizationFormText = "Filter";
			this.lciParameterSearch.Location = new System.Drawing.Point(0, 0);
			this.lciParameterSearch.Name = "lciParameterSearch";
			this.lciParameterSearch.Size = new System.Drawing.Size(430, 24);
			this.lciParameterSearch.Text = "Filter";
			this.lciParameterSearch.TextSize = new System.Drawing.Size(90, 13);
			// 
			// lciParameters
			// 
			this.lciParameters.AppearanceItemCaption.Options.UseTextOptions = true;
			this.lciParameters.AppearanceItemCaption.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
			this.lciParameters.Control = this.lbParameters;
			this.lciParameters.CustomizationFormText = "Parameters";
			this.lciParameters.Location = new System.Drawing.Point(0, 24);
			this.lciParameters.Name = "lciParameters";
			this.lciParameters.Size = new System.Drawing.Size(430, 164);
			this.lciParameters.Text = "Parameters";
			this.lciParameters.TextSize = new System.Drawing.Size(90, 13);
			// 
			// lcgCurrentParameter
			// 
			this.lcgCurrentParameter.CustomizationFormText = "Current Parameter";
			this.lcgCurrentParameter.GroupBordersVisible = false;
			this.lcgCurrentParameter.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lciCurrentParameter});
			this.lcgCurrentParameter.Location = new System.Drawing.Point(0, 188);
			this.lcgCurrentParameter.Name = "lcgCurrentParameter";
			this.lcgCurrentParameter.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 2);
			this.lcgCurrentParameter.Size = new System.Drawing.Size(430, 24);
			this.lcgCurrentParameter.Text = "Current Parameter";
			this.lcgCurrentParameter.TextVisible = false;
			// 
			// lciCurrentParameter
			// 
			this.lciCurrentParameter.Control = this.cbCurrentParameter;
			this.lciCurrentParameter.ControlAlignment = System.Drawing.ContentAlignment.MiddleLeft;
			this.lciCurrentParameter.CustomizationFormText = "Current Parameter";
			this.lciCurrentParameter.FillControlToClientArea = false;
			this.lciCurrentParameter.Location = new System.Drawing.Point(0, 0);
			this.lciCurrentParameter.Name = "lciCurrentParameter";
			this.lciCurrentParameter.Size = new System.Drawing.Size(430, 24);
			this.lciCurrentParameter.Text = "Current Parameter";
			this.lciCurrentParameter.TextSize = new System.Drawing.Size(90, 13);
			// 
			// lcgScheduling
			// 
			this.lcgScheduling.CustomizationFormText = "Scheduling";
			this.lcgScheduling.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lciAddScheduling,
            this.lciScheduling,
            this.emptySpaceItem4});
			this.lcgScheduling.Location = new System.Drawing.Point(0, 0);
			this.lcgScheduling.Name = "lcgScheduling";
			this.lcgScheduling.Size = new System.Drawing.Size(920, 264);
			this.lcgScheduling.Text = "Scheduling";
			// 
			// lciAddScheduling
			// 
			this.lciAddScheduling.Control = this.btnScheduling;
			this.lciAddScheduling.CustomizationFormText = "Scheduling";
			this.lciAddScheduling.Location = new System.Drawing.Point(798, 0);
			this.lciAddScheduling.Name = "lciAddScheduling";
			this.lciAddScheduling.Padding = new DevExpress.XtraLayout.Utils.Padding(4, 4, 4, 4);
			this.lciAddScheduling.Size = new System.Drawing.Size(122, 30);
			this.lciAddScheduling.Text = "Scheduling";
			this.lciAddScheduling.TextSize = new System.Drawing.Size(0, 0);
			this.lciAddScheduling.TextVisible = false;
			// 
			// lciScheduling
			// 
			this.lciScheduling.Control = this.spScheduling;
			this.lciScheduling.CustomizationFormText = "Scheduling";
			this.lciScheduling.Location = new System.Drawing.Point(0, 0);
			this.lciScheduling.Name = "lciScheduling";
			this.lciScheduling.Padding = new DevExpress.XtraLayout.Utils.Padding(4, 4, 4, 4);
			this.lciScheduling.Size = new System.Drawing.Size(798, 264);
			this.lciScheduling.Text = "Scheduling";
			this.lciScheduling.TextSize = new System.Drawing.Size(0, 0);
			this.lciScheduling.TextVisible = false;
			// 
			// emptySpaceItem4
			// 
			this.emptySpaceItem4.AllowHotTrack = false;
			this.emptySpaceItem4.CustomizationFormText = "Space";
			this.emptySpaceItem4.Location = new System.Drawing.Point(798, 30);
			this.emptySpaceItem4.Name = "emptySpaceItem4";
			this.emptySpaceItem4.Size = new System.Drawing.Size(122, 234);
			this.emptySpaceItem4.Text = "Space";
			this.emptySpaceItem4.TextSize = new System.Drawing.Size(0, 0);
			// 
			// lcgBackgroundColor
			// 
			this.lcgBackgroundColor.CustomizationFormText = "Background color";
			this.lcgBackgroundColor.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lciBackgroundColor});
			this.lcgBackgroundColor.Location = new System.Drawing.Point(0, 434);
			this.lcgBackgroundColor.Name = "lcgBackgroundColor";
			this.lcgBackgroundColor.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 2);
			this.lcgBackgroundColor.Size = new System.Drawing.Size(162, 54);
			this.lcgBackgroundColor.Spacing = new DevExpress.XtraLayout.Utils.Padding(2, 4, 2, 2);
			this.lcgBackgroundColor.Text = "Background color";
			// 
			// lciBackgroundColor
			// 
			this.lciBackgroundColor.Control = this.cpeBackground;
			this.lciBackgroundColor.CustomizationFormText = "ColorPaletteitem";
			this.lciBackgroundColor.Location = new System.Drawing.Point(0, 0);
			this.lciBackgroundColor.Name = "lciBackgroundColor";
			this.lciBackgroundColor.Padding = new DevExpress.XtraLayout.Utils.Padding(3, 3, 3, 3);
			this.lciBackgroundColor.Size = new System.Drawing.Size(150, 26);
			this.lciBackgroundColor.Text = " ";
			this.lciBackgroundColor.TextSize = new System.Drawing.Size(0, 0);
			this.lciBackgroundColor.TextVisible = false;
			// 
			// lcgBorderColor
			// 
			this.lcgBorderColor.CustomizationFormText = "Border color";
			this.lcgBorderColor.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lciBorderColor});
			this.lcgBorderColor.Location = new System.Drawing.Point(324, 434);
			this.lcgBorderColor.Name = "lcgBorderColor";
			this.lcgBorderColor.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 2);
			this.lcgBorderColor.Size = new System.Drawing.Size(163, 54);
			this.lcgBorderColor.Spacing = new DevExpress.XtraLayout.Utils.Padding(2, 4, 2, 2);
			this.lcgBorderColor.Text = "Border color";
			// 
			// lciBorderColor
			// 
			this.lciBorderColor.Control = this.cpeBorder;
			this.lciBorderColor.CustomizationFormText = "ColorPaletteitem";
			this.lciBorderColor.Location = new System.Drawing.Point(0, 0);
			this.lciBorderColor.Name = "lciBorderColor";
			this.lciBorderColor.Padding = new DevExpress.XtraLayout.Utils.Padding(3, 3, 3, 3);
			this.lciBorderColor.Size = new System.Drawing.Size(151, 26);
			this.lciBorderColor.Text = " ";
			this.lciBorderColor.TextSize = new System.Drawing.Size(0, 0);
			this.lciBorderColor.TextVisible = false;
			// 
			// lcgForegroundColor
			// 
			this.lcgForegroundColor.CustomizationFormText = "Foreground color";
			this.lcgForegroundColor.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lciForegroundColor});
			this.lcgForegroundColor.Location = new System.Drawing.Point(162, 434);
			this.lcgForegroundColor.Name = "lcgForegroundColor";
			this.lcgForegroundColor.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 2);
			this.lcgForegroundColor.Size = new System.Drawing.Size(162, 54);
			this.lcgForegroundColor.Spacing = new DevExpress.XtraLayout.Utils.Padding(2, 4, 2, 2);
			this.lcgForegroundColor.Text = "Foreground color";
			// 
			// lciForegroundColor
			// 
			this.lciForegroundColor.Control = this.cpeForeground;
			this.lciForegroundColor.CustomizationFormText = "ColorPaletteitem";
			this.lciForegroundColor.Location = new System.Drawing.Point(0, 0);
			this.lciForegroundColor.Name = "lciForegroundColor";
			this.lciForegroundColor.Padding = new DevExpress.XtraLayout.Utils.Padding(3, 3, 3, 3);
			this.lciForegroundColor.Size = new System.Drawing.Size(150, 26);
			this.lciForegroundColor.Text = " ";
			this.lciForegroundColor.TextSize = new System.Drawing.Size(0, 0);
			this.lciForegroundColor.TextVisible = false;
			// 
			// KeyDesigner2Form
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(934, 634);
			this.Controls.Add(this.rsStatus);
			this.Controls.Add(this.rbcRibbon);
			this.Controls.Add(this.lcKeyDesigner);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(944, 650);
			this.Name = "KeyDesigner2Form";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Key Designer";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.KeyDesigner2Form_FormClosing);
			this.Load += new System.EventHandler(this.KeyDesigner2Form_Load);
			((System.ComponentModel.ISupportInitialize)(this.rbcRibbon)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.imcDesignerSmall)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.riCornerRadius)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gddImages)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.riFont)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.riFontSize)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.riBorderWidth)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.riOpacity)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.riTextSpace)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.imcDesignerLarge)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cbParameter2.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lcKeyDesigner)).EndInit();
			this.lcKeyDesigner.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.edAccessLevel.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.meKeyText.Properties)).EndInit();
			this.spPreview.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.cbCurrentParameter.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lbParameters)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cbCurrentFunction.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lbFunctions)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lbFunctionCategories)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cpeBackground.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cpeBorder.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cpeForeground.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lcgKeyDesigner)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lcgKeyPreview)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lciKeyPreview)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lcgKeyText)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lciKeyText)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lciAccessLevel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.tgKeyData)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lcgKeyContent)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lcgKeyFunctionality)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lciFilter)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lciFunctions)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lciCurrentFunction)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lciFunctionCategories)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lcgKeyParameters)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lciParameter2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lciParameterSearch)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lciParameters)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lcgCurrentParameter)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lciCurrentParameter)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lcgScheduling)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lciAddScheduling)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lciScheduling)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem4)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lcgBackgroundColor)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lciBackgroundColor)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lcgBorderColor)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lciBorderColor)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lcgForegroundColor)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lciForegroundColor)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.behaviorManager)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
