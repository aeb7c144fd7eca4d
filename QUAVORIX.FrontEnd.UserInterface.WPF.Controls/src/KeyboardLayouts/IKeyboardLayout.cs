using System.Collections.Generic;

namespace QUAVORIX.FrontEnd.UserInterface.WPF.Controls.KeyboardLayouts
{
    /// <summary>
    /// Key arrays start at the top-left key and read row by row.
    /// </summary>
    public interface IKeyboardLayout
    {
        string Layout { get; set; }

        char DecimalSeparatorKey { get; set; }

        /// <summary>
        /// Maps a key to the characters offered on long press.
        /// </summary>
        Dictionary<char, string> MultipleKeys { get; set; }

        /// <summary>Letters and numbers starting with left top corner</summary>
        string[] MainKeyboardKeys { get; set; }

        /// <summary>numbers, exclamation marks and math symbols starting with left top corner</summary>
        string[] FirstSymbolPageKeys { get; set; }

        /// <summary>symbols starting with left top corner</summary>
        string[] SecondSymbolPageKeys { get; set; }
    }
}
