/*
 * Carries one handler's answer to a plugin event: whether it handled it, its outcome, and an
 * optional error code and message.
 */
namespace Plugin.Obrolix.FrontEnd.Handlers
{
    public sealed class EventsResult
    {
        #region Public Properties

        public bool Handled { get; set; }
        public bool Result { get; set; }
        public string ErrorCode { get; set; }
        public string ErrorMessage { get; set; }

        #endregion

        public EventsResult()
        {
            Handled = false;
            Result = false;
        }
    }
}
