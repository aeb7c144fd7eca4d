/*
 * A serializable result of a password change on the authentication server, pairing an outcome code
 * with an optional message. Callers build it only through the four internal factory members, each
 * of which returns a new instance with a fixed outcome.
 */
using System;
using QUAVORIX.FrontEnd.Server.Licensing;

namespace QUAVORIX.FrontEnd.Server.Licensing
{
  [Serializable]
  public class ChangePassOnAuthenticationServerResult
  {
    public string ErrorMessage;
    public ChangePassOnAuthenticationServerOperationResult OperationResult;

    /// <summary>
    /// Each read builds a fresh object with a null message, so callers cannot share or mutate one
    /// common instance.
    /// </summary>
    internal static ChangePassOnAuthenticationServerResult NoAccess
    {
      get
      {
        return new ChangePassOnAuthenticationServerResult
          {
            ErrorMessage = null,
            OperationResult =
              ChangePassOnAuthenticationServerOperationResult.noAccessToLicenseServer
          };
      }
    }

    internal static ChangePassOnAuthenticationServerResult ServerException(string errorMessage)
    {
      return new ChangePassOnAuthenticationServerResult
        {
          ErrorMessage = errorMessage,
          OperationResult = ChangePassOnAuthenticationServerOperationResult.exceptionOnServerService
        };
    }

    /// <summary>
    /// The message is stored even on success, so a success result may still carry text for the
    /// caller to show.
    /// </summary>
    internal static ChangePassOnAuthenticationServerResult Success(string errorMessage)
    {
      return new ChangePassOnAuthenticationServerResult
        {
          ErrorMessage = errorMessage,
          OperationResult = ChangePassOnAuthenticationServerOperationResult.success
        };
    }

    internal static ChangePassOnAuthenticationServerResult Fail(string errorMessage)
    {
      return new ChangePassOnAuthenticationServerResult
        {
          ErrorMessage = errorMessage,
          OperationResult = ChangePassOnAuthenticationServerOperationResult.failed
        };
    }
  }
}
