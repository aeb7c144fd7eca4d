/*
 * Exception that carries, alongside its message, the IRegistrationResult describing why
 * registration failed, so callers can inspect the typed result.
 */
using System;

namespace QUAVORIX.Admin.Server.Authentication.Registration
{
    public class AccountRegistrationException : Exception
    {
        private readonly IRegistrationResult _error;

        public IRegistrationResult Error => _error;

        public AccountRegistrationException(string message, IRegistrationResult error) : base(message)
        {
            _error = error;
        }
    }
}
