/*
 * A validation step that checks the scheduler action's target: a printer when the action prints,
 * otherwise an SMTP setting. HandleValidation runs this check first. On failure it adds one
 * mandatory-field message, keyed by an empty string, to ErrorsResult and stops. Otherwise it
 * forwards the same item to NextValidator, or returns ErrorsResult when no further step is linked.
 */
using System.Collections.Generic;

using QUAVORIX.Admin.Components;
using QUAVORIX.Admin.StandardForms.Extensions;

using static QUAVORIX.Translation.Trl;

namespace QUAVORIX.Admin.Scheduler.Validators
{
    internal class ActionSetValuesValidator : QUAVORIX.Admin.StandardForms.Scheduler.Validators.GenericValidatorBase
    {
        private readonly bool _actionPrint;
        private readonly DbComboBox _cbPrinters;
        private readonly DbSearchComboBox _cbSmtpSettings;
        private string _manadatoryFieldMsg = T("Field '{0}' is mandatory!");
        private (bool ok, string message) _actionValues;

        public ActionSetValuesValidator(bool actionPrint, DbComboBox cbPrinters, DbSearchComboBox cbSmtpSettings)
        {
            _actionPrint = actionPrint;
            _cbPrinters = cbPrinters;
            _cbSmtpSettings = cbSmtpSettings;
        }
        public override Dictionary<string, string> HandleValidation(object item)
        {
            _actionValues = ValidateSettings(_actionPrint, _cbPrinters, _cbSmtpSettings);

            if (!_actionValues.ok)
            {
                ErrorsResult.Add("", string.Format(_manadatoryFieldMsg, _actionValues.message));
                return ErrorsResult;
            }

            if (NextValidator is null)
                return ErrorsResult;

            return NextValidator.HandleValidation(item);
        }

        /// <summary>
        /// Returns the label of the missing control so the caller can put it into the
        /// mandatory-field message. The printer combo is checked only when actionPrint is true, and
        /// the SMTP search box only when it is false.
        /// </summary>
        private (bool ok, string message) ValidateSettings(bool actionPrint, DbComboBox cbPrinters, DbSearchComboBox cbSmtpSettings)
        {
            if (actionPrint)
            {
                if (cbPrinters.IsEmpty())
                    return (false, cbPrinters.LabelControl.Text);
            }
            else
            {
                if (cbSmtpSettings.SearchValue is null)
                    return (false, cbSmtpSettings.LabelControl.Text);
            }

            return (true, "");
        }
    }
}
