using System.Collections.Generic;
using System.Data;
using DevExpress.XtraGrid.Views.Grid;

namespace QUAVORIX.Admin.StandardForms.Scheduler.Validators;

/// <summary>
/// Base for chains that validate the parameter table rather than the grid.
/// </summary>
public abstract class JobParamsValidatorBase
{
    #region Protected Properties

    /// <summary>
    /// Gets the next validator.
    /// </summary>
    protected JobParamsValidatorBase NextValidator { get; private set; }

    /// <summary>
    /// Gets or sets the result containing error information.
    /// </summary>
    protected Dictionary<string, string> ErrorsResult { get; set; }

    #endregion Protected Properties

    #region Constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="JobParamsValidatorBase"/> class.
    /// </summary>
    protected JobParamsValidatorBase()
    {
        // A separate dictionary per validator instance.
        ErrorsResult = new Dictionary<string, string>();
    }

    #endregion Constructors

    #region Public Methods

    /// <summary>
    /// Sets the next validator.
    /// </summary>
    /// <param name="nextValidator">The next validator.</param>
    public void SetNext(JobParamsValidatorBase nextValidator)
    {
        // A null value ends the chain.
        NextValidator = nextValidator;
    }

    #endregion Public Methods

    #region Abstract Methods

    /// <summary>
    /// Handles the validation process.
    /// </summary>
    /// <param name="grdSource">The data table containing job parameters.</param>
    /// <returns>A dictionary containing validation results.</returns>
    public abstract Dictionary<string, string> HandleValidation(DataTable grdSource);

    #endregion Abstract Methods
}
