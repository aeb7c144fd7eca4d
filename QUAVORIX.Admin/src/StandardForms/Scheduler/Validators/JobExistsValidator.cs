using System.Collections.Generic;
using DevExpress.XtraGrid.Views.Grid;
using QUAVORIX.Translation;

namespace QUAVORIX.Admin.StandardForms.Scheduler.Validators;

/// <summary>
/// Represents a validator for checking if a job exists in the scheduler.
/// </summary>
internal class JobExistsValidator : JobSetValidatorBase
{
    #region Private Fields

    private readonly string _atLeastOneJobMsg = Trl.T("Select at least one job to schedule.");

    #endregion Private Fields

    #region Public Methods

    /// <summary>
    /// Handles the validation process.
    /// </summary>
    /// <param name="vwJobSets">The GridView containing job sets.</param>
    /// <returns>A dictionary containing validation results.</returns>
    public override Dictionary<string, string> HandleValidation(GridView vwJobSets)
    {
        // An empty grid fails here, since every row-based validator would pass when there are no
        // rows.
        if (vwJobSets.DataRowCount == 0)
        {
            // The empty key marks an error that belongs to the whole set rather than to one cell.
            ErrorsResult.Add("", _atLeastOneJobMsg);
            return ErrorsResult;
        }

        // Rows exist, so the row checks can go on down the chain.
        return NextValidator == null ? ErrorsResult : NextValidator.HandleValidation(vwJobSets);
    }

    #endregion Public Methods
}
