/*
 * Wraps the bool outcome of a quantity change in the shared result type, and picks the message
 * type from that outcome when the caller gives none.
 */
namespace QUAVORIX.FrontEnd.BusinessLogic.Managers.ChangeQuantityManager
{
    public class ChangeQuantityResult : QUAVORIX.FrontEnd.BusinessLogic.Result.ResultBase<bool>
    {
        /// <summary>
        /// With no message, true gives an Info result and false gives an Error result, both with a
        /// null message.
        /// </summary>
        public ChangeQuantityResult(bool quantityChanged)
            : this(quantityChanged, null, quantityChanged ? QUAVORIX.FrontEnd.BusinessLogic.Result.MessageTypes.Info : QUAVORIX.FrontEnd.BusinessLogic.Result.MessageTypes.Error)
        {
        }

        /// <summary>
        /// Without an explicit type the message is treated as an Error, even when quantityChanged
        /// is true.
        /// </summary>
        public ChangeQuantityResult(bool quantityChanged, string message, QUAVORIX.FrontEnd.BusinessLogic.Result.MessageTypes messageType = QUAVORIX.FrontEnd.BusinessLogic.Result.MessageTypes.Error)
            : base(quantityChanged, messageType, quantityChanged, message)
        {
        }

        public bool QuantityChanged
        {
            get { return ResultObject; }
        }
    }
}
