/*
 * A combo-box control for choosing a saved layout, with a plus button that opens the designer on
 * the selection and a minus button that deletes it. It mirrors the view model's state:
 * FillComboBox copies CustomizedReports into the items and selects SelectedCustomizedReport, and
 * changing the combo's value writes back to that selection. ViewModel must be set and synchronized
 * before the combo is filled or its buttons are used. SaverParameterID lets the selection be
 * stored and restored as a plain integer.
 */
using DevExpress.XtraEditors;
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using QUAVORIX.Admin.Components.CustomizedReports.ViewModels;
using DevExpress.XtraReports.UI;
using QUAVORIX.Translation;

namespace QUAVORIX.Admin.Components.CustomizedReports.Views
{
    public class DbCustomReportsManager : Control
    {
        private readonly ComboBoxEdit _comboBox;
        private readonly DevExpress.XtraEditors.Controls.EditorButton _buttonAddModify;
        private readonly DevExpress.XtraEditors.Controls.EditorButton _buttonRemove;

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CustomizedReportViewModel ViewModel { get; set; }
        /// <summary>
        /// The getter returns 0 when nothing is selected or when the ID-less default entry is
        /// selected. The setter picks index 0 for 0 or a negative value, and otherwise the entry
        /// with that ID, then refreshes the combo. For example, setting 5 selects the row whose ID
        /// is 5.
        /// </summary>
        public int SaverParameterID
        {
            get => ViewModel?.SelectedCustomizedReport?.ID ?? 0;
            set
            {
                if (ViewModel != null)
                {
                    if(value <= 0)
                        ViewModel.SelectedCustomizedReport = ViewModel.CustomizedReports[0];
                    else
                        ViewModel.SelectedCustomizedReport = ViewModel.CustomizedReports.FirstOrDefault(x => x.ID == value);
                    
                    FillComboBox();
                }
            }
        }

        public DbCustomReportsManager()
        {
            _buttonAddModify = new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Plus);
            _buttonRemove = new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Minus);
            _comboBox = new ComboBoxEdit();
            _comboBox.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            _comboBox.Properties.PopupSizeable = true;
            _comboBox.Properties.Buttons.Add(_buttonAddModify);
            _comboBox.Properties.Buttons.Add(_buttonRemove);
            _comboBox.Dock = DockStyle.Fill;
            _comboBox.ButtonClick += ComboBox_ButtonClick;
            _comboBox.SelectedValueChanged += ComboBox_SelectedValueChanged;
            Controls.Add(_comboBox);
        }

        private void ComboBox_SelectedValueChanged(object sender, EventArgs e)
        {
            ViewModel.SelectedCustomizedReport = (Models.DbCustomizedReport)_comboBox.SelectedItem;
        }

        protected override void OnGotFocus(EventArgs e)
        {
            _comboBox.Focus();
        }

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            _comboBox.Font = Font;
            Height++; // + 1 is a hack to avoid bug in display
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);

            // Keeps the control exactly as tall as the docked combo, so layout cannot make it
            // taller.
            if (Height != _comboBox.Height)
                Height = _comboBox.Height;
        }

        /// <summary>
        /// Plus opens the designer, then refills the combo, since saving there can add or replace
        /// entries and move the selection. The finally block restores the cursor even if the
        /// designer throws. Minus asks for confirmation, then deletes the selection; the
        /// resynchronization that follows falls back to the default entry.
        /// </summary>
        void ComboBox_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            if (e.Button.Kind == DevExpress.XtraEditors.Controls.ButtonPredefines.Plus)
            {
                var parent = FindForm();
                try
                {
                    parent.Cursor = Cursors.WaitCursor;
                    ViewModel.InsertUpdateClicked();
                    FillComboBox();
                }
                finally
                {
                    parent.Cursor = Cursors.Default;
                }
            }
            else if (e.Button.Kind == DevExpress.XtraEditors.Controls.ButtonPredefines.Minus && _comboBox.SelectedItem != null)
                if (QUAVORIXMessageBox.Show(FindForm(), Trl.T("Do you want to delete '{0}'?", ((Models.DbCustomizedReport)_comboBox.SelectedItem).Description), Trl.T("Warning"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    ViewModel.RemoveClicked();
                    FillComboBox();
                }
        }

        public void FillComboBox()
        {
            _comboBox.Properties.Items.Clear();

            // Fill combobox
            for (int i = 0; i < ViewModel.CustomizedReports.Count; i++)
                _comboBox.Properties.Items.Add(ViewModel.CustomizedReports[i]);

            _comboBox.SelectedItem = ViewModel.SelectedCustomizedReport;
        }

        /// <summary>
        /// Write-only switch that enables or disables both buttons together, while the chooser
        /// stays usable.
        /// </summary>
        public bool AllowReportCustomization
        {
            set
            {
                _buttonAddModify.Enabled = value;
                _buttonRemove.Enabled = value;
            }
        }

        /// <summary>
        /// Does nothing when no view model is attached, so the report keeps the design it has.
        /// </summary>
        public void LoadReportState(XtraReport report)
        {
            ViewModel?.ApplyReportLayoutTo(report);
        }
    }
}
