/*
 * Gives a qwerty-ordered letter page padded with spaces rather than '\0', the shared configurator
 * symbol pages and a '.' separator, with no MultipleKeys entries.
 */
namespace QUAVORIX.FrontEnd.UserInterface.WPF.Controls.KeyboardLayouts
{
    public class ConfiguratorQWERTYLayout : BaseKeyboardLayout, IKeyboardLayout
    {
        protected override string LayoutCode => "configuratorqwerty";
        protected override string MainKeyboard => @"qwertyuiop  asdfghjkl   zxcvbnm,.?  ";
        protected override string FirstSymbolPage => @"!@#$%&  ()-_=+  \;:""*/  ";
        protected override string SecondSymbolPage => @"•©€£µ½  <>[]{}  |¦¶°~^  ";
        protected override char DecimalSeparator => '.';
    }
}
