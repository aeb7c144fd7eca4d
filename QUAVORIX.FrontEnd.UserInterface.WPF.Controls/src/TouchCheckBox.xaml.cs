/*
 * A touch-oriented checkbox: a mouse press on its panel flips the IsChecked dependency property,
 * whose callback swaps the glyph string in checkBlock, and the Text property is shown in textBlock
 * after a leading space.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;


namespace QUAVORIX.FrontEnd.UserInterface.WPF.Controls
{
    /// <summary>
    /// Logica di interazione per TouchCheckBox.xaml
    /// </summary>
    public partial class TouchCheckBox : UserControl
    {
        public static readonly DependencyProperty IsCheckedProperty =
            DependencyProperty.Register("IsChecked", typeof(bool), typeof(TouchCheckBox),
                new FrameworkPropertyMetadata(false, new PropertyChangedCallback(IsCheckedChanged)));
        public bool IsChecked
        {
            get
            {
                return (bool)GetValue(IsCheckedProperty);
            }
            set
            {
                SetValue(IsCheckedProperty, value);
            }
        }

        public static readonly DependencyProperty TextProperty =
            DependencyProperty.Register("Text", typeof(string), typeof(TouchCheckBox),
                new FrameworkPropertyMetadata("", new PropertyChangedCallback(TextChanged)));
        public string Text
        {
            get
            {
                return (string)GetValue(TextProperty);
            }
            set
            {
                SetValue(TextProperty, value);
            }
        }

        /// <summary>
        /// Glyph strings placed in checkBlock for the checked and unchecked states.
        /// </summary>
        const string checkChar = "\uE0A2";
        const string notCheckChar = "\uE003";

        /// <summary>
        /// Property callbacks run only on a change, and the defaults (false and the empty string)
        /// never trigger them, so the constructor fills both blocks itself. "CheckBox" stays on
        /// screen until Text is set to something other than the empty string.
        /// </summary>
        public TouchCheckBox()
        {
            InitializeComponent();

            checkBlock.Text = notCheckChar;
            textBlock.Text = "CheckBox";
        }

        /// <summary>
        /// Toggles when the button goes down, not when it is released; the new value reaches the
        /// glyph through IsCheckedChanged.
        /// </summary>
        private void panel_OnMouseDown(object sender, MouseButtonEventArgs e)
        {
            IsChecked = !IsChecked;
        }

        /// <summary>
        /// Puts one space before the text; a null Text shows just that space.
        /// </summary>
        private static void TextChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            TouchCheckBox o = (TouchCheckBox)d;
            o.textBlock.Text = " " + e.NewValue?.ToString();
        }
        /// <summary>
        /// Shows checkChar for true and notCheckChar for false.
        /// </summary>
        private static void IsCheckedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            TouchCheckBox o = (TouchCheckBox)d;
            if (Convert.ToBoolean(e.NewValue))
            {
                o.checkBlock.Text = checkChar;
            }
            else
            {
                o.checkBlock.Text = notCheckChar;
            }
        }
    }
}
