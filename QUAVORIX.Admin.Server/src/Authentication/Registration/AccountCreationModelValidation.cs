/*
 * Deserialization target for a 422 body, where OTP holds that field's messages.
 */
using System.Collections.Generic;

namespace QUAVORIX.Admin.Server.Authentication.Registration
{
    public class AccountCreationModelValidation
    {
        public List<string> OTP { get; set; }
    }
}
