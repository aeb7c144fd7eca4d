/*
 * Maps the HTTP status of a cart cancellation onto the shared response fields; 200 and 404 (not
 * found) both count as success, so only other codes record an error.
 */
using System;

namespace Plugin.Obrolix.Consumer.DataClasses
{
    [Serializable]
    public class CartCancelResponse : WsResponseBase
    {
        public override void SetResult(int statusCode, string message, string errorMessage)
        {
            switch (statusCode)
            {
                case 200:
                case 404:
                    break;

                default:
                    ErrorCode = statusCode.ToString();
                    // Prefers errorMessage and falls back to message when errorMessage is null or
                    // empty.
                    ErrorMessage = !string.IsNullOrEmpty(errorMessage) ? errorMessage : message;
                    break;
            }

            StatusCode = statusCode;
            Success = statusCode == 200 || statusCode == 404;
        }
    }
}
