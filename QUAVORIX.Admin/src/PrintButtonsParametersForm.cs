using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using QUAVORIX.Admin.Components;
using QUAVORIX.Admin.Extensions;
using QUAVORIX.FrontEnd.UserInterface.Controls;
using QUAVORIX.Translation;

namespace QUAVORIX.Admin
{
    /// <summary>
    /// Colours of the print buttons of a layer: every change is shown on the buttons at once, and
    /// Cancel puts the colours they had back.
    /// </summary>
    public class PrintButtonsParametersForm : XtraForm
    {
        private ColorPickEdit cpeForeColor;
        private ColorPickEdit cpeBackColor;
        private QUAVORIXLabelControl lblForeColor;
        private QUAVORIXLabelControl lblBackColor;
        private SimpleButton btnOK;
        private SimpleButton btnCancel;
        private PrintButtonsContainer container;

        public PrintButtonsParametersForm()
        {
            lblForeColor = new QUAVORIXLabelControl { Location = new Point(8, 12), Size = new Size(120, 20), Text = Trl.T("Text color") };
            cpeForeColor = new ColorPickEdit { Location = new Point(136, 10), Size = new Size(140, 20) };
            lblBackColor = new QUAVORIXLabelControl { Location = new Point(8, 40), Size = new Size(120, 20), Text = Trl.T("Background color") };
            cpeBackColor = new ColorPickEdit { Location = new Point(136, 38), Size = new Size(140, 20) };
            btnOK = new SimpleButton { Location = new Point(92, 72), Size = new Size(88, 30), Text = Trl.T("OK"), DialogResult = DialogResult.OK };
            btnCancel = new SimpleButton { Location = new Point(188, 72), Size = new Size(88, 30), Text = Trl.T("Cancel"), DialogResult = DialogResult.Cancel };
            foreach (Control control in new Control[] { lblForeColor, cpeForeColor, lblBackColor, cpeBackColor, btnOK, btnCancel })
                Controls.Add(control);
            cpeForeColor.ColorChanged += (s, e) => { if (container != null) container.ButtonsForeColor = cpeForeColor.Color; };
            cpeBackColor.ColorChanged += (s, e) => { if (container != null) container.ButtonsBackColor = cpeBackColor.Color; };
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            ClientSize = new Size(284, 110);
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            Text = Trl.T("Print buttons");
        }

        public DialogResult GetPrintButtonsProperties(Point location, PrintButtonsContainer printContainer)
        {
            Color oldFore = printContainer.ButtonsForeColor;
            Color oldBack = printContainer.ButtonsBackColor;
            Location = location;
            container = null;
            cpeForeColor.Color = oldFore;
            cpeBackColor.Color = oldBack;
            cpeForeColor.SetRecentColors(Admin.CustomColors);
            cpeBackColor.SetRecentColors(Admin.CustomColors);
            container = printContainer;
            DialogResult result = ShowDialog();
            if (result != DialogResult.OK)
            {
                printContainer.ButtonsForeColor = oldFore;
                printContainer.ButtonsBackColor = oldBack;
            }
            container = null;
            return result;
        }
    }
}
