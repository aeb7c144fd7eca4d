/*
 * Checks that a weekday has been chosen in the cron weekday combo box. When it is empty, the step
 * adds one mandatory-field message, named after the combo's label and keyed by an empty string,
 * and stops. Otherwise it forwards the item to NextValidator, or returns ErrorsResult at the end
 * of the chain.
 */
using QUAVORIX.Admin.Components;
using QUAVORIX.Admin.StandardForms.Extensions;

using static QUAVORIX.Translation.Trl;
using System.Collections.Generic;

namespace QUAVORIX.Admin.Scheduler.Validators
{
    internal class OnSpecificWeekdayValidator : QUAVORIX.Admin.StandardForms.Scheduler.Validators.GenericValidatorBase
    {
        private DbComboBox _cbCronWeekday;
        private string _manadatoryFieldMsg = T("Field '{0}' is mandatory!");
        public OnSpecificWeekdayValidator(DbComboBox cbCronWeekday)
        {
            _cbCronWeekday = cbCronWeekday;
        }
        public override Dictionary<string, string> HandleValidation(object item)
        {
            if (_cbCronWeekday.IsEmpty())
            {
                ErrorsResult.Add("", string.Format(_manadatoryFieldMsg, _cbCronWeekday.LabelControl.Text));
                return ErrorsResult;
            }

            if (NextValidator is null)
                return ErrorsResult;

            return NextValidator.HandleValidation(item);
        }
    }
}
