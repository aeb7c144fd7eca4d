/*
 * Successful registration result: IsError is false and Error is null.
 */
namespace QUAVORIX.FrontEnd.Server.Authentication.Registration
{
    public class AccountCreated : IRegistrationResult
    {
        public bool IsError => false;
        public string Error => null;
    }
}
