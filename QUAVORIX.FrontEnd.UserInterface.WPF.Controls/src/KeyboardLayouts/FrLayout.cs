/*
 * Defines the "fr" layout with ',' as separator; its letter page starts with a and z, holds é, ù,
 * è and à keys, and pads with single '\0' entries.
 */
using System.Collections.Generic;

namespace QUAVORIX.FrontEnd.UserInterface.WPF.Controls.KeyboardLayouts
{
    public class FrLayout : BaseKeyboardLayout, IKeyboardLayout
    {
        protected override string LayoutCode => "fr";
        protected override string MainKeyboard => "azertyuiopé\0qsdfghjklmù\0wxcvbnèà,.'\0";
        protected override string FirstSymbolPage => "!@#$€%&\0()-_~=+\0\\;:\"?*/\0";
        protected override string SecondSymbolPage => "•©¥£¢µ½\0¿<>[]{}\0¡|¦¶°¬^\0";
        protected override char DecimalSeparator => ',';

        /// <summary>
        /// Because a and z lead the top row, they carry 1 and 2 here, and a also lists its accented
        /// forms after the digit.
        /// </summary>
        public override Dictionary<char, string> MultipleKeys => new Dictionary<char, string>
        {
            ['a'] = "1àâáäãæ",
            ['z'] = "2",
            ['e'] = "ê3èëé",
            ['r'] = "4",
            ['t'] = "5",
            ['y'] = "6ÿý",
            ['u'] = "û7ùüú",
            ['i'] = "î8ìïí",
            ['o'] = "ô9òöóõœ",
            ['p'] = "0",
            ['c'] = "ç",
            ['n'] = "ñ",
            [','] = ";",
            ['.'] = ":",
            ['\''] = "!?-():@;",
        };
    }
}
