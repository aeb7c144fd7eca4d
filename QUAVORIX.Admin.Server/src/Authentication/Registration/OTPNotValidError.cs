/*
 * Registration error for a rejected OTP. Its messages are joined with semicolons, so
 * ["expired","reused"] gives "OTP not valid. expired;reused".
 */
using System.Collections.Generic;

namespace QUAVORIX.Admin.Server.Authentication.Registration
{
    public class OTPNotValidError : IRegistrationResult
    {
        private readonly List<string> _errors;

        public bool IsError { get; } = true;

        public OTPNotValidError(List<string> errors)
        {
            _errors = errors;
        }

        public string Error => "OTP not valid. " + string.Join(";", _errors);
    }
}
