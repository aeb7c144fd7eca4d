using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace QUAVORIX.FrontEnd.UserInterface.WPF.Controls
{
    /// <summary>
    /// Touch key of the WPF screens (the table map's toolbar). A highlighted key marks the mode in
    /// use with a thick orange frame.
    /// </summary>
    public class PosButton : Button
    {
        public static readonly DependencyProperty IsHighligthedProperty = DependencyProperty.Register(
            "IsHighligthed", typeof(bool), typeof(PosButton), new PropertyMetadata(false, OnIsHighligthedChanged));

        public bool IsHighligthed
        {
            get => (bool)GetValue(IsHighligthedProperty);
            set => SetValue(IsHighligthedProperty, value);
        }

        public PosButton()
        {
            // The key is pressed by touch and never takes the keyboard focus from the input boxes.
            Focusable = false;
        }

        private static void OnIsHighligthedChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            var button = (PosButton)sender;
            if ((bool)e.NewValue)
            {
                button.BorderBrush = Brushes.Orange;
                button.BorderThickness = new Thickness(4);
            }
            else
            {
                button.ClearValue(BorderBrushProperty);
                button.ClearValue(BorderThicknessProperty);
            }
        }
    }
}
