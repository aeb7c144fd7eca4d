/*
 * Matches the qwerty configurator layout except that z and y trade places on the letter page; it
 * shares the symbol pages, the '.' separator and the empty MultipleKeys.
 */
namespace QUAVORIX.FrontEnd.UserInterface.WPF.Controls.KeyboardLayouts
{
    public class ConfiguratorQWERTZLayout : BaseKeyboardLayout, IKeyboardLayout
    {
        protected override string LayoutCode => "configuratorqwertz";
        protected override string MainKeyboard => @"qwertzuiop  asdfghjkl   yxcvbnm,.?  ";
        protected override string FirstSymbolPage => @"!@#$%&  ()-_=+  \;:""*/  ";
        protected override string SecondSymbolPage => @"•©€£µ½  <>[]{}  |¦¶°~^  ";
        protected override char DecimalSeparator => '.';
    }
}
