using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media.Imaging;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;

namespace QUAVORIX.FrontEnd.UserInterface.WPF.Controls
{
  /// <summary>
  /// WPF table panel.
  /// </summary>
  public class TablePanel : Canvas, ITablePanel
  {
    /// <summary>
    /// Struct to store all needed info for drawing a table image.
    /// </summary>
    public struct TableImage
    {
      /// <summary>
      /// Determines the locating point (origin on the top left corner) of the image.
      /// </summary>
      public Point Origin;

      /// <summary>
      /// Determines the calculation (and clipping) size of the image.
      /// </summary>
      public Size Size;

      /// <summary>
      /// Determines the bounds of the area and position of the table image.
      /// </summary>
      /// <remarks>This bounds are used to determine the maximal possible area used by the image, rather than to determine the location of the image.</remarks>
      public Rect Bounds
      {
        get
        {
          // Only the size is rounded, not the origin. For example, 99.6 x 50.4 becomes 100 x 50.
          return new Rect(Origin, new Size(Math.Round(Size.Width), Math.Round(Size.Height)));
        }
      }

      #region Public properties
      /// <summary>
      /// Determines how the image will be stretched. By default no stretching is applied.
      /// </summary>
      public Stretch StretchMode
      {
        get
        {
          // Uniform scaling is used only when the bitmap exceeds the slot. Smaller bitmaps keep
          // their own size inside the slot.
          if (Image.Width > Size.Width || Image.Height > Size.Height)
          { return Stretch.Uniform; }
          else
          { return Stretch.None; }
        }
      }


      public BitmapSource Image;
      #endregion
    }

    #region Private members
    /// <summary>
    /// Table border.
    /// </summary>
    private readonly Path border;


    /// <summary>
    /// Occurs when the table was clicked.
    /// </summary>
    public EventHandler Click;

    /// <summary>
    /// Indicates whether mouse down is in effect.
    /// </summary>
    private bool mouseDown;

    /// <summary>
    /// Color to be used for drawing the table border.
    /// </summary>
    private Brush borderStroke;

    /// <summary>
    /// Color to be used for filling the table border.
    /// </summary>
    private Brush borderFill;

    /// <summary>
    /// Storage panel for small icons.
    /// </summary>
    private StackPanel spnIcons;

    /// <summary>
    /// Preprint done icon.
    /// </summary>
    private Grid grdPreprintDone;

    /// <summary>
    /// Closing to be confirmed icon.
    /// </summary>
    private Grid grdClosingToBeConfirmed;

    /// <summary>
    /// Pendign preprint icon.
    /// </summary>
    private Grid grdPendingPrintjob;

    /// <summary>
    /// Course to serve icon.
    /// </summary>
    private Grid grdCourseToServe;

    private bool iconsPanelPositionSet;

    /// <summary>
    /// Hall data.
    /// </summary>
    public object HallData { get; set; }

    /// <summary>
    /// Table data.
    /// </summary>
    public object TableData { get; set; }

    #endregion

    #region Public properties
    /// <summary>
    /// Actual width of the control.
    /// </summary>
    public double ActualWidth
    {
      get
      {
        // This reports the border's size rather than the canvas's own, because a Canvas does not
        // size itself to its children.
        return border.ActualWidth;
      }
    }

    /// <summary>
    /// Actual height of the control.
    /// </summary>
    public double ActualHeight
    {
      get
      {
        return border.ActualHeight;
      }
    }

    /// <summary>
    /// Stroke color of the table border.
    /// </summary>
    public Brush BorderStroke
    {
      get
      {
        return borderStroke;
      }
      set
      {
        borderStroke = value;
        // While the border is pressed, the pressed colours stay visible. The new brush is stored
        // and SetMouseUpColor applies it on release.
        if (!mouseDown) border.Stroke = value;
      }
    }

    /// <summary>
    /// Fill color of the table border.
    /// </summary>
    public Brush BorderFill
    {
      get
      {
        return borderFill;
      }
      set
      {
        borderFill = value;
        // The same deferral applies to the fill while the border is pressed.
        if (!mouseDown) border.Fill = value;
      }
    }

    /// <summary>
    /// Icon panel control.
    /// </summary>
    public StackPanel SpnIcons
    {
      get
      {
        return spnIcons;
      }
    }

    /// <summary>
    /// Show icon preprint done.
    /// </summary>
    public bool PreprintDone
    {
      get
      {
        return grdPreprintDone.Visibility == Visibility.Visible;
      }
      set
      {
        grdPreprintDone.Visibility = (value ? Visibility.Visible : Visibility.Collapsed);
      }
    }

