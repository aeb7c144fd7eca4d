/*
 * Validates the day, month and year fields of a schedule that runs on a specific day. The day is
 * mandatory and must parse with the day format. Month and year are checked only when filled,
 * against month and four-digit year formats. The first failure adds one message under an empty key
 * and stops; otherwise the item goes on to NextValidator.
 */
using QUAVORIX.Admin.Components;
using QUAVORIX.Admin.StandardForms.Extensions;

using static QUAVORIX.Translation.Trl;
using System.Collections.Generic;

namespace QUAVORIX.Admin.Scheduler.Validators
{
    internal class OnSpecificDayValidator : QUAVORIX.Admin.StandardForms.Scheduler.Validators.GenericValidatorBase
    {
        private DbTextEdit _edCronEDay;
        private readonly DbTextEdit _edCronEMonth;
        private readonly DbTextEdit _edCronEYear;
        private string _manadatoryFieldMsg = T("Field '{0}' is mandatory!");

        public OnSpecificDayValidator(DbTextEdit edCronEDay, DbTextEdit edCronEMonth, DbTextEdit edCronEYear)
        {
            _edCronEDay = edCronEDay;
            _edCronEMonth = edCronEMonth;
            _edCronEYear = edCronEYear;
        }
        public override Dictionary<string, string> HandleValidation(object item)
        {
            if (_edCronEDay.IsEmpty())
            {
                ErrorsResult.Add("", string.Format(T(_manadatoryFieldMsg), _edCronEDay.LabelControl.Text));
                return ErrorsResult;
            }

            var result = CheckDateTimeSettings(_edCronEDay, _edCronEMonth, _edCronEYear);

            if (!result.ok)
            {
                ErrorsResult.Add("", result.message);
                return ErrorsResult;
            }

            if (NextValidator is null)
                return ErrorsResult;

            return NextValidator.HandleValidation(item);
        }

        /// <summary>
        /// Each field is parsed on its own through SimpleCronDateValidator, so the fields are never
        /// checked against each other as one combined date.
        /// </summary>
        private (bool ok, string message) CheckDateTimeSettings(DbTextEdit edCronEDay, DbTextEdit edCronEMonth, DbTextEdit edCronEYear)
        {
            // The % prefix makes .NET read a one-letter pattern such as d or M as a custom day or
            // month format instead of a standard format specifier.
            var validator = new SimpleCronDateValidator().HasValidValue(edCronEDay, "%d");
            if (!validator.ok)
                return (false, GetValidatorMessage(validator));

            if (!edCronEMonth.IsEmpty())
            {
                validator = new SimpleCronDateValidator().HasValidValue(edCronEMonth, "%M");

                if (!validator.ok)
                    return (false, GetValidatorMessage(validator));
            }

            if (!edCronEYear.IsEmpty())
            {
                validator = new SimpleCronDateValidator().HasValidValue(edCronEYear, "yyyy");

                if (!validator.ok)
                    return (false, GetValidatorMessage(validator));
            }

            return (true, "");
        }

        /// <summary>
        /// Removing % shows the user d or M rather than the internal pattern; yyyy is left
        /// unchanged.
        /// </summary>
        private string GetValidatorMessage((bool, string name, string format) _validator)
        {
            return T("The value in the field '{0}' has wrong format! Expected format: '{1}'.", _validator.name, _validator.format.Replace("%", ""));
        }
    }
}
