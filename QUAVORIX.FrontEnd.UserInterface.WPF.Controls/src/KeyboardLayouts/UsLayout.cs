/*
 * Defines the "us" layout, whose keys ChLayout and DefaultLayout also inherit, with '.' as
 * separator; every page pads with pairs of '\0'.
 */
using System.Collections.Generic;

namespace QUAVORIX.FrontEnd.UserInterface.WPF.Controls.KeyboardLayouts
{
    public class UsLayout : BaseKeyboardLayout, IKeyboardLayout
    {
        protected override string LayoutCode => "us";
        protected override string MainKeyboard => "qwertyuiop\0\0asdfghjkl'\0\0zxcvbnm,.?\0\0";
        protected override string FirstSymbolPage => "!@#$%&\0\0()-_=+\0\0\\;:\"*/\0\0";
        protected override string SecondSymbolPage => "•©€£µ½\0\0<>[]{}\0\0|¦¶°~^\0\0";
        protected override char DecimalSeparator => '.';

        /// <summary>
        /// Besides digits on q to p, the apostrophe key lists curly and straight quotes, itself
        /// included, and '?' holds the punctuation. ChLayout and DefaultLayout read this same
        /// getter.
        /// </summary>
        public override Dictionary<char, string> MultipleKeys => new Dictionary<char, string>
        {
            ['q'] = "1",
            ['w'] = "ẁ2ẅŵẃ",
            ['e'] = "è3ëêéē",
            ['r'] = "4",
            ['t'] = "5þ",
            ['y'] = "ỳ6ÿŷý",
            ['u'] = "ù7üûúū",
            ['i'] = "ì8ïîíī",
            ['o'] = "ò9öôóœōõ",
            ['p'] = "0",
            ['a'] = "âáàāäåãæ",
            ['s'] = "šß",
            ['d'] = "ð",
            ['g'] = "ĝ",
            ['h'] = "ĥ",
            ['j'] = "ĵ",
            ['\''] = "‘\"’“'”",
            ['c'] = "çĉ",
            ['n'] = "ñ",
            [','] = ";",
            ['.'] = ":",
            ['?'] = "#!/()_-@",
        };
    }
}
