/*
 * A user control that shows an icon string and a caption and behaves as a button with a press-down
 * scale effect. Its two string properties push new values straight into the named text elements of
 * the markup. Mouse, touch and manipulation overrides start one of two storyboards that scale the
 * tile to 95% and back, and a left-button release or a short manipulation raises the direct Click
 * event. On Loaded, a tile with a solid background and no border gets a one-unit border computed
 * from its background colour.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace QUAVORIX.FrontEnd.UserInterface.WPF.Controls
{
    /// <summary>
    /// Interaction logic for LiveTile.xaml
    /// </summary>
    public partial class LiveTile : UserControl
    {
        #region Dependecy properties
        public static readonly DependencyProperty TileIconTextProperty = DependencyProperty.Register("TileIconText", typeof(string), typeof(LiveTile), new FrameworkPropertyMetadata("", new PropertyChangedCallback(OnTileIconTextChanged)));
        public string TileIconText
        {
            get { return (string)GetValue(TileIconTextProperty); }
            set { SetValue(TileIconTextProperty, value); }
        }
        /// <summary>
        /// Runs only when the value changes, so the icon element keeps its markup content until
        /// TileIconText is first set to a different value; Convert.ToString turns a null value into
        /// an empty string.
        /// </summary>
        static void OnTileIconTextChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((LiveTile)d).tileIconText.Text = Convert.ToString(e.NewValue);
        }
        public static readonly DependencyProperty TextProperty = DependencyProperty.Register("Text", typeof(string), typeof(LiveTile), new FrameworkPropertyMetadata("Tile text", new PropertyChangedCallback(OnTextChanged)));
        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }
        static void OnTextChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((LiveTile)d).tileText.Text = Convert.ToString(e.NewValue);
        }
        #endregion

        #region Event handlers
        /// <summary>
        /// Direct routing means Click neither bubbles nor tunnels, so a handler must be attached to
        /// the tile itself, not to a parent.
        /// </summary>
        public static readonly RoutedEvent ClickEvent = EventManager.RegisterRoutedEvent(
            "Click", RoutingStrategy.Direct, typeof(RoutedEventHandler), typeof(LiveTile));
        public event RoutedEventHandler Click
        {
            add { AddHandler(ClickEvent, value); }
            remove { RemoveHandler(ClickEvent, value); }
        } 
        #endregion

        private readonly Storyboard shrinkStoryboard;
        private readonly Storyboard growStoryboard;
        /// <summary>
        /// Both axes are scaled together, so at 0.95 a 200-unit-wide tile shows as 190 units,
        /// centred because of the 0.5 render origin.
        /// </summary>
        private const double shrinkFactor = 0.95;
        private const int animationDuration = 50;

        public LiveTile()
        {
            this.InitializeComponent();

            //Setup the ScaleTransform for the animation
            RenderTransformOrigin = new Point(0.5, 0.5);
            // The storyboards below reach this transform through the paths RenderTransform.ScaleX
            // and RenderTransform.ScaleY, so replacing RenderTransform with another transform type
            // leaves those paths unresolved.
            RenderTransform = new ScaleTransform();

            //Storyboard for when the tile gets tapped/clicked
            var duration = new Duration(TimeSpan.FromMilliseconds(animationDuration));
            // Each storyboard holds one DoubleAnimation per axis, targeting the tile itself; no
            // From is given, so each starts from the value the property has when it begins.
            shrinkStoryboard = new Storyboard();
            var shrinkAnimation = new DoubleAnimation{ Duration = duration, To = shrinkFactor };
            shrinkStoryboard.Children.Add(shrinkAnimation);
            Storyboard.SetTargetProperty(shrinkAnimation, new PropertyPath("RenderTransform.ScaleX"));
            Storyboard.SetTarget(shrinkAnimation, this);
            shrinkAnimation = new DoubleAnimation { Duration = duration, To = shrinkFactor };
            shrinkStoryboard.Children.Add(shrinkAnimation);
            Storyboard.SetTargetProperty(shrinkAnimation, new PropertyPath("RenderTransform.ScaleY"));
            Storyboard.SetTarget(shrinkAnimation, this);

            //Storyboard to make tile grow again
            growStoryboard = new Storyboard();
            var growAnimation = new DoubleAnimation { Duration = duration, To = 1 };
            growStoryboard.Children.Add(growAnimation);
            Storyboard.SetTargetProperty(growAnimation, new PropertyPath("RenderTransform.ScaleX"));
            Storyboard.SetTarget(growAnimation, this);
            growAnimation = new DoubleAnimation { Duration = duration, To = 1 };
            growStoryboard.Children.Add(growAnimation);
            Storyboard.SetTargetProperty(growAnimation, new PropertyPath("RenderTransform.ScaleY"));
            Storyboard.SetTarget(growAnimation, this);

            // allow manipulation if there's a touch screen detected
            if (UIUtilities.TouchScreenPresent())
            {
                IsManipulationEnabled = true;
            }
            // Deferred to Loaded so that Background and BorderBrush values from markup or styles
            // are already applied when the check below runs.
            Loaded += LiveTile_Loaded;
        }

        private void LiveTile_Loaded(object sender, RoutedEventArgs e)
        {
            // An explicit BorderBrush, or a background that is not a SolidColorBrush such as a
            // gradient, leaves the border untouched.
            if (BorderBrush == null)
            {
                SolidColorBrush br = Background as SolidColorBrush;
                if (br != null)
                {
                    // set border to a lighter shade of the tile background
                    BorderBrush = new SolidColorBrush(UIUtilities.ShadeTo(br.Color, Colors.White, 10));
                    BorderThickness = new Thickness(1);
                }
            }
        }

        protected override void OnMouseEnter(MouseEventArgs e)
        {
            // Shrinks again when the pointer re-enters with the button still held, so dragging out
            // and back in restores the pressed look.
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                growStoryboard.Stop();
                shrinkStoryboard.Begin();
            }            
        }
        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            // Each press and release handler stops the opposite storyboard before starting its
            // own, so only one storyboard drives the scale at a time.
            growStoryboard.Stop();
            shrinkStoryboard.Begin();
        }
        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            shrinkStoryboard.Stop();
            growStoryboard.Begin();
            // Click is raised on every left-button release over the tile, after the grow animation
            // has been started.
            this.RaiseEvent(new RoutedEventArgs(ClickEvent));
        }
        protected override void OnMouseLeave(MouseEventArgs e)
        {
            shrinkStoryboard.Stop();
            growStoryboard.Begin();
        }
        protected override void OnTouchDown(TouchEventArgs e)
        {
            growStoryboard.Stop();
            shrinkStoryboard.Begin();
        }
        protected override void OnTouchUp(TouchEventArgs e)
        {
            shrinkStoryboard.Stop();
            growStoryboard.Begin();
        }
        protected override void OnManipulationCompleted(ManipulationCompletedEventArgs e)
        {
            // A gesture whose total translation is under 3 units counts as a tap: a 2-unit drift
            // raises Click, a 5-unit swipe does not. This is reached only when the constructor
            // enabled manipulation.
            if (e.TotalManipulation.Translation.Length<3)
            {
                // raise click event
                this.RaiseEvent(new RoutedEventArgs(ClickEvent));
            }
        }

    }

}