    /// <summary>
    /// Show icon closing to be confirmed.
    /// </summary>
    public bool ClosingToBeConfirmed
    {
      get
      {
        return grdClosingToBeConfirmed.Visibility == Visibility.Visible;
      }
      set
      {
        grdClosingToBeConfirmed.Visibility = (value ? Visibility.Visible : Visibility.Collapsed);
      }
    }

    /// <summary>
    /// Show icon pending preprint job.
    /// </summary>
    public bool HasPendingPrintjob
    {
      get
      {
        return grdPendingPrintjob.Visibility == Visibility.Visible;
      }
      set
      {
        grdPendingPrintjob.Visibility = (value ? Visibility.Visible : Visibility.Collapsed);
      }
    }


    /// <summary>
    /// Show course to serve icon.
    /// </summary>
    public bool CourseToServe
    {
      get
      {
        return grdCourseToServe.Visibility == Visibility.Visible;
      }
      set
      {
        grdCourseToServe.Visibility = (value ? Visibility.Visible : Visibility.Collapsed);
      }
    }

    #endregion

    /// <summary>
    /// Set the position of the online icons
    /// </summary>
    /// <param name="relativeText">Relative text block</param>
    public void SetIconsPanelPosition(OutlinedText relativeText)
    {
      // The icons start 1 unit to the right of the label's right edge. ActualWidth is only
      // meaningful after the label has been laid out, and the label needs an explicit Canvas.Left
      // and Canvas.Top.
      double x = (double)(TablePanel.GetLeft(relativeText) + 1 + relativeText.ActualWidth);
      double y = (double)(TablePanel.GetTop(relativeText));
      TablePanel.SetLeft(spnIcons, x);
      TablePanel.SetTop(spnIcons, y);
      iconsPanelPositionSet = true;
    }

    /// <summary>
    /// Icons panel position is set
    /// </summary>
    public bool IconsPanelPositionSet
    {
      get { return iconsPanelPositionSet; }
    }



    public TablePanel()
    { }

