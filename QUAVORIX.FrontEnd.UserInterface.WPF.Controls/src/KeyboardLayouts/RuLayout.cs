/*
 * Defines the "ru" layout, and PycLayout under the code "pyc", with ',' as separator. All 36
 * letter-page and 24 symbol-page characters are real keys, with no '\0' padding.
 */
using System.Collections.Generic;

namespace QUAVORIX.FrontEnd.UserInterface.WPF.Controls.KeyboardLayouts
{
    public class RuLayout : BaseKeyboardLayout, IKeyboardLayout
    {
        protected override string LayoutCode => "ru";
        protected override string MainKeyboard => "йцукенгшщзхъфывапролджэ?ячсмитьбюё,.";
        protected override string FirstSymbolPage => "@#№$₽&*=<>«»()_-\\;:'\"!+/";
        protected override string SecondSymbolPage => "•©®£₸€–½¿{}[]%π±¡|¦¶°¬~^";
        protected override char DecimalSeparator => ',';

        /// <summary>
        /// Digits 1 to 0 sit on й to з, several letters list further Cyrillic forms, and ',' and
        /// '.' carry dashes, brackets, quotes and other marks.
        /// </summary>
        public override Dictionary<char, string> MultipleKeys => new Dictionary<char, string>
        {
            ['й'] = "1",
            ['ц'] = "2",
            ['у'] = "3ұү",
            ['к'] = "4қҡ",
            ['е'] = "5",
            ['н'] = "6ҥң",
            ['г'] = "7ғҕ",
            ['ш'] = "8",
            ['щ'] = "9",
            ['з'] = "0ҙ",
            ['х'] = "һ",
            ['о'] = "ө",
            ['э'] = "ә",
            ['?'] = "!",
            ['с'] = "ҫ",
            ['и'] = "і",
            [','] = "–-_()",
            ['.'] = "\":…«»/;#"
        };
    }

    /// <summary>
    /// Reuses every RuLayout key; only Layout reads "pyc".
    /// </summary>
    public class PycLayout : RuLayout, IKeyboardLayout
    {
        protected override string LayoutCode => "pyc";
    }
}
