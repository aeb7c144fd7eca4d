/*
 * Takes every UsLayout key and the "us" code; GetLayout's fallback when nothing matches.
 */
namespace QUAVORIX.FrontEnd.UserInterface.WPF.Controls.KeyboardLayouts
{
    public class DefaultLayout : UsLayout, IKeyboardLayout
    {
    }
}
