/*
 * Shows a modal dialog that edits a PosListBox in place, so every change shows at once on the list
 * passed in. GetPosListBoxProperties copies the list's scroll button width, font scaling, colours
 * and skin state into the controls, sets showing, then opens the dialog. The handlers write each
 * change straight back to the list and refresh it. OK and Cancel only set the DialogResult that is
 * returned to the caller.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using QUAVORIX.Admin.Components;
using QUAVORIX.Admin.Extensions;
using QUAVORIX.FrontEnd.UserInterface.Controls;
using QUAVORIX.SharedData.DbData;

namespace QUAVORIX.Admin
{
    public partial class PosListBoxPropertiesForm : GenericAdminForm
    {
        private PosListBox _posListBox;
        private DbDataRecord _skinRecord;
        /// <summary>
        /// Width to restore when Hide buttons is unchecked, since hiding sets the live width to 0.
        /// </summary>
        private int _previousScrollButtonsPercentWidth;
        /// <summary>
        /// Stays false while the controls are first filled, so most handlers don't write back to
        /// the list during setup; once set it is not cleared.
        /// </summary>
        private bool showing;

        public PosListBoxPropertiesForm()
        {
            InitializeComponent();
        }

        public DialogResult GetPosListBoxProperties(Point startupPosition, PosListBox list, DbDataRecord skinRecord)
        {
            _posListBox = list;

            Location = startupPosition;
            _skinRecord = skinRecord;

            // A width of 0 means the buttons are hidden. Setting chkHideButtons here runs its
            // unguarded handler, which saves the current width (0) and disables the track bar.
            _previousScrollButtonsPercentWidth = list.ScrollButtonsPercentWidth;
            chkHideButtons.Checked = list.ScrollButtonsPercentWidth == 0;
            tbScrollButtonsSize.Enabled = !chkHideButtons.Checked;
            tbScrollButtonsSize.Value = list.ScrollButtonsPercentWidth;

            chkAutoscaleFonts.Checked = list.AutoScaleFonts;

            // Color.Transparent stands for no alternate colour.
            chkUseAlternateBackgroundColor.Checked = (list.DefaultListAlternateBackColor != Color.Transparent);
            cpeBackgroundColor.Color = _posListBox.DefaultListBackColor;
            grpAlternateColor.Enabled = chkUseAlternateBackgroundColor.Checked;
            cpeAlternateColor.Color = _posListBox.DefaultListAlternateBackColor;

            // Skin
            if (skinRecord == null)
            {
                chkApplySkin.Visible = false;
            }
            else
            {
                chkApplySkin.Visible = true;
                // Checking chkApplySkin runs its unguarded handler, which calls AssignSkinData
                // again with the same three fields.
                if (list.SkinApplied)
                {
                    _posListBox.AssignSkinData(skinRecord[@"selling_list_backcolor"], skinRecord[@"selling_list_altcolor"], skinRecord[@"key_bg_color"]);
                    chkApplySkin.Checked = true;
                }
                else
                {
                    chkApplySkin.Checked = false;
                }
            }

            // Set only after every control holds the list's values, so later user edits are
            // applied live.
            showing = true;
            cpeBackgroundColor.SetRecentColors(Admin.CustomColors);
            cpeAlternateColor.SetRecentColors(Admin.CustomColors);
            return base.ShowDialog();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// The guard keeps the setup assignment of Value from writing back to the list.
        /// </summary>
        private void tbScrollButtonsSize_Scroll(object sender, EventArgs args)
        {
            if (showing)
            {
                _posListBox.ScrollButtonsPercentWidth = tbScrollButtonsSize.Value;
                _posListBox.Refresh();
            }
        }

        private void ChkAutoscaleFonts_CheckedChanged(object sender, EventArgs e)
        {
            if (showing)
            {
                _posListBox.AutoScaleFonts = chkAutoscaleFonts.Checked;
                _posListBox.Refresh();
            }
        }

        /// <summary>
        /// Sets BackColor as well as DefaultListBackColor so the preview changes at once.
        /// </summary>
        private void CpeBackgroundColor_ColorChanged(object sender, EventArgs e)
        {
            if (showing)
            {
                _posListBox.DefaultListBackColor = cpeBackgroundColor.Color;
                _posListBox.BackColor = cpeBackgroundColor.Color;
                _posListBox.Refresh();
            }
        }

        /// <summary>
        /// Changes are ignored while the alternate colour is turned off, leaving Transparent in
        /// place.
        /// </summary>
        private void CpeAlternateColor_ColorChanged(object sender, EventArgs e)
        {
            if (showing && chkUseAlternateBackgroundColor.Checked)
            {
                _posListBox.DefaultListAlternateBackColor = cpeAlternateColor.Color;
                _posListBox.Refresh();
            }
        }

        private void ChkUseAlternateBackgroundColor_CheckedChanged(object sender, EventArgs e)
        {
            if (showing)
            {
                grpAlternateColor.Enabled = chkUseAlternateBackgroundColor.Checked;
                // Unchecking clears the alternate colour; checking takes the picker's colour.
                _posListBox.DefaultListAlternateBackColor = chkUseAlternateBackgroundColor.Checked ? cpeAlternateColor.Color : Color.Transparent;
                _posListBox.Refresh();
            }
        }

        /// <summary>
        /// Not guarded by showing; reads the same three skin fields used when the form opens.
        /// </summary>
        private void ChkApplySkin_CheckedChanged(object sender, EventArgs e)
        {
            if (chkApplySkin.Checked)
            {
                _posListBox.AssignSkinData(_skinRecord[@"selling_list_backcolor"], _skinRecord[@"selling_list_altcolor"], _skinRecord[@"key_bg_color"]);
            }
            else
            {
                _posListBox.ClearSkinData();
            }
        }

        private void chkHideButtons_CheckedChanged(object sender, EventArgs e)
        {
            // Example: at width 13, hiding saves 13 and sets 0; unhiding puts 13 back on the track
            // bar and the list.
            if (chkHideButtons.Checked)
            {
                _previousScrollButtonsPercentWidth = _posListBox.ScrollButtonsPercentWidth;
                _posListBox.ScrollButtonsPercentWidth = 0;
                tbScrollButtonsSize.Enabled = false;
            }
            else
            {
                tbScrollButtonsSize.Enabled = true;
                tbScrollButtonsSize.Value = _previousScrollButtonsPercentWidth;
                // If the saved width is 0 (the list opened hidden), the list gets 1, the track
                // bar's minimum, so the buttons show again.
                if (_previousScrollButtonsPercentWidth == 0)
                {
                    _previousScrollButtonsPercentWidth = 1;
                }
                _posListBox.ScrollButtonsPercentWidth = _previousScrollButtonsPercentWidth;
            }

            _posListBox.Refresh();
        }
    }
}
