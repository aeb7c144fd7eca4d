using System;
using System.Collections.Generic;
using System.Data;
using DevExpress.XtraGrid.Views.Grid;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;

namespace QUAVORIX.Admin.StandardForms.Scheduler.Validators;

/// <summary>
/// Represents a validator for checking if a job belongs to another scheduler.
/// </summary>
internal class JobOfAnotherSchedulerValidator : JobSetValidatorBase
{
    #region Private Fields

    private readonly JobSet _jobSet;
    private readonly string _mixedSchedulersJobsMsg = Trl.T("You cannot mix jobs from different schedulers.");

    #endregion Private Fields

    #region Constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="JobOfAnotherSchedulerValidator"/> class.
    /// </summary>
    /// <param name="jobSet">The job set to validate.</param>
    public JobOfAnotherSchedulerValidator(JobSet jobSet)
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
        // All rows must share the scheduler of the job set; a single foreign row rejects the whole
        // set.
        for (int i = 0; i < vwJobSets.DataRowCount; i++)
        {
            DataRow row = vwJobSets.GetDataRow(i);
            // The recipient group is dropped for non-email actions before comparing; this runs
            // even on rows that later fail.
            ClearNotAllowedColumns(row);

            // Does the job belong to the selected scheduler ?
            if (_jobSet.SchedulerId.ToString() != _jobSet.GetSchedulerOfJob(row["dll_id"]).ToString())
            {
                // The empty key reports this on the set, not on a cell.
                ErrorsResult.Add("", _mixedSchedulersJobsMsg);
                return ErrorsResult;
            }
        }

        return NextValidator == null ? ErrorsResult : NextValidator.HandleValidation(vwJobSets);
    }

    #endregion Public Methods

    #region Private Methods

    /// <summary>
    /// Clears the properties not allowed for the given type of action
    /// </summary>
    /// <param name="row"></param>
    private void ClearNotAllowedColumns(DataRow row)
    {
        // Recipients only apply to email actions.
        if (!ActionSet.IsEmail(row["action_id"]))
        {
            row["recip_group_id"] = DBNull.Value;
        }
    }

    #endregion Private Methods
}
