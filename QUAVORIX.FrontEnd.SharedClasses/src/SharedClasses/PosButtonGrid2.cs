/*
 * Builds one till or popup layer as a WinForms panel from database layer definitions: buttons,
 * info panels, abc areas, device areas, an optional selling list, an optional operator display and
 * optional print buttons, all scaled from a reference screen size to the container. SetupLayer
 * drives the build. It clears the previous layer's controls, then creates each kind of control and
 * passes it to an Assign…Parameters method that copies colours, fonts, bounds and functions. Last,
 * it renders the gradient, bitmap and graphic shapes into a shared background bitmap. Afterwards,
 * UpdateInformation and InformationEvent push runtime text and images into panels chosen by
 * function code, and Button information starts or stops thread-pool timers that make buttons
 * blink. User input leaves the grid through the KeyClick, PanelClick and PrintButtonPress events
 * and through the owner container's list callbacks.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.UserInterface;
using QUAVORIX.FrontEnd.UserInterface.Controls;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.SharedData;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;

namespace QUAVORIX.FrontEnd.SharedClasses
{
  public partial class PosButtonGrid2 : Panel, IPosButtonGrid
  {
    #region Events

    public delegate void ClickEvent(KeyData key);
    /// <summary>
    /// Raised from Button_Click for each click or double click of a grid button or an abc-area
    /// button. It carries a KeyData built from the button's function, parameters, text and access
    /// level. The event is invoked without a null check, so any grid whose buttons can be clicked
    /// needs a subscriber.
    /// </summary>
    public event ClickEvent KeyClick;

    public delegate void PanelClickEvent(PanelData panel);
    /// <summary>
    /// Raised from Panel_Click with the panel's function code, parameter, current lines and title;
    /// nothing happens when no handler is attached.
    /// </summary>
    public event PanelClickEvent PanelClick;

    /// <summary>
    /// Forwarded from the AfterPaint of every button this grid creates, with the button as sender,
    /// so a subscriber can draw over keys after their own painting.
    /// </summary>
    public event EventHandler<PaintEventArgs> AfterKeyPaint;
    /// <summary>
    /// Called by SetupLayer once for every child control after a layer is built, with this grid's
    /// layer number, popup layer id and the control itself; either number may be null.
    /// </summary>
    public event Action<int?, int?, object> AfterControlCreated;
    /// <summary>
    /// Raised from AssignPanelParameters after each panel's colours, fonts, bounds and function are
    /// set, with the panel as sender and null event arguments.
    /// </summary>
    public event EventHandler InfoPanelInitialized;

    /// <summary>
    /// Re-raised unchanged from the print buttons container through GridPrintButtons_ButtonPressed.
    /// </summary>
    public event PrintButtonsContainer.ButtonPressEvent PrintButtonPress;

    public delegate void DistributionSetNeededEvent(PosInfoPanel panel, int distributionSetID);
    /// <summary>
    /// Raised while a panel with the DistributionFiles function is being configured, passing the
    /// panel and its DataID. It fires inside SetupLayer, before that panel's translations, image
    /// copy and skin are applied.
    /// </summary>
    public event DistributionSetNeededEvent OnDistributionSetNeeded; 

    #endregion

    /// <summary>
    /// Receives list box clicks, scroll moves and swipes. It may be null, in which case those list
    /// events are simply dropped.
    /// </summary>
    private readonly IPosButtonGrid2Container OwnerForm;
    /// <summary>
    /// Layer number and popup layer id are kept only to be handed to AfterControlCreated.
    /// </summary>
    private readonly int? layerNum;
    private readonly int? popupLayerID;

    /// <summary>
    /// Created, repositioned or removed by SetupListBoxOpDisplay on every layer setup; null
    /// whenever the current layer has no selling list.
    /// </summary>
    public PosListBox GridListBox;
    /// <summary>
    /// Like GridListBox, this lives across layer setups and is removed and set to null when the
    /// layer defines a display width of zero or less.
    /// </summary>
    public Pos2LineDisplayI GridOperatorDisplay;
    /// <summary>
    /// Null when the layer parameters do not implement IDbLayerParameterPrintButtons or define a
    /// zero width; EnablePrintButtons and SetPrintButtons then do nothing.
    /// </summary>
    public PrintButtonsContainer GridPrintButtons;
    /// <summary>
    /// Shapes of the current layer. They are never added to Controls; SetupBackground renders them
    /// into the background bitmap, and ResizePanel counts their bounds.
    /// </summary>
    private readonly List<PosGraphicControl> graphicControls = new List<PosGraphicControl>();
    /// <summary>
    /// One blink timer per function/parameter pair requested through Button information. A stopped
    /// timer stays in the dictionary and is restarted later, and all timers are disposed in
    /// Dispose.
    /// </summary>
    private readonly Dictionary<KeyData, System.Threading.Timer> timers = new Dictionary<KeyData, System.Threading.Timer>();
    /// <summary>
    /// Info text details of the current layer, keyed by info text id, operation and operation
    /// parameter; rebuilt by each SetupLayer and queried by InformationEvent.
    /// </summary>
    private InfoTextList InfoTexts = new InfoTextList();
    /// <summary>
    /// Set of buttons whose colours BlinkTimer toggles; it is emptied whenever a layer is rebuilt
    /// or the grid is disposed.
    /// </summary>
    private readonly List<PosButton2> blinkingButtons = new List<PosButton2>(); // guarded by lock(blinkingButtons)
    /// <summary>
    /// Static, so one bitmap per size-and-kind key is shared by every grid in the process, and
    /// entries are never removed.
    /// </summary>
    private static Dictionary<string, Bitmap> _bitmapsCache = new Dictionary<string, Bitmap>();

    /// <summary>
    /// Parameters of the last SetupLayer call, kept so the background can be built later once the
    /// grid is visible and parented, and again when ResizePanel changes the size.
    /// </summary>
    private DbGenericLayerParameter storedLayerParameters;

    public PosButtonGrid2(IPosButtonGrid2Container owner, int? layerNum = null, int? popupLayerID=null)
    {
      this.OwnerForm = owner;
      this.layerNum = layerNum;
      this.popupLayerID = popupLayerID;
    }

    #region Setup

    /// <summary>
    /// SetupBackground returns early while the grid is hidden or has no parent, so the background
    /// is built here when the grid is shown. Before the first SetupLayer call,
    /// storedLayerParameters is null and nothing is drawn.
    /// </summary>
    protected override void OnVisibleChanged(EventArgs e)
    {
      if (Visible && storedLayerParameters != null)
      {
        SetupBackground();
      }
      base.OnVisibleChanged(e); // call base event to invoke events as necessary
    }

    /// <summary>
    /// Returns the cached bitmap for a width, height and layer kind, creating and caching it on
    /// first request. Every caller with the same key gets the same Bitmap object, and
    /// SetupBackground draws into it in place.
    /// </summary>
    private static Bitmap GetBitmap(int width, int height, bool isTillLayer)
    {
      // For an 800 by 600 till layer the key is "800x600-True", and a popup layer of the same size
      // uses "800x600-False".
      string key = string.Format("{0}x{1}-{2}", width, height, isTillLayer);
      Bitmap bm = _bitmapsCache.ContainsKey(key) ? _bitmapsCache[key] : null;
      if (bm == null)
      {
        bm = new Bitmap(width, height);
        _bitmapsCache.Add(key, bm);
      }

      return bm;
    }
    protected override void Dispose(bool disposing)
    {
      // Info panel timers are stopped on both the disposing and finalizer paths. The blink timers,
      // the blink set and the child controls are released only when disposing is true.
      for(int i = 0; i < this.Controls.Count; i++)
      {
        PosInfoPanel pip = this.Controls[i] as PosInfoPanel;
        if(pip != null)
        {
          pip.StopTimer();
        }
      }
      if (disposing)
      {
        foreach (var t in timers.Values)
        {
          t.Dispose();
        }
        timers.Clear();
        lock (blinkingButtons)
        {
          blinkingButtons.Clear();
        }
        foreach (Control c in this.Controls)
        {
          c.Dispose();
        }
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Matches direct children on FunctionCode alone, so all panels with that function are returned
    /// whatever their parameter.
    /// </summary>
    private List<PosInfoPanel> GetPanelsByFunction(InfoPanelFunctions func)
    {
      return Controls.OfType<PosInfoPanel>().Where(x => x.FunctionCode == (int)func).ToList();
    }
    /// <summary>
    /// A plugin panel is found when its function code equals the plugin identifier and its
    /// parameter equals the plugin parameter, which defaults to 0.
    /// </summary>
    private List<PosInfoPanel> GetPanelsByPluginFunction(int func, int param = 0)
    {
      return Controls.OfType<PosInfoPanel>().Where(x => x.FunctionCode == func && x.FunctionParameter == param).ToList();
    }
    /// <summary>
    /// Only direct children are searched, so buttons inside abc areas never take part in blinking
    /// requests.
    /// </summary>
    private List<PosButton2> GetButtonsByKeyFunctionCode(int functionCode)
    {
      return Controls.OfType<PosButton2>().Where(x => x.FunctionCode == functionCode).ToList();
    }
    /// <summary>
    /// Returns the panels having either function code, in Controls order; UpdateInformation uses it
    /// to fill the basic and extended customer panels in one pass.
    /// </summary>
    private List<PosInfoPanel> GetPanelsByFunction(InfoPanelFunctions func1, InfoPanelFunctions func2)
    {
      return Controls.OfType<PosInfoPanel>().Where(x => x.FunctionCode == (int)func1 || x.FunctionCode == (int)func2).ToList();
    }

    /// <summary>
    /// A null type repaints the whole grid. Otherwise only direct child buttons with that function
    /// code are repainted, narrowed to one parameter when buttonParameter is given.
    /// </summary>
    public void InvalidateKeys(object buttonType, object buttonParameter)
    {
      if (buttonType == null)
      {
        Invalidate();
        return;
      }

      // Convert.ToInt32 accepts an enum value or any convertible number, so callers may pass
      // either form.
      int functionNum = Convert.ToInt32(buttonType);
      var keysList = Controls.OfType<PosButton2>().ToList().Where(b => b.FunctionCode == functionNum).ToList();

      if (buttonParameter != null)
      {
        keysList = keysList.Where(x => x.FunctionParameter == Convert.ToInt32(buttonParameter)).ToList();
      }
      keysList.ForEach(l => l.Invalidate());
    }

    /// <summary>
    /// Keeps the three optional fixed controls in step with the layer. Each control is created once
    /// and reused across layers, then repositioned from the layer values and scaled. It is disposed
    /// and set to null when the layer no longer defines a positive width.
    /// </summary>
    private void SetupListBoxOpDisplay(DbGenericLayerParameter layerParams, float resizeX, float resizeY)
    {
      // setup list box
      if (layerParams != null && layerParams.SellingListWidth > 0)
      {
        // The list box is created only once; its event handlers are attached only at creation, so
        // reuse never subscribes them twice.
        if (GridListBox == null)
        {
          GridListBox = new PosListBox {
            Parent = this,
            ShowStatusPanel=true
          };
          GridListBox.Name = "GridListBox";
          GridListBox.ListClick += List_Click;
          GridListBox.ListMoveItem += List_Scroll;
          GridListBox.SwipeLeft += List_SwipeLeft;
          GridListBox.SwipeRight += List_SwipeRight;
          Controls.Add(GridListBox);
        }

        // The unscaled position and size are set first, and the four lines further down multiply
        // them by the resize factors; for example, X 100 with resizeX 1.2 ends at Left 120.
        GridListBox.Location = new Point(layerParams.SellingListX, layerParams.SellingListY);
        GridListBox.Size = new Size(layerParams.SellingListWidth, layerParams.SellingListHeight);
        // A value of -1 keeps the list box's current scroll button width.
        if(layerParams.SellingListButtonsSizePercent > -1)
          GridListBox.ScrollButtonsPercentWidth = layerParams.SellingListButtonsSizePercent;

        GridListBox.AutoScaleFonts = layerParams.SellingListScaleFont;

        // A back colour of -1 leaves the list default untouched, whereas an alternate colour of -1
        // resets it to transparent, so rows stop alternating after a layer without one.
        if (layerParams.SellingListBackColor != -1)
          GridListBox.DefaultListBackColor = AttributeHelper.GetColor(layerParams.SellingListBackColor);

        if (layerParams.SellingListAlternateBackColor != -1)
          GridListBox.DefaultListAlternateBackColor = AttributeHelper.GetColor(layerParams.SellingListAlternateBackColor);
        else
          GridListBox.DefaultListAlternateBackColor = Color.Transparent;

        GridListBox.Left = (int)(GridListBox.Left * resizeX);
        GridListBox.Top = (int)(GridListBox.Top * resizeY);
        GridListBox.Width = (int)(GridListBox.Width * resizeX);
        GridListBox.Height = (int)(GridListBox.Height * resizeY);

        // The skin applies only to till or popup parameter types with the list box flag set; any
        // other parameter type clears earlier skin data.
        if ((layerParams is DbTillLayerParameter && ((DbTillLayerParameter)layerParams).ListboxApplySkin) ||
          (layerParams is DbPopupLayerParameter && ((DbPopupLayerParameter)layerParams).ListboxApplySkin))
          SkinHelper.ApplySkinToControl(GridListBox);
        else
          GridListBox.ClearSkinData();


      }
      else if (GridListBox != null)
      {
        // The list box is removed from Controls before disposal, and the field is set to null so
        // the next layer that needs a list box creates a new one.
        this.Controls.Remove(GridListBox);
        GridListBox.Dispose();
        GridListBox = null;
      }

      // Any non-null layer parameter object serves as the operator display source. Print button
      // settings exist only when the object also implements IDbLayerParameterPrintButtons;
      // otherwise dbLayerPrintButtons stays null and the print buttons are removed below.
      IDbLayerParameterOperatorDisplay dbLayerOpDisplay = null;
      if (layerParams != null)
      {
        dbLayerOpDisplay = layerParams;
      }
      IDbLayerParameterPrintButtons dbLayerPrintButtons = null;
      if (layerParams != null)
      {
        dbLayerPrintButtons = layerParams as IDbLayerParameterPrintButtons;
      }

      // setup operator display panel
      if (dbLayerOpDisplay != null && dbLayerOpDisplay.GetOperatorDisplayWidth() > 0)
      {
        if (GridOperatorDisplay == null)
        {
          GridOperatorDisplay = new Pos2LineDisplayI { Parent = this };
          GridOperatorDisplay.Name = "GridOperatorDisplay";
          GridOperatorDisplay.AccessibleName = "GridOperatorDisplay";
          Controls.Add(GridOperatorDisplay);
        }

        GridOperatorDisplay.Location = new Point(dbLayerOpDisplay.GetOperatorDisplayX(), dbLayerOpDisplay.GetOperatorDisplayY());
        GridOperatorDisplay.Size = new Size(dbLayerOpDisplay.GetOperatorDisplayWidth(), dbLayerOpDisplay.GetOperatorDisplayHeight());

        // Colour values below zero keep the display's current fore and back colours.
        if (dbLayerOpDisplay.GetOperatorDisplayForeColor() > -1)
          GridOperatorDisplay.ForeColor = AttributeHelper.GetColor(dbLayerOpDisplay.GetOperatorDisplayForeColor());
        if (dbLayerOpDisplay.GetOperatorDisplayBackColor() > -1)
          GridOperatorDisplay.BackColor = AttributeHelper.GetColor(dbLayerOpDisplay.GetOperatorDisplayBackColor());

        GridOperatorDisplay.Left = (int)(GridOperatorDisplay.Left * resizeX);
        GridOperatorDisplay.Top = (int)(GridOperatorDisplay.Top * resizeY);
        GridOperatorDisplay.Width = (int)(GridOperatorDisplay.Width * resizeX);
        GridOperatorDisplay.Height = (int)(GridOperatorDisplay.Height * resizeY);


        if ((layerParams is DbTillLayerParameter && ((DbTillLayerParameter)layerParams).DisplayApplySkin) ||
          (layerParams is DbPopupLayerParameter && ((DbPopupLayerParameter)layerParams).DisplayApplySkin))
          SkinHelper.ApplySkinToControl(GridOperatorDisplay);
        else
          GridOperatorDisplay.ClearSkinData();
      }
      else if (GridOperatorDisplay != null)
      {

        this.Controls.Remove(GridOperatorDisplay);
        GridOperatorDisplay.Dispose();
        GridOperatorDisplay = null;
      }

      // setup print buttons
      if (dbLayerPrintButtons != null && dbLayerPrintButtons.GetPrintButtonsWidth() > 0)
      {
        if (GridPrintButtons == null)
        {
          GridPrintButtons = new PrintButtonsContainer { Parent = this };
          GridPrintButtons.ButtonPressed += GridPrintButtons_ButtonPressed;
          Controls.Add(GridPrintButtons);
        }

        GridPrintButtons.Location = new Point(dbLayerPrintButtons.GetPrintButtonsX(), dbLayerPrintButtons.GetPrintButtonsY());
        GridPrintButtons.Size = new Size(dbLayerPrintButtons.GetPrintButtonsWidth(), dbLayerPrintButtons.GetPrintButtonsHeight());

        GridPrintButtons.Left = (int)(GridPrintButtons.Left * resizeX);
        GridPrintButtons.Top = (int)(GridPrintButtons.Top * resizeY);
        GridPrintButtons.Width = (int)(GridPrintButtons.Width * resizeX);
        GridPrintButtons.Height = (int)(GridPrintButtons.Height * resizeY);

        if (dbLayerPrintButtons.GetPrintButtonsBackColor() > -1)
          GridPrintButtons.ButtonsBackColor = AttributeHelper.GetColor(dbLayerPrintButtons.GetPrintButtonsBackColor());
        if (dbLayerPrintButtons.GetPrintButtonsForeColor() > -1)
          GridPrintButtons.ButtonsForeColor = AttributeHelper.GetColor(dbLayerPrintButtons.GetPrintButtonsForeColor());

        // Print buttons always receive the skin; unlike the list box and display, they have no
        // per-layer switch.
        SkinHelper.ApplySkinToControl(GridPrintButtons);
      }
      else if (GridPrintButtons != null)
      {
        this.Controls.Remove(GridPrintButtons);
        GridPrintButtons.Dispose();
        GridPrintButtons = null;
      }
    }

    private void GridPrintButtons_ButtonPressed(object sender, EventArgs e, PrintButtonsContainer.ButtonPressTypes pressedType)
    {
      PrintButtonPress?.Invoke(sender, e, pressedType);
    }

    /// <summary>
    /// Paints the layer background. With no second colour, no bitmap and no graphic controls, it
    /// only sets BackColor. Otherwise it fills the cached bitmap with a plain colour or a gradient,
    /// draws the layer bitmap and the graphic shapes on top, and assigns that bitmap as
    /// BackgroundImage.
    /// </summary>
    private void SetupBackground()
    {
      if (!Visible || Parent == null)
        return;

      int bc1 = storedLayerParameters == null ? -1 : storedLayerParameters.BackgroundColor1;
      // A skin background colour replaces the layer's first colour only for till or popup
      // parameter types with ApplySkin set.
      if (SkinHelper.BackgroundColor1 != null && (storedLayerParameters is DbTillLayerParameter && ((DbTillLayerParameter)storedLayerParameters).ApplySkin || storedLayerParameters is DbPopupLayerParameter && ((DbPopupLayerParameter)storedLayerParameters).ApplySkin))
        bc1 = SkinHelper.BackgroundColor1.Value;

      int bc2 = storedLayerParameters == null ? -1 : storedLayerParameters.BackgroundColor2;
      if (SkinHelper.BackgroundColor2 != null && (storedLayerParameters is DbTillLayerParameter && ((DbTillLayerParameter)storedLayerParameters).ApplySkin || storedLayerParameters is DbPopupLayerParameter && ((DbPopupLayerParameter)storedLayerParameters).ApplySkin))
        bc2 = SkinHelper.BackgroundColor2.Value;

      // The cheap path is taken only when nothing needs a bitmap, so a layer that sets only
      // BackgroundColor1 never touches the shared cache.
      if (bc2 == -1 && (storedLayerParameters == null || storedLayerParameters.BitmapFile == null) && graphicControls.Count == 0)
      {
        BackColor = bc1 == -1 ? SystemColors.Control : AttributeHelper.GetColor(bc1);
      }
      else
      {
        // The bitmap always has the grid's current Width and Height, which is why ResizePanel
        // calls this method again after a size change.
        var bitmap = GetBitmap(Width, Height, storedLayerParameters != null && storedLayerParameters is DbTillLayerParameter);
        using (Graphics g = Graphics.FromImage(bitmap))
        {
          Bitmap graphic = null;
          if (storedLayerParameters?.BitmapFile != null)
          {
            // The layer bitmap is decoded on every call and disposed after drawing, so no decoded
            // image outlives this method.
            graphic = ControlHelper.ByteArrayToBitmap(storedLayerParameters.BitmapFile, storedLayerParameters.IconTransparent);
          }
          // A first colour of -1 means the system control colour even when a second colour is set,
          // so the gradient needs both colours defined.
          if (bc1 == -1)
            g.Clear(SystemColors.Control);
          else if (bc2 == -1)
            g.Clear(AttributeHelper.GetColor(bc1));
          else
          {
            Color c1 = AttributeHelper.GetColor(bc1);
            Color c2 = AttributeHelper.GetColor(bc2);
            // The gradient runs diagonally from the top-left corner in the first colour to the
            // bottom-right corner in the second.
            using (var lgBrush = new System.Drawing.Drawing2D.LinearGradientBrush(new Point(0, 0), new Point(Width, Height), c1, c2))
            {
              g.FillRectangle(lgBrush, 0, 0, Width, Height);
            }
          }
          if (graphic != null)
          {
            Size bgGrSize;
            // FitToWindow targets the full grid size, while every other position starts from the
            // image's own size.
            if (storedLayerParameters.BitmapPosition == DbGenericLayerParameter.BitmapPositions.FitToWindow)
              bgGrSize = Size;
            else
              bgGrSize = graphic.Size;

            // Oversized images shrink while keeping their aspect ratio: a 1000x500 image on an
            // 800x600 grid becomes 800x400, and since 400 fits, the height step is skipped.
            if (bgGrSize.Width > Width)
            {
              bgGrSize.Height = bgGrSize.Height * Width / bgGrSize.Width;
              bgGrSize.Width = Width;
            }
            if (bgGrSize.Height > Height)
            {
              bgGrSize.Width = bgGrSize.Width * Height / bgGrSize.Height;
              bgGrSize.Height = Height;
            }
            Point drawGrLocation;
            // Using the 800x400 example on 800x600, Center gives (0,100) and BottomRight gives
            // (0,200). FitToWindow, Tile and any unlisted value fall to the default origin (0,0).
            switch (storedLayerParameters.BitmapPosition)
            {
              case DbGenericLayerParameter.BitmapPositions.TopLeft:
                drawGrLocation = new Point(0, 0);
                break;
              case DbGenericLayerParameter.BitmapPositions.TopRight:
                drawGrLocation = new Point(Width - bgGrSize.Width, 0);
                break;
              case DbGenericLayerParameter.BitmapPositions.BottomRight:
                drawGrLocation = new Point(Width - bgGrSize.Width, Height - bgGrSize.Height);
                break;
              case DbGenericLayerParameter.BitmapPositions.BottomLeft:
                drawGrLocation = new Point(0, Height - bgGrSize.Height);
                break;
              case DbGenericLayerParameter.BitmapPositions.Center:
                drawGrLocation = new Point((Width - bgGrSize.Width) / 2, (Height - bgGrSize.Height) / 2);
                break;
              default:
                drawGrLocation = new Point(0, 0);
                break;
            }
            // Tiling ignores the computed size and location: the wrap mode repeats the image at
            // its own size across the whole grid.
            if (storedLayerParameters.BitmapPosition == DbGenericLayerParameter.BitmapPositions.Tile)
            {
              using (var ia = new System.Drawing.Imaging.ImageAttributes())
              {
                ia.SetWrapMode(System.Drawing.Drawing2D.WrapMode.Tile);
                g.DrawImage(graphic, new Rectangle(0, 0, Width, Height),
                  0, 0, Width, Height, GraphicsUnit.Pixel, ia);
              }
            }
            else
            {
              // The whole source image is scaled into the computed rectangle.
              g.DrawImage(graphic, new Rectangle(drawGrLocation, bgGrSize),
                new Rectangle(0, 0, graphic.Width, graphic.Height), GraphicsUnit.Pixel);
            }
          }
          if (graphic != null)
            graphic.Dispose(); 

          // Graphic shapes are drawn last, so they sit above the colour fill and the layer bitmap.
          // Each shape receives the bitmap painted so far to compose its image against.
          foreach (PosGraphicControl gc in graphicControls)
          {
            using (Image text = gc.GenerateImage(BackColor, bitmap, this.ClientRectangle))
            {
              g.DrawImage(text, gc.Location);
            }
          }
        }
        // Reassigning the same cached bitmap still makes the panel show the newly drawn content.
        BackgroundImage = bitmap;
      }


    }

    /// <summary>
    /// Overload that honours a forced aspect ratio but takes portrait or landscape from the
    /// application template rather than the container shape, and builds no device areas.
    /// </summary>
    public void SetupLayer(UserInterfaceHelper.ScreenAspectRatios? forcedRatio, Size containerSize,
      DbGenericLayerParameter layerParams, DbEnhancedKey[] layerKeys, DbTillInfoText[] layerInfoPanels,
      DbInfoTextDetail[] infoTextDetails, DbTillGraphicControl[] layerGraphicControls,
      DbTillAbcArea[] layerAbcAreas = null)
    {
      SetupLayer(forcedRatio, containerSize, false, layerParams, layerKeys, layerInfoPanels, infoTextDetails, layerGraphicControls, layerAbcAreas);
    }
    /// <summary>
    /// Overload for the application's own aspect ratio and template orientation; it is the only
    /// short form that passes device areas through.
    /// </summary>
    public void SetupLayer(Size containerSize, DbGenericLayerParameter layerParams, DbEnhancedKey[] layerKeys,
      DbTillInfoText[] layerInfoPanels, DbInfoTextDetail[] infoTextDetails, DbTillGraphicControl[] layerGraphicControls,
      DbTillAbcArea[] layerAbcAreas = null, DbTillDeviceArea[] layerDeviceAreas = null)
    {
      SetupLayer(null, containerSize, false, layerParams, layerKeys, layerInfoPanels, infoTextDetails, layerGraphicControls, layerAbcAreas, layerDeviceAreas);
    }

    /// <summary>
    /// Rebuilds the whole layer. Layout is suspended throughout, and the previous layer's buttons,
    /// panels, abc areas and device areas are disposed. The fixed controls are then refreshed,
    /// every new control is created and configured with the same resize factors, and the background
    /// is painted last.
    /// </summary>
    public void SetupLayer(UserInterfaceHelper.ScreenAspectRatios? forcedRatio, Size containerSize, bool useContainerScreenMode,
      DbGenericLayerParameter layerParams, DbEnhancedKey[] layerKeys, DbTillInfoText[] layerInfoPanels,
      DbInfoTextDetail[] infoTextDetails, DbTillGraphicControl[] layerGraphicControls,
      DbTillAbcArea[] layerAbcAreas = null, DbTillDeviceArea[] layerDevicAreas = null)
    {
      float resizeX, resizeY;
      // The factors are computed once, before any control is created, so every element of the
      // layer scales by the same ratios.
      GetResizeCoordinates(forcedRatio, containerSize, useContainerScreenMode, out resizeX, out resizeY);
      SuspendLayout();
      try
      {
        // remove buttons
        for (int i = Controls.Count - 1; i >= 0; i--)
        {
          Control c = Controls[i];
          if (c is PosButton2 || c is PosInfoPanel || c is PosAbcArea || c is PosDeviceArea)
          {
            Controls.Remove(c);
            c.Dispose();
          }
        }
        // Blinking buttons of the old layer were just disposed, so the set is emptied under the
        // same lock BlinkTimer uses.
        lock (blinkingButtons)
        {
          blinkingButtons.Clear();
        }
        graphicControls.Clear();
        // store parameters for background setup on later iteration
        storedLayerParameters = layerParams;

        // setup list box
        SetupListBoxOpDisplay(layerParams, resizeX, resizeY);

        //**************
        // setup info texts
        //**************
        InfoTexts = new InfoTextList();

        // infoTextDetails must be non-null; unlike the other arrays it is not checked before use.
        for (int i = 0; i < infoTextDetails.Length; i++)
        {
          // Details are keyed by info text id, operation and operation parameter, which is the
          // lookup InformationEvent performs later through GetDetailsForEvent.
          var infoPanelKey = new PanelInfoKey(infoTextDetails[i].InfoTextID, infoTextDetails[i].Operation, infoTextDetails[i].OperationParameter);
          InfoTexts.Add(infoPanelKey, infoTextDetails[i]);
        }
        //**************
        // setup buttons
        //**************
        if (layerKeys != null)
        {
          foreach (DbEnhancedKey k in layerKeys)
          {
            // Keys with function number 0 are skipped and get no control.
            if (k.FunctionNum != 0)
            {
              // The unscaled key size is set before AssignKeyParameters, which multiplies the
              // button's current Width and Height by the resize factors; changing this order would
              // scale the wrong size.
              PosButton2 b = new PosButton2
              {
                Size = new Size(k.Width, k.Height),
                Parent = this
              };
              // Click and DoubleClick both route to Button_Click, so each registered click becomes
              // a KeyClick event.
              b.Click += Button_Click;
              b.DoubleClick += Button_Click;
              b.AfterPaint += Button_AfterPaint;
              this.Controls.Add(b);
              AssignKeyParameters(b, k, resizeX, resizeY);
            }
          }
        }

        //**************
        // setup infopanels
        //**************
        if (layerInfoPanels != null)
        {
          foreach (DbTillInfoText ip in layerInfoPanels)
          {
            var infoPanel = new PosInfoPanel { Parent = this };
            infoPanel.Click += Panel_Click;
            this.Controls.Add(infoPanel);
            AssignPanelParameters(infoPanel, ip, resizeX, resizeY);
          }
        }

        //**************
        // setup graphic controls
        //**************
        if (layerGraphicControls != null)
        {
          foreach (DbTillGraphicControl gc in layerGraphicControls)
          {
            // Graphic controls are not parented or added to Controls; SkipBackgroundPaint is set
            // after configuration, because they are only rendered into the background image.
            var graphic = new PosGraphicControl();
            graphicControls.Add(graphic);
            AssignGraphicControlParameters(graphic, gc, resizeX, resizeY);
            graphic.SkipBackgroundPaint = true;
          }
        }

        //**************
        // setup abc areas
        //**************
        if (layerAbcAreas != null)
        {
          foreach (DbTillAbcArea a in layerAbcAreas)
          {
            var abcArea = new PosAbcArea
            {
              Name = "abcArea" + a.ID.ToString(),
              AccessibleName = "abcArea" + a.ID.ToString(),
              Parent = this
            };

            this.Controls.Add(abcArea);
            AssignAbcAreaParameters(abcArea, a, resizeX, resizeY);
            // Setup runs after the parameters are assigned, so the area lays out the buttons that
            // AssignAbcToAbcArea created.
            abcArea.Setup();
          }
        }
        //**************
        // setup device areas
        //**************
        if (layerDevicAreas != null)
        {
          foreach (DbTillDeviceArea d in layerDevicAreas)
          {
            var devicesArea = new PosDeviceArea
            {
              Name = "devicesArea" + d.ID.ToString(),
              AccessibleName = "devicesArea" + d.ID.ToString(),
              Parent = this
            };

            this.Controls.Add(devicesArea);
            AssignDeviceAreaParameters(devicesArea, d, resizeX, resizeY);
          }
        }
        //**************
        // finally: let parent panel setup background
        //**************
        if (AfterControlCreated != null)
        {
          // Every child control reaches the callback, including the list box, operator display and
          // print buttons, not only the controls created in this call.
          for (int i = 0; i < this.Controls.Count; i++)
          {
            AfterControlCreated(layerNum, popupLayerID, this.Controls[i]);
          }
        }
        // The background is painted after the graphic controls are collected, since it draws them;
        // if the grid is hidden it is painted later in OnVisibleChanged.
        SetupBackground();
      }
      finally
      {
        ResumeLayout();
      }
    }

    /// <summary>
    /// Scale factors map layer coordinates, designed for a reference screen, onto the container. In
    /// landscape 16:9 the reference is 1066x600, so a 1280x720 container gives about 1.2008 and
    /// 1.2. In portrait 4:3 the reference is 480 wide and 640 high, so a 600x800 container gives
    /// 1.25 for both.
    /// </summary>
    private void GetResizeCoordinates(UserInterfaceHelper.ScreenAspectRatios? forcedRatio, Size containerSize, bool useContainerScreenMode, out float resizeX, out float resizeY)
    {
      resizeX = 1;
      resizeY = 1;
      // A missing ratio falls back to the application-wide ratio.
      if (forcedRatio == null)
        forcedRatio = UserInterfaceHelper.ApplicationAspectRatio;

      var isPortrait = UserInterfaceHelper.IsPortraitTemplate;
      if (useContainerScreenMode)
      {
        // With useContainerScreenMode, orientation comes from the container itself: taller than
        // wide means portrait.
        isPortrait = containerSize.Height > containerSize.Width;
      }

      if (isPortrait)
      {
        // In the portrait branch fHeight holds the reference width and fLength the reference
        // height; ratios not listed keep 480x640.
        float fHeight = 480, fLength = 640;

        switch (forcedRatio.Value)
        {
          case UserInterfaceHelper.ScreenAspectRatios.Ratio4to3:
            fHeight = 480;
            fLength = 640;
            break;
          case UserInterfaceHelper.ScreenAspectRatios.Ratio16to9:
            fHeight = 480;
            fLength = 853;
            break;
          case UserInterfaceHelper.ScreenAspectRatios.Ratio3to2:
            fHeight = 480;
            fLength = 720;
            break;
        }

        // When the container already matches the reference exactly, both factors stay at 1.
        if (containerSize.Width != fHeight || containerSize.Height != fLength)
        {
          resizeX = (containerSize.Width / (float)fHeight);
          resizeY = (containerSize.Height / (float)fLength);
        }
      }
      else
      {
        // Landscape references are 800, 1066 or 900 wide by 600 high; ratios not listed keep
        // 800x600.
        float fLength = 800, fHeight = 600;

        switch (forcedRatio.Value)
        {
          case UserInterfaceHelper.ScreenAspectRatios.Ratio4to3:
            fLength = 800;
            fHeight = 600;
            break;
          case UserInterfaceHelper.ScreenAspectRatios.Ratio16to9:
            fLength = 1066;
            fHeight = 600;
            break;
          case UserInterfaceHelper.ScreenAspectRatios.Ratio3to2:
            fLength = 900;
            fHeight = 600;
            break;
        }
        if (containerSize.Width != fLength || containerSize.Height != fHeight)
        {
          resizeX = (containerSize.Width / (float)fLength);
          resizeY = (containerSize.Height / (float)fHeight);
        }
      }


    }
    /// <summary>
    /// Copies one key definition onto a button: name, colours, reminder images, text and
    /// translations, scaled bounds and font, function data, image, corners, borders and fill mode.
    /// The button must already carry its unscaled size, because the bounds are derived from
    /// button.Width and button.Height.
    /// </summary>
    private void AssignKeyParameters(PosButton2 button, DbEnhancedKey data, float resizeX, float resizeY)
    {
      button.Name = ComputeButtonName(data);
      button.AccessibleName = button.Name;
      button.KeyID = data.ID;


      var keyAbc = data as DbAbcEnhancedKey;

      // Reminder images are collected only when both image dictionaries exist. Each entry's second
      // item is compared with the key's DataID, and its third item is the image id added to the
      // button.
      if (ImageDraw.ImagesReminderItemsDictionary != null
        && ImageDraw.ImagesReminderDictionary != null)
      {
        IEnumerable<Tuple<Type, int, int>> obj;
        obj = ImageDraw.ImagesReminderItemsDictionary.Where(t => t.Item1 == typeof(DbArticle));

        IEnumerable<Tuple<Type, int, int>> defList;
        foreach (Tuple<Type, int, int> item in obj)
        {
          // Only keys with function number 2 take reminder ids from DbArticle entries, and further
          // down only function number 89 takes them from DbMenu entries. The Contains check keeps
          // each id at most once on the button.
          if (data.FunctionNum == 2)
          {
            defList = obj.Where(t => t.Item2 == data.DataID);
            foreach (var secondaryItem in defList)
              if (!button.GetImageReminderList().Contains(secondaryItem.Item3))
                button.AddImageToReminderList(secondaryItem.Item3);
          }
        }
        obj = ImageDraw.ImagesReminderItemsDictionary.Where(t => t.Item1 == typeof(DbMenu));

        foreach (Tuple<Type, int, int> item in obj)
        {
          if (data.FunctionNum == 89)
          {
            defList = obj.Where(t => t.Item2 == data.DataID);
            foreach (var secondaryItem in defList)
              if (!button.GetImageReminderList().Contains(secondaryItem.Item3))
                button.AddImageToReminderList(secondaryItem.Item3);
          }
        }
      }
      // When an abc key hides its description, the fore colour comes from a DBNull value with a
      // transparent fallback instead of from the key's FGColor.
      button.ForeColor = keyAbc != null && keyAbc.HideDescriptionInAbcArea ? DBNull.Value.GetSavedOrDefault(Color.Transparent) : data.FGColor.GetSavedOrDefault(Color.Transparent);
      button.BackColor = data.BGColor.GetSavedOrDefault(Color.Transparent);
      button.BorderColor = data.BorderColor.GetSavedOrDefault(Color.Transparent);
      button.Text = data.KeyText;
      if (data.Translations != null && data.Translations.Length > 0) // translate or use default?
      {
        // The list has one slot more than the stored translations, and the last slot holds
        // language 0 with the default KeyText. With two stored translations, for example, index 2
        // is (0, KeyText).
        button.Translations = new QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2.Translation[data.Translations.Length + 1];
        for (int i = 0; i < data.Translations.Length; i++)
        {
          button.Translations[i] = new QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2.Translation(data.Translations[i].LanguageID, data.Translations[i].KeyText);
        }
        button.Translations[data.Translations.Length] = new QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2.Translation(0, data.KeyText);
      }
      else
      {
        button.Translations = null;
      }


      // Bounds are scaled and then shrunk by one pixel, leaving a gap between neighbouring keys:
      // location 100 with a width of 80 at factor 1.25 gives Left 125 and width 99.
      button.Bounds = new Rectangle((int)(data.LocationX * resizeX), (int)(data.LocationY * resizeY),
        (int)(button.Width * resizeX) - 1, (int)(button.Height * resizeY) - 1);

      button.KeyPlaceholderID = data.KeyPlaceholderID;
      button.FunctionCode = data.FunctionNum;
      button.FunctionParameter = data.DataID;
      button.SecondaryFunctionParameter = data.SecondaryDataID;
      button.AccessLevel = data.AccessLevel;
      button.ArticleCode = data.ArticleCode;
      // This runs after FunctionCode is assigned. A key with a FromArticleID but a ToArticleID of
      // 0 is neutralised to function 0, and otherwise it shows ConvertedKeyText when one exists.
      if (data.FromArticleID > 0)
      {
        if (data.ToArticleID == 0)
        {
          button.FunctionCode = 0;
        }
        else if (data.ConvertedKeyText != null)
        {
          button.Text = data.ConvertedKeyText;
        }
      }

      // Font size scales with the vertical factor only, so text height tracks the layout height.
      button.Font = AttributeHelper.GetFont(data.FontName, data.FontSize * resizeY, data.FontAttributes);

      if (data.BitmapFile == null)
      {
        button.Image = null;
        button.ImagePosition = ImgPosition.ImgHidden;
      }
      else
      {
        int width = button.Width;
        int height = button.Height;
        // The image is decoded at the already scaled button size, since Bounds were set above.
        Bitmap bm = ControlHelper.ByteArrayToBitmap(data.BitmapFile, data.IconTransparent, new Size(width, height));

        button.ImagePosition = (ImgPosition)data.BitmapPosition;
        // The previous image is disposed before replacement, because layers reuse nothing else but
        // abc buttons may be configured again through ChangeAbcArea.
        button.DisposeImage();
        button.Image = bm;
        button.ImageSizeMode = data.BitmapSizemode == SizeMode.Undefined ? SizeMode.Undefined : data.BitmapSizemode;
      }

      button.CornerRoundedTopLeft = data.CornerTopLeft;
      button.CornerRoundedTopRight = data.CornerTopRight;
      button.CornerRoundedBottomLeft = data.CornerBottomLeft;
      button.CornerRoundedBottomRight = data.CornerBottomRight;
      button.RadiusPercent = data.CornerRadius;
      button.DrawBorders = data.DrawBorders;
      button.DrawLeftBorder = data.LeftBorder;
      button.DrawTopBorder = data.TopBorder;
      button.DrawRightBorder = data.RightBorder;
      button.DrawBottomBorder = data.BottomBorder;
      // Negative border widths are clamped to 0.
      button.BorderWidth = data.BorderWidth > 0 ? data.BorderWidth : 0;
      button.DrawShadow = data.DrawShadow;
      // A transparency of 0 or below means fully opaque (1).
      button.ImageTransparency = data.BitmapTransparency <= 0 ? 1 : Convert.ToSingle(data.BitmapTransparency);
      // A text area of 0 falls back to 35 percent.
      button.TextAreaPercent = data.TextArea == 0 ? (byte)35 : data.TextArea;
      // A fill mode not listed here leaves the button's existing fill mode unchanged.
      switch (data.FillMode)
      {
        case DbEnhancedKey.ButtonFillModes.Linear:
          button.ButtonFillMode = PosButton2.FillModes.Linear;
          break;
        case DbEnhancedKey.ButtonFillModes.Radial:
          button.ButtonFillMode = PosButton2.FillModes.Radial;
          break;
        case DbEnhancedKey.ButtonFillModes.Aqua:
          button.ButtonFillMode = PosButton2.FillModes.LinearAqua;
          break;
        case DbEnhancedKey.ButtonFillModes.ImageOnly:
          button.ButtonFillMode = PosButton2.FillModes.ImageOnly;
          break;
        case DbEnhancedKey.ButtonFillModes.Flat:
          button.ButtonFillMode = PosButton2.FillModes.Flat;
          break;
        case DbEnhancedKey.ButtonFillModes.Solid:
          button.ButtonFillMode = PosButton2.FillModes.Solid;
          break;
      }
      if (data.ApplySkin)
      {
        SkinHelper.ApplySkinToControl(button);
      }
      else
      {
        button.ClearSkinData();
      }
    }

    /// <summary>
    /// Panel names use the enum name of the function when one exists, such as "ipSubtotal", and
    /// otherwise the number, such as "ipFunction123".
    /// </summary>
    private string ComputePanelName(DbTillInfoText data)
    {
      string name = Enum.GetName(typeof(InfoPanelFunctions), data.FunctionNum);
      if (string.IsNullOrWhiteSpace(name))
      {
        name = "Function" + data.FunctionNum.ToString();
      }
      return "ip" + name;

    }

    /// <summary>
    /// Key names follow the panels' fallback form: function number, then the key's data id.
    /// </summary>
    private string ComputeButtonName(DbEnhancedKey data)
    {
      return "btnFunction" + data.FunctionNum.ToString() + "_" + data.DataID.ToString();
    }

    /// <summary>
    /// Only direct children are translated; each abc area translates its own buttons.
    /// </summary>
    public void TranslateKeys(int languageID)
    {
      foreach (Control c in Controls)
      {
        PosButton2 button = c as PosButton2;
        if (button != null)
        {
          button.Translate(languageID);
        }
        else
        {
          PosInfoPanel panel = c as PosInfoPanel;
          if (panel != null)
          {
            panel.Translate(languageID);
          }
          else
          {
            PosAbcArea abc = c as PosAbcArea;
            if (abc != null)
            {
              abc.Translate(languageID);
            }
          }
        }
      }
    }
    /// <summary>
    /// Copies one info panel definition onto a panel: colours, free text, border, title, scaled
    /// font and bounds, function, image, and alignment and scroll mode by function. It then builds
    /// translations, raises InfoPanelInitialized, keeps a copy of the image in Tag and applies or
    /// clears the skin.
    /// </summary>
    private void AssignPanelParameters(PosInfoPanel panel, DbTillInfoText data, float resizeX, float resizeY)
    {
      panel.Name = ComputePanelName(data);
      panel.AccessibleName = panel.Name;
      panel.PanelID = data.ID;
      panel.ForeColor = ColorsHelper.GetColor(data.FGColor);
      panel.BackColor = ColorsHelper.GetColor(data.BGColor);
      panel.BorderColor = ColorsHelper.GetColor(data.BorderColor);
      // Free text is only used for panels with function 0.
      if (data.Text != null && data.FunctionNum == 0)
        panel.InfoText = PosInfoPanel.SplitInfoText(data.Text);
      switch (data.BorderStyle)
      {
        case DbTillInfoText.PanelBorderStyles.None: panel.PanelBorderStyle = PosInfoPanel.PanelBorderStyles.None; break;
        case DbTillInfoText.PanelBorderStyles.Square: panel.PanelBorderStyle = PosInfoPanel.PanelBorderStyles.Square; break;
        case DbTillInfoText.PanelBorderStyles.Rounded: panel.PanelBorderStyle = PosInfoPanel.PanelBorderStyles.Rounded; break;
      }

      // The title and its colours and font are set only when there is title text and a visible
      // position, so a panel without a title keeps its defaults.
      if (data.TitleText != null && data.TitlePosition != DbTillInfoText.TitlePositions.None)
      {
        panel.Title = data.TitleText;
        switch (data.TitlePosition)
        {
          case DbTillInfoText.TitlePositions.Left: panel.TitlePosition = InfoPanelTitlePositions.Left; break;
          case DbTillInfoText.TitlePositions.Bottom: panel.TitlePosition = InfoPanelTitlePositions.Bottom; break;
          case DbTillInfoText.TitlePositions.Right: panel.TitlePosition = InfoPanelTitlePositions.Right; break;
          case DbTillInfoText.TitlePositions.Top: panel.TitlePosition = InfoPanelTitlePositions.Top; break;
        }
        panel.TitleForeColor = ColorsHelper.GetColor(data.TitleFGColor);
        panel.TitleBackColor = ColorsHelper.GetColor(data.TitleBGColor);
        panel.TitleFont = AttributeHelper.GetFont(data.TitleFontName, data.TitleFontSize * resizeY, data.TitleFontAttributes);
      }

      panel.Font = AttributeHelper.GetFont(data.FontName, data.FontSize * resizeY, data.FontAttributes);
      // compute sizes
      panel.Bounds = new Rectangle((int)(data.LocationX * resizeX), (int)(data.LocationY * resizeY),
        (int)(data.Width * resizeX) - 1, (int)(data.Height * resizeY) - 1);

      // functions & parameters
      panel.FunctionCode = data.FunctionNum;
      panel.FunctionParameter = data.DataID;

      panel.DisposeImage();
      // Bounds are set above, so panel.Size is already scaled and the image is decoded at the
      // final size.
      panel.Image = data.BitmapFile == null ? null : ControlHelper.ByteArrayToBitmap(data.BitmapFile, data.IconTransparent, panel.Size);
      panel.ImagePosition = (InfoPanelImagePositions)data.BitmapPosition;

      // Layout defaults depend on the function: amounts align right, multi-line summaries scroll
      // from the top, and text-like panels scroll centred.
      switch ((InfoPanelFunctions)data.FunctionNum)
      {
        case InfoPanelFunctions.Subtotal:
        case InfoPanelFunctions.ArticlesCount:
        case InfoPanelFunctions.AmountToPay:
        case InfoPanelFunctions.SubtotalWithoutTax:
          panel.TextHorizontalAlign = TextHorizontalAlign.Right;
          break;
        case InfoPanelFunctions.PaymentsResume:
        case InfoPanelFunctions.CustomerInfo:
        case InfoPanelFunctions.CustomerInfoExtended:
        case InfoPanelFunctions.SplitDivideInfo:
          panel.ScrollMode = PosInfoPanel.ScrollModes.Scroll;
          panel.TextVerticalAlign = TextVerticalAlign.Top;
          if (data.FunctionNum == (int)InfoPanelFunctions.PaymentsResume)
          {
            panel.ClearColumnDefinitions();
            panel.AddColumnDefinition(TextHorizontalAlign.Left);
            panel.AddColumnDefinition(TextHorizontalAlign.Right);
          }
          break;
        case InfoPanelFunctions.FixedText:
        case InfoPanelFunctions.PromotionSuggestedSale:
        case InfoPanelFunctions.SelectedArticleInfo:
          panel.ScrollMode = PosInfoPanel.ScrollModes.Scroll;
          panel.TextVerticalAlign = TextVerticalAlign.Center;
          break;
        case InfoPanelFunctions.CurrentOperator:
        case InfoPanelFunctions.SoftwareVersion:
          panel.TextHorizontalAlign = TextHorizontalAlign.Center;
          break;
        case InfoPanelFunctions.DistributionFiles:
          panel.ScrollMode = PosInfoPanel.ScrollModes.None;
          OnDistributionSetNeeded?.Invoke(panel, data.DataID);
          break;
        default:
          // Unlisted functions of 100 or above scroll, and the rest do not.
          panel.ScrollMode = Convert.ToInt32(data.FunctionNum) >= 100 ? PosInfoPanel.ScrollModes.Scroll : PosInfoPanel.ScrollModes.None;
          break;
      }

      if (data.Translations != null && data.Translations.Length > 0)
      {
        // Two slots more than the stored translations. Slots 0 and 1 hold language 0 for the
        // "TEXT" and "TITLE_TEXT" fields, with the lines joined by newline, so three stored
        // translations give five entries.
        panel.Translations = new PosInfoPanel.Translation[data.Translations.Length + 2];
        panel.Translations[0] = new PosInfoPanel.Translation(0, "TEXT", panel.InfoText != null ? string.Join("\n", panel.InfoText) : "");
        panel.Translations[1] = new PosInfoPanel.Translation(0, "TITLE_TEXT", panel.Title);
        for (int i = 0; i < data.Translations.Length; i++)
        {
          panel.Translations[i + 2] = new PosInfoPanel.Translation(data.Translations[i].LanguageID, data.Translations[i].FldName, data.Translations[i].Description);
        }
      }
      else
      {
        panel.Translations = null;
      }

      //update info panel
      InfoPanel_Initialized(panel, null);

      // Tag keeps a private copy of the configured image. When an update or event brings no image,
      // UpdateInformation and InformationEvent restore the panel from that copy, and any earlier
      // copy is disposed first.
      if(panel.Image != null)
      {
        if(panel.Tag != null && panel.Tag is Bitmap)
        {
          ((Bitmap)panel.Tag).Dispose();
        }
        panel.Tag = new Bitmap(panel.Image);
      }

      if (data.ApplySkin)
      {
        SkinHelper.ApplySkinToControl(panel);
      }
      else
      {
        panel.ClearSkinData();
      }
    }

    /// <summary>
    /// Location and size are set in layer units and then scaled by ScaleXY, unlike the other
    /// controls, whose bounds are computed already scaled.
    /// </summary>
    private void AssignGraphicControlParameters(PosGraphicControl graphic, DbTillGraphicControl data, float resizeX, float resizeY)
    {
      graphic.GraphicID = data.ID;
      graphic.BorderColor = data.BorderColor.GetSavedOrDefault(Color.Transparent);
      graphic.FillColor = data.FillColor.GetSavedOrDefault(Color.Transparent);

      switch (data.GraphicType)
      {
        case DbTillGraphicControl.GraphicTypes.Line:
          graphic.GraphicType = PosGraphicControl.GraphicTypes.Line;
          break;
        case DbTillGraphicControl.GraphicTypes.Circle:
          graphic.GraphicType = PosGraphicControl.GraphicTypes.Circle;
          break;
        case DbTillGraphicControl.GraphicTypes.Arrow:
          graphic.GraphicType = PosGraphicControl.GraphicTypes.Arrow;
          break;
        case DbTillGraphicControl.GraphicTypes.Rectangle:
          graphic.GraphicType = PosGraphicControl.GraphicTypes.Rectangle;
          break;
        case DbTillGraphicControl.GraphicTypes.RoundRectangle:
          graphic.GraphicType = PosGraphicControl.GraphicTypes.RoundRectangle;
          break;
      }

      // A null radius keeps the control's current radius.
      if (data.Radius != null)
      {
        graphic.Radius = (int)data.Radius;
      }

      switch (data.ArrowShape)
      {
        case DbTillGraphicControl.ArrowShapes.Up:
          graphic.ArrowShape = ArrowDirection.Up;
          break;
        case DbTillGraphicControl.ArrowShapes.Left:
          graphic.ArrowShape = ArrowDirection.Left;
          break;
        case DbTillGraphicControl.ArrowShapes.Right:
          graphic.ArrowShape = ArrowDirection.Right;
          break;
        case DbTillGraphicControl.ArrowShapes.Down:
          graphic.ArrowShape = ArrowDirection.Down;
          break;
      }

      switch (data.LineDirection)
      {
        case DbTillGraphicControl.LineDirections.Horizontal:
          graphic.LineDirection = PosGraphicControl.LineDirections.Horizontal;
          break;
        case DbTillGraphicControl.LineDirections.Vertical:
          graphic.LineDirection = PosGraphicControl.LineDirections.Vertical;
          break;
      }

      graphic.BorderWidth = data.BorderWidth;

      graphic.Location = new Point(data.LocationX, data.LocationY);
      graphic.Size = new Size(data.Width, data.Height);
      graphic.ScaleXY(resizeX, resizeY, true);
    }

    /// <summary>
    /// Configures an abc area's ids, skin flag, scaled bounds, back colour, border, scroll mode and
    /// margin, then fills it with buttons from its abc definition.
    /// </summary>
    private void AssignAbcAreaParameters(PosAbcArea abcArea, DbTillAbcArea data, float resizeX, float resizeY)
    {
      //props
      abcArea.PosAbcAreaID = data.ID;
      abcArea.LogicalAbcAreaID = data.AbcAreaID;

      abcArea.ApplySkin = data.ApplySkin;

      //**Style**
      //Bounds
      abcArea.Bounds = new Rectangle((int)(data.LocationX * resizeX), (int)(data.LocationY * resizeY),
        (int)(data.Width * resizeX) - 1, (int)(data.Height * resizeY) - 1);
      //BackColor
      abcArea.BackColor = data.BackgroundColor.GetSavedOrDefault(Color.Transparent);
      abcArea.BorderStyle = data.DrawBorders ? System.Windows.Forms.BorderStyle.FixedSingle : System.Windows.Forms.BorderStyle.None;
      //ScrollMode
      abcArea.ScrollMode = (PosAbcArea.ScrollModes)data.ScrollMode;
      //Margin
      abcArea.Margin = new Padding(data.Margin);

      //*Assignements*
      AssignAbcToAbcArea(abcArea, data.Abc, resizeX, resizeY);
    }
    /// <summary>
    /// Does nothing when the abc or its key list is null, leaving the area's current buttons in
    /// place. Otherwise it sets the grid dimensions and replaces the Buttons array with one new
    /// button per key.
    /// </summary>
    private void AssignAbcToAbcArea(PosAbcArea abcArea, DbAbc abc, float resizeX, float resizeY)
    {
      if (abc == null || abc.AbcEnhancedKeys == null)
        return;

      abcArea.Rows = abc.ButtonsGridY;
      abcArea.Columns = abc.ButtonsGridX;

      abcArea.Buttons = new PosButton2[abc.AbcEnhancedKeys.Count];

      // The button size comes from the area after Rows and Columns are set, and
      // AssignKeyParameters then multiplies it by the resize factors again.
      Size size = abcArea.GetAbcAreaButtonsSize();

      for (int i = 0; i < abc.AbcEnhancedKeys.Count; i++)
      {
        PosButton2 button = new PosButton2
        {
          Size = size,
          Parent = abcArea
        };
        button.Click += Button_Click;
        button.DoubleClick += Button_Click;
        button.AfterPaint += Button_AfterPaint;

        abcArea.Buttons[i] = button;

        // Each button is added to the array before configuration, and each one gets the same click
        // and paint handlers as top-level keys, so abc keys raise the same KeyClick event.
        AssignKeyParameters(button, abc.AbcEnhancedKeys[i], resizeX, resizeY);
      }
    }

    /// <summary>
    /// Replaces the buttons of every abc area whose logical id matches, using factors computed
    /// without container orientation, then lays the area out again with Setup.
    /// </summary>
    public void ChangeAbcArea(UserInterfaceHelper.ScreenAspectRatios? forcedRatio, Size containerSize, DbAbc abc, int abcAreaID)
    {
      foreach (Control c in Controls)
      {
        if(!(c is PosAbcArea) || ((PosAbcArea)c).LogicalAbcAreaID != abcAreaID)
          continue;

        float resizeX, resizeY;
        GetResizeCoordinates(forcedRatio, containerSize, false, out resizeX, out resizeY);

        AssignAbcToAbcArea((PosAbcArea)c, abc, resizeX, resizeY);

        ((PosAbcArea)c).Setup();
      }
    }

    /// <summary>
    /// Updates every device area that lists this device type. The device is matched by name, except
    /// for types 4, 5 and 6, which use the first device entry. An unknown device is appended with
    /// the given status, and the area refreshes its controls.
    /// </summary>
    public void UpdateDeviceStatus(int deviceType, string deviceName, DeviceAreaItemStatus status)
    {
      foreach (Control c in Controls)
      {
        if (c is PosDeviceArea deviceArea)
        {
          var deviceTypeItem = deviceArea.DeviceTypes?.FirstOrDefault(i => i.DeviceType == deviceType);
          if (deviceTypeItem != null)
          {
            // additional scales share a single device entry
            PosDeviceItem device = deviceType == 4 || deviceType == 5 || deviceType == 6
              ? deviceTypeItem.Devices.FirstOrDefault() : deviceTypeItem.Devices.FirstOrDefault(i => i.DeviceName == deviceName);

            if (device == null)
            {
              deviceTypeItem.Devices.Add(new PosDeviceItem(deviceTypeItem) { DeviceName = deviceName, Status = status });
            }
            else
            {
              device.Status = status;
            }

            deviceArea.RefreshDeviceControls();
          }
        }
      }
    }

    private void AssignDeviceAreaParameters(PosDeviceArea deviceArea, DbTillDeviceArea data, float resizeX, float resizeY)
    {
      deviceArea.PosDeviceAreaID = data.ID;
      // Size is set to the unscaled value and then overridden by the scaled, one-pixel-shrunk
      // Bounds.
      deviceArea.Size = new Size(data.Width, data.Height);
      deviceArea.Bounds = new Rectangle((int)(data.LocationX * resizeX), (int)(data.LocationY * resizeY),
        (int)(data.Width * resizeX) - 1, (int)(data.Height * resizeY) - 1);
      deviceArea.PosDeviceAreaFontName = data.FontName;
      deviceArea.PosDeviceAreaFontSize = data.FontSize * resizeY;
      deviceArea.PosDeviceAreaFontStyle = (FontStyle)data.FontAttributes;
      deviceArea.PosDeviceAreaBackground = data.BackgroundColor.GetSavedOrDefault(Color.Transparent);
      deviceArea.PosDeviceAreaForeground = ColorsHelper.GetColor(data.ForegroundColor);

      deviceArea.PosDeviceImageSize = (int)(data.ImageSize * resizeY);

      // Opacity is a percentage turned into alpha with integer arithmetic: 50 gives 127, and a
      // missing opacity counts as 100 and gives 255.
      deviceArea.PosDeviceOkColor = Color.FromArgb(255 * data.OkColorOpacity.GetValueOrDefault(100) / 100, data.OkColor.GetSavedOrDefault(Color.Transparent));
      deviceArea.PosDeviceWarningColor = Color.FromArgb(255 * data.WarningColorOpacity.GetValueOrDefault(100) / 100, data.WarningColor.GetSavedOrDefault(Color.Transparent));
      deviceArea.PosDeviceErrorColor = Color.FromArgb(255 * data.ErrorColorOpacity.GetValueOrDefault(100) / 100, data.ErrorColor.GetSavedOrDefault(Color.Transparent));
      deviceArea.PosDeviceDisabledColor = Color.FromArgb(255 * data.DisabledColorOpacity.GetValueOrDefault(100) / 100, data.DisabledColor.GetSavedOrDefault(Color.Transparent));

      // dispose old images
      deviceArea.DeviceTypes?.ForEach(i => i.Icon?.Dispose());

      // Icons of the previous device types are disposed just before the list is replaced; types
      // without a custom bitmap get a null icon.
      deviceArea.DeviceTypes = data.TillDeviceAreaItems.Select(i => new PosDeviceItemType() {
        DeviceType = i.DeviceType,
        Order = i.OrderNum,
        ShowText = i.ShowText,
        DeviceText = i.DeviceText,
        Icon = i.CustomBitmapFile == null ? null : ControlHelper.ByteArrayToBitmap(i.CustomBitmapFile, true)
      }).ToList();
    }

    /// <summary>
    /// Sets which print buttons are shown; ignored when the layer has no print buttons.
    /// </summary>
    public void EnablePrintButtons(bool bill, bool receipt, bool invoice)
    {
      if (GridPrintButtons != null)
      {
        GridPrintButtons.BillButtonVisible = bill;
        GridPrintButtons.ReceiptButtonVisible = receipt;
        GridPrintButtons.InvoiceButtonVisible = invoice;
      }
    }
    /// <summary>
    /// Sets the pushed state of each print button; ignored when the layer has no print buttons.
    /// </summary>
    public void SetPrintButtons(bool billButtonActive, bool receiptButtonActive, bool invoiceButtonActive)
    {
      if (GridPrintButtons != null)
      {
        GridPrintButtons.SetBillButtonPushed(billButtonActive);
        GridPrintButtons.SetReceiptButtonPushed(receiptButtonActive);
        GridPrintButtons.SetInvoiceButtonPushed(invoiceButtonActive);
      }
    }

    /// <summary>
    /// Packs the clicked button's data into a KeyData. The article code is added only for function
    /// 2, and the typed characters (the text without trailing spaces) only for function 1.
    /// </summary>
    private void Button_Click(object sender, EventArgs e)
    {
      PosButton2 button = (PosButton2)sender;
      var data = new KeyData
      {
        FunctionCode = button.FunctionCode,
        FunctionParameter = button.FunctionParameter,
        SecondaryFunctionParameter = button.SecondaryFunctionParameter
      };
      if (data.FunctionCode == 2)
      {
        data.ArticleCode = button.ArticleCode;
      }
      if (data.FunctionCode == 1)
      {
        data.Chars = button.Text.TrimEnd();
      }
      data.KeyText = button.Text;
      data.AccessLevel = button.AccessLevel;
      data.Sender = sender;
      data.KeyPlaceholderID = button.KeyPlaceholderID;
      KeyClick(data);
    }

    /// <summary>
    /// PanelText is the panel's current lines array, so a handler sees what the panel is showing at
    /// the moment of the click.
    /// </summary>
    private void Panel_Click(object sender, EventArgs e)
    {
      PosInfoPanel panel = (PosInfoPanel)sender;

      var data = new PanelData
      {
        FunctionCode = panel.FunctionCode,
        FunctionParameter = panel.FunctionParameter,
        PanelText = panel.InfoText,
        TitleText = panel.Title,
        Sender = sender
      };

      PanelClick?.Invoke(data);
    }

    private void Button_AfterPaint(object sender, PaintEventArgs e)
    {
      AfterKeyPaint?.Invoke(sender, e);
    }

    private void InfoPanel_Initialized(object sender, EventArgs e)
    {
      InfoPanelInitialized?.Invoke(sender, e);
    }

    /// <summary>
    /// These four handlers forward list box input to the owner container, passing this grid where
    /// the container needs to know the source.
    /// </summary>
    private void List_Click(PosListBoxItem item)
    {
      OwnerForm?.ListClick(this, item);
    }

    private void List_Scroll(ListBoxScrollDirection direction)
    {
      OwnerForm?.ListScroll(direction);
    }

    private void List_SwipeLeft(PosListBoxItem item)
    {
      OwnerForm?.ListSwipe(this, item, SwipeDirection.Left);
    }

    private void List_SwipeRight(PosListBoxItem item)
    {
      OwnerForm?.ListSwipe(this, item, SwipeDirection.Right);
    }

    /// <summary>
    /// Re-enables top-level buttons and every button inside abc areas.
    /// </summary>
    public void EnableButtons()
    {
      foreach (object c in Controls)
      {
        var button = c as PosButton2;
        if (button != null)
        {
          button.Enabled = true;
        }
        else
        {
          var abc = c as PosAbcArea;
          if (abc != null && abc.Buttons != null)
          {
            foreach (PosButton2 b in abc.Buttons)
            {
              b.Enabled = true;
            }
          }
        }
      }
    }

    #endregion

    #region Information

    /// <summary>
    /// Routes one piece of runtime information to the panels whose function matches its identifier
    /// and writes their lines. The Plugin case matches by plugin id, and the Button case starts or
    /// stops blinking instead. With no child controls, it returns immediately.
    /// </summary>
    public void UpdateInformation(InterfaceInformation info)
    {
      if (Controls.Count == 0)
      {
        return; // nothing to do
      }
      String text;
      System.Collections.Generic.List<PosInfoPanel> objs;




      InformationIdentifiers infoId = info.Identifier;
      switch (infoId)
      {

        case InformationIdentifiers.CurrentOperator:
          objs = GetPanelsByFunction(InfoPanelFunctions.CurrentOperator);
          foreach (PosInfoPanel infoPanel in objs)
          {
            infoPanel.InfoText = new string[] { String.Format("{0} {1}", info.GetInformation("code"), info.GetInformation("description")) };
          }

          break;

        case InformationIdentifiers.Subtotal:
          objs = GetPanelsByFunction(InfoPanelFunctions.Subtotal);
          foreach (PosInfoPanel infoPanel in objs)
          {
            infoPanel.InfoText = new string[] { info.GetInformation("amount") };
          }
          break;

        case InformationIdentifiers.ArticlesCount:
          objs = GetPanelsByFunction(InfoPanelFunctions.ArticlesCount);
          foreach (PosInfoPanel infoPanel in objs)
          {
            infoPanel.InfoText = new string[] { String.Format("#: {0}", info.GetInformation("count-text")) };
          }
          break;

        case InformationIdentifiers.CurrentCourse:
          objs = GetPanelsByFunction(InfoPanelFunctions.CurrentCourse);
          foreach (PosInfoPanel infoPanel in objs)
          {
            // The panel parameter picks the course format.
            var functionParameter = (InfoPanelSampleCourseShowingStyle)infoPanel.FunctionParameter;
            string course = info.GetInformation("course-order");
            string indicator = info.GetInformation("course-indicator");
            switch (functionParameter)
            {
              case InfoPanelSampleCourseShowingStyle.ShowCodeAndDescription:
                infoPanel.InfoText = new string[] { String.Format("{0} {1}", course, indicator) };
                break;
              case InfoPanelSampleCourseShowingStyle.ShowOnlyDescription:
                infoPanel.InfoText = new string[] { String.Format("{0}", indicator) };
                break;
              // With indicator "X" and course "2", ShowDescriptionAndCode gives "X [2]", and an
              // empty course gives just "X".
              case InfoPanelSampleCourseShowingStyle.ShowDescriptionAndCode:
                if (course.Length > 0)
                  infoPanel.InfoText = new string[] { String.Format("{0} [{1}]", indicator, course) };
                else
                  infoPanel.InfoText = new string[] { String.Format("{0}", indicator) };
                break;
              default:
                infoPanel.InfoText = new string[] { String.Format("{0} {1}", course, indicator) };
                break;
            }
          }
          break;

        case InformationIdentifiers.CurrentSeatNumber:
          objs = GetPanelsByFunction(InfoPanelFunctions.CurrentSeatNumber);
          foreach (PosInfoPanel infoPanel in objs)
          {
            infoPanel.InfoText = new string[] { String.Format("{0}", info.GetInformation("seat-number")) };
          }

          break;

        case InformationIdentifiers.AmountToPay:
          objs = GetPanelsByFunction(InfoPanelFunctions.AmountToPay);
          foreach (PosInfoPanel infoPanel in objs)
          {
            infoPanel.InfoText = new string[] { info.GetInformation("amount") };
          }

          break;

        case InformationIdentifiers.CurrentTable:

          objs = GetPanelsByFunction(InfoPanelFunctions.CurrentTable);
          foreach (PosInfoPanel infoPanel in objs)
          {
            infoPanel.InfoText = new string[] { info.GetInformation("description") };
          }

          break;

        case InformationIdentifiers.CurrentPricelevel:

          objs = GetPanelsByFunction(InfoPanelFunctions.CurrentPricelevel);
          foreach (PosInfoPanel infoPanel in objs)
          {
            string line1 = String.Format("{0} {1}", info.GetInformation("code"), info.GetInformation("description"));
            // A second, bracketed line appears only when a forced price level code is present.
            if (info.GetInformation("forced-code") != "")
            {
              string line2 = String.Format("({0} {1})", info.GetInformation("forced-code"), info.GetInformation("forced-description"));
              infoPanel.InfoText = new string[] { line1, line2 };
            }
            else
            {
              infoPanel.InfoText = new string[] { line1 };
            }
          }

          break;

        case InformationIdentifiers.Payments:

          objs = GetPanelsByFunction(InfoPanelFunctions.PaymentsResume);

          if (objs.Count == 0)
          {
            // nothing to show
            break;
          }

          // An update without details empties the payment panels and resets their scrolling state.
          if (info.InformationDetails.Count == 0)
          {
            // deleting info text
            foreach (PosInfoPanel ip in objs)
            {
              ip.InfoText = new string[0];
              ip.ResetVariables();
            }

            break;
          }

          StringCollection rows = new StringCollection();
          // The loop runs once for each distinct PaymentType value, plus one extra pass using the
          // key prefix "currency". Only types whose "<type>-description" is non-empty add a
          // "description<TAB>amount" row.
          for (int i = 0; i < Enum.GetValues(typeof(DbPayment.PaymentType)).Cast<DbPayment.PaymentType>().Distinct().ToArray().Length + 1; i++)
          {
            string type;
            if (i < Enum.GetValues(typeof(DbPayment.PaymentType)).Cast<DbPayment.PaymentType>().Distinct().ToArray().Length)
            {
              type = Enum.GetValues(typeof(DbPayment.PaymentType)).Cast<DbPayment.PaymentType>().Distinct().ToArray().GetValue(i).ToString();
            }
            else
            {
              type = "currency";
            }
            string description = info.GetInformation(type + "-description");
            if (!String.IsNullOrEmpty(description))
            {
              string amount = info.GetInformation(type + "-amount");
              rows.Add(String.Format("{0}\t{1}", description, amount));
            }
          }
          // Either the amount still to pay is shown, or the change section; they never appear
          // together.
          bool amountPaidDisplay = info.GetInformation("amount-to-pay-display") == "yes";
          if (amountPaidDisplay)
          {
            rows.Add(String.Format("{0}:\t{1}", info.GetInformation("to-pay-text"), info.GetInformation("amount-to-pay")));
          }
          else
          {
            // An empty count means no per-currency change rows.
            text = info.GetInformation("currchange-count");
            int currchangeCount = 0;
            if (text != "")
            {
              currchangeCount = Convert.ToInt32(text);
            }

            if (currchangeCount > 0)
            {
              rows.Add("");
              rows.Add(info.GetInformation("change-text"));
              for (int i = 0; i < currchangeCount; i++)
              {
                rows.Add(String.Format("{0}:\t{1}", info.GetInformation("currchange-code-" + i.ToString()),
                  info.GetInformation("currchange-amount-" + i.ToString())));
              }
            }

            bool changeToDisplay = info.GetInformation("change-to-display") == "yes";
            // The system-currency change line is added when there are no per-currency rows or when
            // change-to-display is "yes"; the header is added here only if the per-currency block
            // did not already add it.
            if (currchangeCount == 0 | changeToDisplay)
            {
              if (currchangeCount == 0)
              {
                rows.Add("");
                rows.Add(info.GetInformation("change-text"));
              }
              rows.Add(String.Format("{0}: \t{1}", info.GetInformation("system-currency"), info.GetInformation("change")));
            }

            if (info.GetInformation("cash-to-receive-display") == "yes")
            {
              rows.Add("");
              rows.Add(info.GetInformation("cash-to-receive-text"));
              rows.Add(String.Format("{0}: \t{1}", info.GetInformation("system-currency"), info.GetInformation("cash-to-receive")));
            }
          }

          foreach (PosInfoPanel ip in objs)
          {
            int numberOfBaseCurrencyPayments = rows.Count;

            // A panel with a nonzero parameter gets one extra final row with the amount to pay in
            // the currency of that id. For example, three rows and parameter 7 give four lines,
            // the last being " <TAB>" plus "amount-to-pay-currency-id-7".
            if (amountPaidDisplay && ip.FunctionParameter != 0)
            {
              numberOfBaseCurrencyPayments++;
            }
            var newInfoText = new string[numberOfBaseCurrencyPayments];
            for (int i = 0; i < rows.Count; i++)
            {
              var row = rows[i];
              // Null rows become empty strings, so panels never receive null lines from this case.
              if (row == null)
              {
                row = "";
              }
              newInfoText[i] = row;
            }
            if (amountPaidDisplay && ip.FunctionParameter != 0)
            {
              newInfoText[numberOfBaseCurrencyPayments - 1] = " \t"
                    + info.GetInformation(String.Format("amount-to-pay-currency-id-{0}", ip.FunctionParameter));
            }

            ip.InfoText = newInfoText;
            ip.ResetVariables();
          }
          break;

        case InformationIdentifiers.CustomerInfo:
          objs = GetPanelsByFunction(InfoPanelFunctions.CustomerInfo, InfoPanelFunctions.CustomerInfoExtended);

          if (objs.Count == 0)
          {
            // nothing to show
            break;
          }

          // Basic lines hold the card number and description, plus an optional balance line. Extra
          // lines hold company, address and fiscal data, each added only when its value is
          // non-empty.
          StringCollection basicInfo = new StringCollection();
          basicInfo.Add(String.Format("{0} {1}", info.GetInformation("card-num"), info.GetInformation("description")));
          text = info.GetInformation("balance");
          if (text != "")
          {
            basicInfo.Add(String.Format("{0}: {1}", info.GetInformation("balance-header"), text));
          }

          StringCollection extraInfo = new StringCollection();
          text = info.GetInformation("company-code");
          if (text != "")
          {
            extraInfo.Add(String.Format("{0}: {1} {2}", info.GetInformation("company-header"), text, info.GetInformation("company-description")));
          }
          if (info.GetInformation("address-street") != "" || info.GetInformation("address-town") != "" || info.GetInformation("address-country") != "")
          {
            extraInfo.Add(info.GetInformation("address-header") + ":");
            extraInfo.Add(info.GetInformation("address-street"));
            extraInfo.Add(info.GetInformation("address-town"));
            extraInfo.Add(info.GetInformation("address-zipcode"));
            extraInfo.Add(info.GetInformation("address-country"));
          }
          text = info.GetInformation("fiscal-vat-code");
          if (text != "")
          {
            extraInfo.Add(String.Format("{0}: {1}", info.GetInformation("fiscal-vat-code-header"), text));
          }
          text = info.GetInformation("fiscal-vat-number");
          if (text != "")
          {
            extraInfo.Add(String.Format("{0}: {1}", info.GetInformation("fiscal-vat-number-header"), text));
          }
          foreach (var ip in objs)
          {
            if (ip.FunctionCode == (int)InfoPanelFunctions.CustomerInfo)
            {
              string[] newInfoText = new string[basicInfo.Count];
              for (int i = 0; i < basicInfo.Count; i++)
              {
                newInfoText[i] = basicInfo[i];
              }
              ip.InfoText = newInfoText;
            }
            else
            {
              // Extended panels show the basic lines followed by the extra lines: two basic and
              // three extra give five lines.
              string[] newInfoText = new string[basicInfo.Count + extraInfo.Count];
              for (int i = 0; i < basicInfo.Count; i++)
              {
                newInfoText[i] = basicInfo[i];
              }
              for (int i = basicInfo.Count; i < basicInfo.Count + extraInfo.Count; i++)
              {
                newInfoText[i] = extraInfo[i - basicInfo.Count];
              }
              ip.InfoText = newInfoText;
            }
            ip.ResetVariables();
          }
          break;

        case InformationIdentifiers.ConnectAndSend:
          objs = GetPanelsByFunction(InfoPanelFunctions.ConnectAndSend);
          foreach(var ip in objs)
          {
            ip.InfoText = new string[] { info.GetInformation("ConnectAndSend") };
          }
          break;
        case InformationIdentifiers.OnlineOffline:
          objs = GetPanelsByFunction(InfoPanelFunctions.OnlineOffline);
          objs.ForEach(ip =>
            ip.InfoText = new string[] { info.GetInformation("status") });
          break;
        case InformationIdentifiers.PromotionSuggestedSale:
          objs = GetPanelsByFunction(InfoPanelFunctions.PromotionSuggestedSale);
          objs.ForEach(ip =>
          {
            if (info.GetInformation("text") == null)
            {
              ip.InfoText = null;
            }
            else
            {
              // Carriage returns are removed before splitting on line feeds, so both CRLF and LF
              // text give one entry per line.
              string[] linesToShow = info.GetInformation("text").Replace("\r", "").Split('\n');
              ip.InfoText = linesToShow;
            }
            ip.ResetVariables();
          });
          break;

        case InformationIdentifiers.VATInfo:
          {
            var panels = GetPanelsByFunction(InfoPanelFunctions.VATInfo);

            if (panels.Count <= 0)
            {
              // nothing to show
              break;
            }

            string newArticlesVAT = info.GetInformation("new-articles-vat-index");
            // One line for the transaction VAT, and a second only when a new-articles VAT index is
            // present; only the two-line form scrolls.
            string[] textToShow = new string[string.IsNullOrEmpty(newArticlesVAT) ? 1 : 2];
            textToShow[0] = Trl.T("Transaction VAT: {0}", info.GetInformation("trans-vat-index"));
            if (textToShow.Length > 1)
            {
              textToShow[1] = Trl.T("New articles VAT: {0}", newArticlesVAT);
            }

            foreach (var panel in panels)
            {
              panel.InfoText = textToShow;
              if (textToShow.Length > 1)
              {
                panel.ScrollMode = PosInfoPanel.ScrollModes.Scroll;
                panel.ResetVariables();
              }
              else
              {
                panel.ScrollMode = PosInfoPanel.ScrollModes.None;
              }
            }
          }
          break;

        case InformationIdentifiers.SplitDivideInfo:
          {
            var panels = GetPanelsByFunction(InfoPanelFunctions.SplitDivideInfo);

            if (panels.Count <= 0)
            {
              // nothing to show
              break;
            }

            var panelText = new List<string>();

            // When neither split mode is in progress, panelText stays empty, and the panels are
            // cleared.
            if (info.GetInformation("divide-in-progress") == "yes")
            {
              panelText.Add(Trl.T("Divide Into in progress"));
              panelText.Add("");
              panelText.Add(Trl.T("Split num.: {0}", info.GetInformation("split-num")));
              panelText.Add(Trl.T("Split global total: {0}", info.GetInformation("split-global-total")));
              panelText.Add(Trl.T("Split yet to pay: {0}", info.GetInformation("split-to-pay")));
            }
            else if(info.GetInformation("multisplit-in-progress") == "yes")
            {
              panelText.Add(Trl.T("Multi Split in progress"));
              panelText.Add("");
              panelText.Add(Trl.T("Multi Split amount: {0} / {1}", 
                info.GetInformation("multisplit-currtrans-amount"), 
                info.GetInformation("multisplit-total-amount")));
            }

            foreach (var panel in panels)
            {
              panel.InfoText = panelText.ToArray();
              panel.ResetVariables();
            }
          }
          break;

        case InformationIdentifiers.Plugin:
          {
            var panels = GetPanelsByPluginFunction(info.PluginIdentifier, info.PluginParameter);
            foreach (var panel in panels) {
              //text
              string[] t = new string[info.InformationDetails.Count];
              for (int i = 0; i < info.InformationDetails.Count; i++)
              {
                if (info.InformationDetails.ContainsKey(i.ToString()))
                {
                  t[i] = info.GetInformation(i.ToString());
                }
              }

              //image
              byte[] bArray = info.GetByteArrayInformation("image");
              // The image source has a priority order: a non-empty image in the update, then a
              // fresh copy of the configured image kept in Tag, then no image.
              if (bArray != null && bArray.Length != 0)
              {
                panel.DisposeImage();
                panel.Image = ControlHelper.ByteArrayToBitmap(bArray, false, panel.Size);
              }
              else if (panel.Tag != null)
              {
                panel.DisposeImage();
                panel.Image = new Bitmap((Bitmap)panel.Tag);
              }
              else
              {
                panel.DisposeImage();
                panel.Image = null;
              }

              panel.InfoText = t;

              //bgcolor
              string bgColor = info.GetInformation("BackgroundColor");
              // The background colour changes only when the update supplies one; otherwise the
              // previous colour stays.
              if (!string.IsNullOrEmpty(bgColor))
              {
                panel.BackColor = ColorsHelper.GetColor(bgColor);
              }

              panel.ResetVariables();
            }

          }
          break;

        case InformationIdentifiers.Button:
          {
          // Int32.MinValue serves as the parameter when none is given, and then every button with
          // the function is affected.
          bool blink = Convert.ToInt32(info.GetInformation("ButtonBlink")) == 1;
          int function = Convert.ToInt32(info.GetInformation("ButtonFunction"));
          int param = Int32.MinValue;
          if (!String.IsNullOrEmpty(info.GetInformation("ButtonParameter")))
            param = Convert.ToInt32(info.GetInformation("ButtonParameter"));

          var buttons = GetButtonsByKeyFunctionCode(function);
          if (buttons.Count <= 0)
          {
            // nothing to show
            break;
          }

          var key = new KeyData(function, param);
          // Any existing timer for this key is paused first, so no tick runs while the blink set
          // is changed.
          if (timers.ContainsKey(key))
          {
            timers[key].Change(-1, -1);
          }
          // The lock is awaited for at most three seconds. If it is not obtained, the request is
          // dropped, and an already paused timer stays paused.
          if (!System.Threading.Monitor.TryEnter(blinkingButtons, 3000))
          {
            break;
          }
          try
          {
            foreach (PosButton2 button in buttons)
            {
              if (param == Int32.MinValue || button.FunctionParameter == param)
              {
                if (blink && !blinkingButtons.Contains(button))
                {
                  blinkingButtons.Add(button);
                }
                else if (!blink && blinkingButtons.Contains(button))
                {
                    // A button leaving the blink set has its normal colours restored, since the
                    // last tick may have left them inverted.
                    button.InvertedColors = false;
                    blinkingButtons.Remove(button);
                }
              }
            }

            if (blink)
            {
              int timerMilliseconds = 2000;
              if (!string.IsNullOrEmpty(info.GetInformation("BlinkTimer")))
              {
                timerMilliseconds = Convert.ToInt32(info.GetInformation("BlinkTimer"));
              }
              if (!timers.ContainsKey(key))
              {
                // The timer state is the same function and parameter pair that BlinkTimer uses as
                // its filter. The default period is 2000 ms, and a stopping request leaves the
                // timer paused but kept.
                timers.Add(key, new System.Threading.Timer(BlinkTimer, Tuple.Create(function, param), timerMilliseconds, timerMilliseconds));
              }
              else
              {
                timers[key].Change(timerMilliseconds, timerMilliseconds);
              }
            }
          }
          finally
          {
            System.Threading.Monitor.Exit(blinkingButtons);
          }
          break;
          }


        case InformationIdentifiers.SelectedArticleInfo:
          objs = GetPanelsByFunction(InfoPanelFunctions.SelectedArticleInfo);
          foreach (var ip in objs)
          {
            string str;
            // The panel parameter selects which article field is shown; unknown parameters clear
            // the panel.
            var typeArticleInfo = (InfoPanelSelectedArticleParameters)ip.FunctionParameter;
            switch (typeArticleInfo)
            {
              case InfoPanelSelectedArticleParameters.Description: str = info.GetInformation("description"); break;
              case InfoPanelSelectedArticleParameters.PrintoutNotes: str = info.GetInformation("printout-notes"); break;
              case InfoPanelSelectedArticleParameters.CurrentVATPercent:
                str = info.GetInformation("vat-percent");
                if (!String.IsNullOrEmpty(str))
                {
                  // A VAT value of "10" is shown as "10 %"; an empty value stays empty and clears
                  // the panel.
                  str += " %";
                }
                break;
              case InfoPanelSelectedArticleParameters.ShortDescription: str = info.GetInformation("short-description"); break;
              default: str = null;  break;
            }

            if (String.IsNullOrEmpty(str))
            {
              ip.InfoText = null;
            }
            else
            {
              string[] linesToShow = str.Replace("\r", "").Split('\n');
              ip.InfoText = linesToShow;
            }


            // Same image priority as plugin panels: supplied image, then the Tag copy, then none.
            byte[] bArray = info.GetByteArrayInformation("image");
            if (bArray != null && bArray.Length != 0)
            {
              ip.DisposeImage();
              ip.Image = ControlHelper.ByteArrayToBitmap(bArray, false, ip.Size);
            }
            else if (ip.Tag != null)
            {
              ip.DisposeImage();
              ip.Image = new Bitmap((Bitmap)ip.Tag);
            }
            else
            {
              ip.DisposeImage();
              ip.Image = null;
            }

            ip.ResetVariables();
          }

          objs = GetPanelsByFunction(InfoPanelFunctions.SelectedArticleExtendedInfo);
          foreach (var ip in objs)
          {
            string str = "";
            int pID = ip.FunctionParameter;
            foreach (var item in info.InformationDetails.Keys)
            {
              // Detail keys of the form "<panel parameter>:<label>" belong to that panel. For
              // parameter 3, "3:Weight" with value "1kg" gives the line "Weight : 1kg". The
              // trailing newline leaves one empty final line after the split.
              if (item.ToString().StartsWith(pID.ToString() + ":"))
              {
                str += item.ToString().Replace(pID.ToString() + ":", "") + " : " + info.GetInformation(item.ToString()) + "\n";
              }
            }

            
            if (String.IsNullOrEmpty(str))
            {
              ip.InfoText = null;
            }
            else
            {
              string[] linesToShow = str.Replace("\r", "").Split('\n');
              ip.InfoText = linesToShow;
            }

            ip.ResetVariables();
          }
          break;

        case InformationIdentifiers.CurrentShop:
          objs = GetPanelsByFunction(InfoPanelFunctions.CurrentShop);
          foreach (PosInfoPanel infoPanel in objs)
          {
            infoPanel.InfoText = new string[] { String.Format("{0} {1}", info.GetInformation("code"), info.GetInformation("description")) };
          }
          break;

        case InformationIdentifiers.CurrentTill:
          objs = GetPanelsByFunction(InfoPanelFunctions.CurrentTill);
          foreach (PosInfoPanel infoPanel in objs)
          {
            infoPanel.InfoText = new string[] { String.Format("{0} {1}", info.GetInformation("code"), info.GetInformation("description")) };
          }
          break;

        case InformationIdentifiers.CurrentGuestsNumber:
          objs = GetPanelsByFunction(InfoPanelFunctions.CurrentGuestsNumber);
          foreach (PosInfoPanel infoPanel in objs)
          {
            infoPanel.InfoText = new string[] { info.GetInformation("guests-number") };
          }

          break;

        case InformationIdentifiers.HandheldLevels:
          objs = GetPanelsByFunction(InfoPanelFunctions.HandheldLevels);
          foreach (PosInfoPanel infoPanel in objs)
          {
            infoPanel.InfoText = new string[] { info.GetInformation("handheld-levels-battery"), info.GetInformation("handheld-levels-radio") };
          }

          break;

        case InformationIdentifiers.ComputerName:
          objs = GetPanelsByFunction(InfoPanelFunctions.ComputerName);
          foreach (PosInfoPanel infoPanel in objs)
          {
            infoPanel.InfoText = new string[] { String.Format("{0}", info.GetInformation("computername")) };
          }

          break;

        case InformationIdentifiers.SubtotalWithoutTax:
          objs = GetPanelsByFunction(InfoPanelFunctions.SubtotalWithoutTax);
          foreach (PosInfoPanel infoPanel in objs)
          {
            infoPanel.InfoText = new string[] { info.GetInformation("amount-without-tax") };
          }
          break;

        case InformationIdentifiers.SoftwareVersion:
          objs = GetPanelsByFunction(InfoPanelFunctions.SoftwareVersion);
          foreach (PosInfoPanel infoPanel in objs)
          {
            infoPanel.InfoText = new string[] { String.Format("{0}", info.GetInformation("software-version")) };
          }
          break;
        case InformationIdentifiers.TableOwner:
          objs = GetPanelsByFunction(InfoPanelFunctions.TableOwner);
          foreach (PosInfoPanel pm in objs)
          {
            // A null owner is shown as an empty line.
            pm.InfoText = new string[] { info.GetInformation("table-owner") ?? "" };
          }

          break;
      };

    }


    /// <summary>
    /// Replays a list of information updates in order, but only when the grid has at least one info
    /// panel.
    /// </summary>
    public void RefreshAllInfoPanels(List<InterfaceInformation> infoList)
    {
      if (Controls.Count == 0)
      {
        return; // nothing to do
      }

      if (!Controls.OfType<PosInfoPanel>().Any())
      {
        return; // nothing to do
      }


      foreach (InterfaceInformation info in infoList)
      {
        UpdateInformation(info);
      }
    }

    /// <summary>
    /// Flips the colours of the buttons in the blinking set that match this timer's function and
    /// parameter, so one tick per period makes them alternate between normal and inverted.
    /// </summary>
    private void BlinkTimer(object state)
    {
      // Runs on a thread-pool thread. It waits at most 50 ms for the blink set, skips the tick
      // otherwise, and toggles inverted colours on the buttons matching the timer's function and
      // parameter; a null state toggles all.
      if (System.Threading.Monitor.TryEnter(blinkingButtons, 50))
      {
        try
        {
          var filter = state as Tuple<int, int>;
          foreach (PosButton2 button in blinkingButtons)
          {
            if (filter == null || (button.FunctionCode == filter.Item1 &&
              (filter.Item2 == Int32.MinValue || button.FunctionParameter == filter.Item2)))
            {
              button.InvertedColors = !button.InvertedColors;
            }
          }
        }
        finally
        {
          System.Threading.Monitor.Exit(blinkingButtons);
        }
      }
    }

    /// <summary>
    /// Applies the info text details tied to an event to panels with the InfoText function, matched
    /// by panel parameter against the detail's InfoTextID.
    /// </summary>
    public void InformationEvent(InformationEvents eventIdentifier, object param, byte[] imageOverride)
    {
      List<DbInfoTextDetail> detailList = InfoTexts.GetDetailsForEvent(eventIdentifier, param);

      for (int i = 0; i < Controls.Count; i++)
      {
        PosInfoPanel pip = Controls[i] as PosInfoPanel;
        if (pip != null && pip.FunctionCode == (int)InfoPanelFunctions.InfoText)
        {
          foreach (DbInfoTextDetail id in detailList)
          {
            if (pip.FunctionParameter == id.InfoTextID)
            {
              if (id.Text != null)
              {
                // Text is split on the environment newline, and empty entries are dropped; null
                // text clears the lines and hides the image position.
                pip.InfoText = id.Text.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
              }
              else
              {
                pip.InfoText = null;
                pip.ImagePosition = InfoPanelImagePositions.ImgHidden;
              }
              byte[] bitmapData;
              // The caller's image replaces the detail's own bitmap only when the detail allows
              // it.
              if(id.UseDetailImage && imageOverride != null)
              {
                bitmapData = imageOverride;
              }
              else
              {
                bitmapData = id.BitmapFile;
              }
              if (bitmapData != null)
              {
                pip.DisposeImage();
                pip.Image = ControlHelper.ByteArrayToBitmap(bitmapData, id.IconTransparent, pip.Size);
              }
              else if(pip.Tag != null)
              {
                pip.DisposeImage();
                pip.Image = new Bitmap((Bitmap)pip.Tag);
              }
              else
              {
                pip.DisposeImage();
                pip.Image = null;
              }
              // Only the first matching detail is applied to each panel.
              break;
            }
          }
        }
      }
    }
    /// <summary>
    /// Resizes after UI size modification or UI parts movements.
    /// </summary>
    public void ResizePanel()
    {
      // Grows or shrinks the grid to the bounding box of its visible children and of all graphic
      // shapes, whether visible or not. Because it starts from zero, a grid with none of these
      // ends at 0x0.
      int targetWidth = 0;
      int targetHeight = 0;
      foreach (Control c in Controls)
      {
        if (c?.Visible == true)
        {
          targetWidth = Math.Max(c.Right, targetWidth);
          targetHeight = Math.Max(c.Bottom, targetHeight);
        }
      }
      if (graphicControls?.Count > 0)
      {
        foreach (PosGraphicControl c in graphicControls)
        {
          Control control = c;
          targetWidth = Math.Max(control.Right, targetWidth);
          targetHeight = Math.Max(control.Bottom, targetHeight);
        }
      }

      // The background is rebuilt only when the size actually changes, because the cached bitmap
      // and the drawn shapes depend on it.
      if (targetWidth != Width || targetHeight != Height)
      {
        Width = targetWidth;
        Height = targetHeight;
        SetupBackground();//also graphic controls
      }
    }

    #endregion

    #region Popup layer

    /// <summary>
    /// Returns the Visible flag itself, without checking whether the parents are shown.
    /// </summary>
    public bool IsVisible()
    {
      return Visible;
    }
    /// <summary>
    /// Shows or hides buttons according to popup filters. With null filters, every enabled button
    /// gets the requested visibility. Otherwise, primary and navigation matches get it, unmatched
    /// buttons get the opposite, and support matches get it only when some primary or navigation
    /// button matched. For example, showing with no such match hides both the unmatched and the
    /// support buttons.
    /// </summary>
    private void SetButtonsVisibility(PopupLayerKeyFilter[] filters, bool visibility)
    {
      var buttons = GetAllButtons();
      if (filters == null)
      {
        buttons.ForEach(x => x.Visible = visibility);
        return;
      }

      // Primary and navigation filters are merged, so either kind of match counts as a primary key
      // below.
      var targetKeys = new List<PopupLayerKeyFilter>();
      targetKeys.AddRange(filters?.Where(x => x.Relevance == PopupLayerKeyFilter.KeyRelevance.Primary).ToList());
      targetKeys.AddRange(filters?.Where(x => x.Relevance == PopupLayerKeyFilter.KeyRelevance.Navigation).ToList());
      var validPrimaryKeys = GetValidButtons(buttons, targetKeys);

      var supportList = filters.Where(x => x.Relevance == PopupLayerKeyFilter.KeyRelevance.Support).ToList();
      var validSupportKeys = GetValidButtons(buttons, supportList);

      var visibleKeys = buttons.Except(validPrimaryKeys).Except(validSupportKeys).ToList();
      visibleKeys.ForEach(x => x.Visible = !visibility);
      validPrimaryKeys.ForEach(x => x.Visible = visibility);

      if (validPrimaryKeys.Count == 0)
      {
        visibility = !visibility;
      }
      validSupportKeys.ForEach(x => x.Visible = visibility);
    }
    /// <summary>
    /// Collects top-level buttons, and optionally abc-area buttons. With onlyEnabled, the default,
    /// only enabled buttons are kept; visibility is checked only when onlyEnabled is false.
    /// </summary>
    private List<PosButton2> GetAllButtons(bool checkPosAbcAreas = true, bool onlyEnabled = true, bool onlyVisible = true)
    {
      var buttons = new List<PosButton2>();

      buttons.AddRange(Controls.OfType<PosButton2>()?.Where(x => onlyEnabled ? x.Enabled : onlyVisible ? x.Visible : true));
      if (checkPosAbcAreas)
      {
        Controls.OfType<PosAbcArea>()?.ToList().ForEach(x =>
          buttons.AddRange(x.Buttons?.Where(y => onlyEnabled ? y.Enabled : onlyVisible ? y.Visible : true).ToList() ?? new List<PosButton2>())
        );
      }
      return buttons;
    }
    /// <summary>
    /// Evaluates if there are possible deadlocks in the popup layer where there are no more valid buttons.
    /// <param name="filters">Filters to be evaluated.</param>
    /// </summary>
    public bool EvaluatePossibleDeadlock(PopupLayerKeyFilter[] filters)
    {
      // Reports true when filters exist but no enabled button matches any Primary filter.
      // Navigation filters are not counted here, unlike in SetButtonsVisibility.
      if (filters == null || filters.Count() == 0)
        return false;

      var buttons = GetAllButtons();
      var primaryKeys = filters.Where(x => x.Relevance == PopupLayerKeyFilter.KeyRelevance.Primary).ToList();
      var validPrimaryKeys = GetValidButtons(buttons, primaryKeys);
      return validPrimaryKeys.Count() == 0;
    }
    
    /// <summary>
    /// A button matching several filters is added once per filter, so the result can contain
    /// duplicates.
    /// </summary>
    private static List<PosButton2> GetValidButtons(List<PosButton2> allButtons, List<PopupLayerKeyFilter> targetKeys)
    {
      var result = new List<PosButton2>();
      foreach (PopupLayerKeyFilter filter in targetKeys)
      {
        result.AddRange(allButtons.Where(x => x.FunctionCode == filter.KeyFunction &&
            filter.CheckKey(x.FunctionParameter)));
      }
      return result;
    }
    public void SetVisible(bool visible)
    {
      this.Visible = visible;
    }
    public void ShowButtonsWithFunction(PopupLayerKeyFilter[] functions)
    {
      SetButtonsVisibility(functions, true);
    }

    public void HideButtonsWithFunction(PopupLayerKeyFilter[] functions)
    {
      SetButtonsVisibility(functions, false);
    }
    /// <summary>
    /// Counts visible top-level buttons plus the visible buttons of every abc area.
    /// </summary>
    public int VisibleButtonsCount()
    {
      var count = 0;
      foreach (Control c in Controls)
      {
        if (c is PosButton2 button && button.Visible)
        {
          count += 1;
        }
        else if (c is PosAbcArea abc)
        {
          count += abc.Buttons.Count(b => b.Visible);
        }
      }

      return count;
    }

    #endregion

    /// <summary>
    /// Re-enables the grid and its top-level buttons only; buttons inside abc areas keep their
    /// state, unlike in EnableButtons.
    /// </summary>
    public void Clean()
    {
      Enabled = true;     
      foreach (var c in Controls)
      {
        var button = c as PosButton2;
        if (button != null)
        {
          button.Enabled = true;    
        }
      }
    }
  }
}
