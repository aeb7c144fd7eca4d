/*
 * Defines the "fi" layout: å, ö and ä have their own keys, the letter page ends with ? and ! keys,
 * single '\0' entries pad each page, and ',' is the separator.
 */
using System.Collections.Generic;

namespace QUAVORIX.FrontEnd.UserInterface.WPF.Controls.KeyboardLayouts
{
    public class FiLayout : BaseKeyboardLayout, IKeyboardLayout
    {
        protected override string LayoutCode => "fi";
        protected override string MainKeyboard => "qwertyuiopå\0asdfghjklöä\0zxcvbnm,.?!\0";
        protected override string FirstSymbolPage => "@#$€%&*\0()«»_-+\0\\;:\"'=/\0";
        protected override string SecondSymbolPage => "•©¥£¢µ½\0¿<>[]{}\0¡|¦¶°~^\0";
        protected override char DecimalSeparator => ',';

        /// <summary>
        /// Besides digits on q to p, many consonants list accented forms, '!' holds the punctuation
        /// and '?' offers only "-". Lookup is by exact character, so uppercase letters find no
        /// entry.
        /// </summary>
        public override Dictionary<char, string> MultipleKeys => new Dictionary<char, string>
        {
            ['q'] = "1",
            ['w'] = "ẅ2ŵẁẃ",
            ['e'] = "ê3ěëéè",
            ['r'] = "4řŕ",
            ['t'] = "5ŧť",
            ['y'] = "ÿ6ŷỳý",
            ['u'] = "ü7ûùúũ",
            ['i'] = "ï8îìíĩ",
            ['o'] = "ö9ôòóǿõø",
            ['p'] = "0",
            ['a'] = "áàãâæǽǻ",
            ['s'] = "ßśŝš",
            ['d'] = "ďđ",
            ['g'] = "ǧǥĝ",
            ['h'] = "ȟĥ",
            ['j'] = "ĵ",
            ['k'] = "ǩ",
            ['l'] = "ĺľ",
            ['z'] = "ǯźʒž",
            ['c'] = "ćĉč",
            ['n'] = "ŋńñň",
            [','] = ";",
            ['.'] = ":",
            ['?'] = "-",
            ['!'] = "_\"'()/@#",
        };
    }
}
