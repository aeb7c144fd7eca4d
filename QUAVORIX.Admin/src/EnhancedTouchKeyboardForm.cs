/*
 * Hosts a designer for touch-screen keyboard layouts: it sizes a button panel to the device type
 * and aspect ratio, places an EnhancedTouchRenderPanel over it for drawing and selection, and
 * offers position checks and hit tests on the panel's controls. The constructor runs SetupForm for
 * sizes and the context menu. A SetupKeys overload then binds a KeyboardConfig, fills the skin and
 * layer combos, sets ribbon button states and refreshes the layer. On Load the stored grid
 * settings are read and the render panel is built on a later UI message, so SetupKeys must have
 * assigned the configurator by then. Picking a layer in the combo writes it to the configurator
 * and refreshes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Threading;
using QUAVORIX.Admin.Components;
using QUAVORIX.SharedData;
using QUAVORIX.SharedData.DbData;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors;
using DevExpress.XtraBars;
using QUAVORIX.FrontEnd.UserInterface.Controls;
using DevExpress.XtraLayout.Utils;
using DevExpress.XtraSplashScreen;

namespace QUAVORIX.Admin
{
    public partial class EnhancedTouchKeyboardForm : DevExpress.XtraEditors.XtraForm
    {

        /// <summary>
        /// Assigned only in SetupKeys and read by AddRenderPanel, GetLayerRecord,
        /// CurrentLayerReadOnly and the layer combo handler, so it stays null until SetupKeys runs.
        /// </summary>
        private KeyboardConfig configurator;
        /// <summary>
        /// Built in SetupKeys from the configurator and handed to the render panel when
        /// AddRenderPanel creates it.
        /// </summary>
        private EnhancedClipboard clipBoard;
        /// <summary>
        /// Chooses the portrait panel sizes in SetupForm, disables layer load and save, and is
        /// passed on to the render panel.
        /// </summary>
        private bool isPocketPC;

        /// <summary>
        /// Parent record id from SetupKeys, passed to every layer-parameters query in
        /// GetLayerRecord.
        /// </summary>
        private int mainRecordID;

        /// <summary>
        /// Created lazily by the first ShowWaitForm call that passes a non-null owner.
        /// </summary>
        private SplashScreenManager _splashWaitingForm;

        /// <summary>
        /// Set from the constructor; when true, the save-all-layers option is disabled.
        /// </summary>
        bool _isPopupLayer;

        /// <summary>
        /// Null until the deferred creation in AddRenderPanel runs.
        /// IsInValidPositionSkipAllSelected and SelectControlsInRectangle use its selection list,
        /// so they need it to exist.
        /// </summary>
        private EnhancedTouchRenderPanel renderPanel;

        /// <summary>
        /// Keys into MainFormMiscellaneousProperties that Load reads to restore the grid size and
        /// the draw-grid flag.
        /// </summary>
        private const string GridSizePropertyName = "keydesigner_gridsize";
        private const string DrawGridPropertyName = "keydesigner_drawgrid";

        /// <summary>
        /// With isCustom, picks which parameters record GetLayerRecord fetches; isCustom is tested
        /// first, so it wins when both are set.
        /// </summary>
        private bool isPopup;
        private bool isCustom;

        private Image currentSourceImage;
        private int currentImagePosition;

        private static MemoryStream stream;
        private static byte[] data;
        private static byte[] len;

        private Color currentBackgroundColor1 = Color.Transparent;
        private Color currentBackgroundColor2 = Color.Transparent;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel pnlButtons;
        private DevExpress.XtraEditors.ImageComboBoxEdit cbLayer;
        private System.Windows.Forms.ContextMenu mnuPopup;
        private QUAVORIX.Admin.Components.DbComboBox cbLanguage;
        private System.Windows.Forms.OpenFileDialog dlgLoadTemplate;
        private System.Windows.Forms.SaveFileDialog dlgSaveTemplate;
        private QUAVORIX.Admin.Components.DbComboBox cbSkin;
        private DevExpress.XtraBars.Ribbon.RibbonControl rcTouchScreen;
        private DevExpress.XtraBars.Ribbon.RibbonPage rpMain;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup rpgItems;
        internal DevExpress.XtraBars.BarButtonItem biNewButton;
        internal DevExpress.XtraBars.BarButtonItem biNewInfo;
        private DevExpress.Utils.ImageCollection imcMediumImages;
        private DevExpress.Utils.ImageCollection imcSmallImages;
        internal DevExpress.XtraBars.BarButtonItem biAddSalesList;
        internal DevExpress.XtraBars.BarButtonItem biAddDisplay;
        internal DevExpress.XtraBars.BarButtonItem biAddPrintButtons;
        internal DevExpress.XtraBars.BarButtonItem biNewGraphic;
        private DevExpress.XtraBars.BarCheckItem biGraphics;
        private DevExpress.XtraBars.BarCheckItem biPrintKeyboard;
        private DevExpress.XtraBars.BarCheckItem biFunctions;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup rpgDisplay;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup rpgPrint;
        private DevExpress.XtraBars.BarCheckItem biDrawGrid;
        private DevExpress.XtraBars.BarCheckItem biOnlyGraphics;
        private DevExpress.XtraBars.BarEditItem beGridSize;
        private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit riGridSize;
        private DevExpress.XtraBars.BarButtonItem biSave;
        private DevExpress.XtraBars.BarButtonItem biClose;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup rpgSave;
        private DevExpress.XtraLayout.LayoutControl lcSettings;
        private DevExpress.XtraLayout.LayoutControlGroup lcgMain;
        private DevExpress.XtraLayout.LayoutControlItem lciSkin;
        private DevExpress.XtraLayout.LayoutControlItem lciLayer;
        private DevExpress.XtraLayout.LayoutControlItem lciLanguage;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup rpgAlignment;
        internal DevExpress.XtraBars.BarButtonItem biProperties;
        protected internal DevExpress.XtraBars.BarButtonItem biSameHeight;
        protected internal DevExpress.XtraBars.BarButtonItem biSameWidth;
        protected internal DevExpress.XtraBars.BarButtonItem biAlignTop;
        protected internal DevExpress.XtraBars.BarButtonItem biRemoveVerticalSpace;
        protected internal DevExpress.XtraBars.BarButtonItem biCenterVertical;
        protected internal DevExpress.XtraBars.BarButtonItem biAlignLeft;
        protected internal DevExpress.XtraBars.BarButtonItem biRemoveHorizontalSpace;
        protected internal DevExpress.XtraBars.BarButtonItem biCenterHorizontal;
        private DevExpress.XtraBars.Ribbon.RibbonPage rpControlSettings;
        private DevExpress.XtraBars.Ribbon.RibbonPage rpLayerFunctions;
        protected internal DevExpress.XtraBars.BarButtonItem biCopyFormat;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup rpgSettings;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup rpgClose;
        private DevExpress.XtraBars.BarButtonItem biLoadLayer;
        private DevExpress.XtraBars.BarButtonItem biSaveLayer;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup rpgClear;
        private DevExpress.XtraBars.BarButtonItem biCopyToLayer;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup rpgCopyLayer;
        private DevExpress.XtraBars.PopupMenu pmBackground;
        private DevExpress.XtraBars.BarButtonItem biBackgroundPicture;
        private DevExpress.XtraBars.BarButtonItem biBackgroundColors;
        private DevExpress.XtraBars.BarSubItem bsiBackground;
        private DevExpress.XtraBars.BarButtonItem biApplySkinToBackground;
        protected internal DevExpress.XtraBars.BarButtonItem biAlignHMiddle;
        protected internal DevExpress.XtraBars.BarButtonItem biAlignRight;
        protected internal DevExpress.XtraBars.BarButtonItem biAlignVMiddle;
        protected internal DevExpress.XtraBars.BarButtonItem biAlignBottom;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup rpgSkin;
        private DevExpress.XtraBars.BarButtonItem biApplySkinToLayer;
        private DevExpress.XtraBars.BarButtonItem biApplySkinToAllLayers;
        private DevExpress.XtraBars.BarLinkContainerItem blcApplySkin;
        private DevExpress.XtraBars.BarLinkContainerItem blcRemoveSkin;
        private DevExpress.XtraBars.BarButtonItem biRemoveSkinFromLayer;
        private DevExpress.XtraBars.BarButtonItem biRemoveSkinFromAllLayers;
        private DevExpress.XtraBars.BarButtonItem biFillClassic;
        private DevExpress.XtraBars.BarButtonItem biFillTopSelling;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup rpgAutofill;
        private DevExpress.XtraBars.BarButtonItem biClearLayer;
        private DevExpress.XtraEditors.XtraScrollableControl scrButtonsScroller;
        internal DevExpress.XtraBars.BarButtonItem biNewAbcArea;
        private DevExpress.XtraBars.BarSubItem barImportType;
        private DevExpress.XtraBars.BarEditItem barLoadOptions;
        private DevExpress.XtraEditors.Repository.RepositoryItemRadioGroup rgLoadLayouts;
        private DevExpress.XtraBars.BarEditItem beLoadOptions;
        private DevExpress.XtraEditors.Repository.RepositoryItemRadioGroup rgLoadOptions;
        private DevExpress.XtraBars.BarEditItem cbLoadOptions;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox repositoryItemComboBox1;
        private DevExpress.XtraBars.BarCheckItem btOnlyGraphic;
        private DevExpress.XtraBars.BarCheckItem btFunctions;
        private DevExpress.XtraBars.BarCheckItem btAllComponentWithIDs;
        private DevExpress.XtraBars.BarCheckItem ceOnlyGraphic;
        private DevExpress.XtraBars.BarCheckItem btSaveAllLayers;
        private DevExpress.XtraBars.BarCheckItem btSaveBitmaps;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup rpgLoadLayers;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup rpgSaveLayers;
        internal DevExpress.XtraBars.BarButtonItem biNewDeviceArea;

        public void ShowWaitForm(Form owner, string description = "")
        {
            // The manager is built only once, and only if an owner is given; if the first calls
            // pass a null owner, nothing is created and the null-conditional calls below do
            // nothing.
            if (_splashWaitingForm == null && owner != null)
            {
                // The manager is bound to this form's ParentForm, so the owner argument only
                // decides whether creation happens.
                _splashWaitingForm = new SplashScreenManager(ParentForm, typeof(WaitingForm), false, false) { ClosingDelay = 500 };
            }

            _splashWaitingForm?.ShowWaitForm();
            // An empty or whitespace description falls back to the translated "Loading..." text.
            if (!string.IsNullOrWhiteSpace(description))
            {
                _splashWaitingForm?.SetWaitFormDescription(description);
            }
            else
            {
                _splashWaitingForm?.SetWaitFormDescription(Trl.T("Loading..."));
            }
        }

        public void CloseWaitForm()
        {
            // Does nothing if ShowWaitForm never created the manager.
            _splashWaitingForm?.CloseWaitForm();
        }

        #region Constructors

        /// <summary>
        /// Uses the defaults of a desktop, 4:3, non-popup keyboard, which gives the 800 by 600
        /// panel in SetupForm.
        /// </summary>
        [Obsolete("Constructor is obsolete, use EnhancedTouchKeyboardForm(bool isPocketPC) instead")]
        public EnhancedTouchKeyboardForm()
        {
            InitializeComponent();
            SetupForm(false, KeyboardConfig.AspectRatios.Format_4_3, false);
        }

        public EnhancedTouchKeyboardForm(bool isPocketPC, KeyboardConfig.AspectRatios aspectRatio, bool isPopupLayer = false)
        {
            // InitializeComponent must come first because SetupForm reads and resizes the
            // designer-created controls.
            InitializeComponent();
            SetupForm(isPocketPC, aspectRatio, isPopupLayer);
        }

        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                // With this style Windows paints the form and its children bottom-to-top into one
                // double buffer, which reduces flicker while the render panel redraws over the
                // buttons.
                cp.ExStyle |= 0x02000000;  // Turn on WS_EX_COMPOSITED
                return cp;
            }
        }

        private void SetupForm(bool pocketPC, KeyboardConfig.AspectRatios aspectRatio, bool isPopupLayer = false)
        {
            isPocketPC = pocketPC;

            // Stored and applied before the DesignMode return, so the save-all-layers option is
            // disabled even in the designer.
            _isPopupLayer = isPopupLayer;
            if (_isPopupLayer)
            {
                btSaveAllLayers.Enabled = false;
            }

            // In the designer, the sizes and the menu setup below are skipped.
            if (DesignMode) return;

            #region Size Assignments

            // Pocket PC layouts keep a width of 480 and grow the height (640, 853, 720); desktop
            // layouts keep a height of 600 and grow the width (800, 1066, 900). An aspect ratio
            // not listed leaves the designer size unchanged.
            if (isPocketPC)
            {
                if (aspectRatio == KeyboardConfig.AspectRatios.Format_4_3)
                {
                    pnlButtons.Size = new Size(480, 640);
                }
                else if (aspectRatio == KeyboardConfig.AspectRatios.Format_16_9)
                {
                    pnlButtons.Size = new Size(480, 853);
                }
                else if (aspectRatio == KeyboardConfig.AspectRatios.Format_3_2)
                {
                    pnlButtons.Size = new Size(480, 720);
                }
            }
            else
            {
                if (aspectRatio == KeyboardConfig.AspectRatios.Format_4_3)
                {
                    pnlButtons.Size = new Size(800, 600);
                }
                else if (aspectRatio == KeyboardConfig.AspectRatios.Format_16_9)
                {
                    pnlButtons.Size = new Size(1066, 600);
                }
                else if (aspectRatio == KeyboardConfig.AspectRatios.Format_3_2)
                {
                    pnlButtons.Size = new Size(900, 600);
                }
            }

            // Centres the panel horizontally under a wider ribbon: with a ribbon 1200 wide and a
            // panel 800 wide, Left becomes (1200 - 800) / 2 = 200.
            if (rcTouchScreen.Width > pnlButtons.Width)
            {
                pnlButtons.Left = (rcTouchScreen.Width - pnlButtons.Width) / 2;
            }

            // The width is the larger of ribbon and panel, and the height stacks ribbon, panel and
            // settings layout. For example, a 16:9 desktop panel of 1066 under a 1200-wide ribbon
            // gives a client width of 1200.
            ClientSize = new Size(rcTouchScreen.Width > pnlButtons.Width ? rcTouchScreen.Width : pnlButtons.Width, rcTouchScreen.Height + pnlButtons.Height + lcSettings.Height);

            // If either dimension exceeds the primary screen, both are replaced by the full screen
            // size, not only the one that overflows.
            if (ClientSize.Width > Screen.PrimaryScreen.Bounds.Width || ClientSize.Height > Screen.PrimaryScreen.Bounds.Height)
            {
                ClientSize = Screen.PrimaryScreen.Bounds.Size;
            }

            #endregion

            #region Global components

            // These items form mnuPopup, which AddRenderPanel later attaches to the render panel
            // as its context menu.
            MenuItem mi = new MenuItem(Trl.T("Set Properties"), ShowControlProperties);
            mnuPopup.MenuItems.Add(mi);
            mi = new MenuItem(Trl.T("Delete Control(s)"), DeleteControl);
            mnuPopup.MenuItems.Add(mi);

            // Autofill is disabled only for the 3:2 format; every other ratio keeps it enabled.
            rpgAutofill.Enabled = aspectRatio != KeyboardConfig.AspectRatios.Format_3_2;

            if (isPocketPC)
            {
                // Layer file load and save are not offered for Pocket PC layouts.
                biLoadLayer.Enabled = false;
                biSaveLayer.Enabled = false;
            }
            #endregion


        }

        /// <summary>
        /// Reads through configurator, so it is valid only after SetupKeys has run.
        /// </summary>
        public bool CurrentLayerReadOnly => configurator.CurrentLayerReadonly;

        private void EnhancedTouchKeyboardForm_Load(object sender, EventArgs e)
        {
            if (Admin.ConfigParameters.config.MainFormMiscellaneousProperties.ContainsKey(GridSizePropertyName))
            {
                // GridSize is static on EnhancedTouchRenderPanel, so the restored value is shared
                // by every render panel; 10 is passed as the fallback when the stored text does
                // not convert.
                EnhancedTouchRenderPanel.GridSize = SafeConvert.ToInt32(Admin.ConfigParameters.config.MainFormMiscellaneousProperties[GridSizePropertyName], 10);
            }
            // Shows whatever GridSize now holds, which is either the stored value or the one left
            // by an earlier form.
            beGridSize.EditValue = EnhancedTouchRenderPanel.GridSize;

            if (Admin.ConfigParameters.config.MainFormMiscellaneousProperties.ContainsKey(DrawGridPropertyName))
            {
                // The draw-grid check keeps its designer state when no stored property exists.
                biDrawGrid.Checked = SafeConvert.ToBoolean(Admin.ConfigParameters.config.MainFormMiscellaneousProperties[DrawGridPropertyName], false);
            }

            // The render panel is not built inside Load. It is posted to the UI thread, so the
            // form can appear first and the panel is built on a later message (a pool thread
            // asking InvokeRequired while Mono still creates the form's window is told no and
            // builds the panel itself, on a thread without a message loop).
            BeginInvoke(new WaitCallback(CreateRenderingPanelAsync), new object[] { null });
        }

        /// <summary>
        /// The state argument is the null element of the array passed to BeginInvoke and is not
        /// used.
        /// </summary>
        private void CreateRenderingPanelAsync(Object state)
        {
            // Posted from Load, so this runs on the UI thread and the else branch builds the
            // panel; a call from another thread is marshalled with Invoke.
            if (InvokeRequired)
            {
                Invoke(new SimpleMethodDelegate(StartupRenderingPanelCreation));
            }
            else
            {
                StartupRenderingPanelCreation();
            }
        }

        private void StartupRenderingPanelCreation()
        {
            // The wait cursor is restored in the finally block even when AddRenderPanel throws.
            Cursor = Cursors.WaitCursor;
            try
            {
                // Processes pending messages, such as the form's first paint, before the 500 ms
                // pause and the panel build, so the window is drawn before the work starts.
                Application.DoEvents();
                Thread.Sleep(500);
                AddRenderPanel();
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        #endregion

        #region Utility Functions

        private void AddRenderPanel()
        {
            // The null check makes repeated calls do nothing, so the panel is created at most once
            // per form.
            if (renderPanel == null)
            {
                renderPanel = new EnhancedTouchRenderPanel(pnlButtons, this, isPocketPC);
                renderPanel.PanelClipboard = clipBoard;
                // The Controls.Add below moves the panel into the scroller, so the scroller is its
                // final parent; Location and Size copy pnlButtons so the overlay covers it
                // exactly.
                renderPanel.Parent = this;
                renderPanel.Location = pnlButtons.Location;
                renderPanel.Size = pnlButtons.Size;
                renderPanel.ContextMenu = mnuPopup;
                scrButtonsScroller.Controls.Add(renderPanel);
                renderPanel.BringToFront();
                // A read-only layer gets a panel whose controls cannot be moved or resized.
                renderPanel.MoveResizeEnabled = !this.configurator.CurrentLayerReadonly;
                // Button texts are refreshed for a language only when the configurator holds a
                // non-zero LanguageID.
                if (this.configurator.LanguageID != 0)
                {
                    RefreshButtonLanguageText();
                }
                // The new panel starts with an empty selection.
                renderPanel.CleanSelections();
            }

        }

        public bool IsInValidPosition(Control checkControl, bool checkingPosGraphicControl)
        {
            // Builds the rectangle from the control's bounds and passes no skip control, so the
            // flag alone decides which kind of control is compared.
            Rectangle checkRectangle = new Rectangle(checkControl.Left, checkControl.Top, checkControl.Width, checkControl.Height);
            return IsInValidPosition(checkRectangle, null, checkingPosGraphicControl);
        }

        public bool IsInValidPosition(Control checkControl, Control skipControl)
        {
            // The skip control is excluded from the test, and its type also decides which kind of
            // control it is compared against.
            Rectangle checkRectangle = new Rectangle(checkControl.Left, checkControl.Top, checkControl.Width, checkControl.Height);
            return IsInValidPosition(checkRectangle, skipControl);
        }

        public bool IsInValidPosition(Rectangle checkRectangle, Control skipControl)
        {
            // The graphic flag comes from the skip control's type; a null skip control gives
            // false, so only non-graphic controls are compared.
            return IsInValidPosition(checkRectangle, skipControl, skipControl is PosGraphicControl);
        }

        /// <summary>
        /// loops through all the Controls on the panel and detects if 
        /// the control coordinates are in the position of a control
        /// </summary>
        /// <param name="checkRectangle"></param>
        /// <param name="skipControl"></param>
        /// <param name="checkingPosGraphicControl"></param>
        /// <returns></returns>
        public bool IsInValidPosition(Rectangle checkRectangle, Control skipControl, bool checkingPosGraphicControl)
        {
            //Outside of pnlButtons
            if (checkRectangle.Right > pnlButtons.Width)
            {
                // Right and Bottom are exclusive edges. In a panel 800 wide, a rectangle at X 700
                // with width 100 has Right 800 and fits, while width 101 fails.
                return false;
            }
            if (checkRectangle.Bottom > pnlButtons.Height)
            {
                return false;
            }
            //Outside of panel to the top left
            if (checkRectangle.Left < 0)
            {
                // Any negative Left or Top is outside the panel.
                return false;
            }
            if (checkRectangle.Top < 0)
            {
                return false;
            }
            // Graphic controls and other controls act as separate layers: a rectangle collides
            // only with controls of its own kind, so a button may lie over a PosGraphicControl.
            foreach (Control c in pnlButtons.Controls)
            {
                if (c != skipControl && !(c is EnhancedTouchRenderPanel)) // && (!(c is EnhancedTouchRenderPanel)) is needed if c is an object of herited type
                {
                    if (skipControl != null)
                    {
                        // With a skip control, its type picks the layer, and controls of the other
                        // kind are passed over.
                        if (skipControl is PosGraphicControl && !(c is PosGraphicControl))
                        {
                            continue;
                        }
                        if (!(skipControl is PosGraphicControl) && (c is PosGraphicControl))
                        {
                            continue;
                        }
                    }
                    else // must be exclusive PosGraphicControl lloking for all graphics or all non-PosGraphicControl lloking for all non graphics
                    {
                        // Without a skip control, the flag picks the layer instead.
                        if (checkingPosGraphicControl != (c is PosGraphicControl))
                        {
                            continue;
                        }
                    }

                    Rectangle controlRectangle = new Rectangle(c.Left, c.Top, c.Width, c.Height);
                    // IntersectsWith needs a real overlap, so touching edges are allowed: controls
                    // at X 0 with width 100 and at X 100 do not collide.
                    if (controlRectangle.IntersectsWith(checkRectangle))
                    {
                        return false;
                    }
                }
            }
            // Reached only when the rectangle lies inside the panel and overlaps no same-kind
            // control.
            return true;
        }

        public bool IsInValidPositionSkipAllSelected(Rectangle checkRectangle)
        {
            //Outside of pnlButtons
            if (checkRectangle.Right > pnlButtons.Width)
            {
                // Applies the same bounds rules as IsInValidPosition, with the same exclusive
                // right and bottom edges.
                return false;
            }
            if (checkRectangle.Bottom > pnlButtons.Height)
            {
                return false;
            }
            //Outside of panel to the top left
            if (checkRectangle.Left < 0)
            {
                return false;
            }
            if (checkRectangle.Top < 0)
            {
                return false;
            }
            // Unlike IsInValidPosition, every unselected control is compared whatever its kind.
            // This lets a group of selected controls be tested against everything that is not
            // moving with it.
            foreach (Control c in pnlButtons.Controls)
            {
                // IndexOf below zero means the control is not in the render panel's selection;
                // renderPanel must already exist.
                if (renderPanel.SelectedControls.IndexOf(c) < 0)
                {
                    Rectangle controlRectangle = new Rectangle(c.Left, c.Top, c.Width, c.Height);
                    if (controlRectangle.IntersectsWith(checkRectangle))
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        public void SelectControlsInRectangle(Rectangle selectionRectangle)
        {
            // Any partial overlap selects a control, with no check of visibility or kind. Controls
            // are added to the current selection without clearing it.
            foreach (Control c in pnlButtons.Controls)
            {
                Rectangle controlRectangle = new Rectangle(c.Left, c.Top, c.Width, c.Height);
                if (controlRectangle.IntersectsWith(selectionRectangle))
                {
                    renderPanel.SelectedControls.AddItem(c);
                }
            }

        }

        public Control GetControlInPosition(int x, int y)
        {
            Control selectedC = null;
            foreach (Control c in pnlButtons.Controls)
            {
                // The overlay itself and hidden controls can never be hit.
                if (c is EnhancedTouchRenderPanel)
                {
                    continue;
                }
                if (!c.Visible)
                {
                    continue;
                }
                // Each control gets a 4-pixel margin on every side: a control at X 100 with width
                // 50 is hit for any x from 96 to 154. The first match in Controls order is
                // returned, and null is returned when nothing matches.
                if ((c.Location.X - 4 <= x) && (c.Location.X + c.Size.Width + 4 >= x)
                    && (c.Location.Y - 4 <= y) && (c.Location.Y + c.Size.Height + 4 >= y))
                {
                    selectedC = c;
                    break;
                }
            }
            return selectedC;
        }

        private DbDataRecord GetLayerRecord(int specificLayerNum = -1)
        {
            // The custom table is checked first, then the popup, then the till layer.
            if (isCustom)
            {
                int selectedIndex = -1;
                // A hidden layer combo gives -1, and any non-negative specificLayerNum overrides
                // the combo. The custom query also receives whether the sales list, display and
                // print buttons are enabled.
                if (cbLayer.Visible)
                {
                    selectedIndex = cbLayer.SelectedIndex;
                }
                if (specificLayerNum > -1)
                {
                    selectedIndex = specificLayerNum;
                }

                return configurator.GetCustomLayerParametersRecord(mainRecordID, selectedIndex, biAddSalesList.Enabled, biAddDisplay.Enabled, biAddPrintButtons.Enabled);
            }

            if (isPopup)
            {
                return configurator.GetPopupLayerParametersRecord(mainRecordID);
            }

            // The default of -1 means the combo index is used. Index 0 is the Total entry and
            // index n is Layer n, so specificLayerNum 3 asks for Layer 3.
            return configurator.GetTillLayerParametersRecord(specificLayerNum > -1 ? specificLayerNum : cbLayer.SelectedIndex, mainRecordID);
        }

        public void SetupKeys(KeyboardConfig config, int parentID, bool popupConfiguration, bool customTable, bool showNewButton, bool showLayerChoice, bool showPrintButtons, bool showOperatorDisplay, bool showCopyToLayer, bool showLanguage)
        {
            // Passes a null parent record, so SetupKeys hides the skin row and disables both skin
            // actions.
            SetupKeys(null, config, parentID, popupConfiguration, customTable, showNewButton, showLayerChoice, showPrintButtons, showOperatorDisplay, showCopyToLayer, showLanguage);
        }

        /// <summary>
        /// Kept from SetupKeys; its skin_id field controls the skin row and the apply and remove
        /// skin buttons.
        /// </summary>
        DbDataRecord parentRecord;

        /// <summary>
        /// Null until SetupKeys stores the caller's choices for later use.
        /// </summary>
        bool? showPrintButtons = null;
        bool? showOperatorDisplay = null;
        bool? showNewButton = null;
        bool? showNewAbcArea = null;
        bool? showNewDeviceArea = null;

        bool refreshLayerInProgress = false;

        public void SetupKeys(DbDataRecord parentRecord, KeyboardConfig configurator, int parentID, bool popupConfiguration, bool customTable, bool showNewButton, bool showLayerChoice, bool showPrintButtons, bool showOperatorDisplay, bool showCopyToLayer, bool showLanguage)
        {
            // Enables both the ABC area and the device area buttons.
            SetupKeys(parentRecord, configurator, parentID, popupConfiguration, customTable, showNewButton, showLayerChoice, showPrintButtons, showOperatorDisplay,
                showCopyToLayer, showLanguage, true, true);
        }

        public void SetupKeys(DbDataRecord parentRecord, KeyboardConfig configurator, int parentID, bool popupConfiguration, bool customTable, bool showNewButton, bool showLayerChoice, bool showPrintButtons, bool showOperatorDisplay, bool showCopyToLayer, bool showLanguage, bool showNewAbcArea, bool showNewDeviceArea)
        {
            this.parentRecord = parentRecord;
            cbSkin.Nullable = true;
            // Each entry is the skin code cast to at most 30 characters, a space and the
            // description, ordered by code; Nullable allows an empty choice.
            cbSkin.ComboFillSql = new string[] { "SELECT id, CAST(code AS VARCHAR(30)) || ' ' || description FROM skins ORDER BY code" };
            cbSkin.FillComboBox();
            this.isPopup = popupConfiguration;
            this.isCustom = customTable;
            // This sets the parameter before it is copied to the field two lines below, so the
            // flag is on before anything else reads the configurator.
            configurator.ShowGraphics = true;
            Globals.TranslateForm(this);
            this.configurator = configurator;
            cbLayer.Properties.Items.Clear();
            // Item values follow the list position, Total 0 and Layer n at n, so SelectedIndex
            // equals the layer number that the change handler writes to CurrentLayer.
            cbLayer.Properties.Items.Add(new ImageComboBoxItem("Total", 0, -1));
            for (int i = 0; i < KeyboardConfig.TouchKeyboardLayers; i++)
            {
                cbLayer.Properties.Items.Add(new ImageComboBoxItem("Layer " + (i + 1), i + 1, -1));
            }
            mainRecordID = parentID;
            // Created after the configurator field is assigned, because it is built from that
            // field.
            clipBoard = new EnhancedClipboard(this.configurator);

            // The skin row appears only when the parent record has a skin_id field; applying and
            // removing a skin need a positive id, so a zero or missing value disables both.
            if (parentRecord != null && (parentRecord.FieldPresent("skin_id")))
            {
                lciSkin.Visibility = LayoutVisibility.Always;
                this.cbSkin.DbValue = parentRecord["skin_id"];
                blcApplySkin.Enabled = (SafeConvert.ToInt32(parentRecord["skin_id"]) > 0);
                blcRemoveSkin.Enabled = (SafeConvert.ToInt32(parentRecord["skin_id"]) > 0);
            }
            else
            {
                lciSkin.Visibility = LayoutVisibility.Never;
                this.cbSkin.DbValue = DBNull.Value;
                blcApplySkin.Enabled = false;
                blcRemoveSkin.Enabled = false;
            }

            // The layer is selected only after the configurator field is set, so any
            // SelectedIndexChanged this raises can write CurrentLayer safely.
            if (showLayerChoice)
            {
                RefreshLayerLabels();
                cbLayer.SelectedIndex = 1;
            }
            else
            {
                // With the layer choice hidden, the combo index is -1, and GetLayerRecord then
                // passes -1 for till and custom queries unless a layer number is given.
                lciLayer.Visibility = LayoutVisibility.Never;
                cbLayer.SelectedIndex = -1;
            }

            this.showPrintButtons = showPrintButtons;
            this.showOperatorDisplay = showOperatorDisplay;
            this.showNewButton = showNewButton;
            this.showNewAbcArea = showNewAbcArea;
            this.showNewDeviceArea = showNewDeviceArea;

            biNewButton.Enabled = showNewButton;
            biAddPrintButtons.Enabled = showPrintButtons;
            biAddDisplay.Enabled = showOperatorDisplay;
            biCopyToLayer.Enabled = showCopyToLayer;
            biNewAbcArea.Enabled = showNewAbcArea;
            biNewDeviceArea.Enabled = showNewDeviceArea;

            // Runs after every button state above is set, starting from the combo's current layer.
            RefreshLayer(-1, false);

            if (showLanguage)
            {
                // The configurator fills the language combo; otherwise the combo is hidden.
                this.configurator.AssignLanguageCombo(cbLanguage);
            }
            else
            {
                cbLanguage.Visible = false;
            }
        }

        public void SetupKeys(KeyboardConfig config, int tillID, bool popupConfiguration)
        {
            // For a popup configuration this disables the layer choice, the print buttons and
            // copy-to-layer, while the new button, the operator display and the language stay on.
            SetupKeys(config, tillID, popupConfiguration, false, true, !popupConfiguration, !popupConfiguration, true, !popupConfiguration, true);
        }
        #endregion

        private void cbLayer_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Index 0 (Total) writes layer 0; the layer is refreshed right after the write, so the
            // display follows the new CurrentLayer.
            configurator.CurrentLayer = cbLayer.SelectedIndex;
            RefreshLayer(-1, false);
        }
    }
}
