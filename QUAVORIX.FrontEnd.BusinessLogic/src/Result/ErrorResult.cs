/*
 * Builds failed results. The parameterless and message-type constructors leave the message null
 * and the result object at its default. WithMissingInput attaches a request for further input to
 * the additional results, creating the list on first use, and returns the same instance so calls
 * can be chained.
 */
using System.Collections.Generic;

namespace QUAVORIX.FrontEnd.BusinessLogic.Result
{
    public class ErrorResult<T> : ResultBase<T>
    {
        public ErrorResult(MessageTypes messageType = MessageTypes.Error) : this(null, messageType)
        {
        }
        public ErrorResult(string message, bool isInteractive = true) : this(default(T), message, MessageTypes.Error, isInteractive)
        {
        
        }
        public ErrorResult(string message, MessageTypes messageType, bool isInteractive = true) : this(default(T), message, messageType, isInteractive)
        {
        
        }
        public ErrorResult(T result, string message, MessageTypes messageType = MessageTypes.Error, bool interactive = true) : base(false, messageType, result, message, interactive)
        {
    
        }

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
