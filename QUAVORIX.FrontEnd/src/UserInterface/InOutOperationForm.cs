using System.Drawing;
using System.Windows.Forms;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using Trl = QUAVORIX.Translation.Trl;

namespace QUAVORIX.FrontEnd.UserInterface
{
    /// <summary>
    /// Asks whether a presence control registers an entrance or an exit.
    /// </summary>
    public class InOutOperationForm : Form
    {
        private PresenceOperation result = PresenceOperation.Cancel;

        public InOutOperationForm()
        {
            Name = "InOutOperationForm";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            ControlBox = false;
            Text = Trl.T("Presence control");
            ClientSize = new Size(480, 130);
            Font = new Font("Tahoma", 14f, FontStyle.Bold);
            AddButton(Trl.T("In"), 10, Color.Lime, PresenceOperation.In);
            AddButton(Trl.T("Out"), 170, Color.Orange, PresenceOperation.Out);
            AddButton(Trl.T("Cancel"), 330, Color.Red, PresenceOperation.Cancel);
        }

        private void AddButton(string text, int left, Color color, PresenceOperation operation)
        {
            Button b = new Button { Text = text, Bounds = new Rectangle(left, 20, 140, 90), BackColor = color };
            b.Click += (s, e) => { result = operation; DialogResult = DialogResult.OK; };
            Controls.Add(b);
        }

        public static PresenceOperation GetPresenceOperation(IWin32Window owner)
        {
            using (InOutOperationForm f = new InOutOperationForm())
            {
                f.ShowDialog(owner);
                return f.result;
            }
        }
    }
}
