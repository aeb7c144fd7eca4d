/*
 * Catch-all registration error whose message puts a fixed sentence before the given reason, such
 * as the raw response body.
 */
namespace QUAVORIX.Admin.Server.Authentication.Registration
{
    public class AccountCreationFailed : IRegistrationResult
    {
        private readonly string _reason;
        public bool IsError { get; } = true;

        public AccountCreationFailed(string reason)
        {
            _reason = reason;
        }

        public string Error => "Account creation failed. " + _reason;
    }
}
