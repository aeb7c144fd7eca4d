namespace QUAVORIX.FrontEnd.UserInterface
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media;
    using System.Windows.Media.Animation;

    /// <summary>
    /// Holds one hall's canvas and shows it scaled (ContentScale) and moved (ContentOffsetX/Y, in
    /// content units). A double click (DoubleClickZoomEnabled) or, once ClickToZoomIn is set, a
    /// single click zooms in by two around the clicked point and raises ZoomInClickProcessed.
    /// </summary>
    public class ZoomAndPanControl : ContentControl
    {
        private readonly ScaleTransform scale = new ScaleTransform(1, 1);
        private readonly TranslateTransform translate = new TranslateTransform();
        private double contentScale = 1, offsetX, offsetY;

        /// <summary>
        /// Length of the zoom animation in seconds; 0 applies a change at once.
        /// </summary>
        public double AnimationDuration { get; set; }

        public bool DoubleClickZoomEnabled { get; set; }

        /// <summary>
        /// Makes the next single click zoom in; it is cleared by that click.
        /// </summary>
        public bool ClickToZoomIn { get; set; }

        public event EventHandler ZoomInClickProcessed;

        public ZoomAndPanControl()
        {
            ClipToBounds = true;
        }

        protected override void OnContentChanged(object oldContent, object newContent)
        {
            base.OnContentChanged(oldContent, newContent);
            if (newContent is UIElement)
            {
                TransformGroup group = new TransformGroup();
                group.Children.Add(translate);
                group.Children.Add(scale);
                ((UIElement)newContent).RenderTransform = group;
            }
        }

        public double ContentScale
        {
            get { return contentScale; }
            set
            {
                contentScale = Math.Max(0.05, value);
                Animate(scale, ScaleTransform.ScaleXProperty, contentScale);
                Animate(scale, ScaleTransform.ScaleYProperty, contentScale);
            }
        }

        public double ContentOffsetX
        {
            get { return offsetX; }
            set { offsetX = value; Animate(translate, TranslateTransform.XProperty, -value); }
        }

        public double ContentOffsetY
        {
            get { return offsetY; }
            set { offsetY = value; Animate(translate, TranslateTransform.YProperty, -value); }
        }

        /// <summary>
        /// Scales the content so all of it fits the control, from the top left corner.
        /// </summary>
        public void ScaleToFit()
        {
            FrameworkElement content = Content as FrameworkElement;
            if (content == null || ActualWidth <= 0 || ActualHeight <= 0)
                return;
            double w = content.ActualWidth > 0 ? content.ActualWidth : content.Width;
            double h = content.ActualHeight > 0 ? content.ActualHeight : content.Height;
            if (double.IsNaN(w) || double.IsNaN(h) || w <= 0 || h <= 0)
                return;
            ContentOffsetX = 0;
            ContentOffsetY = 0;
            ContentScale = Math.Min(ActualWidth / w, ActualHeight / h);
        }

        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonUp(e);
            if (ClickToZoomIn)
            {
                ClickToZoomIn = false;
                ZoomInAt(e.GetPosition(this));
            }
        }

        protected override void OnMouseDoubleClick(MouseButtonEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            if (DoubleClickZoomEnabled)
                ZoomInAt(e.GetPosition(this));
        }

        /// <summary>
        /// Doubles the scale keeping the content point under the click where it was.
        /// </summary>
        private void ZoomInAt(Point p)
        {
            double x = offsetX + p.X / contentScale, y = offsetY + p.Y / contentScale;
            ContentScale = contentScale * 2;
            ContentOffsetX = x - p.X / contentScale;
            ContentOffsetY = y - p.Y / contentScale;
            ZoomInClickProcessed?.Invoke(this, EventArgs.Empty);
        }

        private void Animate(Animatable target, DependencyProperty property, double value)
        {
            if (AnimationDuration > 0)
                target.BeginAnimation(property, new DoubleAnimation(value, TimeSpan.FromSeconds(AnimationDuration)));
            else
            {
                target.BeginAnimation(property, null);
                target.SetValue(property, value);
            }
        }
    }
}
