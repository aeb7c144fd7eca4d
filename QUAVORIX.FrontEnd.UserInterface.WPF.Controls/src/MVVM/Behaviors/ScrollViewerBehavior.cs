/*
 * Lets a bound integer drive the scrolling of the attached ScrollViewer. The integer's value is
 * never used as a position; only whether it rose or fell matters. Each change moves one step
 * forward or back along every axis whose scrollbar visibility is Auto or Visible. Once the step
 * would reach the end, the view wraps back to the start.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interactivity;

namespace QUAVORIX.FrontEnd.UserInterface.WPF.Controls.MVVM.Behaviors
{
    public class ScrollViewerBehavior : Behavior<ScrollViewer>
    {
        #region Properties
        /// <summary>
        /// With no metadata registered, both step sizes default to 0.
        /// </summary>
        public static readonly DependencyProperty VerticalScrollStepProperty =
          DependencyProperty.Register(nameof(VerticalScrollStep),
          typeof(double), typeof(ScrollViewerBehavior));
        public double VerticalScrollStep
        {
            get => (double)GetValue(VerticalScrollStepProperty);
            set => SetValue(VerticalScrollStepProperty, value);
        }

        public static readonly DependencyProperty HorizontalScrollStepProperty =
          DependencyProperty.Register(nameof(HorizontalScrollStep),
          typeof(double), typeof(ScrollViewerBehavior));
        public double HorizontalScrollStep
        {
            get => (double)GetValue(HorizontalScrollStepProperty);
            set => SetValue(HorizontalScrollStepProperty, value);
        }

        public static readonly DependencyProperty ScrollOffsetProperty =
          DependencyProperty.Register(nameof(ScrollOffset),
          typeof(int),
          typeof(ScrollViewerBehavior), new PropertyMetadata(ScrollOffsetChanged));
        public int ScrollOffset
        {
            get => ToInt(GetValue(ScrollOffsetProperty));
            set => SetValue(ScrollOffsetProperty, value);
        }
        #endregion

        #region Events
        /// <summary>
        /// Change ScrollOffset
        /// increase: Scroll Down
        /// decrease: Scroll Up
        /// </summary>

        public static void ScrollOffsetChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // A missing old or new value counts as 0.
            int oldValue = e.OldValue == null ? 0 : (int)e.OldValue;
            int newValue = e.NewValue == null ? 0 : (int)e.NewValue;

            // The callback fires only when the value changes, so false here means the value fell.
            bool increase = oldValue < newValue;

            if (d is ScrollViewerBehavior viewer && viewer.AssociatedObject != null)
            {
                if (viewer.AssociatedObject.VerticalScrollBarVisibility == ScrollBarVisibility.Auto ||
                    viewer.AssociatedObject.VerticalScrollBarVisibility == ScrollBarVisibility.Visible)
                {
                    var stepValue = increase ? viewer.VerticalScrollStep : -viewer.VerticalScrollStep;
                    viewer.AssociatedObject.ScrollToVerticalOffset(viewer.AssociatedObject.ContentVerticalOffset + stepValue);
                    // Example: with step 50, offset 160 and ScrollableHeight 200, 210 ≥ 200, so
                    // the view jumps to the top. When the content fits, ScrollableHeight is 0 and
                    // every forward change jumps to the top.
                    if ((viewer.AssociatedObject.ContentVerticalOffset + stepValue).CompareTo(viewer.AssociatedObject.ScrollableHeight) >= 0) viewer.AssociatedObject.ScrollToTop();
                }

                if (viewer.AssociatedObject.HorizontalScrollBarVisibility == ScrollBarVisibility.Auto ||
                    viewer.AssociatedObject.HorizontalScrollBarVisibility == ScrollBarVisibility.Visible)
                {
                    var stepValue = increase ? viewer.HorizontalScrollStep : -viewer.HorizontalScrollStep;
                    viewer.AssociatedObject.ScrollToHorizontalOffset(viewer.AssociatedObject.ContentHorizontalOffset + stepValue);
                    // Example: with ScrollableWidth 300, offset 200 and step 80, 280 is below 300
                    // but leaves only 20, which is less than the step, so a forward change snaps
                    // to the right end. The next forward change reaches 380 ≥ 300 and wraps to the
                    // left.
                    if ((viewer.AssociatedObject.ContentHorizontalOffset + stepValue).CompareTo(viewer.AssociatedObject.ScrollableWidth) >= 0) viewer.AssociatedObject.ScrollToLeftEnd();
                    else if (viewer.AssociatedObject.ScrollableWidth - (viewer.AssociatedObject.ContentHorizontalOffset + stepValue) < stepValue && increase) viewer.AssociatedObject.ScrollToRightEnd();
                }
            }
        }
        /// <summary>
        /// Returns 0 for a value whose text isn't an int.
        /// </summary>
        private int ToInt(object value)
        {
            int r = 0;
            int.TryParse(value?.ToString(), out r);
            return r;
        }
        #endregion
    }
}
