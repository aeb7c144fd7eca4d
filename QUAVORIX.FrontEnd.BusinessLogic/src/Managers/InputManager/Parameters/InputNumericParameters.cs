using QUAVORIX.FrontEnd.BusinessLogic.Managers.InputManager.Results;
using QUAVORIX.FrontEnd.BusinessLogic.Result;

namespace QUAVORIX.FrontEnd.BusinessLogic.Managers.InputManager.Parameters;

/// <summary>
/// The parameters for methods returning numeric value input results.
/// </summary>
/// <typeparam name="T">The type of the numeric value.</typeparam>
public class InputNumericParameters<T> : InputParametersBase<T> where T : struct
{
    /// <summary>
    /// Whether negative amounts are allowed.
    /// </summary>
    public bool? AllowNegativeAmounts { get; set; }

    /// <summary>
    /// The number of decimals. If null or no value given, the decimals will be set according to the local numeric format settings.
    /// </summary>
    public int? Decimals { get; set; }

    /// <summary>
    /// The minimum allowed value of the input result.
    /// </summary>
    public T? MinValue { get; set; }

    /// <summary>
    /// The maximum allowed value of the input result.
    /// </summary>
    public T? MaxValue { get; set; }
}
