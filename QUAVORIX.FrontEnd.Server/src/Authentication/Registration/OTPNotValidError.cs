/*
 * Error result that joins the OTP validation messages with semicolons. For ["expired", "wrong"],
 * Error reads "OTP not valid. expired;wrong". An empty list leaves only the prefix.
 */
using System.Collections.Generic;

namespace QUAVORIX.FrontEnd.Server.Authentication.Registration
{
    public class OTPNotValidError : IRegistrationResult
    {
        public bool IsError { get; } = true;
        private readonly List<string> _errors;
        public string Error => $"OTP not valid. {string.Join(";", _errors)}";

        public OTPNotValidError(List<string> errors)
        {
            _errors = errors;
        }
    }
}
