using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace QUAVORIX.Admin.Components
{
    /// <summary>
    /// Check box bound to a yes/no field (stored 1/0). Emptied for a search it shows the grayed
    /// state, which leaves the field out of the search.
    /// </summary>
    public class DbCheckEdit : CheckEdit, IDbControl
    {
        private string dbFieldName;
        private QUAVORIXLabelControl labelControl;

        [Category("QUAVORIX Admin")]
        public string DbFieldName
        {
            get { return dbFieldName; }
            set { if (value != null) dbFieldName = value.ToUpper(); }
        }

        [Category("QUAVORIX Admin")]
        public DbController DbController { get; set; }

        [Category("QUAVORIX Admin"), DefaultValue(DbSearchMode.None)]
        public DbSearchMode SearchMode { get; set; }

        [Category("QUAVORIX Admin"), Description("The value of a new record"), DefaultValue(false)]
        public bool DefaultValue { get; set; }

        [Browsable(false), DefaultValue(null)]
        public Label Label { get; set; }

        [Category("QUAVORIX Admin"), DefaultValue(null)]
        public QUAVORIXLabelControl LabelControl
        {
            get { return labelControl; }
            set { labelControl = value; Label = null; }
        }

        [Browsable(false)]
        public Control Control => this;

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool Nullable { get; set; }

        [Browsable(false)]
        public object DbDefaultValue => DefaultValue;

        [Browsable(false)]
        public string SearchValue => CheckState == CheckState.Indeterminate ? null : Checked ? "1" : "0";

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public object DbValue
        {
            get { return CheckState == CheckState.Indeterminate ? DBNull.Value : Checked ? 1 : 0; }
            set
            {
                if (value == null || value is DBNull)
                {
                    Properties.AllowGrayed = value == null && SearchMode != DbSearchMode.None;
                    CheckState = Properties.AllowGrayed ? CheckState.Indeterminate : CheckState.Unchecked;
                    return;
                }
                Properties.AllowGrayed = false;
                Checked = value is bool b ? b : value is string s ? s == "1" || s.Equals("true", StringComparison.OrdinalIgnoreCase) : Convert.ToDecimal(value) != 0;
            }
        }

        public event FieldChanged OnFieldChanged;

        protected override void OnEditValueChanged()
        {
            base.OnEditValueChanged();
            OnFieldChanged?.Invoke(DbFieldName, DbValue);
        }
    }
}
