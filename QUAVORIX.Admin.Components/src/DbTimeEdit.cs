using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace QUAVORIX.Admin.Components
{
    /// <summary>
    /// Time editor bound to a field holding the minutes after midnight (EditType Minutes, e.g. 615
    /// for 10:15) or the seconds after midnight (EditType Time, e.g. 36900 for 10:15).
    /// </summary>
    public class DbTimeEdit : TimeEdit, IDbControl
    {
        public enum EditTypes
        {
            Minutes,
            Time
        }

        private string dbFieldName;
        private QUAVORIXLabelControl labelControl;

        public DbTimeEdit()
        {
            Properties.Mask.EditMask = "t";
        }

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

        [Category("QUAVORIX Admin"), DefaultValue(EditTypes.Minutes)]
        public EditTypes EditType { get; set; }

        [Category("QUAVORIX Admin"), Description("The value of a new record (minutes after midnight)"), DefaultValue(0)]
        public int DefaultValue { get; set; }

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
        public object DbDefaultValue => EditType == EditTypes.Minutes ? DefaultValue : DateTime.Today.AddMinutes(DefaultValue);

        [Browsable(false)]
        public string SearchValue => DbValue is DBNull ? null : Convert.ToString(DbValue, System.Globalization.CultureInfo.InvariantCulture);

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public object DbValue
        {
            get
            {
                if (!(EditValue is DateTime time))
                    return DBNull.Value;
                return EditType == EditTypes.Minutes ? time.Hour * 60 + time.Minute : (int)time.TimeOfDay.TotalSeconds;
            }
            set
            {
                if (value == null || value is DBNull)
                    EditValue = null;
                else if (value is DateTime time)
                    EditValue = time;
                else
                {
                    int number = Convert.ToInt32(value);
                    EditValue = EditType == EditTypes.Minutes ? new DateTime(2000, 1, 1, number / 60 % 24, number % 60, 0) : new DateTime(2000, 1, 1).AddSeconds(number % 86400);
                }
            }
        }

        public event FieldChanged OnFieldChanged;

        protected override void OnEditValueChanged()
        {
            base.OnEditValueChanged();
            if (EditValue != null)
                OnFieldChanged?.Invoke(DbFieldName, DbValue);
        }
    }
}
