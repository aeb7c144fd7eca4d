/*
 * Hosts one TerminalClient that fills a window sized to TerminalManager.Width and Height. It
 * forwards the client's key presses and mouse events to TerminalManager, and passes bitmap region
 * updates back down to the client.
 */
#region

using System.Windows.Forms;

#endregion

namespace QUAVORIX.FrontEnd.Terminal
{
    internal partial class ClientForm : Form
    {
        private readonly TerminalClient control;

        internal ClientForm()
        {
            InitializeComponent();

            ClientSize = new System.Drawing.Size(TerminalManager.Width, TerminalManager.Height);
            control = new TerminalClient();
            control.Bounds = new System.Drawing.Rectangle(0, 0, TerminalManager.Width, TerminalManager.Height);
            control.Setup();
            control.MouseEvent += OnMouseEvent;
            control.KeyPress += control_KeyPress;
            Controls.Add(control);
        }

        private void control_KeyPress(object sender, KeyPressEventArgs e)
        {
            int key = e.KeyChar;
            // Codes 13, 8 and 27 are Enter, Backspace and Escape. Those and printable characters
            // go to the manager; any other control character only triggers a refresh.
            if (key == 13 || key == 8 || key == 27 || key >= ' ')
                TerminalManager.ProcessKeypressEvent(key);
            else
                TerminalManager.Refresh();
        }

        private void OnMouseEvent(int x, int y, bool down)
        {
            TerminalManager.MouseClick(x, y, down);
        }

        private void ClientForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The user cannot close the window, while closes for any other reason go ahead.
            if (e.CloseReason == CloseReason.UserClosing)
                e.Cancel = true;
        }


        public void RefreshRegion(int x, int y, System.Drawing.Bitmap bmp)
        {
            control.RefreshRegion(x, y, bmp);
        }
    }
}
