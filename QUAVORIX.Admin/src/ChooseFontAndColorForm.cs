using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using QUAVORIX.Admin.Extensions;
using QUAVORIX.Translation;

namespace QUAVORIX.Admin
{
    /// <summary>
    /// Modal choice of a font name with a text and a background colour, shown on a sample. After
    /// OK, FontName, ChosenForeColor and ChosenBackColor hold the choice.
    /// </summary>
    public class ChooseFontAndColorForm : XtraForm
    {
        private FontEdit edFont;
        private ColorPickEdit cpeForeColor;
        private ColorPickEdit cpeBackColor;
        private Label lblFore;
        private Label lblBack;
        private Label lblSample;
        private SimpleButton btnOK;
        private SimpleButton btnCancel;

        public ChooseFontAndColorForm()
        {
            edFont = new FontEdit { Location = new Point(8, 8), Size = new Size(268, 20) };
            lblFore = new Label { Location = new Point(8, 38), Size = new Size(120, 20), Text = Trl.T("Text color") };
            cpeForeColor = new ColorPickEdit { Location = new Point(136, 36), Size = new Size(140, 20) };
            lblBack = new Label { Location = new Point(8, 64), Size = new Size(120, 20), Text = Trl.T("Background color") };
            cpeBackColor = new ColorPickEdit { Location = new Point(136, 62), Size = new Size(140, 20) };
            lblSample = new Label { Location = new Point(8, 92), Size = new Size(268, 40), Text = "AaBbYyZz 123", TextAlign = ContentAlignment.MiddleCenter, BorderStyle = BorderStyle.FixedSingle };
            btnOK = new SimpleButton { Location = new Point(96, 140), Size = new Size(88, 30), Text = Trl.T("OK"), DialogResult = DialogResult.OK };
            btnCancel = new SimpleButton { Location = new Point(188, 140), Size = new Size(88, 30), Text = Trl.T("Cancel"), DialogResult = DialogResult.Cancel };
            foreach (Control control in new Control[] { edFont, lblFore, cpeForeColor, lblBack, cpeBackColor, lblSample, btnOK, btnCancel })
                Controls.Add(control);
            edFont.EditValueChanged += (s, e) => UpdateSample();
            cpeForeColor.ColorChanged += (s, e) => UpdateSample();
            cpeBackColor.ColorChanged += (s, e) => UpdateSample();
            cpeForeColor.SetRecentColors(Admin.CustomColors);
            cpeBackColor.SetRecentColors(Admin.CustomColors);
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            ClientSize = new Size(284, 178);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
        }

        public string FontName
        {
            get { return Convert.ToString(edFont.EditValue); }
        }

        public Color ChosenForeColor
        {
            get { return cpeForeColor.Color; }
        }

        public Color ChosenBackColor
        {
            get { return cpeBackColor.Color; }
        }

        /// <summary>Loads the current font name and colours before the dialog is shown.</summary>
        public void SelectFontAndColor(string title, string fontName, Color foreColor, Color backColor)
        {
            Text = title;
            edFont.EditValue = fontName;
            cpeForeColor.Color = foreColor;
            cpeBackColor.Color = backColor;
            UpdateSample();
        }

        private void UpdateSample()
        {
            string name = FontName;
            if (!string.IsNullOrEmpty(name))
                lblSample.Font = new Font(name, 10f);
            lblSample.ForeColor = ChosenForeColor;
            lblSample.BackColor = ChosenBackColor;
        }
    }
}
