/*
 * Registration result for a conflict. It is always an error, and its message names the client id
 * passed in.
 */
namespace QUAVORIX.Admin.Server.Authentication.Registration
{
    public class AccountAlreadyExistsError : IRegistrationResult
    {
        readonly string _clientId;

        public bool IsError { get; } = true;

        public AccountAlreadyExistsError(string clientId)
        {
            _clientId = clientId;
        }

        public string Error => "An account with id " + _clientId + " already exists.";
    }
}
