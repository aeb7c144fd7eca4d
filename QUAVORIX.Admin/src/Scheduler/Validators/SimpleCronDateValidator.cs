/*
 * Parses a text edit's contents against one exact DateTime format using the current culture, and
 * returns the result together with the field label and format for error messages.
 */
using System;

using QUAVORIX.Admin.Components;

namespace QUAVORIX.Admin.Scheduler.Validators
{
    internal class SimpleCronDateValidator : AdvancedCronTriggerValidator.IValidator<DbTextEdit, string>
    {
        public (bool ok, string name, string format) HasValidValue(DbTextEdit t, string format)
        {
            return (DateTime.TryParseExact(t.Text, format, null, System.Globalization.DateTimeStyles.None, out _), t.LabelControl.Text, format);
        }
    }
}
