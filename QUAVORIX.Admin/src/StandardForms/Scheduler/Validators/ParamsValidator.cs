using System;
using System.Collections.Generic;
using System.Data;
using DevExpress.XtraGrid.Views.Grid;
using QUAVORIX.Translation;

namespace QUAVORIX.Admin.StandardForms.Scheduler.Validators;

/// <summary>
/// Represents a validator for checking the parameters in scheduler jobs.
/// </summary>
internal class ParamsValidator : JobSetValidatorBase
{
    #region Private Fields

    private readonly JobSet _jobSet;
    private readonly string _paramsMissingMsg = Trl.T("Beware that this job has no parameters defined.");
    private readonly string _wrongParamMsg = Trl.T("The selected parameter does not belong to this job.");

    #endregion Private Fields

    #region Constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="ParamsValidator"/> class.
    /// </summary>
    /// <param name="jobSet">The job set to validate.</param>
    public ParamsValidator(JobSet jobSet)
    {
        _jobSet = jobSet;
    }

    #endregion Constructors

    #region Public Methods

    /// <summary>
    /// Handles the validation process.
    /// </summary>
    /// <param name="vwJobSets">The GridView containing job sets.</param>
    /// <returns>A dictionary containing validation results.</returns>
    public override Dictionary<string, string> HandleValidation(GridView vwJobSets)
    {
        // Stops at the first offending row.
        for (int i = 0; i < vwJobSets.DataRowCount; i++)
        {
            DataRow row = vwJobSets.GetDataRow(i);
            var job = _jobSet.AsJobType(row["dll_id"]);

            // Make sure the parameter belongs to the job
            if (row["params_id"] != DBNull.Value && ParameterSet.NotExists(row["params_id"], row["dll_id"], _jobSet.SchedulerId))
            {
                ErrorsResult.Add($"{i};params_id", _wrongParamMsg);
                return ErrorsResult;
            }

            // Make sure the user defined an parameter when necessary (custom dlls)
            if (job == JobType.Custom && row["params_id"] == DBNull.Value)
            {
                // Only custom jobs require a parameter set.
                ErrorsResult.Add($"{i};params_id", _paramsMissingMsg);
                return ErrorsResult;
            }
        }

        return NextValidator == null ? ErrorsResult : NextValidator.HandleValidation(vwJobSets);
    }

    #endregion Public Methods
}
