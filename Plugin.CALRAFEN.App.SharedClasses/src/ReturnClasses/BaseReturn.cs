/*
 * Small result holder where Result 0 means success, which Ok reports. Any SetError call sets
 * Result to 1 and stores the message, while SetMessage restores success with a new message.
 */
namespace Plugin.CALRAFEN.App.SharedClasses.ReturnClasses
{
    class BaseReturn
    {
        internal int Result { get; private set; }
        internal string Message { get; private set; }
        internal bool Ok { get { return Result == 0; } }

        public BaseReturn()
        {
            this.Result = 0;
            this.Message = string.Empty;
        }

        internal void SetError(string errorMessage)
        {
            this.SetError(1, errorMessage);
        }
        internal void SetError(int errorCode, string errorMessage)
        {
            Result = 1;
            Message = errorMessage;
        }
        internal void SetMessage(string successMessage)
        {
            Result = 0;
            Message = successMessage;
        }

    }
}
