using System.Collections.Generic;

namespace QUAVORIX.Admin.StandardForms.Scheduler.Validators;

/// <summary>
/// Represents a base class for generic validators.
/// </summary>
public abstract class GenericValidatorBase
{
    #region Protected Properties

    /// <summary>
    /// Gets the next validator.
    /// </summary>
    protected GenericValidatorBase NextValidator { get; private set; }

    /// <summary>
    /// Gets or sets the result containing error information.
    /// </summary>
    protected Dictionary<string, string> ErrorsResult { get; set; }

    #endregion Protected Properties

    #region Constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="GenericValidatorBase"/> class.
    /// </summary>
    protected GenericValidatorBase()
    {
        // Each validator keeps its own dictionary, and errors are never cleared between calls, so
        // calling HandleValidation again on the same instance adds to the old results.
        ErrorsResult = new Dictionary<string, string>();
    }

    #endregion Constructors

    #region Public Methods

    /// <summary>
    /// Sets the next validator.
    /// </summary>
    /// <param name="nextValidator">The next validator.</param>
    public void SetNext(GenericValidatorBase nextValidator)
    {
        // A null next validator ends the chain, and the current validator's result is returned as
        // the final one.
        NextValidator = nextValidator;
    }

    #endregion Public Methods

    #region Abstract Methods

    /// <summary>
    /// Handles the validation process.
    /// </summary>
    /// <param name="item">The object to validate.</param>
    /// <returns>A dictionary containing validation results.</returns>
    public abstract Dictionary<string, string> HandleValidation(object item);

    #endregion Abstract Methods
}