    /// <summary>
    /// Constructs a new instance of the WPFTable class.
    /// </summary>
    /// <param name="images">Array of images that constitute the surface of the table.</param>
    /// <param name="borderTickness">Tick thickness of the table border.</param>
    /// <param name="borderOffset">Offset to be applied to table border.</param>
    public TablePanel(TableImage[] images, double borderTickness, double borderOffset) : this()
    {
      CombinedGeometry bounds = new CombinedGeometry();

      foreach (TableImage image in images)
      {
        Image table = new Image();
        table.Source = image.Image;
        table.Width = image.Bounds.Width;
        table.Height = image.Bounds.Height;
        table.Stretch = image.StretchMode;
        table.SnapsToDevicePixels = true;
        this.Children.Add(table);
        Canvas.SetLeft(table, image.Origin.X);
        Canvas.SetTop(table, image.Origin.Y);
        RectangleGeometry geometry = new RectangleGeometry(image.Bounds);
        // Each rectangle is joined to the running union, starting from an empty CombinedGeometry.
        // Overlapping images therefore give one outline around their combined area.
        bounds = new CombinedGeometry(GeometryCombineMode.Union, bounds, geometry);
      }

      // Create a table border
      border = new Path();
      border.Stroke = new SolidColorBrush(Colors.Blue);
      border.StrokeThickness = borderTickness;
      border.Fill = new SolidColorBrush(Color.FromArgb(80, 0x00, 0x00, 0xFF));
      borderStroke = border.Stroke;
      borderFill = border.Fill;
      // The offset is negated before the call, so a positive borderOffset moves the outline to the
      // opposite side from the normal that GenerateBorderGeometry uses.
      border.Data = GenerateBorderGeometry(bounds, -borderOffset);

      border.MouseDown += new MouseButtonEventHandler(border_MouseDown);
      border.MouseEnter += new MouseEventHandler(border_MouseEnter);
      border.MouseUp += new MouseButtonEventHandler(border_MouseUp);
      border.MouseLeave += new MouseEventHandler(border_MouseLeave);

      // The border is added after the images so it is drawn over them and receives the hit tests
      // for the whole table.
      this.Children.Add(border);

      border.ManipulationStarted += new EventHandler<ManipulationStartedEventArgs>(border_ManipulationStarted);
      border.ManipulationCompleted += new EventHandler<ManipulationCompletedEventArgs>(border_ManipulationCompleted);
      // This enables touch manipulation, whose completion below is turned into a click.
      border.IsManipulationEnabled = true;




      spnIcons = new StackPanel();
      spnIcons.Orientation = System.Windows.Controls.Orientation.Horizontal;
      // The width of 390 fits thirteen 30-unit icons side by side.
      spnIcons.Width = 390;
      spnIcons.Height = 40;
      // Icons must not catch input, so presses over them fall through to the border.
      spnIcons.IsHitTestVisible = false;

      this.Children.Add(spnIcons);
      Canvas.SetTop(spnIcons, 20);
      Canvas.SetLeft(spnIcons, 20);


      // icon preprint done

      grdPreprintDone = ((Grid)XamlReader.Parse("\r\n" +
"<Grid xmlns='http://schemas.microsoft.com/winfx/2006/xaml/presentation' Width='30' Height='30' Name='grdPreprintDone'>\r\n" +
" <Viewbox VerticalAlignment='Top' Margin='1'>\r\n" +
"   <Canvas Width='10000' Height='10000'>\r\n" +
"     <Path Fill='#96FFFAFA' Stroke='Red' StrokeThickness='400' Data='M 2000,0 h 6000 q 2000,0 2000,2000 v 6000 q 0,2000 -2000,2000 h -6000 q -2000,0 -2000,-2000 v -6000 q 0,-2000 2000,-2000 z' />\r\n" +
"     <Path Fill='#252525' Data='M1920 4480l6400 0c705,0 1280,575 1280,1280l0 1920c0,705 -575,1280 -1280,1280l-6400 0c-705,0 -1280,-575 -1280,-1280l0 -1920c0,-705 575,-1280 1280,-1280zm320 2560l5760 0c176,0 320,144 320,320l0 640c0,176 -144,320 -320,320l-5760 0c-176,0 -320,-144 -320,-320l0 -640c0,-176 144,-320 320,-320zm0 -1920l640 0c176,0 320,144 320,320l0 0c0,176 -144,320 -320,320l-640 0c-176,0 -320,-144 -320,-320l0 0c0,-176 144,-320 320,-320z'/>\r\n" +
"     <Path Fill='#3E9BD5' Data='M3840 3520l2560 0 0 320 -2560 0 0 -320zm0 -1920l2560 0 0 320 -2560 0 0 -320zm0 640l2560 0 0 320 -2560 0 0 -320zm0 640l2560 0 0 320 -2560 0 0 -320z'/>\r\n" +
"     <Path Fill='#3E9BD5' Data='M2560,640 7680,640 7680,4160 7040,4160 7040,1280 3200,1280 3200,4160 2560,4160z'/>\r\n" +
"  </Canvas>\r\n" +
" </Viewbox>\r\n" +
"</Grid>"));
      spnIcons.Children.Add(grdPreprintDone);


      // icon closing to be confirmed

      grdClosingToBeConfirmed = ((Grid)XamlReader.Parse("\r\n" +
"<Grid xmlns='http://schemas.microsoft.com/winfx/2006/xaml/presentation' Width='30' Height='30' Name='grdClosingToBeConfirmed'>\r\n" +
" <Viewbox VerticalAlignment='Top' Margin='1'>\r\n" +
"   <Canvas Width='10000' Height='10000'>\r\n" +
"      <Path Fill='#96FFFAFA' Stroke='Red' StrokeThickness='400' Data='M 2000,0 h 6000 q 2000,0 2000,2000 v 6000 q 0,2000 -2000,2000 h -6000 q -2000,0 -2000,-2000 v -6000 q 0,-2000 2000,-2000 z' />\r\n" +
"      <Path Fill='#3E9BD5' Data='M6190 2030l-2793 2793 -842 2235c-46,123 -23,254 70,348 93,93 224,116 348,70l2235 -842 2793 -2793 -1810 -1810zm-1231 4355l-1315 495 -494 -494 495 -1315 1313 1313zm1458 -3223l0 0c125,125 125,328 0,453l-1435 1435c-125,125 -328,125 -453,0l0 0c-125,-125 -125,-328 0,-453l1435 -1435c125,-125 328,-125 453,0z' />\r\n" +
"      <Path Fill='#3E9BD5' Data='M9358 1577l-905 -905c-249,-249 -656,-249 -905,0l-905 905 1810 1810 905 -905c249,-249 249,-656 0,-905zm-1131 -226c125,125 125,328 0,453 -125,125 -328,125 -453,0 -125,-125 -125,-328 0,-453 125,-125 328,-125 453,0z'/>\r\n" +
"      <Path Fill='#252525' Data='M8320 3707l0 0 -640 -640 0 0 640 640zm0 265l0 4987c0,353 -287,640 -640,640l-6400 0c-353,0 -640,-287 -640,-640l0 -6720c0,-353 287,-640 640,-640l0 640 0 1 0 0 0 6719c0,0 0,1 1,1l6399 0c0,0 1,0 1,-1l0 -4347 640 -640z'/>\r\n" +
"      <Path Fill='#252525' Data='M6720 640l320 0c27,0 53,3 78,10l-718 718 0 -407c0,-176 144,-320 320,-320zm432 1900l0 0 -752 -752 0 0 752 752zm-5232 -1900l320 0c176,0 320,144 320,320l0 1280c0,176 -144,320 -320,320l-320 0c-176,0 -320,-144 -320,-320l0 -1280c0,-176 144,-320 320,-320zm1600 0l320 0c176,0 320,144 320,320l0 1280c0,176 -144,320 -320,320l-320 0c-176,0 -320,-144 -320,-320l0 -1280c0,-176 144,-320 320,-320zm1600 0l320 0c176,0 320,144 320,320l0 1047 -553 553 -87 0c-176,0 -320,-144 -320,-320l0 -1280c0,-176 144,-320 320,-320z'/>\r\n" +
"  </Canvas>\r\n" +
" </Viewbox>\r\n" +
"</Grid>"));
      spnIcons.Children.Add(grdClosingToBeConfirmed);



      // icon pending printjob

      grdPendingPrintjob = ((Grid)XamlReader.Parse("\r\n" +
"<Grid xmlns='http://schemas.microsoft.com/winfx/2006/xaml/presentation' Width='30' Height='30' Name='grdPendingPrintjob'>\r\n" +
" <Viewbox VerticalAlignment='Top' Margin='1'>\r\n" +
"   <Canvas Width='10000' Height='10000'>\r\n" +
"      <Path Fill='#96FFFAFA' Stroke='Red' StrokeThickness='400' Data='M 2000,0 h 6000 q 2000,0 2000,2000 v 6000 q 0,2000 -2000,2000 h -6000 q -2000,0 -2000,-2000 v -6000 q 0,-2000 2000,-2000 z' />\r\n" +
"\t    <Path Fill='#252525' Data='M1920 4480l6400 0c705,0 1280,575 1280,1280l0 1920c0,705 -575,1280 -1280,1280l-6400 0c-705,0 -1280,-575 -1280,-1280l0 -1920c0,-705 575,-1280 1280,-1280zm320 2560l5760 0c176,0 320,144 320,320l0 640c0,176 -144,320 -320,320l-5760 0c-176,0 -320,-144 -320,-320l0 -640c0,-176 144,-320 320,-320zm0 -1920l640 0c176,0 320,144 320,320l0 0c0,176 -144,320 -320,320l-640 0c-176,0 -320,-144 -320,-320l0 0c0,-176 144,-320 320,-320z'/>\r\n" +
"\t    <Path Fill='#3E9BD5' Data='M3840 3520l2560 0 0 320 -2560 0 0 -320zm0 -1920l2560 0 0 320 -2560 0 0 -320zm0 640l2560 0 0 320 -2560 0 0 -320zm0 640l2560 0 0 320 -2560 0 0 -320z'/>\r\n" +
"\t    <Path Fill='#3E9BD5' Data='M2560,640 7680,640 7680,4160 7040,4160 7040,1280 3200,1280 3200,4160 2560,4160z'/>\r\n" +
"\t    <Path Fill='#FFD700' Data='M5680 1282l3846 6712c117,205 117,439 0,644 -117,205 -319,322 -553,322l-7691 0c-235,0 -436,-117 -553,-322 -117,-205 -117,-439 0,-644l3846 -6712c117,-205 319,-322 553,-322 235,0 436,117 553,322zm-560 318l-3840 6720 7680 0 -3840 -6720z'/>\r\n" +
"\t    <Path Fill='#FFD700' Data='M5120 6720c353,0 640,287 640,640 0,353 -287,640 -640,640 -353,0 -640,-287 -640,-640 0,-353 287,-640 640,-640zm-320 -2880l640 0c176,0 320,144 320,320l0 802c0,110 -12,204 -38,310l-251 1006c-18,72 -81,121 -155,121l-390 0c-74,0 -137,-49 -155,-121l-251 -1006c-27,-107 -38,-200 -38,-310l0 -802c0,-176 144,-320 320,-320z'/>\r\n" +
"  </Canvas>\r\n" +
" </Viewbox>\r\n" +
"</Grid>"));
      spnIcons.Children.Add(grdPendingPrintjob);


      // icon COURSE TO SERVE

      grdCourseToServe = ((Grid)XamlReader.Parse("\r\n" +
"<Grid xmlns='http://schemas.microsoft.com/winfx/2006/xaml/presentation' Width='30' Height='30' Name='grdCourseToServe'>\r\n" +
" <Viewbox VerticalAlignment='Top' Margin='1'>\r\n" +
"   <Canvas Width='10000' Height='10000'>\r\n" +
"    <Path Fill='#96FFFAFA' Stroke='Red' StrokeThickness='400' Data='M 2000,0 h 6000 q 2000,0 2000,2000 v 6000 q 0,2000 -2000,2000 h -6000 q -2000,0 -2000,-2000 v -6000 q 0,-2000 2000,-2000 z' />\r\n" +
"    <Path Fill='#252525' Data='M6360 8640c-142,552 -643,960 -1240,960 -596,0 -1098,-408 -1240,-960l2479 0z'/>\r\n" +
"     <Path Fill='#252525' Data='M6229 2172c858,413 1451,1291 1451,2308 0,1224 0,2447 839,3112 79,63 121,150 121,251l0 157c0,176 -144,320 -320,320l-6400 0c-176,0 -320,-144 -320,-320l0 -157c0,-101 42,-188 121,-251 839,-665 839,-1888 839,-3112 0,-1016 592,-1894 1451,-2308 136,-65 207,-212 173,-359 -16,-69 -24,-140 -24,-213 0,-530 430,-960 960,-960 530,0 960,430 960,960 0,73 -8,145 -24,213 -33,147 37,294 173,359zm-729 787l0 0c-37,149 -171,249 -324,242 -19,-1 -37,-1 -56,-1 -707,0 -1280,573 -1280,1280 0,1014 -9,2097 -452,3019 -55,113 -162,181 -288,181l-1 0c-113,0 -211,-54 -271,-150 -60,-96 -67,-207 -18,-309 392,-817 390,-1830 390,-2742 0,-1060 860,-1920 1920,-1920 28,0 56,1 84,2 99,4 183,49 243,128 60,80 78,173 54,269zm-380 -1679c177,0 320,143 320,320 0,177 -143,320 -320,320 -177,0 -320,-143 -320,-320 0,-177 143,-320 320,-320z'/>\r\n" +
"   </Canvas>\r\n" +
" </Viewbox>\r\n" +
"</Grid>"));
      spnIcons.Children.Add(grdCourseToServe);






      // set visibilities

      grdPreprintDone.Visibility = Visibility.Collapsed;
      grdClosingToBeConfirmed.Visibility = Visibility.Collapsed;
      grdPendingPrintjob.Visibility = Visibility.Collapsed;
      grdCourseToServe.Visibility = Visibility.Collapsed;

    }

