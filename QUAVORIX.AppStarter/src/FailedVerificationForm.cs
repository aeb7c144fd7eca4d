using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace QUAVORIX.AppStarter
{
    /// <summary>
    /// Lists the assemblies that failed the check before the program's start.
    /// </summary>
    public class FailedVerificationForm : Form
    {
        public FailedVerificationForm(List<AssemblyChecker.AssemblyInfo> assemblyErrors)
        {
            Text = "Assembly verification failed";
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(560, 320);
            TopMost = true;

            var label = new Label
            {
                Dock = DockStyle.Top,
                Height = 36,
                Padding = new Padding(6),
                Text = "The application cannot be started: these assemblies do not match.\nThe previous version will be restored."
            };
            var list = new ListBox { Dock = DockStyle.Fill, IntegralHeight = false };
            list.Items.AddRange(assemblyErrors.Select(e => (object)e.ToString()).ToArray());
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom, Height = 32 };

            Controls.Add(list);
            Controls.Add(label);
            Controls.Add(ok);
            AcceptButton = ok;
        }
    }
}
