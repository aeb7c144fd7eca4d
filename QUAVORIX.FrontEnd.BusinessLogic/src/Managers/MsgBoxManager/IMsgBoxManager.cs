using QUAVORIX.FrontEnd.UserInterface.Interfaces;

namespace QUAVORIX.FrontEnd.BusinessLogic.Managers.MsgBoxManager
{
    /// <summary>
    /// Manages message box interactions and displays messages.
    /// </summary>
    public interface IMsgBoxManager
    {
        /// <summary>
        /// Gets or sets the message box.
        /// </summary>
        /// <value>The message box.</value>
        MessageBoxCallback MessageBox { get; set; }
        /// <summary>
        /// Gets or sets the warning form.
        /// </summary>
        /// <value>The warning form.</value>
        WarningFormCallback WarningForm { get; set; }

        /// <summary>
        /// Messages the information.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="secondsTimeout">The seconds timeout.</param>
        void MsgInfo(string message, int secondsTimeout = int.MaxValue);
        /// <summary>
        /// Information Message
        /// </summary>
        /// <param name="errorCode"></param>
        /// <param name="message"></param>
        /// <param name="secondsTimeout"></param>
        void MsgInfo(string errorCode, string message, int secondsTimeout = int.MaxValue);
        /// <summary>
        /// Messages the warning.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="traceOnly">The trace only.</param>
        void MsgWarning(string message, bool traceOnly);
        /// <summary>
        /// Message Warning
        /// </summary>
        /// <param name="message"></param>
        /// <param name="secondsTimeout"></param>
        void MsgWarning(string message, int secondsTimeout = int.MaxValue);
        /// <summary>
        /// Warning Message
        /// </summary>
        /// <param name="errorCode"></param>
        /// <param name="message"></param>
        /// <param name="traceOnly"></param>
        /// <param name="secondsTimeout"></param>
        void MsgWarning(string errorCode, string message, bool traceOnly, int secondsTimeout = int.MaxValue);
        /// <summary>
        /// Messages the question.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="secondsTimeout">The seconds timeout.</param>
        /// <returns></returns>
        bool MsgQuestion(string message, int secondsTimeout = int.MaxValue);
        /// <summary>
        /// Message box with question and yes / no answer
        /// </summary>
        /// <param name="errorCode"></param>
        /// <param name="message"></param>
        /// <param name="secondsTimeout"></param>
        /// <param name="closeButton"></param>
        /// <returns></returns>
        bool MsgQuestion(string errorCode, string message, int secondsTimeout = int.MaxValue, int closeButton = 0);
        /// <summary>
        /// Messages the error.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="traceOnly">The trace only.</param>
        void MsgError(string message, bool traceOnly);
        /// <summary>
        /// Message Error
        /// </summary>
        /// <param name="message"></param>
        /// <param name="secondsTimeout"></param>
        void MsgError(string message, int secondsTimeout = int.MaxValue);
        /// <summary>
        /// Error Message
        /// </summary>
        /// <param name="errorCode"></param>
        /// <param name="message"></param>
        /// <param name="traceOnly"></param>
        /// <param name="secondsTimeout"></param>
        void MsgError(string errorCode, string message, bool traceOnly, int secondsTimeout = int.MaxValue);
        /// <summary>
        /// Warnings the error.
        /// </summary>
        /// <param name="message">The message.</param>
        void WarningError(string message);
        /// <summary>
        /// Warnings the information.
        /// </summary>
        /// <param name="message">The message.</param>
        void WarningInformation(string message);
        /// <summary>
        /// Warnings the close.
        /// </summary>
        /// <param name="flushKeyBoardEvents"></param>
        void WarningClose(bool flushKeyBoardEvents = false);
        /// <summary>
        /// Message box with given parameters
        /// </summary>
        /// <param name="p"></param>
        /// <returns></returns>
        bool DoMessageBox(MessageBoxParameters p);
    }
}