    private bool mouseEventsDisabled = false;

    public bool MouseEventsDisabled
    {
      get { return mouseEventsDisabled; }
      set { mouseEventsDisabled = value; }
    }

    private void border_MouseDown(object sender, MouseEventArgs e)
    {
      if (MouseEventsDisabled) return;

      // Set border color when mouse is down
      e.Handled = true;
      // Marking the event handled stops the press from bubbling to parent controls.
      SetMouseDownColor();
    }

    void border_ManipulationStarted(object sender, ManipulationStartedEventArgs e)
    {
      if (MouseEventsDisabled) return;

      // Set border color when mouse is down
      SetMouseDownColor();
    }

    private void border_MouseEnter(object sender, MouseEventArgs e)
    {
      if (MouseEventsDisabled) return;

      // This handles a drag that enters with the left button already held; the border shows
      // pressed feedback without any new press.
      if (e.LeftButton == MouseButtonState.Pressed)
      { SetMouseDownColor(); }
    }

    private void SetMouseDownColor()
    {
      border.Stroke = new SolidColorBrush(Colors.Purple);
      border.Fill = new SolidColorBrush(Color.FromArgb(100, 0xFF, 0xFF, 0xFF));
      // Setting this flag makes the BorderStroke and BorderFill setters stop writing to the border
      // until release.
      mouseDown = true;
    }

