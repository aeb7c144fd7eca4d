/*
 * Defines the "de" layout: a 36-character letter page padded by single '\0' entries, two
 * 24-character symbol pages and ',' as decimal separator. It equals SgLayout except for the second
 * symbol page's middle group and the separator.
 */
using System.Collections.Generic;

namespace QUAVORIX.FrontEnd.UserInterface.WPF.Controls.KeyboardLayouts
{
    public class DeLayout : BaseKeyboardLayout, IKeyboardLayout
    {
        protected override string LayoutCode => "de";
        protected override string MainKeyboard => "qwertzuiopü\0asdfghjklöä\0yxcvbnm,.-?\0";
        protected override string FirstSymbolPage => "!@#$€%&\0()<>=*+\0\\;:\"_-/\0";
        protected override string SecondSymbolPage => "•©¥£¢µ½\0()<>=*+\0¿¡|'¶×÷\0";
        protected override char DecimalSeparator => ',';

        /// <summary>
        /// Each read builds a new dictionary. The q-to-p row carries digits 1 to 0, so z, which
        /// sits where y would, gives "6" here.
        /// </summary>
        public override Dictionary<char, string> MultipleKeys => new Dictionary<char, string>
        {
            ['q'] = "1",
            ['w'] = "2",
            ['e'] = "è3éëê",
            ['r'] = "4",
            ['t'] = "5",
            ['z'] = "6",
            ['u'] = "ù7úüû",
            ['i'] = "ì8íïî",
            ['o'] = "ò9óõô",
            ['p'] = "0",
            ['a'] = "ãáàâ",
            ['s'] = "ß",
            ['y'] = "ÿý",
            ['n'] = "ñ",
            [','] = ";",
            ['.'] = ":",
            ['-'] = "\"",
            ['?'] = "_!'()/@#",
        };
    }
}
