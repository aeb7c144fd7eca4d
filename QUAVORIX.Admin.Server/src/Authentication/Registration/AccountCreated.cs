/*
 * Successful registration result, where IsError stays false and Error stays null.
 */
namespace QUAVORIX.Admin.Server.Authentication.Registration
{
    public class AccountCreated : IRegistrationResult
    {
        public bool IsError { get; }

        public string Error { get; }
    }
}
