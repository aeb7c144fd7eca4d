/*
 * Carries an API result as a code and a message and is built fluently. The static factories create
 * an instance, and every instance method changes that instance in place and returns it for
 * chaining. SetException chooses the code from the exception's simple type name. It then appends
 * optional text, the exception message and the stack trace, depending on the type and the trace
 * level. An instance counts as an error when its code has a nonzero underlying value.
 */
using System;
using QUAVORIX.Core.Debug;

namespace Plugin.OrderAndDelivery.SharedClasses
{
    [Serializable]
    public class ErrorCode
    {
        public WebErrorCodes.ApiErrorCodes Code;
        public string Message;

        /// <summary>
        /// Starting point for success: the Ok code and an empty message.
        /// </summary>
        public static ErrorCode Init()
        {
            return new ErrorCode
            {
                Code = WebErrorCodes.ApiErrorCodes.Ok,
                Message = string.Empty
            };
        }

        public static ErrorCode Init(WebErrorCodes.ApiErrorCodes code, string message)
        {
            return new ErrorCode
            {
                Code = code,
                Message = message
            };
        }

        /// <summary>
        /// The message is the code's own text as given by WebErrorCodes.StringValueOfEnum.
        /// </summary>
        public static ErrorCode Init(WebErrorCodes.ApiErrorCodes code)
        {
            return new ErrorCode
            {
                Code = code,
                Message = WebErrorCodes.StringValueOfEnum(code)
            };
        }

        /// <summary>
        /// Starts from Init() only as a base. Every switch branch in SetException sets Code, so the
        /// Ok default never survives.
        /// </summary>
        public static ErrorCode Exception(Exception exception, string message = null)
        {
            return ErrorCode.Init().SetException(exception, message);
        }

        public ErrorCode Set(WebErrorCodes.ApiErrorCodes code)
        {
            Code = code;
            Message = WebErrorCodes.StringValueOfEnum(code);
            return this;
        }

        public ErrorCode SetException(Exception exception, string message = null)
        {
            bool showStackTrace = false;
            bool showExceptionMessage = false;
            // Matches the lowercased simple type name only. Any type named DbException matches
            // whatever its namespace, and an unlisted subclass falls to the default. For example,
            // ArgumentOutOfRangeException gets ExceptionError, not ErrorInvalidField.
            switch (exception.GetType().Name.ToLower())
            {
                case "dbexception":
                    Code = WebErrorCodes.ApiErrorCodes.ExceptionDbError;
                    Message = WebErrorCodes.StringValueOfEnum(Code);
                    break;
                case "nullreferenceexception":
                    Code = WebErrorCodes.ApiErrorCodes.ExceptionNullReferenceError;
                    Message = WebErrorCodes.StringValueOfEnum(Code);
                    // Only null-reference exceptions get the stack trace appended.
                    showStackTrace = true;
                    break;
                // Argument errors keep the exception's own text instead of the code's text.
                case "argumentexception":
                    Code = WebErrorCodes.ApiErrorCodes.ErrorInvalidField;
                    Message = exception.Message;
                    break;
                case "argumentnullexception":
                    Code = WebErrorCodes.ApiErrorCodes.ExceptionNullReferenceError;
                    Message = exception.Message;
                    break;
                case "jsonreaderexception":
                    Code = WebErrorCodes.ApiErrorCodes.ExceptionJsonReader;
                    Message = WebErrorCodes.StringValueOfEnum(Code);
                    showExceptionMessage = true;
                    break;
                case "missingfieldexception":
                    Code = WebErrorCodes.ApiErrorCodes.ExceptionMissingField;
                    Message = WebErrorCodes.StringValueOfEnum(Code);
                    showExceptionMessage = true;
                    break;
                default:
                    Code = WebErrorCodes.ApiErrorCodes.ExceptionError;
                    Message = WebErrorCodes.StringValueOfEnum(Code);
                    break;
            }

            // Extra text is appended with no separator, so "A" followed by "B" gives "AB".
            if (message != null)
                Message += message;

            // Full tracing appends the exception message for every type, not only for the JSON and
            // missing-field cases.
            if (showExceptionMessage || Trace.Configuration.Level == Trace.TraceLevel.Full)
                Message += " ExceptionMessage : " + exception.Message;
            if (showStackTrace)
                Message += " StackTrace : " + exception.StackTrace;
            return this;
        }

        /// <summary>
        /// Treats Message as a composite format string. If formatting throws, for example because a
        /// placeholder such as {1} has no matching argument, Message is left unchanged.
        /// </summary>
        public ErrorCode Params(params object[] paramsObjects)
        {
            try
            {
                Message = string.Format(Message, paramsObjects);
            }
            catch (Exception)
            {
            }
            return this;
        }

        public ErrorCode AddOnlyTrcFull(string message)
        {
            // Below full tracing the message is left as it is and the call only returns this.
            if (Trace.Configuration.Level == Trace.TraceLevel.Full)
                Message += message;
            return this;
        }

        /// <summary>
        /// Always inserts one space first, so on an empty message the result begins with a space.
        /// </summary>
        public ErrorCode Concat(string message)
        {
            Message += " " + message;
            return this;
        }

        public bool HasError()
        {
            // The uint cast makes any nonzero value count as an error, including values that would
            // be negative as an int.
            return (uint)Code != 0;
        }
    }
}
