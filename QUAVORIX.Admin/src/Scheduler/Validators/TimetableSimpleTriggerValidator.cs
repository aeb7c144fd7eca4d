/*
 * Validates a simple repeating trigger: the interval type, the interval, an optional repeat count
 * and the misfire choice. ValidateSettings checks these in that order and returns the first
 * failing field's message, either mandatory or wrong value. HandleValidation adds that message
 * under an empty key and stops, or passes the item to NextValidator.
 */
using QUAVORIX.Admin.Components;
using QUAVORIX.Admin.StandardForms.Extensions;
using QUAVORIX.Utilities;

using System.Collections.Generic;

using static QUAVORIX.Translation.Trl;

namespace QUAVORIX.Admin.Scheduler.Validators
{
    internal class TimetableSimpleTriggerValidator : QUAVORIX.Admin.StandardForms.Scheduler.Validators.GenericValidatorBase
    {
        /// <summary>
        /// Numbering starts at 1, so the interval type's combo text is compared with 1 to pick the
        /// hour range.
        /// </summary>
        internal enum IntervalType
        {
            Hours = 1,
            Minutes,
            Seconds
        }

        private DbComboBox _cbTypeInterval;
        private DbTextEdit _edInterval;
        private DbTextEdit _edRepeat;
        private DbComboBox _cbMisfiredSimple;
        private string _manadatoryFieldMsg = T("Field '{0}' is mandatory!");
        private string _wrongValueMsg = T("Wrong value in field '{0}'!");
        private (bool ok, string message) _simpleTriggerValues;

        public TimetableSimpleTriggerValidator(DbComboBox cbTypeInterval, DbTextEdit edInterval, DbTextEdit edRepeat, DbComboBox cbMisfiredSimple)
        {
            _cbTypeInterval = cbTypeInterval;
            _edInterval = edInterval;
            _edRepeat = edRepeat;
            _cbMisfiredSimple = cbMisfiredSimple;
        }

        public override Dictionary<string, string> HandleValidation(object item)
        {
            _simpleTriggerValues = ValidateSettings(_cbTypeInterval, _edInterval, _edRepeat, _cbMisfiredSimple);

            if (!_simpleTriggerValues.ok)
            {
                ErrorsResult.Add("", _simpleTriggerValues.message);
                return ErrorsResult;
            }

            if (NextValidator is null)
                return ErrorsResult;

            return NextValidator.HandleValidation(item);
        }

        private (bool ok, string message) ValidateSettings(DbComboBox dbTypeInterval, DbTextEdit edInterval, DbTextEdit edRepeat, DbComboBox cbMisfiredSimple)
        {
            if (dbTypeInterval.IsEmpty())
                return (false, string.Format(_manadatoryFieldMsg, dbTypeInterval.LabelControl.Text));

            if (string.IsNullOrEmpty(edInterval.Text))
                return (false, string.Format(_manadatoryFieldMsg, edInterval.LabelControl.Text));

            if (IntervalNotValid(dbTypeInterval, edInterval))
                return (false, string.Format(_wrongValueMsg, edInterval.LabelControl.Text));

            // The repeat count may be left empty. When given, it only has to parse as an int, so
            // negative numbers pass.
            if (!string.IsNullOrEmpty(edRepeat.Text))
                if (!int.TryParse(edRepeat.Text, out _))
                    return (false, string.Format(_wrongValueMsg, edRepeat.LabelControl.Text));

            if (cbMisfiredSimple.IsEmpty())
                return (false, string.Format(_manadatoryFieldMsg, cbMisfiredSimple.LabelControl.Text));

            return (true, "");
        }

        /// <summary>
        /// A failed parse leaves interval at 0, which is out of range, so non-numeric text counts
        /// as invalid. For example, 30 passes for minutes but fails for hours, and 0 or 61 fails
        /// for minutes and seconds.
        /// </summary>
        private bool IntervalNotValid(DbComboBox dbTypeInterval, DbTextEdit edInterval)
        {
            int.TryParse(edInterval.Text, out int interval);

            if (SafeConvert.ToInt32(dbTypeInterval.Text) == (int)IntervalType.Hours)
                return interval < 1 || interval > 24;
            else
                return interval < 1 || interval > 60;
        }
    }
}
