/*
 * Draws its string as vector geometry, filled with one brush and outlined with a pen, instead of
 * as ordinary glyphs. Every dependency property sends its changes to one callback, which rebuilds
 * a FormattedText, caches its size and outline geometry in fields, and requests a new measure.
 * MeasureOverride then reports the cached size, and OnRender paints an optional background
 * rectangle, the cached geometry and, when Highlight is on, the highlight outline. The font, text
 * and Highlight properties affect both measure and render, while the brushes and stroke thickness
 * affect render only.
 */
using System.Windows;
using System.Windows.Media;
using System.Globalization;

namespace QUAVORIX.FrontEnd.UserInterface.WPF.Controls
{
    public class OutlinedText : FrameworkElement
    {
        public static readonly DependencyProperty FontWeightProperty =
           DependencyProperty.Register("FontWeight", typeof(FontWeight), typeof(OutlinedText), new FrameworkPropertyMetadata(new FontWeight(), affects, new PropertyChangedCallback(OnOutlineTextInvalidated)));
        public static readonly DependencyProperty FontStretchProperty =
            DependencyProperty.Register("FontStretch", typeof(FontStretch), typeof(OutlinedText), new FrameworkPropertyMetadata(new FontStretch(), affects, new PropertyChangedCallback(OnOutlineTextInvalidated)));
        public static readonly DependencyProperty FontFamilyProperty =
            DependencyProperty.Register("FontFamily", typeof(FontFamily), typeof(OutlinedText), new FrameworkPropertyMetadata(new FontFamily("Segoe UI, Arial"), affects, new PropertyChangedCallback(OnOutlineTextInvalidated)));
        public static readonly DependencyProperty FontSizeProperty =
            DependencyProperty.Register("FontSize", typeof(double), typeof(OutlinedText), new FrameworkPropertyMetadata(24.0, affects, new PropertyChangedCallback(OnOutlineTextInvalidated)));
        public static readonly DependencyProperty FontStyleProperty =
        DependencyProperty.Register("FontStyle", typeof(FontStyle), typeof(OutlinedText), new FrameworkPropertyMetadata(new FontStyle(), affects, new PropertyChangedCallback(OnOutlineTextInvalidated)));
        public static readonly DependencyProperty HighlightProperty =
        DependencyProperty.Register("Highlight", typeof(bool), typeof(OutlinedText), new FrameworkPropertyMetadata(false, affects, new PropertyChangedCallback(OnOutlineTextInvalidated)));
        public static readonly DependencyProperty BackgroundProperty =
            DependencyProperty.Register("Background", typeof(Brush), typeof(OutlinedText), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender, new PropertyChangedCallback(OnOutlineTextInvalidated)));
        public static readonly DependencyProperty FillBrushProperty =
            DependencyProperty.Register("FillBrush", typeof(Brush), typeof(OutlinedText), new FrameworkPropertyMetadata(new SolidColorBrush(Colors.LightSteelBlue), FrameworkPropertyMetadataOptions.AffectsRender, new PropertyChangedCallback(OnOutlineTextInvalidated)));
        public static readonly DependencyProperty StrokeBrushProperty =
             DependencyProperty.Register("StrokeBrush", typeof(Brush), typeof(OutlinedText), new FrameworkPropertyMetadata(new SolidColorBrush(Colors.Teal), FrameworkPropertyMetadataOptions.AffectsRender, new PropertyChangedCallback(OnOutlineTextInvalidated)));
        public static readonly DependencyProperty StrokeThicknessProperty =
             DependencyProperty.Register("StrokeThickness", typeof(double), typeof(OutlinedText), new FrameworkPropertyMetadata(0.5, FrameworkPropertyMetadataOptions.AffectsRender, new PropertyChangedCallback(OnOutlineTextInvalidated)));
        public static readonly DependencyProperty TextProperty =
        DependencyProperty.Register("Text", typeof(string), typeof(OutlinedText), new FrameworkPropertyMetadata("", affects, new PropertyChangedCallback(OnOutlineTextInvalidated)));
        /// <summary>
        /// Being a constant, this value is substituted at compile time, so the static field
        /// initializers above can use it even though it is declared after them.
        /// </summary>
        const FrameworkPropertyMetadataOptions affects = FrameworkPropertyMetadataOptions.AffectsMeasure | FrameworkPropertyMetadataOptions.AffectsRender;


