/*
 * Implements IInputManager by showing keypad dialogs through IKeypadManager. Each read method
 * converts its request into KeypadParameters with GetKeypadParameters and adds the settings
 * specific to its kind of input. It then opens the numeric or alphanumeric keypad and turns the
 * outcome into an InputResult with GetInputResult, using a small selector that picks the matching
 * value out of the KeypadResult. Decimals, integers, fractions, numeric strings and numeric
 * passwords go through NumericKeypad; alphanumeric strings and passwords use AlphaKeypad.
 */
using System;
using QUAVORIX.FrontEnd.BusinessLogic.Managers.InputManager.Parameters;
using QUAVORIX.FrontEnd.BusinessLogic.Managers.InputManager.Results;
using QUAVORIX.FrontEnd.BusinessLogic.Result;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;

namespace QUAVORIX.FrontEnd.BusinessLogic.Managers.InputManager
{
    /// <summary>
    /// The input manager that shows dialogs to the user.
    /// </summary>
    public class InputManagerFrontEndDecorator : IInputManager
    {
        private readonly IInputManager _inputManager;
        /// <summary>
        /// With KeypadManager, a keypad call that returns false also sets the macro manager's abort
        /// flag.
        /// </summary>
        private readonly IKeypadManager _keypadManager;

        /// <summary>
        /// Constructor of the <see cref="InputManagerFrontEndDecorator"/> class.
        /// </summary>
        /// <param name="inputManager">A class that implements the <see cref="IInputManager"/> interface.</param>
        /// <param name="keypadManager">A class that implements the <see cref="IKeypadManager"/> interface.</param>
        public InputManagerFrontEndDecorator(IInputManager inputManager, IKeypadManager keypadManager)
        {
            this._inputManager = inputManager;
            this._keypadManager = keypadManager;
        }

        /// <inheritdoc cref="IInputManager.ReadDecimal(InputNumericParameters{decimal})"/>
        public InputResult<decimal> ReadDecimal(InputNumericParameters<decimal> parameters)
        {
            KeypadParameters param = this.GetKeypadParameters(parameters);
            // The ?? keeps the keypad's own default whenever the caller left AllowNegativeAmounts
            // or Decimals null. AmountManager, for example, leaves Decimals null when its default
            // value already fits the currency digits.
            param.AllowNegativeAmounts = parameters.AllowNegativeAmounts ?? param.AllowNegativeAmounts;
            param.Decimals = parameters.Decimals ?? param.Decimals;
            // MinValue and MaxValue are copied without ??, so a null limit on the request replaces
            // any limit set by the KeypadParameters constructor.
            param.MinValue = parameters.MinValue;
            param.MaxValue = parameters.MaxValue;

            // confirmed is false when the keypad is left without confirming. keypadResult can
            // still carry values, which GetInputResult copies whenever it is non-null.
            bool confirmed = this._keypadManager.NumericKeypad(param, out KeypadResult keypadResult);
            return this.GetInputResult(confirmed, keypadResult, k => k.DecimalValue);
        }

        /// <inheritdoc cref="IInputManager.ReadInteger(InputNumericParameters{int})"/>
        public InputResult<int> ReadInteger(InputNumericParameters<int> parameters)
        {
            KeypadParameters param = this.GetKeypadParameters(parameters);
            // Same setup as ReadDecimal; only the selector differs, reading IntValue from the same
            // numeric keypad result.
            param.AllowNegativeAmounts = parameters.AllowNegativeAmounts ?? param.AllowNegativeAmounts;
            param.Decimals = parameters.Decimals ?? param.Decimals;
            param.MinValue = parameters.MinValue;
            param.MaxValue = parameters.MaxValue;

            bool confirmed = this._keypadManager.NumericKeypad(param, out KeypadResult keypadResult);
            return this.GetInputResult(confirmed, keypadResult, k => k.IntValue);
        }

        /// <inheritdoc cref="IInputManager.ReadFraction(InputFractionParameters)"/>
        public InputResult<Fraction> ReadFraction(InputFractionParameters parameters)
        {
            KeypadParameters param = this.GetKeypadParameters(parameters);
            // Set after GetKeypadParameters, which resets AskFraction to false for every read.
            param.AskFraction = true;

            bool confirmed = this._keypadManager.NumericKeypad(param, out KeypadResult keypadResult);
            // Missing parts default to 0 and 1. A result with Numerator 3 and no Denominator
            // becomes 3/1, and one with neither becomes 0/1.
            return this.GetInputResult(confirmed, keypadResult, k => new Fraction()
            {
                Numerator = k.Numerator ?? 0,
                Denominator = k.Denominator ?? 1,
                TextValue = k.StringValue
            });
        }

        /// <inheritdoc cref="IInputManager.ReadNumericString(InputParametersBase{string})"/>
        public InputResult<string> ReadNumericString(InputParametersBase<string> parameters)
        {
            // Numeric strings and numeric passwords share ReadStringInternal; the flag only
            // switches IsPassword.
            return this.ReadStringInternal(parameters, false);
        }

