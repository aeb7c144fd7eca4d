using System.Collections.Generic;

namespace QUAVORIX.FrontEnd.BusinessLogic.Result
{
    /// <summary>
    /// Unsuccessful result; interactive by default, with a default value unless one is passed.
    /// </summary>
    public class ErrorResult<T> : ResultBase<T>
    {
        public ErrorResult(MessageTypes messageType = MessageTypes.Error) : this(null, messageType)
        {
        }
        /// <summary>
        /// With logError the message also goes to the trace log.
        /// </summary>
        public ErrorResult(string message, bool withMessageBox = true, bool logError = true) : this(default(T), message, MessageTypes.Error, withMessageBox)
        {
            if (logError)
                QUAVORIX.Core.Debug.Trace.Log(message);
        }
        public ErrorResult(string message, MessageTypes messageType, bool withMessageBox = true) : this(default(T), message, messageType, withMessageBox)
        {
        
        }
        public ErrorResult(T result, string message, MessageTypes messageType = MessageTypes.Error, bool withMessageBox = true) : base(false, messageType, result, message, withMessageBox)
        {
    
        }

        /// <summary>
        /// Attaches the input request as an additional result, creating the list on first use, and
        /// returns this same instance for chaining.
        /// </summary>
        public IResult<T> WithMissingInput(MissingInput<T> missingInput)
        {
            if (AdditionalResults == null)
            {
                AdditionalResults = new List<IResult<T>>();
            }
            AdditionalResults.Add(missingInput);
            return this;
        }

    }
}
