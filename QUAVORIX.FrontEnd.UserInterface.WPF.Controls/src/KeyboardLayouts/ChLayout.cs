namespace QUAVORIX.FrontEnd.UserInterface.WPF.Controls.KeyboardLayouts
{
    /// <summary>
    /// Keeps every UsLayout key; only Layout reads "ch".
    /// </summary>
    public class ChLayout : UsLayout, IKeyboardLayout
    {
        protected override string LayoutCode => "ch";
    }
}
