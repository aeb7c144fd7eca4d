using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace QUAVORIX.Admin.Components
{
    /// <summary>
    /// Text editor bound to a database field. EditType says what the field holds: text, an integer,
    /// an amount or a number; numbers are read back as int or decimal and an empty field as NULL.
    /// </summary>
    public class DbTextEdit : ButtonEdit, IDbControl
    {
        private string dbFieldName;
        private TextEditEditTypes editType = TextEditEditTypes.String;
        private QUAVORIXLabelControl labelControl;

        /// <summary>
        /// The decimals of amounts and the further decimals shown when not zero.
        /// </summary>
        public static int CurrencyDecimals = 2;
        public static int CurrencyOptionalDecimals = 0;

        public DbTextEdit()
        {
            Properties.Buttons.Clear();
        }

        /// <summary>
        /// Refuses a change of the text that is no value of the edit type: not a number, negative
        /// when positive, decimals for an integer, more digits or decimals than allowed.
        /// </summary>
        public static void ValidateTextEditData(TextEdit editor, TextEditEditTypes editType, bool positive, int maxNumericDigits, int numericScale, DevExpress.XtraEditors.Controls.ChangingEventArgs e)
        {
            string text = e.NewValue == null || e.NewValue is DBNull ? "" : Convert.ToString(e.NewValue, CultureInfo.CurrentCulture).Trim();
            if (editType == TextEditEditTypes.String || text == "" || text == "-" && !positive)
                return;
            if (!decimal.TryParse(text, NumberStyles.Number, CultureInfo.CurrentCulture, out decimal number))
            {
                e.Cancel = true;
                return;
            }
            decimal whole = decimal.Truncate(Math.Abs(number));
            int digits = whole == 0 ? 1 : whole.ToString(CultureInfo.InvariantCulture).Length;
            string fraction = (Math.Abs(number) - whole).ToString(CultureInfo.InvariantCulture).TrimStart('0').TrimStart('.');
            int decimals = fraction.TrimEnd('0').Length;
            e.Cancel = positive && number < 0
                || editType == TextEditEditTypes.Integer && decimals > 0
                || digits > maxNumericDigits
                || editType != TextEditEditTypes.Integer && decimals > Math.Max(numericScale, 0);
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

        [Category("QUAVORIX Admin"), Description("The value of a new record"), DefaultValue(null)]
        public string DefaultValue { get; set; }

        [Category("QUAVORIX Admin"), Description("When false, a text made only of spaces counts as empty"), DefaultValue(false)]
        public bool AllowOnlySpaces { get; set; }

        [Category("QUAVORIX Admin"), DefaultValue(TextEditEditTypes.String)]
        public TextEditEditTypes EditType
        {
            get { return editType; }
            set
            {
                editType = value;
                Properties.Mask.MaskType = value == TextEditEditTypes.String ? DevExpress.XtraEditors.Mask.MaskType.None : DevExpress.XtraEditors.Mask.MaskType.Numeric;
                Properties.Mask.EditMask = value == TextEditEditTypes.Integer ? "d" : value == TextEditEditTypes.Currency ? "n2" : value == TextEditEditTypes.Float ? "n" : "";
            }
        }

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
        public object DbDefaultValue => DefaultValue == null ? null : ToValue(DefaultValue);

        [Browsable(false)]
        public string SearchValue => Text.Trim() == "" ? null : Text.Trim();

        /// <summary>
        /// A number shown in a text editor stays the number until the user types.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public object DbValue
        {
            get { return editType == TextEditEditTypes.String && EditValue != null && !(EditValue is string) ? EditValue : ToValue(Text); }
            set
            {
                if (value == null || value is DBNull)
                    EditValue = "";
                else if (value is decimal || value is double || value is float)
                    EditValue = editType == TextEditEditTypes.Integer ? Convert.ToInt64(value).ToString() : editType == TextEditEditTypes.String ? value : Convert.ToDecimal(value).ToString(CultureInfo.CurrentCulture);
                else
                    EditValue = Convert.ToString(value, CultureInfo.CurrentCulture);
            }
        }

        private object ToValue(string text)
        {
            if (text.Trim() == "" && (text == "" || !AllowOnlySpaces))
                return DBNull.Value;
            if (editType == TextEditEditTypes.String)
                return text;
            decimal number;
            if (!decimal.TryParse(text, NumberStyles.Any, CultureInfo.CurrentCulture, out number))
                decimal.TryParse(text, NumberStyles.Any, CultureInfo.InvariantCulture, out number);
            return editType == TextEditEditTypes.Integer ? (object)(int)number : number;
        }

        public event FieldChanged OnFieldChanged;

        protected override void OnEditValueChanged()
        {
            base.OnEditValueChanged();
            if (EditValue != null)
                OnFieldChanged?.Invoke(DbFieldName, DbValue);
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            if (LabelControl != null)
                LabelControl.Visible = Visible;
            else if (Label != null)
                Label.Visible = Visible;
        }
    }
}
