namespace QUAVORIX.FrontEnd.BusinessLogic.Managers.InputManager.Parameters;

/// <summary>
/// The parameters for the read amount method.
/// </summary>
public class InputAmountParameters : InputNumericParameters<decimal>
{
    /// <summary>
    /// The default value of the input result.
    /// </summary>
    public decimal? DefaultValue { get; set; }

    /// <summary>
    /// Whether the prepayment amounts should be shown.
    /// </summary>
    public bool Prepayment { get; set; }

    /// <summary>
    /// Whether to force optional decimals.
    /// </summary>
    public bool ForceOptionalDecimals { get; set; }
}
