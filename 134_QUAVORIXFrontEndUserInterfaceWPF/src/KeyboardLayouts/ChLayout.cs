namespace QUAVORIX.FrontEnd.UserInterface.WPF.Controls.KeyboardLayouts
{
    /// <summary>
    /// Keeps every UsLayout key. This LayoutCode does not override the base member, so Layout still
    /// reads "us".
    /// </summary>
    public class ChLayout : UsLayout, IKeyboardLayout
    {
        public string LayoutCode => "ch";
    }
}
