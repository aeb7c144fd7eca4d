/*
 * Modal dialog where the user picks a background fill: default, one color, or a two-color
 * gradient, with Color.Transparent standing for an unused color. GetBackgroundColors loads the old
 * colors, selects the matching fill style and then opens the dialog. While the dialog is open,
 * each style or color change passes the current pair to OnBackgroundColorChanged. The method
 * itself returns just the dialog result, so the caller learns the colors through that callback.
 */
using DevExpress.XtraEditors;
using System;
using System.Drawing;
using System.Windows.Forms;
using QUAVORIX.Admin.Components;
using QUAVORIX.Admin.Extensions;

namespace QUAVORIX.Admin
{
    public partial class ChooseBackgroundColorForm : XtraForm
    {
        public delegate void BackgroundColorChangedEvent(Color color1, Color color2);
        public BackgroundColorChangedEvent OnBackgroundColorChanged;

        /// <summary>
        /// Stays true until GetBackgroundColors has loaded the old colors and fill style, so the
        /// change handlers raised by that setup don't call the callback.
        /// </summary>
        private bool skipEvents = true;
        private Color _color1 = Color.Transparent;
        private Color _color2 = Color.Transparent;

        public ChooseBackgroundColorForm()
        {
            InitializeComponent();

            cpeColor1.SetRecentColors(Admin.CustomColors);
            cpeColor2.SetRecentColors(Admin.CustomColors);
        }

        private void rgFillStyle_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Index 0 is Default, 1 Single color and 2 Gradient; a color the style doesn't use is
            // stored as Transparent, so a single color yields the pair (color, Transparent).
            if (rgFillStyle.SelectedIndex == 0)
            {
                grpColor1.Enabled = false;
                grpColor2.Enabled = false;
                _color1 = _color2 = Color.Transparent;
            }
            else if (rgFillStyle.SelectedIndex == 1)
            {
                grpColor1.Enabled = true;
                grpColor2.Enabled = false;
                _color1 = cpeColor1.Color;
                _color2 = Color.Transparent;
            }
            else
            {
                grpColor1.Enabled = true;
                grpColor2.Enabled = true;
                _color1 = cpeColor1.Color;
                _color2 = cpeColor2.Color;
            }

            if (OnBackgroundColorChanged != null && !skipEvents)
                OnBackgroundColorChanged(_color1, _color2);
        }
        public DialogResult GetBackgroundColors(Point startupPosition, Color oldColor1, Color oldColor2)
        {
            Location = startupPosition;
            cpeColor1.Color = oldColor1;
            cpeColor2.Color = oldColor2;
            // Infers the fill style from which colors are Transparent: a transparent first color
            // means default, a transparent second color means single color, and anything else
            // means gradient.
            if (oldColor1 == Color.Transparent)
                rgFillStyle.SelectedIndex = 0;
            else if (oldColor2 == Color.Transparent)
                rgFillStyle.SelectedIndex = 1;
            else
                rgFillStyle.SelectedIndex = 2;

            Globals.TranslateForm(this);

            skipEvents = false;
            return ShowDialog();
        }

        private void CpeColor2_ColorChanged(object sender, EventArgs e)
        {
            _color2 = cpeColor2.Color;
            if (OnBackgroundColorChanged != null && !skipEvents)
                OnBackgroundColorChanged(_color1, _color2);
        }

        private void CpeColor1_ColorChanged(object sender, EventArgs e)
        {
            _color1 = cpeColor1.Color;
            if (OnBackgroundColorChanged != null && !skipEvents)
                OnBackgroundColorChanged(_color1, _color2);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }
    }
}
