using System.Reflection;
using System.Windows.Forms;
using System.Windows.Forms.Integration;

namespace QUAVORIX.FrontEnd.UserInterface
{
    /// <summary>
    /// The Windows Forms window a WPF till screen (alpha keypad, tables map) is shown in: the WPF
    /// control fills it through WpfHost, and the control's window members act on this form.
    /// </summary>
    public class WpfContainerForm : Form
    {
        // A Control field, so that the form's type loads without WPF (Mono): the coordinator tests
        // every open window for this type.
        private Control wpfHost;
        public ElementHost WpfHost { get { return (ElementHost)wpfHost; } private set { wpfHost = value; } }

        /// <param name="name">The window name the coordinator knows the screen by.</param>
        public WpfContainerForm(string name)
        {
            Name = name;
            FormBorderStyle = UserInterfaceHelper.ShowFormBorders ? FormBorderStyle.FixedSingle : FormBorderStyle.None;
            StartPosition = FormStartPosition.Manual;
            ShowInTaskbar = false;
        }

        /// <summary>
        /// Puts the control into the form and hands the form to the control's ownerForm field,
        /// through which the control's Bounds, Show, ShowDialog and DialogResult work.
        /// </summary>
        public void SetWpfContent(System.Windows.UIElement content)
        {
            if (WpfHost == null)
            {
                WpfHost = new ElementHost();
                WpfHost.Dock = DockStyle.Fill;
                Controls.Add(WpfHost);
            }
            WpfHost.Child = content;
            FieldInfo owner = content.GetType().GetField("ownerForm", BindingFlags.Instance | BindingFlags.NonPublic);
            if (owner != null && owner.FieldType.IsAssignableFrom(typeof(WpfContainerForm)))
                owner.SetValue(content, this);
        }
    }
}
