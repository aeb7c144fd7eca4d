/*
 * Carries the outcome of an operation: a success flag fixed at construction, a message type, an
 * optional result object, a message, an interactive flag and an optional list of further results.
 * AddResult and AddMessage append to that list, creating it on first use. CopyAs retypes a result
 * together with its nested results, and Merge combines two results into a new one.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace QUAVORIX.FrontEnd.BusinessLogic.Result
{
    public class ResultBase<T> : IResult<T>
    {
        /// <summary>
        /// Constructors without isInteractive default it to true, and those without
        /// additionalResults leave the list null.
        /// </summary>
        public ResultBase(bool successfully, MessageTypes type, string message)
        {
            this.IsSuccessful = successfully;
            this.MessageType = type;
            this.ResultObject = default(T);
            this.ResultMessage = message;
            this.IsInteractive = true;
        }

        public ResultBase(bool successfully, MessageTypes type, T result, string message)
        {
            this.IsSuccessful = successfully;
            this.MessageType = type;
            this.ResultObject = result;
            this.ResultMessage = message;
            this.IsInteractive = true;
        }

        public ResultBase(bool successfully, MessageTypes type, T result, string message, bool isInteractive)
        {
            this.IsSuccessful = successfully;
            this.MessageType = type;
            this.ResultObject = result;
            this.ResultMessage = message;
            this.IsInteractive = isInteractive;
        }

        public ResultBase(bool successfully, MessageTypes type, T result, string message, bool isInteractive, IList<IResult<T>> additionalResults)
        {
            IsSuccessful = successfully;
            MessageType = type;
            ResultObject = result;
            ResultMessage = message;
            IsInteractive = isInteractive;
            AdditionalResults = additionalResults;
        }

        public MessageTypes MessageType { get; set; }

        public T ResultObject { get; set; }

        public string ResultMessage { get; set; }

        public bool IsInteractive { get; set; }

        public bool IsSuccessful { get; }
        public IList<IResult<T>> AdditionalResults { get; set; }

        public void AddResult(IResult<T> additionalResult)
        {
            if (AdditionalResults == null)
            {
                AdditionalResults = new List<IResult<T>>();
            }
            AdditionalResults.Add(additionalResult);
        }
        public void AddMessage(MessageTypes messageType, string message)
        {
            // The added entry takes this result's success flag and has no result object.
            AddResult(new ResultBase<T>(IsSuccessful, messageType, message));
        }
        /// <summary>
        /// Nested results are copied without newResult, so each gets the default of TDest. When
        /// this result failed and ignoreValueOnError is set, its own value is dropped as well. A
        /// null list stays null.
        /// </summary>
        public virtual IResult<TDest> CopyAs<TDest>(TDest newResult = default(TDest), bool ignoreValueOnError = false)
        {
            if (!IsSuccessful && ignoreValueOnError)
            {
                newResult = default(TDest);
            }

            var list = AdditionalResults?.Select(additionalMessage => additionalMessage.CopyAs<TDest>());
            var additionalResults = list?.ToList();
            return new ResultBase<TDest>(IsSuccessful, MessageType, newResult, ResultMessage, IsInteractive, additionalResults);
        }

        public IResult<T> Merge(IResult<T> result)
        {
            // The merged type is whichever of the two has the lower numeric value.
            var minMessageTypeInt = Math.Min((int) result.MessageType, (int) MessageType);
            var message = ResultMessage;
            // Messages are joined with a newline, so "Saved" and "Printed" become two lines; when
            // one side is empty, the other is used alone.
            if (string.IsNullOrEmpty(message))
            {
                message = result.ResultMessage;
            }
            else if (!string.IsNullOrEmpty(result.ResultMessage))
            {
                message += Environment.NewLine + result.ResultMessage;
            }

            if (result.AdditionalResults != null && result.AdditionalResults.Count > 0)
            {
                if (AdditionalResults == null)
                {
                    AdditionalResults = new List<IResult<T>>();
                }

                // The incoming results are appended to this instance's own list, which the merged
                // result then shares, so this object changes too.
                result.AdditionalResults.ToList().ForEach(t => AdditionalResults.Add(t));
            }

            // The merged result is successful only when both inputs are; its result object and
            // interactive flag come from this instance.
            return new ResultBase<T>(result.IsSuccessful ? IsSuccessful : result.IsSuccessful
                                    , (MessageTypes) minMessageTypeInt
                                    , ResultObject
                                    , message
                                    , IsInteractive
                                    , AdditionalResults);
        }
    }
}
