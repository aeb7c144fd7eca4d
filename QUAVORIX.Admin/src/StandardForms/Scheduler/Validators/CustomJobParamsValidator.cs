/*
 * Checks a custom job's parameters as one link in a validator chain. The selected dll must be set,
 * and every row whose OPTIONAL column is false must have a non-empty VALUE. The first failure adds
 * a message under an empty key and stops the chain.
 */
using System;
using System.Collections.Generic;
using System.Data;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;

namespace QUAVORIX.Admin.StandardForms.Scheduler.Validators;

/// <summary>
/// Interface for mandatory field validation of a custom job type. The dll must define which fields are mandatory
/// </summary>
internal class CustomJobParamsValidator : JobParamsValidatorBase
{
    #region Private Fields

    private readonly string _manadatoryFieldMsg;
    private readonly object _dllId;
    private readonly string _dllIdLabel;

    #endregion Private Fields

    #region Constructors

    public CustomJobParamsValidator(object dllId, string dllIdLabel)
    {
        _dllId = dllId;
        _dllIdLabel = dllIdLabel;
        _manadatoryFieldMsg = Trl.T("Field '{0}' is mandatory!");
    }

    #endregion Constructors

    #region Public Methods

    public override Dictionary<string, string> HandleValidation(DataTable dtParams)
    {
        // Dll is Mandatory
        if (_dllId == null || _dllId.Equals(string.Empty) || Convert.ToInt32(_dllId) == -1)
        {
            // A dll id that is null, an empty string, or converts to -1 counts as missing, and the
            // constructor's label names it.
            ErrorsResult.Add("", string.Format(_manadatoryFieldMsg, _dllIdLabel));
            return ErrorsResult;
        }

        foreach (DataRow paramValue in dtParams.Rows)
        {
            if (!SafeConvert.ToBoolean(paramValue["OPTIONAL"]) && string.IsNullOrEmpty(SafeConvert.ToString(paramValue["VALUE"])))
            {
                // The row's name column fills the placeholder, so the message names the first
                // missing parameter.
                ErrorsResult.Add("",
                    string.Format(_manadatoryFieldMsg, SafeConvert.ToString(paramValue["name"])));
                return ErrorsResult;
            }
        }

        return NextValidator == null ? ErrorsResult : NextValidator.HandleValidation(dtParams);
    }

    #endregion Public Methods
}
