using System.Collections.Generic;
using DevExpress.XtraGrid.Views.Grid;

namespace QUAVORIX.Admin.StandardForms.Scheduler.Validators;

/// <summary>
/// Represents a base class for job set validators.
/// </summary>
public abstract class JobSetValidatorBase
{
    #region Protected Properties

    /// <summary>
    /// Gets the next validator.
    /// </summary>
    protected JobSetValidatorBase NextValidator { get; private set; }

    /// <summary>
    /// Gets or sets the result containing error information.
    /// </summary>
    protected Dictionary<string, string> ErrorsResult { get; set; }

    #endregion Protected Properties

    #region Constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="JobSetValidatorBase"/> class.
    /// </summary>
    protected JobSetValidatorBase()
    {
        // A fresh dictionary per instance, so results are not shared across chains.
        ErrorsResult = new Dictionary<string, string>();
    }

    #endregion Constructors

    #region Public Methods

    /// <summary>
    /// Sets the next validator.
    /// </summary>
    /// <param name="nextValidator">The next validator.</param>
    public void SetNext(JobSetValidatorBase nextValidator)
    {
        // Builds the chain of responsibility, and only the head should be called.
        NextValidator = nextValidator;
    }

    #endregion Public Methods

    #region Abstract Methods

    /// <summary>
    /// Handles the validation process.
    /// </summary>
    /// <param name="vwJobSets">The GridView containing job sets.</param>
    /// <returns>A dictionary containing validation results..</returns>
    public abstract Dictionary<string, string> HandleValidation(GridView vwJobSets);

    #endregion Abstract Methods
}
