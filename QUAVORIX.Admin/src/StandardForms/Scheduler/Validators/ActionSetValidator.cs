using System;
using System.Collections.Generic;
using DevExpress.XtraGrid.Views.Grid;
using QUAVORIX.Translation;

namespace QUAVORIX.Admin.StandardForms.Scheduler.Validators;

/// <summary>
/// Responsible for validating actions in scheduler jobs.
/// </summary>
internal class ActionSetValidator : JobSetValidatorBase
{
    #region Private Fields

    private readonly JobSet _jobSet;
    private readonly string _actionMissingMsg = Trl.T("Beware that this job has no action defined.");
    private readonly string _wrongActionMsg = Trl.T("The selected action does not belong to this job.");

    #endregion Private Fields

    #region Constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="ActionSetValidator"/> class.
    /// </summary>
    /// <param name="jobSet">The job set to validate.</param>
    public ActionSetValidator(JobSet jobSet)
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
        // Only the first row that fails is reported, as the method returns at once and never
        // reaches the next validator.
        for (var i = 0; i < vwJobSets.DataRowCount; i++)
        {
            var row = vwJobSets.GetDataRow(i);
            // The job type is resolved once per row so both checks below read the same value.
            var job = _jobSet.AsJobType(row["dll_id"]);

            // Make sure the action belongs to the job
            if (row["action_id"] != DBNull.Value && ActionSet.NotExists(row["action_id"], job))
            {
                // Keys take the form "rowIndex;column", so a caller can point at the cell, for
                // example "2;action_id".
                ErrorsResult.Add($"{i};action_id", _wrongActionMsg);
                return ErrorsResult;
            }

            // Make sure the user defined an action when necessary (custom dlls)
            if (job == JobType.Custom && row["action_id"] == DBNull.Value)
            {
                // Only custom jobs must carry an action; other job types may leave it empty.
                ErrorsResult.Add($"{i};action_id", _actionMissingMsg);
                return ErrorsResult;
            }
        }

        // The chain stops at the first error, so the order set through SetNext decides which
        // message the user sees.
        return NextValidator == null ? ErrorsResult : NextValidator.HandleValidation(vwJobSets);
    }

    #endregion Public Methods
}