    private void border_MouseUp(object sender, MouseEventArgs e)
    {
      if (MouseEventsDisabled) return;

      // Reset border color when mouse is up
      SetMouseUpColor();

      // Fire click event
      e.Handled = true;
      // A click fires on any left or right button release over the border while events are
      // enabled.
      if (Click != null)
        Click(this, new EventArgs());
    }

    void border_ManipulationCompleted(object sender, ManipulationCompletedEventArgs e)
    {
      if (MouseEventsDisabled) return;

      // Reset border color when mouse is up
      SetMouseUpColor();

      // Test if manipulation is obviously not a click
      if (e.TotalManipulation.Translation.Length < 2 && Math.Abs(e.TotalManipulation.Expansion.Length) < 0.1)
      {
        if (Click != null) Click(this, new EventArgs());
      }
    }

    private void border_MouseLeave(object sender, MouseEventArgs e)
    {
      // Leaving the border cancels the pressed look, but a click still depends on a later release.
      if (MouseEventsDisabled) return;

      // Reset border color when mouse is up
      SetMouseUpColor();
    }

    private void SetMouseUpColor()
    {
      // This restores the brushes last given through the properties, or the default ones.
      border.Stroke = borderStroke;
      border.Fill = borderFill;
      mouseDown = false;
    }

