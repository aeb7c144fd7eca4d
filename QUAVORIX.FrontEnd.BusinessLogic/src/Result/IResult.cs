using System.Collections.Generic;

namespace QUAVORIX.FrontEnd.BusinessLogic.Result
{
    /// <summary>
    /// Outcome of a business operation: success flag, message and its type, the produced value and
    /// any further results gathered on the way.
    /// </summary>
    public interface IResult<T>
    {
        MessageTypes MessageType { get; set; }

        T ResultObject { get; set; }

        string ResultMessage { get; set; }

        bool IsInteractive { get; set; }

        bool IsSuccessful { get; }

        IList<IResult<T>> AdditionalResults { get; set; }

        void AddResult(IResult<T> additionalResult);

        void AddMessage(MessageTypes messageType, string message);

        IResult<TDest> CopyAs<TDest>(TDest newResult = default(TDest), bool ignoreValueOnError = false);

        IResult<T> Merge(IResult<T> result);
    }
}
