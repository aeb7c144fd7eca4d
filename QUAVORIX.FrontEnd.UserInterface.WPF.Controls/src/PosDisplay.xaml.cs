/*
 * A WPF user control that shows two lines of text, set together through Display, and exposes a
 * FrameTickness dependency property that defaults to 4.0.
 */
using System.Windows;
using System.Windows.Controls;

namespace QUAVORIX.FrontEnd.UserInterface.WPF.Controls
{
    /// <summary>
    /// Interaction logic for PosDisplay.xaml
    /// </summary>
    public partial class PosDisplay : UserControl
    {
        /// <summary>
        /// The registered name must match the FrameTickness wrapper below for XAML to set it.
        /// </summary>
        public static readonly DependencyProperty FrameTicknessProperty = DependencyProperty.Register("FrameTickness", typeof(double), typeof(PosDisplay), new FrameworkPropertyMetadata(4.0));
        public PosDisplay()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Both lines are replaced on each call, and UIUtilities.Refresh runs only after both are
        /// set.
        /// </summary>
        public void Display(string line1, string line2)
        {
            this.lblLine1.Text = line1;
            this.lblLine2.Text = line2;
            UIUtilities.Refresh(this);
        }

        public void Close()
        {
        }

        public double FrameTickness
        {
            get { return (double)GetValue(FrameTicknessProperty); }
            set { SetValue(FrameTicknessProperty, value); }
        }
    }
}