    /// <summary>
    /// Adds a new text to table.
    /// </summary>
    /// <param name="x">Text location X.</param>
    /// <param name="y">Text location Y.</param>
    /// <param name="textType">Text type.</param>
    /// <returns>Reference to text element.</returns>
    public OutlinedText AddText(int x, int y, int textType)
    {
      OutlinedText text = new OutlinedText();
      text.FontFamily = new FontFamily("Arial");
      text.FontSize = 16;
      text.FontWeight = FontWeights.ExtraBold;
      text.StrokeBrush = new SolidColorBrush(Colors.Black);
      text.StrokeThickness = 1;
      text.FillBrush = new SolidColorBrush(Colors.White);

      text.SnapsToDevicePixels = true;
      // Labels do not take input, so presses over them reach the border.
      text.IsHitTestVisible = false;

      // The type stored in Tag is the key that UpdateText and CenterPoint look up. Type 1 is the
      // one CenterPoint uses.
      text.Tag = textType;

      this.Children.Add(text);
      Canvas.SetLeft(text, x);
      Canvas.SetTop(text, y);
      return text;
    }

    /// <summary>
    /// Update the text of the element with the given command.
    /// </summary>
    /// <param name="textType">The number (type) value which is written to the Tag property of the text element.</param>
    /// <param name="textToDisplay">Text to display.</param>
    /// <returns>True, if the text with the given command (tag) is found and alterted, otherwise false.</returns>
    public bool UpdateText(int textType, string textToDisplay)
    {
      if (this.Children == null) return false;
      foreach (var child in this.Children)
      {
        OutlinedText text = child as OutlinedText;
        // Only the first label with a matching type is updated. A non-null Tag that is not an int
        // makes the cast throw.
        if (text != null && text.Tag != null && (int)text.Tag == textType)
        {
          text.Text = textToDisplay;
          return true;
        }
      }
      return false;
    }

    /// <summary>
    /// Gets center point of the table.
    /// </summary>
    public Point CenterPoint
    {
      get
      {
        // The starting point is the panel's own Canvas position. It is NaN if no position was set.
        Point point = new Point(Canvas.GetLeft(this), Canvas.GetTop(this));
        foreach (var child in this.Children)
        {
          OutlinedText text = child as OutlinedText;
          if (text != null && text.Tag != null && (int)text.Tag == 1)
          {
            // Only half of the type-1 label's size is added, not its position. Without such a
            // label, the panel's origin is returned.
            point.X += text.ActualWidth / 2;
            point.Y += text.ActualHeight / 2;
            break;
          }
        }
        return point;
      }
    }

