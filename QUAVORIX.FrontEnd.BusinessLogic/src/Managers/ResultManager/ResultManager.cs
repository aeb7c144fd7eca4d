/*
 * Provides two IResultManager implementations. ResultManager returns results unchanged and only
 * makes sure AdditionalResults exists. ResultManagerFrontEndDecorator wraps another manager and,
 * after each call, shows the message through the message-box manager. Errors and warnings become
 * boxes, or only trace entries for non-interactive results; info messages are shown only for
 * interactive results.
 */
namespace QUAVORIX.FrontEnd.BusinessLogic.Managers.ResultManager
{
    public class ResultManagerFrontEndDecorator : QUAVORIX.FrontEnd.BusinessLogic.Managers.ResultManager.IResultManager
    {
        private readonly QUAVORIX.FrontEnd.BusinessLogic.Managers.ResultManager.IResultManager _baseManager;

        private readonly QUAVORIX.FrontEnd.BusinessLogic.Managers.MsgBoxManager.IMsgBoxManager _msgBox;

        public ResultManagerFrontEndDecorator(QUAVORIX.FrontEnd.BusinessLogic.Managers.ResultManager.IResultManager baseManager, QUAVORIX.FrontEnd.BusinessLogic.Managers.MsgBoxManager.IMsgBoxManager msgBox)
        {
            _baseManager = baseManager;
            _msgBox = msgBox;
        }

        /// <summary>
        /// The message shown is the one on the result returned by the inner manager, which may
        /// differ from the input.
        /// </summary>
        public QUAVORIX.FrontEnd.BusinessLogic.Result.IResult<T> Manage<T>(QUAVORIX.FrontEnd.BusinessLogic.Result.IResult<T> result)
        {
            QUAVORIX.FrontEnd.BusinessLogic.Result.IResult<T> retVal = _baseManager.Manage(result);
            ShowMessage(retVal);
            return retVal;
        }

        /// <summary>
        /// Shows the passed message and type, while whether it is interactive is taken from the
        /// input result.
        /// </summary>
        public QUAVORIX.FrontEnd.BusinessLogic.Result.IResult<T> AddAdditionalMessage<T>(QUAVORIX.FrontEnd.BusinessLogic.Result.IResult<T> result, QUAVORIX.FrontEnd.BusinessLogic.Result.MessageTypes messageType, string message)
        {
            QUAVORIX.FrontEnd.BusinessLogic.Result.IResult<T> retVal = _baseManager.AddAdditionalMessage(result, messageType, message);
            ShowMessage(result.IsInteractive, messageType, message);
            return retVal;
        }

        private void ShowMessage<T>(QUAVORIX.FrontEnd.BusinessLogic.Result.IResult<T> result)
        {
            ShowMessage(result.IsInteractive, result.MessageType, result.ResultMessage);
        }

        /// <summary>
        /// Null or empty messages are never shown. Example: a non-interactive Error goes to
        /// MsgError with traceOnly true and is only traced; a non-interactive Info is dropped
        /// entirely.
        /// </summary>
        private void ShowMessage(bool isInteractive, QUAVORIX.FrontEnd.BusinessLogic.Result.MessageTypes messageType, string message)
        {
            switch (messageType)
            {
                case QUAVORIX.FrontEnd.BusinessLogic.Result.MessageTypes.Error:
                    if (!string.IsNullOrEmpty(message))
                    {
                        _msgBox.MsgError(message, !isInteractive);
                    }
                    break;
                case QUAVORIX.FrontEnd.BusinessLogic.Result.MessageTypes.Warning:
                    if (!string.IsNullOrEmpty(message))
                    {
                        _msgBox.MsgWarning(message, !isInteractive);
                    }
                    break;
                default:
                    if (isInteractive && !string.IsNullOrEmpty(message))
                    {
                        _msgBox.MsgInfo(message, int.MaxValue);
                    }
                    break;
            }
        }
    }

    public class ResultManager : QUAVORIX.FrontEnd.BusinessLogic.Managers.ResultManager.IResultManager
    {
        public QUAVORIX.FrontEnd.BusinessLogic.Result.IResult<T> Manage<T>(QUAVORIX.FrontEnd.BusinessLogic.Result.IResult<T> result)
        {
            return result;
        }

        /// <summary>
        /// Creates the AdditionalResults list when it is null and returns the same result instance.
        /// </summary>
        public QUAVORIX.FrontEnd.BusinessLogic.Result.IResult<T> AddAdditionalMessage<T>(QUAVORIX.FrontEnd.BusinessLogic.Result.IResult<T> result, QUAVORIX.FrontEnd.BusinessLogic.Result.MessageTypes messageType, string message)
        {
            if (result.AdditionalResults == null)
            {
                result.AdditionalResults = new System.Collections.Generic.List<QUAVORIX.FrontEnd.BusinessLogic.Result.IResult<T>>();
            }
            return result;
        }
    }
}
