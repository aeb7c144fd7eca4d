/*
 * Builds parameters for info, error, warning and question messages and sends each of these boxes
 * through DoMessageBox, which calls the MessageBox delegate assigned from outside; warning forms
 * go straight to the WarningForm delegate. The traceOnly overloads only write the text to the
 * trace log and show nothing. Before a box is shown, an error box sets the macro manager's abort
 * flag, and the plugin event manager gets the chance to take over the message. Both delegates must
 * be assigned before the first message, because they are called without a null check.
 */
namespace QUAVORIX.FrontEnd.BusinessLogic.Managers.MsgBoxManager
{
    public class MsgBoxManager : QUAVORIX.FrontEnd.BusinessLogic.Managers.MsgBoxManager.IMsgBoxManager
    {
        /// <summary>
        /// Counts the boxes currently inside the MessageBox callback on the non-question path; once
        /// 50 are open, further boxes are skipped but still reported as handled.
        /// </summary>
        private int errorDialogsOpen;

        private readonly QUAVORIX.FrontEnd.BusinessLogic.Managers.MacroManager.IMacroManager _macroManager;

        private readonly QUAVORIX.FrontEnd.BusinessLogic.Plugins.IPluginEventManager _pluginEventManager;

        public MsgBoxManager(QUAVORIX.FrontEnd.BusinessLogic.Managers.MacroManager.IMacroManager macroManager, QUAVORIX.FrontEnd.BusinessLogic.Plugins.IPluginEventManager pluginEventManager)
        {
            _macroManager = macroManager;
            _pluginEventManager = pluginEventManager;
        }

        /// <summary>
        /// Called by DoMessageBox with the built parameters; only its return value for questions is
        /// read, as the user's answer.
        /// </summary>
        public QUAVORIX.FrontEnd.UserInterface.Interfaces.MessageBoxCallback MessageBox { get; set; }

        public QUAVORIX.FrontEnd.UserInterface.Interfaces.WarningFormCallback WarningForm { get; set; }

        /// <summary>
        /// Shows an info box with an empty error code; the timeout, int.MaxValue by default, is
        /// passed unchanged to AutoCloseTimeout.
        /// </summary>
        public void MsgInfo(string message, int secondsTimeout = int.MaxValue)
        {
            MsgInfo(string.Empty, message, secondsTimeout);
        }

        public void MsgInfo(string errorCode, string message, int secondsTimeout = int.MaxValue)
        {
            QUAVORIX.FrontEnd.UserInterface.Interfaces.MessageBoxParameters msgInfoParam = new QUAVORIX.FrontEnd.UserInterface.Interfaces.MessageBoxParameters(errorCode, message, QUAVORIX.FrontEnd.UserInterface.Interfaces.MessageBoxParameters.Icons.Information);
            msgInfoParam.AutoCloseTimeout = secondsTimeout;
            DoMessageBox(msgInfoParam);
        }

        /// <summary>
        /// With traceOnly set, the message only goes to the trace log; otherwise it becomes an
        /// error box with the int.MaxValue timeout, which also raises the macro abort flag in
        /// DoMessageBox.
        /// </summary>
        public void MsgError(string message, bool traceOnly)
        {
            if (traceOnly)
            {
                QUAVORIX.Core.Debug.Trace.Trc("Tracing error message: {0}", new object[] { message });
            }
            else
            {
                MsgError(message, int.MaxValue);
            }
        }

        /// <summary>
        /// Uses the parameters constructor without an error code; as an Error box, it raises the
        /// macro abort flag.
        /// </summary>
        public void MsgError(string message, int secondsTimeout = int.MaxValue)
        {
            QUAVORIX.FrontEnd.UserInterface.Interfaces.MessageBoxParameters msgErrorParam = new QUAVORIX.FrontEnd.UserInterface.Interfaces.MessageBoxParameters(message, QUAVORIX.FrontEnd.UserInterface.Interfaces.MessageBoxParameters.Icons.Error);
            msgErrorParam.AutoCloseTimeout = secondsTimeout;
            DoMessageBox(msgErrorParam);
        }

        /// <summary>
        /// Same split as the two-argument overload, but the error code is kept both in the traced
        /// text and in the box parameters.
        /// </summary>
        public void MsgError(string errorCode, string message, bool traceOnly, int secondsTimeout = int.MaxValue)
        {
            if (traceOnly)
            {
                QUAVORIX.Core.Debug.Trace.Trc("Tracing error with message: " + message + ", code: " + errorCode);
            }
            else
            {
                QUAVORIX.FrontEnd.UserInterface.Interfaces.MessageBoxParameters msgErrorParam = new QUAVORIX.FrontEnd.UserInterface.Interfaces.MessageBoxParameters(errorCode, message, QUAVORIX.FrontEnd.UserInterface.Interfaces.MessageBoxParameters.Icons.Error);
                msgErrorParam.AutoCloseTimeout = secondsTimeout;
                DoMessageBox(msgErrorParam);
            }
        }

        /// <summary>
        /// With traceOnly set, the warning is only traced; otherwise it becomes a warning box with
        /// the int.MaxValue timeout, which does not touch the macro flag.
        /// </summary>
        public void MsgWarning(string message, bool traceOnly)
        {
            if (traceOnly)
            {
                QUAVORIX.Core.Debug.Trace.Trc("Tracing warning message: {0}", new object[] { message });
            }
            else
            {
                MsgWarning(message, int.MaxValue);
            }
        }

