/*
 * Sets up the report scheduling groups form by building the designer layout, then filling both
 * time-unit combo boxes with the same translated Days, Weeks and Months choices.
 */
using DevExpress.XtraEditors.Controls;
using QUAVORIX.Translation;

namespace QUAVORIX.Admin
{
    public partial class ReportSchedulingGroupsForm : Components.FormBase
    {
        public ReportSchedulingGroupsForm()
        {
            InitializeComponent();

            // Items can only be added after InitializeComponent has created the combos; each item
            // carries value 1, 2 or 3 and image index -1, so no image is shown.
            cbTimeUnit.Properties.Items.Add(new ImageComboBoxItem(Trl.T("Days"), 1, -1));
            cbTimeUnit.Properties.Items.Add(new ImageComboBoxItem(Trl.T("Weeks"), 2, -1));
            cbTimeUnit.Properties.Items.Add(new ImageComboBoxItem(Trl.T("Months"), 3, -1));

            cbTimeUnitTo.Properties.Items.Add(new ImageComboBoxItem(Trl.T("Days"), 1, -1));
            cbTimeUnitTo.Properties.Items.Add(new ImageComboBoxItem(Trl.T("Weeks"), 2, -1));
            cbTimeUnitTo.Properties.Items.Add(new ImageComboBoxItem(Trl.T("Months"), 3, -1));
        }
    }
}
