/*
 * Exception that carries a registration result with its message, so a handler can read that
 * result's IsError and Error.
 */
using System;

namespace QUAVORIX.FrontEnd.Server.Authentication.Registration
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
