using System;
using System.Drawing;
using System.Windows.Forms;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;

namespace QUAVORIX.FrontEnd.UserInterface
{
    /// <summary>
    /// A message box without buttons, centred on the application area and sized to its text. It
    /// closes (DialogResult OK) when an object of one of the close-event types arrives through
    /// ObjectResult, e.g. a card or a barcode.
    /// </summary>
    public class WarningForm : Form, IObjectResult
    {
        private readonly Label lblMessage = new Label();
        private InfoTypesHandler closeEventObjectTypes;
        private object objectResult;

        public WarningForm()
        {
            Name = "WarningForm";
            FormBorderStyle = FormBorderStyle.FixedSingle;
            ControlBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            TopMost = true;
            lblMessage.Dock = DockStyle.Fill;
            lblMessage.TextAlign = ContentAlignment.MiddleCenter;
            lblMessage.Font = new Font("Tahoma", 14f, FontStyle.Bold);
            Controls.Add(lblMessage);
            VisibleChanged += (s, e) => UserInterfaceHelper.UpdateFormsStack(this);
        }

        public void SetupForm(WarningFormParameters p)
        {
            lblMessage.Text = p.Message;
            closeEventObjectTypes = p.CloseEventObjectTypes;
            if (p.DoubleSize)
                lblMessage.Font = new Font(lblMessage.Font.FontFamily, 28f, FontStyle.Bold);

            Rectangle area = UserInterfaceHelper.ApplicationArea;
            Size text = TextRenderer.MeasureText(p.Message, lblMessage.Font, new Size(area.Width - 60, 0), TextFormatFlags.WordBreak);
            ClientSize = new Size(Math.Min(text.Width + 40, area.Width - 20), Math.Min(text.Height + 40, area.Height - 20));
            Location = new Point(area.X + (area.Width - Width) / 2, area.Y + (area.Height - Height) / 2);

            switch (p.BackColor)
            {
                case WarningFormParameters.Color.Error:
                    BackColor = Color.Red;
                    ForeColor = Color.White;
                    break;
                case WarningFormParameters.Color.Warning:
                    BackColor = Color.Orange;
                    ForeColor = Color.Black;
                    break;
                default:
                    BackColor = SystemColors.Window;
                    ForeColor = Color.Blue;
                    break;
            }
        }

        public string CurrentMessage
        {
            get { return lblMessage.Text; }
        }

        public bool AcceptObject(object o)
        {
            return closeEventObjectTypes != null && closeEventObjectTypes.HandlesObject(o);
        }

        public object ObjectResult
        {
            get { return objectResult; }
            set { objectResult = value; DialogResult = DialogResult.OK; }
        }
    }
}
