/*
 * Defines the "sg" layout: the same letter page, first symbol page and MultipleKeys as DeLayout,
 * but '.' as separator and brackets, braces, ~, ° and ^ in the second page's middle group.
 */
using System.Collections.Generic;

namespace QUAVORIX.FrontEnd.UserInterface.WPF.Controls.KeyboardLayouts
{
    public class SgLayout : BaseKeyboardLayout, IKeyboardLayout
    {
        protected override string LayoutCode => "sg";
        protected override string MainKeyboard => "qwertzuiopü\0asdfghjklöä\0yxcvbnm,.-?\0";
        protected override string FirstSymbolPage => "!@#$€%&\0()<>=*+\0\\;:\"_-/\0";
        protected override string SecondSymbolPage => "•©¥£¢µ½\0[]{}~°^\0¿¡|'¶×÷\0";
        protected override char DecimalSeparator => '.';

        /// <summary>
        /// Each read returns a new dictionary, so changes made to a returned instance are not kept,
        /// and assigning MultipleKeys does not affect this getter.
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
