/*
 * Checks the cron time field: it must be non-empty and must parse exactly as hours, minutes and
 * seconds. Either failure adds one message under an empty key and stops. Otherwise the item goes
 * on to NextValidator.
 */
using QUAVORIX.Admin.Components;

using static QUAVORIX.Translation.Trl;
using System.Collections.Generic;

namespace QUAVORIX.Admin.Scheduler.Validators
{
    internal class TimeValidator : QUAVORIX.Admin.StandardForms.Scheduler.Validators.GenericValidatorBase
    {
        private DbTextEdit _edCronTime;
        public TimeValidator(DbTextEdit edCronTime)
        {
            _edCronTime = edCronTime;
        }
        public override Dictionary<string, string> HandleValidation(object item)
        {
            var result = CheckTimeSettings(_edCronTime);

            if (!result.ok)
            {
                ErrorsResult.Add("", result.message);
                return ErrorsResult;
            }

            if (NextValidator is null)
                return ErrorsResult;

            return NextValidator.HandleValidation(item);
        }

        private (bool ok, string message) CheckTimeSettings(DbTextEdit edCronTime)
        {
            if (string.IsNullOrEmpty(edCronTime.Text))
                return (false, T("Wrong value in field '{0}'!", edCronTime.LabelControl.Text));

            // H takes one or two hour digits from 0 to 23, while mm and ss need two digits each.
            // So 8:05:00 passes, while 8:5:00 and 24:00:00 fail.
            var validator = new SimpleCronDateValidator().HasValidValue(edCronTime, "H:mm:ss");

            if (!validator.ok)
            {
                string message = T("The value in the field '{0}' has wrong format! Expected format: '{1}'.", validator.name, validator.format.Replace("%", ""));
                return (false, message);
            }

            return (true, "");
        }
    }
}
