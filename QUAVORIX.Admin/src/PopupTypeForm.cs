using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using QUAVORIX.Translation;

namespace QUAVORIX.Admin
{
    /// <summary>
    /// Asks which kind of enhanced keyboard a new till template is for: enhanced touch screen or
    /// enhanced pocket PC.
    /// </summary>
    public class PopupTypeForm : XtraForm
    {
        private readonly RadioGroup rgType;

        private PopupTypeForm()
        {
            rgType = new RadioGroup { Location = new Point(8, 8), Size = new Size(260, 64) };
            rgType.Properties.Items.Add(new RadioGroupItem((int)KeyboardConfig.KeyboardTypes.EnhancedTouch, Trl.T("Touch screen enhanced")));
            rgType.Properties.Items.Add(new RadioGroupItem((int)KeyboardConfig.KeyboardTypes.EnhancedPocketPC, Trl.T("Pocket PC enhanced")));
            rgType.EditValue = (int)KeyboardConfig.KeyboardTypes.EnhancedTouch;
            Controls.Add(rgType);
            var btnOK = new SimpleButton { Text = Trl.T("OK"), DialogResult = DialogResult.OK, Location = new Point(84, 80), Size = new Size(88, 30) };
            var btnCancel = new SimpleButton { Text = Trl.T("Cancel"), DialogResult = DialogResult.Cancel, Location = new Point(180, 80), Size = new Size(88, 30) };
            Controls.Add(btnOK);
            Controls.Add(btnCancel);
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            ClientSize = new Size(276, 118);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = Trl.T("Till template type");
        }

        /// <summary>True with the chosen type when the user confirms, false when cancelled.</summary>
        public static bool GetTillTemplateType(out KeyboardConfig.KeyboardTypes tillType)
        {
            using (var form = new PopupTypeForm())
            {
                bool ok = form.ShowDialog() == DialogResult.OK;
                tillType = (KeyboardConfig.KeyboardTypes)(int)form.rgType.EditValue;
                return ok;
            }
        }
    }
}
