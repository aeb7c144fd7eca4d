using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace QUAVORIX.Admin.Components
{
    /// <summary>
    /// Multi-line text editor bound to a text field.
    /// </summary>
    public class DbMemoEdit : MemoEdit, IDbControl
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

        [Category("QUAVORIX Admin"), Description("The longest line allowed; null or 0: no limit"), DefaultValue(null)]
        public int? MaxLineLength { get; set; }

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
        public object DbDefaultValue => null;

        [Browsable(false)]
        public string SearchValue => Text.Trim() == "" ? null : Text.Trim();

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public object DbValue
        {
            get { return Text; }
            set { EditValue = value == null || value is DBNull ? "" : Convert.ToString(value); }
        }

        public event FieldChanged OnFieldChanged;

        protected override void OnEditValueChanged()
        {
            base.OnEditValueChanged();
            if (MaxLineLength > 0)
            {
                string[] lines = Lines;
                bool cut = false;
                for (int i = 0; i < lines.Length; i++)
                    if (lines[i].Length > MaxLineLength)
                    {
                        lines[i] = lines[i].Substring(0, MaxLineLength.Value);
                        cut = true;
                    }
                if (cut)
                {
                    Lines = lines;
                    return;
                }
            }
            if (EditValue != null)
                OnFieldChanged?.Invoke(DbFieldName, DbValue);
        }
    }
}