        /// <inheritdoc cref="IInputManager.ReadAlphanumericString(InputParametersBase{string})"/>
        public InputResult<string> ReadAlphanumericString(InputParametersBase<string> parameters)
        {
            return this.ReadStringAlphanumericInternal(parameters, false);
        }

        /// <inheritdoc cref="IInputManager.ReadNumericPassword(InputParametersBase{string})"/>
        public InputResult<string> ReadNumericPassword(InputParametersBase<string> parameters)
        {
            return this.ReadStringInternal(parameters, true);
        }

        /// <inheritdoc cref="IInputManager.ReadAlphanumericPassword(InputParametersBase{string})"/>
        public InputResult<string> ReadAlphanumericPassword(InputParametersBase<string> parameters)
        {
            return this.ReadStringAlphanumericInternal(parameters, true);
        }

        /// <summary>
        /// Opens the numeric keypad and returns the typed text from StringValue.
        /// </summary>
        private InputResult<string> ReadStringInternal(InputParametersBase<string> parameters, bool isPassword)
        {
            KeypadParameters param = this.GetKeypadParameters(parameters);
            param.IsPassword = isPassword;

            bool confirmed = this._keypadManager.NumericKeypad(param, out KeypadResult keypadResult);
            return this.GetInputResult(confirmed, keypadResult, k => k.StringValue);
        }

        /// <summary>
        /// Same as ReadStringInternal, but opens the alphanumeric keypad.
        /// </summary>
        private InputResult<string> ReadStringAlphanumericInternal(InputParametersBase<string> parameters, bool isPassword)
        {
            KeypadParameters param = this.GetKeypadParameters(parameters);
            param.IsPassword = isPassword;

            bool confirmed = this._keypadManager.AlphaKeypad(param, out KeypadResult keypadResult);
            return this.GetInputResult(confirmed, keypadResult, k => k.StringValue);
        }

        /* 
         * The base functions used in the class.
         */

        /// <summary>
        /// Gets the keypad parameters with the values of the parameters.
        /// </summary>
        /// <typeparam name="T">The type of value the input result contains.</typeparam>
        /// <param name="parameters">The parameters of the methods.</param>
        /// <returns>A <see cref="KeypadParameters"/> class containing values from the parameters.</returns>
        private KeypadParameters GetKeypadParameters<T>(InputParametersBase<T> parameters)
        {
            // Each optional setting falls back to the current value of param, so the
            // KeypadParameters constructor defaults survive wherever the caller left a setting
            // null.
            KeypadParameters param = new(parameters.Message, parameters.MaxLength);
            param.AlternateCustomWindow = parameters.AlternateCustomWindow ?? param.AlternateCustomWindow;
            param.Amounts = parameters.Amounts ?? param.Amounts;
            // AskFraction and IsPassword are forced to false here. ReadFraction and the string
            // readers set them afterwards, so this call must come first.
            param.AskFraction = false;
            param.AutoCloseTimeout = parameters.AutoCloseTimeout ?? param.AutoCloseTimeout;
            param.CanLogout = parameters.CanLogout ?? param.CanLogout;
            param.DefaultValue = parameters.DefaultValue ?? param.DefaultValue;
            param.DoubleZeroAutomaticClose = parameters.DoubleZeroAutomaticClose ?? param.DoubleZeroAutomaticClose;
            param.DoubleZeroString = parameters.DoubleZeroString ?? param.DoubleZeroString;
            param.IsPassword = false;
            param.ShowAmounts = parameters.ShowAmounts ?? param.ShowAmounts;

            // foreach throws a NullReferenceException on a null list, so every request must carry
            // a CloseEventObjectTypes list, even an empty one.
            foreach (Type type in parameters.CloseEventObjectTypes)
            {
                param.CloseEventObjectTypes.AddType(type);
            }

            return param;
        }

        /// <summary>
        /// Gets the input result with values obtained with a value retriever.
        /// </summary>
        /// <typeparam name="T">The type of value the input result contains.</typeparam>
        /// <param name="confirmed">If an Enter key is pressed.</param>
        /// <param name="keypadResult">The value of the input result.</param>
        /// <param name="valueRetriever">The value retriever given as a function.</param>
        private InputResult<T> GetInputResult<T>(bool confirmed, KeypadResult keypadResult, Func<KeypadResult, T> valueRetriever)
        {
            // Aborted mirrors the keypad's confirmation flag. IsInteractive is true here, while
            // the plain InputManager sets it to false.
            InputResult<T> ret = new(MessageTypes.Info)
            {
                Aborted = !confirmed,
                IsInteractive = true
            };

            // With a null keypadResult, ResultValue stays default(T) and ResultObject is left
            // unset. Otherwise ResultObject is copied from ObjectValue, and a non-null one makes
            // AmountManager return the result without its rounding check.
            if (keypadResult != null)
            {
                ret.ResultValue = valueRetriever(keypadResult);
                ret.ResultObject = keypadResult.ObjectValue;
            }

            return ret;
        }
    }
}
