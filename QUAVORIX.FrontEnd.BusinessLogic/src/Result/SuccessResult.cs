/*
 * Builds successful results of type Info, with the result object defaulting to the type's default
 * and the message to null, and interactive unless stated otherwise.
 */
namespace QUAVORIX.FrontEnd.BusinessLogic.Result
{
    public class SuccessResult<T> : ResultBase<T>
    {
        public SuccessResult() : this(default(T), null)
        {
        }
        public SuccessResult(T result) : this(result, null)
        {
        }
        public SuccessResult(T result, string message, bool interactive = true)
            : base(true, MessageTypes.Info, result, message, interactive)
        {
        }
    }
}
