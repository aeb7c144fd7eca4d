using QUAVORIX.FrontEnd.BusinessLogic.Managers.MacroManager;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;

namespace QUAVORIX.FrontEnd.BusinessLogic.Managers.InputManager;

/// <summary>
/// The keypad manager that instantiates the keypads.
/// </summary>
public class KeypadManager : IKeypadManager
{
    private readonly IMacroManager _macroManager;

    /// <inheritdoc cref="IKeypadManager.AlphaKeypadCallback"/>

    public KeypadCallback AlphaKeypadCallback { get; set; }

    /// <inheritdoc cref="IKeypadManager.NumericKeypadCallback"/>
    public KeypadCallback NumericKeypadCallback { get; set; }

    /// <summary>
    /// Constructor of the <see cref="KeypadManager"/> class.
    /// </summary>
    /// <param name="macroManager">A class that implements the <see cref="IMacroManager"/> interface.</param>
    public KeypadManager(IMacroManager macroManager)
    {
        this._macroManager = macroManager;
    }

    /// <inheritdoc cref="IKeypadManager.AlphaKeypad(KeypadParameters, out KeypadResult)"/>
    public bool AlphaKeypad(KeypadParameters param, out KeypadResult result)
    {
        // Both callbacks must be assigned before use, or invoking the null delegate throws
        // NullReferenceException.
        if (this.AlphaKeypadCallback(param, out result))
        {
            return true;
        }

        // An unconfirmed keypad sets AbortMacro so a running macro does not go on without input.
        // Nothing here resets the flag.
        this._macroManager.AbortMacro = true;
        return false;
    }

    /// <inheritdoc cref="IKeypadManager.NumericKeypad(KeypadParameters, out KeypadResult)"/>
    public bool NumericKeypad(KeypadParameters param, out KeypadResult result)
    {
        if (this.NumericKeypadCallback(param, out result))
        {
            return true;
        }

        this._macroManager.AbortMacro = true;
        return false;
    }
}
