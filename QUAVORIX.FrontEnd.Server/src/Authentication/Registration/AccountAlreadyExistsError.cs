/*
 * Registration result that is always an error. For client id "abc", Error reads "An account with
 * id abc already exists."
 */
namespace QUAVORIX.FrontEnd.Server.Authentication.Registration
{
    public class AccountAlreadyExistsError : IRegistrationResult
    {
        public bool IsError { get; } = true;
        private readonly string _clientId;
        public string Error => $"An account with id {_clientId} already exists.";

        public AccountAlreadyExistsError(string clientId)
        {
            _clientId = clientId;
        }
    }
}
