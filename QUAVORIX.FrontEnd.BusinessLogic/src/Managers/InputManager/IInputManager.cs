using QUAVORIX.FrontEnd.BusinessLogic.Managers.InputManager.Parameters;
using QUAVORIX.FrontEnd.BusinessLogic.Managers.InputManager.Results;

namespace QUAVORIX.FrontEnd.BusinessLogic.Managers.InputManager
{
    /// <summary>
    /// Manage the read input from the user.
    /// </summary>
    public interface IInputManager
    {
        /// <summary>
        /// Read a decimal.
        /// </summary>
        /// <param name="parameters">Set of parameters defining how to read decimal from the User</param>
        /// <returns><see cref="InputResult{T}">Result</see> from the reading</returns>
        InputResult<decimal> ReadDecimal(InputNumericParameters<decimal> parameters);

        /// <summary>
        /// Read a integer.
        /// </summary>
        /// <param name="parameters">Set of parameters defining how to read integer from the User</param>
        /// <returns><see cref="InputResult{T}">Result</see> from the reading</returns>
        InputResult<int> ReadInteger(InputNumericParameters<int> parameters);

        /// <summary>
        /// Read a fraction.
        /// </summary>
        /// <param name="parameters">Set of parameters defining how to read fraction from the User</param>
        /// <returns><see cref="InputResult{T}">Result</see> from the reading</returns>
        InputResult<Fraction> ReadFraction(InputFractionParameters parameters);

        /// <summary>
        /// Read a numeric string.
        /// </summary>
        /// <param name="parameters">Set of parameters defining how to read string from the User</param>
        /// <returns><see cref="InputResult{T}">Result</see> from the reading</returns>
        InputResult<string> ReadNumericString(InputParametersBase<string> parameters);

        /// <summary>
        /// Read an alphanumeric string.
        /// </summary>
        /// <param name="parameters">Set of parameters defining how to read string from the User</param>
        /// <returns><see cref="InputResult{T}">Result</see> from the reading</returns>
        InputResult<string> ReadAlphanumericString(InputParametersBase<string> parameters);

        /// <summary>
        /// Read a numeric password.
        /// </summary>
        /// <param name="parameters">Set of parameters defining how to read password from the User</param>
        /// <returns><see cref="InputResult{T}">Result</see> from the reading</returns>
        InputResult<string> ReadNumericPassword(InputParametersBase<string> parameters);

        /// <summary>
        /// Read an alphanumeric password.
        /// </summary>
        /// <param name="parameters">Set of parameters defining how to read password from the User</param>
        /// <returns><see cref="InputResult{T}">Result</see> from the reading</returns>
        InputResult<string> ReadAlphanumericPassword(InputParametersBase<string> parameters);

    }
}
