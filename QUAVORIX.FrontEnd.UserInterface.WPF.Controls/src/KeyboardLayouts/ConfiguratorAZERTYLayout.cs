/*
 * Gives an azerty-ordered letter page padded with spaces, the symbol pages shared by the
 * configurator layouts and a '.' separator; MultipleKeys stays empty.
 */
namespace QUAVORIX.FrontEnd.UserInterface.WPF.Controls.KeyboardLayouts
{
    public class ConfiguratorAZERTYLayout : BaseKeyboardLayout
    {
        protected override string LayoutCode => "configuratorazerty";
        protected override string MainKeyboard => @"azertyuiop  qsdfghjkl   wxcvbnm,.?  ";
        protected override string FirstSymbolPage => @"!@#$%&  ()-_=+  \;:""*/  ";
        protected override string SecondSymbolPage => @"•©€£µ½  <>[]{}  |¦¶°~^  ";
        protected override char DecimalSeparator => '.';
    }
}
