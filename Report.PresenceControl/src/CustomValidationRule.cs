/*
 * Passes a date editor only when its value is a DateTime and the start editor's date is not later
 * than the end editor's; other controls fall back to the base rule.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.DXErrorProvider;

namespace Report.PresenceControl
{
    public class CustomValidationRule : ValidationRule
    {
        private DateEdit startRange;
        private DateEdit endRange;

        public CustomValidationRule(DateEdit startRange, DateEdit endRange)
        {

            if (startRange == null)
            {
                throw new ArgumentNullException("startRange");
            }

            if (endRange == null)
            {
                throw new ArgumentNullException("endRange");
            }

            this.startRange = startRange;
            this.endRange = endRange;
        }

        public override bool Validate(Control control, object value)
        {
            if (!(control is DateEdit)) return base.Validate(control, value);

            // A null value, as from an empty editor, is not a DateTime and so fails.
            if (!(value is DateTime)) return false;

            // Both editors' current dates are compared, not the value passed in; equal dates pass.
            return startRange.DateTime <= endRange.DateTime;
        }
    }
}
