using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace QUAVORIX.FrontEnd.UserInterface.Controls
{
    /// <summary>
    /// Numeric touch keypad typing into a text box: 7 8 9 / 4 5 6 / 1 2 3 / Esc 0 Backspace.
    /// Digits are appended up to the box's MaxLength, Backspace removes the last character, Esc
    /// raises EscPressed for the form to decide.
    /// </summary>
    public class PosNumpad : Panel
    {
        private static readonly string[] Keys = { "7", "8", "9", "4", "5", "6", "1", "2", "3", "Esc", "0", "\u2190" };
        private readonly PosButton2[] buttons = new PosButton2[Keys.Length];
        private int keyDistance = 2;

        public event EventHandler EscPressed;

        public PosNumpad()
        {
            for (int i = 0; i < Keys.Length; i++)
            {
                buttons[i] = new PosButton2 { Text = Keys[i], Name = "btnKey" + i, MinimumSize = System.Drawing.Size.Empty, DoubleClickToClick = true };
                buttons[i].Click += Key_Click;
                Controls.Add(buttons[i]);
            }
            LayoutKeys();
        }

        /// <summary>
        /// The text box the digits go to.
        /// </summary>
        [Browsable(false)]
        public TextBox TextBox { get; set; }

        /// <summary>
        /// Gap between the keys, in pixels.
        /// </summary>
        [DefaultValue(2)]
        public int KeyDistance
        {
            get { return keyDistance; }
            set { keyDistance = value; LayoutKeys(); }
        }

        protected override void OnResize(EventArgs eventargs)
        {
            base.OnResize(eventargs);
            LayoutKeys();
        }

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            foreach (PosButton2 button in buttons)
            {
                button.Font = Font;
            }
        }

        /// <summary>
        /// Three columns and four rows share the panel, KeyDistance apart.
        /// </summary>
        private void LayoutKeys()
        {
            int width = Math.Max(1, (Width - 2 * keyDistance) / 3);
            int height = Math.Max(1, (Height - 3 * keyDistance) / 4);
            for (int i = 0; i < buttons.Length; i++)
            {
                buttons[i]?.SetBounds(i % 3 * (width + keyDistance), i / 3 * (height + keyDistance), width, height);
            }
        }

        private void Key_Click(object sender, EventArgs e)
        {
            string key = ((PosButton2)sender).Text;
            if (key == "Esc")
            {
                EscPressed?.Invoke(this, EventArgs.Empty);
            }
            else if (TextBox == null)
            {
                return;
            }
            else if (key == "\u2190")
            {
                if (TextBox.Text.Length > 0)
                    TextBox.Text = TextBox.Text.Substring(0, TextBox.Text.Length - 1);
            }
            else if (TextBox.MaxLength <= 0 || TextBox.Text.Length < TextBox.MaxLength)
            {
                TextBox.Text += key;
            }
        }
    }
}
