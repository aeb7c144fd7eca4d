using QUAVORIX.FrontEnd.BusinessLogic.Managers.InputManager.Parameters;
using QUAVORIX.FrontEnd.BusinessLogic.Managers.InputManager.Results;

namespace QUAVORIX.FrontEnd.BusinessLogic.Managers.InputManager
{

    /// <summary>
    /// Read a price
    /// </summary>
    public interface IAmountManager
    {

        /// <summary>
        /// Read a price.
        /// </summary>
        /// <param name="message">the message to send to the device</param>
        /// <returns>the result</returns>
        InputResult<decimal> ReadAmount(string message);

        /// <summary>
        /// Read a price.
        /// </summary>
        /// <param name="message"></param>
        /// <param name="defaultValue"></param>
        /// <param name="prepayment"></param>
        /// <param name="forceOptionalDecimals"></param>
        /// <returns></returns>
        InputResult<decimal> ReadAmount(string message, decimal? defaultValue, bool prepayment, bool forceOptionalDecimals = false);

        /// <summary>
        /// Read a price.
        /// </summary>
        /// <param name="message"></param>
        /// <param name="defaultValue"></param>
        /// <param name="prepayment"></param>
        /// <param name="closeTypes"></param>
        /// <param name="forceOptionalDecimals"></param>
        /// <returns></returns>
        InputResult<decimal> ReadAmount(string message, decimal? defaultValue, bool prepayment, System.Type[] closeTypes, bool forceOptionalDecimals = false);

        /// <summary>
        /// Read a price.
        /// </summary>
        /// <param name="parameters"></param>
        /// <returns>the result</returns>
        InputResult<decimal> ReadAmount(InputAmountParameters parameters);
    }
}
