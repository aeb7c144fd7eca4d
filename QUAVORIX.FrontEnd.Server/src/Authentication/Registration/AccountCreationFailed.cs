/*
 * Failure result whose Error is the reason with a fixed prefix. IdentityService passes the raw
 * response body as the reason.
 */
namespace QUAVORIX.FrontEnd.Server.Authentication.Registration
{
    public class AccountCreationFailed : IRegistrationResult
    {
        public bool IsError { get; } = true;
        private readonly string _reason;
        public string Error => $"Account creation failed. {_reason}";

        public AccountCreationFailed(string reason)
        {
            _reason = reason;
        }
    }
}
