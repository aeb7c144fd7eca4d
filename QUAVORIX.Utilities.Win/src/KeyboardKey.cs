using System.Windows.Forms;

namespace QUAVORIX.Utilities
{
    /// <summary>
    /// A key message (WM_KEYDOWN, WM_KEYUP ...) read apart: its virtual key or character
    /// (MessageChar, from wParam) and its hardware scan code (bits 16 to 23 of lParam), which
    /// keyboard-wedge readers translate with the US layout, whatever layout Windows uses.
    /// </summary>
    public class KeyboardKey
    {
        private const string Plain = "\0\x1b" + "1234567890-=\b\tqwertyuiop[]\r\0asdfghjkl;'`\0\\zxcvbnm,./\0*\0 ";
        private const string Shifted = "\0\x1b" + "!@#$%^&*()_+\b\tQWERTYUIOP{}\r\0ASDFGHJKL:\"~\0|ZXCVBNM<>?\0*\0 ";
        // Mono's X11 driver puts the X key code in bits 16 to 23 of lParam: the scan code plus 8.
        private static readonly int XKeycodeOffset = System.Type.GetType("Mono.Runtime") != null ? 8 : 0;

        /// <summary>
        /// The shift state is taken from the keyboard as the message is read.
        /// </summary>
        public KeyboardKey(ref Message m) : this(ref m, (Control.ModifierKeys & Keys.Shift) != 0)
        {
        }

        public KeyboardKey(ref Message m, bool shiftDown)
        {
            MessageChar = (char)(long)m.WParam;
            Scancode = (int)((((long)m.LParam >> 16) - XKeycodeOffset) & 0xFF);
            ConvertedChar = ScancodeToChar(shiftDown);
        }

        public int Scancode { get; }

        /// <summary>
        /// wParam of the message: the virtual key of a key message, the character of WM_CHAR.
        /// </summary>
        public char MessageChar { get; }

        /// <summary>
        /// The character of the scan code with the shift state given when the key was read; '\0'
        /// for keys without one.
        /// </summary>
        public char ConvertedChar { get; }

        public char ScancodeToChar(bool shiftDown)
        {
            string table = shiftDown ? Shifted : Plain;
            return Scancode < table.Length ? table[Scancode] : '\0';
        }
    }
}