    /// <summary>
    /// Constructs new outline for the specified geometry with respect to the specified offset.
    /// </summary>
    /// <param name="source">Source geometry.</param>
    /// <param name="offset">Contour offset.</param>
    /// <returns>New geometry.</returns>
    /// <remarks>Note: This method requires PathGeometry with that PathFigure has no bezier 
    /// (such as ArcSegment, LineSegment, etc.) or polybezier (such as PolyArcSegment, PolyLineSegment, etc.) 
    /// segments (since it flattens them using <see cref="Geometry.GetFlattenedPathGeometry()"/> method)</remarks>
    private PathGeometry GenerateBorderGeometry(Geometry source, double offset)
    {
      // Flattening turns curves into line runs, so the code below only has to deal with
      // LineSegment and PolyLineSegment. The union of rectangles built in the constructor yields
      // figures of that kind.
      PathGeometry originalGeometry = source.GetFlattenedPathGeometry();
      PathGeometry newGeometry = new PathGeometry();

      // Go thru all of the figures in path
      foreach (PathFigure figure in originalGeometry.Figures)
      {
        // Dump the figure to List<Point>
        List<Point> points = DumpFigureToList(figure);

        // Remove uncessesary points
        PathFigure newFigure = new PathFigure();
        PolyLineSegment pls = new PolyLineSegment();
        newFigure.IsClosed = figure.IsClosed;
        // Closed figures test every vertex and wrap around at the ends. Open figures skip the
        // first and last points so the endpoints are never removed.
        for (int i = (figure.IsClosed ? 0 : 1); i < (figure.IsClosed ? points.Count : points.Count - 1); )
        {
          Point p1 = i == 0 ? points[points.Count - 1] : points[i - 1];
          Point p2 = points[i];
          Point p3 = i < points.Count - 1 ? points[i + 1] : points[0];
          double dist = Math.Sqrt((p3.X - p1.X) * (p3.X - p1.X) + (p3.Y - p1.Y) * (p3.Y - p1.Y));
          double dist1 = Math.Sqrt((p2.X - p1.X) * (p2.X - p1.X) + (p2.Y - p1.Y) * (p2.Y - p1.Y));
          double dist2 = Math.Sqrt((p3.X - p2.X) * (p3.X - p2.X) + (p3.Y - p2.Y) * (p3.Y - p2.Y));
          // A vertex is dropped when going through it is less than 5 units longer than the direct
          // jump between its neighbours. For example, (0,0), (10,1), (20,0) gives 20.1 against 20,
          // so (10,1) is removed. The tolerance is absolute, so small tables lose proportionally
          // more detail.
          if (Math.Abs(dist - (dist1 + dist2)) < 5)
          {
            // The index is not advanced after a removal, so the same position is tested again
            // against its new neighbour. This lets a whole run of nearly collinear points collapse
            // into one edge.
            points.RemoveAt(i);
          }
          else
          {
            i++;
          }
        }

        // Now generate new outline for the polygon (using the list of points) and put it into newFigure
        for (int i = 0; i < points.Count; i++)
        {
          // For open figures the missing neighbour is a dummy point. Only the vector toward the
          // real neighbour is used at the two ends below.
          Point p1 = i != 0 ? points[i - 1] : (figure.IsClosed ? points[points.Count - 1] : new Point());
          Point p2 = points[i];
          Point p3 = i < points.Count - 1 ? points[i + 1] : (figure.IsClosed ? points[0] : new Point());

          // Calculate adjacent line vectors
          Vector vBackwardNormal = p2 - p1;
          vBackwardNormal.Normalize();
          // Rotating the direction (x,y) to (-y,x) gives the left-hand normal. For the direction
          // (1,0) it is (0,1). The sign of offset picks the side of the edge the outline moves to,
          // so its effect depends on the figure's winding.
          Vector vBackwardOrthogonal = new Vector(-vBackwardNormal.Y, vBackwardNormal.X);
          Vector vForwardNormal = p3 - p2;
          vForwardNormal.Normalize();
          Vector vForwardOrthogonal = new Vector(-vForwardNormal.Y, vForwardNormal.X);

          // See if it is a new start point
          Point newPoint;
          if (i == 0 && !figure.IsClosed)
          {
            // The ends of an open figure have one adjacent edge only, so they are just moved along
            // that edge's normal.
            newPoint = p2 + offset * vForwardOrthogonal;
          }
          else if (i == points.Count - 1 && !figure.IsClosed)
          {
            newPoint = p2 + offset * vBackwardOrthogonal;
          }
          else
          {
            // Calculate adjacent shifted lines
            Line2D backwardLine = new Line2D(p2, p1);
            Line2D forwardLine = new Line2D(p2, p3);
            Line2D backwardShiftedLine = backwardLine + offset * vBackwardOrthogonal;
            Line2D forwardShiftedLine = forwardLine + offset * vForwardOrthogonal;

            // Get cross point for the shifted lines
            newPoint = backwardShiftedLine * forwardShiftedLine;
          }

          // Determine if it is a new start point
          if (i == 0)
          {
            newFigure.StartPoint = newPoint;
          }
          else
          {
            pls.Points.Add(newPoint);
          }
        }
        // All vertices after the start point go into a single PolyLineSegment. IsClosed, copied
        // from the source figure, draws the closing edge.
        newFigure.Segments.Add(pls);
        newGeometry.Figures.Add(newFigure);
      }
      return newGeometry;
    }

