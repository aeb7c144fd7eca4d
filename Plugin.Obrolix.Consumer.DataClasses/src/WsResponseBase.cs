/*
 * Base response that SetResult fills from a status code and texts. Only 200 counts as success. Any
 * other code is stored as ErrorCode text, and subclasses call this method first and then adjust
 * Success.
 */
using System;

namespace Plugin.Obrolix.Consumer.DataClasses
{
  [Serializable]
  public class WsResponseBase
  {
    public WsResponseBase()
    {
      this.Success = false;
      this.ErrorCode = string.Empty;
      this.ErrorMessage = string.Empty;
    }

    public bool Success { get; set; }

    public string ErrorCode { get; set; }

    public string ErrorMessage { get; set; }

    public int StatusCode { get; set; }

    public virtual void SetResult(int statusCode, string message, string errorMessage)
    {
      // On 200 the error fields are not touched and keep their earlier values, which are empty
      // strings after construction.
      if (statusCode != 200)
      {
        this.ErrorCode = statusCode.ToString();
        // Falls back to message when errorMessage is empty. For example, status 404 with an empty
        // errorMessage and the message "Not found" sets ErrorMessage to "Not found".
        this.ErrorMessage = !string.IsNullOrEmpty(errorMessage) ? errorMessage : message;
      }
      this.StatusCode = statusCode;
      this.Success = statusCode == 200;
    }
  }
}
