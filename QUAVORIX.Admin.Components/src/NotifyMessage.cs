/*
 * Holds the caption, text, buttons and icon for a message box request, so code can raise it
 * through NotifyMessageDelegate without showing any UI itself. The two shorter constructors chain
 * to the full one and default to an OK button with a warning icon.
 */
using System.Windows.Forms;
using QUAVORIX.Translation;

namespace QUAVORIX.Admin.Components
{
    public class NotifyMessage
    {
        public delegate void NotifyMessageDelegate(object sender, NotifyMessage msg);

        public string Caption { get; set; }
        public string Text { get; set; }
        public MessageBoxButtons Buttons { get; set; }
        public MessageBoxIcon Icon { get; set; }

        public NotifyMessage(string caption, 
            string text,
            MessageBoxButtons buttons,
            MessageBoxIcon icon)
        {
            this.Caption = caption;
            this.Text = text;
            this.Buttons = buttons;
            this.Icon = icon;
        }

        public NotifyMessage(string caption, string text) 
            : this(caption, text, MessageBoxButtons.OK, MessageBoxIcon.Warning)
        {

        }

        /// <summary>
        /// The caption is the result of Trl.T("Warning"), looked up when the message is
        /// constructed.
        /// </summary>
        public NotifyMessage(string text) 
            : this(Trl.T("Warning"), text, MessageBoxButtons.OK, MessageBoxIcon.Warning)
        {

        }
    }
}
