using System;
using System.Collections.Generic;
using System.Data;
using DevExpress.XtraGrid.Views.Grid;
using QUAVORIX.Translation;

namespace QUAVORIX.Admin.StandardForms.Scheduler.Validators;

/// <summary>
/// Responsible for validating depends on another job in scheduler jobs.
/// </summary>
internal class DependsOnJobValidator : JobSetValidatorBase
{
    #region Private Fields

    private readonly JobSet _jobSet;
    private readonly string _jobMissingMsg = Trl.T("The execution of this jobs depends on another that is not defined. Please, specify a 'Depends on' job.");

    #endregion Private Fields

    #region Constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="DependsOnJobValidator"/> class.
    /// </summary>
    /// <param name="jobSet">The job set to validate.</param>
    public DependsOnJobValidator(JobSet jobSet)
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
        // A row only counts as valid here after its not-allowed columns have been cleared, and
        // this method changes the row while validating it.
        for (int i = 0; i < vwJobSets.DataRowCount; i++)
        {
            DataRow row = vwJobSets.GetDataRow(i);
            // Rows before a failing row are already cleared when the method returns early, and
            // later rows are left untouched.
            ClearNotAllowedColumns(row);

            // Make sure the user defined a 'Depends on' job for job timetables
            if (Scheduler.Timetable.IsJobType(row["timetable_id"]) && row["job_id_lookup"] == DBNull.Value)
            {
                // The error is keyed on timetable_id even though the missing value is
                // job_id_lookup, so the timetable cell is the one marked.
                ErrorsResult.Add(i + ";timetable_id", _jobMissingMsg);
                return ErrorsResult;
            }
        }

        // Hands over to the next validator only when no row has failed.
        return NextValidator == null ? ErrorsResult : NextValidator.HandleValidation(vwJobSets);
    }

    #endregion Public Methods

    #region Private Methods

    /// <summary>
    /// Clears the properties not allowed for the given type of the timetable
    /// </summary>
    /// <param name="row"></param>
    private void ClearNotAllowedColumns(DataRow row)
    {
        // Clears job_id but checks job_id_lookup above, so the two columns are handled apart from
        // each other.
        if (!Scheduler.Timetable.IsJobType(row["timetable_id"]))
        {
            row["job_id"] = DBNull.Value;
        }
    }

    #endregion Private Methods
}
