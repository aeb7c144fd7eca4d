using System;
using System.Collections.Generic;
using System.Data;
using DevExpress.XtraGrid.Views.Grid;
using QUAVORIX.Translation;

namespace QUAVORIX.Admin.StandardForms.Scheduler.Validators;

/// <summary>
/// Represents a validator for checking the recipient in scheduler jobs.
/// </summary>
internal class RecipientValidator : JobSetValidatorBase
{
    #region Private Fields

    private readonly JobSet _jobSet;
    private readonly string _recipientMissingMsg = Trl.T("Beware that this job has no recipients defined.");

    #endregion Private Fields

    #region Constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="RecipientValidator"/> class.
    /// </summary>
    /// <param name="jobSet">The job set to validate.</param>
    public RecipientValidator(JobSet jobSet)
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
        // Runs per row and returns at the first email action that has no recipient group.
        for (int i = 0; i < vwJobSets.DataRowCount; i++)
        {
            DataRow row = vwJobSets.GetDataRow(i);

            // Make sure there's a recipient when job asks for it
            if (ActionSet.IsEmail(row["action_id"]) && row["recip_group_id"] == DBNull.Value)
            {
                // Keyed on recip_group_id so that cell can be marked in the grid.
                ErrorsResult.Add(i + ";recip_group_id", _recipientMissingMsg);
                return ErrorsResult;
            }
        }

        return NextValidator == null ? ErrorsResult : NextValidator.HandleValidation(vwJobSets);
    }

    #endregion Public Methods
}
