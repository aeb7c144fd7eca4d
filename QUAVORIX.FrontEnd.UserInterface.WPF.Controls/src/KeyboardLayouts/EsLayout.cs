/*
 * Defines the "es" layout with ',' as decimal separator; every page pads with pairs of '\0', and
 * the letter page has its own ñ key and a '"' key.
 */
using System.Collections.Generic;

namespace QUAVORIX.FrontEnd.UserInterface.WPF.Controls.KeyboardLayouts
{
    public class EsLayout : BaseKeyboardLayout, IKeyboardLayout
    {
        protected override string LayoutCode => "es";
        protected override string MainKeyboard => "qwertyuiop\0\0asdfghjklñ\0\0zxcvbnm,.\"\0\0";
        protected override string FirstSymbolPage => "!@ª$€*\0\0()-_=+\0\0\\;:'?/\0\0";
        protected override string SecondSymbolPage => "•©%£µ½\0\0<>[]{}\0\0|#&°~^\0\0";
        protected override char DecimalSeparator => ',';

        /// <summary>
        /// Digits 1 to 0 sit on q to p, while the '"' key, the last real key on the letter page,
        /// carries the punctuation "?'!()¿@¡".
        /// </summary>
        public override Dictionary<char, string> MultipleKeys => new Dictionary<char, string>
        {
            ['q'] = "1",
            ['w'] = "2",
            ['e'] = "ê3ëèé",
            ['r'] = "4",
            ['t'] = "5",
            ['y'] = "6ÿý",
            ['u'] = "û7üùú",
            ['i'] = "î8ïìí",
            ['o'] = "ô9öõóò°",
            ['p'] = "0",
            ['a'] = "áâãäàª",
            ['c'] = "ç",
            ['n'] = "ñ",
            [','] = ";",
            ['.'] = ":",
            ['"'] = "?'!()¿@¡"
        };
    }
}
