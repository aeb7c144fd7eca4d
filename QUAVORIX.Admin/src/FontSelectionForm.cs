using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using QUAVORIX.Admin.Extensions;
using QUAVORIX.Translation;

namespace QUAVORIX.Admin
{
    /// <summary>
    /// Modal choice of a font (name, size, bold, italic, underline, strikeout) and a colour, shown
    /// on a sample. Settings holds the choice once the dialog is closed with OK.
    /// </summary>
    public class FontSelectionForm : XtraForm
    {
        public class FontSettings
        {
            public Font Font;
            public Color Color;
        }

        private FontEdit edFont;
        private SpinEdit edSize;
        private CheckEdit chkBold;
        private CheckEdit chkItalic;
        private CheckEdit chkUnderline;
        private CheckEdit chkStrikeout;
        private ColorPickEdit cpeColor;
        private Label lblSample;
        private SimpleButton btnOK;
        private SimpleButton btnCancel;

        public FontSettings Settings { get; private set; }

        public FontSelectionForm(FontSettings settings, Color[] customColors)
        {
            Settings = settings ?? new FontSettings();
            Font font = Settings.Font ?? new Font("Tahoma", 10f);
            edFont = new FontEdit { Location = new Point(8, 8), Size = new Size(200, 20) };
            edSize = new SpinEdit { Location = new Point(216, 8), Size = new Size(60, 20) };
            chkBold = new CheckEdit { Location = new Point(8, 36), Size = new Size(90, 20), Text = Trl.T("Bold") };
            chkItalic = new CheckEdit { Location = new Point(100, 36), Size = new Size(90, 20), Text = Trl.T("Italic") };
            chkUnderline = new CheckEdit { Location = new Point(8, 60), Size = new Size(90, 20), Text = Trl.T("Underline") };
            chkStrikeout = new CheckEdit { Location = new Point(100, 60), Size = new Size(90, 20), Text = Trl.T("Strikeout") };
            cpeColor = new ColorPickEdit { Location = new Point(196, 36), Size = new Size(80, 20) };
            lblSample = new Label { Location = new Point(8, 88), Size = new Size(268, 48), Text = "AaBbYyZz 123", TextAlign = ContentAlignment.MiddleCenter, BorderStyle = BorderStyle.FixedSingle };
            btnOK = new SimpleButton { Location = new Point(96, 144), Size = new Size(88, 30), Text = Trl.T("OK"), DialogResult = DialogResult.OK };
            btnCancel = new SimpleButton { Location = new Point(188, 144), Size = new Size(88, 30), Text = Trl.T("Cancel"), DialogResult = DialogResult.Cancel };
            edFont.EditValue = font.Name;
            edSize.Value = (decimal)font.Size;
            chkBold.Checked = font.Bold;
            chkItalic.Checked = font.Italic;
            chkUnderline.Checked = font.Underline;
            chkStrikeout.Checked = font.Strikeout;
            cpeColor.Color = Settings.Color;
            if (customColors != null)
                cpeColor.SetRecentColors(customColors);
            foreach (Control control in new Control[] { edFont, edSize, chkBold, chkItalic, chkUnderline, chkStrikeout, cpeColor, lblSample, btnOK, btnCancel })
                Controls.Add(control);
            edFont.EditValueChanged += (s, e) => UpdateSample();
            edSize.EditValueChanged += (s, e) => UpdateSample();
            chkBold.CheckedChanged += (s, e) => UpdateSample();
            chkItalic.CheckedChanged += (s, e) => UpdateSample();
            chkUnderline.CheckedChanged += (s, e) => UpdateSample();
            chkStrikeout.CheckedChanged += (s, e) => UpdateSample();
            cpeColor.ColorChanged += (s, e) => UpdateSample();
            btnOK.Click += btnOK_Click;
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            ClientSize = new Size(284, 182);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = Trl.T("Font");
            UpdateSample();
        }

        private Font ChosenFont()
        {
            FontStyle style = FontStyle.Regular;
            if (chkBold.Checked) style |= FontStyle.Bold;
            if (chkItalic.Checked) style |= FontStyle.Italic;
            if (chkUnderline.Checked) style |= FontStyle.Underline;
            if (chkStrikeout.Checked) style |= FontStyle.Strikeout;
            float size = Math.Max(1f, (float)edSize.Value);
            return new Font(Convert.ToString(edFont.EditValue), size, style);
        }

        private void UpdateSample()
        {
            lblSample.Font = ChosenFont();
            lblSample.ForeColor = cpeColor.Color;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            Settings.Font = ChosenFont();
            Settings.Color = cpeColor.Color;
        }
    }
}
