/*
 * Every page holds only spaces, so each key string is a single space; the separator is '.' and
 * MultipleKeys stays the base's empty dictionary.
 */
namespace QUAVORIX.FrontEnd.UserInterface.WPF.Controls.KeyboardLayouts
{
    public class ConfiguratorEmptyLayout : BaseKeyboardLayout, IKeyboardLayout
    {
        protected override string LayoutCode => "configuratorempty";
        protected override string MainKeyboard => @"                                    ";
        protected override string FirstSymbolPage => @"                        ";
        protected override string SecondSymbolPage => @"                        ";
        protected override char DecimalSeparator => '.';
    }
}
