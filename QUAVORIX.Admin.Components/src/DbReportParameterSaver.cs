using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using QUAVORIX.DbHelper;
using QUAVORIX.SharedData.DbData;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;

namespace QUAVORIX.Admin.Components
{
    /// <summary>
    /// The saved parameter sets of a report (ad_report_parameters: per report and operator, the
    /// parameters in the column parameters): choosing one puts its values into the report's
    /// fields, the plus button saves the fields under a name, the minus button deletes the set.
    /// </summary>
    public class DbReportParameterSaver : ComboBoxEdit
    {
        private bool filling;

        public DbReportParameterSaver()
        {
            Properties.TextEditStyle = TextEditStyles.DisableTextEditor;
            Properties.Buttons.Add(new EditorButton(ButtonPredefines.Plus));
            Properties.Buttons.Add(new EditorButton(ButtonPredefines.Minus));
            ButtonClick += Saver_ButtonClick;
            SelectedIndexChanged += (sender, e) => { if (!filling && SelectedItem is DbCheckedListBox.ListboxItem item) Apply(item.ID); };
        }

        private ReportParameterForm Report => FindForm() as ReportParameterForm;

        /// <summary>
        /// The name of the chosen set; setting it chooses (and applies) the set of that name.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string ParameterSetName
        {
            get { return (SelectedItem as DbCheckedListBox.ListboxItem)?.Description ?? ""; }
            set
            {
                FillSets();
                foreach (object item in Properties.Items)
                    if (item is DbCheckedListBox.ListboxItem set && set.Description == value)
                        SelectedItem = set;
            }
        }

        /// <summary>
        /// Lists the sets of the report saved by the operator.
        /// </summary>
        public void FillSets()
        {
            if (Report == null || Globals.Server == null)
                return;
            filling = true;
            try
            {
                Properties.Items.Clear();
                foreach (DbDataRecord record in Globals.SelectTable("ad_report_parameters", "SELECT id, description FROM ad_report_parameters WHERE report_name = " + SqlHelper.Quote(Report.ReportName) + " AND operator_id = " + OperatorID + " ORDER BY description"))
                    Properties.Items.Add(new DbCheckedListBox.ListboxItem(SafeConvert.ToInt32(record["id"]), SafeConvert.ToString(record["description"])));
            }
            finally
            {
                filling = false;
            }
        }

        private static int OperatorID => Globals.Operator == null ? 0 : Globals.Operator.ID;

        private void Apply(int id)
        {
            DbDataRecord record = Globals.SelectRecord("SELECT parameters FROM ad_report_parameters WHERE id = " + id);
            if (record != null && Report != null)
                Report.SetParameterValues(SafeConvert.ToString(record["parameters"]));
        }

        private void Saver_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            if (Report == null)
                return;
            if (e.Button.Kind == ButtonPredefines.Plus)
            {
                if (InputDialogForm.InputDialog(Trl.T("Save as"), Trl.T("Insert the name of the parameters"), ParameterSetName, out string name) != DialogResult.OK || string.IsNullOrWhiteSpace(name))
                    return;
                Save(name);
            }
            else if (e.Button.Kind == ButtonPredefines.Minus && SelectedItem is DbCheckedListBox.ListboxItem set
                && QUAVORIXMessageBox.Show(FindForm(), Trl.T("Do you want to delete '{0}'?", set.Description), Trl.T("Warning"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                DbDataRecord record = Globals.SelectRecord("ad_report_parameters", set.ID);
                if (record != null)
                    Globals.DeleteRecord(record);
                FillSets();
            }
        }

        /// <summary>
        /// Saves the report's fields as the set of this name (replacing one of the same name).
        /// </summary>
        public void Save(string name)
        {
            DbDataRecord record = Globals.SelectRecord("SELECT * FROM ad_report_parameters WHERE report_name = " + SqlHelper.Quote(Report.ReportName) + " AND operator_id = " + OperatorID + " AND description = " + SqlHelper.Quote(name));
            bool isNew = record == null;
            if (isNew)
            {
                record = DbController.EmptyRecord(Globals.SelectTable("ad_report_parameters", "SELECT * FROM ad_report_parameters WHERE 1=0"));
                record["description"] = name;
                record["report_name"] = Report.ReportName;
                record["operator_id"] = OperatorID;
            }
            record["parameters"] = Report.GetParameterValues();
            if (isNew)
                Globals.InsertRecord(ref record, true);
            else
                Globals.UpdateRecord(ref record);
            ParameterSetName = name;
        }
    }
}
