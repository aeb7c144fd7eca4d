/*
 * Defines the "it" layout with ',' as separator; its symbol pages equal FrLayout's, while the
 * letter page adds è, ò, à and ù keys padded by single '\0' entries.
 */
using System.Collections.Generic;

namespace QUAVORIX.FrontEnd.UserInterface.WPF.Controls.KeyboardLayouts
{
    public class ItLayout : BaseKeyboardLayout, IKeyboardLayout
    {
        protected override string LayoutCode => "it";
        protected override string MainKeyboard => "qwertyuiopè\0asdfghjklòà\0zxcvbnmù,.'\0";
        protected override string FirstSymbolPage => "!@#$€%&\0()-_~=+\0\\;:\"?*/\0";
        protected override string SecondSymbolPage => "•©¥£¢µ½\0¿<>[]{}\0¡|¦¶°¬^\0";
        protected override char DecimalSeparator => ',';

        /// <summary>
        /// The apostrophe key, last on the letter page, holds "!?\"()/_#". Letters with their own
        /// key, such as è, have no entry.
        /// </summary>
        public override Dictionary<char, string> MultipleKeys => new Dictionary<char, string>
        {
            ['q'] = "1",
            ['w'] = "2",
            ['e'] = "ë3èêé",
            ['r'] = "4",
            ['t'] = "5",
            ['y'] = "6",
            ['u'] = "ü7ùûú",
            ['i'] = "ï8ìîí",
            ['o'] = "ö9òôó°",
            ['p'] = "0",
            ['a'] = "áäâà",
            ['c'] = "ç",
            ['n'] = "ñ",
            [','] = ";",
            ['.'] = ":",
            ['\''] = "!?\"()/_#",
        };
    }
}
