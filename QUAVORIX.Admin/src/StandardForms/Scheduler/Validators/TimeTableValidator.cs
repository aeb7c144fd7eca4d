using System.Collections.Generic;
using DevExpress.XtraGrid.Views.Grid;
using QUAVORIX.Translation;

namespace QUAVORIX.Admin.StandardForms.Scheduler.Validators;

/// <summary>
/// Represents a validator for checking the timetable in scheduler jobs.
/// </summary>
internal class TimeTableValidator : JobSetValidatorBase
{
    #region Private Fields

    private readonly string _timetablesMissingMsg = Trl.T("Beware that this job has no timetable defined.");

    #endregion Private Fields

    #region Public Methods

    /// <summary>
    /// Handles the validation process.
    /// </summary>
    /// <param name="vwJobSets">The GridView containing job sets.</param>
    /// <returns>A dictionary containing validation results.</returns>
    public override Dictionary<string, string> HandleValidation(GridView vwJobSets)
    {
        // Every row needs a timetable, and the first row without one is reported.
        for (int i = 0; i < vwJobSets.DataRowCount; i++)
        {
            //Make sure the user defined a timetable
            if (vwJobSets.GetDataRow(i)["timetable_id"] == System.DBNull.Value)
            {
                ErrorsResult.Add(i + ";timetable_id", _timetablesMissingMsg);
                return ErrorsResult;
            }
        }

        return NextValidator == null ? ErrorsResult : NextValidator.HandleValidation(vwJobSets);
    }

    #endregion Public Methods
}
