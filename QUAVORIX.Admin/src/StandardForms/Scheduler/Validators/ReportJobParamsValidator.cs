/*
 * Validates a report job's from/to range selection as one link in a validator chain.
 * SetFromRangeValidator and SetToRangeValidator evaluate each range and store the result.
 * HandleValidation then checks the from select combo, both stored results, and that the two
 * selects are not both DateTo. The first failure adds a message under an empty key and stops the
 * chain.
 */
using System;
using System.Collections.Generic;
using System.Data;
using QUAVORIX.Admin.Components;
using QUAVORIX.Admin.StandardForms.Extensions;
using QUAVORIX.Translation;

namespace QUAVORIX.Admin.StandardForms.Scheduler.Validators;

/// <summary>
/// Interface for mandatory field validation of the report job type
/// </summary>
internal class ReportJobParamsValidator : JobParamsValidatorBase
{
    #region Private Fields

    private readonly string _manadatoryFieldMsg;
    private readonly DbComboBox _cbSelectFrom;
    private readonly DbComboBox _cbSelectTo;
    /// <summary>
    /// Both fields default to (false, null) until the matching Set method runs, so HandleValidation
    /// fails its range checks unless those methods were called first.
    /// </summary>
    private (bool success, string missingField) _fromRangeValid;
    private (bool success, string missingField) _toRangeValid;

    #endregion Private Fields

    #region Public Enums

    public enum SelectRangeType
    {
        Undefined = 0,
        DateTo = 1,
        ScheduledTime = 2
    }

    #endregion Public Enums

    #region Constructors

    public ReportJobParamsValidator(DbComboBox cbSelectFrom, DbComboBox cbSelectTo)
    {
        _manadatoryFieldMsg = Trl.T("Field '{0}' is mandatory!");
        _cbSelectFrom = cbSelectFrom;
        _cbSelectTo = cbSelectTo;
    }

    #endregion Constructors

    #region Public Methods

    public override Dictionary<string, string> HandleValidation(DataTable dtSource)
    {
        // Validate the first combo which is crucial for the validation process
        var validateComboResult = ValidateComboValue(_cbSelectFrom);
        if (!validateComboResult.success)
        {
            ErrorsResult.Add("", string.Format(_manadatoryFieldMsg, validateComboResult.missingField));
            return ErrorsResult;
        }

        // Check the first range validation
        if (!_fromRangeValid.success)
        {
            ErrorsResult.Add("", string.Format(_manadatoryFieldMsg, _fromRangeValid.missingField));
            return ErrorsResult;
        }

        // Check the second range validation
        if (!_toRangeValid.success)
        {
            ErrorsResult.Add("", string.Format(_manadatoryFieldMsg, _toRangeValid.missingField));
            return ErrorsResult;
        }

        // DateTo can be used only once, to avoid parametrization conflicts, the report will substitute the DateTo parameter
        // with the scheduled time prior to execution
        Enum.TryParse(_cbSelectFrom.EditValue.ToString(), out SelectRangeType selectRangeFrom);
        // A failed parse gives Undefined, so the conflict needs both texts to parse to DateTo,
        // such as "1" or "DateTo" in each combo.
        Enum.TryParse(_cbSelectTo.EditValue.ToString(), out SelectRangeType selectRangeTo);
        if (selectRangeFrom == SelectRangeType.DateTo && selectRangeTo == SelectRangeType.DateTo)
        {
            ErrorsResult.Add("", Trl.T(
                "The fields '{0}' and '{1}' cannot reference each other !", 
                _cbSelectFrom.LabelControl.Text, 
                _cbSelectTo.LabelControl.Text));
            return ErrorsResult;
        }

        return NextValidator == null ? ErrorsResult : NextValidator.HandleValidation(dtSource);
    }

    /// <summary>
    /// Fails when the combo's text is empty or no item is selected, and returns its label text to
    /// name the field. Success returns an empty name.
    /// </summary>
    private (bool success, string missingField) ValidateComboValue(DbComboBox dbComboBox)
    {
        if (dbComboBox.IsEmpty() || dbComboBox.SelectedIndex < 0)
        {
            return (false, dbComboBox.LabelControl.Text);
        }

        return (true, "");
    }

    /// <summary>
    /// An EditValue that does not parse, null included, falls back to the select combo's own check.
    /// Only ScheduledTime adds rules: the operation combo must be filled, and a unit is needed only
    /// when a value is typed. Example: ScheduledTime with the operation set, value "5" and no unit
    /// gives (false, unit label).
    /// </summary>
    private (bool success, string missingField) ValidateReportParameterRange(
        DbComboBox dbSelect,
        DbComboBox dbOperation,
        DbTextEdit edValue,
        DbComboBox cbUnit)
    {
        if (!Enum.TryParse(dbSelect.EditValue?.ToString(), out SelectRangeType selectRange))
        {
            return ValidateComboValue(dbSelect);
        }

        if (selectRange == SelectRangeType.ScheduledTime)
        {
            if (!ValidateComboValue(dbOperation).success)
            {
                return (false, dbOperation.LabelControl.Text);
            }

            if (!edValue.IsEmpty())
            {
                return ValidateComboValue(cbUnit);
            }
        }

        return (true, "");
    }

    /// <summary>
    /// The stored result is a snapshot of the combos at call time, so call this again after they
    /// change and before HandleValidation.
    /// </summary>
    internal void SetFromRangeValidator(
        DbComboBox cbSelectFrom,
        DbComboBox cbOperationFrom,
        DbTextEdit edValueFrom,
        DbComboBox cbUnitFrom)
    {
        _fromRangeValid = ValidateReportParameterRange(
                            cbSelectFrom,
                            cbOperationFrom,
                            edValueFrom,
                            cbUnitFrom);
    }

    /// <summary>
    /// Stores the same kind of snapshot as SetFromRangeValidator, for the to range.
    /// </summary>
    internal void SetToRangeValidator(
        DbComboBox cbSelectTo,
        DbComboBox cbOperationTo,
        DbTextEdit edValueTo,
        DbComboBox cbUnitTo)
    {
        _toRangeValid = ValidateReportParameterRange(
                            cbSelectTo,
                            cbOperationTo,
                            edValueTo,
                            cbUnitTo);
    }

    #endregion Public Methods
}
