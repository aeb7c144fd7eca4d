using QUAVORIX.FrontEnd.BusinessLogic.Managers.InputManager.Parameters;
using QUAVORIX.FrontEnd.BusinessLogic.Managers.InputManager.Results;
using QUAVORIX.FrontEnd.BusinessLogic.Result;

namespace QUAVORIX.FrontEnd.BusinessLogic.Managers.InputManager
{
    /// <summary>
    /// The input manager that returns the given values without showing a dialog.
    /// </summary>
    public class InputManager : IInputManager
    {
        /// <inheritdoc cref="IInputManager.ReadDecimal(InputNumericParameters{decimal})"/>
        public InputResult<decimal> ReadDecimal(InputNumericParameters<decimal> parameters)
        {
            // Echoes the caller's Value with no dialog. The result is always successful, never
            // aborted and carries no ResultObject, so AmountManager still applies its rounding
            // check to it.
            return this.GetInputResultWithoutInteration(parameters.Value);
        }

        /// <inheritdoc cref="IInputManager.ReadInteger(InputNumericParameters{int})"/>
        public InputResult<int> ReadInteger(InputNumericParameters<int> parameters)
        {
            return this.GetInputResultWithoutInteration(parameters.Value);
        }

        /// <inheritdoc cref="IInputManager.ReadFraction(InputFractionParameters)"/>
        public InputResult<Fraction> ReadFraction(InputFractionParameters parameters)
        {
            return this.GetInputResultWithoutInteration(parameters.Value);
        }

        /// <inheritdoc cref="IInputManager.ReadNumericString(InputParametersBase{string})"/>
        public InputResult<string> ReadNumericString(InputParametersBase<string> parameters)
        {
            return this.ReadStringInternal(parameters);
        }

        /// <inheritdoc cref="IInputManager.ReadAlphanumericString(InputParametersBase{string})"/>
        public InputResult<string> ReadAlphanumericString(InputParametersBase<string> parameters)
        {
            return this.ReadStringInternal(parameters);
        }

        /// <inheritdoc cref="IInputManager.ReadNumericPassword(InputParametersBase{string})"/>
        public InputResult<string> ReadNumericPassword(InputParametersBase<string> parameters)
        {
            return this.ReadStringInternal(parameters);
        }

        /// <inheritdoc cref="IInputManager.ReadAlphanumericPassword(InputParametersBase{string})"/>
        public InputResult<string> ReadAlphanumericPassword(InputParametersBase<string> parameters)
        {
            return this.ReadStringInternal(parameters);
        }

        /// <summary>
        /// All four string readers share this path, so the numeric, alphanumeric and password
        /// variants behave the same here.
        /// </summary>
        private InputResult<string> ReadStringInternal(InputParametersBase<string> parameters)
        {
            return this.GetInputResultWithoutInteration(parameters.Value);
        }

        /* 
         * The base functions used in the class.
         */

        /// <summary>
        /// Gets the input result without showing a dialog.
        /// </summary>
        /// <typeparam name="T">The type of the value in the input result.</typeparam>
        /// <param name="value">The value in the input result.</param>
        /// <returns>The input result used by methods where not confirmed is true in the <see cref="FrontEnd.BusinessLogic.Managers.InputManager.InputManager"/>.</returns>
        private InputResult<T> GetInputResultWithoutInteration<T>(T value)
        {
            // The single-argument constructor chains to success = true. Aborted keeps its default
            // false.
            return new(MessageTypes.Info)
            {
                IsInteractive = false,
                MessageType = MessageTypes.Info,
                ResultValue = value
            };
        }
    }
}