    /// <summary>
    /// Dumps the specified figure into a list of points.
    /// </summary>
    /// <param name="figure">Path figure.</param>
    /// <returns>List of points.</returns>
    /// <remarks>Note: This method requires PathFigure with only PathSegment or PolyPathSegment segments. (such as 
    /// ArcSegment, LineSegment, etc, PolyArcSegment, PolyLineSegment, etc.)</remarks>
    private List<Point> DumpFigureToList(PathFigure figure)
    {
      List<Point> points = new List<Point>();
      // The start point is always added, so the list is never empty and the lookup of the last
      // element below is valid.
      points.Add(figure.StartPoint);
      foreach (PathSegment ps in figure.Segments)
      {
        if (ps is LineSegment)
        {
          points.Add((ps as LineSegment).Point);
        }
        else if (ps is PolyLineSegment)
        {
          for (int i = 0; i < (ps as PolyLineSegment).Points.Count; i++)
          {
            // Consecutive duplicates are skipped, because a zero-length edge would normalize to a
            // NaN vector later on.
            if (!PointsEqual((ps as PolyLineSegment).Points[i], points[points.Count - 1]))
            {
              points.Add((ps as PolyLineSegment).Points[i]);
            }
          }
        }
      }
      // A closed figure closes implicitly. A last point equal to the start is removed so the
      // corner is not counted twice in the neighbour lookups.
      if (figure.IsClosed && PointsEqual(points[points.Count - 1], points[0]))
      {
        points.RemoveAt(points.Count - 1);
      }
      return points;
    }

    /// <summary>
    /// Determines whether two points are (nearly) equal.
    /// </summary>
    /// <param name="pt1">First point.</param>
    /// <param name="pt2">Second point.</param>
    /// <returns>True if the points are equal, otherwise false.</returns>
    private bool PointsEqual(Point pt1, Point pt2)
    {
      // This tolerance only absorbs floating-point noise. Near-collinear points are handled by the
      // larger tolerance in GenerateBorderGeometry.
      return Math.Abs(pt1.X - pt2.X) < 1e-10 && Math.Abs(pt1.Y - pt2.Y) < 1e-10;
    }

    /// <summary>
    /// 2D line algebraic representation.
    /// </summary>
    /// <remarks>2D line is represent as a*x+b*y=c united with a*(p.x-p0.x)+b*(p.y-p0.y)=0.</remarks>
    struct Line2D
    {
      private readonly double a;
      private readonly double b;
      private readonly double c;

      /// <summary>
      /// Creates a new instance.
      /// </summary>
      /// <param name="a">Line equation parameter A.</param>
      /// <param name="b">Line equation parameter B.</param>
      /// <param name="c">Line equation parameter C.</param>
      private Line2D(double a, double b, double c)
      {
        this.a = a;
        this.b = b;
        this.c = c;
      }

      /// <summary>
      /// Creates a new instance.
      /// </summary>
      /// <param name="p1">A point belonging the line.</param>
      /// <param name="p2">A point belonging the line.</param>
      public Line2D(Point p1, Point p2)
      {
        // For the points (0,0) and (10,0) this gives a=0, b=10, c=0, so the line is 10y=0. Both
        // points satisfy a*x+b*y+c=0.
        a = p1.Y - p2.Y;
        b = p2.X - p1.X;
        c = p1.X * p2.Y - p2.X * p1.Y;
      }

      /// <summary>
      /// Gets the shifted line (i.e. line shifted along the normal to the line for the offset defined by the vector).
      /// </summary>
      /// <param name="line">Best fit line.</param>
      /// <param name="vector">Vector to be added.</param>
      /// <returns>Shifted line.</returns>
      public static Line2D operator +(Line2D line, Vector vector)
      {
        // The points (x,y) on the shifted line are those where (x-vx, y-vy) lies on the original
        // line. Expanding a*(x-vx)+b*(y-vy)+c gives the new constant c-a*vx-b*vy.
        return new Line2D(line.a, line.b, line.c - line.a * vector.X - line.b * vector.Y);
      }

      /// <summary>
      /// Gets the cross point of the specified two lines.
      /// </summary>
      /// <param name="line1">First line.</param>
      /// <param name="line2">Second line.</param>
      /// <returns>Cross point, or a point with NaN coordinates if the lines are parallel or (near) identical.</returns>
      public static Point operator *(Line2D line1, Line2D line2)
      {
        // This is Cramer's rule for a1*x+b1*y=-c1 and a2*x+b2*y=-c2. A determinant near zero means
        // the lines are parallel or the same, and the intersection is then undefined.
        double det = line1.a * line2.b - line2.a * line1.b;
        if (Math.Abs(det) < 0.000000001)
        {
          return new Point(double.NaN, double.NaN);
        }
        else
        {
          return new Point((line1.b * line2.c - line2.b * line1.c) / det, (line2.a * line1.c - line1.a * line2.c) / det);
        }
      }

    }
  }
}
