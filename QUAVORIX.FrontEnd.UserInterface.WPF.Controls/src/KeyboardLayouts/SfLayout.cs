/*
 * Defines the "sf" layout with '.' as separator; like RuLayout its pages have no '\0' padding, and
 * the letter page holds è, ü, é, à, ä, ç and ö.
 */
using System.Collections.Generic;

namespace QUAVORIX.FrontEnd.UserInterface.WPF.Controls.KeyboardLayouts
{
    public class SfLayout : BaseKeyboardLayout, IKeyboardLayout
    {
        protected override string LayoutCode => "sf";
        protected override string MainKeyboard => "qwertzuiopèüasdfghjkléàäyxcvbnmçö,.'";
        protected override string FirstSymbolPage => "@©#$€%&+()<>~_-=\\;:\"'!*/";
        protected override string SecondSymbolPage => "•¤¥£¢°µ½¿®§[]{}≈¡|¦¶¬^×÷";
        protected override char DecimalSeparator => '.';

        /// <summary>
        /// The apostrophe and the accented keys have no entry, so lookups for them find nothing;
        /// the q-to-p row carries digits 1 to 0.
        /// </summary>
        public override Dictionary<char, string> MultipleKeys => new Dictionary<char, string>
        {
            ['q'] = "1",
            ['w'] = "2",
            ['e'] = "è3ëêé",
            ['r'] = "4",
            ['t'] = "5",
            ['z'] = "6",
            ['u'] = "ù7üûú",
            ['i'] = "ì8ïîí",
            ['o'] = "ò9öôóõ",
            ['p'] = "0",
            ['a'] = "áàâäã",
            ['s'] = "ß",
            ['y'] = "ýÿ",
            ['n'] = "ñ",
            [','] = ";",
            ['.'] = ":",
        };
    }
}
