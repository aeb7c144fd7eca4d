using System.Drawing;
using System.Windows.Forms;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;

namespace QUAVORIX.FrontEnd.UserInterface.Debug
{
    /// <summary>
    /// Debug window (/dbg switch) standing for the customer display: shows the two lines the
    /// device manager sends to its displays.
    /// </summary>
    public class DebugPeripheralsForm : Form, IDisplay
    {
        private readonly Label lblLine1 = new Label();
        private readonly Label lblLine2 = new Label();

        public DebugPeripheralsForm()
        {
            Name = "DebugPeripheralsForm";
            Text = "Display";
            ClientSize = new Size(320, 70);
            BackColor = Color.Black;
            foreach (Label l in new[] { lblLine1, lblLine2 })
            {
                l.ForeColor = Color.Lime;
                l.Font = new Font(FontFamily.GenericMonospace, 14f, FontStyle.Bold);
                l.Dock = DockStyle.Top;
                l.Height = 32;
            }
            Controls.Add(lblLine2);
            Controls.Add(lblLine1);
        }

        public void Display(string line1, string line2)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(() => Display(line1, line2)));
                return;
            }
            lblLine1.Text = line1;
            lblLine2.Text = line2;
        }

        void IDisplay.Close()
        {
            Display("", "");
        }
    }
}
