/*
 * Base for keyboard layouts: a subclass supplies a code, three key-page strings and a decimal
 * separator, and the constructor turns each page into one-character key strings. GetLayout looks
 * for a layout by its code among the IKeyboardLayout objects that ReflectionHelper returns for
 * this assembly. If none matches, it falls back to a new DefaultLayout.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using QUAVORIX.Utilities;

namespace QUAVORIX.FrontEnd.UserInterface.WPF.Controls.KeyboardLayouts
{
    public abstract class BaseKeyboardLayout : IKeyboardLayout
    {
        private static IEnumerable<IKeyboardLayout> _keyboardLayouts = null;

        protected abstract string LayoutCode { get; }
        protected abstract string MainKeyboard { get; }
        protected abstract string FirstSymbolPage { get; }
        protected abstract string SecondSymbolPage { get; }
        protected abstract char DecimalSeparator { get; }

        #region Implementation IKeyboardLayout

        public string Layout { get; set; }
        public virtual Dictionary<char, string> MultipleKeys { get; set; }
        public char DecimalSeparatorKey { get; set; }
        /// <summary>
        /// Letters and numbers starting with left top corner
        /// </summary>
        public string[] MainKeyboardKeys { get; set; }
        /// <summary>
        /// numbers, exclamation marks and math symbols starting with left top corner
        /// </summary>
        public string[] FirstSymbolPageKeys { get; set; }
        /// <summary>
        /// symbols starting with left top corner
        /// </summary>
        public string[] SecondSymbolPageKeys { get; set; }
        #endregion Implementation IKeyboardLayout

        public BaseKeyboardLayout()
        {
            // These abstract properties are read while the base constructor runs, before any
            // subclass constructor, so overrides must not depend on subclass state. Every
            // character becomes its own key, including padding spaces and '\0', so "qw\0" gives
            // "q", "w" and "\0".
            MainKeyboardKeys = MainKeyboard.Select(ch => ch.ToString()).ToArray();
            FirstSymbolPageKeys = FirstSymbolPage.Select(ch => ch.ToString()).ToArray();
            SecondSymbolPageKeys = SecondSymbolPage.Select(ch => ch.ToString()).ToArray();
            DecimalSeparatorKey = DecimalSeparator;
            // Subclasses that override MultipleKeys with a getter build a new dictionary on each
            // read, so this empty dictionary is returned only by layouts that don't override it.
            MultipleKeys = new Dictionary<char, string>();
            Layout = LayoutCode;
        }

        public static IKeyboardLayout GetLayout(string layoutCode)
        {
            // The set is gathered on the first call and reused by all later calls.
            if (_keyboardLayouts == null) _keyboardLayouts = ReflectionHelper.GetAllClassesInheritingFrom<IKeyboardLayout>(new[] { Assembly.GetExecutingAssembly() });
            // Matching is exact and case-sensitive. "us" matches both UsLayout and DefaultLayout,
            // so which one comes back depends on the order of the gathered set.
            IKeyboardLayout result = _keyboardLayouts.Where(l => l.Layout == layoutCode).FirstOrDefault();
            if (result == null) result = new DefaultLayout();
            return result;
        }
    }
}
