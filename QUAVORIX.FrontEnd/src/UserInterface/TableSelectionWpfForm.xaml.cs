/*
 * Shows each hall as a tab holding a scroll viewer, a zoom-and-pan control and a canvas, and
 * places the hall's decorative images and clickable table panels on that canvas. The control sits
 * inside a Windows Forms container and turns a table click into either a chosen table and bill or
 * a mode-specific action handed to TableSelectionLogic. CreateForm builds the control and its
 * container. CreateHallsAndTables then fills the tabs and the shared
 * TableSelectionLogic.AllTablePanels dictionary, and starts a five-second idle timer that
 * refreshes colours, texts and join lines on the visible hall. Toolbar buttons toggle the shared
 * TableSelectionLogic.CurrentMode and re-run visibility filtering, and tablePanel_Click reads that
 * mode to decide what a click does.
 */
namespace QUAVORIX.FrontEnd.UserInterface
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media;
    using System.Windows.Media.Imaging;
    using System.Windows.Shapes;
    using System.Windows.Threading;
    using QUAVORIX.Debug;
    using QUAVORIX.Core.DataClasses;
    using QUAVORIX.FrontEnd.SharedClasses;
    using QUAVORIX.FrontEnd.UserInterface.Interfaces;
    using QUAVORIX.FrontEnd.UserInterface.WPF.Controls;
    using DialogResult = System.Windows.Forms.DialogResult;
    using Form = System.Windows.Forms.Form;
    using Point = System.Windows.Point;
    using Shapes = System.Windows.Shapes;
    using Trl = QUAVORIX.Translation.Trl;

    /// <summary>
    /// Interaction logic for TableSelectionWpfForm.xaml
    /// </summary>
    public partial class TableSelectionWpfForm : UserControl, ITableSelectionForm, INotifyPropertyChanged
    {
        #region Variables

        /// <summary>
        /// Default scrollbar width in device-independent units. CreateForm raises it to 30 through
        /// ScrollbarWidth when a touchscreen is detected, so that bindings in the markup are
        /// notified.
        /// </summary>
        private double scrollbarWidth = 10;

        /// <summary>
        /// Backing value for ScrollbarOpacity, published with change notification like the width.
        /// </summary>
        private double scrollbarOpacity = 0.5;
        /// <summary>
        /// Windows Forms container whose bounds, position, visibility and DialogResult are used by
        /// the ITableSelectionForm members and by the click and exit handlers; each of those
        /// members dereferences it.
        /// </summary>
        private Form ownerForm;

        /// <summary>
        /// The refresh timer
        /// </summary>
        private DispatcherTimer refreshTimer;
        /// <summary>
        /// Starts false; the constructor hides the offline label, so nothing shows until Online or
        /// P2POnline is assigned and OfflineStatusChanged runs.
        /// </summary>
        private bool online;
        /// <summary>
        /// Null means the P2P state is not known yet. OfflineStatusChanged treats null as not
        /// offline, and the first P2POnline assignment always differs from null, so it always
        /// triggers a label update.
        /// </summary>
        private bool? p2pOnline;
        /// <summary>
        /// Result read by the caller after the modal dialog closes; set only in the non-overview
        /// end branch of tablePanel_Click and cleared by btnExit_Click.
        /// </summary>
        private SelectTableResult chosenTable;
        /// <summary>
        /// Static, so the mode passed to the most recent CreateForm call decides
        /// IsTouchscreenPresent for every instance of this control.
        /// </summary>
        private static QUAVORIX.Core.DataClasses.DbTill.TablesFormUIModes tablesFormUIMode = QUAVORIX.Core.DataClasses.DbTill.TablesFormUIModes.AutomaticDetection;

        /// <summary>
        /// Join lines keyed by the ID of the joined, non-master table, with at most one line per
        /// joined table pointing to its master. ManageTableJoinLines adds and moves the entries,
        /// and CreateHallsAndTables empties it because the old lines belong to canvases that are
        /// being thrown away.
        /// </summary>
        private readonly Dictionary<int, Line> tableJoinLines = new Dictionary<int, Line>();

        /// <summary>
        /// Z-order layers on each hall canvas: decorations at the bottom, join lines above them,
        /// table panels on top, so lines never cover a panel.
        /// </summary>
        private const int zIndexDecorative = 1;
        private const int zIndexTableJoins = 2;
        private const int zIndexTablePanels = 3;

        /// <summary>
        /// Read by OnInitialized and SetButtonsPermissions, which show the toolbar when it is true
        /// and hide it otherwise. CreateForm sets it to true when no touchscreen is present.
        /// </summary>
        public bool ToolbarInitiallyVisible;

        #endregion

        #region Constructors and initialization routines

        /// <summary>
        /// Initializes a new instance of the <see cref="TableSelectionWpfForm"/> class
        /// </summary>
        public TableSelectionWpfForm()
        {
            // Loads the markup and creates the named elements (lblOffline, tabHalls, panelToolbar
            // and others), so it must run before any of them is touched.
            this.InitializeComponent();
            // Hidden rather than Collapsed, so the label keeps its layout space and showing it
            // later does not shift the other elements.
            lblOffline.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Creates new table selection form
        /// </summary>
        /// <param name="tablesFormMode">Mode of table layout form</param>
        /// <returns>Table selection form</returns>
        internal static TableSelectionWpfForm CreateForm(QUAVORIX.Core.DataClasses.DbTill.TablesFormUIModes tablesFormMode)
        {
            // Stored before the control is built so that the IsTouchscreenPresent checks below and
            // in later handlers already use the new mode.
            tablesFormUIMode = tablesFormMode;

            TableSelectionWpfForm content = new TableSelectionWpfForm();
            // The container hosts the WPF content. The method returns the content, not the
            // container, so callers reach the form through the ITableSelectionForm members.
            WpfContainerForm form = new WpfContainerForm("TablesSelectionForm");

            form.SetWpfContent(content);

            // Without touch, the toolbar starts visible and the on-screen close button is hidden;
            // with touch, only the scrollbars are widened to 30 so they are easier to grab with a
            // finger.
            if (!IsTouchscreenPresent)
            {
                content.ToolbarInitiallyVisible = true;
                content.ShowOnScreenClose = false;
            }
            else
            {
                content.ScrollbarWidth = 30;
            }

            // Optional hook that lets other code adjust the container before the content is
            // returned to the caller.
            if (TableSelectionLogic.OnTablesFormCreated != null)
            {
                TableSelectionLogic.OnTablesFormCreated(form);
            }

            return content;
        }

        /// <summary>
        /// Resize content of passed form
        /// </summary>
        /// <param name="content">Content to resize</param>
        private static void ResizeContent(TableSelectionWpfForm content)
        {
            // Scale the content
            double multiplierX;
            double multiplierY;

            // Design size that the layout is scaled from: 800 by 600 for a 4:3 landscape screen,
            // otherwise 1066 by 600. In portrait it is 480 by 640 for 4:3, otherwise 480 by 853.
            double INITIAL_X = UserInterfaceHelper.ApplicationAspectRatio == UserInterfaceHelper.ScreenAspectRatios.Ratio4to3 ? 800d : 1066d;
            double INITIAL_Y = 600d;
            if (UserInterfaceHelper.IsPortraitTemplate)
            {
                INITIAL_Y = UserInterfaceHelper.ApplicationAspectRatio == UserInterfaceHelper.ScreenAspectRatios.Ratio4to3 ? 640d : 853d;
                INITIAL_X = 480d;
            }

            // Separate factors per axis, so the aspect ratio may stretch. For example, a 1920 by
            // 1080 area on the 1066 by 600 design gives X = 1920 / 1066 ≈ 1.801 and Y = 1080 / 600
            // = 1.8.
            multiplierX = UserInterfaceHelper.ApplicationArea.Width / INITIAL_X;
            multiplierY = UserInterfaceHelper.ApplicationArea.Height / INITIAL_Y;

            // A LayoutTransform rather than a RenderTransform, so the layout pass allocates space
            // for the scaled size.
            content.LayoutTransform = new ScaleTransform(multiplierX, multiplierY);
        }

        /// <summary>
        /// This can be overridden as an alternative to the OnInitialized method.
        /// </summary>
        /// <param name="e">E event value</param>
        protected override void OnInitialized(EventArgs e)
        {
            // The base call raises the Initialized event first; the toolbar state is applied
            // afterwards from ToolbarInitiallyVisible.
            base.OnInitialized(e);
            if (this.ToolbarInitiallyVisible)
            {
                this.ShowToolbar();
            }
            else
            {
                this.HideToolbar();
            }
        }

        /// <summary>
        /// Gets a value indicating whether touchscreen is present.
        /// </summary>
        /// <value>True if touchscreen is present;otherwise false.</value>
        private static bool IsTouchscreenPresent
        {
            get
            {
                // The explicit modes skip detection: OldTouchScreen always counts as no touch and
                // MultiTouch always counts as touch. Any other mode falls through to the device
                // scan.
                if (tablesFormUIMode == QUAVORIX.Core.DataClasses.DbTill.TablesFormUIModes.OldTouchScreen)
                {
                    return false;
                }

                if (tablesFormUIMode == QUAVORIX.Core.DataClasses.DbTill.TablesFormUIModes.MultiTouch)
                {
                    return true;
                }

                // Scans the tablet devices on every read, with no caching, and reports touch as
                // soon as one device of type Touch is found. An empty or null collection means no
                // touch.
                if (Tablet.TabletDevices != null)
                {
                    foreach (var device in Tablet.TabletDevices)
                    {
                        if (((TabletDevice)device).Type == TabletDeviceType.Touch)
                        {
                            return true;
                        }
                    }
                }

                return false;
            }
        }

        #endregion Constructors and initialization routines

        #region Interface ITableSelectionForm implementation

        /// <summary>
        /// Gets or sets the boundaries of the form
        /// </summary>
        /// <value>Form boundaries</value>
        public System.Drawing.Rectangle Bounds
        {
            // Every ITableSelectionForm member in this region forwards to ownerForm, so it reports
            // and changes the Windows Forms container, not the WPF element.
            get { return ownerForm.Bounds; }
            set { ownerForm.Bounds = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating the X position of form
        /// </summary>
        /// <value>Horizontal position of form</value>
        public int Left
        {
            get { return ownerForm.Left; }
            set { ownerForm.Left = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating the Y position of form
        /// </summary>
        /// <value>Vertical position of form</value>
        public int Top
        {
            get { return ownerForm.Top; }
            set { ownerForm.Top = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating the visible state of form
        /// </summary>
        /// <value>Visible of form</value>
        public bool Visible
        {
            get { return ownerForm.Visible; }
            set { ownerForm.Visible = value; }
        }

        /// <summary>
        /// Hides the form from the screen
        /// </summary>
        public void Hide()
        {
            ownerForm.Hide();
        }

        /// <summary>
        /// Displays the form on the screen
        /// </summary>
        public void Show()
        {
            ownerForm.Show();
        }

        /// <summary>
        /// Displays the form as modal dialog
        /// </summary>
        /// <returns>Modal dialog result</returns>
        public DialogResult ShowDialog()
        {
            // Blocks until a DialogResult is assigned to ownerForm; tablePanel_Click assigns OK
            // and btnExit_Click assigns Cancel, and either one closes the modal form.
            return ownerForm.ShowDialog();
        }

        /// <summary>
        /// Sets value indicating online state
        /// </summary>
        public bool Online
        {
            set
            {
                // The label is updated only when the value actually changes, so repeating the same
                // value costs nothing.
                if (value != this.online)
                {
                    this.online = value;
                    this.OfflineStatusChanged();
                }
            }
        }

        /// <summary>
        /// Sets value indicating P2P online state
        /// </summary>
        public bool P2POnline
        {
            set
            {
                // Lifted comparison between bool and bool?, so the first assignment of either true
                // or false differs from the initial null.
                if (value != this.p2pOnline)
                {
                    this.p2pOnline = value;
                    this.OfflineStatusChanged();
                }
            }
        }

        /// <summary>
        /// Executed when offline status of P2P or DB changes
        /// </summary>
        private void OfflineStatusChanged()
        {
            // Shows the label when the database is offline or the P2P state is known to be
            // offline. A null P2P state counts as online here.
            if (!this.online || (this.p2pOnline.HasValue && !this.p2pOnline.Value))
            {
                UIUtilities.set_Visible(this.lblOffline, true);
                // Wording table: database offline with P2P online or unknown gives "DB Offline";
                // database online with P2P offline gives "P2P Offline"; both offline gives the
                // general "Offline".
                if (!this.online && (!this.p2pOnline.HasValue || this.p2pOnline.Value))
                {
                    this.lblOffline.Text = Translation.Trl.T("DB Offline");
                }
                else if (this.p2pOnline.HasValue && !this.p2pOnline.Value && this.online)
                {
                    this.lblOffline.Text = Translation.Trl.T("P2P Offline");
                }
                else
                {
                    this.lblOffline.Text = Translation.Trl.T("Offline");
                }
            }
            else
            {
                UIUtilities.set_Visible(this.lblOffline, false);
            }
        }

        /// <summary>
        /// Gets or sets the information about selected table
        /// </summary>
        /// <value>Selected table information</value>
        public SelectTableResult ChosenTable
        {
            get { return chosenTable; }
            set { chosenTable = value; }
        }

        #endregion Interface ITableSelectionForm implementation

        #region Scrollbar access
        /// <summary>
        /// Raises PropertyChanged on every set, even when the value is the same, so bindings in the
        /// markup always re-read it.
        /// </summary>
        public double ScrollbarWidth
        {
            get
            {
                return scrollbarWidth;
            }
            set
            {
                scrollbarWidth = value;
                OnPropertyChanged("ScrollbarWidth");
            }
        }

        public double ScrollbarOpacity
        {
            get
            {
                return scrollbarOpacity;
            }
            set
            {
                scrollbarOpacity = value;
                OnPropertyChanged("ScrollbarOpacity");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(string propertyName)
        {
            // The handler is copied to a local so that an unsubscription between the null check
            // and the call cannot leave a null delegate to invoke.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion

        #region Partial class element: CreateHallsAndTables

        /// <summary>
        /// Sets the list of halls (pages) to be displayed in the form
        /// </summary>
        /// <param name="halls">New page list</param>
        /// <param name="decorativeElements">Decorative elements to be placed into hall panel</param>
        /// <param name="tables">List of tables and tablepanel template to be created</param>
        public void CreateHallsAndTables(DbHall[] halls, DbDecorativeElement[] decorativeElements, List<TableSelectionLogic.TableDisplayStructure> tables)
        {
            // Stops the previous refresh timer so that it cannot tick while the panels and
            // canvases are being replaced; a new timer is started at the end.
            if (this.refreshTimer != null)
            {
                this.refreshTimer.Stop();
                this.refreshTimer = null;
            }

            // Takes the same lock as RefreshTablesVisibility on the shared panel dictionary, so
            // the two never interleave while the dictionary is cleared and refilled.
            lock (TableSelectionLogic.AllTablePanels)
            {
                // Zero means there is no previous hall to restore; otherwise the selected tab's
                // DbHall ID is remembered so the rebuild returns to the same hall.
                int initialHallID = 0;

                // If altready created, retain the current hall
                if (tabHalls.SelectedItem != null)
                {
                    initialHallID = ((DbHall)((TabItem)tabHalls.SelectedItem).Tag).ID;
                }

                // Clear components
                TableSelectionLogic.AllTablePanels.Clear();
                tabHalls.Items.Clear();

                // Create halls
                foreach (DbHall hall in halls)
                {
                    // Create tab page for hall
                    TabItem tablPage = new TabItem();
                    // The DbHall stored in Tag is read back by SetCurrentHall and by the restore
                    // step below.
                    tablPage.Header = hall.Description;
                    tablPage.Tag = hall;
                    tabHalls.Items.Add(tablPage);

                    // Create scroll viewer
                    System.Windows.Controls.ScrollViewer scrollViewer = new System.Windows.Controls.ScrollViewer();
                    scrollViewer.CanContentScroll = true;
                    scrollViewer.VerticalScrollBarVisibility = ScrollBarVisibility.Auto;
                    scrollViewer.HorizontalScrollBarVisibility = ScrollBarVisibility.Auto;
                    // Once loaded, the viewer enlarges the canvas to at least its own size; see
                    // scrollViewer_Loaded.
                    scrollViewer.Loaded += scrollViewer_Loaded;
                    tablPage.Content = scrollViewer;

                    // Create zoom and pan control that contains zoom area
                    ZoomAndPanControl zoomAndPan = new ZoomAndPanControl();
                    zoomAndPan.AnimationDuration = .2;
                    zoomAndPan.IsManipulationEnabled = true;

                    // Double-click zoom is enabled only on touchscreens. With a mouse, zooming
                    // goes through btnZoom_Click and its click-to-zoom mode instead.
                    zoomAndPan.DoubleClickZoomEnabled = IsTouchscreenPresent;
                    // Raised after a click-to-zoom has been done, so that table clicks can be
                    // re-enabled.
                    zoomAndPan.ZoomInClickProcessed += new EventHandler(zoomAndPan_ZoomInClickProcessed);
                    scrollViewer.Content = zoomAndPan;

                    // Create canvas for placing decorations and table panels
                    Canvas canvas = new Canvas();
                    zoomAndPan.Content = canvas;

                    // Initialize lines
                    tableJoinLines.Clear();

                    // Area utilized in canvas calculation
                    double canvasX = 0;
                    double canvasY = 0;

                    // Show background image
                    if (hall.FloorIconID != 0)
                    {
                        ImageSource background = TableSelectionLogic.GetImageByID(hall.FloorIconID);

                        // The viewport is the image's own size in absolute units, so the image
                        // repeats at its natural size; a 64 by 64 image would tile every 64 units.
                        ImageBrush floorBrush = new ImageBrush(background);
                        floorBrush.Viewport = new Rect(0, 0, background.Width, background.Height);
                        floorBrush.ViewportUnits = BrushMappingMode.Absolute;
                        floorBrush.TileMode = TileMode.Tile;

                        canvas.Background = floorBrush;
                    }
                    else
                    {
                        canvas.Background = new SolidColorBrush(Colors.White);
                    }

                    // Create all decorations in hall
                    foreach (QUAVORIX.Core.DataClasses.DbDecorativeElement decoration in decorativeElements)
                    {
                        // Each hall scans the whole decoration list and keeps only its own
                        // elements.
                        if (decoration.HallID == hall.ID)
                        {
                            BitmapSource image;
                            // If an image fails to load, the error is logged and only that
                            // decoration is skipped, so one bad icon does not stop the hall from
                            // being built.
                            try
                            {
                                image = TableSelectionLogic.GetImageByID(decoration.IconID);
                            }
                            catch (Exception x)
                            {
                                Trace.LogException(x, "Error while creating decorative element with ID " + decoration.IconID, false);
                                continue;
                            }

                            // Use rectangle and paint it with tile brush
                            if (image != null && decoration.IsPattern)
                            {
                                // Create rectangle
                                Shapes.Rectangle rect = new Shapes.Rectangle();
                                rect.Width = decoration.Width;
                                rect.Height = decoration.Height;

                                // Create tile brush
                                ImageBrush patternBrush = new ImageBrush(image);
                                patternBrush.Viewport = new Rect(0, 0, image.Width, image.Height);
                                patternBrush.ViewportUnits = BrushMappingMode.Absolute;
                                patternBrush.TileMode = TileMode.Tile;
                                rect.Fill = patternBrush;

                                // Add to canvas
                                canvas.Children.Add(rect);
                                Canvas.SetLeft(rect, decoration.X);
                                Canvas.SetTop(rect, decoration.Y);

                                // Decorations lie below table joins and table panels
                                Panel.SetZIndex(rect, zIndexDecorative);

                                // The extent grows to the decoration's far edge; a decoration at X
                                // = 100 with width 200 makes canvasX at least 300.
                                canvasX = Math.Max(canvasX, decoration.X + decoration.Width);
                                canvasY = Math.Max(canvasY, decoration.Y + decoration.Height);
                            }

                            // Use image whose size is defined on the server
                            else if (image != null)
                            {
                                // Create image
                                Image img = new Image();
                                img.Source = image;

                                // Add to canvas
                                canvas.Children.Add(img);
                                Canvas.SetLeft(img, decoration.X);
                                Canvas.SetTop(img, decoration.Y);

                                // Decorations lie below table joins and table panels
                                Panel.SetZIndex(img, zIndexDecorative);

                                canvasX = Math.Max(canvasX, decoration.X + image.Width);
                                canvasY = Math.Max(canvasY, decoration.Y + image.Height);
                            }
                        }
                    }

                    // Create all tablepanels in hall
                    foreach (TableSelectionLogic.TableDisplayStructure table in tables)
                    {
                        // Check if table belongs to hall
                        if (table.TableData.HallID == hall.ID)
                        {
                            // Bounding rectangle of the table's elements in hall coordinates; it
                            // becomes the panel's position, and everything inside the panel is
                            // measured from its top-left corner.
                            Rect tableBounds = table.Bounds;

                            // Prepare table image structures
                            TablePanel.TableImage[] tableImages = new TablePanel.TableImage[table.TableElements.Count];
                            // TableImage elements are structs, so their fields are assigned in
                            // place through the array index. For example, bounds X = 200 and an
                            // element at X = 230 give an origin X of 30.
                            for (int i = 0; i < table.TableElements.Count; i++)
                            {
                                TableSelectionLogic.TableDisplayStructure.TableElement element = table.TableElements[i];

                                tableImages[i].Origin.X = element.X - tableBounds.X;
                                tableImages[i].Origin.Y = element.Y - tableBounds.Y;
                                tableImages[i].Size = new Size(element.Width, element.Height);
                                tableImages[i].Image = TableSelectionLogic.GetImageByID(element.ImageID);
                            }

                            // Create tablepanel
                            TablePanel tablePanel;
                            try
                            {
                                // If the panel cannot be built, the error is logged and the table
                                // is skipped, so it never enters AllTablePanels and never receives
                                // clicks or refreshes.
                                tablePanel = new TablePanel(tableImages, 3d, 1.5);
                            }
                            catch (Exception x)
                            {
                                Trace.LogException(x, "Error while creating table panel for table with code " + table.TableData.Code, false);
                                continue;
                            }

                            // Set to tag
                            tablePanel.TableData = new TableDisplayDataContainer(table.TableData, hall.NotServedTableTimeout);
                            tablePanel.HallData = hall;

                            // Show tablepanel on canvas
                            canvas.Children.Add(tablePanel);

                            Canvas.SetLeft(tablePanel, tableBounds.X);
                            Canvas.SetTop(tablePanel, tableBounds.Y);
                            Panel.SetZIndex(tablePanel, zIndexTablePanels);

                            // Moves text positions from hall coordinates to panel coordinates.
                            // Only positive values are shifted, so 0 still marks the default
                            // position handled below. The DbTableText objects are changed in
                            // place, so each call expects their coordinates to still be in hall
                            // space.
                            foreach (DbTableText text in table.TableTexts)
                            {
                                if (text.X > 0)
                                {
                                    text.X -= (int)tableBounds.X;
                                }
                                if (text.Y > 0)
                                {
                                    text.Y -= (int)tableBounds.Y;
                                }
                            }

                            // Add to global list
                            TableSelectionLogic.AllTablePanels.Add(table.TableData.ID, tablePanel);

                            // Add text elements
                            const int MAX_Y = int.MaxValue;
                            const int MAX_X = int.MaxValue;
                            int leftmostPosX = MAX_X;
                            int leftmostPosY = MAX_Y;

                            // Look, if there is table text at 0/0 (default position). In this case push down all other texts.
                            foreach (DbTableText text in table.TableTexts)
                            {
                                if (text.TextType == DbTableText.TableTextTypes.TableNumber)
                                {
                                    leftmostPosX = text.X;
                                    leftmostPosY = text.Y;
                                    break;
                                }
                            }

                            // In case that no table code has been found, set it to the top-left corner of structure
                            if (leftmostPosX == MAX_X)
                            {
                                foreach (TableSelectionLogic.TableDisplayStructure.TableElement element in table.TableElements)
                                {
                                    int X = (int)(element.X - table.Bounds.X);
                                    int Y = (int)(element.Y - table.Bounds.Y);

                                    if (Y < leftmostPosY)
                                    {
                                        leftmostPosY = Y;
                                        leftmostPosX = X;
                                    }
                                    else if (Y == leftmostPosY)
                                    {
                                        if (X < leftmostPosX)
                                        {
                                            leftmostPosX = X;
                                        }
                                    }
                                }
                            }

                            // First, insert table code under

                            OutlinedText tableCodeText = tablePanel.AddText(leftmostPosX, leftmostPosY, (int)DbTableText.TableTextTypes.TableNumber);
                            tableCodeText.FillBrush = new LinearGradientBrush(Colors.Red, Colors.Yellow, 90);
                            tableCodeText.StrokeBrush = new SolidColorBrush(Colors.Black);
                            tableCodeText.StrokeThickness = 1.5;
                            tableCodeText.FontSize = 30;
                            tableCodeText.FontWeight = FontWeights.Black;

                            // Calculate position of next text element
                            leftmostPosY += (int)tableCodeText.FontSize;

                            // Add other table texts
                            foreach (DbTableText text in table.TableTexts)
                            {
                                // The TableNumber text was already drawn as the code above, so it
                                // is skipped here and not added twice.
                                if (text.TextType != DbTableText.TableTextTypes.TableNumber)
                                {
                                    // A text at (0,0) is stacked under the previous line. A text
                                    // with its own position becomes the new anchor, so later
                                    // default texts stack under it. For example, a code at (0,10),
                                    // then a default text at (0,40), and with size 20 the next one
                                    // at (0,60).
                                    if (text.X == 0 && text.Y == 0)
                                    {
                                        text.X = leftmostPosX;
                                        text.Y = leftmostPosY;
                                    }
                                    else
                                    {
                                        leftmostPosX = text.X;
                                        leftmostPosY = text.Y;
                                    }

                                    OutlinedText textItem = tablePanel.AddText(text.X, text.Y, (int)text.TextType);
                                    leftmostPosY += (int)textItem.FontSize;
                                }
                            }

                            // Every panel that was created successfully shares one click handler.
                            tablePanel.Click += tablePanel_Click;

                            // Small hack enforcing size of table panel to be fully evaluated. Otherwise even the Finished
                            // event doesn't provide the valid size yet.
                            ForceLayoutCalculation(tablePanel);

                            // Adjust dimensions of canvas
                            canvasX = Math.Max(canvasX, tableBounds.X + tablePanel.ActualWidth);
                            canvasY = Math.Max(canvasY, tableBounds.Y + tablePanel.ActualHeight);
                        }
                    }

                    // Because of bleeding of table shadows, add 5 units to the size of canvas
                    canvas.Width = canvasX + 5;
                    canvas.Height = canvasY + 5;
                }

                // Switch hall if necessary
                if (initialHallID > 0)
                {
                    this.SetCurrentHall(initialHallID);
                }
            }

            // Create timer which will recheck the state of tables on displayed halls
            this.refreshTimer = new DispatcherTimer(DispatcherPriority.ApplicationIdle);
            this.refreshTimer.Tick += new EventHandler(refreshTimer_Tick);
            this.refreshTimer.Interval = TimeSpan.FromSeconds(5);
            this.refreshTimer.Start();
        }

        /// <summary>
        /// Measures with unlimited space and then arranges at the desired size, so ActualWidth and
        /// ActualHeight are valid at once. It is used for table panels and for the table code text.
        /// </summary>
        public void ForceLayoutCalculation(UIElement control)
        {
            control.Measure(new Size(Double.PositiveInfinity, Double.PositiveInfinity));
            control.Arrange(new Rect(control.DesiredSize));
        }

        #region ScrollViewer - code to set canvas region to the size of scroller to enable scrollbars

        /// <summary>
        /// Called when [loaded] of scroll viewer
        /// </summary>
        /// <param name="sender">Sender of event</param>
        /// <param name="e">Event arguments</param>
        private void scrollViewer_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            // Get scrolled object
            System.Windows.Controls.ScrollViewer viewer = (System.Windows.Controls.ScrollViewer)sender;
            // Relies on the ScrollViewer, ZoomAndPanControl and Canvas nesting built in
            // CreateHallsAndTables; a different content type throws InvalidCastException.
            Canvas content = (Canvas)((ZoomAndPanControl)viewer.Content).Content;

            // Size of scroller area
            if (viewer.ActualWidth > content.Width)
            {
                content.Width = viewer.ActualWidth;
            }

            if (viewer.ActualHeight > content.ActualHeight)
            {
                content.Height = viewer.ActualHeight;
            }
        }

        #endregion

        #endregion

        #region Partial class element: SetCurrentHall

        /// <summary>
        /// Sets the display page of the form
        /// </summary>
        /// <param name="hallID">New display hall</param>
        public void SetCurrentHall(int hallID)
        {
            // Linear search by hall ID in tab order that stops at the first match; an unknown ID
            // leaves the selection unchanged.
            foreach (TabItem item in this.tabHalls.Items)
            {
                if (((DbHall)item.Tag).ID == hallID)
                {
                    this.tabHalls.SelectedItem = item;
                    break;
                }
            }
        }

        #endregion

        #region Partial class element: SetHallButtonsVisible

        /// <summary>
        /// Sets the visibility of hall buttons
        /// </summary>
        /// <param name="visible">If true, the hall buttons are visible</param>
        public void SetHallButtonsVisible(bool visible)
        {
            // Items that are not TabItem are skipped, so only hall tabs are shown or hidden.
            for (int i = 0; i < this.tabHalls.Items.Count; i++)
            {
                TabItem tabPage = this.tabHalls.Items[i] as TabItem;
                if (tabPage != null)
                {
                    UIUtilities.set_Visible(tabPage, visible);
                }
            }
        }

        #endregion

        #region Partial class element: SetText

        /// <summary>
        /// Sets the text for the operation
        /// </summary>
        /// <param name="text">New text to be displayed on the form</param>
        public void SetText(string text)
        {
            this.lblMessages.Text = text;
        }

        #endregion

        #region - Code to manage refresh of tables after some time

        /// <summary>
        /// Returns the canvas of the tab
        /// </summary>
        /// <param name="tab">Tab</param>
        /// <returns>Return tabcanvas</returns>
        private Canvas GetTabCanvas(TabItem tab)
        {
            // Follows the Content chain from the tab down until a Canvas is found. For a hall tab
            // this goes TabItem, then ScrollViewer, then ZoomAndPanControl, then Canvas. A null
            // tab or null content returns null, and a content that is not a ContentControl throws
            // InvalidCastException.
            ContentControl control = tab;

            while (true)
            {
                if (control == null)
                {
                    return null;
                }

                if (control.Content is Canvas)
                {
                    return (Canvas)control.Content;
                }

                control = (ContentControl)control.Content;
            }
        }

        /// <summary>
        /// Refreshes the tables of the displayed hall.
        /// </summary>
        /// <param name="sender">Sender of event</param>
        /// <param name="e">Event arguments</param>
        private void refreshTimer_Tick(object sender, EventArgs e)
        {
            // A form that is not visible skips the refresh completely; it resumes once the form is
            // visible again.
            if (!this.IsVisible)
            {
                return;
            }

            TabItem selectedTab = (TabItem)this.tabHalls.SelectedItem;
            // Only the selected hall is refreshed on each tick; RefreshAllSuspendedTables covers
            // the panels of every hall.
            Canvas canvas = this.GetTabCanvas(selectedTab);

            if (canvas == null)
            {
                Trace.TrcFull("Cannot refresh tables because Table Page canvas is not available.");
                return;
            }

            // An index loop rather than foreach, because RefreshTableProperties can add or remove
            // join lines in this same Children collection, which would invalidate an enumerator.
            for (int childCount = 0; childCount < canvas.Children.Count; childCount++)
            {
                TablePanel tablePanel = canvas.Children[childCount] as TablePanel;
                if (tablePanel != null)
                {
                    RefreshTableProperties(tablePanel);
                }
            }
        }

        #endregion

        #region - Code to recreate STC tablepanel architecture

        /// <summary>
        /// Event executed on click over TablePanel object. Handler translates data from TablePanel into STC model and invokes corresponding code or calls STC
        /// action (in case that this form is in non-overview mode).
        /// </summary>
        /// <param name="sender">Sender of event</param>
        private void tablePanel_Click(object sender, EventArgs e1)
        {
            // Order of steps: custom hook, then the hidden and permission checks, then choosing
            // the bill number, then dispatch on CurrentMode, and finally closing the form.
            TablePanel tablePanel = (TablePanel)sender;

            // Check with possible delegate suspension
            bool isHandled = false;
            bool closeForm = false;
            // The hook can fully take over the click with isHandled, and can ask for the dialog to
            // close with closeForm.
            if (TableSelectionLogic.OnTablesFormTableClick != null)
            {
                TableSelectionLogic.OnTablesFormTableClick(tablePanel, out isHandled, out closeForm);
            }

            // If event has been handled by custom delegate, skip the rest
            if (isHandled)
            {
                if (closeForm)
                {
                    this.ownerForm.DialogResult = DialogResult.OK;
                }

                return;
            }

            TableDisplayDataContainer tableData = TableSelectionInterface.GetTableData(tablePanel);
            Trace.Trc("Table pressed ID: {0}", tableData.TableData.ID);

            // Default to standard action
            SelectTableResult result = new SelectTableResult { TableID = tableData.TableData.ID, BillNumber = 0 };

            // Check whether the table can be selected
            TableStatus statusCode;
            // Clicks on tables that are hidden in the current mode are ignored. The status code is
            // filled by the same call and checked next.
            if (TableSelectionLogic.TableHidden(tableData, out statusCode))
            {
                return;
            }

            if (statusCode == TableStatus.NotPermitted)
            {
                TableSelectionLogic.MessageBox(new MessageBoxParameters(Trl.T("You are not allowed to work on this table"), MessageBoxParameters.Icons.Error));
                return;
            }

            // Add-bill mode picks the next free bill number, for example MaxBillNum 2 gives bill
            // 3. It resets the mode to Normal before the dispatch below, so the click then falls
            // through to the end-of-form branch and returns the new bill as the chosen table.
            if (TableSelectionLogic.CurrentMode == TableSelectionLogic.SelectionModes.AddTableBill)
            {
                result.BillNumber = tableData.MaxBillNum + 1;
                TableSelectionLogic.CurrentMode = TableSelectionLogic.SelectionModes.Normal;
                SetHiglightedButton(null);
            }
            else
            {
                // A result of 0 or less means no bill was chosen, and the click is dropped without
                // changing the mode.
                int billNumber = TableSelectionLogic.SelectTableBill(tableData);
                if (billNumber <= 0)
                {
                    return;
                }

                result.BillNumber = billNumber;
            }
            #region Assign Table to Operator

            // Exactly one branch runs for the current mode. In Normal mode the final branch runs
            // only outside overview mode; in overview mode a Normal click does nothing more here.
            if (TableSelectionLogic.CurrentMode == TableSelectionLogic.SelectionModes.AssignTableToOperator)
            {
                TableSelectionLogic.AssignTableToOperators(result);
            }

            #endregion
            #region Assign Table to TableGroup

            else if (TableSelectionLogic.CurrentMode == TableSelectionLogic.SelectionModes.AssignTableToTableGroup)
            {
                TableSelectionLogic.AssignTableToTableGroup(result);
            }

            #endregion
            #region Transfer ownership

            else if (TableSelectionLogic.CurrentMode == TableSelectionLogic.SelectionModes.TransferTableOwnership)
            {
                TableSelectionLogic.TransferTableOwnership(result);
            }

            #endregion
            #region Move Bill

            else if (TableSelectionLogic.CurrentMode == TableSelectionLogic.SelectionModes.SelectMoveSourceBill)
            {
                TableSelectionLogic.SetBillMoveSource(result);
            }
            else if (TableSelectionLogic.CurrentMode == TableSelectionLogic.SelectionModes.SelectMoveDestinationBill)
            {
                TableSelectionLogic.PerformMoveBill(result);
            }

            #endregion
            #region Join tables

            else if (TableSelectionLogic.CurrentMode == TableSelectionLogic.SelectionModes.SelectJoinSourceTable)
            {
                TableSelectionLogic.SetTableJoinSource(result);
            }
            else if (TableSelectionLogic.CurrentMode == TableSelectionLogic.SelectionModes.SelectJoinDestinationTable)
            {
                TableSelectionLogic.PerformJoinTables(result);
            }

            #endregion
            #region Reserve table

            else if (TableSelectionLogic.CurrentMode == TableSelectionLogic.SelectionModes.ReserveTable)
            {
                TableSelectionLogic.DoSetTableReservation(result, false);
            }
            else if (TableSelectionLogic.CurrentMode == TableSelectionLogic.SelectionModes.ReserveTableAskDescription)
            {
                TableSelectionLogic.DoSetTableReservation(result, true);
            }

            #endregion
            #region End of form

            else if (!TableSelectionLogic.OverviewMode)
            {
                // Setting DialogResult closes the modal form, and ShowDialog returns OK to the
                // caller, who reads ChosenTable.
                this.ChosenTable = result;

                this.ownerForm.DialogResult = DialogResult.OK;
                if (IsTouchscreenPresent)
                {
                    this.HideToolbar();
                }
            }

            #endregion

            // Reached only when the hook set closeForm without handling the click, so the mode
            // action above runs first and the form then closes with OK.
            if (closeForm)
            {
                this.ownerForm.DialogResult = DialogResult.OK;
            }
        }

        #endregion

        #region - Code to manage settings of tablepanels

        /// <summary>
        /// Refreshes all suspended tables
        /// </summary>
        public void RefreshAllSuspendedTables()
        {
            // Refreshes the panels of every hall, unlike refreshTimer_Tick, which covers only the
            // selected hall.
            foreach (TablePanel tablePanel in TableSelectionLogic.AllTablePanels.Values)
            {
                this.RefreshTableProperties(tablePanel);
            }
        }

        /// <summary>
        /// Refreshes the state of the tables panel
        /// </summary>
        /// <param name="tablePanel">Panel to refreshed</param>
        private void RefreshTableProperties(TablePanel tablePanel)
        {
            // The refresh applies border colours, status flags, texts and join lines in that
            // order, and the customisation hook runs last so it can override any of them.
            TableDisplayDataContainer tableData = TableSelectionInterface.GetTableData(tablePanel);

            // Custom delegate behaviour for customizing behaviour of borders
            Color strokeColor;
            Color fillColor;
            // The hall is passed in too, so the colours can depend on hall settings as well as on
            // the table's state.
            TableSelectionLogic.GetTableBorderColor((DbHall)tablePanel.HallData, tableData, out strokeColor, out fillColor);

            tablePanel.BorderStroke = new SolidColorBrush(strokeColor);
            tablePanel.BorderFill = new SolidColorBrush(fillColor);
            tablePanel.PreprintDone = tableData.PreprintDone();
            tablePanel.HasPendingPrintjob = tableData.HasPendingPrintjob();
            tablePanel.ClosingToBeConfirmed = tableData.ClosingToBeConfirmed();
            tablePanel.CourseToServe = tableData.CourseToServe();

            foreach (object child in tablePanel.Children)
            {
                OutlinedText textBox = child as OutlinedText;
                if (textBox != null)
                {
                    // Each text's Tag must hold its table text type; a Tag of another type makes
                    // this cast throw.
                    DbTableText.TableTextTypes type = (DbTableText.TableTextTypes)textBox.Tag;
                    textBox.Text = TableSelectionLogic.GetTableText(type, tableData);

                    // When the table code text is rendered for the first time, its position and size set the icons panel position.
                    if (!tablePanel.IconsPanelPositionSet && type == DbTableText.TableTextTypes.TableNumber)
                    {
                        ForceLayoutCalculation(textBox);
                        tablePanel.SetIconsPanelPosition(textBox);
                    }
                }
            }

            // Join lines are updated after the texts, on every refresh, so a new join or split
            // shows within one timer interval.
            this.ManageTableJoinLines(tablePanel);

            if (TableSelectionLogic.OnCustomiseTablePanel != null)
            {
                TableSelectionLogic.OnCustomiseTablePanel(tablePanel);
            }
        }

        /// <summary>
        /// Manages the table to table join lines
        /// </summary>
        /// <param name="tablePanel">Panel to be examine for join lines</param>
        private void ManageTableJoinLines(TablePanel tablePanel)
        {
            // The panel's Parent must be the hall canvas, because join lines are added to it and
            // removed from it.
            TableDisplayDataContainer tableData = (TableDisplayDataContainer)tablePanel.TableData;
            int tableID = tableData.TableData.ID;
            Canvas canvas = (Canvas)tablePanel.Parent;

            // No master? Simply remove line for this table (if there)
            if (tableData.JoinMasterTableID == 0)
            {
                Line line;

                if (this.tableJoinLines.TryGetValue(tableID, out line))
                {
                    canvas.Children.Remove(line);
                    this.tableJoinLines.Remove(tableID);
                }
            }

            // On master - examine existence of join line
            else
            {
                ITablePanel masterPanel;

                // A line is drawn only when the master panel exists and is in the same hall.
                // Otherwise an existing line for this table is left unchanged.
                if (TableSelectionLogic.AllTablePanels.TryGetValue(tableData.JoinMasterTableID, out masterPanel) && ((DbHall)masterPanel.HallData).ID == ((DbHall)tablePanel.HallData).ID)
                {
                    Point p1 = ((TablePanel)masterPanel).CenterPoint;
                    Point p2 = tablePanel.CenterPoint;

                    Line line;
                    // The line is created once per joined table and then reused, and its endpoints
                    // are recomputed on every refresh.
                    if (!this.tableJoinLines.TryGetValue(tableID, out line))
                    {
                        line = new Line();
                        line.Stroke = Brushes.RosyBrown;
                        line.StrokeThickness = 2;
                        // Dash values are multiples of the stroke thickness, so with thickness 2
                        // the pattern is a 6 dash, 2 gap, 2 dot and 2 gap.
                        line.StrokeDashArray = new DoubleCollection(new double[] { 3, 1, 1, 1 });

                        canvas.Children.Add(line);
                        Panel.SetZIndex(line, zIndexTableJoins);

                        this.tableJoinLines.Add(tableID, line);
                    }

                    line.X1 = p1.X;
                    line.Y1 = p1.Y;
                    line.X2 = p2.X;
                    line.Y2 = p2.Y;
                }
            }
        }

        #endregion

        #region - Code to hide non-relevant tables depending on form mode

        /// <summary>
        /// Iterate over all tablepanel and set the visibility state to approriate pages and tables
        /// </summary>
        public void RefreshTablesVisibility()
        {
            // Called after every mode toggle, so the filtering reflects the new CurrentMode. It
            // covers the panels of all halls under the shared lock.
            lock (TableSelectionLogic.AllTablePanels)
            {
                foreach (TablePanel currentPanel in TableSelectionLogic.AllTablePanels.Values)
                {
                    // If table should be displayed
                    bool isHidden = TableSelectionLogic.TableHidden(currentPanel);

                    UIUtilities.set_Visible(currentPanel, !isHidden);

                    // Process connecting line from tablepanel
                    TableDisplayDataContainer tableData = (TableDisplayDataContainer)currentPanel.TableData;
                    Line connectingLine;

                    // The line is keyed by the joined table, so it follows that table's
                    // visibility, not the master's.
                    if (this.tableJoinLines.TryGetValue(tableData.TableData.ID, out connectingLine))
                    {
                        UIUtilities.set_Visible(connectingLine, !isHidden);
                    }

                    // The hook runs after the default visibility is set, so it can change the
                    // visibility of any panel.
                    if (TableSelectionLogic.OnOverrideTablePanelVisibility != null)
                    {
                        TableSelectionLogic.OnOverrideTablePanelVisibility(currentPanel);
                    }
                }
            }
        }

        #endregion

        #region - Code to manage the form mode (overview, etc.)

        /// <summary>
        /// Sets the buttons permissions.
        /// </summary>
        /// <param name="permMoveTableBill">If set to true, also the move bill button is available; otherwise is hidden.</param>
        /// <param name="permAddTableBill">If set to true, also the add bill button is available; otherwise is hidden.</param>
        /// <param name="permJoinTables">If set to true, also the join tables button is available; otherwise is hidden.</param>
        /// <param name="permAssignOperator">If set to true, also the assign table to operator button is available; otherwise they are hidden.</param>
        /// <param name="permAssignGroup">If set to true, also the assign table to group button is available; otherwise they are hidden.</param>
        /// <param name="permLockTable">If set to true, also the lock table button is available; otherwise they are hidden.</param>
        /// <param name="permLockTableWithText">If set to true, also the lock table with text button is available; otherwise they are hidden.</param>
        /// <param name="permTransferTableOwnership">If set to true, also the transfer ownership button is available; otherwise is hidden.</param>
        public void SetButtonsPermissions(
            bool permMoveTableBill,
            bool permAddTableBill,
            bool permJoinTables,
            bool permAssignOperator,
            bool permAssignGroup,
            bool permLockTable,
            bool permLockTableWithText,
            bool permTransferTableOwnership)
        {
            // Each flag sets IsEnabled, so a button without permission stays in the toolbar but is
            // disabled.
            this.btnMoveBill.IsEnabled = permMoveTableBill;
            this.btnAddBill.IsEnabled = permAddTableBill;
            this.btnJoinTables.IsEnabled = permJoinTables;
            this.btnAssignTableToOperator.IsEnabled = permAssignOperator;
            this.btnAssignTableToGroup.IsEnabled = permAssignGroup;
            this.btnLockTable.IsEnabled = permLockTable;
            this.btnLockTableAskDescription.IsEnabled = permLockTableWithText;
            this.btnTransferTableOwnership.IsEnabled = permTransferTableOwnership;

            // The toolbar state is applied again from ToolbarInitiallyVisible each time
            // permissions are set.
            if (this.ToolbarInitiallyVisible)
            {
                this.ShowToolbar();
            }
            else
            {
                this.HideToolbar();
            }
        }

        /// <summary>
        /// Hides or shows all operative buttons.
        /// </summary>
        /// <param name="hide">If set to <c>true</c> the buttons are hidden; otherwise shown</param>
        public void ShowHideOperativeButtons(bool hide)
        {
            // The foreach casts every toolbar child to PosButton, so any other element in
            // panelToolbar throws InvalidCastException. Zoom and Exit always keep their
            // visibility.
            foreach (PosButton child in this.panelToolbar.Children)
            {
                if (child != this.btnZoom && child != this.btnExit)
                {
                    // Collapsed rather than Hidden, so the buttons that stay close up the gaps
                    // left by the hidden ones.
                    child.Visibility = hide ? Visibility.Collapsed : Visibility.Visible;
                }
            }
        }
        #endregion

        #region Control toolbar visibility

        /// <summary>
        /// Called when [click] of control button which shows/hides the toolbars.
        /// </summary>
        /// <param name="sender">Sender of event</param>
        /// <param name="e">Event arguments</param>
        private void btnToolsExpander_OnClick(object sender, RoutedEventArgs e)
        {
            // Uses the column's real width rather than a stored flag; below 1 unit the toolbar
            // counts as collapsed, so each click toggles it.
            if (this.columnToolbar.ActualWidth < 1.0)
            {
                this.ShowToolbar();
            }
            else
            {
                this.HideToolbar();
            }
        }

        /// <summary>
        /// Hides the toolbar
        /// </summary>
        private void HideToolbar()
        {
            // A zero-width column and a hidden panel together remove the toolbar, and the expander
            // icon switches to the expand glyph taken from the LayoutGrid resources.
            this.columnToolbar.Width = new GridLength(0);
            UIUtilities.set_Visible(this.panelToolbar, false);
            this.vbToolsExpander.Child = this.LayoutGrid.Resources["imgExpandToolbar"] as System.Windows.Controls.Canvas;
        }

        /// <summary>
        /// Shows the toolbar
        /// </summary>
        private void ShowToolbar()
        {
            // A 10-star width shares the space in proportion to the grid's other star columns, not
            // as a fixed size.
            this.columnToolbar.Width = new GridLength(10, GridUnitType.Star);
            UIUtilities.set_Visible(this.panelToolbar, true);
            this.vbToolsExpander.Child = this.LayoutGrid.Resources["imgCollapseToolbar"] as System.Windows.Controls.Canvas;
        }

        #endregion

        #region Event Handlers

        private void btnZoom_Click(object sender, RoutedEventArgs e)
        {
            Trace.Trc("Tables screen KEY: zoom");
            TabItem SelectedTab = this.tabHalls.SelectedItem as TabItem;
            if (SelectedTab != null)
            {
                // Relies on the tab holding a ScrollViewer with a ZoomAndPanControl as its
                // content, as built in CreateHallsAndTables.
                ZoomAndPanControl zoomAndPan = (ZoomAndPanControl)(((ScrollViewer)SelectedTab.Content).Content);

                // At scale 1 the button fits the whole hall to the view; at any other scale it
                // returns to scale 1 at offset (0,0).
                if (zoomAndPan.ContentScale.IsCloseTo(1.0))
                {
                    zoomAndPan.ScaleToFit();

                    // When fitting really changed the scale on a mouse setup, table clicks are
                    // switched off and click-to-zoom is armed, so the next click zooms in instead
                    // of choosing a table.
                    if (!zoomAndPan.ContentScale.IsCloseTo(1.0) && !IsTouchscreenPresent)
                    {
                        this.EnableDisableTableMouseEvents(false);
                        zoomAndPan.ClickToZoomIn = true;
                    }
                }
                else
                {
                    zoomAndPan.ContentScale = 1;
                    zoomAndPan.ContentOffsetX = 0;
                    zoomAndPan.ContentOffsetY = 0;

                    if (!IsTouchscreenPresent)
                    {
                        this.EnableDisableTableMouseEvents(true);
                    }
                }
            }
        }

        private void zoomAndPan_ZoomInClickProcessed(object sender, EventArgs e)
        {
            // Table clicks are switched back on once the click-to-zoom has happened.
            this.EnableDisableTableMouseEvents(true);
        }


        private void tabHalls_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The tab being left goes back to scale 1, and on mouse setups table clicks are
            // restored, because the disabled state applies to panels in every hall.
            if (e.RemovedItems.Count == 1)
            {
                TabItem LeavingTab = e.RemovedItems[0] as TabItem;
                if (LeavingTab != null)
                {
                    ZoomAndPanControl zoomAndPan = (ZoomAndPanControl)(((ScrollViewer)LeavingTab.Content).Content);

                    if (!zoomAndPan.ContentScale.IsCloseTo(1.0))
                    {
                        zoomAndPan.ContentScale = 1;
                        zoomAndPan.ContentOffsetX = 0;
                        zoomAndPan.ContentOffsetY = 0;

                        if (!IsTouchscreenPresent)
                        {
                            this.EnableDisableTableMouseEvents(true);
                        }
                    }
                }
            }
        }

        private void EnableDisableTableMouseEvents(bool enable)
        {
            // Covers the panels of all halls. The values are cast to TablePanel, so each entry in
            // the shared dictionary must be a TablePanel.
            foreach (ITablePanel panel in TableSelectionLogic.AllTablePanels.Values)
            {
                ((TablePanel)panel).MouseEventsDisabled = !enable;
            }
        }

        private void btnAddBill_Click(object sender, RoutedEventArgs e)
        {
            Trace.Trc("Tables screen KEY: Add bill");
            // All mode buttons follow the same pattern: pressing the active mode's button returns
            // to Normal and clears the highlight, and any other press switches to that mode and
            // highlights the button. Visibility is then refreshed for the new mode.
            if (TableSelectionLogic.CurrentMode == TableSelectionLogic.SelectionModes.AddTableBill)
            {
                this.SetHiglightedButton(null);
                TableSelectionLogic.CurrentMode = TableSelectionLogic.SelectionModes.Normal;
            }
            else
            {
                this.SetHiglightedButton(this.btnAddBill);
                TableSelectionLogic.CurrentMode = TableSelectionLogic.SelectionModes.AddTableBill;
            }

            this.RefreshTablesVisibility();
        }

        private void btnLockTableAskDescription_Click(object sender, RoutedEventArgs e)
        {
            Trace.Trc("Tables screen KEY: Reserve table ask description");
            // The same toggle pattern as the add-bill button, for reservations that ask for a
            // description.
            if (TableSelectionLogic.CurrentMode == TableSelectionLogic.SelectionModes.ReserveTableAskDescription)
            {
                this.SetHiglightedButton(null);
                TableSelectionLogic.CurrentMode = TableSelectionLogic.SelectionModes.Normal;
            }
            else
            {
                this.SetHiglightedButton(this.btnLockTableAskDescription);
                TableSelectionLogic.CurrentMode = TableSelectionLogic.SelectionModes.ReserveTableAskDescription;
            }

            this.RefreshTablesVisibility();
        }

        private void btnLockTable_Click(object sender, RoutedEventArgs e)
        {
            Trace.Trc("Tables screen KEY: Reserve table");
            // The same toggle pattern, for reservations without a description.
            if (TableSelectionLogic.CurrentMode == TableSelectionLogic.SelectionModes.ReserveTable)
            {
                this.SetHiglightedButton(null);
                TableSelectionLogic.CurrentMode = TableSelectionLogic.SelectionModes.Normal;
            }
            else
            {
                this.SetHiglightedButton(this.btnLockTable);
                TableSelectionLogic.CurrentMode = TableSelectionLogic.SelectionModes.ReserveTable;
            }

            this.RefreshTablesVisibility();
        }

        private void btnTransferTableOwnership_Click(object sender, RoutedEventArgs e)
        {
            Trace.Trc("Tables screen KEY: Transfer table ownership");
            // The same toggle pattern, for transferring table ownership.
            if (TableSelectionLogic.CurrentMode == TableSelectionLogic.SelectionModes.TransferTableOwnership)
            {
                this.SetHiglightedButton(null);
                TableSelectionLogic.CurrentMode = TableSelectionLogic.SelectionModes.Normal;
            }
            else
            {
                this.SetHiglightedButton(this.btnTransferTableOwnership);
                TableSelectionLogic.CurrentMode = TableSelectionLogic.SelectionModes.TransferTableOwnership;
            }

            this.RefreshTablesVisibility();
        }

        private void btnMoveBill_Click(object sender, RoutedEventArgs e)
        {
            Trace.Trc("Tables screen KEY: Move bill");
            // Both the source and the destination step count as the move mode being active, so
            // pressing the button during either step cancels the move.
            if (TableSelectionLogic.CurrentMode == TableSelectionLogic.SelectionModes.SelectMoveSourceBill
                || TableSelectionLogic.CurrentMode == TableSelectionLogic.SelectionModes.SelectMoveDestinationBill)
            {
                this.SetHiglightedButton(null);
                TableSelectionLogic.CurrentMode = TableSelectionLogic.SelectionModes.Normal;
                Trace.Trc("Move bill canceled");
            }
            else
            {
                this.SetHiglightedButton(this.btnMoveBill);
                TableSelectionLogic.CurrentMode = TableSelectionLogic.SelectionModes.SelectMoveSourceBill;
                Trace.Trc("Move bill start");
            }

            // The stored move or join source is cleared on both start and cancel, so a new
            // operation never uses a source left over from an earlier one.
            TableSelectionLogic.ResetTableMoveJoinSource();
            this.RefreshTablesVisibility();
        }

        private void btnJoinTables_Click(object sender, RoutedEventArgs e)
        {
            Trace.Trc("Tables screen KEY: Join tables");
            // Both join steps count as active, the same as for moving a bill.
            if (TableSelectionLogic.CurrentMode == TableSelectionLogic.SelectionModes.SelectJoinSourceTable
                || TableSelectionLogic.CurrentMode == TableSelectionLogic.SelectionModes.SelectJoinDestinationTable)
            {
                this.SetHiglightedButton(null);
                TableSelectionLogic.CurrentMode = TableSelectionLogic.SelectionModes.Normal;
            }
            else
            {
                this.SetHiglightedButton(this.btnJoinTables);
                TableSelectionLogic.CurrentMode = TableSelectionLogic.SelectionModes.SelectJoinSourceTable;
            }

            TableSelectionLogic.ResetTableMoveJoinSource();
            this.RefreshTablesVisibility();
        }

        private void btnAssignTableToOperator_Click(object sender, RoutedEventArgs e)
        {
            Trace.Trc("Tables screen KEY: Assign table to operator");
            // The same toggle pattern, for assigning a table to an operator.
            if (TableSelectionLogic.CurrentMode == TableSelectionLogic.SelectionModes.AssignTableToOperator)
            {
                this.SetHiglightedButton(null);
                TableSelectionLogic.CurrentMode = TableSelectionLogic.SelectionModes.Normal;
            }
            else
            {
                this.SetHiglightedButton(this.btnAssignTableToOperator);
                TableSelectionLogic.CurrentMode = TableSelectionLogic.SelectionModes.AssignTableToOperator;
            }

            this.RefreshTablesVisibility();
        }

        private void btnAssignTableToGroup_Click(object sender, RoutedEventArgs e)
        {
            Trace.Trc("Tables screen KEY: Assign table to group");
            // The same toggle pattern, for assigning a table to a group.
            if (TableSelectionLogic.CurrentMode == TableSelectionLogic.SelectionModes.AssignTableToTableGroup)
            {
                this.SetHiglightedButton(null);
                TableSelectionLogic.CurrentMode = TableSelectionLogic.SelectionModes.Normal;
            }
            else
            {
                this.SetHiglightedButton(this.btnAssignTableToGroup);
                TableSelectionLogic.CurrentMode = TableSelectionLogic.SelectionModes.AssignTableToTableGroup;
            }

            this.RefreshTablesVisibility();
        }

        private void btnExit_Click(object sender, RoutedEventArgs e)
        {
            // The chosen table is cleared so that callers do not see an earlier choice.
            ChosenTable = null;

            // In overview mode the form is only hidden and stays available; otherwise the dialog
            // closes with Cancel.
            if (TableSelectionLogic.OverviewMode)
            {
                this.ownerForm.Hide();
            }
            else
            {
                this.ownerForm.DialogResult = DialogResult.Cancel;
            }
        }

        /// <summary>
        /// Sets the higlighted button - to enlighten the selected functionality
        /// </summary>
        /// <param name="highligthedButton">Button to be higlighted</param>
        public void SetHiglightedButton(Object highligthedButton = null)
        {
            // Null clears every highlight. A non-null argument must be a PosButton, or the cast
            // throws.
            this.SetHiglightedPosButton((PosButton)highligthedButton);
        }

        /// <summary>
        /// Sets the higlighted WPF button - to enlighten the selected functionality
        /// </summary>
        /// <param name="highligthedButton">Button to be higlighted</param>
        private void SetHiglightedPosButton(PosButton highligthedButton = null)
        {
            // At most one button ends up highlighted, and Exit and Zoom are never highlighted.
            foreach (object child in this.panelToolbar.Children)
            {
                PosButton button = child as PosButton;
                if (button != null && button != this.btnExit && button != this.btnZoom)
                {
                    button.IsHighligthed = (button == highligthedButton);
                }
            }
        }

        #endregion

        #region - Code to manage form translation

        /// <summary>
        /// Stores original form texts.
        /// </summary>
        public void StoreOriginalFormTexts()
        {
            // Stores each button's first TextBlock text in its Tag. This must run before
            // TranslateForm so that Tag keeps the untranslated source text.
            foreach (object child in this.panelToolbar.Children)
            {
                PosButton button = child as PosButton;
                if (button != null)
                {
                    Grid grid = button.Content as Grid;
                    if (grid != null && grid.Children != null)
                    {
                        foreach (UIElement childOfGrid in grid.Children)
                        {
                            if (childOfGrid is TextBlock)
                            {
                                button.Tag = ((TextBlock)childOfGrid).Text;
                                break;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Translates the visible text in place; a second call would translate text that is already
        /// translated, which is why RetranslateForm restores the originals first.
        /// </summary>
        public void TranslateForm()
        {
            foreach (object child in this.panelToolbar.Children)
            {
                PosButton button = child as PosButton;
                if (button != null)
                {
                    Grid grid = button.Content as Grid;
                    if (grid != null && grid.Children != null)
                    {
                        foreach (UIElement childOfGrid in grid.Children)
                        {
                            if (childOfGrid is TextBlock)
                            {
                                ((TextBlock)childOfGrid).Text = Trl.T(((TextBlock)childOfGrid).Text);
                                break;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Retranslates the form
        /// </summary>
        public void RetranslateForm()
        {
            foreach (object child in this.panelToolbar.Children)
            {
                PosButton button = child as PosButton;
                if (button != null)
                {
                    // This is the text stored by StoreOriginalFormTexts; if Tag does not hold a
                    // string, the label is set to null before translation.
                    string text = button.Tag as string;

                    Grid grid = button.Content as Grid;
                    if (grid != null && grid.Children != null)
                    {
                        foreach (UIElement childOfGrid in grid.Children)
                        {
                            if (childOfGrid is TextBlock)
                            {
                                ((TextBlock)childOfGrid).Text = text;
                                break;
                            }
                        }
                    }
                }
            }

            // Translating from the restored originals means a language switch starts from the
            // source text, not from the previous language.
            this.TranslateForm();
        }

        #endregion

        #region Zoom handling

        public void ResetZoom()
        {
            // Returns every hall to scale 1 at offset (0,0). Unlike btnZoom_Click, it does not
            // change whether the panels accept mouse events.
            foreach (TabItem tab in this.tabHalls.Items)
            {
                ZoomAndPanControl zoomAndPan = (ZoomAndPanControl)(((ScrollViewer)tab.Content).Content);
                zoomAndPan.ContentScale = 1;
                zoomAndPan.ContentOffsetX = 0;
                zoomAndPan.ContentOffsetY = 0;
            }
        }

        #endregion

        #region diplay formatted date and hours

        void dispatcherTimer_Tick(object sender, EventArgs e)
        {
            DateTime dtNow = DateTime.Now;

            // Short date and long time in the Trl.LocalFormat culture, separated by two spaces.
            lblTime.Text = dtNow.ToString("d", Translation.Trl.LocalFormat) + "  " + dtNow.ToString("T", Translation.Trl.LocalFormat);
        }

        /// <summary>
        /// Set the first time the form becomes visible, after the label has been filled once at
        /// once; later shows rely on the timer's ticks.
        /// </summary>
        private bool paddingSetted = false;
        private DispatcherTimer timer = null;

        private void TableSelectionWpfForm_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // The clock timer is created lazily on the first visibility change and ticks every
            // 1000 ms at DataBind priority.
            if (timer == null)
            {
                timer = new DispatcherTimer(DispatcherPriority.DataBind);
                timer.Tick += new EventHandler(dispatcherTimer_Tick);
                timer.Interval = new TimeSpan(0, 0, 0, 0, 1000);
            }
            // Enabled by the Visibility property, not IsVisible, so the clock runs only while this
            // control is set to Visible.
            timer.IsEnabled = this.Visibility == Visibility.Visible;

            if (this.Visibility == Visibility.Visible && !paddingSetted)
            {
                DateTime dtNow = DateTime.Now;
                lblTime.Text = dtNow.ToString("d", Translation.Trl.LocalFormat) + "  " + dtNow.ToString("T", Translation.Trl.LocalFormat);
                paddingSetted = true;
            }
        }

        #endregion diplay formatted date and hours
        
        public bool ShowOnScreenClose
        {
            get
            {
                return btnOnScreenClose.Visibility == Visibility.Visible;
            }
            set
            {
                // Hidden rather than Collapsed keeps the button's space in the layout; the getter
                // reports the button's current state.
                btnOnScreenClose.Visibility = value ? System.Windows.Visibility.Visible : System.Windows.Visibility.Hidden;
            }
        }
    }
}