        public void MsgWarning(string message, int secondsTimeout = int.MaxValue)
        {
            QUAVORIX.FrontEnd.UserInterface.Interfaces.MessageBoxParameters msgErrorParam = new QUAVORIX.FrontEnd.UserInterface.Interfaces.MessageBoxParameters(message, QUAVORIX.FrontEnd.UserInterface.Interfaces.MessageBoxParameters.Icons.Warning);
            msgErrorParam.AutoCloseTimeout = secondsTimeout;
            DoMessageBox(msgErrorParam);
        }

        public void MsgWarning(string errorCode, string message, bool traceOnly, int secondsTimeout = int.MaxValue)
        {
            if (traceOnly)
            {
                QUAVORIX.Core.Debug.Trace.Trc("Tracing error with message: " + message + ", code: " + errorCode);
            }
            else
            {
                QUAVORIX.FrontEnd.UserInterface.Interfaces.MessageBoxParameters msgErrorParam = new QUAVORIX.FrontEnd.UserInterface.Interfaces.MessageBoxParameters(errorCode, message, QUAVORIX.FrontEnd.UserInterface.Interfaces.MessageBoxParameters.Icons.Warning);
                msgErrorParam.AutoCloseTimeout = secondsTimeout;
                DoMessageBox(msgErrorParam);
            }
        }

        /// <summary>
        /// Returns true only when the box returns the int 0, or, if a plugin takes the message,
        /// whatever stop value the plugin gives.
        /// </summary>
        public bool MsgQuestion(string message, int secondsTimeout = int.MaxValue)
        {
            return MsgQuestion(string.Empty, message, secondsTimeout, 0);
        }

        /// <summary>
        /// closeButton is stored as AutoCloseButton next to the timeout; the returned bool comes
        /// straight from the question branch of DoMessageBox.
        /// </summary>
        public bool MsgQuestion(string errorCode, string message, int secondsTimeout = int.MaxValue, int closeButton = 0)
        {
            QUAVORIX.FrontEnd.UserInterface.Interfaces.MessageBoxParameters msgQuestionParam = new QUAVORIX.FrontEnd.UserInterface.Interfaces.MessageBoxParameters(errorCode, message, QUAVORIX.FrontEnd.UserInterface.Interfaces.MessageBoxParameters.Icons.Question);
            msgQuestionParam.AutoCloseTimeout = secondsTimeout;
            msgQuestionParam.AutoCloseButton = closeButton;
            return DoMessageBox(msgQuestionParam);
        }

        /// <summary>
        /// Shows the warning form on a red background and always passes false for the
        /// keyboard-flush flag that only WarningClose lets the caller choose.
        /// </summary>
        public void WarningError(string message)
        {
            QUAVORIX.FrontEnd.UserInterface.Interfaces.WarningFormParameters p = new QUAVORIX.FrontEnd.UserInterface.Interfaces.WarningFormParameters(message);
            p.BackColor = QUAVORIX.FrontEnd.UserInterface.Interfaces.WarningFormParameters.Color.Red;
            WarningForm(p, false);
        }

        /// <summary>
        /// Same as WarningError, but with a green background.
        /// </summary>
        public void WarningInformation(string message)
        {
            QUAVORIX.FrontEnd.UserInterface.Interfaces.WarningFormParameters p = new QUAVORIX.FrontEnd.UserInterface.Interfaces.WarningFormParameters(message);
            p.BackColor = QUAVORIX.FrontEnd.UserInterface.Interfaces.WarningFormParameters.Color.Green;
            WarningForm(p, false);
        }

        /// <summary>
        /// Calls WarningForm with null parameters and the given flag, while the two show methods
        /// pass parameters and false.
        /// </summary>
        public void WarningClose(bool flushKeyBoardEvents = false)
        {
            WarningForm(null, flushKeyBoardEvents);
        }

        /// <summary>
        /// For questions, returns the user's or plugin's answer; for every other icon it returns
        /// true, whether the box was shown, taken by a plugin or skipped by the nesting limit.
        /// </summary>
        public bool DoMessageBox(QUAVORIX.FrontEnd.UserInterface.Interfaces.MessageBoxParameters p)
        {
            // Any error box raises the macro abort flag first, even one that a plugin later takes
            // over.
            if (p.Icon == QUAVORIX.FrontEnd.UserInterface.Interfaces.MessageBoxParameters.Icons.Error)
            {
                _macroManager.AbortMacro = true;
            }
            // Questions are handled on their own path: the nesting limit does not apply, and the
            // answer is returned.
            if (p.Icon == QUAVORIX.FrontEnd.UserInterface.Interfaces.MessageBoxParameters.Icons.Question)
            {
                bool stopEvent;
                // If a plugin takes the message, its stopEvent value is the answer and no box is
                // shown.
                if (_pluginEventManager.ShowingMessage(p, out stopEvent))
                {
                    return stopEvent;
                }
                object result = MessageBox(p);
                // A box result that is not an int, such as null, counts as no; for example, 0
                // gives true and 1 gives false.
                return result is int && (int)result == 0;
            }
            bool pluginStopOperations;
            // For other icons, a plugin that takes the message only stops the box from showing,
            // and the method returns true.
            if (_pluginEventManager.ShowingMessage(p, out pluginStopOperations))
            {
                return true;
            }
            // Example: with 50 boxes already open inside the callback, the 51st is not shown, but
            // the method still returns true.
            if (errorDialogsOpen < 50)
            {
                try
                {
                    // The count goes up before the callback and comes down in finally, so an
                    // exception from MessageBox cannot leave it raised.
                    errorDialogsOpen++;
                    MessageBox(p);
                }
                finally
                {
                    errorDialogsOpen--;
                }
            }
            return true;
        }
    }
}