        /// <summary>
        /// Rebuilds the geometry for every property change, including brush and thickness changes
        /// that leave the shape the same, then invalidates measure so the new text size reaches
        /// layout.
        /// </summary>
        static void OnOutlineTextInvalidated(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var outLinedText = (OutlinedText)d;
            outLinedText.CreateText();
            outLinedText.InvalidateMeasure();
        }

        /// <summary>
        /// These caches are written only by CreateText; until some property changes after
        /// construction, textSize stays empty and textGeometry is null, so the element measures to
        /// zero.
        /// </summary>
        Size textSize;
        Geometry textGeometry;
        Geometry textHighLightGeometry;
        private void CreateText()
        {
            // Pixels-per-dip comes from the DPI reported for this element, so the text metrics
            // follow the display scaling it is rendered at.
            DpiScale dpi = VisualTreeHelper.GetDpi(this);
            // The Black foreground is never seen, because only the geometry built from this text
            // is drawn, using FillBrush and StrokeBrush; a null Text is formatted as an empty
            // string.
            FormattedText ft = new FormattedText(
                Text==null?"":Text,
                CultureInfo.CurrentCulture,
                FlowDirection.LeftToRight,
                new Typeface(FontFamily, FontStyle, FontWeight, FontStretch),
                FontSize,
                Brushes.Black,
                dpi.PixelsPerDip);

            

            textSize = new Size(ft.Width, ft.Height);
            // Both geometries are built at the origin, which lines them up with the background
            // rectangle drawn at 0,0 in OnRender.
            textGeometry = ft.BuildGeometry(new Point(0, 0));
            // When Highlight is false the previous highlight geometry is kept rather than cleared;
            // OnRender checks Highlight again, so that old shape is not drawn.
            if (Highlight)
            {
                textHighLightGeometry = ft.BuildHighlightGeometry(new Point(0, 0));
            }
            

        }

        protected override Size MeasureOverride(Size constraint)
        {
            // Ignores the constraint and asks for exactly the formatted text's size, e.g. a string
            // measuring 120 by 32 requests 120 by 32 even from a 50-wide slot.
            return textSize;
        }

        protected override Size ArrangeOverride(Size arrangeSize)
        {
            return base.ArrangeOverride(arrangeSize);
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            // The background covers only the measured text bounds, not the arranged size, so extra
            // space given by layout stays transparent.
            if (Background!=null)
                drawingContext.DrawRectangle(Background,null, new Rect(0,0,textSize.Width,textSize.Height));
            // The pen is centred on each glyph edge, so with the default thickness of 0.5 about a
            // quarter unit of stroke falls inside and outside each outline.
            drawingContext.DrawGeometry(FillBrush, new Pen(StrokeBrush, StrokeThickness), textGeometry);
            if (Highlight)
                drawingContext.DrawGeometry(null, new Pen(StrokeBrush, StrokeThickness), textHighLightGeometry);
        }

        public FontWeight FontWeight
        {
            get { return (FontWeight)GetValue(FontWeightProperty); }
            set { SetValue(FontWeightProperty, value); }
        }
        public FontStretch FontStretch
        {
            get { return (FontStretch)GetValue(FontStretchProperty); }
            set { SetValue(FontStretchProperty, value); }
        }
        public FontFamily FontFamily
        {
            get { return (FontFamily)GetValue(FontFamilyProperty); }
            set { SetValue(FontFamilyProperty, value); }
        }
        public double FontSize
        {
            get { return (double)GetValue(FontSizeProperty); }
            set { SetValue(FontSizeProperty, value); }
        }
        public FontStyle FontStyle
        {
            get { return (FontStyle)GetValue(FontStyleProperty); }
            set { SetValue(FontStyleProperty, value); }
        }
        public bool Highlight
        {
            get { return (bool)GetValue(HighlightProperty); }
            set { SetValue(HighlightProperty, value); }
        }
        public Brush Background
        {
            get { return (Brush)GetValue(BackgroundProperty); }
            set { SetValue(BackgroundProperty, value); }
        }
        public Brush FillBrush
        {
            get { return (Brush)GetValue(FillBrushProperty); }
            set { SetValue(FillBrushProperty, value); }
        }
        public Brush StrokeBrush
        {
            get { return (Brush)GetValue(StrokeBrushProperty); }
            set { SetValue(StrokeBrushProperty, value); }
        }
        public double StrokeThickness
        {
            get { return (double)GetValue(StrokeThicknessProperty); }
            set { SetValue(StrokeThicknessProperty, value); }
        }
        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }
    }

}
